#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
/// <summary>
/// A higher value binds tighter: INTERSECT (3) binds above UNION (2). Min (1) is the starting
/// level.
/// </summary>
public enum PrecedenceSetOp : byte { UnionOperator = 2, IntersectOperator = 3, Min = 1 }
} // namespace Miberia.AnsiSql.AST
