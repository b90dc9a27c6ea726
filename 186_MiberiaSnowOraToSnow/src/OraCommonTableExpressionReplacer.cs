using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

// SEARCH and CYCLE clauses are not carried over to the emitted CTE; each one present
// is flagged with an EWI so users know the semantics may differ from Oracle's.
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCommonTableExpressionReplacer : ScopeReplaceAstDelegate<SqlCommonTableExpression, SqlCommonTableExpression, OraToSnowContext>
{
    protected override bool ReplaceScope(SqlCommonTableExpression node, OraToSnowContext ctx, out SqlCommonTableExpression result)
    {
        // Only the query name, body and column list are passed on; SEARCH and CYCLE are dropped
        // here, which is why each present clause gets its own EWI below.
        result = SqlEmit.Instance.CommonTableExpression(node.QueryName, node.Query, false, node.WithColumnNameList.HasValue ? node.WithColumnNameList.Value : null, true, null, null);
        if (node.Search.HasValue)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.Created_CTE_Search_Clause);
        }
        if (node.Cycle.HasValue)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.Created_CTE_Cycle_Clause);
        }
        // The CTE name is recorded so schema application leaves references to it unqualified,
        // since it names no schema object.
        ctx.NamesToIgnoreInApplySchema.Add(node.QueryName.GetName(NameFormat.Postgres));
        return true;
    }
}
