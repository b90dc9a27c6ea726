/*
 * Flags table-valued calls whose dotted name ends in nodes and that take exactly one argument, but
 * only when they are not cross-database calls, not already lowered into a shred, and not
 * resolvable as a function or procedure. The rewrite keeps the node unchanged and only decorates
 * it with an unsupported-XML-method issue. When the context's original node is also a table-valued
 * call, it takes that call's name off the missing-object records, so the call is not also reported
 * as an unknown object.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.XML
{
    /// <summary>
    /// Marks a table-valued <c>nodes()</c> call as unsupported.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlXmlNodesTableFactorReplacer
        : TSqlSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall, TSqlToSnowContext>
    {
        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        /// <inheritdoc />
        protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlToSnowContext context)
        {
            // The conditions short-circuit left to right, and the SqlDotName pattern binds
            // methodName before the later tests use it; a bare, undotted name fails at once.
            return node.Name is SqlDotName methodName
                && methodName.Right.GetName(NameFormat.Simple).Equals("nodes", StringComparison.OrdinalIgnoreCase)
                && node.ArgumentList.Arguments.Count == 1
                && !TSqlXmlMethodCallee.IsFunctionInAnotherDatabase(methodName, node, context.GetParents(), context.SymbolResolver.KeyFactory)
                && !TSqlXmlShredDecorations.IsLoweredXmlNodesShred(node, context.ItemInstance)
                // Normal upstream/user-defined functions must keep their FROM syntax.
                && !context.SymbolResolver.IsFunction(node.Name.GetName())
                && !context.SymbolResolver.IsProcedure(node.Name.GetName());
        }

        /// <inheritdoc />
        protected override SqlTableValuedFunctionCall NewNode(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
        {
            // The issue goes before the call and is attached to the node that is returned.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.XmlMethodNotSupported, CommentPos.Pre, "nodes");

            // The missing-object cleanup uses the name of the original call and is skipped when
            // the original node has another type.
            if (ctx.OriginalNode is SqlTableValuedFunctionCall originalCall)
            {
                TSqlMissingObjectNameRemover.RemoveCallFromMissingObjects(
                    node,
                    ctx,
                    originalCall.Name.GetName());
            }

            // Returning the same instance keeps the FROM clause text as it was; only its
            // decorations change.
            return node;
        }
    }
}
