/*
 * Routes the visitor callbacks for a run of script syntax-tree node types to broader shared
 * handlers, so a subclass can react to one node type by overriding its method, or to a whole
 * family by overriding the shared handler. Each method carries a DelegateRequest attribute with a
 * pair of numbers and a VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode). Each one passes the node and the caller's context on unchanged to the shared handler
 * for the same phase. Most node types fall back to the Compound handlers. The operator-type nodes
 * go to the TptOperatorTypeOption handlers, and the integer attribute declaration goes to the
 * TptAttributeDeclarationType handlers. None of these methods reads or changes the context itself.
 */
namespace Miberia.T12Data.Script.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.T12Data.Sql.Ast;

  public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
  {
    /// <summary>
    /// The second attribute number, 345 here, is repeated on every method for the same node type,
    /// and the VisitorRequest value picks the phase. Within this file, that number marks which
    /// group a method belongs to.
    /// </summary>
    [DelegateRequest(2, 345, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptExpressionOrQuotedQuery(TdsTptExpressionOrQuotedQuery node, TContext ctx)
    {
      // Forwarding makes the default for this node the same as for any compound node. Override
      // this method to act only on these nodes after their children, and call the base method if
      // the shared compound behaviour should still run.
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 345, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptExpressionOrQuotedQuery(TdsTptExpressionOrQuotedQuery node, TContext ctx)
    {
      // Enter and exit both go to the matching compound hooks, so work opened in an override of
      // EnterNodeCompound sees this node as a plain compound node unless this method is overridden
      // too.
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 345, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptExpressionOrQuotedQuery(TdsTptExpressionOrQuotedQuery node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// This begins the group numbered 346, which follows the same five-phase pattern: each phase
    /// goes to the same-named Compound handler with the node and context unchanged.
    /// </summary>
    [DelegateRequest(2, 346, VisitorRequest.Visit)]
    protected virtual void VisitTptExternalName(TdsTptExternalName node, TContext ctx)
    {
      // The node is passed on as its own object, not copied or wrapped, so a shared handler that
      // checks the node's runtime type can still tell an external name apart from other compound
      // nodes.
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 346, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptExternalName(TdsTptExternalName node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 346, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptExternalName(TdsTptExternalName node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// An override that skips the base call stops the compound enter hook from running for external
    /// names only; other node types in this file still reach it through their own forwarding
    /// methods.
    /// </summary>
    [DelegateRequest(2, 346, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptExternalName(TdsTptExternalName node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 346, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptExternalName(TdsTptExternalName node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// This begins group 347, a factor node. Its five phases map one to one onto the compound
    /// handlers, the same way as the group before it.
    /// </summary>
    [DelegateRequest(2, 347, VisitorRequest.Visit)]
    protected virtual void VisitTptFactor(TdsTptFactor node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 347, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFactor(TdsTptFactor node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 347, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFactor(TdsTptFactor node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 347, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFactor(TdsTptFactor node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 347, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFactor(TdsTptFactor node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 348 is the signed factor. It is a separate type from the plain factor, so it gets its
    /// own set of overridable methods, but by default it ends up in the same compound handlers.
    /// </summary>
    [DelegateRequest(2, 348, VisitorRequest.Visit)]
    protected virtual void VisitTptFactorWithSign(TdsTptFactorWithSign node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 348, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFactorWithSign(TdsTptFactorWithSign node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 348, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFactorWithSign(TdsTptFactorWithSign node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 348, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFactorWithSign(TdsTptFactorWithSign node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 348, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFactorWithSign(TdsTptFactorWithSign node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 349 is the first in this file to forward to the TptOperatorTypeOption handlers instead
    /// of the Compound ones. The call compiles only because that handler's parameter accepts a
    /// TdsTptFastExportOutmod.
    /// </summary>
    [DelegateRequest(2, 349, VisitorRequest.Visit)]
    protected virtual void VisitTptFastExportOutmod(TdsTptFastExportOutmod node, TContext ctx)
    {
      // An override of VisitTptOperatorTypeOption changes what happens here and for every other
      // type in this file that forwards to it. Override this method instead to limit a change to
      // this one node type.
      VisitTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 349, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFastExportOutmod(TdsTptFastExportOutmod node, TContext ctx)
    {
      BeforeChildrenTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 349, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFastExportOutmod(TdsTptFastExportOutmod node, TContext ctx)
    {
      AfterChildrenTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 349, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFastExportOutmod(TdsTptFastExportOutmod node, TContext ctx)
    {
      EnterNodeTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 349, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFastExportOutmod(TdsTptFastExportOutmod node, TContext ctx)
    {
      // Any cleanup tied to an override of EnterNodeTptOperatorTypeOption is paired here through
      // ExitNodeTptOperatorTypeOption, so an override of both methods in this group should keep
      // the base calls balanced.
      ExitNodeTptOperatorTypeOption(node, ctx);
    }

    /// <summary>
    /// Group 350 has the same operator-type forwarding as group 349. Where the two node types reach
    /// the shared handler, only their runtime type tells them apart.
    /// </summary>
    [DelegateRequest(2, 350, VisitorRequest.Visit)]
    protected virtual void VisitTptFastloadInmod(TdsTptFastloadInmod node, TContext ctx)
    {
      VisitTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 350, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFastloadInmod(TdsTptFastloadInmod node, TContext ctx)
    {
      BeforeChildrenTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 350, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFastloadInmod(TdsTptFastloadInmod node, TContext ctx)
    {
      AfterChildrenTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 350, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFastloadInmod(TdsTptFastloadInmod node, TContext ctx)
    {
      EnterNodeTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 350, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFastloadInmod(TdsTptFastloadInmod node, TContext ctx)
    {
      ExitNodeTptOperatorTypeOption(node, ctx);
    }

    /// <summary>
    /// Group 351 also goes through the operator-type handlers for all five phases, so it is handled
    /// the same way as the other two operator-type groups before it.
    /// </summary>
    [DelegateRequest(2, 351, VisitorRequest.Visit)]
    protected virtual void VisitTptFilterInputOutput(TdsTptFilterInputOutput node, TContext ctx)
    {
      VisitTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 351, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFilterInputOutput(TdsTptFilterInputOutput node, TContext ctx)
    {
      BeforeChildrenTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 351, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFilterInputOutput(TdsTptFilterInputOutput node, TContext ctx)
    {
      AfterChildrenTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 351, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFilterInputOutput(TdsTptFilterInputOutput node, TContext ctx)
    {
      EnterNodeTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 351, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFilterInputOutput(TdsTptFilterInputOutput node, TContext ctx)
    {
      ExitNodeTptOperatorTypeOption(node, ctx);
    }

    /// <summary>
    /// From group 352 the methods return to the Compound handlers. A node type moved between the
    /// two families would need all five of its forwarding calls changed together, so its phases are
    /// not split across families.
    /// </summary>
    [DelegateRequest(2, 352, VisitorRequest.Visit)]
    protected virtual void VisitTptFromSelect(TdsTptFromSelect node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 352, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFromSelect(TdsTptFromSelect node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 352, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFromSelect(TdsTptFromSelect node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 352, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFromSelect(TdsTptFromSelect node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 352, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFromSelect(TdsTptFromSelect node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 353, VisitorRequest.Visit)]
    protected virtual void VisitTptFromTable(TdsTptFromTable node, TContext ctx)
    {
      // Group 353: the table form of the source clause, forwarded the same way as the select form
      // in group 352.
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 353, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFromTable(TdsTptFromTable node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 353, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFromTable(TdsTptFromTable node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 353, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFromTable(TdsTptFromTable node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 353, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFromTable(TdsTptFromTable node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 354 covers the node that holds either a table or a select. It is visited through its
    /// own methods before any child node reaches its own group, assuming the usual visitor order.
    /// </summary>
    [DelegateRequest(2, 354, VisitorRequest.Visit)]
    protected virtual void VisitTptFromTableOrSelect(TdsTptFromTableOrSelect node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 354, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptFromTableOrSelect(TdsTptFromTableOrSelect node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 354, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptFromTableOrSelect(TdsTptFromTableOrSelect node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 354, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptFromTableOrSelect(TdsTptFromTableOrSelect node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 354, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptFromTableOrSelect(TdsTptFromTableOrSelect node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 355 is a generic operator specification. Unlike the specific operator-type groups
    /// above, it forwards to Compound, not to TptOperatorTypeOption, so overrides of the
    /// operator-type handlers do not reach it.
    /// </summary>
    [DelegateRequest(2, 355, VisitorRequest.Visit)]
    protected virtual void VisitTptGenericOperatorSpecification(TdsTptGenericOperatorSpecification node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 355, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptGenericOperatorSpecification(TdsTptGenericOperatorSpecification node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 355, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptGenericOperatorSpecification(TdsTptGenericOperatorSpecification node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 355, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptGenericOperatorSpecification(TdsTptGenericOperatorSpecification node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 355, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptGenericOperatorSpecification(TdsTptGenericOperatorSpecification node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 356 follows the plain compound pattern. An override here gets a strongly typed
    /// TdsTptInsertFor, so it can read that type's members without a cast, while the shared handler
    /// sees only the general type.
    /// </summary>
    [DelegateRequest(2, 356, VisitorRequest.Visit)]
    protected virtual void VisitTptInsertFor(TdsTptInsertFor node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 356, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptInsertFor(TdsTptInsertFor node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 356, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptInsertFor(TdsTptInsertFor node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 356, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptInsertFor(TdsTptInsertFor node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 356, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptInsertFor(TdsTptInsertFor node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 357 forwards all five phases to the compound handlers, the same way as the insert
    /// group before it.
    /// </summary>
    [DelegateRequest(2, 357, VisitorRequest.Visit)]
    protected virtual void VisitTptInsertTableName(TdsTptInsertTableName node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 357, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptInsertTableName(TdsTptInsertTableName node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 357, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptInsertTableName(TdsTptInsertTableName node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 357, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptInsertTableName(TdsTptInsertTableName node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 357, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptInsertTableName(TdsTptInsertTableName node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 358 is the only group in this file that goes to the TptAttributeDeclarationType
    /// handlers, so a change to those handlers affects integer attribute declarations here and no
    /// other type shown.
    /// </summary>
    [DelegateRequest(2, 358, VisitorRequest.Visit)]
    protected virtual void VisitTptIntegerAttributeDeclaration(TdsTptIntegerAttributeDeclaration node, TContext ctx)
    {
      // The call compiles only because TptAttributeDeclarationType accepts this node type. The
      // integer declaration gets any shared attribute-declaration logic in one place, not through
      // Compound.
      VisitTptAttributeDeclarationType(node, ctx);
    }

    [DelegateRequest(2, 358, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptIntegerAttributeDeclaration(TdsTptIntegerAttributeDeclaration node, TContext ctx)
    {
      BeforeChildrenTptAttributeDeclarationType(node, ctx);
    }

    [DelegateRequest(2, 358, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptIntegerAttributeDeclaration(TdsTptIntegerAttributeDeclaration node, TContext ctx)
    {
      AfterChildrenTptAttributeDeclarationType(node, ctx);
    }

    [DelegateRequest(2, 358, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptIntegerAttributeDeclaration(TdsTptIntegerAttributeDeclaration node, TContext ctx)
    {
      EnterNodeTptAttributeDeclarationType(node, ctx);
    }

    [DelegateRequest(2, 358, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptIntegerAttributeDeclaration(TdsTptIntegerAttributeDeclaration node, TContext ctx)
    {
      ExitNodeTptAttributeDeclarationType(node, ctx);
    }

    /// <summary>
    /// Group 359 keeps the type name exactly as it is spelled. The attribute and method names must
    /// match that type for the node to reach this method.
    /// </summary>
    [DelegateRequest(2, 359, VisitorRequest.Visit)]
    protected virtual void VisitTptMacroCharsetOrDeffered(TdsTptMacroCharsetOrDeffered node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 359, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptMacroCharsetOrDeffered(TdsTptMacroCharsetOrDeffered node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 359, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptMacroCharsetOrDeffered(TdsTptMacroCharsetOrDeffered node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 359, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptMacroCharsetOrDeffered(TdsTptMacroCharsetOrDeffered node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 359, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptMacroCharsetOrDeffered(TdsTptMacroCharsetOrDeffered node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 360 forwards in the plain compound way. Leaving these nodes out of processing is left
    /// to whatever the compound handlers or an override decide; this method adds no condition of
    /// its own.
    /// </summary>
    [DelegateRequest(2, 360, VisitorRequest.Visit)]
    protected virtual void VisitTptMarkIgnore(TdsTptMarkIgnore node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 360, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptMarkIgnore(TdsTptMarkIgnore node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 360, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptMarkIgnore(TdsTptMarkIgnore node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 360, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptMarkIgnore(TdsTptMarkIgnore node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 360, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptMarkIgnore(TdsTptMarkIgnore node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 361 is forwarded to the compound handlers with no extra logic for any phase.
    /// </summary>
    [DelegateRequest(2, 361, VisitorRequest.Visit)]
    protected virtual void VisitTptMetadata(TdsTptMetadata node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 361, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptMetadata(TdsTptMetadata node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 361, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptMetadata(TdsTptMetadata node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 361, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptMetadata(TdsTptMetadata node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 361, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptMetadata(TdsTptMetadata node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 362 covers the node that can hold either metadata or a using extension. Like the other
    /// alternative nodes, it adds nothing of its own and leaves any choice to the children or the
    /// compound handlers.
    /// </summary>
    [DelegateRequest(2, 362, VisitorRequest.Visit)]
    protected virtual void VisitTptMetadataOrUsingExtension(TdsTptMetadataOrUsingExtension node, TContext ctx)
    {
      VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 362, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptMetadataOrUsingExtension(TdsTptMetadataOrUsingExtension node, TContext ctx)
    {
      BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 362, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTptMetadataOrUsingExtension(TdsTptMetadataOrUsingExtension node, TContext ctx)
    {
      AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 362, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTptMetadataOrUsingExtension(TdsTptMetadataOrUsingExtension node, TContext ctx)
    {
      EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 362, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTptMetadataOrUsingExtension(TdsTptMetadataOrUsingExtension node, TContext ctx)
    {
      ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Group 363 goes back to the operator-type family, so the earlier note holds here too: an
    /// override of VisitTptOperatorTypeOption also changes this node unless this method is
    /// overridden as well.
    /// </summary>
    [DelegateRequest(2, 363, VisitorRequest.Visit)]
    protected virtual void VisitTptMultiloadInmod(TdsTptMultiloadInmod node, TContext ctx)
    {
      VisitTptOperatorTypeOption(node, ctx);
    }

    [DelegateRequest(2, 363, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTptMultiloadInmod(TdsTptMultiloadInmod node, TContext ctx)
    {
      // BeforeChildren forwards to the operator-type hook like the Visit phase above, so this node
      // sees the same operator-type handling before its children as the other operator-type groups
      // do.
      BeforeChildrenTptOperatorTypeOption(node, ctx);
    }
  }

}
