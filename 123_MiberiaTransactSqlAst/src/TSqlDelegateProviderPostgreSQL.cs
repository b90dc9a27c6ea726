/*
 * Routes visitor callbacks for T-SQL syntax nodes to the handlers for the broader node kinds they
 * belong to, as one part of an abstract generic provider that also inherits the ANSI SQL provider.
 * Each method carries a DelegateRequest attribute naming a visitor phase (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode). Its body only calls the handler for the same phase of a
 * general kind: index options, compound nodes, partition-or-expression targets, or the ANSI
 * generated-as-row node. The methods keep no state and pass the node and the caller's context
 * straight through. Every hook is protected virtual, so a subclass can replace one node type's
 * behaviour for one phase while the rest keep forwarding.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Transact.Sql.Ast
{
    #pragma warning disable CA1012, RS1035, RS2008
    public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The generated-as-row hooks cast the T-SQL node to the ANSI SqlGeneratedAsRow type before
        /// calling a method with the same name. The cast makes overload resolution pick the
        /// overload that takes the ANSI type. Passed uncast, the argument would match this method's
        /// own parameter exactly, so the call would bind back to itself and recurse until the stack
        /// overflows.
        /// </summary>
        [DelegateRequest(1, 194, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratedAsRow(TSqlGeneratedAsRow node, TContext ctx) => this.AfterChildrenGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);

        /// <summary>
        /// Same cast for the same reason. Without it the EnterNode hook would call itself instead
        /// of reaching the ANSI handler.
        /// </summary>
        [DelegateRequest(1, 194, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratedAsRow(TSqlGeneratedAsRow node, TContext ctx) => this.EnterNodeGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);

        /// <summary>
        /// Same pattern for ExitNode. All three generated-as-row hooks share identical numeric
        /// attribute arguments and differ only in the VisitorRequest value they name.
        /// </summary>
        [DelegateRequest(1, 194, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratedAsRow(TSqlGeneratedAsRow node, TContext ctx) => this.ExitNodeGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);

        /// <summary>
        /// Compression-delay option: its five hooks forward to the IndexOption handler of the same
        /// phase. No cast is needed because the target has a different name, so it cannot resolve
        /// back to this hook. The uncast call compiles only while this node type converts
        /// implicitly to the index-option parameter type.
        /// </summary>
        [DelegateRequest(1, 195, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionCompressionDelay(TSqlIndexOptionCompressionDelay node, TContext ctx) => this.VisitIndexOption(node, ctx);

        /// <summary>
        /// A subclass that overrides this hook and still wants the shared index-option work can
        /// call base.BeforeChildrenIndexOptionCompressionDelay, which lands here and forwards as
        /// before.
        /// </summary>
        [DelegateRequest(1, 195, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionCompressionDelay(TSqlIndexOptionCompressionDelay node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 195, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionCompressionDelay(TSqlIndexOptionCompressionDelay node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 195, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionCompressionDelay(TSqlIndexOptionCompressionDelay node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        /// <summary>
        /// The five hooks for this node type carry the same two numeric arguments and differ only
        /// in the VisitorRequest value. Adding a phase for a node means repeating that pairing.
        /// </summary>
        [DelegateRequest(1, 195, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionCompressionDelay(TSqlIndexOptionCompressionDelay node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Data-compression option: all five phases forward unchanged to the general IndexOption
        /// handlers, so by default it behaves exactly like any other index option.
        /// </summary>
        [DelegateRequest(1, 196, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionDataCompression(TSqlIndexOptionDataCompression node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 196, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionDataCompression(TSqlIndexOptionDataCompression node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 196, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionDataCompression(TSqlIndexOptionDataCompression node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 196, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionDataCompression(TSqlIndexOptionDataCompression node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 196, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionDataCompression(TSqlIndexOptionDataCompression node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Fillfactor option: forwards each phase to the IndexOption handlers. The node passes
        /// through untouched, and nothing here reads or checks its value.
        /// </summary>
        [DelegateRequest(1, 197, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionFillfactor(TSqlIndexOptionFillfactor node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 197, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionFillfactor(TSqlIndexOptionFillfactor node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 197, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionFillfactor(TSqlIndexOptionFillfactor node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 197, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionFillfactor(TSqlIndexOptionFillfactor node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 197, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionFillfactor(TSqlIndexOptionFillfactor node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// On/off index option: each phase goes to the IndexOption handler with the same phase
        /// name, in the same order of declarations as the other option groups.
        /// </summary>
        [DelegateRequest(1, 198, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionOnOff(TSqlIndexOptionOnOff node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 198, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionOnOff(TSqlIndexOptionOnOff node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 198, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionOnOff(TSqlIndexOptionOnOff node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 198, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionOnOff(TSqlIndexOptionOnOff node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 198, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionOnOff(TSqlIndexOptionOnOff node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Single-value index option: forwarded like the other index options. Any distinction
        /// between one value and a list is left to whatever overrides these hooks.
        /// </summary>
        [DelegateRequest(1, 199, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionValue(TSqlIndexOptionValue node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 199, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionValue(TSqlIndexOptionValue node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 199, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionValue(TSqlIndexOptionValue node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 199, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionValue(TSqlIndexOptionValue node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 199, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionValue(TSqlIndexOptionValue node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Value-list index option: routed to the same IndexOption handlers as the single-value
        /// form, so both reach identical default handling for every phase.
        /// </summary>
        [DelegateRequest(1, 200, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionValueList(TSqlIndexOptionValueList node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 200, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionValueList(TSqlIndexOptionValueList node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 200, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionValueList(TSqlIndexOptionValueList node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 200, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionValueList(TSqlIndexOptionValueList node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 200, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionValueList(TSqlIndexOptionValueList node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// XML-compression option: forwards each of the five phases to IndexOption, mirroring the
        /// data-compression group.
        /// </summary>
        [DelegateRequest(1, 201, VisitorRequest.Visit)]
        protected virtual void VisitIndexOptionXMLCompression(TSqlIndexOptionXMLCompression node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 201, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOptionXMLCompression(TSqlIndexOptionXMLCompression node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 201, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOptionXMLCompression(TSqlIndexOptionXMLCompression node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 201, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOptionXMLCompression(TSqlIndexOptionXMLCompression node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 201, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOptionXMLCompression(TSqlIndexOptionXMLCompression node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Maxdop index option: another member of the index-option family. Each hook hands the node
        /// to the IndexOption handler for its phase.
        /// </summary>
        [DelegateRequest(1, 202, VisitorRequest.Visit)]
        protected virtual void VisitMaxdopIndexOption(TSqlMaxdopIndexOption node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 202, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxdopIndexOption(TSqlMaxdopIndexOption node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 202, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxdopIndexOption(TSqlMaxdopIndexOption node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 202, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxdopIndexOption(TSqlMaxdopIndexOption node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 202, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxdopIndexOption(TSqlMaxdopIndexOption node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Max-duration option: its name lacks the IndexOption suffix, yet the code forwards every
        /// phase to the IndexOption handlers, so it is grouped with the index options. Code that
        /// overrides IndexOption handling will therefore see these nodes too.
        /// </summary>
        [DelegateRequest(1, 203, VisitorRequest.Visit)]
        protected virtual void VisitMaxDurationOption(TSqlMaxDurationOption node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 203, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxDurationOption(TSqlMaxDurationOption node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 203, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxDurationOption(TSqlMaxDurationOption node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 203, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxDurationOption(TSqlMaxDurationOption node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 203, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxDurationOption(TSqlMaxDurationOption node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Move-to index option: all phases forward to IndexOption, like the surrounding option
        /// groups.
        /// </summary>
        [DelegateRequest(1, 204, VisitorRequest.Visit)]
        protected virtual void VisitMoveToIndexOption(TSqlMoveToIndexOption node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 204, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMoveToIndexOption(TSqlMoveToIndexOption node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 204, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMoveToIndexOption(TSqlMoveToIndexOption node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 204, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMoveToIndexOption(TSqlMoveToIndexOption node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 204, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMoveToIndexOption(TSqlMoveToIndexOption node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// Not-for-replication option: unlike the index options, this forwards to the Compound
        /// handlers. Overriding the IndexOption hooks does not affect it, while overriding Compound
        /// behaviour does.
        /// </summary>
        [DelegateRequest(1, 205, VisitorRequest.Visit)]
        protected virtual void VisitNotForReplicationOption(TSqlNotForReplicationOption node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(1, 205, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotForReplicationOption(TSqlNotForReplicationOption node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 205, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotForReplicationOption(TSqlNotForReplicationOption node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 205, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotForReplicationOption(TSqlNotForReplicationOption node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 205, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotForReplicationOption(TSqlNotForReplicationOption node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// On-filegroup-default target: forwards to the OnPartitionOrExpr handlers, the same family
        /// used by the partition-schema node. Both storage-placement forms therefore share default
        /// handling.
        /// </summary>
        [DelegateRequest(1, 206, VisitorRequest.Visit)]
        protected virtual void VisitOnFileGroupDefault(TSqlOnFileGroupDefault node, TContext ctx) => this.VisitOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 206, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnFileGroupDefault(TSqlOnFileGroupDefault node, TContext ctx) => this.BeforeChildrenOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 206, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnFileGroupDefault(TSqlOnFileGroupDefault node, TContext ctx) => this.AfterChildrenOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 206, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnFileGroupDefault(TSqlOnFileGroupDefault node, TContext ctx) => this.EnterNodeOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 206, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnFileGroupDefault(TSqlOnFileGroupDefault node, TContext ctx) => this.ExitNodeOnPartitionOrExpr(node, ctx);

        /// <summary>
        /// Online index option: back to the IndexOption family for all five phases.
        /// </summary>
        [DelegateRequest(1, 207, VisitorRequest.Visit)]
        protected virtual void VisitOnlineIndexOption(TSqlOnlineIndexOption node, TContext ctx) => this.VisitIndexOption(node, ctx);

        [DelegateRequest(1, 207, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnlineIndexOption(TSqlOnlineIndexOption node, TContext ctx) => this.BeforeChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 207, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnlineIndexOption(TSqlOnlineIndexOption node, TContext ctx) => this.AfterChildrenIndexOption(node, ctx);

        [DelegateRequest(1, 207, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnlineIndexOption(TSqlOnlineIndexOption node, TContext ctx) => this.EnterNodeIndexOption(node, ctx);

        [DelegateRequest(1, 207, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnlineIndexOption(TSqlOnlineIndexOption node, TContext ctx) => this.ExitNodeIndexOption(node, ctx);

        /// <summary>
        /// On-partitions node: handled as a Compound in every phase, not through the
        /// OnPartitionOrExpr family used by the filegroup and partition-schema nodes.
        /// </summary>
        [DelegateRequest(1, 208, VisitorRequest.Visit)]
        protected virtual void VisitOnPartitions(TSqlOnPartitions node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(1, 208, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPartitions(TSqlOnPartitions node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 208, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPartitions(TSqlOnPartitions node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 208, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPartitions(TSqlOnPartitions node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 208, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPartitions(TSqlOnPartitions node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Partition-schema target: forwards to OnPartitionOrExpr, matching the
        /// on-filegroup-default group, so one override of those handlers covers both node types.
        /// </summary>
        [DelegateRequest(1, 209, VisitorRequest.Visit)]
        protected virtual void VisitOnPartitionSchema(TSqlOnPartitionSchema node, TContext ctx) => this.VisitOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 209, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPartitionSchema(TSqlOnPartitionSchema node, TContext ctx) => this.BeforeChildrenOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 209, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPartitionSchema(TSqlOnPartitionSchema node, TContext ctx) => this.AfterChildrenOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 209, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPartitionSchema(TSqlOnPartitionSchema node, TContext ctx) => this.EnterNodeOnPartitionOrExpr(node, ctx);

        [DelegateRequest(1, 209, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPartitionSchema(TSqlOnPartitionSchema node, TContext ctx) => this.ExitNodeOnPartitionOrExpr(node, ctx);

        /// <summary>
        /// Partitions item: treated as a Compound, like the on-partitions node it is named after.
        /// Per-item behaviour needs an override of these specific hooks.
        /// </summary>
        [DelegateRequest(1, 210, VisitorRequest.Visit)]
        protected virtual void VisitPartitionsItem(TSqlPartitionsItem node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(1, 210, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionsItem(TSqlPartitionsItem node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 210, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionsItem(TSqlPartitionsItem node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 210, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionsItem(TSqlPartitionsItem node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(1, 210, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionsItem(TSqlPartitionsItem node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Persisted column option: routed to the Compound handlers for all phases, alongside the
        /// not-for-replication option.
        /// </summary>
        [DelegateRequest(1, 211, VisitorRequest.Visit)]
        protected virtual void VisitPersistedColumnOption(TSqlPersistedColumnOption node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(1, 211, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPersistedColumnOption(TSqlPersistedColumnOption node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(1, 211, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPersistedColumnOption(TSqlPersistedColumnOption node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(1, 211, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePersistedColumnOption(TSqlPersistedColumnOption node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// The last hook of the class part. As with the others, overriding it swaps only the
        /// ExitNode behaviour of persisted column options and leaves the other four phases
        /// forwarding to Compound.
        /// </summary>
        [DelegateRequest(1, 211, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePersistedColumnOption(TSqlPersistedColumnOption node, TContext ctx) => this.ExitNodeCompound(node, ctx);
    }
}
