namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

using System.Linq;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Decides whether a value node carries one of its input columns through unchanged - answering whether a view expression is a legitimate carrier of the source expression's subject function even though the emitted code renders no function at all.
/// </summary>
public static class EtlValuePassThrough
{
    #region Fields

    /// <summary>
    /// The operator a cast is parsed as.
    /// </summary>
    private const string CastOperator = "cast";

    /// <summary>
    /// The iif scalar function.
    /// </summary>
    private const string ConditionalFunction = "iif";

    /// <summary>
    /// The scalar functions a fixture check names as the subject of its source expression.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> SubjectFunctions = new(System.StringComparer.OrdinalIgnoreCase)
        {
            "TRIM",
            "LTRIM",
            "RTRIM",
            "UPPER",
            "LOWER",
            "REPLACE",
            "MAX",
            "MIN",
        };

    #endregion

    #region Public methods

    /// <summary>
    /// Gets a value indicating whether the function is one of the scalar functions a fixture check names as its source expression's subject.
    /// </summary>
    internal static bool IsSubjectFunction(string? function) => SubjectFunctions.Contains(function ?? string.Empty);

    /// <summary>
    /// Gets a value indicating whether the data type names a text or a number - the types a cast within a pass-through may target.
    /// </summary>
    internal static bool IsTextOrNumber(string? type)
    {
        // A null or unknown type goes to the classifier as is; the cast then carries only if it
        // classifies as string or number.
        var category = EtlColumnTypeCategory.Classify(type);

        return category.IsString || category.IsNumber;
    }

    /// <summary>
    /// Gets the columns a node carries through unchanged - every column it names on a path of pass-through calls and casts - in traversal order, duplicates removed.
    /// </summary>
    internal static System.Collections.Generic.IReadOnlyList<string> ColumnsCarried(
        ValueNode expression,
        System.Collections.Generic.IReadOnlySet<string> nullReplacements)
    {
        var columns = new System.Collections.Generic.List<string>();

        Collect(expression, nullReplacements, columns);

        return columns;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Collects the columns the node carries through, descending only along the pass-through spine.
    /// </summary>
    private static void Collect(ValueNode? node, System.Collections.Generic.IReadOnlySet<string> nullReplacements, System.Collections.Generic.List<string> columns)
    {
        if (node is null) {
            return;
        }

        if (node.Kind == "column") {
            // Duplicates are compared case-insensitively, so NAME after Name is dropped and the
            // first spelling seen is kept; empty column names are skipped.
            if (!string.IsNullOrEmpty(node.Column) && !columns.Contains(node.Column, System.StringComparer.OrdinalIgnoreCase)) {
                columns.Add(node.Column);
            }

            return;
        }

        // Recursion follows only carried arguments, so a column under any other function or
        // operator is never reached.
        foreach (var argument in CarriedArguments(node, nullReplacements)) {
            Collect(argument, nullReplacements, columns);
        }
    }

    /// <summary>
    /// Gets the arguments of the node that carry their columns through unchanged - a cast to a text or number type passes its operand, a conditional its two values, a null replacement every argument and a subject function its first argument.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<ValueNode> CarriedArguments(ValueNode node, System.Collections.Generic.IReadOnlySet<string> nullReplacements)
    {
        // A null argument list is treated as empty, so every count check below fails and nothing
        // is carried.
        var args = new System.Collections.Generic.List<ValueNode>(node.Args ?? System.Array.Empty<ValueNode>());
        var fn = node.Fn ?? string.Empty;

        if (node.Kind == "operator") {
            // A cast qualifies only in its two-argument form with a text or number target in the
            // second argument; a cast to any other type carries nothing.
            return string.Equals(fn, CastOperator, System.StringComparison.OrdinalIgnoreCase) && args.Count == 2 && IsTextOrNumber(args[1].Type)
                ? new[] { args[0] }
                : System.Array.Empty<ValueNode>();
        }

        if (node.Kind != "fn") {
            return System.Array.Empty<ValueNode>();
        }

        // Only a three-argument iif qualifies; Skip(1) drops the condition and passes both
        // branches, so iif(flag, a, b) carries a and b.
        if (string.Equals(fn, ConditionalFunction, System.StringComparison.OrdinalIgnoreCase) && args.Count == 3) {
            return System.Linq.Enumerable.Skip(args, 1);
        }

        // Membership uses the comparer of the caller's set, so case sensitivity here depends on
        // how that set was built.
        if (nullReplacements.Contains(fn)) {
            return args;
        }

        // Only the first argument is the subject; for REPLACE(col, 'x', 'y') just col is carried,
        // never the search or replacement values.
        return IsSubjectFunction(fn) && args.Count >= 1
            ? new[] { args[0] }
            : System.Array.Empty<ValueNode>();
    }
        #endregion
}
