/*
 * Defines an immutable syntax-tree node with two children, a Using keyword and a sequence of
 * OraRollbackSegmentItem entries, together with its factory, serializer and builder. Checked
 * constructors reject a null keyword or a null sequence before storing them, while error
 * constructors build placeholder nodes from a location or plain atoms without setting either
 * child. GetSlot exposes the keyword as slot 0 and the sequence as slot 1, and the Serializer
 * writes and reads them in that same order. Copy and the Builder let only the rollback-segment
 * sequence change, and Copy always reuses the node's existing Using keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Refresh using rollback segments node.
    /// <para>Represents the following node structure:</para>
    /// OraRefreshUsingRollbackSegments
    /// </summary>
    /// <seealso cref="OraRefreshElement" />
    public partial class OraRefreshUsingRollbackSegments : OraRefreshElement
    {
        /// <summary>
        /// <para>Storage property for the Using keyword sequence.</para>
        /// <para>Represents an abstract storage property for the keyword construction pattern.</para>
        /// </summary>
        public readonly SqlKeyword Using;
        /// <summary>
        /// <para>Storage property for the sequence of the OraRollbackSegmentItem ranges.</para>
        /// <para>Represents an abstract storage property for the named sequence construction pattern.</para>
        /// </summary>
        public readonly Sequence<OraRollbackSegmentItem> RollbackSegments;

        
        /// <summary>
        /// NodeName constant of OraRefreshUsingRollbackSegments
        /// </summary>
        public const string NodeName = "RefreshUsingRollbackSegments";
        
        /// <summary>
        /// Left null until the Factory getter first runs; that call creates the NodeFactory and
        /// every later call reuses it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this as its Key, which links the serialized form to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723778449547;

        [ExcludeFromCodeCoverage] internal OraRefreshUsingRollbackSegments(SqlKeyword @using, Sequence<OraRollbackSegmentItem> rollbackSegments)
             : this(MemberValidation(@using, rollbackSegments) ? @using : default(SqlKeyword), rollbackSegments, 0) 
        {
        }
        
        /// <summary>
        /// Checks the members in declaration order. For example, if both arguments are null, the
        /// Using check fires first, so the exception names Using and not RollbackSegments.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(SqlKeyword @using, Sequence<OraRollbackSegmentItem> rollbackSegments)
        {
            if (@using == null) throw new ArgumentNullException("Using", "OraRefreshUsingRollbackSegments must not contain null members.");
            if (rollbackSegments == null) throw new ArgumentNullException("RollbackSegments", "OraRefreshUsingRollbackSegments must not contain null members.");
            // Returns true only so the call can appear inside the constructor-initializer
            // expression.
            return true;
        }

        /// <summary>
        /// Assigns both members with no null checks. The int parameter only separates this
        /// signature from the internal one. Deserialization also comes through here.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshUsingRollbackSegments(SqlKeyword @using, Sequence<OraRollbackSegmentItem> rollbackSegments, int __filler)
            : base(0) 
        {
            
            Using = @using;
            RollbackSegments = rollbackSegments;
        }
        
        /// <summary>
        /// Validates like the unlocated constructor and additionally forwards the source location
        /// by reference.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraRefreshUsingRollbackSegments(SqlKeyword @using, Sequence<OraRollbackSegmentItem> rollbackSegments, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, rollbackSegments) ? @using : default(SqlKeyword), rollbackSegments)
        {
        }

        /// <summary>
        /// The false flag marks a normal node; the error constructors below pass true instead.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshUsingRollbackSegments(ref LocationInfo locationInfo, SqlKeyword @using, Sequence<OraRollbackSegmentItem> rollbackSegments)
            : base(ref locationInfo, false) 
        {
            
            Using = @using;
            RollbackSegments = rollbackSegments;
        }
        
        /// <summary>
        /// Lets derived types decide the error flag. Both members remain null.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshUsingRollbackSegments(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}
        
        /// <summary>
        /// NodeFactory uses this to create an error node from plain atoms, with neither Using nor
        /// RollbackSegments assigned.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraRefreshUsingRollbackSegments(Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// An error node from a location alone: isError is true and both children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraRefreshUsingRollbackSegments(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage] protected OraRefreshUsingRollbackSegments (PlainAtom node) 
            : base (node) { }

        /// <summary>
        /// Gets the node type.
        /// </summary>
        /// <value>The node type.</value>
        [ExcludeFromCodeCoverage] protected override int AstType
        {
            get
            {
                // Matches the Builder's TypeId, so built nodes and existing nodes report the same
                // type.
                return OraConstants.RefreshUsingRollbackSegments;
            }
        }
        
        /// <summary>
        /// The keyword is written into the slot directly, while the sequence fills the slot itself.
        /// Either way, the returned value passes straight back.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot( int index, ref Slot slot )
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Using);
            case 1:
                return RollbackSegments.Fill(ref slot);
            default:
                // Index 2 or any negative index lands here, which agrees with a SlotCount of 2.
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage] protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Gets a node factory that facilitates the parsing of source code into AST structures.
        /// </summary>
        [ExcludeFromCodeCoverage] public static Factory<OraRefreshUsingRollbackSegments, Builder> Factory
        {
            get
            {
                // The first call creates and caches the factory, and later calls return the cached
                // instance.
                return OraRefreshUsingRollbackSegments.factory ?? (OraRefreshUsingRollbackSegments.factory = new NodeFactory());
            }
        }

        /// <summary>Creates a structural copy of this node.</summary>
        [ExcludeFromCodeCoverage] public OraRefreshUsingRollbackSegments Copy(Sequence<OraRollbackSegmentItem> rollbackSegments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Using is always taken from this node. A null rollbackSegments argument keeps the
            // current sequence, so Copy cannot empty that child by passing null.
            var node = OraEmit.Instance.CreateRefreshUsingRollbackSegments(Using, rollbackSegments ?? RollbackSegments);
            // Links the new node to this one before it is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Both children pass through the replacement context, so, unlike Copy, Replace can also
        /// change the Using keyword.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
            
            // Always emits a new node, even if the context maps both children to themselves.
            return OraEmit.Instance.CreateRefreshUsingRollbackSegments(
                ctx.Apply(Using),
                ctx.Apply(RollbackSegments));
        }
        
        [ExcludeFromCodeCoverage] private class NodeFactory : Factory<OraRefreshUsingRollbackSegments, Builder>
        {
            protected override OraRefreshUsingRollbackSegments CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefreshUsingRollbackSegments(ref location);
            }
            
            protected override OraRefreshUsingRollbackSegments CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefreshUsingRollbackSegments(text);
            }

            public override Builder CreateBuilder(OraRefreshUsingRollbackSegments node)
            {
                return new Builder(node);
            }
        }
          
        /// <summary>
        /// Defines the OraRefreshUsingRollbackSegments serialization methods and contracts.
        /// </summary>
        [ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))] internal class Serializer : Compound.CompoundSerializer<OraRefreshUsingRollbackSegments>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraRefreshUsingRollbackSegments node, SerializerContext ctx)
            {
                
                // Keyword first, then the sequence. CreateObject depends on this exact order.
                ctx.Write(node.Using);
                node.RollbackSegments.Serialize(ctx);
            }
            
            protected override OraRefreshUsingRollbackSegments CreateObject(SerializerContext ctx)
            {
                // Each cast applies to the next object in the stream, so a stream written in a
                // different order fails at the cast. The 0 picks the unchecked storing overload.
                return new OraRefreshUsingRollbackSegments(
                    
                    (SqlKeyword) ctx.Read(),
                    Sequence<OraRollbackSegmentItem>.Read(ctx), 0);
            }
        }
          
        /// <summary>
        /// Defines a mutable OraRefreshUsingRollbackSegments node instance.
        /// </summary>
        [ExcludeFromCodeCoverage] public class Builder : CompoundBuilder<OraRefreshUsingRollbackSegments>
        {

            /// <summary>
            /// Holds the origin's sequence or the last assigned one. BuildImpl falls back to it
            /// only when no sequence builder has been created.
            /// </summary>
            Sequence<OraRollbackSegmentItem> rollbackSegments;
            /// <summary>
            /// Built lazily from rollbackSegments. When present, its Build output takes precedence.
            /// </summary>
            SequenceBuilder<OraRollbackSegmentItem> rollbackSegmentsBuilder;

            
            /// <summary>
            /// Only the sequence is copied from the origin; the builder keeps no Using field.
            /// </summary>
            public Builder(OraRefreshUsingRollbackSegments origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    
                    this.rollbackSegments = origin.RollbackSegments;
                }
            }

            /// <summary>Gets the node type of the node being built.</summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.RefreshUsingRollbackSegments;
                }
            }

            
            /// <summary>
            /// Represents <see cref="OraRefreshUsingRollbackSegments.RollbackSegments" /> when <see cref="OraRefreshUsingRollbackSegments.RollbackSegments"/> is null.
            /// </summary>
            public SequenceBuilder<OraRollbackSegmentItem> RollbackSegmentsBuilder
            {
                get
                {
                    // Seeded from the stored sequence on first access and then cached, so repeated
                    // edits through it build on each other.
                    return rollbackSegmentsBuilder ?? (rollbackSegmentsBuilder = CreateSequenceBuilder(this.rollbackSegments));
                }
            }

            /// <summary>
            /// Gets or sets <see cref="OraRefreshUsingRollbackSegments.RollbackSegments" />.
            /// </summary>
            public Sequence<OraRollbackSegmentItem> RollbackSegments
            {
                get
                {
                    return this.rollbackSegments;
                }
                set
                {
                    // Replaces the stored sequence and marks the builder as modified.
                    this.rollbackSegments = value;
                    SetModified();
                    // Discarding the cached builder matters, because BuildImpl prefers that
                    // builder's output and would otherwise ignore this assignment.
                    this.rollbackSegmentsBuilder = null;
                }
            }
            /// <summary>
            /// Builds a OraRefreshUsingRollbackSegments node structure with updated content values if <see cref="CompoundBuilder{OraRefreshUsingRollbackSegments}.Origin" /> is non-null, otherwise a new node structure.
            /// </summary>
            /// <returns><see cref="CompoundBuilder{OraRefreshUsingRollbackSegments}.Origin" /> if <see cref="CompoundBuilder{OraRefreshUsingRollbackSegments}.WasModified" /> is false, otherwise the resulting OraRefreshUsingRollbackSegments node.</returns>
            /// <exception cref="MissingMemberException">Not all members of the new OraRefreshUsingRollbackSegments node have been set yet.</exception>
            protected override OraRefreshUsingRollbackSegments BuildImpl()
            {
                // For an existing node with no edits, rollbackSegmentsBuilder is null and
                // rollbackSegments still holds the origin's sequence, so Copy receives that same
                // sequence back.
                if (Origin != null)
                    return this.Origin.Copy(
                        rollbackSegments: this.rollbackSegmentsBuilder?.Build() ?? this.rollbackSegments,
                        trackerTokenSource: this.CopyTrackerToken);

                // For a new node, the builder passes only the sequence and Comments to OraEmit; no
                // Using keyword is passed from here.
                try
                {
                    return OraEmit.Instance.RefreshUsingRollbackSegments(
                        rollbackSegments: this.rollbackSegmentsBuilder?.Build() ?? this.rollbackSegments,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts a null-argument failure from the emit call into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
