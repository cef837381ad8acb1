namespace AssinaturaDigital_CyneLor
{
    partial class frmVisualizar
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVisualizar));
            this.pntop = new System.Windows.Forms.Panel();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.cmdFechar = new System.Windows.Forms.PictureBox();
            this.pnmenu = new System.Windows.Forms.Panel();
            this.cmdBaixarArquivo = new System.Windows.Forms.Button();
            this.cmdAssinar = new System.Windows.Forms.Button();
            this.pntop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).BeginInit();
            this.pnmenu.SuspendLayout();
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
            this.pntop.Size = new System.Drawing.Size(758, 27);
            this.pntop.TabIndex = 4;
            // 
            // lblTitulo
            // 
            this.lblTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitulo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitulo.Location = new System.Drawing.Point(3, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(730, 27);
            this.lblTitulo.TabIndex = 4;
            this.lblTitulo.Text = "Documento : ...";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdFechar
            // 
            this.cmdFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFechar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.close_white;
            this.cmdFechar.Location = new System.Drawing.Point(739, 6);
            this.cmdFechar.Name = "cmdFechar";
            this.cmdFechar.Size = new System.Drawing.Size(16, 16);
            this.cmdFechar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.cmdFechar.TabIndex = 2;
            this.cmdFechar.TabStop = false;
            this.cmdFechar.Click += new System.EventHandler(this.cmdFechar_Click);
            // 
            // pnmenu
            // 
            this.pnmenu.Controls.Add(this.cmdBaixarArquivo);
            this.pnmenu.Controls.Add(this.cmdAssinar);
            this.pnmenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnmenu.Location = new System.Drawing.Point(0, 27);
            this.pnmenu.Name = "pnmenu";
            this.pnmenu.Size = new System.Drawing.Size(758, 40);
            this.pnmenu.TabIndex = 5;
            // 
            // cmdBaixarArquivo
            // 
            this.cmdBaixarArquivo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmdBaixarArquivo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdBaixarArquivo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaixarArquivo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdBaixarArquivo.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.botao_de_download;
            this.cmdBaixarArquivo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdBaixarArquivo.Location = new System.Drawing.Point(362, 4);
            this.cmdBaixarArquivo.Name = "cmdBaixarArquivo";
            this.cmdBaixarArquivo.Size = new System.Drawing.Size(167, 33);
            this.cmdBaixarArquivo.TabIndex = 2;
            this.cmdBaixarArquivo.Text = "Baixar documento";
            this.cmdBaixarArquivo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdBaixarArquivo.UseVisualStyleBackColor = true;
            this.cmdBaixarArquivo.Click += new System.EventHandler(this.cmdBaixarArquivo_Click);
            // 
            // cmdAssinar
            // 
            this.cmdAssinar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmdAssinar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdAssinar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdAssinar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdAssinar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.edit_document_24px;
            this.cmdAssinar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdAssinar.Location = new System.Drawing.Point(185, 4);
            this.cmdAssinar.Name = "cmdAssinar";
            this.cmdAssinar.Size = new System.Drawing.Size(171, 33);
            this.cmdAssinar.TabIndex = 0;
            this.cmdAssinar.Text = "Assinar documento";
            this.cmdAssinar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdAssinar.UseVisualStyleBackColor = true;
            this.cmdAssinar.Click += new System.EventHandler(this.cmdAssinar_Click);
            // 
            // frmVisualizar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(758, 415);
            this.Controls.Add(this.pnmenu);
            this.Controls.Add(this.pntop);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVisualizar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmVisualizar";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.pntop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).EndInit();
            this.pnmenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pntop;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox cmdFechar;
        private System.Windows.Forms.Panel pnmenu;
        private System.Windows.Forms.Button cmdAssinar;
        private System.Windows.Forms.Button cmdBaixarArquivo;
    }
}
