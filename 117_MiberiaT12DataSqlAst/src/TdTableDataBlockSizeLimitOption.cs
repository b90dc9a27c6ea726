/*
 * Builds and holds an immutable syntax-tree node for a table option made of a data block size
 * limit and its keyword. The validating constructors throw ArgumentNullException if a member is
 * null, while the serializer uses a constructor with an extra int that skips that check. GetSlot
 * and SlotCount expose the two children in a fixed order, and WriteChildren and CreateObject
 * repeat that order. Copy, Replace and the Builder never change an existing node; each makes a new
 * one through TdEmit.Instance, and the Builder edits only the limit.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class TdTableDataBlockSizeLimitOption : TdTableOption
    {
        public readonly TdDataBlockSizeLimit Limit;
        public readonly TdKeyword DataBlockSize;

        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always forwards limit
        /// unchanged; it lets the check run before the chained constructor assigns anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTableDataBlockSizeLimitOption(TdDataBlockSizeLimit limit, TdKeyword dataBlockSize)
            : this(MemberValidation(limit, dataBlockSize) ? limit : null, dataBlockSize, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdDataBlockSizeLimit limit, TdKeyword dataBlockSize)
        {
            // Picks the first null member in declaration order, so when both are null the
            // exception names Limit.
            var nullArgument = limit == null ? "Limit" :
                dataBlockSize == null ? "DataBlockSize" : null;
            if (nullArgument != null)
                throw new ArgumentNullException(nullArgument, "TdTableDataBlockSizeLimitOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only makes this signature differ from the validating one; members are
        /// assigned without any null check, and the serializer relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeLimitOption(TdDataBlockSizeLimit limit, TdKeyword dataBlockSize, int __filler)
            : base(0)
        {
            this.Limit = limit;
            this.DataBlockSize = dataBlockSize;
        }

        /// <summary>
        /// Runs the same validation as the two-argument constructor, then passes the source
        /// location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTableDataBlockSizeLimitOption(TdDataBlockSizeLimit limit, TdKeyword dataBlockSize, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(limit, dataBlockSize) ? limit : null, dataBlockSize) { }
        
        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeLimitOption(ref LocationInfo locationInfo, TdDataBlockSizeLimit limit, TdKeyword dataBlockSize)
            : base(ref locationInfo, false)
        {
            this.Limit = limit;
            this.DataBlockSize = dataBlockSize;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeLimitOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdTableDataBlockSizeLimitOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructors pass raw text or isError true to the base and assign neither
        /// field, so Limit and DataBlockSize stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTableDataBlockSizeLimitOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeLimitOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TableDataBlockSizeLimitOption;

        /// <summary>
        /// Slot 0 is Limit and slot 1 is DataBlockSize, which matches SlotCount 2; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Limit);
            if (index == 1)
                return slot.Fill(this.DataBlockSize);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTableDataBlockSizeLimitOption, Builder>
        {
            protected override TdTableDataBlockSizeLimitOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdTableDataBlockSizeLimitOption(ref location);
            }

            protected override TdTableDataBlockSizeLimitOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTableDataBlockSizeLimitOption(text);
            }

            public override Builder CreateBuilder(TdTableDataBlockSizeLimitOption node)
            {
                return new Builder(node);
            }
        }

        public const string NodeName = "TableDataBlockSizeLimitOption";
        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdTableDataBlockSizeLimitOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null limit keeps the current Limit; DataBlockSize cannot be replaced here and is
        /// always taken from this node before the new instance and trackerTokenSource go to
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableDataBlockSizeLimitOption Copy(TdDataBlockSizeLimit limit = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var instance = TdEmit.Instance.CreateTableDataBlockSizeLimitOption(limit ?? this.Limit, this.DataBlockSize);
            TrackCopy(instance, trackerTokenSource);
            return instance;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply and a new node is built from the results,
            // even if neither child changed.
            return TdEmit.Instance.CreateTableDataBlockSizeLimitOption(ctx.Apply(this.Limit), ctx.Apply(this.DataBlockSize));
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624201443L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdTableDataBlockSizeLimitOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in that same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdTableDataBlockSizeLimitOption node, SerializerContext ctx)
            {
                ctx.Write(node.Limit);
                ctx.Write(node.DataBlockSize);
            }

            protected override TdTableDataBlockSizeLimitOption CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members bypass MemberValidation.
                return new TdTableDataBlockSizeLimitOption((TdDataBlockSizeLimit)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdTableDataBlockSizeLimitOption>
        {
            /// <summary>
            /// Only the limit is tracked; DataBlockSize is not a builder member.
            /// </summary>
            private Member<TdDataBlockSizeLimit> limit;

            public Builder(TdTableDataBlockSizeLimitOption origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.limit.Value = origin.Limit;
                }
            }

            public override int TypeId => TdConstants.TableDataBlockSizeLimitOption;

            public TdDataBlockSizeLimit Limit
            {
                get => this.limit.Value;
                // Null is rejected here, unlike an unset member, which surfaces only when
                // BuildImpl runs.
                set => this.limit.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Limit value can't be null."), this);
            }
            public TBuilder GetLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdDataBlockSizeLimit where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.limit);
            }

            public void SetLimitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdDataBlockSizeLimit
            {
                this.limit.SetBuilder(builder, this);
            }

            public MemberProxy<TdDataBlockSizeLimit> GetLimitSlot()
            {
                return CreateMemberProxy(this, b => ref b.limit);
            }

            /// <summary>
            /// With an origin, the node is copied with the builder's limit, so the origin's keyword
            /// is reused. Without one, the emitter builds a fresh node from the limit and Comments.
            /// An ArgumentNullException there, such as from an unset limit, is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdTableDataBlockSizeLimitOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.limit.GetValue(), this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.TableDataBlockSizeLimitOption(this.limit.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
