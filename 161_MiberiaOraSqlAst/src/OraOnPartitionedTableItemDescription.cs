/*
 * Represents one immutable syntax-tree node with four members: a leading and a trailing sequence
 * of segment-attribute-or-index-compression items, an optional usable/unusable keyword and an
 * optional index subpartition clause. The generic tree code sees these members as slots 0 to 3.
 * Serialization, Replace and the builder use the same order. Copy, Replace and Builder.BuildImpl
 * create new nodes through OraEmit.Instance, while NodeFactory makes error nodes and the
 * Serializer rebuilds stored ones. Builder keeps mutable copies of the members, and when it starts
 * from an existing node it builds the result through that node's Copy so the copy tracker token is
 * passed along.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Any node built through the validating constructors has both sequence members non-null. The
    /// two Option members are value types, so they need no null check.
    /// </summary>
    public class OraOnPartitionedTableItemDescription : OraCompound
    {
        /// <summary>
        /// Declared with new because it hides the base class's NodeName constant, so code that
        /// reads NodeName through the base type still gets the base value.
        /// </summary>
        public new const string NodeName = "OnPartitionedTableItemDescription";
        public readonly Sequence<OraSegmentAttrOrIndexCompression> SegmentAttrOrIndexCompressionSequence;
        public readonly Option<OraUsableUnusableKeyword> UsableOrUnsable;
        public readonly Sequence<OraSegmentAttrOrIndexCompression> TrailingSegmentAttrOrIndexCompressionSequence;
        public readonly Option<OraIndexSubpartitionClause> IndexSubpartitionClause;
        /// <summary>
        /// Created on the first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Used only as the value returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723779914535L;
        /// <summary>
        /// Validation runs before chaining to the other constructor. MemberValidation either throws
        /// or returns true, so the conditional always passes the given sequence on. The trailing 0
        /// selects the protected overload that stores the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTableItemDescription(Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence, Option<OraUsableUnusableKeyword> usableOrUnsable, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence, Option<OraIndexSubpartitionClause> indexSubpartitionClause) : this((MemberValidation(segmentAttrOrIndexCompressionSequence, trailingSegmentAttrOrIndexCompressionSequence) ? segmentAttrOrIndexCompressionSequence : null), usableOrUnsable, trailingSegmentAttrOrIndexCompressionSequence, indexSubpartitionClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence)
        {
            // The leading sequence is checked first, so when both sequences are null the exception
            // names SegmentAttrOrIndexCompressionSequence.
            string paramName = ((segmentAttrOrIndexCompressionSequence == null) ? "SegmentAttrOrIndexCompressionSequence" : ((trailingSegmentAttrOrIndexCompressionSequence == null) ? "TrailingSegmentAttrOrIndexCompressionSequence" : null));
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraOnPartitionedTableItemDescription must not contain null members.");
            }

            // Returning true lets the check sit inside the conditional expression of a constructor
            // initializer.
            return true;
        }

        /// <summary>
        /// Stores the four members without any null check. The Serializer reaches this overload
        /// through the __filler argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableItemDescription(Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence, Option<OraUsableUnusableKeyword> usableOrUnsable, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence, Option<OraIndexSubpartitionClause> indexSubpartitionClause, int __filler)
            : base(0)
        {
            SegmentAttrOrIndexCompressionSequence = segmentAttrOrIndexCompressionSequence;
            UsableOrUnsable = usableOrUnsable;
            TrailingSegmentAttrOrIndexCompressionSequence = trailingSegmentAttrOrIndexCompressionSequence;
            IndexSubpartitionClause = indexSubpartitionClause;
        }

        /// <summary>
        /// Applies the same validation as the first internal constructor but keeps the source
        /// location. The base call passes false for isError, so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTableItemDescription(Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence, Option<OraUsableUnusableKeyword> usableOrUnsable, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence, Option<OraIndexSubpartitionClause> indexSubpartitionClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(segmentAttrOrIndexCompressionSequence, trailingSegmentAttrOrIndexCompressionSequence) ? segmentAttrOrIndexCompressionSequence : null, usableOrUnsable, trailingSegmentAttrOrIndexCompressionSequence, indexSubpartitionClause)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableItemDescription(ref LocationInfo locationInfo, Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence, Option<OraUsableUnusableKeyword> usableOrUnsable, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence, Option<OraIndexSubpartitionClause> indexSubpartitionClause)
            : base(ref locationInfo, false)
        {
            SegmentAttrOrIndexCompressionSequence = segmentAttrOrIndexCompressionSequence;
            UsableOrUnsable = usableOrUnsable;
            TrailingSegmentAttrOrIndexCompressionSequence = trailingSegmentAttrOrIndexCompressionSequence;
            IndexSubpartitionClause = indexSubpartitionClause;
        }

        /// <summary>
        /// Leaves all four members at their defaults, so both sequences are null on nodes made this
        /// way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableItemDescription(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to make an error node from raw text atoms, and all members stay
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnPartitionedTableItemDescription(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to make an error node at a location, and isError is forced to
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnPartitionedTableItemDescription(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPartitionedTableItemDescription(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OnPartitionedTableItemDescription;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes map to members in the same order that WriteChildren writes them and
            // CreateObject reads them. Any index outside 0 to 3 throws ArgumentException, in line
            // with SlotCount of 4.
            return index switch
            {
                0 => SegmentAttrOrIndexCompressionSequence.Fill(ref slot),
                1 => UsableOrUnsable.Fill(ref slot),
                2 => TrailingSegmentAttrOrIndexCompressionSequence.Fill(ref slot),
                3 => IndexSubpartitionClause.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraOnPartitionedTableItemDescription, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value. The Option parameters are nullable so that an
        /// explicitly passed empty Option can clear a member: HasValue is then true and the empty
        /// Value is used, while leaving the argument out keeps this node's Option. A sequence can't
        /// be cleared to null this way, because ?? falls back to the current sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPartitionedTableItemDescription Copy(Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence = null, Option<OraUsableUnusableKeyword>? usableOrUnsable = null, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence = null, Option<OraIndexSubpartitionClause>? indexSubpartitionClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraOnPartitionedTableItemDescription result = OraEmit.Instance.CreateOnPartitionedTableItemDescription(segmentAttrOrIndexCompressionSequence ?? SegmentAttrOrIndexCompressionSequence, usableOrUnsable.HasValue ? usableOrUnsable.Value : UsableOrUnsable, trailingSegmentAttrOrIndexCompressionSequence ?? TrailingSegmentAttrOrIndexCompressionSequence, indexSubpartitionClause.HasValue ? indexSubpartitionClause.Value : IndexSubpartitionClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with each member passed through ctx.Apply in slot order. Like Copy
            // it goes through OraEmit.Instance, but it does no copy tracking.
            return OraEmit.Instance.CreateOnPartitionedTableItemDescription(ctx.Apply(SegmentAttrOrIndexCompressionSequence), ctx.Apply(UsableOrUnsable), ctx.Apply(TrailingSegmentAttrOrIndexCompressionSequence), ctx.Apply(IndexSubpartitionClause));
        }

        /// <summary>
        /// Gives the generic factory the two error-node constructors and a Builder that starts from
        /// a given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOnPartitionedTableItemDescription, Builder>
        {
            protected override OraOnPartitionedTableItemDescription CreateErrorNode(ref LocationInfo location)
            {
                return new OraOnPartitionedTableItemDescription(ref location);
            }

            protected override OraOnPartitionedTableItemDescription CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOnPartitionedTableItemDescription(text);
            }

            public override Builder CreateBuilder(OraOnPartitionedTableItemDescription node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute registers this serializer as an ISerializerDelegate for MEF
        /// composition, so the serializer is found without any direct reference to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOnPartitionedTableItemDescription>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the members in slot order. CreateObject must read them back in exactly this
            /// order and with the same types, or values would land in the wrong members.
            /// </summary>
            protected override void WriteChildren(OraOnPartitionedTableItemDescription node, SerializerContext ctx)
            {
                node.SegmentAttrOrIndexCompressionSequence.Serialize(ctx);
                node.UsableOrUnsable.Serialize(ctx);
                node.TrailingSegmentAttrOrIndexCompressionSequence.Serialize(ctx);
                node.IndexSubpartitionClause.Serialize(ctx);
            }

            protected override OraOnPartitionedTableItemDescription CreateObject(SerializerContext ctx)
            {
                // Reads the members in write order and, through the __filler argument, skips
                // MemberValidation, so deserialized sequences are not null-checked.
                return new OraOnPartitionedTableItemDescription(Sequence<OraSegmentAttrOrIndexCompression>.Read(ctx), Option<OraUsableUnusableKeyword>.Read(ctx), Sequence<OraSegmentAttrOrIndexCompression>.Read(ctx), Option<OraIndexSubpartitionClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOnPartitionedTableItemDescription>
        {
            /// <summary>
            /// When an origin is given, its members seed the builder. Option members are copied
            /// only when they hold a value, so an empty Option leaves usableOrUnsable at its
            /// default and indexSubpartitionClause unset.
            /// </summary>
            public Builder(OraOnPartitionedTableItemDescription origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    segmentAttrOrIndexCompressionSequence = origin.SegmentAttrOrIndexCompressionSequence;
                    if (origin.UsableOrUnsable.HasValue)
                    {
                        usableOrUnsable = origin.UsableOrUnsable.Value;
                    }

                    trailingSegmentAttrOrIndexCompressionSequence = origin.TrailingSegmentAttrOrIndexCompressionSequence;
                    if (origin.IndexSubpartitionClause.HasValue)
                    {
                        indexSubpartitionClause.Value = origin.IndexSubpartitionClause.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.OnPartitionedTableItemDescription;

            private Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence;
            private SequenceBuilder<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequenceBuilder;

            /// <summary>
            /// Created lazily from the current sequence. Once it exists, BuildImpl uses its Build
            /// result instead of the plain sequence field.
            /// </summary>
            public SequenceBuilder<OraSegmentAttrOrIndexCompression> SegmentAttrOrIndexCompressionSequenceBuilder => segmentAttrOrIndexCompressionSequenceBuilder ?? (segmentAttrOrIndexCompressionSequenceBuilder = CreateSequenceBuilder(segmentAttrOrIndexCompressionSequence));
            public Sequence<OraSegmentAttrOrIndexCompression> SegmentAttrOrIndexCompressionSequence
            {
                get
                {
                    return segmentAttrOrIndexCompressionSequence;
                }

                set
                {
                    segmentAttrOrIndexCompressionSequence = value;
                    SetModified();
                    // Dropping the old sequence builder makes the newly assigned sequence win in
                    // BuildImpl. Without this, an earlier builder's contents would override the
                    // value just set.
                    segmentAttrOrIndexCompressionSequenceBuilder = null;
                }
            }

            private OraUsableUnusableKeyword usableOrUnsable;

            public OraUsableUnusableKeyword UsableOrUnsable
            {
                get
                {
                    return usableOrUnsable;
                }

                set
                {
                    usableOrUnsable = value;
                    SetModified();
                }
            }

            private Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence;
            private SequenceBuilder<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequenceBuilder;

            /// <summary>
            /// Created lazily like the leading sequence builder, and once present it takes priority
            /// over the trailing sequence field in BuildImpl.
            /// </summary>
            public SequenceBuilder<OraSegmentAttrOrIndexCompression> TrailingSegmentAttrOrIndexCompressionSequenceBuilder => trailingSegmentAttrOrIndexCompressionSequenceBuilder ?? (trailingSegmentAttrOrIndexCompressionSequenceBuilder = CreateSequenceBuilder(trailingSegmentAttrOrIndexCompressionSequence));
            public Sequence<OraSegmentAttrOrIndexCompression> TrailingSegmentAttrOrIndexCompressionSequence
            {
                get
                {
                    return trailingSegmentAttrOrIndexCompressionSequence;
                }

                set
                {
                    trailingSegmentAttrOrIndexCompressionSequence = value;
                    SetModified();
                    // Cleared for the same reason as the leading sequence builder: a stale builder
                    // would override the value just set.
                    trailingSegmentAttrOrIndexCompressionSequenceBuilder = null;
                }
            }

            /// <summary>
            /// Holds either a node value or a child builder, and BuildImpl prefers the child
            /// builder's result when there is one.
            /// </summary>
            private BaseBuilder.Member<OraIndexSubpartitionClause> indexSubpartitionClause;

            public OraIndexSubpartitionClause IndexSubpartitionClause
            {
                get
                {
                    return indexSubpartitionClause.Value;
                }

                set
                {
                    indexSubpartitionClause.SetValue(value, this);
                }
            }

            public TBuilder GetIndexSubpartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraIndexSubpartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the clause through the base helper, which works on
                // this member by reference. Later reads in BuildImpl therefore see that builder.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraIndexSubpartitionClause, TNode, TBuilder>(factory, ref indexSubpartitionClause);
            }

            public OraIndexSubpartitionClause.Builder GetIndexSubpartitionClauseBuilder()
            {
                // Uses the clause type's own Factory, so the child builder returned is an
                // OraIndexSubpartitionClause.Builder.
                return GetIndexSubpartitionClauseBuilder(OraIndexSubpartitionClause.Factory);
            }

            public void SetIndexSubpartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIndexSubpartitionClause
            {
                // Installs an external builder for the clause. BuildImpl then builds that builder
                // instead of using any stored value.
                indexSubpartitionClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraIndexSubpartitionClause> GetIndexSubpartitionClauseSlot()
            {
                // The lambda returns the field by reference, so edits made through the proxy
                // change this builder's indexSubpartitionClause directly.
                return CreateMemberProxy<Builder, OraIndexSubpartitionClause>(this, (Builder m) => ref m.indexSubpartitionClause);
            }

            protected override OraOnPartitionedTableItemDescription BuildImpl()
            {
                // With an origin, the result is made through Origin.Copy together with the copy
                // tracker token. Both Option arguments are converted to nullables that always have
                // a value, so Copy takes the builder's choices rather than the origin's, even when
                // they are empty.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(segmentAttrOrIndexCompressionSequenceBuilder?.Build() ?? segmentAttrOrIndexCompressionSequence, (Option<OraUsableUnusableKeyword>)usableOrUnsable, trailingSegmentAttrOrIndexCompressionSequenceBuilder?.Build() ?? trailingSegmentAttrOrIndexCompressionSequence, Option.New(indexSubpartitionClause.Builder?.Build() ?? indexSubpartitionClause.Value), base.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a null sequence makes MemberValidation throw
                    // ArgumentNullException. That exception is caught here and replaced with the
                    // one from GetMissingMemberException.
                    return OraEmit.Instance.OnPartitionedTableItemDescription(segmentAttrOrIndexCompressionSequenceBuilder?.Build() ?? segmentAttrOrIndexCompressionSequence, usableOrUnsable, trailingSegmentAttrOrIndexCompressionSequenceBuilder?.Build() ?? trailingSegmentAttrOrIndexCompressionSequence, indexSubpartitionClause.Builder?.Build() ?? indexSubpartitionClause.Value);
                }
                catch (ArgumentNullException origin)
                {
                    throw GetMissingMemberException(origin);
                }
            }
        }
    }
}
