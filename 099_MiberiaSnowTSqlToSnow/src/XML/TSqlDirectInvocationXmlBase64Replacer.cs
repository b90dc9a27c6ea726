/*
 * Recognizes a value() call that decodes a column as base64 through a constant XML receiver and
 * replaces it with the expression built by the injected emitter. IsApplicable does all the
 * matching and lookup: the method name, the receiver shape, the XPath literal that names the
 * column, the requested result type, and the column's binary padding resolved through the symbol
 * resolver. Its findings reach NewNode through the local context, so NewNode only calls the
 * emitter. The class is exported under the TSql->Snow key only.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Rewrites the SQL Server XML→base64Binary idiom:
/// CAST(N'' AS xml).value('xs:base64Binary(sql:column("X"))', 'varchar(max)')
/// into TO_VARCHAR(TO_BINARY("X"), 'BASE64').
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDirectInvocationXmlBase64Replacer
    : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext, TSqlXmlBase64LocalContext>
{
    private readonly TSqlXmlBase64Emitter emitter;

    public override PriorityLevel SCPriority => PriorityLevel.CRITICAL;

    [ImportingConstructor]
    public TSqlDirectInvocationXmlBase64Replacer(TSqlXmlBase64Emitter emitter)
    {
        this.emitter = emitter;
    }

    protected override bool IsApplicable(SqlDirectInvocation node,
                                         TSqlToSnowContext context,
                                         out TSqlXmlBase64LocalContext localCtx)
    {
        // The local context is reset to its default before any early false return.
        localCtx = default;

        if (!node.MethodName.GetName().Equals("value", StringComparison.OrdinalIgnoreCase) ||
            !node.ArgumentList.HasValue ||
            !IsStaticallyNonNullXmlReceiver(node.ValueExpressionPrimary))
            return false;

        var args = node.ArgumentList.Value.Arguments;
        var xpathLiteral = TSqlXmlFunctionHandler.TryGetLiteralArgument(args, 0);
        // Each condition short-circuits, so a failed column-name parse, a result type the emitter
        // does not accept as unbounded character data, or an unresolved padding rejects the node.
        if (xpathLiteral is null ||
            !TSqlXmlBase64IdiomParser.TryGetColumnName(xpathLiteral.Literal.Text, out var columnName) ||
            !emitter.IsUnboundedCharacterResult(TSqlXmlFunctionHandler.TryGetLiteralArgument(args, 1)) ||
            !emitter.TryGetBinaryColumnPadding(columnName, context.SymbolResolver, out var padToByteLength))
            return false;

        localCtx.ColumnName = columnName;
        localCtx.PadToByteLength = padToByteLength;
        return true;
    }

    protected override SqlExpr NewNode(SqlDirectInvocation node,
                                       TSqlToSnowContext ctx,
                                       ref TSqlXmlBase64LocalContext localCtx)
        => emitter.Emit(localCtx.ColumnName, localCtx.PadToByteLength);

    // Accepts CAST(<non-null literal> AS xml), a parenthesized form of it, and a two-argument conversion
    // to xml whose operand is a non-null literal.
    private bool IsStaticallyNonNullXmlReceiver(SqlExpr receiver)
    {
        // The rewrite drops the receiver, so it is accepted only when it is a constant, non-null
        // XML value; a NULL receiver would make value() return NULL instead of the decoded column.
        // Parentheses around a single expression are peeled recursively.
        if (receiver is SqlParenthesizedExpr {Expr.Count: 1} paren)
            return IsStaticallyNonNullXmlReceiver(paren.Expr[0]);

        if (receiver is SqlCastSpecification cast &&
            cast.Target is SqlCastTargetType {TypeTarget.Value: SqlType.Xml} &&
            cast.CastOperand.Operand.HasValue1 &&
            IsNonNullLiteral(cast.CastOperand.Operand.Value1))
            return true;

        if (receiver is SqlFunctionExpr {ArgumentList: {Arguments.Count: 2} args})
            return TSqlXmlConvertTarget.NamesXmlType(args) && IsNonNullLiteral(args.Arguments[1].GetExpr());

        return false;
    }

    /// <summary>
    /// An N-prefixed string literal is accepted as is; any other literal is accepted unless it is
    /// the NULL literal.
    /// </summary>
    private bool IsNonNullLiteral(SqlExpr operand)
        => operand is SqlNLiteralExpr ||
           (operand is SqlLiteralExpr nonNull && nonNull.Literal.Kind != LiteralKind.NullLiteral);
}
