/*
 * The main window ties a project, loaded from XML, to a controller driver held in the shared
 * Service, and drives both from three menus. The constructor builds Service, then sets the port,
 * the password and the password callback on the driver. Opening a project swaps in the new
 * DataBase only when loading succeeds, and then redraws the list. Controller commands pass the
 * driver's result through CheckDriverResult. In the debug menu, Devices builds the viewer list,
 * and Read and Write only act on that list, so they do nothing until Devices has been run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CodeGenerator;
using CompilerLib;
using DataLib;

namespace CONFIGURATOR
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Public and static, so it is reachable without a form reference; each MainForm
        /// constructor replaces it with a new Service.
        /// </summary>
        public static Service Service;

        /// <summary>
        /// Проект, с которым работает окно
        /// </summary>
        internal DataBase project = new DataBase();

        /// <summary>
        /// Filled by devicesMenuItem_Click with one entry per Device object; Read and Write walk
        /// this list in order.
        /// </summary>
        private List<debugItem> debugItems = new List<debugItem>();

        public MainForm()
        {
            InitializeComponent();

            Service = new Service();
            Service.LogClear();
            // Kept on Service as well as on the driver, and copied to the driver below.
            Service.PortNum = 1;
            // Каждое присваивание заново инициализирует драйвер, поэтому пароль задаётся первым
            Service.PLCDriver.Password = new byte[] { 0x21, 0x11, 0x6c, 0x86, 0xa1, 0x01, 0x4b, 0x6b, 0xfd, 0xd2, 0x97, 0x34, 0x20, 0x1c, 0xa4, 0x34 };
            // The driver can call this to get a replacement password hash; AskPassword opens a
            // modal dialog to build it.
            Service.PLCDriver.ChangePasswordMethod = AskPassword;
            Service.PLCDriver.PortNum = Service.PortNum;
        }

        private byte[] AskPassword()
        {
            // The dialog result is not consulted, so whatever text the box holds when it closes,
            // empty included, is hashed and returned.
            using (passwordForm dialog = new passwordForm())
            {
                dialog.ShowDialog(this);
                return controllerConfigForm.GenerateMD5fromPass(dialog.Password);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the driver with the window ends its use of the port.
            Service.PLCDriver.Close();
        }

        //------------------------------------------------------------
        // меню "Проект"
        //------------------------------------------------------------
        private void openMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Проект (*.xml)|*.xml";
            if (dialog.ShowDialog(this) == DialogResult.OK)
                OpenProject(dialog.FileName);
        }

        /// <summary>
        /// Builds one list line per object as "Name (kind)". For scripts it adds their if, then and
        /// else operators, indented, after the object's line. For example, a Script with one if and
        /// two then operators yields four lines.
        /// </summary>
        internal void OpenProject(string fileName)
        {
            // При ошибке Xml2Collection уже показал сообщение, открытый проект остаётся
            DataBase opened = DataBase.Xml2Collection(fileName);
            if (opened == null)
                return;
            project = opened;
            // Recorded on the new DataBase, since the old one has just been replaced.
            project.CurrFileName = fileName;

            // Cleared only after a successful load, so a failed open leaves the old list still
            // matching the old project.
            projectListBox.Items.Clear();
            foreach (BaseObject obj in project)
            {
                projectListBox.Items.Add(obj.Name + " (" + GetKindName(obj) + ")");
                Script script = obj as Script;
                if (script == null)
                    continue;
                // Operators are rendered against the whole project, passed to GetString.
                foreach (Operator oper in script.ifArray)
                    projectListBox.Items.Add("    если " + oper.GetString(project));
                foreach (Operator oper in script.thenArray)
                    projectListBox.Items.Add("    то " + oper.GetString(project));
                foreach (Operator oper in script.elseArray)
                    projectListBox.Items.Add("    иначе " + oper.GetString(project));
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins; an object matching none of them is
        /// labelled as a script.
        /// </summary>
        private static string GetKindName(BaseObject obj)
        {
            if (obj is Device) return "прибор";
            // For variables, the label also carries the type name from GetTypeName, after the word
            // for variable.
            if (obj is Variable) return "переменная " + (obj as Variable).GetTypeName();
            if (obj is DelayTimer) return "таймер";
            if (obj is SMS) return "СМС";
            if (obj is Key) return "ключ";
            if (obj is IRCommand) return "ИК-команда";
            if (obj is ccpScript) return "ccp-скрипт";
            return "скрипт";
        }

        private void saveMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Проект (*.xml)|*.xml";
            // Writes the current project to the chosen file; CurrFileName is left unchanged here.
            if (dialog.ShowDialog(this) == DialogResult.OK)
                project.Collection2Xml(dialog.FileName);
        }

        private void generateMenuItem_Click(object sender, EventArgs e)
        {
            // Code is generated into the application's startup folder. On failure,
            // Generator.ErrorMessage is shown.
            if (Generator.MakeCode(project, Application.StartupPath))
                MessageBox.Show("Код сгенерирован", "Генерация кода", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Не удалось сгенерировать код:\n" + Generator.ErrorMessage, "Генерация кода", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void buildMenuItem_Click(object sender, EventArgs e)
        {
            // The compiler log is shown either way; only the icon depends on whether Build
            // returned OK.
            MessageBoxIcon icon = compiler.Build() == compiler.answerCode.OK ? MessageBoxIcon.Information : MessageBoxIcon.Error;
            MessageBox.Show(compiler.logtext, "Компиляция", MessageBoxButtons.OK, icon);
        }

        private void uploadMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // No filter is set, so any file can be chosen; the driver's result is then checked
            // like every other controller command.
            if (dialog.ShowDialog(this) == DialogResult.OK)
                CheckDriverResult(Service.PLCDriver.SetLogic(dialog.FileName));
        }

        //------------------------------------------------------------
        // меню "Контроллер"
        //------------------------------------------------------------
        private void settingsMenuItem_Click(object sender, EventArgs e)
        {
            using (controllerConfigForm form = new controllerConfigForm())
                form.ShowDialog(this);
        }

        private void infoMenuItem_Click(object sender, EventArgs e)
        {
            // Refreshes the Service flags and ranges that the message below reads.
            Service.UpdateSpiderInfo();
            string state;
            // Codes 0 to 2 map to stopped, running and paused; any other value shows the driver's
            // ErrorMessage in brackets.
            switch (Service.PLCDriver.GetState())
            {
                case 0: state = "остановлен"; break;
                case 1: state = "работает"; break;
                case 2: state = "пауза"; break;
                default: state = "неизвестно (" + Service.PLCDriver.ErrorMessage + ")"; break;
            }
            DateTime time = Service.PLCDriver.GetSysTime();
            MessageBox.Show("Часы реального времени: " + GetFlagText(Service.rtc_enabled) +
                            "\nPIO: " + GetFlagText(Service.pio_enabled) +
                            "\nFlash: " + GetFlagText(Service.flash_enabled) +
                            "\nМодем: " + GetFlagText(Service.modem_enabled) +
                            "\nLAN: " + GetFlagText(Service.lan_enabled) +
                            "\nINT: с " + Service.INT_start + ", " + Service.INT_count + " шт." +
                            "\nFLT: с " + Service.FLT_start + ", " + Service.FLT_count + " шт." +
                            "\nTMR: с " + Service.TMR_start + ", " + Service.TMR_count + " шт." +
                            "\nСостояние: " + state +
                            "\nВремя контроллера: " + time,
                            "Информация о контроллере", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static string GetFlagText(bool flag)
        {
            return flag ? "есть" : "нет";
        }

        private void startMenuItem_Click(object sender, EventArgs e)
        {
            CheckDriverResult(Service.PLCDriver.SetStartState());
        }

        private void pauseMenuItem_Click(object sender, EventArgs e)
        {
            CheckDriverResult(Service.PLCDriver.SetPauseState());
        }

        private void stopMenuItem_Click(object sender, EventArgs e)
        {
            CheckDriverResult(Service.PLCDriver.SetStopState());
        }

        private void timeMenuItem_Click(object sender, EventArgs e)
        {
            CheckDriverResult(Service.PLCDriver.SetSysTime(DateTime.Now));
        }

        private void resetMenuItem_Click(object sender, EventArgs e)
        {
            CheckDriverResult(Service.PLCDriver.Reset());
        }

        /// <summary>
        /// Показывает и записывает в лог ошибку драйвера. Методы состояния возвращают true и при
        /// несовпадении прочитанного состояния, поэтому проверяется и ErrorMessage.
        /// </summary>
        private void CheckDriverResult(bool result)
        {
            if (result && Service.PLCDriver.ErrorMessage == "ok")
                return;
            // The error is logged with this form as its source before the modal box blocks.
            Service.LogAddMessage(this, Service.PLCDriver.ErrorMessage);
            MessageBox.Show(Service.PLCDriver.ErrorMessage, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //------------------------------------------------------------
        // меню "Отладка"
        //------------------------------------------------------------
        private void devicesMenuItem_Click(object sender, EventArgs e)
        {
            // Both the panel and the list are emptied first, so running Devices again replaces the
            // viewers rather than stacking them.
            debugPanel.Controls.Clear();
            debugItems.Clear();
            foreach (object obj in project)
            {
                if (!(obj is Device))
                    continue;
                debugItem item = new debugItem();
                item.data = obj;
                item.driver = Service.PLCDriver;
                // The item is added after CreateViewer, so Count is its own index. The third
                // device, for example, gets 2 × debugItem.width as the last argument.
                item.CreateViewer(debugPanel, 0, debugItems.Count * debugItem.width);
                debugItems.Add(item);
            }
        }

        private void readMenuItem_Click(object sender, EventArgs e)
        {
            // Each viewer reads its own values in list order; the list is empty if Devices found
            // no devices.
            foreach (debugItem item in debugItems)
                item.ReadValues();
        }

        private void writeMenuItem_Click(object sender, EventArgs e)
        {
            // Each viewer writes its value in turn.
            foreach (debugItem item in debugItems)
                item.WriteValue();
        }
    }
}
