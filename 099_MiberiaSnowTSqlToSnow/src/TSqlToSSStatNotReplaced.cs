/*
 * Flags statements met during a Snow Script migration that match none of a long list of recognized
 * statement kinds. The node itself stays in place and gets an UnsupportedFeature issue naming its
 * type. IsApplicable first excludes nodes that other code handles: lowerable XML modify
 * assignments, forward skip GOTOs and procedure-scoped SET DATEFORMAT. It then asks
 * ShouldCommentOut, which checks two pattern-match tables and unwraps a TSqlStat wrapper so the
 * decision rests on the inner statement. BeforeChildren keeps traversal going, so statements
 * nested in a flagged compound are checked on their own.
 */
namespace Miberia.Snow.TSqlToSnow;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Marks statements that no other replacer translates as an unsupported feature.
/// </summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]

public class TSqlToSSStatNotReplaced : TSqlSingleReplaceAstDelegate<SqlCompound, SqlCompound, TSqlToSnowContext>
{
    protected override void BeforeChildren(SqlCompound node, TSqlToSnowContext ctx)
    {
        // Passing false keeps child traversal on, so nested statements are still visited and can
        // be flagged separately.
        ctx.Visitor.SkipChildren(false);
        base.BeforeChildren(node, ctx);
    }

    ///<inheritdoc cref="BaseAstDelegate.IsApplicable"/>
    protected override bool IsApplicable(SqlCompound node, TSqlToSnowContext context)
    {
        // Nothing is flagged outside a Snow Script migration or outside a script node.
        if(!context.ShouldMigrateToSnowScript || !context.IsInsideScriptNode())
        {
            return false;
        }

        // Only a wrapped set-variable method that TSqlDecorations reports as lowerable XML modify
        // is excused here; other wrapped statements go on to the later checks.
        if(node is Transact.Sql.Ast.TSqlStat postScriptWrapper)
        {
            if(postScriptWrapper.Stat is Transact.Sql.Ast.TSqlSetVariableMethod xmlModifyAssignment &&
               TSqlDecorations.IsXmlModifyLowerable(xmlModifyAssignment, context.ItemInstance))
            {
                return false;
            }
        }

        if(IsForwardSkipJump(node, context))
        {
            return false;
        }

        if(IsScopedDateformat(node, context))
        {
            // handled by the scoped dateformat replacer
            return false;
        }

        // A node that is both a SqlStat and a SqlExpr is excluded even when ShouldCommentOut would
        // flag it.
        var isExpression = node is SqlExpr;
        if(node is SqlStat stat && ShouldCommentOut(stat) && !isExpression)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A forward <c>GOTO</c> that the context treats as a skip jump is left
    /// to its own handling. Return <c>true</c> so such a statement is not
    /// commented out by <see cref="ShouldCommentOut"/>.
    /// </summary>
    private static bool IsForwardSkipJump(SqlCompound node, TSqlToSnowContext context)
    {
        // A GOTO is accepted either wrapped in a TSqlStat or standing alone; any other node yields
        // null, and that null is what the context's check receives.
        SqlGoto jump = node switch
        {
            Transact.Sql.Ast.TSqlStat stat => stat.Stat as SqlGoto,
            SqlGoto directJump => directJump,
            _ => null,
        };

        return context.IsForwardSkipJump(jump);
    }

    /// <summary>
    /// A <c>SET DATEFORMAT</c> scoped to a procedure is claimed by
    /// <see cref="TSqlSetDateformatReplacer"/>; the master statement
    /// router must not also claim it.
    /// </summary>
    private static bool IsScopedDateformat(SqlCompound node, TSqlToSnowContext context)
    {
        Transact.Sql.Ast.TSqlSetDateformatStatement stat = node switch
        {
            Transact.Sql.Ast.TSqlStat wrapper => wrapper.Stat as Transact.Sql.Ast.TSqlSetDateformatStatement,
            Transact.Sql.Ast.TSqlSetDateformatStatement direct => direct,
            _ => null,
        };

        // The null check makes non-dateformat nodes return false without consulting the dateformat
        // replacer.
        return stat is not null &&
               TSqlSetDateformatReplacer.IsScopedToProcedure(stat, context);
    }

    /// <inheritdoc/>
    protected override SqlCompound NewNode(SqlCompound node, TSqlToSnowContext ctx)
    {
        var newNode = node;
        // The type name from NamingUtils, with its second argument false, becomes the single
        // argument of the issue message.
        var commentOut = NamingUtils.GetNodeTypeName(node, false);

        // The same node is returned with the decoration attached; no replacement tree is built.
        EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.UnsupportedFeature, args: [commentOut]);
        return newNode;
    }

