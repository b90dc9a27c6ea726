/*
 * Defines the statement node that wraps a single yield expression as a standalone statement, with
 * its factory, serializer and builder. It has one required child and no keyword field. Validating
 * constructors throw on a null expression, while the serializer and error-node paths skip that
 * check. The child is reached by index through GetSlot, and Copy and Replace produce new nodes
 * through PyEmit. The Builder either copies an origin node with the current expression or creates
 * a new statement through PyEmit; unlike the other builders here, it passes no comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Builder = Miberia.Python.AST.PyYieldStat.Builder;

namespace Miberia.Python.AST
{
    public class PyYieldStat : PySmallStat
    {
        /// <summary>
        /// The only child, exposed as slot 0.
        /// </summary>
        public readonly PyYieldExpr YieldExpr;
        public const string NodeName = "YieldStat";
        /// <summary>
        /// Created by the Factory getter on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key; it differs from the other node types' keys.
        /// </summary>
        private const long uniqueKey = 637783527678529470;
        /// <summary>
        /// Validation runs in the argument list, so a null yieldExpr throws ArgumentNullException
        /// naming "YieldExpr" before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyYieldStat(PyYieldExpr yieldExpr)
            : this(MemberValidation(yieldExpr) ? yieldExpr : null, 0)
        { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyYieldExpr yieldExpr)
        {
            string nullParam = 
                yieldExpr == null ? "YieldExpr" : null;
            if (nullParam != null)
                throw new ArgumentNullException(nullParam,"PyYieldStat must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only sets this overload apart; this constructor assigns without a null
        /// check, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(PyYieldExpr yieldExpr, int __filler)
            : base(0)
        {
            this.YieldExpr = yieldExpr;
        }
        /// <summary>
        /// Validates, keeps the given location, and passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyYieldStat(PyYieldExpr yieldExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(yieldExpr) ? yieldExpr : null)
        { }
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(ref LocationInfo locationInfo, PyYieldExpr yieldExpr)
            : base(ref locationInfo, false)
        {
            this.YieldExpr = yieldExpr;
        }
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PyYieldStat(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error node: passes true as the error flag and has no child; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyYieldStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return PyConstants.YieldStat; } }
        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(YieldExpr); else throw new ArgumentException("Index out of bounds"); 
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 1; } }
        [ExcludeFromCodeCoverage]
        public static Factory<PyYieldStat, Builder> Factory
        {
            get { 
            return factory ?? (factory = new NodeFactory());
        }
        }
        /// <summary>
        /// A null argument keeps the current YieldExpr; the copy is registered through TrackCopy
        /// before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyYieldStat Copy(PyYieldExpr yieldExpr = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newPyYieldStat = PyEmit.Instance.CreateYieldStat(
                yieldExpr ?? this.YieldExpr);
            TrackCopy(newPyYieldStat, trackerTokenSource);
            return newPyYieldStat;
        }
        /// <summary>
        /// Applies ctx to the single child and emits a new statement from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            PyEmit.Instance.CreateYieldStat(ctx.Apply(YieldExpr));
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyYieldStat, Builder>
        {
            protected override PyYieldStat CreateErrorNode(ref LocationInfo location)
            { return new PyYieldStat(ref location); }
            protected override PyYieldStat CreateErrorNode(Sequence<PlainAtom> text)
            { return new PyYieldStat(text); }
            public override Builder CreateBuilder(PyYieldStat node)
            { return new Builder(node); }
        }
        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyYieldStat>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(PyYieldStat node, SerializerContext ctx)
            {
                ctx.Write(node.YieldExpr);
            }

            /// <summary>
            /// Uses the non-validating constructor, so whatever the context reads is stored as is.
            /// </summary>
            protected override PyYieldStat CreateObject(SerializerContext ctx)
            {
                var node = new PyYieldStat(
                    (PyYieldExpr)ctx.Read(),0);
                
                return node;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyYieldStat>
        {
            /// <summary>
            /// Tracks the yield expression either as a value or as a child builder.
            /// </summary>
            Member<PyYieldExpr> yieldExpr;
            public Builder(PyYieldStat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeding from the origin means an untouched builder rebuilds with the same
                    // expression.
                    yieldExpr.Value = origin.YieldExpr;
                }
            }
            public override int TypeId
            {
                get { return PyConstants.YieldStat; }
            }
            public PyYieldExpr YieldExpr
            {
                get { return yieldExpr.Value; }
                // Null is rejected at once, so a later build cannot see a null set through this
                // property.
                set { yieldExpr.SetValue(value ?? throw new ArgumentNullException("value", "YieldExpr value can't be null."), this); }
            }
            /// <summary>
            /// Returns a child builder for the yield-expression slot, created through the given
            /// factory.
            /// </summary>
            public TBuilder GetYieldExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyYieldExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyYieldExpr, TNode, TBuilder>(factory, ref this.yieldExpr);
            }
            public void SetYieldExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyYieldExpr
            {
                this.yieldExpr.SetBuilder(builder,this);
            }
            /// <summary>
            /// Gives by-reference access to the yieldExpr member through the lambda.
            /// </summary>
            public MemberProxy<PyYieldExpr> GetYieldExprSlot()
            {
                return CreateMemberProxy<Builder, PyYieldExpr>(this,
                    t => ref t.yieldExpr);
            }
            /// <summary>
            /// With an origin, the result is a copy of it that takes the current expression;
            /// otherwise PyEmit creates the node.
            /// </summary>
            protected override PyYieldStat BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(yieldExpr.GetValue(),
                        CopyTrackerToken);
                else
                {
                    try
                    {
                        return PyEmit.Instance.YieldStat(yieldExpr.GetValue());
                    }
                    catch (ArgumentNullException value)
                    {
                        // An ArgumentNullException, for example when no expression was ever set,
                        // is rethrown as the base builder's missing-member exception.
                        throw GetMissingMemberException(value);
                    }
                }
            }
        }
    }
}
