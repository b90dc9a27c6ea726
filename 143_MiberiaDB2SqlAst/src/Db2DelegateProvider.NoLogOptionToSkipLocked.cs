using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {

    /// <summary>
    /// The class that gathers all the delegate handlers.
    /// This is part of the SqlDelegateProvider provider pattern.
    /// </summary> 
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext> {


        /// <summary>
        /// Each DelegateRequest attribute ties the method to one traversal stage. The five methods
        /// for a node must each forward to the same general node kind, or a subclass that handles
        /// that kind would see only some stages for this node.
        /// </summary>
        [DelegateRequest(1, 251, VisitorRequest.Visit)]
        protected virtual void VisitNoLogOption(Db2NoLogOption node, TContext ctx) {

            // NoLogOption is an importing option by default, so overriding the ImportingOption
            // handlers also covers this node.
            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for NoLogOption node.
        /// </summary>    
        [DelegateRequest(1, 251, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoLogOption(Db2NoLogOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for NoLogOption node.
        /// </summary>    
        [DelegateRequest(1, 251, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoLogOption(Db2NoLogOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for NoLogOption node.
        /// </summary>
        [DelegateRequest(1, 251, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoLogOption(Db2NoLogOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for NoLogOption node.
        /// </summary>
        [DelegateRequest(1, 251, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoLogOption(Db2NoLogOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// NoWait has no more specific general counterpart than a compound node, so all five of its
        /// stages fall back to the Compound handlers.
        /// </summary>
        [DelegateRequest(1, 252, VisitorRequest.Visit)]
        protected virtual void VisitNoWait(Db2NoWait node, TContext ctx) {

            // Any Compound override in a subclass also runs for NoWait nodes unless this method is
            // overridden.
            VisitCompound(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for NoWait node.
        /// </summary>    
        [DelegateRequest(1, 252, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoWait(Db2NoWait node, TContext ctx) {

            BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for NoWait node.
        /// </summary>    
        [DelegateRequest(1, 252, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoWait(Db2NoWait node, TContext ctx) {

            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for NoWait node.
        /// </summary>
        [DelegateRequest(1, 252, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoWait(Db2NoWait node, TContext ctx) {

            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for NoWait node.
        /// </summary>
        [DelegateRequest(1, 252, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoWait(Db2NoWait node, TContext ctx) {

            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// NToNArgument and PartitionList both fall back to the PartitionArgument handlers, so one
        /// override of those covers both node kinds.
        /// </summary>
        [DelegateRequest(1, 253, VisitorRequest.Visit)]
        protected virtual void VisitNToNArgument(Db2NToNArgument node, TContext ctx) {

            // Forwards to the partition argument handler. Overriding this method alone changes
            // only the Visit stage, while the other four stages still reach PartitionArgument.
            VisitPartitionArgument(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for NToNArgument node.
        /// </summary>    
        [DelegateRequest(1, 253, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNToNArgument(Db2NToNArgument node, TContext ctx) {

            BeforeChildrenPartitionArgument(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for NToNArgument node.
        /// </summary>    
        [DelegateRequest(1, 253, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNToNArgument(Db2NToNArgument node, TContext ctx) {

            AfterChildrenPartitionArgument(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for NToNArgument node.
        /// </summary>
        [DelegateRequest(1, 253, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNToNArgument(Db2NToNArgument node, TContext ctx) {

            EnterNodePartitionArgument(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for NToNArgument node.
        /// </summary>
        [DelegateRequest(1, 253, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNToNArgument(Db2NToNArgument node, TContext ctx) {

            ExitNodePartitionArgument(node, ctx);
        }

        /// <summary>
        /// NullValueOption, PartitionOption, QuotedNullOption, QuotedValueStringDelimiterOption,
        /// RecordDelimOption, RemoteSourceOption and RequiredQuotesOption all share the
        /// ImportingOption fallback, as does NoLogOption.
        /// </summary>
        [DelegateRequest(1, 254, VisitorRequest.Visit)]
        protected virtual void VisitNullValueOption(Db2NullValueOption node, TContext ctx) {

            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for NullValueOption node.
        /// </summary>    
        [DelegateRequest(1, 254, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullValueOption(Db2NullValueOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for NullValueOption node.
        /// </summary>    
        [DelegateRequest(1, 254, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullValueOption(Db2NullValueOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for NullValueOption node.
        /// </summary>
        [DelegateRequest(1, 254, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullValueOption(Db2NullValueOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for NullValueOption node.
        /// </summary>
        [DelegateRequest(1, 254, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullValueOption(Db2NullValueOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// An ORDER OF table designator is treated as an ORDER BY value by default, so ORDER BY
        /// handling in a subclass also sees these nodes.
        /// </summary>
        [DelegateRequest(1, 255, VisitorRequest.Visit)]
        protected virtual void VisitOrderOfTableDesignator(Db2OrderOfTableDesignator node, TContext ctx) {

            // Forwards to the OrderByValue handler. Override all five stages together if this node
            // needs handling separate from ordinary ORDER BY values.
            VisitOrderByValue(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for OrderOfTableDesignator node.
        /// </summary>    
        [DelegateRequest(1, 255, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderOfTableDesignator(Db2OrderOfTableDesignator node, TContext ctx) {

            BeforeChildrenOrderByValue(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for OrderOfTableDesignator node.
        /// </summary>    
        [DelegateRequest(1, 255, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderOfTableDesignator(Db2OrderOfTableDesignator node, TContext ctx) {

            AfterChildrenOrderByValue(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for OrderOfTableDesignator node.
        /// </summary>
        [DelegateRequest(1, 255, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderOfTableDesignator(Db2OrderOfTableDesignator node, TContext ctx) {

            EnterNodeOrderByValue(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for OrderOfTableDesignator node.
        /// </summary>
        [DelegateRequest(1, 255, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderOfTableDesignator(Db2OrderOfTableDesignator node, TContext ctx) {

            ExitNodeOrderByValue(node, ctx);
        }

        /// <summary>
        /// The Db2 node shares its handler name with the ANSI node it derives from, so every stage
        /// below uses an explicit cast to reach the general handler.
        /// </summary>
        [DelegateRequest(1, 256, VisitorRequest.Visit)]
        protected virtual void VisitParameterDeclarationValue(Db2ParameterDeclarationValue node, TContext ctx) {

            // The cast is what keeps this from calling itself. Both overloads share one name, and
            // without the cast overload resolution picks this more specific Db2 overload, so it
            // would recurse until the stack overflows. Casting to SqlParameterDeclarationValue
            // routes the node to the general handler instead.
            VisitParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for ParameterDeclarationValue node.
        /// </summary>    
        [DelegateRequest(1, 256, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParameterDeclarationValue(Db2ParameterDeclarationValue node, TContext ctx) {

            // Same rule as the Visit stage: the cast to SqlParameterDeclarationValue picks the
            // general overload, and removing it turns this into unbounded self-recursion.
            BeforeChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for ParameterDeclarationValue node.
        /// </summary>    
        [DelegateRequest(1, 256, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParameterDeclarationValue(Db2ParameterDeclarationValue node, TContext ctx) {

            // The cast to SqlParameterDeclarationValue is required; without it, this same-named
            // Db2 overload would be chosen again and recurse without end.
            AfterChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for ParameterDeclarationValue node.
        /// </summary>
        [DelegateRequest(1, 256, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParameterDeclarationValue(Db2ParameterDeclarationValue node, TContext ctx) {

            // Keep the cast. The general and Db2 handlers share this name, so only the
            // SqlParameterDeclarationValue cast reaches the ANSI handler rather than this method.
            EnterNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for ParameterDeclarationValue node.
        /// </summary>
        [DelegateRequest(1, 256, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParameterDeclarationValue(Db2ParameterDeclarationValue node, TContext ctx) {

            // Keep the cast to SqlParameterDeclarationValue; without it the call binds back to
            // this overload and never returns.
            ExitNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
        }

        /// <summary>
        /// PartitionList shares the PartitionArgument fallback with NToNArgument, so a subclass
        /// that tells them apart must override these methods.
        /// </summary>
        [DelegateRequest(1, 257, VisitorRequest.Visit)]
        protected virtual void VisitPartitionList(Db2PartitionList node, TContext ctx) {

            VisitPartitionArgument(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for PartitionList node.
        /// </summary>    
        [DelegateRequest(1, 257, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionList(Db2PartitionList node, TContext ctx) {

            BeforeChildrenPartitionArgument(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for PartitionList node.
        /// </summary>    
        [DelegateRequest(1, 257, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionList(Db2PartitionList node, TContext ctx) {

            AfterChildrenPartitionArgument(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for PartitionList node.
        /// </summary>
        [DelegateRequest(1, 257, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionList(Db2PartitionList node, TContext ctx) {

            EnterNodePartitionArgument(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for PartitionList node.
        /// </summary>
        [DelegateRequest(1, 257, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionList(Db2PartitionList node, TContext ctx) {

            ExitNodePartitionArgument(node, ctx);
        }

        /// <summary>
        /// PartitionOption is an importing option here, not a partition argument, so it reaches the
        /// ImportingOption handlers and not the PartitionArgument ones.
        /// </summary>
        [DelegateRequest(1, 258, VisitorRequest.Visit)]
        protected virtual void VisitPartitionOption(Db2PartitionOption node, TContext ctx) {

            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for PartitionOption node.
        /// </summary>    
        [DelegateRequest(1, 258, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionOption(Db2PartitionOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for PartitionOption node.
        /// </summary>    
        [DelegateRequest(1, 258, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionOption(Db2PartitionOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for PartitionOption node.
        /// </summary>
        [DelegateRequest(1, 258, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionOption(Db2PartitionOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for PartitionOption node.
        /// </summary>
        [DelegateRequest(1, 258, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionOption(Db2PartitionOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// A procedure body falls back to the general routine body handlers, so routine body logic
        /// in a subclass also applies here.
        /// </summary>
        [DelegateRequest(1, 259, VisitorRequest.Visit)]
        protected virtual void VisitProcedureBody(Db2ProcedureBody node, TContext ctx) {

            // Forwards to the RoutineBody handler. The enter and exit stages below forward to the
            // same kind, so paired enter and exit logic stays balanced.
            VisitRoutineBody(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for ProcedureBody node.
        /// </summary>    
        [DelegateRequest(1, 259, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureBody(Db2ProcedureBody node, TContext ctx) {

            BeforeChildrenRoutineBody(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for ProcedureBody node.
        /// </summary>    
        [DelegateRequest(1, 259, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureBody(Db2ProcedureBody node, TContext ctx) {

            AfterChildrenRoutineBody(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for ProcedureBody node.
        /// </summary>
        [DelegateRequest(1, 259, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureBody(Db2ProcedureBody node, TContext ctx) {

            EnterNodeRoutineBody(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for ProcedureBody node.
        /// </summary>
        [DelegateRequest(1, 259, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureBody(Db2ProcedureBody node, TContext ctx) {

            ExitNodeRoutineBody(node, ctx);
        }

        /// <summary>
        /// A procedure declaration is handled as a plain statement by default, so anything a
        /// subclass does for SqlStat also runs for this node unless this method is overridden.
        /// </summary>
        [DelegateRequest(1, 260, VisitorRequest.Visit)]
        protected virtual void VisitProcedureDeclaration(Db2ProcedureDeclaration node, TContext ctx) {

            // The explicit cast to SqlStat fixes which overload receives the node, so binding
            // stays on the statement handler even if other overloads would also accept this type.
            VisitStat((SqlStat)node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for ProcedureDeclaration node.
        /// </summary>    
        [DelegateRequest(1, 260, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureDeclaration(Db2ProcedureDeclaration node, TContext ctx) {

            // Forwards to the statement handler with the same explicit SqlStat cast as the Visit
            // stage, so all five stages reach the same general node kind.
            BeforeChildrenStat((SqlStat)node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for ProcedureDeclaration node.
        /// </summary>    
        [DelegateRequest(1, 260, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureDeclaration(Db2ProcedureDeclaration node, TContext ctx) {

            // Keeps the SqlStat cast so the after-children stage binds to the statement handler,
            // matching the other stages for this node.
            AfterChildrenStat((SqlStat)node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for ProcedureDeclaration node.
        /// </summary>
        [DelegateRequest(1, 260, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureDeclaration(Db2ProcedureDeclaration node, TContext ctx) {

            // The SqlStat cast keeps enter-node handling on the statement overload, consistent
            // with the before and after stages.
            EnterNodeStat((SqlStat)node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for ProcedureDeclaration node.
        /// </summary>
        [DelegateRequest(1, 260, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureDeclaration(Db2ProcedureDeclaration node, TContext ctx) {

            // The SqlStat cast sends exit-node handling to the statement handler, so enter and
            // exit always reach the same general handler.
            ExitNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// QuotedNullOption falls back to the importing option handlers, like the other DB2 import
        /// options in this class.
        /// </summary>
        [DelegateRequest(1, 261, VisitorRequest.Visit)]
        protected virtual void VisitQuotedNullOption(Db2QuotedNullOption node, TContext ctx) {

            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for QuotedNullOption node.
        /// </summary>    
        [DelegateRequest(1, 261, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQuotedNullOption(Db2QuotedNullOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for QuotedNullOption node.
        /// </summary>    
        [DelegateRequest(1, 261, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQuotedNullOption(Db2QuotedNullOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for QuotedNullOption node.
        /// </summary>
        [DelegateRequest(1, 261, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQuotedNullOption(Db2QuotedNullOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for QuotedNullOption node.
        /// </summary>
        [DelegateRequest(1, 261, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQuotedNullOption(Db2QuotedNullOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// The string delimiter option goes through the ImportingOption handlers, like the other
        /// import options.
        /// </summary>
        [DelegateRequest(1, 262, VisitorRequest.Visit)]
        protected virtual void VisitQuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterOption node, TContext ctx) {

            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for QuotedValueStringDelimiterOption node.
        /// </summary>    
        [DelegateRequest(1, 262, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for QuotedValueStringDelimiterOption node.
        /// </summary>    
        [DelegateRequest(1, 262, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for QuotedValueStringDelimiterOption node.
        /// </summary>
        [DelegateRequest(1, 262, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for QuotedValueStringDelimiterOption node.
        /// </summary>
        [DelegateRequest(1, 262, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQuotedValueStringDelimiterOption(Db2QuotedValueStringDelimiterOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// The record delimiter option falls back to the ImportingOption handlers in every stage.
        /// </summary>
        [DelegateRequest(1, 263, VisitorRequest.Visit)]
        protected virtual void VisitRecordDelimOption(Db2RecordDelimOption node, TContext ctx) {

            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for RecordDelimOption node.
        /// </summary>    
        [DelegateRequest(1, 263, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecordDelimOption(Db2RecordDelimOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for RecordDelimOption node.
        /// </summary>    
        [DelegateRequest(1, 263, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecordDelimOption(Db2RecordDelimOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for RecordDelimOption node.
        /// </summary>
        [DelegateRequest(1, 263, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecordDelimOption(Db2RecordDelimOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for RecordDelimOption node.
        /// </summary>
        [DelegateRequest(1, 263, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecordDelimOption(Db2RecordDelimOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// The remote source option is handled as an importing option unless a subclass overrides
        /// these methods.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.Visit)]
        protected virtual void VisitRemoteSourceOption(Db2RemoteSourceOption node, TContext ctx) {

            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for RemoteSourceOption node.
        /// </summary>    
        [DelegateRequest(1, 264, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRemoteSourceOption(Db2RemoteSourceOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for RemoteSourceOption node.
        /// </summary>    
        [DelegateRequest(1, 264, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRemoteSourceOption(Db2RemoteSourceOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for RemoteSourceOption node.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRemoteSourceOption(Db2RemoteSourceOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for RemoteSourceOption node.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRemoteSourceOption(Db2RemoteSourceOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// The required quotes option forwards every stage to the ImportingOption handlers.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.Visit)]
        protected virtual void VisitRequiredQuotesOption(Db2RequiredQuotesOption node, TContext ctx) {

            VisitImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for RequiredQuotesOption node.
        /// </summary>    
        [DelegateRequest(1, 265, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRequiredQuotesOption(Db2RequiredQuotesOption node, TContext ctx) {

            BeforeChildrenImportingOption(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for RequiredQuotesOption node.
        /// </summary>    
        [DelegateRequest(1, 265, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRequiredQuotesOption(Db2RequiredQuotesOption node, TContext ctx) {

            AfterChildrenImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for RequiredQuotesOption node.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRequiredQuotesOption(Db2RequiredQuotesOption node, TContext ctx) {

            EnterNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for RequiredQuotesOption node.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRequiredQuotesOption(Db2RequiredQuotesOption node, TContext ctx) {

            ExitNodeImportingOption(node, ctx);
        }

        /// <summary>
        /// RequireMatchingIndexes and SecuredWithSecurity, like NoWait, fall back to the Compound
        /// handlers in every stage.
        /// </summary>
        [DelegateRequest(1, 266, VisitorRequest.Visit)]
        protected virtual void VisitRequireMatchingIndexes(Db2RequireMatchingIndexes node, TContext ctx) {

            VisitCompound(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for RequireMatchingIndexes node.
        /// </summary>    
        [DelegateRequest(1, 266, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRequireMatchingIndexes(Db2RequireMatchingIndexes node, TContext ctx) {

            BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for RequireMatchingIndexes node.
        /// </summary>    
        [DelegateRequest(1, 266, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRequireMatchingIndexes(Db2RequireMatchingIndexes node, TContext ctx) {

            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for RequireMatchingIndexes node.
        /// </summary>
        [DelegateRequest(1, 266, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRequireMatchingIndexes(Db2RequireMatchingIndexes node, TContext ctx) {

            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for RequireMatchingIndexes node.
        /// </summary>
        [DelegateRequest(1, 266, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRequireMatchingIndexes(Db2RequireMatchingIndexes node, TContext ctx) {

            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SecuredWithSecurity reaches the Compound handlers, so generic compound handling also
        /// applies to it.
        /// </summary>
        [DelegateRequest(1, 267, VisitorRequest.Visit)]
        protected virtual void VisitSecuredWithSecurity(Db2SecuredWithSecurity node, TContext ctx) {

            VisitCompound(node, ctx);
        }


        /// <summary>
        /// Virtual method Before Children for SecuredWithSecurity node.
        /// </summary>    
        [DelegateRequest(1, 267, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSecuredWithSecurity(Db2SecuredWithSecurity node, TContext ctx) {

            BeforeChildrenCompound(node, ctx);
        }


        /// <summary>
        /// Virtual method After Children for SecuredWithSecurity node.
        /// </summary>    
        [DelegateRequest(1, 267, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSecuredWithSecurity(Db2SecuredWithSecurity node, TContext ctx) {

            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Virtual method Enter node for SecuredWithSecurity node.
        /// </summary>
        [DelegateRequest(1, 267, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSecuredWithSecurity(Db2SecuredWithSecurity node, TContext ctx) {

            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Virtual method Exit node for SecuredWithSecurity node.
        /// </summary>
        [DelegateRequest(1, 267, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSecuredWithSecurity(Db2SecuredWithSecurity node, TContext ctx) {

            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SKIP LOCKED is visited as a SELECT body clause, so SelectBodyClause handling in a
        /// subclass also sees this node.
        /// </summary>
        [DelegateRequest(1, 268, VisitorRequest.Visit)]
        protected virtual void VisitSkipLocked(Db2SkipLocked node, TContext ctx) {

            // Forwards to the SelectBodyClause handler; override this method to treat SKIP LOCKED
            // differently from other select body clauses.
            VisitSelectBodyClause(node, ctx);
        }

    }

}
