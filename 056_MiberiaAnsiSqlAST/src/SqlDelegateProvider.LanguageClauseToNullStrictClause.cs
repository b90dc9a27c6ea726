/*
 * Routes visitor callbacks for a run of SQL syntax-tree node kinds to handlers for broader node
 * categories, so a subclass can react to a whole category with one override. Each method carries a
 * DelegateRequest attribute that pairs a number with a visitor phase: Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode. Its body hands the same node and context to the category
 * handler for that same phase. Every call goes through this to a virtual method, so an override
 * anywhere along a forwarding chain takes effect for every node kind that leads into it. None of
 * these methods reads or writes a field, so whatever a walk gathers travels in ctx or lives in the
 * category handlers.
 */
namespace Miberia.AnsiSql.AST;

#region Export Dependencies

using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

#endregion

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Language clauses register only entry and exit handlers in this file, and both go to the
    /// compound-node handlers. The attribute arguments (0, 647) are the same on both and set them
    /// apart from the next node kind's handlers, which use 648.
    /// </summary>
    [DelegateRequest(0, 647, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLanguageClause(SqlLanguageClause node, TContext ctx)
    {
        // EnterNodeCompound is virtual and called through this, so a subclass that overrides it
        // also changes entry handling for locator indications, name-expression values, name lists,
        // NOT NULL clauses and nulls-first-last nodes, because all of them forward here.
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 647, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLanguageClause(SqlLanguageClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Every phase of a specific-language node is handled as a language name. Overriding
    /// VisitLanguageName or one of its sibling phase handlers therefore also covers this node kind,
    /// while overriding VisitSpecificLanguage narrows a change to this kind alone.
    /// </summary>
    [DelegateRequest(0, 648, VisitorRequest.Visit)]
    protected virtual void VisitSpecificLanguage(SqlSpecificLanguage node, TContext ctx)
    {
        this.VisitLanguageName(node, ctx);
    }

    [DelegateRequest(0, 648, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSpecificLanguage(SqlSpecificLanguage node, TContext ctx)
    {
        this.BeforeChildrenLanguageName(node, ctx);
    }

    [DelegateRequest(0, 648, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSpecificLanguage(SqlSpecificLanguage node, TContext ctx)
    {
        this.AfterChildrenLanguageName(node, ctx);
    }

    /// <summary>
    /// Entry and exit keep the same pairing as the other three phases, so a LanguageName handler
    /// that sets something up on entry and clears it on exit sees matching calls for
    /// specific-language nodes.
    /// </summary>
    [DelegateRequest(0, 648, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSpecificLanguage(SqlSpecificLanguage node, TContext ctx)
    {
        this.EnterNodeLanguageName(node, ctx);
    }

    [DelegateRequest(0, 648, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSpecificLanguage(SqlSpecificLanguage node, TContext ctx)
    {
        this.ExitNodeLanguageName(node, ctx);
    }

    /// <summary>
    /// SqlLb (649) and SqlLbT (650) forward to the same five LbOrLbT handlers. The two kinds behave
    /// identically unless one of these per-kind methods is overridden, and overriding, for example,
    /// VisitLbOrLbT changes both kinds at once.
    /// </summary>
    [DelegateRequest(0, 649, VisitorRequest.Visit)]
    protected virtual void VisitLb(SqlLb node, TContext ctx)
    {
        this.VisitLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 649, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLb(SqlLb node, TContext ctx)
    {
        this.BeforeChildrenLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 649, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLb(SqlLb node, TContext ctx)
    {
        this.AfterChildrenLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 649, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLb(SqlLb node, TContext ctx)
    {
        // This entry forwards to EnterNodeLbOrLbT, matching ExitNodeLb below, so the shared
        // handler sees a balanced enter and exit for each SqlLb node.
        this.EnterNodeLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 649, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLb(SqlLb node, TContext ctx)
    {
        this.ExitNodeLbOrLbT(node, ctx);
    }

    /// <summary>
    /// LbT mirrors Lb's forwarding phase for phase. If the two diverge, the shared LbOrLbT handlers
    /// will see one kind in a phase where they do not see the other.
    /// </summary>
    [DelegateRequest(0, 650, VisitorRequest.Visit)]
    protected virtual void VisitLbT(SqlLbT node, TContext ctx)
    {
        this.VisitLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 650, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLbT(SqlLbT node, TContext ctx)
    {
        this.BeforeChildrenLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 650, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLbT(SqlLbT node, TContext ctx)
    {
        this.AfterChildrenLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 650, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLbT(SqlLbT node, TContext ctx)
    {
        this.EnterNodeLbOrLbT(node, ctx);
    }

    [DelegateRequest(0, 650, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLbT(SqlLbT node, TContext ctx)
    {
        this.ExitNodeLbOrLbT(node, ctx);
    }

    /// <summary>
    /// Length-unit nodes go to the LengthUnitBase handlers. The node is passed as the same
    /// reference, so a base handler receives the SqlLengthUnit instance itself and can test its
    /// concrete type when it must tell kinds apart.
    /// </summary>
    [DelegateRequest(0, 651, VisitorRequest.Visit)]
    protected virtual void VisitLengthUnit(SqlLengthUnit node, TContext ctx)
    {
        this.VisitLengthUnitBase(node, ctx);
    }

    [DelegateRequest(0, 651, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLengthUnit(SqlLengthUnit node, TContext ctx)
    {
        this.BeforeChildrenLengthUnitBase(node, ctx);
    }

    [DelegateRequest(0, 651, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLengthUnit(SqlLengthUnit node, TContext ctx)
    {
        this.AfterChildrenLengthUnitBase(node, ctx);
    }

    [DelegateRequest(0, 651, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLengthUnit(SqlLengthUnit node, TContext ctx)
    {
        this.EnterNodeLengthUnitBase(node, ctx);
    }

    [DelegateRequest(0, 651, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLengthUnit(SqlLengthUnit node, TContext ctx)
    {
        this.ExitNodeLengthUnitBase(node, ctx);
    }

    /// <summary>
    /// Literals forward to the atom handlers, and this is the middle link of a chain used further
    /// down. A Visit on an SqlNlString runs VisitNlString, then VisitLiteral, then VisitAtom, so an
    /// override of VisitLiteral sees NlString nodes as well as plain literals.
    /// </summary>
    [DelegateRequest(0, 979, VisitorRequest.Visit)]
    protected virtual void VisitLiteral(SqlLiteral node, TContext ctx)
    {
        this.VisitAtom(node, ctx);
    }

    [DelegateRequest(0, 979, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLiteral(SqlLiteral node, TContext ctx)
    {
        this.BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(0, 979, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLiteral(SqlLiteral node, TContext ctx)
    {
        this.AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(0, 979, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLiteral(SqlLiteral node, TContext ctx)
    {
        this.EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(0, 979, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLiteral(SqlLiteral node, TContext ctx)
    {
        this.ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// Locator indications are handled as compound nodes in all five phases. Nothing here touches
    /// their children, so any walk over those children depends on the compound handlers and on the
    /// visitor that drives the phases.
    /// </summary>
    [DelegateRequest(0, 652, VisitorRequest.Visit)]
    protected virtual void VisitLocatorIndication(SqlLocatorIndication node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 652, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLocatorIndication(SqlLocatorIndication node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 652, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLocatorIndication(SqlLocatorIndication node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 652, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLocatorIndication(SqlLocatorIndication node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 652, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLocatorIndication(SqlLocatorIndication node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Lock-update nodes are routed to the LockStrengthBase handlers with no extra work in any
    /// phase, so those handlers receive exactly the node and context the visitor passed in.
    /// </summary>
    [DelegateRequest(0, 653, VisitorRequest.Visit)]
    protected virtual void VisitLockUpdate(SqlLockUpdate node, TContext ctx)
    {
        this.VisitLockStrengthBase(node, ctx);
    }

    [DelegateRequest(0, 653, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockUpdate(SqlLockUpdate node, TContext ctx)
    {
        this.BeforeChildrenLockStrengthBase(node, ctx);
    }

    [DelegateRequest(0, 653, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockUpdate(SqlLockUpdate node, TContext ctx)
    {
        this.AfterChildrenLockStrengthBase(node, ctx);
    }

    [DelegateRequest(0, 653, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockUpdate(SqlLockUpdate node, TContext ctx)
    {
        this.EnterNodeLockStrengthBase(node, ctx);
    }

    [DelegateRequest(0, 653, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockUpdate(SqlLockUpdate node, TContext ctx)
    {
        this.ExitNodeLockStrengthBase(node, ctx);
    }

    /// <summary>
    /// ModifiesOrReadsSQL nodes are treated as SQL data-access indications in every phase. To
    /// special-case this kind alone, override these methods and not the SQLDataAccessIndication
    /// ones, because those also serve every other kind that forwards to them.
    /// </summary>
    [DelegateRequest(0, 654, VisitorRequest.Visit)]
    protected virtual void VisitModifiesOrReadsSQL(SqlModifiesOrReadsSQL node, TContext ctx)
    {
        this.VisitSQLDataAccessIndication(node, ctx);
    }

    [DelegateRequest(0, 654, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenModifiesOrReadsSQL(SqlModifiesOrReadsSQL node, TContext ctx)
    {
        this.BeforeChildrenSQLDataAccessIndication(node, ctx);
    }

    [DelegateRequest(0, 654, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenModifiesOrReadsSQL(SqlModifiesOrReadsSQL node, TContext ctx)
    {
        this.AfterChildrenSQLDataAccessIndication(node, ctx);
    }

    [DelegateRequest(0, 654, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeModifiesOrReadsSQL(SqlModifiesOrReadsSQL node, TContext ctx)
    {
        this.EnterNodeSQLDataAccessIndication(node, ctx);
    }

    [DelegateRequest(0, 654, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeModifiesOrReadsSQL(SqlModifiesOrReadsSQL node, TContext ctx)
    {
        this.ExitNodeSQLDataAccessIndication(node, ctx);
    }

    /// <summary>
    /// Named arguments go to the ArgumentBase handlers for all five phases under number 655, so
    /// argument handling shared with other kinds that forward to ArgumentBase applies to them
    /// unchanged.
    /// </summary>
    [DelegateRequest(0, 655, VisitorRequest.Visit)]
    protected virtual void VisitNamedArgument(SqlNamedArgument node, TContext ctx)
    {
        this.VisitArgumentBase(node, ctx);
    }

    [DelegateRequest(0, 655, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamedArgument(SqlNamedArgument node, TContext ctx)
    {
        this.BeforeChildrenArgumentBase(node, ctx);
    }

    [DelegateRequest(0, 655, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamedArgument(SqlNamedArgument node, TContext ctx)
    {
        this.AfterChildrenArgumentBase(node, ctx);
    }

    [DelegateRequest(0, 655, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamedArgument(SqlNamedArgument node, TContext ctx)
    {
        this.EnterNodeArgumentBase(node, ctx);
    }

    [DelegateRequest(0, 655, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamedArgument(SqlNamedArgument node, TContext ctx)
    {
        this.ExitNodeArgumentBase(node, ctx);
    }

    /// <summary>
    /// Name-expression values are plain compound nodes here. Their five handlers differ from the
    /// language clause's pair only in node type and in the number 656.
    /// </summary>
    [DelegateRequest(0, 656, VisitorRequest.Visit)]
    protected virtual void VisitNameExprValue(SqlNameExprValue node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 656, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameExprValue(SqlNameExprValue node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 656, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameExprValue(SqlNameExprValue node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 656, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameExprValue(SqlNameExprValue node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 656, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameExprValue(SqlNameExprValue node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Name lists are also routed to the compound handlers under 657. A change to the compound
    /// handlers reaches them together with the other compound forwarders in this file.
    /// </summary>
    [DelegateRequest(0, 657, VisitorRequest.Visit)]
    protected virtual void VisitNameList(SqlNameList node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 657, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameList(SqlNameList node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 657, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameList(SqlNameList node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 657, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameList(SqlNameList node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 657, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameList(SqlNameList node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// NlString forwards to the Literal handlers rather than to Atom directly, so it goes through
    /// any subclass override of the Literal methods. With no overrides, Visit reaches VisitAtom in
    /// two hops.
    /// </summary>
    [DelegateRequest(0, 980, VisitorRequest.Visit)]
    protected virtual void VisitNlString(SqlNlString node, TContext ctx)
    {
        this.VisitLiteral(node, ctx);
    }

    [DelegateRequest(0, 980, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNlString(SqlNlString node, TContext ctx)
    {
        this.BeforeChildrenLiteral(node, ctx);
    }

    [DelegateRequest(0, 980, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNlString(SqlNlString node, TContext ctx)
    {
        this.AfterChildrenLiteral(node, ctx);
    }

    [DelegateRequest(0, 980, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNlString(SqlNlString node, TContext ctx)
    {
        // Entry for an NlString passes through EnterNodeLiteral and then EnterNodeAtom, so both an
        // override of the literal handler and one of the atom handler run for it, in that order.
        this.EnterNodeLiteral(node, ctx);
    }

    [DelegateRequest(0, 980, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNlString(SqlNlString node, TContext ctx)
    {
        this.ExitNodeLiteral(node, ctx);
    }

    /// <summary>
    /// NOT keyword nodes are routed to the NotKeywordBase handlers under 658. The per-kind methods
    /// add nothing, so overriding the base handlers alone is enough to change behavior for this
    /// kind.
    /// </summary>
    [DelegateRequest(0, 658, VisitorRequest.Visit)]
    protected virtual void VisitNotKeyword(SqlNotKeyword node, TContext ctx)
    {
        this.VisitNotKeywordBase(node, ctx);
    }

    [DelegateRequest(0, 658, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotKeyword(SqlNotKeyword node, TContext ctx)
    {
        this.BeforeChildrenNotKeywordBase(node, ctx);
    }

    [DelegateRequest(0, 658, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotKeyword(SqlNotKeyword node, TContext ctx)
    {
        this.AfterChildrenNotKeywordBase(node, ctx);
    }

    [DelegateRequest(0, 658, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotKeyword(SqlNotKeyword node, TContext ctx)
    {
        this.EnterNodeNotKeywordBase(node, ctx);
    }

    [DelegateRequest(0, 658, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotKeyword(SqlNotKeyword node, TContext ctx)
    {
        this.ExitNodeNotKeywordBase(node, ctx);
    }

    /// <summary>
    /// NOT NULL clauses are handled as compound nodes in every phase under 659, the same as name
    /// lists and locator indications.
    /// </summary>
    [DelegateRequest(0, 659, VisitorRequest.Visit)]
    protected virtual void VisitNotNullClause(SqlNotNullClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 659, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotNullClause(SqlNotNullClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 659, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotNullClause(SqlNotNullClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 659, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotNullClause(SqlNotNullClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 659, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotNullClause(SqlNotNullClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The null-call clause (660) and the null-strict clause (663) share the NullClauseRoutine
    /// handlers. Overriding one of those handlers affects both kinds in the phases each kind
    /// forwards.
    /// </summary>
    [DelegateRequest(0, 660, VisitorRequest.Visit)]
    protected virtual void VisitNullCallClause(SqlNullCallClause node, TContext ctx)
    {
        this.VisitNullClauseRoutine(node, ctx);
    }

    [DelegateRequest(0, 660, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullCallClause(SqlNullCallClause node, TContext ctx)
    {
        this.BeforeChildrenNullClauseRoutine(node, ctx);
    }

    [DelegateRequest(0, 660, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullCallClause(SqlNullCallClause node, TContext ctx)
    {
        this.AfterChildrenNullClauseRoutine(node, ctx);
    }

    [DelegateRequest(0, 660, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullCallClause(SqlNullCallClause node, TContext ctx)
    {
        this.EnterNodeNullClauseRoutine(node, ctx);
    }

    [DelegateRequest(0, 660, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullCallClause(SqlNullCallClause node, TContext ctx)
    {
        this.ExitNodeNullClauseRoutine(node, ctx);
    }

    /// <summary>
    /// Null-direction nodes use number 981 and are treated as keywords in every phase, so keyword
    /// handlers see them alongside any other kinds that forward to the Keyword methods.
    /// </summary>
    [DelegateRequest(0, 981, VisitorRequest.Visit)]
    protected virtual void VisitNullDirection(SqlNullDirection node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(0, 981, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullDirection(SqlNullDirection node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(0, 981, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullDirection(SqlNullDirection node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(0, 981, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullDirection(SqlNullDirection node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(0, 981, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullDirection(SqlNullDirection node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Nulls-first-last nodes forward to the compound handlers under 661. Their child nodes, such
    /// as a null direction, raise their own callbacks separately through the visitor.
    /// </summary>
    [DelegateRequest(0, 661, VisitorRequest.Visit)]
    protected virtual void VisitNullsFirstLast(SqlNullsFirstLast node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 661, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullsFirstLast(SqlNullsFirstLast node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 661, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullsFirstLast(SqlNullsFirstLast node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 661, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullsFirstLast(SqlNullsFirstLast node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 661, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullsFirstLast(SqlNullsFirstLast node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Null statements are routed to the Stat handlers in all five phases, so statement-level
    /// handling applies to them without any extra code here.
    /// </summary>
    [DelegateRequest(0, 662, VisitorRequest.Visit)]
    protected virtual void VisitNullStatement(SqlNullStatement node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(0, 662, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullStatement(SqlNullStatement node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(0, 662, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullStatement(SqlNullStatement node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(0, 662, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullStatement(SqlNullStatement node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(0, 662, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullStatement(SqlNullStatement node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The null-strict clause registers Visit, BeforeChildren and AfterChildren under 663, and each
    /// one forwards to the NullClauseRoutine handler for the same phase, just as the null-call
    /// clause does.
    /// </summary>
    [DelegateRequest(0, 663, VisitorRequest.Visit)]
    protected virtual void VisitNullStrictClause(SqlNullStrictClause node, TContext ctx)
    {
        this.VisitNullClauseRoutine(node, ctx);
    }

    [DelegateRequest(0, 663, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullStrictClause(SqlNullStrictClause node, TContext ctx)
    {
        this.BeforeChildrenNullClauseRoutine(node, ctx);
    }

    /// <summary>
    /// AfterChildren forwards last, matching BeforeChildren above, so a NullClauseRoutine handler
    /// that opens something before the children and closes it after them sees both calls for this
    /// node kind.
    /// </summary>
    [DelegateRequest(0, 663, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullStrictClause(SqlNullStrictClause node, TContext ctx)
    {
        this.AfterChildrenNullClauseRoutine(node, ctx);
    }

}
