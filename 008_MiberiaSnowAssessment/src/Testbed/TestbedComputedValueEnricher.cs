using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Inlines routine calls in every column's computed value tree: a call to a routine whose
/// recorded body is a single RETURN becomes that return's tree, with the routine's parameters
/// bound to the call's arguments (each cast to the declared parameter type), cast to the
/// routine's declared return type. A call that cannot be inlined drops the column's computed
/// value.
/// </summary>
[System.ComponentModel.Composition.Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedComputedValueEnricher : ITestbedTableEnricher
{
    /// <summary>
    /// This bounds nested routine expansion, so recursive or mutually calling routines end with a
    /// null computed value instead of recursing without end.
    /// </summary>
    private const int MaxInlineDepth = 4;

    private readonly ITestbedCallArgumentIndex callArguments;

    [System.ComponentModel.Composition.ImportingConstructor]
    public TestbedComputedValueEnricher(ITestbedCallArgumentIndex callArguments)
    {
        this.callArguments = callArguments;
    }

    public int Order => 7;

    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs)
        => new Enrichment(inputs.AllRecords, callArguments);

    private sealed class Enrichment : ITestbedTableEnrichment
    {
        private readonly System.Collections.Generic.IReadOnlyDictionary<string, MiningObjectRecord> allRecords;
        private readonly ITestbedCallArgumentIndex callArguments;

        public Enrichment(
            System.Collections.Generic.IReadOnlyDictionary<string, MiningObjectRecord> allRecords,
            ITestbedCallArgumentIndex callArguments)
        {
            this.allRecords = allRecords;
            this.callArguments = callArguments;
        }

        public TestbedTable Enrich(TestbedTable table)
        {
            // When no column is computed the table instance itself is returned unchanged.
            if (!table.Columns.Any(column => column.ComputedValue is not null))
                return table;
            return table with
            {
                Columns = table.Columns.Select(column =>
                        column.ComputedValue is { } value
                            ? column with { ComputedValue = Inline(value, 0) }
                            : column)
                    .ToList(),
            };
        }

        /// <summary>
        /// Inlines a value tree one routine level at a time: the arguments of a function or
        /// operator node are inlined first; a function node naming a routine (a dotted name) is
        /// replaced by the callee's inlined body, cast to its declared return type when one is
        /// rendered. Other nodes keep their kind with the inlined arguments. An unresolved callee,
        /// a body that cannot be bound, or an inline beyond the depth bound yields null.
        /// </summary>
        private ValueNode? Inline(ValueNode node, int depth)
        {
            if (node.Kind is not ("fn" or "operator"))
                return node;

            var args = new System.Collections.Generic.List<ValueNode>();
            foreach (var argument in node.Args ?? System.Array.Empty<ValueNode>())
            {
                // Arguments are inlined at the caller's depth; only descending into a callee body
                // increases it.
                var inlined = Inline(argument, depth);
                if (inlined is null)
                    return null;
                args.Add(inlined);
            }

            // Only a dotted function name counts as a routine, so built-in functions keep their
            // kind with their inlined arguments.
            if (node.Kind != "fn" || node.Fn is not { } fn || !IsRoutineId(fn))
                return node.WithArgs(args);

            var callee = Callee(fn);
            if (callee is null)
                return null;

            // At depth 4 a routine call is not expanded, and the whole computed value is dropped.
            var body = depth < MaxInlineDepth ? Body(callee, args) : null;
            var bodyInlined = body is null ? null : Inline(body, depth + 1);
            if (bodyInlined is null)
                return null;

            var returnType = callee.ReturnType;
            // Without a rendered return type the body is returned uncast.
            if (returnType?.Rendered is not { Length: > 0 } rendered)
                return bodyInlined;
            return ValueNode
                .Function("CAST", [bodyInlined, CastType(rendered, returnType.Canonical)])
                .WithCanonical("cast");
        }

        private static ValueNode CastType(string rendered, string? canonical)
        {
            var castType = ValueNode.TypeRef(rendered);
            return canonical == null ? castType : castType.WithCanonical(canonical);
        }

        private static bool IsRoutineId(string fn) => fn.Contains('.', System.StringComparison.Ordinal);

        private MiningObjectRecord? Callee(string fn)
        {
            if (callArguments.ResolveCallee(fn) is not { } fqn || !allRecords.TryGetValue(fqn, out var callee))
                return null;
            return callee;
        }

        /// <summary>
        /// The callee's inlinable body: its single recorded RETURN tree, when the callee records no
        /// variable writes and declares one typed parameter per argument, with every parameter leaf
        /// bound to its argument cast to the declared parameter type. A leaf that is neither a
        /// literal, a type nor a bound parameter yields null.
        /// </summary>
        private static ValueNode? Body(MiningObjectRecord callee, System.Collections.Generic.IReadOnlyList<ValueNode> args)
        {
            using var returns = callee.ReturnTrees.GetEnumerator();
            // Exactly one return tree is required, flagged true with a tree; zero or two returns,
            // any variable write, or a parameter or type count that differs from the argument
            // count all refuse inlining.
            if (!returns.MoveNext() || returns.Current is not (true, { } returned) || returns.MoveNext()
                || !callee.VariableWrites.IsEmpty
                || callee.Parameters is not { } parameters || parameters.Count != args.Count
                || callee.ParameterTypes is not { } parameterTypes || parameterTypes.Count != parameters.Count)
            {
                return null;
            }

            var argumentsByParameter = new System.Collections.Generic.Dictionary<string, ValueNode>(
                System.StringComparer.OrdinalIgnoreCase);
            for (var index = 0; index < parameters.Count; index++)
            {
                if (parameterTypes[index] is not { Kind: "type", Canonical: not null } type)
                    return null;
                var cast = ValueNode.Function("CAST", [args[index], type]).WithCanonical("cast");
                // TryAdd keeps the first parameter when two names normalize to the same key.
                argumentsByParameter.TryAdd(TestbedVariableNames.Normalize(parameters[index].Name), cast);
            }

            var unbound = false;
            var value = returned.MapLeaves(leaf =>
            {
                if (leaf.Kind is "literal" or "type")
                    return leaf;
                if (leaf.Kind == "parameter"
                    && argumentsByParameter.TryGetValue(TestbedVariableNames.Normalize(leaf.Parameter), out var argument))
                    return argument;
                // A leaf that is not bound, such as a local variable or a column, marks the body
                // unusable rather than leaving a free name in the tree.
                unbound = true;
                return leaf;
            });
            return unbound ? null : value;
        }
    }
}
