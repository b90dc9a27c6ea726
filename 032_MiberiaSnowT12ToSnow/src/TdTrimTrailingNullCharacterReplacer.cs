/*
 * Replaces a TRAILING trim whose trimming character is recognized as the null character, on a
 * source that is not a collate column, with a plain RTRIM(source, character) call at low priority.
 */
namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdTrimTrailingNullCharacterReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SqlFunctionExpr, T12ToSnowReplacerContext>
{

    /// <summary>
    /// Low priority funciton replacer.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context)
    {
        // The base applicability check must pass first. After that, the trailing specification, a
        // present trimming character and the null-character test are required in turn.
        if (base.IsApplicable(node, context))
        {

            if (node.Operands.Specification.HasValue)
            {
                if (node.Operands.Specification.Value.Specification.Value is SqlTrailingTrimSpecification)
                {
                    if (node.Operands.Specification.Value.Character.HasValue)
                    {
                        if (TdNullCharacterRecognizer.IsNullCharacter(node.Operands.Specification.Value.Character.Value))
                        {
                            // A source that is a collate column is rejected even when the
                            // character is the null character.
                            return !CollationUtils.IsCollateColumn(node.Operands.Source, context);
                        }

                    }
                }
            }
        }
        return false;
    }

    protected override SqlFunctionExpr NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr("RTRIM"), Sql.ArgumentList(
            Sql.Argument(node.Operands.Source), Sql.Argument(node.Operands.Specification.Value.Character.Value)
        ));
}
