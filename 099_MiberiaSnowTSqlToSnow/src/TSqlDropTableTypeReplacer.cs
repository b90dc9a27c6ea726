/*
 * Flags DROP TYPE statements whose dropped type resolves to a table type symbol, keeping the
 * statement and attaching an unsupported-structure EWI to its right.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Handles DROP TYPE [schema].[table_type] statements by emitting EWI.
/// Table types do not exist in Snowflake.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDropTableTypeReplacer : BaseTopLevelReplaceAstDelegate<TSqlDropType, TSqlDropType, TSqlToSnowContext>
{
    private const string DropTableTypeNodeName = "DROP TYPE OF A TABLE TYPE";

    protected override bool IsApplicable(TSqlDropType node, TSqlToSnowContext context)
    {
        // The resolver may be absent from the context; a null resolver or an unresolved name
        // yields a null symbol, so the replacer does not apply.
        var symbol = context.SymbolResolver?.GetSymbol<ISqlCustomTypeSymbol>(node.TypeName);
        // DROP TYPE of any other custom type kind is left untouched here.
        return symbol?.Kind is SqlTableTypeSymbolType;
    }

    protected override TSqlDropType NewNode(TSqlDropType node, TSqlToSnowContext ctx)
    {
        // The fixed label names the construct in the EWI, and the same node instance is returned,
        // so the DROP TYPE stays in the output.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SqlxStructureNotSupported, CommentPos.Right,
            DropTableTypeNodeName);
        return node;
    }
}
