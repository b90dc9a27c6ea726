/*
 * Models a Python raise expression as an immutable tree node with a required expression and an
 * optional from-clause. The internal constructors reject a null Expr before chaining to protected
 * constructors that only assign fields, while the remaining constructors create error or
 * text-based nodes for the nested factory. GetSlot, Copy and Replace give generic code access to
 * the two members and a way to rebuild the node through PyEmit. The Serializer writes Expr and
 * then FromExpr and reads them back in that same order, and the Builder produces a new node either
 * by copying an origin or by calling PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyRaiseExpr : PyCompound
    {
        public new const string NodeName = "RaiseExpr";

        private static Factory519 factory;

        private const long uniqueKey = 638309936253390290L;

        /// <summary>
        /// The name comes from the from-clause, not from Expr, and the null-conditional call covers
        /// a missing value.
        /// </summary>
        public override string GetName()
        {
            return FromExpr.Value?.GetName();
        }

        [ExcludeFromCodeCoverage]
        internal PyRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr)
            : this(MemberValidation(expr) ? expr : null, fromExpr, 0)
        {
        }

        /// <summary>
        /// Only Expr is checked, because FromExpr is an Option. Returning true lets the check run
        /// inside the constructor initializers that follow.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr expr)
        {
            var __target = expr == null    ? "Expr"   : string.Empty;
            if (__target != string.Empty)
            {
                throw new ArgumentNullException(__target, "PyRaiseExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter separates this constructor from the validating internal one
        /// with the same member list; the serializer uses it to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr, int __filler)
            : base(0)
        {
            Expr = expr;
            FromExpr = fromExpr;
        }
        [ExcludeFromCodeCoverage]
        internal PyRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr) ? expr : null, fromExpr)
        {
        }

        /// <summary>
        /// Attaches the given location and creates a node that is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyRaiseExpr(ref LocationInfo locationInfo, PyExpr expr, Option<PyFromExpr> fromExpr)
            : base(ref locationInfo, false)
        {
            Expr = expr;
            FromExpr = fromExpr;
        }

        /// <summary>
        /// Assigns no members, so Expr stays null on nodes built this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyRaiseExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected internal PyRaiseExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error; Factory519 uses it for error nodes created from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyRaiseExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyRaiseExpr(PlainAtom node)
            : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.RaiseExpr;

        /// <summary>
        /// Slot 0 is Expr and slot 1 is FromExpr, matching SlotCount; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Expr);
                case 1: return FromExpr.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        public readonly PyExpr Expr;
        public readonly Option<PyFromExpr> FromExpr;

        [ExcludeFromCodeCoverage]
        public static Factory<PyRaiseExpr, Builder> Factory { get { return factory ??= new Factory519(); } }

        /// <summary>
        /// A null expr keeps the current Expr. Passing a FromExpr option, even an empty one,
        /// replaces the current clause, so an empty option drops it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyRaiseExpr
        Copy(PyExpr expr = null, Option<PyFromExpr>? fromExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = PyEmit.Instance.CreateRaiseExpr(
                expr is object ? expr : Expr, fromExpr.HasValue ? fromExpr.Value : FromExpr)
            ;
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Each member is passed through the context before the raise expression is rebuilt, so
        /// replacements made inside Expr or FromExpr reach the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateRaiseExpr(
            ctx.Apply(Expr),
            ctx.Apply(FromExpr));
        }

        [ExcludeFromCodeCoverage]
        private class Factory519 : Factory<PyRaiseExpr, Builder>
        {
            protected override PyRaiseExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyRaiseExpr(ref location);
            }

            protected override PyRaiseExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyRaiseExpr(text);
            }

            public override Builder CreateBuilder(PyRaiseExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyRaiseExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Expr is written first and FromExpr second; CreateObject must read them in this
            /// order.
            /// </summary>
            protected override void WriteChildren(PyRaiseExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                node.FromExpr.Serialize(ctx);
            }

            /// <summary>
            /// Uses the protected filler constructor, so a deserialized node is not null-checked.
            /// </summary>
            protected override PyRaiseExpr CreateObject(SerializerContext ctx)
            {
                return new PyRaiseExpr(
                (PyExpr)ctx.Read(),
                Option<PyFromExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyRaiseExpr>
        {
            private Member<PyExpr> expr;
            /// <summary>
            /// Stays unset when the origin has no from-clause, which BuildImpl turns into an absent
            /// clause.
            /// </summary>
            private Member<PyFromExpr> fromExpr;

            public Builder(PyRaiseExpr origin = null) : base(origin)
            {
                if (origin is object)
                {
                    expr.Value = origin.Expr;
                    if (origin.FromExpr.HasValue)
                        fromExpr.Value = origin.FromExpr.Value;
                }
            }

            public override int TypeId => PyConstants.RaiseExpr;

            /// <summary>
            /// Unlike the origin-based path, the setter always rejects null, whether or not an
            /// origin exists.
            /// </summary>
            public PyExpr Expr {
                get { return this.expr.Value; }
                set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr {
                expr.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy refers to the expr field by reference, so writes through it update this
            /// builder.
            /// </summary>
            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, PyExpr>(this, builder => ref builder.expr);
            }
            public PyFromExpr FromExpr {
                get { return this.fromExpr.Value; }
                set { this.fromExpr.SetValue(value, this); }
            }
            public TBuilder GetFromExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFromExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<PyFromExpr, TNode, TBuilder>(factory, ref fromExpr);
            }
            public void SetFromExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFromExpr {
                fromExpr.SetBuilder(builder, this);
            }
            public MemberProxy<PyFromExpr> GetFromExprSlot()
            {
                return CreateMemberProxy<Builder, PyFromExpr>(this, builder => ref builder.fromExpr);
            }

            /// <summary>
            /// With an origin, Copy merges the builder values with the origin's members. Without
            /// one, PyEmit builds the node, using a nested FromExpr builder in preference to a
            /// directly set value; a null-member failure becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override PyRaiseExpr BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(
                    expr.GetValue(), fromExpr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.RaiseExpr(
                    expr.GetValue(), (((IBuilder<PyFromExpr>)fromExpr.Builder)?.Build() ?? fromExpr.Value));
                }
                catch (ArgumentNullException __ex)
                {
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
