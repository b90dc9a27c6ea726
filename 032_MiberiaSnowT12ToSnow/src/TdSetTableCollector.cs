/*
 * Counts SET table options under "SetOption", overriding nothing but the key of the base
 * table-element collector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdSetTableCollector : TdBaseTableElementCollector<TdSet>
    {
        protected override string Key => "SetOption";
    }
}
