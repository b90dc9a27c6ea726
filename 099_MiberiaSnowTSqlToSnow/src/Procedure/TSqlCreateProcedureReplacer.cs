/*
 * Replaces a CREATE PROCEDURE with a Snowflake CREATE PROCEDURE from TSqlRoutineEmitter for the
 * Sy->Snow and TSql->Snow pipelines. The comments on the parameter list and an object tag comment
 * are handed to the emitter. While the procedure's children are visited, ctx.IsInsideProcedure is
 * true, so nested replacers can see they sit inside a procedure.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCreateProcedureReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateProcedure, SfCreateProcedure>
{
    /// <summary>
    /// Set to false; the parameter-list comments are instead copied into the emitter call by hand.
    /// </summary>
    public override bool PreserveInnerComments => false;

    /// <summary>
    /// Takes the procedure only when it is not migrated to Snowflake Scripting (PLTargetLanguage
    /// JavaScript); otherwise TSqlToSSCreateProcedureReplacer converts it.
    /// </summary>
    protected override bool IsApplicable(SqlCreateProcedure node, TSqlToSnowContext context)
    {
        return !context.ShouldMigrateToSnowScript;
    }

    protected override bool ReplaceTopLevel(SqlCreateProcedure node, TSqlToSnowContext ctx, out SfCreateProcedure result)
    {
        var paramHeaderComments = CommentUtils.CopyNodeComments(node.ParameterList.Value, EmbeddedCommentsBehavior.ADD);
        // The tag comment comes from the context and is passed to the emitter together with the
        // header comments.
        var objectTagCommentNode = ObjectTaggingProvider.GetObjectTagComment(ctx);
        result = TSqlRoutineEmitter.GetCreateProcedure(node, node.SchemaQualifiedRoutineName, node.ParameterList.Value, ctx, paramHeaderComments, objectTagCommentNode);
        return true;
    }

    protected override void BeforeChildren(SqlCreateProcedure node, TSqlToSnowContext ctx)
    {
        // Set before base.BeforeChildren so the flag is already true when the base hook runs.
        ctx.IsInsideProcedure = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlCreateProcedure node, TSqlToSnowContext ctx)
    {
        // Cleared before base.AfterChildren, once every nested node has been visited.
        ctx.IsInsideProcedure = false;
        base.AfterChildren(node, ctx);
    }
}
