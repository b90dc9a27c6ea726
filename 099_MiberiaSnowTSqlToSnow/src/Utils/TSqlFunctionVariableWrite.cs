/*
 * Describes one write to a variable, either a value given by an expression or a query, or a Branch
 * that holds a condition with nested then and else write lists, so writes form a tree. Targets
 * searches that tree recursively and compares names ignoring case. WithoutAnyValueRead copies
 * every property except ReadsThroughAnyValue, which is left at its default of false.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow.Utils;

public sealed class TSqlFunctionVariableWrite
{
    public TSqlFunctionVariableWriteKind Kind { get; init; }

    public string Variable { get; init; } = string.Empty;

    public SqlExpr? ValueExpression { get; init; }

    public SqlSelect? ValueQuery { get; init; }

    public SqlExpr? Condition { get; init; }

    public List<TSqlFunctionVariableWrite> ThenWrites { get; init; } = new();

    public List<TSqlFunctionVariableWrite> ElseWrites { get; init; } = new();

    public bool ReadsItsEntryValue { get; init; }

    public bool ResolvesAgainstPrecedingWrites { get; init; }

    public bool ReadsThroughAnyValue { get; init; }

    public TSqlFunctionVariableWrite WithoutAnyValueRead()
    {
        // The copy shares the same ThenWrites and ElseWrites list instances, so the nested writes
        // themselves are not duplicated.
        return new TSqlFunctionVariableWrite
        {
            Kind = Kind,
            Variable = Variable,
            ValueExpression = ValueExpression,
            ValueQuery = ValueQuery,
            Condition = Condition,
            ThenWrites = ThenWrites,
            ElseWrites = ElseWrites,
            ReadsItsEntryValue = ReadsItsEntryValue,
            ResolvesAgainstPrecedingWrites = ResolvesAgainstPrecedingWrites,
            TargetName = TargetName,
        };
    }

    public ISqlName? TargetName { get; init; }

    public bool Targets(string variable)
    {
        // A branch's own Variable is ignored; it targets a name when any nested write on either
        // side does.
        if (Kind is TSqlFunctionVariableWriteKind.Branch)
            return ThenWrites.Any(inner => inner.Targets(variable)) ||
                ElseWrites.Any(inner => inner.Targets(variable));

        return Variable.Equals(variable, StringComparison.OrdinalIgnoreCase);
    }
}
