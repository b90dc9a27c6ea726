/*
 * Routes the visitor callbacks of several option nodes to broader handlers, so a subclass that
 * overrides one broad handler also affects every narrower node that forwards to it. Each method
 * carries a DelegateRequest attribute with a first value of 1, a number that is shared by all
 * phases of one node type and differs between types, and the VisitorRequest phase it serves. Each
 * method hands the same node and context, unchanged, to the handler of the same phase one level
 * up. Chains can run more than one step: with no overrides, drop default journal table nodes go
 * through the default journal table handlers before reaching the generic option handlers.
 */
using Zenletia.Common.Tools;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Visitor.VisitorRequest;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  using static Zenletia.Common.Tools.DelegateProviderBase;
  public abstract partial class TdDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
  {
    /// <summary>
    /// Block compression nodes (593) go straight to the generic option handlers, so a subclass that
    /// overrides BeforeChildrenOption also sees these nodes unless it overrides this method too.
    /// </summary>
    [DelegateRequest(1, 593, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBlockCompressionOption(TdBlockCompressionOption node, TContext ctx)
    {
      // A derived class that overrides this method without calling base stops BeforeChildrenOption
      // from running for block compression nodes. An override of BeforeChildrenOption alone still
      // takes effect here, because the call is virtual.
      BeforeChildrenOption(node, ctx);
    }
    /// <summary>
    /// Keeps the children pair symmetric: both sides forward to the option level. If only one side
    /// were redirected, a subclass would see these nodes before their children at one level and
    /// after them at another.
    /// </summary>
    [DelegateRequest(1, 593, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBlockCompressionOption(TdBlockCompressionOption node, TContext ctx)
    {
      // Forwards the node unchanged, so an AfterChildrenOption override can still test its runtime
      // type to tell block compression apart from other options.
      AfterChildrenOption(node, ctx);
    }
    /// <summary>
    /// Phases are never crossed in this file. An EnterNode handler only calls EnterNode handlers,
    /// so each phase of the broader handler fires only from the matching phase here.
    /// </summary>
    [DelegateRequest(1, 593, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBlockCompressionOption(TdBlockCompressionOption node, TContext ctx)
    {
      EnterNodeOption(node, ctx);
    }
    [DelegateRequest(1, 593, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBlockCompressionOption(TdBlockCompressionOption node, TContext ctx)
    {
      // ExitNode closes the pair opened by EnterNode above, and both target the same option level.
      ExitNodeOption(node, ctx);
    }
    /// <summary>
    /// The checksum on, off, default, none and all variants (594 to 598) all forward to the
    /// ChecksumIntegrityCheckingOption handlers. One override there covers all five, while an
    /// override here narrows the behaviour to a single variant.
    /// </summary>
    [DelegateRequest(1, 594, VisitorRequest.Visit)]
    protected virtual void VisitChecksumOnIntegrityCheckingOption(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
    {
      // Compiles only because TdChecksumOnIntegrityCheckingOption converts implicitly to the
      // parameter type of VisitChecksumIntegrityCheckingOption. Changing the node type hierarchy
      // breaks this line first.
      VisitChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 594, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChecksumOnIntegrityCheckingOption(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
    {
      // If this BeforeChildren override is changed, AfterChildren below should usually match it,
      // so that setup and teardown in the shared handler stay paired for "on" nodes.
      BeforeChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 594, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChecksumOnIntegrityCheckingOption(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
    {
      AfterChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 594, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChecksumOnIntegrityCheckingOption(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
    {
      EnterNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 594, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChecksumOnIntegrityCheckingOption(TdChecksumOnIntegrityCheckingOption node, TContext ctx)
    {
      ExitNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    /// <summary>
    /// The "off" variant (595) reuses the same integrity-checking handlers as "on"; only the node's
    /// runtime type tells them apart.
    /// </summary>
    [DelegateRequest(1, 595, VisitorRequest.Visit)]
    protected virtual void VisitChecksumOffIntegrityCheckingOption(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
    {
      VisitChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 595, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChecksumOffIntegrityCheckingOption(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
    {
      BeforeChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 595, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChecksumOffIntegrityCheckingOption(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
    {
      AfterChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 595, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChecksumOffIntegrityCheckingOption(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
    {
      EnterNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 595, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChecksumOffIntegrityCheckingOption(TdChecksumOffIntegrityCheckingOption node, TContext ctx)
    {
      ExitNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    /// <summary>
    /// The default variant (596) follows the same five-phase forwarding as "on" and "off".
    /// </summary>
    [DelegateRequest(1, 596, VisitorRequest.Visit)]
    protected virtual void VisitChecksumDefaultIntegrityCheckingOption(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
    {
      VisitChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 596, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChecksumDefaultIntegrityCheckingOption(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
    {
      BeforeChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 596, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChecksumDefaultIntegrityCheckingOption(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
    {
      AfterChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 596, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChecksumDefaultIntegrityCheckingOption(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
    {
      EnterNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 596, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChecksumDefaultIntegrityCheckingOption(TdChecksumDefaultIntegrityCheckingOption node, TContext ctx)
    {
      ExitNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    /// <summary>
    /// The none variant (597) forwards like the others; nothing in this file treats it specially.
    /// </summary>
    [DelegateRequest(1, 597, VisitorRequest.Visit)]
    protected virtual void VisitChecksumNoneIntegrityCheckingOption(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
    {
      VisitChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 597, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChecksumNoneIntegrityCheckingOption(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
    {
      BeforeChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 597, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChecksumNoneIntegrityCheckingOption(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
    {
      AfterChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 597, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChecksumNoneIntegrityCheckingOption(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
    {
      EnterNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 597, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChecksumNoneIntegrityCheckingOption(TdChecksumNoneIntegrityCheckingOption node, TContext ctx)
    {
      ExitNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    /// <summary>
    /// The all variant (598) is the last of the five that share the ChecksumIntegrityCheckingOption
    /// handlers.
    /// </summary>
    [DelegateRequest(1, 598, VisitorRequest.Visit)]
    protected virtual void VisitChecksumAllIntegrityCheckingOption(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
    {
      VisitChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 598, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChecksumAllIntegrityCheckingOption(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
    {
      BeforeChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 598, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChecksumAllIntegrityCheckingOption(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
    {
      AfterChildrenChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 598, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChecksumAllIntegrityCheckingOption(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
    {
      EnterNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    [DelegateRequest(1, 598, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChecksumAllIntegrityCheckingOption(TdChecksumAllIntegrityCheckingOption node, TContext ctx)
    {
      ExitNodeChecksumIntegrityCheckingOption(node, ctx);
    }
    /// <summary>
    /// TdChecksumOption (599) skips the integrity-checking handlers and goes straight to the option
    /// level. An override of VisitChecksumIntegrityCheckingOption therefore is not reached through
    /// this path.
    /// </summary>
    [DelegateRequest(1, 599, VisitorRequest.Visit)]
    protected virtual void VisitChecksumOption(TdChecksumOption node, TContext ctx)
    {
      // With no overrides, a TdChecksumOption node ends in VisitOption after one step, while a
      // checksum "on" node first passes through VisitChecksumIntegrityCheckingOption.
      VisitOption(node, ctx);
    }
    [DelegateRequest(1, 599, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChecksumOption(TdChecksumOption node, TContext ctx)
    {
      BeforeChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 599, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChecksumOption(TdChecksumOption node, TContext ctx)
    {
      AfterChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 599, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChecksumOption(TdChecksumOption node, TContext ctx)
    {
      EnterNodeOption(node, ctx);
    }
    [DelegateRequest(1, 599, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChecksumOption(TdChecksumOption node, TContext ctx)
    {
      ExitNodeOption(node, ctx);
    }
    /// <summary>
    /// Database temporary nodes (600) are plain options here, and each of their five phases maps to
    /// the option handler of the same phase.
    /// </summary>
    [DelegateRequest(1, 600, VisitorRequest.Visit)]
    protected virtual void VisitDatabaseTemporary(TdDatabaseTemporary node, TContext ctx)
    {
      VisitOption(node, ctx);
    }
    [DelegateRequest(1, 600, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDatabaseTemporary(TdDatabaseTemporary node, TContext ctx)
    {
      BeforeChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 600, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDatabaseTemporary(TdDatabaseTemporary node, TContext ctx)
    {
      AfterChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 600, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDatabaseTemporary(TdDatabaseTemporary node, TContext ctx)
    {
      EnterNodeOption(node, ctx);
    }
    [DelegateRequest(1, 600, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDatabaseTemporary(TdDatabaseTemporary node, TContext ctx)
    {
      ExitNodeOption(node, ctx);
    }
    /// <summary>
    /// The bytes, KBytes and kilobytes nodes (601 to 603) all forward to the DataBlockSizeMeasure
    /// handlers. A subclass that needs to tell them apart overrides these per-type methods or
    /// checks the node's runtime type inside the shared handler.
    /// </summary>
    [DelegateRequest(1, 601, VisitorRequest.Visit)]
    protected virtual void VisitDataBlockSizeBytes(TdDataBlockSizeBytes node, TContext ctx)
    {
      // Whatever VisitDataBlockSizeMeasure does runs for all three measure node types, unless one
      // of these methods is overridden without calling base.
      VisitDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 601, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataBlockSizeBytes(TdDataBlockSizeBytes node, TContext ctx)
    {
      BeforeChildrenDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 601, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataBlockSizeBytes(TdDataBlockSizeBytes node, TContext ctx)
    {
      AfterChildrenDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 601, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataBlockSizeBytes(TdDataBlockSizeBytes node, TContext ctx)
    {
      EnterNodeDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 601, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataBlockSizeBytes(TdDataBlockSizeBytes node, TContext ctx)
    {
      ExitNodeDataBlockSizeMeasure(node, ctx);
    }
    /// <summary>
    /// KBytes (602) and kilobytes (603) have distinct numbers but land in the same handlers, so any
    /// difference in how they are treated must be added in an override.
    /// </summary>
    [DelegateRequest(1, 602, VisitorRequest.Visit)]
    protected virtual void VisitDataBlockSizeKBytes(TdDataBlockSizeKBytes node, TContext ctx)
    {
      VisitDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 602, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataBlockSizeKBytes(TdDataBlockSizeKBytes node, TContext ctx)
    {
      BeforeChildrenDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 602, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataBlockSizeKBytes(TdDataBlockSizeKBytes node, TContext ctx)
    {
      AfterChildrenDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 602, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataBlockSizeKBytes(TdDataBlockSizeKBytes node, TContext ctx)
    {
      EnterNodeDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 602, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataBlockSizeKBytes(TdDataBlockSizeKBytes node, TContext ctx)
    {
      ExitNodeDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 603, VisitorRequest.Visit)]
    protected virtual void VisitDataBlockSizeKilobytes(TdDataBlockSizeKilobytes node, TContext ctx)
    {
      VisitDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 603, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataBlockSizeKilobytes(TdDataBlockSizeKilobytes node, TContext ctx)
    {
      BeforeChildrenDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 603, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataBlockSizeKilobytes(TdDataBlockSizeKilobytes node, TContext ctx)
    {
      AfterChildrenDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 603, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataBlockSizeKilobytes(TdDataBlockSizeKilobytes node, TContext ctx)
    {
      EnterNodeDataBlockSizeMeasure(node, ctx);
    }
    [DelegateRequest(1, 603, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataBlockSizeKilobytes(TdDataBlockSizeKilobytes node, TContext ctx)
    {
      ExitNodeDataBlockSizeMeasure(node, ctx);
    }
    /// <summary>
    /// The maximum, minimum and default limit nodes (604 to 606) share the DataBlockSizeLimit
    /// handlers, a separate family from the DataBlockSizeMeasure handlers above.
    /// </summary>
    [DelegateRequest(1, 604, VisitorRequest.Visit)]
    protected virtual void VisitDataBlockSizeLimitMaximum(TdDataBlockSizeLimitMaximum node, TContext ctx)
    {
      // A limit node never passes through the measure handlers here. Code that should affect both
      // families needs an override in each, or in a handler both families reach further up.
      VisitDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 604, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataBlockSizeLimitMaximum(TdDataBlockSizeLimitMaximum node, TContext ctx)
    {
      BeforeChildrenDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 604, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataBlockSizeLimitMaximum(TdDataBlockSizeLimitMaximum node, TContext ctx)
    {
      AfterChildrenDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 604, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataBlockSizeLimitMaximum(TdDataBlockSizeLimitMaximum node, TContext ctx)
    {
      EnterNodeDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 604, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataBlockSizeLimitMaximum(TdDataBlockSizeLimitMaximum node, TContext ctx)
    {
      ExitNodeDataBlockSizeLimit(node, ctx);
    }
    /// <summary>
    /// The minimum limit (605) mirrors the maximum: every phase forwards to the DataBlockSizeLimit
    /// handler of the same phase.
    /// </summary>
    [DelegateRequest(1, 605, VisitorRequest.Visit)]
    protected virtual void VisitDataBlockSizeLimitMinimum(TdDataBlockSizeLimitMinimum node, TContext ctx)
    {
      VisitDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 605, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataBlockSizeLimitMinimum(TdDataBlockSizeLimitMinimum node, TContext ctx)
    {
      BeforeChildrenDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 605, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataBlockSizeLimitMinimum(TdDataBlockSizeLimitMinimum node, TContext ctx)
    {
      AfterChildrenDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 605, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataBlockSizeLimitMinimum(TdDataBlockSizeLimitMinimum node, TContext ctx)
    {
      EnterNodeDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 605, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataBlockSizeLimitMinimum(TdDataBlockSizeLimitMinimum node, TContext ctx)
    {
      ExitNodeDataBlockSizeLimit(node, ctx);
    }
    /// <summary>
    /// The default limit (606) completes the three limit variants, all with identical forwarding.
    /// </summary>
    [DelegateRequest(1, 606, VisitorRequest.Visit)]
    protected virtual void VisitDataBlockSizeLimitDefault(TdDataBlockSizeLimitDefault node, TContext ctx)
    {
      VisitDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 606, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataBlockSizeLimitDefault(TdDataBlockSizeLimitDefault node, TContext ctx)
    {
      BeforeChildrenDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 606, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataBlockSizeLimitDefault(TdDataBlockSizeLimitDefault node, TContext ctx)
    {
      AfterChildrenDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 606, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataBlockSizeLimitDefault(TdDataBlockSizeLimitDefault node, TContext ctx)
    {
      EnterNodeDataBlockSizeLimit(node, ctx);
    }
    [DelegateRequest(1, 606, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataBlockSizeLimitDefault(TdDataBlockSizeLimitDefault node, TContext ctx)
    {
      ExitNodeDataBlockSizeLimit(node, ctx);
    }
    /// <summary>
    /// Default journal table nodes (607) forward to the option handlers. They are also the middle
    /// step for drop default journal table nodes below, so an override here affects both node
    /// types.
    /// </summary>
    [DelegateRequest(1, 607, VisitorRequest.Visit)]
    protected virtual void VisitDefaultJournalTable(TdDefaultJournalTable node, TContext ctx)
    {
      // Example with no overrides: VisitDefaultJournalTable reaches VisitOption in one step, while
      // a drop node reaches it in two, through this method.
      VisitOption(node, ctx);
    }
    [DelegateRequest(1, 607, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultJournalTable(TdDefaultJournalTable node, TContext ctx)
    {
      BeforeChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 607, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultJournalTable(TdDefaultJournalTable node, TContext ctx)
    {
      AfterChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 607, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultJournalTable(TdDefaultJournalTable node, TContext ctx)
    {
      EnterNodeOption(node, ctx);
    }
    [DelegateRequest(1, 607, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultJournalTable(TdDefaultJournalTable node, TContext ctx)
    {
      ExitNodeOption(node, ctx);
    }
    /// <summary>
    /// Default map nodes (608) are plain options with the same five-phase forwarding as database
    /// temporary nodes.
    /// </summary>
    [DelegateRequest(1, 608, VisitorRequest.Visit)]
    protected virtual void VisitDefaultMap(TdDefaultMap node, TContext ctx)
    {
      VisitOption(node, ctx);
    }
    [DelegateRequest(1, 608, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultMap(TdDefaultMap node, TContext ctx)
    {
      BeforeChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 608, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultMap(TdDefaultMap node, TContext ctx)
    {
      AfterChildrenOption(node, ctx);
    }
    [DelegateRequest(1, 608, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultMap(TdDefaultMap node, TContext ctx)
    {
      EnterNodeOption(node, ctx);
    }
    [DelegateRequest(1, 608, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultMap(TdDefaultMap node, TContext ctx)
    {
      ExitNodeOption(node, ctx);
    }
    /// <summary>
    /// Drop default journal table nodes (609) forward to the DefaultJournalTable handlers, not
    /// straight to the option level. To treat drop nodes differently from default journal table
    /// nodes, override these methods rather than the 607 ones.
    /// </summary>
    [DelegateRequest(1, 609, VisitorRequest.Visit)]
    protected virtual void VisitDropDefaultJournalTable(TdDropDefaultJournalTable node, TContext ctx)
    {
      // Passes the drop node as a TdDefaultJournalTable argument. The runtime type is kept, so
      // VisitDefaultJournalTable can still detect a drop node with a type test.
      VisitDefaultJournalTable(node, ctx);
    }
    [DelegateRequest(1, 609, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropDefaultJournalTable(TdDropDefaultJournalTable node, TContext ctx)
    {
      // Any BeforeChildrenDefaultJournalTable override runs here, then usually reaches
      // BeforeChildrenOption unless that override stops the chain.
      BeforeChildrenDefaultJournalTable(node, ctx);
    }
    [DelegateRequest(1, 609, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropDefaultJournalTable(TdDropDefaultJournalTable node, TContext ctx)
    {
      AfterChildrenDefaultJournalTable(node, ctx);
    }
    [DelegateRequest(1, 609, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropDefaultJournalTable(TdDropDefaultJournalTable node, TContext ctx)
    {
      EnterNodeDefaultJournalTable(node, ctx);
    }
    [DelegateRequest(1, 609, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropDefaultJournalTable(TdDropDefaultJournalTable node, TContext ctx)
    {
      // ExitNode follows the same two-step path as the other phases, ending in ExitNodeOption when
      // nothing is overridden.
      ExitNodeDefaultJournalTable(node, ctx);
    }
    /// <summary>
    /// External security nodes (610) forward their Visit phase to VisitOption, like the other plain
    /// options in this file.
    /// </summary>
    [DelegateRequest(1, 610, VisitorRequest.Visit)]
    protected virtual void VisitExternalSecurity(TdExternalSecurity node, TContext ctx)
    {
      // The node stays typed as TdExternalSecurity at runtime, so VisitOption can still
      // distinguish it from the other options routed there.
      VisitOption(node, ctx);
    }
  }
}
