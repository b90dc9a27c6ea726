/*
 * Represents a T12Data period literal as an immutable syntax tree node that holds a keyword and an
 * expression, along with the support the Zenletia AST framework expects around it. Normal
 * construction goes through validating internal constructors, error nodes come from NodeFactory,
 * and deserialized nodes come from Serializer. The children are exposed to the framework by slot
 * index, and the serializer writes and reads them in the same order. Copy, Replace and the nested
 * Builder all rebuild the node through TdEmit. The Builder has no member for the keyword, so a
 * build from an origin reuses the origin's Period.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdPeriodLiteral: SqlExpr, IT12DataAst
    {
        public readonly SqlKeyword Period;
        public readonly SqlExpr PeriodLiteral;
        public const string NodeName = "PeriodLiteral";
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken, and each instance
        /// constructor reads it. Reading another type's static field makes that type run its static
        /// initialization first.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static TdPeriodLiteral()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Reports the Primary level to the SqlExpr base precedence logic.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;
#region constructors

        /// <summary>
        /// Validation runs inside the argument list, so a null member throws before any base
        /// constructor runs. When validation passes, the conditional just yields period unchanged.
        /// </summary>
        internal TdPeriodLiteral(SqlKeyword period, SqlExpr periodLiteral)
            : this(MemberValidation(period, periodLiteral) ? period : null,periodLiteral, 0) { }

        private static bool MemberValidation(SqlKeyword period, SqlExpr periodLiteral )
        {
            // Period is checked first, so when both members are null the exception names "Period".
            // A null expression is reported under the value of NodeName, "PeriodLiteral".
            var member = period == null ? "Period" : periodLiteral == null ? NodeName: null;
            if (member != null)
                throw new ArgumentNullException(member, "TdPeriodLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one. It performs no
        /// null checks, which lets Serializer rebuild nodes directly.
        /// </summary>
        protected TdPeriodLiteral(SqlKeyword period, SqlExpr periodLiteral, int __filler) :  base(0)
        {
            _ = InitToken;
            Period = period;
            PeriodLiteral = periodLiteral;
            
        }

        /// <summary>
        /// Runs the same validation as the constructor above and also passes the source location to
        /// the base, marked as not an error.
        /// </summary>
        internal TdPeriodLiteral(SqlKeyword period, SqlExpr periodLiteral, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(period, periodLiteral) ? period : null,periodLiteral) { }

        
        protected TdPeriodLiteral(ref LocationInfo locationInfo, SqlKeyword period, SqlExpr periodLiteral)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Period = period;
            PeriodLiteral = periodLiteral;
        }

        /// <summary>
        /// This constructor and the text, atom and location-only constructors below leave Period
        /// and PeriodLiteral null. The location-only form passes true for the error flag, and
        /// NodeFactory builds error nodes through it and through the text form.
        /// </summary>
        protected TdPeriodLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) => _ = InitToken;

        protected internal TdPeriodLiteral(Sequence<PlainAtom> text) : base(text) => _ = InitToken;

        protected internal TdPeriodLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true) => _ = InitToken;

        protected TdPeriodLiteral(PlainAtom node) : base(node) => _ = InitToken;

#endregion

#region slots

        protected override int AstType => TdConstants.PeriodLiteral;

        /// <summary>
        /// Slot 0 is Period and slot 1 is PeriodLiteral, and any other index throws. SlotCount must
        /// stay 2 and agree with this order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Period);
            if (index == 1)
                return slot.Fill(PeriodLiteral);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 2; } }

#endregion



#region Factory

        private class NodeFactory : Zenletia.Common.AST.Factory<TdPeriodLiteral, TdPeriodLiteral.Builder>
        {
            protected override TdPeriodLiteral CreateErrorNode(ref LocationInfo location)
                => new TdPeriodLiteral(ref location);

            protected override TdPeriodLiteral CreateErrorNode(Sequence<PlainAtom> text)
                => new TdPeriodLiteral(text);

            public override TdPeriodLiteral.Builder CreateBuilder(TdPeriodLiteral node)
                => new TdPeriodLiteral.Builder(node);
        }

        private static NodeFactory factory;
        /// <summary>
        /// The NodeFactory is built on first access and then reused on later calls.
        /// </summary>
        public static Zenletia.Common.AST.Factory<TdPeriodLiteral, TdPeriodLiteral.Builder> Factory
            => factory ?? (factory = new NodeFactory());


#endregion

#region serialization

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdPeriodLiteral>
        {
            /// <summary>
            /// Key this serializer reports to identify TdPeriodLiteral to the serialization
            /// framework.
            /// </summary>
            const long uniqueKey = 639276723624234289L;
            public override long Key => uniqueKey;
            
            /// <summary>
            /// The write order must match the two ctx.Read() calls in CreateObject: keyword first,
            /// then expression.
            /// </summary>
            protected override void WriteChildren(TdPeriodLiteral node, SerializerContext ctx)
            {
                ctx.Write(node.Period);
                ctx.Write(node.PeriodLiteral);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node skips the null checks.
            /// </summary>
            protected override TdPeriodLiteral CreateObject(SerializerContext ctx) =>
                new TdPeriodLiteral((SqlKeyword)ctx.Read(),(SqlExpr)ctx.Read(),0);
        }

#endregion

#region Copy

        /// <summary>
        /// Only the expression can be replaced, and the keyword is always carried over. A null
        /// argument keeps the current expression, so Copy() yields a fresh node with the same
        /// children that TrackCopy links to this one.
        /// </summary>
        public TdPeriodLiteral Copy(SqlExpr periodLiteral = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newnode = TdEmit.Instance.CreatePeriodLiteral(this.Period, periodLiteral ?? this.PeriodLiteral);
            TrackCopy(newnode, trackerTokenSource);
            return newnode;
        }
        /// <summary>
        /// Applies the replacer to both children and rebuilds the node through TdEmit instead of
        /// changing this node.
        /// </summary>
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
            => TdEmit.Instance.CreatePeriodLiteral(ctx.Apply(this.Period), ctx.Apply(this.PeriodLiteral));

#endregion

        public override Zenletia.Common.AST.LanguageServices Services => Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;

#region Builder

        /// <summary>
        /// Mutable builder that holds only the expression. Period has no builder member.
        /// </summary>
        public class Builder : CompoundBuilder<TdPeriodLiteral>
        {
            protected override TdPeriodLiteral BuildImpl()
            {
                // With an origin, Copy keeps the origin's keyword and takes the built expression.
                // Without one, TdEmit.PeriodLiteral gets the expression and the builder's
                // Comments, and any ArgumentNullException is turned into the builder's
                // missing-member exception.
                if (Origin != null)
                    return Origin.Copy(periodLiteral.GetValue(), CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.PeriodLiteral(periodLiteral.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            public Builder(TdPeriodLiteral origin = null) : base(origin)
            {
                if (origin != null)
                {
                    
                    this.periodLiteral.Value = origin.PeriodLiteral;
                }
            }

            public override int TypeId => Miberia.T12Data.Sql.Ast.TdConstants.PeriodLiteral; 
            private Member<SqlExpr> periodLiteral;

            public SqlExpr PeriodLiteral
            {
                get => periodLiteral.Value; 
                // Null is rejected here, so this property cannot clear the expression.
                set => periodLiteral.SetValue(value ?? throw new ArgumentNullException(nameof(value),"PeriodLiteral value can't be null."),this);
            }


            /// <summary>
            /// Delegates to GetBuilder, passing the periodLiteral member by reference, so the child
            /// builder is tied to that member.
            /// </summary>
            public TBuilder GetPeriodLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref periodLiteral);

            public void SetPeriodLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => periodLiteral.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the periodLiteral field through a ref-returning lambda, so it
            /// works on this builder's own member.
            /// </summary>
            public MemberProxy<SqlExpr> GetPeriodLiteralSlot()
                => CreateMemberProxy(this, m => ref m.periodLiteral);
        }

#endregion
    }
}
