/*
 * Sends visitor callbacks for a group of script syntax nodes on to the handlers of broader node
 * kinds: keyword, atom, punctuator, unit, compound, plain statement, or the StatWithSet and
 * StatWithPoint statement forms. Every method carries a DelegateRequest attribute with two numbers
 * and one visitor phase. Its whole body is a single call to the same-phase handler of the broader
 * kind, passing the node and context on unchanged. The generic context is only threaded through
 * here, never read. All methods are protected virtual, so overriding a broad handler such as
 * VisitKeyword changes every node here that forwards to it, while overriding a specific handler
 * affects only that node.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Visitor;
    using Miberia.T12Data.Sql.Ast;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using static Zenletia.Common.Tools.DelegateProviderBase;

    public abstract partial class TdsDelegateProvider<TContext>
        : TdDelegateProvider<TContext>
    {
        #region TdsNullsOrBlanksKeyword
        
        /// <summary>
        /// Within a region, every handler for one node type shares the attribute's second number,
        /// and the third argument names the phase. Here the phase in the attribute, the prefix of
        /// the method name and the prefix of the forwarded call match in every handler, so keep all
        /// three in line when adding or copying a handler.
        /// </summary>
        [DelegateRequest(2, 468, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullsOrBlanksKeyword( TdsNullsOrBlanksKeyword node, TContext ctx )
        {
            // Reuses the generic keyword behaviour for this phase. Keyword-wide changes belong in
            // BeforeChildrenKeyword, not here, so that the other keyword nodes in this file pick
            // them up too.
            this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 468, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullsOrBlanksKeyword( TdsNullsOrBlanksKeyword node, TContext ctx )
        {
            // Mirrors the BeforeChildren handler above. Routing it to a different broad kind would
            // make the two halves of the same node's visit disagree.
            this.AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 468, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullsOrBlanksKeyword( TdsNullsOrBlanksKeyword node, TContext ctx )
        {
            this.EnterNodeKeyword(node, ctx);
        }
        [DelegateRequest(2, 468, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullsOrBlanksKeyword( TdsNullsOrBlanksKeyword node, TContext ctx )
        {
            this.ExitNodeKeyword(node, ctx);
        }
        #endregion
        #region TdsOnOffKeywords
        /// <summary>
        /// Follows the same forwarding pattern under its own second attribute number. All five
        /// phases for this node land on the Keyword handlers.
        /// </summary>
        [DelegateRequest(2, 469, VisitorRequest.Visit)]
        protected virtual void VisitOnOffKeywords( TdsOnOffKeywords node, TContext ctx )
        {
            // A subclass overriding VisitKeyword changes this node as well, unless it also
            // overrides VisitOnOffKeywords.
            this.VisitKeyword(node, ctx);
        }
        [DelegateRequest(2, 469, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOffKeywords( TdsOnOffKeywords node, TContext ctx )
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 469, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOffKeywords( TdsOnOffKeywords node, TContext ctx )
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 469, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOffKeywords( TdsOnOffKeywords node, TContext ctx )
        {
            this.EnterNodeKeyword(node, ctx);
        }
        [DelegateRequest(2, 469, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOffKeywords( TdsOnOffKeywords node, TContext ctx )
        {
            this.ExitNodeKeyword(node, ctx);
        }
        #endregion
        #region TdsOperator
        /// <summary>
        /// Operator nodes fall back to the Atom handlers rather than the Keyword ones, so an
        /// override of the keyword handlers does not reach operators.
        /// </summary>
        [DelegateRequest(2, 470, VisitorRequest.Visit)]
        protected virtual void VisitOperator( TdsOperator node, TContext ctx )
        {
            // Passes the operator node as-is. Any Atom-level override therefore sees the operator
            // itself, and can test its concrete type if it needs to tell operators apart.
            this.VisitAtom(node, ctx);
        }
        [DelegateRequest(2, 470, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator( TdsOperator node, TContext ctx )
        {
            this.BeforeChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 470, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator( TdsOperator node, TContext ctx )
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 470, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator( TdsOperator node, TContext ctx )
        {
            this.EnterNodeAtom(node, ctx);
        }
        [DelegateRequest(2, 470, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator( TdsOperator node, TContext ctx )
        {
            this.ExitNodeAtom(node, ctx);
        }
        #endregion
        #region TdsOperatorTypesKeyword
        
        /// <summary>
        /// Another keyword node. Its five handlers each call the Keyword handler of the matching
        /// phase.
        /// </summary>
        [DelegateRequest(2, 471, VisitorRequest.Visit)]
        protected virtual void VisitOperatorTypesKeyword( TdsOperatorTypesKeyword node, TContext ctx )
        {
            this.VisitKeyword(node, ctx);
        }
        [DelegateRequest(2, 471, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperatorTypesKeyword( TdsOperatorTypesKeyword node, TContext ctx )
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 471, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperatorTypesKeyword( TdsOperatorTypesKeyword node, TContext ctx )
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 471, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperatorTypesKeyword( TdsOperatorTypesKeyword node, TContext ctx )
        {
            this.EnterNodeKeyword(node, ctx);
        }
        [DelegateRequest(2, 471, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperatorTypesKeyword( TdsOperatorTypesKeyword node, TContext ctx )
        {
            this.ExitNodeKeyword(node, ctx);
        }
        #endregion
        #region TdsOptionalYesKeyword
        
        /// <summary>
        /// Keyword node with the same five-phase forwarding to the Keyword handlers.
        /// </summary>
        [DelegateRequest(2, 472, VisitorRequest.Visit)]
        protected virtual void VisitOptionalYesKeyword( TdsOptionalYesKeyword node, TContext ctx )
        {
            this.VisitKeyword(node, ctx);
        }
        [DelegateRequest(2, 472, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptionalYesKeyword( TdsOptionalYesKeyword node, TContext ctx )
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 472, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptionalYesKeyword( TdsOptionalYesKeyword node, TContext ctx )
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 472, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptionalYesKeyword( TdsOptionalYesKeyword node, TContext ctx )
        {
            this.EnterNodeKeyword(node, ctx);
        }
        [DelegateRequest(2, 472, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionalYesKeyword( TdsOptionalYesKeyword node, TContext ctx )
        {
            this.ExitNodeKeyword(node, ctx);
        }
        #endregion
        #region TdsPunctuator
        /// <summary>
        /// Punctuator forwards to Atom, and the SemiColon handlers below forward to these. A
        /// semicolon therefore reaches Atom handling in two hops: VisitSemiColon calls
        /// VisitPunctuator, which calls VisitAtom.
        /// </summary>
        [DelegateRequest(2, 473, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator( TdsPunctuator node, TContext ctx )
        {
            // An override of VisitPunctuator sits between every semicolon and the Atom handler.
            // Skipping the base call here would cut Atom handling off for both punctuators and
            // semicolons.
            this.VisitAtom(node, ctx);
        }
        [DelegateRequest(2, 473, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator( TdsPunctuator node, TContext ctx )
        {
            this.BeforeChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 473, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator( TdsPunctuator node, TContext ctx )
        {
            this.AfterChildrenAtom(node, ctx);
        }
        [DelegateRequest(2, 473, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator( TdsPunctuator node, TContext ctx )
        {
            this.EnterNodeAtom(node, ctx);
        }
        [DelegateRequest(2, 473, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator( TdsPunctuator node, TContext ctx )
        {
            this.ExitNodeAtom(node, ctx);
        }
        #endregion
        #region TdsSemiColon
        /// <summary>
        /// Forwards to the Punctuator handlers instead of going straight to Atom. An override of
        /// VisitPunctuator therefore also changes semicolon handling. Overriding VisitSemiColon
        /// stops the chain before Punctuator and Atom run, unless the override calls the base
        /// method.
        /// </summary>
        [DelegateRequest(2, 474, VisitorRequest.Visit)]
        protected virtual void VisitSemiColon( TdsSemiColon node, TContext ctx )
        {
            // The node is handed on unchanged, so handlers further up the chain still receive the
            // semicolon node, not a separate punctuator object.
            this.VisitPunctuator(node, ctx);
        }
        [DelegateRequest(2, 474, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSemiColon( TdsSemiColon node, TContext ctx )
        {
            this.BeforeChildrenPunctuator(node, ctx);
        }
        [DelegateRequest(2, 474, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSemiColon( TdsSemiColon node, TContext ctx )
        {
            this.AfterChildrenPunctuator(node, ctx);
        }
        [DelegateRequest(2, 474, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSemiColon( TdsSemiColon node, TContext ctx )
        {
            this.EnterNodePunctuator(node, ctx);
        }
        [DelegateRequest(2, 474, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSemiColon( TdsSemiColon node, TContext ctx )
        {
            this.ExitNodePunctuator(node, ctx);
        }
        #endregion
        #region TdsUpdateDeleteKeyword
        
        /// <summary>
        /// Keyword node forwarding each phase to the matching Keyword handler, like the other
        /// keyword regions in this file.
        /// </summary>
        [DelegateRequest(2, 475, VisitorRequest.Visit)]
        protected virtual void VisitUpdateDeleteKeyword( TdsUpdateDeleteKeyword node, TContext ctx )
        {
            this.VisitKeyword(node, ctx);
        }
        [DelegateRequest(2, 475, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateDeleteKeyword( TdsUpdateDeleteKeyword node, TContext ctx )
        {
            this.BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 475, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateDeleteKeyword( TdsUpdateDeleteKeyword node, TContext ctx )
        {
            this.AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequest(2, 475, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateDeleteKeyword( TdsUpdateDeleteKeyword node, TContext ctx )
        {
            this.EnterNodeKeyword(node, ctx);
        }
        [DelegateRequest(2, 475, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateDeleteKeyword( TdsUpdateDeleteKeyword node, TContext ctx )
        {
            this.ExitNodeKeyword(node, ctx);
        }
        #endregion
        #region TdsAutoKeyRetrieve
        
        /// <summary>
        /// This node, DecimalDigits, Defaults and Echoreq all share the StatWithSet handlers. A
        /// single override of a StatWithSet method covers all four unless one of them overrides its
        /// own handler.
        /// </summary>
        [DelegateRequest(2, 0, VisitorRequest.Visit)]
        protected virtual void VisitAutoKeyRetrieve( TdsAutoKeyRetrieve node, TContext ctx )
        {
            // Goes to the StatWithSet handler, not to the plain statement handler used by BTLogOn.
            // Overrides of VisitStat affect this node only if VisitStatWithSet itself passes the
            // call on.
            this.VisitStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAutoKeyRetrieve( TdsAutoKeyRetrieve node, TContext ctx )
        {
            this.BeforeChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAutoKeyRetrieve( TdsAutoKeyRetrieve node, TContext ctx )
        {
            this.AfterChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAutoKeyRetrieve( TdsAutoKeyRetrieve node, TContext ctx )
        {
            this.EnterNodeStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutoKeyRetrieve( TdsAutoKeyRetrieve node, TContext ctx )
        {
            this.ExitNodeStatWithSet(node, ctx);
        }
        #endregion
        #region TdsBteqUnit
        
        /// <summary>
        /// The only node in this file routed to the Unit handlers, so Unit-level overrides reach it
        /// through these five methods.
        /// </summary>
        [DelegateRequest(2, 1, VisitorRequest.Visit)]
        protected virtual void VisitBteqUnit( TdsBteqUnit node, TContext ctx )
        {
            // Passes the node and context straight through. Any per-unit state kept in the context
            // is left to VisitUnit.
            this.VisitUnit(node, ctx);
        }
        [DelegateRequest(2, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBteqUnit( TdsBteqUnit node, TContext ctx )
        {
            this.BeforeChildrenUnit(node, ctx);
        }
        [DelegateRequest(2, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBteqUnit( TdsBteqUnit node, TContext ctx )
        {
            this.AfterChildrenUnit(node, ctx);
        }
        [DelegateRequest(2, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBteqUnit( TdsBteqUnit node, TContext ctx )
        {
            this.EnterNodeUnit(node, ctx);
        }
        [DelegateRequest(2, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBteqUnit( TdsBteqUnit node, TContext ctx )
        {
            this.ExitNodeUnit(node, ctx);
        }
        #endregion
        #region TdsBTLogOn
        
        /// <summary>
        /// Forwards directly to the plain Stat handlers, skipping the StatWithSet and StatWithPoint
        /// forms the other statement nodes here use.
        /// </summary>
        [DelegateRequest(2, 2, VisitorRequest.Visit)]
        protected virtual void VisitBTLogOn( TdsBTLogOn node, TContext ctx )
        {
            // An override of VisitStatWithSet or VisitStatWithPoint has no effect on this node,
            // because only the Stat handlers sit on its path.
            this.VisitStat(node, ctx);
        }
        [DelegateRequest(2, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBTLogOn( TdsBTLogOn node, TContext ctx )
        {
            this.BeforeChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBTLogOn( TdsBTLogOn node, TContext ctx )
        {
            this.AfterChildrenStat(node, ctx);
        }
        [DelegateRequest(2, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBTLogOn( TdsBTLogOn node, TContext ctx )
        {
            this.EnterNodeStat(node, ctx);
        }
        [DelegateRequest(2, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBTLogOn( TdsBTLogOn node, TContext ctx )
        {
            this.ExitNodeStat(node, ctx);
        }
        #endregion
        #region TdsCompile
        
        /// <summary>
        /// Shares the StatWithPoint handlers with EmptyStat, so overriding one of those methods
        /// changes both nodes for that phase.
        /// </summary>
        [DelegateRequest(2, 3, VisitorRequest.Visit)]
        protected virtual void VisitCompile( TdsCompile node, TContext ctx )
        {
            this.VisitStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompile( TdsCompile node, TContext ctx )
        {
            this.BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompile( TdsCompile node, TContext ctx )
        {
            this.AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompile( TdsCompile node, TContext ctx )
        {
            this.EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompile( TdsCompile node, TContext ctx )
        {
            this.ExitNodeStatWithPoint(node, ctx);
        }
        #endregion
        #region TdsDecimalDigits
        
        /// <summary>
        /// One of the StatWithSet group: each phase maps to the StatWithSet handler of the same
        /// phase.
        /// </summary>
        [DelegateRequest(2, 4, VisitorRequest.Visit)]
        protected virtual void VisitDecimalDigits( TdsDecimalDigits node, TContext ctx )
        {
            this.VisitStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDecimalDigits( TdsDecimalDigits node, TContext ctx )
        {
            this.BeforeChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDecimalDigits( TdsDecimalDigits node, TContext ctx )
        {
            this.AfterChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDecimalDigits( TdsDecimalDigits node, TContext ctx )
        {
            this.EnterNodeStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDecimalDigits( TdsDecimalDigits node, TContext ctx )
        {
            this.ExitNodeStatWithSet(node, ctx);
        }
        #endregion
        #region TdsDefaults
        
        /// <summary>
        /// StatWithSet group member with the same five-phase forwarding as DecimalDigits.
        /// </summary>
        [DelegateRequest(2, 5, VisitorRequest.Visit)]
        protected virtual void VisitDefaults( TdsDefaults node, TContext ctx )
        {
            this.VisitStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaults( TdsDefaults node, TContext ctx )
        {
            this.BeforeChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaults( TdsDefaults node, TContext ctx )
        {
            this.AfterChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaults( TdsDefaults node, TContext ctx )
        {
            this.EnterNodeStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaults( TdsDefaults node, TContext ctx )
        {
            this.ExitNodeStatWithSet(node, ctx);
        }
        #endregion
        #region TdsDeferCols
        
        /// <summary>
        /// DeferCols, DeferLimit and DeferTransOrDeferLimit all forward to the Compound handlers.
        /// Compound-level changes apply to all three at once.
        /// </summary>
        [DelegateRequest(2, 6, VisitorRequest.Visit)]
        protected virtual void VisitDeferCols( TdsDeferCols node, TContext ctx )
        {
            // Does not touch the node's children itself. Whatever the Compound handler does with
            // them is what happens for this node.
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferCols( TdsDeferCols node, TContext ctx )
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferCols( TdsDeferCols node, TContext ctx )
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferCols( TdsDeferCols node, TContext ctx )
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferCols( TdsDeferCols node, TContext ctx )
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region TdsDeferLimit
        
        /// <summary>
        /// Second member of the Compound group, forwarding each phase like DeferCols.
        /// </summary>
        [DelegateRequest(2, 7, VisitorRequest.Visit)]
        protected virtual void VisitDeferLimit( TdsDeferLimit node, TContext ctx )
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferLimit( TdsDeferLimit node, TContext ctx )
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferLimit( TdsDeferLimit node, TContext ctx )
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferLimit( TdsDeferLimit node, TContext ctx )
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferLimit( TdsDeferLimit node, TContext ctx )
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region TdsDeferTransOrDeferLimit
        
        /// <summary>
        /// Third member of the Compound group. Its handlers are identical in shape to the two
        /// above, differing only in the node type and the attribute's second number.
        /// </summary>
        [DelegateRequest(2, 8, VisitorRequest.Visit)]
        protected virtual void VisitDeferTransOrDeferLimit( TdsDeferTransOrDeferLimit node, TContext ctx )
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(2, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeferTransOrDeferLimit( TdsDeferTransOrDeferLimit node, TContext ctx )
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeferTransOrDeferLimit( TdsDeferTransOrDeferLimit node, TContext ctx )
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(2, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeferTransOrDeferLimit( TdsDeferTransOrDeferLimit node, TContext ctx )
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(2, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeferTransOrDeferLimit( TdsDeferTransOrDeferLimit node, TContext ctx )
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region TdsEchoreq
        
        /// <summary>
        /// Last member of the StatWithSet group in this file.
        /// </summary>
        [DelegateRequest(2, 9, VisitorRequest.Visit)]
        protected virtual void VisitEchoreq( TdsEchoreq node, TContext ctx )
        {
            this.VisitStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEchoreq( TdsEchoreq node, TContext ctx )
        {
            this.BeforeChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEchoreq( TdsEchoreq node, TContext ctx )
        {
            this.AfterChildrenStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEchoreq( TdsEchoreq node, TContext ctx )
        {
            this.EnterNodeStatWithSet(node, ctx);
        }
        [DelegateRequest(2, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEchoreq( TdsEchoreq node, TContext ctx )
        {
            this.ExitNodeStatWithSet(node, ctx);
        }
        #endregion
        #region TdsEmptyStat
        
        /// <summary>
        /// Even a node for an empty statement goes through the full StatWithPoint handlers in every
        /// phase, just like Compile.
        /// </summary>
        [DelegateRequest(2, 10, VisitorRequest.Visit)]
        protected virtual void VisitEmptyStat( TdsEmptyStat node, TContext ctx )
        {
            // A StatWithPoint override that expects content in the node still runs for this empty
            // case, so it must cope with it.
            this.VisitStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyStat( TdsEmptyStat node, TContext ctx )
        {
            this.BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyStat( TdsEmptyStat node, TContext ctx )
        {
            this.AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyStat( TdsEmptyStat node, TContext ctx )
        {
            this.EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequest(2, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyStat( TdsEmptyStat node, TContext ctx )
        {
            // Closes the EmptyStat region. As with every handler here, this is the only place the
            // node's ExitNode phase is routed, to ExitNodeStatWithPoint.
            this.ExitNodeStatWithPoint(node, ctx);
        }
        #endregion
    }
}
