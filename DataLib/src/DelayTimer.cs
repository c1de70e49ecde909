/*
 * Stores a timer object of the project: its Address and SlotAddress are written as XML attributes
 * when DataBase saves the project, and the parameterless constructor is the one XmlSerializer uses
 * when reading them back, leaving both at zero until the attributes are applied.
 */
using System.Xml.Serialization;

namespace DataLib
{
    /// <summary>
    /// Класс, содержащий таймер
    /// </summary>
    public class DelayTimer : BaseObject
    {
        private int _Address;
        /// <summary>
        /// Адрес таймера в Spider
        /// </summary>
        [XmlAttribute]
        public int Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private int _SlotAddress;
        /// <summary>
        /// Адрес слота устройства в Spider
        /// </summary>
        [XmlAttribute]
        public int SlotAddress
        {
            get { return _SlotAddress; }
            set { _SlotAddress = value; }
        }

        //------------------------------------------------------------
        // конструкторы класса таймера
        //------------------------------------------------------------

        public DelayTimer()
        {
            SlotAddress = 0;
            Address = 0;
        }

        /// <summary>
        /// Name and Comment go to the BaseObject constructor; the two addresses are stored
        /// unchanged, with no range check.
        /// </summary>
        public DelayTimer(string Name, string Comment, int Address, int SlotAddress)
            : base(Name , Comment)
        {
            this.Address = Address;
            this.SlotAddress = SlotAddress;
        }
    }
}
