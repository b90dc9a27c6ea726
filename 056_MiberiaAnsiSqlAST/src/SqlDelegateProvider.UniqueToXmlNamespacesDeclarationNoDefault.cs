/*
 * Routes syntax-tree nodes through a table of handlers, one per phase. Every node type here gets
 * protected virtual methods, each tagged with a DelegateRequest attribute holding 0, a number
 * shared by that type's handlers, and a VisitorRequest value. Most handlers do no work of their
 * own. They pass the node and context to the same-phase handler of a broader category, such as
 * Compound, Keyword, Query or XmlNamespacesValue, so a subclass can override either one node type
 * or a whole category. The whitespace handlers are empty and forward nowhere. Nothing here keeps
 * state; anything shared travels in the TContext value the caller passes in.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// SqlUnique's enter and exit phases go to the UniqueSpecification category, not Compound.
        /// Overriding EnterNodeUniqueSpecification or ExitNodeUniqueSpecification therefore also
        /// changes what happens for SqlUnique, unless these two methods are overridden as well.
        /// </summary>
        [DelegateRequest(0, 752, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnique(SqlUnique node, TContext ctx)
        {
            // Nothing is done before or after the call, so the default result for a SqlUnique node
            // is exactly whatever EnterNodeUniqueSpecification does with it.
            EnterNodeUniqueSpecification(node, ctx);
        }

        /// <summary>
        /// Shares number 752 with EnterNodeUnique above. If a subclass overrides one of the pair to
        /// push state into ctx, it must override the other to undo it, or the context is left
        /// unbalanced after the node.
        /// </summary>
        [DelegateRequest(0, 752, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnique(SqlUnique node, TContext ctx)
        {
            ExitNodeUniqueSpecification(node, ctx);
        }

        /// <summary>
        /// All five SqlUpdatabilityClause handlers carry number 753; only the VisitorRequest
        /// argument tells them apart, so the number and the phase together pick out one method in
        /// this file.
        /// </summary>
        [DelegateRequest(0, 753, VisitorRequest.Visit)]
        protected virtual void VisitUpdatabilityClause(SqlUpdatabilityClause node, TContext ctx)
        {
            // Falls through to the Compound handler. A subclass that overrides VisitCompound
            // changes the result at once for this clause, SqlUpdateOfColumnName, SqlUsingItem and
            // every other type below that forwards to Compound.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are separate from EnterNode and ExitNode; each forwards
        /// to its own Compound counterpart, so overriding one pair leaves the other pair's
        /// behaviour unchanged.
        /// </summary>
        [DelegateRequest(0, 753, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdatabilityClause(SqlUpdatabilityClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 753, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdatabilityClause(SqlUpdatabilityClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The node goes to EnterNodeCompound unchanged, with no cast or check, so the Compound
        /// handler receives the SqlUpdatabilityClause instance itself.
        /// </summary>
        [DelegateRequest(0, 753, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdatabilityClause(SqlUpdatabilityClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 753, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdatabilityClause(SqlUpdatabilityClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlUpdateOfColumnName is routed exactly like SqlUpdatabilityClause; only the number 754
        /// and the parameter type differ. An override here receives the specific node type, while
        /// the default handling sees it through the Compound handlers.
        /// </summary>
        [DelegateRequest(0, 754, VisitorRequest.Visit)]
        protected virtual void VisitUpdateOfColumnName(SqlUpdateOfColumnName node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 754, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateOfColumnName(SqlUpdateOfColumnName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 754, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateOfColumnName(SqlUpdateOfColumnName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 754, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateOfColumnName(SqlUpdateOfColumnName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 754, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateOfColumnName(SqlUpdateOfColumnName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlUsing is not handled as a plain compound: all five phases go to the SelectBodyClause
        /// handlers. Changes to VisitCompound and its siblings never reach a SqlUsing node, while
        /// changes to the SelectBodyClause handlers do.
        /// </summary>
        [DelegateRequest(0, 755, VisitorRequest.Visit)]
        protected virtual void VisitUsing(SqlUsing node, TContext ctx)
        {
            // Example: with a subclass that overrides only VisitSelectBodyClause, visiting a
            // SqlUsing node runs that override, but visiting a SqlUsingItem node runs
            // VisitCompound, because SqlUsingItem forwards to Compound.
            VisitSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 755, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsing(SqlUsing node, TContext ctx)
        {
            BeforeChildrenSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 755, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsing(SqlUsing node, TContext ctx)
        {
            AfterChildrenSelectBodyClause(node, ctx);
        }

        /// <summary>
        /// EnterNode also goes to the SelectBodyClause category, so all five phases of SqlUsing
        /// stay in one category. An override of that category sees every phase of the node, not
        /// just some of them.
        /// </summary>
        [DelegateRequest(0, 755, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsing(SqlUsing node, TContext ctx)
        {
            EnterNodeSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 755, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsing(SqlUsing node, TContext ctx)
        {
            ExitNodeSelectBodyClause(node, ctx);
        }

        /// <summary>
        /// SqlUsingItem, under number 756, goes back to the Compound category, unlike the SqlUsing
        /// handlers just above it.
        /// </summary>
        [DelegateRequest(0, 756, VisitorRequest.Visit)]
        protected virtual void VisitUsingItem(SqlUsingItem node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 756, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingItem(SqlUsingItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 756, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingItem(SqlUsingItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 756, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingItem(SqlUsingItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 756, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingItem(SqlUsingItem node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlViewWith forwards to the ViewOption category in all five phases, so a subclass that
        /// handles view options in general covers this node with no extra code.
        /// </summary>
        [DelegateRequest(0, 757, VisitorRequest.Visit)]
        protected virtual void VisitViewWith(SqlViewWith node, TContext ctx)
        {
            // The ViewOption handler receives the SqlViewWith instance and the same ctx; this
            // method adds nothing of its own.
            VisitViewOption(node, ctx);
        }

        [DelegateRequest(0, 757, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewWith(SqlViewWith node, TContext ctx)
        {
            BeforeChildrenViewOption(node, ctx);
        }

        [DelegateRequest(0, 757, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewWith(SqlViewWith node, TContext ctx)
        {
            AfterChildrenViewOption(node, ctx);
        }

        [DelegateRequest(0, 757, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewWith(SqlViewWith node, TContext ctx)
        {
            EnterNodeViewOption(node, ctx);
        }

        [DelegateRequest(0, 757, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewWith(SqlViewWith node, TContext ctx)
        {
            ExitNodeViewOption(node, ctx);
        }

        /// <summary>
        /// SqlViewWithLevel is handled as a keyword: its five handlers, under number 985, call the
        /// Keyword handlers, which SqlWithOrWithoutKeyword further down uses too.
        /// </summary>
        [DelegateRequest(0, 985, VisitorRequest.Visit)]
        protected virtual void VisitViewWithLevel(SqlViewWithLevel node, TContext ctx)
        {
            // Overriding VisitKeyword therefore changes both SqlViewWithLevel and
            // SqlWithOrWithoutKeyword, except for a type whose own Visit method is overridden.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 985, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewWithLevel(SqlViewWithLevel node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 985, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewWithLevel(SqlViewWithLevel node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 985, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewWithLevel(SqlViewWithLevel node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 985, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewWithLevel(SqlViewWithLevel node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Whitespace nodes get five empty handlers under number 986, so by default visiting one
        /// does nothing in any phase. Unlike every other type here, whitespace is forwarded to no
        /// category, so overrides of VisitKeyword or VisitCompound never see it.
        /// </summary>
        [DelegateRequest(0, 986, VisitorRequest.Visit)]
        protected virtual void VisitWhitespace(SqlWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// No category handler is called here, so a subclass that must react to whitespace before
        /// its children has to override this method directly.
        /// </summary>
        [DelegateRequest(0, 986, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhitespace(SqlWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// With both children hooks empty, the BeforeChildren and AfterChildren phases of a
        /// whitespace node leave ctx as they found it.
        /// </summary>
        [DelegateRequest(0, 986, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhitespace(SqlWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// EnterNode and ExitNode for whitespace are also no-ops. Any enter/exit bookkeeping a
        /// subclass keeps in ctx skips whitespace nodes unless these two are overridden as a pair.
        /// </summary>
        [DelegateRequest(0, 986, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhitespace(SqlWhitespace node, TContext ctx)
        {
        }

        [DelegateRequest(0, 986, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhitespace(SqlWhitespace node, TContext ctx)
        {
        }

        /// <summary>
        /// SqlWithCte, under number 758, is routed to the Query category instead of Compound, so
        /// handlers written for queries in general also run for SqlWithCte nodes.
        /// </summary>
        [DelegateRequest(0, 758, VisitorRequest.Visit)]
        protected virtual void VisitWithCte(SqlWithCte node, TContext ctx)
        {
            // A subclass that needs special handling for SqlWithCte can override this method and
            // still call VisitQuery from it to keep the general query behaviour.
            VisitQuery(node, ctx);
        }

        [DelegateRequest(0, 758, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithCte(SqlWithCte node, TContext ctx)
        {
            BeforeChildrenQuery(node, ctx);
        }

        [DelegateRequest(0, 758, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithCte(SqlWithCte node, TContext ctx)
        {
            AfterChildrenQuery(node, ctx);
        }

        [DelegateRequest(0, 758, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithCte(SqlWithCte node, TContext ctx)
        {
            EnterNodeQuery(node, ctx);
        }

        [DelegateRequest(0, 758, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithCte(SqlWithCte node, TContext ctx)
        {
            ExitNodeQuery(node, ctx);
        }

        /// <summary>
        /// SqlWithinGroup, SqlWithOrdinality, SqlWithoutOverlapSpecification and SqlWithTies all
        /// use the Compound category in every phase. They differ only in parameter type and in
        /// their numbers: 759, 760, 762 and 763.
        /// </summary>
        [DelegateRequest(0, 759, VisitorRequest.Visit)]
        protected virtual void VisitWithinGroup(SqlWithinGroup node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 759, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithinGroup(SqlWithinGroup node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 759, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithinGroup(SqlWithinGroup node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 759, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithinGroup(SqlWithinGroup node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 759, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithinGroup(SqlWithinGroup node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Overriding VisitWithOrdinality alone changes only SqlWithOrdinality nodes; the other
        /// Compound-routed types keep calling VisitCompound.
        /// </summary>
        [DelegateRequest(0, 760, VisitorRequest.Visit)]
        protected virtual void VisitWithOrdinality(SqlWithOrdinality node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 760, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithOrdinality(SqlWithOrdinality node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 760, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithOrdinality(SqlWithOrdinality node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 760, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithOrdinality(SqlWithOrdinality node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 760, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithOrdinality(SqlWithOrdinality node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlWithOrWithoutKeyword, under number 987, shares the Keyword category with
        /// SqlViewWithLevel in all five phases.
        /// </summary>
        [DelegateRequest(0, 987, VisitorRequest.Visit)]
        protected virtual void VisitWithOrWithoutKeyword(SqlWithOrWithoutKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(0, 987, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithOrWithoutKeyword(SqlWithOrWithoutKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 987, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithOrWithoutKeyword(SqlWithOrWithoutKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 987, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithOrWithoutKeyword(SqlWithOrWithoutKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 987, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithOrWithoutKeyword(SqlWithOrWithoutKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// SqlWithOrWithoutData, under 761, is the only type in this file routed to the
        /// DataFillingOption category; each of its phases calls the matching DataFillingOption
        /// handler.
        /// </summary>
        [DelegateRequest(0, 761, VisitorRequest.Visit)]
        protected virtual void VisitWithOrWithoutData(SqlWithOrWithoutData node, TContext ctx)
        {
            VisitDataFillingOption(node, ctx);
        }

        [DelegateRequest(0, 761, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithOrWithoutData(SqlWithOrWithoutData node, TContext ctx)
        {
            BeforeChildrenDataFillingOption(node, ctx);
        }

        [DelegateRequest(0, 761, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithOrWithoutData(SqlWithOrWithoutData node, TContext ctx)
        {
            AfterChildrenDataFillingOption(node, ctx);
        }

        [DelegateRequest(0, 761, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithOrWithoutData(SqlWithOrWithoutData node, TContext ctx)
        {
            EnterNodeDataFillingOption(node, ctx);
        }

        [DelegateRequest(0, 761, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithOrWithoutData(SqlWithOrWithoutData node, TContext ctx)
        {
            ExitNodeDataFillingOption(node, ctx);
        }

        /// <summary>
        /// SqlWithoutOverlapSpecification follows the same Compound routing as SqlWithinGroup and
        /// SqlWithOrdinality above.
        /// </summary>
        [DelegateRequest(0, 762, VisitorRequest.Visit)]
        protected virtual void VisitWithoutOverlapSpecification(SqlWithoutOverlapSpecification node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 762, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithoutOverlapSpecification(SqlWithoutOverlapSpecification node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 762, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithoutOverlapSpecification(SqlWithoutOverlapSpecification node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 762, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithoutOverlapSpecification(SqlWithoutOverlapSpecification node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 762, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithoutOverlapSpecification(SqlWithoutOverlapSpecification node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlWithTies is the last Compound-routed type here. Its five methods are independent
        /// overrides, so a subclass can intercept only its EnterNode phase, for example, and leave
        /// the rest on Compound.
        /// </summary>
        [DelegateRequest(0, 763, VisitorRequest.Visit)]
        protected virtual void VisitWithTies(SqlWithTies node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 763, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithTies(SqlWithTies node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 763, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithTies(SqlWithTies node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 763, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithTies(SqlWithTies node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 763, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithTies(SqlWithTies node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlXmlNamespacesDeclaration itself is a Compound node, while the three types named after
        /// it below go to XmlNamespacesValue. Overriding VisitXmlNamespacesValue therefore reaches
        /// those three but not a SqlXmlNamespacesDeclaration node.
        /// </summary>
        [DelegateRequest(0, 764, VisitorRequest.Visit)]
        protected virtual void VisitXmlNamespacesDeclaration(SqlXmlNamespacesDeclaration node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 764, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlNamespacesDeclaration(SqlXmlNamespacesDeclaration node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 764, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlNamespacesDeclaration(SqlXmlNamespacesDeclaration node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 764, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlNamespacesDeclaration(SqlXmlNamespacesDeclaration node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 764, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlNamespacesDeclaration(SqlXmlNamespacesDeclaration node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlXmlNamespacesDeclarationDefault (765), SqlXmlNamespacesDeclarationLiteralAs (766) and
        /// SqlXmlNamespacesDeclarationNoDefault (767) share the XmlNamespacesValue category in
        /// every phase, so one override of an XmlNamespacesValue handler covers all three.
        /// </summary>
        [DelegateRequest(0, 765, VisitorRequest.Visit)]
        protected virtual void VisitXmlNamespacesDeclarationDefault(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
        {
            // Example: with VisitXmlNamespacesValue overridden, visiting a Default, LiteralAs or
            // NoDefault node runs that override, while visiting the enclosing
            // SqlXmlNamespacesDeclaration type still runs VisitCompound.
            VisitXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 765, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlNamespacesDeclarationDefault(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
        {
            BeforeChildrenXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 765, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlNamespacesDeclarationDefault(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
        {
            AfterChildrenXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 765, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlNamespacesDeclarationDefault(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
        {
            EnterNodeXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 765, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlNamespacesDeclarationDefault(SqlXmlNamespacesDeclarationDefault node, TContext ctx)
        {
            ExitNodeXmlNamespacesValue(node, ctx);
        }

        /// <summary>
        /// To treat the three XmlNamespacesValue types differently, a subclass overrides per-type
        /// methods such as this one; the shared category handler receives each node only through
        /// its common parameter type.
        /// </summary>
        [DelegateRequest(0, 766, VisitorRequest.Visit)]
        protected virtual void VisitXmlNamespacesDeclarationLiteralAs(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
        {
            VisitXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 766, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlNamespacesDeclarationLiteralAs(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
        {
            BeforeChildrenXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 766, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlNamespacesDeclarationLiteralAs(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
        {
            AfterChildrenXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 766, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlNamespacesDeclarationLiteralAs(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
        {
            EnterNodeXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 766, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlNamespacesDeclarationLiteralAs(SqlXmlNamespacesDeclarationLiteralAs node, TContext ctx)
        {
            ExitNodeXmlNamespacesValue(node, ctx);
        }

        /// <summary>
        /// SqlXmlNamespacesDeclarationNoDefault is routed exactly like the Default and LiteralAs
        /// types above it, under its own number 767.
        /// </summary>
        [DelegateRequest(0, 767, VisitorRequest.Visit)]
        protected virtual void VisitXmlNamespacesDeclarationNoDefault(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
        {
            VisitXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 767, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlNamespacesDeclarationNoDefault(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
        {
            BeforeChildrenXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 767, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlNamespacesDeclarationNoDefault(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
        {
            AfterChildrenXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 767, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlNamespacesDeclarationNoDefault(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
        {
            EnterNodeXmlNamespacesValue(node, ctx);
        }

        [DelegateRequest(0, 767, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlNamespacesDeclarationNoDefault(SqlXmlNamespacesDeclarationNoDefault node, TContext ctx)
        {
            // Ends the NoDefault group; like every handler in this file, it returns nothing, so
            // results can only be passed on through the state of ctx or of the node.
            ExitNodeXmlNamespacesValue(node, ctx);
        }
    }
}
