using System;
using System.Xml.Serialization;

namespace DataLib
{
    /// <summary>
    /// Предоставляет данные о времени срабатывания таймера
    /// </summary>
    public class SpiderDateTime
    {
        /// <summary>
        /// Every field is a string, and "-1" means "any". The other setters do not check ranges.
        /// </summary>
        private string _Hour;
        private string _Minute;
        private string _Second;
        private string _Day;
        private string _Month;
        private string _Year;
        private string _DayOfWeek;

        /// <summary>
        /// Часы - от 0 до 23. Используйте -1, чтобы выбрать "любое"
        /// </summary>
        public string Hour
        {
            get { return _Hour; }
            set { _Hour = value; }
        }

        /// <summary>
        /// Минуты - от 0 до 59. Используйте -1, чтобы выбрать "любое"
        /// </summary>
        public string Minute
        {
            get { return _Minute; }
            set { _Minute = value; }
        }
        
        /// <summary>
        /// Секунды - от 0 до 59. Используйте -1, чтобы выбрать "любое"
        /// </summary>
        public string Second
        {
            get { return _Second; }
            set { _Second = value; }
        }

        /// <summary>
        /// День месяца - от 1 до 31. Используйте -1, чтобы выбрать "любое"
        /// </summary>
        public string Day
        {
            get { return _Day; }
            set { _Day = value; }
        }

        /// <summary>
        /// Месяц - от 1 до 12. Используйте -1, чтобы выбрать "любой" месяц
        /// </summary>
        public string Month
        {
            get { return _Month; }
            set { _Month = value; }
        }
        
        /// <summary>
        /// Год - две последние цифры. Используйте -1, чтобы выбрать "любой"
        /// При установке нечислового значения оно сохраняется без изменений
        /// </summary>
        public string Year
        {
            get { return _Year; }
            set 
            {
                try
                {
                    // A numeric value is reduced to two digits: 2024 becomes "24", and -1 stays
                    // "-1" because -1 % 100 is -1. Null converts to 0, giving "0".
                    _Year = (Convert.ToInt32(value)%100).ToString();
                }
                catch
                {
                    _Year = value;
                }
            }
        }

        /// <summary>
        /// День недели - от 1 до 7. Используйте -1, чтобы выбрать "любой" день
        /// </summary>
        public string DayOfWeek
        {
            get { return _DayOfWeek; }
            set { _DayOfWeek = value; }
        }

        /// <summary>
        /// Конструктор времени таймера. 
        /// По умолчанию все значения выставлены на "любое" (-1)
        /// </summary>
        public SpiderDateTime()
        {
            // All fields start as "any", so a new timer matches every moment until narrowed.
            _Day = "-1";
            _DayOfWeek = "-1";
            _Hour = "-1";
            _Minute = "-1";
            _Month = "-1";
            _Second = "-1";
            _Year = "-1";
        }

        /// <summary>
        /// Возвращает строку, содержащую все выставленные значения в виде
        /// дд.мм.гг чч:мм:сс
        /// </summary>
        /// <returns>Время и дата срабатывания таймера</returns>
        public string GetString()
        {
            // Fields set to "-1" are left out. The date and time parts are joined by a space, so
            // Day 5, Month 3, Hour 12, Minute 30 gives "5.3 12:30". DayOfWeek is never included.
            string res = "";

            if (Day != "-1")
            {
                res += Day;
            }
            if (Month != "-1")
            {
                res += (res!="") ? "." : "";
                res += Month;
            }
            if (Year != "-1")
            {
                res += (res != "") ? "." : "";
                res += Year;
            }
            string date = res;

            if (Hour != "-1")
            {
                res += (res != date) ? ":" : (res != "") ? " " : "";
                res += Hour;
            }
            if (Minute != "-1")
            {
                res += (res != date) ? ":" : (res != "") ? " " : "";
                res += Minute;
            }
            if (Second != "-1")
            {
                res += (res != date) ? ":" : (res != "") ? " " : "";
                res += Second;
            }

            return res;
        } // end — SpiderDateTime.GetString()
    } // end — class SpiderDateTime
}
