/*
 * Reads an INCREMENT BY option inside a sequence definition only to record in the shared info
 * whether the increment is negative. The node is returned unchanged.
 */
namespace Miberia.Snow.Db2ToSnow.Sequence
{
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2SequenceIncrementByOptionReplacer : SingleReplaceAstDelegate<SqlSequenceGeneratorIncrementByOption, SqlSequenceGeneratorIncrementByOption, Db2ToSnowContext>
    {
        protected override bool IsApplicable(SqlSequenceGeneratorIncrementByOption node, Db2ToSnowContext context)
        {
            return context.SequenceTransformationInfo != null;
        }

        protected override SqlSequenceGeneratorIncrementByOption NewNode(SqlSequenceGeneratorIncrementByOption node, Db2ToSnowContext ctx)
        {
            // Only an explicit minus sign counts. INCREMENT BY -1 sets the flag, while INCREMENT
            // BY 1 or +1 leaves it false.
            ctx.SequenceTransformationInfo.HasNegativeIncrement = node.GeneratorIncrement.IncrementValue.Sign.HasValue &&
                node.GeneratorIncrement.IncrementValue.Sign.Value is SqlMinusOperator;

            return node;
        }
    }
}
