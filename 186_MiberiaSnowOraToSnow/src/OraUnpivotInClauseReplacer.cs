/*
 * Rewrites the IN list of an UNPIVOT into standard pivot-in items, turning a column whose alias is
 * one usable literal into a name expression aliased by a quoted identifier. The rewritten list
 * replaces the original only when every item is an Oracle unpivot item naming one column;
 * otherwise the original node is returned and earlier rewrites are dropped. An alias that cannot
 * be carried over, a multi-column item, or an aliased non-Oracle item adds an unsupported-syntax
 * issue above the returned node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraUnpivotInClauseReplacer() : OraSingleReplaceAstDelegate<SqlPivotInClause, SqlPivotInClause, OraToSnowContext>
{
    /// <summary>
    /// These texts become the issue detail; whichever value is left when the loop ends is the one
    /// reported.
    /// </summary>
    private const string MultipleColumn = "MULTIPLE COLUMN";
    private const string RenameColumn = "RENAME COLUMN";
    
    /// <summary>
    /// Only IN clauses that have an unpivot operation among their parents are rewritten; PIVOT IN
    /// lists are left as they are.
    /// </summary>
    protected override bool IsApplicable(SqlPivotInClause node, OraToSnowContext context)
        => context.GetParents().HasOfType<SqlUnpivotOperation>(context);

    protected override SqlPivotInClause NewNode(SqlPivotInClause node, OraToSnowContext ctx)
    {
        // Reads the item-list alternative of the IN clause.
        var items = node.ItemsOrSubquery.Value1!.Items;
        var newItems = new List<ISqlPivotInItem>(items.Count);
        // An empty behavior means no issue is added; isCompatible decides whether the rewritten
        // list is used.
        string pivotIssueBehavior = string.Empty;
        bool isCompatible = true;

        foreach (var item in items)
        {
            // Only names are supported
            if (item is not OraUnPivotInClauseItem oraItem)
            {
                // Stops at the first such item and keeps the original node. An alias on it is
                // reported as a rename; without one, only a behavior set by an earlier item is
                // reported.
                pivotIssueBehavior = ContainsAs(item) ? RenameColumn : pivotIssueBehavior;
                isCompatible = false;
                break;
            }
            // A column list with two or more names cannot become one item, so the loop stops and
            // the whole rewrite is dropped.
            if(oraItem.Columns.HasValue1 && oraItem.Columns.Value1!.ColumnNames.Count > 1)
            {
                pivotIssueBehavior = MultipleColumn;
                isCompatible = false;
                break;
            }

            // Takes either the single-name form or the sole name of a one-element list.
            var columnName = oraItem.Columns.HasValue2 ? oraItem.Columns.Value2! : oraItem.Columns.Value1!.ColumnNames[0];

            // Null here makes the item keep its Oracle form below, even when it has an alias.
            SqlExpr? asColumExpr = AsColumnExpr(columnName);

            // Null when there is no alias or when the alias cannot be rendered as a single
            // identifier.
            var asClause = oraItem.AsLiteral.HasValue ? RenderLabelAsIdentifier(oraItem.AsLiteral.Value) : null;
            // Only with both parts present is a standard pivot-in item emitted, aliased by the
            // quoted identifier.
            if(asClause is not null && asColumExpr is not null)
            {
                newItems.Add(SqlEmit.Instance.PivotInItem(asColumExpr, SqlEmit.Instance.AsClause(asClause, true)));
                continue;
            }
            
            // Arriving here with an alias means it could not be carried over, so it is dropped
            // from the item and reported as a rename; without an alias the earlier value is kept.
            pivotIssueBehavior = oraItem.AsLiteral.HasValue ? RenameColumn : pivotIssueBehavior;
            newItems.Add(Ora.UnPivotInClauseItem(columnName, null));
        }

        // An empty IN list also keeps the original node.
        var newNode = isCompatible && newItems.Count > 0
            ? node.Copy(SqlEmit.Instance.PivotInItemSequence(Sequence.Create<ISqlPivotInItem, SqlComma>(newItems)))
            : node;

        // The issue attaches to whichever node is returned, rewritten or original.
        if (!string.IsNullOrEmpty(pivotIssueBehavior))
            EwiProcessor.AddEwiDecoration(newNode, ctx, Miberia.Snow.Issues.IssueName.UnsupportedSyntax, CommentPos.Above, pivotIssueBehavior);

        return newNode;
    }

    /// <summary>
    /// Accepts 0 or an unsigned integer of 1 to 10 digits without a leading zero: 42 and 1000000000
    /// match; 007, -1, 1.5 and 12345678901 do not.
    /// </summary>
    private static readonly Regex NumericLabelReturnedAsWritten = new("^(0|[1-9][0-9]{0,9})$", RegexOptions.Compiled);

    // Whether an IN item other than a column name carries an alias (AS ...).
    private static bool ContainsAs(ISqlPivotInItem item) => item is SqlPivotInItem { Aas.HasValue: true };

    /// <summary>
    /// Turns an alias made of exactly one literal into a quoted identifier, or returns null when it
    /// cannot.
    /// </summary>
    private static SqlName? RenderLabelAsIdentifier(OraUnPivotInAsLiteral? asLiteral)
    {
        var label = SingleLabelLiteral(asLiteral);
        if (label is null)
            return null;

        // String literals use their text after RemoveQuotes when that text is non-empty; numeric
        // literals are used as written only if they match the pattern, so 42 becomes "42" and 1.5
        // yields null; any other kind yields null.
        string? columnName = label.Kind switch
        {
            LiteralKind.CharString or LiteralKind.NationalCharString
                => Miberia.Snow.Common.LiteralEmitterUtils.RemoveQuotes(label.Text) is { Length: > 0 } quoted ? quoted : null,
            LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Number
                when NumericLabelReturnedAsWritten.IsMatch(label.Text)
                => label.Text,
            _ => null
        };

        return columnName is null ? null : QuotedIdentifier(columnName);
    }

    /// <summary>
    /// Wraps the value in double quotes, doubling inner ones, so a"b becomes "a""b".
    /// </summary>
    private static SqlSimpleName QuotedIdentifier(string value)
    {
        string quoted = "\"" + value.Replace("\"", "\"\"") + "\"";
        // A valid identifier in which EolFinder finds no end of line becomes a plain ident;
        // otherwise the multi-line raw form is used.
        bool isSimpleIdent = SqlIdent.IsValidIdentifier(quoted) && SqlLanguageServices.Instance.EolFinder.Search(quoted, out _) < 0;

        return SqlEmit.Instance.SimpleName(isSimpleIdent
            ? SqlEmit.Instance.Ident(quoted)
            : SqlEmit.Instance.IdentMultipleLinesRaw(quoted));
    }

    /// <summary>
    /// Yields the one literal of an alias or null.
    /// </summary>
    private static SqlLiteral? SingleLabelLiteral(OraUnPivotInAsLiteral? asLiteral)
    {
        // The second alternative is a lone literal and is returned as it is.
        if (asLiteral?.Literals.HasValue2 == true) return asLiteral.Literals.Value2!;

        // A literal list counts only with exactly one element, so a tuple alias such as ('a', 'b')
        // gives null.
        var literals = asLiteral!.Literals.Value1!.LiteralList;
        return literals.Count == 1 ? literals[0] : null;
    }

    /// <summary>
    /// Converts simple and dotted names to name expressions; any other name form yields null.
    /// </summary>
    private static SqlExpr? AsColumnExpr(SqlName columName)
        => columName switch
        {
            SqlSimpleName simpleName => simpleName.ToNameExpr(),
            SqlDotName dotName => dotName.ToNameExpr(),
            _ => null
        };
}
