/*
 * Defines the syntax node for a raise statement: a required "raise" keyword and an optional raised
 * expression held in an Option. The nested factory, serializer and builder follow the same pattern
 * as the other node types here. The expression's absence is handled by Option itself: Option's
 * Fill supplies the slot, and Option's Serialize and Read handle serialization. Copy and Replace
 * create new nodes through PyEmit. The Builder can take either a direct value or a child builder
 * for the expression, and it prefers the child builder's result when it builds.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Builder = Miberia.Python.AST.PyRaise.Builder;

namespace Miberia.Python.AST
{
    public class PyRaise : PySmallStat
    {
        public readonly PyKeyword Raise;
        /// <summary>
        /// Optional child; an empty Option means the statement has no expression.
        /// </summary>
        public readonly Option<PyRaiseExpr> Expr;
        public const string NodeName = "Raise";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key; it differs from the keys of the other node types
        /// shown.
        /// </summary>
        private const long uniqueKey = 637771749485885062;
        /// <summary>
        /// Only the keyword is validated; expr is an Option and is passed through without a check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyRaise(PyKeyword raise, Option<PyRaiseExpr> expr)
            : this(MemberValidation(raise) ? raise : null, expr, 0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword raise)
        {
            string nullParam = 
                raise == null ? NodeName : null;
            if (nullParam != null)
                throw new ArgumentNullException(nullParam,"PyRaise must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only sets this overload apart; it skips validation and is the constructor
        /// the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyRaise(PyKeyword raise, Option<PyRaiseExpr> expr, int __filler)
            : base(0)
        {
            this.Raise = raise;
            this.Expr = expr;
        }
        /// <summary>
        /// Validates the keyword, keeps the given location, and passes false as the base error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyRaise(PyKeyword raise, Option<PyRaiseExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(raise) ? raise : null, expr)
        { }
        [ExcludeFromCodeCoverage]
        protected PyRaise(ref LocationInfo locationInfo, PyKeyword raise, Option<PyRaiseExpr> expr)
            : base(ref locationInfo, false)
        {
            this.Raise = raise;
            this.Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        protected PyRaise(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PyRaise(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error node: passes true as the error flag and has no children; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyRaise(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected PyRaise(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return PyConstants.Raise; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 1 delegates to the Option, so Option's Fill decides what an absent expression
            // puts in the slot; indexes above 1 throw, matching SlotCount of 2.
            if (index == 0) return slot.Fill(Raise); else if (index == 1) return Expr.Fill(ref slot); else throw new ArgumentException("Index out of bounds"); 
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 2; } }
        [ExcludeFromCodeCoverage]
        public static Factory<PyRaise, Builder> Factory
        {
            get { 
            return factory ?? (factory = new NodeFactory());
        }
        }
        /// <summary>
        /// The parameter is a nullable Option, so null keeps the current Expr while any given
        /// Option, even an empty one, replaces it; Raise is always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyRaise Copy(Option<PyRaiseExpr>? expr = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newPyRaise = PyEmit.Instance.CreateRaise(
                this.Raise,
                expr ?? this.Expr);
            TrackCopy(newPyRaise, trackerTokenSource);
            return newPyRaise;
        }
        /// <summary>
        /// Applies ctx to both the keyword and the optional expression, then emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            PyEmit.Instance.CreateRaise(ctx.Apply(Raise), ctx.Apply(Expr));
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyRaise, Builder>
        {
            protected override PyRaise CreateErrorNode(ref LocationInfo location)
            { return new PyRaise(ref location); }
            protected override PyRaise CreateErrorNode(Sequence<PlainAtom> text)
            { return new PyRaise(text); }
            public override Builder CreateBuilder(PyRaise node)
            { return new Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyRaise>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The Option writes its own encoding after the keyword; CreateObject must read in this
            /// same order.
            /// </summary>
            protected override void WriteChildren(PyRaise node, SerializerContext ctx)
            {
                ctx.Write(node.Raise);
                node.Expr.Serialize(ctx);
            }

            /// <summary>
            /// Reads the keyword with ctx.Read, then the optional expression through Option's own
            /// reader.
            /// </summary>
            protected override PyRaise CreateObject(SerializerContext ctx)
            {
                var node = new PyRaise(
                    (PyKeyword)ctx.Read(),
                    Option<PyRaiseExpr>.Read(ctx),0);
                
                return node;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyRaise>
        {
            /// <summary>
            /// Holds either a direct value or a child builder for the expression; the keyword is
            /// not tracked here.
            /// </summary>
            Member<PyRaiseExpr> expr;
            public Builder(PyRaise origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An empty origin Expr leaves the member unset.
                    if (origin.Expr.HasValue) expr.Value = origin.Expr.Value;
                }
            }
            public override int TypeId
            {
                get { return PyConstants.Raise; }
            }
            public PyRaiseExpr Expr
            {
                get { return expr.Value; }
                // Unlike the required-member setters, this one accepts null, because the
                // expression is optional.
                set { expr.SetValue(value, this); }
            }
            /// <summary>
            /// Returns a child builder for the expression slot, created through the given factory.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyRaiseExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyRaiseExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyRaiseExpr
            {
                this.expr.SetBuilder(builder,this);
            }
            /// <summary>
            /// Gives by-reference access to the expr member through the lambda.
            /// </summary>
            public MemberProxy<PyRaiseExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, PyRaiseExpr>(this,
                    t => ref t.expr);
            }
            /// <summary>
            /// If a child builder was attached, its Build result is used; otherwise the direct
            /// value is used. With an origin, that result is wrapped with Option.New and passed to
            /// Copy, which keeps the origin's keyword.
            /// </summary>
            protected override PyRaise BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(Option.New(((IBuilder<PyRaiseExpr>)expr.Builder)?.Build() ?? expr.Value),
                        CopyTrackerToken);
                else
                {
                    try
                    {
                        // Without an origin, PyEmit creates the statement from the expression and
                        // the builder's comments.
                        return PyEmit.Instance.Raise(((IBuilder<PyRaiseExpr>)expr.Builder)?.Build() ?? expr.Value,this.Comments);
                    }
                    catch (ArgumentNullException value)
                    {
                        // An ArgumentNullException raised by PyEmit becomes the base builder's
                        // missing-member exception.
                        throw GetMissingMemberException(value);
                    }
                }
            }
        }
    }
}
