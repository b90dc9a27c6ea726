/*
 * Quotes and uppercases identifiers that the base class treats as reserved words, after first
 * excluding a few positions where no quoting is applied.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Identifiers;

[Export("TSql->Snow",typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlReservedKeywordsReplacer : SqlReservedKeywordsReplacer
{
    protected override bool IsApplicable(SqlIdent node, ToSnowContext context)
    {
        // Skips a name that sits in a single-name expression whose second recorded parent is a
        // function call.
        if (context.Parent is TSqlSingleNameExpr
            && context.GetParents().Count > 2
            && context.GetParents()[1] is SqlFunctionExpr)
        {
            return false;
        }

        if (SnowflakeReservedKeywords.Instance.IsAReservedShowCommand(node.Text))
            return false;

        return base.IsApplicable(node, context);
    }

    protected override SqlIdent NewNode(SqlIdent node, ToSnowContext ctx)
    {
        // An identifier order, for instance, becomes "ORDER".
        return Sql.Ident("\"" + node.Text.ToUpperInvariant() + "\"");
    }
}
