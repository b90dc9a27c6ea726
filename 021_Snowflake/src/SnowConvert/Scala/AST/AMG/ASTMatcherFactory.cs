/*
 * Builds matcher objects for the node kinds of a Scala syntax tree whose classes carry the Scl
 * prefix, with one factory method per node kind or per variant of a node kind. Each method takes
 * the sub-matchers for that node's properties and passes them, unchanged and in the same order, to
 * the constructor of the same-named class nested in MatcherProcessor. It returns the new instance
 * typed as IMatcher. The factory keeps no fields, caches nothing and needs no call order, and each
 * call yields a fresh object. Because results come back as IMatcher, they can be fed into the
 * IMatcher parameters of other methods here, so a caller builds a nested matcher tree from the
 * leaves upward.
 */
using Zenletia.Common;

using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

using Snowflake.SnowConvert.Scala;
using Snowflake.SnowConvert.Scala.AST;
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
	/// <summary>
	/// Every method is public and virtual, so a subclass can override the factory for one node kind
	/// to return a different IMatcher while inheriting all the others. The class holds no state and
	/// checks no arguments, so a null sub-matcher reaches the MatcherProcessor constructor as it
	/// is, and what happens then is up to that constructor. The attribute removes the class from
	/// code coverage measurement.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class ASTMatcherFactory
	{
		/// <summary>
		/// Parameters follow one pattern across the class: a plain IMatcher for a single
		/// sub-matcher, an OptionMatcher where the parameter is declared with that type, and
		/// ISeqMatcher&lt;T&gt; for a sequence over nodes of type T. Here the only parameter is
		/// declared OptionMatcher, while the methods of this class return IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAccessModifierPrivateMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AccessQualifierPropMatcher)
		{
			return new MatcherProcessor.SclAccessModifierPrivateMatcher(AccessQualifierPropMatcher);
		}
		/// <summary>
		/// This is the protected counterpart of the previous method, with the same single
		/// OptionMatcher parameter. The two differ only in which MatcherProcessor class they
		/// construct, so calling one in place of the other still compiles.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAccessModifierProtectedMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AccessQualifierPropMatcher)
		{
			return new MatcherProcessor.SclAccessModifierProtectedMatcher(AccessQualifierPropMatcher);
		}
		/// <summary>
		/// Takes the identifier sub-matcher as a plain IMatcher and forwards it to
		/// SclAccessQualifierIdMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAccessQualifierIdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclAccessQualifierIdMatcher(IdPropMatcher);
		}
		/// <summary>
		/// Takes no arguments, so the constructed SclAccessQualifierThisMatcher gets no
		/// sub-matchers from the caller and nothing about the node's contents can be specified
		/// through this factory. Each call still allocates a new object.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAccessQualifierThisMatcher()
		{
			return new MatcherProcessor.SclAccessQualifierThisMatcher();
		}
		/// <summary>
		/// The identifier form of a binding requires IdPropMatcher as an IMatcher and takes the
		/// type annotation as an OptionMatcher. The underscore variant below keeps only the latter.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBindingIdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonTypePropMatcher)
		{
			return new MatcherProcessor.SclBindingIdMatcher(IdPropMatcher, ColonTypePropMatcher);
		}
		/// <summary>
		/// The underscore binding has no identifier slot, so only ColonTypePropMatcher is passed
		/// on.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBindingUnderscoreMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColonTypePropMatcher)
		{
			return new MatcherProcessor.SclBindingUnderscoreMatcher(ColonTypePropMatcher);
		}
		/// <summary>
		/// The single IdPropMatcher is forwarded unchanged to SclImportSelectorIdMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportSelectorIdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclImportSelectorIdMatcher(IdPropMatcher);
		}
		/// <summary>
		/// Both parameters are plain IMatchers of the same static type, so the compiler cannot
		/// catch IdPropMatcher and Id2PropMatcher being given in swapped order. The call below
		/// passes them positionally: first, then second.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportSelectorLambdaIdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher Id2PropMatcher)
		{
			return new MatcherProcessor.SclImportSelectorLambdaIdMatcher(IdPropMatcher, Id2PropMatcher);
		}
		/// <summary>
		/// This lambda-underscore selector keeps only the first identifier sub-matcher, where the
		/// lambda-id variant above takes two.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportSelectorLambdaUnderscoreMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclImportSelectorLambdaUnderscoreMatcher(IdPropMatcher);
		}
		/// <summary>
		/// Parameterless, like the other underscore leaves in this class, so the resulting
		/// SclImportSelectorUnderscoreMatcher receives nothing from the caller.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportSelectorUnderscoreMatcher()
		{
			return new MatcherProcessor.SclImportSelectorUnderscoreMatcher();
		}
		/// <summary>
		/// All three import-expression variants start with StableIdPropMatcher, and this one adds
		/// IdPropMatcher, both plain IMatchers. For example,
		/// CreateSclImportExprIdMatcher(CreateSclStableIdMatcher(p), x) hands the stable-id matcher
		/// built from p over as the first constructor argument and x as the second.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportExprIdMatcher(Zenletia.Common.Tools.Matching.IMatcher StableIdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclImportExprIdMatcher(StableIdPropMatcher, IdPropMatcher);
		}
		/// <summary>
		/// ImportSelectorPropMatcher is a single IMatcher here, whereas
		/// CreateSclImportSelectorsMatcher takes its selectors as
		/// ISeqMatcher&lt;SclImportSelector&gt; and returns an IMatcher, the static type this
		/// parameter accepts.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportExprImportSelectorMatcher(Zenletia.Common.Tools.Matching.IMatcher StableIdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ImportSelectorPropMatcher)
		{
			return new MatcherProcessor.SclImportExprImportSelectorMatcher(StableIdPropMatcher, ImportSelectorPropMatcher);
		}
		/// <summary>
		/// This variant takes only the stable-identifier sub-matcher and has no identifier or
		/// selector slot.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportExprUnderscoreMatcher(Zenletia.Common.Tools.Matching.IMatcher StableIdPropMatcher)
		{
			return new MatcherProcessor.SclImportExprUnderscoreMatcher(StableIdPropMatcher);
		}
		/// <summary>
		/// The selectors come as ISeqMatcher&lt;SclImportSelector&gt;, so the element type binds
		/// the sequence matcher to SclImportSelector at compile time.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportSelectorsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclImportSelector> ImportSelectorsPropMatcher)
		{
			return new MatcherProcessor.SclImportSelectorsMatcher(ImportSelectorsPropMatcher);
		}
		/// <summary>
		/// Wraps an access-modifier sub-matcher, such as the IMatcher returned by
		/// CreateSclAccessModifierPrivateMatcher or CreateSclAccessModifierProtectedMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclModifierAccessMatcher(Zenletia.Common.Tools.Matching.IMatcher AccessModifierPropMatcher)
		{
			return new MatcherProcessor.SclModifierAccessMatcher(AccessModifierPropMatcher);
		}
		/// <summary>
		/// The local modifier variant takes the keyword's sub-matcher as a plain IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclModifierLocalMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.SclModifierLocalMatcher(KeywordPropMatcher);
		}
		/// <summary>
		/// The override modifier variant has no parameters, so its matcher carries no sub-matchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclModifierOverrideMatcher()
		{
			return new MatcherProcessor.SclModifierOverrideMatcher();
		}
		/// <summary>
		/// SimpleTypePropMatcher is one IMatcher, and ArgumentExprsPropMatcher is a sequence
		/// matcher over SclArgumentExprs elements.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAnnotationMatcher(Zenletia.Common.Tools.Matching.IMatcher SimpleTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher)
		{
			return new MatcherProcessor.SclAnnotationMatcher(SimpleTypePropMatcher, ArgumentExprsPropMatcher);
		}
		/// <summary>
		/// The bindings come as a sequence over SclBinding, passed through as the only constructor
		/// argument.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBindingsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclBinding> BindingsPropMatcher)
		{
			return new MatcherProcessor.SclBindingsMatcher(BindingsPropMatcher);
		}
		/// <summary>
		/// Unlike CreateSclAnnotationMatcher, this method takes ArgumentExprsPropMatcher as a
		/// single IMatcher rather than an ISeqMatcher&lt;SclArgumentExprs&gt;, so one argument
		/// value cannot serve both methods without a change of static type.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclConstrAnnotationMatcher(Zenletia.Common.Tools.Matching.IMatcher SimpleTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArgumentExprsPropMatcher)
		{
			return new MatcherProcessor.SclConstrAnnotationMatcher(SimpleTypePropMatcher, ArgumentExprsPropMatcher);
		}
		/// <summary>
		/// ImportExprsPropMatcher is a sequence matcher over SclImportExpr elements, forwarded as
		/// the sole constructor argument.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImportMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclImportExpr> ImportExprsPropMatcher)
		{
			return new MatcherProcessor.SclImportMatcher(ImportExprsPropMatcher);
		}
		/// <summary>
		/// Takes the self type as an OptionMatcher, then a sequence matcher over SclTemplateStat,
		/// and forwards them in that order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTemplateBodyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SelfTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclTemplateStat> TemplateStatsPropMatcher)
		{
			return new MatcherProcessor.SclTemplateBodyMatcher(SelfTypePropMatcher, TemplateStatsPropMatcher);
		}
		/// <summary>
		/// Takes annotations, then modifiers, then the declaration itself. The first two are both
		/// ISeqMatcher but differ in element type, SclAnnotation versus SclModifier.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTemplateStatDclMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclModifier> ModifiersPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DclPropMatcher)
		{
			return new MatcherProcessor.SclTemplateStatDclMatcher(AnnotationsPropMatcher, ModifiersPropMatcher, DclPropMatcher);
		}
		/// <summary>
		/// Has the same three-part shape as the declaration variant above, with DefPropMatcher in
		/// place of DclPropMatcher. CreateSclEarlyDefMatcher and CreateSclTopStatTmplDefMatcher
		/// repeat this annotations, modifiers, payload order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTemplateStatDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclModifier> ModifiersPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DefPropMatcher)
		{
			return new MatcherProcessor.SclTemplateStatDefMatcher(AnnotationsPropMatcher, ModifiersPropMatcher, DefPropMatcher);
		}
		/// <summary>
		/// Carries one expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTemplateStatExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
		{
			return new MatcherProcessor.SclTemplateStatExprMatcher(ExpressionPropMatcher);
		}
		/// <summary>
		/// Takes a single ImportPropMatcher, the same shape as CreateSclTopStatImportMatcher and
		/// CreateSclBlockStatImportMatcher, which construct different MatcherProcessor classes.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTemplateStatImportMatcher(Zenletia.Common.Tools.Matching.IMatcher ImportPropMatcher)
		{
			return new MatcherProcessor.SclTemplateStatImportMatcher(ImportPropMatcher);
		}
		/// <summary>
		/// Wraps a class-template sub-matcher, for example the IMatcher returned by
		/// CreateSclClassTemplateMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassTemplateOptClassTemplateMatcher(Zenletia.Common.Tools.Matching.IMatcher ClassTemplatePropMatcher)
		{
			return new MatcherProcessor.SclClassTemplateOptClassTemplateMatcher(ClassTemplatePropMatcher);
		}
		/// <summary>
		/// ExtendsPropMatcher is an OptionMatcher, while TemplateBodyPropMatcher is a required
		/// IMatcher, for example one built by CreateSclTemplateBodyMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassTemplateOptTemplateBodyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ExtendsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TemplateBodyPropMatcher)
		{
			return new MatcherProcessor.SclClassTemplateOptTemplateBodyMatcher(ExtendsPropMatcher, TemplateBodyPropMatcher);
		}
		/// <summary>
		/// The single sub-matcher can be the IMatcher that CreateSclConstrBlockMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclConstrExprConstrBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher ConstrBlockPropMatcher)
		{
			return new MatcherProcessor.SclConstrExprConstrBlockMatcher(ConstrBlockPropMatcher);
		}
		/// <summary>
		/// The single sub-matcher can be the IMatcher that CreateSclSelfInvocationMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclConstrExprSelfInvocationMatcher(Zenletia.Common.Tools.Matching.IMatcher SelfInvocationPropMatcher)
		{
			return new MatcherProcessor.SclConstrExprSelfInvocationMatcher(SelfInvocationPropMatcher);
		}
		/// <summary>
		/// SemiPropMatcher and BlockStatPropMatcher are both plain IMatchers, so the compiler does
		/// not check their order and callers must follow the parameter list.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSemiBlockStatMatcher(Zenletia.Common.Tools.Matching.IMatcher SemiPropMatcher, Zenletia.Common.Tools.Matching.IMatcher BlockStatPropMatcher)
		{
			return new MatcherProcessor.SclSemiBlockStatMatcher(SemiPropMatcher, BlockStatPropMatcher);
		}
		/// <summary>
		/// The four Dcl wrappers (FunDcl, TypeDcl, ValDcl, VarDcl) each take one sub-matcher. The
		/// inner one can come from CreateSclFunDclMatcher, CreateSclTypeDclMatcher,
		/// CreateSclValDclMatcher or CreateSclVarDclMatcher respectively.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDclFunDclMatcher(Zenletia.Common.Tools.Matching.IMatcher FunDclPropMatcher)
		{
			return new MatcherProcessor.SclDclFunDclMatcher(FunDclPropMatcher);
		}
		/// <summary>
		/// Wraps a type-declaration sub-matcher; CreateSclTypeDclMatcher builds one of the matching
		/// static type.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDclTypeDclMatcher(Zenletia.Common.Tools.Matching.IMatcher TypeDclPropMatcher)
		{
			return new MatcherProcessor.SclDclTypeDclMatcher(TypeDclPropMatcher);
		}
		/// <summary>
		/// Wraps a val-declaration sub-matcher given as a plain IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDclValDclMatcher(Zenletia.Common.Tools.Matching.IMatcher ValDclPropMatcher)
		{
			return new MatcherProcessor.SclDclValDclMatcher(ValDclPropMatcher);
		}
		/// <summary>
		/// Wraps a var-declaration sub-matcher given as a plain IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDclVarDclMatcher(Zenletia.Common.Tools.Matching.IMatcher VarDclPropMatcher)
		{
			return new MatcherProcessor.SclDclVarDclMatcher(VarDclPropMatcher);
		}
		/// <summary>
		/// The Def wrappers mirror the Dcl ones, each taking one IMatcher; here it is the
		/// function-definition sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDefFunDefMatcher(Zenletia.Common.Tools.Matching.IMatcher FunDefPropMatcher)
		{
			return new MatcherProcessor.SclDefFunDefMatcher(FunDefPropMatcher);
		}
		/// <summary>
		/// The inner matcher can come from CreateSclPatVarDefValMatcher or
		/// CreateSclPatVarDefVarMatcher, since both return IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDefPatVarDefMatcher(Zenletia.Common.Tools.Matching.IMatcher PatVarDefPropMatcher)
		{
			return new MatcherProcessor.SclDefPatVarDefMatcher(PatVarDefPropMatcher);
		}
		/// <summary>
		/// The inner matcher can be the result of any of the three CreateSclTmplDef methods further
		/// down.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDefTmplDefMatcher(Zenletia.Common.Tools.Matching.IMatcher TmplDefPropMatcher)
		{
			return new MatcherProcessor.SclDefTmplDefMatcher(TmplDefPropMatcher);
		}
		/// <summary>
		/// Pairs with CreateSclTypeDefMatcher, whose IMatcher result fits this parameter.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDefTypeDefMatcher(Zenletia.Common.Tools.Matching.IMatcher TypeDefPropMatcher)
		{
			return new MatcherProcessor.SclDefTypeDefMatcher(TypeDefPropMatcher);
		}
		/// <summary>
		/// Wraps a constructor-block sub-matcher as a plain IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunDefConstrBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher ConstrBlockPropMatcher)
		{
			return new MatcherProcessor.SclFunDefConstrBlockMatcher(ConstrBlockPropMatcher);
		}
		/// <summary>
		/// The inner matcher can come from either CreateSclConstrExpr method.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunDefConstrExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ConstrExprPropMatcher)
		{
			return new MatcherProcessor.SclFunDefConstrExprMatcher(ConstrExprPropMatcher);
		}
		/// <summary>
		/// FunSigPropMatcher is required and BlockPropMatcher is an OptionMatcher. Compare
		/// CreateSclFunDefExprMatcher, which adds a colon type and a macro slot before a required
		/// expression.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunDefBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher FunSigPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclFunDefBlockMatcher(FunSigPropMatcher, BlockPropMatcher);
		}
		/// <summary>
		/// Forwards three sub-matchers in order: a required parameter clause, an OptionMatcher for
		/// further parameter clauses, and a required FunDefConstrClausePropMatcher. The first and
		/// third are both IMatcher, so swapping them compiles without complaint.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunDefConstrMatcher(Zenletia.Common.Tools.Matching.IMatcher ParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParamClausesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FunDefConstrClausePropMatcher)
		{
			return new MatcherProcessor.SclFunDefConstrMatcher(ParamClausePropMatcher, ParamClausesPropMatcher, FunDefConstrClausePropMatcher);
		}
		/// <summary>
		/// Takes four sub-matchers in order: signature (IMatcher), colon type (OptionMatcher),
		/// macro (OptionMatcher) and expression (IMatcher). The two OptionMatchers sit side by side
		/// and share a type, so exchanging ColonTypePropMatcher and MacroPropMatcher is not caught
		/// by the compiler.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunDefExprMatcher(Zenletia.Common.Tools.Matching.IMatcher FunSigPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MacroPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclFunDefExprMatcher(FunSigPropMatcher, ColonTypePropMatcher, MacroPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// PatDefPropMatcher can be the result of CreateSclPatDefMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPatVarDefValMatcher(Zenletia.Common.Tools.Matching.IMatcher PatDefPropMatcher)
		{
			return new MatcherProcessor.SclPatVarDefValMatcher(PatDefPropMatcher);
		}
		/// <summary>
		/// VarDefPropMatcher can be built with CreateSclVarDefIdsTypeMatcher or
		/// CreateSclVarDefPatDefMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPatVarDefVarMatcher(Zenletia.Common.Tools.Matching.IMatcher VarDefPropMatcher)
		{
			return new MatcherProcessor.SclPatVarDefVarMatcher(VarDefPropMatcher);
		}
		/// <summary>
		/// Has the widest signature here: identifier (IMatcher), type parameter clause
		/// (OptionMatcher), constructor annotations (ISeqMatcher&lt;SclConstrAnnotation&gt;), then
		/// three OptionMatchers for the access modifier, the class parameter clauses and the class
		/// template opt. Those last three share a type, so the compiler does not check their
		/// relative order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassDefMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypeParamClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclConstrAnnotation> ConstrAnnotationsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AccessModifierPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ClassParamClausesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ClassTemplateOptPropMatcher)
		{
			return new MatcherProcessor.SclClassDefMatcher(IdPropMatcher, TypeParamClausePropMatcher, ConstrAnnotationsPropMatcher, AccessModifierPropMatcher, ClassParamClausesPropMatcher, ClassTemplateOptPropMatcher);
		}
		/// <summary>
		/// Takes the constructor sub-matcher, for instance from CreateSclConstrMatcher, and the
		/// with-clause types as ISeqMatcher&lt;SclWithAnnotType&gt;.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassParentsMatcher(Zenletia.Common.Tools.Matching.IMatcher ConstrPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclWithAnnotType> WithAnnotTypesPropMatcher)
		{
			return new MatcherProcessor.SclClassParentsMatcher(ConstrPropMatcher, WithAnnotTypesPropMatcher);
		}
		/// <summary>
		/// Early definitions and template body are OptionMatchers on either side of the required
		/// ClassParentsPropMatcher. CreateSclTraitTemplateMatcher uses the same layout with trait
		/// parents in the middle.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassTemplateMatcher(Zenletia.Common.Tools.Matching.OptionMatcher EarlyDefsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ClassParentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TemplateBodyPropMatcher)
		{
			return new MatcherProcessor.SclClassTemplateMatcher(EarlyDefsPropMatcher, ClassParentsPropMatcher, TemplateBodyPropMatcher);
		}
		/// <summary>
		/// Takes the annotated type as an IMatcher and the arguments as
		/// ISeqMatcher&lt;SclArgumentExprs&gt;, the same shape as CreateSclAnnotationMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclConstrMatcher(Zenletia.Common.Tools.Matching.IMatcher AnnotTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher)
		{
			return new MatcherProcessor.SclConstrMatcher(AnnotTypePropMatcher, ArgumentExprsPropMatcher);
		}
		/// <summary>
		/// The self invocation is a required IMatcher, and the statements that follow come as a
		/// sequence over SclSemiBlockStat.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclConstrBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher SelfInvocationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclSemiBlockStat> BlockStatsPropMatcher)
		{
			return new MatcherProcessor.SclConstrBlockMatcher(SelfInvocationPropMatcher, BlockStatsPropMatcher);
		}
		/// <summary>
		/// Uses the same annotations, modifiers, payload order as the template-statement factories,
		/// with PatVarDefPropMatcher as the payload.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclEarlyDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclModifier> ModifiersPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PatVarDefPropMatcher)
		{
			return new MatcherProcessor.SclEarlyDefMatcher(AnnotationsPropMatcher, ModifiersPropMatcher, PatVarDefPropMatcher);
		}
		/// <summary>
		/// The single parameter is a sequence over SclEarlyDef even though its name is singular.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclEarlyDefsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclEarlyDef> EarlyDefPropMatcher)
		{
			return new MatcherProcessor.SclEarlyDefsMatcher(EarlyDefPropMatcher);
		}
		/// <summary>
		/// Requires the signature and takes an optional colon type. These are the same first two
		/// parameters as CreateSclFunDefExprMatcher, but there is no macro or expression slot.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunDclMatcher(Zenletia.Common.Tools.Matching.IMatcher FunSigPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonTypePropMatcher)
		{
			return new MatcherProcessor.SclFunDclMatcher(FunSigPropMatcher, ColonTypePropMatcher);
		}
		/// <summary>
		/// The identifier is required. The type parameter clause and the parameter clauses are both
		/// OptionMatchers, in that order, and nothing but position tells them apart.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunSigMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FunTypeParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParamClausesPropMatcher)
		{
			return new MatcherProcessor.SclFunSigMatcher(IdPropMatcher, FunTypeParamClausePropMatcher, ParamClausesPropMatcher);
		}
		/// <summary>
		/// Wraps one unit sub-matcher, such as the IMatcher that CreateSclUnitMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclNotebookMatcher(Zenletia.Common.Tools.Matching.IMatcher UnitPropMatcher)
		{
			return new MatcherProcessor.SclNotebookMatcher(UnitPropMatcher);
		}
		/// <summary>
		/// Takes the identifier plus the class template opt as an OptionMatcher, the same pair that
		/// opens and closes CreateSclClassDefMatcher's parameter list.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclObjectDefMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ClassTemplateOptPropMatcher)
		{
			return new MatcherProcessor.SclObjectDefMatcher(IdPropMatcher, ClassTemplateOptPropMatcher);
		}
		/// <summary>
		/// The identifier is required and NewLinePropMatcher is an OptionMatcher, whereas
		/// CreateSclUnitMatcher takes its new lines as ISeqMatcher&lt;SclPunctuator&gt;.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPackageMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NewLinePropMatcher)
		{
			return new MatcherProcessor.SclPackageMatcher(IdPropMatcher, NewLinePropMatcher);
		}
		/// <summary>
		/// Wraps an object-definition sub-matcher, for instance one built by
		/// CreateSclObjectDefMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPackageObjectMatcher(Zenletia.Common.Tools.Matching.IMatcher ObjectDefPropMatcher)
		{
			return new MatcherProcessor.SclPackageObjectMatcher(ObjectDefPropMatcher);
		}
		/// <summary>
		/// Takes the qualified identifier first and the top-statement sequence second, both plain
		/// IMatchers. CreateSclQualIdMatcher and CreateSclTopStatSeqMatcher return values of that
		/// static type.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPackagingMatcher(Zenletia.Common.Tools.Matching.IMatcher QualIdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TopStatSeqPropMatcher)
		{
			return new MatcherProcessor.SclPackagingMatcher(QualIdPropMatcher, TopStatSeqPropMatcher);
		}
		/// <summary>
		/// The left side is a sequence over SclPattern2, the type annotation is an OptionMatcher,
		/// and the right side is a required expression IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPatDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPattern2> Pattern2PropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclPatDefMatcher(Pattern2PropMatcher, ColonTypePropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// Takes only the arguments, as ISeqMatcher&lt;SclArgumentExprs&gt;.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSelfInvocationMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher)
		{
			return new MatcherProcessor.SclSelfInvocationMatcher(ArgumentExprsPropMatcher);
		}
		/// <summary>
		/// Turns a sequence over SclTopStat into one IMatcher, which CreateSclPackagingMatcher
		/// accepts as TopStatSeqPropMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTopStatSeqMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclTopStat> TopStatsPropMatcher)
		{
			return new MatcherProcessor.SclTopStatSeqMatcher(TopStatsPropMatcher);
		}
		/// <summary>
		/// The identifier is required, and the type parameter clause and trait template opt are
		/// OptionMatchers. Unlike CreateSclClassDefMatcher, there are no annotation, access or
		/// parameter-clause slots.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTraitDefMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypeParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TraitTemplateOptPropMatcher)
		{
			return new MatcherProcessor.SclTraitDefMatcher(IdPropMatcher, TypeParamClausePropMatcher, TraitTemplateOptPropMatcher);
		}
		/// <summary>
		/// The trait parents are one sequence over SclAnnotType with no separate constructor slot,
		/// unlike CreateSclClassParentsMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTraitParentsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotType> AnnotTypesPropMatcher)
		{
			return new MatcherProcessor.SclTraitParentsMatcher(AnnotTypesPropMatcher);
		}
		/// <summary>
		/// Uses the same OptionMatcher, IMatcher, OptionMatcher layout as
		/// CreateSclClassTemplateMatcher, with trait parents in the middle.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTraitTemplateMatcher(Zenletia.Common.Tools.Matching.OptionMatcher EarlyDefsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TraitParentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TemplateBodyPropMatcher)
		{
			return new MatcherProcessor.SclTraitTemplateMatcher(EarlyDefsPropMatcher, TraitParentsPropMatcher, TemplateBodyPropMatcher);
		}
		/// <summary>
		/// The identifier is required, followed by three OptionMatchers for the type parameter
		/// clause, the lower type and the upper type, in that order. All three share a static type,
		/// so lower and upper can be swapped without a compile error.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeDclMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypeParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LowerTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UpperTypePropMatcher)
		{
			return new MatcherProcessor.SclTypeDclMatcher(IdPropMatcher, TypeParamClausePropMatcher, LowerTypePropMatcher, UpperTypePropMatcher);
		}
		/// <summary>
		/// Takes the identifier, an optional type parameter clause, then the required right-hand
		/// type as an IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeDefMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypeParamClausePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclTypeDefMatcher(IdPropMatcher, TypeParamClausePropMatcher, TypePropMatcher);
		}
		/// <summary>
		/// Packages come as ISeqMatcher&lt;SclPackage&gt;, new lines as
		/// ISeqMatcher&lt;SclPunctuator&gt; and definitions as one OptionMatcher. The two sequence
		/// parameters differ only in element type.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclUnitMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPackage> PackagesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefinitionsPropMatcher)
		{
			return new MatcherProcessor.SclUnitMatcher(PackagesPropMatcher, NewLinePropMatcher, DefinitionsPropMatcher);
		}
		/// <summary>
		/// IdsPropMatcher is a single IMatcher, for example the result of CreateSclIdsMatcher, and
		/// is followed by the type. The var form below has an identical signature.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclValDclMatcher(Zenletia.Common.Tools.Matching.IMatcher IdsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclValDclMatcher(IdsPropMatcher, TypePropMatcher);
		}
		/// <summary>
		/// Has the same two IMatcher parameters as the val declaration, and only the constructed
		/// class differs, so the compiler does not stop the two factories being mixed up.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclVarDclMatcher(Zenletia.Common.Tools.Matching.IMatcher IdsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclVarDclMatcher(IdsPropMatcher, TypePropMatcher);
		}
		/// <summary>
		/// Takes one annotated-type sub-matcher, such as one from CreateSclAnnotTypeMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclWithAnnotTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher AnnotTypePropMatcher)
		{
			return new MatcherProcessor.SclWithAnnotTypeMatcher(AnnotTypePropMatcher);
		}
		/// <summary>
		/// CasePropMatcher is an OptionMatcher and comes before the required class-definition
		/// sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTmplDefClassDefMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CasePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ClassDefPropMatcher)
		{
			return new MatcherProcessor.SclTmplDefClassDefMatcher(CasePropMatcher, ClassDefPropMatcher);
		}
		/// <summary>
		/// Has the same case slot in front of the object-definition sub-matcher as the class
		/// variant above.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTmplDefObjectDefMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CasePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ObjectDefPropMatcher)
		{
			return new MatcherProcessor.SclTmplDefObjectDefMatcher(CasePropMatcher, ObjectDefPropMatcher);
		}
		/// <summary>
		/// There is no case slot here; only the trait-definition sub-matcher is taken.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTmplDefTraitDefMatcher(Zenletia.Common.Tools.Matching.IMatcher TraitDefPropMatcher)
		{
			return new MatcherProcessor.SclTmplDefTraitDefMatcher(TraitDefPropMatcher);
		}
		/// <summary>
		/// Has no parameters, so the constructed matcher receives nothing from the caller.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTopStatCommentMatcher()
		{
			return new MatcherProcessor.SclTopStatCommentMatcher();
		}
		/// <summary>
		/// Takes one ImportPropMatcher. For example,
		/// CreateSclTopStatImportMatcher(CreateSclImportMatcher(exprs)) nests an import matcher
		/// whose ImportExprsPropMatcher is exprs.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTopStatImportMatcher(Zenletia.Common.Tools.Matching.IMatcher ImportPropMatcher)
		{
			return new MatcherProcessor.SclTopStatImportMatcher(ImportPropMatcher);
		}
		/// <summary>
		/// Wraps a matcher such as the one CreateSclPackageObjectMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTopStatPackageObjectMatcher(Zenletia.Common.Tools.Matching.IMatcher PackageObjectPropMatcher)
		{
			return new MatcherProcessor.SclTopStatPackageObjectMatcher(PackageObjectPropMatcher);
		}
		/// <summary>
		/// Wraps a matcher such as the one CreateSclPackagingMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTopStatPackagingMatcher(Zenletia.Common.Tools.Matching.IMatcher PackagingPropMatcher)
		{
			return new MatcherProcessor.SclTopStatPackagingMatcher(PackagingPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclTemplateStat, the same parameter type as the second parameter
		/// of CreateSclTemplateBodyMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTopStatScriptMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclTemplateStat> TemplateStatsPropMatcher)
		{
			return new MatcherProcessor.SclTopStatScriptMatcher(TemplateStatsPropMatcher);
		}
		/// <summary>
		/// Takes annotations, modifiers, then the template definition. The first parameter is named
		/// AnnotationPropMatcher here, and like AnnotationsPropMatcher elsewhere it goes in as the
		/// first constructor argument.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTopStatTmplDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclModifier> ModifiersPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TmplDefPropMatcher)
		{
			return new MatcherProcessor.SclTopStatTmplDefMatcher(AnnotationPropMatcher, ModifiersPropMatcher, TmplDefPropMatcher);
		}
		/// <summary>
		/// Trait counterpart of CreateSclClassTemplateOptTemplateBodyMatcher, with the same
		/// OptionMatcher then IMatcher parameters.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTraitTemplateOptTemplateBodyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ExtendsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TemplateBodyPropMatcher)
		{
			return new MatcherProcessor.SclTraitTemplateOptTemplateBodyMatcher(ExtendsPropMatcher, TemplateBodyPropMatcher);
		}
		/// <summary>
		/// Trait counterpart of CreateSclClassTemplateOptClassTemplateMatcher, wrapping a
		/// trait-template sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTraitTemplateOptTraitTemplateMatcher(Zenletia.Common.Tools.Matching.IMatcher TraitTemplatePropMatcher)
		{
			return new MatcherProcessor.SclTraitTemplateOptTraitTemplateMatcher(TraitTemplatePropMatcher);
		}
		/// <summary>
		/// Takes identifiers and a type, both plain IMatchers, the same signature as
		/// CreateSclValDclMatcher and CreateSclVarDclMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclVarDefIdsTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher IdsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclVarDefIdsTypeMatcher(IdsPropMatcher, TypePropMatcher);
		}
		/// <summary>
		/// The inner matcher can come from CreateSclPatDefMatcher, for instance.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclVarDefPatDefMatcher(Zenletia.Common.Tools.Matching.IMatcher PatDefPropMatcher)
		{
			return new MatcherProcessor.SclVarDefPatDefMatcher(PatDefPropMatcher);
		}
		/// <summary>
		/// Wraps one block-expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclArgumentExprsBlockExprMatcher(Zenletia.Common.Tools.Matching.IMatcher BlockExprPropMatcher)
		{
			return new MatcherProcessor.SclArgumentExprsBlockExprMatcher(BlockExprPropMatcher);
		}
		/// <summary>
		/// ExprsPropMatcher comes first as an OptionMatcher, and PostfixExprPropMatcher second as a
		/// required IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclArgumentExprsPostfixExprMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ExprsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher PostfixExprPropMatcher)
		{
			return new MatcherProcessor.SclArgumentExprsPostfixExprMatcher(ExprsPropMatcher, PostfixExprPropMatcher);
		}
		/// <summary>
		/// Takes three OptionMatchers in a row: new line, expressions, second new line. Since their
		/// static types are identical, the order of the three arguments rests entirely on the
		/// caller.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBraceArgumentExprsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NewLinePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExprsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NewLine2PropMatcher)
		{
			return new MatcherProcessor.SclBraceArgumentExprsMatcher(NewLinePropMatcher, ExprsPropMatcher, NewLine2PropMatcher);
		}
		/// <summary>
		/// The parameter is a single IMatcher, while CreateSclExprsMatcher takes
		/// ISeqMatcher&lt;SclExpr&gt; and returns an IMatcher that fits here.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExprsCommaMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprsPropMatcher)
		{
			return new MatcherProcessor.SclExprsCommaMatcher(ExprsPropMatcher);
		}
		/// <summary>
		/// The expressions slot is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParArgumentExprsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ExprsPropMatcher)
		{
			return new MatcherProcessor.SclParArgumentExprsMatcher(ExprsPropMatcher);
		}
		/// <summary>
		/// The annotations come as a sequence over SclAnnotation.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAscriptionAnnotationMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher)
		{
			return new MatcherProcessor.SclAscriptionAnnotationMatcher(AnnotationsPropMatcher);
		}
		/// <summary>
		/// Takes one infix-type sub-matcher, such as the IMatcher that CreateSclInfixTypeMatcher
		/// returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAscriptionInfixTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher InfixTypePropMatcher)
		{
			return new MatcherProcessor.SclAscriptionInfixTypeMatcher(InfixTypePropMatcher);
		}
		/// <summary>
		/// The underscore-asterisk ascription has no parameters.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAscriptionUnderscoreAsteriskMatcher()
		{
			return new MatcherProcessor.SclAscriptionUnderscoreAsteriskMatcher();
		}
		/// <summary>
		/// Takes four sub-matchers in order: left operand, identifier, type arguments, right
		/// operand. Left, identifier and right are all IMatcher, so only position decides which is
		/// which, and the TypeArgs OptionMatcher sits between identifier and right.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBinaryIdentExprMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypeArgsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.SclBinaryIdentExprMatcher(LeftPropMatcher, IdentPropMatcher, TypeArgsPropMatcher, RightPropMatcher);
		}
		/// <summary>
		/// The block here is an OptionMatcher, whereas the lambda variant below takes its block as
		/// a required IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockExprBlockMatcher(Zenletia.Common.Tools.Matching.OptionMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclBlockExprBlockMatcher(BlockPropMatcher);
		}
		/// <summary>
		/// BlockPropMatcher is a plain IMatcher in this variant.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockExprBlockForLambdaMatcher(Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclBlockExprBlockForLambdaMatcher(BlockPropMatcher);
		}
		/// <summary>
		/// The single IMatcher can be built by CreateSclCaseClausesMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockExprCaseClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher CaseClausesPropMatcher)
		{
			return new MatcherProcessor.SclBlockExprCaseClauseMatcher(CaseClausesPropMatcher);
		}
		/// <summary>
		/// Takes annotations as a sequence, ImplicitOrLazyPropMatcher as an OptionMatcher, then the
		/// definition.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockStatDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ImplicitOrLazyPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DefPropMatcher)
		{
			return new MatcherProcessor.SclBlockStatDefMatcher(AnnotationsPropMatcher, ImplicitOrLazyPropMatcher, DefPropMatcher);
		}
		/// <summary>
		/// Takes one expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockStatExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclBlockStatExpr1Matcher(ExprPropMatcher);
		}
		/// <summary>
		/// Has the same single ImportPropMatcher shape as the template and top-level import
		/// factories.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockStatImportMatcher(Zenletia.Common.Tools.Matching.IMatcher ImportPropMatcher)
		{
			return new MatcherProcessor.SclBlockStatImportMatcher(ImportPropMatcher);
		}
		/// <summary>
		/// The modifier sequence is typed over SclModifierLocal rather than the SclModifier used by
		/// the template-statement and top-level factories.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockStatTmplDefMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclModifierLocal> LocalModifiersPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TmplDefPropMatcher)
		{
			return new MatcherProcessor.SclBlockStatTmplDefMatcher(AnnotationsPropMatcher, LocalModifiersPropMatcher, TmplDefPropMatcher);
		}
		/// <summary>
		/// The identifier is an IMatcher and the tails are a sequence over SclDotIdTailExpr.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDotIdTailMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclDotIdTailExpr> TailsPropMatcher)
		{
			return new MatcherProcessor.SclDotIdTailMatcher(IdPropMatcher, TailsPropMatcher);
		}
		/// <summary>
		/// Wraps one ArgumentsPropMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDotIdTailExprArgumentExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher)
		{
			return new MatcherProcessor.SclDotIdTailExprArgumentExprMatcher(ArgumentsPropMatcher);
		}
		/// <summary>
		/// Takes the new lines as ISeqMatcher&lt;SclPunctuator&gt; first and the identifier second.
		/// CreateSclTailExprDotIdMatcher has the same signature.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDotIdTailExprDotIdMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinePropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclDotIdTailExprDotIdMatcher(NewLinePropMatcher, IdPropMatcher);
		}
		/// <summary>
		/// Takes the enumerators sub-matcher, which CreateSclEnumeratorsMatcher can build.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclEnumeratorClauseBraceMatcher(Zenletia.Common.Tools.Matching.IMatcher EnumeratorsPropMatcher)
		{
			return new MatcherProcessor.SclEnumeratorClauseBraceMatcher(EnumeratorsPropMatcher);
		}
		/// <summary>
		/// Has the same single parameter as the braced form, and only the constructed class
		/// differs.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclEnumeratorClauseParMatcher(Zenletia.Common.Tools.Matching.IMatcher EnumeratorsPropMatcher)
		{
			return new MatcherProcessor.SclEnumeratorClauseParMatcher(EnumeratorsPropMatcher);
		}
		/// <summary>
		/// Takes the enumerator clause (IMatcher), yield (OptionMatcher) and body expression
		/// (IMatcher), in that order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclForExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher EnumeratorClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher YieldPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclForExpr1Matcher(EnumeratorClausePropMatcher, YieldPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// SemiPropMatcher and ExprPropMatcher are both required IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclElseClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher SemiPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclElseClauseMatcher(SemiPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// The condition and then-branch are IMatchers, the else part is an OptionMatcher, and the
		/// trailing tails are a sequence over SclTailExpr.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclIfExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher ConditionExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ThenExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ElsePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclTailExpr> TailExprsPropMatcher)
		{
			return new MatcherProcessor.SclIfExpr1Matcher(ConditionExprPropMatcher, ThenExprPropMatcher, ElsePropMatcher, TailExprsPropMatcher);
		}
		/// <summary>
		/// Takes two IMatchers, the postfix expression then the ascription, forwarded in that
		/// order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExpr1PostfixAscriptionMatcher(Zenletia.Common.Tools.Matching.IMatcher PostfixExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AscriptionPropMatcher)
		{
			return new MatcherProcessor.SclExpr1PostfixAscriptionMatcher(PostfixExprPropMatcher, AscriptionPropMatcher);
		}
		/// <summary>
		/// Takes one postfix-expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExpr1PostfixExprMatcher(Zenletia.Common.Tools.Matching.IMatcher PostfixExprPropMatcher)
		{
			return new MatcherProcessor.SclExpr1PostfixExprMatcher(PostfixExprPropMatcher);
		}
		/// <summary>
		/// The second argument can come from CreateSclCaseClausesMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExpr1PostfixMatchMatcher(Zenletia.Common.Tools.Matching.IMatcher PostfixExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CaseClausesPropMatcher)
		{
			return new MatcherProcessor.SclExpr1PostfixMatchMatcher(PostfixExprPropMatcher, CaseClausesPropMatcher);
		}
		/// <summary>
		/// Takes a simple expression, parenthesized argument expressions, then the assigned
		/// expression. All three are plain IMatchers whose order only the parameter list fixes.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclArgAssignExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher SimpleExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ParArgExprsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclArgAssignExpr1Matcher(SimpleExprPropMatcher, ParArgExprsPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// Takes the body, the separator, then the condition. The condition is last here, while
		/// CreateSclWhileExpr1Matcher takes its condition first, so the two factories do not share
		/// an argument order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclDoExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SemiPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConditionExprPropMatcher)
		{
			return new MatcherProcessor.SclDoExpr1Matcher(ExprPropMatcher, SemiPropMatcher, ConditionExprPropMatcher);
		}
		/// <summary>
		/// SimpleExprPropMatcher is an OptionMatcher in front, followed by the identifier and the
		/// assigned expression as IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclIdAssignExpr1Matcher(Zenletia.Common.Tools.Matching.OptionMatcher SimpleExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclIdAssignExpr1Matcher(SimpleExprPropMatcher, IdPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// The value is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclReturnExpr1Matcher(Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclReturnExpr1Matcher(ExprPropMatcher);
		}
		/// <summary>
		/// The expression is a required IMatcher, unlike the OptionMatcher taken by the return
		/// factory.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclThrowExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclThrowExpr1Matcher(ExprPropMatcher);
		}
		/// <summary>
		/// Takes the condition first and the body second.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclWhileExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher ConditionExprPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclWhileExpr1Matcher(ConditionExprPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// Has the same single-IMatcher shape as CreateSclBlockExprCaseClauseMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclCatchClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher CaseClausesPropMatcher)
		{
			return new MatcherProcessor.SclCatchClauseMatcher(CaseClausesPropMatcher);
		}
		/// <summary>
		/// Wraps one expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFinallyClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclFinallyClauseMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// The try clause is required, and the catch and finally clauses are two OptionMatchers.
		/// Catch comes before finally and both share a type.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTryExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher TryClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CatchClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FinallyClausePropMatcher)
		{
			return new MatcherProcessor.SclTryExpr1Matcher(TryClausePropMatcher, CatchClausePropMatcher, FinallyClausePropMatcher);
		}
		/// <summary>
		/// The block is a plain IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTryClauseBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclTryClauseBlockMatcher(BlockPropMatcher);
		}
		/// <summary>
		/// Wraps one expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTryClauseExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclTryClauseExprMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Takes bindings (IMatcher), new lines (sequence over SclPunctuator) and the body
		/// expression (IMatcher).
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExprLambdaBindingsMatcher(Zenletia.Common.Tools.Matching.IMatcher BindingsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclExprLambdaBindingsMatcher(BindingsPropMatcher, NewLinesPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// Takes five sub-matchers in order: implicit (OptionMatcher), identifier, colon type
		/// (OptionMatcher), new lines (ISeqMatcher&lt;SclPunctuator&gt;) and body. The last two
		/// match the parameters of the underscore and Expr1 variants below.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExprLambdaIdMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ImplicitPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclExprLambdaIdMatcher(ImplicitPropMatcher, IdPropMatcher, ColonTypePropMatcher, NewLinesPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// Keeps only the new-line sequence and body of the identifier form.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExprLambdaUnderscoreMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclExprLambdaUnderscoreMatcher(NewLinesPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// Has the same two-parameter signature as the underscore lambda, and only the constructed
		/// class differs.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExprExpr1Matcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclExprExpr1Matcher(NewLinesPropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// SemiPropMatcher is an OptionMatcher here, while CreateSclGeneratorPattern1Matcher takes
		/// its SemiPropMatcher as a required IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclGeneratorGuardMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SemiPropMatcher, Zenletia.Common.Tools.Matching.IMatcher GuardPropMatcher)
		{
			return new MatcherProcessor.SclGeneratorGuardMatcher(SemiPropMatcher, GuardPropMatcher);
		}
		/// <summary>
		/// Takes the separator, pattern and expression, all plain IMatchers, in that order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclGeneratorPattern1Matcher(Zenletia.Common.Tools.Matching.IMatcher SemiPropMatcher, Zenletia.Common.Tools.Matching.IMatcher Pattern1PropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclGeneratorPattern1Matcher(SemiPropMatcher, Pattern1PropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// The four unary factories (bit-not, negative, not, positive) share one ExprPropMatcher
		/// parameter, and only the MatcherProcessor class they construct tells them apart.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBitNotMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclBitNotMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Has the same single-parameter shape as the bit-not factory.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclNegativeMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclNegativeMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Has the same single-parameter shape as the bit-not factory.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclNotMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclNotMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Has the same single-parameter shape as the bit-not factory.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPositiveMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclPositiveMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Takes one sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPrefixSimpleExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclPrefixSimpleExprMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Takes the identifier and the type pattern, both IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPattern1IdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePatPropMatcher)
		{
			return new MatcherProcessor.SclPattern1IdMatcher(IdPropMatcher, TypePatPropMatcher);
		}
		/// <summary>
		/// Wraps a sub-matcher such as one from CreateSclPattern2IdMatcher or
		/// CreateSclPattern2Pattern3Matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPattern1Pattern2Matcher(Zenletia.Common.Tools.Matching.IMatcher Pattern2PropMatcher)
		{
			return new MatcherProcessor.SclPattern1Pattern2Matcher(Pattern2PropMatcher);
		}
		/// <summary>
		/// Keeps the type pattern but has no identifier slot.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPattern1UnderscoreMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePatPropMatcher)
		{
			return new MatcherProcessor.SclPattern1UnderscoreMatcher(TypePatPropMatcher);
		}
		/// <summary>
		/// The identifier is required, followed by two OptionMatchers: At, then Pattern3.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPattern2IdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AtPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher Pattern3PropMatcher)
		{
			return new MatcherProcessor.SclPattern2IdMatcher(IdPropMatcher, AtPropMatcher, Pattern3PropMatcher);
		}
		/// <summary>
		/// Wraps a sub-matcher such as the one from CreateSclPattern3Matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPattern2Pattern3Matcher(Zenletia.Common.Tools.Matching.IMatcher Pattern3PropMatcher)
		{
			return new MatcherProcessor.SclPattern2Pattern3Matcher(Pattern3PropMatcher);
		}
		/// <summary>
		/// Takes two IMatchers, identifier then simple pattern. The sequence in
		/// CreateSclPattern3Matcher is typed over SclIdSimplePattern.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclIdSimplePatternMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SimplePatternPropMatcher)
		{
			return new MatcherProcessor.SclIdSimplePatternMatcher(IdPropMatcher, SimplePatternPropMatcher);
		}
		/// <summary>
		/// Takes the leading simple pattern as an IMatcher plus a sequence over SclIdSimplePattern.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPattern3Matcher(Zenletia.Common.Tools.Matching.IMatcher SimplePatternPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclIdSimplePattern> SimplePatternSeqPropMatcher)
		{
			return new MatcherProcessor.SclPattern3Matcher(SimplePatternPropMatcher, SimplePatternSeqPropMatcher);
		}
		/// <summary>
		/// Takes a required pattern and a following comma-patterns OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPatternsPatternMatcher(Zenletia.Common.Tools.Matching.IMatcher PatternPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPatternsPropMatcher)
		{
			return new MatcherProcessor.SclPatternsPatternMatcher(PatternPropMatcher, CommaPatternsPropMatcher);
		}
		/// <summary>
		/// Has no parameters.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPatternsWildcardMatcher()
		{
			return new MatcherProcessor.SclPatternsWildcardMatcher();
		}
		/// <summary>
		/// Wraps a patterns sub-matcher given as a plain IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclCommaPatternsMatcher(Zenletia.Common.Tools.Matching.IMatcher PatternsPropMatcher)
		{
			return new MatcherProcessor.SclCommaPatternsMatcher(PatternsPropMatcher);
		}
		/// <summary>
		/// Holds only the identifier sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclIdAtMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclIdAtMatcher(IdPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclPattern1.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPatternMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPattern1> PatternSeqPropMatcher)
		{
			return new MatcherProcessor.SclPatternMatcher(PatternSeqPropMatcher);
		}
		/// <summary>
		/// The parameter is a single IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPatternsCommaMatcher(Zenletia.Common.Tools.Matching.IMatcher PatternsPropMatcher)
		{
			return new MatcherProcessor.SclPatternsCommaMatcher(PatternsPropMatcher);
		}
		/// <summary>
		/// Wraps one literal sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimplePatternLiteralMatcher(Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
		{
			return new MatcherProcessor.SclSimplePatternLiteralMatcher(LiteralPropMatcher);
		}
		/// <summary>
		/// The patterns slot is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimplePatternPatternsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PatternsPropMatcher)
		{
			return new MatcherProcessor.SclSimplePatternPatternsMatcher(PatternsPropMatcher);
		}
		/// <summary>
		/// Takes the stable identifier alone.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimplePatternStableIdMatcher(Zenletia.Common.Tools.Matching.IMatcher StableIdPropMatcher)
		{
			return new MatcherProcessor.SclSimplePatternStableIdMatcher(StableIdPropMatcher);
		}
		/// <summary>
		/// Takes the stable identifier plus a patterns slot as an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimplePatternStableIdPatternsMatcher(Zenletia.Common.Tools.Matching.IMatcher StableIdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PatternsPropMatcher)
		{
			return new MatcherProcessor.SclSimplePatternStableIdPatternsMatcher(StableIdPropMatcher, PatternsPropMatcher);
		}
		/// <summary>
		/// Takes the stable identifier, then PatternsCommaPropMatcher and IdAtPropMatcher as
		/// OptionMatchers in that order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimplePatternStableIdPatternsWildcardMatcher(Zenletia.Common.Tools.Matching.IMatcher StableIdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PatternsCommaPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IdAtPropMatcher)
		{
			return new MatcherProcessor.SclSimplePatternStableIdPatternsWildcardMatcher(StableIdPropMatcher, PatternsCommaPropMatcher, IdAtPropMatcher);
		}
		/// <summary>
		/// Has no parameters.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimplePatternUnderscoreMatcher()
		{
			return new MatcherProcessor.SclSimplePatternUnderscoreMatcher();
		}
		/// <summary>
		/// Takes bindings and block, both IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclResultExprBlockBindingsMatcher(Zenletia.Common.Tools.Matching.IMatcher BindingsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclResultExprBlockBindingsMatcher(BindingsPropMatcher, BlockPropMatcher);
		}
		/// <summary>
		/// Takes implicit (OptionMatcher), identifier, compound type and block, the last three
		/// being IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclResultExprBlockCompoundTypeIdMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ImplicitPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CompoundTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclResultExprBlockCompoundTypeIdMatcher(ImplicitPropMatcher, IdPropMatcher, CompoundTypePropMatcher, BlockPropMatcher);
		}
		/// <summary>
		/// Drops the implicit and identifier slots of the previous variant, leaving compound type
		/// then block.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclResultExprBlockCompoundTypeUnderscoreMatcher(Zenletia.Common.Tools.Matching.IMatcher CompoundTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclResultExprBlockCompoundTypeUnderscoreMatcher(CompoundTypePropMatcher, BlockPropMatcher);
		}
		/// <summary>
		/// Takes one Expr1 sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclResultExprExpr1Matcher(Zenletia.Common.Tools.Matching.IMatcher Expr1PropMatcher)
		{
			return new MatcherProcessor.SclResultExprExpr1Matcher(Expr1PropMatcher);
		}
		/// <summary>
		/// The statements are a sequence over SclBlockStat and the result is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclBlockMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclBlockStat> StatsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ResultPropMatcher)
		{
			return new MatcherProcessor.SclBlockMatcher(StatsPropMatcher, ResultPropMatcher);
		}
		/// <summary>
		/// The pattern is required, and guard and block are both OptionMatchers, guard first.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclCaseClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher PatternPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher GuardPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclCaseClauseMatcher(PatternPropMatcher, GuardPropMatcher, BlockPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclCaseClause. The IMatcher it returns fits the case-clause
		/// parameters of the match, catch and block-expression factories.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclCaseClausesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclCaseClause> CaseClausesPropMatcher)
		{
			return new MatcherProcessor.SclCaseClausesMatcher(CaseClausesPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclGenerator.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclEnumeratorsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclGenerator> GeneratorsPropMatcher)
		{
			return new MatcherProcessor.SclEnumeratorsMatcher(GeneratorsPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclExpr.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExprsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclExpr> ExprsPropMatcher)
		{
			return new MatcherProcessor.SclExprsMatcher(ExprsPropMatcher);
		}
		/// <summary>
		/// Takes the pattern and expression as IMatchers, then a sequence over SclGeneratorClause.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclGeneratorMatcher(Zenletia.Common.Tools.Matching.IMatcher Pattern1PropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclGeneratorClause> GeneratorClausePropMatcher)
		{
			return new MatcherProcessor.SclGeneratorMatcher(Pattern1PropMatcher, ExprPropMatcher, GeneratorClausePropMatcher);
		}
		/// <summary>
		/// Wraps one postfix-expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclGuardMatcher(Zenletia.Common.Tools.Matching.IMatcher PostfixExprPropMatcher)
		{
			return new MatcherProcessor.SclGuardMatcher(PostfixExprPropMatcher);
		}
		/// <summary>
		/// The infix expression is required and the trailing identifier is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPostfixExprMatcher(Zenletia.Common.Tools.Matching.IMatcher InfixExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclPostfixExprMatcher(InfixExprPropMatcher, IdPropMatcher);
		}
		/// <summary>
		/// Takes one sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleExprDotMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclSimpleExprDotMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Takes the call itself and a sequence over SclTailExpr, the same shape as
		/// CreateSclSimpleExprMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclCallFunctionExprMatcher(Zenletia.Common.Tools.Matching.IMatcher CallFunctionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclTailExpr> TailExprPropMatcher)
		{
			return new MatcherProcessor.SclCallFunctionExprMatcher(CallFunctionPropMatcher, TailExprPropMatcher);
		}
		/// <summary>
		/// Takes the single expression first and the tails second.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleExprMatcher(Zenletia.Common.Tools.Matching.IMatcher SingleExprPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclTailExpr> TailExprPropMatcher)
		{
			return new MatcherProcessor.SclSimpleExprMatcher(SingleExprPropMatcher, TailExprPropMatcher);
		}
		/// <summary>
		/// Takes one block-expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprBlockExprMatcher(Zenletia.Common.Tools.Matching.IMatcher BlockExprPropMatcher)
		{
			return new MatcherProcessor.SclSingleExprBlockExprMatcher(BlockExprPropMatcher);
		}
		/// <summary>
		/// The inner matcher can be any of the three CreateSclExprLambda results.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprBraceExprLambdaMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprLambdaPropMatcher)
		{
			return new MatcherProcessor.SclSingleExprBraceExprLambdaMatcher(ExprLambdaPropMatcher);
		}
		/// <summary>
		/// Holds the value sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprLiteralMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
		{
			return new MatcherProcessor.SclSingleExprLiteralMatcher(ValuePropMatcher);
		}
		/// <summary>
		/// The expressions slot is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprParExprsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ExprsPropMatcher)
		{
			return new MatcherProcessor.SclSingleExprParExprsMatcher(ExprsPropMatcher);
		}
		/// <summary>
		/// Wraps a path sub-matcher, such as the one CreateSclPathMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprPathMatcher(Zenletia.Common.Tools.Matching.IMatcher PathPropMatcher)
		{
			return new MatcherProcessor.SclSingleExprPathMatcher(PathPropMatcher);
		}
		/// <summary>
		/// Has no parameters.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprUnderscoreMatcher()
		{
			return new MatcherProcessor.SclSingleExprUnderscoreMatcher();
		}
		/// <summary>
		/// Holds one SQL-unit sub-matcher; no method in this class builds a matcher for that unit.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleSqlExprMatcher(Zenletia.Common.Tools.Matching.IMatcher SqlUnitPropMatcher)
		{
			return new MatcherProcessor.SclSingleSqlExprMatcher(SqlUnitPropMatcher);
		}
		/// <summary>
		/// Has no parameters, unlike the two New variants below.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprNewMatcher()
		{
			return new MatcherProcessor.SclSingleExprNewMatcher();
		}
		/// <summary>
		/// Takes one class-template sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprNewClassTemplateMatcher(Zenletia.Common.Tools.Matching.IMatcher ClassTemplatePropMatcher)
		{
			return new MatcherProcessor.SclSingleExprNewClassTemplateMatcher(ClassTemplatePropMatcher);
		}
		/// <summary>
		/// Takes a template-body sub-matcher, such as the one CreateSclTemplateBodyMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSingleExprNewTemplateBodyMatcher(Zenletia.Common.Tools.Matching.IMatcher TemplateBodyPropMatcher)
		{
			return new MatcherProcessor.SclSingleExprNewTemplateBodyMatcher(TemplateBodyPropMatcher);
		}
		/// <summary>
		/// Takes dot (OptionMatcher), new lines (sequence over SclPunctuator), identifier
		/// (IMatcher), type arguments (OptionMatcher) and arguments (sequence over
		/// SclArgumentExprs), forwarded in that order.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTailCallFunctionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DotPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypeArgsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclArgumentExprs> ArgumentsPropMatcher)
		{
			return new MatcherProcessor.SclTailCallFunctionMatcher(DotPropMatcher, NewLinesPropMatcher, IdPropMatcher, TypeArgsPropMatcher, ArgumentsPropMatcher);
		}
		/// <summary>
		/// Wraps one arguments sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTailExprArgumentExprsMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher)
		{
			return new MatcherProcessor.SclTailExprArgumentExprsMatcher(ArgumentsPropMatcher);
		}
		/// <summary>
		/// Has the same signature as CreateSclDotIdTailExprDotIdMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTailExprDotIdMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPunctuator> NewLinePropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclTailExprDotIdMatcher(NewLinePropMatcher, IdPropMatcher);
		}
		/// <summary>
		/// Wraps one type-arguments sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTailExprTypeArgsMatcher(Zenletia.Common.Tools.Matching.IMatcher TypeArgsPropMatcher)
		{
			return new MatcherProcessor.SclTailExprTypeArgsMatcher(TypeArgsPropMatcher);
		}
		/// <summary>
		/// Has no parameters.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTailExprUnderscoreMatcher()
		{
			return new MatcherProcessor.SclTailExprUnderscoreMatcher();
		}
		/// <summary>
		/// Wraps one block sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclInterpolatedBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher BlockPropMatcher)
		{
			return new MatcherProcessor.SclInterpolatedBlockMatcher(BlockPropMatcher);
		}
		/// <summary>
		/// Takes the string-text sub-matcher first and the identifier second, both IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclInterpolatedIdMatcher(Zenletia.Common.Tools.Matching.IMatcher IPStringTextPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclInterpolatedIdMatcher(IPStringTextPropMatcher, IdPropMatcher);
		}
		/// <summary>
		/// Wraps one literal-value sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclInterpolatedStringMatcher(Zenletia.Common.Tools.Matching.IMatcher LiteralValuePropMatcher)
		{
			return new MatcherProcessor.SclInterpolatedStringMatcher(LiteralValuePropMatcher);
		}
		/// <summary>
		/// Takes the string sub-matcher and a sequence over SclInterpolationItem.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclInterpolationMatcher(Zenletia.Common.Tools.Matching.IMatcher IPStringPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclInterpolationItem> InterpolationItemsPropMatcher)
		{
			return new MatcherProcessor.SclInterpolationMatcher(IPStringPropMatcher, InterpolationItemsPropMatcher);
		}
		/// <summary>
		/// Takes one identifier sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPath1IdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclPath1IdMatcher(IdPropMatcher);
		}
		/// <summary>
		/// The class qualifier is an OptionMatcher and the identifier is required.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPath1SuperIdMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ClassQualifierPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclPath1SuperIdMatcher(ClassQualifierPropMatcher, IdPropMatcher);
		}
		/// <summary>
		/// Has no parameters.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPath1ThisMatcher()
		{
			return new MatcherProcessor.SclPath1ThisMatcher();
		}
		/// <summary>
		/// Takes a sequence over SclPath1, the same parameter type as CreateSclStableIdMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclPathMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPath1> PathsPropMatcher)
		{
			return new MatcherProcessor.SclPathMatcher(PathsPropMatcher);
		}
		/// <summary>
		/// Takes one identifier sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassQualifierMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclClassQualifierMatcher(IdPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclIdent. CreateSclQualIdMatcher has the identical signature, so
		/// only the method called decides which class is built.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclIdsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclIdent> IdsPropMatcher)
		{
			return new MatcherProcessor.SclIdsMatcher(IdsPropMatcher);
		}
		/// <summary>
		/// Has the same signature as CreateSclIdsMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclQualIdMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclIdent> IdsPropMatcher)
		{
			return new MatcherProcessor.SclQualIdMatcher(IdsPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclPath1, matching the signature of CreateSclPathMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclStableIdMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclPath1> PathsPropMatcher)
		{
			return new MatcherProcessor.SclStableIdMatcher(PathsPropMatcher);
		}
		/// <summary>
		/// Takes annotation and modifier sequences, ValOrVar as an OptionMatcher, identifier and
		/// parameter type as IMatchers, and AssignExprPropMatcher as an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassParamMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclModifier> ModifierPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValOrVarPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ParamTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AssignExprPropMatcher)
		{
			return new MatcherProcessor.SclClassParamMatcher(AnnotationPropMatcher, ModifierPropMatcher, ValOrVarPropMatcher, IdPropMatcher, ParamTypePropMatcher, AssignExprPropMatcher);
		}
		/// <summary>
		/// The parameters slot is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassParamClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ClassParamsPropMatcher)
		{
			return new MatcherProcessor.SclClassParamClauseMatcher(ClassParamsPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclClassParamClause, then the implicit parameters as an
		/// OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassParamClausesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclClassParamClause> ClassParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ImplicitClassParamsPropMatcher)
		{
			return new MatcherProcessor.SclClassParamClausesMatcher(ClassParamClausePropMatcher, ImplicitClassParamsPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclClassParam, then an OptionMatcher for the new line.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclClassParamsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclClassParam> ClassParamSeqPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NewLinePropMatcher)
		{
			return new MatcherProcessor.SclClassParamsMatcher(ClassParamSeqPropMatcher, NewLinePropMatcher);
		}
		/// <summary>
		/// Wraps a class-params sub-matcher as a plain IMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImplicitClassParamsMatcher(Zenletia.Common.Tools.Matching.IMatcher ClassParamsPropMatcher)
		{
			return new MatcherProcessor.SclImplicitClassParamsMatcher(ClassParamsPropMatcher);
		}
		/// <summary>
		/// Takes annotated types as a sequence plus the refinement as an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclCompoundTypeAnnotTypeMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotType> AnnotTypesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefinementPropMatcher)
		{
			return new MatcherProcessor.SclCompoundTypeAnnotTypeMatcher(AnnotTypesPropMatcher, RefinementPropMatcher);
		}
		/// <summary>
		/// The refinement here is a required IMatcher, not an OptionMatcher as in the previous
		/// variant.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclCompoundTypeRefinementMatcher(Zenletia.Common.Tools.Matching.IMatcher RefinementPropMatcher)
		{
			return new MatcherProcessor.SclCompoundTypeRefinementMatcher(RefinementPropMatcher);
		}
		/// <summary>
		/// Takes one type-declaration sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExistentialDclTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypeDclPropMatcher)
		{
			return new MatcherProcessor.SclExistentialDclTypeMatcher(TypeDclPropMatcher);
		}
		/// <summary>
		/// Takes one val-declaration sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExistentialDclValMatcher(Zenletia.Common.Tools.Matching.IMatcher ValDclPropMatcher)
		{
			return new MatcherProcessor.SclExistentialDclValMatcher(ValDclPropMatcher);
		}
		/// <summary>
		/// Takes one infix-type sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunctionArgTypesInfixTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher InfixTypePropMatcher)
		{
			return new MatcherProcessor.SclFunctionArgTypesInfixTypeMatcher(InfixTypePropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclParamType.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunctionArgTypesParamTypesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclParamType> ParamTypesPropMatcher)
		{
			return new MatcherProcessor.SclFunctionArgTypesParamTypesMatcher(ParamTypesPropMatcher);
		}
		/// <summary>
		/// Takes one declaration sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclRefineStatDclMatcher(Zenletia.Common.Tools.Matching.IMatcher DclPropMatcher)
		{
			return new MatcherProcessor.SclRefineStatDclMatcher(DclPropMatcher);
		}
		/// <summary>
		/// Takes one type-definition sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclRefineStatTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypeDefPropMatcher)
		{
			return new MatcherProcessor.SclRefineStatTypeMatcher(TypeDefPropMatcher);
		}
		/// <summary>
		/// The parameter named SympleTypePropMatcher comes first, then a sequence over
		/// SclAnnotation.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAnnotTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher SympleTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationPropMatcher)
		{
			return new MatcherProcessor.SclAnnotTypeMatcher(SympleTypePropMatcher, AnnotationPropMatcher);
		}
		/// <summary>
		/// Wraps one type sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclColonTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclColonTypeMatcher(TypePropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclExistentialDcl.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclExistentialClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclExistentialDcl> ExistentialDclPropMatcher)
		{
			return new MatcherProcessor.SclExistentialClauseMatcher(ExistentialDclPropMatcher);
		}
		/// <summary>
		/// Takes two IMatchers, identifier then compound type. The sequence in
		/// CreateSclInfixTypeMatcher is typed over SclIdCompoundType.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclIdCompoundTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CompoundTypePropMatcher)
		{
			return new MatcherProcessor.SclIdCompoundTypeMatcher(IdPropMatcher, CompoundTypePropMatcher);
		}
		/// <summary>
		/// Takes the compound type followed by a sequence over SclIdCompoundType.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclInfixTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher CompoundTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclIdCompoundType> IdCompoundTypePropMatcher)
		{
			return new MatcherProcessor.SclInfixTypeMatcher(CompoundTypePropMatcher, IdCompoundTypePropMatcher);
		}
		/// <summary>
		/// Wraps one type; CreateSclUpperTypeMatcher has the same signature.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclLowerTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclLowerTypeMatcher(TypePropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclRefineStat.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclRefinementMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclRefineStat> RefineStatsPropMatcher)
		{
			return new MatcherProcessor.SclRefinementMatcher(RefineStatsPropMatcher);
		}
		/// <summary>
		/// Takes a single IMatcher for the types, such as the one CreateSclTypesMatcher returns.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeArgsMatcher(Zenletia.Common.Tools.Matching.IMatcher TypesPropMatcher)
		{
			return new MatcherProcessor.SclTypeArgsMatcher(TypesPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclVariantTypeParam.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeParamClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclVariantTypeParam> VariantTypeSeqPropMatcher)
		{
			return new MatcherProcessor.SclTypeParamClauseMatcher(VariantTypeSeqPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclType.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclType> TypesPropMatcher)
		{
			return new MatcherProcessor.SclTypesMatcher(TypesPropMatcher);
		}
		/// <summary>
		/// Has the same signature as the lower-type factory.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclUpperTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclUpperTypeMatcher(TypePropMatcher);
		}
		/// <summary>
		/// Takes annotations (sequence), PlusOrMinus (OptionMatcher) and the type parameter
		/// (IMatcher).
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclVariantTypeParamMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PlusOrMinusPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypeParamPropMatcher)
		{
			return new MatcherProcessor.SclVariantTypeParamMatcher(AnnotationsPropMatcher, PlusOrMinusPropMatcher, TypeParamPropMatcher);
		}
		/// <summary>
		/// Wraps one type sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclViewTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclViewTypeMatcher(TypePropMatcher);
		}
		/// <summary>
		/// The identifier is required and the colon type is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSelfTypeIdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColonTypePropMatcher)
		{
			return new MatcherProcessor.SclSelfTypeIdMatcher(IdPropMatcher, ColonTypePropMatcher);
		}
		/// <summary>
		/// Takes only the type sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSelfTypeThisMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclSelfTypeThisMatcher(TypePropMatcher);
		}
		/// <summary>
		/// Takes SympleTypePropMatcher then IdPropMatcher, both IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleTypeIdMatcher(Zenletia.Common.Tools.Matching.IMatcher SympleTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.SclSimpleTypeIdMatcher(SympleTypePropMatcher, IdPropMatcher);
		}
		/// <summary>
		/// Takes one path sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleTypePathTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher PathPropMatcher)
		{
			return new MatcherProcessor.SclSimpleTypePathTypeMatcher(PathPropMatcher);
		}
		/// <summary>
		/// Takes one stable-identifier sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleTypeStableIdMatcher(Zenletia.Common.Tools.Matching.IMatcher StableIdPropMatcher)
		{
			return new MatcherProcessor.SclSimpleTypeStableIdMatcher(StableIdPropMatcher);
		}
		/// <summary>
		/// Takes SympleTypePropMatcher then TypeArgsPropMatcher, both IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleTypeTypeArgsMatcher(Zenletia.Common.Tools.Matching.IMatcher SympleTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypeArgsPropMatcher)
		{
			return new MatcherProcessor.SclSimpleTypeTypeArgsMatcher(SympleTypePropMatcher, TypeArgsPropMatcher);
		}
		/// <summary>
		/// Takes lower then upper, both OptionMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleTypeTypeBoundMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LowerTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UpperTypePropMatcher)
		{
			return new MatcherProcessor.SclSimpleTypeTypeBoundMatcher(LowerTypePropMatcher, UpperTypePropMatcher);
		}
		/// <summary>
		/// Takes one types sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclSimpleTypeTypesMatcher(Zenletia.Common.Tools.Matching.IMatcher TypesPropMatcher)
		{
			return new MatcherProcessor.SclSimpleTypeTypesMatcher(TypesPropMatcher);
		}
		/// <summary>
		/// Takes six parameters: the identifier, three OptionMatchers for type parameter clause,
		/// lower type and upper type, then sequences over SclViewType and SclColonType.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeParamIdMatcher(Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypeParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LowerTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UpperTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclViewType> ViewTypesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclColonType> ColonTypesPropMatcher)
		{
			return new MatcherProcessor.SclTypeParamIdMatcher(IdPropMatcher, TypeParamClausePropMatcher, LowerTypePropMatcher, UpperTypePropMatcher, ViewTypesPropMatcher, ColonTypesPropMatcher);
		}
		/// <summary>
		/// Takes the identifier form's parameters without the identifier.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeParamUnderscoreMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TypeParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LowerTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UpperTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclViewType> ViewTypesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SclColonType> ColonTypesPropMatcher)
		{
			return new MatcherProcessor.SclTypeParamUnderscoreMatcher(TypeParamClausePropMatcher, LowerTypePropMatcher, UpperTypePropMatcher, ViewTypesPropMatcher, ColonTypesPropMatcher);
		}
		/// <summary>
		/// Takes the argument types then the result type, both IMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeFunctionArgTypesMatcher(Zenletia.Common.Tools.Matching.IMatcher FunctionArgTypesPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclTypeFunctionArgTypesMatcher(FunctionArgTypesPropMatcher, TypePropMatcher);
		}
		/// <summary>
		/// The existential clause is an OptionMatcher after the required infix type.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclTypeInfixTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher InfixTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExistentialClausePropMatcher)
		{
			return new MatcherProcessor.SclTypeInfixTypeMatcher(InfixTypePropMatcher, ExistentialClausePropMatcher);
		}
		/// <summary>
		/// Takes one type sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParamTypeLambdaMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclParamTypeLambdaMatcher(TypePropMatcher);
		}
		/// <summary>
		/// Takes one type sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParamTypeTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclParamTypeTypeMatcher(TypePropMatcher);
		}
		/// <summary>
		/// The method name is spelled Asterix and is used as it stands.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParamTypeTypeAsterixMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.SclParamTypeTypeAsterixMatcher(TypePropMatcher);
		}
		/// <summary>
		/// Wraps one expression sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclAssignExprMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclAssignExprMatcher(ExprPropMatcher);
		}
		/// <summary>
		/// Wraps one parameter-type sub-matcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclColonParamTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher ParamTypePropMatcher)
		{
			return new MatcherProcessor.SclColonParamTypeMatcher(ParamTypePropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclTypeParam.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclFunTypeParamClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclTypeParam> TypeParamsPropMatcher)
		{
			return new MatcherProcessor.SclFunTypeParamClauseMatcher(TypeParamsPropMatcher);
		}
		/// <summary>
		/// The params slot is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclImplicitParamsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ParamsPropMatcher)
		{
			return new MatcherProcessor.SclImplicitParamsMatcher(ParamsPropMatcher);
		}
		/// <summary>
		/// Takes an annotations sequence, the required identifier, then parameter type and
		/// ExprPropMatcher as OptionMatchers.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParamMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher IdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParamTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.SclParamMatcher(AnnotationsPropMatcher, IdPropMatcher, ParamTypePropMatcher, ExprPropMatcher);
		}
		/// <summary>
		/// The params slot is an OptionMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParamClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ParamsPropMatcher)
		{
			return new MatcherProcessor.SclParamClauseMatcher(ParamsPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclParamClause, then implicit params as an OptionMatcher, the same
		/// layout as the class-parameter-clauses factory.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParamClausesMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclParamClause> ParamClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ImplicitParamsPropMatcher)
		{
			return new MatcherProcessor.SclParamClausesMatcher(ParamClausePropMatcher, ImplicitParamsPropMatcher);
		}
		/// <summary>
		/// Takes a sequence over SclParam, then an OptionMatcher for the new line, the same shape
		/// as CreateSclClassParamsMatcher.
		/// </summary>
		public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSclParamsMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SclParam> ParamsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NewLinePropMatcher)
		{
			return new MatcherProcessor.SclParamsMatcher(ParamsPropMatcher, NewLinePropMatcher);
		}
	}
}
