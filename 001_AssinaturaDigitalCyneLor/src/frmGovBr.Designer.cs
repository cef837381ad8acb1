namespace AssinaturaDigital_CyneLor
{
    partial class frmGovBr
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
            this.lblDocumento = new System.Windows.Forms.Label();
            this.lblResponsavel = new System.Windows.Forms.Label();
            this.grpPortal = new System.Windows.Forms.GroupBox();
            this.cmdPortal = new System.Windows.Forms.Button();
            this.grpArquivo = new System.Windows.Forms.GroupBox();
            this.txtArquivo = new System.Windows.Forms.TextBox();
            this.cmdSelecionar = new System.Windows.Forms.Button();
            this.cmdEnviar = new System.Windows.Forms.Button();
            this.cmdCancelar = new System.Windows.Forms.Button();
            this.pntop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).BeginInit();
            this.grpPortal.SuspendLayout();
            this.grpArquivo.SuspendLayout();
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
            this.pntop.Size = new System.Drawing.Size(640, 27);
            this.pntop.TabIndex = 0;
            // 
            // lblTitulo
            // 
            this.lblTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitulo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitulo.Location = new System.Drawing.Point(3, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(612, 27);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Enviar documento assinado com o e-Gov";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdFechar
            // 
            this.cmdFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFechar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.close_white;
            this.cmdFechar.Location = new System.Drawing.Point(621, 6);
            this.cmdFechar.Name = "cmdFechar";
            this.cmdFechar.Size = new System.Drawing.Size(16, 16);
            this.cmdFechar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.cmdFechar.TabIndex = 1;
            this.cmdFechar.TabStop = false;
            this.cmdFechar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // lblDocumento
            // 
            this.lblDocumento.Location = new System.Drawing.Point(9, 36);
            this.lblDocumento.Name = "lblDocumento";
            this.lblDocumento.Size = new System.Drawing.Size(622, 22);
            this.lblDocumento.Text = "Documento: ...";
            this.lblDocumento.TabIndex = 1;
            // 
            // lblResponsavel
            // 
            this.lblResponsavel.Location = new System.Drawing.Point(9, 60);
            this.lblResponsavel.Name = "lblResponsavel";
            this.lblResponsavel.Size = new System.Drawing.Size(622, 22);
            this.lblResponsavel.Text = "Responsável: ...";
            this.lblResponsavel.TabIndex = 2;
            // 
            // grpPortal
            // 
            this.grpPortal.Controls.Add(this.cmdPortal);
            this.grpPortal.Location = new System.Drawing.Point(6, 90);
            this.grpPortal.Name = "grpPortal";
            this.grpPortal.Size = new System.Drawing.Size(628, 70);
            this.grpPortal.TabIndex = 3;
            this.grpPortal.TabStop = false;
            this.grpPortal.Text = "Passo 1: Assine o documento no portal do e-Gov";
            // 
            // cmdPortal
            // 
            this.cmdPortal.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdPortal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdPortal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdPortal.Location = new System.Drawing.Point(7, 25);
            this.cmdPortal.Name = "cmdPortal";
            this.cmdPortal.Size = new System.Drawing.Size(250, 33);
            this.cmdPortal.TabIndex = 0;
            this.cmdPortal.Text = "Abrir o portal do e-Gov";
            this.cmdPortal.UseVisualStyleBackColor = true;
            this.cmdPortal.Click += new System.EventHandler(this.cmdPortal_Click);
            // 
            // grpArquivo
            // 
            this.grpArquivo.Controls.Add(this.cmdSelecionar);
            this.grpArquivo.Controls.Add(this.txtArquivo);
            this.grpArquivo.Location = new System.Drawing.Point(6, 166);
            this.grpArquivo.Name = "grpArquivo";
            this.grpArquivo.Size = new System.Drawing.Size(628, 70);
            this.grpArquivo.TabIndex = 4;
            this.grpArquivo.TabStop = false;
            this.grpArquivo.Text = "Passo 2: Selecione o arquivo assinado no portal";
            // 
            // txtArquivo
            // 
            this.txtArquivo.Location = new System.Drawing.Point(7, 28);
            this.txtArquivo.Name = "txtArquivo";
            this.txtArquivo.Size = new System.Drawing.Size(470, 26);
            this.txtArquivo.TabIndex = 0;
            this.txtArquivo.ReadOnly = true;
            // 
            // cmdSelecionar
            // 
            this.cmdSelecionar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdSelecionar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdSelecionar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdSelecionar.Location = new System.Drawing.Point(485, 25);
            this.cmdSelecionar.Name = "cmdSelecionar";
            this.cmdSelecionar.Size = new System.Drawing.Size(135, 33);
            this.cmdSelecionar.TabIndex = 1;
            this.cmdSelecionar.Text = "Selecionar...";
            this.cmdSelecionar.UseVisualStyleBackColor = true;
            this.cmdSelecionar.Click += new System.EventHandler(this.cmdSelecionar_Click);
            // 
            // cmdEnviar
            // 
            this.cmdEnviar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdEnviar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdEnviar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdEnviar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.sinal_de_upload;
            this.cmdEnviar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdEnviar.Location = new System.Drawing.Point(6, 246);
            this.cmdEnviar.Name = "cmdEnviar";
            this.cmdEnviar.Size = new System.Drawing.Size(250, 33);
            this.cmdEnviar.TabIndex = 5;
            this.cmdEnviar.Text = "Enviar documento assinado";
            this.cmdEnviar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdEnviar.UseVisualStyleBackColor = true;
            this.cmdEnviar.Click += new System.EventHandler(this.cmdEnviar_Click);
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.FlatAppearance.BorderColor = System.Drawing.Color.DarkRed;
            this.cmdCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCancelar.ForeColor = System.Drawing.Color.DarkRed;
            this.cmdCancelar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.cancel;
            this.cmdCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancelar.Location = new System.Drawing.Point(482, 246);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(152, 33);
            this.cmdCancelar.TabIndex = 6;
            this.cmdCancelar.Text = "Cancelar e voltar";
            this.cmdCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdCancelar.UseVisualStyleBackColor = true;
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // frmGovBr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(640, 290);
            this.Controls.Add(this.cmdCancelar);
            this.Controls.Add(this.cmdEnviar);
            this.Controls.Add(this.grpArquivo);
            this.Controls.Add(this.grpPortal);
            this.Controls.Add(this.lblResponsavel);
            this.Controls.Add(this.lblDocumento);
            this.Controls.Add(this.pntop);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmGovBr";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmGovBr";
            this.pntop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).EndInit();
            this.grpPortal.ResumeLayout(false);
            this.grpPortal.PerformLayout();
            this.grpArquivo.ResumeLayout(false);
            this.grpArquivo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pntop;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox cmdFechar;
        private System.Windows.Forms.Label lblDocumento;
        private System.Windows.Forms.Label lblResponsavel;
        private System.Windows.Forms.GroupBox grpPortal;
        private System.Windows.Forms.Button cmdPortal;
        private System.Windows.Forms.GroupBox grpArquivo;
        private System.Windows.Forms.TextBox txtArquivo;
        private System.Windows.Forms.Button cmdSelecionar;
        private System.Windows.Forms.Button cmdEnviar;
        private System.Windows.Forms.Button cmdCancelar;
    }
}
