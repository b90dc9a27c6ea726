/*
 * Rewrites an UPDATE statement so it reads its rows from a LATERAL subquery, but only when the
 * context's ForAll pattern is marked for the Pattern transformation. NewNode gets the inner query
 * from the injected select builder and wraps it as a lateral FROM element with an optional alias.
 * It places that FROM option ahead of the statement's other options, which ProcessUpdateOptions
 * has already rewritten so that bare target-table columns in WHERE conditions are qualified after
 * a symbol-resolver check. A cursor-usage warning is added when the cursor query is not a plain
 * name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllUpdateReplacer : OraToSSSingleReplaceAstDelegate<SqlUpdateStatement, SqlUpdateStatement, OraForAllToSnowContext>
{
    /// <summary>
    /// Import(AllowDefault = true) makes the container pass null when no export exists, so an
    /// export must be present whenever this replacer applies.
    /// </summary>
    private readonly IForAllSelectBuilder ForAllSelectBuilder;
    private readonly IOraCursorUsagesUtils OraCursorUsagesUtils;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    [ImportingConstructor]
    public OraToSSForAllUpdateReplacer(
        [Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder,
        [Import(AllowDefault = true)] IOraCursorUsagesUtils oraCursorUsagesUtils)
    {
        ForAllSelectBuilder = forAllSelectBuilder;
        OraCursorUsagesUtils = oraCursorUsagesUtils;
    }

    /// <summary>
    /// If ForAllPattern is null, the ?. comparison is false, so statements outside a ForAll pattern
    /// are not rewritten here.
    /// </summary>
    protected override bool CustomIsApplicable(SqlUpdateStatement node, OraForAllToSnowContext context)
        => context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Pattern;

    protected override SqlUpdateStatement NewNode(SqlUpdateStatement node, OraForAllToSnowContext ctx)
    {
        // Build: UPDATE TABLE_ NAME_ SET col=... FROM LATERAL (SELECT ... FROM TABLE.field) NAME_
        var query = ForAllSelectBuilder.Build(ctx);
        var derivedTable = Sql.SubQuery(query);
        // An empty alias gives the subquery no AS correlation name; any other string produces AS
        // followed by that alias.
        var alias = ctx.ForAllPattern.GetNewQueryAlias();
        SqlAsCorrelationName? asCorrelationName = alias != string.Empty ? Sql.AsCorrelationName(true, Sql.SimpleName(alias)) : null;

        var fromOption = Sql.UpdateFromOption(
            Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(Ora.LateralSubquery(derivedTable, options: TableFactorOptionEmitter.CreateSequence(asCorrelationName!)))));

        // Inserting at index 0 keeps FROM ahead of the rewritten options, so [WHERE SAL > 0]
        // becomes [FROM LATERAL (...) Q, WHERE E.SAL > 0].
        var updateOptions = new SequenceBuilder<SqlUpdateOption>(ProcessUpdateOptions(node, ctx));
        updateOptions.Insert(0, fromOption);

        SqlUpdateStatement result = Sql.UpdateStatement(node.UpdateStart, node.TargetTable, node.SetClause, updateOptions.Build());

        // When the cursor source is not a plain name (e.g. a subquery), record cursor usages as a warning.
        if (ctx.ForAllPattern?.CursorQuery is not ISqlName)
            result = OraCursorUsagesUtils.AddWarning(result, ctx)!;

        return result;
    }

    /// <summary>
    /// Returns the input options unchanged when there is no target or no option; otherwise it
    /// rebuilds the list in its original order.
    /// </summary>
    private static Sequence<SqlUpdateOption> ProcessUpdateOptions(SqlUpdateStatement node, ISymbolResolverContext ctx)
    {
        if (node.TargetTable.IsEmpty || node.UpdateOptions.IsEmpty)
            return node.UpdateOptions;

        var options = new List<SqlUpdateOption>();
        foreach (var opt in node.UpdateOptions)
        {
            // Only the first target is examined, and only if it is an OraUpdateTargetName; for any
            // other target shape, every option is copied as it is.
            if (opt is SqlUpdateWhereOption whereOption
                && node.TargetTable.First is OraUpdateTargetName targetName)
            {
                var columnRef = targetName.NameTarget.GetName();
                // The prefix is the alias when the target has an AS with a name, and the table
                // name otherwise: UPDATE EMP E gives E and UPDATE EMP gives EMP, while columnRef
                // is EMP in both.
                var varName = targetName.AsCorrelationName.HasValue && targetName.AsCorrelationName.Value.CorrelationName.HasValue
                    ? targetName.AsCorrelationName.Value.CorrelationName.Value.GetName()
                    : columnRef;

                // columnRef drives the symbol lookup and varName supplies the new prefix, so
                // lookups still succeed when an alias is used.
                var fixedWhereClause = QualifyTargetColumns(whereOption.WhereClause.Condition, columnRef, varName, ctx);
                options.Add(Sql.UpdateWhereOption(Sql.WhereClause(fixedWhereClause)));
            }
            else
            {
                options.Add(opt);
            }
        }
        return options.ToSeq();
    }

    /// <summary>
    /// Recursively rewrites bare column references in the WHERE clause expression
    /// so they are qualified with the caller-provided prefix.
    /// Supports SqlSingleNameExpr, SqlBinaryOperation, SqlParenthesizedExpr, SqlNullPredicate
    /// and SqlParenthesizedBooleanValueExpression.
    /// </summary>
    private static SqlExpr QualifyTargetColumns(SqlExpr expr, string updateTargetName, string qualifierPrefix, ISymbolResolverContext ctx)
    {
        // Composite cases build a new node only when a rewritten child differs from the original;
        // unlisted kinds, such as function calls, are returned without looking inside them.
        switch (expr)
        {
            // Example: with target EMP and prefix E, SAL becomes E.SAL if EMP.SAL resolves, while
            // an unresolved name such as a variable stays bare.
            case SqlSingleNameExpr nameExpr:
                // IsSingleNameExprAColumn builds a key like "TARGET.COL" and calls GetSymbol,
                // so we pass only the target table + column name — NOT the qualifier prefix.
                return IsSingleNameExprAColumn(updateTargetName, (string)nameExpr.Name, ctx)
                    ? Sql.SingleNameExpr(qualifierPrefix + "." + (string)nameExpr.Name)
                    : expr;

            case SqlBinaryOperation binary:
                var fixedLeft  = QualifyTargetColumns(binary.Left,  updateTargetName, qualifierPrefix, ctx);
                var fixedRight = QualifyTargetColumns(binary.Right, updateTargetName, qualifierPrefix, ctx);
                return fixedLeft == binary.Left && fixedRight == binary.Right
                    ? expr
                    : binary.Copy(fixedLeft, fixedRight, null);

            case SqlNullPredicate np:
                var fixedPredicand = QualifyTargetColumns(np.RowValuePredicand, updateTargetName, qualifierPrefix, ctx);
                return fixedPredicand == np.RowValuePredicand
                    ? expr
                    : Sql.NullPredicate(fixedPredicand, np.NullPredicateOption);

            case SqlParenthesizedBooleanValueExpression pav:
                var fixedInnerBool = QualifyTargetColumns(pav.BooleanValueExpression, updateTargetName, qualifierPrefix, ctx);
                return fixedInnerBool == pav.BooleanValueExpression
                    ? expr
                    : Sql.ParenthesizedBooleanValueExpression(fixedInnerBool);

            case SqlParenthesizedExpr pe:
                var anyChanged = false;
                var fixedInner = new List<SqlExpr>();
                foreach (var e in pe.Expr)
                {
                    var fixed_ = QualifyTargetColumns(e, updateTargetName, qualifierPrefix, ctx);
                    anyChanged |= fixed_ != e;
                    fixedInner.Add(fixed_);
                }
                return anyChanged
                    ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(fixedInner))
                    : expr;

            default:
                return expr;
        }
    }

    /// <summary>
    /// Returns true when the (target table, column) pair resolves to a known symbol,
    /// meaning a bare reference to it should be qualified with the query alias prefix.
    /// </summary>
    private static bool IsSingleNameExprAColumn(string updateTargetName, string columnName, ISymbolResolverContext ctx)
    {
        // For target EMP and column SAL the key is EMP.SAL, and any non-null symbol counts as a
        // column.
        var symbolKey = $"{updateTargetName}.{columnName}";
        return ctx.SymbolResolver.GetSymbol(
            Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(symbolKey)) != null;
    }
}
