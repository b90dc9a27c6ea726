/*
 * Represents a JavaScript member access such as `a.b`: an owner expression, the dot operator token
 * and the member identifier. Nodes come from validating internal constructors, from the `Copy` and
 * `Replace` methods, from the nested `Builder`, or from the serializer. Every path except the
 * serializer goes through the JSEmit singleton. Children are reported to the common AST layer as
 * three ordered slots. The serializer writes and reads those same three children in the same
 * order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSExprMemberAccess : JSExpr
    {
        #region Fields

        public readonly JSExpr OwnerExpr;
        public readonly JSOperator Dot;
        public readonly JSIdent Member;

        #endregion

        #region Properties

        public const string NodeName = "ExprMemberAccess";

        public override Precedence Precedence {
            get { return Precedence.Primary; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The static `MemberValidation` call sits inside the constructor initializer, so null
        /// arguments are rejected before the chained constructor runs. It always returns true, so
        /// the conditional always passes `ownerExpr` through unchanged.
        /// </summary>
        internal JSExprMemberAccess(JSExpr ownerExpr, JSOperator dot, JSIdent member)
            : this(MemberValidation(ownerExpr, dot, member) ? ownerExpr : null, dot, member, 0)
        { }

        private static bool MemberValidation(JSExpr ownerExpr, JSOperator dot, JSIdent member)
        {
            // Only the first null child is reported, checked in slot order. If both `dot` and
            // `member` are null, the exception names `Dot`.
            string name = ownerExpr == null ? "OwnerExpr" : dot == null ? "Dot" : member == null ? "Member" : null;
            if (name != null)
                throw new ArgumentNullException(name, "JSExprMemberAccess must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only makes this signature distinct from the validating one.
        /// This overload performs no null checks, and the serializer relies on that to rebuild
        /// nodes directly from stored children.
        /// </summary>
        protected JSExprMemberAccess(JSExpr ownerExpr, JSOperator dot, JSIdent member, int __filler)
            : base(0)
        {
            this.OwnerExpr = ownerExpr;
            this.Dot = dot;
            this.Member = member;
        }

        internal JSExprMemberAccess(JSExpr ownerExpr, JSOperator dot, JSIdent member, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ownerExpr, dot, member) ? ownerExpr : null, dot, member)
        { }

        protected JSExprMemberAccess(ref LocationInfo locationInfo, JSExpr ownerExpr, JSOperator dot, JSIdent member)
            : base(ref locationInfo, false)
        {
            this.OwnerExpr = ownerExpr;
            this.Dot = dot;
            this.Member = member;
        }

        /// <summary>
        /// This constructor and the three after it leave every child field null. The `ref
        /// LocationInfo` overload without a flag always marks the node as an error. NodeFactory
        /// uses it and the text overload to build error nodes.
        /// </summary>
        protected JSExprMemberAccess(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal JSExprMemberAccess(Sequence<PlainAtom> text)
            : base(text)
        { }

        protected internal JSExprMemberAccess(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected JSExprMemberAccess(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Properties

        protected override int AstType {
            get { return JSConstants.ExprMemberAccess; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Slot indices follow source order: 0 is the owner, 1 is the dot and 2 is the member.
        /// `SlotCount` must stay equal to the number of cases here.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.OwnerExpr);
                case 1:
                    return slot.Fill(this.Dot);
                case 2:
                    return slot.Fill(this.Member);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// The factory is created on first access and then reused for all later calls.
        /// </summary>
        public static Factory<JSExprMemberAccess, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        static NodeFactory factory;

        /// <summary>
        /// A null argument keeps the current child. The dot operator is always carried over, so
        /// only the owner and the member can be swapped. For example, `Copy(member: y)` on `a.b`
        /// yields `a.y`.
        /// </summary>
        public JSExprMemberAccess Copy(JSExpr ownerExpr = null,
                         JSIdent member = null,
                         ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSExprMemberAccess copy = JSEmit.Instance.CreateExprMemberAccess(ownerExpr ?? OwnerExpr, Dot, member == null ? Member : member);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the replacer context and a fresh node is emitted. The node
        /// is rebuilt even when no child changes.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
            JSEmit.Instance.CreateExprMemberAccess(
                ctx.Apply(this.OwnerExpr),
                ctx.Apply(this.Dot),
                ctx.Apply(this.Member));

        #endregion

        #region NodeFactory

        class NodeFactory : Factory<JSExprMemberAccess, Builder>
        {
            protected override JSExprMemberAccess CreateErrorNode(ref LocationInfo location)
            { return new JSExprMemberAccess(ref location); }
            protected override JSExprMemberAccess CreateErrorNode(Sequence<PlainAtom> text)
            { return new JSExprMemberAccess(text); }

            public override Builder CreateBuilder(JSExprMemberAccess node) => new Builder(node);
        }

        #endregion

        #region Builder

        public class Builder : CompoundBuilder<JSExprMemberAccess>
        {
            /// <summary>
            /// The owner is held in a `Member&lt;JSExpr&gt;`, which can carry either a finished
            /// expression or a nested builder. The member identifier is a plain field.
            /// </summary>
            private Member<JSExpr> ownerExpr;
            private JSIdent member;

            public Builder(JSExprMemberAccess origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    ownerExpr.Value = origin.OwnerExpr;
                    this.member = origin.Member;
                }
            }

            public override int TypeId {
                get { return JSConstants.ExprMemberAccess; }
            }

            public JSExpr OwnerExpr {
                get => this.ownerExpr.Value;
                // The owner setter rejects null whether or not the builder started from an
                // existing node.
                set => this.ownerExpr.SetValue(value ?? throw new ArgumentNullException("value", "OwnerExpr value can't be null."), this);
            }

            public TBuilder GetOwnerExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Zenletia.JavaScript.AST.JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref ownerExpr);
            public void SetOwnerExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Zenletia.JavaScript.AST.JSExpr =>
                this.ownerExpr.SetBuilder(builder, this);
            public MemberProxy<JSExpr> GetOwnerExprSlot() => CreateMemberProxy(this, builder => ref builder.ownerExpr);

            public JSIdent Member {
                get => this.member;
                set
                {
                    // When the builder was made from an existing node, a null member is allowed.
                    // `Copy` then falls back to the original node's member.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Member value can't be null.");
                    this.member = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the build goes through `Copy`, so unset parts are kept from the
            /// origin and the copy is tracked with this builder's token. Without an origin, the
            /// emitter builds the node from the owner, member and comments. A missing member
            /// surfaces as ArgumentNullException, which is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override JSExprMemberAccess BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(ownerExpr.GetValue(), member, this.CopyTrackerToken);
                try { return JSEmit.Instance.ExprMemberAccess(ownerExpr.GetValue(), member, Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }

        #endregion

        #region Serializer

        private const long uniqueKey = 635931956085259008;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSExprMemberAccess>
        {
            /// <summary>
            /// The key ties stored data to this serializer, which is exported as an
            /// `ISerializerDelegate`.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(JSExprMemberAccess node, SerializerContext ctx)
            {
                ctx.Write(node.OwnerExpr);
                ctx.Write(node.Dot);
                ctx.Write(node.Member);
            }

            /// <summary>
            /// Children are read back in the exact order `WriteChildren` wrote them: owner, dot,
            /// member. The node is then built through the non-validating constructor.
            /// </summary>
            protected override JSExprMemberAccess CreateObject(SerializerContext ctx)
            {
                var obj = new JSExprMemberAccess((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSIdent)ctx.Read(), 0);
                return obj;
            }
        }

        #endregion
    }
}
