/*
 * Counts GENERATED AS IDENTITY specifications under "IdentityDefaultValueColumns", adding no
 * checks of its own to the base table-element collector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDefaultIdentityColumnCollector : TdBaseTableElementCollector<SqlGeneratedAsIdentity>
    {
        #region Properties

        protected override string Key => "IdentityDefaultValueColumns";

        #endregion Properties
    }
}
