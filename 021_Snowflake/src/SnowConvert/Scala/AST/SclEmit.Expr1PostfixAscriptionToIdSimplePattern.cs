/*
 * Builds Scala syntax-tree nodes for expressions, lambdas, try/catch, loops, generators, prefix
 * operators and patterns as part of the SclEmit factory. Each node kind has a public builder that
 * takes only the meaningful children and creates the fixed tokens (keywords, punctuators,
 * operators) through Instance, passing the caller's comments to each of them. The builder replaces
 * null optional children with empty Option or Sequence values, or with nodes built through other
 * Instance builders called with no arguments. It then hands everything to an internal Create
 * method, whose parameter order follows the node's token order and which calls the node
 * constructor. Three pattern creators choose the constructor taking NoLocation when the node has
 * no content or no start.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclEmit : Emit
    {
		/// <summary>
		/// Wraps an already built postfix expression and ascription in one node without creating
		/// any tokens of its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclExpr1PostfixAscription CreateExpr1PostfixAscription(SclPostfixExpr postfixExpr, SclAscription ascription)
		{
			return new SclExpr1PostfixAscription(postfixExpr, ascription);
		}
		/// <summary>
		/// Wraps a bare postfix expression as an Expr1 alternative; no tokens or defaults are
		/// involved, so the node has exactly this one child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclExpr1PostfixExpr Expr1PostfixExpr(SclPostfixExpr postfixExpr)
		{
			return CreateExpr1PostfixExpr(postfixExpr);
		}
		[ExcludeFromCodeCoverage]
		internal SclExpr1PostfixExpr CreateExpr1PostfixExpr(SclPostfixExpr postfixExpr)
		{
			return new SclExpr1PostfixExpr(postfixExpr);
		}
		/// <summary>
		/// Builds postfixExpr match { caseClauses }. The match keyword and both braces receive the
		/// same comments value, and a null caseClauses becomes the list from
		/// Instance.CaseClauses(), so Expr1PostfixMatch(e) yields e match { } with no clauses
		/// given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclExpr1PostfixMatch Expr1PostfixMatch(SclPostfixExpr postfixExpr, SclCaseClauses caseClauses = null, Comments comments = default)
		{
			return CreateExpr1PostfixMatch(postfixExpr, Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Match, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments), caseClauses ?? Instance.CaseClauses(), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclExpr1PostfixMatch CreateExpr1PostfixMatch(SclPostfixExpr postfixExpr, SclKeyword match, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace)
		{
			return new SclExpr1PostfixMatch(postfixExpr, match, lbrace, caseClauses, rbrace);
		}
		/// <summary>
		/// Builds an assignment whose target is a simple expression followed by parenthesized
		/// arguments, the Scala form f(i) = v. A null parArgExprs becomes
		/// Instance.ParArgumentExprs(), and the assign operator is created here from the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclArgAssignExpr1 ArgAssignExpr1(SclSimpleExprBase simpleExpr, SclExpr expr, SclParArgumentExprs parArgExprs = null, Comments comments = default)
		{
			return CreateArgAssignExpr1(simpleExpr, parArgExprs ?? Instance.ParArgumentExprs(), Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Assign, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclArgAssignExpr1 CreateArgAssignExpr1(SclSimpleExprBase simpleExpr, SclParArgumentExprs parArgExprs, SclOperator assign, SclExpr expr)
		{
			return new SclArgAssignExpr1(simpleExpr, parArgExprs, assign, expr);
		}
		/// <summary>
		/// Emits do expr semi while ( conditionExpr ). The Semi enum value becomes a token through
		/// Instance.Semi with the same comments as the keywords and parentheses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclDoExpr1 DoExpr1(SclExpr expr, Semi semi, SclExpr conditionExpr, Comments comments = default)
		{
            return CreateDoExpr1(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Do, comments), expr, Instance.Semi(semi, comments), Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.While, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments), conditionExpr, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclDoExpr1 CreateDoExpr1(SclKeyword @do, SclExpr expr, SclSemi semi, SclKeyword @while, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar)
		{
			return new SclDoExpr1(@do, expr, semi, @while, lpar, conditionExpr, rpar);
		}
		/// <summary>
		/// The dotted prefix is the last public parameter so that it can default, but it goes first
		/// to the internal creator because it precedes the identifier in the tree, as in obj.x = v.
		/// When it is null an empty Option is stored and the node reads x = v.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclIdAssignExpr1 IdAssignExpr1(SclIdent id, SclExpr expr, SclSimpleExprDot simpleExpr = null, Comments comments = default)
		{
			return CreateIdAssignExpr1(simpleExpr ?? Option<SclSimpleExprDot>.Empty, id, Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Assign, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclIdAssignExpr1 CreateIdAssignExpr1(Option<SclSimpleExprDot> simpleExpr, SclIdent id, SclOperator assign, SclExpr expr)
		{
			return new SclIdAssignExpr1(simpleExpr, id, assign, expr);
		}
		/// <summary>
		/// The expression is optional: ReturnExpr1() builds a bare return with an empty Option,
		/// while a supplied expression is turned into a filled Option by the null-coalescing step.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclReturnExpr1 ReturnExpr1(SclExpr expr = null, Comments comments = default)
		{
			return CreateReturnExpr1(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Return, comments), expr ?? Option<SclExpr>.Empty);
		}
		[ExcludeFromCodeCoverage]
		internal SclReturnExpr1 CreateReturnExpr1(SclKeyword @return, Option<SclExpr> expr)
		{
			return new SclReturnExpr1(@return, expr);
		}
		/// <summary>
		/// Unlike return, the thrown expression is required and stored directly rather than in an
		/// Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclThrowExpr1 ThrowExpr1(SclExpr expr, Comments comments = default)
		{
			return CreateThrowExpr1(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Throw, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclThrowExpr1 CreateThrowExpr1(SclKeyword @throw, SclExpr expr)
		{
			return new SclThrowExpr1(@throw, expr);
		}
		/// <summary>
		/// The token order is while ( conditionExpr ) expr: the condition sits inside the
		/// parentheses and the body follows the closing parenthesis.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclWhileExpr1 WhileExpr1(SclExpr conditionExpr, SclExpr expr, Comments comments = default)
		{
            return CreateWhileExpr1(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.While, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments), conditionExpr, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclWhileExpr1 CreateWhileExpr1(SclKeyword @while, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, SclExpr expr)
		{
			return new SclWhileExpr1(@while, lpar, conditionExpr, rpar, expr);
		}
		/// <summary>
		/// A null caseClauses yields catch { } around the list built by Instance.CaseClauses().
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclCatchClause CatchClause(SclCaseClauses caseClauses = null, Comments comments = default)
		{
			return CreateCatchClause(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Catch, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments), caseClauses ?? Instance.CaseClauses(), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclCatchClause CreateCatchClause(SclKeyword @catch, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace)
		{
			return new SclCatchClause(@catch, lbrace, caseClauses, rbrace);
		}
		/// <summary>
		/// The finally keyword is created from the comments and placed before the required
		/// expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclFinallyClause FinallyClause(SclExpr expr, Comments comments = default)
		{
			return CreateFinallyClause(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Finally, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclFinallyClause CreateFinallyClause(SclKeyword @finally, SclExpr expr)
		{
			return new SclFinallyClause(@finally, expr);
		}
		/// <summary>
		/// The try keyword is made here, but the body comes in as a ready-made try clause, either
		/// the braced or the bare form below. Catch and finally are each optional: TryExpr1(c)
		/// stores both Options empty, and TryExpr1(c, finallyClause: f) fills only the finally one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclTryExpr1 TryExpr1(SclTryClause tryClause, SclCatchClause catchClause = null, SclFinallyClause finallyClause = null, Comments comments = default)
		{
			return CreateTryExpr1(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Try, comments), tryClause, catchClause ?? Option<SclCatchClause>.Empty, finallyClause ?? Option<SclFinallyClause>.Empty);
		}
		[ExcludeFromCodeCoverage]
		internal SclTryExpr1 CreateTryExpr1(SclKeyword @try, SclTryClause tryClause, Option<SclCatchClause> catchClause, Option<SclFinallyClause> finallyClause)
		{
			return new SclTryExpr1(@try, tryClause, catchClause, finallyClause);
		}
		/// <summary>
		/// Braced try body. A null block becomes Instance.Block(), so the braces wrap whatever that
		/// builder produces without arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclTryClauseBlock TryClauseBlock(SclBlock block = null, Comments comments = default)
		{
			return CreateTryClauseBlock(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments), block ?? Instance.Block(), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclTryClauseBlock CreateTryClauseBlock(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace)
		{
			return new SclTryClauseBlock(lbrace, block, rbrace);
		}
		/// <summary>
		/// Bare try body: the expression is wrapped as is, with no punctuators.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclTryClauseExpr TryClauseExpr(SclExpr expr)
		{
			return CreateTryClauseExpr(expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclTryClauseExpr CreateTryClauseExpr(SclExpr expr)
		{
			return new SclTryClauseExpr(expr);
		}
		/// <summary>
		/// Builds a lambda of the form bindings =&gt; expr. Null bindings become
		/// Instance.Bindings(), and the new-line punctuators, stored between the bindings and the
		/// arrow, default to an empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclExprLambdaBindings ExprLambdaBindings(SclExpr expr, SclBindings bindings = null, Sequence<SclPunctuator> newLines = null, Comments comments = default)
		{
			return CreateExprLambdaBindings(bindings ?? Instance.Bindings(), newLines ?? Sequence<SclPunctuator>.Empty, Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclExprLambdaBindings CreateExprLambdaBindings(SclBindings bindings, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
		{
			return new SclExprLambdaBindings(bindings, newLines, rightArrow, expr);
		}
		[ExcludeFromCodeCoverage]
		public SclExprLambdaId ExprLambdaId(SclIdent id, SclExpr expr, bool? @implicit = null, SclColonType colonType = null, Sequence<SclPunctuator> newLines = null, Comments comments = default)
		{
			return CreateExprLambdaId((@implicit ?? exprLambdaIdImplicitDefaultValue) ? (Option<SclKeyword>)Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Implicit, comments) : Option<SclKeyword>.Empty, id, colonType ?? Option<SclColonType>.Empty, newLines ?? Sequence<SclPunctuator>.Empty, Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclExprLambdaId CreateExprLambdaId(Option<SclKeyword> @implicit, SclIdent id, Option<SclColonType> colonType, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
		{
			return new SclExprLambdaId(@implicit, id, colonType, newLines, rightArrow, expr);
		}
		/// <summary>
		/// Lambda with an underscore parameter: underscore, optional new lines, arrow, then body,
		/// with both tokens made from the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclExprLambdaUnderscore ExprLambdaUnderscore(SclExpr expr, Sequence<SclPunctuator> newLines = null, Comments comments = default)
		{
			return CreateExprLambdaUnderscore(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments), newLines ?? Sequence<SclPunctuator>.Empty, Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclExprLambdaUnderscore CreateExprLambdaUnderscore(SclPunctuator underscore, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
		{
			return new SclExprLambdaUnderscore(underscore, newLines, rightArrow, expr);
		}
		/// <summary>
		/// Wraps an Expr1 as a full expression, with the new-line punctuators placed before it;
		/// null gives none. No comments parameter exists because no token is created here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclExprExpr1 ExprExpr1(SclExpr1 expr, Sequence<SclPunctuator> newLines = null)
		{
			return CreateExprExpr1(newLines ?? Sequence<SclPunctuator>.Empty, expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclExprExpr1 CreateExprExpr1(Sequence<SclPunctuator> newLines, SclExpr1 expr)
		{
			return new SclExprExpr1(newLines, expr);
		}
		/// <summary>
		/// semi is a nullable enum. Null leaves the Option empty, while a value becomes a token
		/// through Instance.Semi(semi.Value, comments), so a guard can be built with or without a
		/// leading separator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclGeneratorGuard GeneratorGuard(SclGuard guard, Semi? semi = null, Comments comments = default)
		{
			return CreateGeneratorGuard(semi == null ? Option<SclSemi>.Empty : (Option<SclSemi>)Instance.Semi(semi.Value, comments), guard);
		}
		[ExcludeFromCodeCoverage]
		internal SclGeneratorGuard CreateGeneratorGuard(Option<SclSemi> semi, SclGuard guard)
		{
			return new SclGeneratorGuard(semi, guard);
		}
		/// <summary>
		/// Here the separator is required, unlike in GeneratorGuard; the node reads semi pattern1 =
		/// expr, with the assign operator made from the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclGeneratorPattern1 GeneratorPattern1(Semi semi, SclPattern1 pattern1, SclExpr expr, Comments comments = default)
		{
			return CreateGeneratorPattern1(Instance.Semi(semi, comments), pattern1, Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Assign, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclGeneratorPattern1 CreateGeneratorPattern1(SclSemi semi, SclPattern1 pattern1, SclOperator assign, SclExpr expr)
		{
			return new SclGeneratorPattern1(semi, pattern1, assign, expr);
		}
		/// <summary>
		/// The four prefix-operator builders share one shape: create the operator token from the
		/// comments, then place it ahead of the operand. Only the Operator value and the node type
		/// differ.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclBitNot BitNot(SclSimpleExprBase expr, Comments comments = default)
		{
			return CreateBitNot(Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.BitNot, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclBitNot CreateBitNot(SclOperator bitNot, SclSimpleExprBase expr)
		{
			return new SclBitNot(bitNot, expr);
		}
		/// <summary>
		/// Same shape as BitNot, using the Negative operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclNegative Negative(SclSimpleExprBase expr, Comments comments = default)
		{
			return CreateNegative(Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Negative, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclNegative CreateNegative(SclOperator negative, SclSimpleExprBase expr)
		{
			return new SclNegative(negative, expr);
		}
		/// <summary>
		/// Same shape as BitNot, using the Not operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclNot Not(SclSimpleExprBase expr, Comments comments = default)
		{
			return CreateNot(Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Not, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclNot CreateNot(SclOperator not, SclSimpleExprBase expr)
		{
			return new SclNot(not, expr);
		}
		/// <summary>
		/// Same shape as BitNot, using the Positive operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPositive Positive(SclSimpleExprBase expr, Comments comments = default)
		{
			return CreatePositive(Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Positive, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclPositive CreatePositive(SclOperator positive, SclSimpleExprBase expr)
		{
			return new SclPositive(positive, expr);
		}
		/// <summary>
		/// Prefix form with no operator: the simple expression is wrapped alone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPrefixSimpleExpr PrefixSimpleExpr(SclSimpleExprBase expr)
		{
			return CreatePrefixSimpleExpr(expr);
		}
		[ExcludeFromCodeCoverage]
		internal SclPrefixSimpleExpr CreatePrefixSimpleExpr(SclSimpleExprBase expr)
		{
			return new SclPrefixSimpleExpr(expr);
		}
		/// <summary>
		/// Typed pattern id : typePat; the colon is made here and placed between the identifier and
		/// the type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPattern1Id Pattern1Id(SclIdent id, SclType typePat, Comments comments = default)
		{
			return CreatePattern1Id(id, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments), typePat);
		}
		[ExcludeFromCodeCoverage]
		internal SclPattern1Id CreatePattern1Id(SclIdent id, SclPunctuator colon, SclType typePat)
		{
			return new SclPattern1Id(id, colon, typePat);
		}
		/// <summary>
		/// Lifts a Pattern2 to a Pattern1 with no added tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPattern1Pattern2 Pattern1Pattern2(SclPattern2 pattern2)
		{
			return CreatePattern1Pattern2(pattern2);
		}
		[ExcludeFromCodeCoverage]
		internal SclPattern1Pattern2 CreatePattern1Pattern2(SclPattern2 pattern2)
		{
			return new SclPattern1Pattern2(pattern2);
		}
		/// <summary>
		/// Typed wildcard pattern _ : typePat; both the underscore and the colon receive the
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPattern1Underscore Pattern1Underscore(SclType typePat, Comments comments = default)
		{
			return CreatePattern1Underscore(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Colon, comments), typePat);
		}
		[ExcludeFromCodeCoverage]
		internal SclPattern1Underscore CreatePattern1Underscore(SclPunctuator underscore, SclPunctuator colon, SclType typePat)
		{
			return new SclPattern1Underscore(underscore, colon, typePat);
		}
		/// <summary>
		/// A null at falls back to the field pattern2IdAtDefaultValue. The @ token and pattern3 are
		/// decided separately, so a binding x @ p needs both at: true and pattern3: p; each one
		/// alone is also accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPattern2Id Pattern2Id(SclIdent id, bool? at = null, SclPattern3 pattern3 = null, Comments comments = default)
		{
			return CreatePattern2Id(id, (at ?? pattern2IdAtDefaultValue) ? (Option<SclPunctuator>)Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.At, comments) : Option<SclPunctuator>.Empty, pattern3 ?? Option<SclPattern3>.Empty);
		}
		[ExcludeFromCodeCoverage]
		internal SclPattern2Id CreatePattern2Id(SclIdent id, Option<SclPunctuator> at, Option<SclPattern3> pattern3)
		{
			return new SclPattern2Id(id, at, pattern3);
		}
		/// <summary>
		/// Lifts a Pattern3 to a Pattern2 with no added tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPattern2Pattern3 Pattern2Pattern3(SclPattern3 pattern3)
		{
			return CreatePattern2Pattern3(pattern3);
		}
		[ExcludeFromCodeCoverage]
		internal SclPattern2Pattern3 CreatePattern2Pattern3(SclPattern3 pattern3)
		{
			return new SclPattern2Pattern3(pattern3);
		}
		/// <summary>
		/// Pairs an identifier with a simple pattern; this is the element type of the sequence that
		/// Pattern3 accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclIdSimplePattern IdSimplePattern(SclIdent id, SclSimplePattern simplePattern)
		{
			return CreateIdSimplePattern(id, simplePattern);
		}
		[ExcludeFromCodeCoverage]
		internal SclIdSimplePattern CreateIdSimplePattern(SclIdent id, SclSimplePattern simplePattern)
		{
			return new SclIdSimplePattern(id, simplePattern);
		}
		/// <summary>
		/// A null sequence becomes empty, leaving only the first simple pattern.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPattern3 Pattern3(SclSimplePattern simplePattern, Sequence<SclIdSimplePattern> simplePatternSeq = null)
		{
			return CreatePattern3(simplePattern, simplePatternSeq ?? Sequence<SclIdSimplePattern>.Empty);
		}
		[ExcludeFromCodeCoverage]
		internal SclPattern3 CreatePattern3(SclSimplePattern simplePattern, Sequence<SclIdSimplePattern> simplePatternSeq)
		{
			return new SclPattern3(simplePattern, simplePatternSeq);
		}
		/// <summary>
		/// A null pattern becomes Instance.Pattern(), built with no arguments, and a null
		/// commaPatterns becomes an empty Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPatternsPattern PatternsPattern(SclPattern pattern = null, SclCommaPatterns commaPatterns = null)
		{
			return CreatePatternsPattern(pattern ?? Instance.Pattern(), commaPatterns ?? Option<SclCommaPatterns>.Empty);
		}
		[ExcludeFromCodeCoverage]
		internal SclPatternsPattern CreatePatternsPattern(SclPattern pattern, Option<SclCommaPatterns> commaPatterns)
		{ 
			// When the pattern reports no start and there are no comma patterns, the NoLocation
			// overload is used; otherwise the plain constructor is called. PatternsPattern() with
			// no arguments takes the first branch if the default pattern's GetStart() returns
			// null.
			return pattern.GetStart() == null && !commaPatterns.HasValue ? new SclPatternsPattern(pattern, commaPatterns, ref NoLocation) : new SclPatternsPattern(pattern, commaPatterns);
		}
		/// <summary>
		/// Sequence wildcard _*, built from the underscore punctuator and the multiply operator
		/// token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPatternsWildcard PatternsWildcard(Comments comments = default)
		{
			return CreatePatternsWildcard(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments), Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Multiply, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclPatternsWildcard CreatePatternsWildcard(SclPunctuator underscore, SclOperator multiply)
		{
			return new SclPatternsWildcard(underscore, multiply);
		}
		/// <summary>
		/// Puts the comma before the patterns; PatternsComma below puts it after them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclCommaPatterns CommaPatterns(SclPatterns patterns, Comments comments = default)
		{
			return CreateCommaPatterns(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Comma, comments), patterns);
		}
		[ExcludeFromCodeCoverage]
		internal SclCommaPatterns CreateCommaPatterns(SclPunctuator comma, SclPatterns patterns)
		{
			return new SclCommaPatterns(comma, patterns);
		}
		/// <summary>
		/// An identifier followed by an @ punctuator made from the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclIdAt IdAt(SclIdent id, Comments comments = default)
		{
			return CreateIdAt(id, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.At, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclIdAt CreateIdAt(SclIdent id, SclPunctuator at)
		{
			return new SclIdAt(id, at);
		}
		/// <summary>
		/// Pattern1 items separated by SclVertical elements; null becomes an empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPattern Pattern(Sequence<SclPattern1, SclVertical> patternSeq = null)
		{
			return CreatePattern(patternSeq ?? Sequence<SclPattern1, SclVertical>.Empty);
		}
		[ExcludeFromCodeCoverage]
		internal SclPattern CreatePattern(Sequence<SclPattern1, SclVertical> patternSeq)
		{
			// An empty sequence goes to the NoLocation overload, and any other sequence goes to
			// the plain constructor.
			return patternSeq.IsEmpty && patternSeq.IsEmpty ? new SclPattern(patternSeq, ref NoLocation) : new SclPattern(patternSeq);
		}
		/// <summary>
		/// Puts the comma after the patterns, the reverse of CommaPatterns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclPatternsComma PatternsComma(SclPatterns patterns, Comments comments = default)
		{
			return CreatePatternsComma(patterns, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Comma, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclPatternsComma CreatePatternsComma(SclPatterns patterns, SclPunctuator comma)
		{
			return new SclPatternsComma(patterns, comma);
		}
		/// <summary>
		/// Wraps a literal as a simple pattern with no added tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclSimplePatternLiteral SimplePatternLiteral(SclSingleExprLiteral literal)
		{
			return CreateSimplePatternLiteral(literal);
		}
		[ExcludeFromCodeCoverage]
		internal SclSimplePatternLiteral CreateSimplePatternLiteral(SclSingleExprLiteral literal)
		{
			return new SclSimplePatternLiteral(literal);
		}
		/// <summary>
		/// Parenthesized pattern list. A null patterns keeps the Option empty, so the node holds
		/// only ( and ).
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclSimplePatternPatterns SimplePatternPatterns(SclPatterns patterns = null, Comments comments = default)
		{
			return CreateSimplePatternPatterns(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments), patterns ?? Option<SclPatterns>.Empty, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal SclSimplePatternPatterns CreateSimplePatternPatterns(SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar)
		{
			return new SclSimplePatternPatterns(lpar, patterns, rpar);
		}
		/// <summary>
		/// A null stableId becomes Instance.StableId(), built with no arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclSimplePatternStableId SimplePatternStableId(SclStableId stableId = null)
		{
			return CreateSimplePatternStableId(stableId ?? Instance.StableId());
		}
		[ExcludeFromCodeCoverage]
		internal SclSimplePatternStableId CreateSimplePatternStableId(SclStableId stableId)
		{
			// Uses the same rule as the other pattern creators: a stable id whose GetStart() is
			// null gets the NoLocation constructor, and any other goes to the plain one.
			return stableId.GetStart() == null ? new SclSimplePatternStableId(stableId, ref NoLocation) : new SclSimplePatternStableId(stableId);
		}
	}
}
