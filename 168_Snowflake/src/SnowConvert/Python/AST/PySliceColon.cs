/*
 * Represents a slice that contains a colon, with an optional expression before it, an optional
 * expression after it, and an optional trailing colon expression. Only the Colon is required, and
 * the constructors check it before they set any field. Child order is the same everywhere:
 * expression 1, colon, expression 2, colon expression. GetSlot, the serializer and Replace all
 * rely on that order. Copy and the Builder can change only the three optional parts, and every new
 * node comes from PyEmit.Instance. The Builder keeps each optional part as a member slot that
 * holds either a value or a child builder, and it reaches those slots through shared accessors
 * that return them by reference.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Slice node with a colon.
    /// </summary>
    public class PySliceColon
        : PySlice
    {
        /// <summary>
        /// Returns the name of the first expression; the null-conditional gives null when that
        /// expression's value is null.
        /// </summary>
        public override string GetName() => this.Expr1.Value?.GetName();


        /// <summary>
        /// The three Option fields may be empty; only Colon is checked for null.
        /// </summary>
        public readonly Option<PyExpr> Expr1;
        public readonly PyPunctuator Colon;
        public readonly Option<PyExpr> Expr2;
        public readonly Option<PyColonExpr> ColonExpr;
        public new const string NodeName = "SliceColon";


        /// <summary>
        /// Checks only the Colon; the optional parts are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator colon)
        {
            string memberName = null
                ?? (colon == null ? "Colon" : null)
            ;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "PySliceColon must not contain null members.");

            return true;
        }

        /// <summary>
        /// The condition never takes the default branch, because validation throws instead of
        /// returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySliceColon(Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr) : this(MemberValidation(colon) ? expr1 : default, colon, expr2, colonExpr, 0) { }

        [ExcludeFromCodeCoverage]
        internal PySliceColon(Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon) ? expr1 : default, colon, expr2, colonExpr) { }

        /// <summary>
        /// Used by the serializer without validation, so a null colon read from data would be
        /// stored as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySliceColon(Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr, int __filler)
            : base(0)
        {
            this.Expr1 = expr1;
            this.Colon = colon;
            this.Expr2 = expr2;
            this.ColonExpr = colonExpr;
        }

        [ExcludeFromCodeCoverage]
        protected PySliceColon(ref LocationInfo locationInfo, Option<PyExpr> expr1, PyPunctuator colon, Option<PyExpr> expr2, Option<PyColonExpr> colonExpr)
            : base(ref locationInfo, isError: false)
        {
            this.Expr1 = expr1;
            this.Colon = colon;
            this.Expr2 = expr2;
            this.ColonExpr = colonExpr;
        }

        /// <summary>
        /// Leaves all four fields unset; for location-only nodes built by subclasses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySliceColon(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySliceColon(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node whose four fields stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySliceColon(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySliceColon(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.SliceColon;

        /// <summary>
        /// Slot order 0 to 3 follows the field order, and SlotCount is 4; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Expr1.Fill(ref slot);
                case 1: return slot.Fill(this.Colon);
                case 2: return this.Expr2.Fill(ref slot);
                case 3: return this.ColonExpr.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Returned as this serializer's Key, distinct from the other node keys here.
        /// </summary>
        const long uniqueKey = 638309936253290370L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PySliceColon>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in the same order that CreateObject reads them back; changing
            /// one order without the other would mix up the fields.
            /// </summary>
            protected override void WriteChildren(PySliceColon node, SerializerContext ctx)
            {
                node.Expr1.Serialize(ctx);
                ctx.Write(node.Colon);
                node.Expr2.Serialize(ctx);
                node.ColonExpr.Serialize(ctx);
            }

            /// <summary>
            /// Reads the colon as a general node and casts it to PyPunctuator.
            /// </summary>
            protected override PySliceColon CreateObject(SerializerContext ctx) => new PySliceColon(
                Option<PyExpr>.Read(ctx),
                (PyPunctuator)ctx.Read(),
                Option<PyExpr>.Read(ctx),
                Option<PyColonExpr>.Read(ctx),
                0
            );
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static PySliceColon.Factory421 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PySliceColon, Builder> Factory => 
            factory ?? (factory = new Factory421());

        /// <summary>
        /// Nullable Option parameters separate "keep the current part" (null) from "replace it",
        /// which also allows an empty Option that clears the part. The Colon is not a parameter, so
        /// a copy keeps the original colon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySliceColon Copy(
            Option<PyExpr>? expr1 = null,
            Option<PyExpr>? expr2 = null,
            Option<PyColonExpr>? colonExpr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var obj = PyEmit.Instance.CreateSliceColon(
                expr1.HasValue ? expr1.Value : this.Expr1,
                this.Colon,
                expr2.HasValue ? expr2.Value : this.Expr2,
                colonExpr.HasValue ? colonExpr.Value : this.ColonExpr
            );
            // Records the new node as a copy, using the given token source.
            TrackCopy(obj, trackerTokenSource);
            return obj;
        }

        /// <returns>
        /// A new instance of the class containing the substituted nodes.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this also passes the Colon through the context, so a replacement can
            // swap the punctuator.
            return PyEmit.Instance.CreateSliceColon(
                ctx.Apply(this.Expr1),
                ctx.Apply(this.Colon),
                ctx.Apply(this.Expr2),
                ctx.Apply(this.ColonExpr)
            );
        }
        [ExcludeFromCodeCoverage]
        private class Factory421 : Factory<PySliceColon, PySliceColon.Builder>
        {
            protected override PySliceColon CreateErrorNode(ref LocationInfo location)
            {
                return new PySliceColon(ref location);
            }

            protected override PySliceColon CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySliceColon(text);
            }

            public override PySliceColon.Builder CreateBuilder(PySliceColon node)
            {
                return new PySliceColon.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySliceColon>
        {
            /// <summary>
            /// There are member slots only for the optional parts; the Colon is not stored in the
            /// builder.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<PyExpr> expr1;
            Zenletia.Common.AST.BaseBuilder.Member<PyExpr> expr2;
            Zenletia.Common.AST.BaseBuilder.Member<PyColonExpr> colonExpr;

            /// <summary>
            /// Copies only the parts that are present, so absent parts stay empty in the builder.
            /// </summary>
            public Builder(PySliceColon origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Expr1.HasValue) this.expr1.Value = origin.Expr1.Value;
                    if (origin.Expr2.HasValue) this.expr2.Value = origin.Expr2.Value;
                    if (origin.ColonExpr.HasValue) this.colonExpr.Value = origin.ColonExpr.Value;
                }
            }

            public override int TypeId => PyConstants.SliceColon;

            public PyExpr Expr1
            {
                get => expr1.Value;
                // Setting the value goes through the member slot, which records the change on this
                // builder.
                set => expr1.SetValue(value, this);
            }
            /// <summary>
            /// Hands back a typed child builder for Expr1 through the base GetBuilder, which works
            /// on the slot by reference.
            /// </summary>
            public TBuilder GetExpr1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr1);
            public void SetExpr1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr =>
                expr1.SetBuilder(builder, this);
            /// <summary>
            /// The accessor is kept in a static field that every Builder shares and is created on
            /// the first call; the proxy then reads and writes this builder's slot through it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PyExpr> GetExpr1Slot()
            {
                return CreateMemberProxy<Builder, PyExpr>(
                    this,
                    MemberAccessors.Expr1Accessor ?? (MemberAccessors.Expr1Accessor = new BaseBuilder.MemberAccessor<PyExpr, Builder>(MemberAccessors.Instance.GetExpr1))
                );
            }
            public PyExpr Expr2
            {
                get => expr2.Value;
                set => expr2.SetValue(value, this);
            }
            public TBuilder GetExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr2);
            public void SetExpr2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr =>
                expr2.SetBuilder(builder, this);
            public Zenletia.Common.AST.MemberProxy<PyExpr> GetExpr2Slot()
            {
                return CreateMemberProxy<Builder, PyExpr>(
                    this,
                    MemberAccessors.Expr2Accessor ?? (MemberAccessors.Expr2Accessor = new BaseBuilder.MemberAccessor<PyExpr, Builder>(MemberAccessors.Instance.GetExpr2))
                );
            }
            public PyColonExpr ColonExpr
            {
                get => colonExpr.Value;
                set => colonExpr.SetValue(value, this);
            }
            public TBuilder GetColonExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyColonExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyColonExpr, TNode, TBuilder>(factory, ref this.colonExpr);
            public void SetColonExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyColonExpr =>
                colonExpr.SetBuilder(builder, this);
            public Zenletia.Common.AST.MemberProxy<PyColonExpr> GetColonExprSlot()
            {
                return CreateMemberProxy<Builder, PyColonExpr>(
                    this,
                    MemberAccessors.ColonExprAccessor ?? (MemberAccessors.ColonExprAccessor = new BaseBuilder.MemberAccessor<PyColonExpr, Builder>(MemberAccessors.Instance.GetColonExpr))
                );
            }
            /// <summary>
            /// For each part, a child builder's result is preferred over the stored value. With an
            /// origin the node is copied, so the origin's Colon is kept.
            /// </summary>
            protected override PySliceColon BuildImpl() =>
                this.Origin != null
                    ? this.Origin.Copy(
                        expr1: ((IBuilder<PyExpr>)expr1.Builder)?.Build() ?? expr1.Value,
                        expr2: ((IBuilder<PyExpr>)expr2.Builder)?.Build() ?? expr2.Value,
                        colonExpr: ((IBuilder<PyColonExpr>)colonExpr.Builder)?.Build() ?? colonExpr.Value,
                        trackerTokenSource: this.CopyTrackerToken
                    )
                    : BuildImplHelper();

            /// <summary>
            /// The emitter receives the three optional parts and this builder's Comments, with no
            /// colon argument. An ArgumentNullException from it is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            PySliceColon BuildImplHelper()
            {
                try
                {
                    return PyEmit.Instance.SliceColon(
                        ((IBuilder<PyExpr>)expr1.Builder)?.Build() ?? expr1.Value,
                        ((IBuilder<PyExpr>)expr2.Builder)?.Build() ?? expr2.Value,
                        ((IBuilder<PyColonExpr>)colonExpr.Builder)?.Build() ?? colonExpr.Value,
                      this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// Returns references to the builder's private slots, so that accessors and proxies
            /// change the slot in place rather than a copy of it.
            /// </summary>
            [Serializable]
            internal sealed class MemberAccessors
            {
                public static BaseBuilder.MemberAccessor<PyExpr, Builder> Expr1Accessor;
                public static BaseBuilder.MemberAccessor<PyExpr, Builder> Expr2Accessor;
                public static BaseBuilder.MemberAccessor<PyColonExpr, Builder> ColonExprAccessor;
                /// <summary>
                /// Shared instance whose methods back the cached accessors above.
                /// </summary>
                public static readonly MemberAccessors Instance = new MemberAccessors();

                internal ref Zenletia.Common.AST.BaseBuilder.Member<PyExpr> GetExpr1(Builder builder) => ref builder.expr1;

                internal ref Zenletia.Common.AST.BaseBuilder.Member<PyExpr> GetExpr2(Builder builder) => ref builder.expr2;

                internal ref Zenletia.Common.AST.BaseBuilder.Member<PyColonExpr> GetColonExpr(Builder builder) => ref builder.colonExpr;
            }
        }
    }
}
