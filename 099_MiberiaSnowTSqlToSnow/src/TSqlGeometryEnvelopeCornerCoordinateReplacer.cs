using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Recognizes direct coordinate reads from geometry envelope corners.
/// </summary>
/// <remarks>
/// Geometry corners have exact endpoints, while WHERE predicates compare FLOAT bounds.
/// When both bounds of an axis are equal, the corner is widened by a tiny relative
/// amount, or by a fixed amount when the bound is zero.
/// </remarks>
public static class TSqlGeometryEnvelopeCorner
{
    /// <summary>
    /// STPointN indexes 1 and 3 are the only corners accepted; index 3 is treated as the maximum
    /// corner on both axes, index 1 as the minimum.
    /// </summary>
    private const int MinimumCornerIndex = 1;
    private const int MaximumCornerIndex = 3;
    /// <summary>
    /// Relative widening applied to a degenerate bound: a bound of 50 moves by 50 * 2e-8 = 1e-6
    /// outward.
    /// </summary>
    private const string WideningFactor = "2e-8";
    /// <summary>
    /// A relative factor cannot move a zero bound, so zero is widened by this fixed amount instead,
    /// giving -1e-8 or 1e-8.
    /// </summary>
    private const string ZeroWidening = "1e-8";
    private const string Zero = "0";
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Determines whether a call asks geometry for its envelope.
    /// </summary>
    /// <param name="function">The invocation to examine.</param>
    /// <param name="context">The active translation state with symbols.</param>
    public static bool IsGeometryEnvelopeCall(SqlExpr function, TSqlToSnowContext context)
    {
        // Only a solved Geometry type qualifies; an unresolved or other type leaves the call
        // untouched.
        return TryGetEnvelopeReceiver(function, out var receiver)
            && context.TypeSolver.GetType(
                receiver,
                key => context.SymbolResolver.GetSymbol(key),
                recursionContext: null) is { Value: SqlType.Geometry };
    }