    private bool ShouldCommentOut(ISqlStatement node)
    {
        // Arms are tried top to bottom and the first match wins; false means the kind is not
        // flagged here. A SqlCreateDatabase is exempt only when it is a snapshot, and a flow
        // interruption only for BREAK or CONTINUE. A TSqlStat wrapper is flagged only if its inner
        // statement is not an error and is itself flagged by this same method. Kinds not listed go
        // on to the query table.
        return node switch
        {
            Transact.Sql.Ast.TSqlSetLocalVariableStatement => false,
            Transact.Sql.Ast.TSqlSetIsolationLevelStatement => false,
            TSqlCheckpointStat _ => false,
            TSqlBackupDatabase _ => false,
            TSqlAlterAssembly _ => false,
            TSqlAlterPartitionFunction _ => false,
            Miberia.Transact.Sql.Ast.TSqlAlterSchemaTransfer => false,
            Miberia.Transact.Sql.Ast.TSqlCreateAssembly => false,
            Miberia.Transact.Sql.Ast.TSqlCreateFulltextCatalog => false,
            Miberia.Transact.Sql.Ast.TSqlCreatePartitionFunction => false,
            Miberia.Transact.Sql.Ast.TSqlCreatePartitionScheme => false,
            Miberia.Transact.Sql.Ast.TSqlCreateXmlSchemaCollection => false,
            Miberia.Transact.Sql.Ast.TSqlDropDatabase => false,
            Miberia.Transact.Sql.Ast.TSqlDropRoute => false,
            SqlCreateDatabase createDatabase when TSqlCreateDatabaseSnapshotReplacer.IsDatabaseSnapshot(createDatabase) => false,
            Transact.Sql.Ast.TSqlEnableDisableTriggerStatement => false,
            TSqlOpenSymmetricKey => false,
            TSqlCloseSymmetricKey => false,
            TSqlSetCursor _ => false,
            SqlDeclareStatement _ => false,
            SqlFlowInterruptionStatement f when f.Action.Kind is Miberia.AnsiSql.AST.Keyword.Break or Miberia.AnsiSql.AST.Keyword.Continue => false,
            SqlBaseIf _ => false,
            SqlReturnStatement _ => false,
            SqlWhile _ => false,
            SqlCompoundStat _ => false,
            Transact.Sql.Ast.TSqlStat stat => !stat.Stat.IsError && ShouldCommentOut(stat.Stat),
            TSqlTryCatchStatement _ => false,
            TSqlBeginTransaction _ => false,
            TSqlCommitTransaction _ => false,
            SqlRollback _ => false,
            TSqlSaveTransaction _ => false,
            TSqlLabeledMultiStat _ => false,
            Miberia.Transact.Sql.Ast.TSqlSimpleSetStatement _ => false,
            Miberia.Transact.Sql.Ast.TSqlCompoundSetStatement _ => false,
            Miberia.Transact.Sql.Ast.TSqlRaiserrorStatement _ => false,
            Miberia.Transact.Sql.Ast.TSqlThrowStatement _ => false,

            Miberia.AnsiSql.AST.SqlCreateIndex => false,
            Miberia.AnsiSql.AST.SqlAlterIndex => false,
            Miberia.Transact.Sql.Ast.TSqlRevertStatement => false,

            _ => ShouldCommentOutQueryStat(node)
        };
    }

    /// <summary>
    /// Second table, covering query, DML, cursor, DDL and permission statements.
    /// </summary>
    private bool ShouldCommentOutQueryStat(ISqlStatement node)
    {
        // Anything matched by neither table falls to the final arm and returns true, so it is
        // flagged. A WAITFOR is exempt only when its item is a time or delay.
        return node switch
        {
            Transact.Sql.Ast.TSqlUpdateStatement _ => false,
            Transact.Sql.Ast.TSqlDeallocate _ => false,
            Transact.Sql.Ast.TSqlDelete _ => false,
            SqlSelect _ => false,
            Transact.Sql.Ast.TSqlFetchStatement _ => false,
            SqlInsertStatement _ => false,
            Transact.Sql.Ast.TSqlBulkInsert _ => false,
            SqlCursorDeclare _ => false,
            Transact.Sql.Ast.TSqlOpen => false,
            Transact.Sql.Ast.TSqlClose _ => false,
            Miberia.AnsiSql.AST.SqlExecute _ => false,
            SqlDropTableStatement _ => false,
            SqlCreateTable _ => false,
            SqlDropViewStatement _ => false,
            SqlDropFunction _ => false,
            SqlDropProcedure _ => false,
            SqlWithCte _ => false,
            Miberia.AnsiSql.AST.SqlTruncateTableStatement _ => false,
            SqlSetOperation _ => false,
            TSqlMergeStatement _ => false,
            SqlAlterTableStatement _ => false,
            TSqlAlterLoginStatement _ => false,
            SqlGrantStatement _ => false,
            SqlRevokeStatement _ => false,
            TSqlDenyStatement _ => false,
            SqlCreateFunction _ => false,
            TSqlUseStatement _ => false,
            TSqlPrint _ => false,
            TSqlParenthesizedSelect _ => false,
            Miberia.AnsiSql.AST.SqlNestedQuery _ => false,
            Transact.Sql.Ast.TSqlWaitFor { Item: TSqlWaitForTimeOrDelay } => false,
            _ => true,
        };
    }
}
