#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models
{
    /// <summary>
    /// A <c>unique[...].where(...)</c> gate: a unique constraint that is enforced only over
    /// rows matching a filter.
    /// </summary>
    internal sealed record UniqueWhereEntry(
        [property: JsonRequired] string Table,
        [property: JsonRequired] IReadOnlyList<string> Columns,
        [property: JsonRequired] UniqueWhereFilterEntry Where,
        string SourceEvidence) : IConflictSource
    {
        /// <summary>
        /// Whether the filtered column is boolean. Only then is the filter value normalized.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        internal bool FlagIsBoolean { get; init; }

        /// <summary>
        /// Claims the filtered unique under a signature of the table, the sorted normalized columns and the
        /// filter column. For a boolean filtered column, the filter value is folded to <c>true</c>/<c>false</c>.
        /// </summary>
        public IEnumerable<ConflictClaim> ConflictClaims()
        {
            // Columns are normalized and sorted ordinally before joining on the unit separator, so
            // declaration order does not change the signature: columns B, A and A, B give the same
            // text.
            var columnSig = string.Join('\u001F', Columns.Select(ConflictSignature.Norm).Order(StringComparer.Ordinal));
            // The value is folded only when the column is boolean and the value parses as a
            // boolean literal; otherwise the raw filter value is kept unchanged.
            var normalizedWhereValue = FlagIsBoolean && BooleanLiteral.TryParse(Where.Value, out var boolValue)
                ? (boolValue ? "true" : "false")
                : Where.Value;
            // The filter value is not part of this signature, so claims that share table, columns
            // and filter column collide under it and differ only in the claimed value.
            var objectType = $"uw|{ConflictSignature.Norm(Table)}|{columnSig}|{ConflictSignature.Norm(Where.Column)}";
            // Each entry yields exactly one claim.
            yield return new ConflictClaim(
                Columns.Count == 0 ? objectType + "|" + normalizedWhereValue : objectType,
                normalizedWhereValue,
                $"unique_where for {Table}({string.Join(", ", Columns)}) where {Where.Column}");
        }
    }

    /// <summary>
    /// A declared value bound on one column: a minimum, a maximum or a maximum length.
    /// </summary>
    internal sealed record ColumnValueBoundEntry(string? Min = null, string? Max = null, int? MaxLength = null);

    /// <summary>
    /// A column derivation: the column it derives from and the expression tree that models it.
    /// </summary>
    internal sealed record ColumnDerivationEntry(string FromColumn, DerivationNodeEntry Expression)
    {
        /// <summary>
        /// The column the expression derives from.
        /// </summary>
        [System.Text.Json.Serialization.JsonRequired] public string FromColumn { get; init; } = FromColumn;

        /// <summary>
        /// The expression tree is required when the entry is read from JSON.
        /// </summary>
        [System.Text.Json.Serialization.JsonRequired] public DerivationNodeEntry Expression { get; init; } = Expression;
    }

    /// <summary>
    /// One node of a derivation expression tree. The <see cref="Kind"/> is <c>fn</c> or <c>operator</c>
    /// (a call over <see cref="Args"/>), <c>column</c>, <c>literal</c> or <c>type</c>.
    /// </summary>
    internal sealed record DerivationNodeEntry(
        [property: JsonRequired] string Kind,
        string? Fn = null,
        IReadOnlyList<DerivationNodeEntry>? Args = null,
        string? Column = null,
        string? Literal = null,
        string? Type = null)
    {
        /// <summary>
        /// Lowers this node to an artifact value expression. An unknown kind yields an empty expression.
        /// </summary>
        internal ArtifactValueExpression ToArtifact()
        {
            // Kind lookup is ordinal and case-sensitive, so a kind spelled with other casing also
            // falls back to the all-null expression.
            return ByKind.TryGetValue(Kind, out var adapt) ? adapt(this) : new ArtifactValueExpression(null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Function and operator nodes lower the same way; literal and type nodes put their text
        /// both in their own slot and in the last slot.
        /// </summary>
        private static readonly Dictionary<string, Func<DerivationNodeEntry, ArtifactValueExpression>> ByKind = new Dictionary<string, Func<DerivationNodeEntry, ArtifactValueExpression>>(StringComparer.Ordinal) { ["fn"] = (DerivationNodeEntry node) => node.AsCall(), ["operator"] = (DerivationNodeEntry node) => node.AsCall(), ["column"] = (DerivationNodeEntry node) => new ArtifactValueExpression(null, null, node.Column, null, null, null, null), ["literal"] = (DerivationNodeEntry node) => new ArtifactValueExpression(null, null, null, node.Literal, null, null, node.Literal), ["type"] = (DerivationNodeEntry node) => new ArtifactValueExpression(null, null, null, null, null, node.Type, node.Type) };

        private const string FunctionKind = "fn";

        private const string OperatorKind = "operator";

        private const string ColumnKind = "column";

        private const string LiteralKind = "literal";

        private const string TypeKind = "type";

        private ArtifactValueExpression AsCall()
        {
            var name = Fn;
            // A null argument list lowers to an empty one; each argument is lowered recursively
            // through the same kind lookup.
            IReadOnlyList<ArtifactValueExpression> args = [.. (Args ?? []).Select(arg => arg.ToArtifact())];
            // The function name fills both the name slot and the last slot.
            return new ArtifactValueExpression(name, args, null, null, null, null, Fn);
        }
    }

    /// <summary>
    /// A table and its columns taking part in a correlated group.
    /// </summary>
    internal sealed record CorrelatedGroupTableEntry(
        [property: JsonRequired] string Table,
        [property: JsonRequired] IReadOnlyList<string> Columns);

    /// <summary>
    /// A filter of a temporal window: a column and the value it must hold.
    /// </summary>
    internal sealed record TemporalWindowFilterEntry(
        [property: JsonRequired] string Column,
        [property: JsonRequired] string Value);
}
