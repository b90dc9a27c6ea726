/*
 * Holds pattern matchers for nine node types of Oracle CREATE TYPE syntax trees, each nested in
 * MatcherProcessor and built from one child matcher per node property. Eight of them share one
 * shape: Match checks a single node by running the child matchers over its properties in
 * declaration order and stops at the first failing result. MultiMatchCompound threads a binding
 * state through the same child matchers with nested loops, lazily yielding every state under which
 * all properties match. GenerateMatchinePattern writes the pattern as text, one "@`_.Prop` :"
 * group per property joined by "&". Optional properties go through an OptionMatcher and choice
 * properties through a ChoiceMatcher, each with its own presence or kind rule.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.CodeDom.Compiler;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast.AMG;

namespace Miberia.Ora.Sql.Ast.AMG
{
	/// <summary>
	/// The abstract base class for all code matcher generated.
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{


		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraCreateTypeOption".
		/// </summary>
		public class OraCreateTypeOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Specified tells whether the pattern expects a Not value at all, and Matcher is the
			/// inner matcher used only when both the pattern and the node have one.
			/// </summary>
			OptionMatcher NotPropMatcher;
			IMatcher TypeOptionPropMatcher;
			public OraCreateTypeOptionMatcher (OptionMatcher NotPropMatcher,IMatcher TypeOptionPropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
				this.TypeOptionPropMatcher = TypeOptionPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any compound that is not an OraCreateTypeOption;
			/// otherwise it checks Not and then TypeOption, and returns the failing child result
			/// itself rather than Fail, so the caller sees the child's own failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTypeOption)
				{
					var _ = (OraCreateTypeOption)compound;
					// Starts from an empty success, and each passing child result is merged into
					// it with Combine in property order.
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					// Four cases: a value that is present and specified goes to the inner matcher;
					// absent and unspecified passes; present but unspecified, or absent but
					// specified, fails without looking at the value. For example, a node with Not
					// set against a pattern that leaves Not unspecified fails here.
					if (_.Not.HasValue && NotPropMatcher.Specified) {
						childRes = NotPropMatcher.Matcher.MatchAtom(_.Not.Value );
					} else if (!_.Not.HasValue && !NotPropMatcher.Specified) {
						childRes = new MatchResult(true);
					} else {
						childRes = MatchResult.Fail;
					}
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					childRes = TypeOptionPropMatcher.MatchAtom(_.TypeOption );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Lazy iterator: yields nothing for a compound of another type, and otherwise one
			/// binding state per combination of Not and TypeOption possibilities, so later
			/// properties are tried under every state produced by earlier ones.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Holds the binding state passed to the next child matcher; it is reset from each
				// outer possibility before the inner call, so every inner enumeration starts from
				// that outer state.
				var by = currBs;
				if (compound is OraCreateTypeOption)
				{
					var  c = (OraCreateTypeOption)compound; 
					IEnumerable<IMatchResult> possibilitiesKw;
					if (c.Not.HasValue && NotPropMatcher.Specified) {
						possibilitiesKw = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, by, ctxt);
					} else if (!c.Not.HasValue && !NotPropMatcher.Specified) {
						// When both sides lack a value, the incoming state passes through
						// unchanged as the only possibility.
						possibilitiesKw = MatchResult.SingleElementSequence(by);
					} else {
						// The presence rules disagree, so the sequence ends empty, which callers
						// read as no match.
						yield break;
					}
					foreach (var xKw in possibilitiesKw){
						by=xKw;
						foreach (var currBs_KeyWord in TypeOptionPropMatcher.MultiMatchAtom(c.TypeOption , by, ctxt))
						{
							by = currBs_KeyWord;
							yield return by;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(OraCreateTypeOption _: ((@`_.Not` :" then the option pattern,
			/// ")&amp;(@`_.TypeOption` :" then the child pattern, and closes all three groups with
			/// ")))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTypeOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeOption` :");
				TypeOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraCreateTypeStart".
		/// </summary>
		public class OraCreateTypeStartMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher for the StartOptions list; it is called with start index 0 in both
			/// matching paths.
			/// </summary>
			ISeqMatcher<SqlStartOption> StartOptionsPropMatcher;
			IMatcher TypePropMatcher;
			public OraCreateTypeStartMatcher (ISeqMatcher<SqlStartOption> StartOptionsPropMatcher,IMatcher TypePropMatcher)
			{
				this.StartOptionsPropMatcher = StartOptionsPropMatcher;
				this.TypePropMatcher = TypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTypeStart)
				{
					var _ = (OraCreateTypeStart)compound;
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					// Matches the list from its first element; a failure here stops before Type is
					// checked.
					childRes = StartOptionsPropMatcher.Match(0, _.StartOptions );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					childRes = TypePropMatcher.MatchAtom(_.Type );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var by = currBs;
				if (compound is OraCreateTypeStart)
				{
					var  c = (OraCreateTypeStart)compound;
					// Each way the list can match yields a state, and Type is matched under each
					// one in turn.
					foreach (var currBs_StartOptions in StartOptionsPropMatcher.MultiMatch(0, c.StartOptions , by, ctxt))
					{
						by = currBs_StartOptions;
						foreach (var currBs_KeyWord in TypePropMatcher.MultiMatchAtom(c.Type , by, ctxt))
						{
							by = currBs_KeyWord;
							yield return by;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTypeStart _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StartOptions` :");
				StartOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraCreateTypeSubtypeDefinition".
		/// </summary>
		public class OraCreateTypeSubtypeDefinitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Both properties of this node are compounds, so they go through MatchCompound and
			/// MultiMatchCompound rather than the atom calls.
			/// </summary>
			IMatcher SubTypeNamePropMatcher;
			IMatcher DefinitionBodyPropMatcher;
			public OraCreateTypeSubtypeDefinitionMatcher (IMatcher SubTypeNamePropMatcher,IMatcher DefinitionBodyPropMatcher)
			{
				this.SubTypeNamePropMatcher = SubTypeNamePropMatcher;
				this.DefinitionBodyPropMatcher = DefinitionBodyPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTypeSubtypeDefinition)
				{
					var _ = (OraCreateTypeSubtypeDefinition)compound;
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					// The subtype name is checked before the body, so a name mismatch returns
					// without touching DefinitionBody.
					childRes = SubTypeNamePropMatcher.MatchCompound(_.SubTypeName );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					childRes = DefinitionBodyPropMatcher.MatchCompound(_.DefinitionBody );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var by = currBs;
				if (compound is OraCreateTypeSubtypeDefinition)
				{
					var  c = (OraCreateTypeSubtypeDefinition)compound;
					// Every SubTypeName state is fed into the DefinitionBody matcher; each pair
					// that matches yields one result.
					foreach (var currBs_SubTypeName in SubTypeNamePropMatcher.MultiMatchCompound(c.SubTypeName , by, ctxt))
					{
						by = currBs_SubTypeName;
						foreach (var currBs_DefinitionBody in DefinitionBodyPropMatcher.MultiMatchCompound(c.DefinitionBody , by, ctxt))
						{
							by = currBs_DefinitionBody;
							yield return by;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTypeSubtypeDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SubTypeName` :");
				SubTypeNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefinitionBody` :");
				DefinitionBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraCreateTypeVarrayStart".
		/// </summary>
		public class OraCreateTypeVarrayStartMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The choice matcher carries a Kind naming which alternative the pattern expects, plus
			/// the inner matcher for that alternative.
			/// </summary>
			ChoiceMatcher VarrayStartPropMatcher;
			IMatcher SizeLimitPropMatcher;
			public OraCreateTypeVarrayStartMatcher (ChoiceMatcher VarrayStartPropMatcher,IMatcher SizeLimitPropMatcher)
			{
				this.VarrayStartPropMatcher = VarrayStartPropMatcher;
				this.SizeLimitPropMatcher = SizeLimitPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTypeVarrayStart)
				{
					var _ = (OraCreateTypeVarrayStart)compound;
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					// The node's Kind must equal the matcher's Kind before any value is read. Kind
					// 1 holds an atom in Value1 and Kind 2 a compound in Value2. For example, node
					// Kind 2 against matcher Kind 2 runs MatchCompound on Value2, while node Kind
					// 1 against matcher Kind 2 fails at once.
					if (_.VarrayStart.Kind == VarrayStartPropMatcher.Kind) {
						if (_.VarrayStart.Kind == 1 ) {
							childRes = VarrayStartPropMatcher.Matcher.MatchAtom(_.VarrayStart.Value1 );
						} else if (_.VarrayStart.Kind == 2 ) {
							childRes = VarrayStartPropMatcher.Matcher.MatchCompound(_.VarrayStart.Value2 );
						} else {
							// Kinds other than 1 and 2 fail even when both sides agree on them.
							childRes= MatchResult.Fail;
						}
					} else {
						childRes = MatchResult.Fail;
					}
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					// SizeLimit is reached only after the choice has matched.
					childRes = SizeLimitPropMatcher.MatchAtom(_.SizeLimit );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var by = currBs;
				if (compound is OraCreateTypeVarrayStart)
				{
					var  c = (OraCreateTypeVarrayStart)compound; 
						// A kind mismatch skips the whole block, so the iterator ends without
						// yielding anything.
						if (c.VarrayStart.Kind == VarrayStartPropMatcher.Kind) {
							IEnumerable<IMatchResult> possibilities;
							if (c.VarrayStart.Kind == 1 ) {
								possibilities = VarrayStartPropMatcher.Matcher.MultiMatchAtom(c.VarrayStart.Value1 , by, ctxt);
							} else if (c.VarrayStart.Kind == 2 ) {
								possibilities = VarrayStartPropMatcher.Matcher.MultiMatchCompound(c.VarrayStart.Value2 , by, ctxt);
							} else {
								// A shared kind other than 1 or 2 also ends the sequence with no
								// results.
								yield break;
							}
							// Each state from the chosen alternative is extended by every way
							// SizeLimit matches.
							foreach (var xPossibility in possibilities)
							{
								by = xPossibility;
								foreach (var currBs_SizeLimit in SizeLimitPropMatcher.MultiMatchAtom(c.SizeLimit , by, ctxt))
								{
									by = currBs_SizeLimit;
									yield return by;
								}
							}						}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTypeVarrayStart _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VarrayStart` :");
				VarrayStartPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SizeLimit` :");
				SizeLimitPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraCreateTypeVaryingArrayStart".
		/// </summary>
		public class OraCreateTypeVaryingArrayStartMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The node has a single optional property, so its whole match is the OptionMatcher
			/// presence rule.
			/// </summary>
			OptionMatcher VaryingPropMatcher;
			public OraCreateTypeVaryingArrayStartMatcher (OptionMatcher VaryingPropMatcher)
			{
				this.VaryingPropMatcher = VaryingPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTypeVaryingArrayStart)
				{
					var _ = (OraCreateTypeVaryingArrayStart)compound;
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					// Same four-case rule as for Not: both present goes to the inner matcher, both
					// absent passes, any mix fails.
					if (_.Varying.HasValue && VaryingPropMatcher.Specified) {
						childRes = VaryingPropMatcher.Matcher.MatchAtom(_.Varying.Value );
					} else if (!_.Varying.HasValue && !VaryingPropMatcher.Specified) {
						childRes = new MatchResult(true);
					} else {
						childRes = MatchResult.Fail;
					}
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var by = currBs;
				if (compound is OraCreateTypeVaryingArrayStart)
				{
					var  c = (OraCreateTypeVaryingArrayStart)compound; 
						IEnumerable<IMatchResult> possibilitiesKw;
						if (c.Varying.HasValue && VaryingPropMatcher.Specified) {
							possibilitiesKw = VaryingPropMatcher.Matcher.MultiMatchAtom(c.Varying.Value, by, ctxt);
						} else if (!c.Varying.HasValue && !VaryingPropMatcher.Specified) {
							possibilitiesKw = MatchResult.SingleElementSequence(by);
						} else {
							yield break;
						}
						// No property follows Varying, so each possibility is yielded as it comes.
						foreach (var xKw in possibilitiesKw){
							by=xKw;
							yield return by;
						}

				}
			}

			/// <summary>
			/// Emits one property group, so no "&amp;" separator is written.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTypeVaryingArrayStart _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Varying` :");
				VaryingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraTypeDeclBody".
		/// </summary>
		public class OraTypeDeclBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// AsIsKeyword is an atom matched first; BodyElements is a list matched by the sequence
			/// matcher from index 0.
			/// </summary>
			IMatcher AsIsKeywordPropMatcher;
			ISeqMatcher<OraTypeDeclElement> BodyElementsPropMatcher;
			public OraTypeDeclBodyMatcher (IMatcher AsIsKeywordPropMatcher,ISeqMatcher<OraTypeDeclElement> BodyElementsPropMatcher)
			{
				this.AsIsKeywordPropMatcher = AsIsKeywordPropMatcher;
				this.BodyElementsPropMatcher = BodyElementsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraTypeDeclBody)
				{
					var _ = (OraTypeDeclBody)compound;
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					childRes = AsIsKeywordPropMatcher.MatchAtom(_.AsIsKeyword );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					// The body elements are checked only after the AS/IS keyword has passed.
					childRes = BodyElementsPropMatcher.Match(0, _.BodyElements );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var by = currBs;
				if (compound is OraTypeDeclBody)
				{
					var  c = (OraTypeDeclBody)compound;
					// For each state from the keyword, every way the body list matches yields one
					// result.
					foreach (var currBs_AsIsKeyword in AsIsKeywordPropMatcher.MultiMatchAtom(c.AsIsKeyword , by, ctxt))
					{
						by = currBs_AsIsKeyword;
						foreach (var currBs_BodyElements in BodyElementsPropMatcher.MultiMatch(0, c.BodyElements , by, ctxt))
						{
							by = currBs_BodyElements;
							yield return by;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTypeDeclBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AsIsKeyword` :");
				AsIsKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.BodyElements` :");
				BodyElementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraTypeDeclElement".
		/// </summary>
		public class OraTypeDeclElementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Three property matchers, applied in the order InheritanceClause, Keyword,
			/// ObjectDeclaration in every path.
			/// </summary>
			ISeqMatcher<OraCreateTypeInheritanceClause> InheritanceClausePropMatcher;
			OptionMatcher KeywordPropMatcher;
			IMatcher ObjectDeclarationPropMatcher;
			public OraTypeDeclElementMatcher (ISeqMatcher<OraCreateTypeInheritanceClause> InheritanceClausePropMatcher,OptionMatcher KeywordPropMatcher,IMatcher ObjectDeclarationPropMatcher)
			{
				this.InheritanceClausePropMatcher = InheritanceClausePropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ObjectDeclarationPropMatcher = ObjectDeclarationPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraTypeDeclElement)
				{
					var _ = (OraTypeDeclElement)compound;
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					// The inheritance list is matched from index 0 before the optional keyword is
					// considered.
					childRes = InheritanceClausePropMatcher.Match(0, _.InheritanceClause );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					// Same presence rule as the other options: present and specified uses the
					// inner matcher, both absent passes, any mix fails.
					if (_.Keyword.HasValue && KeywordPropMatcher.Specified) {
						childRes = KeywordPropMatcher.Matcher.MatchAtom(_.Keyword.Value );
					} else if (!_.Keyword.HasValue && !KeywordPropMatcher.Specified) {
						childRes = new MatchResult(true);
					} else {
						childRes = MatchResult.Fail;
					}
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					childRes = ObjectDeclarationPropMatcher.MatchCompound(_.ObjectDeclaration );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var by = currBs;
				if (compound is OraTypeDeclElement)
				{
					var  c = (OraTypeDeclElement)compound;
					// Keyword and ObjectDeclaration are tried under every state the inheritance
					// list produces.
					foreach (var currBs_InheritanceClause in InheritanceClausePropMatcher.MultiMatch(0, c.InheritanceClause , by, ctxt))
					{
						by = currBs_InheritanceClause;
						IEnumerable<IMatchResult> possibilitiesKw;
						if (c.Keyword.HasValue && KeywordPropMatcher.Specified) {
							possibilitiesKw = KeywordPropMatcher.Matcher.MultiMatchAtom(c.Keyword.Value, by, ctxt);
						} else if (!c.Keyword.HasValue && !KeywordPropMatcher.Specified) {
							possibilitiesKw = MatchResult.SingleElementSequence(by);
						} else {
							// Leaves the outer loop and so ends the sequence. The keyword test
							// depends only on the node and the pattern, not on the binding state,
							// so it fails on the first inheritance possibility, before anything
							// has been yielded.
							break;
						}
						foreach (var xKw in possibilitiesKw){
							by=xKw;
							// Each keyword state is extended by every way the object declaration
							// matches; each full match yields one state.
							foreach (var currBs_ObjectDeclaration in ObjectDeclarationPropMatcher.MultiMatchCompound(c.ObjectDeclaration , by, ctxt))
							{
								by = currBs_ObjectDeclaration;
								yield return by;
							}
						}
					}
				}
			}

			/// <summary>
			/// Emits three groups joined by "&amp;" in the same order the matching paths check
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTypeDeclElement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InheritanceClause` :");
				InheritanceClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectDeclaration` :");
				ObjectDeclarationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraAllowDisallowAnySchema".
		/// </summary>
		public class OraAllowDisallowAnySchemaMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Single child matcher for the AllowOrDisallow atom.
			/// </summary>
			IMatcher AllowOrDisallowPropMatcher;
			public OraAllowDisallowAnySchemaMatcher (IMatcher AllowOrDisallowPropMatcher)
			{
				this.AllowOrDisallowPropMatcher = AllowOrDisallowPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraAllowDisallowAnySchema)
				{
					var _ = (OraAllowDisallowAnySchema)compound;
					IMatchResult ret = new MatchResult(true);
					IMatchResult childRes;
					// With only one property, the node's result is just this child's result merged
					// into the starting success.
					childRes = AllowOrDisallowPropMatcher.MatchAtom(_.AllowOrDisallow );
					if (!childRes.Success)
						return childRes;
					ret = ret.Combine(childRes);
					return ret;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var by = currBs;
				if (compound is OraAllowDisallowAnySchema)
				{
					var  c = (OraAllowDisallowAnySchema)compound;
					// Each state from the one property matcher is yielded unchanged.
					foreach (var currBs_AllowOrDisallow in AllowOrDisallowPropMatcher.MultiMatchAtom(c.AllowOrDisallow , by, ctxt))
					{
						by = currBs_AllowOrDisallow;
						yield return by;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAllowDisallowAnySchema _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AllowOrDisallow` :");
				AllowOrDisallowPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Generated class code matcher for type "Miberia.Ora.Sql.Ast.OraAllowDisallowNonSchema".
		/// </summary>
		public partial class OraAllowDisallowNonSchemaMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the AllowOrDisallow property, set once by the constructor.
			/// </summary>
			IMatcher AllowOrDisallowPropMatcher;
			public OraAllowDisallowNonSchemaMatcher (IMatcher AllowOrDisallowPropMatcher)
			{
				this.AllowOrDisallowPropMatcher = AllowOrDisallowPropMatcher;
			}
		}

	} /* class */
} /* namespace */
