namespace AssinaturaDigital_CyneLor.UserControls.Auxiliares
{
    partial class MsgBox
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.pntop = new System.Windows.Forms.Panel();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.cmdFechar = new System.Windows.Forms.PictureBox();
            this.imgTipo = new System.Windows.Forms.PictureBox();
            this.lblMensagem = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.pntop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTipo)).BeginInit();
            this.SuspendLayout();
            // 
            // pntop
            // 
            this.pntop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.pntop.Controls.Add(this.lblTitulo);
            this.pntop.Controls.Add(this.cmdFechar);
            this.pntop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pntop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pntop.Location = new System.Drawing.Point(0, 0);
            this.pntop.Name = "pntop";
            this.pntop.Size = new System.Drawing.Size(440, 27);
            this.pntop.TabIndex = 0;
            // 
            // lblTitulo
            // 
            this.lblTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitulo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitulo.Location = new System.Drawing.Point(3, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(412, 27);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Mensagem";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdFechar
            // 
            this.cmdFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFechar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.close_white;
            this.cmdFechar.Location = new System.Drawing.Point(421, 6);
            this.cmdFechar.Name = "cmdFechar";
            this.cmdFechar.Size = new System.Drawing.Size(16, 16);
            this.cmdFechar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.cmdFechar.TabIndex = 1;
            this.cmdFechar.TabStop = false;
            this.cmdFechar.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // imgTipo
            // 
            this.imgTipo.Location = new System.Drawing.Point(16, 44);
            this.imgTipo.Name = "imgTipo";
            this.imgTipo.Size = new System.Drawing.Size(32, 32);
            this.imgTipo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgTipo.TabIndex = 1;
            this.imgTipo.TabStop = false;
            // 
            // lblMensagem
            // 
            this.lblMensagem.AutoSize = true;
            this.lblMensagem.Location = new System.Drawing.Point(60, 44);
            this.lblMensagem.MaximumSize = new System.Drawing.Size(365, 0);
            this.lblMensagem.MinimumSize = new System.Drawing.Size(365, 60);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(365, 60);
            this.lblMensagem.TabIndex = 2;
            this.lblMensagem.Text = "...";
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdOk.Location = new System.Drawing.Point(325, 121);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(100, 33);
            this.cmdOk.TabIndex = 0;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // MsgBox
            // 
            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(440, 166);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.imgTipo);
            this.Controls.Add(this.pntop);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MsgBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MsgBox";
            this.TopMost = true;
            this.pntop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTipo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pntop;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox cmdFechar;
        private System.Windows.Forms.PictureBox imgTipo;
        private System.Windows.Forms.Label lblMensagem;
        private System.Windows.Forms.Button cmdOk;
    }
}
