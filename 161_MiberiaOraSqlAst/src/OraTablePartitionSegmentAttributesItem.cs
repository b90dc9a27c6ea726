/*
 * Defines a table partition description item whose one child is a segment attributes clause, built
 * as a syntax tree node. Validating internal constructors refuse a null child and then hand off to
 * protected constructors that only store it. The error constructors take a location or raw text
 * and leave the child unset. Tree walks see the child as slot 0, and Copy and Replace make new
 * nodes through OraEmit. The exported Serializer writes and reads the child in the same order. The
 * Builder can take the child either as a finished value or as a nested builder, and it prefers the
 * builder when it builds.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraTablePartitionSegmentAttributesItem : OraTablePartitionDescriptionItem
    {
        /// <summary>
        /// The sole child. It is non-null on nodes from the validating constructors and null on
        /// error nodes, because their constructors never set it.
        /// </summary>
        public readonly OraSegmentAttributesClause    SegmentAttributesClause;
        public const string         NodeName = "TablePartitionSegmentAttributesItem";
        

        /// <summary>
        /// Backing field for Factory, filled on the first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723778934701L;
        

        /// <summary>
        /// The conditional always yields segmentAttributesClause, because MemberValidation throws
        /// instead of returning false. The trailing 0 picks the overload that stores the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTablePartitionSegmentAttributesItem(OraSegmentAttributesClause segmentAttributesClause)
            : this((MemberValidation(segmentAttributesClause)) ? segmentAttributesClause : null, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraSegmentAttributesClause segmentAttributesClause)
        {
            string __MemberValidation = segmentAttributesClause == null ? "SegmentAttributesClause" : null;
            if (__MemberValidation != null)
                throw new System.ArgumentNullException(__MemberValidation, "OraTablePartitionSegmentAttributesItem must not contain null members.");
            return true;
        }


        [ExcludeFromCodeCoverage]
        protected OraTablePartitionSegmentAttributesItem(OraSegmentAttributesClause segmentAttributesClause, int __filler) : base(0)
        {
            SegmentAttributesClause    =    segmentAttributesClause;
            
        }


        /// <summary>
        /// Checks for null as the first constructor does, keeps the source location, and reaches
        /// the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal  OraTablePartitionSegmentAttributesItem(OraSegmentAttributesClause segmentAttributesClause, ref LocationInfo locationInfo)
            : this(ref  locationInfo, (MemberValidation(segmentAttributesClause)) ?segmentAttributesClause:null)
        {

        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionSegmentAttributesItem(ref LocationInfo locationInfo, OraSegmentAttributesClause segmentAttributesClause) :
            base(ref locationInfo, false)
        {
            SegmentAttributesClause    =    segmentAttributesClause;
            
        }

        /// <summary>
        /// Lets a subclass pick the base error flag itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionSegmentAttributesItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error constructor, called by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionSegmentAttributesItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as isError, so the node is always an error node. NodeFactory uses it for
        /// location-only errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTablePartitionSegmentAttributesItem(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionSegmentAttributesItem(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.TablePartitionSegmentAttributesItem;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(SegmentAttributesClause);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Creates the NodeFactory when first read and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraTablePartitionSegmentAttributesItem, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraTablePartitionSegmentAttributesItem Copy(
            Sequence<SqlClause> items = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateTablePartitionSegmentAttributesItem(SegmentAttributesClause.Copy(items, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            OraEmit.Instance.CreateTablePartitionSegmentAttributesItem(ctx.Apply(SegmentAttributesClause));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionSegmentAttributesItem, Builder>
        {
            protected override OraTablePartitionSegmentAttributesItem CreateErrorNode(ref LocationInfo location) =>
                new OraTablePartitionSegmentAttributesItem(ref location);

            protected override OraTablePartitionSegmentAttributesItem CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraTablePartitionSegmentAttributesItem(text);

            public override Builder CreateBuilder(OraTablePartitionSegmentAttributesItem node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTablePartitionSegmentAttributesItem>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraTablePartitionSegmentAttributesItem node, SerializerContext ctx)
            {
                ctx.Write(node.SegmentAttributesClause);
            }

            protected override OraTablePartitionSegmentAttributesItem CreateObject(SerializerContext ctx) => new OraTablePartitionSegmentAttributesItem((OraSegmentAttributesClause)ctx.Read(), 0);
            
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraTablePartitionSegmentAttributesItem>
        {
            private Member<OraSegmentAttributesClause> segmentAttributesClause;

            public Builder(OraTablePartitionSegmentAttributesItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    segmentAttributesClause.Value = origin.SegmentAttributesClause;

                }
            }

            public override int TypeId => OraConstants.TablePartitionSegmentAttributesItem;

            public OraSegmentAttributesClause SegmentAttributesClause
            {
                get => segmentAttributesClause.Value;
                // Rejects null with ArgumentNullException before the member is updated.
                set => segmentAttributesClause.SetValue(value ?? throw new System.ArgumentNullException(
                                nameof(value), $"SegmentAttributesClause value can't be null."), this);
            }

            /// <summary>
            /// Returns a builder for the child, made by the supplied factory through the base
            /// GetBuilder on the segmentAttributesClause member.
            /// </summary>
            public TBuilder GetSegmentAttributesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraSegmentAttributesClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref segmentAttributesClause);

            /// <summary>
            /// Shortcut that uses OraSegmentAttributesClause.Factory as the factory, so the result
            /// is a plain OraSegmentAttributesClause.Builder.
            /// </summary>
            public OraSegmentAttributesClause.Builder GetSegmentAttributesClauseBuilder() =>
                GetSegmentAttributesClauseBuilder(OraSegmentAttributesClause.Factory);

            /// <summary>
            /// Attaches an existing child builder to the member.
            /// </summary>
            public void SetSegmentAttributesClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraSegmentAttributesClause =>
                segmentAttributesClause.SetBuilder(builder, this);

            /// <summary>
            /// Gives a proxy tied by reference to the segmentAttributesClause field, so writes
            /// through the proxy land in this builder.
            /// </summary>
            public MemberProxy<OraSegmentAttributesClause> GetSegmentAttributesClauseSlot() =>
                CreateMemberProxy(this, b => ref b.segmentAttributesClause);
                        
            protected override OraTablePartitionSegmentAttributesItem BuildImpl()
            {
                try
                {
                    return OraEmit.Instance.TablePartitionSegmentAttributesItem(
                        segmentAttributesClause.Builder?.Build() ?? segmentAttributesClause.Value
                        );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
