/*
 * Routes visitor callbacks for a run of T12Data SQL syntax nodes to the handlers of broader node
 * categories, so a derived provider can hook one specific node or a whole family. Each node kind
 * gets up to five virtual methods, one per visitor phase: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Every method here makes exactly one call, to the same-phase handler of
 * the category it falls back to, such as Compound, Expr, AlterStatement or AlterOption. Overriding
 * the specific method in a subclass replaces that fallback, so the category handler only runs for
 * that node if the override calls base.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;


/// <summary>
/// AST Processing delegate provider.
/// </summary>
[DelegateProviderRoot(1, 871)]
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// The five methods tagged 338 form one group for character set phrases and fall back to the
	/// abstract character data type handlers. A character set phrase is therefore handled like any
	/// other character data type unless one of these methods is overridden.
	/// </summary>
	[DelegateRequest(338, VisitorRequest.Visit)]
	protected virtual void VisitCharSetPhrase(TdCharSetPhrase node, TContext ctx)
	{
		// The phase is kept when forwarding: Visit goes to Visit, and later the BeforeChildren
		// method goes to BeforeChildren. Routing a phase to a different phase's handler here would
		// run category logic at the wrong point of the traversal.
		VisitAbstractCharacterDataType(node, ctx);
	}

	[DelegateRequest(338, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCharSetPhrase(TdCharSetPhrase node, TContext ctx)
	{
		BeforeChildrenAbstractCharacterDataType(node, ctx);
	}

	[DelegateRequest(338, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCharSetPhrase(TdCharSetPhrase node, TContext ctx)
	{
		AfterChildrenAbstractCharacterDataType(node, ctx);
	}

	[DelegateRequest(338, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCharSetPhrase(TdCharSetPhrase node, TContext ctx)
	{
		EnterNodeAbstractCharacterDataType(node, ctx);
	}

	[DelegateRequest(338, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCharSetPhrase(TdCharSetPhrase node, TContext ctx)
	{
		ExitNodeAbstractCharacterDataType(node, ctx);
	}

	/// <summary>
	/// Group 339 and group 340 are separate node types, but both forward to the same
	/// UppercaseKeywordAbstract handlers. Overriding an UppercaseKeywordAbstract method changes how
	/// both keyword node types are processed, while overriding a method in this group affects only
	/// TdUcKeyword.
	/// </summary>
	[DelegateRequest(339, VisitorRequest.Visit)]
	protected virtual void VisitUcKeyword(TdUcKeyword node, TContext ctx)
	{
		VisitUppercaseKeywordAbstract(node, ctx);
	}

	[DelegateRequest(339, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUcKeyword(TdUcKeyword node, TContext ctx)
	{
		BeforeChildrenUppercaseKeywordAbstract(node, ctx);
	}

	/// <summary>
	/// AfterChildren fires after the node's children have been processed, so an override here can
	/// use anything the children wrote into ctx. BeforeChildren is the matching point before they
	/// run.
	/// </summary>
	[DelegateRequest(339, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUcKeyword(TdUcKeyword node, TContext ctx)
	{
		AfterChildrenUppercaseKeywordAbstract(node, ctx);
	}

	[DelegateRequest(339, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUcKeyword(TdUcKeyword node, TContext ctx)
	{
		EnterNodeUppercaseKeywordAbstract(node, ctx);
	}

	[DelegateRequest(339, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUcKeyword(TdUcKeyword node, TContext ctx)
	{
		ExitNodeUppercaseKeywordAbstract(node, ctx);
	}

	/// <summary>
	/// Shares its fallback with group 339 above. Overriding one of these methods alone leaves the
	/// TdUcKeyword path unchanged.
	/// </summary>
	[DelegateRequest(340, VisitorRequest.Visit)]
	protected virtual void VisitUppercaseKeyword(TdUppercaseKeyword node, TContext ctx)
	{
		VisitUppercaseKeywordAbstract(node, ctx);
	}

	[DelegateRequest(340, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUppercaseKeyword(TdUppercaseKeyword node, TContext ctx)
	{
		BeforeChildrenUppercaseKeywordAbstract(node, ctx);
	}

	[DelegateRequest(340, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUppercaseKeyword(TdUppercaseKeyword node, TContext ctx)
	{
		AfterChildrenUppercaseKeywordAbstract(node, ctx);
	}

	[DelegateRequest(340, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUppercaseKeyword(TdUppercaseKeyword node, TContext ctx)
	{
		EnterNodeUppercaseKeywordAbstract(node, ctx);
	}

	[DelegateRequest(340, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUppercaseKeyword(TdUppercaseKeyword node, TContext ctx)
	{
		ExitNodeUppercaseKeywordAbstract(node, ctx);
	}

	/// <summary>
	/// Group 341 has no specialised category and goes straight to the Compound handlers. Compound
	/// is also the fallback for several later groups in this file, so a change made in a Compound
	/// override reaches all of them.
	/// </summary>
	[DelegateRequest(341, VisitorRequest.Visit)]
	protected virtual void VisitUppercasePhrase(TdUppercasePhrase node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(341, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUppercasePhrase(TdUppercasePhrase node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(341, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUppercasePhrase(TdUppercasePhrase node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(341, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUppercasePhrase(TdUppercasePhrase node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(341, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUppercasePhrase(TdUppercasePhrase node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Groups 342, 343 and 344 are three kinds of procedure parameter attribute, and all of them
	/// forward to the ProcedureParameterAttribute handlers. Logic needed for every parameter
	/// attribute belongs in those shared handlers. Logic for one attribute kind belongs in that
	/// kind's methods here.
	/// </summary>
	[DelegateRequest(342, VisitorRequest.Visit)]
	protected virtual void VisitProcedureParameterCaseSpecificAttribute(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
	{
		VisitProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(342, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenProcedureParameterCaseSpecificAttribute(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
	{
		BeforeChildrenProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(342, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenProcedureParameterCaseSpecificAttribute(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
	{
		AfterChildrenProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(342, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeProcedureParameterCaseSpecificAttribute(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
	{
		EnterNodeProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(342, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeProcedureParameterCaseSpecificAttribute(TdProcedureParameterCaseSpecificAttribute node, TContext ctx)
	{
		ExitNodeProcedureParameterAttribute(node, ctx);
	}

	/// <summary>
	/// Same fallback as group 342. Each of the five phases is forwarded separately, so overriding
	/// only Visit leaves the enter, exit and child hooks on the shared attribute path.
	/// </summary>
	[DelegateRequest(343, VisitorRequest.Visit)]
	protected virtual void VisitProcedureParameterCharacterSetAttribute(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
	{
		VisitProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(343, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenProcedureParameterCharacterSetAttribute(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
	{
		BeforeChildrenProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(343, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenProcedureParameterCharacterSetAttribute(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
	{
		AfterChildrenProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(343, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeProcedureParameterCharacterSetAttribute(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
	{
		EnterNodeProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(343, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeProcedureParameterCharacterSetAttribute(TdProcedureParameterCharacterSetAttribute node, TContext ctx)
	{
		ExitNodeProcedureParameterAttribute(node, ctx);
	}

	/// <summary>
	/// Third member of the parameter attribute family, forwarding each phase unchanged to
	/// ProcedureParameterAttribute.
	/// </summary>
	[DelegateRequest(344, VisitorRequest.Visit)]
	protected virtual void VisitProcedureParameterLocatorAttribute(TdProcedureParameterLocatorAttribute node, TContext ctx)
	{
		VisitProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(344, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenProcedureParameterLocatorAttribute(TdProcedureParameterLocatorAttribute node, TContext ctx)
	{
		BeforeChildrenProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(344, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenProcedureParameterLocatorAttribute(TdProcedureParameterLocatorAttribute node, TContext ctx)
	{
		AfterChildrenProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(344, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeProcedureParameterLocatorAttribute(TdProcedureParameterLocatorAttribute node, TContext ctx)
	{
		EnterNodeProcedureParameterAttribute(node, ctx);
	}

	[DelegateRequest(344, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeProcedureParameterLocatorAttribute(TdProcedureParameterLocatorAttribute node, TContext ctx)
	{
		ExitNodeProcedureParameterAttribute(node, ctx);
	}

	/// <summary>
	/// Group 345 uses the Compound handlers, not an expression category. Code written for Expr will
	/// not see this node through this provider unless a derived class routes it there.
	/// </summary>
	[DelegateRequest(345, VisitorRequest.Visit)]
	protected virtual void VisitAndEndExpression(TdAndEndExpression node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(345, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAndEndExpression(TdAndEndExpression node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(345, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAndEndExpression(TdAndEndExpression node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(345, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAndEndExpression(TdAndEndExpression node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(345, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAndEndExpression(TdAndEndExpression node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Group 346 is one of the few here that falls back to the Expr handlers rather than Compound.
	/// Expression-level processing therefore reaches TdRangeN, but not the related
	/// TdRangeNExpression in group 347.
	/// </summary>
	[DelegateRequest(346, VisitorRequest.Visit)]
	protected virtual void VisitRangeN(TdRangeN node, TContext ctx)
	{
		VisitExpr(node, ctx);
	}

	[DelegateRequest(346, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeN(TdRangeN node, TContext ctx)
	{
		BeforeChildrenExpr(node, ctx);
	}

	[DelegateRequest(346, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeN(TdRangeN node, TContext ctx)
	{
		AfterChildrenExpr(node, ctx);
	}

	[DelegateRequest(346, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeN(TdRangeN node, TContext ctx)
	{
		EnterNodeExpr(node, ctx);
	}

	[DelegateRequest(346, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeN(TdRangeN node, TContext ctx)
	{
		ExitNodeExpr(node, ctx);
	}

	/// <summary>
	/// Unlike TdRangeN in group 346, this node type falls back to Compound. A hook meant for both
	/// range node types has to be added on both paths, or in both groups' methods.
	/// </summary>
	[DelegateRequest(347, VisitorRequest.Visit)]
	protected virtual void VisitRangeNExpression(TdRangeNExpression node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(347, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRangeNExpression(TdRangeNExpression node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(347, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRangeNExpression(TdRangeNExpression node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(347, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRangeNExpression(TdRangeNExpression node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(347, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRangeNExpression(TdRangeNExpression node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Group 348 forwards to the AlterStatement handlers, so general processing for alter
	/// statements also runs for constraint alterations. Group 354 at the end of the file uses the
	/// same category.
	/// </summary>
	[DelegateRequest(348, VisitorRequest.Visit)]
	protected virtual void VisitAlterConstraint(TdAlterConstraint node, TContext ctx)
	{
		VisitAlterStatement(node, ctx);
	}

	[DelegateRequest(348, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterConstraint(TdAlterConstraint node, TContext ctx)
	{
		BeforeChildrenAlterStatement(node, ctx);
	}

	[DelegateRequest(348, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterConstraint(TdAlterConstraint node, TContext ctx)
	{
		AfterChildrenAlterStatement(node, ctx);
	}

	[DelegateRequest(348, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterConstraint(TdAlterConstraint node, TContext ctx)
	{
		EnterNodeAlterStatement(node, ctx);
	}

	/// <summary>
	/// ExitNode is the last phase forwarded for this node type. An override that changes state in
	/// EnterNode should undo it here, so nodes visited later see ctx as it was before.
	/// </summary>
	[DelegateRequest(348, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterConstraint(TdAlterConstraint node, TContext ctx)
	{
		ExitNodeAlterStatement(node, ctx);
	}

	/// <summary>
	/// Group 349 and group 351 both forward to the AlterOption handlers. This puts function actions
	/// and value alterations in the same category as other alter options.
	/// </summary>
	[DelegateRequest(349, VisitorRequest.Visit)]
	protected virtual void VisitAlterFunctionAction(TdAlterFunctionAction node, TContext ctx)
	{
		VisitAlterOption(node, ctx);
	}

	[DelegateRequest(349, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterFunctionAction(TdAlterFunctionAction node, TContext ctx)
	{
		BeforeChildrenAlterOption(node, ctx);
	}

	[DelegateRequest(349, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterFunctionAction(TdAlterFunctionAction node, TContext ctx)
	{
		AfterChildrenAlterOption(node, ctx);
	}

	[DelegateRequest(349, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterFunctionAction(TdAlterFunctionAction node, TContext ctx)
	{
		EnterNodeAlterOption(node, ctx);
	}

	[DelegateRequest(349, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterFunctionAction(TdAlterFunctionAction node, TContext ctx)
	{
		ExitNodeAlterOption(node, ctx);
	}

	/// <summary>
	/// Group 350 is an option node but falls back to Compound, not AlterOption. AlterOption
	/// overrides therefore do not reach it, while Compound overrides do.
	/// </summary>
	[DelegateRequest(350, VisitorRequest.Visit)]
	protected virtual void VisitAlterFunctionValuesOption(TdAlterFunctionValuesOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(350, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterFunctionValuesOption(TdAlterFunctionValuesOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(350, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterFunctionValuesOption(TdAlterFunctionValuesOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(350, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterFunctionValuesOption(TdAlterFunctionValuesOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(350, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterFunctionValuesOption(TdAlterFunctionValuesOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Group 351 shares the AlterOption fallback with group 349, so a change to the AlterOption
	/// handlers affects both.
	/// </summary>
	[DelegateRequest(351, VisitorRequest.Visit)]
	protected virtual void VisitAlterValues(TdAlterValues node, TContext ctx)
	{
		VisitAlterOption(node, ctx);
	}

	[DelegateRequest(351, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterValues(TdAlterValues node, TContext ctx)
	{
		BeforeChildrenAlterOption(node, ctx);
	}

	[DelegateRequest(351, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterValues(TdAlterValues node, TContext ctx)
	{
		AfterChildrenAlterOption(node, ctx);
	}

	[DelegateRequest(351, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterValues(TdAlterValues node, TContext ctx)
	{
		EnterNodeAlterOption(node, ctx);
	}

	[DelegateRequest(351, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterValues(TdAlterValues node, TContext ctx)
	{
		ExitNodeAlterOption(node, ctx);
	}

	/// <summary>
	/// The expression inside an alter values clause uses the Compound fallback, like the option in
	/// group 350, and not the AlterOption fallback used by TdAlterValues itself.
	/// </summary>
	[DelegateRequest(352, VisitorRequest.Visit)]
	protected virtual void VisitAlterValuesExpression(TdAlterValuesExpression node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(352, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAlterValuesExpression(TdAlterValuesExpression node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(352, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAlterValuesExpression(TdAlterValuesExpression node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(352, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAlterValuesExpression(TdAlterValuesExpression node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(352, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAlterValuesExpression(TdAlterValuesExpression node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Group 353 is a constraint node, but it forwards to the Compound handlers rather than to any
	/// constraint or statement category. Code hooked on AlterStatement does not see it.
	/// </summary>
	[DelegateRequest(353, VisitorRequest.Visit)]
	protected virtual void VisitConstraintNotNull(TdConstraintNotNull node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(353, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConstraintNotNull(TdConstraintNotNull node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(353, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConstraintNotNull(TdConstraintNotNull node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(353, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConstraintNotNull(TdConstraintNotNull node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(353, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConstraintNotNull(TdConstraintNotNull node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	/// <summary>
	/// Group 354 forwards its Visit phase to the AlterStatement handler, the same category used by
	/// TdAlterConstraint in group 348. No handlers for its other phases appear in this part of the
	/// class.
	/// </summary>
	[DelegateRequest(354, VisitorRequest.Visit)]
	protected virtual void VisitCreateConstraint(TdCreateConstraint node, TContext ctx)
	{
		VisitAlterStatement(node, ctx);
	}


}
