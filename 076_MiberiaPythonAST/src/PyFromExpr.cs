/*
 * Defines a syntax node that pairs a "from" keyword with an expression, along with the factory,
 * serializer and builder that produce it. The validating constructors reject null children before
 * any base construction runs. The serializer uses a constructor that skips those checks, and the
 * error-node constructors carry no children at all. Tree walkers reach both children by index
 * through GetSlot. Copy and Replace build a new node through PyEmit instead of changing this one.
 * The nested Builder tracks only the expression and either copies an origin node or asks PyEmit
 * for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Builder = Miberia.Python.AST.PyFromExpr.Builder;

namespace Miberia.Python.AST
{
    public class PyFromExpr : PyCompound
    {
        /// <summary>
        /// Child slot 0; Copy always keeps it as is, and the Builder has no member for it.
        /// </summary>
        public readonly PyKeyword From;
        public readonly PyExpr Expr;
        public const string NodeName = "FromExpr";
        /// <summary>
        /// Created by the Factory getter on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key; each of the three node types in these files uses a
        /// different value.
        /// </summary>
        private const long uniqueKey = 637771749485875067;
        /// <summary>
        /// MemberValidation runs inside the argument list, so a null child throws before the base
        /// constructor runs; it returns true or throws, so from always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFromExpr(PyKeyword from, PyExpr expr)
            : this(MemberValidation(from, expr) ? from : null, expr, 0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword from, PyExpr expr)
        {
            // From is checked first, so when both children are null the exception names "From".
            string nullParam = 
                from == null ? "From" : 
                expr == null ? "Expr" : null;
            if (nullParam != null)
                throw new ArgumentNullException(nullParam,"PyFromExpr must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only sets this overload apart from the validating one; this constructor
        /// assigns the fields with no null check, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(PyKeyword from, PyExpr expr, int __filler)
            : base(0)
        {
            this.From = from;
            this.Expr = expr;
        }
        /// <summary>
        /// Runs the same validation, but the node keeps the given source location and passes false
        /// as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFromExpr(PyKeyword from, PyExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, expr) ? from : null, expr)
        { }
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(ref LocationInfo locationInfo, PyKeyword from, PyExpr expr)
            : base(ref locationInfo, false)
        {
            this.From = from;
            this.Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PyFromExpr(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error node: passes true as the error flag and has no children; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyFromExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return PyConstants.FromExpr; } }
        /// <summary>
        /// Index 0 yields From and index 1 yields Expr; any other index throws, so this must stay
        /// in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(From); else if (index == 1) return slot.Fill(Expr); else throw new ArgumentException("Index out of bounds"); 
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 2; } }
        [ExcludeFromCodeCoverage]
        public static Factory<PyFromExpr, Builder> Factory
        {
            get { 
            return factory ?? (factory = new NodeFactory());
        }
        }
        /// <summary>
        /// A null expr keeps the current Expr, so this method cannot clear it; the copy is
        /// registered through TrackCopy with the optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFromExpr Copy(PyExpr expr = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newPyFromExpr = PyEmit.Instance.CreateFromExpr(
                this.From,
                expr ?? this.Expr);
            TrackCopy(newPyFromExpr, trackerTokenSource);
            return newPyFromExpr;
        }
        /// <summary>
        /// Applies ctx to each child in slot order and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            PyEmit.Instance.CreateFromExpr(ctx.Apply(From), ctx.Apply(Expr));
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyFromExpr, Builder>
        {
            protected override PyFromExpr CreateErrorNode(ref LocationInfo location)
            { return new PyFromExpr(ref location); }
            protected override PyFromExpr CreateErrorNode(Sequence<PlainAtom> text)
            { return new PyFromExpr(text); }
            public override Builder CreateBuilder(PyFromExpr node)
            { return new Builder(node); }
        }
        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyFromExpr>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: From first, then Expr.
            /// </summary>
            protected override void WriteChildren(PyFromExpr node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Expr);
            }

            protected override PyFromExpr CreateObject(SerializerContext ctx)
            {
                var node = new PyFromExpr(
                    (PyKeyword)ctx.Read(),
                    (PyExpr)ctx.Read(),0);
                
                return node;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyFromExpr>
        {
            /// <summary>
            /// Only the expression is tracked; the keyword comes from the origin when copying, or
            /// from PyEmit when creating a new node.
            /// </summary>
            Member<PyExpr> expr;
            public Builder(PyFromExpr origin = null)
                : base(origin)
            {
                // Seeding from the origin means an untouched builder rebuilds with the origin's
                // expression.
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }
            public override int TypeId
            {
                get { return PyConstants.FromExpr; }
            }
            public PyExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected here at once, not later when the node is built.
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
            {
                this.expr.SetBuilder(builder,this);
            }
            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, PyExpr>(this,
                    t => ref t.expr);
            }
            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's From and takes the
            /// current expression; without one, PyEmit creates a node carrying the builder's
            /// comments.
            /// </summary>
            protected override PyFromExpr BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(expr.GetValue(),
                        CopyTrackerToken);
                else
                {
                    try
                    {
                        return PyEmit.Instance.FromExpr(expr.GetValue(),this.Comments);
                    }
                    catch (ArgumentNullException value)
                    {
                        // An ArgumentNullException from PyEmit, for example when Expr was never
                        // set, is rethrown as the base builder's missing-member exception.
                        throw GetMissingMemberException(value);
                    }
                }
            }
        }
    }
}
