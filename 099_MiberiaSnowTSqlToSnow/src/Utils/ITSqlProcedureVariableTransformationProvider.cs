/*
 * Extends IProcedureVariableTransformationProvider with three name transformations that each
 * return a string. They work from an ISqlName under an ITSqlFunctionPatternContext, from a source
 * name and a FunctionPatternInfo, and from a node under a TSqlToSnowContext.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlProcedureVariableTransformationProvider"/>, as its callers use it.</summary>
public interface ITSqlProcedureVariableTransformationProvider : IProcedureVariableTransformationProvider
{
    string TransformTSqlName(ISqlName name, ITSqlFunctionPatternContext ctx, bool targetIsSnowScript = false, ISqlName sourceName = null);
    string TransformSqlUdfParameterName(ISqlName sourceName, FunctionPatternInfo pattern);
    string TransformAtName(ISqlName node, TSqlToSnowContext ctx);
}
