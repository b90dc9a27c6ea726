/*
 * Defines an immutable syntax-tree node for an expression followed by a keyword, an optional
 * keyword and a final keyword. The optional keyword is held as an Option, so it may be absent. The
 * validating constructors reject a null expression or a null required keyword but pass the Option
 * through unchecked, while the protected constructors only assign fields. GetSlot, the nested
 * Serializer and Replace all walk the four children in the same order, handling the optional child
 * through Option's own Fill, Serialize and Read. The Builder edits the expression and a nullable
 * flag for the optional keyword, then rebuilds through Copy or TdsEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// This class represents an AST node for a TDS statement(s).
    /// </summary>
    [SuppressMessage("Microsoft.MegaPolice", "MP2500:AstNodeCommentMustProvideValueDescription", Justification = "Need to write the code that uses it instead.")]
    public class TdsTptNullPredicate
            : TdsExpr
    {
        public readonly TdsExpr Expr;

        public readonly TdsKeyword Is;

        /// <summary>
        /// Optional slot 2, which may be empty. Copy sets or clears it according to a bool? flag.
        /// </summary>
        public readonly Option<TdsKeyword> Not;

        public readonly TdsKeyword Null;

        public const string NodeName = "TptNullPredicate";

        private const long uniqueKey = 639276723739228145L;

        [ExcludeFromCodeCoverage()]
        internal
        TdsTptNullPredicate(TdsExpr expr, TdsKeyword is_, Option<TdsKeyword> not, TdsKeyword null_)
            : this(MemberValidation(expr, is_, null_) ? expr : null, is_, not, null_, default)
        { }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsExpr expr, TdsKeyword is_, TdsKeyword null_)
        {
            // Children are checked in slot order, skipping the optional keyword. For example, with
            // expr present but both is_ and null_ null, the exception names Is.
            var memberName = expr == null ? nameof(Expr)
                : is_ == null ? nameof(Is)
                : null_ == null ? nameof(Null)
                : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "" + nameof(TdsTptNullPredicate) + " must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns the fields without checks. The first validating constructor and
        /// Serializer.CreateObject reach it, the latter by passing 0 as the filler.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullPredicate(TdsExpr expr, TdsKeyword is_, Option<TdsKeyword> not, TdsKeyword null_, int __filler)
            : base(0)
        {
            Expr = expr;
            Is = is_;
            Not = not;
            Null = null_;
        }
        [ExcludeFromCodeCoverage()]
        internal
        TdsTptNullPredicate(TdsExpr expr, TdsKeyword is_, Option<TdsKeyword> not, TdsKeyword null_, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr, is_, null_) ? expr : null, is_, not, null_)
        { }

        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullPredicate(ref LocationInfo locationInfo, TdsExpr expr, TdsKeyword is_, Option<TdsKeyword> not, TdsKeyword null_)
            : base(ref locationInfo, false)
        {
            Expr = expr;
            Is = is_;
            Not = not;
            Null = null_;
        }

        /// <summary>
        /// Lets a derived type choose the error flag; no children are assigned, so Expr, Is and
        /// Null stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullPredicate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text; all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal
        TdsTptNullPredicate(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// NodeFactory uses this for location-based error nodes. It passes true as the error flag
        /// and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal
        TdsTptNullPredicate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage()]
        protected
        TdsTptNullPredicate(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage()]
        protected override
        int AstType { get { return TdsConstants.TptNullPredicate; } }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Expr);
                case 1: return slot.Fill(Is);
                // The optional child fills the slot through its own Option.Fill instead of
                // slot.Fill. Index 2 belongs to it whether or not it holds a keyword, and
                // SlotCount stays 4.
                case 2: return Not.Fill(ref slot);
                case 3: return slot.Fill(Null);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override
        int SlotCount { get { return 4; } }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage()]
        public static
        new
        Factory<TdsTptNullPredicate, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsTptNullPredicate, Builder>
        {
            protected override
            TdsTptNullPredicate CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptNullPredicate(ref location);
            }

            protected override
            TdsTptNullPredicate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptNullPredicate(text);
            }

            public override
            Builder CreateBuilder(TdsTptNullPredicate node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal
        new class Serializer : CompoundSerializer<TdsTptNullPredicate>
        {
            [ExcludeFromCodeCoverage()]
            public override long Key { get { return TdsTptNullPredicate.uniqueKey; } }

            [ExcludeFromCodeCoverage()]
            protected override void WriteChildren(TdsTptNullPredicate node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                ctx.Write(node.Is);
                // The Option writes itself at the third position. CreateObject reads it back at
                // the same position with Option<TdsKeyword>.Read.
                node.Not.Serialize(ctx);
                ctx.Write(node.Null);
            }

            [ExcludeFromCodeCoverage()]
            protected override
            TdsTptNullPredicate CreateObject(SerializerContext ctx)
            {
                // The reads must follow the write order in WriteChildren exactly. The trailing 0
                // selects the non-validating constructor.
                return new
                    TdsTptNullPredicate((TdsExpr)ctx.Read(), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public
        class Builder : CompoundBuilder<TdsTptNullPredicate>
        {
            private Member<TdsExpr> expr;
            /// <summary>
            /// A three-state flag for the optional keyword: null keeps the origin's choice, true
            /// asks for the keyword and false removes it (see Copy).
            /// </summary>
            private bool? not;

            public
            Builder(TdsTptNullPredicate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    // HasValue is already true inside this check, so not becomes true when the
                    // origin has the keyword and stays null otherwise.
                    if (origin.Not.HasValue)
                        not = origin.Not.HasValue;
                }
            }

            public
            override
            int TypeId { get { return TdsConstants.TptNullPredicate; } }

            public
            TdsExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected at assignment, so a missing expression can only surface at
                // build time when it was never set.
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "" + nameof(Expr) + " value can't be null."), this); }
            }

            public
            TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }

            public
            void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsExpr
            {
                expr.SetBuilder(builder, this);
            }

            public
            MemberProxy<TdsExpr> GetExprSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, TdsExpr>(this, (b) => ref b.expr);
            }

            /// <summary>
            /// Every assignment marks the builder modified, including setting the flag back to
            /// null.
            /// </summary>
            public
            bool? Not { get { return not; } set { not = value; SetModified(); } }

            protected override
            TdsTptNullPredicate BuildImpl()
            {
                if (Origin != null)
                {
                    // Rebuilds from the origin through Copy and passes the flag along, so a null
                    // flag keeps the origin's optional keyword as it is.
                    return Origin.Copy(expr.GetValue(), not, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the flag goes to TdsEmit unchanged. A missing expression
                    // surfaces as the builder's missing-member exception.
                    return TdsEmit.Instance.TptNullPredicate(expr.GetValue(), not, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }


        [ExcludeFromCodeCoverage()]
        public
        TdsTptNullPredicate Copy(TdsExpr expr = null, bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The ?? operator binds tighter than ?:, so not ?? default(bool) is evaluated first. A
            // null flag keeps the current Not, true creates a Not keyword, and false gives an
            // empty Option. For example, Copy(not: false) on a node that has the keyword yields a
            // node without it, while Copy() keeps it. Is and Null are always reused.
            var result = TdsEmit.Instance.CreateTptNullPredicate(expr ?? Expr, Is, not != null ? (not ?? default(bool) ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Not : Option.Empty) : Not, Null);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override
        Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order, including the optional one, and
            // builds a new node from the results.
            return TdsEmit.Instance.CreateTptNullPredicate(ctx.Apply(this.Expr), ctx.Apply(this.Is), ctx.Apply(this.Not), ctx.Apply(this.Null));
        }

    }
}
