/*
 * Matchers that test SQL syntax-tree nodes against patterns, one matcher class per node type. Each
 * matcher first checks the node's runtime type and then hands each property to a child matcher
 * supplied through its constructor. Match gives one combined result and stops at the first failing
 * property. MultiMatchCompound lazily yields every binding set, passing the bindings built so far
 * from one property's matcher into the next. GenerateMatchinePattern writes the same structure as
 * pattern text, with each property clause inside the node's clause and clauses joined by "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		#region Matchers por cada clase del MetaAST

		public partial class SqlIntoMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Writes "(SqlInto _: ((@`_.Arguments` :" followed by whatever the Arguments matcher
			/// appends, then closes the three parentheses opened here, so the child's text sits
			/// inside the property clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlInto _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Arguments` :");
				this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches value-list nodes whose only property is a list, so it uses a sequence matcher
		/// rather than a single-node matcher.
		/// </summary>
		public class SqlInValueListMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher for the node's list of row value expressions; it is set once in the
			/// constructor and never replaced.
			/// </summary>
			private ISeqMatcher<SqlRowValueExpression> ValueListPropMatcher;

			public SqlInValueListMatcher(ISeqMatcher<SqlRowValueExpression> ValueListPropMatcher) : base()
			{
				this.ValueListPropMatcher = ValueListPropMatcher;
			}
			/// <summary>
			/// Starts from an empty successful result and folds in the list's result; a
			/// non-matching type returns MatchResult.Fail, while a failing list returns the
			/// sequence matcher's own failure result as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlInValueList)
				{
					IMatchResult result;
					var c = (SqlInValueList)compound;
					result = new MatchResult(true);
					// Position 0 makes the sequence matcher consider the list from its first
					// element.
					var match = this.ValueListPropMatcher.Match(0, c.ValueList);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one binding set for each way the value list can match, each built on currBs;
			/// a node of another type makes the iterator yield nothing at all, instead of yielding
			/// a failed result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlInValueList)
				{
					var c = (SqlInValueList)compound;
					foreach (var r0 in this.ValueListPropMatcher.MultiMatch(0, c.ValueList, bs, ctxt))
					{
						bs = r0;
						yield return bs;
					}
				}
			}
			/// <summary>
			/// Same layout as the other single-property patterns, with the property path
			/// "_.ValueList" and the sequence matcher's own text inside it.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlInValueList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ValueList` :");
				this.ValueListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches language-clause nodes by passing their LanguageName to a child matcher as a
		/// compound node, not as an atom.
		/// </summary>
		public class SqlLanguageClauseMatcher : BaseTypeMatcher
		{
			private IMatcher LanguageNamePropMatcher;

			public SqlLanguageClauseMatcher(IMatcher LanguageNamePropMatcher) : base()
			{
				this.LanguageNamePropMatcher = LanguageNamePropMatcher;
			}
			/// <summary>
			/// The single property check is wrapped in the common shape: a successful seed result,
			/// early return of the child's failure, then Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlLanguageClause)
				{
					IMatchResult result;
					var c = (SqlLanguageClause)compound;
					result = new MatchResult(true);
					var match = this.LanguageNamePropMatcher.MatchCompound(c.LanguageName);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Each binding set from the LanguageName matcher is yielded as it arrives, so a caller
			/// that stops enumerating early avoids computing the rest.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLanguageClause)
				{
					var c = (SqlLanguageClause)compound;
					foreach (var r0 in this.LanguageNamePropMatcher.MultiMatchCompound(c.LanguageName, bs, ctxt))
					{
						bs = r0;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLanguageClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LanguageName` :");
				this.LanguageNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches specific-language nodes; unlike the language clause, the Language property is
		/// matched as an atom through MatchAtom and MultiMatchAtom.
		/// </summary>
		public class SqlSpecificLanguageMatcher : BaseTypeMatcher
		{
			private IMatcher LanguagePropMatcher;

			public SqlSpecificLanguageMatcher(IMatcher LanguagePropMatcher) : base()
			{
				this.LanguagePropMatcher = LanguagePropMatcher;
			}
			/// <summary>
			/// Succeeds only when the node has the right type and the atom matcher accepts
			/// c.Language; the atom result is combined into the seed result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlSpecificLanguage)
				{
					IMatchResult result;
					var c = (SqlSpecificLanguage)compound;
					result = new MatchResult(true);
					var match = this.LanguagePropMatcher.MatchAtom(c.Language);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// The atom matcher's MultiMatchAtom receives the current bindings and extends them,
			/// and each extension is yielded unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlSpecificLanguage)
				{
					var c = (SqlSpecificLanguage)compound;
					foreach (var r0 in this.LanguagePropMatcher.MultiMatchAtom(c.Language, bs, ctxt))
					{
						bs = r0;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlSpecificLanguage _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Language` :");
				this.LanguagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches SqlLb nodes on type alone, because this node type has no properties to
		/// constrain.
		/// </summary>
		public class SqlLbMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Any SqlLb gives a fresh successful result with no bindings; any other node gives
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlLb)
				{
					IMatchResult result;
					var c = (SqlLb)compound;
					result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields currBs exactly once for an SqlLb node and nothing otherwise, so the bindings
			/// pass through unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLb)
				{
					var c = (SqlLb)compound;
					yield return bs;
				}
			}
			/// <summary>
			/// With no properties, the pattern is only the type name bound to "_" inside one pair
			/// of parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLb _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for SqlLbT, following the same rules as the SqlLb matcher.
		/// </summary>
		public class SqlLbTMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlLbT)
				{
					IMatchResult result;
					var c = (SqlLbT)compound;
					result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLbT)
				{
					var c = (SqlLbT)compound;
					yield return bs;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLbT _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches length-unit nodes by checking their Keyword property as an atom.
		/// </summary>
		public class SqlLengthUnitMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;

			public SqlLengthUnitMatcher(IMatcher KeywordPropMatcher) : base()
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// The keyword atom decides the result: its failure is returned directly, and its
			/// success is combined into the seed result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlLengthUnit)
				{
					IMatchResult result;
					var c = (SqlLengthUnit)compound;
					result = new MatchResult(true);
					var match = this.KeywordPropMatcher.MatchAtom(c.Keyword);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// For a length-unit node, yields every binding set the keyword matcher finds from
			/// currBs; for any other node, yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLengthUnit)
				{
					var c = (SqlLengthUnit)compound;
					foreach (var r0 in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
					{
						bs = r0;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLengthUnit _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher: a locator-indication node matches with no bindings and adds no
		/// property clauses to its pattern.
		/// </summary>
		public class SqlLocatorIndicationMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlLocatorIndication)
				{
					IMatchResult result;
					var c = (SqlLocatorIndication)compound;
					result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLocatorIndication)
				{
					var c = (SqlLocatorIndication)compound;
					yield return bs;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLocatorIndication _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for lock-update nodes; MultiMatchCompound passes currBs through once
		/// on a type match.
		/// </summary>
		public class SqlLockUpdateMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlLockUpdate)
				{
					IMatchResult result;
					var c = (SqlLockUpdate)compound;
					result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlLockUpdate)
				{
					var c = (SqlLockUpdate)compound;
					yield return bs;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlLockUpdate _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches nodes of the modifies-or-reads type by checking the ModifiesOrReads atom.
		/// </summary>
		public class SqlModifiesOrReadsSQLMatcher : BaseTypeMatcher
		{
			private IMatcher ModifiesOrReadsPropMatcher;

			public SqlModifiesOrReadsSQLMatcher(IMatcher ModifiesOrReadsPropMatcher) : base()
			{
				this.ModifiesOrReadsPropMatcher = ModifiesOrReadsPropMatcher;
			}
			/// <summary>
			/// One atom check; a wrong node type or a rejected atom ends the match with a failed
			/// result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlModifiesOrReadsSQL)
				{
					IMatchResult result;
					var c = (SqlModifiesOrReadsSQL)compound;
					result = new MatchResult(true);
					var match = this.ModifiesOrReadsPropMatcher.MatchAtom(c.ModifiesOrReads);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlModifiesOrReadsSQL)
				{
					var c = (SqlModifiesOrReadsSQL)compound;
					foreach (var r0 in this.ModifiesOrReadsPropMatcher.MultiMatchAtom(c.ModifiesOrReads, bs, ctxt))
					{
						bs = r0;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlModifiesOrReadsSQL _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ModifiesOrReads` :");
				this.ModifiesOrReadsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches named-argument nodes with two compound properties, which are checked in declared
		/// order: ParameterName, then Expr.
		/// </summary>
		public class SqlNamedArgumentMatcher : BaseTypeMatcher
		{
			private IMatcher ParameterNamePropMatcher;

			private IMatcher ExprPropMatcher;

			public SqlNamedArgumentMatcher(IMatcher ParameterNamePropMatcher, IMatcher ExprPropMatcher) : base()
			{
				this.ParameterNamePropMatcher = ParameterNamePropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
			/// <summary>
			/// Checks ParameterName first and returns at once if it fails, so Expr is only matched
			/// after the name succeeds; both successes are combined into one result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlNamedArgument)
				{
					IMatchResult result;
					var c = (SqlNamedArgument)compound;
					result = new MatchResult(true);
					var match = this.ParameterNamePropMatcher.MatchCompound(c.ParameterName);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					match = this.ExprPropMatcher.MatchCompound(c.Expr);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Nested enumeration: for each binding set from the name matcher, the expression
			/// matcher runs starting from that set, so the output is every compatible pair. For
			/// example, 2 name results that each allow 3 expression results give up to 6 yielded
			/// sets.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlNamedArgument)
				{
					var c = (SqlNamedArgument)compound;
					foreach (var r0 in this.ParameterNamePropMatcher.MultiMatchCompound(c.ParameterName, bs, ctxt))
					{
						bs = r0;
						foreach (var r1 in this.ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
						{
							bs = r1;
							yield return bs;
						}
					}
				}
			}
			/// <summary>
			/// Writes both property clauses inside the node's clause, joined by "&amp;", in the
			/// same order the match methods check them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlNamedArgument _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ParameterName` :");
				this.ParameterNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches name-expression-value nodes, where Equal and Value are optional properties and
		/// their matchers are OptionMatchers that may or may not be specified.
		/// </summary>
		public class SqlNameExprValueMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;

			/// <summary>
			/// OptionMatcher for the optional Equal atom; Specified says whether the pattern
			/// expects the property to be present.
			/// </summary>
			private OptionMatcher EqualPropMatcher;

			/// <summary>
			/// OptionMatcher for the optional Value compound, handled under the same presence rule
			/// as Equal.
			/// </summary>
			private OptionMatcher ValuePropMatcher;

			public SqlNameExprValueMatcher(IMatcher NamePropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher ValuePropMatcher) : base()
			{
				this.NamePropMatcher = NamePropMatcher;
				this.EqualPropMatcher = EqualPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			/// <summary>
			/// Each optional property must agree with its option matcher: present with specified
			/// runs the inner matcher, absent with unspecified succeeds with no bindings, and any
			/// other combination fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlNameExprValue)
				{
					IMatchResult result;
					var c = (SqlNameExprValue)compound;
					result = new MatchResult(true);
					var match = this.NamePropMatcher.MatchCompound(c.Name);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					// Example: if Equal has no value but the pattern specified one, neither of the
					// first two branches applies and the match fails.
					if (c.Equal.HasValue && this.EqualPropMatcher.Specified)
					{
						match = this.EqualPropMatcher.Matcher.MatchAtom(c.Equal.Value);
					}
					else if(!c.Equal.HasValue && !this.EqualPropMatcher.Specified)
					{
						match = new MatchResult(true);
					}
					else
					{
						match = MatchResult.Fail;
					}
					if(!match.Success)
						return match;
					result = result.Combine(match);
					// The same presence rule for Value, but the inner matcher checks the value as
					// a compound rather than as an atom.
					if (c.Value.HasValue && this.ValuePropMatcher.Specified)
					{
						match = this.ValuePropMatcher.Matcher.MatchCompound(c.Value.Value);
					}
					else if(!c.Value.HasValue && !this.ValuePropMatcher.Specified)
					{
						match = new MatchResult(true);
					}
					else
					{
						match = MatchResult.Fail;
					}
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Threads bindings through Name, then Equal, then Value, and yields only binding sets
			/// that pass all three.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlNameExprValue)
				{
					var c = (SqlNameExprValue)compound;
					foreach (var r0 in this.NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
					{
						bs = r0;
						// Holds the alternatives for Equal: either the inner matcher's results or
						// a one-element sequence carrying bs unchanged.
						IEnumerable<IMatchResult> r11;
						if (c.Equal.HasValue && this.EqualPropMatcher.Specified)
						{
							 r11 = this.EqualPropMatcher.Matcher.MultiMatchAtom(c.Equal.Value, bs, ctxt);
						}
						else if(!c.Equal.HasValue && !this.EqualPropMatcher.Specified)
						{
							 // An absent and unspecified Equal passes the current bindings on as a
							 // single alternative, so the Value loop still runs once for them.
							 r11 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							 // The presence check does not depend on the bindings, so a mismatch
							 // here would repeat on every iteration; break ends the outer loop
							 // before anything has been yielded.
							 break;
						}
						foreach (var r1 in r11)
						{
							bs = r1;
							// Alternatives for Value, built from the bindings reached after Name
							// and Equal.
							IEnumerable<IMatchResult> r21;
							if (c.Value.HasValue && this.ValuePropMatcher.Specified)
							{
								 r21 = this.ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value, bs, ctxt);
							}
							else if(!c.Value.HasValue && !this.ValuePropMatcher.Specified)
							{
								 r21 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								 // As with Equal, a presence mismatch for Value depends only on
								 // the node and the pattern, so the whole enumeration ends here.
								 yield break;
							}
							foreach (var r2 in r21)
							{
								bs = r2;
								yield return bs;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes Name, Equal and Value clauses joined by "&amp;"; each option matcher writes
			/// its own text, whether or not it is specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlNameExprValue _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Equal` :");
				this.EqualPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches name-list nodes by running a sequence matcher over their Names list.
		/// </summary>
		public class SqlNameListMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<SqlName> NamesPropMatcher;

			public SqlNameListMatcher(ISeqMatcher<SqlName> NamesPropMatcher) : base()
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}
			/// <summary>
			/// The sequence matcher starts at index 0; its failure is returned directly and its
			/// success is combined into the seed result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlNameList)
				{
					IMatchResult result;
					var c = (SqlNameList)compound;
					result = new MatchResult(true);
					var match = this.NamesPropMatcher.Match(0, c.Names);
					if(!match.Success)
						return match;
					result = result.Combine(match);
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each binding set the sequence matcher finds for the whole Names list,
			/// starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlNameList)
				{
					var c = (SqlNameList)compound;
					foreach (var r0 in this.NamesPropMatcher.MultiMatch(0, c.Names, bs, ctxt))
					{
						bs = r0;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlNameList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				this.NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for the NOT keyword node; it binds nothing and its pattern is only the
		/// type name.
		/// </summary>
		public class SqlNotKeywordMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SqlNotKeyword)
				{
					IMatchResult result;
					var c = (SqlNotKeyword)compound;
					result = new MatchResult(true);
					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;

				if (compound is SqlNotKeyword)
				{
					var c = (SqlNotKeyword)compound;
					yield return bs;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlNotKeyword _");
				builder.Append(")");
			}
		}
		public partial class SqlNotNullClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Option matcher for the clause's optional Not property, following the same
			/// present-versus-specified rule used for the optional properties above.
			/// </summary>
			private OptionMatcher NotPropMatcher;

			/// <summary>
			/// Stores the given option matcher; the match and pattern methods of this partial class
			/// read it from this field.
			/// </summary>
			public SqlNotNullClauseMatcher(OptionMatcher NotPropMatcher) : base()
			{
				this.NotPropMatcher = NotPropMatcher;
			}
		}
		#endregion
	}
}
