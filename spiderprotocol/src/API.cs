/*
 * Carries a request/response exchange with a controller over a numbered serial port in three
 * layers. level3_driver builds addressed packets and handles sessions, level2_slip wraps them in
 * SLIP frames, and level1_port moves single bytes through comPortlib, opening the port when it is
 * first needed. A packet holds a two-byte device address, a two-byte field address, an options
 * byte, up to 245 data bytes and a CRC16 from Crc16, sent high byte first. Each read or write goes
 * through Request, which clears pending input, sends the packet, collects answer frames until one
 * carries the FIN bit, and retries some error answers. When an answer reports no open session, its
 * data is used as a code, OpenSession answers with an MD5 hash of the password combined with that
 * code, and the request is sent again.
 */
using System;
using comPortlib;
using System.Collections;
using System.Threading;
using System.IO;
using System.Security.Cryptography;

namespace spiderprotocol
{
    /// <summary>
    /// Owns the SLIP layer and the current password; the public calls share them, and most failure
    /// paths close the port before rethrowing, so the next call reopens it.
    /// </summary>
    public class level3_driver
    {
        /// <summary>
        /// Largest data part of one packet. Longer strings and files are cut into chunks of this
        /// size, so a packet is at most 245 + 7 = 252 bytes before SLIP escaping.
        /// </summary>
        private const int maxDataLength = 245;

        /// <summary>
        /// SLIP layer created by the constructor; Init hands it the port number and Close or a
        /// failure path closes its port.
        /// </summary>
        private level2_slip lowlevel;
        /// <summary>
        /// Copy taken by Init. OpenSession replaces it with the result of ChangePasswordMethod
        /// whenever the controller refuses a hash, so later sessions use the new value.
        /// </summary>
        private byte[] UserPassword;
        /// <summary>
        /// Функция, реализующая метод вызова диалогового окна смены пароля
        /// </summary>
        public PLC_SPIDER_API.ChangePassword ChangePasswordMethod;

        /// <summary>
        /// Splits a string into chunks of maxDataLength bytes, one byte per char, ready for
        /// SetValue-style multi-packet writes.
        /// </summary>
        private byte[][] ToByte(string value)
        {
            char[] Array = value.ToCharArray();
            // One chunk per full 245 chars plus one for the rest: a 500-char string gives 500 /
            // 245 + 1 = 3 chunks of 245, 245 and 500 % 245 = 10 bytes.
            byte[][] returnArray = new byte[Array.Length / maxDataLength + 1][];

            for (int i = 0; i < (Array.Length / maxDataLength + 1); i++)
            {
                // The last chunk is sized to the remainder instead of the full length.
                if (i == ((Array.Length / maxDataLength)))
                    returnArray[i] = new byte[Array.Length % maxDataLength];
                else
                    returnArray[i] = new byte[maxDataLength];
                for (int j = 0; j < returnArray[i].Length; j++)
                {
                    try
                    {
                        // Convert.ToByte throws OverflowException for a char above 255; the empty
                        // catch leaves that byte as zero and moves on.
                        returnArray[i][j] = System.Convert.ToByte(Array[i * maxDataLength + j]);
                    }
                    catch
                    {
                    }
                }
            }
            return returnArray;
        }
        /// <summary>
        /// Encodes the value as two bytes, high byte first: 300 gives {1, 44}. Convert.ToByte
        /// throws unless both parts fit in 0..255, so the value must lie in 0..65535.
        /// </summary>
        private byte[][] ToByte(int value)
        {
            byte[][] returnArray = new byte[1][];
            returnArray[0] = new byte[2];
            returnArray[0][0] = System.Convert.ToByte(value / 256);
            returnArray[0][1] = System.Convert.ToByte(value % 256);
            return returnArray;
        }
        /// <summary>
        /// Same two-byte, high-first encoding as the int overload; a negative value makes value %
        /// 256 negative and Convert.ToByte throws.
        /// </summary>
        private byte[][] ToByte(short value)
        {
            byte[][] returnArray = new byte[1][];
                returnArray[0] = new byte[2];
                returnArray[0][0] = System.Convert.ToByte(value / 256);
                returnArray[0][1] = System.Convert.ToByte(value % 256);
            return returnArray;
        }
        /// <summary>
        /// Computes the CRC over a finished packet without its last two bytes, which are the
        /// still-empty CRC slots that PackGenerate fills next.
        /// </summary>
        private byte[] ComputeCrc16(byte[] buffer)
        {

            byte[] datagram = new byte[buffer.Length - 2];
            for (int i = 0; i < datagram.Length; i++)
            {
                datagram[i] = buffer[i];
            }

            Crc16 crc = new Crc16();
            return (crc.ComputeChecksumBytes(datagram));
        }

