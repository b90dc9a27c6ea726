using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Substitutes the constant value a variable holds at a write's position into a derivation's
/// expression, when the position itself provides that guarantee.
/// </summary>
public sealed class InsertDerivationVariableInliner
{
    private readonly IReadOnlyDictionary<string, int> writeCount;
    private readonly IReadOnlyDictionary<string, VariableLiteralWriteRecord> literalWrite;

    public InsertDerivationVariableInliner(MiningObjectRecord record)
    {
        // Counts every write, literal or not, per normalized name, so a variable with one literal
        // write and any other write is never inlined.
        this.writeCount = record.VariableWrites
            .GroupBy(TestbedVariableNames.Normalize, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.Count(), StringComparer.OrdinalIgnoreCase);
        // Only the first literal write per name is kept; SingleLiteral uses it only when the total
        // write count is exactly one.
        this.literalWrite = record.VariableLiteralWrites
            .GroupBy(write => TestbedVariableNames.Normalize(write.Variable), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns <paramref name="derivation"/> with every parameter leaf in its expression replaced
    /// by the literal value that variable holds at the insert's position, when exactly one
    /// constant write of that variable exists and <see cref="StatementPosition.AlwaysRunsBefore"/>
    /// the insert. Otherwise the expression is left unchanged and marked unevaluable.
    /// </summary>
    public InsertColumnDerivation Inline(InsertColumnDerivationRecord derivation)
    {
        // An expression that could not be derived is passed through as is, with no substitution
        // attempted.
        if (derivation.Unevaluable != null)
        {
            return new InsertColumnDerivation(derivation.TargetColumn, derivation.FromColumn)
            {
                Expression = derivation.Expression,
                Unevaluable = derivation.Unevaluable,
            };
        }

        // One MapLeaves pass substitutes every leaf before any enclosing node is copied.
        string? unresolved = null;
        ValueNode mapped = derivation.Expression.MapLeaves(leaf =>
        {
            if (leaf.Kind != "parameter")
                return leaf;
            var write = this.SingleLiteral(leaf.Parameter!, derivation.Insert);
            if (write is not null)
                return InlinedLiteral(write);
            // Only the first unresolved parameter is kept, so the reason names one variable even
            // when several lack a single literal.
            unresolved ??= leaf.Parameter;
            return leaf;
        });
        // Any unresolved leaf discards the whole mapped tree, so the original expression is
        // returned rather than a partial substitution.
        if (unresolved != null)
        {
            return new InsertColumnDerivation(derivation.TargetColumn, derivation.FromColumn)
            {
                Expression = derivation.Expression,
                Unevaluable = unresolved + " has no single literal value",
            };
        }
        return new InsertColumnDerivation(derivation.TargetColumn, derivation.FromColumn)
        {
            Expression = mapped,
        };
    }

    /// <summary>
    /// A write with a known type is emitted as a typed literal; an unknown type keeps a
    /// typeless literal.
    /// </summary>
    private static ValueNode InlinedLiteral(VariableLiteralWriteRecord write)
        => write.Type is { } type
            ? ValueNode.TypedLiteral(write.Literal, type)
            : ValueNode.LiteralValue(write.Literal);

    private VariableLiteralWriteRecord? SingleLiteral(string variable, StatementPosition insert)
    {
        // Lookups use the same normalization and case-insensitive comparison as the dictionaries
        // built in the constructor.
        var key = TestbedVariableNames.Normalize(variable);
        // All three conditions must hold: exactly one write, that write is a literal, and its
        // position always runs before the insert.
        return this.writeCount.TryGetValue(key, out var count) && count == 1
            && this.literalWrite.TryGetValue(key, out var write)
            && write.Position.AlwaysRunsBefore(insert)
            ? write
            : null;
    }
}
