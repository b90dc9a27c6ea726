/*
 * Models an EACH clause with a literal range size as a syntax node holding a keyword and a literal
 * expression. Validating constructors reject null members, while error constructors leave them
 * unset. New nodes come from TdEmit through Copy, Replace or the Builder, and the nested
 * Serializer writes and reads the two children in the same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Runtime.CompilerServices;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdEachRangeSize : TdCompound
    {
        public const string NodeName = "EachRangeSize";



        /// <summary>
        /// Reused unchanged by Copy and not editable through the Builder; only Replace can
        /// substitute it.
        /// </summary>
        public readonly SqlKeyword Each;
        /// <see cref="SqlLiteralExpr"/>
        public readonly SqlLiteralExpr RangeSize;


        /// <summary>
        /// Null checks run in the constructor-initializer argument, before the base constructor.
        /// The ternary always passes each on, because MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEachRangeSize(SqlKeyword each, SqlLiteralExpr rangeSize) : this(MemberValidation(each, rangeSize) ? each : null, rangeSize, 0) { } 

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword each, SqlLiteralExpr rangeSize)
        {
            // Each is checked before RangeSize, so when both are null the exception names "Each".
            string message = each == null ? "Each" : rangeSize == null ? "RangeSize" : null;
            if (message != null) throw new System.ArgumentNullException(message, "TdEachRangeSize must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this unchecked constructor from the validating
        /// overload; the serializer uses it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEachRangeSize(SqlKeyword each, SqlLiteralExpr rangeSize, int __filler) : base(0)
        {
            this.Each = each;
            this.RangeSize = rangeSize;
        }

        [ExcludeFromCodeCoverage]
        internal TdEachRangeSize(SqlKeyword each, SqlLiteralExpr rangeSize, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(each, rangeSize) ? each : null, rangeSize) { }

        [ExcludeFromCodeCoverage]
        protected TdEachRangeSize(ref LocationInfo locationInfo, SqlKeyword each, SqlLiteralExpr rangeSize) : base(ref locationInfo, false)
        {
            this.Each = each;
            this.RangeSize = rangeSize;
        }

        /// <summary>
        /// Error constructors assign no members, so Each and RangeSize stay null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEachRangeSize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdEachRangeSize(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdEachRangeSize(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdEachRangeSize(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.EachRangeSize;

        /// <summary>
        /// Index 0 is Each and 1 is RangeSize, matching SlotCount of 2; index 2 or above throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Each);
                case 1: return slot.Fill(RangeSize);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEachRangeSize, TdEachRangeSize.Builder>
        {
            protected override TdEachRangeSize CreateErrorNode(ref LocationInfo location)
            {
                return new TdEachRangeSize(ref location);
            }

            protected override TdEachRangeSize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEachRangeSize(text);
            }

            public override TdEachRangeSize.Builder CreateBuilder(TdEachRangeSize node)
            {
                return new TdEachRangeSize.Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdEachRangeSize, TdEachRangeSize.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        /// <summary>
        /// Passing null keeps the current RangeSize, and Each is always carried over. TrackCopy
        /// records the new node as a copy of this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdEachRangeSize Copy(SqlLiteralExpr rangeSize = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdEachRangeSize ret = TdEmit.Instance.CreateEachRangeSize(this.Each, rangeSize ?? this.RangeSize);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Both children pass through the replacer context, and a new node is built from whatever
        /// it returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdEmit.Instance.CreateEachRangeSize(ctx.Apply(this.Each), ctx.Apply(this.RangeSize));

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by the fixed uniqueKey
        /// constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdEachRangeSize>
        {

            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written as Each and then RangeSize; CreateObject must read and cast
            /// them in this same order.
            /// </summary>
            protected override void WriteChildren(TdEachRangeSize node, SerializerContext ctx)
            {
                ctx.Write(node.Each);
                ctx.Write(node.RangeSize);
            }

            protected override TdEachRangeSize CreateObject(SerializerContext ctx)
            {
                return new TdEachRangeSize((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723624023535L;

        /// <summary>
        /// Only RangeSize is editable; a builder opened on an origin starts with that node's
        /// RangeSize.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEachRangeSize>
        {
            public Builder(TdEachRangeSize origin = null) : base(origin)
            {
                if (origin != null)
                {
                    rangeSize.Value = origin.RangeSize;
                }
            }

            public override int TypeId => TdConstants.EachRangeSize;

            /// <see cref="SqlLiteralExpr"/>
            public SqlLiteralExpr RangeSize { get => rangeSize.Value; set => rangeSize.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RangeSize value can't be null."), this); }
            public TBuilder GetRangeSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref rangeSize); }
            public void SetRangeSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr => rangeSize.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda hands the proxy a reference to the rangeSize field, so edits
            /// through the proxy land in this builder.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetRangeSizeSlot() => CreateMemberProxy(this, static b => ref b.rangeSize);
            private Member<SqlLiteralExpr> rangeSize;


            /// <summary>
            /// With an origin, the builder copies it with the current RangeSize. Without one,
            /// TdEmit.EachRangeSize gets the range size and comments, and an ArgumentNullException
            /// for an unset member becomes the builder's missing-member exception.
            /// </summary>
            protected override TdEachRangeSize BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(this.rangeSize.GetValue(), CopyTrackerToken);
                }
                else try
                {
                    return TdEmit.Instance.EachRangeSize(this.rangeSize.GetValue(), Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }



        }
    }
}
