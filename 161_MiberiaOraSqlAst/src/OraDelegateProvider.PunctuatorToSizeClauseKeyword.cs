/*
 * Forwards visitor callbacks for Ora-prefixed syntax nodes, from OraProcedureOrFunctionKeyword
 * through OraSizeClauseKeyword, to the shared handlers of the base provider. Each method carries a
 * DelegateRequest attribute with the value 1, a number that stays the same within a region and
 * rises from 1285 to 1303, and a VisitorRequest phase. Its body is one call to the matching
 * Keyword or Atom handler, with the same node and context. Keyword types go to the Keyword
 * handlers, and OraPunctuator is cast to SqlAtom and goes to the Atom handlers. None of these
 * methods keeps state; any state lives in the TContext passed straight through.
 */
#pragma warning disable IDE1006
#pragma warning disable CS1591

namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using DelegateRequestAttribute = Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute;

    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

		#region OraProcedureOrFunctionKeyword

        /// <summary>
        /// Only AfterChildren, EnterNode and ExitNode are declared for
        /// OraProcedureOrFunctionKeyword in this region, and all three share 1285 as the
        /// attribute's second argument. The node is passed without a cast, so it reaches
        /// AfterChildrenKeyword through implicit conversion to that handler's parameter type.
        /// </summary>
        [DelegateRequest(1, 1285, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureOrFunctionKeyword(OraProcedureOrFunctionKeyword node, TContext ctx)
        {
            // The keyword handler's effect is the whole effect of this phase. An override that
            // never calls base.AfterChildrenProcedureOrFunctionKeyword drops the shared keyword
            // handling for this node type only, while other keyword types still get it.
            AfterChildrenKeyword(node, ctx);
        }
        
        /// <summary>
        /// Pairs with ExitNodeProcedureOrFunctionKeyword below. Both forward to the keyword
        /// handlers, so any enter/exit bookkeeping those handlers keep in ctx stays balanced unless
        /// a subclass overrides just one of the two.
        /// </summary>
        [DelegateRequest(1, 1285, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureOrFunctionKeyword(OraProcedureOrFunctionKeyword node, TContext ctx)
        {
            // ctx is handed on unchanged, so whatever EnterNodeKeyword records there is visible to
            // the later phases for this node.
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1285, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureOrFunctionKeyword(OraProcedureOrFunctionKeyword node, TContext ctx)
        {
            // Mirrors the EnterNode call above, with the same node and the same context object.
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraPunctuator

        /// <summary>
        /// All five OraPunctuator handlers use 1286 and go to the Atom family of handlers instead
        /// of the Keyword family. A punctuator therefore gets the generic atom treatment in every
        /// phase, including Visit and BeforeChildren.
        /// </summary>
        [DelegateRequest(1, 1286, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(OraPunctuator node, TContext ctx)
        {
            // The explicit cast gives the argument the static type SqlAtom, so the call binds to a
            // VisitAtom overload that accepts SqlAtom. If the node were not a SqlAtom at run time,
            // the cast would throw InvalidCastException before VisitAtom ran.
            VisitAtom((SqlAtom)node, ctx);
        }

        /// <summary>
        /// Same cast-and-forward pattern as VisitPunctuator. The cast is what sends this phase to
        /// the atom handler and not to some other overload the node type might also match.
        /// </summary>
        [DelegateRequest(1, 1286, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(OraPunctuator node, TContext ctx)
        {
            // BeforeChildrenAtom receives the same node reference, only typed as SqlAtom, so it
            // sees all of the punctuator's data.
            BeforeChildrenAtom((SqlAtom)node, ctx);
        }

        [DelegateRequest(1, 1286, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(OraPunctuator node, TContext ctx)
        {
            // Forwards the phase after the children are done. Keeping the cast the same across all
            // five phases means an atom handler that starts work in one phase finishes it on the
            // same node in the matching phase.
            AfterChildrenAtom((SqlAtom)node, ctx);
        }
        
        [DelegateRequest(1, 1286, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(OraPunctuator node, TContext ctx)
        {
             // EnterNodeAtom sees the node only through its SqlAtom type, so any state it stores
             // in ctx is keyed or typed by the atom, not by OraPunctuator.
             EnterNodeAtom((SqlAtom)node, ctx);
        }
        
        [DelegateRequest(1, 1286, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(OraPunctuator node, TContext ctx)
        {
             // Closing counterpart of EnterNodePunctuator. Overriding only one of the two could
             // leave atom-level context changes unmatched.
             ExitNodeAtom((SqlAtom)node, ctx);
        }

		#endregion

		#region OraReadWriteKeyword

        /// <summary>
        /// OraReadWriteKeyword has all five phases under the shared number 1287, and each phase
        /// forwards to the keyword handler of the same name.
        /// </summary>
        [DelegateRequest(1, 1287, VisitorRequest.Visit)]
        protected virtual void VisitReadWriteKeyword(OraReadWriteKeyword node, TContext ctx)
        {
            // Passing node directly lets overload resolution pick VisitKeyword through implicit
            // conversion. If the node type stopped converting to that parameter type, this line
            // would no longer compile.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1287, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReadWriteKeyword(OraReadWriteKeyword node, TContext ctx)
        {
            // Runs the keyword's BeforeChildren logic. Putting code before this call in an
            // override would make it run ahead of the shared handling.
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1287, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReadWriteKeyword(OraReadWriteKeyword node, TContext ctx)
        {
            // Forwards to AfterChildrenKeyword. Code placed after this call in an override runs
            // once the shared keyword handling is done.
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1287, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReadWriteKeyword(OraReadWriteKeyword node, TContext ctx)
        {
            // EnterNode for this node type does only what the generic keyword enter logic does.
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1287, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReadWriteKeyword(OraReadWriteKeyword node, TContext ctx)
        {
            // Keeps ExitNode in step with EnterNodeReadWriteKeyword, since both go to the keyword
            // family.
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraReferencingOptionKeyword

        /// <summary>
        /// OraReferencingOptionKeyword uses 1288 for all five phases, one number higher than the
        /// region above, and each phase goes to the keyword handler of the same name.
        /// </summary>
        [DelegateRequest(1, 1288, VisitorRequest.Visit)]
        protected virtual void VisitReferencingOptionKeyword(OraReferencingOptionKeyword node, TContext ctx)
        {
            // Gives this node no behaviour beyond VisitKeyword. A subclass that needs to tell
            // referencing options apart from other keywords overrides this method and can still
            // call base.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1288, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferencingOptionKeyword(OraReferencingOptionKeyword node, TContext ctx)
        {
            // Same forwarding as the Visit phase, for the step before children.
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1288, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferencingOptionKeyword(OraReferencingOptionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1288, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferencingOptionKeyword(OraReferencingOptionKeyword node, TContext ctx)
        {
            // Enter phase goes to the generic keyword handler with the same ctx.
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1288, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferencingOptionKeyword(OraReferencingOptionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRefreshMethodKeyword

        /// <summary>
        /// OraRefreshMethodKeyword shares 1289 across its five phases, and every body forwards to
        /// the keyword family.
        /// </summary>
        [DelegateRequest(1, 1289, VisitorRequest.Visit)]
        protected virtual void VisitRefreshMethodKeyword(OraRefreshMethodKeyword node, TContext ctx)
        {
            // For example, an override that writes extra output and then calls
            // base.VisitRefreshMethodKeyword gives the extra output plus the normal keyword visit,
            // and no other node type is affected.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1289, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefreshMethodKeyword(OraRefreshMethodKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1289, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefreshMethodKeyword(OraRefreshMethodKeyword node, TContext ctx)
        {
            // After-children handling falls through to the keyword handler unchanged.
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1289, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefreshMethodKeyword(OraRefreshMethodKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1289, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefreshMethodKeyword(OraRefreshMethodKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRefreshOnOptionKeyword

        /// <summary>
        /// OraRefreshOnOptionKeyword takes 1290, and its five methods match the keyword forwarding
        /// pattern exactly.
        /// </summary>
        [DelegateRequest(1, 1290, VisitorRequest.Visit)]
        protected virtual void VisitRefreshOnOptionKeyword(OraRefreshOnOptionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1290, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRefreshOnOptionKeyword(OraRefreshOnOptionKeyword node, TContext ctx)
        {
            // Forwards to BeforeChildrenKeyword, so this node type gets the generic keyword
            // behaviour before children.
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1290, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRefreshOnOptionKeyword(OraRefreshOnOptionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1290, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRefreshOnOptionKeyword(OraRefreshOnOptionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1290, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRefreshOnOptionKeyword(OraRefreshOnOptionKeyword node, TContext ctx)
        {
            // ExitNode completes the set of five keyword-forwarding phases for this node type.
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRestrictReferencePragmaKeyword

        [DelegateRequest(1, 1291, VisitorRequest.Visit)]
        protected virtual void VisitRestrictReferencePragmaKeyword(OraRestrictReferencePragmaKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1291, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestrictReferencePragmaKeyword(OraRestrictReferencePragmaKeyword node, TContext ctx)
        {
            // Before-children step goes to the keyword handler with the same node and ctx.
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1291, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestrictReferencePragmaKeyword(OraRestrictReferencePragmaKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1291, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestrictReferencePragmaKeyword(OraRestrictReferencePragmaKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1291, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestrictReferencePragmaKeyword(OraRestrictReferencePragmaKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraReturnReturningKeyword

        /// <summary>
        /// OraReturnReturningKeyword takes 1292, and its five phases forward to the keyword
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 1292, VisitorRequest.Visit)]
        protected virtual void VisitReturnReturningKeyword(OraReturnReturningKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1292, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnReturningKeyword(OraReturnReturningKeyword node, TContext ctx)
        {
            // This node type gets no BeforeChildren behaviour of its own; the shared keyword
            // handler supplies all of it.
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1292, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnReturningKeyword(OraReturnReturningKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1292, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnReturningKeyword(OraReturnReturningKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1292, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnReturningKeyword(OraReturnReturningKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRowColumnKeyword

        /// <summary>
        /// OraRowColumnKeyword uses 1293, following the same five-phase keyword forwarding.
        /// </summary>
        [DelegateRequest(1, 1293, VisitorRequest.Visit)]
        protected virtual void VisitRowColumnKeyword(OraRowColumnKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1293, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowColumnKeyword(OraRowColumnKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1293, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowColumnKeyword(OraRowColumnKeyword node, TContext ctx)
        {
            // After-children work is delegated entirely to AfterChildrenKeyword.
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1293, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowColumnKeyword(OraRowColumnKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1293, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowColumnKeyword(OraRowColumnKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRowCountBulkRowCountKeyword

        /// <summary>
        /// OraRowCountBulkRowCountKeyword takes 1294, and its handlers forward to the keyword
        /// family in all five phases.
        /// </summary>
        [DelegateRequest(1, 1294, VisitorRequest.Visit)]
        protected virtual void VisitRowCountBulkRowCountKeyword(OraRowCountBulkRowCountKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1294, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowCountBulkRowCountKeyword(OraRowCountBulkRowCountKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1294, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowCountBulkRowCountKeyword(OraRowCountBulkRowCountKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1294, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowCountBulkRowCountKeyword(OraRowCountBulkRowCountKeyword node, TContext ctx)
        {
            // Enter phase goes to the generic keyword handler.
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1294, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowCountBulkRowCountKeyword(OraRowCountBulkRowCountKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRowIdTypeKeyword

        /// <summary>
        /// OraRowIdTypeKeyword uses 1295, and each of its five phases makes a single call to the
        /// keyword handler of the same name.
        /// </summary>
        [DelegateRequest(1, 1295, VisitorRequest.Visit)]
        protected virtual void VisitRowIdTypeKeyword(OraRowIdTypeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1295, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowIdTypeKeyword(OraRowIdTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1295, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowIdTypeKeyword(OraRowIdTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1295, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowIdTypeKeyword(OraRowIdTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1295, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowIdTypeKeyword(OraRowIdTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRowNoRowDependenciesKeyword

        /// <summary>
        /// OraRowNoRowDependenciesKeyword takes 1296, and all five phases forward to the keyword
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 1296, VisitorRequest.Visit)]
        protected virtual void VisitRowNoRowDependenciesKeyword(OraRowNoRowDependenciesKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1296, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowNoRowDependenciesKeyword(OraRowNoRowDependenciesKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1296, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowNoRowDependenciesKeyword(OraRowNoRowDependenciesKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1296, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowNoRowDependenciesKeyword(OraRowNoRowDependenciesKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1296, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowNoRowDependenciesKeyword(OraRowNoRowDependenciesKeyword node, TContext ctx)
        {
            // Exit phase goes to ExitNodeKeyword, matching the enter call above.
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRowTableKeyword

        /// <summary>
        /// OraRowTableKeyword uses 1297, with the same five keyword-forwarding methods.
        /// </summary>
        [DelegateRequest(1, 1297, VisitorRequest.Visit)]
        protected virtual void VisitRowTableKeyword(OraRowTableKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1297, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowTableKeyword(OraRowTableKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1297, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowTableKeyword(OraRowTableKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1297, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowTableKeyword(OraRowTableKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1297, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowTableKeyword(OraRowTableKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraRowTypeTypeKeyword

        /// <summary>
        /// OraRowTypeTypeKeyword takes 1298, and its phases forward to the keyword handlers with
        /// node and ctx unchanged.
        /// </summary>
        [DelegateRequest(1, 1298, VisitorRequest.Visit)]
        protected virtual void VisitRowTypeTypeKeyword(OraRowTypeTypeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1298, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowTypeTypeKeyword(OraRowTypeTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1298, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowTypeTypeKeyword(OraRowTypeTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1298, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowTypeTypeKeyword(OraRowTypeTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1298, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowTypeTypeKeyword(OraRowTypeTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraScalarTableKeyword

        /// <summary>
        /// OraScalarTableKeyword uses 1299, and its five phases forward to the keyword family.
        /// </summary>
        [DelegateRequest(1, 1299, VisitorRequest.Visit)]
        protected virtual void VisitScalarTableKeyword(OraScalarTableKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1299, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScalarTableKeyword(OraScalarTableKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1299, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScalarTableKeyword(OraScalarTableKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1299, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScalarTableKeyword(OraScalarTableKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1299, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScalarTableKeyword(OraScalarTableKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraScaleShardKeyword

        /// <summary>
        /// OraScaleShardKeyword takes 1300, again forwarding all five phases to the keyword
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 1300, VisitorRequest.Visit)]
        protected virtual void VisitScaleShardKeyword(OraScaleShardKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1300, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScaleShardKeyword(OraScaleShardKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1300, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScaleShardKeyword(OraScaleShardKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1300, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScaleShardKeyword(OraScaleShardKeyword node, TContext ctx)
        {
            // Enter phase goes to EnterNodeKeyword without a cast, as in the keyword regions
            // above.
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1300, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScaleShardKeyword(OraScaleShardKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraScnOrTimestampKeyword

        /// <summary>
        /// OraScnOrTimestampKeyword uses 1301, with its five phases forwarding to the keyword
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 1301, VisitorRequest.Visit)]
        protected virtual void VisitScnOrTimestampKeyword(OraScnOrTimestampKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1301, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScnOrTimestampKeyword(OraScnOrTimestampKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1301, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScnOrTimestampKeyword(OraScnOrTimestampKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1301, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScnOrTimestampKeyword(OraScnOrTimestampKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1301, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScnOrTimestampKeyword(OraScnOrTimestampKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraSecureBasicFileKeyword

        /// <summary>
        /// OraSecureBasicFileKeyword takes 1302, and all five of its methods forward to the keyword
        /// family.
        /// </summary>
        [DelegateRequest(1, 1302, VisitorRequest.Visit)]
        protected virtual void VisitSecureBasicFileKeyword(OraSecureBasicFileKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 1302, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSecureBasicFileKeyword(OraSecureBasicFileKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 1302, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSecureBasicFileKeyword(OraSecureBasicFileKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1302, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSecureBasicFileKeyword(OraSecureBasicFileKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }
        
        [DelegateRequest(1, 1302, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSecureBasicFileKeyword(OraSecureBasicFileKeyword node, TContext ctx)
        {
            // Exit phase completes the forwarding for 1302.
            ExitNodeKeyword(node, ctx);
        }

		#endregion

		#region OraSizeClauseKeyword

        /// <summary>
        /// OraSizeClauseKeyword, number 1303, declares only the Visit phase in this region, and
        /// that phase forwards to VisitKeyword.
        /// </summary>
        [DelegateRequest(1, 1303, VisitorRequest.Visit)]
        protected virtual void VisitSizeClauseKeyword(OraSizeClauseKeyword node, TContext ctx)
        {
            // The node goes straight to VisitKeyword with the same context. An override here
            // changes how size-clause keywords are visited without changing any other keyword
            // type.
            VisitKeyword(node, ctx);
        }

		#endregion
        
    }
}
