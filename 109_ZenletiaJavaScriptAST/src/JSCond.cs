/*
 * Models the conditional expression "condition ? then : else" as a node with five required
 * children: three expressions plus the operator and colon tokens between them. The internal
 * constructors check that no child is null before chaining to the assigning constructors, while
 * the serializer's filler path assigns children directly. Copy and the Builder can replace only
 * the three expressions; the operator and colon are carried over from the existing node. GetSlot,
 * WriteChildren and CreateObject all use the order Condition, Conditional, Then, Colon, Else.
 */
#pragma warning disable CS1591
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    public class JSCond : JSExpr
    {
        public readonly JSExpr Condition;
        public readonly JSOperator Conditional;
        public readonly JSExpr Then;
        public readonly JSPunctuator Colon;
        public readonly JSExpr Else;
        public const string NodeName = "Cond";
        private static JSCond.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSCond, Builder>
        {
            protected override JSCond CreateErrorNode(ref LocationInfo location) => new JSCond(ref location);
            protected override JSCond CreateErrorNode(Sequence<PlainAtom> text) => new JSCond(text);
            public override Builder CreateBuilder(JSCond node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSCond>
        {
            public override long Key => JSCond.uniqueKey;
            protected override void WriteChildren(JSCond node, SerializerContext ctx)
            {
                ctx.Write(node.Condition);
                ctx.Write(node.Conditional);
                ctx.Write(node.Then);
                ctx.Write(node.Colon);
                ctx.Write(node.Else);
            }
            /// <summary>
            /// Casts each value read back to its slot type, in write order; the filler 0 selects
            /// the constructor that skips MemberValidation.
            /// </summary>
            protected override JSCond CreateObject(SerializerContext ctx) => new JSCond((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), (JSPunctuator)ctx.Read(), (JSExpr)ctx.Read(), 0);
        }
        private const long uniqueKey = 635931956084476208L;
        public override Precedence Precedence
        {
            get
            {
                return Precedence.Conditional;
            }
        }
        [ExcludeFromCodeCoverage]
        internal JSCond(JSExpr condition, JSOperator conditional, JSExpr then, JSPunctuator colon, JSExpr @else) : this(MemberValidation(condition, conditional, then, colon, @else) ? condition : null, conditional, then, colon, @else, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSExpr condition, JSOperator conditional, JSExpr then, JSPunctuator colon, JSExpr @else)
        {
            // Names the first null child in declaration order. For example, with condition present
            // and then null, c becomes "Then" and the exception names Then even if else is also
            // null.
            string c = condition == null ? "Condition" : conditional == null ? "Conditional" : then == null ? "Then" : colon == null ? "Colon" : @else == null ? "Else" : null;
            if ((object)c != null)
                throw new ArgumentNullException(c, "JSCond must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected JSCond(JSExpr condition, JSOperator conditional, JSExpr then, JSPunctuator colon, JSExpr @else, int __filler) : base(0)
        {
            Condition = condition;
            Conditional = conditional;
            Then = then;
            Colon = colon;
            Else = @else;
        }
        [ExcludeFromCodeCoverage]
        internal JSCond(JSExpr condition, JSOperator conditional, JSExpr then, JSPunctuator colon, JSExpr @else, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(condition, conditional, then, colon, @else) ? condition : null, conditional, then, colon, @else)
        {
        }
        [ExcludeFromCodeCoverage]
        protected JSCond(ref Zenletia.Common.AST.LocationInfo locationInfo, JSExpr condition, JSOperator conditional, JSExpr then, JSPunctuator colon, JSExpr @else) : base(ref locationInfo, false)
        {
            Condition = condition;
            Conditional = conditional;
            Then = then;
            Colon = colon;
            Else = @else;
        }
        /// <summary>
        /// The error-node constructors leave all five children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSCond(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal JSCond(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal JSCond(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected JSCond(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.Cond;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Condition);
                case 1:
                    return slot.Fill(Conditional);
                case 2:
                    return slot.Fill(Then);
                case 3:
                    return slot.Fill(Colon);
                case 4:
                    return slot.Fill(Else);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<JSCond, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public JSCond Copy(JSExpr condition = null, JSExpr then = null, JSExpr @else = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSCond node = JSEmit.Instance.CreateCond(condition ?? Condition, Conditional, then ?? Then, Colon, @else ?? Else);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateCond(ctx.Apply<JSExpr>(Condition), ctx.Apply<JSOperator>(Conditional), ctx.Apply<JSExpr>(Then), ctx.Apply<JSPunctuator>(Colon), ctx.Apply<JSExpr>(Else));
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSCond>
        {
            /// <summary>
            /// Each Member holds either a plain value or a nested builder for its child.
            /// </summary>
            private BaseBuilder.Member<JSExpr> condition;
            private BaseBuilder.Member<JSExpr> then;
            private BaseBuilder.Member<JSExpr> else_;
            public Builder(JSCond origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeding from the origin makes the getters return its current children before
                    // any edits are made.
                    condition.Value = origin.Condition;
                    then.Value = origin.Then;
                    else_.Value = origin.Else;
                }
            }
            public override int TypeId => JSConstants.Cond;
            public JSExpr Condition
            {
                get => condition.Value;
                // Rejects null, so the setter can never clear a child; a nested builder is
                // attached through SetConditionBuilder instead.
                set => condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);
            }
            /// <summary>
            /// Gets a typed builder for the condition from the given factory, tracked inside the
            /// condition member.
            /// </summary>
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref condition);
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => condition.SetBuilder((IAstBuilder<JSExpr>)builder, this);
            /// <summary>
            /// The proxy reaches the condition member through a ref-returning lambda rather than a
            /// copy of it.
            /// </summary>
            public MemberProxy<JSExpr> GetConditionSlot() => BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.condition);
            public JSExpr Then
            {
                get => then.Value;
                set => then.SetValue(value ?? throw new ArgumentNullException("value", "Then value can't be null."), this);
            }
            public TBuilder GetThenBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref then);
            public void SetThenBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => then.SetBuilder((IAstBuilder<JSExpr>)builder, this);
            public MemberProxy<JSExpr> GetThenSlot() => BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.then);
            public JSExpr Else
            {
                get => else_.Value;
                set => else_.SetValue(value ?? throw new ArgumentNullException("value", "Else value can't be null."), this);
            }
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref else_);
            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => else_.SetBuilder((IAstBuilder<JSExpr>)builder, this);
            public MemberProxy<JSExpr> GetElseSlot() => BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.else_);
            /// <summary>
            /// With an origin, Copy keeps any child whose GetValue returns null. Without one,
            /// JSEmit builds the node with the builder's comments, and an ArgumentNullException
            /// from it is rethrown as a missing-member error.
            /// </summary>
            protected override JSCond BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(this.condition.GetValue(), this.then.GetValue(), this.else_.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return JSEmit.Instance.Cond(this.condition.GetValue(), this.then.GetValue(), this.else_.GetValue(), this.Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
#pragma warning restore CS1591
