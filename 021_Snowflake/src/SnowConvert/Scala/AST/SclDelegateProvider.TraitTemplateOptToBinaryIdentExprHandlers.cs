/*
 * Supplies the default per-node-kind hooks of a visitor over Scala syntax trees. Each protected
 * virtual method is tagged with DelegateRequestAttribute, which names one visitor request: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. Each method takes one concrete node type
 * plus the shared TContext, and its body only passes the same node and context to the hook of the
 * same request for a broader node category: TraitTemplateOpt, VarDef, ArgumentExprs, Compound,
 * Ascription, InfixExpr, BlockExpr or BlockStat. Code in a category hook therefore applies to
 * every node kind that forwards to it, while overriding one method here changes a single node
 * kind. The methods keep no state of their own, so anything gathered during a walk has to travel
 * in ctx.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The attribute's first argument is 0 on every hook in this file. The second argument, 81
        /// here, is the same on each hook of SclTraitTemplateOptTemplateBody and differs between
        /// node types. The third argument picks the request kind. A hook added for an existing node
        /// type should keep that type's second argument, so the tags stay consistent with their
        /// neighbours.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 81, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTraitTemplateOptTemplateBody(SclTraitTemplateOptTemplateBody node, TContext ctx)
        {
            // Forwarding to AfterChildrenTraitTemplateOpt lets logic written once for the
            // TraitTemplateOpt category also run for this node kind. An override of this method
            // that does not call base stops the category hook from running for
            // SclTraitTemplateOptTemplateBody nodes only; other kinds still reach it through their
            // own methods.
            this.AfterChildrenTraitTemplateOpt(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode are forwarded in the same way as the children requests. Nothing
        /// in these methods pairs the request kinds or checks the order they arrive in, so any
        /// pairing of enter and exit work on ctx belongs in the category hooks or in overrides.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 81, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTraitTemplateOptTemplateBody(SclTraitTemplateOptTemplateBody node, TContext ctx)
        {
            this.EnterNodeTraitTemplateOpt(node, ctx);
        }
        /// <summary>
        /// If a TraitTemplateOpt handler sets state in ctx at entry and clears it at exit,
        /// overriding only one of this pair without calling base leaves that state unbalanced for
        /// this node kind. Override both or neither.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 81, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTraitTemplateOptTemplateBody(SclTraitTemplateOptTemplateBody node, TContext ctx)
        {
            this.ExitNodeTraitTemplateOpt(node, ctx);
        }
        /// <summary>
        /// SclTraitTemplateOptTraitTemplate, tagged 82, feeds the same TraitTemplateOpt hooks as
        /// SclTraitTemplateOptTemplateBody, so both kinds meet in one general handler. A handler
        /// that must treat them differently can override at this level, or test the node's type
        /// inside the category hook.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 82, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTraitTemplateOptTraitTemplate(SclTraitTemplateOptTraitTemplate node, TContext ctx)
        {
            this.VisitTraitTemplateOpt(node, ctx);
        }
        /// <summary>
        /// The node reference is passed unchanged, so the category hook receives the concrete
        /// SclTraitTemplateOptTraitTemplate instance, and a runtime type test there still recovers
        /// the exact kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 82, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTraitTemplateOptTraitTemplate(SclTraitTemplateOptTraitTemplate node, TContext ctx)
        {
            this.BeforeChildrenTraitTemplateOpt(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 82, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTraitTemplateOptTraitTemplate(SclTraitTemplateOptTraitTemplate node, TContext ctx)
        {
            this.AfterChildrenTraitTemplateOpt(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 82, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTraitTemplateOptTraitTemplate(SclTraitTemplateOptTraitTemplate node, TContext ctx)
        {
            this.EnterNodeTraitTemplateOpt(node, ctx);
        }
        /// <summary>
        /// This is the last TraitTemplateOpt hook before the VarDef group. Each node type in the
        /// file follows the same five-method shape, and only the node type, the second attribute
        /// argument and the target category change.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 82, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTraitTemplateOptTraitTemplate(SclTraitTemplateOptTraitTemplate node, TContext ctx)
        {
            this.ExitNodeTraitTemplateOpt(node, ctx);
        }
        /// <summary>
        /// Both SclVarDefIdsType (83) and SclVarDefPatDef (84) forward to the VarDef hooks. For
        /// example, code in ExitNodeVarDef runs for an SclVarDefPatDef node through
        /// ExitNodeVarDefPatDef, and for an SclVarDefIdsType node through ExitNodeVarDefIdsType.
        /// The exception is a node kind whose specific hook has been overridden without a call to
        /// base.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 83, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitVarDefIdsType(SclVarDefIdsType node, TContext ctx)
        {
            this.VisitVarDef(node, ctx);
        }
        /// <summary>
        /// The ctx passed to BeforeChildrenVarDef is the caller's own object, not a copy made here.
        /// Whatever the category hook stores in it is therefore visible to the later hooks of the
        /// same walk, whichever VarDef kind triggered it.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 83, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarDefIdsType(SclVarDefIdsType node, TContext ctx)
        {
            this.BeforeChildrenVarDef(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 83, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarDefIdsType(SclVarDefIdsType node, TContext ctx)
        {
            this.AfterChildrenVarDef(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 83, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarDefIdsType(SclVarDefIdsType node, TContext ctx)
        {
            this.EnterNodeVarDef(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 83, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarDefIdsType(SclVarDefIdsType node, TContext ctx)
        {
            this.ExitNodeVarDef(node, ctx);
        }
        /// <summary>
        /// The second VarDef kind uses 84, one above the first. The numbering moves to the next
        /// value for each new node type, not for each category.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 84, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitVarDefPatDef(SclVarDefPatDef node, TContext ctx)
        {
            this.VisitVarDef(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 84, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarDefPatDef(SclVarDefPatDef node, TContext ctx)
        {
            this.BeforeChildrenVarDef(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 84, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarDefPatDef(SclVarDefPatDef node, TContext ctx)
        {
            this.AfterChildrenVarDef(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 84, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarDefPatDef(SclVarDefPatDef node, TContext ctx)
        {
            this.EnterNodeVarDef(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 84, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarDefPatDef(SclVarDefPatDef node, TContext ctx)
        {
            this.ExitNodeVarDef(node, ctx);
        }
        /// <summary>
        /// Four node types forward to the ArgumentExprs hooks: SclArgumentExprsBlockExpr (85),
        /// SclArgumentExprsPostfixExpr (86), SclBraceArgumentExprs (87) and SclParArgumentExprs
        /// (89). Logic common to all argument forms belongs in the ArgumentExprs hooks. Logic for
        /// one form belongs in that form's method here, and should call base when the shared logic
        /// must still run.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 85, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgumentExprsBlockExpr(SclArgumentExprsBlockExpr node, TContext ctx)
        {
            this.VisitArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 85, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgumentExprsBlockExpr(SclArgumentExprsBlockExpr node, TContext ctx)
        {
            this.BeforeChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 85, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgumentExprsBlockExpr(SclArgumentExprsBlockExpr node, TContext ctx)
        {
            this.AfterChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 85, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgumentExprsBlockExpr(SclArgumentExprsBlockExpr node, TContext ctx)
        {
            this.EnterNodeArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 85, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgumentExprsBlockExpr(SclArgumentExprsBlockExpr node, TContext ctx)
        {
            this.ExitNodeArgumentExprs(node, ctx);
        }
        /// <summary>
        /// Group 86 forwards exactly as group 85 does. The two differ only in the node type
        /// accepted, so the per-kind method is just an entry point and the shared work stays in one
        /// place.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 86, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitArgumentExprsPostfixExpr(SclArgumentExprsPostfixExpr node, TContext ctx)
        {
            this.VisitArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 86, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgumentExprsPostfixExpr(SclArgumentExprsPostfixExpr node, TContext ctx)
        {
            this.BeforeChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 86, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgumentExprsPostfixExpr(SclArgumentExprsPostfixExpr node, TContext ctx)
        {
            this.AfterChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 86, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgumentExprsPostfixExpr(SclArgumentExprsPostfixExpr node, TContext ctx)
        {
            this.EnterNodeArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 86, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgumentExprsPostfixExpr(SclArgumentExprsPostfixExpr node, TContext ctx)
        {
            this.ExitNodeArgumentExprs(node, ctx);
        }
        /// <summary>
        /// SclBraceArgumentExprs takes the same ArgumentExprs route even though its type name has a
        /// different prefix from the ArgumentExprs-prefixed kinds above. The route is chosen by the
        /// method bodies here, not by how the type is named.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 87, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBraceArgumentExprs(SclBraceArgumentExprs node, TContext ctx)
        {
            this.VisitArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 87, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBraceArgumentExprs(SclBraceArgumentExprs node, TContext ctx)
        {
            this.BeforeChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 87, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBraceArgumentExprs(SclBraceArgumentExprs node, TContext ctx)
        {
            this.AfterChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 87, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBraceArgumentExprs(SclBraceArgumentExprs node, TContext ctx)
        {
            this.EnterNodeArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 87, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBraceArgumentExprs(SclBraceArgumentExprs node, TContext ctx)
        {
            this.ExitNodeArgumentExprs(node, ctx);
        }
        /// <summary>
        /// Unlike the argument forms around it, SclExprsComma forwards to the Compound hooks, not
        /// to ArgumentExprs. A handler written only for ArgumentExprs will not see these nodes;
        /// they must be handled in the Compound hooks or by overriding the methods in this group.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 88, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExprsComma(SclExprsComma node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 88, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprsComma(SclExprsComma node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 88, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprsComma(SclExprsComma node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 88, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprsComma(SclExprsComma node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 88, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprsComma(SclExprsComma node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// SclParArgumentExprs returns to the ArgumentExprs category with 89, after the comma
        /// group's 88. Numbers within one category are therefore not always consecutive, so code
        /// should not infer a node's category from a range of these values.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 89, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitParArgumentExprs(SclParArgumentExprs node, TContext ctx)
        {
            this.VisitArgumentExprs(node, ctx);
        }
        /// <summary>
        /// As with the other argument forms, dropping the base call in an override here would hide
        /// parenthesised argument nodes from BeforeChildrenArgumentExprs. The other three forms
        /// would still reach it.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 89, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParArgumentExprs(SclParArgumentExprs node, TContext ctx)
        {
            this.BeforeChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 89, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParArgumentExprs(SclParArgumentExprs node, TContext ctx)
        {
            this.AfterChildrenArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 89, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParArgumentExprs(SclParArgumentExprs node, TContext ctx)
        {
            this.EnterNodeArgumentExprs(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 89, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParArgumentExprs(SclParArgumentExprs node, TContext ctx)
        {
            this.ExitNodeArgumentExprs(node, ctx);
        }
        /// <summary>
        /// Three node types forward to the Ascription hooks: SclAscriptionAnnotation (90),
        /// SclAscriptionInfixType (91) and SclAscriptionUnderscoreAsterisk (92). A category handler
        /// that needs to know which one it got has to inspect the node's runtime type.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 90, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAscriptionAnnotation(SclAscriptionAnnotation node, TContext ctx)
        {
            this.VisitAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 90, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAscriptionAnnotation(SclAscriptionAnnotation node, TContext ctx)
        {
            this.BeforeChildrenAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 90, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAscriptionAnnotation(SclAscriptionAnnotation node, TContext ctx)
        {
            this.AfterChildrenAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 90, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAscriptionAnnotation(SclAscriptionAnnotation node, TContext ctx)
        {
            this.EnterNodeAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 90, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAscriptionAnnotation(SclAscriptionAnnotation node, TContext ctx)
        {
            this.ExitNodeAscription(node, ctx);
        }
        /// <summary>
        /// SclAscriptionInfixType forwards to the Ascription hooks, not to an infix category. Its
        /// name alone does not place it with SclBinaryIdentExpr further down.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 91, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAscriptionInfixType(SclAscriptionInfixType node, TContext ctx)
        {
            this.VisitAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 91, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAscriptionInfixType(SclAscriptionInfixType node, TContext ctx)
        {
            this.BeforeChildrenAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 91, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAscriptionInfixType(SclAscriptionInfixType node, TContext ctx)
        {
            this.AfterChildrenAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 91, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAscriptionInfixType(SclAscriptionInfixType node, TContext ctx)
        {
            this.EnterNodeAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 91, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAscriptionInfixType(SclAscriptionInfixType node, TContext ctx)
        {
            this.ExitNodeAscription(node, ctx);
        }
        /// <summary>
        /// Group 92 completes the Ascription kinds in this file. The forwarding pattern is the
        /// same, so changes meant for all three ascription forms should go into the Ascription
        /// hooks rather than into each method here.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 92, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAscriptionUnderscoreAsterisk(SclAscriptionUnderscoreAsterisk node, TContext ctx)
        {
            this.VisitAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 92, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAscriptionUnderscoreAsterisk(SclAscriptionUnderscoreAsterisk node, TContext ctx)
        {
            this.BeforeChildrenAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 92, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAscriptionUnderscoreAsterisk(SclAscriptionUnderscoreAsterisk node, TContext ctx)
        {
            this.AfterChildrenAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 92, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAscriptionUnderscoreAsterisk(SclAscriptionUnderscoreAsterisk node, TContext ctx)
        {
            this.EnterNodeAscription(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 92, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAscriptionUnderscoreAsterisk(SclAscriptionUnderscoreAsterisk node, TContext ctx)
        {
            this.ExitNodeAscription(node, ctx);
        }
        /// <summary>
        /// SclBinaryIdentExpr (93) is the only node type in this file that forwards to the
        /// InfixExpr hooks. Any InfixExpr handling reached from here runs for this kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 93, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBinaryIdentExpr(SclBinaryIdentExpr node, TContext ctx)
        {
            this.VisitInfixExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 93, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryIdentExpr(SclBinaryIdentExpr node, TContext ctx)
        {
            this.BeforeChildrenInfixExpr(node, ctx);
        }
        /// <summary>
        /// The AfterChildren request reaches AfterChildrenInfixExpr with the same node and ctx.
        /// Results that the category hook collects from the children are therefore still available
        /// through that ctx to later requests.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 93, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryIdentExpr(SclBinaryIdentExpr node, TContext ctx)
        {
            this.AfterChildrenInfixExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 93, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryIdentExpr(SclBinaryIdentExpr node, TContext ctx)
        {
            this.EnterNodeInfixExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 93, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryIdentExpr(SclBinaryIdentExpr node, TContext ctx)
        {
            this.ExitNodeInfixExpr(node, ctx);
        }
        /// <summary>
        /// Three node types forward to the BlockExpr hooks: SclBlockExprBlock (94),
        /// SclBlockExprBlockForLambda (95) and SclBlockExprCaseClause (96). The BlockExpr hooks see
        /// all three unless one of these methods is overridden without calling base.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 94, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBlockExprBlock(SclBlockExprBlock node, TContext ctx)
        {
            this.VisitBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 94, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockExprBlock(SclBlockExprBlock node, TContext ctx)
        {
            this.BeforeChildrenBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 94, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockExprBlock(SclBlockExprBlock node, TContext ctx)
        {
            this.AfterChildrenBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 94, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockExprBlock(SclBlockExprBlock node, TContext ctx)
        {
            this.EnterNodeBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 94, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockExprBlock(SclBlockExprBlock node, TContext ctx)
        {
            this.ExitNodeBlockExpr(node, ctx);
        }
        /// <summary>
        /// SclBlockExprBlockForLambda gets no handling of its own here; it reaches the same
        /// BlockExpr hooks as SclBlockExprBlock. Special treatment for it belongs in an override of
        /// this group.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 95, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBlockExprBlockForLambda(SclBlockExprBlockForLambda node, TContext ctx)
        {
            this.VisitBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 95, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockExprBlockForLambda(SclBlockExprBlockForLambda node, TContext ctx)
        {
            this.BeforeChildrenBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 95, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockExprBlockForLambda(SclBlockExprBlockForLambda node, TContext ctx)
        {
            this.AfterChildrenBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 95, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockExprBlockForLambda(SclBlockExprBlockForLambda node, TContext ctx)
        {
            this.EnterNodeBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 95, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockExprBlockForLambda(SclBlockExprBlockForLambda node, TContext ctx)
        {
            this.ExitNodeBlockExpr(node, ctx);
        }
        /// <summary>
        /// SclBlockExprCaseClause also funnels into BlockExpr. Logic placed in the BlockExpr hooks
        /// therefore also applies to nodes of this type, and should be checked against them when
        /// changed.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 96, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBlockExprCaseClause(SclBlockExprCaseClause node, TContext ctx)
        {
            this.VisitBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 96, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockExprCaseClause(SclBlockExprCaseClause node, TContext ctx)
        {
            this.BeforeChildrenBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 96, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockExprCaseClause(SclBlockExprCaseClause node, TContext ctx)
        {
            this.AfterChildrenBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 96, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockExprCaseClause(SclBlockExprCaseClause node, TContext ctx)
        {
            this.EnterNodeBlockExpr(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 96, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockExprCaseClause(SclBlockExprCaseClause node, TContext ctx)
        {
            this.ExitNodeBlockExpr(node, ctx);
        }
        /// <summary>
        /// SclBlockStatDef (97), SclBlockStatExpr1 (98) and SclBlockStatImport (99) forward to the
        /// BlockStat hooks. For a BeforeChildren request on an SclBlockStatImport node,
        /// BeforeChildrenBlockStatImport runs and calls BeforeChildrenBlockStat with that node and
        /// ctx.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 97, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBlockStatDef(SclBlockStatDef node, TContext ctx)
        {
            this.VisitBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 97, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockStatDef(SclBlockStatDef node, TContext ctx)
        {
            this.BeforeChildrenBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 97, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockStatDef(SclBlockStatDef node, TContext ctx)
        {
            this.AfterChildrenBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 97, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockStatDef(SclBlockStatDef node, TContext ctx)
        {
            this.EnterNodeBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 97, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockStatDef(SclBlockStatDef node, TContext ctx)
        {
            this.ExitNodeBlockStat(node, ctx);
        }
        /// <summary>
        /// The name SclBlockStatExpr1 is kept as it stands. Its hooks follow the same one-line
        /// forward to BlockStat as the other statement kinds.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 98, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBlockStatExpr1(SclBlockStatExpr1 node, TContext ctx)
        {
            this.VisitBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 98, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockStatExpr1(SclBlockStatExpr1 node, TContext ctx)
        {
            this.BeforeChildrenBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 98, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockStatExpr1(SclBlockStatExpr1 node, TContext ctx)
        {
            this.AfterChildrenBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 98, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockStatExpr1(SclBlockStatExpr1 node, TContext ctx)
        {
            this.EnterNodeBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 98, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockStatExpr1(SclBlockStatExpr1 node, TContext ctx)
        {
            this.ExitNodeBlockStat(node, ctx);
        }
        /// <summary>
        /// SclBlockStatImport carries 99, the highest second argument in this file. It forwards to
        /// VisitBlockStat like the other statement kinds.
        /// </summary>
        [DelegateProviderBase.DelegateRequestAttribute(0, 99, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBlockStatImport(SclBlockStatImport node, TContext ctx)
        {
            this.VisitBlockStat(node, ctx);
        }
        [DelegateProviderBase.DelegateRequestAttribute(0, 99, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockStatImport(SclBlockStatImport node, TContext ctx)
        {
            // Here, too, an override that skips base keeps BeforeChildrenBlockStat from running
            // for SclBlockStatImport nodes while the other statement kinds still reach it.
            this.BeforeChildrenBlockStat(node, ctx);
        }
    }
}
