/*
 * Routes each visitor callback for a set of Scala syntax-tree node kinds to a shared handler of
 * the same provider. Each node kind has up to five virtual hooks, each marked with one
 * VisitorRequest value: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each hook
 * passes its node and context unchanged to the general handler for the same phase. Ten kinds go to
 * the Compound family, the SclTmplDef* kinds to the TmplDef family, the SclTopStat* kinds to the
 * TopStat family, and the template-body kind to the TraitTemplateOpt family. Nothing is stored
 * here, so any shared state travels in TContext or in a derived provider.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopStatSeq(SclTopStatSeq node, TContext ctx)
	{
		// An SclTopStatSeq gets the same pre-children handling as every other Compound-routed kind
		// in this file unless a subclass overrides this hook. An override that still wants the
		// shared step has to call base.BeforeChildrenTopStatSeq itself, because the routing exists
		// only in this body.
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopStatSeq(SclTopStatSeq node, TContext ctx)
	{
		// This is the post-children partner of the hook above. If a subclass overrides only one of
		// the two, its own code runs on that side and the shared Compound handler runs on the
		// other, so paired setup and teardown need both hooks.
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopStatSeq(SclTopStatSeq node, TContext ctx)
	{
		// Nothing is checked or changed before the call, so a null node or context reaches
		// EnterNodeCompound exactly as it was received.
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopStatSeq(SclTopStatSeq node, TContext ctx)
	{
		// The exit phase for a sequence node also uses the Compound family, which keeps all four
		// of its phases on one shared code path.
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTraitDef(SclTraitDef node, TContext ctx)
	{
		// SclTraitDef is visited through VisitCompound, not through the VisitTmplDef route that
		// SclTmplDefTraitDef uses further down. A change to VisitTmplDef therefore has no effect
		// on SclTraitDef nodes.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTraitDef(SclTraitDef node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTraitDef(SclTraitDef node, TContext ctx)
	{
		// Together with the hook above, this keeps an SclTraitDef's before-children and
		// after-children steps in the same Compound family, so the two always match unless one of
		// them is overridden.
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTraitDef(SclTraitDef node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTraitDef(SclTraitDef node, TContext ctx)
	{
		// The exit hook for SclTraitDef forwards with the node typed as SclTraitDef, so the shared
		// handler gets the same object the visitor supplied.
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTraitParents(SclTraitParents node, TContext ctx)
	{
		// SclTraitParents has no behaviour of its own in this provider. All five of its phases
		// land in the Compound family, starting with this visit.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTraitParents(SclTraitParents node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTraitParents(SclTraitParents node, TContext ctx)
	{
		// A subclass that needs to see trait parents only after their children have been processed
		// can override just this hook and leave the other four phases on the shared path.
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTraitParents(SclTraitParents node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTraitParents(SclTraitParents node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTraitTemplate(SclTraitTemplate node, TContext ctx)
	{
		// SclTraitTemplate uses the Compound family. The similarly named
		// SclTraitTemplateOptTemplateBody at the end of the file goes to the TraitTemplateOpt
		// family instead, so a change to one route does not reach the other kind.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTraitTemplate(SclTraitTemplate node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTraitTemplate(SclTraitTemplate node, TContext ctx)
	{
		// The context object is passed through untouched. Anything the after-children step records
		// must therefore be stored in ctx or in the provider instance.
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTraitTemplate(SclTraitTemplate node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTraitTemplate(SclTraitTemplate node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTypeDcl(SclTypeDcl node, TContext ctx)
	{
		// SclTypeDcl and SclTypeDef, which follows, are separate node kinds with separate hooks.
		// Both reach the same VisitCompound, so overriding only VisitTypeDcl splits their
		// behaviour.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTypeDcl(SclTypeDcl node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTypeDcl(SclTypeDcl node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTypeDcl(SclTypeDcl node, TContext ctx)
	{
		// The enter step for a type declaration needs no setup of its own here, so the only work
		// is the shared EnterNodeCompound call.
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTypeDcl(SclTypeDcl node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTypeDef(SclTypeDef node, TContext ctx)
	{
		// SclTypeDef's visit joins the other Compound-routed kinds; there are ten such kinds in
		// this file, from SclTopStatSeq through SclWithAnnotType.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTypeDef(SclTypeDef node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTypeDef(SclTypeDef node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTypeDef(SclTypeDef node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTypeDef(SclTypeDef node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitUnit(SclUnit node, TContext ctx)
	{
		// SclUnit's visit uses the same shared route as the declaration kinds, so any
		// unit-specific handling has to be added by overriding this hook.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUnit(SclUnit node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUnit(SclUnit node, TContext ctx)
	{
		// As elsewhere in the Compound group, each of the five phases is forwarded to the handler
		// whose name has the same prefix. For example, AfterChildrenUnit calls
		// AfterChildrenCompound and never crosses to another phase.
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUnit(SclUnit node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUnit(SclUnit node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitValDcl(SclValDcl node, TContext ctx)
	{
		// SclValDcl and SclVarDcl below take identical routes. A subclass that must treat values
		// and variables differently overrides the matching hook on one of them rather than the
		// shared handler.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenValDcl(SclValDcl node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenValDcl(SclValDcl node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeValDcl(SclValDcl node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeValDcl(SclValDcl node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitVarDcl(SclVarDcl node, TContext ctx)
	{
		// This is the variable-declaration counterpart of VisitValDcl. The call is the same, so by
		// default the two kinds cannot be told apart through this path.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenVarDcl(SclVarDcl node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenVarDcl(SclVarDcl node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeVarDcl(SclVarDcl node, TContext ctx)
	{
		// The node is passed on with no change to the context, so the enter-node handling for a
		// variable declaration is exactly what EnterNodeCompound provides.
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeVarDcl(SclVarDcl node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitWithAnnotType(SclWithAnnotType node, TContext ctx)
	{
		// SclWithAnnotType is the last Compound-routed kind in this file, and it keeps the same
		// one-line forwarding pattern for all five of its phases.
		VisitCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithAnnotType(SclWithAnnotType node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithAnnotType(SclWithAnnotType node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithAnnotType(SclWithAnnotType node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithAnnotType(SclWithAnnotType node, TContext ctx)
	{
		// Exit for an annotated type also ends in the Compound family, completing the Compound
		// hook set for the ten kinds.
		ExitNodeCompound(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTmplDefClassDef(SclTmplDefClassDef node, TContext ctx)
	{
		// From here on, the hooks for the three SclTmplDef* kinds go to the TmplDef family. For
		// example, a change to VisitTmplDef applies when an SclTmplDefClassDef,
		// SclTmplDefObjectDef or SclTmplDefTraitDef is visited, unless that kind's own Visit hook
		// has been overridden.
		VisitTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTmplDefClassDef(SclTmplDefClassDef node, TContext ctx)
	{
		// The class-definition pre-children step shares BeforeChildrenTmplDef with object and
		// trait definitions, so template-wide setup belongs there rather than in this hook.
		BeforeChildrenTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTmplDefClassDef(SclTmplDefClassDef node, TContext ctx)
	{
		AfterChildrenTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTmplDefClassDef(SclTmplDefClassDef node, TContext ctx)
	{
		EnterNodeTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTmplDefClassDef(SclTmplDefClassDef node, TContext ctx)
	{
		// Exit for a class definition mirrors its enter step through the TmplDef family, so
		// overriding one without the other breaks that symmetry.
		ExitNodeTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTmplDefObjectDef(SclTmplDefObjectDef node, TContext ctx)
	{
		// Object definitions take the same TmplDef route as class definitions, which means both
		// reach VisitTmplDef by default.
		VisitTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTmplDefObjectDef(SclTmplDefObjectDef node, TContext ctx)
	{
		BeforeChildrenTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTmplDefObjectDef(SclTmplDefObjectDef node, TContext ctx)
	{
		AfterChildrenTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTmplDefObjectDef(SclTmplDefObjectDef node, TContext ctx)
	{
		// Entering an object definition needs no object-specific work in this provider, so the
		// node goes straight to EnterNodeTmplDef.
		EnterNodeTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTmplDefObjectDef(SclTmplDefObjectDef node, TContext ctx)
	{
		ExitNodeTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTmplDefTraitDef(SclTmplDefTraitDef node, TContext ctx)
	{
		// SclTmplDefTraitDef goes through VisitTmplDef, which makes it the third of the three
		// kinds that share that handler.
		VisitTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTmplDefTraitDef(SclTmplDefTraitDef node, TContext ctx)
	{
		BeforeChildrenTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTmplDefTraitDef(SclTmplDefTraitDef node, TContext ctx)
	{
		AfterChildrenTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTmplDefTraitDef(SclTmplDefTraitDef node, TContext ctx)
	{
		// The enter hook for a trait template definition is handled by the same TmplDef family as
		// the class and object hooks above.
		EnterNodeTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTmplDefTraitDef(SclTmplDefTraitDef node, TContext ctx)
	{
		ExitNodeTmplDef(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTopStatComment(SclTopStatComment node, TContext ctx)
	{
		// The SclTopStat* kinds start here: comment, import, package object, packaging, script and
		// template definition, six in all, each forwarding to the TopStat handler for the same
		// phase.
		VisitTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopStatComment(SclTopStatComment node, TContext ctx)
	{
		BeforeChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopStatComment(SclTopStatComment node, TContext ctx)
	{
		AfterChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopStatComment(SclTopStatComment node, TContext ctx)
	{
		// A comment statement has no enter-node logic of its own, so it reuses EnterNodeTopStat
		// unchanged.
		EnterNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopStatComment(SclTopStatComment node, TContext ctx)
	{
		ExitNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTopStatImport(SclTopStatImport node, TContext ctx)
	{
		// An import statement reaches VisitTopStat in the same way as a comment statement. To
		// handle imports differently from other top-level statements, override this hook.
		VisitTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopStatImport(SclTopStatImport node, TContext ctx)
	{
		BeforeChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopStatImport(SclTopStatImport node, TContext ctx)
	{
		AfterChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopStatImport(SclTopStatImport node, TContext ctx)
	{
		EnterNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopStatImport(SclTopStatImport node, TContext ctx)
	{
		ExitNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTopStatPackageObject(SclTopStatPackageObject node, TContext ctx)
	{
		// A package-object statement is also routed to the TopStat family, even though its name
		// mentions an object like SclTmplDefObjectDef, which goes to the TmplDef family.
		VisitTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopStatPackageObject(SclTopStatPackageObject node, TContext ctx)
	{
		BeforeChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopStatPackageObject(SclTopStatPackageObject node, TContext ctx)
	{
		AfterChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopStatPackageObject(SclTopStatPackageObject node, TContext ctx)
	{
		EnterNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopStatPackageObject(SclTopStatPackageObject node, TContext ctx)
	{
		ExitNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTopStatPackaging(SclTopStatPackaging node, TContext ctx)
	{
		// SclTopStatPackaging is a separate kind from SclTopStatPackageObject, but both call
		// VisitTopStat, so by default they are handled the same way.
		VisitTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopStatPackaging(SclTopStatPackaging node, TContext ctx)
	{
		BeforeChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopStatPackaging(SclTopStatPackaging node, TContext ctx)
	{
		AfterChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopStatPackaging(SclTopStatPackaging node, TContext ctx)
	{
		EnterNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopStatPackaging(SclTopStatPackaging node, TContext ctx)
	{
		ExitNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTopStatScript(SclTopStatScript node, TContext ctx)
	{
		// A script statement follows the same TopStat route, with the node and context passed
		// through unchanged.
		VisitTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopStatScript(SclTopStatScript node, TContext ctx)
	{
		BeforeChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopStatScript(SclTopStatScript node, TContext ctx)
	{
		AfterChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopStatScript(SclTopStatScript node, TContext ctx)
	{
		EnterNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopStatScript(SclTopStatScript node, TContext ctx)
	{
		ExitNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTopStatTmplDef(SclTopStatTmplDef node, TContext ctx)
	{
		// SclTopStatTmplDef uses the TopStat family, not the TmplDef family. A change to
		// VisitTmplDef does not affect the wrapping statement, only the SclTmplDef* kinds.
		VisitTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopStatTmplDef(SclTopStatTmplDef node, TContext ctx)
	{
		BeforeChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopStatTmplDef(SclTopStatTmplDef node, TContext ctx)
	{
		AfterChildrenTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopStatTmplDef(SclTopStatTmplDef node, TContext ctx)
	{
		EnterNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopStatTmplDef(SclTopStatTmplDef node, TContext ctx)
	{
		// The exit hook for the template-definition statement completes the TopStat group with the
		// same phase-for-phase forwarding.
		ExitNodeTopStat(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.Visit)]
	protected virtual void VisitTraitTemplateOptTemplateBody(SclTraitTemplateOptTemplateBody node, TContext ctx)
	{
		// SclTraitTemplateOptTemplateBody goes to the TraitTemplateOpt family. Its visit therefore
		// does not pass through VisitCompound as SclTraitTemplate's does.
		VisitTraitTemplateOpt(node, ctx);
	}

	/// <summary />
	[DelegateRequest(VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTraitTemplateOptTemplateBody(SclTraitTemplateOptTemplateBody node, TContext ctx)
	{
		// The pre-children step for the template body also uses the TraitTemplateOpt family, so
		// any setup shared with its visit step belongs in BeforeChildrenTraitTemplateOpt.
		BeforeChildrenTraitTemplateOpt(node, ctx);
	}
}
