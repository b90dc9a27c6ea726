/*
 * Defines the syntax-tree node for a JavaScript case label: a keyword, an expression and a colon.
 * Keyword and Colon are held by the base JSSwitchLabel and Expr is held here. Internal
 * constructors check all three members for null before chaining, while the protected overloads
 * with a trailing int skip that check and are the ones the serializer uses to rebuild a node.
 * Copying, replacing and building all create nodes through JSEmit.Instance, and the nested Builder
 * gathers a new Expr before producing either a copy of an origin node or a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Case
    /// </summary>
    public partial class JSCase : JSSwitchLabel
    {
        /// <summary>
        /// Expr
        /// </summary>
        public readonly JSExpr Expr;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "Case";

        /// <summary>
        /// Factory of the node.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this value as its Key, so the write order in WriteChildren
        /// and the read order in CreateObject must stay in step for data stored under it.
        /// </summary>
        const long uniqueKey = 635931956087759001L;

        /// <summary>
        /// Case
        /// </summary>
        public JSKeyword Case
        {
            // Alias for the keyword stored by the base switch label, so it returns the same token
            // as Keyword.
            get { return Keyword; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JSCase"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSCase(JSKeyword keyword, JSExpr expr, JSPunctuator colon)
            : this(MemberValidation(keyword, expr, colon) ? keyword : null, expr, colon, 0)
        { }

        /// <summary>
        /// Runs inside the constructor initializer, so the check happens before any base
        /// constructor runs. It either throws or returns true, so the conditional always passes
        /// keyword through. Members are checked in order: with keyword set but both expr and colon
        /// null, the exception names "Expr" only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword keyword, JSExpr expr, JSPunctuator colon)
        {
            var missing = keyword == null ? "Keyword" : expr == null ? "Expr" : colon == null ? "Colon" : null;
            if (missing != null) throw new ArgumentNullException(missing, "JSCase must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only selects this overload, which assigns members without a null check;
        /// the serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSCase(JSKeyword keyword, JSExpr expr, JSPunctuator colon, int __filler)
            : base(keyword, colon, 0)
        { Expr = expr; }

        [ExcludeFromCodeCoverage]
        internal JSCase(JSKeyword keyword, JSExpr expr, JSPunctuator colon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, expr, colon) ? keyword : null, expr, colon)
        { }

        [ExcludeFromCodeCoverage]
        protected JSCase(ref LocationInfo locationInfo, JSKeyword keyword, JSExpr expr, JSPunctuator colon)
            : base(ref locationInfo, keyword, colon)
        { Expr = expr; }

        [ExcludeFromCodeCoverage]
        protected JSCase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text; Expr stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSCase(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: always passes true as the error flag to the base, and Expr
        /// stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSCase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected JSCase(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Case; } }

        /// <summary>
        /// Gives generic tree walkers the children in source order: 0 is the keyword, 1 the
        /// expression, 2 the colon, matching SlotCount of 3. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                default:
                    throw new ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    return slot.Fill(Expr);
                case 2:
                    return slot.Fill(Colon);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSCase, Builder> Factory
        {
            // Created on first access and then reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes no replacement expression, so the copy keeps this node's Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSSwitchLabel CopySwitchLabel(ICopyTrackerTokenSource trackerTokenSource) => Copy(null, trackerTokenSource);

        /// <summary>
        /// <see cref="JSCase"/> copy constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSCase Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Keyword and colon always come from this node. A null expr argument falls back to the
            // current Expr, so Copy() with no arguments duplicates the node.
            var res = JSEmit.Instance.CreateCase(this.Keyword, expr ?? Expr, Colon);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// <see cref="JSCase"/> replacer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateCase(ctx.Apply(this.Keyword), ctx.Apply(Expr), ctx.Apply(Colon));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<JSCase, Builder>
        {
            protected override JSCase CreateErrorNode(ref LocationInfo location)
            {
                return new JSCase(ref location);
            }

            protected override JSCase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSCase(text);
            }

            public override Builder CreateBuilder(JSCase node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSCase>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSCase node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Expr);
                ctx.Write(node.Colon);
            }

            protected override JSCase CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads take keyword,
                // expression and colon in the order WriteChildren wrote them. The int overload
                // then rebuilds the node without null checks.
                var obj = new JSCase((JSKeyword)ctx.Read(), (JSExpr)ctx.Read(), (JSPunctuator)ctx.Read(), 0);
                return obj;
            }
        }
    }

    public partial class JSCase : JSSwitchLabel
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSCase>
        {
            /// <summary>
            /// Holds either a value or a child builder for the expression slot; it is preloaded
            /// from the origin when one is given.
            /// </summary>
            Member<JSExpr> expr;

            public Builder(JSCase origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return JSConstants.Case; }
            }

            /// <summary>
            /// Expr
            /// </summary>
            public JSExpr Expr
            {
                get { return expr.Value; }
                // The setter rejects null, so Expr can't be cleared through it.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Creates a builder for the <see cref="JSExpr"/> and assigns it to <see cref="Expr"/> slot. This can only be done once.
            /// </summary>
            /// <returns>The builder corresponding to <see cref="Expr"/>.</returns>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
            }

            /// <summary>
            /// Assigns the specified user-defined builder to the <see cref="Expr"/> slot. This can only be done once.
            /// </summary>
            /// <param name="builder">The builder instance.</param>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the slot for <see cref="Expr"/>.
            /// </summary>
            /// <returns>An object providing access to the slot.</returns>
            public MemberProxy<JSExpr> GetExprSlot() => CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.expr);

            protected override JSCase BuildImpl()
            {
                // With an origin only Expr can differ, so keyword and colon are reused from the
                // origin and the copy is recorded with CopyTrackerToken.
                if (Origin != null) return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                else
                {
                    try
                    {
                        // Without an origin, the node is made from the expression and the gathered
                        // comments. An ArgumentNullException from this call is rethrown as the
                        // exception GetMissingMemberException builds.
                        return JSEmit.Instance.Case(expr.GetValue(), Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
