/*
 * Structural matchers for the PostgreSQL aggregate AST nodes, each holding one sub-matcher per
 * node property and testing the properties in declaration order. Match returns a single result: it
 * combines the per-property results and hands back the first failing one unchanged. The
 * MultiMatchCompound overrides instead nest lazy enumerations, so every combination of alternative
 * results is yielded, with the binding state threaded from one property to the next. Optional
 * properties follow one present/specified rule in every class. GenerateMatchinePattern writes the
 * same structure as text in the pattern language.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

	/// <summary>
	/// Matches a PgAggregateArgumentListClause by its Argument sequence and its optional OrderBy.
	/// </summary>
	public class PgAggregateArgumentListClauseMatcher : BaseTypeMatcher {
		/// <summary>
		/// Matches the whole Argument list as a sequence rather than element by element.
		/// </summary>
		private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Pg.Sql.Ast.PgAggregateArgument> ArgumentPropMatcher;
		/// <summary>
		/// Holds the expectation for OrderBy; Specified says whether the pattern requires a value
		/// there at all.
		/// </summary>
		private Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher;

		public PgAggregateArgumentListClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Pg.Sql.Ast.PgAggregateArgument> ArgumentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher ) {
			this.ArgumentPropMatcher = ArgumentPropMatcher;
			this.OrderByPropMatcher = OrderByPropMatcher;
		}
	
		/// <summary>
		/// Any other node type gets MatchResult.Fail. Otherwise it starts from a successful result
		/// and folds in each property's result with Combine, so what Argument and OrderBy produce
		/// ends up in one result.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is PgAggregateArgumentListClause) {
				PgAggregateArgumentListClause c = (PgAggregateArgumentListClause) compound;
				result = new MatchResult(true);
			
				// Index 0 makes the sequence matcher consider the list from its first element.
				IMatchResult currres = ArgumentPropMatcher.Match(0, c.Argument);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				// Rule for optional properties: if the value is present and the pattern is
				// specified, the sub-matcher decides; if both are absent, it is a trivial success;
				// any mix fails, for example an OrderBy on the node but none in the pattern.
				if (c.OrderBy.HasValue && OrderByPropMatcher.Specified) {
					currres = OrderByPropMatcher.Matcher.MatchCompound(c.OrderBy.Value);
				} else if (!c.OrderBy.HasValue && !OrderByPropMatcher.Specified) {
					currres = new MatchResult(true);
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
			} else {
				result = MatchResult.Fail;
			}
				
			return result;
		}
	
		/// <summary>
		/// Lazily yields every way the node can match, each extending currBs. Argument alternatives
		/// form the outer loop and OrderBy alternatives the inner one, so 2 argument results with 3
		/// OrderBy results each give 6 results. A node of another type yields nothing.
		/// </summary>
		public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is PgAggregateArgumentListClause) {
				PgAggregateArgumentListClause c = (PgAggregateArgumentListClause) compound;
				foreach (IMatchResult bs1 in ArgumentPropMatcher.MultiMatch(0, c.Argument, bs, ctxt)) {
					// bs is reassigned at the head of each loop, so each branch starts from its
					// own bindings and not from those left by a deeper level of a previous branch.
					bs = bs1;
				
					IEnumerable<IMatchResult> seq28 = default(IEnumerable<IMatchResult>);
					if (c.OrderBy.HasValue && OrderByPropMatcher.Specified) {
						seq28 = OrderByPropMatcher.Matcher.MultiMatchCompound(c.OrderBy.Value, bs, ctxt);
					} else if (!c.OrderBy.HasValue && !OrderByPropMatcher.Specified) {
						// When the value is absent on both sides, the current bindings pass
						// through unchanged as the single result.
						seq28 = MatchResult.SingleElementSequence(bs);
					} else {
						// This check depends only on the node and the pattern, not on bs, so
						// ending the whole sequence here loses no results that a later Argument
						// alternative could give.
						yield break;
					}
				
					foreach (IMatchResult bs2 in seq28) {
						bs = bs2;
						yield return bs;
					}
				
				}
			}
		
		}
	
		/// <summary>
		/// Writes the node type bound to _ and each property as @`_.Name` followed by its
		/// sub-pattern, joined by &amp;. With sub-patterns A and O the output is
		/// (PgAggregateArgumentListClause _: ((@`_.Argument` :A)&amp;(@`_.OrderBy` :O))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("PgAggregateArgumentListClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Argument` :" );
			ArgumentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.OrderBy` :" );
			OrderByPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}	
	}

	/// <summary>
	/// Matches a PgAggregateArgument on its optional Mode, its optional Name and its required Type,
	/// in that order.
	/// </summary>
	public class PgAggregateArgumentMatcher : BaseTypeMatcher {
		private Zenletia.Common.Tools.Matching.OptionMatcher ModePropMatcher;
		private Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher;
		private Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;

		public PgAggregateArgumentMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ModePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher ) {
			this.ModePropMatcher = ModePropMatcher;
			this.NamePropMatcher = NamePropMatcher;
			this.TypePropMatcher = TypePropMatcher;
		}
	
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is PgAggregateArgument) {
				PgAggregateArgument c = (PgAggregateArgument) compound;
				result = new MatchResult(true);
			
				IMatchResult currres;
				if (c.Mode.HasValue && ModePropMatcher.Specified) {
					// Mode is matched as an atom, while Name and Type are matched as compounds.
					currres = ModePropMatcher.Matcher.MatchAtom(c.Mode.Value);
				} else if (!c.Mode.HasValue && !ModePropMatcher.Specified) {
					currres = new MatchResult(true);
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				// Name uses the same present/specified rule as Mode, so a named argument fails
				// against a pattern without a name.
				if (c.Name.HasValue && NamePropMatcher.Specified) {
					currres = NamePropMatcher.Matcher.MatchCompound(c.Name.Value);
				} else if (!c.Name.HasValue && !NamePropMatcher.Specified) {
					currres = new MatchResult(true);
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				// Type is required, so its matcher is called directly, with no presence check.
				currres = TypePropMatcher.MatchCompound(c.Type);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
			} else {
				result = MatchResult.Fail;
			}
				
			return result;
		}
	
		/// <summary>
		/// Three nested levels, Mode, then Name, then Type; each yielded result carries the
		/// bindings of all three. If either optional check fails, the sequence is empty.
		/// </summary>
		public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is PgAggregateArgument) {
				PgAggregateArgument c = (PgAggregateArgument) compound;
			
				IEnumerable<IMatchResult> seq29 = default(IEnumerable<IMatchResult>);
				if (c.Mode.HasValue && ModePropMatcher.Specified) {
					seq29 = ModePropMatcher.Matcher.MultiMatchAtom(c.Mode.Value, bs, ctxt);
				} else if (!c.Mode.HasValue && !ModePropMatcher.Specified) {
					seq29 = MatchResult.SingleElementSequence(bs);
				} else {
					// Nothing has been yielded yet at this point, so ending here simply means no
					// match.
					yield break;
				}
			
				foreach (IMatchResult bs1 in seq29) {
					bs = bs1;
				
					IEnumerable<IMatchResult> seq30 = default(IEnumerable<IMatchResult>);
					if (c.Name.HasValue && NamePropMatcher.Specified) {
						seq30 = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, bs, ctxt);
					} else if (!c.Name.HasValue && !NamePropMatcher.Specified) {
						seq30 = MatchResult.SingleElementSequence(bs);
					} else {
						// As with Mode, this check does not depend on bs, so stopping the iterator
						// during the first Mode alternative drops nothing.
						yield break;
					}
				
					foreach (IMatchResult bs2 in seq30) {
						bs = bs2;
					
						// Only here, at the innermost level, is a result complete and yielded.
						foreach (IMatchResult bs3 in TypePropMatcher.MultiMatchCompound(c.Type, bs, ctxt)) {
							bs = bs3;
							yield return bs;
						}
					
					}
				
				}
			
			}
		
		}
	
		/// <summary>
		/// Uses the same layout as the other pattern writers, with three &amp;-joined terms for
		/// Mode, Name and Type.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("PgAggregateArgument _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Mode` :" );
			ModePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.Name` :" );
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.Type` :" );
			TypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}	
	}

	public partial class PgAggregateOptionMatcher : BaseTypeMatcher {
		/// <summary>
		/// Matches a PgAggregateOption by its required Keyword atom and its optional Equal atom.
		/// </summary>
		private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
		private Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher;

		public PgAggregateOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher ) {
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.EqualPropMatcher = EqualPropMatcher;
		}
	
		/// <summary>
		/// Keyword is checked first, and a failure there is returned before Equal is looked at.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is PgAggregateOption) {
				PgAggregateOption c = (PgAggregateOption) compound;
				result = new MatchResult(true);
			
				IMatchResult currres = KeywordPropMatcher.MatchAtom(c.Keyword);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				// Equal follows the same present/specified rule as the other optional properties.
				if (c.Equal.HasValue && EqualPropMatcher.Specified) {
					currres = EqualPropMatcher.Matcher.MatchAtom(c.Equal.Value);
				} else if (!c.Equal.HasValue && !EqualPropMatcher.Specified) {
					currres = new MatchResult(true);
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
			} else {
				result = MatchResult.Fail;
			}
				
			return result;
		}
	}

	/// <summary>
	/// Works like the option matchers but adds an Expression that is a two-way choice tagged by
	/// Kind.
	/// </summary>
	public class PgAggregateExpressionOptionMatcher : BaseTypeMatcher {
		private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
		private Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher;
		/// <summary>
		/// Its Kind says which alternative the pattern expects, and it must equal the node's
		/// Expression.Kind.
		/// </summary>
		private Zenletia.Common.Tools.Matching.ChoiceMatcher ExpressionPropMatcher;

		public PgAggregateExpressionOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.ChoiceMatcher ExpressionPropMatcher ) {
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.EqualPropMatcher = EqualPropMatcher;
			this.ExpressionPropMatcher = ExpressionPropMatcher;
		}
	
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is PgAggregateExpressionOption) {
				PgAggregateExpressionOption c = (PgAggregateExpressionOption) compound;
				result = new MatchResult(true);
			
				IMatchResult currres = KeywordPropMatcher.MatchAtom(c.Keyword);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				if (c.Equal.HasValue && EqualPropMatcher.Specified) {
					currres = EqualPropMatcher.Matcher.MatchAtom(c.Equal.Value);
				} else if (!c.Equal.HasValue && !EqualPropMatcher.Specified) {
					currres = new MatchResult(true);
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				// Kind 1 holds a compound in Value1 and Kind 2 an atom in Value2. Any other Kind
				// fails even when both sides agree, and so does a Kind that differs from the
				// pattern's. For example, a node of Kind 2 against a pattern of Kind 1 fails
				// without the sub-matcher being called.
				if (c.Expression.Kind == ExpressionPropMatcher.Kind) {
					if (c.Expression.Kind == 1) {
						currres = ExpressionPropMatcher.Matcher.MatchCompound(c.Expression.Value1);
					} else if (c.Expression.Kind == 2) {
						currres = ExpressionPropMatcher.Matcher.MatchAtom(c.Expression.Value2);
					} else {
						currres = MatchResult.Fail;
					}
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
			} else {
				result = MatchResult.Fail;
			}
				
			return result;
		}
	
		/// <summary>
		/// Keyword, Equal and Expression form nested loops in that order, and each yielded result
		/// has passed all three.
		/// </summary>
		public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is PgAggregateExpressionOption) {
				PgAggregateExpressionOption c = (PgAggregateExpressionOption) compound;
			
				foreach (IMatchResult bs1 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt)) {
					bs = bs1;
				
					IEnumerable<IMatchResult> seq31 = default(IEnumerable<IMatchResult>);
					if (c.Equal.HasValue && EqualPropMatcher.Specified) {
						seq31 = EqualPropMatcher.Matcher.MultiMatchAtom(c.Equal.Value, bs, ctxt);
					} else if (!c.Equal.HasValue && !EqualPropMatcher.Specified) {
						seq31 = MatchResult.SingleElementSequence(bs);
					} else {
						yield break;
					}
				
					foreach (IMatchResult bs2 in seq31) {
						bs = bs2;
					
						IEnumerable<IMatchResult> seq32 = default(IEnumerable<IMatchResult>);
						if (c.Expression.Kind == ExpressionPropMatcher.Kind) {
							if (c.Expression.Kind == 1) {
								seq32 = ExpressionPropMatcher.Matcher.MultiMatchCompound(c.Expression.Value1, bs, ctxt);
							} else if (c.Expression.Kind == 2) {
								seq32 = ExpressionPropMatcher.Matcher.MultiMatchAtom(c.Expression.Value2, bs, ctxt);
							} else {
								// The Kind checks depend only on the node and the pattern, so
								// stopping the whole sequence here drops nothing that a later
								// Keyword or Equal alternative could produce.
								yield break;
							}
						} else {
							yield break;
						}
					
						foreach (IMatchResult bs3 in seq32) {
							bs = bs3;
							yield return bs;
						}
					
					}
				
				}
			
			}
		
		}
	
		/// <summary>
		/// Emits three &amp;-joined terms for Keyword, Equal and Expression.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("PgAggregateExpressionOption _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :" );
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.Equal` :" );
			EqualPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.Expression` :" );
			ExpressionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}	
	}

	/// <summary>
	/// Matches a PgAggregateFinalFuncModifyOption by its required Keyword atom, its optional Equal
	/// atom and its required OptionFinalFuncModify atom.
	/// </summary>
	public class PgAggregateFinalFuncModifyOptionMatcher : BaseTypeMatcher {
		private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
		private Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher;
		private Zenletia.Common.Tools.Matching.IMatcher OptionFinalFuncModifyPropMatcher;

		public PgAggregateFinalFuncModifyOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OptionFinalFuncModifyPropMatcher ) {
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.EqualPropMatcher = EqualPropMatcher;
			this.OptionFinalFuncModifyPropMatcher = OptionFinalFuncModifyPropMatcher;
		}
	
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is PgAggregateFinalFuncModifyOption) {
				PgAggregateFinalFuncModifyOption c = (PgAggregateFinalFuncModifyOption) compound;
				result = new MatchResult(true);
			
				IMatchResult currres = KeywordPropMatcher.MatchAtom(c.Keyword);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				if (c.Equal.HasValue && EqualPropMatcher.Specified) {
					currres = EqualPropMatcher.Matcher.MatchAtom(c.Equal.Value);
				} else if (!c.Equal.HasValue && !EqualPropMatcher.Specified) {
					currres = new MatchResult(true);
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				// OptionFinalFuncModify is matched as an atom, unlike Name in the name-option
				// matcher, which is a compound.
				currres = OptionFinalFuncModifyPropMatcher.MatchAtom(c.OptionFinalFuncModify);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
			} else {
				result = MatchResult.Fail;
			}
				
			return result;
		}
	
		/// <summary>
		/// Yields the cross product of the Keyword, Equal and OptionFinalFuncModify alternatives,
		/// each level extending the bindings of the level above.
		/// </summary>
		public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is PgAggregateFinalFuncModifyOption) {
				PgAggregateFinalFuncModifyOption c = (PgAggregateFinalFuncModifyOption) compound;
			
				foreach (IMatchResult bs1 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt)) {
					bs = bs1;
				
					IEnumerable<IMatchResult> seq33 = default(IEnumerable<IMatchResult>);
					if (c.Equal.HasValue && EqualPropMatcher.Specified) {
						seq33 = EqualPropMatcher.Matcher.MultiMatchAtom(c.Equal.Value, bs, ctxt);
					} else if (!c.Equal.HasValue && !EqualPropMatcher.Specified) {
						seq33 = MatchResult.SingleElementSequence(bs);
					} else {
						// The Equal mismatch does not depend on the Keyword alternative, so ending
						// the sequence here loses nothing.
						yield break;
					}
				
					foreach (IMatchResult bs2 in seq33) {
						bs = bs2;
					
						foreach (IMatchResult bs3 in OptionFinalFuncModifyPropMatcher.MultiMatchAtom(c.OptionFinalFuncModify, bs, ctxt)) {
							bs = bs3;
							yield return bs;
						}
					
					}
				
				}
			
			}
		
		}
	
		/// <summary>
		/// Emits three &amp;-joined terms for Keyword, Equal and OptionFinalFuncModify.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("PgAggregateFinalFuncModifyOption _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :" );
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.Equal` :" );
			EqualPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.OptionFinalFuncModify` :" );
			OptionFinalFuncModifyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}	
	}

	/// <summary>
	/// Has the same shape as the final-func option matcher, except that the third property, Name,
	/// is matched as a compound.
	/// </summary>
	public class PgAggregateNameOptionMatcher : BaseTypeMatcher {
		private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
		private Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher;
		private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

		public PgAggregateNameOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher ) {
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.EqualPropMatcher = EqualPropMatcher;
			this.NamePropMatcher = NamePropMatcher;
		}
	
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is PgAggregateNameOption) {
				PgAggregateNameOption c = (PgAggregateNameOption) compound;
				result = new MatchResult(true);
			
				IMatchResult currres = KeywordPropMatcher.MatchAtom(c.Keyword);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				if (c.Equal.HasValue && EqualPropMatcher.Specified) {
					currres = EqualPropMatcher.Matcher.MatchAtom(c.Equal.Value);
				} else if (!c.Equal.HasValue && !EqualPropMatcher.Specified) {
					currres = new MatchResult(true);
				} else {
					currres = MatchResult.Fail;
				}
			
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
				// A failing Name result is returned as is; the results already combined from
				// Keyword and Equal are dropped.
				currres = NamePropMatcher.MatchCompound(c.Name);
				if (!currres.Success) {
					return currres; // Fast Fail
				} else {
					result = result.Combine(currres);
				}
			
			} else {
				result = MatchResult.Fail;
			}
				
			return result;
		}
	
		/// <summary>
		/// Nests Keyword, Equal and Name in that order and yields only the combinations that pass
		/// all three.
		/// </summary>
		public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult bs = currBs;
			if (compound is PgAggregateNameOption) {
				PgAggregateNameOption c = (PgAggregateNameOption) compound;
			
				foreach (IMatchResult bs1 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt)) {
					bs = bs1;
				
					IEnumerable<IMatchResult> seq34 = default(IEnumerable<IMatchResult>);
					if (c.Equal.HasValue && EqualPropMatcher.Specified) {
						seq34 = EqualPropMatcher.Matcher.MultiMatchAtom(c.Equal.Value, bs, ctxt);
					} else if (!c.Equal.HasValue && !EqualPropMatcher.Specified) {
						seq34 = MatchResult.SingleElementSequence(bs);
					} else {
						yield break;
					}
				
					foreach (IMatchResult bs2 in seq34) {
						bs = bs2;
					
						foreach (IMatchResult bs3 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt)) {
							bs = bs3;
							yield return bs;
						}
					
					}
				
				}
			
			}
		
		}
	
		/// <summary>
		/// Emits three &amp;-joined terms for Keyword, Equal and Name.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("PgAggregateNameOption _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :" );
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.Equal` :" );
			EqualPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&" );
			builder.Append("(");
			builder.Append("@`_.Name` :" );
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}	
	}
    }
}
