/*
 * Four kinds of field, declared in order starting from zero.
 */
namespace DataLib
{
	public enum FieldType
	{
		Coil,
		DescreteInput,
		HoldingRegister,
		RegisterInput
	}
}
