/*
 * Defines an immutable syntax-tree node that holds one sequence of OraStartWithNextElement items,
 * plus the parts the tree framework needs around it. Checked construction rejects a null sequence
 * and then stores it, while the error constructors make placeholder nodes from a location or raw
 * atoms, and the nested NodeFactory hands those out. GetSlot and SlotCount expose the sequence as
 * the single child slot. Copy and Replace rebuild the node through OraEmit, the Serializer writes
 * and reads the sequence, and the Builder gathers edits and turns them into a new or copied node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Refresh start with next clause node.
    /// <para>Represents the following node structure:</para>
    /// OraRefreshStartWithNextClause
    /// </summary>
    /// <seealso cref="OraRefreshElement" />
    public partial class OraRefreshStartWithNextClause : OraRefreshElement
    {
        /// <summary>
        /// <para>Storage property for the sequence of the StartWithNextElement ranges.</para>
        /// <para>Represents an abstract storage property for the named sequence construction pattern.</para>
        /// </summary>
        public readonly Sequence<OraStartWithNextElement> StartWithNextSequence;

        
        /// <summary>
        /// NodeName constant of OraRefreshStartWithNextClause
        /// </summary>
        public const string NodeName = "RefreshStartWithNextClause";
        
        /// <summary>
        /// Stays null until the Factory getter first runs; after that the same instance is returned
        /// on every access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this value as its Key, which ties serialized data to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723778447032;

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer, so a null sequence throws
        /// before any base constructor runs. The ternary's default branch is never taken, because
        /// validation either returns true or throws. The trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraRefreshStartWithNextClause(Sequence<OraStartWithNextElement> startWithNextSequence)
             : this(MemberValidation(startWithNextSequence) ? startWithNextSequence : default(Sequence<OraStartWithNextElement>), 0) 
        {
        }
        
        /// <summary>
        /// Returns a bool only so it can sit inside the initializer's conditional expression; the
        /// only way it signals failure is by throwing.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(Sequence<OraStartWithNextElement> startWithNextSequence)
        {
            // Reports the public member name, StartWithNextSequence, not the constructor parameter
            // name.
            if (startWithNextSequence == null) throw new ArgumentNullException("StartWithNextSequence", "OraRefreshStartWithNextClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the sequence without any null check. The int parameter only gives this overload a
        /// signature distinct from the internal one. The Serializer calls it too, so deserialized
        /// data bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshStartWithNextClause(Sequence<OraStartWithNextElement> startWithNextSequence, int __filler)
            : base(0) 
        {
            
            StartWithNextSequence = startWithNextSequence;
        }
        
        /// <summary>
        /// Performs the same validation as the unlocated internal constructor, but also passes the
        /// source location on by reference.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraRefreshStartWithNextClause(Sequence<OraStartWithNextElement> startWithNextSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(startWithNextSequence) ? startWithNextSequence : default(Sequence<OraStartWithNextElement>))
        {
        }

        /// <summary>
        /// Passing false marks the node as a normal node, unlike the error constructors below,
        /// which pass true.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshStartWithNextClause(ref LocationInfo locationInfo, Sequence<OraStartWithNextElement> startWithNextSequence)
            : base(ref locationInfo, false) 
        {
            
            StartWithNextSequence = startWithNextSequence;
        }
        
        /// <summary>
        /// Lets derived types pick the error flag themselves. No member is assigned, so
        /// StartWithNextSequence stays null.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraRefreshStartWithNextClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}
        
        /// <summary>
        /// NodeFactory calls this to build an error node from a sequence of plain atoms.
        /// StartWithNextSequence is left null.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraRefreshStartWithNextClause(Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// An error node that carries only a location: isError is true and no member is set.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraRefreshStartWithNextClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}
        
        [ExcludeFromCodeCoverage] protected OraRefreshStartWithNextClause (PlainAtom node) 
            : base (node) { }

        /// <summary>
        /// Gets the node type.
        /// </summary>
        /// <value>The node type.</value>
        [ExcludeFromCodeCoverage] protected override int AstType
        {
            get
            {
                // The Builder's TypeId returns this same constant, so existing nodes and built
                // nodes report one type.
                return OraConstants.RefreshStartWithNextClause;
            }
        }
        
        /// <summary>
        /// Index 0 is the only child position. The sequence fills the slot itself, and its return
        /// value goes straight back to the caller.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot( int index, ref Slot slot )
        {
            if (index == 0)
                return StartWithNextSequence.Fill(ref slot);
            // Any other index, negative or 1 and above, is rejected, which matches a SlotCount of
            // 1.
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Gets the slot count.
        /// </summary>
        /// <value>The slot count.</value>
        [ExcludeFromCodeCoverage] protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gets a node factory that facilitates the parsing of source code into AST structures.
        /// </summary>
        [ExcludeFromCodeCoverage] public static Factory<OraRefreshStartWithNextClause, Builder> Factory
        {
            get
            {
                // The first access creates the NodeFactory and caches it in the static field.
                return OraRefreshStartWithNextClause.factory ?? (OraRefreshStartWithNextClause.factory = new NodeFactory());
            }
        }

        /// <summary>Creates a structural copy of this node.</summary>
        [ExcludeFromCodeCoverage] public OraRefreshStartWithNextClause Copy(Sequence<OraStartWithNextElement> startWithNextSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means the current sequence is kept, so Copy cannot clear the
            // sequence. The new node comes from OraEmit rather than from a constructor here.
            var node = OraEmit.Instance.CreateRefreshStartWithNextClause(startWithNextSequence ?? StartWithNextSequence);
            // Records the copy relation between this node and the new one before the new node is
            // returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the child sequence through the replacement context and always emits a fresh node
        /// from the result.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
            
            return OraEmit.Instance.CreateRefreshStartWithNextClause(
                ctx.Apply(StartWithNextSequence));
        }
        
        [ExcludeFromCodeCoverage] private class NodeFactory : Factory<OraRefreshStartWithNextClause, Builder>
        {
            protected override OraRefreshStartWithNextClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefreshStartWithNextClause(ref location);
            }
            
            protected override OraRefreshStartWithNextClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefreshStartWithNextClause(text);
            }

            public override Builder CreateBuilder(OraRefreshStartWithNextClause node)
            {
                return new Builder(node);
            }
        }
          
        /// <summary>
        /// Defines the OraRefreshStartWithNextClause serialization methods and contracts.
        /// </summary>
        [ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))] internal class Serializer : Compound.CompoundSerializer<OraRefreshStartWithNextClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Only the sequence is written. CreateObject must read the children back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(OraRefreshStartWithNextClause node, SerializerContext ctx)
            {
                
                node.StartWithNextSequence.Serialize(ctx);
            }
            
            protected override OraRefreshStartWithNextClause CreateObject(SerializerContext ctx)
            {
                // Hands the sequence read back to the filler overload, so no null check runs on
                // deserialized input.
                return new OraRefreshStartWithNextClause(
                    
                    Sequence<OraStartWithNextElement>.Read(ctx), 0);
            }
        }
          
        /// <summary>
        /// Defines a mutable OraRefreshStartWithNextClause node instance.
        /// </summary>
        [ExcludeFromCodeCoverage] public class Builder : CompoundBuilder<OraRefreshStartWithNextClause>
        {

            /// <summary>
            /// Holds the sequence taken from the origin, or the last value assigned. BuildImpl uses
            /// it only when no sequence builder exists.
            /// </summary>
            Sequence<OraStartWithNextElement> startWithNextSequence;
            /// <summary>
            /// Created on demand from startWithNextSequence. Once it exists, its Build result takes
            /// priority over startWithNextSequence.
            /// </summary>
            SequenceBuilder<OraStartWithNextElement> startWithNextSequenceBuilder;

            
            public Builder(OraRefreshStartWithNextClause origin = null)
                : base(origin)
            {
                // Without an origin, the stored sequence stays null until it is set or a sequence
                // builder is used.
                if (origin != null)
                {
                    
                    this.startWithNextSequence = origin.StartWithNextSequence;
                }
            }

            /// <summary>Gets the node type of the node being built.</summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.RefreshStartWithNextClause;
                }
            }

            
            /// <summary>
            /// Represents <see cref="OraRefreshStartWithNextClause.StartWithNextSequence" /> when <see cref="OraRefreshStartWithNextClause.StartWithNextSequence"/> is null.
            /// </summary>
            public SequenceBuilder<OraStartWithNextElement> StartWithNextSequenceBuilder
            {
                get
                {
                    // Built once from the stored sequence and then cached, so edits made through
                    // it accumulate until StartWithNextSequence is set again.
                    return startWithNextSequenceBuilder ?? (startWithNextSequenceBuilder = CreateSequenceBuilder(this.startWithNextSequence));
                }
            }

            /// <summary>
            /// Gets or sets <see cref="OraRefreshStartWithNextClause.StartWithNextSequence" />.
            /// </summary>
            public Sequence<OraStartWithNextElement> StartWithNextSequence
            {
                get
                {
                    return this.startWithNextSequence;
                }
                set
                {
                    this.startWithNextSequence = value;
                    SetModified();
                    // Drops the cached builder. Without this, BuildImpl would prefer that
                    // builder's output and ignore the value just assigned.
                    this.startWithNextSequenceBuilder = null;
                }
            }
            /// <summary>
            /// Builds a OraRefreshStartWithNextClause node structure with updated content values if <see cref="CompoundBuilder{OraRefreshStartWithNextClause}.Origin" /> is non-null, otherwise a new node structure.
            /// </summary>
            /// <returns><see cref="CompoundBuilder{OraRefreshStartWithNextClause}.Origin" /> if <see cref="CompoundBuilder{OraRefreshStartWithNextClause}.WasModified" /> is false, otherwise the resulting OraRefreshStartWithNextClause node.</returns>
            /// <exception cref="MissingMemberException">Not all members of the new OraRefreshStartWithNextClause node have been set yet.</exception>
            protected override OraRefreshStartWithNextClause BuildImpl()
            {
                // For an existing node, Copy receives the sequence builder's output if one was
                // created, otherwise the stored sequence. If both are null, Copy falls back to the
                // origin's own sequence.
                if (Origin != null)
                    return this.Origin.Copy(
                        startWithNextSequence: this.startWithNextSequenceBuilder?.Build() ?? this.startWithNextSequence,
                        trackerTokenSource: this.CopyTrackerToken);

                // For a new node, only ArgumentNullException is caught, and
                // GetMissingMemberException converts it into the builder's missing-member error.
                try
                {
                    return OraEmit.Instance.RefreshStartWithNextClause(
                        startWithNextSequence: this.startWithNextSequenceBuilder?.Build() ?? this.startWithNextSequence);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
