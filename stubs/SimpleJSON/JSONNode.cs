// Stand-in for the SimpleJSON package: a value node read as text or as a whole number.
namespace SimpleJSON
{
	public class JSONNode
	{
		public string Value = "";

		// Text that is no number, such as an unknown key's, reads as 0.
		public int AsInt
		{
			get
			{
				int.TryParse(Value, out int value);
				return value;
			}
		}
	}

	public class JSONData : JSONNode
	{
		public JSONData(int _value)
		{
			Value = _value.ToString();
		}
	}
}
