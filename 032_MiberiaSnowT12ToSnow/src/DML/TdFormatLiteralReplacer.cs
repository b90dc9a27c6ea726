/*
 * Replaces a literal that carries a date column format decoration with a conversion call, but only
 * when that format is not a Snowflake standard one. The class is exported under the T12->SqlSnow
 * contract as an AST delegate. IsApplicable and NewNode each look the decoration up on their own
 * rather than sharing it.
 */
namespace Miberia.Snow.T12ToSnow.DML;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.T12ToSnow.Utilities;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdFormatLiteralReplacer : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
    {
        var info = TdDecorations.GetDateColumnFormat(node, ctx.ItemInstance);
        return info != null && !TdColumnFormatHelper.IsSnowflakeStandardFormat(info.Type, info.Format);
    }

    protected override SqlExpr NewNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
    {
        var info = TdDecorations.GetDateColumnFormat(node, ctx.ItemInstance);
        // A null lookup here leaves the literal as it is instead of building a conversion from
        // missing format data.
        if (info == null) return node;

        return TdColumnFormatHelper.BuildConversionFunction(node, info.Format, info.Type);
    }
}
