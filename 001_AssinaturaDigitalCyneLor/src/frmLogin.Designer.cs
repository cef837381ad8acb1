namespace AssinaturaDigital_CyneLor
{
    partial class frmLogin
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
            this.grpAcesso = new System.Windows.Forms.GroupBox();
            this.lblUsuario = new System.Windows.Forms.Label();
            this.txtUsuario = new System.Windows.Forms.TextBox();
            this.lblSenha = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.cmdEntrar = new System.Windows.Forms.Button();
            this.grpDocumentos = new System.Windows.Forms.GroupBox();
            this.lstDocumentos = new System.Windows.Forms.ListView();
            this.colDocumento = new System.Windows.Forms.ColumnHeader();
            this.cmdAbrir = new System.Windows.Forms.Button();
            this.pntop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).BeginInit();
            this.grpAcesso.SuspendLayout();
            this.grpDocumentos.SuspendLayout();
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
            this.pntop.Size = new System.Drawing.Size(620, 27);
            this.pntop.TabIndex = 0;
            // 
            // lblTitulo
            // 
            this.lblTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitulo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitulo.Location = new System.Drawing.Point(3, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(592, 27);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Assinatura Digital";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdFechar
            // 
            this.cmdFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFechar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.close_white;
            this.cmdFechar.Location = new System.Drawing.Point(601, 6);
            this.cmdFechar.Name = "cmdFechar";
            this.cmdFechar.Size = new System.Drawing.Size(16, 16);
            this.cmdFechar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.cmdFechar.TabIndex = 1;
            this.cmdFechar.TabStop = false;
            this.cmdFechar.Click += new System.EventHandler(this.cmdFechar_Click);
            // 
            // grpAcesso
            // 
            this.grpAcesso.Controls.Add(this.cmdEntrar);
            this.grpAcesso.Controls.Add(this.txtSenha);
            this.grpAcesso.Controls.Add(this.lblSenha);
            this.grpAcesso.Controls.Add(this.txtUsuario);
            this.grpAcesso.Controls.Add(this.lblUsuario);
            this.grpAcesso.Location = new System.Drawing.Point(6, 33);
            this.grpAcesso.Name = "grpAcesso";
            this.grpAcesso.Size = new System.Drawing.Size(608, 110);
            this.grpAcesso.TabIndex = 2;
            this.grpAcesso.TabStop = false;
            this.grpAcesso.Text = "Acesso";
            // 
            // lblUsuario
            // 
            this.lblUsuario.AutoSize = true;
            this.lblUsuario.Location = new System.Drawing.Point(10, 30);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Text = "Usuário:";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Location = new System.Drawing.Point(90, 27);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new System.Drawing.Size(250, 26);
            this.txtUsuario.TabIndex = 0;
            // 
            // lblSenha
            // 
            this.lblSenha.AutoSize = true;
            this.lblSenha.Location = new System.Drawing.Point(10, 66);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Text = "Senha:";
            // 
            // txtSenha
            // 
            this.txtSenha.Location = new System.Drawing.Point(90, 63);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.Size = new System.Drawing.Size(250, 26);
            this.txtSenha.TabIndex = 1;
            this.txtSenha.PasswordChar = '*';
            // 
            // cmdEntrar
            // 
            this.cmdEntrar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdEntrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdEntrar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdEntrar.Location = new System.Drawing.Point(360, 60);
            this.cmdEntrar.Name = "cmdEntrar";
            this.cmdEntrar.Size = new System.Drawing.Size(130, 33);
            this.cmdEntrar.TabIndex = 2;
            this.cmdEntrar.Text = "Entrar";
            this.cmdEntrar.UseVisualStyleBackColor = true;
            this.cmdEntrar.Click += new System.EventHandler(this.cmdEntrar_Click);
            // 
            // grpDocumentos
            // 
            this.grpDocumentos.Controls.Add(this.cmdAbrir);
            this.grpDocumentos.Controls.Add(this.lstDocumentos);
            this.grpDocumentos.Location = new System.Drawing.Point(6, 149);
            this.grpDocumentos.Name = "grpDocumentos";
            this.grpDocumentos.Size = new System.Drawing.Size(608, 315);
            this.grpDocumentos.TabIndex = 3;
            this.grpDocumentos.TabStop = false;
            this.grpDocumentos.Text = "Documentos aguardando a sua assinatura";
            // 
            // lstDocumentos
            // 
            this.lstDocumentos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDocumento});
            this.lstDocumentos.FullRowSelect = true;
            this.lstDocumentos.HideSelection = false;
            this.lstDocumentos.Location = new System.Drawing.Point(7, 22);
            this.lstDocumentos.MultiSelect = false;
            this.lstDocumentos.Name = "lstDocumentos";
            this.lstDocumentos.Size = new System.Drawing.Size(594, 240);
            this.lstDocumentos.TabIndex = 0;
            this.lstDocumentos.UseCompatibleStateImageBehavior = false;
            this.lstDocumentos.View = System.Windows.Forms.View.Details;
            this.lstDocumentos.DoubleClick += new System.EventHandler(this.cmdAbrir_Click);
            // 
            // colDocumento
            // 
            this.colDocumento.Text = "Documento";
            this.colDocumento.Width = 570;
            // 
            // cmdAbrir
            // 
            this.cmdAbrir.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdAbrir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdAbrir.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdAbrir.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.edit_document_24px;
            this.cmdAbrir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdAbrir.Location = new System.Drawing.Point(7, 270);
            this.cmdAbrir.Name = "cmdAbrir";
            this.cmdAbrir.Size = new System.Drawing.Size(200, 33);
            this.cmdAbrir.TabIndex = 1;
            this.cmdAbrir.Text = "Abrir documento";
            this.cmdAbrir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdAbrir.UseVisualStyleBackColor = true;
            this.cmdAbrir.Click += new System.EventHandler(this.cmdAbrir_Click);
            // 
            // frmLogin
            // 
            this.AcceptButton = this.cmdEntrar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(620, 470);
            this.Controls.Add(this.grpDocumentos);
            this.Controls.Add(this.grpAcesso);
            this.Controls.Add(this.pntop);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Assinatura Digital";
            this.pntop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).EndInit();
            this.grpAcesso.ResumeLayout(false);
            this.grpAcesso.PerformLayout();
            this.grpDocumentos.ResumeLayout(false);
            this.grpDocumentos.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pntop;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox cmdFechar;
        private System.Windows.Forms.GroupBox grpAcesso;
        private System.Windows.Forms.Label lblUsuario;
        private System.Windows.Forms.TextBox txtUsuario;
        private System.Windows.Forms.Label lblSenha;
        private System.Windows.Forms.TextBox txtSenha;
        private System.Windows.Forms.Button cmdEntrar;
        private System.Windows.Forms.GroupBox grpDocumentos;
        private System.Windows.Forms.ListView lstDocumentos;
        private System.Windows.Forms.ColumnHeader colDocumento;
        private System.Windows.Forms.Button cmdAbrir;
    }
}
