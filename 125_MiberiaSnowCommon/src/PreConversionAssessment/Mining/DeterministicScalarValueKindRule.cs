using System.ComponentModel.Composition;

using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Default value-kind classification for deterministic expressions: by whether they reference a column,
/// a parameter, or neither.
/// </summary>
[Export(typeof(IValueKindRule))]
public sealed class DeterministicScalarValueKindRule : IValueKindRule
{
    /// <inheritdoc />
    public Miberia.AnsiSql.SymbolTable.Interfaces.ValueFunctionClass Class => Miberia.AnsiSql.SymbolTable.Interfaces.ValueFunctionClass.DeterministicScalar;

    /// <inheritdoc />
    public int Precedence => 100;

    /// <inheritdoc />
    public string Classify(ValueComposition composition)
        => composition.HasColumn ? "column_expression"
        : composition.HasParameter ? "parameter_expression"
        : "constant_expression";
}
