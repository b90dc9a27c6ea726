/*
 * Exports procedure scope tracking for SqlCreateProcedure nodes, pushing procedural flags on entry
 * and popping them into counters on exit.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlCreateProcedureVisitor
        : SqlBaseCreateProcedureVisitor<SqlCreateProcedure, PreConversionAssessmentContext>
    {
    }
}
