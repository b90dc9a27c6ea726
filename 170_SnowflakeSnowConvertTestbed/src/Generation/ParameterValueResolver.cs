using Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A case's leaf view of its parameter specimens — the one root <see cref="ExprAtomView"/> shreds the form
/// at, for both the equality-leaf evaluator and the scalar-valued character argument. The bindings are the
/// case's own: the parameter-classification table's specimen (boundary-truthfulness — an IN literal, a LIKE
/// sample, or the equality anchor, the value the WHERE actually compares), or the case's resolved specimen
/// where no class covers the parameter. A parameter the case holds no specimen for is unresolved — never
/// defaulted — so a character leaf extracts no window of it.
/// </summary>
internal sealed class ParameterValueResolver : IScalarLeafSource
{
    private readonly IReadOnlyDictionary<string, string> _values;

    private ParameterValueResolver(IReadOnlyDictionary<string, string> values) => _values = values;

    internal static ParameterValueResolver FromPredicates(IEnumerable<ExprState> predicateRoots, LikeSyntax likeSyntax)
    {
        // Parameter names match case-insensitively. Where several predicates bind the same
        // parameter, the first one met wins through TryAdd.
        var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var root in predicateRoots)
        {
            if (root is not null)
            {
                Collect(root, values, likeSyntax);
            }
        }

        return new ParameterValueResolver(values);
    }

    /// <summary>A resolver over explicit parameter bindings — the per-rendering specimen resolution, the pair
    /// path rendering its siblings under a different outer assignment.</summary>
    internal static ParameterValueResolver FromValues(IEnumerable<KeyValuePair<string, string>> bindings)
    {
        var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (parameter, value) in bindings)
        {
            // A duplicate binding keeps its first value, as FromPredicates does.
            values.TryAdd(parameter, value);
        }

        return new ParameterValueResolver(values);
    }

    internal static ParameterValueResolver Empty { get; } =
        new(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));

    public bool TryResolve(string parameter, out string? value) => _values.TryGetValue(parameter, out value);

    public bool TryParameter(string parameter, out ScalarValue value)
    {
        var resolved = TryResolve(parameter, out var text);
        // A parameter bound to null by IS NULL counts as resolved and yields ScalarValue.Null. An
        // absent parameter yields Null and false.
        value = text is null ? ScalarValue.Null : ScalarValue.OfText(text);
        return resolved;
    }

    /// <summary>A leaf source without a row arm: the accessor's lookup-space catalogue resolves no scalar.</summary>
    public bool TryColumn(string column, out ScalarValue value)
    {
        value = ScalarValue.Null;
        return false;
    }

    private static void Collect(ExprState node, Dictionary<string, string> values, LikeSyntax likeSyntax)
    {
        if (node.GetCategory() is ExprCategory.Comparison)
        {
            var atoms = ExprAtoms.View(node);
            // Only a plain comparison of exactly one parameter against literals binds a value. A
            // comparison that also involves a column binds nothing.
            if (atoms.IsPlain && atoms.Parameters.Count == 1 && atoms.Columns.Count == 0)
            {
                string? value;
                switch (atoms.Operator)
                {
                    case "IS NULL":
                        value = null;
                        break;
                    // IN binds its first literal, and an empty list binds nothing.
                    case "=" or "==" or "IN" when atoms.Values.Count > 0:
                        value = atoms.Values[0];
                        break;
                    // LIKE admits neither a set nor NULL: a negated LIKE's literal (the class generator's
                    // disjoint sample) still resolves the parameter — the endpoint's specimen the form's
                    // NOT NULL convention rests on.
                    case "LIKE" when atoms.Values.Count > 0:
                        value = LikePattern.Sample(atoms.Values[0], likeSyntax, node.Like);
                        break;
                    default:
                        return;
                }

                // For IS NULL the stored value is null despite the non-null dictionary type.
                // TryResolve then reports true with a null value.
                values.TryAdd(atoms.Parameters[0], value!);
            }

            // A comparison is a leaf, so its operands are not searched for nested comparisons.
            return;
        }

        // Non-comparison nodes, such as AND, OR and NOT, are walked through their arguments,
        // depth-first and left to right. This order decides which binding wins.
        foreach (var argument in node.Args ?? [])
        {
            Collect(argument, values, likeSyntax);
        }
    }
}
