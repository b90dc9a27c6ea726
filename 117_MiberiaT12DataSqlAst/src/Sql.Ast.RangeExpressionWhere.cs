/*
 * Defines the syntax-tree node for a range expression formed by a required where clause, with
 * factory, copy, replacement, serializer and builder support. It derives from
 * TdAbstractRangeExpression and exposes the clause as its single child in slot 0. Constructors
 * that take the clause reject null through MemberValidation, except the int-filler overload the
 * serializer uses. Copy hands the emitter the result of Where.Copy, which can carry a replacement
 * condition. Replace and the Builder also emit through TdEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using TdNode = Miberia.T12Data.Sql.Ast.TdRangeExpressionWhere;
using TdBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.T12Data.Sql.Ast.TdRangeExpressionWhere>;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdRangeExpressionWhere : TdAbstractRangeExpression
    {
#pragma warning disable CA1802
        /// <summary>
        /// The new modifier hides the inherited NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "RangeExpressionWhere";
#pragma warning restore CA1802
        
        /// <summary>
        /// Gets the required where clause.
        /// </summary>
        public readonly SqlWhereClause Where;
        
        /// <summary>
        /// Validating constructor: a null clause throws ArgumentNullException naming Where;
        /// otherwise the clause passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionWhere(SqlWhereClause where): this(MemberValidation(where) ? where : null, 0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlWhereClause where)
        {
            string paramName = null;
            if (where == null) paramName = "Where";
            if (paramName != null) throw new ArgumentNullException(paramName, @"TdRangeExpressionWhere must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Non-validating constructor. The int only separates it from the validating overload, and
        /// the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionWhere(SqlWhereClause where, int __filler): base(0)
        {
#pragma warning disable S2589, S2590
            this.Where = where;
#pragma warning restore S2589, S2590
        }
        
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionWhere(SqlWhereClause where, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(where) ? where : null) { }
        
        /// <summary>
        /// Passes isError false to the base, marking a node built from a real clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionWhere(ref LocationInfo locationInfo, SqlWhereClause where): base(ref locationInfo, false)
        {
#pragma warning disable S2589, S2590
            this.Where = where;
#pragma warning restore S2589, S2590
        }
        
        /// <summary>
        /// These constructors leave Where null; NodeFactory uses the text and location forms for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionWhere(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionWhere(Sequence<PlainAtom> text): base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionWhere(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionWhere(PlainAtom node): base(node)
        {
        }

        #region Base Members Overriden

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.RangeExpressionWhere; }
        }

        /// <summary>
        /// Slot 0 is the where clause; any other index throws ArgumentException, matching SlotCount
        /// of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
				case 0: return slot.Fill(Where);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #endregion

        #region Static Construction Members

        /// <summary>
        /// Supplies the generic Factory with error nodes and with builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRangeExpressionWhere, TdRangeExpressionWhere.Builder>
        {
            protected override TdRangeExpressionWhere CreateErrorNode(ref LocationInfo location)
            {
                return new TdRangeExpressionWhere(ref location);
            }
            protected override TdRangeExpressionWhere CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRangeExpressionWhere(text);
            }

            public override Builder CreateBuilder(TdRangeExpressionWhere node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static TdRangeExpressionWhere.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdRangeExpressionWhere, TdRangeExpressionWhere.Builder> Factory { get { return factory ?? (factory = new TdRangeExpressionWhere.NodeFactory()); } }
        #endregion
        
        #region Copy
        
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723623383580;

        /// <summary>Creates a copy of this node using the Td emitter and copy tokens. On the copy operation all tokens related to this node will also be created and tracked.</summary>
        [ExcludeFromCodeCoverage]
        public TdRangeExpressionWhere Copy
        (
            Miberia.AnsiSql.AST.SqlExpr condition = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // The condition argument goes to Where.Copy, null included, together with the same
            // tracker source. The emitter wraps whatever that call returns, and the outer copy is
            // then tracked as well, so the clause and the node share one tracker source.
            var copy = TdEmit.Instance.CreateRangeExpressionWhere(this.Where.Copy(condition, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion Copy

        #region Replacement

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds through the emitter with the clause mapped by ctx.Apply.
            return TdEmit.Instance.CreateRangeExpressionWhere
            (
                ctx.Apply(this.Where)
            );
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRangeExpressionWhere>
        {
            public override long Key { get { return TdRangeExpressionWhere.uniqueKey; } }

            /// <summary>
            /// The single child written here is the one CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(TdRangeExpressionWhere node, SerializerContext ctx)
            {
                ctx.Write(node.Where);
            }

            protected override TdRangeExpressionWhere CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null clause read from the stream is not
                // rejected.
                return new TdRangeExpressionWhere
                (
                (global::Miberia.AnsiSql.AST.SqlWhereClause)ctx.Read(),
                0);
            }
        }

        #endregion

        #region Base Properties

        #endregion Base Properties

        #region Builder

        /// <summary>Defines the helper class to create new TdRangeExpressionWhere instances.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdRangeExpressionWhere>
        {
            BaseBuilder.Member<SqlWhereClause> where;
            /// <summary>
            /// Seeds the where member from origin, so the builder starts out holding the existing
            /// clause.
            /// </summary>
            public Builder(TdRangeExpressionWhere origin = null): base(origin)
            {
                if (origin != null)
                {
                    where.Value = origin.Where;
                }
            }
            public override int TypeId { get { return TdConstants.RangeExpressionWhere; } }
            
            /// <summary>
            /// Gets or sets the value of the Where slot.
            /// </summary>
            /// <value>
            /// The <see cref="SqlWhereClause"/> to be assigned.
            /// </value>
            public SqlWhereClause Where { get { return where.Value; } set { this.where.SetValue(value ?? throw new System.ArgumentNullException("value", "Where value can't be null."), this); } }
            /// <summary>
            /// Gets the current Where builder or creates a new one using the factory argument (if the current one is null).
            /// </summary>
            public TBuilder GetWhereBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlWhereClause where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref where); }
            
            /// <summary>
            /// Sets the current Where builder, if this member is set as well, the other one will be discarded.
            /// </summary>
            public void SetWhereBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlWhereClause { where.SetBuilder(builder, this); }
            /// <summary>
            /// Allows to get a smart Where slot proxy that delegates the Get and Set methods to the current Where builder.
            /// </summary>
            public MemberProxy<SqlWhereClause> GetWhereSlot() { return CreateMemberProxy<Builder, SqlWhereClause>(this, static builder => ref builder.where); }

            /// <summary>
            /// Emits a new node in every case, including when the builder was seeded from an
            /// origin, so CopyTrackerToken is not used on this path. An ArgumentNullException
            /// raised while emitting is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdRangeExpressionWhere BuildImpl()
            {
                try
                {
                    return TdEmit.Instance.RangeExpressionWhere(where.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion

    }
}
