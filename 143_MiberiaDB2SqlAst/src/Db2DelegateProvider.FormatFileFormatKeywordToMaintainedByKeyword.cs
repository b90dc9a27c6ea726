/*
 * Forwards visitor hooks for a run of DB2 keyword node types up the node hierarchy. Each hook for
 * a specific keyword casts its node to Db2Keyword and calls the Keyword hook for the same phase.
 * Those Keyword hooks then cast to SqlAtom and call the matching Atom hook of the ANSI SQL base
 * provider. Control therefore runs from the specific keyword, to Db2Keyword, to SqlAtom, with the
 * same ctx handed on at each step and no state kept in these methods. Each method carries a
 * DelegateRequest attribute naming its VisitorRequest phase, and every hook of one node type
 * shares one number pair. Because every hook is protected virtual, a subclass can change handling
 * for one keyword, for all keywords, or for all atoms, depending on which level it overrides.
 */
#pragma warning disable
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> 
    {
        /// <summary>
        /// The attribute pairs this EnterNode hook with the ExitNode hook below under (1, 457).
        /// Each node type in this file uses a single pair across all of its phases, so changing the
        /// numbers on one method alone would tag it apart from its siblings.
        /// </summary>
        [DelegateRequest(1, 457, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFormatFileFormatKeyword(Db2FormatFileFormatKeyword node, TContext ctx)
        {
            // Forwarding here means a Db2FormatFileFormatKeyword gets the same entry handling as
            // any other Db2Keyword unless this method is overridden. The explicit cast selects the
            // Keyword-level hook, which then continues to EnterNodeAtom.
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// Exit mirrors entry. Both forward to the Keyword level with the node and ctx unchanged,
        /// so a subclass that overrides only one of the pair leaves the other on the default
        /// Keyword path.
        /// </summary>
        [DelegateRequest(1, 457, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFormatFileFormatKeyword(Db2FormatFileFormatKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// The five Db2FoundOpenKeyword hooks all carry (1, 458). Each forwards to the Keyword hook
        /// of its own phase and never to a different phase, so Visit reaches VisitKeyword and
        /// BeforeChildren reaches BeforeChildrenKeyword.
        /// </summary>
        [DelegateRequest(1, 458, VisitorRequest.Visit)]
        protected virtual void VisitFoundOpenKeyword(Db2FoundOpenKeyword node, TContext ctx)
        {
            // Trace for a Db2FoundOpenKeyword in the Visit phase: VisitFoundOpenKeyword, then
            // VisitKeyword, then VisitAtom. That is three calls with the same node and the same
            // ctx, and none of them returns a value.
            VisitKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are forwarded separately. Overriding
        /// BeforeChildrenKeyword alone therefore changes this phase for FoundOpen and for every
        /// other keyword type here that keeps its default hook, while AfterChildren stays as it
        /// was.
        /// </summary>
        [DelegateRequest(1, 458, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFoundOpenKeyword(Db2FoundOpenKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 458, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFoundOpenKeyword(Db2FoundOpenKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// Entry and exit for FoundOpen follow the same two-hop route as the FormatFileFormat pair
        /// above. Only the attribute pair and the parameter type differ.
        /// </summary>
        [DelegateRequest(1, 458, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFoundOpenKeyword(Db2FoundOpenKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 458, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFoundOpenKeyword(Db2FoundOpenKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// IgnoreZeroTrimNulls follows the same five-hook shape under (1, 459). An override of
        /// VisitIgnoreZeroTrimNullsKeyword that does not call base stops the chain there, so
        /// VisitKeyword and VisitAtom are not reached for this node type.
        /// </summary>
        [DelegateRequest(1, 459, VisitorRequest.Visit)]
        protected virtual void VisitIgnoreZeroTrimNullsKeyword(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 459, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIgnoreZeroTrimNullsKeyword(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 459, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIgnoreZeroTrimNullsKeyword(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 459, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIgnoreZeroTrimNullsKeyword(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 459, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIgnoreZeroTrimNullsKeyword(Db2IgnoreZeroTrimNullsKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// (1, 460) groups the ImplicitlyNot hooks. Like every specific hook in this file, they
        /// hold no logic of their own and only upcast to Db2Keyword before delegating.
        /// </summary>
        [DelegateRequest(1, 460, VisitorRequest.Visit)]
        protected virtual void VisitImplicitlyNotKeyword(Db2ImplicitlyNotKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 460, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenImplicitlyNotKeyword(Db2ImplicitlyNotKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 460, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenImplicitlyNotKeyword(Db2ImplicitlyNotKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 460, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeImplicitlyNotKeyword(Db2ImplicitlyNotKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 460, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeImplicitlyNotKeyword(Db2ImplicitlyNotKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// Hooks for Db2IncludeHeaderColumnNamesKeyword sit under (1, 461). To give these nodes
        /// special handling in one phase, override just that hook. The other four keep forwarding
        /// to the Keyword level.
        /// </summary>
        [DelegateRequest(1, 461, VisitorRequest.Visit)]
        protected virtual void VisitIncludeHeaderColumnNamesKeyword(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 461, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIncludeHeaderColumnNamesKeyword(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 461, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIncludeHeaderColumnNamesKeyword(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 461, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIncludeHeaderColumnNamesKeyword(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 461, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIncludeHeaderColumnNamesKeyword(Db2IncludeHeaderColumnNamesKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// InclusiveExclusive hooks use (1, 462). Here ctx is passed on without being read or
        /// replaced, so whatever one level stores in it is exactly what the next level up receives.
        /// </summary>
        [DelegateRequest(1, 462, VisitorRequest.Visit)]
        protected virtual void VisitInclusiveExclusiveKeyword(Db2InclusiveExclusiveKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 462, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInclusiveExclusiveKeyword(Db2InclusiveExclusiveKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 462, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInclusiveExclusiveKeyword(Db2InclusiveExclusiveKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 462, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInclusiveExclusiveKeyword(Db2InclusiveExclusiveKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 462, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInclusiveExclusiveKeyword(Db2InclusiveExclusiveKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// IndexLong hooks use (1, 463). The parameter type is the specific keyword class, but
        /// after the cast the Keyword and Atom levels see it only through their own parameter
        /// types.
        /// </summary>
        [DelegateRequest(1, 463, VisitorRequest.Visit)]
        protected virtual void VisitIndexLongKeyword(Db2IndexLongKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 463, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexLongKeyword(Db2IndexLongKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 463, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexLongKeyword(Db2IndexLongKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 463, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexLongKeyword(Db2IndexLongKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 463, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexLongKeyword(Db2IndexLongKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// InheritNone hooks use (1, 464). They add nothing beyond the shared forwarding to the
        /// Keyword level.
        /// </summary>
        [DelegateRequest(1, 464, VisitorRequest.Visit)]
        protected virtual void VisitInheritNoneKeyword(Db2InheritNoneKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 464, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInheritNoneKeyword(Db2InheritNoneKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 464, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInheritNoneKeyword(Db2InheritNoneKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 464, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInheritNoneKeyword(Db2InheritNoneKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 464, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInheritNoneKeyword(Db2InheritNoneKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// IsolationLevel hooks use (1, 465). A subclass that needs them to act differently from
        /// other keywords should override here rather than in VisitKeyword, which would affect
        /// every keyword type.
        /// </summary>
        [DelegateRequest(1, 465, VisitorRequest.Visit)]
        protected virtual void VisitIsolationLevelKeyword(Db2IsolationLevelKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationLevelKeyword(Db2IsolationLevelKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationLevelKeyword(Db2IsolationLevelKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationLevelKeyword(Db2IsolationLevelKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 465, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationLevelKeyword(Db2IsolationLevelKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// JsonBson hooks use (1, 466). They follow the same phase-to-phase forwarding as the types
        /// before them.
        /// </summary>
        [DelegateRequest(1, 466, VisitorRequest.Visit)]
        protected virtual void VisitJsonBsonKeyword(Db2JsonBsonKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonBsonKeyword(Db2JsonBsonKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonBsonKeyword(Db2JsonBsonKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonBsonKeyword(Db2JsonBsonKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 466, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonBsonKeyword(Db2JsonBsonKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// The shared Keyword level is tagged (1, 467), and every specific keyword hook in this
        /// file ends up here for its phase. An override of VisitKeyword therefore applies at once
        /// to all of them that keep their defaults, for example both VisitLcKeyword and
        /// VisitLockTypeKeyword.
        /// </summary>
        [DelegateRequest(1, 467, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(Db2Keyword node, TContext ctx)
        {
            // This is the second hop. The node is cast to SqlAtom and passed to the ANSI SQL base
            // provider's VisitAtom, which is where the DB2 keyword chain hands over to atom-level
            // handling.
            VisitAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }

        /// <summary>
        /// BeforeChildrenKeyword collects the BeforeChildren phase of every keyword type above and
        /// below, then passes it to BeforeChildrenAtom with ctx unchanged.
        /// </summary>
        [DelegateRequest(1, 467, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(Db2Keyword node, TContext ctx)
        {
            BeforeChildrenAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }

        /// <summary>
        /// This is the AfterChildren counterpart, ending at AfterChildrenAtom. Overriding it
        /// without calling base cuts off the Atom hook for every keyword type that reaches this
        /// point.
        /// </summary>
        [DelegateRequest(1, 467, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(Db2Keyword node, TContext ctx)
        {
            AfterChildrenAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }

        /// <summary>
        /// EnterNodeKeyword is reached by all EnterNode hooks in this file, including the
        /// FormatFileFormat one at the top.
        /// </summary>
        [DelegateRequest(1, 467, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(Db2Keyword node, TContext ctx)
        {
            EnterNodeAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }

        /// <summary>
        /// ExitNodeKeyword is the single exit point for keywords before the Atom level. Keeping it
        /// symmetric with EnterNodeKeyword leaves entry and exit handling at the same depth for
        /// every keyword.
        /// </summary>
        [DelegateRequest(1, 467, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(Db2Keyword node, TContext ctx)
        {
            ExitNodeAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }

        /// <summary>
        /// Db2KeywordOnError hooks, under (1, 468), are routed like the others. They take the node
        /// as Db2Keyword and reach the ordinary Keyword level, not a separate path.
        /// </summary>
        [DelegateRequest(1, 468, VisitorRequest.Visit)]
        protected virtual void VisitKeywordOnError(Db2KeywordOnError node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeywordOnError(Db2KeywordOnError node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeywordOnError(Db2KeywordOnError node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeywordOnError(Db2KeywordOnError node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 468, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeywordOnError(Db2KeywordOnError node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// LargeRegular hooks use (1, 469). A node of this type in the Visit phase reaches
        /// VisitAtom after two forwards, the same depth as every other keyword here.
        /// </summary>
        [DelegateRequest(1, 469, VisitorRequest.Visit)]
        protected virtual void VisitLargeRegularKeyword(Db2LargeRegularKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLargeRegularKeyword(Db2LargeRegularKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLargeRegularKeyword(Db2LargeRegularKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLargeRegularKeyword(Db2LargeRegularKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 469, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLargeRegularKeyword(Db2LargeRegularKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// Lc hooks use (1, 470) and forward through the same Keyword hooks as the rest.
        /// </summary>
        [DelegateRequest(1, 470, VisitorRequest.Visit)]
        protected virtual void VisitLcKeyword(Db2LcKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLcKeyword(Db2LcKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLcKeyword(Db2LcKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLcKeyword(Db2LcKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 470, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLcKeyword(Db2LcKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// LeadingTrailingBothNone hooks use (1, 471). A single node type with that combined name
        /// is handled by one set of five hooks.
        /// </summary>
        [DelegateRequest(1, 471, VisitorRequest.Visit)]
        protected virtual void VisitLeadingTrailingBothNoneKeyword(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeadingTrailingBothNoneKeyword(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeadingTrailingBothNoneKeyword(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeadingTrailingBothNoneKeyword(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 471, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeadingTrailingBothNoneKeyword(Db2LeadingTrailingBothNoneKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// LocalYesGZipLZ4 hooks use (1, 472). They are again one node type with five phase hooks,
        /// each forwarding unchanged.
        /// </summary>
        [DelegateRequest(1, 472, VisitorRequest.Visit)]
        protected virtual void VisitLocalYesGZipLZ4Keyword(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLocalYesGZipLZ4Keyword(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLocalYesGZipLZ4Keyword(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLocalYesGZipLZ4Keyword(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 472, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLocalYesGZipLZ4Keyword(Db2LocalYesGZipLZ4Keyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// LockType hooks use (1, 473). That pair differs from the Keyword level's 467, so these
        /// hooks are tagged apart from the Keyword hooks they call.
        /// </summary>
        [DelegateRequest(1, 473, VisitorRequest.Visit)]
        protected virtual void VisitLockTypeKeyword(Db2LockTypeKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLockTypeKeyword(Db2LockTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLockTypeKeyword(Db2LockTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLockTypeKeyword(Db2LockTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 473, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLockTypeKeyword(Db2LockTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// LoggedCompact hooks use (1, 474) and follow the same forwarding rule.
        /// </summary>
        [DelegateRequest(1, 474, VisitorRequest.Visit)]
        protected virtual void VisitLoggedCompactKeyword(Db2LoggedCompactKeyword node, TContext ctx)
        {
            VisitKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLoggedCompactKeyword(Db2LoggedCompactKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLoggedCompactKeyword(Db2LoggedCompactKeyword node, TContext ctx)
        {
            AfterChildrenKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLoggedCompactKeyword(Db2LoggedCompactKeyword node, TContext ctx)
        {
            EnterNodeKeyword((Db2Keyword)node, ctx);
        }

        [DelegateRequest(1, 474, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLoggedCompactKeyword(Db2LoggedCompactKeyword node, TContext ctx)
        {
            ExitNodeKeyword((Db2Keyword)node, ctx);
        }

        /// <summary>
        /// The Visit hook for Db2MaintainedByKeyword is tagged (1, 475).
        /// </summary>
        [DelegateRequest(1, 475, VisitorRequest.Visit)]
        protected virtual void VisitMaintainedByKeyword(Db2MaintainedByKeyword node, TContext ctx)
        {
            // This call takes the same route as the other Visit hooks, through VisitKeyword to
            // VisitAtom, with ctx passed through untouched.
            VisitKeyword((Db2Keyword)node, ctx);
        }
    }
}