    /// <summary>
    /// Reads the geometry in <c>receiver.STEnvelope()</c> without proving its type.
    /// </summary>
    /// <param name="function">The invocation to examine.</param>
    /// <param name="receiver">Receives the expression that owns the envelope.</param>
    public static bool TryGetEnvelopeReceiver(
        SqlExpr function,
        [NotNullWhen(true)] out SqlExpr? receiver)
    {
        receiver = null;
        // STEnvelope takes no arguments, so any call with arguments is rejected before its name is
        // read.
        if (function is not SqlFunctionExpr
            {
                Name: SqlQualifiedNameExprBase { } callee,
                ArgumentList.Arguments.Count: 0
            } || callee.GetLeftPart() is not SqlExpr expr)
        {
            return false;
        }

        // Brackets are removed so that [STEnvelope] and STEnvelope match alike.
        var calledName = callee.GetRightPart().GetName(NameFormat.BracketedOriginalCase);
        CommonUtils.RemoveBrackets(ref calledName);
        if (!calledName.Equals("STENVELOPE", System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        receiver = expr;
        return true;
    }

    /// <summary>
    /// Determines whether a coordinate read consumes a geometry envelope corner.
    /// </summary>
    /// <param name="coordinateRead">The member read to examine.</param>
    /// <param name="context">The active translation state with symbols.</param>
    public static bool IsCornerRead(
        SqlDirectInvocation coordinateRead,
        TSqlToSnowContext context)
    {
        return TryGetCorner(
                coordinateRead,
                out _,
                out _,
                out var envelope)
            && IsGeometryEnvelopeCall(envelope, context);
    }

    /// <summary>
    /// Detects a converted envelope that immediately feeds its corner accessor.
    /// </summary>
    public static bool IsEnvelopeOfCornerRead(TSqlToSnowContext context)
    {
        // The envelope must sit directly inside a member invocation; the ancestors are then
        // searched for the corner read that owns that exact node.
        if (context.Parent is not SqlDirectInvocation directEnvelope)
        {
            return false;
        }

        foreach (var ancestor in context.GetParents())
        {
            // Reference equality ties the corner to this envelope instance, so an equal-looking
            // envelope elsewhere in the tree does not match.
            if (ancestor is not SqlDirectInvocation corner
                || !ReferenceEquals(
                    corner.ValueExpressionPrimary,
                    directEnvelope))
            {
                continue;
            }

            // Only the first owning corner decides; its shape alone is checked, since geometry
            // typing was already proven on the envelope.
            return TryGetCorner(
                corner,
                out _,
                out _,
                out _);
        }

        return false;
    }

    /// <summary>
    /// Reads an axis and extreme from a corner coordinate read.
    /// </summary>
    /// <param name="coordinateRead">The member read to examine.</param>
    /// <param name="isXAxis"><see langword="true"/> for the X axis.</param>
    /// <param name="isMaximumCorner"><see langword="true"/> for the upper or right corner.</param>
    /// <param name="envelope">The receiver when the previous parameters are
    /// valid; otherwise <see langword="null"/>.</param>
    public static bool TryGetCorner(
        SqlDirectInvocation coordinateRead,
        out bool isXAxis,
        out bool isMaximumCorner,
        [NotNullWhen(true)] out SqlExpr? envelope)
    {
        isXAxis = false;
        isMaximumCorner = false;
        envelope = null;
        // A coordinate read with arguments is not STX or STY, and the receiver must itself be a
        // point read.
        if (coordinateRead.ArgumentList.HasValue
            || coordinateRead.ValueExpressionPrimary is not
                SqlDirectInvocation pointRead
            || !TryGetAxis(coordinateRead, out isXAxis)
            || !TryGetCornerIndex(pointRead, out var cornerIndex))
        {
            return false;
        }

        // Any validated index other than 3 is index 1, the minimum corner.
        isMaximumCorner = cornerIndex == MaximumCornerIndex;
        envelope = pointRead.ValueExpressionPrimary;
        return true;
    }

    /// <summary>
    /// Reads the corner accessor and its geometry expression.
    /// </summary>
    /// <param name="coordinateRead">The member read to examine.</param>
    /// <param name="isXAxis"><see langword="true"/> for the X axis.</param>
    /// <param name="isMaximumCorner"><see langword="true"/> for the upper or right corner.</param>
    /// <param name="receiver">The geometry expression when the other
    /// parameters are valid; otherwise <see langword="null"/>.</param>
    public static bool TryGetCornerReceiver(
        SqlDirectInvocation coordinateRead,
        out bool isXAxis,
        out bool isMaximumCorner,
        [NotNullWhen(true)] out SqlExpr? receiver)
    {
        receiver = null;
        return TryGetCorner(
                coordinateRead,
                out isXAxis,
                out isMaximumCorner,
                out var envelope)
            && TryGetEnvelopeReceiver(envelope, out receiver);
    }

    /// <summary>
    /// Builds the coordinate from native bounds, widened when the axis is degenerate.
    /// </summary>
    /// <param name="receiver">The geometry expression.</param>
    /// <param name="isXAxis"><see langword="true"/> for the X axis.</param>
    /// <param name="isMaximumCorner"><see langword="true"/> for the upper or right corner.</param>
    public static SqlExpr BuildCornerCoordinate(
        SqlExpr receiver,
        bool isXAxis,
        bool isMaximumCorner)
    {
        var (minimumName, maximumName) = GetBoundNames(isXAxis);
        // Equal minimum and maximum mean the axis collapses to a single value; only then is
        // widening applied, and otherwise the raw bound is returned.
        var isDegenerate = Sql.Eql(
            Call(minimumName, receiver),
            Call(maximumName, receiver));
        var boundName = GetCornerBoundName(
            minimumName,
            maximumName,
            isMaximumCorner);
        var boundFunction = Call(boundName, receiver);
        // Widening scales with the bound's magnitude, so ABS keeps the step outward for negative
        // bounds too.
        var width = Call("ABS", boundFunction);
        var widening = Sql.Mult(
            width,
            NumberLiteral(WideningFactor));
        var widenedBounderies = GetWidenedBound(
            boundFunction,
            widening,
            isMaximumCorner);
        var widenedZero = GetWidenedZero(isMaximumCorner);
        // A zero bound gives zero width, so it takes the fixed widening in place of the relative
        // one.
        var widenedCorner = Call(
            "IFF",
            Sql.Eql(boundFunction, NumberLiteral(Zero)),
            widenedZero,
            widenedBounderies);
        return Call(
            "IFF",
            isDegenerate,
            widenedCorner,
            boundFunction);
    }

    private static string GetCornerBoundName(
        string minimumName,
        string maximumName,
        bool isMaximumCorner)
    {
        return isMaximumCorner
            ? maximumName
            : minimumName;
    }

    private static SqlExpr GetWidenedBound(
        SqlExpr bound,
        SqlExpr widening,
        bool isMaximumCorner)
    {
        // Maximum corners move up and minimum corners move down, so the widened range always
        // contains the original value.
        return isMaximumCorner
            ? Sql.Plus(bound, widening)
            : Sql.Minus(bound, widening);
    }

    private static SqlExpr GetWidenedZero(bool isMaximumCorner)
    {
        return isMaximumCorner
            ? NumberLiteral(ZeroWidening)
            : NumberLiteral($"-{ZeroWidening}");
    }

    private static (string Minimum, string Maximum) GetBoundNames(bool isXAxis)
    {
        return isXAxis
            ? ("ST_XMIN", "ST_XMAX")
            : ("ST_YMIN", "ST_YMAX");
    }

    private static bool TryGetAxis(
        SqlDirectInvocation coordinateRead,
        out bool isXAxis)
    {
        var calledName = TSqlGeographyScope
            .GetNormalizedMethodName(coordinateRead);
        isXAxis = calledName.Equals("STX", System.StringComparison.OrdinalIgnoreCase);
        return isXAxis || calledName.Equals("STY", System.StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryGetCornerIndex(
        SqlDirectInvocation pointRead,
        out int cornerIndex)
    {
        cornerIndex = 0;
        if (!TSqlGeographyScope.GetNormalizedMethodName(pointRead)
                .Equals("STPOINTN", System.StringComparison.OrdinalIgnoreCase)
            || !pointRead.ArgumentList.HasValue
            || pointRead.ArgumentList.Value.Arguments.Count != 1
            || pointRead.ArgumentList.Value.Arguments[0]
                .ToRegularArgument()?.Expr?.UnwrapParentheses()
                is not SqlLiteralExpr
                {
                    // The index must be an unsigned integer literal; expressions or variables are
                    // rejected, because the corner must be known while translating.
                    Literal: { Kind: LiteralKind.Integer } literal
                }
            || !int.TryParse(
                literal.Text,
                NumberStyles.None,
                CultureInfo.InvariantCulture,
                out cornerIndex))
        {
            return false;
        }

        return cornerIndex is MinimumCornerIndex or MaximumCornerIndex;
    }

    private static SqlExpr NumberLiteral(string text)
    {
        return Sql.LiteralExpr(Sql.Literal(
            text,
            LiteralKind.Number));
    }

    private static SqlFunctionExpr Call(
        string functionName,
        params SqlExpr[] arguments)
    {
        return TSqlGeographyScope.Call(functionName, arguments);
    }
}

/// <summary>
/// Replaces X and Y reads of geometry envelope corners with bound functions.
/// </summary>
[Export(
    "TSql->Snow",
    typeof(IExtensibleAstDelegate))]
public class TSqlGeometryEnvelopeCornerCoordinateReplacer
    : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext>
{
    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <inheritdoc />
    protected override bool IsApplicable(
        SqlDirectInvocation node,
        TSqlToSnowContext context)
    {
        // Typing is proven on the source syntax, since symbols resolve there, while the receiver
        // used for rewriting comes from the visited node.
        var originalNode = context.OriginalNode as SqlDirectInvocation ?? node;
        return TSqlGeometryEnvelopeCorner.IsCornerRead(
                originalNode,
                context)
            && TSqlGeometryEnvelopeCorner.TryGetCornerReceiver(
                node,
                out _,
                out _,
                out _);
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(
        SqlDirectInvocation node,
        TSqlToSnowContext ctx)
    {
        // Returning the node unchanged keeps the rewrite a no-op if the shape changed after
        // IsApplicable.
        return TSqlGeometryEnvelopeCorner.TryGetCornerReceiver(
                node,
                out var isXAxis,
                out var isMaximumCorner,
                out var receiver)
            ? TSqlGeometryEnvelopeCorner.BuildCornerCoordinate(
                receiver,
                isXAxis,
                isMaximumCorner)
            : node;
    }
}
