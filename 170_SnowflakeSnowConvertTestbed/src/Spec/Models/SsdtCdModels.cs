using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models
{
    /// <summary>
    /// A SELECT-capable object in a SQL Server project that references another
    /// assignable object (base workload tables and views, viewing-spine edges) but
    /// declares no foreign key to it.
    /// </summary>
    public sealed record FkGapIssue : IAnnotatableIssue<FkGapIssue>
    {
        /// <summary>Suppression id of the child object reference.</summary>
        [JsonPropertyName("id")]
        public string Id { get; init; } = string.Empty;

        /// <summary>The referencing object (what a rewrite may modify).</summary>
        [JsonPropertyName("child_object")]
        public string ChildObject { get; init; } = string.Empty;

        /// <summary>Referenced columns of the child, when known; empty = whole-table reference.</summary>
        [JsonPropertyName("child_columns")]
        public IReadOnlyList<string> ChildColumns { get; init; } = Array.Empty<string>();

        /// <summary>The referenced object (catalog | schema.name).</summary>
        [JsonPropertyName("parent_table")]
        public string ParentTable { get; init; } = string.Empty;

        /// <summary>Referenced columns of the parent, when known; empty = whole-table reference.</summary>
        [JsonPropertyName("parent_columns")]
        public IReadOnlyList<string> ParentColumns { get; init; } = Array.Empty<string>();

        /// <summary>Join | SubqueryExistsOrIn | ScalarSubquery | ImplicitComma | SelectOrReturnReference.</summary>
        [JsonPropertyName("kind")]
        public string Kind { get; init; } = string.Empty;

        /// <summary>Low | Med.</summary>
        [JsonPropertyName("severity")]
        public string Severity { get; init; } = string.Empty;

        /// <summary>True when a viewing-spine edge carried no unique constraint or declared key, so the gap was matched by table identity alone — never by column coverage.</summary>
        [JsonPropertyName("inferred")]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public bool Inferred { get; init; }

        /// <summary>Viewing-spine Confidence (0..1); null when no edge carried one.</summary>
        [JsonPropertyName("confidence")]
        public double? Confidence { get; init; }

        /// <summary>Triage remediation; Unmapped by default.</summary>
        [JsonPropertyName("remediation")]
        public Remediation Remediation { get; init; } = Remediation.Unmapped;

        /// <summary>Reviewer-facing detail string.</summary>
        [JsonPropertyName("detail")]
        public string Detail { get; init; } = string.Empty;

        /// <summary>Returns a copy of this issue with the given triage annotation (with-expression copy).</summary>
        public FkGapIssue WithAnnotation(string severity, Remediation remediation) => this with { Severity = severity, Remediation = remediation };
    }

    /// <summary>
    /// A declared foreign key whose referenced columns have a colliding-type partner
    /// or a mismatched declared type. Emitted only for FK-participating column pairs.
    /// </summary>
    public sealed record TypeConflictIssue : IAnnotatableIssue<TypeConflictIssue>
    {
        /// <summary>Suppression id of the type-conflicting FK reference.</summary>
        [JsonPropertyName("id")]
        public string Id { get; init; } = string.Empty;

        /// <summary>PartnerCollision | DeclaredTypeMismatch.</summary>
        [JsonPropertyName("kind")]
        public string Kind { get; init; } = string.Empty;

        /// <summary>Low | Med.</summary>
        [JsonPropertyName("severity")]
        public string Severity { get; init; } = string.Empty;

        /// <summary>The child side of the FK (catalog | schema.name).</summary>
        [JsonPropertyName("child_object")]
        public string ChildObject { get; init; } = string.Empty;

        /// <summary>FK columns on the child side, in key order.</summary>
        [JsonPropertyName("child_columns")]
        public IReadOnlyList<string> ChildColumns { get; init; } = Array.Empty<string>();

        /// <summary>The parent side of the FK (catalog | schema.name).</summary>
        [JsonPropertyName("parent_table")]
        public string? ParentTable { get; init; }

        /// <summary>FK columns on the parent side, in key order.</summary>
        [JsonPropertyName("parent_columns")]
        public IReadOnlyList<string>? ParentColumns { get; init; }

        /// <summary>Declared type of the first conflicting column.</summary>
        [JsonPropertyName("left_type")]
        public string? LeftType { get; init; }

        /// <summary>Declared type of the partner or second column.</summary>
        [JsonPropertyName("right_type")]
        public string? RightType { get; init; }

        /// <summary>Triage remediation; Unmapped by default.</summary>
        [JsonPropertyName("remediation")]
        public Remediation Remediation { get; init; } = Remediation.Unmapped;

        /// <summary>Reviewer-facing detail string.</summary>
        [JsonPropertyName("detail")]
        public string Detail { get; init; } = string.Empty;

        /// <summary>Returns a copy of this issue with the given triage annotation (with-expression copy).</summary>
        public TypeConflictIssue WithAnnotation(string severity, Remediation remediation) => this with { Severity = severity, Remediation = remediation };
    }

    /// <summary>
    /// A spine-declared predicate (a binary comparison of the semantic model's
    /// existential dialect) that resolves to no constraint Citation and no
    /// FilteringSource. One issue per predicate.
    /// </summary>
    public sealed record UnsatisfiedConstraintIssue : IAnnotatableIssue<UnsatisfiedConstraintIssue>
    {
        /// <summary>Suppression id of the predicate; null for a dependency-name key (stored procedure catalog entries) that a line suppression cannot address.</summary>
        [JsonPropertyName("id")]
        public string? Id { get; init; } = string.Empty;

        /// <summary>The object that declares the predicate.</summary>
        [JsonPropertyName("object")]
        public string Object { get; init; } = string.Empty;

        /// <summary>Predicate table; for dependency-name rows, the catalog | schema of the declaring object.</summary>
        [JsonPropertyName("table")]
        public string Table { get; init; } = string.Empty;

        /// <summary>Predicate column; for dependency-name rows, the namespace-resolved dependency name.</summary>
        [JsonPropertyName("column")]
        public string? Column { get; init; }

        /// <summary>Detection composition: ContainsParameter | ContainsAggregate | ContainsLikeArgument.</summary>
        [JsonPropertyName("kind")]
        public string Kind { get; init; } = string.Empty;

        /// <summary>Low | Med.</summary>
        [JsonPropertyName("severity")]
        public string Severity { get; init; } = string.Empty;

        /// <summary>Triage remediation; Unmapped by default.</summary>
        [JsonPropertyName("remediation")]
        public Remediation Remediation { get; init; } = Remediation.Unmapped;

        /// <summary>Reviewer-facing detail string.</summary>
        [JsonPropertyName("detail")]
        public string Detail { get; init; } = string.Empty;

        /// <summary>Returns a copy of this issue with the given triage annotation (with-expression copy).</summary>
        public UnsatisfiedConstraintIssue WithAnnotation(string severity, Remediation remediation) => this with { Severity = severity, Remediation = remediation };
    }
}
