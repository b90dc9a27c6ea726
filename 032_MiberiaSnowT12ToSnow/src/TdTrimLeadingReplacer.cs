/*
 * Converts a TRIM with a LEADING specification into a Snowflake LTRIM over the same source.
 */
namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdTrimLeadingReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SfLtrim, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context) =>
        node.Operands.Specification.Value?.Specification.Value is SqlLeadingTrimSpecification;

    protected override SfLtrim NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
    {
        // When the trimming character is not a literal, it is dropped and LTRIM gets only the
        // source with default arguments; a literal is passed along with true.
        var literal = node.Operands.Specification.Value.Character.Value as SqlLiteralExpr;

        if (literal == null)
        {
            return Sf.Ltrim(node.Operands.Source, default, default);
        }

        return Sf.Ltrim(node.Operands.Source, true, literal);
    }
}
