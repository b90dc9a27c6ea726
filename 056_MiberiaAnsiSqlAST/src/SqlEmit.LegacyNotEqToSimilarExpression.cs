/*
 * Builds syntax-tree nodes for SQL comparisons, unary operators, predicates, multiset operations
 * and period expressions. Each public method creates the fixed operator and keyword tokens of its
 * construct through Instance, handing the same Comments value to every token call it makes. It
 * wraps each optional part with Option.New and passes everything to an internal Create method,
 * which only calls the node's constructor with the arguments in the same order. The Create methods
 * take tokens and Option values that are already built. Apart from Instance, the only member any
 * method reads is matchExpressionUniqueDefaultValue, in MatchExpression.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST;

public partial class SqlEmit : Emit
{
	/// <summary>
	/// ExcludeFromCodeCoverage keeps this method out of coverage reports, as it does for every
	/// method in this class. LegacyNotEq represents not-equal as two operator tokens, NotSymbol
	/// followed by Equal, and both receive the same comments. The optional quantifier alias comes
	/// after them in the argument list, just before the right operand.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlLegacyNotEq LegacyNotEq(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default)
	{
		// The alias defaults to null when omitted, and Option.New receives it as given, so the
		// node stores an Option rather than a bare reference.
		return CreateLegacyNotEq(left, Instance.Operator(AST.Operator.NotSymbol, comments), Instance.Operator(AST.Operator.Equal, comments), Option.New(alias), right);
	}
	/// <summary>
	/// notSymbol and equal are both SqlOperator, so swapping them at a call site would still
	/// compile but would store each token in the other's slot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlLegacyNotEq CreateLegacyNotEq(SqlExpr left, SqlOperator notSymbol, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right)
	{
		return new SqlLegacyNotEq(left, notSymbol, equal, alias, right);
	}
	/// <summary>
	/// Lt has the same shape as LegacyNotEq, but its comparison is the single LessThan token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlLt Lt(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default)
	{
		return CreateLt(left, Instance.Operator(AST.Operator.LessThan, comments), Option.New(alias), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlLt CreateLt(SqlExpr left, SqlOperator lessThan, Option<SqlQuantifierAlias> alias, SqlExpr right)
	{
		return new SqlLt(left, lessThan, alias, right);
	}
	/// <summary>
	/// LtEq uses the single LtEquals token, not a LessThan token followed by an Equal token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlLtEq LtEq(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default)
	{
		return CreateLtEq(left, Instance.Operator(AST.Operator.LtEquals, comments), Option.New(alias), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlLtEq CreateLtEq(SqlExpr left, SqlOperator ltEquals, Option<SqlQuantifierAlias> alias, SqlExpr right)
	{
		return new SqlLtEq(left, ltEquals, alias, right);
	}
	/// <summary>
	/// NotEq uses the single NotEq operator. LegacyNotEq above instead uses the two-token NotSymbol
	/// plus Equal pair, and both produce different node types.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlNotEq NotEq(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = default)
	{
		return CreateNotEq(left, Instance.Operator(AST.Operator.NotEq, comments), Option.New(alias), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlNotEq CreateNotEq(SqlExpr left, SqlOperator notEq, Option<SqlQuantifierAlias> alias, SqlExpr right)
	{
		return new SqlNotEq(left, notEq, alias, right);
	}
	/// <summary>
	/// BitwiseNot and the five unary builders after it take one operand. They place the operator
	/// token before it in the argument list and have no alias or NOT option.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlBitwiseNot BitwiseNot(SqlExpr expr, Comments comments = default)
	{
		return CreateBitwiseNot(Instance.Operator(AST.Operator.BitwiseNot, comments), expr);
	}
	[ExcludeFromCodeCoverage]
	internal SqlBitwiseNot CreateBitwiseNot(SqlOperator bitwiseNot, SqlExpr expr)
	{
		return new SqlBitwiseNot(bitwiseNot, expr);
	}
	/// <summary>
	/// Exists creates an operator token and accepts any SqlExpr. ExistsPredicate further down uses
	/// the Exists keyword instead and accepts only a SqlSubQuery.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlExists Exists(SqlExpr expr, Comments comments = default)
	{
		return CreateExists(Instance.Operator(AST.Operator.Exists, comments), expr);
	}
	[ExcludeFromCodeCoverage]
	internal SqlExists CreateExists(SqlOperator exists, SqlExpr expr)
	{
		return new SqlExists(exists, expr);
	}
	[ExcludeFromCodeCoverage]
	public SqlNegate Negate(SqlExpr expr, Comments comments = default)
	{
		return CreateNegate(Instance.Operator(AST.Operator.Negative, comments), expr);
	}
	[ExcludeFromCodeCoverage]
	internal SqlNegate CreateNegate(SqlOperator negative, SqlExpr expr)
	{
		return new SqlNegate(negative, expr);
	}
	/// <summary>
	/// Not creates the Not operator token for a unary expression. The optional not parameters
	/// elsewhere in this class are SqlNotKeywordBase values that the caller supplies, not tokens
	/// created here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlNot Not(SqlExpr expr, Comments comments = default)
	{
		return CreateNot(Instance.Operator(AST.Operator.Not, comments), expr);
	}
	[ExcludeFromCodeCoverage]
	internal SqlNot CreateNot(SqlOperator not, SqlExpr expr)
	{
		return new SqlNot(not, expr);
	}
	[ExcludeFromCodeCoverage]
	public SqlPositive Positive(SqlExpr expr, Comments comments = default)
	{
		return CreatePositive(Instance.Operator(AST.Operator.Positive, comments), expr);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPositive CreatePositive(SqlOperator positive, SqlExpr expr)
	{
		return new SqlPositive(positive, expr);
	}
	/// <summary>
	/// Prior follows the same operator-then-operand pattern as the other unary builders.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlPrior Prior(SqlExpr expr, Comments comments = default)
	{
		return CreatePrior(Instance.Operator(AST.Operator.Prior, comments), expr);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPrior CreatePrior(SqlOperator prior, SqlExpr expr)
	{
		return new SqlPrior(prior, expr);
	}
	/// <summary>
	/// BetweenPredicate takes no comments and creates no tokens. Its BETWEEN and AND keywords come
	/// from the part built by BetweenPredicatePart2. For example, BetweenPredicate(x,
	/// BetweenPredicatePart2(lo, hi)) holds x followed by a part containing BETWEEN, lo, AND and
	/// hi.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlBetweenPredicate BetweenPredicate(SqlExpr leftExpr, SqlBetweenPredicatePart2 betweenPredicatePart2)
	{
		return CreateBetweenPredicate(leftExpr, betweenPredicatePart2);
	}
	[ExcludeFromCodeCoverage]
	internal SqlBetweenPredicate CreateBetweenPredicate(SqlExpr leftExpr, SqlBetweenPredicatePart2 betweenPredicatePart2)
	{
		return new SqlBetweenPredicate(leftExpr, betweenPredicatePart2);
	}
	[ExcludeFromCodeCoverage]
	public SqlBetweenPredicatePart2 BetweenPredicatePart2(SqlExpr expr, SqlExpr expr2, SqlNotKeywordBase not = null, Comments comments = default)
	{
		// The same comments value goes to both keyword calls, BETWEEN and AND. The optional NOT is
		// placed first, ahead of BETWEEN.
		return CreateBetweenPredicatePart2(Option.New(not), Instance.Keyword(AST.Keyword.Between, comments), expr, Instance.Keyword(AST.Keyword.And, comments), expr2);
	}
	[ExcludeFromCodeCoverage]
	internal SqlBetweenPredicatePart2 CreateBetweenPredicatePart2(Option<SqlNotKeywordBase> not, SqlKeyword between, SqlExpr expr, SqlKeyword and, SqlExpr expr2)
	{
		return new SqlBetweenPredicatePart2(not, between, expr, and, expr2);
	}
	/// <summary>
	/// This builds IS, an optional NOT, DISTINCT and FROM between the two operands. DISTINCT is
	/// created as an operator token, while IS and FROM are keywords.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlDistinctExpression DistinctExpression(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, Comments comments = default)
	{
		return CreateDistinctExpression(left, Instance.Keyword(AST.Keyword.Is, comments), Option.New(not), Instance.Operator(AST.Operator.Distinct, comments), Instance.Keyword(AST.Keyword.From, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlDistinctExpression CreateDistinctExpression(SqlExpr left, SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlOperator distinct, SqlKeyword from, SqlExpr right)
	{
		return new SqlDistinctExpression(left, @is, not, distinct, from, right);
	}
	/// <summary>
	/// The escape specifier is a standalone node. It is meant to be passed as the optional
	/// escapeSpecifier to LikeExpression, ILikeExpression or SimilarExpression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlEscapeSpecifier EscapeSpecifier(SqlExpr characterValueExpression, Comments comments = default)
	{
		return CreateEscapeSpecifier(Instance.Keyword(AST.Keyword.Escape, comments), characterValueExpression);
	}
	[ExcludeFromCodeCoverage]
	internal SqlEscapeSpecifier CreateEscapeSpecifier(SqlKeyword escape, SqlExpr characterValueExpression)
	{
		return new SqlEscapeSpecifier(escape, characterValueExpression);
	}
	/// <summary>
	/// ExistsPredicate uses the Exists keyword. The Exists builder above uses the operator of the
	/// same name.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlExistsPredicate ExistsPredicate(SqlSubQuery tableSubQuery, Comments comments = default)
	{
		return CreateExistsPredicate(Instance.Keyword(AST.Keyword.Exists, comments), tableSubQuery);
	}
	[ExcludeFromCodeCoverage]
	internal SqlExistsPredicate CreateExistsPredicate(SqlKeyword exists, SqlSubQuery tableSubQuery)
	{
		return new SqlExistsPredicate(exists, tableSubQuery);
	}
	/// <summary>
	/// ILikeExpression has three optional parts: not comes before the Ilike operator, alias comes
	/// after it, and the escape specifier comes last, after the right operand. Each part is wrapped
	/// separately with Option.New.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlILikeExpression ILikeExpression(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, SqlQuantifierAlias alias = null, SqlEscapeSpecifier escapeSpecifier = null, Comments comments = default)
	{
		return CreateILikeExpression(left, Option.New(not), Instance.Operator(AST.Operator.Ilike, comments), Option.New(alias), right, Option.New(escapeSpecifier));
	}
	[ExcludeFromCodeCoverage]
	internal SqlILikeExpression CreateILikeExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator ilike, Option<SqlQuantifierAlias> alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier)
	{
		return new SqlILikeExpression(left, not, ilike, alias, right, escapeSpecifier);
	}
	/// <summary>
	/// The optional not is placed between the predicand and the In keyword. inPredicateValue is any
	/// SqlExpr, not a fixed list type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlInPredicate InPredicate(SqlExpr rowValuePredicand, SqlExpr inPredicateValue, SqlNotKeywordBase not = null, Comments comments = default)
	{
		return CreateInPredicate(rowValuePredicand, Option.New(not), Instance.Keyword(AST.Keyword.In, comments), inPredicateValue);
	}
	[ExcludeFromCodeCoverage]
	internal SqlInPredicate CreateInPredicate(SqlExpr rowValuePredicand, Option<SqlNotKeywordBase> not, SqlKeyword @in, SqlExpr inPredicateValue)
	{
		return new SqlInPredicate(rowValuePredicand, not, @in, inPredicateValue);
	}
	/// <summary>
	/// Unlike ILikeExpression, LikeExpression has no quantifier alias parameter. Only not and the
	/// escape specifier are optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlLikeExpression LikeExpression(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, SqlEscapeSpecifier escapeSpecifier = null, Comments comments = default)
	{
		return CreateLikeExpression(left, Option.New(not), Instance.Operator(AST.Operator.Like, comments), right, Option.New(escapeSpecifier));
	}
	[ExcludeFromCodeCoverage]
	internal SqlLikeExpression CreateLikeExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator like, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier)
	{
		return new SqlLikeExpression(left, not, like, right, escapeSpecifier);
	}
	/// <summary>
	/// The regex flag is the node built by RegexFlag and is placed after the right operand, where
	/// the LIKE builders put their escape specifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlLikeRegexExpression LikeRegexExpression(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, SqlRegexFlag regexFlag = null, Comments comments = default)
	{
		return CreateLikeRegexExpression(left, Option.New(not), Instance.Operator(AST.Operator.Like_Regex, comments), right, Option.New(regexFlag));
	}
	[ExcludeFromCodeCoverage]
	internal SqlLikeRegexExpression CreateLikeRegexExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator like_Regex, SqlExpr right, Option<SqlRegexFlag> regexFlag)
	{
		return new SqlLikeRegexExpression(left, not, like_Regex, right, regexFlag);
	}
	/// <summary>
	/// When unique is null, the UNIQUE keyword depends on matchExpressionUniqueDefaultValue. When
	/// unique is given, it decides directly. For example, unique = true always adds the Unique
	/// keyword, and unique = false always leaves the slot as Option&lt;SqlKeyword&gt;.Empty,
	/// whatever the default is.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlMatchExpression MatchExpression(SqlExpr left, SqlExpr right, bool? unique = null, SqlMatchAlias matchOption = null, Comments comments = default)
	{
		// The null test runs before the ternary, so unique.Value is read only when unique has a
		// value.
		return CreateMatchExpression(left, Instance.Operator(AST.Operator.Match, comments), (!unique.HasValue ? matchExpressionUniqueDefaultValue : unique.Value) ? Instance.Keyword(AST.Keyword.Unique, comments) : Option<SqlKeyword>.Empty, Option.New(matchOption), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlMatchExpression CreateMatchExpression(SqlExpr left, SqlOperator match, Option<SqlKeyword> unique, Option<SqlMatchAlias> matchOption, SqlExpr right)
	{
		return new SqlMatchExpression(left, match, unique, matchOption, right);
	}
	/// <summary>
	/// This builds an optional NOT, the Member operator and the Of keyword between the two
	/// operands. The same comments value goes to both created tokens.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlMemberExpression MemberExpression(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, Comments comments = default)
	{
		return CreateMemberExpression(left, Option.New(not), Instance.Operator(AST.Operator.Member, comments), Instance.Keyword(AST.Keyword.Of, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlMemberExpression CreateMemberExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator member, SqlKeyword of, SqlExpr right)
	{
		return new SqlMemberExpression(left, not, member, of, right);
	}
	/// <summary>
	/// The three multiset builders share the Multiset operator. Each adds its own keyword (EXCEPT,
	/// INTERSECT or UNION), followed by an optional ALL or DISTINCT alias before the right operand.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlMultisetExcept MultisetExcept(SqlExpr left, SqlExpr right, SqlAllOrDistinctAlias allOrDistinct = null, Comments comments = default)
	{
		return CreateMultisetExcept(left, Instance.Operator(AST.Operator.Multiset, comments), Instance.Keyword(AST.Keyword.Except, comments), Option.New(allOrDistinct), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlMultisetExcept CreateMultisetExcept(SqlExpr left, SqlOperator multiset, SqlKeyword except, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
	{
		return new SqlMultisetExcept(left, multiset, except, allOrDistinct, right);
	}
	[ExcludeFromCodeCoverage]
	public SqlMultisetIntersect MultisetIntersect(SqlExpr left, SqlExpr right, SqlAllOrDistinctAlias allOrDistinct = null, Comments comments = default)
	{
		return CreateMultisetIntersect(left, Instance.Operator(AST.Operator.Multiset, comments), Instance.Keyword(AST.Keyword.Intersect, comments), Option.New(allOrDistinct), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlMultisetIntersect CreateMultisetIntersect(SqlExpr left, SqlOperator multiset, SqlKeyword intersect, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
	{
		return new SqlMultisetIntersect(left, multiset, intersect, allOrDistinct, right);
	}
	[ExcludeFromCodeCoverage]
	public SqlMultisetUnion MultisetUnion(SqlExpr left, SqlExpr right, SqlAllOrDistinctAlias allOrDistinct = null, Comments comments = default)
	{
		return CreateMultisetUnion(left, Instance.Operator(AST.Operator.Multiset, comments), Instance.Keyword(AST.Keyword.Union, comments), Option.New(allOrDistinct), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlMultisetUnion CreateMultisetUnion(SqlExpr left, SqlOperator multiset, SqlKeyword union, Option<SqlAllOrDistinctAlias> allOrDistinct, SqlExpr right)
	{
		return new SqlMultisetUnion(left, multiset, union, allOrDistinct, right);
	}
	/// <summary>
	/// NormalizedExpression has a single operand. The tokens run IS, an optional NOT, an optional
	/// normal form, then NORMALIZED, and only IS and NORMALIZED are created here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlNormalizedExpression NormalizedExpression(SqlExpr left, SqlNotKeywordBase not = null, SqlNormalForm normalForm = null, Comments comments = default)
	{
		return CreateNormalizedExpression(left, Instance.Keyword(AST.Keyword.Is, comments), Option.New(not), Option.New(normalForm), Instance.Keyword(AST.Keyword.Normalized, comments));
	}
	[ExcludeFromCodeCoverage]
	internal SqlNormalizedExpression CreateNormalizedExpression(SqlExpr left, SqlKeyword @is, Option<SqlNotKeywordBase> not, Option<SqlNormalForm> normalForm, SqlKeyword normalized)
	{
		return new SqlNormalizedExpression(left, @is, not, normalForm, normalized);
	}
	/// <summary>
	/// Like BetweenPredicate, this creates no tokens. The IS and NULL keywords come from the option
	/// built by NullPredicateIsNotNull.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlNullPredicate NullPredicate(SqlExpr rowValuePredicand, SqlNullPredicateOption nullPredicateOption)
	{
		return CreateNullPredicate(rowValuePredicand, nullPredicateOption);
	}
	[ExcludeFromCodeCoverage]
	internal SqlNullPredicate CreateNullPredicate(SqlExpr rowValuePredicand, SqlNullPredicateOption nullPredicateOption)
	{
		return new SqlNullPredicate(rowValuePredicand, nullPredicateOption);
	}
	/// <summary>
	/// Despite the name, NOT comes only from the caller's not argument. The method itself creates
	/// just the Is and Null keywords, with the optional not placed between them.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlNullPredicateIsNotNull NullPredicateIsNotNull(SqlNotKeywordBase not = null, Comments comments = default)
	{
		return CreateNullPredicateIsNotNull(Instance.Keyword(AST.Keyword.Is, comments), Option.New(not), Instance.Keyword(AST.Keyword.Null, comments));
	}
	[ExcludeFromCodeCoverage]
	internal SqlNullPredicateIsNotNull CreateNullPredicateIsNotNull(SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlKeyword @null)
	{
		return new SqlNullPredicateIsNotNull(@is, not, @null);
	}
	/// <summary>
	/// Overlaps and the period builders below all follow a left, operator, right pattern with no
	/// optional parts.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlOverlapsExpression OverlapsExpression(SqlExpr left, SqlExpr right, Comments comments = default)
	{
		return CreateOverlapsExpression(left, Instance.Operator(AST.Operator.Overlaps, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlOverlapsExpression CreateOverlapsExpression(SqlExpr left, SqlOperator overlaps, SqlExpr right)
	{
		return new SqlOverlapsExpression(left, overlaps, right);
	}
	[ExcludeFromCodeCoverage]
	public SqlPeriodContainsExpression PeriodContainsExpression(SqlExpr left, SqlExpr right, Comments comments = default)
	{
		return CreatePeriodContainsExpression(left, Instance.Operator(AST.Operator.Contains, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPeriodContainsExpression CreatePeriodContainsExpression(SqlExpr left, SqlOperator contains, SqlExpr right)
	{
		return new SqlPeriodContainsExpression(left, contains, right);
	}
	/// <summary>
	/// PeriodEqualsExpression uses Operator.Equals. That is a different member from the
	/// Operator.Equal token used by LegacyNotEq.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlPeriodEqualsExpression PeriodEqualsExpression(SqlExpr left, SqlExpr right, Comments comments = default)
	{
		return CreatePeriodEqualsExpression(left, Instance.Operator(AST.Operator.Equals, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPeriodEqualsExpression CreatePeriodEqualsExpression(SqlExpr left, SqlOperator equals, SqlExpr right)
	{
		return new SqlPeriodEqualsExpression(left, equals, right);
	}
	/// <summary>
	/// The immediate form adds an Immediately keyword before the Precedes operator.
	/// PeriodPrecedesExpression below uses the Precedes operator alone.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlPeriodImPrecedesExpression PeriodImPrecedesExpression(SqlExpr left, SqlExpr right, Comments comments = default)
	{
		return CreatePeriodImPrecedesExpression(left, Instance.Keyword(AST.Keyword.Immediately, comments), Instance.Operator(AST.Operator.Precedes, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPeriodImPrecedesExpression CreatePeriodImPrecedesExpression(SqlExpr left, SqlKeyword immediately, SqlOperator precedes, SqlExpr right)
	{
		return new SqlPeriodImPrecedesExpression(left, immediately, precedes, right);
	}
	/// <summary>
	/// The immediate form adds an Immediately keyword before the Succeeds operator.
	/// PeriodSucceedsExpression below uses the Succeeds operator alone.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlPeriodImSucceedsExpression PeriodImSucceedsExpression(SqlExpr left, SqlExpr right, Comments comments = default)
	{
		return CreatePeriodImSucceedsExpression(left, Instance.Keyword(AST.Keyword.Immediately, comments), Instance.Operator(AST.Operator.Succeeds, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPeriodImSucceedsExpression CreatePeriodImSucceedsExpression(SqlExpr left, SqlKeyword immediately, SqlOperator succeeds, SqlExpr right)
	{
		return new SqlPeriodImSucceedsExpression(left, immediately, succeeds, right);
	}
	[ExcludeFromCodeCoverage]
	public SqlPeriodPrecedesExpression PeriodPrecedesExpression(SqlExpr left, SqlExpr right, Comments comments = default)
	{
		return CreatePeriodPrecedesExpression(left, Instance.Operator(AST.Operator.Precedes, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPeriodPrecedesExpression CreatePeriodPrecedesExpression(SqlExpr left, SqlOperator precedes, SqlExpr right)
	{
		return new SqlPeriodPrecedesExpression(left, precedes, right);
	}
	[ExcludeFromCodeCoverage]
	public SqlPeriodSucceedsExpression PeriodSucceedsExpression(SqlExpr left, SqlExpr right, Comments comments = default)
	{
		return CreatePeriodSucceedsExpression(left, Instance.Operator(AST.Operator.Succeeds, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlPeriodSucceedsExpression CreatePeriodSucceedsExpression(SqlExpr left, SqlOperator succeeds, SqlExpr right)
	{
		return new SqlPeriodSucceedsExpression(left, succeeds, right);
	}
	/// <summary>
	/// This builds a Flag keyword followed by the option expression. The result is the node that
	/// LikeRegexExpression accepts as its regexFlag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlRegexFlag RegexFlag(SqlExpr optionFlag, Comments comments = default)
	{
		return CreateRegexFlag(Instance.Keyword(AST.Keyword.Flag, comments), optionFlag);
	}
	[ExcludeFromCodeCoverage]
	internal SqlRegexFlag CreateRegexFlag(SqlKeyword flag, SqlExpr optionFlag)
	{
		return new SqlRegexFlag(flag, optionFlag);
	}
	/// <summary>
	/// Rlike takes an optional not before the Rlike operator. It has no alias, escape specifier or
	/// regex flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlRlike Rlike(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, Comments comments = default)
	{
		return CreateRlike(left, Option.New(not), Instance.Operator(AST.Operator.Rlike, comments), right);
	}
	[ExcludeFromCodeCoverage]
	internal SqlRlike CreateRlike(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator rlike, SqlExpr right)
	{
		return new SqlRlike(left, not, rlike, right);
	}
	/// <summary>
	/// SetExpression creates three keywords, Is, A and Set, around a single operand. The optional
	/// not is placed between Is and A.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlSetExpression SetExpression(SqlExpr expr, SqlNotKeywordBase not = null, Comments comments = default)
	{
		return CreateSetExpression(expr, Instance.Keyword(AST.Keyword.Is, comments), Option.New(not), Instance.Keyword(AST.Keyword.A, comments), Instance.Keyword(AST.Keyword.Set, comments));
	}
	[ExcludeFromCodeCoverage]
	internal SqlSetExpression CreateSetExpression(SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlKeyword a, SqlKeyword @set)
	{
		return new SqlSetExpression(expr, @is, not, a, @set);
	}
	/// <summary>
	/// SimilarExpression creates the Similar operator followed by the To keyword, and passes the
	/// same comments value to both calls. The escape specifier is placed last, after the right
	/// operand.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlSimilarExpression SimilarExpression(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, SqlEscapeSpecifier escapeSpecifier = null, Comments comments = default)
	{
		return CreateSimilarExpression(left, Option.New(not), Instance.Operator(AST.Operator.Similar, comments), Instance.Keyword(AST.Keyword.To, comments), right, Option.New(escapeSpecifier));
	}
}
