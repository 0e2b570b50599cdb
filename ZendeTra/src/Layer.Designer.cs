namespace ZendeTra
{
    partial class Layer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Layer));
            this.PNL_neuer_Layer = new System.Windows.Forms.Panel();
            this.LBL_neuerLayerUber = new System.Windows.Forms.Label();
            this.BTN_Name_Abbruch = new OBMENO_Controls.CustomButton();
            this.IMG_List_32 = new System.Windows.Forms.ImageList(this.components);
            this.BTN_neuer_Name_OK = new OBMENO_Controls.CustomButton();
            this.TXT_neuer_Name = new System.Windows.Forms.TextBox();
            this.LBL_neuer_Name = new System.Windows.Forms.Label();
            this.PNL_LayDatei = new System.Windows.Forms.Panel();
            this.PNL_Linie_Neu = new System.Windows.Forms.Panel();
            this.LBL_Linie = new System.Windows.Forms.Label();
            this.LBL_Farbe_Neu = new System.Windows.Forms.Label();
            this.LBL_neu_Farbe = new System.Windows.Forms.Label();
            this.LBL_Staerke2 = new System.Windows.Forms.Label();
            this.SCB_Layer = new System.Windows.Forms.VScrollBar();
            this.PNL_Controls_Vorne = new System.Windows.Forms.Panel();
            this.PNL_Controls = new PanelHD();
            this.LBL_Ueber_aktiv = new System.Windows.Forms.Label();
            this.PNL_Buttons = new System.Windows.Forms.Panel();
            this.BTN_Schraffur = new OBMENO_Controls.CustomButton();
            this.IMG_List_50 = new System.Windows.Forms.ImageList(this.components);
            this.BTN_Layer_Gruppieren = new OBMENO_Controls.CustomButton();
            this.BTN_Abbruch = new OBMENO_Controls.CustomButton();
            this.BTN_OK = new OBMENO_Controls.CustomButton();
            this.BTN_Layer_umbenennen = new OBMENO_Controls.CustomButton();
            this.BTN_neuer_Layer = new OBMENO_Controls.CustomButton();
            this.LBL_alle_Layer = new System.Windows.Forms.Label();
            this.LBL_Kopf = new System.Windows.Forms.Label();
            this.TXT_Name = new System.Windows.Forms.TextBox();
            this.PNL_StartHinweis = new System.Windows.Forms.Panel();
            this.LBL_StartHinweis = new System.Windows.Forms.Label();
            this.PIC_Size = new System.Windows.Forms.PictureBox();
            this.PIC_OBMENO_Logo = new System.Windows.Forms.PictureBox();
            this.LBL_Ueber_Sichtbar = new System.Windows.Forms.Label();
            this.LBL_Ueber_Gesperrt = new System.Windows.Forms.Label();
            this.BTN_Sichtbar_Alle = new OBMENO_Controls.CustomButton();
            this.BTN_Gesperrt_Alle = new OBMENO_Controls.CustomButton();
            this.PNL_nurName = new System.Windows.Forms.Panel();
            this.CHK_nurName = new System.Windows.Forms.CheckBox();
            this.PNL_neuer_Layer.SuspendLayout();
            this.PNL_LayDatei.SuspendLayout();
            this.PNL_Controls_Vorne.SuspendLayout();
            this.PNL_Buttons.SuspendLayout();
            this.PNL_StartHinweis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PIC_Size)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PIC_OBMENO_Logo)).BeginInit();
            this.PNL_nurName.SuspendLayout();
            this.SuspendLayout();
            // 
            // PNL_neuer_Layer
            // 
            this.PNL_neuer_Layer.BackColor = System.Drawing.Color.Silver;
            this.PNL_neuer_Layer.Controls.Add(this.PNL_nurName);
            this.PNL_neuer_Layer.Controls.Add(this.LBL_neuerLayerUber);
            this.PNL_neuer_Layer.Controls.Add(this.BTN_Name_Abbruch);
            this.PNL_neuer_Layer.Controls.Add(this.BTN_neuer_Name_OK);
            this.PNL_neuer_Layer.Controls.Add(this.TXT_neuer_Name);
            this.PNL_neuer_Layer.Controls.Add(this.LBL_neuer_Name);
            this.PNL_neuer_Layer.Controls.Add(this.PNL_LayDatei);
            this.PNL_neuer_Layer.Location = new System.Drawing.Point(229, 59);
            this.PNL_neuer_Layer.Name = "PNL_neuer_Layer";
            this.PNL_neuer_Layer.Size = new System.Drawing.Size(370, 302);
            this.PNL_neuer_Layer.TabIndex = 0;
            this.PNL_neuer_Layer.Visible = false;
            // 
            // LBL_neuerLayerUber
            // 
            this.LBL_neuerLayerUber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_neuerLayerUber.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_neuerLayerUber.Location = new System.Drawing.Point(0, 14);
            this.LBL_neuerLayerUber.Name = "LBL_neuerLayerUber";
            this.LBL_neuerLayerUber.Size = new System.Drawing.Size(370, 24);
            this.LBL_neuerLayerUber.TabIndex = 167;
            this.LBL_neuerLayerUber.Text = "neuen Layer anlegen";
            this.LBL_neuerLayerUber.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BTN_Name_Abbruch
            // 
            this.BTN_Name_Abbruch.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Name_Abbruch.ActiveBackgroundImage = null;
            this.BTN_Name_Abbruch.ActiveImageIndex = -1;
            this.BTN_Name_Abbruch.ActiveText = "";
            this.BTN_Name_Abbruch.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Name_Abbruch.BorderColor = System.Drawing.Color.Black;
            this.BTN_Name_Abbruch.CornerRadius = 20;
            this.BTN_Name_Abbruch.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Name_Abbruch.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Name_Abbruch.DisableImage = true;
            this.BTN_Name_Abbruch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Name_Abbruch.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Name_Abbruch.ImageIndex = 11;
            this.BTN_Name_Abbruch.ImageList = this.IMG_List_32;
            this.BTN_Name_Abbruch.Location = new System.Drawing.Point(8, 243);
            this.BTN_Name_Abbruch.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Name_Abbruch.Name = "BTN_Name_Abbruch";
            this.BTN_Name_Abbruch.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_Name_Abbruch.Size = new System.Drawing.Size(50, 50);
            this.BTN_Name_Abbruch.TabIndex = 161;
            this.BTN_Name_Abbruch.Tag = "0";
            this.BTN_Name_Abbruch.Translate = false;
            this.BTN_Name_Abbruch.UseVisualStyleBackColor = false;
            this.BTN_Name_Abbruch.Click += new System.EventHandler(this.BTN_Name_Abbruch_Click);
            // 
            // IMG_List_32
            // 
            this.IMG_List_32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IMG_List_32.ImageStream")));
            this.IMG_List_32.TransparentColor = System.Drawing.Color.Transparent;
            this.IMG_List_32.Images.SetKeyName(0, "cross.png");
            this.IMG_List_32.Images.SetKeyName(1, "Ok.png");
            this.IMG_List_32.Images.SetKeyName(2, "TrashBlau.png");
            this.IMG_List_32.Images.SetKeyName(3, "Layer_Group.png");
            this.IMG_List_32.Images.SetKeyName(4, "plus.png");
            this.IMG_List_32.Images.SetKeyName(5, "minus.png");
            this.IMG_List_32.Images.SetKeyName(6, "eye_cross3.png");
            this.IMG_List_32.Images.SetKeyName(7, "eye_eye_cross.png");
            this.IMG_List_32.Images.SetKeyName(8, "eye.png");
            this.IMG_List_32.Images.SetKeyName(9, "lock_open.png");
            this.IMG_List_32.Images.SetKeyName(10, "lock_red.png");
            this.IMG_List_32.Images.SetKeyName(11, "rueckpfeil.png");
            // 
            // BTN_neuer_Name_OK
            // 
            this.BTN_neuer_Name_OK.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_neuer_Name_OK.ActiveBackgroundImage = null;
            this.BTN_neuer_Name_OK.ActiveImageIndex = -1;
            this.BTN_neuer_Name_OK.ActiveText = "";
            this.BTN_neuer_Name_OK.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_neuer_Name_OK.BorderColor = System.Drawing.Color.Black;
            this.BTN_neuer_Name_OK.CornerRadius = 20;
            this.BTN_neuer_Name_OK.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_neuer_Name_OK.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_neuer_Name_OK.DisableImage = true;
            this.BTN_neuer_Name_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_neuer_Name_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_neuer_Name_OK.Location = new System.Drawing.Point(311, 243);
            this.BTN_neuer_Name_OK.MarkerColor = System.Drawing.Color.Red;
            this.BTN_neuer_Name_OK.Name = "BTN_neuer_Name_OK";
            this.BTN_neuer_Name_OK.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_neuer_Name_OK.Size = new System.Drawing.Size(50, 50);
            this.BTN_neuer_Name_OK.TabIndex = 160;
            this.BTN_neuer_Name_OK.Tag = "0";
            this.BTN_neuer_Name_OK.Text = "OK";
            this.BTN_neuer_Name_OK.Translate = false;
            this.BTN_neuer_Name_OK.UseVisualStyleBackColor = false;
            this.BTN_neuer_Name_OK.Click += new System.EventHandler(this.BTN_neuer_Name_OK_Click);
            // 
            // TXT_neuer_Name
            // 
            this.TXT_neuer_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_neuer_Name.Location = new System.Drawing.Point(86, 44);
            this.TXT_neuer_Name.Name = "TXT_neuer_Name";
            this.TXT_neuer_Name.Size = new System.Drawing.Size(275, 29);
            this.TXT_neuer_Name.TabIndex = 1;
            this.TXT_neuer_Name.Click += new System.EventHandler(this.TXT_neuer_Name_Click);
            // 
            // LBL_neuer_Name
            // 
            this.LBL_neuer_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_neuer_Name.Location = new System.Drawing.Point(3, 47);
            this.LBL_neuer_Name.Name = "LBL_neuer_Name";
            this.LBL_neuer_Name.Size = new System.Drawing.Size(76, 24);
            this.LBL_neuer_Name.TabIndex = 0;
            this.LBL_neuer_Name.Text = "Name";
            this.LBL_neuer_Name.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PNL_LayDatei
            // 
            this.PNL_LayDatei.Controls.Add(this.PNL_Linie_Neu);
            this.PNL_LayDatei.Controls.Add(this.LBL_Linie);
            this.PNL_LayDatei.Controls.Add(this.LBL_Farbe_Neu);
            this.PNL_LayDatei.Controls.Add(this.LBL_neu_Farbe);
            this.PNL_LayDatei.Controls.Add(this.LBL_Staerke2);
            this.PNL_LayDatei.Location = new System.Drawing.Point(4, 83);
            this.PNL_LayDatei.Name = "PNL_LayDatei";
            this.PNL_LayDatei.Size = new System.Drawing.Size(356, 103);
            this.PNL_LayDatei.TabIndex = 169;
            // 
            // PNL_Linie_Neu
            // 
            this.PNL_Linie_Neu.Location = new System.Drawing.Point(82, 10);
            this.PNL_Linie_Neu.Name = "PNL_Linie_Neu";
            this.PNL_Linie_Neu.Size = new System.Drawing.Size(118, 28);
            this.PNL_Linie_Neu.TabIndex = 168;
            this.PNL_Linie_Neu.Click += new System.EventHandler(this.Linie_Farbe_Click);
            // 
            // LBL_Linie
            // 
            this.LBL_Linie.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Linie.Location = new System.Drawing.Point(0, 11);
            this.LBL_Linie.Name = "LBL_Linie";
            this.LBL_Linie.Size = new System.Drawing.Size(75, 24);
            this.LBL_Linie.TabIndex = 162;
            this.LBL_Linie.Text = "Linie";
            this.LBL_Linie.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_Farbe_Neu
            // 
            this.LBL_Farbe_Neu.BackColor = System.Drawing.Color.White;
            this.LBL_Farbe_Neu.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LBL_Farbe_Neu.Location = new System.Drawing.Point(82, 63);
            this.LBL_Farbe_Neu.Name = "LBL_Farbe_Neu";
            this.LBL_Farbe_Neu.Size = new System.Drawing.Size(84, 23);
            this.LBL_Farbe_Neu.TabIndex = 166;
            this.LBL_Farbe_Neu.Click += new System.EventHandler(this.Linie_Farbe_Click);
            // 
            // LBL_neu_Farbe
            // 
            this.LBL_neu_Farbe.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_neu_Farbe.Location = new System.Drawing.Point(0, 62);
            this.LBL_neu_Farbe.Name = "LBL_neu_Farbe";
            this.LBL_neu_Farbe.Size = new System.Drawing.Size(75, 24);
            this.LBL_neu_Farbe.TabIndex = 165;
            this.LBL_neu_Farbe.Text = "Farbe";
            this.LBL_neu_Farbe.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_Staerke2
            // 
            this.LBL_Staerke2.AutoSize = true;
            this.LBL_Staerke2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Staerke2.Location = new System.Drawing.Point(231, 11);
            this.LBL_Staerke2.Name = "LBL_Staerke2";
            this.LBL_Staerke2.Size = new System.Drawing.Size(82, 24);
            this.LBL_Staerke2.TabIndex = 163;
            this.LBL_Staerke2.Text = "0,00 mm";
            // 
            // SCB_Layer
            // 
            this.SCB_Layer.Dock = System.Windows.Forms.DockStyle.Right;
            this.SCB_Layer.Location = new System.Drawing.Point(1039, 50);
            this.SCB_Layer.Name = "SCB_Layer";
            this.SCB_Layer.Size = new System.Drawing.Size(45, 494);
            this.SCB_Layer.TabIndex = 149;
            this.SCB_Layer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.SCB_Layer_Scroll);
            // 
            // PNL_Controls_Vorne
            // 
            this.PNL_Controls_Vorne.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PNL_Controls_Vorne.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PNL_Controls_Vorne.Controls.Add(this.PNL_Controls);
            this.PNL_Controls_Vorne.Location = new System.Drawing.Point(0, 54);
            this.PNL_Controls_Vorne.Name = "PNL_Controls_Vorne";
            this.PNL_Controls_Vorne.Size = new System.Drawing.Size(1039, 430);
            this.PNL_Controls_Vorne.TabIndex = 150;
            this.PNL_Controls_Vorne.Visible = false;
            // 
            // PNL_Controls
            // 
            this.PNL_Controls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PNL_Controls.AutoScroll = true;
            this.PNL_Controls.Location = new System.Drawing.Point(0, 0);
            this.PNL_Controls.Name = "PNL_Controls";
            this.PNL_Controls.Size = new System.Drawing.Size(1118, 453);
            this.PNL_Controls.TabIndex = 148;
            this.PNL_Controls.Scroll += new System.Windows.Forms.ScrollEventHandler(this.PNL_Controls_Scroll);
            // 
            // LBL_Ueber_aktiv
            // 
            this.LBL_Ueber_aktiv.AutoSize = true;
            this.LBL_Ueber_aktiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Ueber_aktiv.Location = new System.Drawing.Point(0, 59);
            this.LBL_Ueber_aktiv.Name = "LBL_Ueber_aktiv";
            this.LBL_Ueber_aktiv.Size = new System.Drawing.Size(46, 24);
            this.LBL_Ueber_aktiv.TabIndex = 153;
            this.LBL_Ueber_aktiv.Text = "aktiv";
            this.LBL_Ueber_aktiv.Visible = false;
            // 
            // PNL_Buttons
            // 
            this.PNL_Buttons.Controls.Add(this.BTN_Schraffur);
            this.PNL_Buttons.Controls.Add(this.BTN_Layer_Gruppieren);
            this.PNL_Buttons.Controls.Add(this.BTN_Abbruch);
            this.PNL_Buttons.Controls.Add(this.BTN_OK);
            this.PNL_Buttons.Controls.Add(this.BTN_Layer_umbenennen);
            this.PNL_Buttons.Controls.Add(this.BTN_neuer_Layer);
            this.PNL_Buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_Buttons.Location = new System.Drawing.Point(0, 544);
            this.PNL_Buttons.Name = "PNL_Buttons";
            this.PNL_Buttons.Size = new System.Drawing.Size(1084, 55);
            this.PNL_Buttons.TabIndex = 160;
            // 
            // BTN_Schraffur
            // 
            this.BTN_Schraffur.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Schraffur.ActiveBackgroundImage = null;
            this.BTN_Schraffur.ActiveImageIndex = -1;
            this.BTN_Schraffur.ActiveText = "";
            this.BTN_Schraffur.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Schraffur.BorderColor = System.Drawing.Color.Black;
            this.BTN_Schraffur.CornerRadius = 15;
            this.BTN_Schraffur.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Schraffur.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Schraffur.DisableImage = true;
            this.BTN_Schraffur.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Schraffur.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Schraffur.ImageIndex = 4;
            this.BTN_Schraffur.ImageList = this.IMG_List_50;
            this.BTN_Schraffur.Location = new System.Drawing.Point(258, 0);
            this.BTN_Schraffur.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Schraffur.Name = "BTN_Schraffur";
            this.BTN_Schraffur.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_Schraffur.Size = new System.Drawing.Size(50, 50);
            this.BTN_Schraffur.TabIndex = 165;
            this.BTN_Schraffur.Tag = "0";
            this.BTN_Schraffur.Translate = false;
            this.BTN_Schraffur.UseVisualStyleBackColor = false;
            this.BTN_Schraffur.Click += new System.EventHandler(this.BTN_Schraffur_Click);
            // 
            // IMG_List_50
            // 
            this.IMG_List_50.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IMG_List_50.ImageStream")));
            this.IMG_List_50.TransparentColor = System.Drawing.Color.Transparent;
            this.IMG_List_50.Images.SetKeyName(0, "Edit.png");
            this.IMG_List_50.Images.SetKeyName(1, "Neu.png");
            this.IMG_List_50.Images.SetKeyName(2, "Cancel.png");
            this.IMG_List_50.Images.SetKeyName(3, "eye_eye_cross_50.png");
            this.IMG_List_50.Images.SetKeyName(4, "Schraffur.png");
            this.IMG_List_50.Images.SetKeyName(5, "collapse.png");
            this.IMG_List_50.Images.SetKeyName(6, "Expand1.png");
            // 
            // BTN_Layer_Gruppieren
            // 
            this.BTN_Layer_Gruppieren.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Layer_Gruppieren.ActiveBackgroundImage = null;
            this.BTN_Layer_Gruppieren.ActiveImageIndex = -1;
            this.BTN_Layer_Gruppieren.ActiveText = "";
            this.BTN_Layer_Gruppieren.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Layer_Gruppieren.BorderColor = System.Drawing.Color.Black;
            this.BTN_Layer_Gruppieren.CornerRadius = 15;
            this.BTN_Layer_Gruppieren.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Layer_Gruppieren.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Layer_Gruppieren.DisableImage = true;
            this.BTN_Layer_Gruppieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Layer_Gruppieren.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Layer_Gruppieren.ImageIndex = 3;
            this.BTN_Layer_Gruppieren.ImageList = this.IMG_List_32;
            this.BTN_Layer_Gruppieren.Location = new System.Drawing.Point(202, 0);
            this.BTN_Layer_Gruppieren.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Layer_Gruppieren.Name = "BTN_Layer_Gruppieren";
            this.BTN_Layer_Gruppieren.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_Layer_Gruppieren.Size = new System.Drawing.Size(50, 50);
            this.BTN_Layer_Gruppieren.TabIndex = 164;
            this.BTN_Layer_Gruppieren.Tag = "0";
            this.BTN_Layer_Gruppieren.Translate = false;
            this.BTN_Layer_Gruppieren.UseVisualStyleBackColor = false;
            this.BTN_Layer_Gruppieren.Click += new System.EventHandler(this.BTN_Layer_Gruppieren_Click);
            // 
            // BTN_Abbruch
            // 
            this.BTN_Abbruch.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Abbruch.ActiveBackgroundImage = null;
            this.BTN_Abbruch.ActiveImageIndex = -1;
            this.BTN_Abbruch.ActiveText = "";
            this.BTN_Abbruch.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Abbruch.BorderColor = System.Drawing.Color.Black;
            this.BTN_Abbruch.CornerRadius = 15;
            this.BTN_Abbruch.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Abbruch.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Abbruch.DisableImage = true;
            this.BTN_Abbruch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Abbruch.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Abbruch.ImageIndex = 11;
            this.BTN_Abbruch.ImageList = this.IMG_List_32;
            this.BTN_Abbruch.Location = new System.Drawing.Point(12, 0);
            this.BTN_Abbruch.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Abbruch.Name = "BTN_Abbruch";
            this.BTN_Abbruch.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_Abbruch.Size = new System.Drawing.Size(50, 50);
            this.BTN_Abbruch.TabIndex = 163;
            this.BTN_Abbruch.Tag = "0";
            this.BTN_Abbruch.Translate = false;
            this.BTN_Abbruch.UseVisualStyleBackColor = false;
            this.BTN_Abbruch.Click += new System.EventHandler(this.BTN_Abbruch_Click);
            // 
            // BTN_OK
            // 
            this.BTN_OK.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_OK.ActiveBackgroundImage = null;
            this.BTN_OK.ActiveImageIndex = -1;
            this.BTN_OK.ActiveText = "";
            this.BTN_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_OK.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_OK.BorderColor = System.Drawing.Color.Black;
            this.BTN_OK.CornerRadius = 15;
            this.BTN_OK.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_OK.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_OK.DisableImage = true;
            this.BTN_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_OK.Location = new System.Drawing.Point(1022, 0);
            this.BTN_OK.MarkerColor = System.Drawing.Color.Red;
            this.BTN_OK.Name = "BTN_OK";
            this.BTN_OK.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_OK.Size = new System.Drawing.Size(50, 50);
            this.BTN_OK.TabIndex = 159;
            this.BTN_OK.Tag = "0";
            this.BTN_OK.Text = "OK";
            this.BTN_OK.Translate = false;
            this.BTN_OK.UseVisualStyleBackColor = false;
            this.BTN_OK.Click += new System.EventHandler(this.BTN_OK_Click);
            // 
            // BTN_Layer_umbenennen
            // 
            this.BTN_Layer_umbenennen.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Layer_umbenennen.ActiveBackgroundImage = null;
            this.BTN_Layer_umbenennen.ActiveImageIndex = -1;
            this.BTN_Layer_umbenennen.ActiveText = "";
            this.BTN_Layer_umbenennen.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Layer_umbenennen.BorderColor = System.Drawing.Color.Black;
            this.BTN_Layer_umbenennen.CornerRadius = 15;
            this.BTN_Layer_umbenennen.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Layer_umbenennen.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Layer_umbenennen.DisableImage = true;
            this.BTN_Layer_umbenennen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Layer_umbenennen.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Layer_umbenennen.ImageIndex = 0;
            this.BTN_Layer_umbenennen.ImageList = this.IMG_List_50;
            this.BTN_Layer_umbenennen.Location = new System.Drawing.Point(90, 0);
            this.BTN_Layer_umbenennen.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Layer_umbenennen.Name = "BTN_Layer_umbenennen";
            this.BTN_Layer_umbenennen.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_Layer_umbenennen.Size = new System.Drawing.Size(50, 50);
            this.BTN_Layer_umbenennen.TabIndex = 158;
            this.BTN_Layer_umbenennen.Tag = "0";
            this.BTN_Layer_umbenennen.Translate = false;
            this.BTN_Layer_umbenennen.UseVisualStyleBackColor = false;
            this.BTN_Layer_umbenennen.Click += new System.EventHandler(this.BTN_Layer_umbenennen_Click);
            // 
            // BTN_neuer_Layer
            // 
            this.BTN_neuer_Layer.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_neuer_Layer.ActiveBackgroundImage = null;
            this.BTN_neuer_Layer.ActiveImageIndex = -1;
            this.BTN_neuer_Layer.ActiveText = "";
            this.BTN_neuer_Layer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_neuer_Layer.BorderColor = System.Drawing.Color.Black;
            this.BTN_neuer_Layer.CornerRadius = 15;
            this.BTN_neuer_Layer.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_neuer_Layer.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_neuer_Layer.DisableImage = true;
            this.BTN_neuer_Layer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_neuer_Layer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_neuer_Layer.ImageIndex = 1;
            this.BTN_neuer_Layer.ImageList = this.IMG_List_50;
            this.BTN_neuer_Layer.Location = new System.Drawing.Point(146, 0);
            this.BTN_neuer_Layer.MarkerColor = System.Drawing.Color.Red;
            this.BTN_neuer_Layer.Name = "BTN_neuer_Layer";
            this.BTN_neuer_Layer.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_neuer_Layer.Size = new System.Drawing.Size(50, 50);
            this.BTN_neuer_Layer.TabIndex = 156;
            this.BTN_neuer_Layer.Tag = "0";
            this.BTN_neuer_Layer.Translate = false;
            this.BTN_neuer_Layer.UseVisualStyleBackColor = false;
            this.BTN_neuer_Layer.Click += new System.EventHandler(this.BTN_neuer_Layer_Click);
            // 
            // LBL_alle_Layer
            // 
            this.LBL_alle_Layer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_alle_Layer.AutoSize = true;
            this.LBL_alle_Layer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_alle_Layer.Location = new System.Drawing.Point(338, 498);
            this.LBL_alle_Layer.Name = "LBL_alle_Layer";
            this.LBL_alle_Layer.Size = new System.Drawing.Size(93, 24);
            this.LBL_alle_Layer.TabIndex = 164;
            this.LBL_alle_Layer.Text = "Alle Layer";
            this.LBL_alle_Layer.Visible = false;
            // 
            // LBL_Kopf
            // 
            this.LBL_Kopf.BackColor = System.Drawing.Color.Black;
            this.LBL_Kopf.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_Kopf.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Kopf.ForeColor = System.Drawing.Color.White;
            this.LBL_Kopf.Location = new System.Drawing.Point(0, 0);
            this.LBL_Kopf.Name = "LBL_Kopf";
            this.LBL_Kopf.Size = new System.Drawing.Size(1084, 50);
            this.LBL_Kopf.TabIndex = 165;
            this.LBL_Kopf.Text = "Layer Verwaltung";
            this.LBL_Kopf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_Kopf.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_Kopf_MouseDown);
            this.LBL_Kopf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_Kopf_MouseMove);
            this.LBL_Kopf.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LBL_Kopf_MouseUp);
            // 
            // TXT_Name
            // 
            this.TXT_Name.Location = new System.Drawing.Point(12, 505);
            this.TXT_Name.Name = "TXT_Name";
            this.TXT_Name.Size = new System.Drawing.Size(100, 20);
            this.TXT_Name.TabIndex = 170;
            this.TXT_Name.Visible = false;
            // 
            // PNL_StartHinweis
            // 
            this.PNL_StartHinweis.BackColor = System.Drawing.Color.Silver;
            this.PNL_StartHinweis.Controls.Add(this.LBL_StartHinweis);
            this.PNL_StartHinweis.Location = new System.Drawing.Point(100, 125);
            this.PNL_StartHinweis.Name = "PNL_StartHinweis";
            this.PNL_StartHinweis.Size = new System.Drawing.Size(247, 142);
            this.PNL_StartHinweis.TabIndex = 171;
            // 
            // LBL_StartHinweis
            // 
            this.LBL_StartHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_StartHinweis.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_StartHinweis.Location = new System.Drawing.Point(4, 46);
            this.LBL_StartHinweis.Name = "LBL_StartHinweis";
            this.LBL_StartHinweis.Size = new System.Drawing.Size(240, 44);
            this.LBL_StartHinweis.TabIndex = 165;
            this.LBL_StartHinweis.Text = "lade Layer ...";
            this.LBL_StartHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PIC_Size
            // 
            this.PIC_Size.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PIC_Size.BackColor = System.Drawing.Color.Black;
            this.PIC_Size.Image = global::ZendeTra.Properties.Resources.Full_Size;
            this.PIC_Size.Location = new System.Drawing.Point(966, 0);
            this.PIC_Size.Name = "PIC_Size";
            this.PIC_Size.Size = new System.Drawing.Size(50, 50);
            this.PIC_Size.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PIC_Size.TabIndex = 172;
            this.PIC_Size.TabStop = false;
            this.PIC_Size.Click += new System.EventHandler(this.PIC_Size_Click);
            // 
            // PIC_OBMENO_Logo
            // 
            this.PIC_OBMENO_Logo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PIC_OBMENO_Logo.BackColor = System.Drawing.Color.Black;
            this.PIC_OBMENO_Logo.Image = global::ZendeTra.Properties.Resources.Close_Box_Red_1_;
            this.PIC_OBMENO_Logo.Location = new System.Drawing.Point(1022, 0);
            this.PIC_OBMENO_Logo.Name = "PIC_OBMENO_Logo";
            this.PIC_OBMENO_Logo.Size = new System.Drawing.Size(50, 50);
            this.PIC_OBMENO_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PIC_OBMENO_Logo.TabIndex = 166;
            this.PIC_OBMENO_Logo.TabStop = false;
            this.PIC_OBMENO_Logo.Click += new System.EventHandler(this.BTN_OK_Click);
            // 
            // LBL_Ueber_Sichtbar
            // 
            this.LBL_Ueber_Sichtbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Ueber_Sichtbar.Image = ((System.Drawing.Image)(resources.GetObject("LBL_Ueber_Sichtbar.Image")));
            this.LBL_Ueber_Sichtbar.Location = new System.Drawing.Point(443, 59);
            this.LBL_Ueber_Sichtbar.Name = "LBL_Ueber_Sichtbar";
            this.LBL_Ueber_Sichtbar.Size = new System.Drawing.Size(40, 30);
            this.LBL_Ueber_Sichtbar.TabIndex = 147;
            this.LBL_Ueber_Sichtbar.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LBL_Ueber_Sichtbar.Visible = false;
            // 
            // LBL_Ueber_Gesperrt
            // 
            this.LBL_Ueber_Gesperrt.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Ueber_Gesperrt.Image = ((System.Drawing.Image)(resources.GetObject("LBL_Ueber_Gesperrt.Image")));
            this.LBL_Ueber_Gesperrt.Location = new System.Drawing.Point(531, 59);
            this.LBL_Ueber_Gesperrt.Name = "LBL_Ueber_Gesperrt";
            this.LBL_Ueber_Gesperrt.Size = new System.Drawing.Size(40, 30);
            this.LBL_Ueber_Gesperrt.TabIndex = 146;
            this.LBL_Ueber_Gesperrt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LBL_Ueber_Gesperrt.Visible = false;
            // 
            // BTN_Sichtbar_Alle
            // 
            this.BTN_Sichtbar_Alle.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Sichtbar_Alle.ActiveBackgroundImage = null;
            this.BTN_Sichtbar_Alle.ActiveImageIndex = -1;
            this.BTN_Sichtbar_Alle.ActiveText = "";
            this.BTN_Sichtbar_Alle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Sichtbar_Alle.BorderColor = System.Drawing.Color.Black;
            this.BTN_Sichtbar_Alle.CornerRadius = 20;
            this.BTN_Sichtbar_Alle.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Sichtbar_Alle.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Sichtbar_Alle.DisableImage = true;
            this.BTN_Sichtbar_Alle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Sichtbar_Alle.ImageIndex = 8;
            this.BTN_Sichtbar_Alle.ImageList = this.IMG_List_32;
            this.BTN_Sichtbar_Alle.Location = new System.Drawing.Point(458, 489);
            this.BTN_Sichtbar_Alle.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Sichtbar_Alle.Name = "BTN_Sichtbar_Alle";
            this.BTN_Sichtbar_Alle.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_Sichtbar_Alle.Size = new System.Drawing.Size(50, 50);
            this.BTN_Sichtbar_Alle.TabIndex = 163;
            this.BTN_Sichtbar_Alle.Tag = "1";
            this.BTN_Sichtbar_Alle.Translate = false;
            this.BTN_Sichtbar_Alle.Visible = false;
            this.BTN_Sichtbar_Alle.Click += new System.EventHandler(this.BTN_Sichtbar_Alle_Click);
            // 
            // BTN_Gesperrt_Alle
            // 
            this.BTN_Gesperrt_Alle.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Gesperrt_Alle.ActiveBackgroundImage = null;
            this.BTN_Gesperrt_Alle.ActiveImageIndex = -1;
            this.BTN_Gesperrt_Alle.ActiveText = "";
            this.BTN_Gesperrt_Alle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Gesperrt_Alle.BorderColor = System.Drawing.Color.Black;
            this.BTN_Gesperrt_Alle.CornerRadius = 20;
            this.BTN_Gesperrt_Alle.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Gesperrt_Alle.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Gesperrt_Alle.DisableImage = true;
            this.BTN_Gesperrt_Alle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Gesperrt_Alle.ImageIndex = 9;
            this.BTN_Gesperrt_Alle.ImageList = this.IMG_List_32;
            this.BTN_Gesperrt_Alle.Location = new System.Drawing.Point(550, 489);
            this.BTN_Gesperrt_Alle.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Gesperrt_Alle.Name = "BTN_Gesperrt_Alle";
            this.BTN_Gesperrt_Alle.RoundCorners = OBMENO_Controls.Corners.AllRounded;
            this.BTN_Gesperrt_Alle.Size = new System.Drawing.Size(50, 50);
            this.BTN_Gesperrt_Alle.TabIndex = 162;
            this.BTN_Gesperrt_Alle.Tag = "0";
            this.BTN_Gesperrt_Alle.Translate = false;
            this.BTN_Gesperrt_Alle.Visible = false;
            this.BTN_Gesperrt_Alle.Click += new System.EventHandler(this.BTN_Gesperrt_Alle_Click);
            // 
            // PNL_nurName
            // 
            this.PNL_nurName.Controls.Add(this.CHK_nurName);
            this.PNL_nurName.Location = new System.Drawing.Point(4, 192);
            this.PNL_nurName.Name = "PNL_nurName";
            this.PNL_nurName.Size = new System.Drawing.Size(356, 45);
            this.PNL_nurName.TabIndex = 170;
            this.PNL_nurName.Visible = false;
            // 
            // CHK_nurName
            // 
            this.CHK_nurName.AutoSize = true;
            this.CHK_nurName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CHK_nurName.Location = new System.Drawing.Point(82, 3);
            this.CHK_nurName.Name = "CHK_nurName";
            this.CHK_nurName.Size = new System.Drawing.Size(198, 28);
            this.CHK_nurName.TabIndex = 0;
            this.CHK_nurName.Text = "nur Namen anlegen";
            this.CHK_nurName.UseVisualStyleBackColor = true;
            // 
            // Layer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.ClientSize = new System.Drawing.Size(1084, 599);
            this.ControlBox = false;
            this.Controls.Add(this.PIC_Size);
            this.Controls.Add(this.PNL_neuer_Layer);
            this.Controls.Add(this.PNL_StartHinweis);
            this.Controls.Add(this.SCB_Layer);
            this.Controls.Add(this.TXT_Name);
            this.Controls.Add(this.PIC_OBMENO_Logo);
            this.Controls.Add(this.LBL_Kopf);
            this.Controls.Add(this.LBL_alle_Layer);
            this.Controls.Add(this.BTN_Sichtbar_Alle);
            this.Controls.Add(this.BTN_Gesperrt_Alle);
            this.Controls.Add(this.PNL_Buttons);
            this.Controls.Add(this.PNL_Controls_Vorne);
            this.Controls.Add(this.LBL_Ueber_Sichtbar);
            this.Controls.Add(this.LBL_Ueber_Gesperrt);
            this.Controls.Add(this.LBL_Ueber_aktiv);
            this.Name = "Layer";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FRM_Layer_Load);
            this.Shown += new System.EventHandler(this.Layer_Shown);
            this.Resize += new System.EventHandler(this.Layer_Resize);
            this.PNL_neuer_Layer.ResumeLayout(false);
            this.PNL_neuer_Layer.PerformLayout();
            this.PNL_LayDatei.ResumeLayout(false);
            this.PNL_LayDatei.PerformLayout();
            this.PNL_Controls_Vorne.ResumeLayout(false);
            this.PNL_Buttons.ResumeLayout(false);
            this.PNL_StartHinweis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PIC_Size)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PIC_OBMENO_Logo)).EndInit();
            this.PNL_nurName.ResumeLayout(false);
            this.PNL_nurName.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel PNL_neuer_Layer;
        private System.Windows.Forms.TextBox TXT_neuer_Name;
        private System.Windows.Forms.Label LBL_neuer_Name;
        private System.Windows.Forms.Label LBL_Linie;
        private System.Windows.Forms.Label LBL_Staerke2;
        private System.Windows.Forms.Label LBL_neu_Farbe;
        private System.Windows.Forms.Panel PNL_Buttons;
        private System.Windows.Forms.Label LBL_Farbe_Neu;
        private OBMENO_Controls.CustomButton BTN_Gesperrt_Alle;
        private OBMENO_Controls.CustomButton BTN_Sichtbar_Alle;
        private System.Windows.Forms.ImageList IMG_List_32;
        private System.Windows.Forms.Label LBL_alle_Layer;
        private System.Windows.Forms.PictureBox PIC_OBMENO_Logo;
        private System.Windows.Forms.ImageList IMG_List_50;
        private System.Windows.Forms.TextBox TXT_Name;
        private System.Windows.Forms.Label LBL_neuerLayerUber;
        private System.Windows.Forms.Panel PNL_Linie_Neu;
        private System.Windows.Forms.Panel PNL_StartHinweis;
        private System.Windows.Forms.Label LBL_StartHinweis;
        private PanelHD PNL_Controls;
        private System.Windows.Forms.Label LBL_Ueber_Gesperrt;
        private System.Windows.Forms.Label LBL_Ueber_Sichtbar;
        private System.Windows.Forms.VScrollBar SCB_Layer;
        private System.Windows.Forms.Panel PNL_Controls_Vorne;
        private System.Windows.Forms.Label LBL_Ueber_aktiv;
        private OBMENO_Controls.CustomButton BTN_neuer_Layer;
        private OBMENO_Controls.CustomButton BTN_Layer_umbenennen;
        private OBMENO_Controls.CustomButton BTN_OK;
        private OBMENO_Controls.CustomButton BTN_Name_Abbruch;
        private OBMENO_Controls.CustomButton BTN_neuer_Name_OK;
        private System.Windows.Forms.Label LBL_Kopf;
        private OBMENO_Controls.CustomButton BTN_Abbruch;
        private OBMENO_Controls.CustomButton BTN_Layer_Gruppieren;
        private OBMENO_Controls.CustomButton BTN_Schraffur;
        private System.Windows.Forms.PictureBox PIC_Size;
        private System.Windows.Forms.Panel PNL_LayDatei;
        private System.Windows.Forms.Panel PNL_nurName;
        private System.Windows.Forms.CheckBox CHK_nurName;
    }
}
