namespace DorraNix
{
    partial class NTRIP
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NTRIP));
            this.PNL_Daten = new System.Windows.Forms.Panel();
            this.GRP_Verbindungstest = new System.Windows.Forms.GroupBox();
            this.BTN_Test = new CustomButton();
            this.LBL_TCPIP = new System.Windows.Forms.Label();
            this.LBL_Seriell = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.RDB_TCP = new System.Windows.Forms.RadioButton();
            this.RDB_Seriell = new System.Windows.Forms.RadioButton();
            this.TXT_IP = new System.Windows.Forms.TextBox();
            this.CBO_Ports = new System.Windows.Forms.ComboBox();
            this.LBL_Rover = new System.Windows.Forms.Label();
            this.LBL_KorrekturdatenDienst = new System.Windows.Forms.Label();
            this.LBL_Dienst_Test = new System.Windows.Forms.Label();
            this.LBL_Rover_Test = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.CHK_Flatrate = new System.Windows.Forms.CheckBox();
            this.TXT_Adresse = new System.Windows.Forms.TextBox();
            this.TXT_Port = new System.Windows.Forms.TextBox();
            this.TXT_Mountpoint = new System.Windows.Forms.TextBox();
            this.TXT_User = new System.Windows.Forms.TextBox();
            this.TXT_Passwort = new System.Windows.Forms.TextBox();
            this.LBL_Mountpoint = new System.Windows.Forms.Label();
            this.LBL_Port = new System.Windows.Forms.Label();
            this.LBL_User = new System.Windows.Forms.Label();
            this.LBL_Passwort = new System.Windows.Forms.Label();
            this.LBL_Adresse = new System.Windows.Forms.Label();
            this.TXT_Senden_Port2 = new System.Windows.Forms.TextBox();
            this.CHK_Aktiv = new System.Windows.Forms.CheckBox();
            this.PNL_Mountpoint = new System.Windows.Forms.Panel();
            this.BTN_Mointpoint_Uebernehmen = new CustomButton();
            this.GRID_Mountpoint = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LBL_MountpointsGefunden = new System.Windows.Forms.Label();
            this.BTN_Mountpoint_abbruch = new CustomButton();
            this.IMG_50 = new System.Windows.Forms.ImageList(this.components);
            this.PNL_Daten1 = new System.Windows.Forms.Panel();
            this.BTN_Mountpoint_Suchen = new CustomButton();
            this.TXT_Senden_Port1 = new System.Windows.Forms.TextBox();
            this.timerTest = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.CBO_Namen = new System.Windows.Forms.ComboBox();
            this.LBL_Name = new System.Windows.Forms.Label();
            this.BTN_Ende = new CustomButton();
            this.BTN_Abbruch = new CustomButton();
            this.PIC_OBMENO_Logo = new System.Windows.Forms.PictureBox();
            this.LBL_Kopf = new System.Windows.Forms.Label();
            this.PNL_Daten.SuspendLayout();
            this.GRP_Verbindungstest.SuspendLayout();
            this.panel1.SuspendLayout();
            this.PNL_Mountpoint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GRID_Mountpoint)).BeginInit();
            this.PNL_Daten1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PIC_OBMENO_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // PNL_Daten
            // 
            this.PNL_Daten.Controls.Add(this.GRP_Verbindungstest);
            this.PNL_Daten.Controls.Add(this.CHK_Flatrate);
            this.PNL_Daten.Controls.Add(this.TXT_Adresse);
            this.PNL_Daten.Controls.Add(this.TXT_Port);
            this.PNL_Daten.Controls.Add(this.TXT_Mountpoint);
            this.PNL_Daten.Controls.Add(this.TXT_User);
            this.PNL_Daten.Controls.Add(this.TXT_Passwort);
            this.PNL_Daten.Controls.Add(this.LBL_Mountpoint);
            this.PNL_Daten.Controls.Add(this.LBL_Port);
            this.PNL_Daten.Controls.Add(this.LBL_User);
            this.PNL_Daten.Controls.Add(this.LBL_Passwort);
            this.PNL_Daten.Controls.Add(this.LBL_Adresse);
            this.PNL_Daten.Location = new System.Drawing.Point(0, 97);
            this.PNL_Daten.Name = "PNL_Daten";
            this.PNL_Daten.Size = new System.Drawing.Size(779, 601);
            this.PNL_Daten.TabIndex = 71;
            // 
            // GRP_Verbindungstest
            // 
            this.GRP_Verbindungstest.Controls.Add(this.BTN_Test);
            this.GRP_Verbindungstest.Controls.Add(this.LBL_TCPIP);
            this.GRP_Verbindungstest.Controls.Add(this.LBL_Seriell);
            this.GRP_Verbindungstest.Controls.Add(this.panel1);
            this.GRP_Verbindungstest.Controls.Add(this.TXT_IP);
            this.GRP_Verbindungstest.Controls.Add(this.CBO_Ports);
            this.GRP_Verbindungstest.Controls.Add(this.LBL_Rover);
            this.GRP_Verbindungstest.Controls.Add(this.LBL_KorrekturdatenDienst);
            this.GRP_Verbindungstest.Controls.Add(this.LBL_Dienst_Test);
            this.GRP_Verbindungstest.Controls.Add(this.LBL_Rover_Test);
            this.GRP_Verbindungstest.Controls.Add(this.label3);
            this.GRP_Verbindungstest.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GRP_Verbindungstest.Location = new System.Drawing.Point(219, 292);
            this.GRP_Verbindungstest.Name = "GRP_Verbindungstest";
            this.GRP_Verbindungstest.Size = new System.Drawing.Size(533, 306);
            this.GRP_Verbindungstest.TabIndex = 99;
            this.GRP_Verbindungstest.TabStop = false;
            this.GRP_Verbindungstest.Text = "Verbindungstest";
            // 
            // BTN_Test
            // 
            this.BTN_Test.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Test.ActiveBackgroundImage = null;
            this.BTN_Test.ActiveImageIndex = -1;
            this.BTN_Test.ActiveText = "";
            this.BTN_Test.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Test.BorderColor = System.Drawing.Color.Black;
            this.BTN_Test.CornerRadius = 20;
            this.BTN_Test.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Test.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Test.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Test.Location = new System.Drawing.Point(163, 28);
            this.BTN_Test.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Test.Name = "BTN_Test";
            this.BTN_Test.RoundCorners = Corners.All;
            this.BTN_Test.Size = new System.Drawing.Size(190, 64);
            this.BTN_Test.TabIndex = 93;
            this.BTN_Test.Text = "Start Test";
            this.BTN_Test.Translate = false;
            this.BTN_Test.UseVisualStyleBackColor = false;
            this.BTN_Test.Click += new System.EventHandler(this.BTN_Test_Click);
            // 
            // LBL_TCPIP
            // 
            this.LBL_TCPIP.AutoSize = true;
            this.LBL_TCPIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_TCPIP.Location = new System.Drawing.Point(33, 155);
            this.LBL_TCPIP.Name = "LBL_TCPIP";
            this.LBL_TCPIP.Size = new System.Drawing.Size(68, 24);
            this.LBL_TCPIP.TabIndex = 97;
            this.LBL_TCPIP.Text = "TCP/IP";
            // 
            // LBL_Seriell
            // 
            this.LBL_Seriell.AutoSize = true;
            this.LBL_Seriell.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Seriell.Location = new System.Drawing.Point(35, 107);
            this.LBL_Seriell.Name = "LBL_Seriell";
            this.LBL_Seriell.Size = new System.Drawing.Size(62, 24);
            this.LBL_Seriell.TabIndex = 96;
            this.LBL_Seriell.Text = "Seriell";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RDB_TCP);
            this.panel1.Controls.Add(this.RDB_Seriell);
            this.panel1.Location = new System.Drawing.Point(462, 109);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(22, 70);
            this.panel1.TabIndex = 95;
            // 
            // RDB_TCP
            // 
            this.RDB_TCP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RDB_TCP.AutoSize = true;
            this.RDB_TCP.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RDB_TCP.Location = new System.Drawing.Point(3, 48);
            this.RDB_TCP.Name = "RDB_TCP";
            this.RDB_TCP.Size = new System.Drawing.Size(14, 13);
            this.RDB_TCP.TabIndex = 1;
            this.RDB_TCP.UseVisualStyleBackColor = true;
            // 
            // RDB_Seriell
            // 
            this.RDB_Seriell.AutoSize = true;
            this.RDB_Seriell.Checked = true;
            this.RDB_Seriell.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RDB_Seriell.Location = new System.Drawing.Point(3, 0);
            this.RDB_Seriell.Name = "RDB_Seriell";
            this.RDB_Seriell.Size = new System.Drawing.Size(14, 13);
            this.RDB_Seriell.TabIndex = 0;
            this.RDB_Seriell.TabStop = true;
            this.RDB_Seriell.UseVisualStyleBackColor = true;
            this.RDB_Seriell.CheckedChanged += new System.EventHandler(this.RDB_Seriell_CheckedChanged);
            // 
            // TXT_IP
            // 
            this.TXT_IP.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_IP.Location = new System.Drawing.Point(240, 152);
            this.TXT_IP.Name = "TXT_IP";
            this.TXT_IP.Size = new System.Drawing.Size(54, 29);
            this.TXT_IP.TabIndex = 94;
            this.TXT_IP.Text = "0";
            // 
            // CBO_Ports
            // 
            this.CBO_Ports.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBO_Ports.FormattingEnabled = true;
            this.CBO_Ports.Location = new System.Drawing.Point(146, 104);
            this.CBO_Ports.Name = "CBO_Ports";
            this.CBO_Ports.Size = new System.Drawing.Size(229, 32);
            this.CBO_Ports.TabIndex = 91;
            // 
            // LBL_Rover
            // 
            this.LBL_Rover.AutoSize = true;
            this.LBL_Rover.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Rover.Location = new System.Drawing.Point(33, 208);
            this.LBL_Rover.Name = "LBL_Rover";
            this.LBL_Rover.Size = new System.Drawing.Size(60, 24);
            this.LBL_Rover.TabIndex = 86;
            this.LBL_Rover.Text = "Rover";
            // 
            // LBL_KorrekturdatenDienst
            // 
            this.LBL_KorrekturdatenDienst.AutoSize = true;
            this.LBL_KorrekturdatenDienst.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_KorrekturdatenDienst.Location = new System.Drawing.Point(35, 250);
            this.LBL_KorrekturdatenDienst.Name = "LBL_KorrekturdatenDienst";
            this.LBL_KorrekturdatenDienst.Size = new System.Drawing.Size(191, 24);
            this.LBL_KorrekturdatenDienst.TabIndex = 85;
            this.LBL_KorrekturdatenDienst.Text = "Korrekturdaten-Dienst";
            // 
            // LBL_Dienst_Test
            // 
            this.LBL_Dienst_Test.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LBL_Dienst_Test.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_Dienst_Test.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Dienst_Test.Location = new System.Drawing.Point(325, 250);
            this.LBL_Dienst_Test.Name = "LBL_Dienst_Test";
            this.LBL_Dienst_Test.Size = new System.Drawing.Size(197, 24);
            this.LBL_Dienst_Test.TabIndex = 82;
            this.LBL_Dienst_Test.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LBL_Rover_Test
            // 
            this.LBL_Rover_Test.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LBL_Rover_Test.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_Rover_Test.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Rover_Test.Location = new System.Drawing.Point(325, 208);
            this.LBL_Rover_Test.Name = "LBL_Rover_Test";
            this.LBL_Rover_Test.Size = new System.Drawing.Size(197, 24);
            this.LBL_Rover_Test.TabIndex = 79;
            this.LBL_Rover_Test.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(142, 155);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 24);
            this.label3.TabIndex = 98;
            this.label3.Text = "169.254.1.";
            // 
            // CHK_Flatrate
            // 
            this.CHK_Flatrate.AutoSize = true;
            this.CHK_Flatrate.BackColor = System.Drawing.Color.White;
            this.CHK_Flatrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CHK_Flatrate.Location = new System.Drawing.Point(221, 3);
            this.CHK_Flatrate.Name = "CHK_Flatrate";
            this.CHK_Flatrate.Size = new System.Drawing.Size(218, 28);
            this.CHK_Flatrate.TabIndex = 70;
            this.CHK_Flatrate.Text = "Korrekturdaten Flatrate";
            this.CHK_Flatrate.UseVisualStyleBackColor = false;
            this.CHK_Flatrate.CheckedChanged += new System.EventHandler(this.CHK_Flatrate_CheckedChanged);
            // 
            // TXT_Adresse
            // 
            this.TXT_Adresse.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Adresse.Location = new System.Drawing.Point(219, 43);
            this.TXT_Adresse.Name = "TXT_Adresse";
            this.TXT_Adresse.Size = new System.Drawing.Size(531, 29);
            this.TXT_Adresse.TabIndex = 66;
            this.TXT_Adresse.Click += new System.EventHandler(this.TXT_Adresse_Click);
            // 
            // TXT_Port
            // 
            this.TXT_Port.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Port.Location = new System.Drawing.Point(221, 96);
            this.TXT_Port.Name = "TXT_Port";
            this.TXT_Port.Size = new System.Drawing.Size(531, 29);
            this.TXT_Port.TabIndex = 67;
            this.TXT_Port.Click += new System.EventHandler(this.TXT_Port_Click);
            // 
            // TXT_Mountpoint
            // 
            this.TXT_Mountpoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Mountpoint.Location = new System.Drawing.Point(219, 255);
            this.TXT_Mountpoint.Name = "TXT_Mountpoint";
            this.TXT_Mountpoint.Size = new System.Drawing.Size(531, 29);
            this.TXT_Mountpoint.TabIndex = 65;
            this.TXT_Mountpoint.Click += new System.EventHandler(this.TXT_Mountpoint_Click);
            // 
            // TXT_User
            // 
            this.TXT_User.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_User.Location = new System.Drawing.Point(220, 150);
            this.TXT_User.Name = "TXT_User";
            this.TXT_User.Size = new System.Drawing.Size(531, 29);
            this.TXT_User.TabIndex = 68;
            this.TXT_User.Click += new System.EventHandler(this.TXT_User_Click);
            // 
            // TXT_Passwort
            // 
            this.TXT_Passwort.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Passwort.Location = new System.Drawing.Point(219, 202);
            this.TXT_Passwort.Name = "TXT_Passwort";
            this.TXT_Passwort.Size = new System.Drawing.Size(531, 29);
            this.TXT_Passwort.TabIndex = 69;
            this.TXT_Passwort.UseSystemPasswordChar = true;
            this.TXT_Passwort.Click += new System.EventHandler(this.TXT_Passwort_Click);
            // 
            // LBL_Mountpoint
            // 
            this.LBL_Mountpoint.BackColor = System.Drawing.Color.White;
            this.LBL_Mountpoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_Mountpoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Mountpoint.Location = new System.Drawing.Point(8, 246);
            this.LBL_Mountpoint.Name = "LBL_Mountpoint";
            this.LBL_Mountpoint.Size = new System.Drawing.Size(190, 45);
            this.LBL_Mountpoint.TabIndex = 63;
            this.LBL_Mountpoint.Text = "Mountpoint";
            this.LBL_Mountpoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_Mountpoint.Click += new System.EventHandler(this.TXT_Mountpoint_Click);
            // 
            // LBL_Port
            // 
            this.LBL_Port.BackColor = System.Drawing.Color.White;
            this.LBL_Port.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_Port.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Port.Location = new System.Drawing.Point(8, 87);
            this.LBL_Port.Name = "LBL_Port";
            this.LBL_Port.Size = new System.Drawing.Size(190, 45);
            this.LBL_Port.TabIndex = 62;
            this.LBL_Port.Text = "Port";
            this.LBL_Port.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_Port.Click += new System.EventHandler(this.TXT_Port_Click);
            // 
            // LBL_User
            // 
            this.LBL_User.BackColor = System.Drawing.Color.White;
            this.LBL_User.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_User.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_User.Location = new System.Drawing.Point(8, 141);
            this.LBL_User.Name = "LBL_User";
            this.LBL_User.Size = new System.Drawing.Size(190, 45);
            this.LBL_User.TabIndex = 61;
            this.LBL_User.Text = "User";
            this.LBL_User.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_User.Click += new System.EventHandler(this.TXT_User_Click);
            // 
            // LBL_Passwort
            // 
            this.LBL_Passwort.BackColor = System.Drawing.Color.White;
            this.LBL_Passwort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_Passwort.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Passwort.Location = new System.Drawing.Point(8, 193);
            this.LBL_Passwort.Name = "LBL_Passwort";
            this.LBL_Passwort.Size = new System.Drawing.Size(190, 45);
            this.LBL_Passwort.TabIndex = 60;
            this.LBL_Passwort.Text = "Passwort";
            this.LBL_Passwort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_Passwort.Click += new System.EventHandler(this.TXT_Passwort_Click);
            // 
            // LBL_Adresse
            // 
            this.LBL_Adresse.BackColor = System.Drawing.Color.White;
            this.LBL_Adresse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_Adresse.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Adresse.Location = new System.Drawing.Point(8, 34);
            this.LBL_Adresse.Name = "LBL_Adresse";
            this.LBL_Adresse.Size = new System.Drawing.Size(190, 45);
            this.LBL_Adresse.TabIndex = 59;
            this.LBL_Adresse.Text = "Adresse";
            this.LBL_Adresse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_Adresse.Click += new System.EventHandler(this.TXT_Adresse_Click);
            // 
            // TXT_Senden_Port2
            // 
            this.TXT_Senden_Port2.BackColor = System.Drawing.Color.White;
            this.TXT_Senden_Port2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TXT_Senden_Port2.Enabled = false;
            this.TXT_Senden_Port2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Senden_Port2.ForeColor = System.Drawing.Color.Black;
            this.TXT_Senden_Port2.Location = new System.Drawing.Point(13, 80);
            this.TXT_Senden_Port2.Multiline = true;
            this.TXT_Senden_Port2.Name = "TXT_Senden_Port2";
            this.TXT_Senden_Port2.Size = new System.Drawing.Size(190, 57);
            this.TXT_Senden_Port2.TabIndex = 78;
            this.TXT_Senden_Port2.Text = "IP 127.0.0.1\r\nPort  2707";
            this.TXT_Senden_Port2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CHK_Aktiv
            // 
            this.CHK_Aktiv.AutoSize = true;
            this.CHK_Aktiv.BackColor = System.Drawing.Color.White;
            this.CHK_Aktiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CHK_Aktiv.Location = new System.Drawing.Point(221, 63);
            this.CHK_Aktiv.Name = "CHK_Aktiv";
            this.CHK_Aktiv.Size = new System.Drawing.Size(175, 28);
            this.CHK_Aktiv.TabIndex = 72;
            this.CHK_Aktiv.Text = "Übertragung aktiv";
            this.CHK_Aktiv.UseVisualStyleBackColor = false;
            this.CHK_Aktiv.CheckedChanged += new System.EventHandler(this.CHK_Aktiv_CheckedChanged);
            // 
            // PNL_Mountpoint
            // 
            this.PNL_Mountpoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PNL_Mountpoint.Controls.Add(this.BTN_Mointpoint_Uebernehmen);
            this.PNL_Mountpoint.Controls.Add(this.GRID_Mountpoint);
            this.PNL_Mountpoint.Controls.Add(this.LBL_MountpointsGefunden);
            this.PNL_Mountpoint.Controls.Add(this.BTN_Mountpoint_abbruch);
            this.PNL_Mountpoint.Location = new System.Drawing.Point(0, 51);
            this.PNL_Mountpoint.Name = "PNL_Mountpoint";
            this.PNL_Mountpoint.Size = new System.Drawing.Size(1012, 718);
            this.PNL_Mountpoint.TabIndex = 91;
            this.PNL_Mountpoint.Visible = false;
            // 
            // BTN_Mointpoint_Uebernehmen
            // 
            this.BTN_Mointpoint_Uebernehmen.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Mointpoint_Uebernehmen.ActiveBackgroundImage = null;
            this.BTN_Mointpoint_Uebernehmen.ActiveImageIndex = -1;
            this.BTN_Mointpoint_Uebernehmen.ActiveText = "";
            this.BTN_Mointpoint_Uebernehmen.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Mointpoint_Uebernehmen.BorderColor = System.Drawing.Color.Black;
            this.BTN_Mointpoint_Uebernehmen.CornerRadius = 32;
            this.BTN_Mointpoint_Uebernehmen.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Mointpoint_Uebernehmen.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Mointpoint_Uebernehmen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Mointpoint_Uebernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Mointpoint_Uebernehmen.Location = new System.Drawing.Point(806, 553);
            this.BTN_Mointpoint_Uebernehmen.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Mointpoint_Uebernehmen.Name = "BTN_Mointpoint_Uebernehmen";
            this.BTN_Mointpoint_Uebernehmen.RoundCorners = Corners.All;
            this.BTN_Mointpoint_Uebernehmen.Size = new System.Drawing.Size(150, 64);
            this.BTN_Mointpoint_Uebernehmen.TabIndex = 89;
            this.BTN_Mointpoint_Uebernehmen.Text = "OK";
            this.BTN_Mointpoint_Uebernehmen.Translate = false;
            this.BTN_Mointpoint_Uebernehmen.UseVisualStyleBackColor = false;
            this.BTN_Mointpoint_Uebernehmen.Click += new System.EventHandler(this.BTN_Mointpoint_Uebernehmen_Click);
            // 
            // GRID_Mountpoint
            // 
            this.GRID_Mountpoint.AllowUserToAddRows = false;
            this.GRID_Mountpoint.AllowUserToDeleteRows = false;
            this.GRID_Mountpoint.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GRID_Mountpoint.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GRID_Mountpoint.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GRID_Mountpoint.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GRID_Mountpoint.DefaultCellStyle = dataGridViewCellStyle2;
            this.GRID_Mountpoint.Location = new System.Drawing.Point(50, 79);
            this.GRID_Mountpoint.MultiSelect = false;
            this.GRID_Mountpoint.Name = "GRID_Mountpoint";
            this.GRID_Mountpoint.ReadOnly = true;
            this.GRID_Mountpoint.RowHeadersVisible = false;
            this.GRID_Mountpoint.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GRID_Mountpoint.Size = new System.Drawing.Size(906, 411);
            this.GRID_Mountpoint.TabIndex = 0;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Stream";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 300;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Local";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 300;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Format";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 300;
            // 
            // LBL_MountpointsGefunden
            // 
            this.LBL_MountpointsGefunden.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_MountpointsGefunden.Location = new System.Drawing.Point(50, 33);
            this.LBL_MountpointsGefunden.Name = "LBL_MountpointsGefunden";
            this.LBL_MountpointsGefunden.Size = new System.Drawing.Size(906, 31);
            this.LBL_MountpointsGefunden.TabIndex = 91;
            this.LBL_MountpointsGefunden.Text = "Mountpoints gefunden";
            this.LBL_MountpointsGefunden.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BTN_Mountpoint_abbruch
            // 
            this.BTN_Mountpoint_abbruch.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Mountpoint_abbruch.ActiveBackgroundImage = null;
            this.BTN_Mountpoint_abbruch.ActiveImageIndex = -1;
            this.BTN_Mountpoint_abbruch.ActiveText = "";
            this.BTN_Mountpoint_abbruch.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Mountpoint_abbruch.BorderColor = System.Drawing.Color.Black;
            this.BTN_Mountpoint_abbruch.CornerRadius = 32;
            this.BTN_Mountpoint_abbruch.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Mountpoint_abbruch.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Mountpoint_abbruch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Mountpoint_abbruch.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Mountpoint_abbruch.ImageIndex = 0;
            this.BTN_Mountpoint_abbruch.ImageList = this.IMG_50;
            this.BTN_Mountpoint_abbruch.Location = new System.Drawing.Point(50, 553);
            this.BTN_Mountpoint_abbruch.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Mountpoint_abbruch.Name = "BTN_Mountpoint_abbruch";
            this.BTN_Mountpoint_abbruch.RoundCorners = Corners.All;
            this.BTN_Mountpoint_abbruch.Size = new System.Drawing.Size(150, 64);
            this.BTN_Mountpoint_abbruch.TabIndex = 90;
            this.BTN_Mountpoint_abbruch.Translate = false;
            this.BTN_Mountpoint_abbruch.UseVisualStyleBackColor = false;
            this.BTN_Mountpoint_abbruch.Click += new System.EventHandler(this.BTN_Mountpoint_abbruch_Click);
            // 
            // IMG_50
            // 
            this.IMG_50.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IMG_50.ImageStream")));
            this.IMG_50.TransparentColor = System.Drawing.Color.Transparent;
            this.IMG_50.Images.SetKeyName(0, "rückgängigpfeil.png");
            // 
            // PNL_Daten1
            // 
            this.PNL_Daten1.Controls.Add(this.BTN_Mountpoint_Suchen);
            this.PNL_Daten1.Controls.Add(this.TXT_Senden_Port1);
            this.PNL_Daten1.Controls.Add(this.TXT_Senden_Port2);
            this.PNL_Daten1.Location = new System.Drawing.Point(785, 38);
            this.PNL_Daten1.Name = "PNL_Daten1";
            this.PNL_Daten1.Size = new System.Drawing.Size(215, 481);
            this.PNL_Daten1.TabIndex = 92;
            // 
            // BTN_Mountpoint_Suchen
            // 
            this.BTN_Mountpoint_Suchen.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Mountpoint_Suchen.ActiveBackgroundImage = null;
            this.BTN_Mountpoint_Suchen.ActiveImageIndex = -1;
            this.BTN_Mountpoint_Suchen.ActiveText = "";
            this.BTN_Mountpoint_Suchen.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Mountpoint_Suchen.BorderColor = System.Drawing.Color.Black;
            this.BTN_Mountpoint_Suchen.CornerRadius = 20;
            this.BTN_Mountpoint_Suchen.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Mountpoint_Suchen.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Mountpoint_Suchen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Mountpoint_Suchen.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Mountpoint_Suchen.Location = new System.Drawing.Point(14, 193);
            this.BTN_Mountpoint_Suchen.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Mountpoint_Suchen.Name = "BTN_Mountpoint_Suchen";
            this.BTN_Mountpoint_Suchen.RoundCorners = Corners.All;
            this.BTN_Mountpoint_Suchen.Size = new System.Drawing.Size(190, 64);
            this.BTN_Mountpoint_Suchen.TabIndex = 92;
            this.BTN_Mountpoint_Suchen.Text = "Suchen";
            this.BTN_Mountpoint_Suchen.Translate = false;
            this.BTN_Mountpoint_Suchen.UseVisualStyleBackColor = false;
            this.BTN_Mountpoint_Suchen.Click += new System.EventHandler(this.BTN_Mountpoint_Auswahl_Click);
            // 
            // TXT_Senden_Port1
            // 
            this.TXT_Senden_Port1.BackColor = System.Drawing.Color.White;
            this.TXT_Senden_Port1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TXT_Senden_Port1.Enabled = false;
            this.TXT_Senden_Port1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Senden_Port1.ForeColor = System.Drawing.Color.Black;
            this.TXT_Senden_Port1.Location = new System.Drawing.Point(14, 43);
            this.TXT_Senden_Port1.Multiline = true;
            this.TXT_Senden_Port1.Name = "TXT_Senden_Port1";
            this.TXT_Senden_Port1.Size = new System.Drawing.Size(190, 31);
            this.TXT_Senden_Port1.TabIndex = 91;
            this.TXT_Senden_Port1.Text = "Senden";
            this.TXT_Senden_Port1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // timerTest
            // 
            this.timerTest.Tick += new System.EventHandler(this.timerTest_Tick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.CBO_Namen);
            this.panel2.Controls.Add(this.LBL_Name);
            this.panel2.Controls.Add(this.BTN_Ende);
            this.panel2.Controls.Add(this.CHK_Aktiv);
            this.panel2.Controls.Add(this.PNL_Daten1);
            this.panel2.Controls.Add(this.BTN_Abbruch);
            this.panel2.Controls.Add(this.PNL_Daten);
            this.panel2.Location = new System.Drawing.Point(0, 51);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1012, 718);
            this.panel2.TabIndex = 93;
            // 
            // CBO_Namen
            // 
            this.CBO_Namen.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBO_Namen.FormattingEnabled = true;
            this.CBO_Namen.Location = new System.Drawing.Point(221, 19);
            this.CBO_Namen.Name = "CBO_Namen";
            this.CBO_Namen.Size = new System.Drawing.Size(529, 32);
            this.CBO_Namen.TabIndex = 94;
            this.CBO_Namen.SelectedIndexChanged += new System.EventHandler(this.CBO_Namen_SelectedIndexChanged);
            // 
            // LBL_Name
            // 
            this.LBL_Name.BackColor = System.Drawing.Color.White;
            this.LBL_Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LBL_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Name.Location = new System.Drawing.Point(8, 10);
            this.LBL_Name.Name = "LBL_Name";
            this.LBL_Name.Size = new System.Drawing.Size(190, 45);
            this.LBL_Name.TabIndex = 93;
            this.LBL_Name.Text = "Name";
            this.LBL_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BTN_Ende
            // 
            this.BTN_Ende.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Ende.ActiveBackgroundImage = null;
            this.BTN_Ende.ActiveImageIndex = -1;
            this.BTN_Ende.ActiveText = "";
            this.BTN_Ende.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Ende.BorderColor = System.Drawing.Color.Black;
            this.BTN_Ende.CornerRadius = 20;
            this.BTN_Ende.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Ende.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Ende.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Ende.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Ende.Location = new System.Drawing.Point(799, 628);
            this.BTN_Ende.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Ende.Name = "BTN_Ende";
            this.BTN_Ende.RoundCorners = Corners.All;
            this.BTN_Ende.Size = new System.Drawing.Size(190, 64);
            this.BTN_Ende.TabIndex = 88;
            this.BTN_Ende.Text = "OK";
            this.BTN_Ende.Translate = false;
            this.BTN_Ende.UseVisualStyleBackColor = false;
            this.BTN_Ende.Click += new System.EventHandler(this.BTN_Ende_Click);
            // 
            // BTN_Abbruch
            // 
            this.BTN_Abbruch.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.BTN_Abbruch.ActiveBackgroundImage = null;
            this.BTN_Abbruch.ActiveImageIndex = -1;
            this.BTN_Abbruch.ActiveText = "";
            this.BTN_Abbruch.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BTN_Abbruch.BorderColor = System.Drawing.Color.Black;
            this.BTN_Abbruch.CornerRadius = 20;
            this.BTN_Abbruch.DisabledBackColor = System.Drawing.Color.LightGray;
            this.BTN_Abbruch.DisabledTextColor = System.Drawing.Color.White;
            this.BTN_Abbruch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Abbruch.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Abbruch.Location = new System.Drawing.Point(799, 551);
            this.BTN_Abbruch.MarkerColor = System.Drawing.Color.Red;
            this.BTN_Abbruch.Name = "BTN_Abbruch";
            this.BTN_Abbruch.RoundCorners = Corners.All;
            this.BTN_Abbruch.Size = new System.Drawing.Size(190, 64);
            this.BTN_Abbruch.TabIndex = 89;
            this.BTN_Abbruch.Text = "Abbruch";
            this.BTN_Abbruch.Translate = false;
            this.BTN_Abbruch.UseVisualStyleBackColor = false;
            this.BTN_Abbruch.Click += new System.EventHandler(this.BTN_Abbruch_Click);
            // 
            // PIC_OBMENO_Logo
            // 
            this.PIC_OBMENO_Logo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PIC_OBMENO_Logo.BackColor = System.Drawing.Color.Black;
            this.PIC_OBMENO_Logo.Image = ((System.Drawing.Image)(resources.GetObject("PIC_OBMENO_Logo.Image")));
            this.PIC_OBMENO_Logo.Location = new System.Drawing.Point(952, 0);
            this.PIC_OBMENO_Logo.Name = "PIC_OBMENO_Logo";
            this.PIC_OBMENO_Logo.Size = new System.Drawing.Size(50, 50);
            this.PIC_OBMENO_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PIC_OBMENO_Logo.TabIndex = 95;
            this.PIC_OBMENO_Logo.TabStop = false;
            this.PIC_OBMENO_Logo.Tag = "nichtuebersetzen";
            this.PIC_OBMENO_Logo.Click += new System.EventHandler(this.BTN_Abbruch_Click);
            // 
            // LBL_Kopf
            // 
            this.LBL_Kopf.BackColor = System.Drawing.Color.Black;
            this.LBL_Kopf.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_Kopf.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Kopf.ForeColor = System.Drawing.Color.White;
            this.LBL_Kopf.Location = new System.Drawing.Point(0, 0);
            this.LBL_Kopf.Name = "LBL_Kopf";
            this.LBL_Kopf.Size = new System.Drawing.Size(1014, 50);
            this.LBL_Kopf.TabIndex = 94;
            this.LBL_Kopf.Text = "Korrekturdaten Parameter";
            this.LBL_Kopf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_Kopf.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_Kopf_MouseDown);
            this.LBL_Kopf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_Kopf_MouseMove);
            this.LBL_Kopf.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LBL_Kopf_MouseUp);
            // 
            // NTRIP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1014, 774);
            this.ControlBox = false;
            this.Controls.Add(this.PIC_OBMENO_Logo);
            this.Controls.Add(this.LBL_Kopf);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.PNL_Mountpoint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "NTRIP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NTRIP_FormClosing);
            this.Load += new System.EventHandler(this.NTRIP_Load);
            this.Shown += new System.EventHandler(this.NTRIP_Shown);
            this.PNL_Daten.ResumeLayout(false);
            this.PNL_Daten.PerformLayout();
            this.GRP_Verbindungstest.ResumeLayout(false);
            this.GRP_Verbindungstest.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.PNL_Mountpoint.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GRID_Mountpoint)).EndInit();
            this.PNL_Daten1.ResumeLayout(false);
            this.PNL_Daten1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PIC_OBMENO_Logo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PNL_Daten;
        private CustomButton BTN_Abbruch;
        private CustomButton BTN_Ende;
        private System.Windows.Forms.Label LBL_Rover;
        private System.Windows.Forms.Label LBL_KorrekturdatenDienst;
        private System.Windows.Forms.Label LBL_Dienst_Test;
        private System.Windows.Forms.Label LBL_Rover_Test;
        private System.Windows.Forms.TextBox TXT_Senden_Port2;
        private System.Windows.Forms.CheckBox CHK_Flatrate;
        private System.Windows.Forms.TextBox TXT_Adresse;
        private System.Windows.Forms.TextBox TXT_Port;
        private System.Windows.Forms.TextBox TXT_Mountpoint;
        private System.Windows.Forms.TextBox TXT_User;
        private System.Windows.Forms.TextBox TXT_Passwort;
        private System.Windows.Forms.Label LBL_Mountpoint;
        private System.Windows.Forms.Label LBL_Port;
        private System.Windows.Forms.Label LBL_User;
        private System.Windows.Forms.Label LBL_Passwort;
        private System.Windows.Forms.Label LBL_Adresse;
        private System.Windows.Forms.CheckBox CHK_Aktiv;
        private System.Windows.Forms.Panel PNL_Mountpoint;
        private System.Windows.Forms.DataGridView GRID_Mountpoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private CustomButton BTN_Mountpoint_abbruch;
        private CustomButton BTN_Mointpoint_Uebernehmen;
        private System.Windows.Forms.Label LBL_MountpointsGefunden;
        private System.Windows.Forms.ComboBox CBO_Ports;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TXT_IP;
        private System.Windows.Forms.Label LBL_TCPIP;
        private System.Windows.Forms.Label LBL_Seriell;
        private System.Windows.Forms.RadioButton RDB_TCP;
        private System.Windows.Forms.RadioButton RDB_Seriell;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox GRP_Verbindungstest;
        private System.Windows.Forms.Timer timerTest;
        private System.Windows.Forms.Panel PNL_Daten1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox PIC_OBMENO_Logo;
        protected System.Windows.Forms.Label LBL_Kopf;
        private System.Windows.Forms.TextBox TXT_Senden_Port1;
        private CustomButton BTN_Test;
        private CustomButton BTN_Mountpoint_Suchen;
        private System.Windows.Forms.ImageList IMG_50;
        private System.Windows.Forms.ComboBox CBO_Namen;
        private System.Windows.Forms.Label LBL_Name;
    }
}
