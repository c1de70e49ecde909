/*
 * Wraps a level3_driver so callers can switch the controller between states, read and write
 * registers, move exchange files, set the clock and send commands. Every operation locks the
 * driver instance, first sets ErrorMessage to "ok", then calls the driver. Any exception is caught
 * and its message stored, and the method returns false, -1 or a default DateTime instead of
 * throwing. Setting PortNum or Password re-runs Init with both current values. Integer and float
 * writes reverse the four bytes that BitConverter produces before they are sent.
 */
using System;


namespace spiderprotocol
{
    public class PLC_SPIDER_API
    {
        /// <summary>
        /// The driver does all the transport work, and it is also the lock object that serialises
        /// every call into it, including Init.
        /// </summary>
        private level3_driver lowlevel;
        private int _PortNum;
        /// <summary>
        /// This is handed to the driver with the port number whenever either property changes, so
        /// it may still be null when only the port has been set.
        /// </summary>
        private byte[] _Password;
        /// <summary>
        /// Holds the outcome of the most recent call: "ok" on success, otherwise the caught
        /// exception's text or the state-mismatch text. It is shared by all methods, so it reflects
        /// whichever call finished last.
        /// </summary>
        private string _ErrorMessage;
        private ChangePassword _ChangePasswordMethod;

        /// <summary>
        /// These are the register numbers and exchange-file numbers used at the controller's own
        /// address.
        /// </summary>
        private static class PLK_address
        {             
            /// <summary>
            /// This value is passed as both the interface and the node argument whenever a call
            /// addresses the controller itself rather than a node behind it.
            /// </summary>
            public const int PLK = 0;
            //Номера регистров
            public const int reg_fileInfo   = 0; //Файл обмена для чтения информации из контроллера        
            public const int reg_state      = 1; //Регистр состояния
            public const int reg_command    = 2; //Регистр команд
            public const int reg_time       = 3; //Регистр обмена установки времени/даты
            /// <summary>
            /// SetDeviceAddress writes this register and GetNewDeviceID reads it.
            /// </summary>
            public const int reg_addressField   = 4;
            /// <summary>
            /// GetKey reads this register or reg_key_low, chosen by its isHigh flag.
            /// </summary>
            public const int reg_key_high = 5;
            public const int reg_key_low = 6;
            //Номера файлов обмена
            public const int reg_fileConfig      = 10;
            public const int reg_fileEthernetConfig = 11;
            public const int reg_fileNodeList    = 12;
            public const int reg_fileLogic       = 13;
        }

        /// <summary>
        /// These values are written as the last byte of the state payload and compared with the
        /// integer GetState reads back.
        /// </summary>
        private static class PLK_state
        {
            public const int Stop = 0;
            public const int Start = 1;
            public const int Pause = 2;
        }

        public delegate byte[] ChangePassword();

        public int PortNum
        {
            get { return _PortNum; }
            // The setter re-initialises the driver immediately, so setting PortNum and then
            // Password runs Init twice, the first time with the old password.
            set { _PortNum = value; Init(); }
        }

