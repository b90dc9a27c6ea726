/*
 * Flags CREATE EXTERNAL TABLE statements that the PolyBase facts helper identifies as elastic
 * query tables, judging only the first WITH clause. Such statements keep their original node and
 * get a not-supported warning above them that names the feature.
 */
using System.ComponentModel.Composition;
using CommentPos = Zenletia.Common.AST.CommentPos;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlElasticQueryExternalTableReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateExternalTable, SqlCreateExternalTable>
{
    /// <summary>
    /// Passed as the argument of the not-supported warning.
    /// </summary>
    private const string ElasticQueryExternalTableNodeName = "ELASTIC QUERY EXTERNAL TABLE OVER A REMOTE DATABASE TABLE";

    public override PriorityLevel SCPriority => PriorityLevel.Maximum;

    protected override bool IsApplicable(SqlCreateExternalTable node, TSqlToSnowContext context)
    {
        TSqlWithTableOption withClause = node.CreateTableOptions.OfType<TSqlWithTableOption>().FirstOrDefault();
        // If the statement has no WITH clause, null is passed on and the helper decides the
        // result.
        return TSqlPolyBaseExternalObjectFacts.IsElasticQueryTable(withClause);
    }

    protected override SqlCreateExternalTable NewNode(SqlCreateExternalTable node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotSupported, CommentPos.Above, new[] { ElasticQueryExternalTableNodeName });
        return node;
    }
}
