/*
 * Script groups Operator lists for an if part, a then part and an else part, with an enabled flag
 * and a LogicType, all shaped for XmlSerializer. FindAndChangeName walks the three lists and
 * rewrites any operand equal to a given name, keeping stored name references in step when an
 * object is renamed. The copy constructor gives the copy its own lists but the same Operator
 * instances.
 */
using System.Collections;

namespace DataLib
{
	/// <summary>
	/// Conjunction is the value zero and the one the parameterless Script constructor sets.
	/// </summary>
	public enum LogicType
	{
		Conjunction,
		Disjunction
	}

	public class Script : BaseObject
	{
		private ArrayList _ifArray;

		private ArrayList _thenArray;

		private ArrayList _elseArray;

		private bool _Enabled;

		private LogicType _LogicType;

		/// <summary>
		/// XmlArrayItem typeof(Operator) tells XmlSerializer the elements are Operator objects,
		/// since an ArrayList carries no element type; the same holds for the then and else lists.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem(typeof(Operator))]
		[System.Xml.Serialization.XmlArray]
		public ArrayList ifArray
		{
			get
			{
				return _ifArray;
			}
			set
			{
				_ifArray = value;
			}
		}

		[System.Xml.Serialization.XmlArrayItem(typeof(Operator))]
		[System.Xml.Serialization.XmlArray]
		public ArrayList thenArray
		{
			get
			{
				return _thenArray;
			}
			set
			{
				_thenArray = value;
			}
		}

		[System.Xml.Serialization.XmlArrayItem(typeof(Operator))]
		[System.Xml.Serialization.XmlArray]
		public ArrayList elseArray
		{
			get
			{
				return _elseArray;
			}
			set
			{
				_elseArray = value;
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

		[System.Xml.Serialization.XmlAttribute]
		public LogicType LogicType
		{
			get
			{
				return _LogicType;
			}
			set
			{
				_LogicType = value;
			}
		}

		public Script()
		{
			ifArray = new ArrayList();
			thenArray = new ArrayList();
			elseArray = new ArrayList();
			Enabled = true;
			LogicType = LogicType.Conjunction;
		}

		public Script(string Name, string Comment, LogicType LogicType)
			: base(Name, Comment)
		{
			ifArray = new ArrayList();
			thenArray = new ArrayList();
			elseArray = new ArrayList();
			this.LogicType = LogicType;
			Enabled = true;
		}

		/// <summary>
		/// The lists are new, but their Operator entries are the same objects, so FindAndChangeName
		/// on the copy also changes the source script's operators. Name and Comment are assigned
		/// after the base default constructor runs.
		/// </summary>
		public Script(Script script)
		{
			Name = script.Name;
			Comment = script.Comment;
			Enabled = script.Enabled;
			LogicType = script.LogicType;
			ifArray = new ArrayList(script.ifArray);
			thenArray = new ArrayList(script.thenArray);
			elseArray = new ArrayList(script.elseArray);
		}

		/// <summary>
		/// Compares each of the four operands of every operator in the if, then and else lists with
		/// OldName using exact, case-sensitive equality and replaces matches in place; non-string
		/// operands are skipped. Every slot is checked, so a field name or literal value equal to
		/// OldName is renamed too. Example: renaming "Pump" to "Pump2" changes an operand "Pump"
		/// but leaves "Pump1" alone.
		/// </summary>
		public void FindAndChangeName(string OldName, string NewName)
		{
			// The foreach casts each entry to Operator, so a list holding another type throws
			// InvalidCastException.
			foreach (Operator item in ifArray)
			{
				if (item.LeftOperand1 is string && item.LeftOperand1 as string == OldName)
				{
					item.LeftOperand1 = NewName;
				}
				if (item.LeftOperand2 is string && item.LeftOperand2 as string == OldName)
				{
					item.LeftOperand2 = NewName;
				}
				if (item.RightOperand1 is string && item.RightOperand1 as string == OldName)
				{
					item.RightOperand1 = NewName;
				}
				if (item.RightOperand2 is string && item.RightOperand2 as string == OldName)
				{
					item.RightOperand2 = NewName;
				}
			}
			foreach (Operator item in thenArray)
			{
				if (item.LeftOperand1 is string && item.LeftOperand1 as string == OldName)
				{
					item.LeftOperand1 = NewName;
				}
				if (item.LeftOperand2 is string && item.LeftOperand2 as string == OldName)
				{
					item.LeftOperand2 = NewName;
				}
				if (item.RightOperand1 is string && item.RightOperand1 as string == OldName)
				{
					item.RightOperand1 = NewName;
				}
				if (item.RightOperand2 is string && item.RightOperand2 as string == OldName)
				{
					item.RightOperand2 = NewName;
				}
			}
			foreach (Operator item in elseArray)
			{
				if (item.LeftOperand1 is string && item.LeftOperand1 as string == OldName)
				{
					item.LeftOperand1 = NewName;
				}
				if (item.LeftOperand2 is string && item.LeftOperand2 as string == OldName)
				{
					item.LeftOperand2 = NewName;
				}
				if (item.RightOperand1 is string && item.RightOperand1 as string == OldName)
				{
					item.RightOperand1 = NewName;
				}
				if (item.RightOperand2 is string && item.RightOperand2 as string == OldName)
				{
					item.RightOperand2 = NewName;
				}
			}
		}
	}
}
