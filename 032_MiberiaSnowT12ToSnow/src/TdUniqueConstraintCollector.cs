/*
 * Counts unique constraint definitions under "ColumnsWithUniqueConstraint" through the general
 * assessment collector; the unique primary index collectors also add to this key.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdUniqueConstraintCollector : TdBaseAssessmentCollector<SqlUniqueConstraintDefinition>
    {
        protected override string Key => "ColumnsWithUniqueConstraint";
    }
}
