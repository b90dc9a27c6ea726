using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Validated correlated-JSON_TABLE shape produced by the decoration seam.
    /// Verdict-gated: TypesVerdict is 0 (pending), 1 (resolved, all supported),
    /// or 2 (decided — at least one column type is unsupported, no FLATTEN).
    /// The verdict is cached on the decoration so an unresolvable scope is
    /// decided once and never retried on repass.
    /// </summary>
    public class OraJsonTableCorrelatedPlan
    {
        /// <summary>
        /// Number of JSON_TABLE factors in the scope; IsReady accepts only exactly one, so zero and
        /// two or more both fall back to the unsupported marker.
        /// </summary>
        internal int JsonTableCount { get; set; }
        internal bool HasNestedSelect { get; set; }
        internal bool HasBareAsterisk { get; set; }
        internal bool HasQualifiedAsterisk { get; set; }
        internal bool HasCandidate { get; set; }

        /// <summary>
        /// Alias of the source owning the JSON document, or null when the
        /// document is not a direct qualified column.
        /// </summary>
        internal string DocumentOwner { get; set; }

        /// <summary>
        /// Whether the scope contains an unqualified column or a reference
        /// qualified by a name outside the known aliases — either could bind to
        /// the virtual JSON output, so the scope is not validated as correlated.
        /// </summary>
        internal bool HasUnknownAliasMember { get; set; }

        /// <summary>
        /// Whether an unqualified column name collides with a virtual output
        /// column, making its binding ambiguous at plan time.
        /// </summary>
        internal bool HasUnqualifiedColumnCollision { get; set; }

        /// <summary>
        /// Every bare column identifier found in the statement body — the
        /// colocated binding precondition: a bare name binds to the joined
        /// input only when it is a visible physical column, and every
        /// body-local visible input is physical (a derived-table HardCompat
        /// output may mis-name a virtual column colliding with a physical
        /// one).
        /// </summary>
        internal System.Collections.Generic.List<string> BareNames { get; } = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Qualifiers of every <c>q.*</c> asterisk in the scope — a qualified
        /// asterisk or a physically-FROM materialized-CTE output expansion
        /// could carry the virtual output.
        /// </summary>
        internal System.Collections.Generic.List<string> QualifiedAsteriskOwners { get; } = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Empty-string defaults mean a plan read before validation fills these yields blank text
        /// rather than null.
        /// </summary>
        internal string Alias { get; set; } = string.Empty;
        internal string DocumentMember { get; set; } = string.Empty;
        /// <summary>
        /// Columns is never null by default; the serializer calls ToList on it, which would throw
        /// on a null list.
        /// </summary>
        internal IReadOnlyList<SqlJsonTableColumnDefinition> Columns { get; set; } = Array.Empty<SqlJsonTableColumnDefinition>();
        /// <summary>
        /// 0 is pending, 1 is resolved with every type supported, 2 is decided unsupported; the
        /// value persists through serialization so a decided scope is not re-examined.
        /// </summary>
        internal int TypesVerdict { get; set; } = 0;

        /// <summary>
        /// Member chains (source, member) seen in the owning scope. Collected
        /// regardless of HasCandidate so any member on the validated document
        /// disables the Trailing fast path while preserving targeted candidacy.
        /// </summary>
        internal List<(string Source, string Member)> MemberRefs { get; } = new List<(string, string)>();

        /// <summary>
        /// Virtual output columns resolved once when the plan is validated —
        /// the replacer asks each virtual member for its resolved definition,
        /// so one indexed lookup replaces a per-hit scan of the column list.
        /// </summary>
        internal Dictionary<string, SqlJsonTableColumnDefinition> ColumnDefsByName { get; } = new Dictionary<string, SqlJsonTableColumnDefinition>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// All gates must hold. A single bare or qualified asterisk, nested SELECT, unknown alias
        /// or column collision disqualifies the plan, because any of them could bind to the virtual
        /// JSON output.
        /// </summary>
        internal bool IsReady => HasCandidate
            && JsonTableCount == 1
            && !HasNestedSelect
            && !HasBareAsterisk
            && !HasQualifiedAsterisk
            && !HasUnknownAliasMember
            && !HasUnqualifiedColumnCollision;

        public OraJsonTableCorrelatedPlan() { }

        /// <summary>
        /// Exported through MEF so the serialization framework discovers it; Key identifies this
        /// delegate and must stay stable for previously written data to load.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraJsonTableCorrelatedPlanSerializer : SerializerDelegate<OraJsonTableCorrelatedPlan>
        {
            public override long Key => 638901234567891001L;

            protected override OraJsonTableCorrelatedPlan CreateObject(SerializerContext ctx)
            {
                return new OraJsonTableCorrelatedPlan();
            }

            /// <summary>
            /// Field order here is the wire format: Deserialize reads the same values in the same
            /// sequence, so any addition or reorder must be made in both methods together.
            /// </summary>
            protected override void Serialize(OraJsonTableCorrelatedPlan node, SerializerContext ctx)
            {
                // BareNames, QualifiedAsteriskOwners and MemberRefs are not written, so a
                // deserialized plan holds them empty.
                ctx.Write(node.HasCandidate);
                ctx.Write(node.JsonTableCount);
                ctx.Write(node.HasNestedSelect);
                ctx.Write(node.HasBareAsterisk);
                ctx.Write(node.HasQualifiedAsterisk);
                ctx.Write(node.HasUnknownAliasMember);
                ctx.Write(node.HasUnqualifiedColumnCollision);
                ctx.Write(node.Alias);
                ctx.Write(node.DocumentOwner);
                ctx.Write(node.DocumentMember);
                ctx.Write(node.Columns.ToList());
                ctx.Write(node.TypesVerdict);
            }

            /// <summary>
            /// Reads must mirror Serialize exactly; the casts throw if the stream order drifts.
            /// </summary>
            protected override void Deserialize(OraJsonTableCorrelatedPlan node, SerializerContext ctx)
            {
                node.HasCandidate = (bool)ctx.Read();
                node.JsonTableCount = (int)ctx.Read();
                node.HasNestedSelect = (bool)ctx.Read();
                node.HasBareAsterisk = (bool)ctx.Read();
                node.HasQualifiedAsterisk = (bool)ctx.Read();
                node.HasUnknownAliasMember = (bool)ctx.Read();
                node.HasUnqualifiedColumnCollision = (bool)ctx.Read();
                node.Alias = (string)ctx.Read();
                node.DocumentOwner = (string)ctx.Read();
                node.DocumentMember = (string)ctx.Read();
                // ColumnDefsByName is not serialized; it is rebuilt from the column list after
                // reading, using case-insensitive names.
                var columns = (List<SqlJsonTableColumnDefinition>)ctx.Read();
                node.Columns = columns;
                node.TypesVerdict = (int)ctx.Read();
                // Columns without a simple name are skipped. When two names collide ignoring case,
                // the later definition wins.
                foreach (var def in columns)
                {
                    var name = OraJsonTableTransformationUtils.GetColumnSimpleName(def);
                    if (!string.IsNullOrEmpty(name))
                    {
                        node.ColumnDefsByName[name] = def;
                    }
                }
            }
        }
    }
}
