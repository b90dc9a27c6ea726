/*
 * Models a `yield from` expression node with three required children: the two keywords and the
 * delegated expression. The internal constructors call MemberValidation inside the constructor
 * chain, so a null child throws ArgumentNullException before any field is assigned. The protected
 * overloads skip that check and serve error nodes, raw-text nodes and deserialization. GetSlot
 * exposes the children by index to the generic tree code. Copy and Replace build new nodes through
 * PyEmit, and the Serializer writes and reads the children in one fixed order. The Builder can
 * change only Expr and copies the origin node when it has one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    public partial class PyYieldExprFrom : PyYieldExpr
    {
        
        /// <summary>
        /// These fields are readonly, so a change always produces a new node through Copy, Replace
        /// or the Builder.
        /// </summary>
        public readonly PyKeyword Yield;
        public readonly PyKeyword From;
        public readonly PyExpr Expr;
        
        public const string NodeName = "YieldExprFrom";
        
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 637782754637897330;
        
        /// <summary>
        /// Calling MemberValidation inside the this(...) argument makes the null checks run before
        /// the chained constructor. The ternary always yields yield, because the method either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyYieldExprFrom(PyKeyword yield, PyKeyword from, PyExpr expr) : 
                
                this(MemberValidation(yield, from, expr) ? yield : null, from, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword yield, PyKeyword from, PyExpr expr)
        {
            // Takes the first null child in the order Yield, From, Expr, so only one name is
            // reported. For example, with yield set and both from and expr null, the message names
            // From.
            string missing;
            if ((missing = yield == null ? "Yield" :
                from == null ? "From" :
                expr == null ? "Expr" : null) != null)
                throw new ArgumentNullException(missing, "PyYieldExprFrom must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating one
        /// with the same node arguments. The validating constructor and deserialization both reach
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyYieldExprFrom(PyKeyword yield, PyKeyword from, PyExpr expr, int __filler) : base(0)
        {
            this.Yield = yield;
            this.From = from;
            this.Expr = expr;
        }
        
        /// <summary>
        /// Performs the same validation as the plain constructor but keeps the location info, and
        /// tells the base class the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyYieldExprFrom(PyKeyword yield, PyKeyword from, PyExpr expr, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(yield, from, expr) ? yield : null, from, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyYieldExprFrom(ref LocationInfo locationInfo, PyKeyword yield, PyKeyword from, PyExpr expr) : base(ref locationInfo, false)
        {
            this.Yield = yield;
            this.From = from;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected PyYieldExprFrom(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Builds an error node from raw text atoms, and Yield, From and Expr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyYieldExprFrom(Sequence<PlainAtom> text) : base(text)
        {

        }

        /// <summary>
        /// Passes isError true to the base and leaves all three fields null, so code that reads the
        /// children of an error node must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyYieldExprFrom(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected PyYieldExprFrom(PlainAtom node) : base(node)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.YieldExprFrom; } }
        
        /// <summary>
        /// Maps child indices to members in source order and returns the result of slot.Fill. Any
        /// index outside 0 to 2 throws, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Yield);
                case 1:
                    return slot.Fill(this.From);
                case 2:
                    return slot.Fill(this.Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #region Copy
        
        /// <summary>
        /// Creates the factory on first access and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyYieldExprFrom, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Reuses this node's keywords. A null expr keeps the current Expr, so Copy can replace the
        /// expression but cannot clear it. The new node and the optional token source then go to
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyYieldExprFrom Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var compound = PyEmit.Instance.CreateYieldExprFrom(this.Yield, this.From, expr ?? this.Expr);
            this.TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        /// <summary>
        /// Sends every child, including both keywords, through ctx.Apply, so the replacer can
        /// substitute any of the three.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateYieldExprFrom(ctx.Apply(this.Yield), ctx.Apply(this.From), ctx.Apply(this.Expr));
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyYieldExprFrom, Builder>
        {
            protected override PyYieldExprFrom CreateErrorNode(ref LocationInfo location) => new PyYieldExprFrom(ref location);

            protected override PyYieldExprFrom CreateErrorNode(Sequence<PlainAtom> text) => new PyYieldExprFrom(text);

            public override Builder CreateBuilder(PyYieldExprFrom node) => new Builder(node);
        }
        #endregion
        #region Serialization
        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a
        /// composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyYieldExprFrom>
        {
            public override long Key { get { return PyYieldExprFrom.uniqueKey; } }
            /// <summary>
            /// This write order has to match the order of the Read calls in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyYieldExprFrom node, SerializerContext ctx)
            {
                ctx.Write(node.Yield);
                ctx.Write(node.From);
                ctx.Write(node.Expr);
            }
            
            protected override PyYieldExprFrom CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls take Yield, From
                // and Expr in the order WriteChildren wrote them. The filler overload skips null
                // validation.
                var compound  = new PyYieldExprFrom((PyKeyword)ctx.Read(),(PyKeyword)ctx.Read(),(PyExpr)ctx.Read(), 0);
                return compound;
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyYieldExprFrom>
        {
            /// <summary>
            /// Copies only Expr from the origin. The keywords are not builder members; they come
            /// from the origin when BuildImpl copies it.
            /// </summary>
            public Builder(PyYieldExprFrom origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }
            
            public override int TypeId { get { return PyConstants.YieldExprFrom; } }
            
            private BaseBuilder.Member<PyExpr> expr;

            public PyExpr Expr
            {
                get { return this.expr.Value; }
                // Null is rejected here, so Expr can be unset only when it was never assigned.
                set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref this.expr);

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr => this.expr.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the member by ref, so the proxy acts on this builder's own expr
            /// field.
            /// </summary>
            public MemberProxy<PyExpr> GetExprSlot() =>
                BaseBuilder.CreateMemberProxy(this,
                    this2 => ref this2.expr);
            /// <summary>
            /// With an origin, this copies it using the current expression, so the keywords and
            /// copy tracking carry over. Without an origin, PyEmit builds a new node, and an
            /// ArgumentNullException there is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override PyYieldExprFrom BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        expr: this.expr.GetValue()
                        , trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.YieldExprFrom(this.expr.GetValue()
                        , comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
