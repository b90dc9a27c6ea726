namespace Miberia.Snow.Assessment.Testbed;

/// <summary>Complete literal-valued definition of a variable as an evaluator mock seed (for example cursor bounds).</summary>
public sealed record VariableLiteralWriteRecord(string Variable, string Literal, string Type, StatementPosition Position) { }
