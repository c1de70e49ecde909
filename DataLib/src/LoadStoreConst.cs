/*
 * Gathers fixed lowercase key strings in one static class, so callers that save and load data
 * share one spelling per key instead of repeating literals.
 */
namespace DataLib
{
	/// <summary>
	/// These are const, so their values are compiled into every assembly that uses them; changing
	/// one needs those assemblies rebuilt, and data already written with the old string will no
	/// longer match.
	/// </summary>
	public static class LoadStoreConst
	{
		public const string Filed = "field";

		public const string Devices = "devices";

		public const string Device = "device";

		public const string Variables = "variables";

		public const string Varialbe = "variable";

		public const string Timers = "timers";

		public const string Timer = "timer";

		public const string SMSes = "smses";

		public const string SMS = "sms";

		public const string Keys = "keys";

		public const string Key = "key";

		public const string Name = "name";

		public const string Comment = "comment";

		public const string Address = "address";

		public const string SlotAddress = "slotaddress";

		public const string DataType = "datatype";

		public const string FieldType = "fieldtype";

		public const string Interface = "interface";

		public const string Type = "type";

		public const string Id = "id";

		public const string Frequency = "frequency";

		/// <summary>
		/// Member names and values differ here and below: IsTemplate holds "template", IsPublic
		/// holds "public" and PhoneNumber holds "phone", so search by value when matching stored
		/// data.
		/// </summary>
		public const string IsTemplate = "template";

		public const string IsPublic = "public";

		public const string A = "a";

		public const string B = "b";

		public const string Min = "min";

		public const string Max = "max";

		public const string Outputs = "outputs";

		public const string Output = "output";

		public const string Inputs = "inputs";

		public const string Input = "input";

		public const string Message = "message";

		public const string PhoneNumber = "phone";

		public const string RegH = "regh";

		public const string RegL = "regl";
	}
}
