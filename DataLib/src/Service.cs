/*
 * Holds the controller driver, the list of device types and the controller's capabilities and
 * memory ranges, and writes a text log. UpdateSpiderInfo sets default ranges, calls the driver's
 * GetInfo with the name PLC_Info.dat and then reads key=value lines from that file; the get-only
 * properties change only there or in the constructor. LogAddMessage and LogClear share
 * CONF_logfile.txt, which like PLC_Info.dat is a relative path resolved against the current
 * working directory.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.IO;


namespace DataLib
{
	public class Service
	{
        public int PortNum;

        public spiderprotocol.PLC_SPIDER_API PLCDriver;


        private ArrayList _DeviceTypeArray;

        /// <summary>
        /// Serialized as a types element holding one type element per DeviceType item.
        /// </summary>
        [XmlArray("types"), XmlArrayItem("type", typeof(DeviceType))]
        public ArrayList DeviceTypeArray 
        {
            get { return _DeviceTypeArray; }
		    set { _DeviceTypeArray = value; }
        }


        private bool _rtc_enabled;
        /// <summary>
        /// The five flags start false and are set only by UpdateSpiderInfo; a flag whose line is
        /// missing from the file keeps its earlier value.
        /// </summary>
        public bool rtc_enabled 
        {
            get { return _rtc_enabled; }
        }

        private bool _pio_enabled;
        public bool pio_enabled 
        {
            get { return _pio_enabled; }
        }

        private bool _flash_enabled;
        public bool flash_enabled 
        {
            get { return _flash_enabled; }
        }

        private bool _modem_enabled;
        public bool modem_enabled 
        {
            get { return _modem_enabled; }
        }

        private bool _lan_enabled;
        public bool lan_enabled 
        {
            get { return _lan_enabled; }
        }


        private int _int_start;
        /// <summary>
        /// Start and count pairs for the integer, float and timer ranges stay 0 until
        /// UpdateSpiderInfo runs; -1 means the file value could not be parsed.
        /// </summary>
        public int INT_start 
        {
            get { return _int_start; }
        }

        private int _int_count;
        public int INT_count 
        {
            get { return _int_count; }
        }

        private int _flt_start;
        public int FLT_start 
        {
            get { return _flt_start; }
        }

        private int _flt_count;
        public int FLT_count 
        {
            get { return _flt_count; }
        }

        private int _tmr_start;
        public int TMR_start 
        {
            get { return _tmr_start; }
        }

        private int _tmr_count;
        public int TMR_count 
        {
            get { return _tmr_count; }
        }

        //------------------------------------------------------------
        // конструктор класса
        //------------------------------------------------------------
        public Service()
        {
            PLCDriver = new spiderprotocol.PLC_SPIDER_API();
            DeviceTypeArray = new ArrayList();

            _int_count = 0;
            _int_start = 0;
            _flt_count = 0;
            _flt_start = 0;
            _tmr_count = 0;
            _tmr_start = 0;
        }
        //------------------------------------------------------------
        // функция обновляет информацию о Spider (читает из файла)
        //------------------------------------------------------------
        public void UpdateSpiderInfo()
        {
            // Defaults go in first so they remain whenever the driver call fails, the header is
            // wrong, or the file has no line for a range; the flags are not reset here.
            _int_start = 1000;
            _int_count = 400;
            _flt_start = 2000;
            _flt_count =  100;
            _tmr_start = 3000;
            _tmr_count =  100;

            if(!PLCDriver.GetInfo("PLC_Info.dat"))
                return;

            StreamReader sr = new StreamReader("PLC_Info.dat");

            // The first line must be exactly [SPIDER PLC]; otherwise the file is closed and only
            // the defaults apply.
            if (sr.ReadLine() != "[SPIDER PLC]")
            {
                sr.Close();
                return;
            }

            string s = sr.ReadLine();
            while(s != null)
            {
                // Each line is matched with Contains but its value is taken by Substring after a
                // fixed key length, so the key must begin the line: "pio=true" gives true, while
                // "pio=TRUE" or " pio=true" gives false. The first matching branch wins, and a
                // later line for the same key overrides an earlier one.
                if (s.Contains("pio="))            _pio_enabled = (s.Substring(4) == "true") ? true : false;
                else if (s.Contains("rtc="))       _rtc_enabled = (s.Substring(4) == "true") ? true : false;
                else if (s.Contains("modem="))     _modem_enabled = (s.Substring(6) == "true") ? true : false;
                else if (s.Contains("lan="))       _lan_enabled = (s.Substring(4) == "true") ? true : false;
                else if (s.Contains("flash="))     _flash_enabled = (s.Substring(6) == "true") ? true : false;
                else if (s.Contains("int_start=")) 
                {
                    try 
                    { 
                        // For "int_start=1000", Substring(10) yields "1000", so _int_start becomes
                        // 1000; an empty or non-numeric value throws and the catch stores -1.
                        _int_start = Convert.ToInt32(s.Substring(10)); 
                    }
                    catch 
                    { 
                        _int_start = -1; 
                    }
                }
                else if (s.Contains("int_count=")) 
                {    
                    try 
                    { 
                        _int_count = Convert.ToInt32(s.Substring(10)); 
                    }
                    catch 
                    { 
                        _int_count = -1; 
                    } 
                }
                else if (s.Contains("float_start=")) 
                {
                    try 
                    { 
                        // The float and timer keys are twelve characters long, hence
                        // Substring(12); "timer_count=100" gives 100.
                        _flt_start = Convert.ToInt32(s.Substring(12)); 
                    }
                    catch 
                    { 
                        _flt_start = -1; 
                    } 
                }
                else if (s.Contains("float_count=")) 
                {    
                    try 
                    { 
                        _flt_count = Convert.ToInt32(s.Substring(12)); 
                    }
                    catch 
                    { 
                        _flt_count = -1;
                    } 
                }
                else if (s.Contains("timer_start=")) 
                {    
                    try 
                    { 
                        _tmr_start = Convert.ToInt32(s.Substring(12)); 
                    }
                    catch 
                    { 
                        _tmr_start = -1;
                    } 
                }
                else if (s.Contains("timer_count=")) 
                {    
                    try 
                    { 
                        _tmr_count = Convert.ToInt32(s.Substring(12)); 
                    }
                    catch 
                    { 
                        _tmr_count = -1; 
                    } 
                }

                s = sr.ReadLine();
            }
            sr.Close();
        }

        //------------------------------------------------------------
        // функция добавляет сообщение в лог-файл
        //------------------------------------------------------------
        public void LogAddMessage(object source, string message)
        {
            // Opens in append mode, creating the file if needed, and writes one line per call;
            // DateTime.Now is formatted by the current culture and source by its ToString, a null
            // source giving empty brackets.
            StreamWriter sw = new StreamWriter("CONF_logfile.txt", true);
	        sw.WriteLine("["+ DateTime.Now +"] - src:["+ source +"]  msg:["+ message +"]");
            sw.Close();
        }

        //------------------------------------------------------------
        // функция очищает лог-файл
        //------------------------------------------------------------
        public void LogClear()
        {
            // Without the append flag the file is overwritten, so all earlier messages are lost
            // and it holds just the NEW LOG header.
            StreamWriter sw = new StreamWriter("CONF_logfile.txt");
            sw.Write("[" + DateTime.Now + "] - NEW LOG");
            sw.Close();
        }
    }
}
