/*
 * Routes visitor callbacks for twenty grant node types, numbered 217 through 236 in their
 * DelegateRequest tags, to the shared compound handlers inherited from SqlDelegateProvider. Each
 * method carries a tag with a first argument of 1, the node's number and one visitor phase. It
 * takes the concrete node type plus the caller's TContext and forwards both unchanged to the
 * Compound method of the same phase. No fields are read or written, so anything that must pass
 * between phases has to live in ctx or in the compound handlers. Every method is protected
 * virtual, so a subclass can replace the handling of one node type and phase while all the others
 * keep the compound behavior.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> :
        SqlDelegateProvider<TContext>
    {
        #region T12Data DCL Statements (217-236)

        /// <summary>
        /// TdDropZoneGrant uses number 217; on entry the node is passed as-is to EnterNodeCompound
        /// with the same context, so any per-node setup done there applies to this grant too.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropZoneGrant(TdDropZoneGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        /// <summary>
        /// Mirrors the entry handler by handing the same node and context to ExitNodeCompound. A
        /// subclass that overrides only one of this pair still gets the compound version of the
        /// other, so state it opens on entry must be closed by its own matching exit override.
        /// </summary>
        [DelegateRequest(1, 217, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropZoneGrant(TdDropZoneGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// From here each number from 218 through 235 has five handlers, one per phase: Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode. Each handler has its phase in its
        /// name and forwards to the Compound method of that phase. When adding a node type, keep
        /// the tag's phase, the method name and the forwarded call in step, as every handler here
        /// does.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.Visit)]
        protected virtual void VisitDumpGrant(TdDumpGrant node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// The concrete TdDumpGrant is widened when handed to BeforeChildrenCompound, so every
        /// grant type in this file must convert to that method's parameter type for the call to
        /// compile.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDumpGrant(TdDumpGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 218, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDumpGrant(TdDumpGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode are tagged apart from Visit, so a subclass can hook the entry or
        /// exit of a TdDumpGrant without replacing its Visit handler.
        /// </summary>
        [DelegateRequest(1, 218, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDumpGrant(TdDumpGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 218, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDumpGrant(TdDumpGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdGlopMemberGrant takes number 219; nothing about the grant kind is inspected here, and
        /// the compound handlers receive the very same node object, which is all they have to tell
        /// grant kinds apart.
        /// </summary>
        [DelegateRequest(1, 219, VisitorRequest.Visit)]
        protected virtual void VisitGlopMemberGrant(TdGlopMemberGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 219, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGlopMemberGrant(TdGlopMemberGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 219, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGlopMemberGrant(TdGlopMemberGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 219, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGlopMemberGrant(TdGlopMemberGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 219, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGlopMemberGrant(TdGlopMemberGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Worked example: when a TdMacroGrant is visited, the Visit tag with number 220 matches
        /// this method, which calls VisitCompound(node, ctx); the method returns void, so any
        /// result can flow back only through ctx or through side effects of the compound handler.
        /// </summary>
        [DelegateRequest(1, 220, VisitorRequest.Visit)]
        protected virtual void VisitMacroGrant(TdMacroGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 220, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMacroGrant(TdMacroGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 220, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMacroGrant(TdMacroGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 220, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMacroGrant(TdMacroGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 220, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMacroGrant(TdMacroGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdMonitorResourceGrant is number 221. The first tag argument is 1 in every tag of this
        /// file, so only the second argument sets the node types apart, and each type here has its
        /// own.
        /// </summary>
        [DelegateRequest(1, 221, VisitorRequest.Visit)]
        protected virtual void VisitMonitorResourceGrant(TdMonitorResourceGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 221, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMonitorResourceGrant(TdMonitorResourceGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 221, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMonitorResourceGrant(TdMonitorResourceGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 221, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMonitorResourceGrant(TdMonitorResourceGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 221, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMonitorResourceGrant(TdMonitorResourceGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdMonitorSessionGrant takes 222. The numbers run consecutively in alphabetical order of
        /// the type names, from DropZone at 217 to Udttype at 236, so a gap or a repeat stands out
        /// when a new grant type is inserted.
        /// </summary>
        [DelegateRequest(1, 222, VisitorRequest.Visit)]
        protected virtual void VisitMonitorSessionGrant(TdMonitorSessionGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 222, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMonitorSessionGrant(TdMonitorSessionGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 222, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMonitorSessionGrant(TdMonitorSessionGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 222, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMonitorSessionGrant(TdMonitorSessionGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 222, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMonitorSessionGrant(TdMonitorSessionGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The six Override grants, 223 to 228, are wired identically. Overriding
        /// VisitOverrideSelectGrant, for example, changes number 227 alone and leaves 223 to 226
        /// and 228 on VisitCompound.
        /// </summary>
        [DelegateRequest(1, 223, VisitorRequest.Visit)]
        protected virtual void VisitOverrideDeleteGrant(TdOverrideDeleteGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 223, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverrideDeleteGrant(TdOverrideDeleteGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 223, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverrideDeleteGrant(TdOverrideDeleteGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 223, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverrideDeleteGrant(TdOverrideDeleteGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 223, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverrideDeleteGrant(TdOverrideDeleteGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// For 224, the BeforeChildren and AfterChildren handlers both delegate to their compound
        /// counterparts, so any work done around a TdOverrideDumpGrant's children belongs in those
        /// counterparts rather than here.
        /// </summary>
        [DelegateRequest(1, 224, VisitorRequest.Visit)]
        protected virtual void VisitOverrideDumpGrant(TdOverrideDumpGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 224, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverrideDumpGrant(TdOverrideDumpGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 224, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverrideDumpGrant(TdOverrideDumpGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 224, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverrideDumpGrant(TdOverrideDumpGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 224, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverrideDumpGrant(TdOverrideDumpGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdOverrideInsertGrant, number 225: these handlers never inspect ctx, so whatever
        /// TContext a concrete subclass chooses reaches the compound methods untouched.
        /// </summary>
        [DelegateRequest(1, 225, VisitorRequest.Visit)]
        protected virtual void VisitOverrideInsertGrant(TdOverrideInsertGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 225, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverrideInsertGrant(TdOverrideInsertGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 225, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverrideInsertGrant(TdOverrideInsertGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 225, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverrideInsertGrant(TdOverrideInsertGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 225, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverrideInsertGrant(TdOverrideInsertGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Because each body is a single forwarding call, an override for 226 that still wants the
        /// default can call base.VisitOverrideRestoreGrant(node, ctx), which in turn reaches
        /// VisitCompound.
        /// </summary>
        [DelegateRequest(1, 226, VisitorRequest.Visit)]
        protected virtual void VisitOverrideRestoreGrant(TdOverrideRestoreGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 226, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverrideRestoreGrant(TdOverrideRestoreGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 226, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverrideRestoreGrant(TdOverrideRestoreGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 226, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverrideRestoreGrant(TdOverrideRestoreGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 226, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverrideRestoreGrant(TdOverrideRestoreGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// The class is abstract, so these handlers run only through a concrete subclass; for
        /// number 227 that subclass follows the compound path unless it overrides this method.
        /// </summary>
        [DelegateRequest(1, 227, VisitorRequest.Visit)]
        protected virtual void VisitOverrideSelectGrant(TdOverrideSelectGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 227, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverrideSelectGrant(TdOverrideSelectGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 227, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverrideSelectGrant(TdOverrideSelectGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 227, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverrideSelectGrant(TdOverrideSelectGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 227, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverrideSelectGrant(TdOverrideSelectGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdOverrideUpdateGrant, number 228, closes the Override group with the same five-phase
        /// forwarding as 223 through 227.
        /// </summary>
        [DelegateRequest(1, 228, VisitorRequest.Visit)]
        protected virtual void VisitOverrideUpdateGrant(TdOverrideUpdateGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 228, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverrideUpdateGrant(TdOverrideUpdateGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 228, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverrideUpdateGrant(TdOverrideUpdateGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 228, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverrideUpdateGrant(TdOverrideUpdateGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 228, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverrideUpdateGrant(TdOverrideUpdateGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdRestoreGrant (229) and TdOverrideRestoreGrant (226) are separate node types with
        /// separate numbers and separate methods, so overriding a handler for one leaves the other
        /// unchanged.
        /// </summary>
        [DelegateRequest(1, 229, VisitorRequest.Visit)]
        protected virtual void VisitRestoreGrant(TdRestoreGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 229, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestoreGrant(TdRestoreGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 229, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestoreGrant(TdRestoreGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 229, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestoreGrant(TdRestoreGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 229, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestoreGrant(TdRestoreGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Numbers 230 and 231 differ only in node type and number. A TdRollbackDatabaseGrant
        /// cannot be passed to the 231 handlers, because each method's parameter is typed to its
        /// own node class.
        /// </summary>
        [DelegateRequest(1, 230, VisitorRequest.Visit)]
        protected virtual void VisitRollbackDatabaseGrant(TdRollbackDatabaseGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 230, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRollbackDatabaseGrant(TdRollbackDatabaseGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 230, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRollbackDatabaseGrant(TdRollbackDatabaseGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 230, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRollbackDatabaseGrant(TdRollbackDatabaseGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 230, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRollbackDatabaseGrant(TdRollbackDatabaseGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        [DelegateRequest(1, 231, VisitorRequest.Visit)]
        protected virtual void VisitRollforwardDatabaseGrant(TdRollforwardDatabaseGrant node, TContext ctx) => VisitCompound(node, ctx);
        /// <summary>
        /// The BeforeChildren handler for 231 is paired with the AfterChildren handler below; both
        /// forward to the matching compound phase and keep nothing between the two calls.
        /// </summary>
        [DelegateRequest(1, 231, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRollforwardDatabaseGrant(TdRollforwardDatabaseGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 231, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRollforwardDatabaseGrant(TdRollforwardDatabaseGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 231, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRollforwardDatabaseGrant(TdRollforwardDatabaseGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 231, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRollforwardDatabaseGrant(TdRollforwardDatabaseGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdSetResourceRateGrant takes 232 and TdSetSessionRateGrant takes 233; the two groups are
        /// built the same way and share the compound handlers, so a change to those handlers
        /// reaches both.
        /// </summary>
        [DelegateRequest(1, 232, VisitorRequest.Visit)]
        protected virtual void VisitSetResourceRateGrant(TdSetResourceRateGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 232, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetResourceRateGrant(TdSetResourceRateGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 232, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetResourceRateGrant(TdSetResourceRateGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 232, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetResourceRateGrant(TdSetResourceRateGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 232, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetResourceRateGrant(TdSetResourceRateGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// For 233, Visit forwards to VisitCompound exactly as its neighbors do; to make a
        /// session-rate grant behave differently, override the handler for the phase that needs it.
        /// </summary>
        [DelegateRequest(1, 233, VisitorRequest.Visit)]
        protected virtual void VisitSetSessionRateGrant(TdSetSessionRateGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 233, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetSessionRateGrant(TdSetSessionRateGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 233, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetSessionRateGrant(TdSetSessionRateGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 233, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetSessionRateGrant(TdSetSessionRateGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 233, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetSessionRateGrant(TdSetSessionRateGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Numbers 234 to 236 cover TdUdtGrant, TdUdtmethodGrant and TdUdttypeGrant. The lowercase
        /// inner segments are part of the type names, and the method names copy them exactly.
        /// </summary>
        [DelegateRequest(1, 234, VisitorRequest.Visit)]
        protected virtual void VisitUdtGrant(TdUdtGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 234, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUdtGrant(TdUdtGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 234, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUdtGrant(TdUdtGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 234, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUdtGrant(TdUdtGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 234, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUdtGrant(TdUdtGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdUdtmethodGrant, number 235, is the last type in this file with all five phase
        /// handlers, each forwarding node and ctx to its compound counterpart.
        /// </summary>
        [DelegateRequest(1, 235, VisitorRequest.Visit)]
        protected virtual void VisitUdtmethodGrant(TdUdtmethodGrant node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 235, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUdtmethodGrant(TdUdtmethodGrant node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 235, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUdtmethodGrant(TdUdtmethodGrant node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 235, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUdtmethodGrant(TdUdtmethodGrant node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 235, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUdtmethodGrant(TdUdtmethodGrant node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// TdUdttypeGrant, number 236, is tagged here for the Visit phase and forwards straight to
        /// VisitCompound, ending the 217 to 236 range named by the region.
        /// </summary>
        [DelegateRequest(1, 236, VisitorRequest.Visit)]
        protected virtual void VisitUdttypeGrant(TdUdttypeGrant node, TContext ctx) => VisitCompound(node, ctx);

        #endregion
    }
}
