/*
 * Holds every object of a user project in one untyped list and saves it to or loads it from an XML
 * file. Lookups walk the list in order and compare Name exactly, so with duplicate names the first
 * match wins. Collection2Xml and Xml2Collection build XmlSerializer with the same list of extra
 * types, which lets the mixed items be written and read back; a type added to one list must be
 * added to the other. Both report failure by showing a message box and returning false or null
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace DataLib
{
    /// <summary>
    /// Содержит все объекты пользовательского проекта
    /// </summary>
    public class DataBase:ArrayList
    {
        /// <summary>
        /// Starts as "/". XmlSerializer writes only the items of a collection type, so this field
        /// is not kept in the saved XML.
        /// </summary>
        public string CurrFileName;

        //------------------------------------------------------------
        // конструктор класса
        //------------------------------------------------------------
        public DataBase()
        { 
            CurrFileName="/"; 
        }
        //------------------------------------------------------------
        // функция возвращает объект из DataBase по имени
        //------------------------------------------------------------
        public BaseObject GetObjectByName(string Name)
        {
            // Every element is cast to BaseObject, so any other kind of item in the list makes the
            // loop throw an InvalidCastException.
            foreach (BaseObject obj in this)
            {
                if (Name == obj.Name)
                    return obj;
            }
            // Returned when no name matches, including on an empty list.
            return null;
        }

        public void RemoveObjectByName(string Name)
        {
            // Removes only the first object with that name; when none matches, Remove is given
            // null and the list stays as it was.
            this.Remove(GetObjectByName(Name));
        }

        public bool ContainName(string name)
        {
            foreach(BaseObject o in this)
            {
                if (name == o.Name)
                    return true;
            }
            return false;
        }

        public bool ContainDevice()
        {
            foreach(BaseObject o in this)
            {
                // Matches Device and any class derived from it.
                if (o is Device)
                    return true;
            }
            return false;
        }

        //------------------------------------------------------------
        // функция сериализует класс
        //------------------------------------------------------------
        public bool Collection2Xml(string filepath)
        {
            XmlWriter xmlWriter = null;
            try
            {
                xmlWriter = new XmlTextWriter(filepath, Encoding.UTF8);
                // XmlSerializer can only write list items whose types are known to it, so each
                // item type that can sit in the list is named here; an item of a type not listed
                // makes Serialize throw into the catch block.
                XmlSerializer serializer = new XmlSerializer(typeof(DataBase), 
                                                             new Type[]{typeof(Device),
                                                                        typeof(Variable),
                                                                        typeof(SMS),
                                                                        typeof(DelayTimer),
                                                                        typeof(IRCommand),
                                                                        typeof(Key),
                                                                        typeof(ArrayList),
                                                                        typeof(Script),
                                                                        typeof(SpiderDateTime),
                                                                        typeof(ccpScript)});
                serializer.Serialize(xmlWriter, this);
                xmlWriter.Close();
            }
            catch (Exception e)
            {
                // Any error is shown to the user and reported as false. A file that was already
                // opened is closed, but may be left partly written.
                if (xmlWriter != null) xmlWriter.Close();
                MessageBox.Show(e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Reached only after Serialize has finished and the writer is closed.
            return true;
        }

        //------------------------------------------------------------
        // функция выполняет десериализацию сохраненного класса
        //------------------------------------------------------------
        public static DataBase Xml2Collection(string filepath)
        {
            XmlTextReader xmlReader = null;
            try
            {
                xmlReader = new XmlTextReader(filepath);
                // With DTDs prohibited, a file that contains one makes the reader throw, which
                // lands in the catch block and gives null.
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                XmlSerializer serializer = new XmlSerializer(typeof(DataBase), 
                                                             new Type[]{typeof(Device),
                                                                        typeof(Variable),
                                                                        typeof(SMS),
                                                                        typeof(DelayTimer),
                                                                        typeof(IRCommand),
                                                                        typeof(Key),
                                                                        typeof(ArrayList),
                                                                        typeof(Script),
                                                                        typeof(SpiderDateTime),
                                                                        typeof(ccpScript)});
                // The result holds only the saved items; CurrFileName comes back at the
                // constructor's "/".
                DataBase instance = (DataBase)serializer.Deserialize(xmlReader);
                xmlReader.Close();
                return instance;
            }
            catch (Exception e)
            {
                if (xmlReader != null) xmlReader.Close();
                MessageBox.Show(e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Callers must check for null before using the result.
                return null;
            }
        }

    } // end of class DataBase
}
