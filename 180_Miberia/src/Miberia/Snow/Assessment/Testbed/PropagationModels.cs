using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// Shared wire model for structured constant predicates across
    /// DataAccessInference general-predicate literals and StructuralConstraints
    /// WHERE EqConst / SelectStarTransport.
    /// </summary>
    public sealed record ConstantPredicateRecord(
        string Table,
        string Column,
        string Operator,
        IReadOnlyList<string> Values)
    {
        /// <summary>Declarative value shape; see <see cref="Value"/>.</summary>
        public string ValueKind { get; init; }

        /// <summary>Structured value node — literal, column ref, parameter,
        /// expression, series, NULL or unknown (plan §1.4). Null on legacy
        /// emitters; consumers then fall back to Values/ValueKind.</summary>
        public Snowflake.SnowConvert.Testbed.Contracts.ValueNode Value { get; init; }

        /// <summary>Other columns this predicate depends on, e.g. a BETWEEN
        /// bound column or an operand of a column-vs-column comparison.
        /// Null when the predicate depends on nothing besides its column.</summary>
        public IReadOnlyList<string> DependsOn { get; init; }

        /// <summary>True when evaluating the predicate cannot change any row's
        /// value (IS NULL on a column the analyzer knows is NOT NULL). Null when
        /// unknown; consumers must treat unknown as "not provably a no-op".</summary>
        public bool? IsNoOp { get; init; }

        /// <summary>Branch-only predicate: when set, only this predicate's own
        /// determination (EqConst) may be derived from it, never the column's
        /// other relations. Null = not branch-linked (legacy records — the same
        /// type may be written both ways).</summary>
        public bool? BranchLinked { get; init; }

        /// <summary>Declarative operand list for the non-comparison operators:
        /// "between" (2), "is_null"/"is_not_null" (none), "in" (the full list
        /// — IN is never reduced to a joined string).</summary>
        public IReadOnlyList<Snowflake.SnowConvert.Testbed.Contracts.ValueNode> Operands { get; init; }

        /// <summary>Declarative LIKE pattern payload; present for operator
        /// "like", preserving the escape (missing escape maps to "\\").</summary>
        public Snowflake.SnowConvert.Testbed.Contracts.LikePattern Like { get; init; }

        /// <summary>For "latest_of" predicates: the projected input expression,
        /// so a consumer can compile the derived column's per-group / global-latest
        /// determination further. Null on legacy emitters.</summary>
        public Snowflake.SnowConvert.Testbed.Contracts.PredicateNode LatestOf { get; init; }
    }

    /// <summary>
    /// Shared wire model for a single derived column, aligned across dbt transform,
    /// Snowflake SQL projection and StructuralConstraints evidence emitters.
    /// </summary>
    public sealed record DerivedColumnRecord(
        string Name,
        string Expression,
        string Mode)
    {
        /// <summary>Replace an existing output column.</summary>
        public const string ModeReplace = "replace";
        /// <summary>Add a new output column.</summary>
        public const string ModeAdd = "add";

        /// <summary>Optional source table for inferred column derivations.</summary>
        public string Table { get; init; }

        /// <summary>Optional declared or inferred transformed type.</summary>
        public string Type { get; init; }

        /// <summary>Optional source or declared scalar type text for declarative inference.</summary>
        public string SourceType { get; init; }

        /// <summary>Optional numeric precision for declarative inference.</summary>
        public int? Precision { get; init; }

        /// <summary>Optional numeric scale for declarative inference.</summary>
        public int? Scale { get; init; }

        /// <summary>True when the transformed type is integer-family.</summary>
        public bool IsInteger { get; init; }

        /// <summary>True when the transformed type is numeric-family.</summary>
        public bool IsNumber { get; init; }

        /// <summary>True when the transformed type is string-family.</summary>
        public bool IsString { get; init; }

        /// <summary>True when the transformed type is date/time-family.</summary>
        public bool IsDate { get; init; }

        /// <summary>True when the transformed type is boolean.</summary>
        public bool IsBoolean { get; init; }

        /// <summary>True when the transformed type is binary-family.</summary>
        public bool IsBinary { get; init; }

        /// <summary>Structured output value node. Null on legacy emitters.</summary>
        public Snowflake.SnowConvert.Testbed.Contracts.ValueNode ValueExpression { get; init; }

        /// <summary>Resolved source columns referenced by the expression. Null on legacy emitters.</summary>
        public IReadOnlyList<ResolvedColumnRef> Inputs { get; init; }
    }

    /// <summary>
    /// Shared wire model for insert-into-select column derivations
    /// (TargetColumn from FromColumn) in Snowflake SQL extraction and
    /// StructuralConstraints evidence.
    /// </summary>
    public sealed record InsertColumnDerivation(
        string TargetColumn,
        string FromColumn)
    {
        /// <summary>Structured derivation value. FromColumn-only records
        /// carry Unevaluable and no Expression.</summary>
        public Snowflake.SnowConvert.Testbed.Contracts.ValueNode Expression { get; init; }

        /// <summary>Set when FromColumn is a textual mirror that is not the
        /// real source expression.</summary>
        public string Unevaluable { get; init; }
    }
}
