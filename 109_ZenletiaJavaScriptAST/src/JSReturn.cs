/*
 * Models a JavaScript return statement as a compound node with three children: the return keyword,
 * an optional expression and an optional semicolon. Nodes are created through JSEmit and copied
 * with selective replacement through Copy. The Builder edits a node and hands the result back to
 * Copy or JSEmit, and the Serializer writes and reads the children in the same order that GetSlot
 * exposes them. Error nodes carry only a location or raw text and no children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST
{
    public class JSReturn : JSStat
    {
        public readonly JSKeyword Return;
        /// <summary>
        /// Empty when the statement has no operand, as in a bare return.
        /// </summary>
        public readonly Option<JSExpr> Expr;
        public readonly Option<JSPunctuator> Semicolon;

        public const string NodeName = "Return";

        private const long uniqueKey = 635931956087290251L;

        [ExcludeFromCodeCoverage]
        internal JSReturn(JSKeyword @return, Option<JSExpr> expr, Option<JSPunctuator> semicolon) :
            this(@return != null ? @return : throw new ArgumentNullException(NodeName, "JSReturn must not contain null members."), expr, semicolon, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSReturn(JSKeyword @return, Option<JSExpr> expr, Option<JSPunctuator> semicolon, int __filler) : base(0)
        {
            this.Return = @return;
            this.Expr = expr;
            this.Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        internal JSReturn(JSKeyword @return, Option<JSExpr> expr, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, @return != null ? @return : throw new ArgumentNullException(NodeName, "JSReturn must not contain null members."), expr, semicolon)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSReturn(ref LocationInfo locationInfo, JSKeyword @return, Option<JSExpr> expr, Option<JSPunctuator> semicolon) : base(ref locationInfo, false)
        {
            this.Return = @return;
            this.Expr = expr;
            this.Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        protected JSReturn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSReturn(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSReturn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSReturn(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Return; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword, 1 the expression and 2 the semicolon; this order must agree
            // with SlotCount and the serializer's write order, and any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Return);
                case 1:
                    return this.Expr.Fill(ref slot);
                case 2:
                    return this.Semicolon.Fill(ref slot);
                default:
            throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get; } = 3;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JSReturn, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public JSReturn Copy(Option<JSExpr>? expr = default, bool? semicolon = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var replacement = JSEmit.Instance.CreateReturn(this.Return, expr.HasValue ? expr.Value : this.Expr, semicolon.HasValue ? semicolon.Value ? (Option<JSPunctuator>)(JSPunctuator)Punctuator.Semicolon : Option.Empty : this.Semicolon);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            JSEmit.Instance.CreateReturn(ctx.Apply(this.Return), ctx.Apply(this.Expr), ctx.Apply(this.Semicolon));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSReturn, Builder>
        {
            protected override JSReturn CreateErrorNode(ref LocationInfo location) => new JSReturn(ref location);

            protected override JSReturn CreateErrorNode(Sequence<PlainAtom> text) => new JSReturn(text);

            public override Builder CreateBuilder(JSReturn node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSReturn>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSReturn node, SerializerContext ctx)
            {
                // The write order here must be the order in which CreateObject reads the children
                // back.
                ctx.Write(node.Return);
                node.Expr.Serialize(ctx);
                node.Semicolon.Serialize(ctx);
            }

            protected override JSReturn CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order through the filler constructor, which skips
                // the keyword null check.
                var node = new JSReturn(
            (JSKeyword)ctx.Read(),
            Option<JSExpr>.Read(ctx),
            Option<JSPunctuator>.Read(ctx), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSReturn>
        {
            /// <summary>
            /// Seeds the builder from origin. semicolon becomes true when the origin has one and
            /// otherwise stays null.
            /// </summary>
            public Builder(JSReturn origin = default) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Expr.HasValue)
                        expr.Value = origin.Expr.Value;
                    if (origin.Semicolon.HasValue)
                        semicolon = origin.Semicolon.HasValue;
                }
            }

            public override int TypeId { get { return JSConstants.Return; } }
            
            private BaseBuilder.Member<JSExpr> expr;

            public JSExpr Expr
            {
                get => expr.Value;
                set => expr.SetValue(value, this);
            }
            
            /// <summary>
            /// Obtains a child builder for the expression through factory and keeps it in expr, so
            /// BuildImpl builds it before building this node.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
            
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSExpr => expr.SetBuilder(builder, this);
            
            /// <summary>
            /// The static accessor returns the expr field by reference, so the proxy reads and
            /// writes this builder's member directly.
            /// </summary>
            public MemberProxy<JSExpr> GetExprSlot() => CreateMemberProxy<Builder, JSExpr>(this, static (Builder builder) => ref builder.expr);
            /// <summary>
            /// null means "leave as is" when copying an origin; true and false follow Copy's rules.
            /// </summary>
            private bool? semicolon;

            public bool? Semicolon
            {
                get => semicolon;
                set
                {
                    this.semicolon = value;
                    SetModified();
                }
            }

            protected override JSReturn BuildImpl()
            {
                // With an origin, the expression is always wrapped in Option.New, so it is
                // replaced by the built child or the stored value. Because a seeded semicolon is
                // true, Copy emits a new Semicolon punctuator instead of reusing the origin's.
                if (Origin != null)
                    return Origin.Copy(Option.New(expr.Builder?.Build() ?? expr.Value), semicolon, CopyTrackerToken);
                
                try
                {
                    // Without an origin, JSEmit.Return creates the node and attaches the builder's
                    // comments.
                    return JSEmit.Instance.Return(expr.Builder?.Build() ?? expr.Value, semicolon, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Converts an ArgumentNullException raised while emitting into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
