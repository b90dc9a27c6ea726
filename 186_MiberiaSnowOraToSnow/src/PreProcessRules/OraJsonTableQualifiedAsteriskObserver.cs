/*
 * Forwards each qualified asterisk it visits to ObserveQualifiedAsterisk, which records the
 * referenced table name in the open select's buffer so a t.* on the JSON_TABLE alias can be
 * flagged; priority is -10.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraJsonTableQualifiedAsteriskObserver :
        BaseSearchAstDelegate<SqlQualifiedAsterisk, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override void Visit(SqlQualifiedAsterisk node, OraPreprocessContext ctx)
        {
            OraJsonTableCorrelatedPreProcess.ObserveQualifiedAsterisk(node, ctx);
        }
    }
}
