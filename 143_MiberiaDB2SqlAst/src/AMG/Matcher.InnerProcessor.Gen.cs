/*
 * Structural matchers for DB2 syntax-tree nodes, one matcher class per node type. A matcher first
 * checks the compound's runtime type, then tests that node's properties in a fixed order, each
 * with a child matcher supplied to its constructor. Match returns one combined result and stops at
 * the first failing property. MultiMatchCompound lazily enumerates every binding set by threading
 * the current bindings through nested loops, one per property. GenerateMatchinePattern writes the
 * expected shape as pattern text. Optional properties use an OptionMatcher: a present value needs
 * a Specified matcher, an absent value needs an unspecified one, and any other pairing fails.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using ast = Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches a Db2EnableDisableQueryOptimization node by its single required Keyword atom.
		/// </summary>
		public class Db2EnableDisableQueryOptimizationMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the Keyword atom, set once by the constructor and applied by all
			/// three methods.
			/// </summary>
			private IMatcher KeywordPropMatcher;
			
			public Db2EnableDisableQueryOptimizationMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			/// <summary>
			/// Gives a single yes/no answer with bindings; the node type must match first, or no
			/// property is examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2EnableDisableQueryOptimization c)
				{
					// Starts from an empty successful result so that Combine can merge in each
					// property's bindings.
					var result = new MatchResult(true);
					
					var KeywordResult = KeywordPropMatcher.MatchAtom(c.Keyword);
					// A failed child result is returned as it stands rather than merged, so the
					// caller gets the child's failure.
					if (!KeywordResult.Success) return KeywordResult;
					result = result.Combine(KeywordResult);
					
					return result;
				}
				else
				{
					// Any other node type, including null, fails the pattern test.
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Unlike Match, a wrong node type produces an empty sequence here rather than a
			/// failure result, and every keyword match yields the incoming bindings extended by
			/// that match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2EnableDisableQueryOptimization c)
				{
					foreach (var KeywordBs in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
					{
						// bs is overwritten with the latest bindings so that the yielded value
						// carries everything matched so far.
						bs = KeywordBs;
						yield return bs;
					}
				}
			}
			
			/// <summary>
			/// Writes "(Db2EnableDisableQueryOptimization _: ((@`_.Keyword` :", then the child
			/// pattern, then three closing parentheses that balance the three opened.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2EnableDisableQueryOptimization _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			
			
		}
		
		/// <summary>
		/// Matches a Db2EnforcedTrusted node whose Not and Trusted properties are both optional
		/// compounds.
		/// </summary>
		public class Db2EnforcedTrustedMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Specified tells whether the pattern expects the property at all; the inner Matcher
			/// is only consulted when it does.
			/// </summary>
			private OptionMatcher NotPropMatcher;
			private OptionMatcher TrustedPropMatcher;
			
			public Db2EnforcedTrustedMatcher(OptionMatcher NotPropMatcher, OptionMatcher TrustedPropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
				this.TrustedPropMatcher = TrustedPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2EnforcedTrusted c)
				{
					var result = new MatchResult(true);
					
					IMatchResult NotResult;
					// Present value with a specified matcher: match it. Both absent: succeed.
					// Value present without a specified matcher, or a specified matcher with no
					// value: fail.
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						NotResult = NotPropMatcher.Matcher.MatchCompound(c.Not.Value);
					}
					else if (!c.Not.HasValue && !NotPropMatcher.Specified)
					{
						// The no-value case contributes an empty success, so it adds no bindings
						// when combined.
						NotResult = new MatchResult(true);
					}						
					else
					{
						// A presence mismatch fails at once, before Trusted is looked at.
						return MatchResult.Fail;
					}
					if (!NotResult.Success) return NotResult;
					result = result.Combine(NotResult);
					
					// Trusted is only examined after Not has succeeded, using the same three-way
					// presence rule.
					IMatchResult TrustedResult;
					if (c.Trusted.HasValue && TrustedPropMatcher.Specified)
					{
						TrustedResult = TrustedPropMatcher.Matcher.MatchCompound(c.Trusted.Value);
					}
					else if (!c.Trusted.HasValue && !TrustedPropMatcher.Specified)
					{
						TrustedResult = new MatchResult(true);
					}						
					else
					{
						return MatchResult.Fail;
					}
					if (!TrustedResult.Success) return TrustedResult;
					result = result.Combine(TrustedResult);
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Nests the Trusted enumeration inside the Not enumeration, so results form every
			/// combination. For example, two Not binding sets, each allowing one Trusted match,
			/// give two yielded results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2EnforcedTrusted c)
				{
					IEnumerable<IMatchResult> NotSequence;
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						NotSequence = NotPropMatcher.Matcher.MultiMatchCompound(c.Not.Value, bs, ctxt);
					}
					else if (!c.Not.HasValue && !NotPropMatcher.Specified)
					{
						// SingleElementSequence passes the current bindings through unchanged, so
						// the loop below runs exactly once for an absent property.
						NotSequence = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// yield break ends the sequence with no results at all, which is how a
						// mismatch shows up to the caller.
						yield break;
					}
					foreach (var NotBs in NotSequence)
					{
						bs = NotBs;
					// The Trusted sequence is rebuilt for each Not binding because it starts from
					// that binding's bs.
					IEnumerable<IMatchResult> TrustedSequence;
					if (c.Trusted.HasValue && TrustedPropMatcher.Specified)
					{
						TrustedSequence = TrustedPropMatcher.Matcher.MultiMatchCompound(c.Trusted.Value, bs, ctxt);
					}
					else if (!c.Trusted.HasValue && !TrustedPropMatcher.Specified)
					{
						TrustedSequence = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// The presence test does not depend on bs, so a mismatch here stops the
						// whole enumeration during the first Not binding.
						yield break;
					}
					foreach (var TrustedBs in TrustedSequence)
					{
						bs = TrustedBs;
						yield return bs;
					}
				}
			}
			}
			
			/// <summary>
			/// Property sub-patterns are wrapped in parentheses and joined with "&amp;" inside the
			/// outer type pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2EnforcedTrusted _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Trusted` :");
				TrustedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			
			
		}
		
		/// <summary>
		/// Matches a Db2LobOption node: an optional Not atom followed by a required Keyword atom.
		/// </summary>
		public class Db2LobOptionMatcher : BaseTypeMatcher
		{
			private OptionMatcher NotPropMatcher;
			private IMatcher KeywordPropMatcher;
			
			public Db2LobOptionMatcher(OptionMatcher NotPropMatcher, IMatcher KeywordPropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2LobOption c)
				{
					var result = new MatchResult(true);
					
					IMatchResult NotResult;
					// Not is an atom here, so its matcher is called with MatchAtom rather than
					// MatchCompound.
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						NotResult = NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
					}
					else if (!c.Not.HasValue && !NotPropMatcher.Specified)
					{
						NotResult = new MatchResult(true);
					}						
					else
					{
						return MatchResult.Fail;
					}
					if (!NotResult.Success) return NotResult;
					result = result.Combine(NotResult);
					
					// Keyword is required, so no presence test is made and it is matched directly.
					var KeywordResult = KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!KeywordResult.Success) return KeywordResult;
					result = result.Combine(KeywordResult);
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Keyword is matched once per Not binding set, starting from that set.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2LobOption c)
				{
					IEnumerable<IMatchResult> NotSequence;
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						// The optional Not atom is enumerated with MultiMatchAtom from the
						// incoming bindings.
						NotSequence = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, bs, ctxt);
					}
					else if (!c.Not.HasValue && !NotPropMatcher.Specified)
					{
						NotSequence = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}
					foreach (var NotBs in NotSequence)
					{
						bs = NotBs;
					// Each keyword match yields a result that extends the Not bindings in bs.
					foreach (var KeywordBs in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
					{
						bs = KeywordBs;
						yield return bs;
					}
				}
			}
			}
			
			/// <summary>
			/// Emits the Not and Keyword sub-patterns in the same order that Match tests them,
			/// joined with "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2LobOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			
			
		}
		
		/// <summary>
		/// Matches a Db2TrustedKeyword node by its optional Not atom alone.
		/// </summary>
		public class Db2TrustedKeywordMatcher : BaseTypeMatcher
		{
			private OptionMatcher NotPropMatcher;
			
			public Db2TrustedKeywordMatcher(OptionMatcher NotPropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TrustedKeyword c)
				{
					var result = new MatchResult(true);
					
					IMatchResult NotResult;
					// Same three-way presence rule as the other optional properties: both present,
					// both absent, or fail.
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						NotResult = NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
					}
					else if (!c.Not.HasValue && !NotPropMatcher.Specified)
					{
						NotResult = new MatchResult(true);
					}						
					else
					{
						return MatchResult.Fail;
					}
					if (!NotResult.Success) return NotResult;
					result = result.Combine(NotResult);
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// With one optional property, the result count equals the Not matcher's result count,
			/// or exactly one when both sides are absent.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2TrustedKeyword c)
				{
					IEnumerable<IMatchResult> NotSequence;
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						NotSequence = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, bs, ctxt);
					}
					else if (!c.Not.HasValue && !NotPropMatcher.Specified)
					{
						NotSequence = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}
					foreach (var NotBs in NotSequence)
					{
						bs = NotBs;
						yield return bs;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TrustedKeyword _");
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
		/// Matches Db2ColumnAttributes by type alone; it has no property matchers and its
		/// constructor takes none.
		/// </summary>
		public class Db2ColumnAttributesMatcher : BaseTypeMatcher
		{
			public Db2ColumnAttributesMatcher()
			{
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2ColumnAttributes c)
				{
					// Nothing further is checked, so any Db2ColumnAttributes node succeeds with no
					// bindings.
					var result = new MatchResult(true);
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2ColumnAttributes c)
				{
					// Yields the incoming bindings unchanged exactly once for a node of the right
					// type, and nothing otherwise.
					yield return bs;
				}
			}
			
			/// <summary>
			/// With no properties, the pattern text has no ": (...)" part and is just
			/// "(Db2ColumnAttributes _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2ColumnAttributes _");
				builder.Append(")");
			}
			
			
			
		}
		
		/// <summary>
		/// Matches a Db2LikeClauseColumnDefaultOption node: a required Keyword atom, then an
		/// optional Column atom.
		/// </summary>
		public class Db2LikeClauseColumnDefaultOptionMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			private OptionMatcher ColumnPropMatcher;
			
			public Db2LikeClauseColumnDefaultOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher ColumnPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ColumnPropMatcher = ColumnPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2LikeClauseColumnDefaultOption c)
				{
					var result = new MatchResult(true);
					
					var KeywordResult = KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!KeywordResult.Success) return KeywordResult;
					result = result.Combine(KeywordResult);
					
					// Column is tested only after Keyword succeeds, with the usual presence rule
					// for optional properties.
					IMatchResult ColumnResult;
					if (c.Column.HasValue && ColumnPropMatcher.Specified)
					{
						ColumnResult = ColumnPropMatcher.Matcher.MatchAtom(c.Column.Value);
					}
					else if (!c.Column.HasValue && !ColumnPropMatcher.Specified)
					{
						ColumnResult = new MatchResult(true);
					}						
					else
					{
						return MatchResult.Fail;
					}
					if (!ColumnResult.Success) return ColumnResult;
					result = result.Combine(ColumnResult);
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// Column results are enumerated inside each Keyword binding, giving every combination.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2LikeClauseColumnDefaultOption c)
				{
					// Keyword is read through the ast.SqlTableLikeClauseOption type, so the member
					// used is the one visible on that type.
					foreach (var KeywordBs in KeywordPropMatcher.MultiMatchAtom(((ast.SqlTableLikeClauseOption)c).Keyword, bs, ctxt))
					{
						bs = KeywordBs;
					IEnumerable<IMatchResult> ColumnSequence;
					if (c.Column.HasValue && ColumnPropMatcher.Specified)
					{
						ColumnSequence = ColumnPropMatcher.Matcher.MultiMatchAtom(c.Column.Value, bs, ctxt);
					}
					else if (!c.Column.HasValue && !ColumnPropMatcher.Specified)
					{
						ColumnSequence = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// A presence mismatch on Column ends the whole enumeration, not just the
						// current Keyword binding.
						yield break;
					}
					foreach (var ColumnBs in ColumnSequence)
					{
						bs = ColumnBs;
						yield return bs;
					}
				}
			}
			}
			
			/// <summary>
			/// Writes the Keyword sub-pattern before the Column sub-pattern, joined with "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2LikeClauseColumnDefaultOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Column` :");
				ColumnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			
			
		}
		
		/// <summary>
		/// Matches a Db2LikeClauseIdentityOption node: a required Keyword atom, then an optional
		/// ColumnAttribute compound.
		/// </summary>
		public class Db2LikeClauseIdentityOptionMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			private OptionMatcher ColumnAttributePropMatcher;
			
			public Db2LikeClauseIdentityOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher ColumnAttributePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ColumnAttributePropMatcher = ColumnAttributePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2LikeClauseIdentityOption c)
				{
					var result = new MatchResult(true);
					
					var KeywordResult = KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!KeywordResult.Success) return KeywordResult;
					result = result.Combine(KeywordResult);
					
					IMatchResult ColumnAttributeResult;
					if (c.ColumnAttribute.HasValue && ColumnAttributePropMatcher.Specified)
					{
						// ColumnAttribute is a compound, so MatchCompound is used instead of
						// MatchAtom.
						ColumnAttributeResult = ColumnAttributePropMatcher.Matcher.MatchCompound(c.ColumnAttribute.Value);
					}
					else if (!c.ColumnAttribute.HasValue && !ColumnAttributePropMatcher.Specified)
					{
						ColumnAttributeResult = new MatchResult(true);
					}						
					else
					{
						return MatchResult.Fail;
					}
					if (!ColumnAttributeResult.Success) return ColumnAttributeResult;
					result = result.Combine(ColumnAttributeResult);
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// ColumnAttribute matching starts from each Keyword binding in turn, so bindings from
			/// both properties reach every yielded result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2LikeClauseIdentityOption c)
				{
					foreach (var KeywordBs in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
					{
						bs = KeywordBs;
					IEnumerable<IMatchResult> ColumnAttributeSequence;
					if (c.ColumnAttribute.HasValue && ColumnAttributePropMatcher.Specified)
					{
						// The compound form, MultiMatchCompound, is used for the optional
						// ColumnAttribute, starting from the Keyword bindings in bs.
						ColumnAttributeSequence = ColumnAttributePropMatcher.Matcher.MultiMatchCompound(c.ColumnAttribute.Value, bs, ctxt);
					}
					else if (!c.ColumnAttribute.HasValue && !ColumnAttributePropMatcher.Specified)
					{
						ColumnAttributeSequence = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}
					foreach (var ColumnAttributeBs in ColumnAttributeSequence)
					{
						bs = ColumnAttributeBs;
						yield return bs;
					}
				}
			}
			}
			
			/// <summary>
			/// Emits the Keyword and ColumnAttribute sub-patterns, in that order, inside the type
			/// pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2LikeClauseIdentityOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnAttribute` :");
				ColumnAttributePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			
			
		}
		
		/// <summary>
		/// Matches a Db2AppendOption node by its single required Keyword atom.
		/// </summary>
		public class Db2AppendOptionMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			
			public Db2AppendOptionMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2AppendOption c)
				{
					var result = new MatchResult(true);
					
					var KeywordResult = KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!KeywordResult.Success) return KeywordResult;
					result = result.Combine(KeywordResult);
					
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			
			/// <summary>
			/// A wrong node type yields nothing, and each Keyword match yields one extended binding
			/// set.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is Db2AppendOption c)
				{
					foreach (var KeywordBs in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
					{
						bs = KeywordBs;
						yield return bs;
					}
				}
			}
			
			/// <summary>
			/// Produces the same pattern layout as the other single-keyword matchers, with only the
			/// type name changed.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2AppendOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			
			
		}
		
		public partial class Db2BoundarySpecMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Starting clause and options are optional compounds and use OptionMatcher; ending
			/// clause and options are required compounds and use plain matchers.
			/// </summary>
			private OptionMatcher StartingClausePropMatcher;
			private OptionMatcher StartingOptionsPropMatcher;
			private IMatcher EndingClausePropMatcher;
			private IMatcher EndingOptionsPropMatcher;
			
			public Db2BoundarySpecMatcher(OptionMatcher StartingClausePropMatcher, OptionMatcher StartingOptionsPropMatcher, IMatcher EndingClausePropMatcher, IMatcher EndingOptionsPropMatcher)
			{
				this.StartingClausePropMatcher = StartingClausePropMatcher;
				this.StartingOptionsPropMatcher = StartingOptionsPropMatcher;
				this.EndingClausePropMatcher = EndingClausePropMatcher;
				this.EndingOptionsPropMatcher = EndingOptionsPropMatcher;
			}
			
			/// <summary>
			/// Tests StartingClause, StartingOptions, EndingClause and EndingOptions in that order;
			/// the first failure is returned and later properties are not examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2BoundarySpec c)
				{
					var result = new MatchResult(true);
					
					IMatchResult StartingClauseResult;
					// Same presence rule as other optional properties: both present, both absent,
					// or fail.
					if (c.StartingClause.HasValue && StartingClausePropMatcher.Specified)
					{
						StartingClauseResult = StartingClausePropMatcher.Matcher.MatchCompound(c.StartingClause.Value);
					}
					else if (!c.StartingClause.HasValue && !StartingClausePropMatcher.Specified)
					{
						StartingClauseResult = new MatchResult(true);
					}						
					else
					{
						return MatchResult.Fail;
					}
					if (!StartingClauseResult.Success) return StartingClauseResult;
					result = result.Combine(StartingClauseResult);
					
					IMatchResult StartingOptionsResult;
					if (c.StartingOptions.HasValue && StartingOptionsPropMatcher.Specified)
					{
						StartingOptionsResult = StartingOptionsPropMatcher.Matcher.MatchCompound(c.StartingOptions.Value);
					}
					else if (!c.StartingOptions.HasValue && !StartingOptionsPropMatcher.Specified)
					{
						StartingOptionsResult = new MatchResult(true);
					}						
					else
					{
						return MatchResult.Fail;
					}
					if (!StartingOptionsResult.Success) return StartingOptionsResult;
					result = result.Combine(StartingOptionsResult);
					
					// The ending properties are required, so they go straight to MatchCompound
					// with no presence test.
					var EndingClauseResult = EndingClausePropMatcher.MatchCompound(c.EndingClause);
					if (!EndingClauseResult.Success) return EndingClauseResult;
					result = result.Combine(EndingClauseResult);
					
					var EndingOptionsResult = EndingOptionsPropMatcher.MatchCompound(c.EndingOptions);
					if (!EndingOptionsResult.Success) return EndingOptionsResult;
					result = result.Combine(EndingOptionsResult);
					
					// The result holds the merged bindings of all four properties.
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
		}
	}
}
