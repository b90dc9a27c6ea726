/*
 * Converts T12 CALL statements into JavaScript. A DBC.SYSEXECSQL call whose first argument is a
 * host variable or simple name becomes generated execute statements for that name. The same call
 * is instead commented out with an EWI when the context's DontExecuteVariable map marks the name
 * true. Any other call is first transformed to its Snowflake SQL form. It is then emitted with
 * parameter-checking JavaScript, plus assignments for output parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdCallAnotherProcOrMacroTransformer : TdBaseTransformAstDelegate<SqlCall, T12ToJsTransformerContext>
{
    /// <summary>
    /// Both parts are compared case-insensitively against the right and left parts of the routine
    /// name.
    /// </summary>
    private const string SysExecSQLRight = "SYSEXECSQL";
    private const string DBCSQLLeft = "DBC";

    protected override bool IsApplicable(SqlCall delegator, T12ToJsTransformerContext context)
    {
        // Nodes that failed to parse are left to other delegates.
        return !delegator.IsError;
    }

    protected override void Transform(SqlCall node, Zenletia.Common.AST.IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        if (IsCallBindiable(node, out string expressionName))
        {
            // Commenting 'Call SYSEXECCSQL' statements that were not migrated
            bool shouldBeCommentedOut = ctx.DontExecuteVariable.ContainsKey(expressionName) && ctx.DontExecuteVariable[expressionName];
            if (shouldBeCommentedOut)
            {
                ToJsCommentUtils.CommentOutJsNodeWithEwi(node, target, IssueName.T12_SR003_BTEQ_NOT_RECOVERABLE_STATEMENT, ctx);
                return;
            }

            // The returned statements are appended to the target in the order they were built.
            List<JSStat> jsStats = jsHelper.CreateJSStatementExecute(node, ctx.CurrentFileLocator, true, expressionName, false, true);

            target.AddRange(jsStats);
        }
        else
        {
            // The cast to IAst lets the transform replace the reference by ref; t then holds the
            // Snowflake form while node stays the original call.
            var t = (IAst)node;

            TdToSnowTransformationUtilities.ApplyTransformToSnow(ref t, ctx, out T12EmbeddedStatementContext embeddedCtx);
            // If the transformed result is no longer a SqlCall, nothing is added to the target.
            if (t is SqlCall call)
            {
                // Arguments are read from the original call before its comments are cut; a call
                // with no argument list yields an empty sequence.
                var arguments = node.RoutineInvocation.ArgumentList.Value?.Arguments ?? Sequence.Create<SqlArgumentBase, SqlComma>();

                // The cut comments are passed along so they are attached to the emitted JavaScript
                // statement.
                var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
                jsHelper.AddJsStatementCheckingParameters(call, target, embeddedCtx, comments);

                jsHelper.AddOutputParametersToAssignmentStatement(node, target, ctx, arguments);
            }
        }
    }

    /// <summary>
    /// Returns true only for DBC.SYSEXECSQL (any letter case) with at least one argument whose
    /// first argument is `:var` or a simple name. For example, `CALL DBC.SysExecSql(:stmt)` sets
    /// expressionName from stmt, while `CALL DBC.SYSEXECSQL('SELECT 1')` returns false and takes
    /// the general path.
    /// </summary>
    private bool IsCallBindiable(SqlCall node, out string expressionName)
    {
        expressionName = string.Empty;
        bool result = false;
        // Check if its an SP.
        if (node is {RoutineInvocation:not null})
        {
            SqlRoutineInvocation invocation = node.RoutineInvocation;
            // With no argument list the comparison is null > 0, which is false.
            if (invocation.ArgumentList.Value?.Arguments.Count > 0)
            {
                // Check if it's a call of the type DBC.SYSEXECSQL.
                if (invocation.RoutineName is SqlDotName sqlDotName)
                {
                    if (sqlDotName.Right is SqlSimpleName right && right.Name.Text.Equals(SysExecSQLRight, StringComparison.InvariantCultureIgnoreCase)
                        && sqlDotName.Left is SqlSimpleName left && left.Name.Text.Equals(DBCSQLLeft, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Argument kinds other than SqlArgument become null and leave the result
                        // false.
                        var arg = invocation.ArgumentList.Value.Arguments.First as SqlArgument;
                        if (arg is not null)
                        {
                            SqlHostParameterName hostParam = arg.Expr as SqlHostParameterName;
                            // Checks if the parameter is a variable ':var'
                            if (hostParam is not null && hostParam.Identifier is SqlSingleNameExpr identifier)
                            {
                                expressionName = identifier.GetName(NameFormat.QuotedDbcKeepingStarSchemaName);
                                result = true;
                            }                            
                            // Any other paramter type 
                            else if (arg.Expr is SqlSingleNameExpr singleNameExpr)
                            {
                                expressionName = singleNameExpr.GetName(NameFormat.QuotedDbcKeepingStarSchemaName);
                                result = true;
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
}
