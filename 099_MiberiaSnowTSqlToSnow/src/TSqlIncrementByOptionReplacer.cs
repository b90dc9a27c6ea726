/*
 * Records in the shared context whether a sequence's INCREMENT BY value carries a minus sign. The
 * option node itself is returned unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIncrementByOptionReplacer : SingleReplaceAstDelegate<SqlSequenceGeneratorIncrementByOption, SqlSequenceGeneratorIncrementByOption, TSqlToSnowContext>
    {
        protected override SqlSequenceGeneratorIncrementByOption NewNode(SqlSequenceGeneratorIncrementByOption node, TSqlToSnowContext ctx)
        {
            // The flag is true only when a sign is present and that sign is a minus operator, so
            // both an unsigned value and an explicit plus give false. The flag is reassigned on
            // every option visited.
            ctx.SequenceTransformationInfo.HasNegativeIncrement = node.GeneratorIncrement.IncrementValue.Sign.HasValue && node.GeneratorIncrement.IncrementValue.Sign.Value is SqlMinusOperator;
            return node;
        }
    }
}
