// Stand-in for the Small Basic library (Microsoft.SmallBasic.Library), which no registry serves:
// the value type every variable of the program holds, text that counts as a number where it reads as one.
using System.Collections.Generic;
using System.Globalization;

#pragma warning disable 660, 661 // == and != give a Primitive, as the program compares with them

namespace Microsoft.SmallBasic.Library
{
	public struct Primitive
	{
		private readonly string text;

		// An array's entries; a value built by SetArrayValue holds them instead of text.
		private readonly Dictionary<string, Primitive> entries;

		private Primitive(string text, Dictionary<string, Primitive> entries)
		{
			this.text = text;
			this.entries = entries;
		}

		public static implicit operator Primitive(string value)
		{
			return new Primitive(value, null);
		}

		public static implicit operator Primitive(int value)
		{
			return new Primitive(value.ToString(CultureInfo.InvariantCulture), null);
		}

		public static implicit operator Primitive(double value)
		{
			return new Primitive(value.ToString(CultureInfo.InvariantCulture), null);
		}

		public override string ToString()
		{
			return text ?? "";
		}

		internal bool IsNumber
		{
			get { return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _); }
		}

		// The value as a number; empty or other text counts as 0.
		internal double Number
		{
			get {
				double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number);
				return number;
			}
		}

		public static Primitive operator +(Primitive a, Primitive b)
		{
			if (a.IsNumber && b.IsNumber) {
				return a.Number + b.Number;
			}
			return a.ToString() + b.ToString();
		}

		public static Primitive operator -(Primitive a, Primitive b)
		{
			return a.Number - b.Number;
		}

		public static Primitive operator *(Primitive a, Primitive b)
		{
			return a.Number * b.Number;
		}

		public static Primitive operator /(Primitive a, Primitive b)
		{
			return a.Number / b.Number;
		}

		public static Primitive operator -(Primitive a)
		{
			return -a.Number;
		}

		// Numbers by value, other text as text: below 0, equal 0 or above 0.
		private static int Compare(Primitive a, Primitive b)
		{
			if (a.IsNumber && b.IsNumber) {
				return a.Number.CompareTo(b.Number);
			}
			return string.CompareOrdinal(a.ToString(), b.ToString());
		}

		private static Primitive Truth(bool value)
		{
			return value ? "True" : "False";
		}

		public static Primitive operator ==(Primitive a, Primitive b)
		{
			return Truth(Compare(a, b) == 0);
		}

		public static Primitive operator !=(Primitive a, Primitive b)
		{
			return Truth(Compare(a, b) != 0);
		}

		public static Primitive operator <(Primitive a, Primitive b)
		{
			return Truth(Compare(a, b) < 0);
		}

		public static Primitive operator >(Primitive a, Primitive b)
		{
			return Truth(Compare(a, b) > 0);
		}

		public static Primitive operator <=(Primitive a, Primitive b)
		{
			return Truth(Compare(a, b) <= 0);
		}

		public static Primitive operator >=(Primitive a, Primitive b)
		{
			return Truth(Compare(a, b) >= 0);
		}

		public static bool ConvertToBoolean(Primitive value)
		{
			return value.text == "True";
		}

		public static Primitive op_And(Primitive a, Primitive b)
		{
			return Truth(ConvertToBoolean(a) && ConvertToBoolean(b));
		}

		public static Primitive op_Or(Primitive a, Primitive b)
		{
			return Truth(ConvertToBoolean(a) || ConvertToBoolean(b));
		}

		public static Primitive GetArrayValue(Primitive array, Primitive index)
		{
			Primitive value;
			if (array.entries != null && array.entries.TryGetValue(index.ToString(), out value)) {
				return value;
			}
			return "";
		}

		public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
		{
			var entries = array.entries == null ? new Dictionary<string, Primitive>() : new Dictionary<string, Primitive>(array.entries);
			entries[index.ToString()] = value;
			// An array value here has no text, so ToString gives an empty string and IsNumber is
			// false; Small Basic itself keeps an array as text listing its key=value pairs, which
			// ToString returns.
			return new Primitive(null, entries);
		}
	}
}
