/*
 * Operator holds one entry of a script as four loosely typed operands, a sign string and two
 * flags, and GetString renders it as readable text. Each side is a pair: the first operand is
 * looked up by name in the DataBase, and if it resolves to a Device the second is matched against
 * that device type's field names; otherwise the second is looked up by name as well. An operand
 * that resolves to nothing falls back to its raw value, so text is still produced for names that
 * no longer exist. The properties carry XmlSerializer attributes, with the flags and sign stored
 * as attributes.
 */
using System;

namespace DataLib
{
	public class Operator
	{
		private object _LeftOperand1;

		private object _LeftOperand2;

		private object _RightOperand1;

		private object _RightOperand2;

		private bool _IsIF;

		private bool _IsFormula;

		private string _SignOperation;

		private bool _Enabled;

		[System.Xml.Serialization.XmlElement(typeof(object))]
		public object LeftOperand1
		{
			get
			{
				return _LeftOperand1;
			}
			set
			{
				_LeftOperand1 = value;
			}
		}

		[System.Xml.Serialization.XmlElement(typeof(object))]
		public object LeftOperand2
		{
			get
			{
				return _LeftOperand2;
			}
			set
			{
				_LeftOperand2 = value;
			}
		}

		[System.Xml.Serialization.XmlElement(typeof(object))]
		public object RightOperand1
		{
			get
			{
				return _RightOperand1;
			}
			set
			{
				_RightOperand1 = value;
			}
		}

