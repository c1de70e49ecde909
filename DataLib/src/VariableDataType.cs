/*
 * Variable number kinds, numbered from zero, unlike FieldDataType's explicit values.
 */
namespace DataLib
{
	public enum VariableDataType
	{
		Int,
		Float
	}
}
