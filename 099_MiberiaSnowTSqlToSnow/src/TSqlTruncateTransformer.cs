/*
 * Handles a T-SQL TRUNCATE TABLE statement under the same export contract. It passes the whole
 * node to a shared utility, which converts it and adds the resulting JavaScript statement to the
 * target slot.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlTruncateTransformer : TSqlBaseTransformer<SqlTruncateTableStatement, TSqlToJSContext>
    {
        protected override void Transform(SqlTruncateTableStatement node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