        public byte[] Password
        {
            get { return _Password; }
            set { _Password = value; Init(); }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        /// <summary>
        /// The property is write-only and hands the delegate straight to the driver, so it can be
        /// set only after the constructor has created lowlevel, which always happens.
        /// </summary>
        public ChangePassword ChangePasswordMethod
        {
            set { lowlevel.ChangePasswordMethod = value; }
        }

        public PLC_SPIDER_API()
        {
            lowlevel = new level3_driver();
        }

        /// <summary>
        /// Any exception from the driver is discarded here, and ErrorMessage is left unchanged.
        /// </summary>
        public void Close()
        {
            try 
            { 
                lowlevel.Close(); 
            }
            catch { }            
        }

        /// <summary>
        /// Unlike the public operations, this does not catch, so a driver failure during Init
        /// reaches whoever set PortNum or Password.
        /// </summary>
        private void Init()
        {
            lock (lowlevel)
            {
                lowlevel.Init(PortNum, Password);
            }
        }

        /// <summary>
        /// Writes the Start state and then reads it back. A false return means only that the write
        /// threw. If the read-back differs, ErrorMessage holds the mismatch text, but the method
        /// still returns true.
        /// </summary>
        public bool SetStartState()
        {
            lock (lowlevel)
            {
                try
                {
                    // The message is reset before the call, so a stale error from an earlier call
                    // is not mistaken for this one.
                    _ErrorMessage = "ok";
                    // State payloads carry the PLK_state number as the last of four bytes.
                    Byte[][] Value = new Byte[1][] { new Byte[4] { 0, 0, 0, PLK_state.Start } };
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_state, Value);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }

            // The verification runs after the lock is released, and GetState takes the lock again
            // on its own. GetState catches its own exceptions and returns -1, so a failed read
            // shows up here as a mismatch, not as an exception.
            try
            {
                if (PLK_state.Start != GetState())
                {
                    _ErrorMessage = "PLC_API: Состояние установлено не правильно";
                }
            }
            catch (Exception ex)
            {
                _ErrorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same write-then-verify sequence as SetStartState, with the Pause value (2) in the last
        /// byte.
        /// </summary>
        public bool SetPauseState()
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    Byte[][] Value = new Byte[1][] { new Byte[4] { 0, 0, 0, PLK_state.Pause } };
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_state, Value);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            try
            {
                if (PLK_state.Pause != GetState())
                {
                    _ErrorMessage = "PLC_API: Состояние установлено не правильно";
                }
            }
            catch (Exception ex)
            {
                _ErrorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same write-then-verify sequence as SetStartState, with the Stop value (0) in the last
        /// byte.
        /// </summary>
        public bool SetStopState()
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    Byte[][] Value = new Byte[1][] { new Byte[4] { 0, 0, 0, PLK_state.Stop } };
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_state, Value);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            try
            {
                if (PLK_state.Stop != GetState())
                {
                    _ErrorMessage = "PLC_API: Состояние установлено не правильно";
                }
            }
            catch (Exception ex)
            {
                _ErrorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the state register as an integer. On failure it returns -1, which is outside the 0
        /// to 2 range of PLK_state, so callers can tell it apart from a real state.
        /// </summary>
        public int GetState()
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    return lowlevel.GetIntValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_state);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Packs the interface into the second byte and the address into the low byte of a single
        /// integer. For example, interFace 2 and address 5 give 2*256+5 = 517 (0x00000205).
        /// Little-endian bytes 05 02 00 00 become 00 00 02 05 after the swaps.
        /// </summary>
        public bool SetDeviceAddress(int interFace, int address)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    byte[][] mem = new Byte[1][] {BitConverter.GetBytes(address + interFace * 256)  };
                    // The two swaps reverse all four bytes. An address above 255 spills into the
                    // interface byte.
                    byte tmp = mem[0][0];
                    mem[0][0] = mem[0][3];
                    mem[0][3] = tmp;
                    tmp = mem[0][1];
                    mem[0][1] = mem[0][2];
                    mem[0][2] = tmp;
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_addressField, mem);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads back the register that SetDeviceAddress writes. A failure returns -1.
        /// </summary>
        public int GetNewDeviceID()
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    return lowlevel.GetIntValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_addressField);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return -1;
                }
            }
        }

        public bool SetConfig(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.SetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileConfig, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Passes fileName to the driver's GetFile for the same configuration exchange file that
        /// SetConfig uses.
        /// </summary>
        public bool GetConfig(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.GetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileConfig, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only a Get exists for exchange file 0. There is no matching Set method.
        /// </summary>
        public bool GetInfo(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.GetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileInfo, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses exchange file 11 for the Ethernet configuration; GetEthernetConfig uses the same
        /// number.
        /// </summary>
        public bool SetEthernetConfig(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.SetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileEthernetConfig, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        public bool GetEthernetConfig(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.GetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileEthernetConfig, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses exchange file 12; GetNodeList reads the same file number.
        /// </summary>
        public bool SetNodeList(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.SetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileNodeList, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }
    
        public bool GetNodeList(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.GetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileNodeList, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses exchange file 13; GetLogic reads the same file number.
        /// </summary>
        public bool SetLogic(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.SetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileLogic, fileName);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        public bool GetLogic(string fileName)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    lowlevel.GetFile(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_fileLogic, fileName);

                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns one half of the key: register 5 when isHigh is true, register 6 otherwise. A
        /// failure returns -1, which a caller cannot distinguish from a half that really reads as
        /// -1.
        /// </summary>
        public int GetKey(bool isHigh)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    int ret = 0;
                    if (isHigh)
                    {
                        ret = lowlevel.GetIntValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_key_high);
                    }
                    else
                    {
                        ret = lowlevel.GetIntValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_key_low);
                    }
                    return ret;
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Reads any register number at the controller's own address. The -1 failure value overlaps
        /// a valid register value, so ErrorMessage must be checked to tell them apart.
        /// </summary>
        public int GetSpiderIntVar(int varAddress)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    return lowlevel.GetIntValue(PLK_address.PLK, PLK_address.PLK, varAddress);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Goes through the driver's float read. A failure also yields -1 here, as a double.
        /// </summary>
        public double GetSpiderFltVar(int varAddress)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    return lowlevel.GetFltValue(PLK_address.PLK, PLK_address.PLK, varAddress);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Sends the value in reversed byte order. For example, 1 gives little-endian bytes 01 00
        /// 00 00, which are sent as 00 00 00 01.
        /// </summary>
        public bool SetSpiderIntVar(int varAddress, int value)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    byte[][] mem = new Byte[1][] { BitConverter.GetBytes(value) };
                    byte tmp = mem[0][0];
                    mem[0][0] = mem[0][3];
                    mem[0][3] = tmp;
                    tmp = mem[0][1];
                    mem[0][1] = mem[0][2];
                    mem[0][2] = tmp;
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, varAddress, mem);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The double is narrowed to a four-byte float before conversion, so precision beyond a
        /// float's range is lost. For example, 1.0 becomes 0x3F800000: bytes 00 00 80 3F, sent as
        /// 3F 80 00 00.
        /// </summary>
        public bool SetSpiderFltVar(int varAddress, double value)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    byte[][] mem = new Byte[1][] { BitConverter.GetBytes((float)value) };
                    byte tmp = mem[0][0];
                    mem[0][0] = mem[0][3];
                    mem[0][3] = tmp;
                    tmp = mem[0][1];
                    mem[0][1] = mem[0][2];
                    mem[0][2] = tmp;
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, varAddress, mem);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same four-byte reversed encoding as SetSpiderIntVar, but targets the given
        /// interface and node instead of the controller address 0/0.
        /// </summary>
        public bool SetNodeVar(int interfaceAddress, int nodeAddress, int regAddress, int value)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    byte[][] mem = new Byte[1][] { BitConverter.GetBytes(value) };
                    byte tmp = mem[0][0];
                    mem[0][0] = mem[0][3];
                    mem[0][3] = tmp;
                    tmp = mem[0][1];
                    mem[0][1] = mem[0][2];
                    mem[0][2] = tmp;
                    lowlevel.SetValue(interfaceAddress, nodeAddress, regAddress, mem);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads an integer from any interface/node/register triple. A failure returns -1.
        /// </summary>
        public int GetNodeVar(int interfaceAddress, int nodeAddress, int regAddress)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    return lowlevel.GetIntValue(interfaceAddress, nodeAddress, regAddress);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return -1;
                }
            }

        }

        /// <summary>
        /// Builds a seven-byte payload: day, month, two-digit year, hour, minute, second, then a
        /// weekday numbered 1 for Monday to 7 for Sunday. The century is dropped, so 2024 is sent
        /// as 24.
        /// </summary>
        public bool SetSysTime(DateTime dateTime)
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    // Each of the seven DayOfWeek cases overwrites this, so the initial 0 is never
                    // sent.
                    int DayOfWeek = 0;
                    // .NET numbers Sunday as 0, so the cases remap it to the Monday-first 1..7
                    // scheme. For example, Sunday becomes 7 and Monday becomes 1.
                    switch (dateTime.DayOfWeek)
                    {
                        case System.DayOfWeek.Monday:
                            DayOfWeek = 1;
                            break;
                        case System.DayOfWeek.Tuesday:
                            DayOfWeek = 2;
                            break;
                        case System.DayOfWeek.Wednesday:
                            DayOfWeek = 3;
                            break;
                        case System.DayOfWeek.Thursday:
                            DayOfWeek = 4;
                            break;
                        case System.DayOfWeek.Friday:
                            DayOfWeek = 5;
                            break;
                        case System.DayOfWeek.Saturday:
                            DayOfWeek = 6;
                            break;
                        case System.DayOfWeek.Sunday:
                            DayOfWeek = 7;
                            break;
                    }
                    // Every field fits in a byte (year % 100 is at most 99), so Convert.ToByte
                    // does not overflow here.
                    Byte[][] Value = new Byte[1][] { new Byte[7] { Convert.ToByte(dateTime.Day), Convert.ToByte(dateTime.Month), Convert.ToByte(dateTime.Year % 100), Convert.ToByte(dateTime.Hour), Convert.ToByte(dateTime.Minute), Convert.ToByte(dateTime.Second), Convert.ToByte(DayOfWeek) } };
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_time, Value);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        public DateTime GetSysTime()
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    // The seven bytes SetSysTime writes: day, month, year % 100, hour, minute,
                    // second, weekday.
                    byte[] a = lowlevel.GetBytes(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_time)[0];
                    // The year is always rebuilt as 2000 plus the stored two digits, and the
                    // weekday byte a[6] is ignored. Out-of-range bytes make the DateTime
                    // constructor throw, and the catch then returns DateTime's default value.
                    return new DateTime(2000 + a[2], a[1], a[0], a[3], a[4], a[5]);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return new DateTime();
                }
            }
        }

        /// <summary>
        /// Writes command code 1 in the last byte of the command register. No read-back is done.
        /// </summary>
        public bool Reset()
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    Byte[][] Value = new Byte[1][] { new Byte[4] { 0, 0, 0, 1 } };
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_command, Value);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as Reset but with command code 2.
        /// </summary>
        public bool ResetTFD()
        {
            lock (lowlevel)
            {
                try
                {
                    _ErrorMessage = "ok";
                    Byte[][] Value = new Byte[1][] { new Byte[4] { 0, 0, 0, 2 } };
                    lowlevel.SetValue(PLK_address.PLK, PLK_address.PLK, PLK_address.reg_command, Value);
                }
                catch (Exception ex)
                {
                    _ErrorMessage = ex.Message;
                    return false;
                }
            }
            return true;
        }
    }
}
