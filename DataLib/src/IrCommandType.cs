/*
 * Two command kinds, Small as zero and Long as one.
 */
namespace DataLib
{
	public enum IrCommandType
	{
		Small,
		Long
	}
}
