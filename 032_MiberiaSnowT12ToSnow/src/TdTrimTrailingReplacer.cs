/*
 * Converts a TRIM with a TRAILING specification into a Snowflake RTRIM over the same source, in
 * the same way the leading-trim replacer builds LTRIM.
 */
namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdTrimTrailingReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SfRtrim, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context) =>
        node.Operands.Specification.Value?.Specification.Value is SqlTrailingTrimSpecification;

    protected override SfRtrim NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
    {
        // A non-literal trimming character is dropped, so RTRIM receives only the source with
        // defaults; a literal is passed with true as the second argument.
        SqlLiteralExpr literal = node.Operands.Specification.Value.Character.Value as SqlLiteralExpr;

        if (literal == null)
        {
            return Sf.Rtrim(node.Operands.Source, default, default);
        }

        return Sf.Rtrim(node.Operands.Source, true, literal);
    }
}
