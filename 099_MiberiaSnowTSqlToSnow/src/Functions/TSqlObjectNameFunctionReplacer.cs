using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces the T-SQL <c>OBJECT_NAME(OBJECT_ID('&lt;static&gt;'))</c> built-in
/// with its statically-determined literal result. When no result was
/// determined, the call is kept with a pending functional equivalence EWI.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlObjectNameFunctionReplacer : TSqlSingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// The selection key routes only calls named OBJECT_NAME to this delegate; the other
    /// OBJECT_NAME replacers share the same key.
    /// </summary>
    private const string ObjectName = "OBJECT_NAME";

    protected override object SelectionKey => ObjectName;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // AST signature selection: the source is T-SQL, and OBJECT_NAME
        // receives exactly one argument which is a function call whose
        // first argument is a quoted-literal object name.
        if (!string.Equals(context.SourceLanguage,
            "Transact", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (node.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        // Only the outer call's shape is checked here; the inner function is not required to be
        // OBJECT_ID, so the static-name decoration decides what is replaced.
        var outerArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr as SqlFunctionExpr;
        if (outerArgument == null)
        {
            return false;
        }

        return TSqlObjectNameStaticName.TryGetQuotedLiteral(
            FunctionArgumentUtils.GetArgumentAt<SqlArgument>(outerArgument, 0)?.Expr,
            out _);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Decorations are looked up on the source node, so without one there is nothing to read
        // and the call is kept.
        var originalFunction = ctx.OriginalNode as SqlFunctionExpr;
        if (originalFunction == null)
        {
            return KeepWithPendingEquivalenceEwi(node, ctx);
        }

        // A non-empty static name wins over the absence marker, so a name recorded alongside that
        // marker still becomes a string literal.
        var staticName = TSqlDecorations.GetStaticObjectName(originalFunction, ctx.ItemInstance);
        if (!string.IsNullOrEmpty(staticName))
        {
            return Sql.LiteralExpr(Sql.Literal(staticName));
        }

        if (TSqlDecorations.IsStaticObjectAbsent(originalFunction, ctx.ItemInstance))
        {
            // Sentinel: T-SQL OBJECT_NAME returns NULL when the inner
            // OBJECT_ID does not resolve to a row in sys.objects.
            return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }

        // Reached when neither a name nor an absence was recorded, for example when the probe
        // could not be resolved at conversion time.
        return KeepWithPendingEquivalenceEwi(node, ctx);
    }

    private SqlExpr KeepWithPendingEquivalenceEwi(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.PendingFunctionalEquivalence,
            CommentPos.BeforeAndTerminate,
            FunctionArgumentUtils.GetFunctionName(node, NameFormat.Signature));

        // The node is returned unchanged apart from the EWI decoration, so the OBJECT_NAME call
        // stays in the output.
        return node;
    }
}
