/*
 * Routes visitor callbacks for specific Scala syntax-tree node kinds to shared handlers for their
 * broader category, so one override can cover a whole family of nodes. Each method carries a
 * DelegateRequest attribute that names a node constant from SclConstants and a VisitorRequest
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Its body calls the category
 * handler for the same phase, passing the node and ctx through unchanged. No method here keeps
 * state, so anything shared between phases or node kinds travels in the TContext object.
 * Subclasses override a specific method to change one node kind, or a category method to change
 * every kind that forwards to it.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST {
	public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext> {
		/// <summary>
		/// SclTemplateStatExpr and SclTemplateStatImport both forward to the TemplateStat handlers.
		/// For example, when the BeforeChildren phase fires for an expression statement, this
		/// method calls BeforeChildrenTemplateStat with the same node and ctx. As a result, an
		/// override of BeforeChildrenTemplateStat runs for import statements as well as expression
		/// statements.
		/// </summary>
		[DelegateRequest(0, SclConstants._TemplateStatExpr, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => BeforeChildrenTemplateStat(node, ctx);

		/// <summary>
		/// The phase in the attribute and the phase of the called category method must match. If
		/// they do not, shared logic meant for one point in the walk runs at another point for this
		/// node kind.
		/// </summary>
		[DelegateRequest(0, SclConstants._TemplateStatExpr, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => AfterChildrenTemplateStat(node, ctx);

		/// <summary>
		/// If an override replaces only one of EnterNodeTemplateStatExpr and
		/// ExitNodeTemplateStatExpr and does not call base, the category's enter and exit handlers
		/// are no longer called in pairs for expression statements.
		/// </summary>
		[DelegateRequest(0, SclConstants._TemplateStatExpr, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => EnterNodeTemplateStat(node, ctx);

		[DelegateRequest(0, SclConstants._TemplateStatExpr, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTemplateStatExpr(SclTemplateStatExpr node, TContext ctx) => ExitNodeTemplateStat(node, ctx);

		/// <summary>
		/// Import statements join the TemplateStat family here. Passing node to VisitTemplateStat
		/// compiles only because SclTemplateStatImport converts implicitly to that method's
		/// parameter type. Changing the node's base type would therefore break these forwards at
		/// compile time rather than at run time.
		/// </summary>
		[DelegateRequest(0, SclConstants._TemplateStatImport, VisitorRequest.Visit)]
		protected virtual void VisitTemplateStatImport(SclTemplateStatImport node, TContext ctx) => VisitTemplateStat(node, ctx);

		[DelegateRequest(0, SclConstants._TemplateStatImport, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTemplateStatImport(SclTemplateStatImport node, TContext ctx) => BeforeChildrenTemplateStat(node, ctx);

		[DelegateRequest(0, SclConstants._TemplateStatImport, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTemplateStatImport(SclTemplateStatImport node, TContext ctx) => AfterChildrenTemplateStat(node, ctx);

		/// <summary>
		/// Overriding this method without calling base keeps EnterNodeTemplateStat from seeing
		/// import statements, while expression statements still reach it.
		/// </summary>
		[DelegateRequest(0, SclConstants._TemplateStatImport, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTemplateStatImport(SclTemplateStatImport node, TContext ctx) => EnterNodeTemplateStat(node, ctx);

		[DelegateRequest(0, SclConstants._TemplateStatImport, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTemplateStatImport(SclTemplateStatImport node, TContext ctx) => ExitNodeTemplateStat(node, ctx);

		/// <summary>
		/// The ClassTemplate and TemplateBody forms of ClassTemplateOpt share one set of handlers.
		/// Code that must tell them apart has two choices: override these specific methods, or test
		/// the node's runtime type inside the category handler.
		/// </summary>
		[DelegateRequest(0, SclConstants._ClassTemplateOptClassTemplate, VisitorRequest.Visit)]
		protected virtual void VisitClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => VisitClassTemplateOpt(node, ctx);

		[DelegateRequest(0, SclConstants._ClassTemplateOptClassTemplate, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => BeforeChildrenClassTemplateOpt(node, ctx);

		/// <summary>
		/// AfterChildrenClassTemplateOpt receives this node after its children have been handled.
		/// Work that depends on results gathered from those children belongs in this phase, not in
		/// BeforeChildren.
		/// </summary>
		[DelegateRequest(0, SclConstants._ClassTemplateOptClassTemplate, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => AfterChildrenClassTemplateOpt(node, ctx);

		[DelegateRequest(0, SclConstants._ClassTemplateOptClassTemplate, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => EnterNodeClassTemplateOpt(node, ctx);

		[DelegateRequest(0, SclConstants._ClassTemplateOptClassTemplate, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeClassTemplateOptClassTemplate(SclClassTemplateOptClassTemplate node, TContext ctx) => ExitNodeClassTemplateOpt(node, ctx);

		/// <summary>
		/// The TemplateBody form reaches the same VisitClassTemplateOpt as the ClassTemplate form,
		/// with the node passed unchanged. The category handler cannot tell which forward called it
		/// except from the node itself.
		/// </summary>
		[DelegateRequest(0, SclConstants._ClassTemplateOptTemplateBody, VisitorRequest.Visit)]
		protected virtual void VisitClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => VisitClassTemplateOpt(node, ctx);

		[DelegateRequest(0, SclConstants._ClassTemplateOptTemplateBody, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => BeforeChildrenClassTemplateOpt(node, ctx);

		[DelegateRequest(0, SclConstants._ClassTemplateOptTemplateBody, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => AfterChildrenClassTemplateOpt(node, ctx);

		/// <summary>
		/// Enter and exit for the TemplateBody form use the same ClassTemplateOpt pair as the
		/// ClassTemplate form. Any pairing rule those handlers keep in ctx applies to both
		/// alternatives.
		/// </summary>
		[DelegateRequest(0, SclConstants._ClassTemplateOptTemplateBody, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => EnterNodeClassTemplateOpt(node, ctx);

		[DelegateRequest(0, SclConstants._ClassTemplateOptTemplateBody, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeClassTemplateOptTemplateBody(SclClassTemplateOptTemplateBody node, TContext ctx) => ExitNodeClassTemplateOpt(node, ctx);

		/// <summary>
		/// The constructor-expression alternatives, ConstrBlock and SelfInvocation, both forward to
		/// the ConstrExpr handlers. A change to VisitConstrExpr therefore affects both kinds at
		/// once.
		/// </summary>
		[DelegateRequest(0, SclConstants._ConstrExprConstrBlock, VisitorRequest.Visit)]
		protected virtual void VisitConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => VisitConstrExpr(node, ctx);

		[DelegateRequest(0, SclConstants._ConstrExprConstrBlock, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => BeforeChildrenConstrExpr(node, ctx);

		[DelegateRequest(0, SclConstants._ConstrExprConstrBlock, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => AfterChildrenConstrExpr(node, ctx);

		/// <summary>
		/// A constructor block goes through EnterNodeConstrExpr, so the same enter logic runs
		/// whether the constructor body is a block or a self invocation.
		/// </summary>
		[DelegateRequest(0, SclConstants._ConstrExprConstrBlock, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => EnterNodeConstrExpr(node, ctx);

		[DelegateRequest(0, SclConstants._ConstrExprConstrBlock, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConstrExprConstrBlock(SclConstrExprConstrBlock node, TContext ctx) => ExitNodeConstrExpr(node, ctx);

		/// <summary>
		/// The self-invocation form is routed exactly like the block form. Overriding
		/// VisitConstrExprSelfInvocation is the way to treat it differently without touching
		/// constructor blocks.
		/// </summary>
		[DelegateRequest(0, SclConstants._ConstrExprSelfInvocation, VisitorRequest.Visit)]
		protected virtual void VisitConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => VisitConstrExpr(node, ctx);

		[DelegateRequest(0, SclConstants._ConstrExprSelfInvocation, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => BeforeChildrenConstrExpr(node, ctx);

		[DelegateRequest(0, SclConstants._ConstrExprSelfInvocation, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => AfterChildrenConstrExpr(node, ctx);

		[DelegateRequest(0, SclConstants._ConstrExprSelfInvocation, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => EnterNodeConstrExpr(node, ctx);

		/// <summary>
		/// A subclass that overrides this method and still calls base keeps the shared
		/// ExitNodeConstrExpr behaviour and adds its own.
		/// </summary>
		[DelegateRequest(0, SclConstants._ConstrExprSelfInvocation, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConstrExprSelfInvocation(SclConstrExprSelfInvocation node, TContext ctx) => ExitNodeConstrExpr(node, ctx);

		/// <summary>
		/// SclSemiBlockStat forwards to the Compound handlers, not to handlers named after its own
		/// family. Changes to VisitCompound and its phase siblings therefore apply here and to any
		/// other kind that forwards to them, so check every caller of Compound before changing it.
		/// </summary>
		[DelegateRequest(0, SclConstants._SemiBlockStat, VisitorRequest.Visit)]
		protected virtual void VisitSemiBlockStat(SclSemiBlockStat node, TContext ctx) => VisitCompound(node, ctx);

		/// <summary>
		/// BeforeChildrenCompound gets the SclSemiBlockStat node itself, not a wrapper. Any type
		/// test inside the Compound handlers will see this concrete type.
		/// </summary>
		[DelegateRequest(0, SclConstants._SemiBlockStat, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSemiBlockStat(SclSemiBlockStat node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(0, SclConstants._SemiBlockStat, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSemiBlockStat(SclSemiBlockStat node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(0, SclConstants._SemiBlockStat, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSemiBlockStat(SclSemiBlockStat node, TContext ctx) => EnterNodeCompound(node, ctx);

		/// <summary>
		/// Exit for a semicolon block statement ends in ExitNodeCompound, matching the
		/// EnterNodeCompound call made on entry.
		/// </summary>
		[DelegateRequest(0, SclConstants._SemiBlockStat, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSemiBlockStat(SclSemiBlockStat node, TContext ctx) => ExitNodeCompound(node, ctx);

		/// <summary>
		/// Four declaration kinds share the Dcl handlers: function, type, val and var declarations.
		/// As a trace, a Visit of an SclDclFunDcl runs VisitDclFunDcl, which calls VisitDcl(node,
		/// ctx). Whatever VisitDcl does is then the whole result for that node, unless a subclass
		/// overrides this method.
		/// </summary>
		[DelegateRequest(0, SclConstants._DclFunDcl, VisitorRequest.Visit)]
		protected virtual void VisitDclFunDcl(SclDclFunDcl node, TContext ctx) => VisitDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclFunDcl, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDclFunDcl(SclDclFunDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclFunDcl, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDclFunDcl(SclDclFunDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclFunDcl, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDclFunDcl(SclDclFunDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclFunDcl, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDclFunDcl(SclDclFunDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// Type declarations follow the same route into VisitDcl. Overriding VisitDcl changes this
		/// kind together with the function, val and var declarations.
		/// </summary>
		[DelegateRequest(0, SclConstants._DclTypeDcl, VisitorRequest.Visit)]
		protected virtual void VisitDclTypeDcl(SclDclTypeDcl node, TContext ctx) => VisitDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclTypeDcl, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDclTypeDcl(SclDclTypeDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclTypeDcl, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDclTypeDcl(SclDclTypeDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclTypeDcl, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDclTypeDcl(SclDclTypeDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclTypeDcl, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDclTypeDcl(SclDclTypeDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// Val declarations forward to the Dcl handlers like the other three kinds. Separate
		/// handling for val only needs overrides of these DclValDcl methods.
		/// </summary>
		[DelegateRequest(0, SclConstants._DclValDcl, VisitorRequest.Visit)]
		protected virtual void VisitDclValDcl(SclDclValDcl node, TContext ctx) => VisitDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclValDcl, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDclValDcl(SclDclValDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclValDcl, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDclValDcl(SclDclValDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclValDcl, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDclValDcl(SclDclValDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclValDcl, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDclValDcl(SclDclValDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// Var declarations are the last Dcl kind here. The Dcl handler set is separate from the
		/// Def set below, so a change to VisitDcl never reaches definitions.
		/// </summary>
		[DelegateRequest(0, SclConstants._DclVarDcl, VisitorRequest.Visit)]
		protected virtual void VisitDclVarDcl(SclDclVarDcl node, TContext ctx) => VisitDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclVarDcl, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDclVarDcl(SclDclVarDcl node, TContext ctx) => BeforeChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclVarDcl, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDclVarDcl(SclDclVarDcl node, TContext ctx) => AfterChildrenDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclVarDcl, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDclVarDcl(SclDclVarDcl node, TContext ctx) => EnterNodeDcl(node, ctx);

		[DelegateRequest(0, SclConstants._DclVarDcl, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDclVarDcl(SclDclVarDcl node, TContext ctx) => ExitNodeDcl(node, ctx);

		/// <summary>
		/// Four definition kinds share the Def handlers: function, pattern-variable, template and
		/// type definitions. For example, a BeforeChildren callback for an SclDefFunDef runs
		/// BeforeChildrenDefFunDef, which then calls BeforeChildrenDef with the same node and ctx.
		/// </summary>
		[DelegateRequest(0, SclConstants._DefFunDef, VisitorRequest.Visit)]
		protected virtual void VisitDefFunDef(SclDefFunDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefFunDef, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefFunDef(SclDefFunDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefFunDef, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefFunDef(SclDefFunDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefFunDef, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefFunDef(SclDefFunDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefFunDef, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefFunDef(SclDefFunDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// Pattern-variable definitions use the same Def route as function definitions. Logic
		/// placed in VisitDef must handle both kinds of node.
		/// </summary>
		[DelegateRequest(0, SclConstants._DefPatVarDef, VisitorRequest.Visit)]
		protected virtual void VisitDefPatVarDef(SclDefPatVarDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefPatVarDef, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefPatVarDef(SclDefPatVarDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefPatVarDef, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefPatVarDef(SclDefPatVarDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefPatVarDef, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefPatVarDef(SclDefPatVarDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefPatVarDef, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefPatVarDef(SclDefPatVarDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// Template definitions forward to the Def handlers as well. Overriding these DefTmplDef
		/// methods is how a subclass separates template definitions from the other three kinds.
		/// </summary>
		[DelegateRequest(0, SclConstants._DefTmplDef, VisitorRequest.Visit)]
		protected virtual void VisitDefTmplDef(SclDefTmplDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTmplDef, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefTmplDef(SclDefTmplDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTmplDef, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefTmplDef(SclDefTmplDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTmplDef, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefTmplDef(SclDefTmplDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTmplDef, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefTmplDef(SclDefTmplDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// Type definitions complete the Def family. They go to VisitDef, not to VisitDcl, even
		/// though type declarations above go to VisitDcl.
		/// </summary>
		[DelegateRequest(0, SclConstants._DefTypeDef, VisitorRequest.Visit)]
		protected virtual void VisitDefTypeDef(SclDefTypeDef node, TContext ctx) => VisitDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTypeDef, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefTypeDef(SclDefTypeDef node, TContext ctx) => BeforeChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTypeDef, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefTypeDef(SclDefTypeDef node, TContext ctx) => AfterChildrenDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTypeDef, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefTypeDef(SclDefTypeDef node, TContext ctx) => EnterNodeDef(node, ctx);

		[DelegateRequest(0, SclConstants._DefTypeDef, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefTypeDef(SclDefTypeDef node, TContext ctx) => ExitNodeDef(node, ctx);

		/// <summary>
		/// FunDefConstrBlock and FunDefConstrExpr share the FunDefConstrClause handlers. This
		/// category is separate from FunDef, so an override of VisitFunDef does not reach these two
		/// kinds.
		/// </summary>
		[DelegateRequest(0, SclConstants._FunDefConstrBlock, VisitorRequest.Visit)]
		protected virtual void VisitFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => VisitFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrBlock, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => BeforeChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrBlock, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => AfterChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrBlock, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => EnterNodeFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrBlock, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFunDefConstrBlock(SclFunDefConstrBlock node, TContext ctx) => ExitNodeFunDefConstrClause(node, ctx);

		/// <summary>
		/// The expression form of the constructor clause takes the same FunDefConstrClause path as
		/// the block form, with node and ctx passed unchanged.
		/// </summary>
		[DelegateRequest(0, SclConstants._FunDefConstrExpr, VisitorRequest.Visit)]
		protected virtual void VisitFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => VisitFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrExpr, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => BeforeChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrExpr, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => AfterChildrenFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrExpr, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => EnterNodeFunDefConstrClause(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstrExpr, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFunDefConstrExpr(SclFunDefConstrExpr node, TContext ctx) => ExitNodeFunDefConstrClause(node, ctx);

		/// <summary>
		/// FunDefBlock and FunDefConstr forward to the FunDef handlers. FunDefConstr goes to
		/// FunDef, while FunDefConstrBlock and FunDefConstrExpr go to FunDefConstrClause. Because
		/// these names are similar, check each method's target before moving logic between them.
		/// </summary>
		[DelegateRequest(0, SclConstants._FunDefBlock, VisitorRequest.Visit)]
		protected virtual void VisitFunDefBlock(SclFunDefBlock node, TContext ctx) => VisitFunDef(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefBlock, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFunDefBlock(SclFunDefBlock node, TContext ctx) => BeforeChildrenFunDef(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefBlock, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFunDefBlock(SclFunDefBlock node, TContext ctx) => AfterChildrenFunDef(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefBlock, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFunDefBlock(SclFunDefBlock node, TContext ctx) => EnterNodeFunDef(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefBlock, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFunDefBlock(SclFunDefBlock node, TContext ctx) => ExitNodeFunDef(node, ctx);

		/// <summary>
		/// A FunDefConstr node reaches VisitFunDef, the same handler used by FunDefBlock. That
		/// handler sees both the block body form and the constructor form.
		/// </summary>
		[DelegateRequest(0, SclConstants._FunDefConstr, VisitorRequest.Visit)]
		protected virtual void VisitFunDefConstr(SclFunDefConstr node, TContext ctx) => VisitFunDef(node, ctx);

		[DelegateRequest(0, SclConstants._FunDefConstr, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFunDefConstr(SclFunDefConstr node, TContext ctx) => BeforeChildrenFunDef(node, ctx);

		/// <summary>
		/// AfterChildrenFunDef receives this node after its children have been handled, in the same
		/// way as for FunDefBlock.
		/// </summary>
		[DelegateRequest(0, SclConstants._FunDefConstr, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFunDefConstr(SclFunDefConstr node, TContext ctx) => AfterChildrenFunDef(node, ctx);
	}
}
