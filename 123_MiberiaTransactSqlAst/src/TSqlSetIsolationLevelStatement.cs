/*
 * Models a T-SQL SET statement that sets a transaction isolation level. It is an immutable node
 * with three children in fixed order: the SET keyword, a transaction keyword and a transaction
 * mode. The internal constructors reject null children through MemberValidation before the base
 * constructor runs; the protected ones do not check and serve error nodes and deserialization.
 * Slots, serialization and Replace use one shared child order. Copy and the nested Builder create
 * new nodes through TSqlEmit.Instance. In the Builder, the transaction keyword is an ordinary
 * field, while the mode is a Member that can hold a nested builder.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlSetIsolationLevelStatement
        : TSqlSetStatement
    {
        public readonly SqlWorkTransactionKeyword Transaction;
        public readonly SqlTransactionMode TransactionIsolationLevel;

        public const string NodeName = "SetIsolationLevelStatement";
        /// <summary>
        /// Starts null and is created on the first read of Factory; that one instance is then
        /// reused.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as Serializer.Key to tell this node type apart from other serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723842581346L;
        
        [ExcludeFromCodeCoverage]
        internal TSqlSetIsolationLevelStatement(SqlKeyword @set, SqlWorkTransactionKeyword transaction, SqlTransactionMode transactionIsolationLevel)
            : this(MemberValidation(@set, transaction, transactionIsolationLevel) ? @set : default, transaction, transactionIsolationLevel, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SqlWorkTransactionKeyword transaction, SqlTransactionMode transactionIsolationLevel)
        {
            
            // Nulls are checked in slot order and the first one wins. For example, if transaction
            // and the mode are both null, the exception names "Transaction".
            var memberName = @set is null ? "Set"
                    : transaction is null ? "Transaction"
                    : transactionIsolationLevel is null ? "TransactionIsolationLevel"
                    : default;
            if (memberName != default)
            {
                throw new ArgumentNullException(memberName, "TSqlSetIsolationLevelStatement must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// __filler only tells this signature apart from the validating internal constructor.
        /// Nothing here checks for nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetIsolationLevelStatement(SqlKeyword @set, SqlWorkTransactionKeyword transaction, SqlTransactionMode transactionIsolationLevel, int __filler)
            : base(@set, 0)
        {
            Transaction = transaction;
            TransactionIsolationLevel = transactionIsolationLevel;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlSetIsolationLevelStatement(SqlKeyword @set, SqlWorkTransactionKeyword transaction, SqlTransactionMode transactionIsolationLevel, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, transaction, transactionIsolationLevel) ? @set : default, transaction, transactionIsolationLevel)
        {}

        [ExcludeFromCodeCoverage]
        protected TSqlSetIsolationLevelStatement(ref LocationInfo locationInfo, SqlKeyword @set, SqlWorkTransactionKeyword transaction, SqlTransactionMode transactionIsolationLevel)
            : base(ref locationInfo, @set)
        {
            Transaction = transaction;
            TransactionIsolationLevel = transactionIsolationLevel;
        }


        /// <summary>
        /// The error-node constructors leave both child fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetIsolationLevelStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TSqlSetIsolationLevelStatement(Sequence<PlainAtom> text)
            : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal TSqlSetIsolationLevelStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlSetIsolationLevelStatement(PlainAtom node) : base(node) {}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SetIsolationLevelStatement; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            // Slot order 0 to 2 must match WriteChildren, CreateObject and Replace.
            case 0: return slot.Fill(Set);
            case 1: return slot.Fill(Transaction);
            case 2: return slot.Fill(TransactionIsolationLevel);
            default:
               // Any index outside 0 to 2 lands here, matching SlotCount of 3.
               throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetIsolationLevelStatement, Builder> Factory { 
            get {
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// Lets callers that only hold the TSqlSetStatement base type copy this node with every
        /// child kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlSetIsolationLevelStatement Copy(SqlWorkTransactionKeyword transaction = default, SqlTransactionMode transactionIsolationLevel = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null or omitted argument keeps the existing child, so a copy never loses a child
            // this way. Set is always reused unchanged.
            var result = TSqlEmit.Instance.CreateSetIsolationLevelStatement(
              Set, transaction ?? Transaction, transactionIsolationLevel ?? TransactionIsolationLevel
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes all three children, including SET, through the replacer and builds a new node
            // from the results.
            return TSqlEmit.Instance.CreateSetIsolationLevelStatement(
              ctx.Apply(Set), ctx.Apply(Transaction), ctx.Apply(TransactionIsolationLevel)
            );
        }

        // Inner classes
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetIsolationLevelStatement, Builder> {
            protected override TSqlSetIsolationLevelStatement CreateErrorNode(ref LocationInfo location)
            { return new TSqlSetIsolationLevelStatement(ref location); }

            protected override TSqlSetIsolationLevelStatement CreateErrorNode(Sequence<PlainAtom> text)
            { return new TSqlSetIsolationLevelStatement(text); }
            
            public override Builder CreateBuilder(TSqlSetIsolationLevelStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TSqlSetIsolationLevelStatement>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlSetIsolationLevelStatement node, SerializerContext ctx)
            {
                // The write order must match the positional casts in CreateObject.
                ctx.Write(node.Set);
                ctx.Write(node.Transaction);
                ctx.Write(node.TransactionIsolationLevel);
            }

            protected override TSqlSetIsolationLevelStatement CreateObject(SerializerContext ctx)
            {
                // Reads three children in slot order through the non-validating constructor.
                return new TSqlSetIsolationLevelStatement((SqlKeyword)ctx.Read(), (SqlWorkTransactionKeyword)ctx.Read(), (SqlTransactionMode)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetIsolationLevelStatement>, IAstBuilder<TSqlSetIsolationLevelStatement>
        {
            /// <summary>
            /// The transaction keyword is held as a plain field, not a Member, so it has no
            /// nested-builder or proxy accessors.
            /// </summary>
            private SqlWorkTransactionKeyword transaction;
            private Member<SqlTransactionMode> transactionIsolationLevel;
            
            public Builder(TSqlSetIsolationLevelStatement origin = default(TSqlSetIsolationLevelStatement)) 
                 : base(origin)
            {
                // With an origin, the builder copies both children from that node.
                if (origin != null)
                {
                    transaction = origin.Transaction;
                    transactionIsolationLevel.Value = origin.TransactionIsolationLevel;
                }
            }
            
            public override int TypeId { get { return TSqlConstants.SetIsolationLevelStatement; } }
            public SqlWorkTransactionKeyword Transaction { 
                get { return transaction; }
                set {
                    // Null is refused only when there is no origin. With an origin, null is
                    // stored, and BuildImpl's Copy then falls back to the origin's transaction
                    // keyword.
                    if(Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "Transaction value can't be null.");
                    }

                    transaction = value;
                    // Because this is a plain field, the builder is marked modified here directly.
                    // The Member-backed setter does the same through SetValue(value, this).
                    SetModified();
                }
            }
            
            public SqlTransactionMode TransactionIsolationLevel { 
                get { return transactionIsolationLevel.Value; }
                set {
                    // The mode setter always rejects null, even when an origin exists.
                    transactionIsolationLevel.SetValue(value ?? throw new ArgumentNullException("value", "TransactionIsolationLevel value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for the transaction-mode child, created from the given
            /// factory.
            /// </summary>
            public TBuilder GetTransactionIsolationLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTransactionMode
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlTransactionMode, TNode, TBuilder>(factory, ref transactionIsolationLevel);
            }

            public void SetTransactionIsolationLevelBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlTransactionMode
                => transactionIsolationLevel.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the Member field, so the proxy works on the
            /// builder's own slot.
            /// </summary>
            public MemberProxy<SqlTransactionMode> GetTransactionIsolationLevelSlot() => CreateMemberProxy(this, static builder => ref builder.transactionIsolationLevel);
            
            /// <summary>
            /// With an origin, the node is rebuilt through Copy, where null values fall back to the
            /// origin's children. Without one, the transaction keyword, the mode and Comments go to
            /// the emitter, and an ArgumentNullException becomes the exception returned by
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlSetIsolationLevelStatement BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(transaction: transaction, transactionIsolationLevel: transactionIsolationLevel.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.SetIsolationLevelStatement(transaction, transactionIsolationLevel.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
