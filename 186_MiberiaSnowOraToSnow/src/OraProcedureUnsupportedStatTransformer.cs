/*
 * Replaces Oracle statements that the JavaScript target cannot express with an empty JavaScript
 * statement. The original source text is kept as a block comment above that statement, and an
 * unsupported-statement issue marker is attached. IsApplicable decides by statement kind and by
 * whether an enclosing CREATE PROCEDURE or CREATE FUNCTION exists. Transform builds the
 * replacement, and UnsupportedStatementName supplies the label shown in the marker. Nodes flagged
 * as errors are never handled here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraProcedureUnsupportedStatTransformer : OraBaseTransformAstDelegate<OraStat, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Default;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool IsApplicable(OraStat delegator, OraToJsContext context)
        {
            // Error nodes are rejected before the ancestor walk and the statement-kind check run.
            if (delegator.IsError)
            {
                return false;
            }

            // The ancestor result only affects the ISqlDdl arm of IsUnsupportedStatement. A DDL
            // statement nested in a CREATE PROCEDURE or CREATE FUNCTION yields true, while the
            // same statement outside one yields false.
            var insideProcedure = context.GetParents().Any(context, (_, x) => x is SqlCreateProcedure or SqlCreateFunction);
            return IsUnsupportedStatement(delegator, insideProcedure);
        }

        protected override void BeforeChildren(OraStat node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(OraStat node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // Comments are copied from the Oracle node before it is replaced, so they can be
            // reattached to the empty statement.
            var nodeComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.BlockCommentStyle);
            // The pretty-printed Oracle text becomes a block comment above an empty JS statement,
            // so the dropped statement stays visible in the output.
            var jsEmptyStat = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(CommonUtils.PrettyPrint(node, context.CurrentFileLocator), Js.EmptyStat());
            result = jsEmptyStat.AddOriginalComments(nodeComments);

            // EwiProcessor may be null; in that case the empty statement is still returned, only
            // without the issue marker.
            EwiProcessor?.AddEwiDecoration(result, node, context, IssueName.UnsupportedStatement, CommentPos.Start, UnsupportedStatementName(node));
            return true;
        }

        private static string UnsupportedStatementName(OraStat node)
        {
            string name;
            // Calls get the fixed label "CALL"; every other kind is labelled with its node type
            // name from NamingUtils.
            if (node.Stat is SqlCall)
            {
                name = "CALL";
            }
            else
            {
                name = NamingUtils.GetNodeTypeName(node.Stat);
            }

            return name;
        }

        /// <summary>
        /// Arms are tested in order, so the concrete classes listed first win over the interface
        /// arms below, even when one of them also implements ISqlDml or ISqlDdl. For
        /// SqlFlowInterruptionStatement, only the Break action is matched in the first arm; other
        /// actions fall through to the later arms. DML, DCL and TCL give false, DDL depends on
        /// insideProcedure, and any kind not listed falls to the default arm and counts as
        /// unsupported.
        /// </summary>
        private bool IsUnsupportedStatement(OraStat node, bool insideProcedure) =>
            node.Stat switch
            {
                OraCommit or
                OraPlAssignmentStatement or
                OraPlCaseStatement or
                OraPlCollectionMethodNoParam or
                OraPlCollectionMethodOptionalParam or
                OraPlCollectionMethodParam or
                OraPlCursorForLoop or
                OraPlForLoopStatement or
                OraPlOpenForStatement or
                OraPlOpenStatement or
                OraPlProcedureCall or
                OraPlSqlBlock or
                OraSelect or
                SqlRollback or
                SqlCloseStatement or
                SqlDeleteStatement or
                SqlExecute or
                SqlFetchStatement or
                SqlFlowInterruptionStatement { Action.Kind: Miberia.AnsiSql.AST.Keyword.Break } or
                SqlIfStatement or
                SqlInsertStatement or
                SqlLoop or
                SqlMergeStatement or
                SqlNullStatement or
                SqlOpenStatement or
                SqlRaise or
                SqlReturnStatement or
                SqlSelect or
                SqlSetOperation or
                SqlStatementWithTermination or
                SqlUpdateStatement or
                SqlWhile
                    => false,

                SqlCall
                    => true,

                /* We cannot know if DML and DCL statements are supported by Js */
                ISqlDml or ISqlDcl =>
                    false,

                /* Only DDL inside procedure can be unsupported */
                ISqlTcl =>
                    false,
                ISqlDdl =>
                    insideProcedure,

                _ =>
                    true
            };
    }
}
