/*
 * Defines XML-serializable data classes for devices: a device type that holds an ordered list of
 * data fields, a device that refers to a type and adds a network address and interface, and an SMS
 * message. Properties wrap private backing fields and are mapped to XML attributes. Several
 * setters truncate or clamp their input, so values set from code and values read by XmlSerializer
 * obey the same limits. Copy constructors deep-copy the type and its field list. The == and !=
 * operators compare selected properties, but Equals and GetHashCode keep reference identity, so
 * the two kinds of equality can disagree.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;

namespace DataLib
{
    #region Common Objects
    /// <summary>
    /// Дополнительные данные об объекте.
    /// </summary>
    public abstract class BaseObject
    {
        string _Name;
        string _Comment;

        [XmlAttribute]
        public string Name { get { return _Name; } set { _Name = value; } }
        [XmlAttribute]
        public string Comment
        {
            get { return _Comment; }
            // Strings longer than 200 characters keep only their first 200. A null value throws
            // NullReferenceException at the Length check, so callers must pass at least an empty
            // string.
            set
            {
                if (value.Length > 200) _Comment = value.Substring(0, 200);
                else _Comment = value;
            }
        }
        /// <summary>
        /// Starting from empty strings means Name and Comment are not null after default
        /// construction. XmlSerializer relies on this constructor.
        /// </summary>
        public BaseObject()
        {
            this.Name = "";
            this.Comment = "";
        }
        /// <summary>
        /// Both values pass through the property setters, so Comment is truncated here as well.
        /// </summary>
        public BaseObject(string Name, string Comment)
        {
            this.Name = Name;
            this.Comment = Comment;
        }
        public BaseObject(BaseObject obj)
        {
            this.Name = obj.Name;
            this.Comment = obj.Comment;
        }
    }
    #endregion
    #region DeviceType
    /// <summary>
    /// Тип устройства.
    /// </summary>
    public class DeviceType
    {
        string _Name;                           //Типоразмер
        int _TypeID = 0;                        //Идентификатор устройства
        /// <summary>
        /// A new type starts out as a template and not as a basic type. The default constructor
        /// sets the same values again.
        /// </summary>
        bool _IsTemplate = true;                //Шаблон
        bool _IsBasic = false;                  //Базовый
        ArrayList _Fields;                      //Список полей данных
        int _Frequency = 0;                     //Дискретность снятия данных
        //Идентификатор устройства
        [XmlAttribute]
        public int TypeID { 
            get { return _TypeID; } set { _TypeID = value; } 
        }
        //Типоразмер
        [XmlAttribute]
        public string Name { get { return _Name; } set { _Name = value; } }
        //Шаблон
        [XmlAttribute]
        public bool IsTemplate { get { return _IsTemplate; } set { _IsTemplate = value; } }
        //Базовый
        [XmlAttribute]
        public bool IsBasic { get { return _IsBasic; } set { _IsBasic = value; } }
        //Список полей данных
        [XmlArray, XmlArrayItem(typeof(DeviceField))]
        public ArrayList Fields { get { return _Fields; } set { _Fields = value; } }
        //Дискретность
        [XmlAttribute]
        public int Frequency { get { return _Frequency; } set 
            {
                // Negative values are clamped to 0. For example, setting -5 stores 0, while
                // setting 10 stores 10.
                if (value >= 0) _Frequency = value;
                else _Frequency = 0;
            }
        }
        public DeviceType()
        {
            // The list must exist before the copy constructor or the equality operators read
            // Fields.Count. XmlArrayItem(typeof(DeviceField)) lets the untyped ArrayList be
            // written and read as DeviceField elements.
            this.Fields = new ArrayList();
            this.Frequency = 0;
            this.IsTemplate = true;
            this.IsBasic = false;
        }
        /// <summary>
        /// Makes a deep copy: each entry becomes a new DeviceField, so editing the copy's fields
        /// leaves the source unchanged. Scalars are written straight to the backing fields,
        /// skipping the setters, because the source values already passed them.
        /// </summary>
        public DeviceType(DeviceType obj)
        {
            this._Name = obj.Name;
            this._TypeID = obj.TypeID;
            this._Frequency = obj.Frequency;
            this._IsTemplate = obj.IsTemplate;
            this._IsBasic = obj._IsBasic;
            this._Fields = new ArrayList();
            for (int i = 0; i < obj.Fields.Count; i++)
                this._Fields.Add(new DeviceField(obj.Fields[i] as DeviceField));
        }
        /// <summary>
        /// Compares Name, TypeID, Frequency and the field count first, then the fields pairwise by
        /// position using the DeviceField != operator. IsTemplate and IsBasic are ignored. The same
        /// fields in a different order count as different. Neither operand may be null, because
        /// left.Name is read at once.
        /// </summary>
        public static bool operator !=(DeviceType left, DeviceType right)
        {
            if (left.Name != right.Name ||
                left.TypeID != right.TypeID ||
                left.Frequency != right.Frequency ||
                left.Fields.Count != right.Fields.Count)
                return true;
            else
                for (int i = 0; i < left.Fields.Count; i++)
                    if (left.Fields[i] as DeviceField != right.Fields[i] as DeviceField)
                        return true;
            return false;
        }
        /// <summary>
        /// Mirrors != check for check. The loop returns false at the first field pair that differs,
        /// and returns true only when every position matches.
        /// </summary>
        public static bool operator ==(DeviceType left, DeviceType right)
        {
            if (left.Name == right.Name &&
                left.TypeID == right.TypeID &&
                left.Frequency == right.Frequency &&
                left.Fields.Count == right.Fields.Count)
            {
                for (int i = 0; i < left.Fields.Count; i++)
                    if (left.Fields[i] as DeviceField != right.Fields[i] as DeviceField)
                        return false;
                 return true;                          
            }
            else return false;
        }
        /// <summary>
        /// Equals and GetHashCode keep reference semantics. Hash-based collections and Contains
        /// therefore match by identity, not by the operators above.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    #endregion
    #region DeviceField
    /// <summary>
    /// Поле данных.
    /// </summary>
    public class DeviceField
    {
        string _Name;                   //Имя параметра
        int _Address = 0;               //Адрес в Modbus сети
        FieldDataType _DataType;        //Тип данных
        FieldType _FieldType;           //Тип регистра
        double _A;                      //Первый коефициент
        double _B;                      //Второй коефициент
        int _MaxValue;                  //Максимальное значение
        int _MinValue;                  //Минимальное значение
        bool _IsPublic;                 //Публичность параметра
        
        
        //Максимальное значение
        [XmlAttribute]
        public int MaxValue
        {
            get { return _MaxValue; }
            set
            {
                _MaxValue = value;
            }
        }
        ///Max length = 20 chars
        [XmlAttribute]
        public string Name
	    {
            get { return _Name; }
            set { 
                // Names longer than 20 characters are cut to their first 20. For example, a
                // 25-character name keeps characters 1 to 20. Null throws at the Length check.
                if(value.Length > 20)_Name = value.Substring(0, 20);
                else _Name = value;
            }
	    }
        //Адрес в Modbus сети
        [XmlAttribute]
        public int Address
        {
            get { return _Address; }
            set
            {
                // Zero and negative addresses are stored as 0. For example, -3 becomes 0, and 5
                // stays 5.
                if (value > 0) 
                    _Address = value;
                else 
                    _Address = 0;
            }
        }
        //Тип данных
        [XmlAttribute]
        public FieldDataType DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }
        //Тип регистра
        [XmlAttribute]
        public FieldType FieldType
        {
            get { return _FieldType; }
            set { _FieldType = value; }
        }
        //Первый коефициент
        [XmlAttribute]
        public double A
        {
            get { return _A; }
            set { _A = value; }
        }
        //Второй коефициент
        [XmlAttribute]
        public double B
        {
            get { return _B; }
            set { _B = value; }
        }
        //Минимальное значение
        [XmlAttribute]
        public int MinValue
        {
            get { return _MinValue; }
            set
            {
                _MinValue = value;
            }
        }
     
        
        //Разрешение на чтение/запись параметра
        [XmlAttribute]
        public bool IsPublic
        {
            get { return _IsPublic; }
            set { _IsPublic = value; }
        }
        //Конструктор класса - устанавливает значения по умолчанию
        public DeviceField()
        {
            // Defaults are an Int data type, a Coil register, a range of 0 to 1, A = 1.0 and B =
            // 0.0. IsPublic is left at false.
            this.Name = "";
            this.Address = 0;
            this.DataType = FieldDataType.Int;
            this.FieldType = FieldType.Coil;
            this.MinValue = 0;
            this.MaxValue = 1;
            this.A = 1.0;
            this.B = 0.0;
        }
        //Конструктор создает объект, копию переданного в качестве аргумента объекта класса DeviceField
        public DeviceField(DeviceField obj)
        {
            // Copies every field, including A and B. The other values go straight into the backing
            // fields, while A and B go through their plain setters.
            this._Name = obj.Name;
            this._Address = obj.Address;
            this._FieldType = obj.FieldType;
            this._MaxValue = obj.MaxValue;
            this._MinValue = obj.MinValue;
            this._IsPublic = obj.IsPublic;
            this._DataType = obj.DataType;
            this.A = obj.A;
            this.B = obj.B;
        }
        //Конструктор создает объект класса DeviceField
        public DeviceField(string Name, string TypeData, FieldType FieldType, int MinValue, int MaxValue,
            bool IsPublic, float A, float B)
        {
            // Address is not assigned here, so it keeps its initializer value of 0. The float A
            // and B arguments are widened to double.
            this.Name = Name;
            // Enum.Parse matches the member name case-sensitively and also accepts a numeric
            // string. An unknown name throws ArgumentException, and null throws
            // ArgumentNullException.
            this.DataType = (FieldDataType)Enum.Parse(typeof(FieldDataType), TypeData);
            this.FieldType = FieldType;
            this.MaxValue = MaxValue;
            this.MinValue = MinValue;
            this.IsPublic = IsPublic;
            this.A = A;
            this.B = B;
        }
        //Переопределение операций "равно" и "не равно" - сравниваются свойства объектов класса DeviceField
        public static bool operator ==(DeviceField left, DeviceField right)
        {
            // Only Name, DataType, IsPublic and Address are compared. Two fields that differ only
            // in FieldType, A, B, MinValue or MaxValue are equal here. Both operands must be
            // non-null.
            if (left.Name == right.Name &&
                left.DataType == right.DataType &&
                left.IsPublic == right.IsPublic &&
                left.Address == right.Address)
                return true;
            else return false;
        }
        public static bool operator !=(DeviceField left, DeviceField right)
        {
            if (left.Name != right.Name ||
                left.DataType != right.DataType ||
                left.IsPublic != right.IsPublic ||
                left.Address != right.Address)
                return true;
            else return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
    }
    #endregion
    #region Device
    /// <summary>
    /// Прибор.
    /// </summary>
    public class Device : BaseObject
    {
        /// <summary>
        /// The inline instance is replaced by every constructor, so it matters only if that
        /// assignment is skipped.
        /// </summary>
        DeviceType _Type = new DeviceType();       //Тип устройства
        int _Address = 0;                          //Сетевой адрес устройства
        int _InterFace;                            //Интерфейс прибора

        [XmlElement("type")]
        public DeviceType Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
            }
        }
        //Адрес
        [XmlAttribute]
        public int Address
        {
            get { return _Address; }
            set
            {
                // Only addresses from 1 to 247 are kept. Anything else, including 0 and 248,
                // becomes 247. For example, 10 stays 10 and 300 becomes 247.
                if (value > 0 && value < 248)
                    _Address = value;
                else _Address = 247;
            }
        }
        [XmlAttribute]
        public int InterFace //Interface
        {
            get { return _InterFace; }
            set { _InterFace = value; }
        }
        public Device()
        {
            this.Name = "";
            // Passing 0 through the setter stores 247. A default device therefore has address 247,
            // not 0.
            this.Address = 0;
            this.InterFace = 0;
            this.Type = new DeviceType();
        }
        /// <summary>
        /// The type is deep-copied through the DeviceType copy constructor, so changing the copy's
        /// type or fields does not affect the original device.
        /// </summary>
        public Device(Device device)
        {
            this.Name = device.Name;
            this.Comment = device.Comment;
            this.Address = device.Address;
            this.InterFace = device.InterFace;
            this.Type = new DeviceType(device.Type);
        }
        /// <summary>
        /// Type is stored by reference: the caller's DeviceType object is shared with this device,
        /// not copied.
        /// </summary>
        public Device(DeviceType Type, string Name, int Address, int Interface, string Comment)
            : base(Name, Comment)
        {
            this.Type = Type;
            this.Address = Address;
            this.InterFace = Interface;
        }
        public static bool operator !=(Device left, Device right)
        {
            // The reference test covers the case where both are null. The casts to object avoid
            // calling this operator again while checking for null.
            if (object.ReferenceEquals(left, right)) return false;
            if ((object)left == null ||
                (object)right == null) return true;
            // Comment is not compared. The Type comparison uses the DeviceType operator, which
            // needs both Type values to be non-null.
            if (left.Name != right.Name ||
                left.Address != right.Address ||
                left.InterFace != right.InterFace ||
                left.Type != right.Type) return true;
            return false;
        }
        public static bool operator ==(Device left, Device right)
        {
            // Same null handling as !=: two nulls or the same instance are equal, and exactly one
            // null is unequal.
            if (object.ReferenceEquals(left, right)) return true;
            if ((object)left == null ||
                (object)right == null) 
                return false;
            if (left.Name == right.Name &&
                left.Address == right.Address &&
                left.InterFace == right.InterFace &&
                left.Type == right.Type) return true;
            return false;
        }
        /// <summary>
        /// Identity-based, like DeviceType, so Equals(x) can be false while x == y is true.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    #endregion
    #region SMS
    /// <summary>
    /// SMS сообщение.
    /// </summary>
    public class SMS : BaseObject
    {
        string _Message = string.Empty;         //Текст сообщения
        string _PhoneNumber = string.Empty;     //Номер телефона
        //Текст сообщения
        [XmlAttribute]
        public string Message { get { return _Message; } set
        {
            // Messages longer than 70 characters keep only their first 70. Null throws at the
            // Length check.
            if (value.Length > 70) _Message = value.Substring(0, 70); else _Message = value;
        } }
        //Номер телефона
        [XmlAttribute]
        public string PhoneNumber { get { return _PhoneNumber; } set { _PhoneNumber = value; } }
        /// <summary>
        /// Assigning through the setters leaves both properties as empty strings, not null.
        /// </summary>
        public SMS()
        {
            this.Message = "";
            this.PhoneNumber = "";
        }
        public SMS(string Name, string Comment, string Message, string PhoneNumber)
            : base(Name, Comment)
        {
            this.Message = Message;
            this.PhoneNumber = PhoneNumber;
        }
        /// <summary>
        /// Both values go through the setters, so Message is truncated to 70 characters here too.
        /// The phone number is stored unchanged.
        /// </summary>
        public void SetAll(string _strMess, string _phoneNumber)
        {
            Message = _strMess;
            PhoneNumber = _phoneNumber;
        }
    }
    #endregion
}
