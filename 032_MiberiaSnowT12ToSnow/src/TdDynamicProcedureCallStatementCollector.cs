/*
 * Collects SqlCall nodes through the dynamic-statement base under the
 * DynamicProcedureCallStatements key; this class adds no matching logic of its own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDynamicProcedureCallStatementCollector
        : TdBaseDynamicStatementCollector<SqlCall>
    {
        protected override string Key { get { return "DynamicProcedureCallStatements"; } }
    }
}
