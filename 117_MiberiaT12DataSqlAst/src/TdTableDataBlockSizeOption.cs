/*
 * Builds and holds an immutable syntax-tree node for a table data block size option: a keyword, an
 * assignment operator, a literal size and an optional size measure. The validating constructors
 * require the first three members and throw ArgumentNullException if one is null; the measure is
 * wrapped in Option and may be absent. GetSlot, WriteChildren and CreateObject all use the same
 * four-member order. Copy, Replace and the Builder create new nodes through TdEmit.Instance, and
 * the Builder edits only the block size and the measure.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class TdTableDataBlockSizeOption : TdTableOption
    {
        public readonly TdKeyword DataBlockSize;
        public readonly SqlOperator Assign;
        public readonly SqlLiteralExpr BlockSize;
        /// <summary>
        /// Optional member; an empty Option means no measure was given.
        /// </summary>
        public readonly Option<TdDataBlockSizeMeasure> SizeMeasure;

        /// <summary>
        /// MemberValidation returns true or throws, so the ternary always forwards dataBlockSize
        /// unchanged; sizeMeasure is not checked because it is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTableDataBlockSizeOption(TdKeyword dataBlockSize, SqlOperator assign, SqlLiteralExpr blockSize, Option<TdDataBlockSizeMeasure> sizeMeasure)
            : this(MemberValidation(dataBlockSize, assign, blockSize) ? dataBlockSize : null, assign, blockSize, sizeMeasure, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword dataBlockSize, SqlOperator assign, SqlLiteralExpr blockSize)
        {
            // Reports the first null member in declaration order, so if both Assign and BlockSize
            // are null the exception names Assign.
            var nullArgument = dataBlockSize == null ? "DataBlockSize" :
                assign == null ? "Assign" :
                blockSize == null ? "BlockSize" : null;
            if (nullArgument != null)
                throw new ArgumentNullException(nullArgument, "TdTableDataBlockSizeOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the validating one; all four members
        /// are stored without checks, and the serializer uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeOption(TdKeyword dataBlockSize, SqlOperator assign, SqlLiteralExpr blockSize, Option<TdDataBlockSizeMeasure> sizeMeasure, int __filler)
            : base(0)
        {
            this.DataBlockSize = dataBlockSize;
            this.Assign = assign;
            this.BlockSize = blockSize;
            this.SizeMeasure = sizeMeasure;
        }

        /// <summary>
        /// Same validation as the four-argument constructor, with the source location passed to the
        /// base and isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTableDataBlockSizeOption(TdKeyword dataBlockSize, SqlOperator assign, SqlLiteralExpr blockSize, Option<TdDataBlockSizeMeasure> sizeMeasure, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataBlockSize, assign, blockSize) ? dataBlockSize : null, assign, blockSize, sizeMeasure) { }
        
        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeOption(ref LocationInfo locationInfo, TdKeyword dataBlockSize, SqlOperator assign, SqlLiteralExpr blockSize, Option<TdDataBlockSizeMeasure> sizeMeasure)
            : base(ref locationInfo, false)
        {
            this.DataBlockSize = dataBlockSize;
            this.Assign = assign;
            this.BlockSize = blockSize;
            this.SizeMeasure = sizeMeasure;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdTableDataBlockSizeOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructors pass raw text or isError true and assign no member, so the three
        /// references stay null and SizeMeasure keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTableDataBlockSizeOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdTableDataBlockSizeOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TableDataBlockSizeOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 to 2 are the required members; slot 3 is delegated to SizeMeasure.Fill, so
            // the Option decides how an absent measure fills the slot. Any index past 3 throws,
            // matching SlotCount 4.
            switch (index)
            {
            case 0: return slot.Fill(this.DataBlockSize);
            case 1: return slot.Fill(this.Assign);
            case 2: return slot.Fill(this.BlockSize);
            case 3: return SizeMeasure.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTableDataBlockSizeOption, Builder>
        {
            protected override TdTableDataBlockSizeOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdTableDataBlockSizeOption(ref location);
            }

            protected override TdTableDataBlockSizeOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTableDataBlockSizeOption(text);
            }

            public override Builder CreateBuilder(TdTableDataBlockSizeOption node)
            {
                return new Builder(node);
            }
        }

        public const string NodeName = "TableDataBlockSizeOption";
        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdTableDataBlockSizeOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The null defaults mean keep the current value: passing only blockSize keeps SizeMeasure,
        /// and passing a sizeMeasure Option replaces it. DataBlockSize and Assign always come from
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableDataBlockSizeOption Copy(SqlLiteralExpr blockSize = null, Option<TdDataBlockSizeMeasure>? sizeMeasure = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var instance = TdEmit.Instance.CreateTableDataBlockSizeOption(this.DataBlockSize, this.Assign, blockSize ?? this.BlockSize, sizeMeasure ?? this.SizeMeasure);
            TrackCopy(instance, trackerTokenSource);
            return instance;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, including the Option, passes through ctx.Apply before a new node is
            // built.
            return TdEmit.Instance.CreateTableDataBlockSizeOption(ctx.Apply(this.DataBlockSize), ctx.Apply(this.Assign), ctx.Apply(this.BlockSize), ctx.Apply(this.SizeMeasure));
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723624202697L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdTableDataBlockSizeOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The three required members are written in slot order, then the Option serializes
            /// itself. CreateObject must read in exactly this order, with Option.Read last.
            /// </summary>
            protected override void WriteChildren(TdTableDataBlockSizeOption node, SerializerContext ctx)
            {
                ctx.Write(node.DataBlockSize);
                ctx.Write(node.Assign);
                ctx.Write(node.BlockSize);
                node.SizeMeasure.Serialize(ctx);
            }

            protected override TdTableDataBlockSizeOption CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node skips
                // MemberValidation.
                return new TdTableDataBlockSizeOption((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<TdDataBlockSizeMeasure>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdTableDataBlockSizeOption>
        {
            /// <summary>
            /// Only these two members are editable; the keyword and the operator are taken from the
            /// origin or supplied by the emitter.
            /// </summary>
            private Member<SqlLiteralExpr> blockSize;
            private Member<TdDataBlockSizeMeasure> sizeMeasure;

            public Builder(TdTableDataBlockSizeOption origin = null): base(origin)
            {
                // The measure is copied only when the origin has one, so an origin without a
                // measure leaves this member unset.
                if (origin != null)
                {
                    this.blockSize.Value = origin.BlockSize;
                    if (origin.SizeMeasure.HasValue)
                        this.sizeMeasure.Value = origin.SizeMeasure.Value;
                }
            }

            public override int TypeId => TdConstants.TableDataBlockSizeOption;

            public SqlLiteralExpr BlockSize
            {
                get => this.blockSize.Value;
                // Null is rejected for the required size, unlike the SizeMeasure setter below,
                // which accepts null because the member is optional.
                set => this.blockSize.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BlockSize value can't be null."), this);
            }
            public TBuilder GetBlockSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.blockSize);
            }

            public void SetBlockSizeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                this.blockSize.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetBlockSizeSlot()
            {
                return CreateMemberProxy(this, b => ref b.blockSize);
            }
            public TdDataBlockSizeMeasure SizeMeasure
            {
                get => this.sizeMeasure.Value;
                set => this.sizeMeasure.SetValue(value, this);
            }
            public TBuilder GetSizeMeasureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdDataBlockSizeMeasure where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.sizeMeasure);
            }

            public void SetSizeMeasureBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdDataBlockSizeMeasure
            {
                this.sizeMeasure.SetBuilder(builder, this);
            }

            public MemberProxy<TdDataBlockSizeMeasure> GetSizeMeasureSlot()
            {
                return CreateMemberProxy(this, b => ref b.sizeMeasure);
            }

            /// <summary>
            /// A measure sub-builder takes precedence over a directly set measure value. With an
            /// origin, the result is wrapped by Option.New and passed to Copy; that argument is not
            /// null, so the builder's measure replaces the origin's instead of falling back to it.
            /// </summary>
            protected override TdTableDataBlockSizeOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.blockSize.GetValue(), Option.New(sizeMeasure.Builder?.Build() ?? sizeMeasure.Value), this.CopyTrackerToken);
                try
                {
                    // Without an origin, the emitter receives the block size, the measure and
                    // Comments. An ArgumentNullException, such as from an unset block size, is
                    // rethrown as the builder's missing-member exception.
                    return TdEmit.Instance.TableDataBlockSizeOption(this.blockSize.GetValue(), sizeMeasure.Builder?.Build() ?? sizeMeasure.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
