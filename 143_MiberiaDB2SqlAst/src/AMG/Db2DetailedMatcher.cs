/*
 * Matches DB2 index and storage clause nodes by type, one matcher per node type, each built from
 * sub-matchers for that node's properties. Match checks the node's runtime type, then checks each
 * property in declaration order, combining the successful results. It returns the first failing
 * result as soon as one occurs. MultiMatchCompound does the same work lazily: it threads a binding
 * state from currBs through nested loops, one loop per property, and yields every complete
 * combination the sub-matchers produce. Optional properties use an OptionMatcher, whose Specified
 * flag must agree with whether the property is present, and GenerateMatchinePattern writes each
 * matcher back out as nested pattern text.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		public partial class Db2DetailedMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Yields each binding state reached by matching the optional SampledUnsampled property
			/// from currBs; a node of any other type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2Detailed)
				{
					Db2Detailed db2Detailed = (Db2Detailed)compound;
					IEnumerable<IMatchResult> matches2;
					// The presence rule: a present value is matched only when the option matcher
					// is specified, and an absent value passes only when it is not. Either
					// mismatch ends the sequence empty, so a node with SampledUnsampled set,
					// checked against an unspecified matcher, yields zero results.
					if (db2Detailed.SampledUnsampled != default && SampledUnsampledPropMatcher.Specified)
					{
						matches2 = SampledUnsampledPropMatcher.Matcher.MultiMatchAtom(db2Detailed.SampledUnsampled.Value, result, ctxt);
					}
					else if (db2Detailed.SampledUnsampled == default && !SampledUnsampledPropMatcher.Specified)
					{
						// Absent on both sides is a success that binds nothing, so currBs itself
						// becomes the single result.
						matches2 = MatchResult.SingleElementSequence(result);
					}
					else
					{
						yield break;
					}
					// Every state the option matcher produces is yielded in the order it is
					// produced, so the caller can try each alternative binding in turn.
					foreach (IMatchResult tempMatch2 in matches2)
					{
						result = tempMatch2;
						yield return result;
					}
				}
			}
			/// <summary>
			/// For a sub-pattern P this writes (Db2Detailed _: ((@`_.SampledUnsampled` :P))), where
			/// _ names the node and the backquoted path selects its property.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2Detailed _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SampledUnsampled` :");
				SampledUnsampledPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2EraseYesNo node by its single required Keyword atom.
		/// </summary>
		public class Db2EraseYesNoMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher applied to the Keyword atom in all three methods.
			/// </summary>
			private IMatcher KeywordPropMatcher;

			public Db2EraseYesNoMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// Returns Fail for any other node type; otherwise it starts from an empty successful
			/// result and combines in the keyword's result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2EraseYesNo)
				{
					Db2EraseYesNo db2EraseYesNo = (Db2EraseYesNo)compound;
					result = new MatchResult(true);
					IMatchResult matchResult = KeywordPropMatcher.MatchAtom((Atom)db2EraseYesNo.Keyword);
					if (!matchResult.Success)
					{
						// The failing sub-result is returned as is rather than MatchResult.Fail,
						// so whatever the keyword matcher reports reaches the caller unchanged.
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2EraseYesNo)
				{
					Db2EraseYesNo db2EraseYesNo = (Db2EraseYesNo)compound;
					// Each state the keyword matcher yields from currBs is passed straight
					// through, so the number of results equals the keyword matcher's count, and
					// zero results means no match.
					foreach (IMatchResult tempMatch2 in KeywordPropMatcher.MultiMatchAtom(db2EraseYesNo.Keyword, result, ctxt))
					{
						result = tempMatch2;
						yield return result;
					}
				}
			}
			/// <summary>
			/// Produces (Db2EraseYesNo _: ((@`_.Keyword` :K))) around the keyword matcher's own
			/// text K.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2EraseYesNo _");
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
		/// Matches a Db2ExtendUsing node on four properties in the fixed order name, optional left
		/// parenthesis, constant expression list, optional right parenthesis. All three methods use
		/// this same order.
		/// </summary>
		public class Db2ExtendUsingMatcher: BaseTypeMatcher
		{
			private IMatcher IndexExtensionNamePropMatcher;
			private OptionMatcher LparPropMatcher;
			/// <summary>
			/// Sequence matcher for the SqlExpr constant list; the list is handed to it whole, not
			/// element by element.
			/// </summary>
			private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ConstantExpressionListPropMatcher;
			private OptionMatcher RparPropMatcher;

			public Db2ExtendUsingMatcher(IMatcher IndexExtensionNamePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ConstantExpressionListPropMatcher, OptionMatcher RparPropMatcher)
			{
				this.IndexExtensionNamePropMatcher = IndexExtensionNamePropMatcher;
				this.LparPropMatcher = LparPropMatcher;
				this.ConstantExpressionListPropMatcher = ConstantExpressionListPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
			}
			/// <summary>
			/// Checks the properties one at a time and stops at the first failure, so a bad name is
			/// reported without the list or the parentheses being examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2ExtendUsing)
				{
					Db2ExtendUsing db2ExtendUsing = (Db2ExtendUsing)compound;
					result = new MatchResult(true);
					IMatchResult matchResult = IndexExtensionNamePropMatcher.MatchCompound(db2ExtendUsing.IndexExtensionName);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					// The parentheses follow the presence rule: present and specified means the
					// atom is matched, absent and unspecified passes, and any other pairing fails.
					if (db2ExtendUsing.Lpar != default && LparPropMatcher.Specified)
					{
						matchResult = LparPropMatcher.Matcher.MatchAtom(db2ExtendUsing.Lpar.Value);
					}
					else if (db2ExtendUsing.Lpar == default && !LparPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						// A parenthesis present with an unspecified option matcher, or specified
						// with nothing present, fails the whole node.
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					// The list matcher receives 0 and the entire list, and its result alone
					// decides whether this step succeeds.
					matchResult = ConstantExpressionListPropMatcher.Match(0, db2ExtendUsing.ConstantExpressionList);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					if (db2ExtendUsing.Rpar != default && RparPropMatcher.Specified)
					{
						matchResult = RparPropMatcher.Matcher.MatchAtom(db2ExtendUsing.Rpar.Value);
					}
					else if (db2ExtendUsing.Rpar == default && !RparPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Enumerates depth first: for each name result, each Lpar result, each list result and
			/// each Rpar result, one state is yielded. For example, two name results, one Lpar
			/// pass-through, two list results and one Rpar match give four yields, all for the
			/// first name before any for the second.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// result2 carries the current binding state downward; each loop level reassigns it
				// before descending, so inner matchers start from the state the outer ones chose.
				IMatchResult result2 = currBs;
				if (compound is Db2ExtendUsing)
				{
					Db2ExtendUsing db2ExtendUsing = (Db2ExtendUsing)compound;
					foreach (IMatchResult tempMatch2 in IndexExtensionNamePropMatcher.MultiMatchCompound(db2ExtendUsing.IndexExtensionName, result2, ctxt))
					{
						result2 = tempMatch2;
						IEnumerable<IMatchResult> tempMatches;
						// The Lpar presence check sits inside the name loop, but its outcome
						// depends only on the node and the option matcher, not on the binding
						// state.
						if (db2ExtendUsing.Lpar != default && LparPropMatcher.Specified)
						{
							tempMatches = LparPropMatcher.Matcher.MultiMatchAtom(db2ExtendUsing.Lpar.Value, result2, ctxt);
						}
						else if (db2ExtendUsing.Lpar == default && !LparPropMatcher.Specified)
						{
							tempMatches = MatchResult.SingleElementSequence(result2);
						}
						else
						{
							// On an Lpar mismatch, break leaves the name loop, and because nothing
							// follows that loop, the sequence ends with no results.
							break;
						}
						foreach (IMatchResult tempMatch3 in tempMatches)
						{
							IEnumerable<IMatchResult> tempMatches2;
							result2 = tempMatch3;
							// Each list result is tried in turn, and for each one the right
							// parenthesis is checked again from that list state.
							foreach (IMatchResult tempMatch5 in ConstantExpressionListPropMatcher.MultiMatch(0, db2ExtendUsing.ConstantExpressionList, result2, ctxt))
							{
								result2 = tempMatch5;
								if (db2ExtendUsing.Rpar != default && RparPropMatcher.Specified)
								{
									tempMatches2 = RparPropMatcher.Matcher.MultiMatchAtom(db2ExtendUsing.Rpar.Value, result2, ctxt);
								}
								else if (db2ExtendUsing.Rpar == default && !RparPropMatcher.Specified)
								{
									tempMatches2 = MatchResult.SingleElementSequence(result2);
								}
								else
								{
									// An Rpar mismatch is likewise independent of earlier choices,
									// so ending the entire sequence here gives the same outcome as
									// trying the other alternatives.
									yield break;
								}
								foreach (IMatchResult tempMatch7 in tempMatches2)
								{
									result2 = tempMatch7;
									yield return result2;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Properties are joined with &amp; inside one group, giving (Db2ExtendUsing _:
			/// ((@`_.IndexExtensionName` :N)&amp;(@`_.Lpar` :L)&amp;(@`_.ConstantExpressionList`
			/// :C)&amp;(@`_.Rpar` :R))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2ExtendUsing _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IndexExtensionName` :");
				IndexExtensionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ConstantExpressionList` :");
				ConstantExpressionListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2FreePage node by its IntegerValue, which is matched as a compound rather
		/// than an atom.
		/// </summary>
		public class Db2FreePageMatcher: BaseTypeMatcher
		{
			private IMatcher IntegerValuePropMatcher;

			public Db2FreePageMatcher(IMatcher IntegerValuePropMatcher)
			{
				this.IntegerValuePropMatcher = IntegerValuePropMatcher;
			}
			/// <summary>
			/// For a Db2FreePage node the result is the empty success combined with the
			/// IntegerValue result, or the failing sub-result itself; any other type gets Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2FreePage)
				{
					Db2FreePage db2FreePage = (Db2FreePage)compound;
					result = new MatchResult(true);
					IMatchResult matchResult = IntegerValuePropMatcher.MatchCompound(db2FreePage.IntegerValue);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Passes each state from the IntegerValue matcher straight through, starting from
			/// currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2FreePage)
				{
					Db2FreePage db2FreePage = (Db2FreePage)compound;
					foreach (IMatchResult tempMatch2 in IntegerValuePropMatcher.MultiMatchCompound(db2FreePage.IntegerValue, result, ctxt))
					{
						result = tempMatch2;
						yield return result;
					}
				}
			}
			/// <summary>
			/// For a value pattern V this produces (Db2FreePage _: ((@`_.IntegerValue` :V))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2FreePage _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IntegerValue` :");
				IntegerValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2Gbpcache node by its Keyword atom alone.
		/// </summary>
		public class Db2GbpcacheMatcher: BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;

			public Db2GbpcacheMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// A wrong node type gives Fail; otherwise the keyword's failure, if any, is returned
			/// directly, and a success is combined onto the empty result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2Gbpcache)
				{
					Db2Gbpcache db2Gbpcache = (Db2Gbpcache)compound;
					result = new MatchResult(true);
					IMatchResult matchResult = KeywordPropMatcher.MatchAtom(db2Gbpcache.Keyword);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields each state the keyword matcher derives from currBs, in the order it produces
			/// them.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2Gbpcache)
				{
					Db2Gbpcache db2Gbpcache = (Db2Gbpcache)compound;
					foreach (IMatchResult tempMatch2 in KeywordPropMatcher.MultiMatchAtom(db2Gbpcache.Keyword, result, ctxt))
					{
						result = tempMatch2;
						yield return result;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2Gbpcache _");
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
		/// Matches a Db2IndexOptionPctfree node by an optional LEVELTWO atom followed by a required
		/// Pctfree compound.
		/// </summary>
		public class Db2IndexOptionPctfreeMatcher: BaseTypeMatcher
		{
			private OptionMatcher LEVELTWOPropMatcher;
			private IMatcher PctfreePropMatcher;

			public Db2IndexOptionPctfreeMatcher(OptionMatcher LEVELTWOPropMatcher, IMatcher PctfreePropMatcher)
			{
				this.LEVELTWOPropMatcher = LEVELTWOPropMatcher;
				this.PctfreePropMatcher = PctfreePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2IndexOptionPctfree)
				{
					Db2IndexOptionPctfree db2IndexOptionPctfree = (Db2IndexOptionPctfree)compound;
					result = new MatchResult(true);
					IMatchResult matchResult;
					// LEVELTWO follows the presence rule, so an absent LEVELTWO only matches an
					// unspecified option matcher.
					if (db2IndexOptionPctfree.LEVELTWO != default && LEVELTWOPropMatcher.Specified)
					{
						matchResult = LEVELTWOPropMatcher.Matcher.MatchAtom(db2IndexOptionPctfree.LEVELTWO.Value);
					}
					else if (db2IndexOptionPctfree.LEVELTWO == default && !LEVELTWOPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					// Pctfree is checked only after LEVELTWO passes, and its result is combined
					// onto the LEVELTWO result.
					matchResult = PctfreePropMatcher.MatchCompound(db2IndexOptionPctfree.Pctfree);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// The LEVELTWO check runs once, before any enumeration, because it does not depend on
			/// binding state; each state it yields then seeds the Pctfree matcher.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2IndexOptionPctfree)
				{
					Db2IndexOptionPctfree db2IndexOptionPctfree = (Db2IndexOptionPctfree)compound;
					IEnumerable<IMatchResult> tempMatches;
					if (db2IndexOptionPctfree.LEVELTWO != default && LEVELTWOPropMatcher.Specified)
					{
						tempMatches = LEVELTWOPropMatcher.Matcher.MultiMatchAtom(db2IndexOptionPctfree.LEVELTWO.Value, result, ctxt);
					}
					else if (db2IndexOptionPctfree.LEVELTWO == default && !LEVELTWOPropMatcher.Specified)
					{
						// With LEVELTWO absent and unspecified, currBs flows on unchanged, so the
						// yields are exactly Pctfree's matches from currBs.
						tempMatches = MatchResult.SingleElementSequence(result);
					}
					else
					{
						// A LEVELTWO presence mismatch yields nothing, so Pctfree is never
						// examined.
						yield break;
					}
					foreach (IMatchResult tempMatch2 in tempMatches)
					{
						result = tempMatch2;
						foreach (IMatchResult tempMatch3 in PctfreePropMatcher.MultiMatchCompound(db2IndexOptionPctfree.Pctfree, result, ctxt))
						{
							result = tempMatch3;
							yield return result;
						}
					}
				}
			}
			/// <summary>
			/// Two properties joined by &amp;, as in (Db2IndexOptionPctfree _: ((@`_.LEVELTWO`
			/// :L)&amp;(@`_.Pctfree` :P))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2IndexOptionPctfree _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LEVELTWO` :");
				LEVELTWOPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Pctfree` :");
				PctfreePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2InTablespace node by its TablespaceName compound.
		/// </summary>
		public class Db2InTablespaceMatcher: BaseTypeMatcher
		{
			private IMatcher TablespaceNamePropMatcher;

			public Db2InTablespaceMatcher(IMatcher TablespaceNamePropMatcher)
			{
				this.TablespaceNamePropMatcher = TablespaceNamePropMatcher;
			}
			/// <summary>
			/// Fails on a wrong type, otherwise returns the tablespace name's failing result or its
			/// combination with the empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2InTablespace)
				{
					Db2InTablespace db2InTablespace = (Db2InTablespace)compound;
					result = new MatchResult(true);
					IMatchResult matchResult = TablespaceNamePropMatcher.MatchCompound(db2InTablespace.TablespaceName);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Each state the name matcher yields from currBs is yielded in turn.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2InTablespace)
				{
					Db2InTablespace db2InTablespace = (Db2InTablespace)compound;
					foreach (IMatchResult tempMatch2 in TablespaceNamePropMatcher.MultiMatchCompound(db2InTablespace.TablespaceName, result, ctxt))
					{
						result = tempMatch2;
						yield return result;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2InTablespace _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TablespaceName` :");
				TablespaceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2Minpctused node by its Value compound.
		/// </summary>
		public class Db2MinpctusedMatcher: BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public Db2MinpctusedMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			/// <summary>
			/// Same shape as the other single-property matchers: type test, one sub-match, early
			/// return on failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2Minpctused)
				{
					Db2Minpctused db2Minpctused = (Db2Minpctused)compound;
					result = new MatchResult(true);
					IMatchResult matchResult = ValuePropMatcher.MatchCompound(db2Minpctused.Value);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields every state the Value matcher derives from currBs; none for other node types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2Minpctused)
				{
					Db2Minpctused db2Minpctused = (Db2Minpctused)compound;
					foreach (IMatchResult tempMatch2 in ValuePropMatcher.MultiMatchCompound(db2Minpctused.Value, result, ctxt))
					{
						result = tempMatch2;
						yield return result;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2Minpctused _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches Db2NoneIndexOption nodes, which carry no matched properties, so only the runtime
		/// type is tested.
		/// </summary>
		public class Db2NoneIndexOptionMatcher: BaseTypeMatcher
		{
			public Db2NoneIndexOptionMatcher()
			{
			}
			/// <summary>
			/// Any Db2NoneIndexOption succeeds with an empty result, and every other node fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2NoneIndexOption)
				{
					Db2NoneIndexOption db2NoneIndexOption = (Db2NoneIndexOption)compound;
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields currBs unchanged exactly once for the right type, and nothing otherwise,
			/// because there is nothing further to bind.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2NoneIndexOption)
				{
					Db2NoneIndexOption db2NoneIndexOption = (Db2NoneIndexOption)compound;
					yield return result;
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// With no properties the pattern is only (Db2NoneIndexOption _).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NoneIndexOption _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2NullKeys node by its IncludeExcludeKeyword atom.
		/// </summary>
		public class Db2NullKeysMatcher: BaseTypeMatcher
		{
			private IMatcher IncludeExcludeKeywordPropMatcher;

			public Db2NullKeysMatcher(IMatcher IncludeExcludeKeywordPropMatcher)
			{
				this.IncludeExcludeKeywordPropMatcher = IncludeExcludeKeywordPropMatcher;
			}
			/// <summary>
			/// The keyword is matched as an atom; its failing result is returned directly, and a
			/// success is combined onto the empty result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2NullKeys)
				{
					Db2NullKeys db2NullKeys = (Db2NullKeys)compound;
					result = new MatchResult(true);
					IMatchResult matchResult = IncludeExcludeKeywordPropMatcher.MatchAtom(db2NullKeys.IncludeExcludeKeyword);
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Passes through each state the keyword matcher yields from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2NullKeys)
				{
					Db2NullKeys db2NullKeys = (Db2NullKeys)compound;
					foreach (IMatchResult tempMatch2 in IncludeExcludeKeywordPropMatcher.MultiMatchAtom(db2NullKeys.IncludeExcludeKeyword, result, ctxt))
					{
						result = tempMatch2;
						yield return result;
					}
				}
			}
			/// <summary>
			/// Produces (Db2NullKeys _: ((@`_.IncludeExcludeKeyword` :K))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NullKeys _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IncludeExcludeKeyword` :");
				IncludeExcludeKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class Db2PaddedMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Option matcher for the Not atom; Specified must agree with whether the node has Not.
			/// </summary>
			private OptionMatcher NotPropMatcher;

			public Db2PaddedMatcher(OptionMatcher NotPropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
			}
			/// <summary>
			/// Succeeds for a Db2Padded node when the presence of Not agrees with
			/// NotPropMatcher.Specified and, when Not is present, its atom matches. For example, a
			/// node without Not checked against an unspecified option matcher succeeds with an
			/// empty combined result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2Padded)
				{
					Db2Padded db2Padded = (Db2Padded)compound;
					result = new MatchResult(true);
					IMatchResult matchResult;
					if (db2Padded.Not != default && NotPropMatcher.Specified)
					{
						matchResult = NotPropMatcher.Matcher.MatchAtom(db2Padded.Not.Value);
					}
					else if (db2Padded.Not == default && !NotPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						// Not present with an unspecified matcher, or absent with a specified one,
						// fails the node.
						matchResult = MatchResult.Fail;
					}
					if (!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
