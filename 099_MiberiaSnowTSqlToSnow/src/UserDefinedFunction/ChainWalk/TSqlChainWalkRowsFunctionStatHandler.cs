/*
 * Writes the chain-walk rowset function as its own semicolon-terminated statement ahead of the
 * function statement. IsApplicable checks for the chain-walk decoration on the CREATE FUNCTION.
 * NewNodes looks for the rowset function attached to the statement and returns either two
 * statements or just the one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;

[Export(typeof(ITSqlsStatHandler))]
public class TSqlChainWalkRowsFunctionStatHandler : TSqlsStatHandler
{
    public override PriorityLevel SCPriority => PriorityLevel.First;

    public override bool AutoPreserveComment { get; set; }

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        => node.Statement is SqlCreateFunction function &&
            TSqlDecorations.GetChainWalkUdf(function, context.ItemInstance) is not null;

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        var converted = TSqls.Stat(node.Statement, Semicolon());
        // The rowset statement comes first so it is defined before the function that picks from
        // it. When no rowset function is attached, only the terminated original statement is
        // returned.
        return node.Statement is SqlDataDefinitionLanguage definition &&
            TSqlDecorations.GetChainWalkRowsFunction(definition, ctx.ItemInstance) is { } rows
            ? [TSqls.Stat(rows, Semicolon()), converted]
            : [converted];
    }

    private static TSqlsStatementTermination Semicolon()
        => TSqls.StatementTermination(Miberia.Transact.Script.Ast.StatementTerminationEnum.Semicolon);
}
