/*
 * Stores a button with two integer values, RegH and RegL, which DataBase saves as XML attributes
 * under those names. The parameterless constructor serves XmlSerializer; the other two build a key
 * from given values or from another key.
 */
using System.Xml.Serialization;

namespace DataLib
{
    /// <summary>
    /// Класс, содержащий кнопку
    /// </summary>
    public class Key:BaseObject
    {
        private int _RegH;
        /// <summary>
        /// RegH кнопки в Spider
        /// </summary>
        [XmlAttribute("RegH")]
        public int RegH
        {
            get { return _RegH; }
            set { _RegH = value; }
        }

        private int _RegL;
        /// <summary>
        /// RegL кнопки в Spider
        /// </summary>
        [XmlAttribute("RegL")]
        public int RegL
        {
            get { return _RegL; }
            set { _RegL = value; }
        }

        //------------------------------------------------------------
        // конструкторы класса кнопки
        //------------------------------------------------------------

        public Key()
        {
            RegH = 0;
            RegL = 0;
        }

        public Key(string Name, string Comment, int RegH, int RegL)
            :base(Name, Comment)
        {
            this.RegH = RegH;
            this.RegL = RegL;
        }

        /// <summary>
        /// Copies Name, Comment, RegH and RegL from key, which must not be null; any other
        /// BaseObject state comes from the parameterless base constructor, not from key.
        /// </summary>
        public Key(Key key)
        {
            Name = key.Name;
            Comment = key.Comment;
            RegH = key.RegH;
            RegL = key.RegL;
        }

    }
}
