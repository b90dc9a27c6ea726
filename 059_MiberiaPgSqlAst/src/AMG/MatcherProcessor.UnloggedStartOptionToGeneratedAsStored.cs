/*
 * Matches PostgreSQL syntax-tree nodes against one sub-matcher per node property. Each matcher
 * first type-tests the compound, then checks the properties in declaration order. Match stops at
 * the first failing property and otherwise folds every success into one result with Combine.
 * MultiMatchCompound, where defined, nests one loop per property so each alternative result from
 * one sub-matcher becomes the starting result for the next, and every complete combination is
 * yielded. Optional properties pass only when the node's value being present agrees with the
 * OptionMatcher being Specified, and GenerateMatchinePattern writes the same structure back as
 * pattern text.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Pg.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class PgTableIndexDefinitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Takes one sub-matcher per node property. TableName and ElementList are always
			/// matched, while Using, Lpar and Rpar use OptionMatchers whose Specified flag must
			/// agree with whether the node holds a value.
			/// </summary>
			public PgTableIndexDefinitionMatcher(IMatcher TableNamePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlIndexElement> ElementListPropMatcher, OptionMatcher RparPropMatcher)
			{
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.UsingPropMatcher = UsingPropMatcher;
				this.LparPropMatcher = LparPropMatcher;
				this.ElementListPropMatcher = ElementListPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				// A compound of any other type fails outright. The type pattern binds the node to
				// __ so its properties can be read without a separate cast.
				if (compound is PgTableIndexDefinition __)
				{
					IMatchResult result = new MatchResult(true);
					// TableName is required, so its sub-matcher always runs, and a failing result
					// is returned as is, skipping every later property.
					IMatchResult tmp = TableNamePropMatcher.MatchCompound(__.TableName);
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					// Rule for optional properties: if the value is present and the matcher is
					// specified, the inner matcher decides. If both are absent, the property
					// succeeds. A mismatch fails, e.g. a node with a Using value checked against
					// an unspecified UsingPropMatcher.
					if (__.Using.HasValue && UsingPropMatcher.Specified) tmp = UsingPropMatcher.Matcher.MatchCompound(__.Using.Value);
					else if (__.Using.HasValue == false && UsingPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					// Parentheses are tokens rather than subtrees, so they go through MatchAtom
					// instead of MatchCompound.
					if (__.Lpar.HasValue && LparPropMatcher.Specified) tmp = LparPropMatcher.Matcher.MatchAtom(__.Lpar.Value);
					else if (__.Lpar.HasValue == false && LparPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					// The element list is handed to the sequence matcher starting at position 0.
					tmp = ElementListPropMatcher.Match(0, __.ElementList);
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					if (__.Rpar.HasValue && RparPropMatcher.Specified) tmp = RparPropMatcher.Matcher.MatchAtom(__.Rpar.Value);
					else if (__.Rpar.HasValue == false && RparPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					// Reached only when all five property checks succeeded, so result holds every
					// combined sub-result.
					return result;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Lazily yields every way the node can match, starting from the bindings in currBs.
			/// With 2 TableName alternatives, 3 ElementList alternatives and one each elsewhere,
			/// the nested loops yield up to 6 results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is PgTableIndexDefinition __)
				{
					// result is overwritten with each alternative so that later properties build
					// on that alternative's bindings rather than on currBs.
					foreach (IMatchResult bit in TableNamePropMatcher.MultiMatchCompound(__.TableName, result, ctxt))
					{
						IEnumerable<IMatchResult> tmp0;
						result = bit;
						// The presence test does not depend on the current alternative, so a
						// mismatch would fail for every TableName result. break leaves the outer
						// loop, and since nothing follows it the sequence ends empty.
						if (__.Using.HasValue && UsingPropMatcher.Specified) tmp0 = UsingPropMatcher.Matcher.MultiMatchCompound(__.Using.Value, result, ctxt);
						else if (__.Using.HasValue == false && UsingPropMatcher.Specified == false) tmp0 = MatchResult.SingleElementSequence(result);
						else break;
						// When Using is absent and unspecified, tmp0 is a one-element sequence of
						// the current result, so this loop still runs once and matching continues.
						foreach (IMatchResult bit0 in tmp0)
						{
							IEnumerable<IMatchResult> tmp;
							result = bit0;
							// A mismatch here is hit on the first pass, before any yield, so yield
							// break likewise ends with an empty sequence.
							if (__.Lpar.HasValue && LparPropMatcher.Specified) tmp = LparPropMatcher.Matcher.MultiMatchAtom(__.Lpar.Value, result, ctxt);
							else if (__.Lpar.HasValue == false && LparPropMatcher.Specified == false) tmp = MatchResult.SingleElementSequence(result);
							else yield break;
							foreach (IMatchResult bit1 in tmp)
							{
								result = bit1;
								// The element list can match in several ways, and each way is
								// explored separately against the closing parenthesis.
								foreach (IMatchResult bit2 in ElementListPropMatcher.MultiMatch(0, __.ElementList, result, ctxt))
								{
									IEnumerable<IMatchResult> tmp1;
									result = bit2;
									// As with Lpar, a mismatch here is hit on the first
									// element-list alternative, before anything has been yielded.
									if (__.Rpar.HasValue && RparPropMatcher.Specified) tmp1 = RparPropMatcher.Matcher.MultiMatchAtom(__.Rpar.Value, result, ctxt);
									else if (__.Rpar.HasValue == false && RparPropMatcher.Specified == false) tmp1 = MatchResult.SingleElementSequence(result);
									else yield break;
									foreach (IMatchResult bit3 in tmp1)
									{
										result = bit3;
										// Each yielded result covers all five properties, carrying
										// the bindings gathered at every nesting level.
										yield return result;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the pattern as (PgTableIndexDefinition _: ((@`_.TableName`
			/// :...)&amp;(@`_.Using` :...)&amp;...)), with each property's sub-matcher filling its
			/// own slot.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgTableIndexDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// & joins the property clauses, so all five must hold for the node to match.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Using` :");
				UsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ElementList` :");
				ElementListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The first of these two closers ends the property group and the second closes the
				// outer parenthesis opened at the start.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Has a single required token property, so both matching methods come down to one
		/// delegation to UnloggedPropMatcher.
		/// </summary>
		public class PgUnloggedStartOptionMatcher : BaseTypeMatcher
		{
			private IMatcher UnloggedPropMatcher;
			public PgUnloggedStartOptionMatcher(IMatcher UnloggedPropMatcher)
			{
				this.UnloggedPropMatcher = UnloggedPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgUnloggedStartOption __)
				{
					IMatchResult result = new MatchResult(true);
					// The property is a token, so it is checked with MatchAtom.
					IMatchResult tmp = UnloggedPropMatcher.MatchAtom(__.Unlogged);
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is PgUnloggedStartOption __)
				{
					// Each alternative from the token matcher is passed on unchanged. A compound
					// of the wrong type yields an empty sequence.
					foreach (IMatchResult bit in UnloggedPropMatcher.MultiMatchAtom(__.Unlogged, result, ctxt))
					{
						result = bit;
						yield return result;
					}
				}
			}
			/// <summary>
			/// Produces (PgUnloggedStartOption _: ((@`_.Unlogged` :...))) with the sub-matcher's
			/// pattern in the slot.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgUnloggedStartOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Unlogged` :");
				UnloggedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// All three properties are optional, so each one goes through the
		/// presence-versus-Specified agreement rule.
		/// </summary>
		public class PgCheckColumnConstraintMatcher : BaseTypeMatcher
		{
			private OptionMatcher NameDefinitionPropMatcher;
			private OptionMatcher BodyPropMatcher;
			private OptionMatcher NoInheritPropMatcher;
			public PgCheckColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher BodyPropMatcher, OptionMatcher NoInheritPropMatcher)
			{
				this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.NoInheritPropMatcher = NoInheritPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgCheckColumnConstraint __)
				{
					IMatchResult result = new MatchResult(true);
					IMatchResult tmp;
					// NameDefinition is read once into a local used for both the presence test and
					// the value.
					Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition = __.NameDefinition;
					if (nameDefinition.HasValue && NameDefinitionPropMatcher.Specified) tmp = NameDefinitionPropMatcher.Matcher.MatchCompound(nameDefinition.Value);
					else if (nameDefinition.HasValue == false && NameDefinitionPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					// A failure on the name returns at once, so Body and NoInherit are never
					// examined.
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					if (__.Body.HasValue && BodyPropMatcher.Specified) tmp = BodyPropMatcher.Matcher.MatchCompound(__.Body.Value);
					else if (__.Body.HasValue == false && BodyPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					if (__.NoInherit.HasValue && NoInheritPropMatcher.Specified) tmp = NoInheritPropMatcher.Matcher.MatchCompound(__.NoInherit.Value);
					else if (__.NoInherit.HasValue == false && NoInheritPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is PgCheckColumnConstraint __)
				{
					IEnumerable<IMatchResult> tmp0;
					// Here the name is read through the SqlColumnConstraint base type, whereas
					// Match reads it from the node directly.
					Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> nameDefinition = ((Miberia.AnsiSql.AST.SqlColumnConstraint)__).NameDefinition;
					// A mismatch on the name is found before any yield, so yield break returns an
					// empty sequence.
					if (nameDefinition.HasValue && NameDefinitionPropMatcher.Specified) tmp0 = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(nameDefinition.Value, result, ctxt);
					else if (nameDefinition.HasValue == false && NameDefinitionPropMatcher.Specified == false) tmp0 = MatchResult.SingleElementSequence(result);
					else yield break;
					foreach (IMatchResult bit in tmp0)
					{
						IEnumerable<IMatchResult> tmp;
						result = bit;
						// A Body mismatch uses break to leave the name loop. Nothing follows that
						// loop, so the sequence still ends without results.
						if (__.Body.HasValue && BodyPropMatcher.Specified) tmp = BodyPropMatcher.Matcher.MultiMatchCompound(__.Body.Value, result, ctxt);
						else if (__.Body.HasValue == false && BodyPropMatcher.Specified == false) tmp = MatchResult.SingleElementSequence(result);
						else break;
						foreach (IMatchResult bit0 in tmp)
						{
							IEnumerable<IMatchResult> tmp1;
							result = bit0;
							// NoInherit is the innermost property, so every alternative that
							// passes it is a complete match.
							if (__.NoInherit.HasValue && NoInheritPropMatcher.Specified) tmp1 = NoInheritPropMatcher.Matcher.MultiMatchCompound(__.NoInherit.Value, result, ctxt);
							else if (__.NoInherit.HasValue == false && NoInheritPropMatcher.Specified == false) tmp1 = MatchResult.SingleElementSequence(result);
							else yield break;
							foreach (IMatchResult bit1 in tmp1)
							{
								result = bit1;
								yield return result;
							}
						}
					}
				}
			}
			/// <summary>
			/// Pattern text lists the three optional properties joined by &amp;, in the same order
			/// the matchers test them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgCheckColumnConstraint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NameDefinition` :");
				NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NoInherit` :");
				NoInheritPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Has one optional token, Not. For example, a node carrying Not fails when the matcher's
		/// NotPropMatcher is unspecified, and a node without it succeeds only when the matcher is
		/// also unspecified.
		/// </summary>
		public class PgColumnConstraintDeferrableMatcher : BaseTypeMatcher
		{
			private OptionMatcher NotPropMatcher;
			public PgColumnConstraintDeferrableMatcher(OptionMatcher NotPropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgColumnConstraintDeferrable __)
				{
					IMatchResult result = new MatchResult(true);
					IMatchResult tmp;
					// Not is a token, so MatchAtom is used rather than MatchCompound.
					if (__.Not.HasValue && NotPropMatcher.Specified) tmp = NotPropMatcher.Matcher.MatchAtom(__.Not.Value);
					else if (__.Not.HasValue == false && NotPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is PgColumnConstraintDeferrable __)
				{
					IEnumerable<IMatchResult> tmp;
					// If presence and Specified disagree, the iterator ends before yielding
					// anything.
					if (__.Not.HasValue && NotPropMatcher.Specified) tmp = NotPropMatcher.Matcher.MultiMatchAtom(__.Not.Value, result, ctxt);
					else if (__.Not.HasValue == false && NotPropMatcher.Specified == false) tmp = MatchResult.SingleElementSequence(result);
					else yield break;
					foreach (IMatchResult bit in tmp)
					{
						result = bit;
						yield return result;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgColumnConstraintDeferrable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Combines an optional constraint name with a required generated clause.
		/// </summary>
		public class PgColumnConstraintGeneratedMatcher : BaseTypeMatcher
		{
			private OptionMatcher NameDefinitionPropMatcher;
			private IMatcher GeneratedClausePropMatcher;
			public PgColumnConstraintGeneratedMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher GeneratedClausePropMatcher)
			{
				this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
				this.GeneratedClausePropMatcher = GeneratedClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgColumnConstraintGenerated __)
				{
					IMatchResult result = new MatchResult(true);
					IMatchResult tmp;
					if (__.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified) tmp = NameDefinitionPropMatcher.Matcher.MatchCompound(__.NameDefinition.Value);
					else if (__.NameDefinition.HasValue == false && NameDefinitionPropMatcher.Specified == false) tmp = new MatchResult(true);
					else tmp = MatchResult.Fail;
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					// The generated clause is required and is checked only after the optional name
					// passed.
					tmp = GeneratedClausePropMatcher.MatchCompound(__.GeneratedClause);
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is PgColumnConstraintGenerated __)
				{
					IEnumerable<IMatchResult> tmp;
					if (__.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified) tmp = NameDefinitionPropMatcher.Matcher.MultiMatchCompound(__.NameDefinition.Value, result, ctxt);
					else if (__.NameDefinition.HasValue == false && NameDefinitionPropMatcher.Specified == false) tmp = MatchResult.SingleElementSequence(result);
					else yield break;
					foreach (IMatchResult bit in tmp)
					{
						result = bit;
						// Each name alternative is extended by every generated-clause alternative,
						// so the number of results is the product of the two counts.
						foreach (IMatchResult bit0 in GeneratedClausePropMatcher.MultiMatchCompound(__.GeneratedClause, result, ctxt))
						{
							result = bit0;
							yield return result;
						}
					}
				}
			}
			/// <summary>
			/// The name slot is filled by the OptionMatcher's own pattern and the clause slot by
			/// the required sub-matcher's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgColumnConstraintGenerated _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NameDefinition` :");
				NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.GeneratedClause` :");
				GeneratedClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Has one required token property, matched through MatchAtom and MultiMatchAtom.
		/// </summary>
		public class PgColumnConstraintInitiallyMatcher : BaseTypeMatcher
		{
			private IMatcher DeferrableOrImmediatePropMatcher;
			public PgColumnConstraintInitiallyMatcher(IMatcher DeferrableOrImmediatePropMatcher)
			{
				this.DeferrableOrImmediatePropMatcher = DeferrableOrImmediatePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgColumnConstraintInitially __)
				{
					IMatchResult result = new MatchResult(true);
					IMatchResult tmp = DeferrableOrImmediatePropMatcher.MatchAtom(__.DeferrableOrImmediate);
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is PgColumnConstraintInitially __)
				{
					// Each alternative from the token matcher becomes one yielded result. A
					// compound of the wrong type yields nothing.
					foreach (IMatchResult bit in DeferrableOrImmediatePropMatcher.MultiMatchAtom(__.DeferrableOrImmediate, result, ctxt))
					{
						result = bit;
						yield return result;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgColumnConstraintInitially _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DeferrableOrImmediate` :");
				DeferrableOrImmediatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class PgGeneratedAsStoredMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the required Expr subtree.
			/// </summary>
			private IMatcher ExprPropMatcher;
			public PgGeneratedAsStoredMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			/// <summary>
			/// Checks the node type, then the Expr subtree, and returns the sub-matcher's failure
			/// unchanged if it does not match.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PgGeneratedAsStored __)
				{
					IMatchResult result = new MatchResult(true);
					IMatchResult tmp = ExprPropMatcher.MatchCompound(__.Expr);
					if (tmp.Success == false) return tmp;
					result = result.Combine(tmp);
					return result;
				}
				return MatchResult.Fail;
			}
		}
	}
}
