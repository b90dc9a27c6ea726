/*
 * Keeps each SET statement that is not a local-variable assignment as it is and marks it with a
 * not-supported issue. Its children are never visited, so nothing inside the statement is
 * converted. A simple SET reports its option name and argument text. Any other SET form reports
 * its node type name.
 */
namespace Miberia.Snow.TSqlToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Replacers;
    using Miberia.Snow.Issues;
    using Miberia.Snow.TSqlToSnow.Utilities;
    using Miberia.Transact.Sql.Ast;


    /// <summary>
    /// The SET Statement Replacer
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSetStatementReplacer : TopLevelUnitReplaceAstDelegate<TSqlSetStatement, TSqlSetStatement, TSqlToSnowContext>
    {
        /// <summary>
        /// The catch-all for the SET statements no other replacer took.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        /// <summary>
        /// SET @x = e is TSqlToSSAssignReplacer's (X := e, its operands converted as children).
        /// </summary>
        protected override bool IsApplicable(TSqlSetStatement node, TSqlToSnowContext ctx) => node is not TSqlSetLocalVariableStatement;

        /// <summary>
        /// PassOver runs before the children are skipped, so the skipped-subtree scopes see this
        /// node even though its subtree is not walked.
        /// </summary>
        protected override void BeforeChildren(TSqlSetStatement node, TSqlToSnowContext ctx)
        {
            TSqlSkippedSubtreeScopes.PassOver(node, ctx);
            ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(TSqlSetStatement node, TSqlToSnowContext ctx, out TSqlSetStatement result)
        {
            // The result is the same node. Only the issue decoration is added.
            result = node;
            if (node is TSqlSimpleSetStatement setSimpleStatement)
            {
                // For example, a simple SET with an option and an argument reports that option and
                // its argument text as unsupported.
                this.EwiProcessor.AddEwiDecoration(result, ctx, Miberia.Snow.Issues.IssueName.OptionNotSupportedInSnowflakeWArgument, default,
                    [TSqlSimpleSetStatementUtils.GetOptionName(setSimpleStatement),
                        TSqlSimpleSetStatementUtils.GetArgumentText(setSimpleStatement)
                    ]);
            }
            else
            {
                this.EwiProcessor.AddEwiDecoration(result, ctx, Miberia.Snow.Issues.IssueName.NotSupportedInSnowflake, default, [NamingUtils.GetNodeTypeName(node)]);
            }
            // True is returned on both branches, so the statement always counts as replaced by
            // itself.
            return true;
        }
    }
}
