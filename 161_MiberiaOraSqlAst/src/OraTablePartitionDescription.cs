/*
 * Represents an Oracle SQL syntax-tree node whose only child is a Sequence of
 * OraTablePartitionDescriptionItem entries, such as OraTableOrPrefixCompression. The internal
 * constructors reject a null sequence, whereas the Serializer's path and the filler constructor
 * accept whatever they are given. Copy and Replace create new nodes through OraEmit.Instance. The
 * nested Builder holds the sequence directly or through a lazily created SequenceBuilder, and
 * BuildImpl either copies the origin or creates a new node. NodeFactory supplies error nodes and
 * builders for the static Factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTablePartitionDescription : OraCompound
    {
        /// <summary>
        /// The only child, exposed as slot 0. Unlike the Choice-based nodes, null is checked on the
        /// sequence reference itself.
        /// </summary>
        public readonly Sequence<OraTablePartitionDescriptionItem> TablePartitionDescriptionSequence;

        public const string NodeName = "TablePartitionDescription";

        #region GeneratedMembers
        /// <summary>
        /// Built on the first read of Factory and cached.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778862958L;

        #region MemberValidation
        /// <summary>
        /// Validating constructor without location; it runs MemberValidation and then forwards to
        /// the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescription(
              Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence)
            : this(MemberValidation(tablePartitionDescriptionSequence) ? tablePartitionDescriptionSequence : default, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException named after the field when the sequence is null. An empty
        /// but non-null sequence passes. It returns true so it can sit inside a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence) 
        {
            var error = tablePartitionDescriptionSequence == null ? nameof(TablePartitionDescriptionSequence) : null;
            if (error != null) { throw new ArgumentNullException(error, $"{nameof(OraTablePartitionDescription)} must not contain null members."); }
            return true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// No null check here; Serializer.CreateObject relies on this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescription(Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence, int __filler)
            : base(__filler = 0) // this dummy parameter gets optimized away, and it's needed to distinguish from a wider constructor
        {
            TablePartitionDescriptionSequence = tablePartitionDescriptionSequence;
        }

        /// <summary>
        /// Validating constructor with location; it forwards to the non-error location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescription(Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tablePartitionDescriptionSequence) ? tablePartitionDescriptionSequence : default)
        { }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescription(ref LocationInfo locationInfo, Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence)
            : base(ref locationInfo, false) 
        {
            TablePartitionDescriptionSequence = tablePartitionDescriptionSequence;
        }

        /// <summary>
        /// Location plus explicit error flag; the sequence stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescription(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node from raw text, created by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDescription(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: isError is always true and no sequence is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionDescription(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Wraps a PlainAtom; the sequence stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescription(PlainAtom node)
            : base(node)
        { }
        #endregion

        /// <summary>
        /// Matches Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get { return OraConstants.TablePartitionDescription; }  
        }

        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return TablePartitionDescriptionSequence.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraTablePartitionDescription, Builder> Factory 
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Because the fallback uses ??, only a null argument keeps the current sequence. Passing
        /// an empty sequence replaces it with the empty one. The copy is then registered through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDescription Copy(
              Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence = default
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newCopy = OraEmit.Instance.CreateTablePartitionDescription(
                 tablePartitionDescriptionSequence ?? TablePartitionDescriptionSequence);
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // The sequence goes through ctx.Apply before the new node is created.
            return OraEmit.Instance.CreateTablePartitionDescription(
                  ctx.Apply(TablePartitionDescriptionSequence));
        }

        /// <summary>
        /// Creates error nodes from a location or from text, and builders from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionDescription, Builder> 
        {
            protected override OraTablePartitionDescription CreateErrorNode(ref LocationInfo location) 
            {
                return new OraTablePartitionDescription(ref location);
            }

            protected override OraTablePartitionDescription CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new OraTablePartitionDescription(text);
            }

            public override Builder CreateBuilder(OraTablePartitionDescription node) 
            {
                return new Builder(node);
            }
        }

        #region Serializer
        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTablePartitionDescription>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraTablePartitionDescription node, SerializerContext ctx)
            {
                // Writes the single child, which CreateObject reads back in the same position.
                node.TablePartitionDescriptionSequence.Serialize(ctx);
            }

            protected override OraTablePartitionDescription CreateObject(SerializerContext ctx)
            {
                // Rebuilt through the filler constructor, so a read sequence is not null-checked
                // and no location is kept.
                return new OraTablePartitionDescription(
                      Sequence<OraTablePartitionDescriptionItem>.Read(ctx) // Field TablePartitionDescriptionSequence
                    , 0);
            }
        }
        #endregion

        /// <summary>
        /// Edits a copy of an origin node, or builds a new node when there is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTablePartitionDescription>
        {
            /// <summary>
            /// Current sequence, taken from the origin if present.
            /// </summary>
            private Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence;
            /// <summary>
            /// Exists only after TablePartitionDescriptionSequenceBuilder is read; BuildImpl
            /// prefers its output.
            /// </summary>
            private SequenceBuilder<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequenceBuilder;

            public Builder(OraTablePartitionDescription origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.tablePartitionDescriptionSequence = origin.TablePartitionDescriptionSequence;
                }
            }

            public override int TypeId 
            {
                get { return OraConstants.TablePartitionDescription; }
            }


            public SequenceBuilder<OraTablePartitionDescriptionItem> TablePartitionDescriptionSequenceBuilder
            {
                get
                {
                    // The first read seeds a SequenceBuilder from the current sequence, and it is
                    // reused until the setter clears it.
                    return this.tablePartitionDescriptionSequenceBuilder
                        ?? (this.tablePartitionDescriptionSequenceBuilder = this.CreateSequenceBuilder<OraTablePartitionDescriptionItem>(this.tablePartitionDescriptionSequence));
                }
            }
            public Sequence<OraTablePartitionDescriptionItem> TablePartitionDescriptionSequence
            {
                get { return tablePartitionDescriptionSequence; }
                set 
                {
                    // There is no null check here, unlike the Choice-based builders; a null
                    // sequence is only caught when the node is created.
                    this.tablePartitionDescriptionSequence = value;
                    this.SetModified();
                    // Clears the cached sequence builder so the assigned sequence is used by
                    // BuildImpl.
                    this.tablePartitionDescriptionSequenceBuilder = null;
                }
            }

            protected override OraTablePartitionDescription BuildImpl() 
            {
                // If the sequence builder's Build returns null, ?? falls back to the stored field.
                // Unlike the Choice-based builders, the built result is not written back into the
                // field.
                if (Origin != null) 
                {
                    return Origin.Copy(
                          tablePartitionDescriptionSequenceBuilder?.Build() ?? this.tablePartitionDescriptionSequence
                        , CopyTrackerToken);
                }
                else 
                {
                    // Any ArgumentNullException raised while creating a fresh node is rethrown as
                    // the exception returned by GetMissingMemberException.
                    try 
                    {
                        return OraEmit.Instance.TablePartitionDescription(
                              tablePartitionDescriptionSequenceBuilder?.Build() ?? this.tablePartitionDescriptionSequence
                            );
                    }
                    catch (ArgumentNullException e) 
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
}
