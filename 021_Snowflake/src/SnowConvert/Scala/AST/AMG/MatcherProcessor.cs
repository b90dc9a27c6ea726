/*
 * Builds pattern matchers for Scala syntax-tree nodes. Each virtual Prepare…Matcher method casts
 * the incoming compound to one concrete Scl node type, converts that node's children into child
 * matchers, and passes them to the matching Factory.Create…Matcher call. Children go through one
 * of three helpers: PrepareAtomValueMatcher for atom values such as identifiers and keywords,
 * PrepareTypeMatcher for a single compound child, and PrepareCompoundSequenceTypeMatcher for a
 * collection of compounds. Optional children are unwrapped with HasValue and Value and handed to
 * PrepareOptionTypeMatcher, or null is handed on when they are absent. The same ctxt is passed
 * unchanged to every helper, and because each method is virtual a subclass can override
 * preparation for one node kind alone.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
	/// <summary>
	/// Main class for the proccessor
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		/// <summary>
		/// Prepares the matcher for the accessModifierPrivateprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareAccessModifierPrivateMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The cast throws InvalidCastException when xP is any other node type, so only
			// SclAccessModifierPrivate nodes may be routed here; every method in this class has
			// the same requirement for its own node type.
			var anode = (SclAccessModifierPrivate)xP;
			// When a qualifier is present it becomes a compound matcher through
			// PrepareTypeMatcher. Without one, for example a bare private modifier,
			// AccessQualifier.HasValue is false and PrepareOptionTypeMatcher(true, null) is built
			// instead.
			return Factory.CreateSclAccessModifierPrivateMatcher(PrepareOptionTypeMatcher(true, anode.AccessQualifier.HasValue ? PrepareTypeMatcher(anode.AccessQualifier.Value, ctxt) : null));
		}

		/// <summary>
		/// Prepares the matcher for the accessModifierProtectedprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareAccessModifierProtectedMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclAccessModifierProtected)xP;
			// Mirrors the private case. A bare protected modifier yields
			// PrepareOptionTypeMatcher(true, null), and a qualified one wraps the matcher built
			// from AccessQualifier.Value.
			return Factory.CreateSclAccessModifierProtectedMatcher(PrepareOptionTypeMatcher(true, anode.AccessQualifier.HasValue ? PrepareTypeMatcher(anode.AccessQualifier.Value, ctxt) : null));
		}

		/// <summary>
		/// Prepares the matcher for the accessQualifierIdprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareAccessQualifierIdMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclAccessQualifierId)xP;
			// The identifier is an atom value rather than a compound, so it goes through
			// PrepareAtomValueMatcher instead of PrepareTypeMatcher.
			return Factory.CreateSclAccessQualifierIdMatcher(PrepareAtomValueMatcher(anode.Id, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the accessQualifierThisprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareAccessQualifierThisMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclAccessQualifierThis)xP;
			// The factory receives no child matchers, so every SclAccessQualifierThis node yields
			// a matcher of the same shape.
			return Factory.CreateSclAccessQualifierThisMatcher();
		}

		/// <summary>
		/// Prepares the matcher for the bindingIdprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareBindingIdMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclBindingId)xP;
			// C# evaluates arguments left to right, so the Id matcher is prepared before the
			// optional ColonType matcher. With no type annotation, ColonType.HasValue is false and
			// null is wrapped.
			return Factory.CreateSclBindingIdMatcher(PrepareAtomValueMatcher(anode.Id, ctxt), PrepareOptionTypeMatcher(true, anode.ColonType.HasValue ? PrepareTypeMatcher(anode.ColonType.Value, ctxt) : null));
		}

		/// <summary>
		/// Prepares the matcher for the bindingUnderscoreprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareBindingUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclBindingUnderscore)xP;
			// Uses the same optional ColonType handling as PrepareBindingIdMatcher, but there is
			// no identifier child to match.
			return Factory.CreateSclBindingUnderscoreMatcher(PrepareOptionTypeMatcher(true, anode.ColonType.HasValue ? PrepareTypeMatcher(anode.ColonType.Value, ctxt) : null));
		}

		/// <summary>
		/// Prepares the matcher for the importSelectorIdprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportSelectorIdMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportSelectorId)xP;
			return Factory.CreateSclImportSelectorIdMatcher(PrepareAtomValueMatcher(anode.Id, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the importSelectorLambdaIdprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportSelectorLambdaIdMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportSelectorLambdaId)xP;
			// Id and Id2 are both atoms and are passed in that order. Exchanging them would make
			// the factory receive each matcher in the other's slot.
			return Factory.CreateSclImportSelectorLambdaIdMatcher(PrepareAtomValueMatcher(anode.Id, ctxt), PrepareAtomValueMatcher(anode.Id2, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the importSelectorLambdaUnderscoreprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportSelectorLambdaUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportSelectorLambdaUnderscore)xP;
			return Factory.CreateSclImportSelectorLambdaUnderscoreMatcher(PrepareAtomValueMatcher(anode.Id, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the importSelectorUnderscoreprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportSelectorUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportSelectorUnderscore)xP;
			// As with the this-qualifier, no child matchers are built.
			return Factory.CreateSclImportSelectorUnderscoreMatcher();
		}

		/// <summary>
		/// Prepares the matcher for the importExprIdprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportExprIdMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportExprId)xP;
			// The StableId path is a compound and goes through PrepareTypeMatcher, while the
			// trailing Id is an atom. The factory receives the path matcher first.
			return Factory.CreateSclImportExprIdMatcher(PrepareTypeMatcher(anode.StableId, ctxt), PrepareAtomValueMatcher(anode.Id, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the importExprImportSelectorprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportExprImportSelectorMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportExprImportSelector)xP;
			
			// Unlike PrepareImportSelectorsMatcher, this node holds a single ImportSelector
			// compound, so it is prepared with PrepareTypeMatcher rather than with the sequence
			// helper.
			return Factory.CreateSclImportExprImportSelectorMatcher(PrepareTypeMatcher(anode.StableId, ctxt), PrepareTypeMatcher(anode.ImportSelector, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the importExprUnderscoreprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportExprUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportExprUnderscore)xP;
			return Factory.CreateSclImportExprUnderscoreMatcher(PrepareTypeMatcher(anode.StableId, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the importSelectorsprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareImportSelectorsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImportSelectors)xP;
		
			// The whole ImportSelectors collection is handed at once to
			// PrepareCompoundSequenceTypeMatcher. The factory's only argument is the single
			// matcher that call returns.
			return Factory.CreateSclImportSelectorsMatcher(PrepareCompoundSequenceTypeMatcher(anode.ImportSelectors, ctxt));
		}
		
		/// <summary>
		/// Prepares the matcher for the modifierAccessprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareModifierAccessMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclModifierAccess)xP;
		   
			// This method does not inspect which access-modifier kind the node holds. The
			// AccessModifier node is passed whole to PrepareTypeMatcher.
			return Factory.CreateSclModifierAccessMatcher(PrepareTypeMatcher(anode.AccessModifier, ctxt));
		}
		
		/// <summary>
		/// Prepares the matcher for the modifierLocalprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareModifierLocalMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclModifierLocal)xP;
			// Keyword is matched as an atom value, not as a compound.
			return Factory.CreateSclModifierLocalMatcher(PrepareAtomValueMatcher(anode.Keyword, ctxt));
		}

		/// <summary>
		/// Prepares the matcher for the modifierOverrideprocessor
		/// </summary>
		/// <param name="xP">Compound element</param>
		/// <param name="ctxt">Prepare context</param>
		/// <returns>IMatcher</returns>
		public virtual IMatcher PrepareModifierOverrideMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclModifierOverride)xP;
			// Like the this-qualifier and underscore-selector cases, the factory gets no child
			// matchers.
			return Factory.CreateSclModifierOverrideMatcher();
		}

		/// <summary>
		/// Builds the annotation matcher from the SimpleType compound first and then the
		/// ArgumentExprs collection, which is prepared as a sequence.
		/// </summary>
		public virtual IMatcher PrepareAnnotationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclAnnotation)xP;
			return Factory.CreateSclAnnotationMatcher(PrepareTypeMatcher(anode.SimpleType, ctxt), PrepareCompoundSequenceTypeMatcher(anode.ArgumentExprs, ctxt));
		}
		
		/// <summary>
		/// Turns the whole Bindings collection into one sequence matcher for the factory.
		/// </summary>
		public virtual IMatcher PrepareBindingsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclBindings)xP;
			return Factory.CreateSclBindingsMatcher(PrepareCompoundSequenceTypeMatcher(anode.Bindings, ctxt));
		}
		
		public virtual IMatcher PrepareConstrAnnotationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclConstrAnnotation)xP;
			// Unlike PrepareAnnotationMatcher, ArgumentExprs is passed here to PrepareTypeMatcher,
			// so it is treated as one compound child instead of a sequence.
			return Factory.CreateSclConstrAnnotationMatcher(PrepareTypeMatcher(anode.SimpleType, ctxt), PrepareTypeMatcher(anode.ArgumentExprs, ctxt));
		}
		
		public virtual IMatcher PrepareImportMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclImport)xP;
		

			// All import expressions in ImportExprs are covered by a single sequence matcher.
			return Factory.CreateSclImportMatcher(PrepareCompoundSequenceTypeMatcher(anode.ImportExprs, ctxt));
		}
		
		public virtual IMatcher PrepareTemplateBodyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclTemplateBody)xP;

			// The optional SelfType is prepared first, then the TemplateStats sequence. With no
			// self type, the first factory argument is PrepareOptionTypeMatcher(true, null).
			return Factory.CreateSclTemplateBodyMatcher(PrepareOptionTypeMatcher(true, anode.SelfType.HasValue ? PrepareTypeMatcher(anode.SelfType.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(anode.TemplateStats, ctxt));
	   }
	   
		public virtual IMatcher PrepareTemplateStatDclMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclTemplateStatDcl)xP;
			// The Annotations and Modifiers sequences come before the single Dcl compound.
			// PrepareTemplateStatDefMatcher uses the same layout with Def in the last slot, and
			// PrepareEarlyDefMatcher uses it with PatVarDef.
			return Factory.CreateSclTemplateStatDclMatcher(PrepareCompoundSequenceTypeMatcher(anode.Annotations, ctxt), PrepareCompoundSequenceTypeMatcher(anode.Modifiers, ctxt), PrepareTypeMatcher(anode.Dcl, ctxt));
		}

		public virtual IMatcher PrepareTemplateStatDefMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclTemplateStatDef)xP;
			return Factory.CreateSclTemplateStatDefMatcher(PrepareCompoundSequenceTypeMatcher(anode.Annotations, ctxt), PrepareCompoundSequenceTypeMatcher(anode.Modifiers, ctxt), PrepareTypeMatcher(anode.Def, ctxt));
		}

		public virtual IMatcher PrepareTemplateStatExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclTemplateStatExpr)xP;
			// Each template-statement kind wraps exactly one compound child, so it maps one-to-one
			// to its own factory call.
			return Factory.CreateSclTemplateStatExprMatcher(PrepareTypeMatcher(anode.Expression, ctxt));
		}

		public virtual IMatcher PrepareTemplateStatImportMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclTemplateStatImport)xP;
			return Factory.CreateSclTemplateStatImportMatcher(PrepareTypeMatcher(anode.Import, ctxt));
		}
	   
		public virtual IMatcher PrepareClassTemplateOptClassTemplateMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclClassTemplateOptClassTemplate)xP;
			return Factory.CreateSclClassTemplateOptClassTemplateMatcher(PrepareTypeMatcher(anode.ClassTemplate, ctxt));
		}
	   
		public virtual IMatcher PrepareClassTemplateOptTemplateBodyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclClassTemplateOptTemplateBody)xP;

			// Extends is optional but is an atom value. It is prepared with
			// PrepareAtomValueMatcher, and the option helper gets false instead of the true used
			// for optional compounds elsewhere in this class. When Extends has no value,
			// PrepareOptionTypeMatcher(false, null) is built, followed by the required
			// TemplateBody matcher.
			return Factory.CreateSclClassTemplateOptTemplateBodyMatcher(PrepareOptionTypeMatcher(false, anode.Extends.HasValue ? PrepareAtomValueMatcher(anode.Extends.Value, ctxt) : null), PrepareTypeMatcher(anode.TemplateBody, ctxt));
	   }
	   
		public virtual IMatcher PrepareConstrExprConstrBlockMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclConstrExprConstrBlock)xP;
			return Factory.CreateSclConstrExprConstrBlockMatcher(PrepareTypeMatcher(anode.ConstrBlock, ctxt));
		}

		public virtual IMatcher PrepareConstrExprSelfInvocationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclConstrExprSelfInvocation)xP;
			// Both constructor-expression kinds wrap one compound child, either ConstrBlock or
			// SelfInvocation, which is prepared through PrepareTypeMatcher.
			return Factory.CreateSclConstrExprSelfInvocationMatcher(PrepareTypeMatcher(anode.SelfInvocation, ctxt));
		}

		public virtual IMatcher PrepareSemiBlockStatMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclSemiBlockStat)xP;
			// Semi is an atom and BlockStat is a compound. The factory receives the Semi matcher
			// first.
			return Factory.CreateSclSemiBlockStatMatcher(PrepareAtomValueMatcher(anode.Semi, ctxt), PrepareTypeMatcher(anode.BlockStat, ctxt));
		}
		
		public virtual IMatcher PrepareDclFunDclMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDclFunDcl)xP;
			// The Dcl… and Def… methods below each unwrap one compound child, so the node kind
			// alone decides which factory method is called.
			return Factory.CreateSclDclFunDclMatcher(PrepareTypeMatcher(anode.FunDcl, ctxt));
		}

		public virtual IMatcher PrepareDclTypeDclMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDclTypeDcl)xP;
			return Factory.CreateSclDclTypeDclMatcher(PrepareTypeMatcher(anode.TypeDcl, ctxt));
		}

		public virtual IMatcher PrepareDclValDclMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDclValDcl)xP;
			return Factory.CreateSclDclValDclMatcher(PrepareTypeMatcher(anode.ValDcl, ctxt));
		}

		public virtual IMatcher PrepareDclVarDclMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDclVarDcl)xP;
			return Factory.CreateSclDclVarDclMatcher(PrepareTypeMatcher(anode.VarDcl, ctxt));
		}
		
		public virtual IMatcher PrepareDefFunDefMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDefFunDef)xP;
			return Factory.CreateSclDefFunDefMatcher(PrepareTypeMatcher(anode.FunDef, ctxt));
		}

		public virtual IMatcher PrepareDefPatVarDefMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDefPatVarDef)xP;
			return Factory.CreateSclDefPatVarDefMatcher(PrepareTypeMatcher(anode.PatVarDef, ctxt));
		}

		public virtual IMatcher PrepareDefTmplDefMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDefTmplDef)xP;
			return Factory.CreateSclDefTmplDefMatcher(PrepareTypeMatcher(anode.TmplDef, ctxt));
		}

		public virtual IMatcher PrepareDefTypeDefMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclDefTypeDef)xP;
			return Factory.CreateSclDefTypeDefMatcher(PrepareTypeMatcher(anode.TypeDef, ctxt));
		}
		
		public virtual IMatcher PrepareFunDefConstrBlockMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclFunDefConstrBlock)xP;
			return Factory.CreateSclFunDefConstrBlockMatcher(PrepareTypeMatcher(anode.ConstrBlock, ctxt));
		}

		public virtual IMatcher PrepareFunDefConstrExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclFunDefConstrExpr)xP;
			return Factory.CreateSclFunDefConstrExprMatcher(PrepareTypeMatcher(anode.ConstrExpr, ctxt));
		}
		
		public virtual IMatcher PrepareFunDefBlockMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclFunDefBlock)xP;
			// The Block child is optional. When it is present, PrepareTypeMatcher builds it, and
			// otherwise null is wrapped, so the same factory call serves nodes with and without a
			// Block.
			return Factory.CreateSclFunDefBlockMatcher(PrepareTypeMatcher(anode.FunSig, ctxt), PrepareOptionTypeMatcher(true, anode.Block.HasValue ? PrepareTypeMatcher(anode.Block.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareFunDefConstrMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclFunDefConstr)xP;
			// ParamClause is required and prepared first. ParamClauses is optional and wrapped
			// with the true flag, and FunDefConstrClause is always prepared last.
			return Factory.CreateSclFunDefConstrMatcher(PrepareTypeMatcher(anode.ParamClause, ctxt), PrepareOptionTypeMatcher(true, anode.ParamClauses.HasValue ? PrepareTypeMatcher(anode.ParamClauses.Value, ctxt) : null), PrepareTypeMatcher(anode.FunDefConstrClause, ctxt));
		}

		public virtual IMatcher PrepareFunDefExprMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclFunDefExpr)xP;
			// Four child matchers are prepared left to right: FunSig, the optional ColonType (flag
			// true, compound), the optional Macro (flag false, atom) and Expr. For example, with
			// ColonType present and Macro absent, the second argument wraps
			// PrepareTypeMatcher(ColonType.Value) and the third is PrepareOptionTypeMatcher(false,
			// null).
			return Factory.CreateSclFunDefExprMatcher(PrepareTypeMatcher(anode.FunSig, ctxt), PrepareOptionTypeMatcher(true, anode.ColonType.HasValue ? PrepareTypeMatcher(anode.ColonType.Value, ctxt) : null), PrepareOptionTypeMatcher(false, anode.Macro.HasValue ? PrepareAtomValueMatcher(anode.Macro.Value, ctxt) : null), PrepareTypeMatcher(anode.Expr, ctxt));
		}
		
		public virtual IMatcher PreparePatVarDefValMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclPatVarDefVal)xP;
			// The val and var kinds each forward one compound child, PatDef or VarDef, to
			// PrepareTypeMatcher.
			return Factory.CreateSclPatVarDefValMatcher(PrepareTypeMatcher(anode.PatDef, ctxt));
		}

		public virtual IMatcher PreparePatVarDefVarMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclPatVarDefVar)xP;
			return Factory.CreateSclPatVarDefVarMatcher(PrepareTypeMatcher(anode.VarDef, ctxt));
		}
		

		public virtual IMatcher PrepareClassDefMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclClassDef)xP;
			// The arguments are prepared in this order: the Id atom, the optional TypeParamClause,
			// the ConstrAnnotations sequence, then the optional AccessModifier, ClassParamClauses
			// and ClassTemplateOpt. Each optional child is wrapped with the true flag, and each
			// absent one contributes an option matcher built from null.
			return Factory.CreateSclClassDefMatcher(PrepareAtomValueMatcher(anode.Id, ctxt), PrepareOptionTypeMatcher(true, anode.TypeParamClause.HasValue ? PrepareTypeMatcher(anode.TypeParamClause.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(anode.ConstrAnnotations, ctxt), PrepareOptionTypeMatcher(true, anode.AccessModifier.HasValue ? PrepareTypeMatcher(anode.AccessModifier.Value, ctxt) : null), PrepareOptionTypeMatcher(true, anode.ClassParamClauses.HasValue ? PrepareTypeMatcher(anode.ClassParamClauses.Value, ctxt) : null), PrepareOptionTypeMatcher(true, anode.ClassTemplateOpt.HasValue ? PrepareTypeMatcher(anode.ClassTemplateOpt.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareClassParentsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclClassParents)xP;
			// Constr is a required single compound. WithAnnotTypes becomes a sequence matcher
			// placed after it.
			return Factory.CreateSclClassParentsMatcher(PrepareTypeMatcher(anode.Constr, ctxt), PrepareCompoundSequenceTypeMatcher(anode.WithAnnotTypes, ctxt));
		}

		public virtual IMatcher PrepareClassTemplateMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclClassTemplate)xP;
			// The optional EarlyDefs and TemplateBody surround the required ClassParents. Each
			// absent one contributes PrepareOptionTypeMatcher(true, null) in its position.
			return Factory.CreateSclClassTemplateMatcher(PrepareOptionTypeMatcher(true, anode.EarlyDefs.HasValue ? PrepareTypeMatcher(anode.EarlyDefs.Value, ctxt) : null), PrepareTypeMatcher(anode.ClassParents, ctxt), PrepareOptionTypeMatcher(true, anode.TemplateBody.HasValue ? PrepareTypeMatcher(anode.TemplateBody.Value, ctxt) : null));
		}
		
		public virtual IMatcher PrepareConstrMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclConstr)xP;
			// AnnotType is a single compound and ArgumentExprs is prepared as a sequence, the same
			// split PrepareAnnotationMatcher uses.
			return Factory.CreateSclConstrMatcher(PrepareTypeMatcher(anode.AnnotType, ctxt), PrepareCompoundSequenceTypeMatcher(anode.ArgumentExprs, ctxt));
		}
		
		public virtual IMatcher PrepareConstrBlockMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclConstrBlock)xP;
			// SelfInvocation is required and prepared before the BlockStats sequence.
			return Factory.CreateSclConstrBlockMatcher(PrepareTypeMatcher(anode.SelfInvocation, ctxt), PrepareCompoundSequenceTypeMatcher(anode.BlockStats, ctxt));
		}
		
		public virtual IMatcher PrepareEarlyDefMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclEarlyDef)xP;
			return Factory.CreateSclEarlyDefMatcher(PrepareCompoundSequenceTypeMatcher(anode.Annotations, ctxt), PrepareCompoundSequenceTypeMatcher(anode.Modifiers, ctxt), PrepareTypeMatcher(anode.PatVarDef, ctxt));
		}

		public virtual IMatcher PrepareEarlyDefsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclEarlyDefs)xP;
			// The EarlyDef collection becomes one sequence matcher.
			return Factory.CreateSclEarlyDefsMatcher(PrepareCompoundSequenceTypeMatcher(anode.EarlyDef, ctxt));
		}

		public virtual IMatcher PrepareFunDclMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var anode = (SclFunDcl)xP;
			// FunSig plus an optional ColonType wrapped with the true flag.
			// PrepareFunDefExprMatcher builds the same pair and adds the Macro and Expr matchers
			// after it.
			return Factory.CreateSclFunDclMatcher(PrepareTypeMatcher(anode.FunSig, ctxt), PrepareOptionTypeMatcher(true, anode.ColonType.HasValue ? PrepareTypeMatcher(anode.ColonType.Value, ctxt) : null));
		}
	}
}
