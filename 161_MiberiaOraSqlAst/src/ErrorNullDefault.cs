// Added: the first commit uses this enum (OraErrorNullDefaultKeyword and OraEmit.ErrorNullDefaultKeyword
// take it, the JSON_VALUE ON ERROR / ON EMPTY clause holds its node) but does not hold it; written from its
// callers, in the form of the other keyword-group enums of this part (IgnoreErrorNull): the values are
// Keyword codes, so a member can be cast straight to Keyword.
namespace Miberia.Ora.Sql.Ast
{
  public enum ErrorNullDefault
  {
		Error	= 189,
		Null	= 376,
		Default	= 147,
  }
}
