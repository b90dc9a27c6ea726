/*
 * Operators take implicit values from Deference at 0 rather than Keyword ordinals, so Operator.And
 * (15) differs from Keyword.And (14).
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum Operator {
	Deference, Await, NamedAnnotation, Dot, DoubleColon, DoubleDot, Plus, Minus, 
	Multiply, Divide, Assign, Equal, ArgAssign, LessThan, GreaterThan, And, 
	Concatenation, LtEquals, GtEquals, Or, Different, Not, Like, NotLike, NLike, 
	Is, IsNot, NIs, Between, NotBetween, NBetween, Exists, NotEq, NotExists, 
	NExists, In, NotIn, NIn, IJoin, RJoin, LJoin, FJoin, RLtEqJoin, PlusAssign, 
	MinusAssign, AssignPlus, AssignMinus, StarEq, EqStar, Lnest, Rnest, Positive, 
	Negative, AndBetween, Prior, Overlaps, Contains, Equals, Precedes, Succeeds, 
	Similar, Like_Regex, Rlike, Match, Distinct, Multiset, Member, Submultiset, 
	NotSymbol, BitwiseNot, DoubleGT, DoubleLT, LogicalAnd, LogicalOr, ColonAssign, 
	/// <summary>
	/// Ilike and Modulo are 75 and 76, and _last, at 77, counts the members before it.
	/// </summary>
	Ilike, Modulo, _last
}
} // namespace Miberia.AnsiSql.AST
