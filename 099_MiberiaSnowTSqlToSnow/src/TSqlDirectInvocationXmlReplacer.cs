/*
 * Rewrites T-SQL XML method calls (value, query or exist with a literal path as first argument)
 * into expressions built by TSqlXmlFunctionHandler, or reports them as not supported. IsApplicable
 * screens a call: the method name must be one of the three and the path must be a literal. It
 * accepts the call when a namespaced path resolves, and otherwise when the handler's check for
 * that method passes. NewNode repeats the same lookups in the same order. It sends namespaced
 * calls to the namespaced transforms, reports a path that is only an attribute step, and
 * dispatches the rest by method name. When the handler returns null, ReportNotSupported supplies
 * the result.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites XML method invocations such as x.value/query/exist(...)
/// into supported Snowflake XML expressions.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow",typeof(IExtensibleAstDelegate))]
public class TSqlDirectInvocationXmlReplacer : TSqlSingleReplaceAstDelegate<
    SqlDirectInvocation,
    SqlExpr,
    TSqlToSnowContext>
{
    /// <summary>
    /// Set once by the importing constructor; every path check and rewrite in this class is
    /// delegated to it.
    /// </summary>
    private readonly TSqlXmlFunctionHandler XmlFunctionHandler;

    /// <inheritdoc />
    public override Common.PriorityLevel SCPriority => Common.PriorityLevel.TopPriority;

    [ImportingConstructor]
    public TSqlDirectInvocationXmlReplacer(TSqlXmlFunctionHandler xmlFunctionHandler)
    {
        this.XmlFunctionHandler = xmlFunctionHandler;
    }

    protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext context)
    {
        if (!this.IsXmlMethod(node))
        {
            return false;
        }

        // Argument 0 is the XPath; a non-literal path, such as a variable, leaves the call
        // untouched.
        var literalPath = this.TryGetLiteralArgument(node, 0);
        if (literalPath is null)
        {
            return false;
        }

        // A namespaced path takes precedence over the per-method checks; GetNamespacedPath returns
        // null for query, so query calls only reach CheckArgumentForQuery.
        if (this.GetNamespacedPath(node, context) is not null)
        {
            return true;
        }

        if (this.IsQuery(node))
        {
            return this.XmlFunctionHandler.CheckArgumentForQuery(literalPath);
        }

        // IsXmlMethod already limited the name to value, query or exist, so anything that is not
        // exist here is value.
        return this.IsExist(node)
            ? this.XmlFunctionHandler.CheckArgumentForExist(literalPath)
            : this.XmlFunctionHandler.CheckArgumentForValue(literalPath);
    }

    protected override SqlExpr NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        // NewNode does not rely on IsApplicable's result and re-reads the literal, so a missing
        // path is reported instead of throwing.
        var literalPath = this.TryGetLiteralArgument(node, 0);
        if (literalPath is null)
        {
            return ReportNotSupported(node, ctx);
        }

        var ns = this.GetNamespacedPath(node, ctx);
        if (ns is not null)
        {
            if (this.IsExist(node))
            {
                // Each call of the lambda copies the node and takes the receiver from the copy, so
                // the handler gets a receiver separate from the node's own.
                return this.XmlFunctionHandler.TransformNamespacedExist(
                    ns,
                    () => node.Copy(null, null, null, ctx).ValueExpressionPrimary,
                    ctx);
            }

            // For value, argument 1 is the target SQL type of value(path, type); it is null when
            // that argument is not a literal.
            return this.XmlFunctionHandler.TransformNamespacedValue(
                ns,
                this.TryGetLiteralArgument(node, 1),
                node.ValueExpressionPrimary,
                ctx);
        }

        // A path made only of a bare attribute step has no element context and is reported as not supported.
        var xmlPath = TSqlXmlPathParser.Parse(literalPath.Literal.Text);
        if (xmlPath is not null && TSqlXmlPathParser.IsBareAttributeOnlyPath(xmlPath))
        {
            return ReportNotSupported(node, ctx);
        }

        SqlExpr transformed;
        if (this.IsQuery(node))
        {
            transformed = this.XmlFunctionHandler.TransformQuery(literalPath, node.ValueExpressionPrimary);
        }
        else if (this.IsExist(node))
        {
            transformed = this.XmlFunctionHandler.TransformExist(
                literalPath,
                () => node.Copy(null, null, null, ctx).ValueExpressionPrimary,
                ctx);
        }
        else
        {
            transformed = this.XmlFunctionHandler.TransformValue(
                literalPath,
                this.TryGetLiteralArgument(node, 1),
                node.ValueExpressionPrimary,
                ctx);
        }

        // A null from any transform means the handler could not express the call, so it is
        // reported instead.
        return transformed ?? ReportNotSupported(node, ctx);
    }

    /// <summary>
    /// Returns null for query and for a non-literal path. exist passes no second argument, and
    /// value passes argument 1. The handler is given the pre-rewrite invocation from
    /// ctx.OriginalNode when one exists, so it sees the call as written.
    /// </summary>
    private TSqlXmlNamespacedPath GetNamespacedPath(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        bool isExist = this.IsExist(node);
        if (this.IsQuery(node) || this.TryGetLiteralArgument(node, 0) is null)
        {
            return null;
        }

        SqlLiteralExpr nodesColumn = null;
        if (!isExist)
        {
            nodesColumn = this.TryGetLiteralArgument(node, 1);
        }

        var originalInvocation = ctx.OriginalNode as SqlDirectInvocation ?? node;
        return this.XmlFunctionHandler.TryGetNamespacedPath(originalInvocation, this.TryGetLiteralArgument(node, 0), nodesColumn, isExist, ctx);
    }

    /// <summary>
    /// When the original node is not a direct invocation, the current node is returned without an
    /// EWI. Otherwise the original call gets an XMLMethodNotSupported EWI naming the method, and
    /// the original, not any partly rewritten node, is returned.
    /// </summary>
    private SqlExpr ReportNotSupported(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is not SqlDirectInvocation original)
        {
            return node;
        }
        this.EwiProcessor.AddEwiDecoration(original, ctx, Issues.IssueName.XMLMethodNotSupported, CommentPos.Right, node.MethodName.GetName(NameFormat.Default));
        return original;
    }

    /// <summary>
    /// Case-insensitive, so VALUE, Value and value all match.
    /// </summary>
    private bool IsXmlMethod(SqlDirectInvocation node)
    {
        string name = node.MethodName.GetName(NameFormat.Default);
        return name.Equals("value", StringComparison.OrdinalIgnoreCase)
            || name.Equals("query", StringComparison.OrdinalIgnoreCase)
            || name.Equals("exist", StringComparison.OrdinalIgnoreCase);
    }

    private bool IsQuery(SqlDirectInvocation node) =>
        node.MethodName.GetName(NameFormat.Default).Equals("query", StringComparison.OrdinalIgnoreCase);

    private bool IsExist(SqlDirectInvocation node) =>
        node.MethodName.GetName(NameFormat.Default).Equals("exist", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Returns null when the call has no argument list at all, as well as when the argument at the
    /// index is not a literal.
    /// </summary>
    private SqlLiteralExpr TryGetLiteralArgument(SqlDirectInvocation node, int index) =>
        node.ArgumentList.HasValue
            ? TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Value.Arguments, index)
            : null;
}
