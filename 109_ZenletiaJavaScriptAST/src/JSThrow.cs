using Zenletia.Common.AST;


using System;


using System.Linq.Expressions;



using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;



using Zenletia.Common;

using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;


namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Syntax node for a throw statement: the keyword, the thrown expression and an optional
    /// trailing semicolon. Throw and Expr are never null when built through the validating
    /// constructors.
    /// </summary>
    public class JSThrow : JSStat
    {
        /// <summary>
        /// Stores node 'Throw'.
        /// </summary>
        public readonly JSKeyword Throw;

        /// <summary>
        /// Stores node 'Expr'.
        /// </summary>
        public readonly JSExpr Expr;

        /// <summary>
        /// Stores node 'Semicolon'.
        /// </summary>
        public readonly Option<JSPunctuator> Semicolon;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "Throw";

        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data. Changing it makes data written earlier
        /// unreadable as a throw node.
        /// </summary>
        private const long uniqueKey = 635931956088071500L;

        /// <summary>
        /// Constructor which can initialize all members.
        /// </summary>
        /// <param name="throw">node of type 'JSKeyword' initializing member 'Throw'.</param>
        /// <param name="expr">node of type 'JSExpr' initializing member 'Expr'.</param>
        /// <param name="semicolon">node of type 'Option&lt;JSPunctuator&gt;' initializing member 'Semicolon'.</param>
        [ExcludeFromCodeCoverage]
        internal JSThrow(JSKeyword @throw, JSExpr expr, Option<JSPunctuator> semicolon)
            : this(MemberValidation(@throw, expr) ? @throw : default, expr, semicolon, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer so null members are rejected before the base
        /// constructor runs. It returns true only so it can sit in a conditional expression; it
        /// never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(JSKeyword @throw, JSExpr expr)
        {
            // A null keyword is reported under the node name rather than a member name. When both
            // are null, the keyword is the one reported.
            var __name = @throw == null ? NodeName : expr == null ? "Expr" : null;
            if (__name != null) throw new ArgumentNullException(__name, "JSThrow must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor which can initialize all members.
        /// </summary>
        /// <param name="throw">node of type 'JSKeyword' initializing member 'Throw'.</param>
        /// <param name="expr">node of type 'JSExpr' initializing member 'Expr'.</param>
        /// <param name="semicolon">node of type 'Option&lt;JSPunctuator&gt;' initializing member 'Semicolon'.</param>
        [ExcludeFromCodeCoverage]
        protected JSThrow(
            JSKeyword @throw,
            JSExpr expr,
            Option<JSPunctuator> semicolon,
            int __filler)
            : base(0)
        {
            Throw = @throw;
            Expr = expr;
            Semicolon = semicolon;
        }

        /// <summary>
        /// Constructor with <paramref name="locationInfo"/> that can initialize all members.
        /// </summary>
        /// <param name="throw">node of type 'JSKeyword' initializing member 'Throw'.</param>
        /// <param name="expr">node of type 'JSExpr' initializing member 'Expr'.</param>
        /// <param name="semicolon">node of type 'Option&lt;JSPunctuator&gt;' initializing member 'Semicolon'.</param>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        internal JSThrow(
            JSKeyword @throw,
            JSExpr expr,
            Option<JSPunctuator> semicolon,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@throw, expr) ? @throw : default, expr, semicolon)
        {
        }

        /// <summary>
        /// Constructor with <paramref name="locationInfo"/> that can initialize all members.
        /// </summary>
        /// <param name="throw">node of type 'JSKeyword' initializing member 'Throw'.</param>
        /// <param name="expr">node of type 'JSExpr' initializing member 'Expr'.</param>
        /// <param name="semicolon">node of type 'Option&lt;JSPunctuator&gt;' initializing member 'Semicolon'.</param>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        protected JSThrow(ref LocationInfo locationInfo, JSKeyword @throw, JSExpr expr, Option<JSPunctuator> semicolon) : base(ref locationInfo, false)
        {
            Throw = @throw;
            Expr = expr;
            Semicolon = semicolon;
        }

        /// <summary>
        /// Used for error nodes. It leaves every member null, so code reading an error node must
        /// not assume the children are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSThrow(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSThrow(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor that always passes true for the error flag; members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSThrow(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSThrow(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => JSConstants.Throw; }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order of keyword, expression and semicolon must match the order used by the
            // serializer and SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(Throw);
                case 1:
                    return slot.Fill(Expr);
                case 2:
                    // The optional semicolon fills its own slot, which may be empty.
                    return Semicolon.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 3; }

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSThrow, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null expr keeps the current expression. For semicolon, null keeps the existing one,
        /// true inserts a standard semicolon and false removes it. The keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSThrow Copy(JSExpr expr = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSThrow result = JSEmit.Instance.CreateThrow(Throw, expr ?? Expr, semicolon.HasValue ? (semicolon.Value ? (Option<JSPunctuator>)(JSPunctuator)Punctuator.Semicolon : Option.Empty) : Semicolon);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds through the emitter so replaced children go through the same construction path
        /// as new nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateThrow(ctx.Apply(Throw), ctx.Apply(Expr), ctx.Apply(Semicolon));



        /// <summary>
        /// Factory object for <see cref="JSThrow"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSThrow, Builder>
        {
            protected override JSThrow CreateErrorNode(ref LocationInfo location) => new JSThrow(ref location);
            protected override JSThrow CreateErrorNode(Sequence<PlainAtom> text) => new JSThrow(text);


            public override Builder CreateBuilder(JSThrow node) => new Builder(node);
        }

        /// <summary>
        /// Serializer object for <see cref="JSThrow"/> nodes.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<JSThrow>
        {
            public override long Key { get => uniqueKey; }


            /// <summary>
            /// Children are written in slot order. CreateObject reads them back in the same order,
            /// so both methods must change together.
            /// </summary>
            protected override void WriteChildren(JSThrow node, SerializerContext ctx)
            {
                ctx.Write(node.Throw);
                ctx.Write(node.Expr);
                node.Semicolon.Serialize(ctx);
            }

            protected override JSThrow CreateObject(SerializerContext ctx)
            {
                // Goes through the non-validating constructor, so stored data is taken as it
                // stands without the null checks.
                var result = new JSThrow(
                (JSKeyword)ctx.Read(),
                (JSExpr)ctx.Read(),
                Option < JSPunctuator >.Read(ctx)
            , 0);
                return result;
            }
        }


        /// <summary>
        /// Builder for <see cref="JSThrow"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSThrow>
        {
            public Builder(JSThrow origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    // Only the presence of the origin's semicolon is kept, not the token itself.
                    // If the origin has none, the flag stays null, which means "keep as is" when
                    // copying.
                    if (origin.Semicolon.HasValue) semicolon = origin.Semicolon.HasValue;
                }
            }

            public override int TypeId { get => JSConstants.Throw; }

            #region Properties

            private BaseBuilder.Member<JSExpr> expr;

            public JSExpr Expr
            {
                get => expr.Value;
                // Expr is required, so null is rejected here rather than when the node is built.
                set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : JSExpr => GetBuilder(factory, ref expr);

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => expr.SetBuilder(builder, this);

            public MemberProxy<JSExpr> GetExprSlot() => CreateMemberProxy<Builder, JSExpr>(this, static (builder) => ref builder.expr);

            private bool? semicolon;

            public bool? Semicolon
            {
                get => semicolon;
                set
                {
                    semicolon = value;
                    // Marks the builder modified even when the value is unchanged.
                    SetModified();
                }
            }

            #endregion

            protected override JSThrow BuildImpl()
            {
                // With an origin, the builder copies it, so the original keyword and untouched
                // children are kept.
                if (Origin != null) return Origin.Copy(expr.GetValue(), semicolon, CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.
                        Throw(expr.GetValue(), semicolon
                        , Comments
                        );
                }
                catch (ArgumentNullException err)
                {
                    throw GetMissingMemberException(err);
                }
            }
        }
    }

}
