// Added: the first commit uses this enum (its keyword node class and emitter take it) but does not hold
// it; written from its callers, in the form of the other keyword-kind enums of this part.
namespace Miberia.AnsiSql.AST {
/// <summary>
/// Values are Keyword ordinals, so the members can be cast straight to Keyword.
/// </summary>
public enum EmptyErrorKeyword {
	Empty = 183, Error = 189
}
} // namespace Miberia.AnsiSql.AST
