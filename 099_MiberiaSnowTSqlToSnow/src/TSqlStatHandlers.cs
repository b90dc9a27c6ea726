/*
 * Declares two handler contracts for T-SQL statements. One covers script-level TSqlsStat nodes and
 * replaces them with ITSqlsStatement items; the other covers TSqlStat nodes and produces SqlStat
 * items. Each has IsApplicable, a ReplaceNode that returns the replacement array as an out value,
 * and four traversal hooks. The hooks have empty default bodies, so implementers override only
 * what they need. Only the script-level contract exposes a priority.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlsStatHandler
{

    PriorityLevel SCPriority { get; }

    bool AutoPreserveComment { get; }

    bool IsApplicable(TSqlsStat node, TSqlToSnowContext context);

    bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result);

    void BeforeChildren(TSqlsStat node, TSqlToSnowContext context)
    { }

    void AfterChildren(TSqlsStat node, TSqlToSnowContext context)
    { }

    void EnterNode(TSqlsStat node, TSqlToSnowContext context)
    { }

    void ExitNode(TSqlsStat node, TSqlToSnowContext context)
    { }

}
public interface ITSqlStatHandler
{
    bool AutoPreserveComment { get; }

    bool IsApplicable(TSqlStat node, TSqlToSnowContext context);

    bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result);

    void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
    { }

    void AfterChildren(TSqlStat node, TSqlToSnowContext context)
    { }

    void EnterNode(TSqlStat node, TSqlToSnowContext context)
    { }

    void ExitNode(TSqlStat node, TSqlToSnowContext context)
    { }
}
