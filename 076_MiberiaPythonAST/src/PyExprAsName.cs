/*
 * Defines an immutable syntax node that pairs a required PyExpr with an optional PyAsName. The
 * internal constructors and the Builder's Expr setter reject a null Expr, and AsName stays an
 * Option. Copy and Replace create new nodes through PyEmit, the nested Serializer writes and reads
 * the two members in slot order, and the nested Builder collects values or sub-builders before
 * producing a node in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Python.AST
{
    public class PyExprAsName : PyCompound
    {
        /// <summary>
        /// Slot 0. The validating constructors guarantee it is non-null. The protected constructors
        /// and Serializer.CreateObject do not check it.
        /// </summary>
        public readonly PyExpr Expr;
        public readonly Option<PyAsName> AsName;

        public const string NodeName = @"ExprAsName";

        /// <summary>
        /// MemberValidation throws before the null branch of the ternary could ever be reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExprAsName(PyExpr expr, Option<PyAsName> asName)
            : this(MemberValidation(expr) ? expr : null, asName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyExpr expr)
        {
            string memberName;
            // Only Expr is checked, because AsName is an Option and may be empty.
            if (null != (memberName = null == expr ? "Expr" : null))
                throw new ArgumentNullException(memberName, @"PyExprAsName must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument only sets this overload apart from the validating internal one.
        /// The node is created without location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExprAsName(PyExpr expr, Option<PyAsName> asName, int __filler)
            : base(0)
        {
            Expr = expr;
            AsName = asName;
        }

        /// <summary>
        /// This is the validating path for a node with a location. The protected overload it calls
        /// passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExprAsName(PyExpr expr, Option<PyAsName> asName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr) ? expr : null, asName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExprAsName(ref LocationInfo locationInfo, PyExpr expr, Option<PyAsName> asName)
            : base(ref locationInfo, false)
        {
            Expr = expr;
            AsName = asName;
        }
        /// <summary>
        /// The constructors from here to the slot code leave the members at their defaults and
        /// produce error or text-only nodes, two of which NodeFactory uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExprAsName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyExprAsName(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyExprAsName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyExprAsName(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.ExprAsName; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Expr is a plain node and fills the slot directly, while AsName fills it through
                // its Option wrapper.
                case 0: return slot.Fill(Expr);
                case 1: return AsName.Fill(ref slot);
            }
            // Only indices 0 and 1 are valid, which matches SlotCount.
            throw new ArgumentException(@"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyExprAsName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 637792146868664854L;

        [ExcludeFromCodeCoverage]
        public PyExprAsName Copy(PyExpr expr = null, Option<PyAsName>? asName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr keeps the current Expr. A null asName keeps the current AsName, but a
            // supplied empty Option clears it.
            var result = PyEmit.Instance.CreateExprAsName(expr ?? Expr, asName.HasValue ? asName.Value : AsName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both members pass through the replacer context, and a fresh node is emitted.
            return PyEmit.Instance.CreateExprAsName(ctx.Apply(Expr), ctx.Apply(AsName));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyExprAsName, Builder>
        {
            protected override PyExprAsName CreateErrorNode(ref LocationInfo location)
            {
                return new PyExprAsName(ref location);
            }
            protected override PyExprAsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyExprAsName(text);
            }
            public override Builder CreateBuilder(PyExprAsName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyExprAsName>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PyExprAsName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                node.AsName.Serialize(ctx);
            }
            protected override PyExprAsName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The first value read is cast to PyExpr, which relies on WriteChildren having
                // written Expr before AsName. This constructor does no null validation.
                var result = new PyExprAsName((PyExpr)ctx.Read(), Option<PyAsName>.Read(ctx), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyExprAsName>
        {
            public Builder(PyExprAsName origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    // Expr is always copied from the origin. AsName is copied only when the origin
                    // has one.
                    expr.Value = origin.Expr;
                    if (origin.AsName.HasValue)
                        asName.Value = origin.AsName.Value;
                }
            }
            public override int TypeId
            {
                get { return PyConstants.ExprAsName; }
            }

            BaseBuilder.Member<PyExpr> expr;
            public PyExpr Expr
            {
                get { return expr.Value; }
                // A null value is rejected when it is assigned, instead of failing later in
                // BuildImpl.
                set { expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
            {
                expr.SetBuilder(builder, this);
            }
            public MemberProxy<PyExpr> GetExprSlot()
            {
                // The ref lambda gives the proxy direct access to the expr member, so writes
                // through it update this builder.
                return BaseBuilder.CreateMemberProxy(this, b => ref b.expr);
            }

            BaseBuilder.Member<PyAsName> asName;
            public PyAsName AsName
            {
                get { return asName.Value; }
                set { asName.SetValue(value, this); }
            }
            public TBuilder GetAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAsName 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref asName);
            }
            public void SetAsNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAsName
            {
                asName.SetBuilder(builder, this);
            }
            public MemberProxy<PyAsName> GetAsNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, b => ref b.asName);
            }
            protected override PyExprAsName BuildImpl()
            {
                // With an origin, Copy is used so the copy-tracking token is kept. Expr is read
                // through expr.GetValue(), while AsName explicitly prefers a pending sub-builder
                // over its stored value.
                if (null != Origin)
                    return Origin.Copy(expr.GetValue(), Option.New(asName.Builder != null ? asName.Builder.Build() : asName.Value), CopyTrackerToken);
                // PyEmit's ArgumentNullException for a missing Expr is converted into the
                // builder's missing-member exception.
                try { return PyEmit.Instance.ExprAsName(expr.GetValue(), asName.Builder != null ? asName.Builder.Build() : asName.Value); }
                catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
