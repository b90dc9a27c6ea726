using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST {
	public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext> {
		/// <summary>
		/// The DelegateRequest attribute registers each method for one node kind and one visitor
		/// request. The kind is the SclNodeKindTokens value cast to int, and the request is a
		/// VisitorRequest member. Kind and request must match the node type in the signature. A
		/// mismatched pair would route nodes of one kind to a method typed for another.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.TemplateStatExpr, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => BeforeChildrenTemplateStat(node, ctx);

		/// <summary>
		/// The AfterChildren hook is registered separately from BeforeChildren. An override of one
		/// does not affect the other, so per-node state set up before the children must be torn
		/// down in the matching AfterChildren override.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.TemplateStatExpr, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => AfterChildrenTemplateStat(node, ctx);

		/// <summary>
		/// Enter and Exit are separate registrations from BeforeChildren and AfterChildren. Each
		/// forwards to the category method of the same hook, never to a different hook.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.TemplateStatExpr, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => EnterNodeTemplateStat(node, ctx);

		/// <summary>
		/// Exit forwards to the category Exit handler, so overriding only the category method
		/// covers every kind that routes to it.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.TemplateStatExpr, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => ExitNodeTemplateStat(node, ctx);

		/// <summary>
		/// Every method here is virtual and only forwards to the handler of the node's more general
		/// category. A derived visitor that overrides one of them replaces that fallback for this
		/// kind alone. The category handler then runs only if the override calls base.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.TemplateStatImport, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitTemplateStatImport(SclTemplateStatImport node, TContext ctx) => VisitTemplateStat(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.TemplateStatImport, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenTemplateStatImport(SclTemplateStatImport node, TContext ctx) => BeforeChildrenTemplateStat(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.TemplateStatImport, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenTemplateStatImport(SclTemplateStatImport node, TContext ctx) => AfterChildrenTemplateStat(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.TemplateStatImport, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeTemplateStatImport(SclTemplateStatImport node, TContext ctx) => EnterNodeTemplateStat(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.TemplateStatImport, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeTemplateStatImport(SclTemplateStatImport node, TContext ctx) => ExitNodeTemplateStat(node, ctx);

		/// <summary>
		/// Both ClassTemplateOpt kinds, ClassTemplate and TemplateBody, share the ClassTemplateOpt
		/// handlers. Logic that must tell them apart has to override the specific method or check
		/// the node type inside the shared handler.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptClassTemplate, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => VisitClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptClassTemplate, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => BeforeChildrenClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptClassTemplate, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => AfterChildrenClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptClassTemplate, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => EnterNodeClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptClassTemplate, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => ExitNodeClassTemplateOpt(node, ctx);

		/// <summary>
		/// TemplateBody forwards to the same ClassTemplateOpt handlers as ClassTemplate, so the two
		/// kinds are handled identically by default.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptTemplateBody, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => VisitClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptTemplateBody, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => BeforeChildrenClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptTemplateBody, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => AfterChildrenClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptTemplateBody, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => EnterNodeClassTemplateOpt(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ClassTemplateOptTemplateBody, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => ExitNodeClassTemplateOpt(node, ctx);

		/// <summary>
		/// ConstrBlock and SelfInvocation both fall back to the ConstrExpr handlers. Overriding
		/// VisitConstrExpr covers both kinds at once.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.ConstrExprConstrBlock, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => VisitConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprConstrBlock, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => BeforeChildrenConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprConstrBlock, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => AfterChildrenConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprConstrBlock, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => EnterNodeConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprConstrBlock, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => ExitNodeConstrExpr(node, ctx);

		/// <summary>
		/// SelfInvocation reaches the ConstrExpr handlers unless this method is overridden.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.ConstrExprSelfInvocation, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => VisitConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprSelfInvocation, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => BeforeChildrenConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprSelfInvocation, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => AfterChildrenConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprSelfInvocation, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => EnterNodeConstrExpr(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.ConstrExprSelfInvocation, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => ExitNodeConstrExpr(node, ctx);

		/// <summary>
		/// SemiBlockStat falls back to the Compound handlers, not to a statement category like the
		/// TemplateStat kinds. An override of the TemplateStat handlers therefore never sees these
		/// nodes, and code written for Compound nodes receives them unless this method is
		/// overridden.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.SemiBlockStat, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitSemiBlockStat(SclSemiBlockStat node, TContext ctx) => VisitCompound(node, ctx);

		/// <summary>
		/// Before-children hooks for SemiBlockStat also go to the Compound category, consistent
		/// with its Visit method.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.SemiBlockStat, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenSemiBlockStat(SclSemiBlockStat node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.SemiBlockStat, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenSemiBlockStat(SclSemiBlockStat node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.SemiBlockStat, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeSemiBlockStat(SclSemiBlockStat node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.SemiBlockStat, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeSemiBlockStat(SclSemiBlockStat node, TContext ctx) => ExitNodeCompound(node, ctx);

		/// <summary>
		/// The four Dcl kinds here, FunDcl, TypeDcl, ValDcl and VarDcl, all fall back to the Dcl
		/// handlers.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DclFunDcl, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDclFunDcl(SclDclFunDcl node, TContext ctx) => VisitDcl(node, ctx);

		/// <summary>
		/// Before-children for FunDcl forwards to BeforeChildrenDcl, keeping all hooks of a kind on
		/// the same category.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DclFunDcl, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDclFunDcl(SclDclFunDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclFunDcl, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDclFunDcl(SclDclFunDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclFunDcl, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDclFunDcl(SclDclFunDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclFunDcl, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDclFunDcl(SclDclFunDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// TypeDcl shares the Dcl fallback with the other declaration kinds.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DclTypeDcl, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDclTypeDcl(SclDclTypeDcl node, TContext ctx) => VisitDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclTypeDcl, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDclTypeDcl(SclDclTypeDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclTypeDcl, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDclTypeDcl(SclDclTypeDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclTypeDcl, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDclTypeDcl(SclDclTypeDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclTypeDcl, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDclTypeDcl(SclDclTypeDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// ValDcl and VarDcl route to the same Dcl handler. Code that must treat them differently
		/// has to override one of these two methods.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DclValDcl, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDclValDcl(SclDclValDcl node, TContext ctx) => VisitDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclValDcl, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDclValDcl(SclDclValDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclValDcl, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDclValDcl(SclDclValDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclValDcl, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDclValDcl(SclDclValDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclValDcl, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDclValDcl(SclDclValDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// VarDcl falls back to VisitDcl like ValDcl.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DclVarDcl, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDclVarDcl(SclDclVarDcl node, TContext ctx) => VisitDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclVarDcl, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDclVarDcl(SclDclVarDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclVarDcl, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDclVarDcl(SclDclVarDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclVarDcl, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDclVarDcl(SclDclVarDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DclVarDcl, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDclVarDcl(SclDclVarDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// The Def kinds here, FunDef, PatVarDef, TmplDef and TypeDef, fall back to the Def
		/// handlers. This chain is separate from Dcl, so overriding Dcl handlers does not reach
		/// definitions, and overriding Def handlers does not reach declarations.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DefFunDef, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDefFunDef(SclDefFunDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefFunDef, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDefFunDef(SclDefFunDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefFunDef, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDefFunDef(SclDefFunDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefFunDef, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDefFunDef(SclDefFunDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefFunDef, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDefFunDef(SclDefFunDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// PatVarDef shares the Def fallback with the other definition kinds.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DefPatVarDef, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDefPatVarDef(SclDefPatVarDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefPatVarDef, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDefPatVarDef(SclDefPatVarDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefPatVarDef, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDefPatVarDef(SclDefPatVarDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefPatVarDef, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDefPatVarDef(SclDefPatVarDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefPatVarDef, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDefPatVarDef(SclDefPatVarDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// TmplDef reaches VisitDef unless overridden here.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DefTmplDef, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDefTmplDef(SclDefTmplDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTmplDef, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDefTmplDef(SclDefTmplDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTmplDef, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDefTmplDef(SclDefTmplDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTmplDef, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDefTmplDef(SclDefTmplDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTmplDef, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDefTmplDef(SclDefTmplDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// TypeDef goes to the Def handlers, while DclTypeDcl goes to the Dcl handlers. The two
		/// type kinds are not merged by default.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.DefTypeDef, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitDefTypeDef(SclDefTypeDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTypeDef, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenDefTypeDef(SclDefTypeDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTypeDef, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenDefTypeDef(SclDefTypeDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTypeDef, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeDefTypeDef(SclDefTypeDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.DefTypeDef, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeDefTypeDef(SclDefTypeDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// FunDefConstrBlock and FunDefConstrExpr fall back to the FunDefConstrClause handlers, not
		/// to FunDef. So an override of VisitFunDef does not run for these two kinds, even though
		/// their names start with FunDef.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrBlock, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => VisitFunDefConstrClause(node, ctx);

		/// <summary>
		/// Before-children for FunDefConstrBlock forwards to the FunDefConstrClause category,
		/// matching its Visit method.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrBlock, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => BeforeChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrBlock, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => AfterChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrBlock, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => EnterNodeFunDefConstrClause(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrBlock, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => ExitNodeFunDefConstrClause(node, ctx);

		/// <summary>
		/// FunDefConstrExpr shares the FunDefConstrClause fallback with FunDefConstrBlock.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrExpr, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => VisitFunDefConstrClause(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrExpr, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => BeforeChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrExpr, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => AfterChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrExpr, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => EnterNodeFunDefConstrClause(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefConstrExpr, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => ExitNodeFunDefConstrClause(node, ctx);

		/// <summary>
		/// FunDefBlock falls back to the FunDef handlers.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.FunDefBlock, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitFunDefBlock(SclFunDefBlock node, TContext ctx) => VisitFunDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefBlock, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenFunDefBlock(SclFunDefBlock node, TContext ctx) => BeforeChildrenFunDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefBlock, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenFunDefBlock(SclFunDefBlock node, TContext ctx) => AfterChildrenFunDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefBlock, VisitorRequest.EnterNodeExecutionState)]
		protected virtual void EnterNodeFunDefBlock(SclFunDefBlock node, TContext ctx) => EnterNodeFunDef(node, ctx);

		[DelegateRequest((int)SclNodeKindTokens.FunDefBlock, VisitorRequest.ExitNodeExecutionState)]
		protected virtual void ExitNodeFunDefBlock(SclFunDefBlock node, TContext ctx) => ExitNodeFunDef(node, ctx);

		/// <summary>
		/// FunDefConstr falls back to the FunDef handlers, like FunDefBlock. It does not use the
		/// FunDefConstrClause chain of the two kinds above. Changing either chain changes which
		/// general handler a derived visitor sees for constructor definitions.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.FunDefConstr, VisitorRequest.NonTerminalVisitAction)]
		protected virtual void VisitFunDefConstr(SclFunDefConstr node, TContext ctx) => VisitFunDef(node, ctx);

		/// <summary>
		/// Before-children for FunDefConstr forwards to the FunDef category, matching its Visit
		/// method.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.FunDefConstr, VisitorRequest.BeforeChildrenExecutionState)]
		protected virtual void BeforeChildrenFunDefConstr(SclFunDefConstr node, TContext ctx) => BeforeChildrenFunDef(node, ctx);

		/// <summary>
		/// After-children for FunDefConstr also goes to the FunDef category.
		/// </summary>
		[DelegateRequest((int)SclNodeKindTokens.FunDefConstr, VisitorRequest.AfterChildrenExecutionState)]
		protected virtual void AfterChildrenFunDefConstr(SclFunDefConstr node, TContext ctx) => AfterChildrenFunDef(node, ctx);
	}
}
