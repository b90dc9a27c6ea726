/*
 * Counts TdDefaultOptionSession nodes under "SessionDefaultValueColumns"; the base table-element
 * collector supplies every rule, since no member other than the key is overridden.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDefaultSessionColumnCollector : TdBaseTableElementCollector<TdDefaultOptionSession>
    {
        #region Properties

        protected override string Key => "SessionDefaultValueColumns";

        #endregion Properties
    }
}
