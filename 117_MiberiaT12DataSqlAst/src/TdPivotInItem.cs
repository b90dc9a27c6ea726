/*
 * Represents one item of a PIVOT IN list as an immutable node made of a required expression
 * sequence and an optional AS clause held in an Option. The validating constructors reject a
 * missing sequence, NodeFactory supplies error nodes, and Serializer rebuilds nodes without
 * checks. Both children are exposed by slot index and serialized in the same order, and the Option
 * serializes itself so an absent clause can be written and read back. Copy, Replace and the nested
 * Builder rebuild the node through TdEmit rather than changing it.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdPivotInItem : TdCompound, ISqlPivotInItem
	{
		public readonly TdExpressionSequence Exprs;
		/// <summary>
		/// Has no value when the item carries no AS clause, and ContainsAs reports which case
		/// holds.
		/// </summary>
		public readonly Option<SqlAsClause> Aas;
		public const string NodeName = "PivotInItem";

		public bool ContainsAs() => Aas.HasValue;
#region constructors

        /// <summary>
        /// Only exprs is validated, because aas is an Option and may be empty. The check runs in
        /// the argument list, so it throws before the base constructor runs.
        /// </summary>
        internal TdPivotInItem(TdExpressionSequence exprs, Option<SqlAsClause> aas)
            : this(MemberValidation(exprs) ? exprs : null, aas, 0) { }

        private static bool MemberValidation(TdExpressionSequence exprs)
        {
            // A null sequence is reported under the parameter name "Exprs".
            var member = exprs == null ? "Exprs" : null;
            if (member != null)
                throw new ArgumentNullException(member, "TdPivotInItem must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only separates this unchecked overload from the validating one.
        /// Serializer.CreateObject calls it.
        /// </summary>
        protected TdPivotInItem(TdExpressionSequence exprs, Option<SqlAsClause> aas, int __filler) :  base(0)
        {
            Exprs = exprs;
            Aas = aas;
            
        }

        internal TdPivotInItem(TdExpressionSequence exprs, Option<SqlAsClause> aas, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(exprs) ? exprs : null, aas) { }

        
        protected TdPivotInItem(ref LocationInfo locationInfo, TdExpressionSequence exprs, Option<SqlAsClause> aas)
            : base(ref locationInfo, false)
        {
            Exprs = exprs;
            Aas = aas;
        }

        /// <summary>
        /// This constructor and the text, atom and location-only constructors below leave Exprs
        /// null and Aas at its default value. NodeFactory uses the location-only and text forms to
        /// build error nodes.
        /// </summary>
        protected TdPivotInItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal TdPivotInItem(Sequence<PlainAtom> text) : base(text) { }

        protected internal TdPivotInItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected TdPivotInItem(PlainAtom node) : base(node) { }

#endregion

#region slots

        protected override int AstType => TdConstants.PivotInItem;

        /// <summary>
        /// Slot 1 is delegated to the Option's own Fill instead of filling the clause directly.
        /// Indexes other than 0 and 1 throw, which matches SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Exprs);
            if (index == 1)
                return Aas.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 2; } }

#endregion



#region Factory

        private class NodeFactory : Zenletia.Common.AST.Factory<TdPivotInItem, TdPivotInItem.Builder>
        {
            protected override TdPivotInItem CreateErrorNode(ref LocationInfo location)
                => new TdPivotInItem(ref location);

            protected override TdPivotInItem CreateErrorNode(Sequence<PlainAtom> text)
                => new TdPivotInItem(text);

            public override TdPivotInItem.Builder CreateBuilder(TdPivotInItem node)
                => new TdPivotInItem.Builder(node);
        }

        private static NodeFactory factory;
        public static Zenletia.Common.AST.Factory<TdPivotInItem, TdPivotInItem.Builder> Factory
            => factory ?? (factory = new NodeFactory());


#endregion

#region serialization

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdPivotInItem>
        {
            const long uniqueKey = 639276723624235332L;
            public override long Key => uniqueKey;
            
            /// <summary>
            /// Exprs is written first and then the Option. CreateObject reads them back in that
            /// order, using Option.Read for the clause.
            /// </summary>
            protected override void WriteChildren(TdPivotInItem node, SerializerContext ctx)
            {
                ctx.Write(node.Exprs);
                node.Aas.Serialize(ctx);
            }

            protected override TdPivotInItem CreateObject(SerializerContext ctx) =>
                new TdPivotInItem((TdExpressionSequence)ctx.Read(),Zenletia.Common.AST.Option<SqlAsClause>.Read(ctx),0);
        }

#endregion

#region Copy

        /// <summary>
        /// aas is a nullable Option, so null means keep the current clause while any supplied
        /// Option replaces it. A supplied Option without a value therefore gives a copy with no AS
        /// clause. For example, Copy(exprs: e) swaps the sequence and keeps Aas.
        /// </summary>
        public TdPivotInItem Copy(TdExpressionSequence exprs = null, Option<SqlAsClause>? aas = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newnode = TdEmit.Instance.CreatePivotInItem(exprs ?? this.Exprs, aas.HasValue ? aas.Value : this.Aas);
            TrackCopy(newnode, trackerTokenSource);
            return newnode;
        }
        /// <summary>
        /// Applies the replacer to both children, including the optional clause, and builds a new
        /// node through TdEmit.
        /// </summary>
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) 
            => TdEmit.Instance.CreatePivotInItem(ctx.Apply(this.Exprs), ctx.Apply(this.Aas));

#endregion

#region Builder

        public class Builder : CompoundBuilder<TdPivotInItem>
        {
            /// <summary>
            /// With an origin, the built clause is wrapped in Option.New, so Copy always receives a
            /// supplied Option and sets Aas from what the builder holds.
            /// </summary>
            protected override TdPivotInItem BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(exprs.GetValue(), Option.New(aas.GetValue()), CopyTrackerToken);
                // Without an origin, any ArgumentNullException from TdEmit.PivotInItem is turned
                // into the builder's missing-member exception.
                try
                {
                    return TdEmit.Instance.PivotInItem(exprs.GetValue(), aas.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            public Builder(TdPivotInItem origin = null) : base(origin)
            {
                if (origin != null)
                {
                    
                    this.exprs.Value = origin.Exprs;
                    // The aas member is set only when the origin has an AS clause, so an absent
                    // clause leaves it unset.
                    if (origin.Aas.HasValue)
                        this.aas.Value = origin.Aas.Value;
                }
            }

            public override int TypeId => TdConstants.PivotInItem; 
            private Member<TdExpressionSequence> exprs;

            public TdExpressionSequence Exprs
            {
                get => exprs.Value; 
                // Exprs rejects null, while the Aas setter below accepts it because the clause is
                // optional.
                set => exprs.SetValue(value ?? throw new ArgumentNullException(nameof(value),"Exprs value can't be null."),this);
            }


            public TBuilder GetExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdExpressionSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref exprs);

            /// <summary>
            /// Shortcut that passes TdExpressionSequence.Factory to the generic overload.
            /// </summary>
            public TdExpressionSequence.Builder GetExprsBuilder()
                => GetExprsBuilder(TdExpressionSequence.Factory);

            public void SetExprsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdExpressionSequence
                => exprs.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the exprs field through a ref-returning lambda, so edits go to
            /// this builder's own member.
            /// </summary>
            public MemberProxy<TdExpressionSequence> GetExprsSlot()
                => CreateMemberProxy(this, m => ref m.exprs);
			private Member<SqlAsClause> aas;

            public SqlAsClause Aas
            {
                get => aas.Value; 
                set => aas.SetValue(value, this);
            }


            public TBuilder GetAasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref aas);

            public void SetAasBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsClause
                => aas.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the aas field in the same way as GetExprsSlot.
            /// </summary>
            public MemberProxy<SqlAsClause> GetAasSlot()
                => CreateMemberProxy(this, m => ref m.aas);
		}

#endregion
	}
}
