/*
 * Builds matcher trees for one family of syntax nodes. Each method takes a node typed as ICompound
 * and casts it to the one concrete node type it handles. It turns every child field into a child
 * matcher and passes those, in order, to the matching Factory method. Child matchers come from
 * four helpers: PrepareTypeMatcher for single compound children,
 * PrepareCompoundSequenceTypeMatcher for sequences, PrepareAtomValueMatcher for atomic values, and
 * PrepareOptionTypeMatcher to wrap optional children. The same ctxt is passed unchanged into every
 * child call, and the methods store nothing between calls.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		/// <summary>
		/// The cast throws InvalidCastException when xP is another node kind, so each node must
		/// reach the method for its own type. A null xP passes the cast and fails at the field
		/// access instead.
		/// </summary>
		public virtual IMatcher PrepareRefinementMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclRefinement)xP;
			return Factory.CreateSclRefinementMatcher((PrepareCompoundSequenceTypeMatcher(x.RefineStats, ctxt)));
		}

		public virtual IMatcher PrepareTypeArgsMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclTypeArgs)xP;
			// Here Types goes to PrepareTypeMatcher as one child, while PrepareTypesMatcher below
			// sends its Types through PrepareCompoundSequenceTypeMatcher. The helper chosen
			// follows the field's shape, not its name.
			return Factory.CreateSclTypeArgsMatcher((PrepareTypeMatcher(x.Types, ctxt)));
		}

		public virtual IMatcher PrepareTypeParamClauseMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclTypeParamClause)xP;
			return Factory.CreateSclTypeParamClauseMatcher((PrepareCompoundSequenceTypeMatcher(x.VariantTypeSeq, ctxt)));
		}

		public virtual IMatcher PrepareTypesMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclTypes)xP;
			return Factory.CreateSclTypesMatcher((PrepareCompoundSequenceTypeMatcher(x.Types, ctxt)));
		}

		public virtual IMatcher PrepareUpperTypeMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclUpperType)xP;
			return Factory.CreateSclUpperTypeMatcher((PrepareTypeMatcher(x.Type, ctxt)));
		}

		public virtual IMatcher PrepareVariantTypeParamMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclVariantTypeParam)xP;
			// An optional child is built in two steps: when the field has no value, null is passed
			// to PrepareOptionTypeMatcher in place of a child matcher, so even an absent value
			// yields a matcher. The false flag goes with an atom child here; every optional
			// compound child in this class uses true.
			return Factory.CreateSclVariantTypeParamMatcher((PrepareCompoundSequenceTypeMatcher(x.Annotations, ctxt)), (PrepareOptionTypeMatcher(false, x.PlusOrMinus.HasValue ? PrepareAtomValueMatcher(x.PlusOrMinus.Value, ctxt) : null)), (PrepareTypeMatcher(x.TypeParam, ctxt)));
		}

		public virtual IMatcher PrepareViewTypeMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclViewType)xP;
			return Factory.CreateSclViewTypeMatcher((PrepareTypeMatcher(x.Type, ctxt)));
		}

		public virtual IMatcher PrepareSelfTypeIdMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSelfTypeId)xP;
			// The atom Id comes first, then the optional colon type wrapped with the true flag.
			return Factory.CreateSclSelfTypeIdMatcher((PrepareAtomValueMatcher(x.Id, ctxt)), (PrepareOptionTypeMatcher(true, x.ColonType.HasValue ? PrepareTypeMatcher(x.ColonType.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareSelfTypeThisMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSelfTypeThis)xP;
			return Factory.CreateSclSelfTypeThisMatcher((PrepareTypeMatcher(x.Type, ctxt)));
		}

		public virtual IMatcher PrepareSimpleTypeIdMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSimpleTypeId)xP;
			return Factory.CreateSclSimpleTypeIdMatcher((PrepareTypeMatcher(x.SympleType, ctxt)), (PrepareAtomValueMatcher(x.Id, ctxt)));
		}

		public virtual IMatcher PrepareSimpleTypePathTypeMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSimpleTypePathType)xP;
			return Factory.CreateSclSimpleTypePathTypeMatcher((PrepareTypeMatcher(x.Path, ctxt)));
		}

		public virtual IMatcher PrepareSimpleTypeStableIdMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSimpleTypeStableId)xP;
			return Factory.CreateSclSimpleTypeStableIdMatcher((PrepareTypeMatcher(x.StableId, ctxt)));
		}

		public virtual IMatcher PrepareSimpleTypeTypeArgsMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSimpleTypeTypeArgs)xP;
			return Factory.CreateSclSimpleTypeTypeArgsMatcher((PrepareTypeMatcher(x.SympleType, ctxt)), (PrepareTypeMatcher(x.TypeArgs, ctxt)));
		}

		public virtual IMatcher PrepareSimpleTypeTypeBoundMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSimpleTypeTypeBound)xP;
			// The two bounds are optional and independent. For example, with only UpperType set,
			// the first argument is PrepareOptionTypeMatcher(true, null) and the second wraps the
			// upper type's matcher; with neither set, both are built from null.
			return Factory.CreateSclSimpleTypeTypeBoundMatcher((PrepareOptionTypeMatcher(true, x.LowerType.HasValue ? PrepareTypeMatcher(x.LowerType.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, x.UpperType.HasValue ? PrepareTypeMatcher(x.UpperType.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareSimpleTypeTypesMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclSimpleTypeTypes)xP;
			// Types is a single compound child here, unlike the sequence in PrepareTypesMatcher.
			return Factory.CreateSclSimpleTypeTypesMatcher((PrepareTypeMatcher(x.Types, ctxt)));
		}

		public virtual IMatcher PrepareTypeParamIdMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclTypeParamId)xP;
			// Six child matchers are built, in this order: the atom Id, three optional compound
			// children, then two sequences. PrepareTypeParamUnderscoreMatcher below builds the
			// same list without the leading Id matcher.
			return Factory.CreateSclTypeParamIdMatcher((PrepareAtomValueMatcher(x.Id, ctxt)), (PrepareOptionTypeMatcher(true, x.TypeParamClause.HasValue ? PrepareTypeMatcher(x.TypeParamClause.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, x.LowerType.HasValue ? PrepareTypeMatcher(x.LowerType.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, x.UpperType.HasValue ? PrepareTypeMatcher(x.UpperType.Value, ctxt) : null)), (PrepareCompoundSequenceTypeMatcher(x.ViewTypes, ctxt)), (PrepareCompoundSequenceTypeMatcher(x.ColonTypes, ctxt)));
		}

		public virtual IMatcher PrepareTypeParamUnderscoreMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclTypeParamUnderscore)xP;
			return Factory.CreateSclTypeParamUnderscoreMatcher((PrepareOptionTypeMatcher(true, x.TypeParamClause.HasValue ? PrepareTypeMatcher(x.TypeParamClause.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, x.LowerType.HasValue ? PrepareTypeMatcher(x.LowerType.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, x.UpperType.HasValue ? PrepareTypeMatcher(x.UpperType.Value, ctxt) : null)), (PrepareCompoundSequenceTypeMatcher(x.ViewTypes, ctxt)), (PrepareCompoundSequenceTypeMatcher(x.ColonTypes, ctxt)));
		}

		public virtual IMatcher PrepareTypeFunctionArgTypesMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclTypeFunctionArgTypes)xP;
			// Two single children, FunctionArgTypes then Type, passed in that order.
			return Factory.CreateSclTypeFunctionArgTypesMatcher((PrepareTypeMatcher(x.FunctionArgTypes, ctxt)), (PrepareTypeMatcher(x.Type, ctxt)));
		}

		public virtual IMatcher PrepareTypeInfixTypeMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclTypeInfixType)xP;
			// The existential clause is optional, so it is wrapped with the true flag, and the
			// infix type is always prepared.
			return Factory.CreateSclTypeInfixTypeMatcher((PrepareTypeMatcher(x.InfixType, ctxt)), (PrepareOptionTypeMatcher(true, x.ExistentialClause.HasValue ? PrepareTypeMatcher(x.ExistentialClause.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareParamTypeLambdaMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclParamTypeLambda)xP;
			return Factory.CreateSclParamTypeLambdaMatcher((PrepareTypeMatcher(x.Type, ctxt)));
		}

		public virtual IMatcher PrepareParamTypeTypeMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclParamTypeType)xP;
			return Factory.CreateSclParamTypeTypeMatcher((PrepareTypeMatcher(x.Type, ctxt)));
		}

		public virtual IMatcher PrepareParamTypeTypeAsterixMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclParamTypeTypeAsterix)xP;
			return Factory.CreateSclParamTypeTypeAsterixMatcher((PrepareTypeMatcher(x.Type, ctxt)));
		}

		public virtual IMatcher PrepareAssignExprMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclAssignExpr)xP;
			return Factory.CreateSclAssignExprMatcher((PrepareTypeMatcher(x.Expr, ctxt)));
		}

		public virtual IMatcher PrepareColonParamTypeMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclColonParamType)xP;
			return Factory.CreateSclColonParamTypeMatcher((PrepareTypeMatcher(x.ParamType, ctxt)));
		}

		public virtual IMatcher PrepareFunTypeParamClauseMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclFunTypeParamClause)xP;
			return Factory.CreateSclFunTypeParamClauseMatcher((PrepareCompoundSequenceTypeMatcher(x.TypeParams, ctxt)));
		}

		public virtual IMatcher PrepareImplicitParamsMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclImplicitParams)xP;
			return Factory.CreateSclImplicitParamsMatcher((PrepareOptionTypeMatcher(true, x.Params.HasValue ? PrepareTypeMatcher(x.Params.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareParamMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclParam)xP;
			// Annotations is turned into a sequence matcher unconditionally, while ParamType and
			// Expr each become option matchers. The four arguments keep the order annotations, Id,
			// ParamType, Expr.
			return Factory.CreateSclParamMatcher((PrepareCompoundSequenceTypeMatcher(x.Annotations, ctxt)), (PrepareAtomValueMatcher(x.Id, ctxt)), (PrepareOptionTypeMatcher(true, x.ParamType.HasValue ? PrepareTypeMatcher(x.ParamType.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, x.Expr.HasValue ? PrepareTypeMatcher(x.Expr.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareParamClauseMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclParamClause)xP;
			return Factory.CreateSclParamClauseMatcher((PrepareOptionTypeMatcher(true, x.Params.HasValue ? PrepareTypeMatcher(x.Params.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareParamClausesMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclParamClauses)xP;
			// ParamClause is a sequence child and ImplicitParams an optional one, so the clause
			// list and the implicit part are matched separately.
			return Factory.CreateSclParamClausesMatcher((PrepareCompoundSequenceTypeMatcher(x.ParamClause, ctxt)), (PrepareOptionTypeMatcher(true, x.ImplicitParams.HasValue ? PrepareTypeMatcher(x.ImplicitParams.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareParamsMatcher(ICompound xP, IPrepareContext ctxt){
			var x = (SclParams)xP;
			// NewLine is an optional atom, so like PlusOrMinus it pairs PrepareAtomValueMatcher
			// with the false flag.
			return Factory.CreateSclParamsMatcher((PrepareCompoundSequenceTypeMatcher(x.Params, ctxt)), (PrepareOptionTypeMatcher(false, x.NewLine.HasValue ? PrepareAtomValueMatcher(x.NewLine.Value, ctxt) : null)));
		}
	}
}
