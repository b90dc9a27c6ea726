/*
 * Value-type context carrying a single SkipFirst flag for implicit numeric conversions.
 */
namespace Miberia.Snow.T12ToSnow
{
	public struct ImplicitNumericConversionContext
	{
		public bool SkipFirst { get; set; }
	}
}
