/*
 * For each EXECUTE that uses dynamic SQL, adds one to both DynamicTotalStatements and
 * DynamicExecuteStatements through the dynamic statement collector base.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlDynamicExecuteStatementCollector
        : SqlBaseDynamicStatementCollector<SqlExecute>
    {
        protected override string Key => "DynamicExecuteStatements";
    }
}
