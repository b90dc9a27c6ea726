/*
 * Applies the per-loop FETCH tracking of SqlAbstractLoopVisitor to WHILE statements, with no
 * behavior of its own.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlWhileLoopVisitor : SqlAbstractLoopVisitor<SqlWhile, PreConversionAssessmentContext>
{
}
