/*
 * Edits a controller's settings in a modal dialog whose data round-trips through two INI files in
 * the application's startup folder. On load, the form passes the PLC_Config.ini and
 * PLC_EthConfig.ini paths to MainForm.Service.PLCDriver's GetConfig and GetEthernetConfig, then
 * parses both files section by section into the controls. Saving validates the controls and
 * rewrites both files in the same key format the loader reads. It then hands the files to
 * SetConfig and SetEthernetConfig and calls Reset. A separate path fills the controls from
 * PLC_ConfigDefault.xml without touching either INI file, and the ChangedPassword and OldPassword
 * fields carry password state from loading and editing through to saving.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;

namespace CONFIGURATOR
{
    public partial class controllerConfigForm : Form
    {
        /// <summary>
        /// Becomes true the first time the password box gets focus or its text changes. From then
        /// on saving must validate and hash a new password instead of writing back the one read on
        /// load.
        /// </summary>
        bool ChangedPassword = false;
        // Known only from the config read from the controller; without it no password is sent.
        string OldPassword = null;

        public controllerConfigForm()
        {
            // The designer sets PasswordBox's prompt text before it attaches the TextChanged
            // handler, so building the form does not mark the password as changed.
            InitializeComponent();
        }

        /// <summary>
        /// Turns the password into bytes with Encoding.Default and returns the 16-byte MD5 digest,
        /// which button2_Click writes out as hex. Non-ASCII characters therefore hash according to
        /// whatever that default encoding is on the running machine.
        /// </summary>
        internal static byte[] GenerateMD5fromPass(string source)
        {
            byte[] data = System.Text.Encoding.Default.GetBytes(source);
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            return md5.ComputeHash(data);
        }

        /// <summary>
        /// Fills the controls from PLC_ConfigDefault.xml beside the executable; neither INI file is
        /// read or written here. It scans the document's top-level nodes for one named plc. That
        /// node's attributes hold the general settings, and its com, ethernet and mbtcp children
        /// hold the rest; children with other names are ignored.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            try
            {
                System.Xml.XmlDataDocument xmlf = new System.Xml.XmlDataDocument();
                // Load throws on a missing file or malformed XML, which ends in the catch below
                // before any control is changed.
                xmlf.Load(Application.StartupPath + "\\PLC_ConfigDefault.xml");
                for (System.Xml.XmlNode plcnode = xmlf.FirstChild; plcnode != null; plcnode = plcnode.NextSibling)
                {
                    if (plcnode.Name == "plc")
                    {
                        // The XML stores errtimeout in milliseconds while the box shows seconds
                        // with one decimal, so 2500 becomes 2.5. A missing attribute or a value
                        // outside a box's range throws and stops the load at the catch, but
                        // controls already set keep their new values.
                        ErrTimeoutBox.Value = Convert.ToInt32(plcnode.Attributes["errtimeout"].Value) / 1000m;
                        TimeoutBox.Value = Convert.ToInt32(plcnode.Attributes["timeout"].Value);
                        MaxPollBox.Value = Convert.ToInt32(plcnode.Attributes["maxpoll"].Value);


                        // Convert.ToBoolean accepts only true or false (any case), so the default
                        // file's state attribute must use those words, not the 1 or 0 that the INI
                        // file uses.
                        StartStateBox.Checked = System.Convert.ToBoolean(plcnode.Attributes["state"].Value);



                        //Секция com-портов
                        for (System.Xml.XmlNode comnode = plcnode.FirstChild; comnode != null; comnode = comnode.NextSibling)
                        {
                            if (comnode.Name == "com")
                            {
                                // Unlike the INI loader, the XML gives every COM setting as a list
                                // index rather than item text, so speed 2 selects 9600 from the
                                // eight-item speed list. Port numbers other than 1 and 2 are
                                // ignored.
                                if (Convert.ToInt32(comnode.Attributes["number"].Value) == 1)
                                {

                                    //Секция com1
                                    
                                    SpeedPort1Box.SelectedIndex = Convert.ToInt32(comnode.Attributes["speed"].Value); 
                                    DataPort1Box.SelectedIndex = Convert.ToInt32(comnode.Attributes["data"].Value); 
                                    ParityPort1Box.SelectedIndex = Convert.ToInt32(comnode.Attributes["parity"].Value);
                                    StopBitsPort1Box.SelectedIndex = Convert.ToInt32(comnode.Attributes["stopbits"].Value);
                                    // An index beyond a list's item count throws and ends the
                                    // default load through the catch.
                                    StreamControlPort1Box.SelectedIndex = Convert.ToInt32(comnode.Attributes["flowcontrol"].Value); 

                                }
                                else if (Convert.ToInt32(comnode.Attributes["number"].Value) == 2)
                                {
                                    //Секция com2
                                    
                                    speedBoxPort2.SelectedIndex = Convert.ToInt32(comnode.Attributes["speed"].Value); 
                                    dataBoxPort2.SelectedIndex = Convert.ToInt32(comnode.Attributes["data"].Value); 
                                    parityBoxPort2.SelectedIndex = Convert.ToInt32(comnode.Attributes["parity"].Value);
                                    stopBitsBoxPort2.SelectedIndex = Convert.ToInt32(comnode.Attributes["stopbits"].Value); 
                                    streamManageBoxPort2.SelectedIndex = Convert.ToInt32(comnode.Attributes["flowcontrol"].Value);  
                                }




                            }
                            else if(comnode.Name == "ethernet")
                            {
                                //Секция ethernet
                                IpBox.Text = comnode.Attributes["ip"].Value;
                                // Values are copied into the masked boxes as raw text;
                                // IpBox_Leave's per-octet check runs only when a box later loses
                                // focus.
                                MaskBox.Text = comnode.Attributes["mask"].Value;
                                GateWayBox.Text = comnode.Attributes["gateway"].Value;
                                Dns1Box.Text = comnode.Attributes["dns1"].Value;
                                Dns2Box.Text = comnode.Attributes["dns2"].Value;
                                MacBox.Text = comnode.Attributes["mac"].Value;
                                // Only the three option groups are disabled here. The PPPoE,
                                // Modbus TCP and Dynamic DNS checkboxes keep their current Checked
                                // state, and toggling one re-syncs its group through its
                                // CheckedChanged handler.
                                PPPgroup.Enabled = false;
                                MBTcpGroup.Enabled = false;
                                DDNSGroup.Enabled = false;


                            }
                            else if (comnode.Name == "mbtcp")
                            {
                                // The interface is chosen by item text, so the attribute must read
                                // PPP, LAN or ANY exactly as the combo box lists them.
                                MBTcpIFaceBox.SelectedItem = comnode.Attributes["iface"].Value;
                                MBTcpPortBox.Text = comnode.Attributes["port"].Value;

                            }


                        }
                    }
                }
          
            }
            catch (Exception)
            {
                MessageBox.Show("Невозможно загрузить данные из файла конфигурации по-умолчанию", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Setting None keeps the dialog open after the warning, whatever DialogResult held
                // before.
                DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
        }

        /// <summary>
        /// Save handler. The designer gives this button DialogResult OK, so the dialog closes after
        /// this method unless a branch resets DialogResult to None. Steps run in order: password,
        /// general settings and COM ports into PLC_Config.ini, the Ethernet sections into
        /// PLC_EthConfig.ini, then the driver calls that send both files and restart the
        /// controller.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            // Creating the writer replaces any existing PLC_Config.ini. Every early return below
            // closes it so the file is released.
            StreamWriter file_old = new StreamWriter(Application.StartupPath + "\\PLC_Config.ini");
            file_old.WriteLine("[CONFIG]");

            // A changed password must equal its confirmation and be at least 4 characters long;
            // the boxes' MaxLength caps it at 12.
            if (ChangedPassword)
            {
                if (PasswordBox.Text != Password2Box.Text)
                {
                    MessageBox.Show("Пароли не совпадают", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    file_old.Close();
                    return;
                }
                else if (PasswordBox.Text.Length < 4)
                {
                    MessageBox.Show("Пароль должен быть минимум 4 символа!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    file_old.Close();
                    return;
                    
                }
                else
                {
                    // The digest is written as two lowercase hex digits per byte, 32 characters in
                    // all; a byte with value 10 becomes 0a.
                    byte[] result = GenerateMD5fromPass(PasswordBox.Text);
                    StringBuilder hash = new StringBuilder();
                    for (int i = 0; i < result.Length; i++)
                    {
                        hash.Append(result[i].ToString("x2"));
                    }
                    file_old.WriteLine("password=" + hash.ToString());
                }
            }
            else if (OldPassword != null)
            {
                // Without an edit, the password value read during load is written back verbatim,
                // so saving other settings keeps it as it was.
                file_old.WriteLine("password=" + OldPassword);
            }

            //Секция Общие настройки
            int errtimeout_value = 0;
            int maxpoll_value = 0;
            int timeout_value = 0;
            bool state_value = false;
            try
            {
                // The box holds seconds with one decimal, and multiplying by 1000 gives the
                // milliseconds the file stores: 2.5 becomes 2500. If the product exceeds Int32's
                // range, Convert.ToInt32 throws OverflowException, which lands in this catch and
                // turns the box pink.
                errtimeout_value = Convert.ToInt32(ErrTimeoutBox.Value * 1000);
            }
            catch
            {
                MessageBox.Show("Время возобновления опроса должно быть числом", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                ErrTimeoutBox.BackColor = Color.FromArgb(255, 192, 192);
                file_old.Close();
                return;
            }
            try
            {
                maxpoll_value = Convert.ToInt32(MaxPollBox.Value);
                // Keeps the count within 0..255, the same bounds the control itself enforces.
                if (maxpoll_value > 255)
                {
                    maxpoll_value = 255;
                    MaxPollBox.Text = "255";
                }
                if (maxpoll_value < 0)
                {
                    maxpoll_value = 0;
                    MaxPollBox.Text = "0";
                }

            }
            catch
            {
                MessageBox.Show("Количеств попыток должно быть целым числом", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                MaxPollBox.BackColor = Color.FromArgb(255, 192, 192);
                file_old.Close();
                return;
            }
            try
            {
                // The designer bounds TimeoutBox to 50..5000, and the value is written as shown,
                // in milliseconds.
                timeout_value = Convert.ToInt32(TimeoutBox.Value);
            }
            catch
            {
                MessageBox.Show("Время ожидания ответа должно быть числом", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                TimeoutBox.BackColor = Color.FromArgb(255, 192, 192);
                file_old.Close();
                return;
            }



            try
            {
                state_value = StartStateBox.Checked;
            }
            catch
            {
                MessageBox.Show("Какая-то ошибка преобразования значения Автозапуска", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                file_old.Close();
                return;
            }

            //Запись секции Общие в файл



            try
            {
                // Autostart is written as 1 or 0, the two values the loader's state= branch
                // compares against.
                if (state_value)
                {
                    file_old.WriteLine("state=1");
                }
                else
                {
                    file_old.WriteLine("state=0");
                }
                file_old.WriteLine("errtimeout=" + System.Convert.ToString(errtimeout_value));
                file_old.WriteLine("timeout=" + System.Convert.ToString(timeout_value));
                file_old.WriteLine("maxpoll=" + System.Convert.ToString(maxpoll_value));
            }
            catch
            {
                MessageBox.Show("Ошибка записи временного файла настроек на диск", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                file_old.Close();
                return;
            }

            // Every COM combo box must have a selection. If one is missing, a warning is shown and
            // the dialog stays open, and neither the COM sections, the Ethernet file nor the
            // driver calls are reached.
            if (SpeedPort1Box.SelectedIndex == -1
                || DataPort1Box.SelectedIndex == -1
                || ParityPort1Box.SelectedIndex == -1
                || StopBitsPort1Box.SelectedIndex == -1
                || StreamControlPort1Box.SelectedIndex == -1)
            {
                MessageBox.Show("Невыбрана одна из настроек порта СОМ1", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                file_old.Close();
            }
            else if (speedBoxPort2.SelectedIndex == -1
                || dataBoxPort2.SelectedIndex == -1
                || parityBoxPort2.SelectedIndex == -1
                || stopBitsBoxPort2.SelectedIndex == -1
                || streamManageBoxPort2.SelectedIndex == -1)
            {
                MessageBox.Show("Невыбрана одна из настроек порта СОМ2", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                file_old.Close();
            }
            else
            {
                //Секция com-портов---------------------------------
                try
                {
                    file_old.WriteLine("[COM1]");
                    // baud, bit and stop are written as the selected item's text, for example
                    // stop=1,5. parity and flowcontrol are written as list indexes, for example
                    // parity=1 for even. The loader reads each key back in the same way it was
                    // written.
                    file_old.WriteLine("baud=" + System.Convert.ToString(SpeedPort1Box.Items[SpeedPort1Box.SelectedIndex]));
                    file_old.WriteLine("bit=" + System.Convert.ToString(DataPort1Box.Items[DataPort1Box.SelectedIndex]));
                    file_old.WriteLine("stop=" + System.Convert.ToString(StopBitsPort1Box.Items[StopBitsPort1Box.SelectedIndex]));
                    file_old.WriteLine("parity=" + System.Convert.ToString(ParityPort1Box.SelectedIndex));
                    file_old.WriteLine("flowcontrol=" + System.Convert.ToString(StreamControlPort1Box.SelectedIndex));

                    file_old.WriteLine("[COM2]");
                    file_old.WriteLine("baud=" + System.Convert.ToString(speedBoxPort2.Items[speedBoxPort2.SelectedIndex]));
                    file_old.WriteLine("bit=" + System.Convert.ToString(dataBoxPort2.Items[dataBoxPort2.SelectedIndex]));
                    file_old.WriteLine("stop=" + System.Convert.ToString(stopBitsBoxPort2.Items[stopBitsBoxPort2.SelectedIndex]));

                    file_old.WriteLine("parity=" + System.Convert.ToString(parityBoxPort2.SelectedIndex));
                    file_old.WriteLine("flowcontrol=" + System.Convert.ToString(streamManageBoxPort2.SelectedIndex));
                }
                finally
                {
                    // The file must be closed here because the driver is handed this path
                    // afterwards.
                    file_old.Close();
                }









                // PLC_EthConfig.ini is written only after PLC_Config.ini is complete and closed,
                // and only when both COM ports passed the selection check.
                StreamWriter file_eth = new StreamWriter(Application.StartupPath + "\\PLC_EthConfig.ini");
                try
                {
                    file_eth.WriteLine("[ETHCONFIG]");

                    // Spaces are removed because the masked boxes use a space as their prompt
                    // character, and unfilled positions would otherwise be saved as spaces.
                    file_eth.WriteLine("mac=" + MacBox.Text.Replace(" ",String.Empty));
                    file_eth.WriteLine("ip=" + IpBox.Text.Replace(" ", String.Empty));
                    file_eth.WriteLine("gateway=" + GateWayBox.Text.Replace(" ", String.Empty));
                    file_eth.WriteLine("mask=" + MaskBox.Text.Replace(" ", String.Empty));
                    file_eth.WriteLine("dns1=" + Dns1Box.Text.Replace(" ", String.Empty));
                    file_eth.WriteLine("dns2=" + Dns2Box.Text.Replace(" ", String.Empty));

                    file_eth.WriteLine("[PPPOE]");
                    // Convert.ToString on a bool gives True or False. These are the exact strings
                    // the loader compares against for use_pppoe, use_mbtcp and use_dyndns.
                    file_eth.WriteLine("use_pppoe=" + Convert.ToString(PppoeEnableBox.Checked));
                    file_eth.WriteLine("ac_name=" + PppoeAcNameBox.Text);
                    // SelectedItem as string is null when nothing is selected, and concatenating
                    // null writes an empty value, giving auth_type= with nothing after it.
                    file_eth.WriteLine("auth_type=" + (PppoeAuthBox.SelectedItem as string));
                    file_eth.WriteLine("username=" + PppoeNameBox.Text);
                    // The PPPoE and Dynamic DNS passwords are written as typed, unlike the access
                    // password, which is stored as an MD5 hex string.
                    file_eth.WriteLine("password=" + PppoePassBox.Text);

                    file_eth.WriteLine("[MODBUSTCP]");
                    file_eth.WriteLine("iface=" + (MBTcpIFaceBox.SelectedItem as string));
                    file_eth.WriteLine("port=" + MBTcpPortBox.Text);
                    file_eth.WriteLine("use_mbtcp=" + Convert.ToString(MBTcpEnable.Checked));

                    file_eth.WriteLine("[DYNDNS]");
                    file_eth.WriteLine("use_dyndns=" + Convert.ToString(DDnsEnableBox.Checked));
                    file_eth.WriteLine("provider=" + DDnsProviderBox.Text);
                    file_eth.WriteLine("port=" + DDnsPortBox.Text);
                    file_eth.WriteLine("hostname=" + DDnsHostBox.Text);
                    file_eth.WriteLine("username=" + DDnsLoginBox.Text);
                    file_eth.WriteLine("password=" + DDnsPassBox.Text);
                }
                finally
                {
                    file_eth.Close();
                }




                // Each driver step reports failure through a false return plus ErrorMessage.
                // Answering Yes sets DialogResult to None and returns, which keeps the editor
                // open. Answering No leaves the OK result in place, lets the remaining driver
                // steps run, and closes the dialog afterwards.
                if(!MainForm.Service.PLCDriver.SetConfig(Application.StartupPath + "\\PLC_Config.ini"))
                {
                    if(MessageBox.Show("При записи файла произошла ошибка:\n"+ MainForm.Service.PLCDriver.ErrorMessage + "\nВсе равно открыть редактор настроек?", "Ошибка", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                }
                // The Ethernet file is sent only after the general file's step, whether that step
                // succeeded or the user answered No.
                if(!MainForm.Service.PLCDriver.SetEthernetConfig(Application.StartupPath + "\\PLC_EthConfig.ini"))
                {
                    if (MessageBox.Show("При записи файла произошла ошибка:\n" + MainForm.Service.PLCDriver.ErrorMessage + "\nВсе равно открыть редактор настроек?", "Ошибка", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                
                }
                // Reset runs after both files are sent. It is the last step, so a Yes answer only
                // needs to clear DialogResult, with no return.
                if(!MainForm.Service.PLCDriver.Reset())
                {
                    if (MessageBox.Show("При перезагрузке произошла ошибка:\n" + MainForm.Service.PLCDriver.ErrorMessage + "\nВсе равно открыть редактор настроек?", "Ошибка", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.DialogResult = DialogResult.None;
                    }

                }
                
                    
            }
        }

        /// <summary>
        /// Load handler: asks the driver for both configuration files and then parses them into the
        /// controls. If either request fails, Yes keeps the form open with the designer's initial
        /// values and skips all parsing, while No closes the form.
        /// </summary>
        private void ControllerInfoForm_Load(object sender, EventArgs e)
        {
            

            if (!MainForm.Service.PLCDriver.GetConfig(Application.StartupPath + "\\PLC_Config.ini"))
            {
                if (MessageBox.Show("При взаимодействии с контроллером произошла ошибка:\n" + MainForm.Service.PLCDriver.ErrorMessage + "\nВсе равно открыть редактор настроек?", "Ошибка", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
                // Calling Close from Load ends the dialog before it is shown.
                this.Close();
                return;
            }

            if (!MainForm.Service.PLCDriver.GetEthernetConfig(Application.StartupPath + "\\PLC_EthConfig.ini"))
            {
                if (MessageBox.Show("При взаимодействии с контроллером произошла ошибка:\n" + MainForm.Service.PLCDriver.ErrorMessage + "\nВсе равно открыть редактор настроек?", "Ошибка", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
                this.Close();
                return;
            }


            // Both readers are declared outside the try so the catch can close whichever one was
            // already opened.
            StreamReader file = null, file1 = null;
            try
            {
                file = new StreamReader(Application.StartupPath + "\\PLC_Config.ini");
                // Parsing uses two loops. The outer loop reads a line and dispatches on exact
                // section headers, and any other line falls into default and is skipped. Each
                // section's inner loop consumes its key lines and stops when Peek shows the next
                // line begins with '[', leaving that header for the outer loop's ReadLine.
                string readString = file.ReadLine();
                while (readString != null)
                {
                    switch (readString)
                    {
                        case "[CONFIG]":
                            {
                                readString = file.ReadLine();
                                while (readString != null)
                                {

                                    // Keys are found with Contains and values are cut at a fixed
                                    // Substring offset, so each key must start its line; state=1
                                    // gives Substring(6) equal to 1. Values other than 1 or 0
                                    // leave the checkbox unchanged.
                                    if (readString.Contains("state="))                                    
                                    {
                                        if (readString.Substring(6) == "1") StartStateBox.Checked = true;
                                        else if (readString.Substring(6) == "0") StartStateBox.Checked = false;
                                    }
                                    else if (readString.Contains("errtimeout="))
                                    {

                                        // errtimeout= is tested before timeout= because every
                                        // errtimeout line also contains timeout=; the reverse
                                        // order would feed errtimeout into TimeoutBox. A stored
                                        // 2500 shows as 2.5 seconds.
                                        ErrTimeoutBox.Value = Convert.ToInt32(readString.Substring(11)) / 1000m;
                                    }
                                    else if (readString.Contains("password="))
                                    {

                                        // The stored value is kept as text only so button2_Click
                                        // can write it back; it is not shown in any control.
                                        OldPassword = readString.Substring(9);
                                    }

                                    else if (readString.Contains("timeout="))
                                    {
                                        // Setting a NumericUpDown Value outside its
                                        // Minimum..Maximum (50..5000 for this box) throws, which
                                        // stops all remaining parsing through the catch below.
                                        TimeoutBox.Value = Convert.ToInt32(readString.Substring(8));
                                    }
                                    else if (readString.Contains("maxpoll="))
                                    {
                                        MaxPollBox.Value = Convert.ToInt32(readString.Substring(8));
                                    }
                                    
                                    // Peek returns the next character without consuming it.
                                    // Breaking here leaves the next section header for the outer
                                    // loop to read and dispatch.
                                    if (file.Peek() == '[')
                                    {
                                        break;
                                    }

                                    readString = file.ReadLine();

                                }
                                break;
                            }
                        case "[COM1]":
                        case "[COM2]":
                            {
                                // pnumber chooses which port's combo boxes the shared key handling
                                // fills, based on the header just matched.
                                int pnumber = 0;
                                if (readString == "[COM1]")
                                {
                                    pnumber = 1;

                                }
                                if (readString == "[COM2]")
                                {
                                    pnumber = 2;
                                }


                                readString = file.ReadLine();
                                while (readString != null)
                                {
                                    if (readString.Contains("bit="))
                                    {
                                        // bit, baud and stop are matched to list items by text, so
                                        // the file must hold exactly the strings the lists show,
                                        // such as 1,5 for stop bits.
                                        if (pnumber == 1) DataPort1Box.SelectedItem = readString.Substring(4);
                                        else if (pnumber == 2) dataBoxPort2.SelectedItem = readString.Substring(4);
                                    }
                                    else if (readString.Contains("baud="))
                                    {
                                        if (pnumber == 1) SpeedPort1Box.SelectedItem = readString.Substring(5);
                                        else if (pnumber == 2) speedBoxPort2.SelectedItem = readString.Substring(5);
                                    }
                                    else if (readString.Contains("stop="))
                                    {
                                        if (pnumber == 1) StopBitsPort1Box.SelectedItem = readString.Substring(5);
                                        else if (pnumber == 2) stopBitsBoxPort2.SelectedItem = readString.Substring(5);
                                    }
                                    else if (readString.Contains("parity="))
                                    {
                                        // parity and flowcontrol are list indexes: parity=2
                                        // selects odd, and flowcontrol=1 selects Xon/Xoff. An
                                        // index past the list's end throws and ends parsing
                                        // through the catch.
                                        if (pnumber == 1) ParityPort1Box.SelectedIndex = Convert.ToInt32(readString.Substring(7));
                                        else if (pnumber == 2) parityBoxPort2.SelectedIndex = Convert.ToInt32(readString.Substring(7));

                                    }
                                    else if (readString.Contains("flowcontrol="))
                                    {
                                        if (pnumber == 1) StreamControlPort1Box.SelectedIndex = Convert.ToInt32(readString.Substring(12));
                                        else if (pnumber == 2) streamManageBoxPort2.SelectedIndex = Convert.ToInt32(readString.Substring(12));

                                    }
                                  
                                    else
                                    {
                                        // Unlike the other sections, an unrecognised key ends the
                                        // COM section early. The outer loop then reads on, and the
                                        // rest of that section's lines fall into default and are
                                        // skipped.
                                        break;
                                    }
                                    if (file.Peek() == '[')
                                    {
                                        break;
                                    }
                                    readString = file.ReadLine();
                                }
                                break;
                            }
  

                        default:
                            {
                                break;
                            }

                    }

                    // Reads the line after a section ends; when an inner loop broke on Peek, this
                    // is the next header.
                    readString = file.ReadLine();
                }
                // The general file is closed before the Ethernet file is opened, so the catch only
                // ever needs to close one reader that is still open.
                file.Close();

                file1 = new StreamReader(Application.StartupPath + "\\PLC_EthConfig.ini");
                readString = file1.ReadLine();

                while (readString != null)
                {
                    switch (readString)
                    {
                        case "[ETHCONFIG]":
                            {
                                readString = file1.ReadLine();
                                while (readString != null)
                                {
                                    if (readString.Contains("mac="))
                                    {
                                        MacBox.Text = readString.Substring(4);
                                    }
                                    else if (readString.Contains("ip="))
                                    {
                                        // The text is assigned as read. No octet check happens
                                        // here; IpBox_Leave runs only when a box loses focus.
                                        IpBox.Text = readString.Substring(3);
                                    }
                                    else if (readString.Contains("gateway="))
                                    {
                                        GateWayBox.Text = readString.Substring(8);
                                    }
                                    else if (readString.Contains("mask="))
                                    {
                                        MaskBox.Text = readString.Substring(5);
                                    }
                                    else if (readString.Contains("dns1="))
                                    {
                                        Dns1Box.Text = readString.Substring(5);
                                    }
                                    else if (readString.Contains("dns2="))
                                    {
                                        Dns2Box.Text = readString.Substring(5);
                                    }
                                    if (file1.Peek() == '[')
                                    {
                                        break;
                                    }

                                    readString = file1.ReadLine();

                                }
                                break;
                            }


                        case "[PPPOE]":
                            {
                              
                                readString = file1.ReadLine();
                                while (readString != null)
                                {
                                    if (readString.Contains("use_pppoe="))
                                    {
                                        // Assigning Checked raises CheckedChanged, whose handler
                                        // enables or disables PPPgroup, so the group follows the
                                        // value in the file.
                                        if (readString.Substring(10) == "True") PppoeEnableBox.Checked = true;
                                        else if (readString.Substring(10) == "False") PppoeEnableBox.Checked = false;
                                    }
                                    else if (readString.Contains("password="))
                                    {
                                        PppoePassBox.Text = readString.Substring(9);
                                    }
                                    else if (readString.Contains("username="))
                                    {
                                        PppoeNameBox.Text = readString.Substring(9);
                                    }
                                    else if (readString.Contains("ac_name="))
                                    {
                                        PppoeAcNameBox.Text = readString.Substring(8);
                                    }
                                    else if (readString.Contains("auth_type="))
                                    {
                                        // The authentication type is chosen by item text and must
                                        // match PAP, CHAP or ANY as listed.
                                        PppoeAuthBox.SelectedItem = readString.Substring(10);
                                    }
                                   

                                    if (file1.Peek() == '[')
                                    {
                                        break;
                                    }

                                    readString = file1.ReadLine();

                                }


                                break;
                            }
                        case "[MODBUSTCP]":
                            {

                                readString = file1.ReadLine();
                                while (readString != null)
                                {
                                    if (readString.Contains("use_mbtcp="))
                                    {
                                        // As with PPPoE, setting Checked here also enables or
                                        // disables MBTcpGroup through its handler.
                                        if (readString.Substring(10) == "True") MBTcpEnable.Checked = true;
                                        else if (readString.Substring(10) == "False") MBTcpEnable.Checked = false;
                                    }
                                    else if (readString.Contains("port="))
                                    {
                                        MBTcpPortBox.Text = readString.Substring(5);
                                    }
                                    else if (readString.Contains("iface="))
                                    {
                                        // The interface is chosen by item text and must be PPP,
                                        // LAN or ANY.
                                        MBTcpIFaceBox.SelectedItem = readString.Substring(6);
                                    }
                                 

                                    if (file1.Peek() == '[')
                                    {
                                        break;
                                    }

                                    readString = file1.ReadLine();

                                }


                                break;
                            }
                        case "[DYNDNS]":
                            {

                                readString = file1.ReadLine();
                                while (readString != null)
                                {
                                    if (readString.Contains("use_dyndns="))
                                    {
                                        // Setting Checked here enables or disables DDNSGroup
                                        // through DDnsEnableBox_CheckedChanged.
                                        if (readString.Substring(11) == "True") DDnsEnableBox.Checked = true;
                                        else if (readString.Substring(11) == "False") DDnsEnableBox.Checked = false;
                                    }
                                    else if (readString.Contains("provider="))
                                    {
                                        DDnsProviderBox.Text = readString.Substring(9);
                                    }
                                    else if (readString.Contains("port="))
                                    {
                                        // This port= belongs to Dynamic DNS; the same key in
                                        // [MODBUSTCP] is handled by that section's own loop, so
                                        // the header decides which box receives it.
                                        DDnsPortBox.Text = readString.Substring(5);
                                    }
                                    else if (readString.Contains("hostname="))
                                    {
                                        DDnsHostBox.Text = readString.Substring(9);
                                    }
                                    else if (readString.Contains("password="))
                                    {
                                        DDnsPassBox.Text = readString.Substring(9);
                                    }
                                    else if (readString.Contains("username="))
                                    {
                                        DDnsLoginBox.Text = readString.Substring(9);
                                    }



                                    if (file1.Peek() == '[')
                                    {
                                        break;
                                    }

                                    readString = file1.ReadLine();

                                }


                                break;
                            }
                        default:
                            {
                                break;
                            }

                    }

                    // Reaching null here ends the outer loop, whether the last section stopped on
                    // null or on a header.
                    readString = file1.ReadLine();
                }




                file1.Close();
            }
            catch (Exception)
            {

                // Any conversion or range error lands here. Controls filled before the error keep
                // their values, and DialogResult None keeps the form open.
                MessageBox.Show("Неудалось считать данные о настройках контроллера. Данные некорректны.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                if (file1 != null) file1.Close();
                if (file != null) file.Close();
                return;
            }






        }

        /// <summary>
        /// Wired to both TextChanged and Enter of PasswordBox. The first call sets ChangedPassword
        /// before clearing the text, so the TextChanged raised by that clear finds the flag already
        /// set and does nothing. It also enables the confirmation box and masks both boxes.
        /// </summary>
        private void PasswordBox_TextChanged(object sender, EventArgs e)
        {
            if (!ChangedPassword)
            {
                ChangedPassword = true;
                Password2Box.Enabled = true;
                Password2Box.Text = "";
                Password2Box.UseSystemPasswordChar = true;
                PasswordBox.Enabled = true;
                PasswordBox.Text = "";
                PasswordBox.UseSystemPasswordChar = true;
                
            }
        }

        private void IpBox_Leave(object sender, EventArgs e)
        {
            string[] textparts;
            string text = (sender as MaskedTextBox).Text;
            textparts = text.Split('.');
            for(int i =0; i<textparts.Length; i++)
            {
                try
                {
                    Convert.ToByte(textparts[i]);
                }
                catch
                {
                    textparts[i] = "255";
                }
            }
            ((MaskedTextBox)sender).Text = textparts[0] + "." + textparts[1] + "." + textparts[2] + "." + textparts[3];
        }

        private void PppoeEnableBox_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the PPPoE group enabled exactly when its checkbox is checked; this also runs
            // when the loader sets Checked.
            PPPgroup.Enabled = PppoeEnableBox.Checked;
        }

        private void DDnsEnableBox_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the Dynamic DNS fields only while their checkbox is checked; this also runs
            // when Checked is set during loading.
            DDNSGroup.Enabled = DDnsEnableBox.Checked;
        }

        private void MBTcpEnable_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the Modbus TCP fields only while their checkbox is checked, keeping the
            // group in step with the value loaded from the file.
            MBTcpGroup.Enabled = MBTcpEnable.Checked;
        }

    }
}
