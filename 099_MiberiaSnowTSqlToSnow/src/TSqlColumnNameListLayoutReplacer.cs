/*
 * Rebuilds a column name list when at least one of its names is a simple name whose text is
 * wrapped in double quotes. Once that holds, every simple name that has a name atom is rebuilt,
 * quoted or not. Its atom is copied through CopyWithLocationFrom with both flags false. The
 * closing parenthesis is copied the same way, while the opening one is reused as is. Other name
 * kinds pass through unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Restores the original column-list layout for quoted simple names while normalizing
/// the parenthesized block with raw AST COPY rebuilds.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlColumnNameListLayoutReplacer
    : TSqlSingleReplaceAstDelegate<SqlColumnNameList, SqlColumnNameList, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlColumnNameList node, TSqlToSnowContext context)
    {
        return node.ColumnNames.Any(IsQuotedSimpleName);
    }

    protected override SqlColumnNameList NewNode(SqlColumnNameList node, TSqlToSnowContext ctx)
    {
        var builder = node.ColumnNames.ToBuilder();
        // The index argument is ignored, so every entry goes through the same per-name rewrite.
        builder.Apply((columnName, _) => PreferTemplateSpacing(columnName, ctx));

        var columnNames = builder.Build();
        var rpar = CopyWithTemplateSpacing(node.Rpar);

        return Sql.ColumnNameList(node.Lpar, columnNames, rpar);
    }

    private static bool IsQuotedSimpleName(SqlName columnName)
    {
        if (columnName is not SqlSimpleName simpleName || simpleName.Name is null)
        {
            return false;
        }

        var text = simpleName.Name.Text;
        // The length check keeps a lone quote character from counting. "ID" in quotes (4
        // characters) qualifies, but ID alone or a single quote mark does not.
        return text.Length >= 2 && text[0] == '"' && text[^1] == '"';
    }

    private static SqlName PreferTemplateSpacing(SqlName columnName, TSqlToSnowContext ctx)
    {
        if (columnName is not SqlSimpleName simpleName || simpleName.Name is null)
        {
            return columnName;
        }

        var name = CopyWithTemplateSpacing(simpleName.Name);
        return simpleName.Copy(name: name, trackerTokenSource: ctx);
    }

    private static TAtom CopyWithTemplateSpacing<TAtom>(TAtom atom) where TAtom : Atom
    {
        // The copy must keep the atom's runtime type so it can be returned as TAtom. A copy of
        // another type throws InvalidOperationException instead of returning a mismatched atom.
        if (atom.CopyWithLocationFrom(atom, false, false) is not TAtom copy)
        {
            throw new System.InvalidOperationException("Copying an atom must preserve its runtime type.");
        }

        return copy;
    }
}
