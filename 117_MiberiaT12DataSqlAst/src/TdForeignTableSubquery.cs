/*
 * Builds an immutable syntax tree node holding a foreign-table child and a SQL subquery child,
 * exposed to generic walkers as slots 0 and 1. Internal constructors reject a null child before
 * the base constructor runs. Protected and serializer paths assign children without checks, and
 * error-node constructors leave both unset. Copy, Replace and the nested Builder never change an
 * existing node; each obtains a new one from TdEmit.Instance. The nested Serializer writes and
 * reads the two children in one fixed order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdForeignTableSubquery : TdCompound
    {
        /// <summary>
        /// Slot 0 child; it stays null on error nodes, whose constructors never assign it.
        /// </summary>
        public readonly TdForeignTable ForeignTable;
        public readonly SqlSubQuery SubQuery;

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "ForeignTableSubquery";

        /// <summary>
        /// MemberValidation runs inside the argument list, so the null check happens before any
        /// base constructor. It either throws or returns true, so the conditional always forwards
        /// foreignTable unchanged to the unchecked overload.
        /// </summary>
        internal TdForeignTableSubquery(TdForeignTable foreignTable, SqlSubQuery subQuery) : this(MemberValidation(foreignTable, subQuery) ? foreignTable : null, subQuery, 0) {
        }

        private static bool MemberValidation(TdForeignTable foreignTable, SqlSubQuery subQuery)
        {
            // ForeignTable is tested first, so when both are null the exception names
            // ForeignTable.
            var problematicPropertyName = foreignTable == null ? nameof(ForeignTable) : subQuery == null ? nameof(SubQuery) : null ;
            if (problematicPropertyName != null)
            {
                throw new ArgumentNullException(problematicPropertyName, "TdForeignTableSubquery must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is unused; it only tells this unchecked overload apart from the
        /// internal one with the same two member parameters.
        /// </summary>
        protected TdForeignTableSubquery(TdForeignTable foreignTable, SqlSubQuery subQuery, int __filler) : base(0)
        {
            this.ForeignTable = foreignTable;
            this.SubQuery = subQuery;
        }

        internal TdForeignTableSubquery(TdForeignTable foreignTable, SqlSubQuery subQuery, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(foreignTable, subQuery) ? foreignTable : null, subQuery) {
        }

        protected TdForeignTableSubquery(ref LocationInfo locationInfo, TdForeignTable foreignTable, SqlSubQuery subQuery) : base(ref locationInfo, false)
        {
            this.ForeignTable = foreignTable;
            this.SubQuery = subQuery;
        }

        /// <summary>
        /// Error-node constructors pass no children, so ForeignTable and SubQuery stay null. The
        /// ones taking only a location always set the error flag to true.
        /// </summary>
        protected TdForeignTableSubquery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){
        }

        protected internal TdForeignTableSubquery(Sequence<PlainAtom> text) : base(text) {
        }

        protected internal TdForeignTableSubquery(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        protected TdForeignTableSubquery(PlainAtom node) : base(node) {
        }

        protected override int AstType {
            get {
                return TdConstants.ForeignTableSubquery;
            }
        }

        /// <summary>
        /// Maps slot indexes to children: 0 is ForeignTable and 1 is SubQuery, and any other index
        /// throws. It must stay in step with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill(this.ForeignTable);                
            case 1:
                return slot.Fill(this.SubQuery);                
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount {
            get { return 2; }
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        public static Factory<TdForeignTableSubquery, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps this node's current child, so Copy(subQuery: s2) yields a new node
        /// with the same ForeignTable and s2. Because null means keep, Copy cannot clear a child.
        /// </summary>
        public TdForeignTableSubquery Copy(TdForeignTable foreignTable = default(TdForeignTable), SqlSubQuery subQuery = default(SqlSubQuery), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
            var replaced = TdEmit.Instance.CreateForeignTableSubquery(foreignTable ?? this.ForeignTable, subQuery ?? this.SubQuery);
            TrackCopy(replaced, trackerTokenSource);
            return replaced;
        }

        /// <summary>
        /// Builds a new node from the context's result for each child, taken in slot order, and
        /// leaves this node unchanged.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) {
            return TdEmit.Instance.CreateForeignTableSubquery(ctx.Apply<TdForeignTable>(this.ForeignTable), ctx.Apply<SqlSubQuery>(this.SubQuery));
        }

        private static NodeFactory factory;

        private class NodeFactory : Factory<TdForeignTableSubquery, Builder>
        {
            protected override TdForeignTableSubquery CreateErrorNode(ref LocationInfo location) {
                return new TdForeignTableSubquery(ref location);
            }

            protected override TdForeignTableSubquery CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdForeignTableSubquery(text);
            }

            public override Builder CreateBuilder(TdForeignTableSubquery node) {
                return new Builder(node);
            }
        }

        private const long uniqueKey = 639276723624049129L;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdForeignTableSubquery>
        {
            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes ForeignTable before SubQuery. CreateObject reads in that same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdForeignTableSubquery node, SerializerContext ctx) {
                ctx.Write(node.ForeignTable);
                ctx.Write(node.SubQuery);
            }

            protected override TdForeignTableSubquery CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, which skips MemberValidation.
                return new TdForeignTableSubquery((TdForeignTable) ctx.Read(), (SqlSubQuery) ctx.Read(), 0);
            }
        }

        public class Builder : CompoundBuilder<TdForeignTableSubquery>
        {
            /// <summary>
            /// With an origin, both members start as its children and Build produces a copy of it.
            /// Without one, the members start empty and Build creates a fresh node.
            /// </summary>
            public Builder(TdForeignTableSubquery origin = default(TdForeignTableSubquery)) : base(origin) {
                if (origin != null) {
                    foreignTable.Value = origin.ForeignTable;
                    subQuery.Value = origin.SubQuery;
                }
            }

            public override int TypeId {
                 get { return TdConstants.ForeignTableSubquery; }
            }
            public TdForeignTable ForeignTable
            {
                get {
                    return foreignTable.Value;
                }
                set {
                    // Null throws ArgumentNullException, so this property cannot clear the member;
                    // it can only be left unset.
                    foreignTable.SetValue(value ?? throw new System.ArgumentNullException("value", "ForeignTable value can't be null."), this);
                }
            }

            public TBuilder GetForeignTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdForeignTable where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdForeignTable, TNode, TBuilder>(factory, ref foreignTable);
            }
        
            public void SetForeignTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdForeignTable
            {
                foreignTable.SetBuilder((IAstBuilder<TdForeignTable>)builder, this);
            }

            public MemberProxy<TdForeignTable> GetForeignTableSlot()
            {
                return CreateMemberProxy<Builder, TdForeignTable>(this, b=> ref b.foreignTable);
            }

            public SqlSubQuery SubQuery
            {
                get {
                    return subQuery.Value;
                }
                set {
                    subQuery.SetValue(value ?? throw new System.ArgumentNullException("value", "SubQuery value can't be null."), this);
                }
            }

            public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSubQuery, TNode, TBuilder>(factory, ref subQuery);
            }
        
            public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
            {
                subQuery.SetBuilder((IAstBuilder<SqlSubQuery>)builder, this);
            }

            public MemberProxy<SqlSubQuery> GetSubQuerySlot()
            {
                return CreateMemberProxy<Builder, SqlSubQuery>(this, b=> ref b.subQuery);
            }

            /// <summary>
            /// With an origin, a pending foreign-table builder is built, or else the stored value
            /// is used. Both then go to Copy, where null keeps the origin's child. Without an
            /// origin, the node comes from TdEmit.Instance, and an ArgumentNullException is
            /// rethrown as the exception GetMissingMemberException makes from it.
            /// </summary>
            protected override TdForeignTableSubquery BuildImpl() {
                if(Origin != null)
                    return Origin.Copy(foreignTable.Builder?.Build() ?? foreignTable.Value, subQuery.GetValue(), this.CopyTrackerToken);
                try {
                    return TdEmit.Instance.ForeignTableSubquery(subQuery.GetValue(), foreignTable.Builder?.Build() ?? foreignTable.Value);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

            /// <summary>
            /// Each holder can carry a direct value or a child builder; BuildImpl prefers the
            /// builder for the foreign table.
            /// </summary>
            BaseBuilder.Member<TdForeignTable> foreignTable;
            BaseBuilder.Member<SqlSubQuery> subQuery;
        }
    }
}
