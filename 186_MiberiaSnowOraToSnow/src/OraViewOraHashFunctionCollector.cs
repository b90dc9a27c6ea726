/*
 * Uses the shared function-expression collector for ORA_HASH calls in views, under
 * "OraHashFunctionInViews", supplying only the key and name.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewOraHashFunctionCollector : OraViewSqlFunctionExprCollector
    {
        protected override string Key => "OraHashFunctionInViews";

        protected override string FunctionName => "ORA_HASH";
    }
}
