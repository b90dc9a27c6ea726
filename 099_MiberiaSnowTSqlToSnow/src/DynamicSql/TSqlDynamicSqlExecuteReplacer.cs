using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.DynamicSql
{
    /// <summary>
    /// T-SQL's dynamic SQL execute replacer: an EXEC whose string the dynamic SQL analysis resolved becomes
    /// EXECUTE IMMEDIATE of that body (TSqlToSSExecuteReplacer stands down for it).
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDynamicSqlExecuteReplacer : DynamicSqlExecuteReplacer
    {
        [ImportingConstructor]
        public TSqlDynamicSqlExecuteReplacer([Import(AllowDefault = true)] IEwiInformationService ewiInformation = null)
            : base(ewiInformation, null)
        {
        }
    }
}
