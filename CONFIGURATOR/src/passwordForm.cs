using System.Windows.Forms;

namespace CONFIGURATOR
{
    /// <summary>
    /// Запрос пароля контроллера, когда контроллер не принял сохранённый пароль
    /// </summary>
    public partial class passwordForm : Form
    {
        public passwordForm()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return PasswordBox.Text; }
        }
    }
}
