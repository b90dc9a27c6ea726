/*
 * Adds DynamicExecuteStatements to the enclosing procedural object's flags for each dynamically
 * executed EXECUTE; these flags are later reported as FunctionsWith or ProceduresWith counters.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlDynamicExecuteStatementVisitor
        : SqlBaseDynamicStatementVisitor<SqlExecute>
    {
        protected override string DynamicStatementKey => "DynamicExecuteStatements";
    }
}
