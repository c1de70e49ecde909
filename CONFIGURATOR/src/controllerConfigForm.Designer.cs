namespace CONFIGURATOR
{
    partial class controllerConfigForm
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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.DDNSGroup = new System.Windows.Forms.GroupBox();
            this.label32 = new System.Windows.Forms.Label();
            this.DDnsPassBox = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.DDnsLoginBox = new System.Windows.Forms.TextBox();
            this.DDnsPortBox = new System.Windows.Forms.TextBox();
            this.DDnsProviderBox = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.DDnsHostBox = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.DDnsEnableBox = new System.Windows.Forms.CheckBox();
            this.label31 = new System.Windows.Forms.Label();
            this.MBTcpGroup = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.MBTcpPortBox = new System.Windows.Forms.TextBox();
            this.MBTcpIFaceBox = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.PppoeAuthBox = new System.Windows.Forms.ComboBox();
            this.PppoePassBox = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.PppoeNameBox = new System.Windows.Forms.TextBox();
            this.PppoeAcNameBox = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.PppoeEnableBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.Dns2Box = new System.Windows.Forms.MaskedTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.Dns1Box = new System.Windows.Forms.MaskedTextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.GateWayBox = new System.Windows.Forms.MaskedTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.MaskBox = new System.Windows.Forms.MaskedTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.MacBox = new System.Windows.Forms.MaskedTextBox();
            this.IpBox = new System.Windows.Forms.MaskedTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.COM1grBox = new System.Windows.Forms.GroupBox();
            this.StreamControlPort1Box = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.StopBitsPort1Box = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ParityPort1Box = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.DataPort1Box = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SpeedPort1Box = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.streamManageBoxPort2 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.stopBitsBoxPort2 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.parityBoxPort2 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.dataBoxPort2 = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.speedBoxPort2 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.Password2Box = new System.Windows.Forms.TextBox();
            this.PasswordBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.TimeoutBox = new System.Windows.Forms.NumericUpDown();
            this.MaxPollBox = new System.Windows.Forms.NumericUpDown();
            this.ErrTimeoutBox = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.StartStateBox = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.MBTcpEnable = new System.Windows.Forms.CheckBox();
            this.PPPgroup = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.DDNSGroup.SuspendLayout();
            this.MBTcpGroup.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.COM1grBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxPollBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrTimeoutBox)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.PPPgroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = global::CONFIGURATOR.Properties.Resources.superblueback21;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(368, 63);
            this.panel1.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(12, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(199, 18);
            this.label4.TabIndex = 9;
            this.label4.Text = "Настройка контроллера ";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox1.Image = global::CONFIGURATOR.Properties.Resources.configure;
            this.pictureBox1.Location = new System.Drawing.Point(308, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Padding = new System.Windows.Forms.Padding(5);
            this.pictureBox1.Size = new System.Drawing.Size(58, 61);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(281, 412);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 17;
            this.button3.Text = "Отмена";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(200, 412);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 16;
            this.button2.Text = "Сохранить";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 412);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 23);
            this.button1.TabIndex = 19;
            this.button1.Text = "По-умолчанию";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.DDnsEnableBox);
            this.tabPage4.Controls.Add(this.MBTcpEnable);
            this.tabPage4.Controls.Add(this.PppoeEnableBox);
            this.tabPage4.Controls.Add(this.PPPgroup);
            this.tabPage4.Controls.Add(this.DDNSGroup);
            this.tabPage4.Controls.Add(this.MBTcpGroup);
            this.tabPage4.Controls.Add(this.groupBox2);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(358, 301);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Ethernet";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // DDNSGroup
            // 
            this.DDNSGroup.Controls.Add(this.label32);
            this.DDNSGroup.Controls.Add(this.DDnsPassBox);
            this.DDNSGroup.Controls.Add(this.label33);
            this.DDNSGroup.Controls.Add(this.DDnsLoginBox);
            this.DDNSGroup.Controls.Add(this.DDnsPortBox);
            this.DDNSGroup.Controls.Add(this.DDnsProviderBox);
            this.DDNSGroup.Controls.Add(this.label30);
            this.DDNSGroup.Controls.Add(this.DDnsHostBox);
            this.DDNSGroup.Controls.Add(this.label29);
            this.DDNSGroup.Controls.Add(this.label31);
            this.DDNSGroup.Enabled = false;
            this.DDNSGroup.Location = new System.Drawing.Point(3, 215);
            this.DDNSGroup.Name = "DDNSGroup";
            this.DDNSGroup.Size = new System.Drawing.Size(352, 80);
            this.DDNSGroup.TabIndex = 3;
            this.DDNSGroup.TabStop = false;
            this.DDNSGroup.Text = "Dynamic DNS";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(201, 22);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(38, 13);
            this.label32.TabIndex = 22;
            this.label32.Text = "Логин";
            // 
            // DDnsPassBox
            // 
            this.DDnsPassBox.Location = new System.Drawing.Point(252, 45);
            this.DDnsPassBox.Name = "DDnsPassBox";
            this.DDnsPassBox.Size = new System.Drawing.Size(93, 20);
            this.DDnsPassBox.TabIndex = 21;
            this.DDnsPassBox.UseSystemPasswordChar = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(201, 48);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(45, 13);
            this.label33.TabIndex = 20;
            this.label33.Text = "Пароль";
            // 
            // DDnsLoginBox
            // 
            this.DDnsLoginBox.Location = new System.Drawing.Point(252, 19);
            this.DDnsLoginBox.Name = "DDnsLoginBox";
            this.DDnsLoginBox.Size = new System.Drawing.Size(93, 20);
            this.DDnsLoginBox.TabIndex = 19;
            // 
            // DDnsPortBox
            // 
            this.DDnsPortBox.Location = new System.Drawing.Point(153, 45);
            this.DDnsPortBox.Name = "DDnsPortBox";
            this.DDnsPortBox.Size = new System.Drawing.Size(30, 20);
            this.DDnsPortBox.TabIndex = 17;
            // 
            // DDnsProviderBox
            // 
            this.DDnsProviderBox.Location = new System.Drawing.Point(65, 45);
            this.DDnsProviderBox.Name = "DDnsProviderBox";
            this.DDnsProviderBox.Size = new System.Drawing.Size(82, 20);
            this.DDnsProviderBox.TabIndex = 16;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(3, 48);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(63, 13);
            this.label30.TabIndex = 15;
            this.label30.Text = "Провайдер";
            // 
            // DDnsHostBox
            // 
            this.DDnsHostBox.Location = new System.Drawing.Point(65, 19);
            this.DDnsHostBox.Name = "DDnsHostBox";
            this.DDnsHostBox.Size = new System.Drawing.Size(118, 20);
            this.DDnsHostBox.TabIndex = 14;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(6, 22);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(31, 13);
            this.label29.TabIndex = 13;
            this.label29.Text = "Хост";
            // 
            // DDnsEnableBox
            // 
            this.DDnsEnableBox.AutoSize = true;
            this.DDnsEnableBox.Location = new System.Drawing.Point(82, 215);
            this.DDnsEnableBox.Name = "DDnsEnableBox";
            this.DDnsEnableBox.Size = new System.Drawing.Size(15, 14);
            this.DDnsEnableBox.TabIndex = 12;
            this.DDnsEnableBox.UseVisualStyleBackColor = true;
            this.DDnsEnableBox.CheckedChanged += new System.EventHandler(this.DDnsEnableBox_CheckedChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(145, 48);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(10, 13);
            this.label31.TabIndex = 18;
            this.label31.Text = ":";
            // 
            // MBTcpGroup
            // 
            this.MBTcpGroup.Controls.Add(this.label26);
            this.MBTcpGroup.Controls.Add(this.label25);
            this.MBTcpGroup.Controls.Add(this.MBTcpPortBox);
            this.MBTcpGroup.Controls.Add(this.MBTcpIFaceBox);
            this.MBTcpGroup.Enabled = false;
            this.MBTcpGroup.Location = new System.Drawing.Point(180, 131);
            this.MBTcpGroup.Name = "MBTcpGroup";
            this.MBTcpGroup.Size = new System.Drawing.Size(175, 78);
            this.MBTcpGroup.TabIndex = 2;
            this.MBTcpGroup.TabStop = false;
            this.MBTcpGroup.Text = "Modbus TCP";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(7, 49);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(32, 13);
            this.label26.TabIndex = 12;
            this.label26.Text = "Порт";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(7, 25);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(64, 13);
            this.label25.TabIndex = 11;
            this.label25.Text = "Интерфейс";
            // 
            // MBTcpPortBox
            // 
            this.MBTcpPortBox.Location = new System.Drawing.Point(75, 46);
            this.MBTcpPortBox.Name = "MBTcpPortBox";
            this.MBTcpPortBox.Size = new System.Drawing.Size(93, 20);
            this.MBTcpPortBox.TabIndex = 10;
            // 
            // MBTcpIFaceBox
            // 
            this.MBTcpIFaceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MBTcpIFaceBox.FormattingEnabled = true;
            this.MBTcpIFaceBox.Items.AddRange(new object[] {
            "PPP",
            "LAN",
            "ANY"});
            this.MBTcpIFaceBox.Location = new System.Drawing.Point(75, 19);
            this.MBTcpIFaceBox.Name = "MBTcpIFaceBox";
            this.MBTcpIFaceBox.Size = new System.Drawing.Size(93, 21);
            this.MBTcpIFaceBox.TabIndex = 10;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(7, 48);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(57, 13);
            this.label28.TabIndex = 11;
            this.label28.Text = "Проверка";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 74);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(38, 13);
            this.label27.TabIndex = 10;
            this.label27.Text = "Логин";
            // 
            // PppoeAuthBox
            // 
            this.PppoeAuthBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PppoeAuthBox.FormattingEnabled = true;
            this.PppoeAuthBox.Items.AddRange(new object[] {
            "PAP",
            "CHAP",
            "ANY"});
            this.PppoeAuthBox.Location = new System.Drawing.Point(77, 45);
            this.PppoeAuthBox.Name = "PppoeAuthBox";
            this.PppoeAuthBox.Size = new System.Drawing.Size(93, 21);
            this.PppoeAuthBox.TabIndex = 9;
            // 
            // PppoePassBox
            // 
            this.PppoePassBox.Location = new System.Drawing.Point(78, 97);
            this.PppoePassBox.Name = "PppoePassBox";
            this.PppoePassBox.Size = new System.Drawing.Size(92, 20);
            this.PppoePassBox.TabIndex = 8;
            this.PppoePassBox.UseSystemPasswordChar = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 100);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(45, 13);
            this.label24.TabIndex = 7;
            this.label24.Text = "Пароль";
            // 
            // PppoeNameBox
            // 
            this.PppoeNameBox.Location = new System.Drawing.Point(77, 71);
            this.PppoeNameBox.Name = "PppoeNameBox";
            this.PppoeNameBox.Size = new System.Drawing.Size(92, 20);
            this.PppoeNameBox.TabIndex = 6;
            // 
            // PppoeAcNameBox
            // 
            this.PppoeAcNameBox.Location = new System.Drawing.Point(78, 19);
            this.PppoeAcNameBox.Name = "PppoeAcNameBox";
            this.PppoeAcNameBox.Size = new System.Drawing.Size(93, 20);
            this.PppoeAcNameBox.TabIndex = 2;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(7, 22);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(71, 13);
            this.label22.TabIndex = 1;
            this.label22.Text = "Имя службы";
            // 
            // PppoeEnableBox
            // 
            this.PppoeEnableBox.AutoSize = true;
            this.PppoeEnableBox.Location = new System.Drawing.Point(226, 3);
            this.PppoeEnableBox.Name = "PppoeEnableBox";
            this.PppoeEnableBox.Size = new System.Drawing.Size(15, 14);
            this.PppoeEnableBox.TabIndex = 0;
            this.PppoeEnableBox.UseVisualStyleBackColor = true;
            this.PppoeEnableBox.CheckedChanged += new System.EventHandler(this.PppoeEnableBox_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.Dns2Box);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.Dns1Box);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.GateWayBox);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.MaskBox);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.MacBox);
            this.groupBox2.Controls.Add(this.IpBox);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Location = new System.Drawing.Point(6, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(168, 206);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Адреса";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(7, 152);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(30, 13);
            this.label21.TabIndex = 12;
            this.label21.Text = "MAC";
            // 
            // Dns2Box
            // 
            this.Dns2Box.Location = new System.Drawing.Point(62, 123);
            this.Dns2Box.Name = "Dns2Box";
            this.Dns2Box.PromptChar = ' ';
            this.Dns2Box.Size = new System.Drawing.Size(100, 20);
            this.Dns2Box.TabIndex = 11;
            this.Dns2Box.Leave += new System.EventHandler(this.IpBox_Leave);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 126);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(39, 13);
            this.label20.TabIndex = 10;
            this.label20.Text = "DNS 2";
            // 
            // Dns1Box
            // 
            this.Dns1Box.Location = new System.Drawing.Point(62, 97);
            this.Dns1Box.Name = "Dns1Box";
            this.Dns1Box.PromptChar = ' ';
            this.Dns1Box.Size = new System.Drawing.Size(100, 20);
            this.Dns1Box.TabIndex = 9;
            this.Dns1Box.Leave += new System.EventHandler(this.IpBox_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 100);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(39, 13);
            this.label19.TabIndex = 8;
            this.label19.Text = "DNS 1";
            // 
            // GateWayBox
            // 
            this.GateWayBox.Location = new System.Drawing.Point(62, 71);
            this.GateWayBox.Name = "GateWayBox";
            this.GateWayBox.PromptChar = ' ';
            this.GateWayBox.Size = new System.Drawing.Size(100, 20);
            this.GateWayBox.TabIndex = 7;
            this.GateWayBox.Leave += new System.EventHandler(this.IpBox_Leave);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 74);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 13);
            this.label18.TabIndex = 6;
            this.label18.Text = "Шлюз";
            // 
            // MaskBox
            // 
            this.MaskBox.Location = new System.Drawing.Point(62, 45);
            this.MaskBox.Name = "MaskBox";
            this.MaskBox.PromptChar = ' ';
            this.MaskBox.Size = new System.Drawing.Size(100, 20);
            this.MaskBox.TabIndex = 5;
            this.MaskBox.Leave += new System.EventHandler(this.IpBox_Leave);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 48);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(40, 13);
            this.label17.TabIndex = 4;
            this.label17.Text = "Маска";
            // 
            // MacBox
            // 
            this.MacBox.Location = new System.Drawing.Point(62, 149);
            this.MacBox.Name = "MacBox";
            this.MacBox.Size = new System.Drawing.Size(100, 20);
            this.MacBox.TabIndex = 3;
            // 
            // IpBox
            // 
            this.IpBox.Location = new System.Drawing.Point(62, 19);
            this.IpBox.Name = "IpBox";
            this.IpBox.PromptChar = ' ';
            this.IpBox.Size = new System.Drawing.Size(100, 20);
            this.IpBox.TabIndex = 2;
            this.IpBox.Leave += new System.EventHandler(this.IpBox_Leave);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(50, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "IP адрес";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.splitContainer1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(358, 301);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "СОМ-порты";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.COM1grBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(352, 295);
            this.splitContainer1.SplitterDistance = 166;
            this.splitContainer1.TabIndex = 0;
            // 
            // COM1grBox
            // 
            this.COM1grBox.Controls.Add(this.StreamControlPort1Box);
            this.COM1grBox.Controls.Add(this.label9);
            this.COM1grBox.Controls.Add(this.StopBitsPort1Box);
            this.COM1grBox.Controls.Add(this.label8);
            this.COM1grBox.Controls.Add(this.ParityPort1Box);
            this.COM1grBox.Controls.Add(this.label7);
            this.COM1grBox.Controls.Add(this.DataPort1Box);
            this.COM1grBox.Controls.Add(this.label6);
            this.COM1grBox.Controls.Add(this.SpeedPort1Box);
            this.COM1grBox.Controls.Add(this.label5);
            this.COM1grBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COM1grBox.Location = new System.Drawing.Point(0, 0);
            this.COM1grBox.Name = "COM1grBox";
            this.COM1grBox.Size = new System.Drawing.Size(166, 295);
            this.COM1grBox.TabIndex = 0;
            this.COM1grBox.TabStop = false;
            this.COM1grBox.Text = "RS485";
            // 
            // StreamControlPort1Box
            // 
            this.StreamControlPort1Box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StreamControlPort1Box.FormattingEnabled = true;
            this.StreamControlPort1Box.Items.AddRange(new object[] {
            "none",
            "Xon/Xoff",
            "Hardware"});
            this.StreamControlPort1Box.Location = new System.Drawing.Point(77, 131);
            this.StreamControlPort1Box.Name = "StreamControlPort1Box";
            this.StreamControlPort1Box.Size = new System.Drawing.Size(83, 21);
            this.StreamControlPort1Box.TabIndex = 9;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 134);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Управление";
            // 
            // StopBitsPort1Box
            // 
            this.StopBitsPort1Box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopBitsPort1Box.FormattingEnabled = true;
            this.StopBitsPort1Box.Items.AddRange(new object[] {
            "1",
            "1,5",
            "2"});
            this.StopBitsPort1Box.Location = new System.Drawing.Point(77, 104);
            this.StopBitsPort1Box.Name = "StopBitsPort1Box";
            this.StopBitsPort1Box.Size = new System.Drawing.Size(83, 21);
            this.StopBitsPort1Box.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 107);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Стоп-биты";
            // 
            // ParityPort1Box
            // 
            this.ParityPort1Box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParityPort1Box.FormattingEnabled = true;
            this.ParityPort1Box.Items.AddRange(new object[] {
            "none",
            "even",
            "odd"});
            this.ParityPort1Box.Location = new System.Drawing.Point(77, 77);
            this.ParityPort1Box.Name = "ParityPort1Box";
            this.ParityPort1Box.Size = new System.Drawing.Size(83, 21);
            this.ParityPort1Box.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 80);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Четность";
            // 
            // DataPort1Box
            // 
            this.DataPort1Box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DataPort1Box.FormattingEnabled = true;
            this.DataPort1Box.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.DataPort1Box.Location = new System.Drawing.Point(77, 50);
            this.DataPort1Box.Name = "DataPort1Box";
            this.DataPort1Box.Size = new System.Drawing.Size(83, 21);
            this.DataPort1Box.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Данные";
            // 
            // SpeedPort1Box
            // 
            this.SpeedPort1Box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedPort1Box.FormattingEnabled = true;
            this.SpeedPort1Box.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "76800",
            "115200"});
            this.SpeedPort1Box.Location = new System.Drawing.Point(77, 23);
            this.SpeedPort1Box.Name = "SpeedPort1Box";
            this.SpeedPort1Box.Size = new System.Drawing.Size(83, 21);
            this.SpeedPort1Box.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Скорость";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.streamManageBoxPort2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.stopBitsBoxPort2);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.parityBoxPort2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.dataBoxPort2);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.speedBoxPort2);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(182, 295);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "RS232/485";
            // 
            // streamManageBoxPort2
            // 
            this.streamManageBoxPort2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.streamManageBoxPort2.FormattingEnabled = true;
            this.streamManageBoxPort2.Items.AddRange(new object[] {
            "none",
            "Xon/Xoff",
            "Hardware"});
            this.streamManageBoxPort2.Location = new System.Drawing.Point(77, 131);
            this.streamManageBoxPort2.Name = "streamManageBoxPort2";
            this.streamManageBoxPort2.Size = new System.Drawing.Size(83, 21);
            this.streamManageBoxPort2.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 134);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(69, 13);
            this.label10.TabIndex = 8;
            this.label10.Text = "Управление";
            // 
            // stopBitsBoxPort2
            // 
            this.stopBitsBoxPort2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopBitsBoxPort2.FormattingEnabled = true;
            this.stopBitsBoxPort2.Items.AddRange(new object[] {
            "1",
            "1,5",
            "2"});
            this.stopBitsBoxPort2.Location = new System.Drawing.Point(77, 104);
            this.stopBitsBoxPort2.Name = "stopBitsBoxPort2";
            this.stopBitsBoxPort2.Size = new System.Drawing.Size(83, 21);
            this.stopBitsBoxPort2.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 107);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 13);
            this.label11.TabIndex = 6;
            this.label11.Text = "Стоп-биты";
            // 
            // parityBoxPort2
            // 
            this.parityBoxPort2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parityBoxPort2.FormattingEnabled = true;
            this.parityBoxPort2.Items.AddRange(new object[] {
            "none",
            "even",
            "odd"});
            this.parityBoxPort2.Location = new System.Drawing.Point(77, 77);
            this.parityBoxPort2.Name = "parityBoxPort2";
            this.parityBoxPort2.Size = new System.Drawing.Size(83, 21);
            this.parityBoxPort2.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(55, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "Четность";
            // 
            // dataBoxPort2
            // 
            this.dataBoxPort2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataBoxPort2.FormattingEnabled = true;
            this.dataBoxPort2.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.dataBoxPort2.Location = new System.Drawing.Point(77, 50);
            this.dataBoxPort2.Name = "dataBoxPort2";
            this.dataBoxPort2.Size = new System.Drawing.Size(83, 21);
            this.dataBoxPort2.TabIndex = 3;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 53);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Данные";
            // 
            // speedBoxPort2
            // 
            this.speedBoxPort2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.speedBoxPort2.FormattingEnabled = true;
            this.speedBoxPort2.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "76800",
            "115200"});
            this.speedBoxPort2.Location = new System.Drawing.Point(77, 23);
            this.speedBoxPort2.Name = "speedBoxPort2";
            this.speedBoxPort2.Size = new System.Drawing.Size(83, 21);
            this.speedBoxPort2.TabIndex = 1;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 26);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Скорость";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.Password2Box);
            this.tabPage1.Controls.Add(this.PasswordBox);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.TimeoutBox);
            this.tabPage1.Controls.Add(this.MaxPollBox);
            this.tabPage1.Controls.Add(this.ErrTimeoutBox);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.StartStateBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(358, 301);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Общие";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // Password2Box
            // 
            this.Password2Box.Enabled = false;
            this.Password2Box.Location = new System.Drawing.Point(167, 158);
            this.Password2Box.MaxLength = 12;
            this.Password2Box.Name = "Password2Box";
            this.Password2Box.Size = new System.Drawing.Size(155, 20);
            this.Password2Box.TabIndex = 12;
            this.Password2Box.Text = "Повторите ввод пароля";
            // 
            // PasswordBox
            // 
            this.PasswordBox.Location = new System.Drawing.Point(167, 132);
            this.PasswordBox.MaxLength = 12;
            this.PasswordBox.Name = "PasswordBox";
            this.PasswordBox.Size = new System.Drawing.Size(155, 20);
            this.PasswordBox.TabIndex = 10;
            this.PasswordBox.Text = "Изменить пароль";
            this.PasswordBox.TextChanged += new System.EventHandler(this.PasswordBox_TextChanged);
            this.PasswordBox.Enter += new System.EventHandler(this.PasswordBox_TextChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(25, 135);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 13);
            this.label15.TabIndex = 11;
            this.label15.Text = "Пароль доступа";
            // 
            // TimeoutBox
            // 
            this.TimeoutBox.Location = new System.Drawing.Point(225, 80);
            this.TimeoutBox.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.TimeoutBox.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.TimeoutBox.Name = "TimeoutBox";
            this.TimeoutBox.Size = new System.Drawing.Size(100, 20);
            this.TimeoutBox.TabIndex = 9;
            this.TimeoutBox.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // MaxPollBox
            // 
            this.MaxPollBox.Location = new System.Drawing.Point(225, 54);
            this.MaxPollBox.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.MaxPollBox.Name = "MaxPollBox";
            this.MaxPollBox.Size = new System.Drawing.Size(100, 20);
            this.MaxPollBox.TabIndex = 8;
            // 
            // ErrTimeoutBox
            // 
            this.ErrTimeoutBox.DecimalPlaces = 1;
            this.ErrTimeoutBox.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ErrTimeoutBox.Location = new System.Drawing.Point(225, 28);
            this.ErrTimeoutBox.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.ErrTimeoutBox.Name = "ErrTimeoutBox";
            this.ErrTimeoutBox.Size = new System.Drawing.Size(100, 20);
            this.ErrTimeoutBox.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(165, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Время ожидания ответа (мсек)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(145, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Количество попыток связи";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Время возобновления опроса";
            // 
            // StartStateBox
            // 
            this.StartStateBox.Location = new System.Drawing.Point(25, 105);
            this.StartStateBox.Name = "StartStateBox";
            this.StartStateBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartStateBox.Size = new System.Drawing.Size(297, 21);
            this.StartStateBox.TabIndex = 0;
            this.StartStateBox.Text = "Автозапуск при потере питания";
            this.StartStateBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.StartStateBox.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(2, 67);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(366, 327);
            this.tabControl1.TabIndex = 18;
            // 
            // MBTcpEnable
            // 
            this.MBTcpEnable.AutoSize = true;
            this.MBTcpEnable.Location = new System.Drawing.Point(254, 131);
            this.MBTcpEnable.Name = "MBTcpEnable";
            this.MBTcpEnable.Size = new System.Drawing.Size(15, 14);
            this.MBTcpEnable.TabIndex = 12;
            this.MBTcpEnable.UseVisualStyleBackColor = true;
            this.MBTcpEnable.CheckedChanged += new System.EventHandler(this.MBTcpEnable_CheckedChanged);
            // 
            // PPPgroup
            // 
            this.PPPgroup.Controls.Add(this.PppoePassBox);
            this.PPPgroup.Controls.Add(this.label28);
            this.PPPgroup.Controls.Add(this.label22);
            this.PPPgroup.Controls.Add(this.label27);
            this.PPPgroup.Controls.Add(this.PppoeAcNameBox);
            this.PPPgroup.Controls.Add(this.PppoeAuthBox);
            this.PPPgroup.Controls.Add(this.PppoeNameBox);
            this.PPPgroup.Controls.Add(this.label24);
            this.PPPgroup.Enabled = false;
            this.PPPgroup.Location = new System.Drawing.Point(180, 3);
            this.PPPgroup.Name = "PPPgroup";
            this.PPPgroup.Size = new System.Drawing.Size(175, 122);
            this.PPPgroup.TabIndex = 10;
            this.PPPgroup.TabStop = false;
            this.PPPgroup.Text = "PPPoE";
            // 
            // controllerConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 447);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "controllerConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка контроллера";
            this.Load += new System.EventHandler(this.ControllerInfoForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.DDNSGroup.ResumeLayout(false);
            this.DDNSGroup.PerformLayout();
            this.MBTcpGroup.ResumeLayout(false);
            this.MBTcpGroup.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.COM1grBox.ResumeLayout(false);
            this.COM1grBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeoutBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxPollBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrTimeoutBox)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.PPPgroup.ResumeLayout(false);
            this.PPPgroup.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox DDNSGroup;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox DDnsPassBox;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox DDnsLoginBox;
        private System.Windows.Forms.TextBox DDnsPortBox;
        private System.Windows.Forms.TextBox DDnsProviderBox;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox DDnsHostBox;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.CheckBox DDnsEnableBox;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.GroupBox MBTcpGroup;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox MBTcpPortBox;
        private System.Windows.Forms.ComboBox MBTcpIFaceBox;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox PppoeAuthBox;
        private System.Windows.Forms.TextBox PppoePassBox;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox PppoeNameBox;
        private System.Windows.Forms.TextBox PppoeAcNameBox;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox PppoeEnableBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.MaskedTextBox Dns2Box;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.MaskedTextBox Dns1Box;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.MaskedTextBox GateWayBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.MaskedTextBox MaskBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.MaskedTextBox MacBox;
        private System.Windows.Forms.MaskedTextBox IpBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox COM1grBox;
        private System.Windows.Forms.ComboBox StreamControlPort1Box;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox StopBitsPort1Box;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox ParityPort1Box;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox DataPort1Box;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox SpeedPort1Box;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox streamManageBoxPort2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox stopBitsBoxPort2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox parityBoxPort2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox dataBoxPort2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox speedBoxPort2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox Password2Box;
        private System.Windows.Forms.TextBox PasswordBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown TimeoutBox;
        private System.Windows.Forms.NumericUpDown MaxPollBox;
        private System.Windows.Forms.NumericUpDown ErrTimeoutBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox StartStateBox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.CheckBox MBTcpEnable;
        private System.Windows.Forms.GroupBox PPPgroup;
    }
}
