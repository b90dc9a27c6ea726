/*
 * Declares one virtual handler per node type and per VisitorRequest kind (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode), each tagged with a DelegateRequest attribute carrying two
 * numbers and the kind. No handler here does any work of its own: each passes the node and context
 * unchanged to the handler of the same kind for a broader category, namely Compound,
 * AlterStatement, AlterSessionSetOrUnset, DataDefinitionLanguage or StartOption. A node therefore
 * gets its category's behavior by default, and a derived provider can override a single handler to
 * special-case one node type in one phase. The context is passed through untouched, so any state
 * shared between callbacks lives in the TContext object the caller supplies. The order in which
 * phases run is decided by whatever invokes these handlers, not by this class.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
	
public abstract partial class SfDelegateProvider<TContext>:Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// All handlers for one node type carry the same pair of attribute numbers, here 1 and 121, and
    /// differ only in the VisitorRequest value. When you add a node type, give its handlers one
    /// shared second number that differs from its neighbours' numbers, as every group in this class
    /// does.
    /// </summary>
    [DelegateRequest(1,121,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithAggregationPolicy(SfWithAggregationPolicy node, TContext ctx)
    {
        // Because this forwards to ExitNodeCompound, an SfWithAggregationPolicy node leaves the
        // walk with whatever exit behavior compound nodes have, unless a derived provider
        // overrides this method.
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the five handlers for SfWithContactClause, all tagged 122. Each one forwards to
    /// the Compound handler of the same phase: Visit to Visit, EnterNode to EnterNode, and so on.
    /// Keeping the phases matched matters, because forwarding to a different phase would run the
    /// category's logic at the wrong point of the walk.
    /// </summary>
    [DelegateRequest(1,122,VisitorRequest.Visit)]
    protected virtual void VisitWithContactClause(SfWithContactClause node, TContext ctx)
    {
        // The node is passed with no cast, so SfWithContactClause must stay convertible to the
        // compound handler's parameter type. If the node type stops deriving from that type, this
        // line no longer compiles.
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,122,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithContactClause(SfWithContactClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,122,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithContactClause(SfWithContactClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,122,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithContactClause(SfWithContactClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,122,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithContactClause(SfWithContactClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfWithJoinPolicy, all tagged 123. They use the same Compound
    /// forwarding as the other With-clause nodes, so a join-policy node behaves like any compound
    /// node until one of these is overridden.
    /// </summary>
    [DelegateRequest(1,123,VisitorRequest.Visit)]
    protected virtual void VisitWithJoinPolicy(SfWithJoinPolicy node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,123,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithJoinPolicy(SfWithJoinPolicy node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,123,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithJoinPolicy(SfWithJoinPolicy node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,123,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithJoinPolicy(SfWithJoinPolicy node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,123,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithJoinPolicy(SfWithJoinPolicy node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfWithPrivacyDomain, all tagged 124. Each forwards to the
    /// Compound handler of the same phase.
    /// </summary>
    [DelegateRequest(1,124,VisitorRequest.Visit)]
    protected virtual void VisitWithPrivacyDomain(SfWithPrivacyDomain node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,124,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithPrivacyDomain(SfWithPrivacyDomain node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,124,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithPrivacyDomain(SfWithPrivacyDomain node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,124,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithPrivacyDomain(SfWithPrivacyDomain node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,124,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithPrivacyDomain(SfWithPrivacyDomain node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfWithPrivacyPolicy, all tagged 125. They forward to the Compound
    /// handlers, like the privacy-domain group above.
    /// </summary>
    [DelegateRequest(1,125,VisitorRequest.Visit)]
    protected virtual void VisitWithPrivacyPolicy(SfWithPrivacyPolicy node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,125,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithPrivacyPolicy(SfWithPrivacyPolicy node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,125,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithPrivacyPolicy(SfWithPrivacyPolicy node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,125,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithPrivacyPolicy(SfWithPrivacyPolicy node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,125,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithPrivacyPolicy(SfWithPrivacyPolicy node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfWithStorageLifecyclePolicy, all tagged 126, and they are the
    /// last With-clause group in this class. Each forwards to the Compound handler of the same
    /// phase.
    /// </summary>
    [DelegateRequest(1,126,VisitorRequest.Visit)]
    protected virtual void VisitWithStorageLifecyclePolicy(SfWithStorageLifecyclePolicy node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,126,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithStorageLifecyclePolicy(SfWithStorageLifecyclePolicy node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,126,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithStorageLifecyclePolicy(SfWithStorageLifecyclePolicy node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,126,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithStorageLifecyclePolicy(SfWithStorageLifecyclePolicy node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,126,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithStorageLifecyclePolicy(SfWithStorageLifecyclePolicy node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfAlterSession, all tagged 127. Unlike the groups above, they
    /// forward to the AlterStatement handlers, so this node gets alter-statement behavior rather
    /// than plain compound behavior.
    /// </summary>
    [DelegateRequest(1,127,VisitorRequest.Visit)]
    protected virtual void VisitAlterSession(SfAlterSession node, TContext ctx)
    {
        // If a derived provider overrides VisitAlterStatement, that override also runs for
        // alter-session nodes through this call, unless VisitAlterSession itself is overridden.
        VisitAlterStatement(node, ctx);
    }


    [DelegateRequest(1,127,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterSession(SfAlterSession node, TContext ctx)
    {
        BeforeChildrenAlterStatement(node, ctx);
    }


    [DelegateRequest(1,127,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterSession(SfAlterSession node, TContext ctx)
    {
        AfterChildrenAlterStatement(node, ctx);
    }


    [DelegateRequest(1,127,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterSession(SfAlterSession node, TContext ctx)
    {
        EnterNodeAlterStatement(node, ctx);
    }


    [DelegateRequest(1,127,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterSession(SfAlterSession node, TContext ctx)
    {
        ExitNodeAlterStatement(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfAlterSessionSet, all tagged 128. Both they and the
    /// SfAlterSessionUnset handlers forward to the AlterSessionSetOrUnset handlers. Overriding one
    /// of those shared handlers therefore changes SET and UNSET together, while overriding a
    /// handler here changes only the set form.
    /// </summary>
    [DelegateRequest(1,128,VisitorRequest.Visit)]
    protected virtual void VisitAlterSessionSet(SfAlterSessionSet node, TContext ctx)
    {
        // The set node goes through the shared set-or-unset visit path; the compound path is not
        // called directly from here.
        VisitAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,128,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterSessionSet(SfAlterSessionSet node, TContext ctx)
    {
        BeforeChildrenAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,128,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterSessionSet(SfAlterSessionSet node, TContext ctx)
    {
        AfterChildrenAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,128,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterSessionSet(SfAlterSessionSet node, TContext ctx)
    {
        EnterNodeAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,128,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterSessionSet(SfAlterSessionSet node, TContext ctx)
    {
        ExitNodeAlterSessionSetOrUnset(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfAlterSessionSetParameter, all tagged 129. They forward to
    /// Compound, not to the set-or-unset category, so a parameter node does not pick up any
    /// statement-level handling meant for the enclosing set node.
    /// </summary>
    [DelegateRequest(1,129,VisitorRequest.Visit)]
    protected virtual void VisitAlterSessionSetParameter(SfAlterSessionSetParameter node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,129,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterSessionSetParameter(SfAlterSessionSetParameter node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,129,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterSessionSetParameter(SfAlterSessionSetParameter node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,129,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterSessionSetParameter(SfAlterSessionSetParameter node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,129,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterSessionSetParameter(SfAlterSessionSetParameter node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfAlterSessionUnset, all tagged 130. They mirror the set group:
    /// each forwards to the AlterSessionSetOrUnset handler of the same phase.
    /// </summary>
    [DelegateRequest(1,130,VisitorRequest.Visit)]
    protected virtual void VisitAlterSessionUnset(SfAlterSessionUnset node, TContext ctx)
    {
        // This is the same target as VisitAlterSessionSet, so both forms meet in one method, and
        // any branching between set and unset has to happen there or in an override of this
        // method.
        VisitAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,130,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterSessionUnset(SfAlterSessionUnset node, TContext ctx)
    {
        BeforeChildrenAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,130,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterSessionUnset(SfAlterSessionUnset node, TContext ctx)
    {
        AfterChildrenAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,130,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterSessionUnset(SfAlterSessionUnset node, TContext ctx)
    {
        EnterNodeAlterSessionSetOrUnset(node, ctx);
    }


    [DelegateRequest(1,130,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterSessionUnset(SfAlterSessionUnset node, TContext ctx)
    {
        ExitNodeAlterSessionSetOrUnset(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfCreateTag, all tagged 131. They forward to the
    /// DataDefinitionLanguage handlers, the same category used by SfCreateStage further down.
    /// </summary>
    [DelegateRequest(1,131,VisitorRequest.Visit)]
    protected virtual void VisitCreateTag(SfCreateTag node, TContext ctx)
    {
        VisitDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,131,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTag(SfCreateTag node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,131,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTag(SfCreateTag node, TContext ctx)
    {
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,131,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTag(SfCreateTag node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,131,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTag(SfCreateTag node, TContext ctx)
    {
        ExitNodeDataDefinitionLanguage(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfDefaultNotNull, all tagged 132. They forward to Compound, so
    /// this node gets no data-definition handling of its own.
    /// </summary>
    [DelegateRequest(1,132,VisitorRequest.Visit)]
    protected virtual void VisitDefaultNotNull(SfDefaultNotNull node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,132,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultNotNull(SfDefaultNotNull node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,132,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultNotNull(SfDefaultNotNull node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,132,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultNotNull(SfDefaultNotNull node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,132,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultNotNull(SfDefaultNotNull node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfCreateStage, all tagged 133. They share the
    /// DataDefinitionLanguage path with SfCreateTag, so an override of that category affects both
    /// node types.
    /// </summary>
    [DelegateRequest(1,133,VisitorRequest.Visit)]
    protected virtual void VisitCreateStage(SfCreateStage node, TContext ctx)
    {
        VisitDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,133,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateStage(SfCreateStage node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,133,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateStage(SfCreateStage node, TContext ctx)
    {
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,133,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateStage(SfCreateStage node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }


    [DelegateRequest(1,133,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateStage(SfCreateStage node, TContext ctx)
    {
        ExitNodeDataDefinitionLanguage(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfNameExprStageOption, all tagged 134. They forward to Compound
    /// rather than to the data-definition handlers.
    /// </summary>
    [DelegateRequest(1,134,VisitorRequest.Visit)]
    protected virtual void VisitNameExprStageOption(SfNameExprStageOption node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }


    [DelegateRequest(1,134,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameExprStageOption(SfNameExprStageOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,134,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameExprStageOption(SfNameExprStageOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }


    [DelegateRequest(1,134,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameExprStageOption(SfNameExprStageOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }


    [DelegateRequest(1,134,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameExprStageOption(SfNameExprStageOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfForce, all tagged 135. This group and the three after it
    /// (SfOrAlter 136, SfSecure 137, SfTemporaryType 138) forward to the StartOption handlers. For
    /// example, if a derived provider overrides EnterNodeStartOption, entering an SfForce node runs
    /// that override through EnterNodeForce.
    /// </summary>
    [DelegateRequest(1,135,VisitorRequest.Visit)]
    protected virtual void VisitForce(SfForce node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }


    [DelegateRequest(1,135,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForce(SfForce node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }


    [DelegateRequest(1,135,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForce(SfForce node, TContext ctx)
    {
        AfterChildrenStartOption(node, ctx);
    }


    [DelegateRequest(1,135,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForce(SfForce node, TContext ctx)
    {
        EnterNodeStartOption(node, ctx);
    }


    [DelegateRequest(1,135,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForce(SfForce node, TContext ctx)
    {
        ExitNodeStartOption(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfOrAlter, all tagged 136. Each forwards to the StartOption
    /// handler of the same phase.
    /// </summary>
    [DelegateRequest(1,136,VisitorRequest.Visit)]
    protected virtual void VisitOrAlter(SfOrAlter node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }


    [DelegateRequest(1,136,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrAlter(SfOrAlter node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }


    [DelegateRequest(1,136,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrAlter(SfOrAlter node, TContext ctx)
    {
        AfterChildrenStartOption(node, ctx);
    }


    [DelegateRequest(1,136,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrAlter(SfOrAlter node, TContext ctx)
    {
        EnterNodeStartOption(node, ctx);
    }


    [DelegateRequest(1,136,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrAlter(SfOrAlter node, TContext ctx)
    {
        ExitNodeStartOption(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfSecure, all tagged 137, with the same StartOption forwarding as
    /// SfForce and SfOrAlter.
    /// </summary>
    [DelegateRequest(1,137,VisitorRequest.Visit)]
    protected virtual void VisitSecure(SfSecure node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }


    [DelegateRequest(1,137,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSecure(SfSecure node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }


    [DelegateRequest(1,137,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSecure(SfSecure node, TContext ctx)
    {
        AfterChildrenStartOption(node, ctx);
    }


    [DelegateRequest(1,137,VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSecure(SfSecure node, TContext ctx)
    {
        EnterNodeStartOption(node, ctx);
    }


    [DelegateRequest(1,137,VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSecure(SfSecure node, TContext ctx)
    {
        ExitNodeStartOption(node, ctx);
    }


    /// <summary>
    /// These are the handlers for SfTemporaryType, all tagged 138. Each forwards to the StartOption
    /// handler of the same phase.
    /// </summary>
    [DelegateRequest(1,138,VisitorRequest.Visit)]
    protected virtual void VisitTemporaryType(SfTemporaryType node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }


    [DelegateRequest(1,138,VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTemporaryType(SfTemporaryType node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }


    [DelegateRequest(1,138,VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTemporaryType(SfTemporaryType node, TContext ctx)
    {
        // This completes the after-children phase for a temporary-type node through the shared
        // start-option handler.
        AfterChildrenStartOption(node, ctx);
    }


}

}
