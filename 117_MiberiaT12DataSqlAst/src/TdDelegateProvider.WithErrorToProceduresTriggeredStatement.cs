/*
 * Maps a group of Td syntax-tree node types onto the handlers of broader node kinds, so a
 * traversal treats each one like its more general kind unless a subclass overrides that node's
 * hook. Each node type gets up to five protected virtual hooks: Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each hook is tagged with a DelegateRequest attribute
 * holding a node number and the VisitorRequest kind, and it only forwards the node and the same
 * TContext to the matching handler of the broader kind. The context passes through unchanged, so
 * any state it holds is shared by a hook and the handler it calls. Some calls cast the node to a
 * Miberia.AnsiSql.AST type, which makes C# overload resolution bind to the overload taking that
 * type.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TdWithError is treated as a plain compound node when it is entered and exited. All hooks for
    /// one node type carry the same second attribute number, here 739, and only the VisitorRequest
    /// value tells them apart, so a new hook for this type should reuse 739.
    /// </summary>
    [DelegateRequest(1, 739, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithError(TdWithError node, TContext ctx)
    {
        // Forwarding keeps the pairing of EnterNodeCompound and ExitNodeCompound intact, so
        // whatever state the compound handlers open in the context on entry is closed again on
        // exit.
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 739, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithError(TdWithError node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdWithInsertInto and TdWithDelete (number 741) both route all five hooks to the
    /// WithInsertDelete handlers. A change to those shared handlers therefore reaches both node
    /// types. To treat inserts differently, override these hooks and leave the shared handlers
    /// alone.
    /// </summary>
    [DelegateRequest(1, 740, VisitorRequest.Visit)]
    protected virtual void VisitWithInsertInto(TdWithInsertInto node, TContext ctx)
    {
        VisitWithInsertDelete(node, ctx);
    }

    /// <summary>
    /// The BeforeChildren and AfterChildren hooks bracket the child traversal, so both are
    /// forwarded to the same handler family. This way anything the WithInsertDelete handlers set up
    /// before the children is undone by their own after-children step.
    /// </summary>
    [DelegateRequest(1, 740, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithInsertInto(TdWithInsertInto node, TContext ctx)
    {
        BeforeChildrenWithInsertDelete(node, ctx);
    }

    [DelegateRequest(1, 740, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithInsertInto(TdWithInsertInto node, TContext ctx)
    {
        AfterChildrenWithInsertDelete(node, ctx);
    }

    [DelegateRequest(1, 740, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithInsertInto(TdWithInsertInto node, TContext ctx)
    {
        EnterNodeWithInsertDelete(node, ctx);
    }

    [DelegateRequest(1, 740, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithInsertInto(TdWithInsertInto node, TContext ctx)
    {
        ExitNodeWithInsertDelete(node, ctx);
    }

    /// <summary>
    /// Uses the same forwarding as TdWithInsertInto but registers under its own number, 741. A
    /// subclass can tell a delete from an insert by overriding only these hooks.
    /// </summary>
    [DelegateRequest(1, 741, VisitorRequest.Visit)]
    protected virtual void VisitWithDelete(TdWithDelete node, TContext ctx)
    {
        VisitWithInsertDelete(node, ctx);
    }

    [DelegateRequest(1, 741, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithDelete(TdWithDelete node, TContext ctx)
    {
        BeforeChildrenWithInsertDelete(node, ctx);
    }

    [DelegateRequest(1, 741, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithDelete(TdWithDelete node, TContext ctx)
    {
        AfterChildrenWithInsertDelete(node, ctx);
    }

    [DelegateRequest(1, 741, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithDelete(TdWithDelete node, TContext ctx)
    {
        EnterNodeWithInsertDelete(node, ctx);
    }

    [DelegateRequest(1, 741, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithDelete(TdWithDelete node, TContext ctx)
    {
        ExitNodeWithInsertDelete(node, ctx);
    }

    /// <summary>
    /// TdWithIsolatedLoading is handled as a generic compound node, and all five hooks use the same
    /// cast.
    /// </summary>
    [DelegateRequest(1, 742, VisitorRequest.Visit)]
    protected virtual void VisitWithIsolatedLoading(TdWithIsolatedLoading node, TContext ctx)
    {
        // The explicit cast fixes the call to the VisitCompound overload whose parameter is
        // Miberia.AnsiSql.AST.SqlCompound, whatever other overload might accept a
        // TdWithIsolatedLoading directly. Keep the cast when editing, or the call may bind
        // elsewhere.
        VisitCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 742, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithIsolatedLoading(TdWithIsolatedLoading node, TContext ctx)
    {
        BeforeChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 742, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithIsolatedLoading(TdWithIsolatedLoading node, TContext ctx)
    {
        AfterChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 742, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithIsolatedLoading(TdWithIsolatedLoading node, TContext ctx)
    {
        EnterNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 742, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithIsolatedLoading(TdWithIsolatedLoading node, TContext ctx)
    {
        ExitNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    /// <summary>
    /// TdWithNoBom follows the same pattern as TdWithIsolatedLoading. Its node is cast to
    /// SqlCompound in every hook so the base compound handlers are chosen.
    /// </summary>
    [DelegateRequest(1, 743, VisitorRequest.Visit)]
    protected virtual void VisitWithNoBom(TdWithNoBom node, TContext ctx)
    {
        VisitCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 743, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithNoBom(TdWithNoBom node, TContext ctx)
    {
        BeforeChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 743, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithNoBom(TdWithNoBom node, TContext ctx)
    {
        AfterChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 743, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithNoBom(TdWithNoBom node, TContext ctx)
    {
        EnterNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 743, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithNoBom(TdWithNoBom node, TContext ctx)
    {
        ExitNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
    }

    /// <summary>
    /// The forwarding call has the same name as this hook. Without the cast to SqlWithTies, C#
    /// would bind VisitWithTies(node, ctx) to this very method and recurse until the stack
    /// overflows. With the cast, it binds to the overload taking Miberia.AnsiSql.AST.SqlWithTies.
    /// </summary>
    [DelegateRequest(1, 744, VisitorRequest.Visit)]
    protected virtual void VisitWithTies(TdWithTies node, TContext ctx)
    {
        VisitWithTies((Miberia.AnsiSql.AST.SqlWithTies)node, ctx);
    }

    /// <summary>
    /// The same self-call risk applies to each remaining WithTies hook, which is why every one of
    /// them casts before forwarding.
    /// </summary>
    [DelegateRequest(1, 744, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithTies(TdWithTies node, TContext ctx)
    {
        BeforeChildrenWithTies((Miberia.AnsiSql.AST.SqlWithTies)node, ctx);
    }

    [DelegateRequest(1, 744, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithTies(TdWithTies node, TContext ctx)
    {
        // After children are processed, the node is handed to the SqlWithTies after-children
        // handler. Its processing is therefore the same as the ANSI node's unless this method is
        // overridden.
        AfterChildrenWithTies((Miberia.AnsiSql.AST.SqlWithTies)node, ctx);
    }

    [DelegateRequest(1, 744, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithTies(TdWithTies node, TContext ctx)
    {
        // The cast is needed here too, because EnterNodeWithTies would otherwise resolve to
        // itself.
        EnterNodeWithTies((Miberia.AnsiSql.AST.SqlWithTies)node, ctx);
    }

    [DelegateRequest(1, 744, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithTies(TdWithTies node, TContext ctx)
    {
        ExitNodeWithTies((Miberia.AnsiSql.AST.SqlWithTies)node, ctx);
    }

    /// <summary>
    /// TdXmlAttributes converts to the compound handlers' parameter type without a cast, so the
    /// plain compound overloads are called directly.
    /// </summary>
    [DelegateRequest(1, 745, VisitorRequest.Visit)]
    protected virtual void VisitXmlAttributes(TdXmlAttributes node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 745, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlAttributes(TdXmlAttributes node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 745, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlAttributes(TdXmlAttributes node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 745, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlAttributes(TdXmlAttributes node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 745, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlAttributes(TdXmlAttributes node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdXmlDeclaration maps to the compound handlers the same way TdXmlAttributes does. Overriding
    /// VisitCompound-level behaviour therefore affects both unless these hooks are overridden
    /// separately.
    /// </summary>
    [DelegateRequest(1, 746, VisitorRequest.Visit)]
    protected virtual void VisitXmlDeclaration(TdXmlDeclaration node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 746, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlDeclaration(TdXmlDeclaration node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 746, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlDeclaration(TdXmlDeclaration node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 746, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlDeclaration(TdXmlDeclaration node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 746, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlDeclaration(TdXmlDeclaration node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdXmlRegularColumnDefinition is handled as an XmlColumnsElement rather than as a plain
    /// compound. It inherits whatever column-element handling that handler family performs for
    /// every hook.
    /// </summary>
    [DelegateRequest(1, 747, VisitorRequest.Visit)]
    protected virtual void VisitXmlRegularColumnDefinition(TdXmlRegularColumnDefinition node, TContext ctx)
    {
        VisitXmlColumnsElement(node, ctx);
    }

    [DelegateRequest(1, 747, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlRegularColumnDefinition(TdXmlRegularColumnDefinition node, TContext ctx)
    {
        BeforeChildrenXmlColumnsElement(node, ctx);
    }

    [DelegateRequest(1, 747, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlRegularColumnDefinition(TdXmlRegularColumnDefinition node, TContext ctx)
    {
        AfterChildrenXmlColumnsElement(node, ctx);
    }

    [DelegateRequest(1, 747, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlRegularColumnDefinition(TdXmlRegularColumnDefinition node, TContext ctx)
    {
        EnterNodeXmlColumnsElement(node, ctx);
    }

    [DelegateRequest(1, 747, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlRegularColumnDefinition(TdXmlRegularColumnDefinition node, TContext ctx)
    {
        ExitNodeXmlColumnsElement(node, ctx);
    }

    /// <summary>
    /// TdZoneRoot is treated as an ordinary compound node in all five hooks. It gets no handling
    /// specific to zones unless a subclass adds it here.
    /// </summary>
    [DelegateRequest(1, 748, VisitorRequest.Visit)]
    protected virtual void VisitZoneRoot(TdZoneRoot node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 748, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenZoneRoot(TdZoneRoot node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 748, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenZoneRoot(TdZoneRoot node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 748, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeZoneRoot(TdZoneRoot node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 748, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeZoneRoot(TdZoneRoot node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// TdAlterTrigger is routed to the AlterStatement handlers. Behaviour shared by all alter
    /// statements, such as anything those handlers record in the context, also applies to triggers.
    /// </summary>
    [DelegateRequest(1, 749, VisitorRequest.Visit)]
    protected virtual void VisitAlterTrigger(TdAlterTrigger node, TContext ctx)
    {
        VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 749, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTrigger(TdAlterTrigger node, TContext ctx)
    {
        BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 749, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTrigger(TdAlterTrigger node, TContext ctx)
    {
        AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 749, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTrigger(TdAlterTrigger node, TContext ctx)
    {
        EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 749, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTrigger(TdAlterTrigger node, TContext ctx)
    {
        ExitNodeAlterStatement(node, ctx);
    }

    /// <summary>
    /// TdAsOrToKeyword is handled as a keyword. Its number, 869, breaks the ascending order of the
    /// surrounding entries, so a node's number cannot be inferred from where its hooks sit in this
    /// class.
    /// </summary>
    [DelegateRequest(1, 869, VisitorRequest.Visit)]
    protected virtual void VisitAsOrToKeyword(TdAsOrToKeyword node, TContext ctx)
    {
        // Forwarding to VisitKeyword means the node gets exactly the keyword handling, and nothing
        // else, unless this hook is overridden.
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 869, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsOrToKeyword(TdAsOrToKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 869, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsOrToKeyword(TdAsOrToKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 869, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsOrToKeyword(TdAsOrToKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 869, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsOrToKeyword(TdAsOrToKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// The forwarding call shares this hook's name. The cast to
    /// Miberia.AnsiSql.AST.SqlBeginAtomicTriggeredStatement makes it bind to the inherited overload
    /// instead of calling itself endlessly.
    /// </summary>
    [DelegateRequest(1, 750, VisitorRequest.Visit)]
    protected virtual void VisitBeginAtomicTriggeredStatement(TdBeginAtomicTriggeredStatement node, TContext ctx)
    {
        VisitBeginAtomicTriggeredStatement((Miberia.AnsiSql.AST.SqlBeginAtomicTriggeredStatement)node, ctx);
    }

    [DelegateRequest(1, 750, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginAtomicTriggeredStatement(TdBeginAtomicTriggeredStatement node, TContext ctx)
    {
        // Each BeginAtomicTriggeredStatement hook repeats the cast for the same reason, so
        // removing it from any single hook causes unbounded recursion in that hook only.
        BeforeChildrenBeginAtomicTriggeredStatement((Miberia.AnsiSql.AST.SqlBeginAtomicTriggeredStatement)node, ctx);
    }

    [DelegateRequest(1, 750, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginAtomicTriggeredStatement(TdBeginAtomicTriggeredStatement node, TContext ctx)
    {
        AfterChildrenBeginAtomicTriggeredStatement((Miberia.AnsiSql.AST.SqlBeginAtomicTriggeredStatement)node, ctx);
    }

    [DelegateRequest(1, 750, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginAtomicTriggeredStatement(TdBeginAtomicTriggeredStatement node, TContext ctx)
    {
        EnterNodeBeginAtomicTriggeredStatement((Miberia.AnsiSql.AST.SqlBeginAtomicTriggeredStatement)node, ctx);
    }

    [DelegateRequest(1, 750, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginAtomicTriggeredStatement(TdBeginAtomicTriggeredStatement node, TContext ctx)
    {
        ExitNodeBeginAtomicTriggeredStatement((Miberia.AnsiSql.AST.SqlBeginAtomicTriggeredStatement)node, ctx);
    }

    /// <summary>
    /// TdDropTrigger and TdHelpTrigger (number 752) both fall back to the DataDefinitionLanguage
    /// handlers. Code that distinguishes dropping from describing a trigger has to override these
    /// specific hooks.
    /// </summary>
    [DelegateRequest(1, 751, VisitorRequest.Visit)]
    protected virtual void VisitDropTrigger(TdDropTrigger node, TContext ctx)
    {
        VisitDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 751, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropTrigger(TdDropTrigger node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 751, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropTrigger(TdDropTrigger node, TContext ctx)
    {
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 751, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropTrigger(TdDropTrigger node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 751, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropTrigger(TdDropTrigger node, TContext ctx)
    {
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// TdHelpTrigger is classed with data-definition statements by this mapping. Any
    /// DataDefinitionLanguage handling therefore also runs for it.
    /// </summary>
    [DelegateRequest(1, 752, VisitorRequest.Visit)]
    protected virtual void VisitHelpTrigger(TdHelpTrigger node, TContext ctx)
    {
        VisitDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 752, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHelpTrigger(TdHelpTrigger node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 752, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHelpTrigger(TdHelpTrigger node, TContext ctx)
    {
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 752, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHelpTrigger(TdHelpTrigger node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 752, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHelpTrigger(TdHelpTrigger node, TContext ctx)
    {
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// TdProceduresTriggeredStatement is routed to the TriggeredStatement handlers, so it is
    /// processed like any other triggered statement.
    /// </summary>
    [DelegateRequest(1, 753, VisitorRequest.Visit)]
    protected virtual void VisitProceduresTriggeredStatement(TdProceduresTriggeredStatement node, TContext ctx)
    {
        VisitTriggeredStatement(node, ctx);
    }

    /// <summary>
    /// The before-children and after-children steps both go to the TriggeredStatement family. This
    /// keeps any setup done before the children consistent with the cleanup done after them.
    /// </summary>
    [DelegateRequest(1, 753, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenProceduresTriggeredStatement(TdProceduresTriggeredStatement node, TContext ctx)
    {
        BeforeChildrenTriggeredStatement(node, ctx);
    }

    [DelegateRequest(1, 753, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenProceduresTriggeredStatement(TdProceduresTriggeredStatement node, TContext ctx)
    {
        AfterChildrenTriggeredStatement(node, ctx);
    }
}
