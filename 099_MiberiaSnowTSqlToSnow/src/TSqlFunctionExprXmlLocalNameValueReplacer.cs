/*
 * Rewrites a call named value (matched under the selection keys VALUE and [VALUE]) that reads from
 * an XML-derived shred and whose first literal argument parses as a local-name value path.
 * IsApplicable and NewNode both run TryReadLocalNameRead; NewNode keeps the receiver and the
 * parsed path it produces. NewNode passes the receiver through the shred emitter, builds the
 * replacement with the XML function handler, and wraps the result in
 * CollateCaseInsensitiveGuidRead.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// The two MEF exports make this delegate available to both the TSql-&gt;Snow and the
    /// Sy-&gt;Snow pipelines.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlFunctionExprXmlLocalNameValueReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private readonly TSqlXmlFunctionHandler xmlFunctionHandler;
        private readonly TSqlXmlNodesShredEmitter shredEmitter;

        [ImportingConstructor]
        public TSqlFunctionExprXmlLocalNameValueReplacer(
            TSqlXmlFunctionHandler xmlFunctionHandler,
            TSqlXmlNodesShredEmitter shredEmitter)
        {
            this.xmlFunctionHandler = xmlFunctionHandler;
            this.shredEmitter = shredEmitter;
        }

        /// <summary>
        /// Highest is one level above the Higher priority of the general XML method replacer in
        /// this document.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override object[] GetSelectionKeys()
        {
            // The key comes out as VALUE, and its bracketed form [VALUE] is offered as a second
            // key.
            var key = "value".ToUpperInvariant();
            return new object[] { key, "[" + key + "]" };
        }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            return TSqlXmlShredDecorations.IsXmlDerivedShredReader(node, context.ItemInstance)
                && TryReadLocalNameRead(node, out _, out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // IsApplicable discarded the parsed outputs, so they are parsed again here; if parsing
            // fails, the original node is returned unchanged.
            if (!TryReadLocalNameRead(node, out var receiver, out var path))
            {
                return node;
            }

            // The second argument (index 1) may be missing or non-literal, in which case null is
            // passed to the transform.
            var pathArgument = TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 1);
            var replacement = xmlFunctionHandler.TransformLocalNameValue(
                path,
                pathArgument,
                shredEmitter.GetReadReceiver(ctx.OriginalNode, receiver, ctx.ItemInstance),
                ctx);

            return xmlFunctionHandler.CollateCaseInsensitiveGuidRead(replacement, ctx);
        }

        private static bool TryReadLocalNameRead(
            SqlFunctionExpr node,
            [NotNullWhen(true)] out SqlExpr? receiver,
            [NotNullWhen(true)] out TSqlXmlLocalNameValuePath? path)
        {
            receiver = null;
            path = null;

            // All three must hold: a qualified name such as x.value, a literal first argument, and
            // a path text that TryParse accepts (non-null).
            if (node.Name is Transact.Sql.Ast.TSqlQualifiedNameExpr qualifiedName
                && TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 0) is { } pathArgument
                && TSqlXmlLocalNameValuePath.TryParse(pathArgument.Literal.Text) is { } parsedPath)
            {
                // For x.value(...), the receiver is the left part, x.
                receiver = qualifiedName.Left;
                path = parsedPath;
                return true;
            }

            return false;
        }
    }
}
