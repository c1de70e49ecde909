/*
 * Numeric kinds of a device field value; members start at 1, leaving zero unnamed.
 */
namespace DataLib
{
	public enum FieldDataType
	{
		Int = 1,
		Float = 2
	}
}
