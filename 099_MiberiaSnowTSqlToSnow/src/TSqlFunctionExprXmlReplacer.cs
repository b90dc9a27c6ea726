/*
 * Converts function-style XML method calls (query, value, exist) on a receiver into Snow
 * expressions. IsApplicable accepts qualified calls that are not resolved to another database and
 * that either carry shred decorations or have a recognisable namespaced path, namespaced filter
 * path, or valid literal path. NewNode tries a fixed sequence of specialised rewrites, keyed on
 * decorations of ctx.OriginalNode, before it falls back to the generic query, exist and value
 * transforms. Receivers always pass through the shred emitter. Cases it cannot handle get an
 * unsupported-function issue on the original call, and that call is returned.
 */
using System;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.TSqlToSnow.XML;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replacer for SQL Functions which use XML node methods (query, value, exist).
    /// This handles function-style XML calls like xmlCol.query('path') and xmlCol.value('path', 'type').
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlFunctionExprXmlReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private readonly TSqlXmlFunctionHandler XmlFunctionHandler;
        private readonly TSqlXmlNodesShredEmitter shredEmitter;
        private readonly ITSqlProcedureVariableTransformationProvider variableProvider;

        /// <summary>
        /// Higher is one level below the Highest priority of the local-name value replacer, so the
        /// two delegates are ranked differently.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Higher;

        #region Constructor
        [ImportingConstructor]
        public TSqlFunctionExprXmlReplacer(
            TSqlXmlFunctionHandler xmlFunctionHandler,
            TSqlXmlNodesShredEmitter shredEmitter,
            ITSqlProcedureVariableTransformationProvider variableProvider)
        {
            XmlFunctionHandler = xmlFunctionHandler;
            this.shredEmitter = shredEmitter;
            this.variableProvider = variableProvider;
        }
        #endregion

        #region Applicable & Transformation

        /// <summary>
        /// Determines if the node is applicable for replacement.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Only receiver.method forms are accepted, even though GetReceiver can also handle a
            // single-name call.
            if (node.Name is not TSqlQualifiedNameExpr qualifiedName)
            {
                return false;
            }

            // Calls that the callee check places in another database are left to other delegates.
            if (TSqlXmlMethodCallee.IsFunctionInAnotherDatabase(
                qualifiedName,
                node,
                context.GetParents(),
                context.SymbolResolver.KeyFactory))
            {
                return false;
            }

            // Any one of these five tests is enough.
            return TSqlXmlShredDecorations.IsXmlDerivedShredReader(node, context.ItemInstance)
                || IsNamespacedShredAttributeReader(node, context)
                || GetNamespacedPath(node, context) is not null
                || GetNamespacedFilterPath(node, context) is not null
                || IsValidXmlFunction(GetNameFromFunction(node.Name), node);
        }

        /// <summary>
        /// Gets the new replaced node.
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            string methodName = GetNameFromFunction(node.Name);

            // Every branch below needs a literal path. A call whose first argument is missing or
            // not a literal is reported as unsupported straight away.
            SqlLiteralExpr? pathArgument = TSqlXmlFunctionHandler.TryGetLiteralArgument(
                node.ArgumentList.Arguments,
                0);
            if (pathArgument is null)
            {
                return ReportNotSupported(node, ctx, methodName);
            }

            // Parse may return null, and a null path skips both path-based guards (this one and
            // the absolute-path guard further down).
            var path = TSqlXmlPathParser.Parse(pathArgument.Literal.Text);
            // A path made only of a bare attribute can be converted only when the receiver is a
            // shredded one.
            if (path is not null
                && TSqlXmlPathParser.IsBareAttributeOnlyPath(path)
                && !UsesShreddedReceiver(node, ctx))
            {
                return ReportNotSupported(node, ctx, methodName);
            }

            // This receiver is built once for the branches that take an expression. The exist
            // branches instead receive lambdas that call GetReceiver again when needed.
            SqlExpr receiver = GetReceiver(node, ctx);

            // The exact, case-sensitive marker "#ns" on the caller's shredded receiver selects a
            // namespaced shred read. The second literal argument serves as the local name.
            if (ctx.OriginalNode is SqlFunctionExpr callerOriginal
                && TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(
                    callerOriginal,
                    ctx.ItemInstance,
                    out _,
                    out var directNsShredPath)
                && directNsShredPath == "#ns"
                && TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 1) is { } directNsShredLocalName)
            {
                return XmlFunctionHandler.TransformNamespacedShredRead(directNsShredLocalName, receiver);
            }

            // The "#ns@" marker requires the caller's namespace bindings. The path text must parse
            // as a context attribute under those bindings, and a second literal argument must
            // exist; if any step fails, control falls through.
            if (ctx.OriginalNode is SqlFunctionExpr nsShredCaller && IsNamespacedShredAttributeReader(nsShredCaller, ctx))
            {
                var callerBindings = TSqlDecorations.GetXmlNamespaceBindings(nsShredCaller, ctx.ItemInstance);
                if (callerBindings is not null
                    && TSqlXmlNamespacedFilterPathParser.TryParseContextAttribute(
                        pathArgument.Literal.Text,
                        TSqlXmlNamespaceBindings.Decode(callerBindings),
                        out string ctxNs,
                        out string ctxName)
                    && TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 1) is { } ctxShredLocalName)
                {
                    return XmlFunctionHandler.TransformNamespacedShredAttributeRead(
                        ctxShredLocalName, ctxNs, ctxName, receiver);
                }
            }

            // A context text read is converted even when the second argument is missing, and the
            // result always carries the XQueryLimitedSupport issue above it.
            if (ctx.OriginalNode is SqlFunctionExpr contextTextSource
                && TSqlXmlShredDecorations.TryGetXmlContextTextRead(contextTextSource, ctx.ItemInstance, out int textNodeIndex))
            {
                var contextTextReplacement = XmlFunctionHandler.TransformContextTextValue(
                    textNodeIndex,
                    TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 1),
                    receiver,
                    ctx);
                EwiProcessor.AddEwiDecoration(
                    contextTextReplacement,
                    ctx,
                    IssueName.XQueryLimitedSupport,
                    CommentPos.Above);
                return contextTextReplacement;
            }

            // If there is no second literal argument, this branch is skipped and the later
            // branches are tried. The limited-support issue is added only when ReadsAsSqlServer
            // reports false for the local name.
            if (ctx.OriginalNode is SqlFunctionExpr sv
                && TSqlXmlShredDecorations.IsXmlParsedContextItemRead(sv, ctx.ItemInstance))
            {
                if (TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 1) is { } parsedCgLocalName)
                {
                    var parsedCgReplacement = XmlFunctionHandler.TransformParsedContextItemValue(
                        parsedCgLocalName, receiver, ctx);
                    if (!XmlFunctionHandler.ReadsAsSqlServer(parsedCgLocalName))
                    {
                        EwiProcessor.AddEwiDecoration(
                            parsedCgReplacement,
                            ctx,
                            IssueName.XQueryLimitedSupport,
                            CommentPos.Above);
                    }
                    return parsedCgReplacement;
                }
            }

            // The helper returns null for receivers that are not shredded or are parsed-text
            // shreds, so those calls continue down the chain.
            if (methodName.Equals("value", StringComparison.OrdinalIgnoreCase)
                && TransformShreddedTextNodeValue(node, pathArgument, ctx) is { } shreddedTextValue)
            {
                return shreddedTextValue;
            }

            // A namespaced path is found only for exist or value with a non-shredded receiver.
            // Exist builds its receiver lazily, while value also passes the optional type
            // argument.
            var namespacedPath = GetNamespacedPath(node, ctx);
            if (namespacedPath is not null)
            {
                if (methodName.Equals("exist", StringComparison.OrdinalIgnoreCase))
                {
                    return XmlFunctionHandler.TransformNamespacedExist(
                        namespacedPath,
                        () => GetReceiver(node, ctx),
                        ctx);
                }

                var pathTypeArg = TSqlXmlFunctionHandler.TryGetLiteralArgument(
                    node.ArgumentList.Arguments,
                    1);
                return XmlFunctionHandler.TransformNamespacedValue(namespacedPath, pathTypeArg, receiver, ctx);
            }

            // GetNamespacedFilterPath returns null for any method other than exist. It also
            // returns null when a namespaced path matched, so the two branches never both apply.
            // Variable names met in the filter are turned into references through the variable
            // provider.
            var namespacedFilterPath = GetNamespacedFilterPath(node, ctx);
            if (namespacedFilterPath is not null)
            {
                return XmlFunctionHandler.TransformNamespacedFilterExist(
                    namespacedFilterPath,
                    () => GetReceiver(node, ctx),
                    variableName => TSqlXmlNodesVariableReference.Build((SqlIdent)variableName, ctx, variableProvider),
                    ctx);
            }

            // An absolute path combined with a shredded receiver has no conversion and is
            // reported.
            if (path is not null
                && path.IsAbsolute
                && UsesShreddedReceiver(node, ctx))
            {
                return ReportNotSupported(node, ctx, methodName);
            }

            SqlExpr? replacement;
            // Any method name other than query or exist, compared without regard to case, takes
            // the value branch.
            if (methodName.Equals("query", StringComparison.OrdinalIgnoreCase))
            {
                replacement = XmlFunctionHandler.TransformQuery(pathArgument, receiver);
            }
            else if (methodName.Equals("exist", StringComparison.OrdinalIgnoreCase))
            {
                replacement = XmlFunctionHandler.TransformExist(pathArgument, () => GetReceiver(node, ctx), ctx);
            }
            else // value
            {
                // Also check for data type parameter (second argument)
                SqlLiteralExpr? pathTypeArg = TSqlXmlFunctionHandler.TryGetLiteralArgument(
                    node.ArgumentList.Arguments,
                    1);
                replacement = XmlFunctionHandler.TransformValue(pathArgument, pathTypeArg, receiver, ctx);
            }

            // A null from the handler means the path could not be converted, so the call is
            // reported instead of being replaced.
            if (replacement is null)
            {
                return ReportNotSupported(node, ctx, methodName);
            }

            // The local-name replacer applies the same final wrap, so both delegates produce
            // results of the same shape.
            return XmlFunctionHandler.CollateCaseInsensitiveGuidRead(replacement, ctx);
        }

        /// <summary>
        /// Returns null unless the caller is a function expression with a shredded receiver that is
        /// not a parsed-text shred. Otherwise it reads from the node that the emitter builds for
        /// the receiver's row-set alias.
        /// </summary>
        private SqlExpr? TransformShreddedTextNodeValue(SqlFunctionExpr node, SqlLiteralExpr pathArgument, TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is not SqlFunctionExpr original
                || !TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(original, ctx.ItemInstance, out _, out var rowSetAlias)
                || TSqlXmlShredDecorations.IsXmlParsedTextShredReader(original, ctx.ItemInstance))
            {
                return null;
            }

            return XmlFunctionHandler.TransformShreddedTextNodeValue(
                pathArgument,
                TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 1),
                shredEmitter.BuildShreddedNode(rowSetAlias),
                ctx);
        }

        /// <summary>
        /// IsApplicable, NewNode and GetNamespacedFilterPath all call this, so it can run several
        /// times for one node. Only exist and value qualify, a literal path and a non-shredded
        /// receiver are required, and the type argument is read only for value. The caller node is
        /// the original function expression when there is one; otherwise it is the node itself.
        /// </summary>
        private TSqlXmlNamespacedPath GetNamespacedPath(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var methodName = GetNameFromFunction(node.Name);
            var isExist = methodName.Equals("exist", StringComparison.OrdinalIgnoreCase);
            if (!isExist && !methodName.Equals("value", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var pathArgument = TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 0);
            if (pathArgument is null || UsesShreddedReceiver(node, ctx))
            {
                return null;
            }

            SqlLiteralExpr pathTypeArg = null;
            if (!isExist)
            {
                pathTypeArg = TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 1);
            }

            var callerNode = ctx.OriginalNode as SqlFunctionExpr ?? node;
            return XmlFunctionHandler.TryGetNamespacedPath(callerNode, pathArgument, pathTypeArg, isExist, ctx);
        }

        /// <summary>
        /// A filter path that ends in an attribute test is accepted only when the caller is a
        /// declared XML column receiver.
        /// </summary>
        private TSqlXmlNamespacedFilterPath GetNamespacedFilterPath(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (!GetNameFromFunction(node.Name).Equals("exist", StringComparison.OrdinalIgnoreCase)
                || TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 0) is not { } pathArgument
                || UsesShreddedReceiver(node, ctx)
                || GetNamespacedPath(node, ctx) is not null)
            {
                return null;
            }

            var callerNode = ctx.OriginalNode as SqlFunctionExpr ?? node;
            var namespacedFilterPath = XmlFunctionHandler.TryGetNamespacedFilterPath(callerNode, pathArgument, ctx);
            if (namespacedFilterPath is null
                || (namespacedFilterPath.EndsInAttributeTest
                    && !TSqlDecorations.IsXmlDeclaredColumnReceiver(callerNode, ctx.ItemInstance)))
            {
                return null;
            }

            return namespacedFilterPath;
        }

        /// <summary>
        /// True only when the shredded receiver's row-set alias is exactly "#ns@".
        /// </summary>
        private static bool IsNamespacedShredAttributeReader(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            return TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(
                node,
                ctx.ItemInstance,
                out _,
                out var rowSetAlias)
                && rowSetAlias == "#ns@";
        }

        /// <summary>
        /// This checks decorations on ctx.OriginalNode rather than on the rewritten node. A derived
        /// shred reader, or any shredded-receiver decoration on the caller, counts as shredded.
        /// </summary>
        private bool UsesShreddedReceiver(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            return IsDerivedShredReader(ctx)
                || (ctx.OriginalNode is SqlFunctionExpr callerNode
                    && TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(
                        callerNode,
                        ctx.ItemInstance,
                        out _,
                        out _));
        }

        private bool IsDerivedShredReader(TSqlToSnowContext ctx)
        {
            return ctx.OriginalNode is SqlFunctionExpr callerNode
                && TSqlXmlShredDecorations.IsXmlDerivedShredReader(callerNode, ctx.ItemInstance);
        }

        /// <summary>
        /// For x.query(...) the receiver is x. For a single name, a name expression is built from
        /// GetColumnName instead. Either way, the shred emitter may substitute its own read
        /// receiver.
        /// </summary>
        private SqlExpr GetReceiver(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            SqlExpr receiver;
            if (node.Name is TSqlQualifiedNameExpr qualifiedName)
            {
                receiver = qualifiedName.Left;
            }
            else
            {
                var columnName = GetColumnName(node.Name);
                receiver = Sql.SingleNameExpr((SqlIdent)columnName);
            }

            return shredEmitter.GetReadReceiver(ctx.OriginalNode, receiver, ctx.ItemInstance);
        }

        /// <summary>
        /// When there is no original function expression, the node is returned without an issue.
        /// Otherwise the issue names the method, and the original caller is returned so the source
        /// call stays in place. It is also withdrawn from missing objects when it reads a nodes
        /// alias column.
        /// </summary>
        private SqlExpr ReportNotSupported(SqlFunctionExpr node, TSqlToSnowContext ctx, string methodName)
        {
            if (ctx.OriginalNode is not SqlFunctionExpr callerNode)
            {
                return node;
            }

            EwiProcessor.AddEwiDecoration(
                callerNode,
                ctx,
                IssueName.UnsuportedXmlFunction,
                CommentPos.Above,
                methodName);

            if (TSqlXmlNodesAliasScope.IsNodesAliasColumnRead(
                callerNode,
                ctx.GetParents(),
                ctx.SymbolResolver.KeyFactory,
                ctx.ItemInstance))
            {
                TSqlXmlMethodReceiver.WithdrawFromMissingObjects(callerNode, ctx);
            }

            return callerNode;
        }

        #endregion

        #region Identify Function Type

        /// <summary>
        /// Determines if a function is a valid XML method (query, value or exist) for its literal path argument.
        /// </summary>
        private bool IsValidXmlFunction(string functionName, SqlFunctionExpr node)
        {
            // Each method validates the literal path with its own handler check, and any other
            // name yields false.
            if (TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Arguments, 0) is not { } pathArgument)
            {
                return false;
            }

            if (functionName.Equals("query", StringComparison.OrdinalIgnoreCase))
            {
                return XmlFunctionHandler.CheckArgumentForQuery(pathArgument);
            }

            if (functionName.Equals("value", StringComparison.OrdinalIgnoreCase))
            {
                return XmlFunctionHandler.CheckArgumentForValue(pathArgument);
            }

            return functionName.Equals("exist", StringComparison.OrdinalIgnoreCase)
                   && XmlFunctionHandler.CheckArgumentForExist(pathArgument);
        }
        #endregion

        private string GetColumnName(SqlExpr name)
        {
            // Name kinds other than single or qualified give an empty string.
            return name switch
            {
                TSqlSingleNameExpr singleName => singleName.GetName(NameFormat.Default),
                TSqlQualifiedNameExpr qualifiedName => GetColumnNameFromQualified(qualifiedName),
                _ => string.Empty
            };
        }

        /// <summary>
        /// Method names are stripped from the right. For t.col.value held as Left t.col and Right
        /// value, the code recurses into t.col. There the Right col is not a method and the Left t
        /// is not qualified, so "col" is returned.
        /// </summary>
        private string GetColumnNameFromQualified(TSqlQualifiedNameExpr qualifiedName)
        {
            var rightNameString = qualifiedName.Right;
            if (rightNameString is not null)
            {
                var nameString = rightNameString.GetName(NameFormat.Default);

                if (nameString.Equals("value", StringComparison.OrdinalIgnoreCase) ||
                    nameString.Equals("query", StringComparison.OrdinalIgnoreCase) ||
                    nameString.Equals("exist", StringComparison.OrdinalIgnoreCase))
                {
                    return GetColumnName(qualifiedName.Left);
                }
            }

            // When Right is not a method name but Left is still qualified, Right is dropped;
            // a.b.c, for example, yields "b".
            if (qualifiedName.Left is TSqlQualifiedNameExpr)
            {
                return GetColumnName(qualifiedName.Left);
            }
            else
            {
                return qualifiedName.Right.GetName(NameFormat.Default);
            }
        }

        #region Extract Name from Function
        private string GetNameFromFunction(SqlExpr node)
        {
            // Returns the rightmost part, so x.value gives "value". Other kinds give an empty
            // string, which matches none of the method names.
            return node switch
            {
                TSqlQualifiedNameExpr qualified => GetNameFromFunction(qualified.Right),
                TSqlSingleNameExpr single => single.GetName(NameFormat.Default),
                _ => string.Empty
            };
        }
        #endregion 
    }
}
