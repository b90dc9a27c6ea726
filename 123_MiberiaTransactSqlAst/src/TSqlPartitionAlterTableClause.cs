/*
 * Defines an immutable syntax-tree node that holds a keyword and an expression. It has validating
 * constructors, location-aware and error-node constructors, slot access, copy and replace, a
 * factory, a serializer and a mutable builder. Copy and Replace build new nodes through
 * TSqlEmit.Instance.CreatePartitionAlterTableClause and never change the current node. The builder
 * exposes only PartitionNumber. Its BuildImpl either copies Origin, which supplies the keyword, or
 * calls TSqlEmit.Instance.PartitionAlterTableClause with the expression and the builder's
 * Comments. The serializer writes Partition and then PartitionNumber, and reads them back in that
 * order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Both members are readonly, so a changed node is always a new instance made by Copy, Replace
    /// or the Builder.
    /// </summary>
    public class TSqlPartitionAlterTableClause : TSqlCompound
    {

        public readonly SqlKeyword Partition;
        public readonly SqlExpr PartitionNumber;

        public const string NodeName = @"PartitionAlterTableClause";

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842077772L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check happens
        /// before any base constructor runs. The ternary always yields partition, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPartitionAlterTableClause(SqlKeyword partition, SqlExpr partitionNumber)
            : this(MemberValidation(partition, partitionNumber) ? partition : null, partitionNumber, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlExpr partitionNumber)
        {
            // Partition is tested first, so when both arguments are null the exception names
            // Partition.
            string paramNameOpt =
              partition is null ? nameof(Partition)
              : partitionNumber is null ? nameof(PartitionNumber)
              : null
            ;
            if (paramNameOpt != null) throw new ArgumentNullException(paramNameOpt, $"{nameof(TSqlPartitionAlterTableClause)} must not contain null members.");
            return true; // always
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. It does
        /// no null check, which lets the serializer rebuild a node exactly as it was read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPartitionAlterTableClause(SqlKeyword partition, SqlExpr partitionNumber, int __filler)
             : base(0) // just a filler for the constructor overload resolution
        {

            this.Partition = partition;
            this.PartitionNumber = partitionNumber;

        }

    #region Location-Aware

        /// <summary>
        /// Location-aware counterpart of the validating constructor. It applies the same null check
        /// before delegating to the protected constructor with the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPartitionAlterTableClause(SqlKeyword partition, SqlExpr partitionNumber, ref LocationInfo locationInfo)
             : this(ref locationInfo, MemberValidation(partition, partitionNumber) ? partition : null, partitionNumber) { }

        [ExcludeFromCodeCoverage]
        protected TSqlPartitionAlterTableClause(ref LocationInfo locationInfo, SqlKeyword partition, SqlExpr partitionNumber)
             : base(ref locationInfo, false) // solve ambiguity
        {

            this.Partition = partition;
            this.PartitionNumber = partitionNumber;

        }

        /// <summary>
        /// Passes isError through, so the same constructor can create either a normal or an error
        /// node that has only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPartitionAlterTableClause(ref LocationInfo locationInfo, bool isError)
             : base(ref locationInfo, isError) { }

    #endregion

    #region Error Handling

    // 'text' used to recover text out of ErrorNodes
    [ExcludeFromCodeCoverage]
        protected internal TSqlPartitionAlterTableClause(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Location-only error node: isError is fixed to true and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlPartitionAlterTableClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
        protected TSqlPartitionAlterTableClause(PlainAtom node) : base(node) { }

	#endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.PartitionAlterTableClause;

        /// <summary>
        /// Slot 0 is Partition and slot 1 is PartitionNumber, matching SlotCount of 2. Any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Partition);
                case 1: return slot.Fill(PartitionNumber);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlPartitionAlterTableClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Partition is always carried over. A null partitionNumber means "keep the current one",
        /// so Copy() with no arguments returns an equal node. For example, Copy(expr) keeps
        /// Partition and swaps in expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPartitionAlterTableClause Copy(SqlExpr partitionNumber = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlPartitionAlterTableClause result = TSqlEmit.Instance.CreatePartitionAlterTableClause(Partition, partitionNumber ?? this.PartitionNumber);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through ctx.Apply, and a new node is emitted from the results, so
        /// replacements inside either child are picked up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return (TSqlEmit.Instance.CreatePartitionAlterTableClause(ctx.Apply(Partition), ctx.Apply(PartitionNumber)));
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlPartitionAlterTableClause, Builder>
        {
            protected override TSqlPartitionAlterTableClause CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlPartitionAlterTableClause(ref location);
            }

            protected override TSqlPartitionAlterTableClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlPartitionAlterTableClause(text);
            }

            public override Builder CreateBuilder(TSqlPartitionAlterTableClause node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlPartitionAlterTableClause>
        {
            public override long Key =>  uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlPartitionAlterTableClause node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.PartitionNumber);
            }

            /// <summary>
            /// The casts assume the stream holds a SqlKeyword and then a SqlExpr, as WriteChildren
            /// wrote them.
            /// </summary>
            protected override TSqlPartitionAlterTableClause CreateObject(SerializerContext ctx)
            {
                return new TSqlPartitionAlterTableClause((SqlKeyword) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Holds only PartitionNumber. The Partition keyword is taken from Origin when copying, or
        /// left to the emitter otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlPartitionAlterTableClause>
        {
            // Members
            BaseBuilder.Member<SqlExpr> partitionNumber;

            // Constructors
            public Builder(TSqlPartitionAlterTableClause origin =null)
                : base(origin)
            {

                // Prefills from origin, so building without further edits reproduces origin's
                // expression.
                if (origin != null)
                {
                    partitionNumber.Value = origin.PartitionNumber;
                }

            }

            // TypeId
            public override int TypeId => TSqlConstants.PartitionAlterTableClause;

            // Properties
            public SqlExpr PartitionNumber
            {
                get => partitionNumber.Value;
                // Null is rejected here, so a missing expression can only come from never setting
                // it.
                set => partitionNumber.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"PartitionNumber value can't be null."), this);
            }

            // Get/Set Builders & Slots
            public TBuilder GetPartitionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref partitionNumber); }
            public void SetPartitionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { partitionNumber.SetBuilder(builder, this); }
            public MemberProxy<SqlExpr> GetPartitionNumberSlot() { return CreateMemberProxy(this, (builder) => ref builder.partitionNumber); }

            /// <summary>
            /// With an Origin, it copies that node and keeps its keyword. Without one, it emits a
            /// fresh node together with the builder's Comments.
            /// </summary>
            protected override TSqlPartitionAlterTableClause BuildImpl()
            {

                if (this.Origin != null)
                {
                    return Origin.Copy
                    (
                        partitionNumber.GetValue(), CopyTrackerToken
                    );
                }
                
                else 
                try
                {
                    // Only this path is wrapped: an ArgumentNullException raised here is rethrown
                    // as the builder's missing-member exception.
                    return TSqlEmit.Instance.PartitionAlterTableClause
                    (
                        partitionNumber.GetValue(), Comments
                    );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }

        #endregion

    }
    
}
