namespace AssinaturaDigital_CyneLor
{
    partial class frmAssinar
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssinar));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Certificado", 0);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("NOME DO FORNECEDOR", 0);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("NOME DO FORNECEDOR", 0);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("NOME DO RESPONSÁVEL", 1);
            this.pntop = new System.Windows.Forms.Panel();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.cmdFechar = new System.Windows.Forms.PictureBox();
            this.imgs = new System.Windows.Forms.ImageList(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmdEnviarAssinado = new System.Windows.Forms.Button();
            this.lblAguarde = new System.Windows.Forms.Label();
            this.cmdCancelar = new System.Windows.Forms.Button();
            this.cmdAssinar = new System.Windows.Forms.Button();
            this.lstCertificados = new System.Windows.Forms.ListView();
            this.cert = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbResponsavel = new System.Windows.Forms.ComboBox();
            this.imgSituacao = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.lstSituacao = new System.Windows.Forms.ListView();
            this.pnaviso = new System.Windows.Forms.Panel();
            this.Responsável = new System.Windows.Forms.ColumnHeader();
            this.pntop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnaviso.SuspendLayout();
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
            this.pntop.Size = new System.Drawing.Size(812, 27);
            this.pntop.TabIndex = 5;
            // 
            // lblTitulo
            // 
            this.lblTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitulo.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTitulo.Location = new System.Drawing.Point(3, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(784, 27);
            this.lblTitulo.TabIndex = 4;
            this.lblTitulo.Text = "Documento : ...";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdFechar
            // 
            this.cmdFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFechar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.close_white;
            this.cmdFechar.Location = new System.Drawing.Point(793, 6);
            this.cmdFechar.Name = "cmdFechar";
            this.cmdFechar.Size = new System.Drawing.Size(16, 16);
            this.cmdFechar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.cmdFechar.TabIndex = 2;
            this.cmdFechar.TabStop = false;
            this.cmdFechar.Click += new System.EventHandler(this.cmdFechar_Click);
            // 
            // imgs
            // 
            this.imgs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgs.ImageStream")));
            this.imgs.TransparentColor = System.Drawing.Color.Transparent;
            this.imgs.Images.SetKeyName(0, "certificate-64px.png");
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmdEnviarAssinado);
            this.groupBox3.Controls.Add(this.lblAguarde);
            this.groupBox3.Controls.Add(this.cmdCancelar);
            this.groupBox3.Controls.Add(this.cmdAssinar);
            this.groupBox3.Controls.Add(this.lstCertificados);
            this.groupBox3.Location = new System.Drawing.Point(3, 337);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(803, 288);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Passo 2: Selecione o certificado digital que irá realizar a assinatura";
            // 
            // cmdEnviarAssinado
            // 
            this.cmdEnviarAssinado.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmdEnviarAssinado.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdEnviarAssinado.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdEnviarAssinado.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdEnviarAssinado.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.sinal_de_upload;
            this.cmdEnviarAssinado.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdEnviarAssinado.Location = new System.Drawing.Point(309, 245);
            this.cmdEnviarAssinado.Name = "cmdEnviarAssinado";
            this.cmdEnviarAssinado.Size = new System.Drawing.Size(304, 33);
            this.cmdEnviarAssinado.TabIndex = 5;
            this.cmdEnviarAssinado.Text = "Enviar documento assinado com o e-Gov";
            this.cmdEnviarAssinado.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdEnviarAssinado.UseVisualStyleBackColor = true;
            this.cmdEnviarAssinado.Click += new System.EventHandler(this.cmdEnviarAssinado_Click);
            // 
            // lblAguarde
            // 
            this.lblAguarde.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.lblAguarde.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAguarde.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblAguarde.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAguarde.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.icon_info_20px;
            this.lblAguarde.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAguarde.Location = new System.Drawing.Point(127, 97);
            this.lblAguarde.Name = "lblAguarde";
            this.lblAguarde.Size = new System.Drawing.Size(504, 43);
            this.lblAguarde.TabIndex = 3;
            this.lblAguarde.Text = "Por favor, aguarde enquando o documento é assinado e enviado ao servidor.";
            this.lblAguarde.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblAguarde.Visible = false;
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmdCancelar.FlatAppearance.BorderColor = System.Drawing.Color.DarkRed;
            this.cmdCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCancelar.ForeColor = System.Drawing.Color.DarkRed;
            this.cmdCancelar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.cancel;
            this.cmdCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancelar.Location = new System.Drawing.Point(645, 245);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(152, 33);
            this.cmdCancelar.TabIndex = 2;
            this.cmdCancelar.Text = "Cancelar e voltar";
            this.cmdCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdCancelar.UseVisualStyleBackColor = true;
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // cmdAssinar
            // 
            this.cmdAssinar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmdAssinar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdAssinar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdAssinar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(52)))), ((int)(((byte)(96)))));
            this.cmdAssinar.Image = global::AssinaturaDigital_CyneLor.Properties.Resources.certificate_24px;
            this.cmdAssinar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdAssinar.Location = new System.Drawing.Point(6, 245);
            this.cmdAssinar.Name = "cmdAssinar";
            this.cmdAssinar.Size = new System.Drawing.Size(277, 33);
            this.cmdAssinar.TabIndex = 1;
            this.cmdAssinar.Text = "Assinar com o certificado selecionado";
            this.cmdAssinar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdAssinar.UseVisualStyleBackColor = true;
            this.cmdAssinar.Click += new System.EventHandler(this.cmdAssinar_Click);
            // 
            // lstCertificados
            // 
            this.lstCertificados.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstCertificados.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cert});
            this.lstCertificados.FullRowSelect = true;
            this.lstCertificados.HideSelection = false;
            this.lstCertificados.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lstCertificados.Location = new System.Drawing.Point(7, 20);
            this.lstCertificados.MultiSelect = false;
            this.lstCertificados.Name = "lstCertificados";
            this.lstCertificados.ShowGroups = false;
            this.lstCertificados.Size = new System.Drawing.Size(790, 219);
            this.lstCertificados.SmallImageList = this.imgs;
            this.lstCertificados.TabIndex = 0;
            this.lstCertificados.UseCompatibleStateImageBehavior = false;
            this.lstCertificados.View = System.Windows.Forms.View.Details;
            this.lstCertificados.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstCertificados_MouseDoubleClick);
            // 
            // cert
            // 
            this.cert.Text = "Certificado";
            this.cert.Width = 720;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbResponsavel);
            this.groupBox1.Location = new System.Drawing.Point(3, 268);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(803, 63);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Passo 1: Este documento será assinado digitalmente por:";
            // 
            // cmbResponsavel
            // 
            this.cmbResponsavel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbResponsavel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResponsavel.FormattingEnabled = true;
            this.cmbResponsavel.Location = new System.Drawing.Point(7, 25);
            this.cmbResponsavel.Name = "cmbResponsavel";
            this.cmbResponsavel.Size = new System.Drawing.Size(790, 31);
            this.cmbResponsavel.TabIndex = 0;
            // 
            // imgSituacao
            // 
            this.imgSituacao.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgSituacao.ImageStream")));
            this.imgSituacao.TransparentColor = System.Drawing.Color.Transparent;
            this.imgSituacao.Images.SetKeyName(0, "messagebox_warning.png");
            this.imgSituacao.Images.SetKeyName(1, "project-accept-peq.png");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DarkRed;
            this.label1.Location = new System.Drawing.Point(136, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(539, 23);
            this.label1.TabIndex = 8;
            this.label1.Text = "ATENÇÃO: ESTE DOCUMENTO PRECISA SER ASSINADO DIGITAL POR";
            // 
            // lstSituacao
            // 
            this.lstSituacao.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(248)))), ((int)(((byte)(227)))));
            this.lstSituacao.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstSituacao.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Responsável});
            this.lstSituacao.FullRowSelect = true;
            this.lstSituacao.HideSelection = false;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            this.lstSituacao.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem2,
            listViewItem3,
            listViewItem4});
            this.lstSituacao.LargeImageList = this.imgSituacao;
            this.lstSituacao.Location = new System.Drawing.Point(3, 30);
            this.lstSituacao.MultiSelect = false;
            this.lstSituacao.Name = "lstSituacao";
            this.lstSituacao.Size = new System.Drawing.Size(793, 179);
            this.lstSituacao.SmallImageList = this.imgSituacao;
            this.lstSituacao.StateImageList = this.imgSituacao;
            this.lstSituacao.TabIndex = 9;
            this.lstSituacao.UseCompatibleStateImageBehavior = false;
            this.lstSituacao.View = System.Windows.Forms.View.Details;
            // 
            // pnaviso
            // 
            this.pnaviso.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(248)))), ((int)(((byte)(227)))));
            this.pnaviso.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnaviso.Controls.Add(this.label1);
            this.pnaviso.Controls.Add(this.lstSituacao);
            this.pnaviso.Location = new System.Drawing.Point(3, 33);
            this.pnaviso.Name = "pnaviso";
            this.pnaviso.Size = new System.Drawing.Size(803, 214);
            this.pnaviso.TabIndex = 10;
            // 
            // Responsável
            // 
            this.Responsável.Text = "Responsável pela assinatura";
            this.Responsável.Width = 750;
            // 
            // frmAssinar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(812, 632);
            this.Controls.Add(this.pnaviso);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pntop);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmAssinar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmAssinar";
            this.pntop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmdFechar)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.pnaviso.ResumeLayout(false);
            this.pnaviso.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pntop;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox cmdFechar;
        private System.Windows.Forms.ImageList imgs;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListView lstCertificados;
        private System.Windows.Forms.ColumnHeader cert;
        private System.Windows.Forms.Button cmdAssinar;
        private System.Windows.Forms.Button cmdCancelar;
        private System.Windows.Forms.Label lblAguarde;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbResponsavel;
        private System.Windows.Forms.ImageList imgSituacao;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lstSituacao;
        private System.Windows.Forms.Panel pnaviso;
        private System.Windows.Forms.Button cmdEnviarAssinado;
        private System.Windows.Forms.ColumnHeader Responsável;
    }
}
