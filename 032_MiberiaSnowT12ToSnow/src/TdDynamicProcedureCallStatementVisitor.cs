/*
 * Applies the shared dynamic-statement assessment to SqlCall nodes and reports under the
 * "DynamicProcedureCallStatements" key; all other behaviour comes from the base class.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDynamicProcedureCallStatementVisitor : TdBaseDynamicStatementVisitor<SqlCall>
    {
        protected override string DynamicStatementKey { get { return "DynamicProcedureCallStatements"; } }
    }
}