		[System.Xml.Serialization.XmlElement(typeof(object))]
		public object RightOperand2
		{
			get
			{
				return _RightOperand2;
			}
			set
			{
				_RightOperand2 = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public bool IsIF
		{
			get
			{
				return _IsIF;
			}
			set
			{
				_IsIF = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public bool IsFormula
		{
			get
			{
				return _IsFormula;
			}
			set
			{
				_IsFormula = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string SignOperation
		{
			get
			{
				return _SignOperation;
			}
			set
			{
				_SignOperation = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public bool Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				_Enabled = value;
			}
		}

		/// <summary>
		/// Operands start as plain object placeholders rather than null, and a new operator is
		/// enabled with an empty sign.
		/// </summary>
		public Operator()
		{
			LeftOperand1 = new object();
			LeftOperand2 = new object();
			RightOperand1 = new object();
			RightOperand2 = new object();
			IsIF = false;
			IsFormula = false;
			SignOperation = "";
			Enabled = true;
		}

		/// <summary>
		/// Copies field by field; operand references are shared with the source, not cloned.
		/// </summary>
		public Operator(Operator oper)
		{
			Enabled = oper.Enabled;
			IsFormula = oper.IsFormula;
			IsIF = oper.IsIF;
			LeftOperand1 = oper.LeftOperand1;
			LeftOperand2 = oper.LeftOperand2;
			RightOperand1 = oper.RightOperand1;
			RightOperand2 = oper.RightOperand2;
			SignOperation = oper.SignOperation;
		}

		/// <summary>
		/// Builds the left side, then the sign, then the right side; a side whose source is neither
		/// a Device nor one of the recognised category strings adds nothing, so the result can be
		/// just the sign between spaces.
		/// </summary>
		public string GetString(DataBase dataset)
		{
			string text = "";
			if (!Enabled)
			{
				text += "[откл] ";
			}
			// If no object has this name, the raw operand is kept, which is how category strings
			// such as "Переменная" reach the branches below.
			object obj = dataset.GetObjectByName(LeftOperand1 as string);
			if (obj == null)
			{
				obj = LeftOperand1;
			}
			object field = null;
			if (obj is Device)
			{
				// Field names are compared exactly and the first match wins.
				foreach (DeviceField deviceField in (obj as Device).Type.Fields)
				{
					if (LeftOperand2 as string == deviceField.Name)
					{
						field = deviceField;
						break;
					}
				}
			}
			else
			{
				field = dataset.GetObjectByName(LeftOperand2 as string);
			}
			if (field == null)
			{
				field = LeftOperand2;
			}
			object obj2 = dataset.GetObjectByName(RightOperand1 as string);
			if (obj2 == null)
			{
				obj2 = RightOperand1;
			}
			object field2 = null;
			if (obj2 is Device)
			{
				foreach (DeviceField deviceField in (obj2 as Device).Type.Fields)
				{
					if (RightOperand2 as string == deviceField.Name)
					{
						field2 = deviceField;
						break;
					}
				}
			}
			else
			{
				field2 = dataset.GetObjectByName(RightOperand2 as string);
			}
			if (field2 == null)
			{
				field2 = RightOperand2;
			}
			if (obj is Device)
			{
				text = text + "'" + (obj as Device).Name;
				// An operand that names no field of this kind, for example one since deleted, is
				// shown as written.
				text = text + "." + (field is DeviceField ? (field as DeviceField).Name : LeftOperand2) + "'";
			}
			else if (obj is string)
			{
				// Each category label decides which object type counts as resolved; if the
				// looked-up item has another type, the raw LeftOperand2 is printed instead.
				if (obj as string == "Переменная")
				{
					text = text + "'" + "Переменная" + ".";
					text = text + (field is Variable ? (field as Variable).Name : LeftOperand2) + "'";
				}
				else if (obj as string == "Таймер")
				{
					text = text + "'" + "Таймер" + ".";
					text = text + (field is DelayTimer ? (field as DelayTimer).Name : LeftOperand2) + "'";
				}
				else if (obj as string == "ИК-команда")
				{
					text = text + "'" + "ИК-команда" + ".";
					text = text + (field is IRCommand ? (field as IRCommand).Name : LeftOperand2) + "'";
				}
				else if (obj as string == "Дата/Время")
				{
					text = text + "'" + "Дата/Время" + ".";
					// The item is printed only through an as-string cast, so a non-string item
					// leaves nothing between the dot and the closing quote.
					text = text + (field as string) + "'";
				}
				else if (obj as string == "Ключ/СМС")
				{
					text = text + "'" + "Ключ/СМС" + ".";
					// A non-SMS item is likewise printed through an as-string cast, so a
					// non-string operand prints nothing after the dot.
					if (field is SMS)
					{
						text = text + (field as SMS).Name + "'";
					}
					else
					{
						text = text + (field as string) + "'";
					}
				}
				else if (obj as string == "СМС")
				{
					text = text + "'" + "СМС" + ".";
					text = text + (field is SMS ? (field as SMS).Name : LeftOperand2) + "'";
				}
			}
			// The sign is inserted verbatim with one space on each side: a device "Lamp" with
			// field "State", sign "=", right operands "Значение" and "1" naming no objects give
			// 'Lamp.State' = '1'.
			text = text + " " + SignOperation + " ";
			if (obj2 is Device)
			{
				text = text + "'" + (obj2 as Device).Name;
				text = text + "." + (field2 is DeviceField ? (field2 as DeviceField).Name : RightOperand2) + "'";
			}
			else if (obj2 is string)
			{
				if (obj2 as string == "Переменная")
				{
					text = text + "'" + "Переменная" + ".";
					text = text + (field2 is Variable ? (field2 as Variable).Name : RightOperand2) + "'";
				}
				else if (obj2 as string == "Ключ")
				{
					// The right side accepts "Ключ" where the left side accepts "Ключ/СМС"; the
					// two sets of labels differ.
					text = text + "'" + "Ключ" + ".";
					text = text + (field2 is Key ? (field2 as Key).Name : RightOperand2) + "'";
				}
				else if (obj2 as string == "Таймер")
				{
					text = text + "'" + "Таймер" + ".";
					text = text + (field2 is DelayTimer ? (field2 as DelayTimer).Name : RightOperand2) + "'";
				}
				else if (obj2 as string == "Значение")
				{
					// For a literal value the left category picks the format: date or time items
					// go through SpiderDateTime.GetString, other date/time items through
					// Convert.ToString, and everything else is parsed as a number.
					if (LeftOperand1 as string == "Дата/Время")
					{
						if (LeftOperand2 as string == "Дата" || LeftOperand2 as string == "Время")
						{
							// field2 must be a SpiderDateTime here; any other type makes the cast
							// null and the call throws NullReferenceException.
							text = text + "'" + (field2 as SpiderDateTime).GetString() + "'";
						}
						else
						{
							text += Convert.ToString(field2);
						}
					}
					else
					{
						text = text + "'" + Convert.ToDouble(field2 as string) + "'";
					}
				}
				else if (obj2 as string == "ИК-команда")
				{
					text = text + "'" + "ИК-команда" + ".";
					text = text + (field2 is IRCommand ? (field2 as IRCommand).Name : RightOperand2) + "'";
				}
				else if (obj2 as string == "СМС")
				{
					text = text + "'" + "СМС" + ".";
					if (field2 is SMS)
					{
						text = text + (field2 as SMS).Name + "'";
					}
					else
					{
						text = text + (field2 as string) + "'";
					}
				}
			}
			return text;
		}
	}
}
