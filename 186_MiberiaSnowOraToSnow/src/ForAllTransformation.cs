/*
 * Two-valued enum selecting Pattern or Default handling.
 */
namespace Miberia.Snow.OraToSnow;

public enum ForAllTransformation
{
	Pattern,
	Default
}
