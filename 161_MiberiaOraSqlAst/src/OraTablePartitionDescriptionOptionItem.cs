/*
 * Builds and reshapes a syntax-tree node whose only child is a sequence of
 * OraTablePartitionDescriptionOption values, as a kind of OraTablePartitionDescriptionItem. The
 * internal constructors reject a null sequence. Error nodes made through NodeFactory leave it
 * null. GetSlot lets the sequence fill slot 0 itself. The nested Builder keeps both a plain
 * sequence and a sequence builder that it creates only when asked. At build time it prefers the
 * builder's output, and when the builder was started from an existing node it goes through that
 * node's Copy. The exported Serializer writes the sequence and reads it back with Sequence.Read.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTablePartitionDescriptionOptionItem :
        OraTablePartitionDescriptionItem
    {
        /// <summary>
        /// The node's single child, a sequence of options; it is null only on nodes made by the
        /// error-node constructors.
        /// </summary>
        public readonly Sequence<OraTablePartitionDescriptionOption> TableDescriptionOptionsSequence;

        public const string NodeName = "TablePartitionDescriptionOptionItem";

        /// <summary>
        /// Cached NodeFactory behind the static Factory property; it is created on first access and
        /// then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null sequence throws
        /// ArgumentNullException before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionOptionItem(Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence)
            : this(
                  MemberValidation(tableDescriptionOptionsSequence) ? tableDescriptionOptionsSequence : null,
                  0)
        {

        }
        /// <summary>
        /// Throws when the sequence is null, naming "TableDescriptionOptionsSequence"; otherwise
        /// returns true so it can be used inside a constructor argument expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence)
        {
            string missingMemberName =
                tableDescriptionOptionsSequence == null ? "TableDescriptionOptionsSequence" :
                null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "OraTablePartitionDescriptionOptionItem must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the one-argument internal
        /// constructor. It stores the sequence without validation and is used by
        /// Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionOptionItem(Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence, int __filler)
            : base(0)
        {
            this.TableDescriptionOptionsSequence = tableDescriptionOptionsSequence;
        }
        /// <summary>
        /// Validates like the one-argument internal constructor and keeps the caller's source
        /// location, with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionOptionItem(Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(tableDescriptionOptionsSequence) ? tableDescriptionOptionsSequence : null)
        {

        }
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionOptionItem(
            ref LocationInfo locationInfo,
            Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence) : base(ref locationInfo, false)
        {
            this.TableDescriptionOptionsSequence = tableDescriptionOptionsSequence;
        }
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionOptionItem(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDescriptionOptionItem(Sequence<PlainAtom> text) : base(text)
        {

        }
        /// <summary>
        /// Error-node constructor used by NodeFactory: isError is true and the sequence stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDescriptionOptionItem(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionOptionItem(PlainAtom node) :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TablePartitionDescriptionOptionItem;
            }
        }

        /// <summary>
        /// Unlike the single-node siblings, slot 0 is filled by the sequence's own Fill rather than
        /// by slot.Fill. Any index other than 0 throws, which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index ==0)
                return this.TableDescriptionOptionsSequence.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        
        [ExcludeFromCodeCoverage]
        public static new Factory<OraTablePartitionDescriptionOptionItem, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// A null argument, which is the default, falls back to this node's current sequence
        /// through ??, so Copy() alone reuses the same sequence object. Unlike the sibling node
        /// types, the sequence is not copied further, and the tracker source is used only by
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDescriptionOptionItem Copy(
            Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence = default, ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = OraEmit.Instance.CreateTablePartitionDescriptionOptionItem(
                tableDescriptionOptionsSequence ?? this.TableDescriptionOptionsSequence
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the replacer context's result for the sequence; this node is left
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateTablePartitionDescriptionOptionItem(
                ctx.Apply(this.TableDescriptionOptionsSequence));
        }


        [ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<OraTablePartitionDescriptionOptionItem>
        {
            /// <summary>
            /// The plain sequence, taken from the origin node when there is one. It is used at
            /// build time only if no sequence builder has been created.
            /// </summary>
            Sequence<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequence;
            /// <summary>
            /// Created lazily by TableDescriptionOptionsSequenceBuilder. Once it exists, its Build
            /// result takes precedence over the plain sequence field.
            /// </summary>
            SequenceBuilder<OraTablePartitionDescriptionOption> tableDescriptionOptionsSequenceBuilder;

            public Builder(OraTablePartitionDescriptionOptionItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.tableDescriptionOptionsSequence = origin.TableDescriptionOptionsSequence;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TablePartitionDescriptionOptionItem;
                }
            }

            
            /// <summary>
            /// On first access this creates a sequence builder seeded with the current plain
            /// sequence and caches it, so later accesses edit the same builder.
            /// </summary>
            public SequenceBuilder<OraTablePartitionDescriptionOption> TableDescriptionOptionsSequenceBuilder
            {
                get
                {
                    return this.tableDescriptionOptionsSequenceBuilder ?? (
                        this.tableDescriptionOptionsSequenceBuilder = this.CreateSequenceBuilder(
                            this.tableDescriptionOptionsSequence));
                }
            }
            
            public Sequence<OraTablePartitionDescriptionOption> TableDescriptionOptionsSequence
            {
                get
                {
                    return this.tableDescriptionOptionsSequence;
                }
                // The cached builder is dropped so it cannot override the new value. For example,
                // set sequence A, read the builder, then set sequence B: the builder is discarded,
                // and BuildImpl uses B unless the builder property is read again, which seeds a
                // fresh builder from B.
                set
                {
                    this.tableDescriptionOptionsSequence = value;
                    this.SetModified();
                    this.tableDescriptionOptionsSequenceBuilder = null;
                }
            }

            /// <summary>
            /// When an origin exists, the node is produced by origin.Copy with this builder's
            /// copy-tracker token, so the copy is recorded against the origin. Without an origin,
            /// OraEmit creates it directly, and an ArgumentNullException, such as one for an unset
            /// sequence, becomes the builder's missing-member exception.
            /// </summary>
            protected override OraTablePartitionDescriptionOptionItem BuildImpl()
            {
                if (base.Origin != null)
                {
                    return this.Origin.Copy(this.tableDescriptionOptionsSequenceBuilder?.Build() ?? this.tableDescriptionOptionsSequence, this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.TablePartitionDescriptionOptionItem(
                        this.tableDescriptionOptionsSequenceBuilder?.Build() ?? this.tableDescriptionOptionsSequence);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        
        /// <summary>
        /// Supplies the static Factory with error nodes built from a location or from text, and
        /// with builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionDescriptionOptionItem, Builder>
        {
            protected override OraTablePartitionDescriptionOptionItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraTablePartitionDescriptionOptionItem(ref location);
            }

            protected override OraTablePartitionDescriptionOptionItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTablePartitionDescriptionOptionItem(text);
            }

            public override Builder CreateBuilder(OraTablePartitionDescriptionOptionItem node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Fixed key returned by Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723778921722L;
        
        /// <summary>
        /// Exported as an ISerializerDelegate so composition can find it. The sequence is written
        /// by its own Serialize and read back by Sequence.Read, and the two must stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            Compound.CompoundSerializer<OraTablePartitionDescriptionOptionItem>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(OraTablePartitionDescriptionOptionItem node, SerializerContext ctx)
            {
                node.TableDescriptionOptionsSequence.Serialize(ctx);
            }
            /// <summary>
            /// Uses the unvalidated constructor, so the sequence read from the context is stored
            /// without a null check.
            /// </summary>
            protected override OraTablePartitionDescriptionOptionItem CreateObject(SerializerContext ctx)
            {
                return new OraTablePartitionDescriptionOptionItem(
                            Sequence<OraTablePartitionDescriptionOption>.Read(ctx)
                         , 0);
            }
        }
    }
}
