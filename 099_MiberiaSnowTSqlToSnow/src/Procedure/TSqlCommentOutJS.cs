/*
 * Comments out statements in the JavaScript output and attaches an ItemRemovedFromCodebase issue
 * that names them "PROCEDURE STATEMENT". It takes only statements that are not TSqlStat and whose
 * kind is missing from the MustBeCommented switch. It runs at low priority.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCommentOutJS : TSqlBaseTransformer<SqlStat, TSqlToJSContext>
{
    /// <summary>
    /// Label passed as the issue argument for every statement commented out here.
    /// </summary>
    private readonly string name = "PROCEDURE STATEMENT";
    public override PriorityLevel SCPriority => PriorityLevel.LOW;

    protected override bool IsApplicable(SqlStat delegator, TSqlToJSContext context)
    {
        // Any statement deriving from TSqlStat fails this check whatever its kind, so only the
        // switch decides for the remaining statements.
        return delegator is not TSqlStat && MustBeCommented(delegator);

    }

    protected override void Transform(SqlStat node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        ToJsCommentUtils.CommentOutJsNodeWithEwi(node, target, IssueName.ItemRemovedFromCodebase, ctx, [name]);
    }

    /// <summary>
    /// Returns false for each listed kind and true for any other, so a new statement type is
    /// commented out until it is added here. Arms are tested in order and the first match wins,
    /// which matters when a type matches several arms.
    /// </summary>
    private bool MustBeCommented(ISqlStatement node)
    {
        return node switch
        {
            SqlCursorDeclare => false,
            SqlDelete => false,
            SqlReturnStatement => false,
            SqlSelect => false,
            SqlInsertStatement => false,
            TSqlUpdateStatement => false,
            TSqlMergeStatement => false,
            SqlWithCte => false,
            SqlCreateTable => false,
            SqlSetOperation => false,
            SqlOpenStatement => false,
            SqlCloseStatement => false,
            SqlFetchStatement => false,
            TSqlDeallocate => false,
            SqlExecute => false,
            SqlTruncateTableStatement => false,
            SqlDropTableStatement => false,
            TSqlRevertStatement => false,
            TSqlDbccStatement => false,
            TSqlUpdateStatisticsStatement => false,
            SqlRollback => false,
            TSqlBulkInsert => false,
            SqlAlterTableStatement => false,
            TSqlSetStatement => false,
            SqlCompoundStat => false,
            TSqlEmptyStat => false,
            _ => true,
        };
    }
}
