/*
 * Attaches case-sensitivity decorations to GROUP BY, ORDER BY, comparison, LIKE and IN nodes
 * through ctx.ItemInstance, for later conversion steps to read. SetTdCaseSensitivityHelper picks
 * the ICaseSensitivityHelper from the service's UseCollateForCaseSpecification flag, choosing the
 * collate helper when it is true and TdCaseSensitivityHelper otherwise, and keeps the service for
 * session-mode lookups. Each method unwraps operands with GetSingleInnerExpr and asks the chosen
 * helper for values. IN and LIKE against a single-select subquery pair left expressions with
 * select columns by position, and store the same list on both the predicate and the select body.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Common.Interfaces.CaseSensitivity;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers.Collate;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;

[Export]
public class TdSessionModeDecorationsHelper
{
    /// <summary>
    /// Every AddDecoration method depends on this field, so it must be set, as the constructor
    /// does, before any of them runs.
    /// </summary>
    private ICaseSensitivityHelper tdCaseSensitivityHelper;
    /// <summary>
    /// Read only by SessionStringComparison, for the session mode and the collate flag.
    /// </summary>
    private TdSessionModeConversionService tdSessionModeConversionService;

    [ImportingConstructor]
    public TdSessionModeDecorationsHelper(TdCaseSensitivityHelper caseSensitivityNoCollateHelper, TdCaseSensitivityCollateHelper caseSensitivityCollateHelper, TdSessionModeConversionService tdSessionModeConversionService)
    {
        SetTdCaseSensitivityHelper(caseSensitivityNoCollateHelper, caseSensitivityCollateHelper, tdSessionModeConversionService);
    }

    /// <summary>
    /// Public so the helper can be chosen again later. The service must not be null, because its
    /// flag is read here.
    /// </summary>
    public void SetTdCaseSensitivityHelper(TdCaseSensitivityHelper caseSensitivityNoCollateHelper, TdCaseSensitivityCollateHelper caseSensitivityCollateHelper, TdSessionModeConversionService tdSessionModeConversionService)
    {
        this.tdSessionModeConversionService = tdSessionModeConversionService;
        tdCaseSensitivityHelper = tdSessionModeConversionService.UseCollateForCaseSpecification
          ? caseSensitivityCollateHelper
          : caseSensitivityNoCollateHelper;
    }

    public void AddDecorationForGroupBy(SqlGroupBy groupBy, T12ToSnowReplacerContext ctx)
    {
        // Holds one entry per column in column order, so positions line up with groupBy.Columns.
        List<CaseSensitivityEnum> value = [];
        var hasValue = false;

        foreach (var columnExpr in groupBy.Columns)
        {
            CaseSensitivityEnum exprCaseSensitivity;
            // Only grouping expressions are evaluated. Other column kinds get a NotSpecified entry
            // so the positions stay aligned.
            if (columnExpr is SqlGroupingExpr groupingExpr)
            {
                exprCaseSensitivity = tdCaseSensitivityHelper.GetExprCaseSensitivity(groupingExpr.Expr.GetSingleInnerExpr(), ctx);
                if (exprCaseSensitivity != CaseSensitivityEnum.NotSpecified && !hasValue)
                {
                    hasValue = true;
                }
            }
            else
            {
                exprCaseSensitivity = CaseSensitivityEnum.NotSpecified;
            }

            value.Add(exprCaseSensitivity);
        }

        // The list is stored only if some entry is specified. For example, GROUP BY over two
        // integer columns stores nothing.
        if (hasValue)
        {
            groupBy.SetCaseSensitivities(ctx.ItemInstance, value);
        }
    }

    public void AddDecorationForOrderBy(SqlOrderBy orderBy, T12ToSnowReplacerContext ctx)
    {
        List<CaseSensitivityEnum> value = [];
        var hasValue = false;

        foreach (var columnExpr in orderBy.Columns)
        {
            CaseSensitivityEnum exprCaseSensitivity;
            // Mirrors the GROUP BY logic, but evaluates only SqlOrderDirection entries.
            if (columnExpr is SqlOrderDirection orderDirection)
            {
                exprCaseSensitivity = tdCaseSensitivityHelper.GetExprCaseSensitivity(orderDirection.Expr.GetSingleInnerExpr(), ctx);
                if (exprCaseSensitivity != CaseSensitivityEnum.NotSpecified && !hasValue)
                {
                    hasValue = true;
                }
            }
            else
            {
                exprCaseSensitivity = CaseSensitivityEnum.NotSpecified;
            }

            value.Add(exprCaseSensitivity);
        }

        if (hasValue)
        {
            orderBy.SetCaseSensitivities(ctx.ItemInstance, value);
        }
    }

    public void AddDecorationForRegularComparison(SqlExpr left, SqlExpr right, ICompound comparisonNode, T12ToSnowReplacerContext ctx)
    {
        var leftExpr = left.GetSingleInnerExpr();
        var rightExpr = right.GetSingleInnerExpr();

        // Determine case sensitivity using flattened logic
        var value = tdCaseSensitivityHelper.GetComparisonCaseSensitivity(leftExpr, rightExpr, ctx);

        // The value is stored even when it is NotSpecified. AddDecorationForRecordFieldComparison
        // later checks for exactly that value.
        comparisonNode.SetCaseSensitivity(ctx.ItemInstance, value);
    }

    public void AddDecorationForRecordFieldComparison(SqlExpr left, SqlExpr right, ICompound comparisonNode, T12ToSnowReplacerContext ctx)
    {
        var (leftIsUntyped, rightIsUntyped) = comparisonNode.GetUntypedRecordFieldOperands(ctx.ItemInstance);

        // Returns early when neither operand is an untyped record field.
        if (!leftIsUntyped && !rightIsUntyped)
        {
            return;
        }

        // An already specified main case sensitivity leaves the record-field decoration unset.
        if (comparisonNode.GetCaseSensitivity(ctx.ItemInstance) != CaseSensitivityEnum.NotSpecified)
        {
            return;
        }

        // The typed side is taken as the other operand. If both are untyped, the right one is
        // used.
        var knownSide = leftIsUntyped ? right : left;
        var knownExpr = knownSide.GetSingleInnerExpr();
        // The typed side is compared with an empty string literal. The result is stored as a
        // separate record-field text decoration, not as the node's main value.
        var anonymousLiteral = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(string.Empty, default));
        var value = tdCaseSensitivityHelper.GetComparisonCaseSensitivity(knownExpr, anonymousLiteral, ctx);

        comparisonNode.SetRecordFieldTextCaseSensitivity(ctx.ItemInstance, value);
    }

    public void AddDecorationForLike(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
    {
        // Only a subquery whose query expression is a SqlSelect takes the subquery path. Every
        // other right side is treated as a scalar comparison.
        var subQuery = node.Right.GetSingleInnerExpr() is SqlSubQuery subQuerySelect
                       && subQuerySelect.QueryExpression is SqlSelect select
            ? select
            : null;

        if (subQuery is not null)
        {
            var leftExprs = node.Left.GetExpressions();
            AddCaseSpecificationDecorationsWhenSubQuery(node, leftExprs, subQuery, ctx);
        }
        else                   // ANY/SOME/ALL – only the first scalar has to be compared
        {
            var rightExpr = node is TdLikeQuantified q
                ? q.Right.GetExpressions().First()
                : node.Right;

            AddDecorationForRegularComparison(node.Left, rightExpr, node, ctx);
        }
    }

    public void AddDecorationForInPredicate(SqlInPredicate node, T12ToSnowReplacerContext ctx)
    {
        var leftExpressions = node.RowValuePredicand.GetExpressions();

        // A null result at any step of this chain means there is no single-select subquery, and
        // the list branch is taken.
        var rightSubquery = (node.InPredicateValue.GetSingleInnerExpr() as SqlSubQuery)?.QueryExpression as SqlSelect;

        if (rightSubquery != null)
        {
            AddCaseSpecificationDecorationsWhenSubQuery(node, leftExpressions, rightSubquery, ctx);
        }
        else
        {
            // Only the first left expression is compared here, so leftExpressions must contain at
            // least one element or the index throws.
            var leftExprWhenNoSubquery = leftExpressions[0].GetSingleInnerExpr();
            AddCaseSpecificationDecorationsWhenSingleLeftExpr(node, leftExprWhenNoSubquery, ctx);
        }
    }

    private void AddCaseSpecificationDecorationsWhenSingleLeftExpr(SqlInPredicate node, SqlExpr leftExpr, T12ToSnowReplacerContext ctx)
    {
        // Yields one entry per list item, in order. For example, x IN ('a', b) yields two
        // decorations.
        var rightExprs = node.InPredicateValue.GetExpressions();

        List<CaseSensitivityEnum> csDecorationValues = [];
        foreach (var rightExpr in rightExprs)
        {
            // Use the parent method to determine case sensitivity
            var caseSensitivity = tdCaseSensitivityHelper.GetComparisonCaseSensitivity(leftExpr, rightExpr, ctx);
            csDecorationValues.Add(caseSensitivity);
        }

        node.SetCaseSensitivities(ctx.ItemInstance, csDecorationValues);
    }

    private void AddCaseSpecificationDecorationsWhenSubQuery(ICompound node, List<SqlExpr> leftExpressions, SqlSelect select, T12ToSnowReplacerContext ctx)
    {
        // When the counts differ, the node is left without any decoration.
        if (leftExpressions.Count != select.SelectBody.Columns.Count)
        {
            return;
        }

        List<CaseSensitivityEnum> csDecorationValues = [];
        for (var i = 0; i < select.SelectBody.Columns.Count; i++)
        {
            var leftSubqueryExpr = leftExpressions[i];
            var rightSingleExpr = select.SelectBody.Columns[i];

            // Use the parent method to determine case sensitivity
            var caseSensitivity = tdCaseSensitivityHelper.GetComparisonCaseSensitivity(leftSubqueryExpr, rightSingleExpr, ctx);
            // When both sides give NotSpecified, the right column is not known non-string, and the
            // left maps to a databases-catalog field, the session default applies instead.
            if (caseSensitivity == CaseSensitivityEnum.NotSpecified && rightSingleExpr is not null
                && !TdCaseSensitivityHelper.IsKnownNonStringType(rightSingleExpr, ctx)
                && IsDatabasesCatalogNameField(leftSubqueryExpr, ctx))
            {
                caseSensitivity = SessionStringComparison();
            }

            csDecorationValues.Add(caseSensitivity);
        }

        // The same list goes on the predicate and the select body, so the positions match on both
        // sides.
        node.SetCaseSensitivities(ctx.ItemInstance, csDecorationValues);
        select.SelectBody.SetCaseSensitivities(ctx.ItemInstance, csDecorationValues);
    }

    /// <summary>
    /// Gets the default case sensitivity of string comparisons for the current session mode.
    /// </summary>
    private CaseSensitivityEnum SessionStringComparison()
    {
        var ansiSessionMode = tdSessionModeConversionService.SessionMode ==
            TdSessionMode.Ansi;

        // The collate flag selects the COLLATE enum values. For example, ANSI with the flag gives
        // CollateEnUsaCasespecific, and non-ANSI without it gives NotCaseSensitive.
        if (tdSessionModeConversionService.UseCollateForCaseSpecification)
        {
            return ansiSessionMode
                ? CaseSensitivityEnum.CollateEnUsaCasespecific
                : CaseSensitivityEnum.CollateEnUsaNotCasespecific;
        }

        return ansiSessionMode ? CaseSensitivityEnum.CaseSensitive : CaseSensitivityEnum.NotCaseSensitive;
    }

    private static bool IsDatabasesCatalogNameField(SqlExpr expr, T12ToSnowReplacerContext ctx)
    {
        var single = expr.GetSingleInnerExpr();

        if (single is SqlSingleNameExpr name)
        {
            // A bare name is tried first as an unqualified field and then as a correlated field.
            if (TdDatabasesCatalogFieldMapping.TryMapUnqualified(name.GetName(), ctx, out _))
            {
                return true;
            }

            return TdDatabasesCatalogFieldMapping.TryMapCorrelatedField(name, ctx, out _);
        }

        // A qualified name needs both parts. The right part is the field and the left part is its
        // qualifier.
        if (single is SqlQualifiedNameExpr { Left: { } left, Right: { } right })
        {
            return TdDatabasesCatalogFieldMapping.TryMapQualified(right.GetName(), left.GetName(), ctx, out _);
        }

        // Any other expression shape is not a catalog field.
        return false;
    }
}
