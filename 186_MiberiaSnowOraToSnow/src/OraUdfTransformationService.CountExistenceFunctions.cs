/*
 * Decides whether an Oracle PL/SQL function body has one of a few fixed two-statement shapes, each
 * starting with a SELECT INTO. The first shape is a scalar SELECT INTO whose variable is returned.
 * The second is a COUNT into a variable followed by an IF or a CASE that turns the count into a
 * 1/0 or TRUE/FALSE literal. The third is a lookup whose NO_DATA_FOUND handler returns a constant.
 * The matchers share helpers that normalize names, strip parentheses and check the declared return
 * type. Each runs its checks as a short-circuit chain, so earlier checks guard the casts and bound
 * variables used by later ones. The WHEN OTHERS count decision is stored on the node per item
 * instance, so it is computed once per pair.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    public partial class OraUdfTransformationService
    {
        /// <summary>
        /// True only for exactly two statements, a scalar SELECT INTO then a RETURN of that same
        /// unqualified variable, with no exception handler, and with the variable's category not
        /// contradicting the declared return type.
        /// </summary>
        internal static bool HasOnlyOneSelectInto(ICompound node, OraPlBody plBody)
        {
            // A null body fails here. Any exception handler also rejects the body; bodies with a
            // NO_DATA_FOUND handler are matched separately by TryMatchNoDataFoundLookupShape.
            if (plBody == null
                || plBody.Stats.Count != 2
                || plBody.ExceptionHandlerClause.HasValue)
            {
                return false;
            }

            if (ExtractSqlStat(plBody.Stats.First) is not SqlSelect select)
            {
                return false;
            }

            // The property pattern also rejects a RETURN without a value, because
            // ReturnValue.Value must be a SqlExpr.
            if (ExtractSqlStat(plBody.Stats[1]) is not SqlReturnStatement { ReturnValue.Value: SqlExpr returnExpr })
            {
                return false;
            }

            // A BULK COLLECT INTO fills a collection rather than one scalar, so it is turned away
            // before the scalar check.
            if (select.SelectBody.IntoClause is OraPlBulkCollectIntoClause)
            {
                return false;
            }

            if (!IsScalarSelectInto(select, out string intoVariable))
            {
                return false;
            }

            // Stripping parentheses lets RETURN (v) and RETURN ((v)) match just like RETURN v.
            SqlExpr returnedExpr = Unparenthesize(returnExpr);
            // A dotted name such as r.f is rejected even when its last part equals the INTO
            // variable. The name comparison is ordinal, on normalized text.
            if (returnedExpr is not ISqlName returnedName
                || !IsUnqualifiedVariableReference(returnedName)
                || !DeclaredNameMatches(returnedName, intoVariable))
            {
                return false;
            }

            return QueriedVariableAgreesWithDeclaredReturnType(node, intoVariable);
        }

        /// <summary>
        /// A null name is treated as empty text, and surrounding whitespace is trimmed before
        /// normalizing. Every name comparison in this class goes through here, so both sides of a
        /// comparison are normalized the same way.
        /// </summary>
        private static string NormalizeVariableName(string? name)
        {
            return OraIdentifierUtils.NormalizeIdentifier((name ?? string.Empty).Trim());
        }

        /// <summary>
        /// Keeps only the part after the last dot and normalizes it again. For example, a
        /// normalized name "T.COL" has its last dot at index 1, so Substring(2) gives "COL". A name
        /// with no dot is returned as normalized.
        /// </summary>
        private static string NormalizeReadName(ISqlName name)
        {
            string normalized = NormalizeVariableName(name.GetName(NameFormat.Snow));
            int separator = normalized.LastIndexOf('.');
            return separator < 0
                ? normalized
                : NormalizeVariableName(normalized.Substring(separator + 1));
        }

        private static bool IsUnqualifiedVariableReference(ISqlName name)
        {
            // The dot is looked for after normalization, so trimming cannot hide or reveal a
            // qualifier.
            return !NormalizeVariableName(name.GetName(NameFormat.Snow)).Contains('.');
        }

        private static bool DeclaredNameMatches(ISqlName name, string? variableName)
        {
            // Both the AST name and the stored variable name are normalized before the ordinal
            // comparison, so matching does not depend on how either one was spelled.
            return string.Equals(
                NormalizeVariableName(name.GetName(NameFormat.Snow)),
                NormalizeVariableName(variableName),
                StringComparison.Ordinal);
        }

        /// <summary>
        /// Removes every layer of parentheses that wraps exactly one expression.
        /// </summary>
        internal static SqlExpr Unparenthesize(SqlExpr expr)
        {
            SqlExpr current = expr;
            // Only parentheses wrapping exactly one expression are peeled. A parenthesized list
            // such as (a, b) stops the loop. For example, ((x)) becomes (x) and then x.
            while (current is SqlParenthesizedExpr { Expr.Count: 1 } wrapped)
            {
                SqlExpr? inner = wrapped.Expr.First;
                // A single-element list with a null entry stops the peeling and returns the
                // wrapper, not null.
                if (inner == null)
                {
                    break;
                }
                current = inner;
            }
            return current;
        }

        private static bool QueriedVariableAgreesWithDeclaredReturnType(
            ICompound node,
            string intoVariable)
        {
            // When the declared return category cannot be determined, nothing can contradict it,
            // so the check passes.
            OraLiftedValueCategory declaredReturn = GetDeclaredReturnCategory(node);
            if (declaredReturn == OraLiftedValueCategory.Unknown)
            {
                return true;
            }

            var categories = BuildVariableCategories(node);
            // The check fails only when both categories are known and differ. A variable missing
            // from the map, or one whose category is Unknown, is accepted. For example, a declared
            // Numeric return fails only when the variable is mapped to some other known category.
            return !categories.TryGetValue(NormalizeVariableName(intoVariable), out OraLiftedValueCategory queried)
                || queried == OraLiftedValueCategory.Unknown
                || queried == declaredReturn;
        }

        /// <summary>
        /// Matches an Oracle function that counts rows into a variable and returns an
        /// existence literal depending on that count.
        /// </summary>
        public static bool IsCountExistenceFunction(ICompound node)
        {
            // Only the yes/no answer is needed, so the matched select and literals are discarded.
            return TryMatchCountExistenceFunction(
                node,
                out _,
                out _,
                out _);
        }

        /// <summary>
        /// Returns the counted query and its single source table of a count existence function.
        /// </summary>
        public static bool TryGetCountExistenceSourceTable(
            ICompound node,
            [NotNullWhen(true)] out SqlSelect? select,
            [NotNullWhen(true)] out string? tableName)
        {
            // tableName is cleared first so that every false path leaves it null. select is nulled
            // on failure because the matcher may already have set it.
            tableName = null;
            if (TryMatchCountExistenceFunction(
                    node,
                    out select,
                    out _,
                    out _) &&
                select.SelectBody.FromClause?.SingleTableSource is
                    ISqlSingleTableReference source)
            {
                // A source without a resolvable base table name fails the match.
                SqlName tableReference = source.GetBaseTableName();
                if (tableReference == null)
                {
                    select = null;
                    return false;
                }

                // The name is taken in its Snow form; a blank result gives false.
                tableName = tableReference.GetName(NameFormat.Snow);
                return !string.IsNullOrWhiteSpace(tableName);
            }

            select = null;
            return false;
        }

        private static bool TryMatchCountExistenceFunction(
            ICompound node,
            [NotNullWhen(true)] out SqlSelect? selectInto,
            [NotNullWhen(true)] out SqlLiteralExpr? trueResult,
            [NotNullWhen(true)] out SqlLiteralExpr? falseResult)
        {
            // All outputs start as null so a failing chain never leaks partial results through
            // selectInto.
            selectInto = null;
            trueResult = null;
            falseResult = null;

            OraPlBody? plBody = GetFunctionBody(node);
            // The order matters: countVariable is bound only after TryGetCountIntoVariable
            // succeeds, and the literals only after TryGetExistenceResults succeeds. Stats.Last is
            // the second statement because the count was already checked to be 2. The final checks
            // compare the literal pair with the declared return type and with any NO_DATA_FOUND
            // handler.
            if (plBody == null
                || !DeclareSectionAllowsLift(node, false)
                || plBody.Stats.Count != 2
                || ExtractSqlStat(plBody.Stats.First) is not SqlSelect select
                || !TryGetCountIntoVariable(select, out string? countVariable)
                || ExtractSqlStat(plBody.Stats.Last) is not ISqlStatement existenceReturn
                || !TryGetExistenceResults(
                    existenceReturn,
                    countVariable,
                    out trueResult,
                    out falseResult)
                || !ExistenceResultsAgreeWithDeclaredReturnType(
                    node,
                    trueResult,
                    falseResult)
                || !HasEquivalentNoDataFoundHandler(plBody, falseResult))
            {
                return false;
            }

            selectInto = select;
            return true;
        }

        private static bool TryGetCountIntoVariable(
            SqlSelect select,
            [NotNullWhen(true)] out string? variableName)
        {
            // variableName is reset on failure because IsScalarSelectInto may have set it before a
            // later clause or projection check fails.
            variableName = null;
            if (!IsScalarSelectInto(select, out variableName)
                || HasUnsupportedCountExistenceClauses(select)
                || !IsSupportedCountProjection(select.SelectBody.Columns.First))
            {
                variableName = null;
                return false;
            }

            return true;
        }

        private static bool HasUnsupportedCountExistenceClauses(SqlSelect select)
        {
            SqlSelectBody body = select.SelectBody;
            // Each listed clause can change how many rows the count query yields or which rows it
            // counts; for example, GROUP BY yields one count per group. Any of them rejects the
            // pattern, including a MODEL clause on an Oracle select body and a row offset or FETCH
            // FIRST limit.
            return body.GroupByClause != null
                || body.HavingClause != null
                || body.WindowsClause != null
                || body.OrderByClause != null
                || body.HierarchicalClause != null
                || (body as OraSelectBody)?.ModelClause != null
                || select.ResultOffset.HasValue
                || select.FetchFirstClause.HasValue;
        }

        private static bool IsSupportedCountProjection(SqlExpr? projection)
        {
            // Accepts only COUNT with exactly one argument. The name is compared
            // case-insensitively in its original form, so count(*) also matches. A composite
            // function with any post-functions attached is rejected.
            if (projection is not SqlFunctionExpr count
                || count is SqlCompositeFunction { PostFunctions.Count: > 0 }
                || !FunctionArgumentUtils.GetFunctionName(count, NameFormat.Original)
                        .Equals("COUNT", StringComparison.OrdinalIgnoreCase)
                || count.ArgumentList.Arguments is not { Count: 1 } arguments
                || arguments.First is not SqlArgument { Expr: SqlExpr argument })
            {
                return false;
            }

            return IsSupportedCountArgument(argument);
        }

        private static bool IsSupportedCountArgument(SqlExpr argument)
        {
            // A non-NULL literal such as COUNT(1) counts every row, as COUNT(*) does, so it is
            // allowed. COUNT(NULL) always yields 0, so it is refused.
            if (argument is SqlLiteralExpr literal)
            {
                return !literal.Literal.Text.Equals(
                    NullLiteralText,
                    StringComparison.OrdinalIgnoreCase);
            }

            // Besides literals, only "*" is accepted. A column argument such as COUNT(c) skips
            // NULLs, so it is not treated as a row count.
            return argument is ISqlName name
                   && name.GetName(NameFormat.Snow).Equals(
                       "*",
                       StringComparison.Ordinal);
        }

        private static bool TryGetExistenceResults(
            ISqlStatement statement,
            string countVariable,
            [NotNullWhen(true)] out SqlLiteralExpr? trueResult,
            [NotNullWhen(true)] out SqlLiteralExpr? falseResult)
        {
            // Two accepted forms for the second statement: an IF with two branches, or a RETURN of
            // a searched CASE. Any other statement kind fails with both outputs null.
            if (statement is SqlIfStatement ifStatement)
            {
                return TryGetExistenceResults(
                    ifStatement,
                    countVariable,
                    out trueResult,
                    out falseResult);
            }
            if (statement is SqlReturnStatement returnStatement)
            {
                return TryGetExistenceResults(
                    returnStatement,
                    countVariable,
                    out trueResult,
                    out falseResult);
            }

            trueResult = null;
            falseResult = null;
            return false;
        }

        private static bool TryGetExistenceResults(
            SqlIfStatement ifStatement,
            string countVariable,
            [NotNullWhen(true)] out SqlLiteralExpr? trueResult,
            [NotNullWhen(true)] out SqlLiteralExpr? falseResult)
        {
            trueResult = null;
            falseResult = null;
            // Matches IF v > 0 THEN RETURN lit; ELSE RETURN lit; END IF with no ELSIF. The
            // condition must have the count name on the left and the literal text "0" on the
            // right, so 0 < v or v >= 1 do not match.
            if (ifStatement.ElseIf.Any()
                || ifStatement.ConditionalExpression is not SqlGt
                {
                    Left: ISqlName countName,
                    Right: SqlLiteralExpr { Literal.Text: "0" }
                }
                || !DeclaredNameMatches(countName, countVariable)
                || !TryGetSingleReturnLiteral(ifStatement.Statements, out trueResult)
                || !ifStatement.Else.HasValue
                || !TryGetSingleReturnLiteral(ifStatement.Else.Value.Statements, out falseResult))
            {
                return false;
            }

            // The pair must be 1/0 or TRUE/FALSE in that order, so a reversed pair such as 0/1
            // fails.
            return IsNumericExistencePair(trueResult, falseResult)
                || IsBooleanExistencePair(trueResult, falseResult);
        }

        private static bool TryGetExistenceResults(
            SqlReturnStatement returnStatement,
            string countVariable,
            [NotNullWhen(true)] out SqlLiteralExpr? trueResult,
            [NotNullWhen(true)] out SqlLiteralExpr? falseResult)
        {
            trueResult = null;
            falseResult = null;
            // Matches RETURN CASE WHEN v > 0 THEN lit ELSE lit END. The CASE must have no operand
            // and exactly two options, a WHEN first and an ELSE last. The outer parentheses are
            // stripped first.
            if (returnStatement.ReturnValue is
                    { HasValue: true, Value: SqlExpr returned }
                && Unparenthesize(returned) is SqlCaseExpr
                {
                    Expr.HasValue: false,
                    CaseOption:
                    {
                        Count: 2
                    } caseOption
                }
                && caseOption.First is SqlCaseWhen
                {
                    Condition: SqlGt
                    {
                        Left: ISqlName countName,
                        Right: SqlLiteralExpr { Literal.Text: "0" }
                    },
                    Expr: SqlLiteralExpr whenTrue
                }
                && DeclaredNameMatches(countName, countVariable)
                && caseOption.Last is SqlCaseElse
                {
                    Expr: SqlLiteralExpr whenFalse
                })
            {
                // The outputs are assigned before the pair check, so a false return here can leave
                // them set.
                trueResult = whenTrue;
                falseResult = whenFalse;
                return IsNumericExistencePair(trueResult, falseResult)
                    || IsBooleanExistencePair(trueResult, falseResult);
            }

            return false;
        }

        private static bool IsNumericExistencePair(
            SqlLiteralExpr? trueResult,
            SqlLiteralExpr? falseResult)
        {
            // The comparison is case-insensitive through IsLiteral.
            return IsLiteral(trueResult, "1") && IsLiteral(falseResult, "0");
        }

        private static bool IsBooleanExistencePair(
            SqlLiteralExpr? trueResult,
            SqlLiteralExpr? falseResult)
        {
            // true/false in any letter case matches.
            return IsLiteral(trueResult, "TRUE")
                && IsLiteral(falseResult, "FALSE");
        }

        private static bool IsLiteral(SqlLiteralExpr? literal, string expected)
        {
            // The null-forgiving operator relies on callers passing only literals that have
            // already been matched.
            return literal!.Literal.Text.Equals(
                       expected,
                       StringComparison.OrdinalIgnoreCase);
        }

        private static bool ExistenceResultsAgreeWithDeclaredReturnType(
            ICompound node,
            SqlLiteralExpr? trueResult,
            SqlLiteralExpr? falseResult)
        {
            // A TRUE/FALSE pair needs a declared type of exactly SqlType.Bit. A 1/0 pair needs a
            // declared category of Numeric. Any other combination fails.
            if (IsBooleanExistencePair(trueResult, falseResult))
            {
                SqlDataType? declaredType = GetDeclaredReturnType(node);
                return declaredType != null
                       && declaredType.Value == SqlType.Bit;
            }

            return IsNumericExistencePair(trueResult, falseResult)
                   && GetDeclaredReturnCategory(node)
                       == OraLiftedValueCategory.Numeric;
        }

        private static bool TryGetSingleReturnLiteral(
            Sequence<ISqlStatement> statements,
            [NotNullWhen(true)] out SqlLiteralExpr? result)
        {
            result = null;
            // Exactly one statement, a RETURN of a literal. Parentheses are not stripped here, so
            // RETURN (1) does not match.
            if (statements.Count != 1
                || ExtractSqlStat(statements.First) is not SqlReturnStatement
                {
                    ReturnValue.Value: SqlLiteralExpr literal
                })
            {
                return false;
            }

            result = literal;
            return true;
        }

        private static bool HasEquivalentNoDataFoundHandler(
            OraPlBody plBody,
            SqlLiteralExpr? falseResult)
        {
            // A body with no handler clause places no constraint on the literals.
            if (!plBody.ExceptionHandlerClause.HasValue)
            {
                return true;
            }

            var handlers = plBody.ExceptionHandlerClause.Value.ExceptionHandlers;
            // Exactly one handler, catching NO_DATA_FOUND alone, with a single RETURN literal. A
            // condition such as NO_DATA_FOUND OR TOO_MANY_ROWS is rejected through
            // AdditionalExceptions.
            if (handlers.Count != 1
                || handlers.First is not
                    {
                        Condition: { Count: 1 } conditions,
                        Statements: var statements
                    }
                || conditions.First is not SqlExceptionOrSequence
                {
                    AdditionalExceptions.Count: 0
                } exception
                || exception.GetName() is not ISqlName exceptionName
                || !OraNoDataFoundSourceRules.IsNoDataFoundIdentifier(exceptionName)
                || !TryGetSingleReturnLiteral(
                    statements,
                    out SqlLiteralExpr? fallback))
            {
                return false;
            }

            // The handler literal must match the false branch text, ignoring case. For example, a
            // false result 0 with a handler returning 0 passes, while a handler returning 1 fails.
            return IsLiteral(fallback, falseResult!.Literal.Text);
        }

        private static bool BodyIsWhollyTheQuery(
            ICompound? sourceCompound,
            OraPlBody sourceBody)
        {
            // A null compound fails. Otherwise either the select-into shape matches, or, for a
            // SqlCreateFunction only, a single bare SELECT does.
            return sourceCompound != null
                   && (HasOnlyOneSelectInto(sourceCompound, sourceBody)
                       || (sourceCompound is SqlCreateFunction
                           && HasOnlyOneBareSelect(sourceBody)));
        }

        /// <summary>
        /// Matches a lookup function: one bare SELECT INTO whose variable is returned, with a
        /// body-level NO_DATA_FOUND handler returning a constant, whose query picks its row by
        /// its predicate alone and reads only parameters and columns.
        /// </summary>
        internal static bool TryMatchNoDataFoundLookup(
            ICompound node,
            OraPreprocessContext ctx,
            [NotNullWhen(true)] out SqlSelect? selectInto,
            [NotNullWhen(true)] out SqlExpr? handlerConstant)
        {
            // The shape is checked first, and then the query itself is checked against ctx.
            if (!TryMatchNoDataFoundLookupShape(node, out selectInto, out handlerConstant))
            {
                return false;
            }

            // TryReadQueriedColumns yields the returned and selected column-name sets that the
            // next two checks consume. Both outputs are reset because the shape match had already
            // set them.
            if (!QueryPicksItsRowByPredicateAlone(selectInto!, ctx)
                || !TryReadQueriedColumns(
                    selectInto!,
                    ctx,
                    out HashSet<string> returnedColumnNames,
                    out HashSet<string> selectedColumnNames)
                || !ParametersAreNotSpelledLikeAColumn(node, returnedColumnNames)
                || !QueryReadsOnlyParametersAndColumns(
                    selectInto!,
                    node,
                    returnedColumnNames,
                    selectedColumnNames))
            {
                selectInto = null;
                handlerConstant = null;
                return false;
            }

            return true;
        }

        private static bool TryMatchNoDataFoundLookupShape(
            ICompound node,
            [NotNullWhen(true)] out SqlSelect? selectInto,
            [NotNullWhen(true)] out SqlExpr? handlerConstant)
        {
            selectInto = null;
            handlerConstant = null;

            OraPlBody? plBody = GetFunctionBody(node);
            // This is the same statement shape as HasOnlyOneSelectInto, but the NO_DATA_FOUND
            // handler is required rather than forbidden, and the declare section must allow
            // lifting.
            if (plBody == null
                || plBody.Stats.Count != 2
                || !DeclareSectionAllowsLift(node, false)
                || !TryGetNoDataFoundConstant(plBody, out handlerConstant))
            {
                return false;
            }

            // handlerConstant is already set at this point, so it is cleared below when the
            // statements do not match.
            if (ExtractSqlStat(plBody.Stats.First) is SqlSelect selectStat
                && ExtractSqlStat(plBody.Stats[1]) is SqlReturnStatement { ReturnValue.Value: SqlExpr returnExpr }
                && IsScalarSelectInto(selectStat, out string intoVariable)
                && Unparenthesize(returnExpr) is ISqlName returnedVariable
                && IsUnqualifiedVariableReference(returnedVariable)
                && DeclaredNameMatches(returnedVariable, intoVariable)
                && QueriedVariableAgreesWithDeclaredReturnType(node, intoVariable))
            {
                selectInto = selectStat;
                return true;
            }

            handlerConstant = null;
            return false;
        }

        /// <summary>
        /// True when the body's first handler catches NO_DATA_FOUND alone and its statements
        /// are a bare RETURN of exactly one constant. A second handler is allowed only when it
        /// is a transparent OTHERS handler.
        /// </summary>
        private static bool TryGetNoDataFoundConstant(
            OraPlBody plBody,
            [NotNullWhen(true)] out SqlExpr? handlerConstant)
        {
            handlerConstant = null;
            if (!plBody.ExceptionHandlerClause.HasValue)
            {
                return false;
            }

            Sequence<SqlExceptionHandler> handlers =
                plBody.ExceptionHandlerClause.Value.ExceptionHandlers;
            int handlerCount = handlers.Count;
            // One or two handlers are allowed, and no more.
            if (handlerCount < 1 || handlerCount > 2)
            {
                return false;
            }

            // A second handler must be a bare OTHERS re-raise, which lets every other error
            // propagate unchanged.
            if (handlers.Count == 2
                && !IsTransparentOthersHandler(handlers[1]))
            {
                return false;
            }

            var handler = handlers.First;
            // The first handler must name NO_DATA_FOUND as its only condition, with no additional
            // exceptions.
            if (handler.Condition is not { Count: 1 } conditions
                || conditions.First is not SqlExceptionOrSequence
                {
                    AdditionalExceptions.Count: 0
                } exception
                || exception.GetName() is not ISqlName exceptionName
                || !OraNoDataFoundSourceRules.IsNoDataFoundIdentifier(exceptionName))
            {
                return false;
            }

            return TryGetSingleReturnConstant(
                handler.Statements,
                out handlerConstant);
        }

        /// <summary>
        /// An OTHERS handler whose only statement is a RAISE with no options.
        /// </summary>
        private static bool IsTransparentOthersHandler(SqlExceptionHandler handler)
        {
            // Inside a PL/SQL handler, a RAISE without options re-raises the current exception, so
            // the handler adds no behavior of its own.
            return IsOthersHandler(handler)
                && handler.Statements.Count == 1
                && ExtractSqlStat(handler.Statements.First) is SqlRaise
                {
                    Options:
                    {
                        Count: 0
                    }
                };
        }

        /// <summary>
        /// The single RETURN of a literal constant, or of that constant behind one unary minus.
        /// </summary>
        private static bool TryGetSingleReturnConstant(
            Sequence<ISqlStatement> statements,
            [NotNullWhen(true)] out SqlExpr? constant)
        {
            constant = null;
            // Unlike TryGetSingleReturnLiteral, this strips the outer parentheses and allows one
            // unary minus. For example, RETURN ((-5)) is accepted, while RETURN -x is rejected
            // because the negated expression is not a literal.
            if (statements.Count != 1
                || ExtractSqlStat(statements.First) is not SqlReturnStatement
                {
                    ReturnValue.Value: SqlExpr value
                })
            {
                return false;
            }

            SqlExpr candidate = Unparenthesize(value);
            if (candidate is not SqlLiteralExpr
                && candidate is not SqlNegate
                {
                    Expr: SqlLiteralExpr
                })
            {
                return false;
            }

            constant = candidate;
            return true;
        }

        private static bool TryMatchWhenOthersCountLift(ICompound node, OraPreprocessContext ctx)
        {
            // A decision already stored for this node and item instance is reused, whether it was
            // true or false.
            bool? decision = OraDecorations.GetWhenOthersCountLiftDecision(node, ctx.ItemInstance);
            if (decision.HasValue)
            {
                return decision.Value;
            }

            // On the first request the decision is computed and then stored, so
            // IsLiftableWhenOthersCount runs at most once for each node and item-instance pair.
            bool liftable = IsLiftableWhenOthersCount(node, ctx);
            OraDecorations.SetWhenOthersCountLiftDecision(node, ctx.ItemInstance, liftable);
            return liftable;
        }
    }

}
