/*
 * Models the expression CAST ( NULL AS type ) as an immutable syntax node with six children: the
 * CAST keyword, the opening parenthesis, the NULL keyword, the AS keyword, the data type and the
 * closing parenthesis. The validating constructors reject any null child, while the serializer and
 * the error-node constructors skip that check. GetSlot exposes the children as slots 0 to 5 in
 * source order, and the serializer writes and reads them in that same order. The nested Builder
 * can change only the data type: its BuildImpl either copies the origin with the new type or asks
 * TdsEmit to create the whole expression from the type and comments.
 */
using System;

namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.ComponentModel.Composition;

    /// <summary>
    /// TPT CAST (NULL AS type) expression
    /// </summary>
    public class TdsTptCastNull : TdsExpr, ITptAst
    {
        public const string NodeName = @"TptCastNull";


        /// <summary>
        /// MemberValidation runs inside the chained call's argument list, so a null child throws
        /// before any field is set. It either throws or returns true, so cast is always forwarded
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptCastNull(TdsKeyword cast, TdsPunctuator lpar, TdsKeyword @null, TdsKeyword @as, TdsDataType dataType, TdsPunctuator rpar)
            : this(MemberValidation(cast, lpar, @null, @as, dataType, rpar) ? cast : default, lpar, @null, @as, dataType, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword cast, TdsPunctuator lpar, TdsKeyword @null, TdsKeyword @as, TdsDataType dataType, TdsPunctuator rpar)
        {
            // Reports only the first null child in source order. For example, if lpar and dataType
            // are both null, the exception names "Lpar".
            var paramName = cast == null ? @"Cast" : lpar == null ? @"Lpar" : @null == null ? @"Null" : @as == null ? @"As" : dataType == null ? @"DataType" : rpar == null ? @"Rpar" : default;
            if (paramName != null)
                throw new ArgumentNullException(paramName, @"TdsTptCastNull must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the six children without checking them. The trailing int only separates this
        /// signature from the validating constructor, and the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCastNull(TdsKeyword cast, TdsPunctuator lpar, TdsKeyword @null, TdsKeyword @as, TdsDataType dataType, TdsPunctuator rpar, int __filler)
            : base(0)
        {
            this.Cast = cast;
            this.Lpar = lpar;
            this.Null = @null;
            this.As = @as;
            this.DataType = dataType;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validating variant that also records the source position from locationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptCastNull(TdsKeyword cast, TdsPunctuator lpar, TdsKeyword @null, TdsKeyword @as, TdsDataType dataType, TdsPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cast, lpar, @null, @as, dataType, rpar) ? cast : default, lpar, @null, @as, dataType, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TdsTptCastNull(ref LocationInfo locationInfo, TdsKeyword cast, TdsPunctuator lpar, TdsKeyword @null, TdsKeyword @as, TdsDataType dataType, TdsPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Cast = cast;
            this.Lpar = lpar;
            this.Null = @null;
            this.As = @as;
            this.DataType = dataType;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptCastNull(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptCastNull(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node that carries only a location, with all six children left null.
        /// NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCastNull(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        /// <summary>
        /// Wraps a single PlainAtom and assigns none of the six child fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCastNull(PlainAtom node) : base(node) { }

        #region Properties

        public readonly TdsKeyword Cast;
        public readonly TdsPunctuator Lpar;
        public readonly TdsKeyword Null;
        public readonly TdsKeyword As;
        public readonly TdsDataType DataType;
        public readonly TdsPunctuator Rpar;

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TptCastNull; } }
        #endregion


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Cast);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.Null);
                case 3: return slot.Fill(this.As);
                case 4: return slot.Fill(this.DataType);
                case 5: return slot.Fill(this.Rpar);
                // Valid indexes are 0 to 5, matching the SlotCount of 6.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        static Factory<TdsTptCastNull, Builder> factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptCastNull, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptCastNull, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override TdsTptCastNull CreateErrorNode(ref LocationInfo location) { return new TdsTptCastNull(ref location); }
            [ExcludeFromCodeCoverage]
            protected override TdsTptCastNull CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptCastNull(text); }
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TdsTptCastNull node) { return new Builder(node); }
        }


        ///<summary>
        ///  Returns a copy of this node with proposed changes
        ///  If a proposed change has no value (null), then the current node's value will be used instead
        ///</summary>
        [ExcludeFromCodeCoverage]
        public TdsTptCastNull Copy(TdsDataType dataType = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Only the data type can be replaced; the three keywords and both parentheses are
            // reused from this node. A null dataType keeps the current one, so Copy() with no
            // arguments rebuilds the node with the same children.
            var node = TdsEmit.Instance.CreateTptCastNull(this.Cast, this.Lpar, this.Null, this.As, dataType ?? this.DataType, this.Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the replacer over all six children in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateTptCastNull(ctx.Apply(this.Cast), ctx.Apply(this.Lpar), ctx.Apply(this.Null), ctx.Apply(this.As), ctx.Apply(this.DataType), ctx.Apply(this.Rpar)); }

        const long uniqueKey = 639276723739145849;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsTptCastNull>
        {
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdsTptCastNull node, SerializerContext ctx)
            {
                // The write order here must match the six Read calls in CreateObject, otherwise
                // each value read back would be cast to the wrong child type.
                ctx.Write(node.Cast);
                ctx.Write(node.Lpar);
                ctx.Write(node.Null);
                ctx.Write(node.As);
                ctx.Write(node.DataType);
                ctx.Write(node.Rpar);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptCastNull CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so no null check runs on the values
                // read back.
                return new TdsTptCastNull((TdsKeyword)ctx.Read(), (TdsPunctuator)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsDataType)ctx.Read(), (TdsPunctuator)ctx.Read(), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptCastNull>
        {
            public Builder(TdsTptCastNull origin = default) : base(origin)
            {
                // Only the data type is seeded from the origin; the builder never holds the other
                // tokens.
                if (origin != null)
                {
                    this.dataType.Value = origin.DataType;
                }
            }

            public override int TypeId { get { return TdsConstants.TptCastNull; } }

            #region Properties

            Member<TdsDataType> dataType;

            public TdsDataType DataType
            {
                get { return this.dataType.Value; }
                // Null is refused at assignment time, whether or not the builder has an origin.
                set { this.dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this); }
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference so GetBuilder works on this builder's own dataType
                // member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsDataType { this.dataType.SetBuilder(builder, this); }

            static MemberAccessor<TdsDataType, Builder> dataTypeAccessor;

            public MemberProxy<TdsDataType> GetDataTypeSlot()
            {
                // The accessor is created once and shared by all builders. Its lambda returns a
                // reference to the given builder's field, so the proxy acts on that builder's
                // member directly.
                return CreateMemberProxy(this, dataTypeAccessor ?? (dataTypeAccessor = new MemberAccessor<TdsDataType, Builder>((Builder builder) => ref builder.dataType)));
            }


            #endregion

            protected override TdsTptCastNull BuildImpl()
            {
                // With an origin, a null value from GetValue makes Copy keep the origin's data
                // type, so an untouched builder rebuilds the same expression.
                if (this.Origin != null)
                    return this.Origin.Copy((dataType.GetValue()), CopyTrackerToken);
                else
                    try
                    {
                        // Without an origin, the whole expression comes from TdsEmit given only
                        // the data type and the comments. Any ArgumentNullException it raises is
                        // rethrown as the builder's missing-member exception.
                        return TdsEmit.Instance.TptCastNull((dataType.GetValue()), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
            }
        }
    }
}
