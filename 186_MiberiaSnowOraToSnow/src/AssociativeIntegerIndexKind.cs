/*
 * Enum with five values: None, or one of four integer index kinds.
 */
namespace Miberia.Snow.OraToSnow;

public enum AssociativeIntegerIndexKind
{
	None,
	Integer,
	Natural,
	Positive,
	SignType
}
