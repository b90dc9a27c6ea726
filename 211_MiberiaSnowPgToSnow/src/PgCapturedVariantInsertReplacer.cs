/*
 * Turns an INSERT VALUES list inside an exception handler into an INSERT with a SELECT subquery
 * when any value refers to a captured variant of the enclosing procedure. IsApplicable checks the
 * record-usage switch, the handler ancestor and the procedure's captured variant names, then scans
 * the values with ReferencesVariantCapture. NewNode rewrites every value through BindValue and
 * passes the results and the original column list to PgRecordFieldDmlBind.VariantSelect.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Rewrites an exception-handler INSERT value list that references a captured
/// record-shaped variant so each captured record field projects to its host
/// field via a SELECT subquery.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgCapturedVariantInsertReplacer
    : SingleReplaceAstDelegate<SqlInsertValuesConstructor, SqlInsertValuesSubQuery, PgToSnowContext>
{
    protected override bool IsApplicable(SqlInsertValuesConstructor node, PgToSnowContext context)
    {
        // The cheap checks run first: the feature switch and an enclosing SqlExceptionHandler,
        // before the procedure lookup.
        if (!PgRecordUsageClassifier.IsEnabledFor(context) ||
            !context.GetParents().HasOfType<SqlExceptionHandler>(context))
        {
            return false;
        }

        var containingProcedure = context.GetParents().FirstOfType<SqlCreateProcedure>(context);
        var variantNames = containingProcedure?.GetCapturedVariantNames(context.ItemInstance);
        // If there is no enclosing procedure (null) or the capture set is empty, nothing can
        // match.
        if (variantNames == null || variantNames.Count == 0)
        {
            return false;
        }

        foreach (var entry in node.TableValueConstructor)
        {
            // One matching entry is enough for the whole value list to be rewritten.
            if (ReferencesVariantCapture(entry, variantNames, context))
            {
                return true;
            }
        }
        return false;
    }

    protected override SqlInsertValuesSubQuery NewNode(SqlInsertValuesConstructor node, PgToSnowContext ctx)
    {
        var queryList = new List<SqlExpr>();
        foreach (var entry in node.TableValueConstructor)
        {
            queryList.Add(BindValue(entry, ctx));
        }
        return PgRecordFieldDmlBind.VariantSelect(queryList, node.ColumnList);
    }

    /// <summary>
    /// Matches a host parameter by its simple name, or a qualified name by its captured-record
    /// decoration name, and descends into parenthesized groups. Any other kind of expression
    /// returns false without being inspected.
    /// </summary>
    private static bool ReferencesVariantCapture(SqlExpr expr, HashSet<string> variantNames, PgToSnowContext context)
    {
        if (expr is SqlHostParameterName magic)
        {
            var captureName = magic.GetName(NameFormat.Simple);
            return !string.IsNullOrEmpty(captureName) && variantNames.Contains(captureName);
        }
        if (expr is SqlQualifiedNameExpr field)
        {
            var captureName = PgDecorations.GetCapturedRecordCaptureName(field, context.ItemInstance);
            return !string.IsNullOrEmpty(captureName) && variantNames.Contains(captureName);
        }
        if (expr is SqlParenthesizedExpr paren)
        {
            foreach (var expression in paren.Expr)
            {
                if (ReferencesVariantCapture(expression, variantNames, context))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only leaves decorated as captured record fields become host parameters; every other leaf is
    /// returned unchanged.
    /// </summary>
    private static SqlExpr BindValue(SqlExpr expr, PgToSnowContext ctx)
    {
        return PgParenthesizedExprBind.Recurse(expr, leaf =>
        {
            if (leaf is SqlQualifiedNameExpr field &&
                !string.IsNullOrEmpty(PgDecorations.GetCapturedRecordField(field, ctx.ItemInstance)))
            {
                return PgDecorations.ToCapturedFieldHostParameter(field, ctx.ItemInstance);
            }
            return leaf;
        }, ctx);
    }
}
