/*
 * Replaces two-argument TO_DATE calls whose second argument is a literal format listed in Mappings
 * with a call of the mapped PUBLIC UDF on the first argument alone. IsApplicable filters the calls
 * first, and NewNode depends on that filter having passed. Any other TO_DATE call is left for
 * other handling.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext>;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Maps Teradata's TO_DATE to Snowflake.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToDateFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Keys keep their quotes because they are matched against raw literal text, so TO_DATE(d,
    /// 'yyyyddd') maps to JULIAN_TO_DATE_UDF.
    /// </summary>
    private static readonly ImmutableDictionary<string, string> Mappings = ImmutableDictionary.Create<string, string>(
            StringComparer.OrdinalIgnoreCase) // argument string comparison follows Teradata behavior (case insensitive)
        .Add("'YYYYDDD'", "JULIAN_TO_DATE_UDF")
        .Add("'YYYYDDDHH24MISS'", "JULIAN_TO_TIMESTAMP_UDF");

    protected override object SelectionKey => Utilities.TdFunctionsConstants.ToDate;

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // The count check comes first so that reading the second argument by index cannot go out
        // of range.
        if (node.ArgumentList.Arguments.Count == 2)
        {
            var formatArgument = GetFormatArgument(node);
            // A non-literal format yields null, and the blank check rejects it before it can be
            // used as a dictionary key.
            return !string.IsNullOrWhiteSpace(formatArgument)
                && Mappings.ContainsKey(formatArgument);
        }
        return false;
    }

    /// <inheritdoc/>
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // The indexer throws KeyNotFoundException for an unlisted format, so this relies on
        // IsApplicable having accepted the node.
        var udfName = Mappings[GetFormatArgument(node)];
        ctx.UdfManager?.AddUDF(udfName, ctx);
        var qualifiedUdfName = CommonUtils.EmitSqlExprName(CommonUtils.EmitSqlName($"PUBLIC.{udfName}")
            .GetName(NameFormat.Upper));
        var onlyFirstArgument = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>([node.ArgumentList.Arguments.First]));
        return Sql.FunctionExpr(qualifiedUdfName, onlyFirstArgument);
    }

    private static string GetFormatArgument(SqlFunctionExpr node)
    {
        // Returns null when the second argument is not a plain argument holding a literal
        // expression.
        return (node.ArgumentList.Arguments[1] as SqlArgument)?.Expr is SqlLiteralExpr lit ? lit.Literal.Text : null;
    }
}
