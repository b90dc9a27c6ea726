/*
 * Rewrites xml.exist('...') calls on a qualified receiver into the predicated-exist form built by
 * TSqlXmlFunctionHandler. IsApplicable accepts a call only if its single argument is a literal, it
 * is not a cross-database call or part of a shred, namespace bindings are available, the handler
 * resolves the query to a path, and that path's variable is bound. The resolved path goes through
 * the local context into NewNode. NewNode builds a reference to the path variable and passes it to
 * the handler together with the receiver expression. GetBindings returns null while an enclosing
 * WITH XMLNAMESPACES has not yet attached its bindings, and that makes the call not applicable for
 * now.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.XML
{
    /// <summary>
    /// Converts predicated <c>xml.exist()</c> invocations after schemas and
    /// namespaces have been transformed.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlXmlPredicatedExistReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext, TSqlXmlPredicatedExistLocalContext>
    {
        /// <summary>
        /// Holds the handler that both resolves the query literal into a path and builds the
        /// replacement expression.
        /// </summary>
        private readonly TSqlXmlFunctionHandler xmlFunctionHandler;
        /// <summary>
        /// Passed to TSqlAtNameReferenceBuilder so that the @-variable reference follows the
        /// procedure-variable transformations.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider variableProvider;

        [ImportingConstructor]
        public TSqlXmlPredicatedExistReplacer(
            TSqlXmlFunctionHandler xmlFunctionHandler,
            ITSqlProcedureVariableTransformationProvider variableProvider)
        {
            this.xmlFunctionHandler = xmlFunctionHandler;
            this.variableProvider = variableProvider;
        }

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <inheritdoc />
        protected override object[] GetSelectionKeys()
        {
            // Yields EXIST and its bracket-quoted form [EXIST], so quoted method names are also
            // selected.
            string key1 = "exist".ToUpperInvariant();
            string key2 = "[" + key1 + "]";
            return [key1, key2];
        }

        /// <inheritdoc />
        protected override bool IsApplicable(
            SqlFunctionExpr node,
            TSqlToSnowContext context,
            out TSqlXmlPredicatedExistLocalContext localCtx)
        {
            // The out parameter must be set on every path, so each rejection returns with Path
            // unset.
            localCtx = default;

            // Restrict invocation shapes before binding and symbol resolution.
            if (node.Name is not TSqlQualifiedNameExpr { Right: var methodName } qualifiedName
                || !methodName.GetName().Equals("exist", StringComparison.OrdinalIgnoreCase)
                || node.ArgumentList.Arguments.Count != 1
                || TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 0) is not { } queryExpr
                || TSqlXmlMethodCallee.IsFunctionInAnotherDatabase(qualifiedName, node, context.GetParents(), context.SymbolResolver.KeyFactory)
                || TSqlXmlShredDecorations.IsXmlDerivedShredReader(node, context.ItemInstance)
                || TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(node, context.ItemInstance, out _, out _)
                || GetBindings(node, context) is not { } bindings
                || xmlFunctionHandler.TryResolvePredicatedExist(queryExpr, bindings, context.SymbolResolver)
                    is not { } path
                || !TSqlXmlFunctionHandler.IsPredicatedExistVariableBound(path.VariableName, context))
            {
                return false;
            }

            // NewNode reads only this path and does not resolve it again.
            localCtx.Path = path;
            return true;
        }

        /// <inheritdoc />
        protected override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx,
            ref TSqlXmlPredicatedExistLocalContext localCtx)
        {
            // The receiver on the left of the qualified name is the XML source for the rewrite, so
            // without a qualified name the call is kept and reported.
            if (node.Name is not TSqlQualifiedNameExpr nameExpr)
            {
                // No source to transform: report on the original invocation.
                return KeepOriginalAsUnsupported(node, ctx);
            }

            TSqlXmlPredicatedExistPath path = localCtx.Path;

            // The variable named in the resolved path becomes an @-name expression and is then
            // passed through the variable provider.
            SqlExpr variableProjection = TSqlAtNameReferenceBuilder.Build(
                TSqlEmit.Instance.AtNameExpr(path.VariableName),
                ctx,
                variableProvider);
            // The receiver is handed over as a delegate, so nameExpr.Left is read only if the
            // handler asks for it.
            SqlExpr predicatedExist = xmlFunctionHandler.TransformPredicatedExist(
                path,
                () => nameExpr.Left,
                variableProjection,
                ctx);

            // A path with no attribute name only tests for presence, and the issue that says so is
            // placed after the new expression.
            if (path.AttributeName is null)
            {
                EwiProcessor.AddEwiDecoration(predicatedExist, ctx, IssueName.XmlExistPresenceCheck, CommentPos.Post);
            }

            return predicatedExist;
        }

        /// <summary>
        /// Returns the original invocation with an unsupported-method issue placed before it, or
        /// returns the current node without any issue when the original is not a function
        /// expression.
        /// </summary>
        private SqlExpr KeepOriginalAsUnsupported(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is not SqlFunctionExpr originalNode)
            {
                return node;
            }

            EwiProcessor.AddEwiDecoration(
                originalNode,
                ctx,
                IssueName.XmlMethodNotSupported,
                CommentPos.Pre,
                "exist");
            return originalNode;
        }

        /// <summary>
        /// Returns decoded bindings from the node's decoration, or null when an enclosing WITH
        /// holds a namespace CTE but no decoration exists yet, or else an empty binding set.
        /// </summary>
        private static TSqlXmlNamespaceBindings GetBindings(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            // Prefer the binding list attached by the upstream namespace transform.
            var encoded = TSqlDecorations.GetXmlNamespaceBindings(node, ctx.ItemInstance);
            if (encoded != null)
            {
                return TSqlXmlNamespaceBindings.Decode(encoded);
            }

            var parents = ctx.GetParents();
            // Any parent WITH that declares XML namespaces is enough to postpone the rewrite,
            // because its bindings would be missing otherwise.
            for (var index = 0; index < parents.Count; index++)
            {
                if (parents[index] is SqlWithCte { CTEs: var ctes }
                    && ctes.OfType<TSqlXmlNameSpaceCTE>().Any())
                {
                    // Metadata for a WITH XMLNAMESPACES statement may be attached on a later pass.
                    return null;
                }
            }

            // When no namespaces are declared anywhere, the call is converted against an empty
            // binding set.
            return TSqlXmlNamespaceBindings.Decode([]);
        }
    }
}
