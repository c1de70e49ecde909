using System.Xml.Serialization;

namespace DataLib
{
    /// <summary>
    /// Класс, содержащий ИК-команду для дальнейшей работы с ней
    /// </summary>
    public class IRCommand:BaseObject
    {
        private int _Address;
        /// <summary>
        /// Адрес ИК-команды в Spider
        /// </summary>
        [XmlAttribute]
        public int Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _DeviceName;
        /// <summary>
        /// Устройство, в котором расположена ИКкоманда
        /// </summary>
        [XmlAttribute]
        public string DeviceName
        {
            get { return _DeviceName; }
            set { _DeviceName = value; }
        }

        private IrCommandType _IrCommandType;
        /// <summary>
        /// Тип ИК-команды
        /// </summary>
        [XmlAttribute]
        public IrCommandType IrCommandType
        {
            get { return _IrCommandType; }
            set { _IrCommandType = value; }
        }

        /// <summary>
        /// Deserialization uses this constructor. DeviceName stays null until it is set, and
        /// IrCommandType stays at the enum's zero value.
        /// </summary>
        public IRCommand(): base()
        {
            DeviceName = null;
            Address = 0;
        }

        /// <summary>
        /// DeviceName should match the name of the device object that holds the command. It is
        /// stored as given and not checked here.
        /// </summary>
        public IRCommand(string Name, string Comment, string DeviceName, int Address, IrCommandType CommandType)
            : base(Name, Comment)
        {
            this.Address = Address;
            this.DeviceName = DeviceName;
            this.IrCommandType = CommandType;
        }
    }
}
