using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Extracts one positional string-layout idiom's missing parameter value from a spliced value expression.
/// </summary>
public interface ISliceIdiomMiner
{
    /// <summary>The idiom family.</summary>
    SliceIdiom Idiom { get; }

    /// <summary>
    /// Extracts the parameter column and layout, or null when the expression does not denote the idiom.
    /// </summary>
    (IColumnSymbol Column, TestbedStringLayout Layout)? Extract(SqlFunctionExpr node, SliceFunction descriptor, SqlExpr[] arguments, PreConversionAssessmentContext ctx);
}
