/*
 * Builds SQL expression syntax nodes from caller-supplied parts, mostly one pair of methods per
 * node kind. Each public method creates the fixed tokens the node needs (keywords, punctuators,
 * operators) through Instance and passes the same comments argument to every such token call. It
 * then turns nullable optional arguments into Option values, empty sequences or default child
 * nodes, and hands everything to an internal Create method. That Create method calls the node
 * constructor with the children in the order they appear in the SQL text. Nullable bool flags that
 * are left null fall back to fields such as isTrueFalsePredicateNotDefaultValue, so those fields
 * decide whether an optional keyword is emitted.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit : Emit
    {
        /// <summary>
        /// Builds a bracketed dimension node, lbracket expr rbracket; ExcludeFromCodeCoverage on
        /// each method keeps these factories out of coverage reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDimsExpr DimsExpr(SqlExpr expr, Comments comments = null)
        {
            // Both bracket tokens receive the same comments argument; the expression between them
            // is stored as given, with no bracket of its own.
            var lbracket = Instance.Punctuator(AST.Punctuator.Lbracket, comments);
            var rbracket = Instance.Punctuator(AST.Punctuator.Rbracket, comments);

            return CreateDimsExpr(lbracket, expr, rbracket);
        }

        /// <summary>
        /// Create methods take already-built tokens and pass them to the constructor unchecked, so
        /// a caller that holds its own tokens can skip token creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDimsExpr CreateDimsExpr(SqlPunctuator lbracket, SqlExpr expr, SqlPunctuator rbracket)
        {
            return new SqlDimsExpr(lbracket, expr, rbracket);
        }

        /// <summary>
        /// Produces a dollar sign followed by a numeric literal, e.g. $1; the literal is not
        /// inspected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDollarExpression DollarExpression(SqlLiteral number, Comments comments = null)
        {
            var dollarSign = Instance.Punctuator(AST.Punctuator.DollarSign, comments);

            return CreateDollarExpression(dollarSign, number);
        }

        [ExcludeFromCodeCoverage]
        internal SqlDollarExpression CreateDollarExpression(SqlPunctuator dollarSign, SqlLiteral number)
        {
            return new SqlDollarExpression(dollarSign, number);
        }

        /// <summary>
        /// Produces expr :: dataType, e.g. x::int, with the cast operator created here and placed
        /// between the two operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExplicitCast ExplicitCast(SqlExpr expr, SqlDataType dataType, Comments comments = null)
        {
            var doubleColon = Instance.Operator(AST.Operator.DoubleColon, comments);

            return CreateExplicitCast(expr, doubleColon, dataType);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExplicitCast CreateExplicitCast(SqlExpr expr, SqlOperator doubleColon, SqlDataType dataType)
        {
            return new SqlExplicitCast(expr, doubleColon, dataType);
        }

        /// <summary>
        /// Same double-colon shape as ExplicitCast, but the target after the operator is an
        /// identifier node rather than a data type node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExplicitLiteralCast ExplicitLiteralCast(SqlExpr expr, SqlIdent ident, Comments comments = null)
        {
            var doubleColon = Instance.Operator(AST.Operator.DoubleColon, comments);

            return CreateExplicitLiteralCast(expr, doubleColon, ident);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExplicitLiteralCast CreateExplicitLiteralCast(SqlExpr expr, SqlOperator doubleColon, SqlIdent ident)
        {
            return new SqlExplicitLiteralCast(expr, doubleColon, ident);
        }

        [ExcludeFromCodeCoverage]
        public SqlExprAlias ExprAlias(SqlExpr expr, SqlAsClause alias = null)
        {
            // The alias may be null; Option.New wraps whatever is passed, so the AS clause is
            // optional in the node.
            return CreateExprAlias(expr, Option.New<SqlAsClause>(alias));
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprAlias CreateExprAlias(SqlExpr expr, Option<SqlAsClause> alias)
        {
            return new SqlExprAlias(expr, alias);
        }

        [ExcludeFromCodeCoverage]
        public SqlExprAsLiteral ExprAsLiteral(SqlExpr expr, SqlAsLiteral alias)
        {
            return CreateExprAsLiteral(expr, alias);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprAsLiteral CreateExprAsLiteral(SqlExpr expr, SqlAsLiteral alias)
        {
            return new SqlExprAsLiteral(expr, alias);
        }

        /// <summary>
        /// Plain pass-through: keyword and subquery are already nodes, so no tokens are created
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprByQuery ExprByQuery(SqlByQueryKeyword keyword, SqlSubQuery subquery)
        {
            return CreateExprByQuery(keyword, subquery);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprByQuery CreateExprByQuery(SqlByQueryKeyword keyword, SqlSubQuery subquery)
        {
            return new SqlExprByQuery(keyword, subquery);
        }

        /// <summary>
        /// Plain pass-through of an expression and its collate clause, in text order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprCollate ExprCollate(SqlExpr value, SqlCollate collate)
        {
            return CreateExprCollate(value, collate);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprCollate CreateExprCollate(SqlExpr value, SqlCollate collate)
        {
            return new SqlExprCollate(value, collate);
        }

        /// <summary>
        /// Produces expression (+), the plus operator wrapped in parentheses after the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprOuterJoin ExprOuterJoin(SqlExpr expression, Comments comments = null)
        {
            // All three tokens share the comments argument; they follow the expression in the
            // Create call, not precede it.
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var plus = Instance.Operator(AST.Operator.Plus, comments);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            return CreateExprOuterJoin(expression, lpar, plus, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprOuterJoin CreateExprOuterJoin(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar)
        {
            return new SqlExprOuterJoin(expression, lpar, plus, rpar);
        }

        /// <summary>
        /// Takes a SimpleExpression value rather than a node, so it is converted through
        /// Instance.SimpleExpression first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprS ExprS(SimpleExpression expr, Comments comments = null)
        {
            return CreateExprS(Instance.SimpleExpression(expr, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprS CreateExprS(SqlSimpleExpression expr)
        {
            return new SqlExprS(expr);
        }

        /// <summary>
        /// Produces ( [quantifier] value ) with no function-name keyword; the quantifier is
        /// optional and wrapped in an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGeneralSetFunction GeneralSetFunction(SqlExpr valueExpression, SqlSetQuantifier setQuantifier = null, Comments comments = null)
        {
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            // The public method takes the value first, but Create takes lpar, quantifier, value,
            // rpar, matching text order.
            return CreateGeneralSetFunction(lpar, Option.New<SqlSetQuantifier>(setQuantifier), valueExpression, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal SqlGeneralSetFunction CreateGeneralSetFunction(SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier,
            SqlExpr valueExpression, SqlPunctuator rpar)
        {
            return new SqlGeneralSetFunction(lpar, setQuantifier, valueExpression, rpar);
        }

        /// <summary>
        /// Like GeneralSetFunction but prefixed with a computational-operation keyword built from
        /// the enum value, e.g. operation ( quantifier value ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGeneralSetFunctionAnsi GeneralSetFunctionAnsi(
            ComputationalOperationKeyword computationalOperation,
            SqlExpr valueExpression,
            SqlSetQuantifier setQuantifier = null,
            Comments comments = null)
        {
            // The enum value is turned into a keyword token here; the parentheses are created
            // after it so all tokens share the comments argument.
            var comOpKeyword = Instance.ComputationalOperationKeyword(computationalOperation, comments);
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            return CreateGeneralSetFunctionAnsi(
                comOpKeyword, lpar, Option.New<SqlSetQuantifier>(setQuantifier), valueExpression, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal SqlGeneralSetFunctionAnsi CreateGeneralSetFunctionAnsi(SqlComputationalOperationKeyword computationalOperation,
            SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar)
        {
            return new SqlGeneralSetFunctionAnsi(computationalOperation, lpar, setQuantifier, valueExpression, rpar);
        }

        /// <summary>
        /// Wraps the expression in braces, lbrace expr rbrace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInterpolationExpr InterpolationExpr(SqlExpr expr, Comments comments = null)
        {
            var lbrace = Instance.Punctuator(AST.Punctuator.Lbrace, comments);
            var rbrace = Instance.Punctuator(AST.Punctuator.Rbrace, comments);

            return CreateInterpolationExpr(lbrace, expr, rbrace);
        }

        [ExcludeFromCodeCoverage]
        internal SqlInterpolationExpr CreateInterpolationExpr(SqlPunctuator lbrace, SqlExpr expr, SqlPunctuator rbrace)
        {
            return new SqlInterpolationExpr(lbrace, expr, rbrace);
        }

        /// <summary>
        /// Produces INTERVAL ( expr ) followed by an interval qualifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIntervalExpr IntervalExpr(SqlExpr expr, SqlIntervalQualifier intervalQualifier = null, Comments comments = null)
        {
            var interval = Instance.Keyword(AST.Keyword.Interval, comments);
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var exp = expr;
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);
            // A null qualifier is replaced by Instance.IntervalQualifier() with no arguments, so
            // the node always carries a qualifier object.
            var intQual = intervalQualifier ?? Instance.IntervalQualifier();

            return CreateIntervalExpr(interval, lpar, exp, rpar, intQual);
        }

        [ExcludeFromCodeCoverage]
        internal SqlIntervalExpr CreateIntervalExpr(SqlKeyword interval, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, SqlIntervalQualifier intervalQualifier)
        {
            return new SqlIntervalExpr(interval, lpar, expr, rpar, intervalQualifier);
        }

        /// <summary>
        /// Produces predicand IS [NOT] trueFalse; the nullable not flag decides whether NOT is
        /// present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIsTrueFalsePredicate IsTrueFalsePredicate(SqlExpr predicand, SqlTrueFalseKeyword trueFalse, bool? not = null, Comments comments = null)
        {
            var is_ = Instance.Keyword(AST.Keyword.Is, comments);
            // A null flag uses isTrueFalsePredicateNotDefaultValue; true gives NOT wrapped in an
            // Option, false gives Option.Empty. For example, not: true always yields IS NOT, and
            // not: false never does, whatever the default field holds.
            var not_ = (not ?? isTrueFalsePredicateNotDefaultValue) ? (Option<SqlKeyword>)Instance.Keyword(AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty;

            return CreateIsTrueFalsePredicate(predicand, is_, not_, trueFalse);
        }

        [ExcludeFromCodeCoverage]
        internal SqlIsTrueFalsePredicate CreateIsTrueFalsePredicate(SqlExpr predicand, SqlKeyword @is, Option<SqlKeyword> @not,
            SqlTrueFalseKeyword trueFalse)
        {
            return new SqlIsTrueFalsePredicate(predicand, @is, @not, trueFalse);
        }

        /// <summary>
        /// Produces owner . member, with the dot operator created between the two given nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMemberAccessExpr MemberAccessExpr(SqlExpr owner, SqlSimpleName member, Comments comments = null)
        {
            var dot = Instance.Operator(AST.Operator.Dot, comments);

            return CreateMemberAccessExpr(owner, dot, member);
        }

        [ExcludeFromCodeCoverage]
        internal SqlMemberAccessExpr CreateMemberAccessExpr(SqlExpr owner, SqlOperator dot, SqlSimpleName member)
        {
            return new SqlMemberAccessExpr(owner, dot, member);
        }

        /// <summary>
        /// Produces MULTISET followed by the caller's left punctuator, comma-separated elements and
        /// right punctuator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMultiSetExpression MultiSetExpression(SqlLbOrLbT leftPunctuator, SqlRbOrRbT rightPunctuator, Sequence<SqlExpr, SqlComma> arrayElements = null, Comments comments = null)
        {
            var multiset = Instance.Keyword(AST.Keyword.Multiset, comments);

            // Null elements become Sequence.Empty, so MULTISET with just the two punctuators is
            // still a valid node; the keyword goes first even though it is created here.
            return CreateMultiSetExpression(multiset, leftPunctuator, arrayElements ?? Sequence<SqlExpr, SqlComma>.Empty, rightPunctuator);
        }

        [ExcludeFromCodeCoverage]
        internal SqlMultiSetExpression CreateMultiSetExpression(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, Sequence<SqlExpr, SqlComma> arrayElements,
            SqlRbOrRbT rightPunctuator)
        {
            return new SqlMultiSetExpression(multiset, leftPunctuator, arrayElements, rightPunctuator);
        }

        /// <summary>
        /// Single-child wrapper around an identifier; no tokens are added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNameReplacementExpr NameReplacementExpr(SqlIdent name)
        {
            return CreateNameReplacementExpr(name);
        }

        [ExcludeFromCodeCoverage]
        internal SqlNameReplacementExpr CreateNameReplacementExpr(SqlIdent name)
        {
            return new SqlNameReplacementExpr(name);
        }

        /// <summary>
        /// Produces NEW name argumentList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNewExpr NewExpr(SqlName name, SqlArgumentList argumentList = null, Comments comments = null)
        {
            var @new_ = Instance.Keyword(AST.Keyword.New, comments);
            var name_ = name ;
            // A null argument list is replaced by Instance.ArgumentList() with no arguments, so
            // the node always holds a list object.
            var argList = argumentList ?? Instance.ArgumentList();

            return CreateNewExpr(@new_, name_, argList);
        }

        [ExcludeFromCodeCoverage]
        internal SqlNewExpr CreateNewExpr(SqlKeyword @new, SqlName name, SqlArgumentList argumentList)
        {
            return new SqlNewExpr(@new, name, argumentList);
        }

        /// <summary>
        /// Produces NEXT VALUE FOR qualifiedName; the three keywords are created in text order and
        /// share the comments argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNextValueExpr NextValueExpr(SqlName qualifiedName, Comments comments = null)
        {
            var next = Instance.Keyword(AST.Keyword.Next, comments);
            var @value = Instance.Keyword(AST.Keyword.Value, comments);
            var @for = Instance.Keyword(AST.Keyword.For, comments);

            return CreateNextValueExpr(next, value, @for, qualifiedName);
        }

        [ExcludeFromCodeCoverage]
        internal SqlNextValueExpr CreateNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName)
        {
            return new SqlNextValueExpr(next, value, @for, qualifiedName);
        }

        /// <summary>
        /// Single-child wrapper around an N-literal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNLiteralExpr NLiteralExpr(SqlNLiteral literalValue)
        {
            return CreateNLiteralExpr(literalValue);
        }

        [ExcludeFromCodeCoverage]
        internal SqlNLiteralExpr CreateNLiteralExpr(SqlNLiteral literalValue)
        {
            return new SqlNLiteralExpr(literalValue);
        }

        /// <summary>
        /// The enum value is converted to a keyword token before the wrapper node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOnOffExpr OnOffExpr(OnOffKeyword keywordValue, Comments comments = null)
        {
            var onOffKeyword = Instance.OnOffKeyword(keywordValue, comments);
            return CreateOnOffExpr(onOffKeyword);
        }

        [ExcludeFromCodeCoverage]
        internal SqlOnOffExpr CreateOnOffExpr(SqlOnOffKeyword keywordValue)
        {
            return new SqlOnOffExpr(keywordValue);
        }

        /// <summary>
        /// Produces expr OUT; unlike most factories here the keyword follows the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprOut ExprOut(SqlExpr expr, Comments comments = null)
        {
            var out_ = Instance.Keyword(AST.Keyword.Out, comments);
            return CreateExprOut(expr, out_);
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprOut CreateExprOut(SqlExpr expr, SqlKeyword @out)
        {
            return new SqlExprOut(expr, @out);
        }

        /// <summary>
        /// Produces OVER expr; the keyword precedes the expression in Create even though the public
        /// parameters list only the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOverExpression OverExpression(SqlExpr expr, Comments comments = null)
        {
            var over = Instance.Keyword(AST.Keyword.Over, comments);

            return CreateOverExpression(over, expr);
        }

        [ExcludeFromCodeCoverage]
        internal SqlOverExpression CreateOverExpression(SqlKeyword over, SqlExpr expr)
        {
            return new SqlOverExpression(over, expr);
        }

        /// <summary>
        /// Produces OVERLAY ( text PLACING subString FROM startPosition [for] [using] ); the three
        /// operands are required and the two trailing clauses are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOverlayFunction OverlayFunction(
            SqlExpr text,
            SqlExpr subString,
            SqlExpr startPosition,
            SqlForExprPostArgument forClause = null,
            SqlOverlayUsingExpression usingClause = null,
            Comments comments = null)
        {
            // Five fixed tokens are created here; only the FOR and USING clauses come from the
            // caller and may be absent.
            var overlay = Instance.Keyword(AST.Keyword.Overlay, comments);
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var placing = Instance.Keyword(AST.Keyword.Placing, comments);
            var from = Instance.Keyword(AST.Keyword.From, comments);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            // The optional clauses are wrapped with Option.New so null arguments can be passed
            // straight through.
            return CreateOverlayFunction(
                overlay,
                lpar,
                text,
                placing,
                subString,
                from,
                startPosition,
                Option.New<SqlForExprPostArgument>(forClause),
                Option.New<SqlOverlayUsingExpression>(usingClause),
                rpar);
        }

        [ExcludeFromCodeCoverage]
        internal SqlOverlayFunction CreateOverlayFunction(
            SqlKeyword overlay,
            SqlPunctuator lpar,
            SqlExpr text,
            SqlKeyword placing,
            SqlExpr subString,
            SqlKeyword from,
            SqlExpr startPosition,
            Option<SqlForExprPostArgument> forClause,
            Option<SqlOverlayUsingExpression> usingClause,
            SqlPunctuator rpar)
        {
            return new SqlOverlayFunction(
                overlay,
                lpar,
                text,
                placing,
                subString,
                from,
                startPosition,
                forClause,
                usingClause,
                rpar);
        }

        /// <summary>
        /// Produces USING lengthUnit, the optional trailing clause of OverlayFunction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlOverlayUsingExpression OverlayUsingExpression(SqlLengthUnit lengthUnit, Comments comments = null)
        {
            var @using = Instance.Keyword(AST.Keyword.Using, comments);
            
            return CreateOverlayUsingExpression(@using, lengthUnit);
        }

        [ExcludeFromCodeCoverage]
        internal SqlOverlayUsingExpression CreateOverlayUsingExpression(SqlKeyword @using,
            SqlLengthUnit lengthUnit)
        {
            return new SqlOverlayUsingExpression(@using, lengthUnit);
        }

        /// <summary>
        /// Produces ( e1, e2, ... ); a null sequence becomes Sequence.Empty, giving an empty pair
        /// of parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlParenthesizedExpr ParenthesizedExpr(Sequence<SqlExpr, SqlComma> expr = null, Comments comments = null)
        {
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            return CreateParenthesizedExpr(lpar, expr ?? Sequence<SqlExpr, SqlComma>.Empty, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal SqlParenthesizedExpr CreateParenthesizedExpr(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar)
        {
            return new SqlParenthesizedExpr(lpar, expr, rpar);
        }

        /// <summary>
        /// Produces POSITION ( expr1 [USING] [unit] ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPositionExpression PositionExpression(SqlExpr expr1, bool? @using = null, SqlExpr charLenghtUnit = null, Comments comments = null)
        {
            var position = Instance.Keyword(AST.Keyword.Position, comments);
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            // A null @using falls back to positionExpressionUsingDefaultValue; the USING keyword
            // and the unit expression are decided independently, so either can appear without the
            // other.
            var using_ = (@using ?? positionExpressionUsingDefaultValue) ? (Option<SqlKeyword>)Instance.Keyword(AST.Keyword.Using, comments) : Option<SqlKeyword>.Empty;
            var charLenghtUnit_ = Option.New<SqlExpr>(charLenghtUnit);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            return CreatePositionExpression(position, lpar, expr1, using_, charLenghtUnit_, rpar);  
        }

        [ExcludeFromCodeCoverage]
        internal SqlPositionExpression CreatePositionExpression(SqlKeyword position, SqlPunctuator lpar, SqlExpr expr1,
            Option<SqlKeyword> @using, Option<SqlExpr> charLenghtUnit, SqlPunctuator rpar)
        {
            return new SqlPositionExpression(position, lpar, expr1, @using, charLenghtUnit, rpar);
        }

        /// <summary>
        /// Produces left . right from two expression-name nodes joined by a created dot operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlQualifiedNameExpr QualifiedNameExpr(SqlExprName left, SqlExprName right, Comments comments = null)
        {
            var dot = Instance.Operator(AST.Operator.Dot, comments);

            return CreateQualifiedNameExpr(left, dot, right);
        }

        [ExcludeFromCodeCoverage]
        internal SqlQualifiedNameExpr CreateQualifiedNameExpr(SqlExprName left, SqlOperator dot, SqlExprName right)
        {
            return new SqlQualifiedNameExpr(left, dot, right);
        }

        /// <summary>
        /// Single-child wrapper around a literal expression; no tokens are created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRowValueExpressionLiteral RowValueExpressionLiteral(SqlLiteralExpr literal)
        {
            return CreateRowValueExpressionLiteral(literal);
        }

        [ExcludeFromCodeCoverage]
        internal SqlRowValueExpressionLiteral CreateRowValueExpressionLiteral(SqlLiteralExpr literal)
        {
            return new SqlRowValueExpressionLiteral(literal);
        }

        /// <summary>
        /// Single-child wrapper around an identifier, the simplest name expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSingleNameExpr SingleNameExpr(SqlIdent name)
        {
            return CreateSingleNameExpr(name);
        }

        [ExcludeFromCodeCoverage]
        internal SqlSingleNameExpr CreateSingleNameExpr(SqlIdent name)
        {
            return new SqlSingleNameExpr(name);
        }

        /// <summary>
        /// Produces TREAT ( expr Aas name ); the four fixed tokens are created here in text order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTreatExpr TreatExpr(SqlExpr expr, SqlName name, Comments comments = null)
        {
            var treat = Instance.Keyword(AST.Keyword.Treat, comments);
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var aas = Instance.Keyword(AST.Keyword.Aas, comments);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            return CreateTreatExpr(treat, lpar, expr, aas, name, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal SqlTreatExpr CreateTreatExpr(SqlKeyword treat, SqlPunctuator lpar, SqlExpr expr, SqlKeyword aas, SqlName name, SqlPunctuator rpar)
        {
            return new SqlTreatExpr(treat, lpar, expr, aas, name, rpar);
        }

        /// <summary>
        /// Produces TRIM ( operands ); all trim details live in the operands node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTrimFunction TrimFunction(SqlTrimOperands operands, Comments comments = null)
        {
            var trim = Instance.Keyword(AST.Keyword.Trim, comments);
            var lpar = Instance.Punctuator(AST.Punctuator.Lpar, comments);
            var rpar = Instance.Punctuator(AST.Punctuator.Rpar, comments);

            return CreateTrimFunction(trim, lpar, operands, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal SqlTrimFunction CreateTrimFunction(SqlKeyword trim, SqlPunctuator lpar, SqlTrimOperands operands, SqlPunctuator rpar)
        {
            return new SqlTrimFunction(trim, lpar, operands, rpar);
        }

        /// <summary>
        /// The public parameters put the source first, but Create stores the optional specification
        /// before the source, in text order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTrimOperands TrimOperands(SqlExpr source, SqlTrimOperandsSpec specification = null)
        {
            return CreateTrimOperands(Option.New<SqlTrimOperandsSpec>(specification), source);
        }

        [ExcludeFromCodeCoverage]
        internal SqlTrimOperands CreateTrimOperands(Option<SqlTrimOperandsSpec> specification, SqlExpr source)
        {
            return new SqlTrimOperands(specification, source);
        }

        /// <summary>
        /// Builds the part of TRIM before the source: optional specification, optional character
        /// and optional FROM keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTrimOperandsSpec TrimOperandsSpec(SqlTrimSpecification specification = null, SqlExpr character = null, bool? from = null, Comments comments = null)
        {
            var specification_ = Option.New<SqlTrimSpecification>(specification);
            var character_ = Option.New<SqlExpr>(character);
            // A null from falls back to trimOperandsSpecFromDefaultValue; true adds the FROM
            // keyword, false leaves the Option empty.
            var from_ = (from ?? trimOperandsSpecFromDefaultValue) ? (Option<SqlKeyword>)Instance.Keyword(AST.Keyword.From, comments) : Option<SqlKeyword>.Empty;
            return CreateTrimOperandsSpec(specification_, character_, from_);
        }

        [ExcludeFromCodeCoverage]
        internal SqlTrimOperandsSpec CreateTrimOperandsSpec(Option<SqlTrimSpecification> specification, Option<SqlExpr> character, Option<SqlKeyword> from)
        {
            // With all three parts absent the node is built through the constructor overload
            // taking a LocationInfo by ref. For example, TrimOperandsSpec() with the from default
            // false takes this branch, while with the default true the FROM keyword is present and
            // the three-argument constructor is used.
            if (!specification.HasValue && !character.HasValue && !from.HasValue)
            {
                // A default-constructed LocationInfo is passed by ref because the node has no
                // token of its own.
                var info = new LocationInfo();
                return new SqlTrimOperandsSpec(specification, character, from, ref info);
            }
            return new SqlTrimOperandsSpec(specification, character, from);
        }

        /// <summary>
        /// Produces the LEADING trim specification as a single keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLeadingTrimSpecification LeadingTrimSpecification(Comments comments = null)
        {
            var leading = Instance.Keyword(AST.Keyword.Leading, comments);

            return CreateLeadingTrimSpecification(leading);
        }

        [ExcludeFromCodeCoverage]
        internal SqlLeadingTrimSpecification CreateLeadingTrimSpecification(SqlKeyword leading)
        {
            return new SqlLeadingTrimSpecification(leading);
        }

        /// <summary>
        /// Produces the TRAILING trim specification as a single keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTrailingTrimSpecification TrailingTrimSpecification(Comments comments = null)
        {
            var trailing = Instance.Keyword(AST.Keyword.Trailing, comments);

            return CreateTrailingTrimSpecification(trailing);
        }

        [ExcludeFromCodeCoverage]
        internal SqlTrailingTrimSpecification CreateTrailingTrimSpecification(SqlKeyword trailing)
        {
            return new SqlTrailingTrimSpecification(trailing);
        }

        /// <summary>
        /// Produces the BOTH trim specification as a single keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBothTrimSpecification BothTrimSpecification(Comments comments = null)
        {
            var both = Instance.Keyword(AST.Keyword.Both, comments);

            return CreateBothTrimSpecification(both);
        }

        [ExcludeFromCodeCoverage]
        internal SqlBothTrimSpecification CreateBothTrimSpecification(SqlKeyword both)
        {
            return new SqlBothTrimSpecification(both);
        }

        /// <summary>
        /// Produces UNNEST argumentList [withOrdinality].
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUnnestFunction UnnestFunction(SqlArgumentList argList = null, SqlWithOrdinality withOrdinality = null, Comments comments = null)
        {
            var unnest = Instance.Keyword(AST.Keyword.Unnest, comments);
            // A null argument list is replaced by Instance.ArgumentList(), so UNNEST always has a
            // list, while the ordinality clause stays optional through Option.New.
            var argList_ = argList ?? Instance.ArgumentList();
            var withOrdinality_ = Option.New<SqlWithOrdinality>(withOrdinality); 

            return CreateUnnestFunction(unnest, argList_, withOrdinality_);
        }

        [ExcludeFromCodeCoverage]
        internal SqlUnnestFunction CreateUnnestFunction(SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality)
        {
            return new SqlUnnestFunction(unnest, argList, withOrdinality);
        }
    }
}
