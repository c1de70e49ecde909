/*
 * Stores a project variable: its Address, SlotAddress and DataType are saved by DataBase as XML
 * attributes, and GetTypeName turns DataType into a display name. The empty parameterless
 * constructor is what XmlSerializer uses, leaving the fields at their defaults until the
 * attributes are read.
 */
using System.Xml.Serialization;

namespace DataLib
{
    /// <summary>
    /// Класс, содержащий переменную
    /// </summary>
    public class Variable:BaseObject
    {
        private int _Address;
        /// <summary>
        /// Адрес переменной в Spider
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

        private VariableDataType _DataType;
        /// <summary>
        /// Тип переменной
        /// </summary>
        [XmlAttribute]
        public VariableDataType DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        //------------------------------------------------------------
        // конструктор класса переменной
        //------------------------------------------------------------
        public Variable()
        {

        }

        /// <summary>
        /// Parameter order differs from DelayTimer and Key: Comment comes last here and is passed
        /// with Name to BaseObject.
        /// </summary>
        public Variable(string Name, int Address, int SlotAddress, VariableDataType DataType, string Comment) : base(Name, Comment)
        {
            this.Address = Address;
            this.SlotAddress = SlotAddress;
            this.DataType = DataType;
        }

        //------------------------------------------------------------
        // возвращает название типа объекта
        //------------------------------------------------------------
        public string GetTypeName()
        {
            // Only Int and Float have names; any other DataType value, including one cast from an
            // undefined number, falls to the default text for an unknown type.
            switch (DataType)
            {
                case VariableDataType.Int: return "целая";
                case VariableDataType.Float: return "вещественная";
                default: return "неизвестный тип";
            }
        }
    }
}
