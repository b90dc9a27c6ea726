/*
 * Gives a visitor default, overridable handlers for the Hv SQL syntax-tree nodes, one per node
 * type and visitor request (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). No handler
 * does any work of its own: each one passes the node and context to the handler for a more general
 * node kind, such as alter-table action, compound, keyword or atom. Those general handlers sit in
 * the base provider or further up this class. Keyword nodes take two steps, first to the keyword
 * handlers and from there to the atom handlers. Every forwarding call is virtual, so a subclass
 * can step in at whichever level of that chain it needs.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(1, 115)]
    public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Binds the provider to HvLanguageServices.Instance, so a subclass that names no language
        /// services gets the Hv ones. That object is the only argument passed to the base
        /// constructor.
        /// </summary>
        protected HvDelegateProvider() : base(HvLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Lets a subclass pass any LanguageServices instead of the Hv default. The argument goes
        /// to the base constructor unchanged, with no check made here.
        /// </summary>
        protected HvDelegateProvider(LanguageServices language) : base(language)
        {
        }

        /// <summary>
        /// Drop-partition nodes are handled as alter-table actions. The DropPartition handlers all
        /// carry the same two attribute numbers and differ only in the VisitorRequest value. Every
        /// node type below follows that pattern with its own number pair, so the pair ties a type's
        /// handlers together.
        /// </summary>
        [DelegateRequest(1, 0, VisitorRequest.Visit)]
        protected virtual void VisitDropPartition(HvDropPartition node, TContext ctx)
        {
            // Hands the node on as an alter-table action. Overriding VisitAlterTableAction in a
            // subclass therefore also changes how drop-partition nodes are visited, unless this
            // method is overridden as well. An override here that does not call the base method
            // stops drop-partition nodes from reaching the general alter-table handler.
            VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropPartition(HvDropPartition node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropPartition(HvDropPartition node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropPartition(HvDropPartition node, TContext ctx)
        {
            // Entry into a drop-partition node runs whatever EnterNodeAlterTableAction does, so
            // this type has no entry behaviour of its own until a subclass overrides this method.
            EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropPartition(HvDropPartition node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }

        /// <summary>
        /// Ignore-protection nodes are handled as compound nodes. All five requests for them end in
        /// the Compound handlers, the same ones reached by the analyze-table, compute-statistics
        /// and for-clause handlers below.
        /// </summary>
        [DelegateRequest(1, 1, VisitorRequest.Visit)]
        protected virtual void VisitIgnoreProtection(HvIgnoreProtection node, TContext ctx)
        {
            // Because VisitCompound is virtual, a subclass override of it runs here too.
            // Ignore-protection nodes can be separated from other compound nodes only by
            // overriding this method.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIgnoreProtection(HvIgnoreProtection node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIgnoreProtection(HvIgnoreProtection node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIgnoreProtection(HvIgnoreProtection node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIgnoreProtection(HvIgnoreProtection node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Set-table-properties nodes share the alter-table-action path with drop-partition nodes.
        /// One override of an AlterTableAction handler therefore covers both types for that
        /// request.
        /// </summary>
        [DelegateRequest(1, 2, VisitorRequest.Visit)]
        protected virtual void VisitSetTableProperties(HvSetTableProperties node, TContext ctx)
        {
            // Forwards with the same ctx object. TContext is constrained to class, so anything the
            // alter-table handler records on ctx is seen by later handlers given that object.
            VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetTableProperties(HvSetTableProperties node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetTableProperties(HvSetTableProperties node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetTableProperties(HvSetTableProperties node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetTableProperties(HvSetTableProperties node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }

        /// <summary>
        /// Analyze-table nodes go to the Compound handlers. A subclass that wants to treat them
        /// apart from other compound nodes overrides these methods, not the Compound ones.
        /// </summary>
        [DelegateRequest(1, 3, VisitorRequest.Visit)]
        protected virtual void VisitAnalyzeTable(HvAnalyzeTable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnalyzeTable(HvAnalyzeTable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnalyzeTable(HvAnalyzeTable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnalyzeTable(HvAnalyzeTable node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnalyzeTable(HvAnalyzeTable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Compute-statistics nodes also forward to Compound. Since ctx is a reference type, a
        /// change a Compound handler makes to it during this node is visible to handlers that run
        /// later with the same context.
        /// </summary>
        [DelegateRequest(1, 4, VisitorRequest.Visit)]
        protected virtual void VisitComputeStatistics(HvComputeStatistics node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeStatistics(HvComputeStatistics node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeStatistics(HvComputeStatistics node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeStatistics(HvComputeStatistics node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeStatistics(HvComputeStatistics node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// For-clause nodes follow the same compound path, so by default they are handled exactly
        /// like the ignore-protection, analyze-table and compute-statistics nodes above.
        /// </summary>
        [DelegateRequest(1, 5, VisitorRequest.Visit)]
        protected virtual void VisitForClause(HvForClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForClause(HvForClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForClause(HvForClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForClause(HvForClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForClause(HvForClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// As-by keyword nodes take two hops: VisitAsByKeyword calls VisitKeyword, which calls
        /// VisitAtom. Take a subclass that overrides only VisitKeyword: visiting an HvAsByKeyword
        /// runs that override, and VisitAtom runs only if the override calls base.VisitKeyword.
        /// </summary>
        [DelegateRequest(1, 99, VisitorRequest.Visit)]
        protected virtual void VisitAsByKeyword(HvAsByKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 99, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsByKeyword(HvAsByKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 99, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsByKeyword(HvAsByKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 99, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsByKeyword(HvAsByKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 99, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsByKeyword(HvAsByKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Cursor-attribute keyword nodes use the same two-step keyword chain, first to the Keyword
        /// handler for the request and then to the matching Atom handler.
        /// </summary>
        [DelegateRequest(1, 100, VisitorRequest.Visit)]
        protected virtual void VisitCursorAttributeKeyword(HvCursorAttributeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 100, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorAttributeKeyword(HvCursorAttributeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 100, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorAttributeKeyword(HvCursorAttributeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 100, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorAttributeKeyword(HvCursorAttributeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 100, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorAttributeKeyword(HvCursorAttributeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Db-schema-connector keyword nodes forward to the Keyword handlers. Overriding one of
        /// those reaches this type too, unless the handler here is overridden first.
        /// </summary>
        [DelegateRequest(1, 101, VisitorRequest.Visit)]
        protected virtual void VisitDbSchemaConnectorKeyword(HvDbSchemaConnectorKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 101, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDbSchemaConnectorKeyword(HvDbSchemaConnectorKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 101, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDbSchemaConnectorKeyword(HvDbSchemaConnectorKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 101, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDbSchemaConnectorKeyword(HvDbSchemaConnectorKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 101, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDbSchemaConnectorKeyword(HvDbSchemaConnectorKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Defined-terminated keyword nodes are treated like every other keyword node here. Only an
        /// override of these methods gives them behaviour of their own.
        /// </summary>
        [DelegateRequest(1, 102, VisitorRequest.Visit)]
        protected virtual void VisitDefinedTerminatedKeyword(HvDefinedTerminatedKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 102, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefinedTerminatedKeyword(HvDefinedTerminatedKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 102, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefinedTerminatedKeyword(HvDefinedTerminatedKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefinedTerminatedKeyword(HvDefinedTerminatedKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefinedTerminatedKeyword(HvDefinedTerminatedKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Extended-formatted keyword nodes join the keyword chain as well. A subclass handling
        /// them specially overrides these methods and can still call the base method to keep the
        /// keyword and atom handling.
        /// </summary>
        [DelegateRequest(1, 103, VisitorRequest.Visit)]
        protected virtual void VisitExtendedFormattedKeyword(HvExtendedFormattedKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExtendedFormattedKeyword(HvExtendedFormattedKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExtendedFormattedKeyword(HvExtendedFormattedKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExtendedFormattedKeyword(HvExtendedFormattedKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExtendedFormattedKeyword(HvExtendedFormattedKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The Keyword handlers are the shared middle layer of the keyword chain. In this file the
        /// Visit handlers of eight keyword node types call VisitKeyword, and it forwards to
        /// VisitAtom. Overriding these methods therefore changes all of those keyword types at
        /// once. Operators and punctuators go straight to the Atom handlers, so they are not
        /// affected.
        /// </summary>
        [DelegateRequest(1, 104, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(HvKeyword node, TContext ctx)
        {
            // Forwarding to the atom handler makes keywords end in the same atom-level handling as
            // operators and punctuators, which is where the chain leaves this class.
            VisitAtom(node, ctx);
        }

        [DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(HvKeyword node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(HvKeyword node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(HvKeyword node, TContext ctx)
        {
            // Every keyword subtype's EnterNode handler passes through here on its way to
            // EnterNodeAtom. An override here that does not call the base method therefore cuts
            // off atom-level entry handling for all of those subtypes.
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(1, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(HvKeyword node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Operator nodes skip the keyword layer and forward straight to the Atom handlers, so an
        /// override of a Keyword handler does not reach them.
        /// </summary>
        [DelegateRequest(1, 105, VisitorRequest.Visit)]
        protected virtual void VisitOperator(HvOperator node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        [DelegateRequest(1, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(HvOperator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(HvOperator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(HvOperator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(1, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(HvOperator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Overwrite-into keyword nodes forward to the Keyword handlers and from there to the Atom
        /// handlers, the same as the other keyword types.
        /// </summary>
        [DelegateRequest(1, 106, VisitorRequest.Visit)]
        protected virtual void VisitOverwriteIntoKeyword(HvOverwriteIntoKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverwriteIntoKeyword(HvOverwriteIntoKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverwriteIntoKeyword(HvOverwriteIntoKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverwriteIntoKeyword(HvOverwriteIntoKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverwriteIntoKeyword(HvOverwriteIntoKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Procedure-proc keyword nodes follow the same keyword chain. Overriding VisitKeyword
        /// changes their default visit as well.
        /// </summary>
        [DelegateRequest(1, 107, VisitorRequest.Visit)]
        protected virtual void VisitProcedureProcKeyword(HvProcedureProcKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureProcKeyword(HvProcedureProcKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureProcKeyword(HvProcedureProcKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureProcKeyword(HvProcedureProcKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureProcKeyword(HvProcedureProcKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Punctuator nodes, like operators, go directly to the Atom handlers, bypassing the
        /// keyword layer.
        /// </summary>
        [DelegateRequest(1, 108, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(HvPunctuator node, TContext ctx)
        {
            VisitAtom(node, ctx);
        }

        [DelegateRequest(1, 108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(HvPunctuator node, TContext ctx)
        {
            BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(HvPunctuator node, TContext ctx)
        {
            AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(1, 108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(HvPunctuator node, TContext ctx)
        {
            EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(1, 108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(HvPunctuator node, TContext ctx)
        {
            ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Record-reader-or-writer keyword nodes route through the Keyword handlers for each
        /// request declared here, ending at the Atom handlers.
        /// </summary>
        [DelegateRequest(1, 109, VisitorRequest.Visit)]
        protected virtual void VisitRecordReaderOrWriterKeyword(HvRecordReaderOrWriterKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecordReaderOrWriterKeyword(HvRecordReaderOrWriterKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecordReaderOrWriterKeyword(HvRecordReaderOrWriterKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecordReaderOrWriterKeyword(HvRecordReaderOrWriterKeyword node, TContext ctx)
        {
            // Like the other EnterNode handlers in this class, this one only forwards. By default,
            // entry into these nodes does whatever EnterNodeKeyword and then EnterNodeAtom do.
            EnterNodeKeyword(node, ctx);
        }

    }
}
