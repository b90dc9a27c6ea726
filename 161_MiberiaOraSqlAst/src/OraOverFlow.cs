/*
 * Defines the syntax node for an overflow clause: the Overflow keyword followed by a sequence of
 * segment attribute clauses, which the grammar allows to be empty. It derives from the table
 * partition description item type, so it can stand where such an item is expected. Validating
 * internal constructors reject a null keyword or a null sequence, and Copy and Replace rebuild
 * through OraEmit. The nested Builder tracks only the sequence; it either copies an origin node or
 * asks OraEmit to create a new one with the builder's comments. Slots 0 and 1 and the Serializer
 * expose and store the keyword and the sequence in that order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Overflowclause of the grammar.
    /// </summary>
    /// <remarks>
    /// This node is generated based on the following rules:
    /// 
    /// Grammar Rule:
    /// overFlow =/ Overflow SegmentAttributesClause* ;
    /// </remarks>
    public class OraOverFlow : OraTablePartitionDescriptionItem
    {
        /// <summary>
        /// Overflow member
        /// </summary>
        public readonly SqlKeyword Overflow;
        /// <summary>
        /// SegmentAttributeClause member
        /// </summary>
        public readonly Sequence<SqlClause> SegmentAttributeClause;
        /// <summary>
        /// Node type name
        /// </summary>
        public const string NodeName = "OverFlow";
        /// <summary>
        /// Cached factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static OraOverFlow.NodeFactory factory;
        /// <summary>
        /// Key the nested Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778839937L;

        /// <summary>
        /// Validation runs inside the chaining argument, because no statement may run before a
        /// chained constructor; it throws before anything is stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOverFlow(SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause)
            : this(MemberValidation(overflow, segmentAttributeClause) ? overflow : null, segmentAttributeClause, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause)
        {
            // Checks the keyword first, so when both members are null the exception names
            // Overflow. An empty sequence is not null and passes.
            string name = overflow == null ? "Overflow" : (segmentAttributeClause == null ? "SegmentAttributeClause" : null);
            if (name != null) throw new System.ArgumentNullException(name, $"OraOverFlow must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler int only separates this non-checking overload from the validating one; the
        /// Serializer also uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlow(SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause, int __filler)
            : base(0)
        {
            Overflow = overflow;
            SegmentAttributeClause = segmentAttributeClause;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOverFlow(SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(overflow, segmentAttributeClause) ? overflow : null, segmentAttributeClause)
        {
        }

        /// <summary>
        /// Stores both members and passes false as isError, so the node keeps its location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlow(ref LocationInfo locationInfo, SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause)
            : base(ref locationInfo, false)
        {
            Overflow = overflow;
            SegmentAttributeClause = segmentAttributeClause;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlow(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOverFlow(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location; both members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOverFlow(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOverFlow(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OverFlow;

        /// <summary>
        /// Index 0 gives the keyword as an atom and index 1 the clause sequence. Any other index
        /// throws, consistent with SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill((Atom)Overflow);
            if (index == 1) return SegmentAttributeClause.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraOverFlow, OraOverFlow.Builder> Factory => factory ?? (factory = new OraOverFlow.NodeFactory());

        /// <summary>
        /// Only the sequence can be replaced; the keyword is always taken from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOverFlow Copy(Sequence<SqlClause> segmentAttributeClause = default(Sequence<SqlClause>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Example: Copy() passes null, so the ?? keeps this node's sequence, while Copy(s)
            // with a non-null s uses s, even when s is empty.
            var result = OraEmit.Instance.CreateOverFlow(Overflow, segmentAttributeClause ?? SegmentAttributeClause);
            // Links the new node to this one through the token source, which may be default.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child separately and builds a fresh node from both
            // results, leaving this node unchanged.
            return OraEmit.Instance.CreateOverFlow(ctx.Apply<SqlKeyword>(Overflow), ctx.Apply<SqlClause>(SegmentAttributeClause));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOverFlow, OraOverFlow.Builder>
        {
            protected override OraOverFlow CreateErrorNode(ref LocationInfo location)
            {
                return new OraOverFlow(ref location);
            }
            protected override OraOverFlow CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOverFlow(text);
            }
            public override OraOverFlow.Builder CreateBuilder(OraOverFlow node)
            {
                return new OraOverFlow.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOverFlow>
        {
            public override long Key => OraOverFlow.uniqueKey;
            protected override void WriteChildren(OraOverFlow node, SerializerContext ctx)
            {
                // Writes the keyword and then the sequence; CreateObject reads them back in the
                // same order.
                ctx.Write(node.Overflow);
                node.SegmentAttributeClause.Serialize(ctx);
            }
            protected override OraOverFlow CreateObject(SerializerContext ctx)
            {
                // The cast expects the first record to be a keyword, and the filler constructor
                // skips the null checks.
                return new OraOverFlow((SqlKeyword)ctx.Read(), Sequence<SqlClause>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder class OverFlow
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOverFlow>
        {
            // Members
            private Sequence<SqlClause> segmentAttributeClause;

            /// <summary>
            /// Created lazily from the current sequence and cleared whenever the sequence is set
            /// directly.
            /// </summary>
            private SequenceBuilder<SqlClause> segmentAttributeClauseBuilder;

            /// <summary>
            /// Creates a child of OraOverFlow
            /// </summary>
            public Builder(OraOverFlow origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the sequence is tracked; when an origin exists, the keyword always
                    // comes from it.
                    segmentAttributeClause = origin.SegmentAttributeClause;
                }
            }

            /// <summary>
            /// Gets the node's type identifier.
            /// </summary>
            public override int TypeId => OraConstants.OverFlow;

            /// <summary>
            /// Returns a child builder for SegmentAttributeClause
            /// </summary>
            public SequenceBuilder<SqlClause> SegmentAttributeClauseBuilder => segmentAttributeClauseBuilder ?? (segmentAttributeClauseBuilder = CreateSequenceBuilder(segmentAttributeClause));

            /// <summary>
            /// The OraOverFlow.SegmentAttributeClause member
            /// </summary>
            public Sequence<SqlClause> SegmentAttributeClause
            {
                get { return segmentAttributeClause; }
                set
                {
                    // Unlike the other builder members shown here, this setter makes no null
                    // check.
                    segmentAttributeClause = value;
                    SetModified();
                    // Clearing the child builder keeps it from overriding the value just set.
                    segmentAttributeClauseBuilder = null;
                }
            }

            protected override OraOverFlow BuildImpl()
            {
                // With an origin, the result is a copy; without one, OraEmit builds a new node
                // from the sequence and the builder's Comments, and no keyword is supplied from
                // this builder.
                if (Origin != null)
                {
                    // A child builder's result wins over the field and is not written back.
                    // Example: with no child builder and a null field, Copy receives null and
                    // keeps the origin's sequence.
                    return Origin.Copy(segmentAttributeClauseBuilder?.Build() ?? segmentAttributeClause, CopyTrackerToken);
                }
                // An ArgumentNullException raised while creating the node is rethrown as the
                // exception GetMissingMemberException produces.
                try
                {
                    return OraEmit.Instance.OverFlow(segmentAttributeClauseBuilder?.Build() ?? segmentAttributeClause, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