        /// <summary>
        /// Recomputes the CRC over the received bytes and compares both bytes in the high-first
        /// order that ComputeChecksumBytes produces.
        /// </summary>
        private bool VerifyCRC16(byte[] buffer, byte[] crcFromBuf)
        {
            Crc16 crc = new Crc16();
            byte[] buf = crc.ComputeChecksumBytes(buffer);
            if (buf[0] == crcFromBuf[0] && buf[1] == crcFromBuf[1])
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        public level3_driver()
        {
            lowlevel = new level2_slip();
        }
        /// <summary>
        /// Clones the password so later changes to the caller's array do not reach the driver. The
        /// port itself is not opened here; level1_port opens it on the first flush, send or
        /// receive.
        /// </summary>
        public void Init(int _portNum, byte[] password)
        {
            UserPassword = (byte[])password.Clone();
            lowlevel.Init(_portNum);
            
        }
        /// <summary>
        /// CloseSession already closes the port after a good close answer; the second close does
        /// nothing more because ClosePort only closes an open port.
        /// </summary>
        public void Close()
        {
            CloseSession();
            lowlevel.Close();
        }
        /// <summary>
        /// Reads one SLIP frame, checks its length and CRC, and returns the frame without the CRC:
        /// header at indexes 0..4, data from index 5.
        /// </summary>
        private byte[] RecvPack()
        {
            byte[] recvData;
            try
            {
                recvData = lowlevel.recvData();
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            if (recvData != null)
            {
                // Seven bytes is the smallest valid answer: five header bytes plus two CRC bytes
                // with no data.
                if (recvData.Length < PackByteAddress.HeadLenght)
                {
                    throw new Exception("DRIVER: Некорректно малая длина ответа (код ошибки: 1.11)");
                }
                // For a 10-byte frame this keeps bytes 0..7 and treats bytes 8 and 9 as the CRC.
                byte[] recvDataWithoutCrc = new byte[recvData.Length - 2];
                for (int i = 0; i < recvData.Length - 2; i++)
                {
                    recvDataWithoutCrc[i] = recvData[i];
                }

                // The received CRC is read high byte first, matching how PackGenerate writes it.
                byte[] crc = { recvData[recvData.Length - 2], recvData[recvData.Length - 1] };
                if (!VerifyCRC16(recvDataWithoutCrc, crc))
                {
                    throw new Exception("DRIVER: принятые данные не прошли проверку CRC16 (код ошибки: 1.14)");
                }

                return recvDataWithoutCrc;
            }
            else
            {
                throw new Exception("DRIVER: Нет данных для чтения (код ошибки: 1.13)");
            }
        }
        /// <summary>
        /// Read or write flag, shifted to bit 6 of the options byte by PackGenerate.
        /// </summary>
        public static class FunctionCode
        {
            public const byte read = 0;
            public const byte write = 1;
        }
        

        /// <summary>
        /// Builds header, data and CRC into one array of Data.Length + 7 bytes. With one data byte
        /// the result is 8 bytes: indexes 0..3 addresses, 4 options, 5 data, 6..7 CRC.
        /// </summary>
        private byte[] PackGenerate(int DA, int FA, byte FC, byte SC, byte FIN, byte[] Data)
        {
            byte[] TxData = new byte[Data.Length + PackByteAddress.HeadLenght];

            #region
            // Addresses are sent high byte first; DA = 258 gives bytes 1 and 2. Convert.ToByte
            // throws for addresses outside 0..65535.
            TxData[PackByteAddress.DA_high] = System.Convert.ToByte(DA / 256);
            TxData[PackByteAddress.DA_low] = System.Convert.ToByte(DA % 256);
            TxData[PackByteAddress.FA_high] = System.Convert.ToByte(FA / 256);
            TxData[PackByteAddress.FA_low] = System.Convert.ToByte(FA % 256);

            // The array starts zeroed, so OR-ing places FC at bit 6, FIN at bit 5 and SC at bit 4.
            // Write, open and last give 0x40 | 0x20 | 0x10 = 0x70.
            TxData[PackByteAddress.OPTIONS] |= System.Convert.ToByte(FC << PackByteAddress.OPT_FC);
            TxData[PackByteAddress.OPTIONS] |= System.Convert.ToByte(SC << PackByteAddress.OPT_SC);
            TxData[PackByteAddress.OPTIONS] |= System.Convert.ToByte(FIN << PackByteAddress.OPT_FIN);
            for (int i = 0; i < Data.Length; i++)
            {
                // Data starts at index 5, right after the options byte, because HeadLenght counts
                // the two CRC bytes at the end.
                TxData[i + PackByteAddress.HeadLenght - 2] = Data[i];
            }
            // The CRC covers every byte before the two CRC slots, that is Data.Length + 5 bytes.
            byte[] Crc16 = ComputeCrc16(TxData);
            TxData[Data.Length + PackByteAddress.HeadLenght - 2] = Crc16[0];
            TxData[Data.Length + PackByteAddress.HeadLenght - 1] = Crc16[1];
            #endregion

            return TxData;

        }
        /// <summary>
        /// Session flag placed at bit 4 of a request; answers report in the same bit (mask 0x10)
        /// whether the session is open.
        /// </summary>
        public static class SessionCode
        {
            public const byte close = 0;
            public const byte open = 1;
        }
        /// <summary>
        /// Answer status, read from the low four bits of an answer's options byte.
        /// </summary>
        public static class AnswerCode
        {
            public const byte OK = 0x01;
            public const byte ERROR = 0x02;
            public const byte BUSY = 0x03;
            public const byte BAD_DATA = 0x04;  //данные от компьютера плохие
        }

        /// <summary>
        /// FIN flag at bit 5: currPack means more frames follow, lastPack ends a message in either
        /// direction.
        /// </summary>
        public static class FinCode
        {
            public const byte currPack = 0;
            public const byte lastPack = 1;
        }
        /// <summary>
        /// Sends one packet and returns the data parts of all answer frames in arrival order. The
        /// outer loop resends the same packet after a session was opened or after a counted error
        /// answer; the inner loop keeps receiving frames until one carries FIN.
        /// </summary>
        private byte[][] Request(byte[] Pack)
        {
            // The counters live for the whole call, so errors from different attempts add up
            // toward the limit of five.
            int errorCont = 0;
            int busyCont = 0;
            int dataCont = 0;

            byte[] RxData;
            while (true)
            {
                try
                {
                    bool Exit = false;
                    ArrayList ArrayAnswer = new ArrayList();

                    string strExeption = "ok";
                    // Reset on every outer attempt, so each retry sends the packet again while the
                    // frames that follow within one attempt are only received.
                    bool firstSend = true;


                    while (true)
                    {
                        try
                        {
                            if (firstSend)
                            {
                                // Pending input is discarded before sending, so a stale byte
                                // cannot be read as part of the answer.
                                lowlevel.DisposePort();
                                lowlevel.sendData(Pack);
                                firstSend = false;
                            }

                            RxData = RecvPack();
                        }
                        catch (Exception ex)
                        {
                            // A port, SLIP or CRC failure closes the port; the outer catch sends
                            // it on unchanged through its default case.
                            lowlevel.Close();
                            throw (ex);
                        }

                        // Session bit clear: the controller did not accept the request and its
                        // data part is the code that OpenSession needs.
                        if (!((RxData[PackByteAddress.OPTIONS] & 0x10) == 0x10))  //сессия не открыта
                        {
                            // The data part runs from index 5 to the end of the CRC-stripped
                            // frame. A 9-byte frame gives a 4-byte code, so the array is
                            // RxData.Length - 7 + 2 long.
                            byte[] PublicCode = new byte[RxData.Length - PackByteAddress.HeadLenght + 2];
                            for (int i = PackByteAddress.HeadLenght - 2; i <= RxData.Length - 1; i++)
                            {
                                PublicCode[i - (PackByteAddress.HeadLenght - 2)] = RxData[i];
                            }
                            // Any exception from OpenSession lands in the outer catch and is
                            // sorted by its message. An error 1.6 raised there therefore counts
                            // toward this call's errorCont and the whole request is sent again.
                            OpenSession(PublicCode);
                            // Marks the attempt for a retry once its last frame arrives; the
                            // answer-code switch below may overwrite the message.
                            Exit = true;
                            strExeption = "session";

                        }

                        // OK leaves Exit as it is, so an OK answer that also reported a closed
                        // session still leads to a retry.
                        switch (RxData[PackByteAddress.OPTIONS] & 0x0f)
                        {
                            case AnswerCode.OK:
                                {
                                    break;
                                }
                            case AnswerCode.ERROR:
                                {
                                    strExeption = "DRIVER: Ошибка передачи (код ошибки: 1.6)";
                                    Exit = true;
                                    break;
                                }
                            case AnswerCode.BUSY:
                                {
                                    strExeption = "DRIVER: Нет ответа контроллера (код ошибки: 1.7)";
                                    Exit = true;
                                    break;
                                }
                            case AnswerCode.BAD_DATA:
                                {
                                    strExeption = "DRIVER: Попытка установить неверное значение (код ошибки: 1.8)";
                                    Exit = true;
                                    break;
                                }
                            default:
                                {
                                    strExeption = "DRIVER: Неверный код ответа (код ошибки: 1.9)";
                                    Exit = true;
                                    break;
                                }
                        }
                        // Bit 5 of the options byte tells whether more frames of this answer
                        // follow.
                        switch ((RxData[PackByteAddress.OPTIONS] >> PackByteAddress.OPT_FIN) & 0x01)
                        {
                            case FinCode.currPack:
                                {
                                    // A frame with FIN clear adds its data part and the inner loop
                                    // waits for the next frame.
                                    byte[] Data = new byte[RxData.Length - PackByteAddress.HeadLenght + 2];
                                    for (int i = PackByteAddress.HeadLenght - 2; i <= RxData.Length - 1; i++)
                                    {
                                        Data[i - (PackByteAddress.HeadLenght - 2)] = RxData[i];
                                    }

                                    ArrayAnswer.Add(Data);
                                }
                                break;
                            case FinCode.lastPack:
                                {
                                    // The failure is raised only at the last frame, so the whole
                                    // answer is read off the port before the packet is sent again.
                                    if (Exit)
                                    {
                                        throw new Exception(strExeption);
                                    }
                                    byte[] Data = new byte[RxData.Length - PackByteAddress.HeadLenght + 2];
                                    for (int i = PackByteAddress.HeadLenght - 2; i <= RxData.Length - 1; i++)
                                    {
                                        Data[i - (PackByteAddress.HeadLenght - 2)] = RxData[i];
                                    }
                                    ArrayAnswer.Add(Data);

                                    // Copies the ArrayList into a jagged array: one entry per
                                    // frame, each holding that frame's data bytes.
                                    byte[][] dataToReturn = new byte[ArrayAnswer.Count][];
                                    for (int i = 0; i < ArrayAnswer.Count; i++)
                                    {
                                        dataToReturn[i] = (byte[])ArrayAnswer[i];
                                    }
                                    return (dataToReturn);
                                }
                            default:
                                {
                                    lowlevel.Close();
                                    throw new Exception("DRIVER: Некорректное значение FIN-кода ответа! (код ошибки: 1.10)");
                                }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Outcomes are told apart by exception message text, so changing any message
                    // string here or in OpenSession, RecvPack or the thrown exceptions changes
                    // which cases are retried.
                    switch (ex.Message)
                    {
                        // Both cases fall out of the switch, and the outer loop then resends the
                        // packet.
                        case "ok": { break; }
                        case "session": { break; }
                        case "DRIVER: Ошибка передачи (код ошибки: 1.6)":
                            {
                                errorCont++;
                                // The fifth ERROR answer ends the call, so one call sends a packet
                                // at most five times for this cause alone.
                                if (errorCont == 5)
                                {
                                    throw new Exception("DRIVER: Ошибка передачи (код ошибки: 1.6)");
                                }
                                break;
                            }
                        case "DRIVER: Нет ответа контроллера (код ошибки: 1.7)":
                            {
                                busyCont++;
                                if (busyCont == 5)
                                {
                                    throw new Exception("DRIVER: Нет ответа контроллера (код ошибки: 1.7)");
                                }
                                break;
                            }
                        case "DRIVER: Попытка установить неверное значение (код ошибки: 1.8)":
                            {
                                dataCont++;
                                if (dataCont == 5)
                                {
                                    throw new Exception("DRIVER: Попытка установить неверное значение (код ошибки: 1.8)");
                                }
                                break;
                            }
                        case "DRIVER: Некорректный адресат данных в ответе (код ошибки: 1.12)":
                            {
                                throw new Exception("DRIVER: Некорректный адресат данных в ответе (код ошибки: 1.12)");
                            }
                        case "DRIVER: Некорректное значение FIN-кода ответа! (код ошибки: 1.10)":
                            {
                                throw new Exception("DRIVER: Некорректное значение FIN-кода ответа! (код ошибки: 1.10)");
                            }
                        case "DRIVER: Некорректно малая длина ответа (код ошибки: 1.11)":
                            {
                                throw new Exception("DRIVER: Некорректно малая длина ответа (код ошибки: 1.11)");
                            }
                        // Port, SLIP and other exceptions pass through unchanged.
                        default:
                            {
                                throw (ex);
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Sends each chunk as its own write packet and waits for its answer before sending the
        /// next. Only the final chunk carries FIN, so three chunks go out as currPack, currPack,
        /// lastPack. An empty array sends nothing and still returns true.
        /// </summary>
        private bool SetBytes(int interfaceAddress, int deviceAddress, int fieldAddress, byte[][] data)
        {
            try
            {
                for (int i = 0; i < data.Length; i++)
                {
                    if (i + 1 == data.Length)
                    {
                        Request(PackGenerate(deviceAddress, fieldAddress, FunctionCode.write, SessionCode.open, FinCode.lastPack, data[i]));
                    }
                    else
                    {
                        Request(PackGenerate(deviceAddress, fieldAddress, FunctionCode.write, SessionCode.open, FinCode.currPack, data[i]));
                    }
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return(true);
        }
        /// <summary>
        /// Sends a read request whose data part is a single zero byte and returns the data parts of
        /// every answer frame.
        /// </summary>
        public byte[][] GetBytes(int interfaceAddress, int deviceAddress, int fieldAddress)
        {
            byte[] TxData = new byte[1];
            return Request(PackGenerate(deviceAddress, fieldAddress, FunctionCode.read, SessionCode.open, FinCode.lastPack, TxData));
        }

        /// <summary>
        /// Answers the controller's challenge until it reports an open session. Each round adds the
        /// password to the code byte by byte, hashes the sum with MD5 and sends the 16-byte hash to
        /// address 0/0.
        /// </summary>
        private bool OpenSession(byte[] PublicCode)
        {
            byte[] Code = PublicCode;

            int errorCont = 0;
            int busyCont = 0;
            int elseCont = 0;

            while (true)
            {
                // The code must be at least as long as the password, because each password byte is
                // added to the code byte at the same index.
                if (Code == null || Code.Length < UserPassword.Length)
                {
                    lowlevel.Close();
                    throw new Exception("DRIVER: Некорректно малая длина ответа (код ошибки: 1.11)");
                }

                byte[] TxData = new byte[UserPassword.Length];

                for (int i = 0; i < UserPassword.Length; i++)
                {
                    // The byte cast wraps the sum modulo 256: password byte 200 plus code byte 100
                    // gives 44.
                    TxData[i] = (byte)(UserPassword[i] + Code[i]);
                }
                MD5 cryptoTransformMD5 = MD5.Create();
                TxData = cryptoTransformMD5.ComputeHash(TxData);

                // Session packets go to device and field address 0, with the open flag set.
                byte[] TxPack = PackGenerate(0, 0, FunctionCode.write, SessionCode.open, FinCode.lastPack, TxData);

                bool Exit = false;
                byte[] RxData;

                #region
                try
                {
                    // Same flush-then-send order as Request, so no leftover byte is taken for the
                    // answer.
                    lowlevel.DisposePort();
                    lowlevel.sendData(TxPack);
                    RxData = RecvPack();
                }
                catch (Exception ex)
                {
                    lowlevel.Close();
                    throw (ex);
                }

                // Still no session: the answer carries a new code and the user is asked for a new
                // password. This path has no retry limit and repeats for as long as the controller
                // refuses.
                if (!((RxData[PackByteAddress.OPTIONS] & 0x10) == 0x10))  //сессия не открыта
                {
                    Code = new byte[RxData.Length - PackByteAddress.HeadLenght + 2];
                    for (int i = PackByteAddress.HeadLenght - 2; i <= RxData.Length - 1; i++)
                    {
                        Code[i - (PackByteAddress.HeadLenght - 2)] = RxData[i];
                    }

                    // ChangePasswordMethod has to be assigned before a refusal can happen; the
                    // returned array is cloned before it is stored.
                    UserPassword = (byte[])ChangePasswordMethod.Invoke().Clone();
                }
                else
                {
                    // Session open: the answer code decides between done, retry and failure.
                    switch (RxData[PackByteAddress.OPTIONS] & 0x0f)
                    {
                        case AnswerCode.OK:
                            {
                                Exit = true;
                                break;
                            }
                        case AnswerCode.ERROR:
                            {
                                errorCont++;
                                if (errorCont >= 5)
                                {
                                    throw new Exception("DRIVER: Ошибка передачи (код ошибки: 1.6)");
                                }
                                break;
                            }
                        case AnswerCode.BUSY:
                            {
                                busyCont++;
                                if (busyCont >= 5)
                                {
                                    throw new Exception("DRIVER: Нет ответа контроллера (код ошибки: 1.7)");
                                }
                                // A busy controller gets half a second before the hash is sent
                                // again.
                                Thread.Sleep(500);
                                break;
                            }
                        case AnswerCode.BAD_DATA:
                            {
                                // Bad data is not retried; the port is closed and the call fails
                                // at once.
                                lowlevel.Close();
                                throw new Exception("DRIVER: Попытка установить неверное значение (код ошибки: 1.8)");
                            }
                        default:
                            {
                                // Unknown codes are retried; the fifth one closes the port and
                                // fails.
                                elseCont++;
                                if (elseCont == 5)
                                {
                                    lowlevel.Close();
                                    throw new Exception("DRIVER: Неверный код ответа (код ошибки: 1.9)");
                                }
                                break;
                            }
                    }
                    if (Exit)
                    {
                        break;
                    }
            }
            }
            #endregion
            return true;
        }
            

        /// <summary>
        /// Sends a close-session packet until the controller answers OK with its session bit clear,
        /// then closes the port.
        /// </summary>
        public bool CloseSession()
        {
            int errorCont = 0;
            int busyCont = 0;
            int elseCont = 0;

            byte[] TxData = new byte[1];
            // The packet is built once and the same bytes are resent on each retry.
            TxData = PackGenerate(0, 0, FunctionCode.write, SessionCode.close, FinCode.lastPack, TxData);

            while (true)
            {
                bool Exit = false;
                byte[] RxData;
                try
                {
                    lowlevel.DisposePort();
                    lowlevel.sendData(TxData);
                    RxData = RecvPack();
                }
                catch (Exception ex)
                {
                    lowlevel.Close();
                    throw (ex);
                }
                // An answer that still shows an open session is not retried; the port is closed
                // and the call fails.
                if ((RxData[PackByteAddress.OPTIONS] & 0x10) == 0x10)  //сессия не закрылась
                {
                    lowlevel.Close();
                    throw new Exception("Сессия не закрылась!!!");
                }
                switch (RxData[PackByteAddress.OPTIONS] & 0x0f)
                {
                    case AnswerCode.OK:
                        {
                            Exit = true;
                            break;
                        }
                    case AnswerCode.ERROR:
                        {
                            errorCont++;
                            if (errorCont >= 5)
                            {
                                throw new Exception("DRIVER: Ошибка передачи (код ошибки: 1.6)");
                            }
                            break;
                        }
                    case AnswerCode.BUSY:
                        {
                            busyCont++;
                            if (busyCont >= 5)
                            {
                                throw new Exception("DRIVER: Нет ответа контроллера (код ошибки: 1.7)");
                            }
                            Thread.Sleep(500);
                            break;
                        }
                    case AnswerCode.BAD_DATA:
                        {
                            
                            lowlevel.Close();
                            throw new Exception("DRIVER: Попытка установить неверное значение (код ошибки: 1.8)");
                        }
                    default:
                        {
                            elseCont++;
                            if (elseCont == 5)
                            {
                                lowlevel.Close();
                                throw new Exception("DRIVER: Неверный код ответа (код ошибки: 1.9)");
                            }
                            break;
                        }
                }
                if (Exit)
                {
                    break;
                }
            }
            // The port is closed after a successful close, and the next exchange opens it again
            // through level1_port.
            lowlevel.Close();
            return true;

        }

        /// <summary>
        /// The caller supplies the chunks; on any failure the port is closed before the exception
        /// is rethrown.
        /// </summary>
        public void SetValue(int interfaceAddress, int deviceAddress, int fieldAddress, byte[][] value)
        {
            try
            {
                SetBytes(interfaceAddress, deviceAddress, fieldAddress, value);
            }
            catch (Exception ex)
            {
                lowlevel.Close();
                throw (ex);
            }
        }

        /// <summary>
        /// Reads a field and decodes the first four data bytes of the first frame as a big-endian
        /// int: {0x00, 0x00, 0x01, 0x2C} gives 300. A shorter answer throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetIntValue(int interfaceAddress, int deviceAddress, int fieldAddress)
        {
            byte[][] a;
            int Value = 0;
            #region
            
            try
            {
                a = GetBytes(interfaceAddress, deviceAddress, fieldAddress);
            }
            catch (Exception ex)
            {
                lowlevel.Close();
                throw (ex);
            }
            // The masks keep each shifted byte in its own position; the top byte needs none
            // because a byte shifted left by 24 fills only bits 24..31.
            Value |= a[0][0] << 24;
            Value |= a[0][1] << 16 & 0xFF0000;
            Value |= a[0][2] << 8 & 0xFF00;
            Value |= a[0][3] & 0xFF;
            #endregion
            return Value;
        }

        /// <summary>
        /// Reads a field and decodes the first four data bytes of the first frame as a big-endian
        /// IEEE 754 single: {0x3F, 0x80, 0x00, 0x00} gives 1.0.
        /// </summary>
        public double GetFltValue(int interfaceAddress, int deviceAddress, int fieldAddress)
        {
            byte[][] a;
            byte[] A;
            double Value;
            #region
            
            try
            {
                a = GetBytes(interfaceAddress, deviceAddress, fieldAddress);
            }
            catch (Exception ex)
            {
                lowlevel.Close();
                throw (ex);
            }
            
            A = new byte[4];
            // The bytes are reversed because BitConverter reads in the machine's byte order; on a
            // little-endian machine this reversal turns the big-endian answer into the right
            // value.
            A[0] = a[0][3];
            A[1] = a[0][2];
            A[2] = a[0][1];
            A[3] = a[0][0];
            // The float is widened to double on return, so the result has only single precision.
            Value = System.BitConverter.ToSingle(A, 0);
            #endregion
            return Value;
        }

        /// <summary>
        /// Reads the whole file into chunks of at most 245 bytes and writes them to one field as a
        /// multi-packet message. A 600-byte file gives chunks of 245, 245 and 110 bytes.
        /// </summary>
        public void SetFile(int interfaceAddress, int deviceAddress, int fieldAddress, string filePath)
        {
            FileStream fs;
            try
            {
                // The file is opened before any traffic, so an unreadable path fails with error
                // 1.15 and the path appended, without touching the port.
                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                throw new Exception("DRIVER: Ошибка доступа к файлу (код ошибки: 1.15) "+filePath);
            }
            ArrayList ListData = new ArrayList();
            for (int i = 0; i < (fs.Length / maxDataLength) + 1; i++)
            {
                byte[] Data;
                // The chunk is cut to the remainder once fewer than 245 bytes are left: for 600
                // bytes at i = 2, 600 - 490 = 110 < 245, giving 600 % 245 = 110.
                if (fs.Length - maxDataLength * i < maxDataLength)
                {
                    Data = new Byte[fs.Length % maxDataLength];
                    fs.Read(Data, 0, System.Convert.ToInt32(fs.Length % maxDataLength));
                }
                else
                {
                    Data = new Byte[maxDataLength];
                    fs.Read(Data, 0, maxDataLength);
                }
                ListData.Add(Data);
            }
            byte[][] Array = new byte[ListData.Count][];
            for (int i = 0; i < ListData.Count; i++)
            {
                Array[i] = (byte[])ListData[i];
            }
            try
            {
                SetBytes(interfaceAddress, deviceAddress, fieldAddress, Array);
            }
            catch (Exception ex)
            {
                // On a failed transfer both the port and the file are closed before the error is
                // rethrown.
                lowlevel.Close();
                fs.Close();
                throw (ex);
            }
            fs.Close();
        }

        /// <summary>
        /// Reads a field and writes the data parts of all answer frames, in order, to the file.
        /// </summary>
        public void GetFile(int interfaceAddress, int deviceAddress, int fieldAddress, string filePath)
        {
            FileStream fs;
            try
            {
                // The file is opened before the request, so a path that cannot be written fails
                // with error 1.16 before any traffic.
                fs = System.IO.File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write);
            }
            catch
            {
                lowlevel.Close();
                throw new Exception("DRIVER: Ошибка создания файла (код ошибки: 1.16)");
            }
            byte[][] Array;
            try
            {
                Array = GetBytes(interfaceAddress, deviceAddress, fieldAddress);
            }
            catch (Exception ex)
            {
                fs.Close();
                lowlevel.Close();
                throw (ex);
            }
            // The old contents are cut off only now that the new ones have been read.
            fs.SetLength(0);
            // Frames are written back to back in the order they arrived.
            for (int i = 0; i < Array.Length; i++)
            {
                fs.Write(Array[i], 0, Array[i].Length);
            }
            fs.Close();
        }

        /// <summary>
        /// Byte positions and bit numbers of the packet header shared by packing and parsing.
        /// </summary>
        public static class PackByteAddress
        {
            /// <summary>
            /// Five header bytes (indexes 0..4) plus two CRC bytes; data begins at HeadLenght - 2 =
            /// 5.
            /// </summary>
            public const int HeadLenght = 7;
            public const int DA_high = 0;
            public const int DA_low = 1;
            public const int FA_high = 2;
            public const int FA_low = 3;


            /// <summary>
            /// Request flags sit at bits 6, 5 and 4 of this byte; answers carry their status in
            /// bits 0..3.
            /// </summary>
            public const int OPTIONS = 4;
            public const int OPT_FC = 6;
            public const int OPT_FIN = 5;
            public const int OPT_SC = 4;
            public const int OPT_ACK = 0;

        }
        public static class ControllerState
        {
            public const int Work = 1;
            public const int Stop = 0;
        }
    }

    /// <summary>
    /// SLIP framing over level1_port: sendData escapes and delimits a packet, and recvData reads
    /// bytes until it has decoded one whole frame.
    /// </summary>
    public class level2_slip
    {
        private DateTime startTime;
        private level1_port lowlevel;

        /// <summary>
        /// SLIP delimiter and escape bytes: END and ESC inside data are sent as ESC followed by
        /// ESC_END or ESC_ESC.
        /// </summary>
        public static class code
        {
            public const byte END = 0xc0;
            public const byte ESC = 0xdb;
            public const byte ESC_END = 0xdc;
            public const byte ESC_ESC = 0xdd;
        }

        public level2_slip()
        {
            lowlevel = new level1_port();
            
        }
        public void Init(int _portNum)
        {
            lowlevel.Init(_portNum);
        }

        public void Close()
        {
            lowlevel.ClosePort();
        }

        /// <summary>
        /// Discards bytes already waiting on the port and opens it first if it is closed.
        /// </summary>
        public void DisposePort()
        {
            lowlevel.FreePortBuffer();
        }
        /// <summary>
        /// Frames the buffer as END, escaped data, END and sends it. {0x01, 0xC0, 0xDB} goes out as
        /// C0 01 DB DC DB DD C0, so only the outer END bytes mark frame edges.
        /// </summary>
        public bool sendData(byte[] buffer)
        {
            byte[] endData;   //кадр для отправки
            try
            {

                //заключение данных в кадр, формат закодированного массива: 0xc0 data(с экранированными END и ESC) 0xc0
                ArrayList list = new ArrayList();

                list.Add(code.END);

                for (int i = 0; i < buffer.Length; i++)
                {
                    switch (buffer[i])
                    {
                        case code.END:
                            {
                                list.Add(code.ESC);
                                list.Add(code.ESC_END);
                                break;
                            }
                        case code.ESC:
                            {
                                list.Add(code.ESC);
                                list.Add(code.ESC_ESC);
                                break;
                            }
                        default:
                            {
                                list.Add(buffer[i]);
                                break;
                            }
                    }
                }
                list.Add(code.END);

                //конвертация acrraylist в byte[]
                endData = new byte[list.Count];
                for (int i = 0; i < endData.Length; i++)
                {
                    // The list holds boxed bytes, so each entry is converted back to a byte.
                    endData[i] = System.Convert.ToByte(list[i]);
                }
            }
            catch
            {
                // Any failure while building the frame is reported as error 1.5.
                throw new Exception("SLIP: Ошибка преобразования данных в кадр (код ошибки: 1.5)");
            }

            //отправление данных
            try
            {
                lowlevel.SendData(endData);
            }
            catch(Exception ex)
            {
                throw (ex);
            }
            return true;
        }
        /// <summary>
        /// Reads one byte at a time until a complete frame has been decoded and returns its bytes;
        /// port errors propagate unchanged.
        /// </summary>
        public byte[] recvData()
        {
            byte buffer;
            ArrayList arrayData = new ArrayList();
            // Set by the first END; bytes before it are not part of a frame.
            bool startSession = false; //квазифлаг означающий что пошли полезные данные
            // Counts bytes discarded before the first END; a frame's own bytes never add to it.
            int shipCont = 0;
            while (true)
            {
                startTime = System.DateTime.Now;
                try
                {
                    buffer = lowlevel.RecvData();
                }
                catch (Exception ex)
                {
                    throw (ex);
                }
                TimeSpan timeDelta = System.DateTime.Now - startTime;
                
                //проверка принятого значения
                switch (buffer)
                {
                    #region проверка ENDa
                    // END with collected data closes the frame and returns it; END with nothing
                    // collected opens a frame, so a leading END or several ENDs in a row are
                    // simply skipped.
                    case code.END:
                        {
                            if (arrayData.Count > 0)
                            {
                                byte[] t = new byte[arrayData.Count];
                                for (int i = 0; i < t.Length; i++)
                                {
                                    t[i] = System.Convert.ToByte(arrayData[i]);
                                }
                                return t;
                            }
                            else
                            {
                                startSession = true;
                                break;
                            }
                        }
                    #endregion
                    #region проверка escape
                    case code.ESC:
                        {
                            // Before the first END an ESC is only counted, and the next byte is
                            // then handled as an ordinary byte.
                            if (!startSession)
                            {
                                shipCont++;
                                break;
                            }
                            try
                            {
                                buffer = lowlevel.RecvData();
                            }
                            catch (Exception ex)
                            {
                                
                                throw (ex);
                            }
                            // A byte after ESC that is neither ESC_END nor ESC_ESC is stored as it
                            // was received.
                            switch (buffer)
                            {
                                case code.ESC_END:
                                    {
                                        buffer = code.END;
                                        break;
                                    }
                                case code.ESC_ESC:
                                    {
                                        buffer = code.ESC;
                                        break;
                                    }
                            }
                            arrayData.Add(buffer);
                            break;
                        }
                    #endregion
                    #region все остальное
                    default:
                        {
                            // Data bytes are kept only inside a frame; earlier ones are counted
                            // and dropped.
                            if (!startSession)
                            {
                                shipCont++;
                                break;
                            }
                            else arrayData.Add(buffer);
                            break;
                        }
                    #endregion
       
                }
                // One hundred discarded bytes before any frame starts end the read with error 1.4.
                if (shipCont == 100)
                {
                    throw new Exception("SLIP: Приняты некорректные данные (код ошибки: 1.4)");
                }
            }
        }
    }

    /// <summary>
    /// Класс для работы с портом
    /// </summary>
    public class level1_port
    {
        /// <summary>
        /// Порт
        /// </summary>
        private comPortlib.сomPort port = new сomPort();
        /// <summary>
        /// Номер порта
        /// </summary>
        private int portNum;
        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="_portNum">Номер порта на локальном секторе</param>
        public void Init(int _portNum)
        {
            // Only stores the number; the port is opened with it on first use.
            portNum = _portNum;
        }

        /// <summary>
        /// Закрывает порт
        /// </summary>
        public void ClosePort()
        {
            // The port is closed only if open, so repeated close calls do nothing more.
            if (port.IsOpen)
            {
                port.Close();
            }
        }

        /// <summary>
        /// Функция, устанавливающая соединение с портом
        /// </summary>
        /// <returns></returns>
        private bool Connect()
        {
            // Opens the port fresh with fixed settings; every read, send and flush calls this when
            // the port is not open.
            try
            {
                // An open port is closed first so the settings below take effect on the new open.
                if(port.IsOpen) port.Close();

                // устанавливает настройки порта
                port.PortNum = portNum;
                // 115200 baud with 8 data bits; the stop-bit, parity and timeout values are handed
                // to comPortlib as they stand.
                port.BaudRate = 115200;
                port.StopBits = 0;
                port.Parity = 0;
                port.ByteSize = 8;
                port.ReadTimeout = 5;
                port.Open();
            }
            catch
            {
                // On any failure while opening, the port is closed and error 1.1 is raised.
                port.Close();
                throw new Exception("PORT: Ошибка соединения (код ошибки: 1.1)");
            }
            return true;
        }

        /// <summary>
        /// перезагрузка порта
        /// </summary>
        public void ResetPort()
        {
            // Closes the port and opens it again at once with the same settings.
            port.Close();
            Connect();
        }

        /// <summary>
        /// Освобождает входной буфер порта
        /// </summary>
        public void FreePortBuffer()
        {
            
            // Opens the port if needed, then reads single bytes until a read returns none.
            if (!port.IsOpen) Connect();
             
            
                try
                {
                    byte[] bufferUnsigned;
                    do
                    {
                        bufferUnsigned = port.Read(1);
                    } while (bufferUnsigned.Length > 0);
                }
                catch (Exception ex)
                {

                    throw (ex);
                }
        }

        /// <summary>
        /// Отправляет данные
        /// </summary>
        /// <param name="sendBuffer"></param>
        /// <returns></returns>
        public bool SendData(byte[] sendBuffer)
        {
            // A closed port is opened before sending.
            if (!port.IsOpen) Connect();
            try
            {
                port.Write(sendBuffer);
            }
            catch
            {
                // A failed write resets the port before error 1.2 is raised, so the next call
                // starts on a freshly opened port.
                ResetPort();
                throw new Exception("PORT: Ошибка отправки данных (код ошибки: 1.2)");
            }
            return true;
        }

        /// <summary>
        /// Приема данных
        /// </summary>
        /// <returns></returns>
        public byte RecvData()
        {
            // Counts consecutive empty reads within one call; it starts at zero on every call.
            int contError;          //кол-во ошибок при приеме данных
            
            byte[] buffer;        //буффер TRANSfer
            byte bufferBack;

            try
            {

                contError = 0;
                while (true)
                {
                    // The port is reopened here if an earlier failure closed it.
                    if (!port.IsOpen) Connect();
                    buffer = port.Read(1);
                    // A read that returns no bytes counts as one empty attempt; the first byte
                    // received ends the loop.
                    if (buffer.Length > 0)
                    {
                        bufferBack = buffer[0];
                        break;
                    }
                    else
                    {
                        contError++;
                        // After 120 empty reads in a row the port is reset and error 1.3 is
                        // raised.
                        if (contError == 120 )
                        {
                            
                            ResetPort();
                            throw new Exception("PORT: Ошибка приема данных, таймаут истек (код ошибки: 1.3)");
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Any failure, including that timeout, resets the port before the exception is
                // rethrown.
                ResetPort();
                throw (ex);
            }
            return bufferBack;
        }
    }

    /// <summary>
    /// Класс для распознавания контрольных сумм
    /// </summary>
    public class Crc16
    {
        /// <summary>
        /// Feedback value used when building the table; the table processes each byte lowest bit
        /// first.
        /// </summary>
        private const ushort polynomial = 0xA001;
        /// <summary>
        /// Lookup of the CRC effect of each possible byte value; the constructor fills it.
        /// </summary>
        private ushort[] table = new ushort[256];

        /// <summary>
        /// Table-driven CRC starting at 0 with no final XOR: for each byte the low byte of the
        /// running value is XORed with the data byte to pick a table entry, and the value shifts
        /// right by 8.
        /// </summary>
        public ushort ComputeChecksum(byte[] bytes)
        {
            ushort crc = 0;
            for (int i = 0; i < bytes.Length; ++i)
            {
                // Only the low 8 bits of crc ^ byte survive the cast, giving an index in 0..255.
                byte index = (byte)(crc ^ bytes[i]);
                crc = (ushort)((crc >> 8) ^ table[index]);
            }
            return crc;
        }

        /// <summary>
        /// Returns the checksum as two bytes, high byte first: 0x1234 becomes {0x12, 0x34}, the
        /// order PackGenerate writes and RecvPack reads.
        /// </summary>
        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            ushort crc = ComputeChecksum(bytes);
            byte[] buf = new byte[2];
            buf[0] = (byte)(crc >> 8);
            buf[1] = (byte)(crc & 255);
            return buf;
        }

        /// <summary>
        /// Fills each of the 256 entries by running eight shift steps on the byte value, XORing in
        /// the polynomial whenever the low bit of value ^ temp is 1.
        /// </summary>
        public Crc16()
        {
            ushort value;
            ushort temp;
            for (ushort i = 0; i < table.Length; ++i)
            {
                value = 0;
                temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    // Value and the remaining data bits are compared at their lowest bit; a
                    // mismatch applies the polynomial after the shift.
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (ushort)((value >> 1) ^ polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    // The next data bit moves into bit 0 for the following step.
                    temp >>= 1;
                }
                table[i] = value;
            }
        }
    }
}
