/*
 * Turns the scripts held in a DataBase into C source. MakeCode writes every ccpScript's text
 * verbatim into one src.c, then one if/else block for each enabled Script. MakeIF builds each
 * condition from the script's enabled if-operators, and MakeAction writes one C statement for each
 * enabled then- or else-operator. Both resolve operands the same way and hand them to small
 * builders that return C fragments: pGetNodeVar/pSetNodeVar for device fields, pInts/pFloats for
 * variables, pGetTimer/pSetTimer for timers, and pTimeCmp, pReceiveSMS and pSendSMS calls. Setter
 * fragments stay open for the caller to finish, and MakeCode catches every exception, keeping its
 * message in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DataLib;

namespace CodeGenerator
{
    /// <summary>
    /// Holds no instance state: every member is static, and ErrorMessage is the only field, shared
    /// by all callers of MakeCode.
    /// </summary>
    public class Generator
    {
        /// <summary>
        /// Spells a string as four uppercase hex digits for each UTF-16 code unit, high digit
        /// first, so 'A' (0x0041) gives "0041" and "AB" gives "00410042". Message texts pass
        /// through here before they go between quotes in the SMS calls, so that literal in the
        /// generated C holds only the characters 0-9 and A-F, whatever the message contains.
        /// </summary>
        private static string GetUnicodeString(string theUtf8String)
        {
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
            System.Text.Encoding utf16 = System.Text.Encoding.Unicode;
            // The text goes to UTF-8 bytes and is then re-encoded to UTF-16 little-endian bytes
            // and decoded back to chars. For well-formed input this yields the input's own UTF-16
            // code units. A character outside the Basic Multilingual Plane becomes two surrogate
            // units and therefore eight hex digits.
            byte[] bytes = utf8.GetBytes(theUtf8String);
            byte[] unicodeBytes = Encoding.Convert(utf8, utf16, bytes);
            // The array is sized with GetCharCount over the same byte range, so GetChars fills it
            // exactly and no trailing empty chars reach the loop.
            char[] utf16Chars = new char[utf16.GetCharCount(unicodeBytes, 0, unicodeBytes.Length)];
            utf16.GetChars(unicodeBytes, 0, unicodeBytes.Length, utf16Chars, 0);
            string retStr = "";
            // An empty input runs the loop zero times and returns the empty string.
            for(int i = 0; i < utf16Chars.Length; i++)
			{
                // j counts down from 3, so the shifts are 12, 8, 4 and 0 bits and the most
                // significant nibble is written first. Tracing 0x042F gives the nibbles 0, 4, 2
                // and F, so the output is "042F".
                for (int j = 3; j >= 0; j--)
                {
                    // The mask keeps one nibble, 0 to 15. A char is 16 bits wide, so j=3 already
                    // reaches its top nibble and nothing is dropped.
                    int tail = (utf16Chars[i] >> (j * 4))&0x0000000F;
                    // Nibbles 10 to 15 become the uppercase letters A to F. The default case
                    // covers 0 to 9, where Convert.ToString gives a single decimal digit that
                    // equals the hex digit.
                    switch (tail)
                    {
                        case 10:
                            retStr += "A";
                            break;
                        case 11:
                            retStr += "B";
                            break;
                        case 12:
                            retStr += "C";
                            break;
                        case 13:
                            retStr += "D";
                            break;
                        case 14:
                            retStr += "E";
                            break;
                        case 15:
                            retStr += "F";
                            break;
                        default:
                            retStr += Convert.ToString(tail);
                            break;
                    }
                }
            }
            return retStr;
        }

        /// <summary>
        /// Returns a C rvalue that reads one device field, "pGetNodeVar(device,field)". The field's
        /// linear scaling is appended unless it is the identity. It is used on both sides of
        /// conditions, as an action's right value, as the read-back in add and subtract formulas,
        /// and as a pTimeCmp argument.
        /// </summary>
        private static string GettingDeviceValueCode(int DeviceAddress, DeviceField Field)
        {
            string CodeString = "";
            CodeString += "pGetNodeVar(";
            CodeString += Convert.ToString(DeviceAddress);
            CodeString += ",";
            CodeString += Convert.ToString(Field.Address);
            CodeString += ")";
            // With A=1 and B=0 the raw read is returned as it is. Otherwise, device 3, field 7
            // with A=0.5 and B=-2 gives "pGetNodeVar(3,7)*(0.5)+-2", and "+-2" is still valid C.
            if (Field.A != 1 || Field.B != 0)
            {
                CodeString += "*(";
                // Convert.ToString follows the current culture, which may write a decimal comma.
                // Swapping the comma for a dot keeps the number a valid C literal, so "0,5"
                // becomes "0.5".
                CodeString += Convert.ToString(Field.A).Replace(",", ".");
                CodeString += ")+";
                CodeString += Convert.ToString(Field.B).Replace(",", ".");
            }
            return CodeString;
        }

        /// <summary>
        /// Returns the unfinished call "pSetNodeVar(device,field," for an action target. MakeAction
        /// appends the value and then the closing ")", because the target is a Device. Device 2,
        /// field 4 set to 10 ends up as "pSetNodeVar(2,4,10);".
        /// </summary>
        private static string SettingDeviceValueCode(int DeviceAddress, int FieldAddress)
        {
            string CodeString = "";
            CodeString += "pSetNodeVar(";
            CodeString += Convert.ToString(DeviceAddress);
            CodeString += ",";
            CodeString += Convert.ToString(FieldAddress);
            CodeString += ",";
            return CodeString;
        }

        /// <summary>
        /// Reads a timer slot as "pGetTimer(n)". Wherever an SMS comparison or SMS parameter
        /// involves a timer, MakeIF and MakeAction pair it with the int temp slot.
        /// </summary>
        private static string GettingTimerValueCode(int Address)
        {
            string CodeString = "";
            CodeString += "pGetTimer(";
            CodeString += Convert.ToString(Address);
            CodeString += ")";
            return CodeString;
        }

        /// <summary>
        /// Leaves "pSetTimer(n," open. MakeAction closes it because the resolved left operand is a
        /// DelayTimer, so slot 1 set to 30 gives "pSetTimer(1,30);".
        /// </summary>
        private static string SettingTimerValueCode(int Address)
        {
            string CodeString = "";
            CodeString += "pSetTimer(";
            CodeString += Convert.ToString(Address);
            CodeString += ",";
            return CodeString;
        }

        /// <summary>
        /// Variables live in flat C arrays by type. Int variables index pInts and float variables
        /// index pFloats by SlotAddress, so int slot 4 reads "pInts[4]".
        /// </summary>
        private static string GettingIntVarValueCode(int Address)
        {
            string CodeString = "";
            CodeString += "pInts[";
            CodeString += Convert.ToString(Address);
            CodeString += "]";
            return CodeString;
        }

        /// <summary>
        /// Unlike the device and timer setters, the array setters end with "=" and leave no
        /// parenthesis open. That is why MakeAction closes only Device and DelayTimer targets. Int
        /// slot 4 set to 7 becomes "pInts[4]=7;".
        /// </summary>
        private static string SettingIntVarValueCode(int Address)
        {
            string CodeString = "";
            CodeString += "pInts[";
            CodeString += Convert.ToString(Address);
            CodeString += "]=";
            return CodeString;
        }

        /// <summary>
        /// Float counterpart of GettingIntVarValueCode: it indexes pFloats by SlotAddress, so slot
        /// 2 reads "pFloats[2]".
        /// </summary>
        private static string GettingFltVarValueCode(int Address)
        {
            string CodeString = "";
            CodeString += "pFloats[";
            CodeString += Convert.ToString(Address);
            CodeString += "]";
            return CodeString;
        }

        /// <summary>
        /// Float counterpart of SettingIntVarValueCode. Slot 2 set to 1.5 becomes
        /// "pFloats[2]=1.5;".
        /// </summary>
        private static string SettingFltVarValueCode(int Address)
        {
            string CodeString = "";
            CodeString += "pFloats[";
            CodeString += Convert.ToString(Address);
            CodeString += "]=";
            return CodeString;
        }

        /// <summary>
        /// Builds "pTimeCmp(day,month,year,hour,minute,second,dayOfWeek,op) == 0" from the string
        /// fields of datetime, in that fixed argument order. Each field is either literal text or a
        /// C expression made by the getter builders, and it is pasted in without checks.
        /// </summary>
        private static string TimeCompareCode(SpiderDateTime datetime, int operation)
        {
            string CodeString = "";

            CodeString += "pTimeCmp(";
            // A field equal to "-1" is written as 0xFF. Any other text, expressions included, goes
            // in unchanged. For example, Day "5" with every other field "-1" and operation 1 gives
            // "pTimeCmp(5,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,1) == 0".
            if (datetime.Day != "-1")
                CodeString += datetime.Day;
            else
                CodeString += "0xFF";
            CodeString += ",";
            if (datetime.Month != "-1")
                CodeString += datetime.Month;
            else
                CodeString += "0xFF";
            CodeString += ",";
            if (datetime.Year != "-1")
                CodeString += datetime.Year;
            else
                CodeString += "0xFF";
            CodeString += ",";
            if (datetime.Hour != "-1")
                CodeString += datetime.Hour;
            else
                CodeString += "0xFF";
            CodeString += ",";
            if (datetime.Minute != "-1")
                CodeString += datetime.Minute;
            else
                CodeString += "0xFF";
            CodeString += ",";
            if (datetime.Second != "-1")
                CodeString += datetime.Second;
            else
                CodeString += "0xFF";
            CodeString += ",";
            if (datetime.DayOfWeek != "-1")
                CodeString += datetime.DayOfWeek;
            else
                CodeString += "0xFF";
            CodeString += ",";
            // operation is the code from 1 to 4 that MakeIF derives from the sign word, or 0 when
            // the sign matched none of the four.
            CodeString += Convert.ToString(operation);
            CodeString += ") == 0";

            return CodeString;
        }

        /// <summary>
        /// Compares the whole key, high register first. For "равно" the result is
        /// "(pKeyH == H &amp;&amp; pKeyL == L)". Any other sign holds when the high halves compare
        /// so, or when they are equal and the low halves do: "(pKeyH &gt; H || pKeyH == H &amp;&amp;
        /// pKeyL &gt; L)".
        /// </summary>
        private static string KeyCompareCode(Key key, string operation)
        {
            string CodeString = "";

            // In C, && binds tighter than ||, so the ordered form needs no inner parentheses. With
            // RegH 1, RegL 2 and "меньше" the result is "(pKeyH < 1 || pKeyH == 1 && pKeyL < 2)".
            CodeString += "(pKeyH " + GetIfOperationSign(operation) + " " + Convert.ToString(key.RegH);
            // Only "==" takes the plain conjunction. The ordered form also gives the right meaning
            // for "!=": the keys differ when the high halves differ, or when those match and the
            // low halves differ.
            CodeString += GetIfOperationSign(operation) == "==" ? " && " : " || pKeyH == " + Convert.ToString(key.RegH) + " && ";
            CodeString += "pKeyL " + GetIfOperationSign(operation) + " " + Convert.ToString(key.RegL) + ")";
            return CodeString;
        }

        /// <summary>
        /// Returns a C condition that holds when pReceiveSMS returns 0 for the given phone and
        /// message. The phone number goes between quotes unchanged, while the message is
        /// hex-encoded by GetUnicodeString. The addresses of index 0 of pTmpInt and pTmpFlt are
        /// passed along; these are the slots MakeIF compares and MakeAction's "Вх.СМС параметр"
        /// reads.
        /// </summary>
        private static string SmsIfReceiveCode(string Message, string Phone)
        {
            string CodeString = "";
            CodeString += "pReceiveSMS(\"" + Phone + "\", \"" + GetUnicodeString(Message) + "\", " + "&pTmpInt[0], &pTmpFlt[0]) == 0";
            return CodeString;
        }

        /// <summary>
        /// Emits a complete pSendSMS statement that ends in its own ";\r\n". Index 1 of the temp
        /// arrays carries the outgoing parameter. MakeAction first writes "pTmpInt[1] = ...;" or
        /// "pTmpFlt[1] = ...;", and isIntParam must match that choice so the call passes the slot
        /// just filled and NULL for the other.
        /// </summary>
        private static string SmsSendCode(string Message, string Phone, bool isIntParam)
        {
            string CodeString = "";
            CodeString += "pSendSMS(\"" + Phone + "\", \"" + GetUnicodeString(Message) + "\", ";
            if(isIntParam)
                CodeString += "&pTmpInt[1], NULL);\r\n";
            else
                CodeString += "NULL, &pTmpFlt[1]);\r\n";
            return CodeString;
        }

        /// <summary>
        /// Sends with both parameter pointers NULL. The statement ends at ";" with no line break,
        /// and MakeAction returns straight after writing it.
        /// </summary>
        private static string SmsSendEmptyCode(string Message, string Phone)
        {
            string CodeString = "";
            CodeString += "pSendSMS(\"" + Phone + "\", \"" + GetUnicodeString(Message) + "\", NULL, NULL);";
            return CodeString;
        }

        /// <summary>
        /// Maps a sign word to its C comparison operator. Each plain word and its "параметр ..."
        /// form give the same operator, so "больше" and "параметр больше" both give "&gt;". Any
        /// other text returns null, which string concatenation and StreamWriter.Write both render
        /// as nothing.
        /// </summary>
        private static string GetIfOperationSign(string operation)
        {
            switch (operation)
            { 
                case "равно":
                case "параметр равен":
                    return "==";
                case "не равно":
                case "параметр не равен":
                    return "!=";
                case "больше":
                case "параметр больше":
                    return ">";
                case "меньше":
                case "параметр меньше":
                    return "<";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Writes "if(" and the condition for one script, ending with the if's closing parenthesis.
        /// Each enabled operator becomes one parenthesised term, joined by " &amp;&amp; " under
        /// LogicType.Conjunction and " || " otherwise. The last term ends with "))", which closes
        /// both that term and the if. Two terms trace as "if(" "(" "pInts[0]" "==" "5" ")
        /// &amp;&amp; " "(" "pFloats[1]" "&gt;" "2.5" "))", giving "if((pInts[0]==5) &amp;&amp;
        /// (pFloats[1]&gt;2.5))".
        /// </summary>
        private static void MakeIF(StreamWriter stream,Script script, DataBase dataset)
        {
            // Disabled operators are filtered out first. The last-term tests below compare against
            // the last element of this list; comparing against the last entry of script.ifArray
            // would miss the final "))" whenever that entry is disabled.
            List<Operator> opers = new List<Operator>();
            foreach (Operator Oper in script.ifArray)
            {
                if (!Oper.Enabled) continue;
                opers.Add(Oper);
            }
            stream.Write("if(");
            // With no enabled operators the condition is "if(1)", so the then-block runs
            // unconditionally, and the foreach below has nothing to do.
            if (opers.Count == 0)
            {
                stream.Write("1)");
            }
            foreach (Operator Oper in opers)
            {
                // LeftOperand1 is looked up by name in the DataBase. When nothing is found the raw
                // operand is kept, and this is how category words such as "Переменная", "Таймер",
                // "Значение", "ИК-команда", "Ключ/СМС" and "Дата/Время" reach the string dispatch
                // below.
                object leftObj1 = dataset.GetObjectByName(Oper.LeftOperand1 as string);
                if (leftObj1 == null) leftObj1 = Oper.LeftOperand1;
                object leftObj2 = null;
                // For a Device, LeftOperand2 is matched by name against the fields of the device's
                // type, and the first match wins. Otherwise it is looked up in the DataBase, and
                // the branches below expect a Variable, DelayTimer, IRCommand, SMS, Key or
                // SpiderDateTime to come back.
                if (leftObj1 is Device)
                    foreach (DeviceField field in (leftObj1 as Device).Type.Fields)
                    {
                        if (Oper.LeftOperand2 as string == field.Name)
                        {
                            leftObj2 = field;
                            break;
                        }
                    }
                else
                    leftObj2 = dataset.GetObjectByName(Oper.LeftOperand2 as string);
                // When neither lookup finds anything the raw operand stays. That is how literal
                // numbers for "Значение" and markers such as "Ключ" arrive.
                if (leftObj2 == null) leftObj2 = Oper.LeftOperand2;
                // The right pair resolves exactly like the left pair. MakeAction repeats the same
                // resolution, so a change to one copy belongs in all of them.
                object rightObj1 = dataset.GetObjectByName(Oper.RightOperand1 as string);
                if (rightObj1 == null) rightObj1 = Oper.RightOperand1;
                object rightObj2 = null;
                if (rightObj1 is Device)
                    foreach (DeviceField field in (rightObj1 as Device).Type.Fields)
                    {
                        if (Oper.RightOperand2 as string == field.Name)
                        {
                            rightObj2 = field;
                            break;
                        }
                    }
                else
                    rightObj2 = dataset.GetObjectByName(Oper.RightOperand2 as string);
                if (rightObj2 == null) rightObj2 = Oper.RightOperand2;

                //leftObj
                stream.Write("(");
                if (leftObj1 is Device)
                {
                    // Device values are read with the field's scaling. Device 1, field 5 with A=2
                    // and B=0 reads "pGetNodeVar(1,5)*(2)+0".
                    stream.Write(GettingDeviceValueCode((leftObj1 as Device).Address, leftObj2 as DeviceField));                    
                }
                else if (leftObj1 is string)
                {
                    // Int variables read from pInts and float variables from pFloats by
                    // SlotAddress. A DataType that is neither of these writes nothing for this
                    // operand.
                    if (leftObj1 as string == "Переменная")
                    {
                        if ((leftObj2 as Variable).DataType == VariableDataType.Int)
                            stream.Write(GettingIntVarValueCode((leftObj2 as Variable).SlotAddress));
                        else if ((leftObj2 as Variable).DataType == VariableDataType.Float)
                            stream.Write(GettingFltVarValueCode((leftObj2 as Variable).SlotAddress));
                    }
                    else if (leftObj1 as string == "Таймер")
                    {
                        stream.Write(GettingTimerValueCode((leftObj2 as DelayTimer).SlotAddress));
                    }
                    else if (leftObj1 as string == "ИК-команда")
                    {
                        // An IR command contributes its Address value directly, written through
                        // the StreamWriter.Write overload that matches its type.
                        stream.Write((leftObj2 as IRCommand).Address);
                    }
                    else if (leftObj1 as string == "Значение")
                    {
                        // A literal is written as typed, except that a decimal comma becomes a
                        // dot, so "2,5" is written as "2.5".
                        leftObj2 = (leftObj2 as string).Replace(",", ".");
                        stream.Write(leftObj2 as string);
                    }
                    else if (leftObj1 as string == "Ключ/СМС")
                    {
                        // The "Ключ" form needs a Key on the right and writes a whole key
                        // comparison through KeyCompareCode. Anything else throws, and MakeCode
                        // turns that exception into a false result with its message in
                        // ErrorMessage.
                        if (leftObj2 as string == "Ключ")
                        {
                            if (rightObj2 is Key)
                            {
                                stream.Write(KeyCompareCode(rightObj2 as Key, Oper.SignOperation));
                            }
                            else
                            {
                                throw new Exception("Тип данных не соответствует аргументу. Попытка сравнить ключ с левым значением");
                            }
                            // This branch skips the shared sign and right-side code with continue,
                            // so it writes its own separator. The same separator logic is repeated
                            // in every such branch, and all copies must change together.
                            if (Oper != opers[opers.Count - 1])
                            {
                                if (script.LogicType == LogicType.Conjunction)
                                    stream.Write(") && ");
                                else
                                    stream.Write(") || ");
                            }
                            else
                                stream.Write("))");
                            continue;
                        }                       
                        else if (leftObj2 is SMS)
                        {
                            // "получена" writes only the receive test. Any other sign also
                            // compares the received parameter, as "(receive && pTmpInt[0]op
                            // right)" or with pTmpFlt[0].
                            if (Oper.SignOperation == "получена")
                            {
                                stream.Write(SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                            }
                            else
                            {
                                // The temp slot compared follows the type of the right operand.
                                // Int fields, int variables, timers, integral literals and IR
                                // commands use pTmpInt[0]; other field types, float variables and
                                // fractional literals use pTmpFlt[0].
                                if (rightObj1 is Device)
                                {
                                    // An Int field is compared against the int slot, and every
                                    // other field type against the float slot.
                                    if ((rightObj2 as DeviceField).DataType == FieldDataType.Int)
                                    {
                                        // The "(" opened here is closed after the right value,
                                        // inside the term's own parenthesis. As the last term this
                                        // yields "if(((pReceiveSMS(...) == 0 &&
                                        // pTmpInt[0]==pGetNodeVar(2,4))))", assuming identity
                                        // scaling, with every parenthesis balanced.
                                        stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                        stream.Write(" && pTmpInt[0]" + GetIfOperationSign(Oper.SignOperation));
                                    }
                                    else
                                    {
                                        stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                        stream.Write(" && pTmpFlt[0]" + GetIfOperationSign(Oper.SignOperation));
                                    }
                                    stream.Write(GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField));
                                    stream.Write(")");
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                            stream.Write(" && pTmpInt[0]"+ GetIfOperationSign(Oper.SignOperation));
                                            stream.Write(GettingIntVarValueCode((rightObj2 as Variable).SlotAddress));
                                            stream.Write(")");
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                            stream.Write(" && pTmpFlt[0]" + GetIfOperationSign(Oper.SignOperation));
                                            stream.Write(GettingFltVarValueCode((rightObj2 as Variable).SlotAddress));
                                            stream.Write(")");
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                        stream.Write(" && pTmpInt[0]" + GetIfOperationSign(Oper.SignOperation));
                                        stream.Write(GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress));
                                        stream.Write(")");
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        if (Convert.ToDouble((rightObj2 as string)) % 1 == 0)
                                        {
                                            stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                            stream.Write(" && pTmpInt[0]" + GetIfOperationSign(Oper.SignOperation));
                                            // An integral double converts exactly, so a value such
                                            // as 4.0 is written as "4". A value outside the int
                                            // range makes Convert.ToInt32 throw OverflowException.
                                            stream.Write(Convert.ToInt32(Convert.ToDouble((rightObj2 as string))));
                                        }
                                        else
                                        {
                                            stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                            stream.Write(" && pTmpFlt[0]" + GetIfOperationSign(Oper.SignOperation));
                                            stream.Write((rightObj2 as string).Replace(",","."));
                                        }
                                        stream.Write(")");
                                    }
                                    else if (rightObj1 as string == "ИК-команда")
                                    {
                                        stream.Write("(" + SmsIfReceiveCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                                        stream.Write(" && pTmpInt[0]" + GetIfOperationSign(Oper.SignOperation));
                                        stream.Write((rightObj2 as IRCommand).Address);
                                        stream.Write(")");
                                    }
                                }
                            }
                        }
                        // Shared separator for the SMS path and for any "Ключ/СМС" operand other
                        // than "Ключ", which has already written its own and continued.
                        if (Oper != opers[opers.Count - 1])
                        {
                            if (script.LogicType == LogicType.Conjunction)
                                stream.Write(") && ");
                            else
                                stream.Write(") || ");
                        }
                        else
                            stream.Write("))");
                        continue;
                    }
                    else if (leftObj1 as string == "Дата/Время")
                    {
                        // Starts from a fresh SpiderDateTime. "Дата" and "Время" replace it with
                        // the SpiderDateTime resolved on the right. Each single-part case fills
                        // one field and leaves the others as a new instance holds them.
                        SpiderDateTime datetime = new SpiderDateTime();
                        switch (leftObj2 as string)
                        {
                            case "Дата":
                                // If the right operand did not resolve to a SpiderDateTime, the
                                // fresh instance is compared unchanged.
                                if (rightObj2 is SpiderDateTime)
                                {
                                    datetime = (rightObj2 as SpiderDateTime);
                                }
                                break;
                            case "Время":
                                if (rightObj2 is SpiderDateTime)
                                {
                                    datetime = (rightObj2 as SpiderDateTime);
                                }
                                break;
                            case"День":
                                if (rightObj1 is Device)
                                {
                                    // Every single-part case has this same shape: a device field,
                                    // variable, timer or literal on the right becomes the text of
                                    // one field. "День" against int variable slot 3 sets Day to
                                    // "pInts[3]", which TimeCompareCode then pastes in as the
                                    // first argument.
                                    datetime.Day = GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField);
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            datetime.Day = GettingIntVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            datetime.Day = GettingFltVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        datetime.Day = GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress);
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        // Literal text has its decimal comma replaced before it is
                                        // stored in the field.
                                        rightObj2 = (rightObj2 as string).Replace(",",".");
                                        datetime.Day = (rightObj2 as string);
                                    }
                                }
                                break;
                            case "Месяц":
                                if (rightObj1 is Device)
                                {
                                    datetime.Month = GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField);
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            datetime.Month = GettingIntVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            datetime.Month = GettingFltVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        datetime.Month = GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress);
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        rightObj2 = (rightObj2 as string).Replace(",", ".");
                                        datetime.Month = (rightObj2 as string);
                                    }
                                }
                                break;
                            case "Год":
                                if (rightObj1 is Device)
                                {
                                    datetime.Year = GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField);
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            datetime.Year = GettingIntVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            datetime.Year = GettingFltVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        datetime.Year = GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress);
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        rightObj2 = (rightObj2 as string).Replace(",", ".");
                                        datetime.Year = (rightObj2 as string);
                                    }
                                }
                                break;
                            case "Часы":
                                if (rightObj1 is Device)
                                {
                                    datetime.Hour = GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField);
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            datetime.Hour = GettingIntVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            datetime.Hour = GettingFltVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        datetime.Hour = GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress);
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        rightObj2 = (rightObj2 as string).Replace(",", ".");
                                        datetime.Hour = (rightObj2 as string);
                                    }
                                }
                                break;
                            case "Минуты":
                                if (rightObj1 is Device)
                                {
                                    datetime.Minute = GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField);
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            datetime.Minute = GettingIntVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            datetime.Minute = GettingFltVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        datetime.Minute = GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress);
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        rightObj2 = (rightObj2 as string).Replace(",", ".");
                                        datetime.Minute = (rightObj2 as string);
                                    }
                                }
                                break; 
                            case "Секунды":
                                if (rightObj1 is Device)
                                {
                                    datetime.Second = GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField);
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            datetime.Second = GettingIntVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            datetime.Second = GettingFltVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        datetime.Second = GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress);
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        rightObj2 = (rightObj2 as string).Replace(",", ".");
                                        datetime.Second = (rightObj2 as string);
                                    }
                                }
                                break;
                            case "День недели":
                                if (rightObj1 is Device)
                                {
                                    datetime.DayOfWeek = GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField);
                                }
                                else if (rightObj1 is string)
                                {
                                    if (rightObj1 as string == "Переменная")
                                    {
                                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                        {
                                            datetime.DayOfWeek = GettingIntVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                        {
                                            datetime.DayOfWeek = GettingFltVarValueCode((rightObj2 as Variable).SlotAddress);
                                        }
                                    }
                                    else if (rightObj1 as string == "Таймер")
                                    {
                                        datetime.DayOfWeek = GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress);
                                    }
                                    else if (rightObj1 as string == "Значение")
                                    {
                                        rightObj2 = (rightObj2 as string).Replace(",", ".");
                                        datetime.DayOfWeek = (rightObj2 as string);
                                    }
                                }
                                break;
                        }
                        // Only the four plain sign words map to the codes 1 to 4 for pTimeCmp. The
                        // "параметр ..." forms and any other text leave 0.
                        int operation = 0;
                        switch (Oper.SignOperation)
                        {
                            case "равно":
                                operation = 1;
                                break;
                            case "не равно":
                                operation = 2;
                                break;
                            case "больше":
                                operation = 3;
                                break;
                            case "меньше":
                                operation = 4;
                                break;
                        }
                        // The time test is the whole term, so this branch writes its separator
                        // itself and continues past the generic sign code.
                        stream.Write(TimeCompareCode(datetime, operation));
                        // Unlike the other separators, this one checks for Disjunction explicitly. A
                        // LogicType that is neither Conjunction nor Disjunction writes no separator between terms.
                        if (Oper != opers[opers.Count - 1])
                        {
                            if (script.LogicType == LogicType.Conjunction)
                                stream.Write(") && ");
                            else if (script.LogicType == LogicType.Disjunction)
                                stream.Write(") || ");
                        }
                        else
                            stream.Write("))");
                        continue;
                    }
                }

                //sign
                stream.Write(GetIfOperationSign(Oper.SignOperation));

                //rightObj
                if (rightObj1 is Device)
                {
                    // This is the right side of a plain comparison. It handles the same categories
                    // as the left side except "Ключ/СМС" and "Дата/Время". With identity scaling,
                    // device 1, field 5 ">" literal "30" gives "(pGetNodeVar(1,5)>30".
                    stream.Write(GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField));
                }
                else if (rightObj1 is string)
                {
                    if (rightObj1 as string == "Переменная")
                    {
                        if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                        {
                            stream.Write(GettingIntVarValueCode((rightObj2 as Variable).SlotAddress));
                        }
                        else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                        {
                            stream.Write(GettingFltVarValueCode((rightObj2 as Variable).SlotAddress));
                        }
                    }
                    else if (rightObj1 as string == "Таймер")
                    {
                        stream.Write(GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress));
                    }
                    else if (rightObj1 as string == "Значение")
                    {
                        // Comma to dot, as for literals on the left.
                        rightObj2 = (rightObj2 as string).Replace(",",".");
                        stream.Write(rightObj2 as string);
                    }
                    else if (rightObj1 as string == "ИК-команда")
                    {
                        stream.Write((rightObj2 as IRCommand).Address);
                    }
                }
                // Closes the term and joins it to the next. Only the last enabled operator writes
                // the "))" that also closes "if(".
                if (Oper != opers[opers.Count - 1])
                {
                    if (script.LogicType == LogicType.Conjunction)
                        stream.Write(") && ");
                    else
                        stream.Write(") || ");
                }
                else
                    stream.Write("))");
            }
        }

        /// <summary>
        /// Writes one C statement for an action operator. The left operand picks the target and
        /// writes the start of an assignment or setter call. An optional formula part repeats the
        /// target's current value followed by + or -, then the right operand supplies the value,
        /// ")" closes setter calls and ";\r\n" ends the statement. For int slot 3 with IsFormula,
        /// "прибавить" and literal 5 the output is "pInts[3]=pInts[3]+5;".
        /// </summary>
        private static void MakeAction(StreamWriter stream, Operator Oper, DataBase dataset)
        {
            
            // Operands resolve exactly as in MakeIF: lookup by name in the DataBase with fallback
            // to the raw operand, and device field names matched against the fields of the
            // device's type.
            object leftObj1 = dataset.GetObjectByName(Oper.LeftOperand1 as string);
            if (leftObj1 == null) leftObj1 = Oper.LeftOperand1;
            object leftObj2 = null;
            if (leftObj1 is Device)
                foreach (DeviceField field in (leftObj1 as Device).Type.Fields)
                {
                    if (Oper.LeftOperand2 as string == field.Name)
                    {
                        leftObj2 = field;
                        break;
                    }
                }
            else
                leftObj2 = dataset.GetObjectByName(Oper.LeftOperand2 as string);
            if (leftObj2 == null)
                leftObj2 = Oper.LeftOperand2;
            object rightObj1 = dataset.GetObjectByName(Oper.RightOperand1 as string);
            if (rightObj1 == null) rightObj1 = Oper.RightOperand1;
            object rightObj2 = null;
            if (rightObj1 is Device)
                foreach (DeviceField field in (rightObj1 as Device).Type.Fields)
                {
                    if (Oper.RightOperand2 as string == field.Name)
                    {
                        rightObj2 = field;
                        break;
                    }
                }
            else
                rightObj2 = dataset.GetObjectByName(Oper.RightOperand2 as string);
            if (rightObj2 == null)rightObj2 = Oper.RightOperand2;
                
            // The target prefix is "pSetNodeVar(a,f," for a device, "pInts[n]=" or "pFloats[n]="
            // for a variable, and "pSetTimer(n," for a timer. An SMS target writes complete
            // statements and returns, bypassing the rest of the method.
            if (leftObj1 is Device)
            {
                // If the device's type has no field of that name, leftObj2 stays the raw string
                // and the cast gives null. Reading Address then throws, and MakeCode reports that
                // as a failure.
                stream.Write(SettingDeviceValueCode((leftObj1 as Device).Address, (leftObj2 as DeviceField).Address));
            }
            else if (leftObj1 is string)
            {
                if (leftObj1 as string == "Переменная")
                {
                    if ((leftObj2 as Variable).DataType == VariableDataType.Int)
                        stream.Write(SettingIntVarValueCode((leftObj2 as Variable).SlotAddress));
                    else if ((leftObj2 as Variable).DataType == VariableDataType.Float)
                        stream.Write(SettingFltVarValueCode((leftObj2 as Variable).SlotAddress));
                }
                else if (leftObj1 as string == "Таймер")
                {
                    stream.Write(SettingTimerValueCode((leftObj2 as DelayTimer).SlotAddress));
                }
                else if (leftObj1 as string == "СМС")
                {
                    if (leftObj2 is SMS)
                    {
                        // "послать" sends with no parameter. Its statement is already complete, so
                        // the method returns before the trailing ";\r\n".
                        if (Oper.SignOperation == "послать")
                        {
                            stream.Write(SmsSendEmptyCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber));
                            return;
                        }
                        else if (Oper.SignOperation == "послать с параметром")
                        {
                            // Defaults to int. A device field whose type is neither Int nor Float
                            // keeps the int slot.
                            bool isIntParam = true;
                            // The parameter is first stored in index 1 of the temp arrays, and
                            // SmsSendCode then passes that slot. A float variable in slot 2 gives
                            // "pTmpFlt[1] = pFloats[2];" followed by the pSendSMS call with NULL,
                            // &pTmpFlt[1].
                            if (rightObj1 is Device)
                            {
                                if ((rightObj2 as DeviceField).DataType == FieldDataType.Int)
                                {
                                    isIntParam = true;
                                    stream.Write("pTmpInt[1] = ");
                                }
                                else if ((rightObj2 as DeviceField).DataType == FieldDataType.Float)
                                {
                                    isIntParam = false;
                                    stream.Write("pTmpFlt[1] = ");
                                }
                                stream.Write(GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField));
                            }
                            else if (rightObj1 is string)
                            {
                                if (rightObj1 as string == "Переменная")
                                {
                                    if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                                    {
                                        isIntParam = true;
                                        stream.Write("pTmpInt[1] = ");
                                        stream.Write(GettingIntVarValueCode((rightObj2 as Variable).SlotAddress));
                                    }
                                    else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                                    {
                                        isIntParam = false;
                                        stream.Write("pTmpFlt[1] = ");
                                        stream.Write(GettingFltVarValueCode((rightObj2 as Variable).SlotAddress));
                                    }
                                }
                                else if (rightObj1 as string == "Таймер")
                                {
                                    isIntParam = true;
                                    stream.Write("pTmpInt[1] = ");
                                    stream.Write(GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress));
                                }
                                else if (rightObj1 as string == "Значение")
                                {
                                    // Integral literals go to the int slot as a whole number, and
                                    // others go to the float slot as text. "7" writes "pTmpInt[1]
                                    // = 7", while 0.25 leaves 0.25 after % 1 and writes
                                    // "pTmpFlt[1] = 0.25" with any comma turned into a dot.
                                    double value = Convert.ToDouble((rightObj2 as string));
                                    value %= 1;
                                    if (value != 0)
                                    {
                                        isIntParam = false; 
                                        stream.Write("pTmpFlt[1] = ");
                                        stream.Write((rightObj2 as string).Replace(",", "."));
                                    }
                                    else
                                    {
                                        isIntParam = true;
                                        stream.Write("pTmpInt[1] = ");
                                        stream.Write(Convert.ToInt32(Convert.ToDouble((rightObj2 as string))));
                                    }
                                }
                                else if (rightObj1 as string == "ИК-команда")
                                {
                                    isIntParam = true;
                                    stream.Write("pTmpInt[1] = ");
                                    stream.Write((rightObj2 as IRCommand).Address);
                                }
                            }
                            // Ends the assignment to the temp slot before the send call, which
                            // carries its own ";\r\n".
                            stream.Write(";\r\n");
                            stream.Write(SmsSendCode((leftObj2 as SMS).Message, (leftObj2 as SMS).PhoneNumber, isIntParam));
                            return;
                        }
                    }
                }
            }

            // With IsFormula, "прибавить" or "вычесть" makes the assignment read-modify-write by
            // writing the target's current value and the operator before the right value. Any
            // other sign falls through to a plain assignment.
            if (Oper.IsFormula)
            {
                switch (Oper.SignOperation)
                {
                    case "прибавить":
                        if (leftObj1 is Device)
                        {
                            // A device target is read back through GettingDeviceValueCode, so the
                            // field's A and B scaling is part of the value read. With identity
                            // scaling, device 2, field 4 plus 1 gives
                            // "pSetNodeVar(2,4,pGetNodeVar(2,4)+1);".
                            stream.Write(GettingDeviceValueCode((leftObj1 as Device).Address, leftObj2 as DeviceField));
                        }
                        else if (leftObj1 is string)
                        {
                            if (leftObj1 as string == "Переменная")
                            {
                                if ((leftObj2 as Variable).DataType == VariableDataType.Int)
                                {
                                    stream.Write(GettingIntVarValueCode((leftObj2 as Variable).SlotAddress));
                                }
                                else if ((leftObj2 as Variable).DataType == VariableDataType.Float)
                                {
                                    stream.Write(GettingFltVarValueCode((leftObj2 as Variable).SlotAddress));
                                }
                            }
                            else if (leftObj1 as string == "Таймер")
                            {
                                stream.Write(GettingTimerValueCode((leftObj2 as DelayTimer).SlotAddress));
                            }
                        }
                        stream.Write("+");
                        break;
                    case "вычесть":
                        if (leftObj1 is Device)
                        {
                            stream.Write(GettingDeviceValueCode((leftObj1 as Device).Address, leftObj2 as DeviceField));
                        }
                        else if (leftObj1 is string)
                        {
                            if (leftObj1 as string == "Переменная")
                            {
                                if ((leftObj2 as Variable).DataType == VariableDataType.Int)
                                {
                                    stream.Write(GettingIntVarValueCode((leftObj2 as Variable).SlotAddress));
                                }
                                else if ((leftObj2 as Variable).DataType == VariableDataType.Float)
                                {
                                    stream.Write(GettingFltVarValueCode((leftObj2 as Variable).SlotAddress));
                                }
                            }
                            else if (leftObj1 as string == "Таймер")
                            {
                                stream.Write(GettingTimerValueCode((leftObj2 as DelayTimer).SlotAddress));
                            }
                        }
                        stream.Write("-");
                        break;

                }

            }
            // The right value handles the same categories as the right side of a condition, plus
            // "СМС" with "Вх.СМС параметр".
            if (rightObj1 is Device)
            {
                stream.Write(GettingDeviceValueCode((rightObj1 as Device).Address, rightObj2 as DeviceField));
            }
            else if (rightObj1 is string)
            {
                if (rightObj1 as string == "Переменная")
                {
                    if ((rightObj2 as Variable).DataType == VariableDataType.Int)
                    {
                        stream.Write(GettingIntVarValueCode((rightObj2 as Variable).SlotAddress));
                    }
                    else if ((rightObj2 as Variable).DataType == VariableDataType.Float)
                    {
                        stream.Write(GettingFltVarValueCode((rightObj2 as Variable).SlotAddress));
                    }
                }
                else if (rightObj1 as string == "Таймер")
                {
                    stream.Write(GettingTimerValueCode((rightObj2 as DelayTimer).SlotAddress));
                }
                else if (rightObj1 as string == "Значение")
                {
                    rightObj2 = (rightObj2 as string).Replace(",", ".");
                    stream.Write(rightObj2 as string);
                }
                else if (rightObj1 as string == "ИК-команда")
                {
                    stream.Write((rightObj2 as IRCommand).Address);
                }
                else if (rightObj1 as string == "СМС")
                {
                    // "Вх.СМС параметр" reads index 0 of the temp arrays, the slot
                    // SmsIfReceiveCode hands to pReceiveSMS. The slot's type follows the target,
                    // so int variable slot 1 gives "pInts[1]=pTmpInt[0];".
                    if (rightObj2 as string == "Вх.СМС параметр")
                    {
                        if (leftObj1 is Device)
                        {
                            // An Int field reads the int slot, and every other field type reads
                            // the float slot.
                            if ((leftObj2 as DeviceField).DataType == FieldDataType.Int)
                            {
                                stream.Write("pTmpInt[0]");
                            }
                            else
                            {
                                stream.Write("pTmpFlt[0]");
                            }
                        }
                        else if (leftObj1 is string)
                        {
                            if (leftObj1 as string == "Переменная")
                            {
                                if ((leftObj2 as Variable).DataType == VariableDataType.Int)
                                {
                                    stream.Write("pTmpInt[0]");
                                }
                                else if ((leftObj2 as Variable).DataType == VariableDataType.Float)
                                {
                                    stream.Write("pTmpFlt[0]");
                                }
                            }
                            else if (leftObj1 as string == "Таймер")
                            {
                                stream.Write("pTmpInt[0]");
                            }
                        }

                    }
                }
            }
            // Only the pSetNodeVar and pSetTimer prefixes leave a parenthesis open, because the
            // array targets end with "=". Timers are tested through leftObj2, since leftObj1 stays
            // the category string "Таймер".
            if (leftObj1 is Device || leftObj2 is DelayTimer)
            { 
                stream.Write(")");
            }
            // Every statement except the SMS sends, which returned earlier, ends here with a
            // semicolon and CRLF.
            stream.Write(";\r\n");
        }

        /// <summary>
        /// Why the last MakeCode call failed.
        /// </summary>
        public static string ErrorMessage;

        /// <summary>
        /// Generates the whole src.c under StartupPath\compiler\project\src and returns true on
        /// success. On any exception it closes the writer, stores the message in ErrorMessage and
        /// returns false. The file then keeps whatever had been written up to that point. A
        /// successful call does not clear ErrorMessage.
        /// </summary>
        public static bool MakeCode(DataBase dataset, string StartupPath)
        {
            StreamWriter stream = null;
            try
            {
                // The StreamWriter(string) constructor replaces an existing file. If the directory
                // does not exist the constructor throws, and the catch below returns false.
                stream = new StreamWriter(StartupPath + @"\compiler\project\src\src.c");
                // First pass: the text of every ccpScript is written verbatim, each followed by
                // CRLF, in the DataBase's enumeration order and ahead of all generated blocks.
                foreach (object item in dataset)
                {
                    if (item is ccpScript)
                    {
                        stream.Write((item as ccpScript).Text);
                        stream.Write("\r\n");
                    }
                }
                // Second pass: each enabled Script becomes "if(...)" from MakeIF, a braced
                // then-block of its enabled actions, and an optional else-block.
                foreach (object item in dataset)
                {
                    if (!(item is Script)) continue;
                    Script script = (Script)item;

                    // Disabled scripts produce no code at all.
                    if (!script.Enabled) continue;
                    MakeIF(stream, script, dataset);

                    // The then-block is written even when no then-operator is enabled, which gives
                    // an empty body.
                    stream.Write("\r\n{\r\n");
                    foreach (Operator Oper in script.thenArray)
                    {
                        if (!Oper.Enabled) continue;
                        MakeAction(stream, Oper, dataset);
                    }
                    stream.Write("\r\n}");

                    // The else list is filtered first so that its count can decide whether "else"
                    // is written at all.
                    List<Operator> opers = new List<Operator>();
                    foreach (Operator Oper in script.elseArray)
                    {
                        if (!Oper.Enabled) continue;
                        opers.Add(Oper);
                    }
                    // A script with no enabled else-operators ends at the then-block's closing
                    // brace.
                    if (opers.Count > 0)
                    {
                        stream.Write("\r\nelse");
                        stream.Write("\r\n{\r\n");
                        foreach (Operator Oper in opers)
                        {
                            MakeAction(stream, Oper, dataset);
                        }
                        stream.Write("\r\n}");
                    }
                    stream.Write("\r\n");
                }
                // This closing brace has no matching opening brace in the text this method
                // generates itself.
                stream.WriteLine("}");
                // Close flushes the buffered text and releases the file before true is returned.
                stream.Close();
            }
            catch (Exception ex)
            {
                // The file is closed, so it is not left locked, and the reason is kept for the
                // caller.
                if (stream != null) stream.Close();
                // Only the message is kept; the exception's type and stack trace are dropped.
                ErrorMessage = ex.Message;
                return false;
            }

            return true;
        }
    }
}
