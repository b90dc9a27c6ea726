/*
 * Matches T-SQL syntax tree nodes (login creation, partition function and scheme creation,
 * procedure headers, encryption and execute options) against a tree of per-property sub-matchers.
 * Each matcher works in three ways. Match gives one result: it checks the node type, then tests
 * each property in a fixed order and merges the results. MultiMatchCompound threads a binding
 * result through nested loops so that each combination of sub-matcher alternatives yields its own
 * result. GenerateMatchinePattern writes a textual pattern whose properties appear in that same
 * order.
 */
using System.Collections.Generic;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {

		/// <summary>
		/// Matches a TSqlCreateLoginStatement node. LoginName is always checked, while WithOption
		/// and ExternalProvider are optional on the node and are paired with OptionMatcher wrappers
		/// that say whether the pattern expects them.
		/// </summary>
		public class TSqlCreateLoginStatementMatcher : BaseTypeMatcher {
			private IMatcher LoginNamePropMatcher;
			/// <summary>
			/// Its Specified flag must agree with whether the node has a WithOption. Its inner
			/// Matcher is only consulted when both are present.
			/// </summary>
			private OptionMatcher WithOptionPropMatcher;
			private OptionMatcher ExternalProviderPropMatcher;
			public TSqlCreateLoginStatementMatcher(IMatcher LoginNamePropMatcher, OptionMatcher WithOptionPropMatcher, OptionMatcher ExternalProviderPropMatcher) {
				this.LoginNamePropMatcher = LoginNamePropMatcher;
				this.WithOptionPropMatcher = WithOptionPropMatcher;
				this.ExternalProviderPropMatcher = ExternalProviderPropMatcher;
			}
			/// <summary>
			/// Checks LoginName, then WithOption, then ExternalProvider. On the first failure it
			/// returns that sub-matcher's own failing result rather than MatchResult.Fail, so
			/// callers get whatever that result carries. Successful results are folded together
			/// with Combine, so the returned result holds every property's contribution.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlCreateLoginStatement) {
					var comp = (TSqlCreateLoginStatement)compound;
					// Starts from an empty success so that the first Combine simply takes on the
					// LoginName result.
					var ret = new MatchResult(true);
					{
						var curRet = this.LoginNamePropMatcher.MatchCompound(comp.LoginName);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					// Presence rule for an optional property: if the node has a value and the
					// pattern specifies one, run the inner matcher. If neither has one, succeed.
					// Any disagreement fails. For example, a login statement with a WITH option
					// checked against a matcher whose WithOption is unspecified falls to the final
					// else and returns MatchResult.Fail.
					if (comp.WithOption.HasValue && this.WithOptionPropMatcher.Specified) {
						var curRet = this.WithOptionPropMatcher.Matcher.MatchCompound(comp.WithOption.Value);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else if (!comp.WithOption.HasValue && !this.WithOptionPropMatcher.Specified) {
						// The both-absent case adds a plain success. The Success test here can
						// never fail; it keeps this branch shaped like the others.
						var curRet = new MatchResult(true);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else {
						return MatchResult.Fail;
					}
					// ExternalProvider follows the same three-way presence rule as WithOption, and
					// it is only reached once WithOption has passed.
					if (comp.ExternalProvider.HasValue && this.ExternalProviderPropMatcher.Specified) {
						var curRet = this.ExternalProviderPropMatcher.Matcher.MatchCompound(comp.ExternalProvider.Value);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else if (!comp.ExternalProvider.HasValue && !this.ExternalProviderPropMatcher.Specified) {
						var curRet = new MatchResult(true);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else {
						return MatchResult.Fail;
					}
					return ret;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Backtracking form of Match. Each property's sub-matcher receives the result produced
			/// by the level above and may yield several results, and each of those feeds the next
			/// level. For example, if LoginName yields 2 results, WithOption yields 3 for each, and
			/// ExternalProvider is absent on both sides, 6 results come out. A node of another type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				// ret is overwritten at each level. Every outer iteration reassigns it before
				// descending, so each inner call starts from its own outer alternative and not
				// from a sibling's result.
				var ret = currBs;
				if (compound is TSqlCreateLoginStatement) {
					var comp = (TSqlCreateLoginStatement)compound;
					foreach (var currBs1 in this.LoginNamePropMatcher.MultiMatchCompound(comp.LoginName, ret, ctxt)) {
						ret = currBs1;
						if (comp.WithOption.HasValue && this.WithOptionPropMatcher.Specified) {
							foreach (var currBs2 in this.WithOptionPropMatcher.Matcher.MultiMatchCompound(comp.WithOption.Value, ret, ctxt)) {
								ret = currBs2;
								if (comp.ExternalProvider.HasValue && this.ExternalProviderPropMatcher.Specified) {
									foreach (var currBs3 in this.ExternalProviderPropMatcher.Matcher.MultiMatchCompound(comp.ExternalProvider.Value, ret, ctxt)) {
										ret = currBs3;
										yield return ret;
									}
								} else if (!comp.ExternalProvider.HasValue && !this.ExternalProviderPropMatcher.Specified) {
									yield return ret;
								} else {
									// A presence mismatch on ExternalProvider ends the whole
									// enumeration, not just this branch. The mismatch depends only
									// on the node and the matcher, so it is hit on the first pass
									// and nothing is yielded.
									yield break;
								}
							}
						} else if (!comp.WithOption.HasValue && !this.WithOptionPropMatcher.Specified) {
							if (comp.ExternalProvider.HasValue && this.ExternalProviderPropMatcher.Specified) {
								foreach (var currBs2 in this.ExternalProviderPropMatcher.Matcher.MultiMatchCompound(comp.ExternalProvider.Value, ret, ctxt)) {
									ret = currBs2;
									yield return ret;
								}
							} else if (!comp.ExternalProvider.HasValue && !this.ExternalProviderPropMatcher.Specified) {
								yield return ret;
							} else {
								yield break;
							}
						} else {
							// A WithOption presence mismatch ends the sequence inside the first
							// LoginName iteration, before anything is yielded.
							yield break;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlCreateLoginStatement _: (" followed by one "(@`_.Prop` :pattern)" group
			/// per property joined by "&amp;", then closes both open parentheses. The properties
			/// appear in the order the match methods test them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlCreateLoginStatement _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.LoginName` :");
					this.LoginNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.WithOption` :");
					this.WithOptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.ExternalProvider` :");
					this.ExternalProviderPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				// Closes the property group opened by ": (", and then the outermost parenthesis.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlCreatePartitionFunction node. Name and ParameterType are required
		/// compounds, LeftRight is an optional atom, and BoundaryValues is a sequence of SQL
		/// expressions.
		/// </summary>
		public class TSqlCreatePartitionFunctionMatcher : BaseTypeMatcher {
			private IMatcher NamePropMatcher;
			private IMatcher ParameterTypePropMatcher;
			private OptionMatcher LeftRightPropMatcher;
			/// <summary>
			/// Sequence matcher for the BoundaryValues list. Both match paths start it at index 0,
			/// so the pattern applies from the beginning of the list.
			/// </summary>
			private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> BoundaryValuesPropMatcher;
			public TSqlCreatePartitionFunctionMatcher(IMatcher NamePropMatcher, IMatcher ParameterTypePropMatcher, OptionMatcher LeftRightPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> BoundaryValuesPropMatcher) {
				this.NamePropMatcher = NamePropMatcher;
				this.ParameterTypePropMatcher = ParameterTypePropMatcher;
				this.LeftRightPropMatcher = LeftRightPropMatcher;
				this.BoundaryValuesPropMatcher = BoundaryValuesPropMatcher;
			}
			/// <summary>
			/// Tests properties in declaration order and returns the first failing sub-result.
			/// BoundaryValues is only examined once the LeftRight presence rule has passed.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlCreatePartitionFunction) {
					var comp = (TSqlCreatePartitionFunction)compound;
					var ret = new MatchResult(true);
					{
						var curRet = this.NamePropMatcher.MatchCompound(comp.Name);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					{
						var curRet = this.ParameterTypePropMatcher.MatchCompound(comp.ParameterType);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					// LeftRight is matched with MatchAtom rather than MatchCompound, so its inner
					// matcher sees an atom value. It is present only when both the node and the
					// pattern have it.
					if (comp.LeftRight.HasValue && this.LeftRightPropMatcher.Specified) {
						var curRet = this.LeftRightPropMatcher.Matcher.MatchAtom(comp.LeftRight.Value);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else if (!comp.LeftRight.HasValue && !this.LeftRightPropMatcher.Specified) {
						var curRet = new MatchResult(true);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else {
						return MatchResult.Fail;
					}
					{
						// The sequence matcher returns one result covering the whole list from
						// position 0, and that result is combined like any single property.
						var curRet = this.BoundaryValuesPropMatcher.Match(0, comp.BoundaryValues);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					return ret;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Four nested levels. The BoundaryValues loop appears in both LeftRight branches, so
			/// sequence alternatives are enumerated whether or not LeftRight is present. A
			/// LeftRight presence mismatch yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var ret = currBs;
				if (compound is TSqlCreatePartitionFunction) {
					var comp = (TSqlCreatePartitionFunction)compound;
					foreach (var currBs1 in this.NamePropMatcher.MultiMatchCompound(comp.Name, ret, ctxt)) {
						ret = currBs1;
						foreach (var currBs2 in this.ParameterTypePropMatcher.MultiMatchCompound(comp.ParameterType, ret, ctxt)) {
							ret = currBs2;
							if (comp.LeftRight.HasValue && this.LeftRightPropMatcher.Specified) {
								foreach (var currBs3 in this.LeftRightPropMatcher.Matcher.MultiMatchAtom(comp.LeftRight.Value, ret, ctxt)) {
									ret = currBs3;
									// Each alternative split of BoundaryValues is yielded with the
									// bindings gathered from Name, ParameterType and LeftRight.
									foreach (var currBs4 in this.BoundaryValuesPropMatcher.MultiMatch(0, comp.BoundaryValues, ret, ctxt)) {
										ret = currBs4;
										yield return ret;
									}
								}
							} else if (!comp.LeftRight.HasValue && !this.LeftRightPropMatcher.Specified) {
								foreach (var currBs3 in this.BoundaryValuesPropMatcher.MultiMatch(0, comp.BoundaryValues, ret, ctxt)) {
									ret = currBs3;
									yield return ret;
								}
							} else {
								yield break;
							}
						}
					}
				}
			}
			/// <summary>
			/// Same pattern layout as the other matchers: the type name with "_", then four
			/// "&amp;"-joined property groups in match order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlCreatePartitionFunction _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Name` :");
					this.NamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.ParameterType` :");
					this.ParameterTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.LeftRight` :");
					this.LeftRightPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.BoundaryValues` :");
					this.BoundaryValuesPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlCreatePartitionScheme node. Name and FunctionName are required compounds,
		/// All is an optional atom, and FileGroups is a sequence of SQL names.
		/// </summary>
		public class TSqlCreatePartitionSchemeMatcher : BaseTypeMatcher {
			private IMatcher NamePropMatcher;
			private IMatcher FunctionNamePropMatcher;
			private OptionMatcher AllPropMatcher;
			/// <summary>
			/// Sequence matcher over the FileGroups list, always started at index 0.
			/// </summary>
			private ISeqMatcher<Miberia.AnsiSql.AST.SqlName> FileGroupsPropMatcher;
			public TSqlCreatePartitionSchemeMatcher(IMatcher NamePropMatcher, IMatcher FunctionNamePropMatcher, OptionMatcher AllPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> FileGroupsPropMatcher) {
				this.NamePropMatcher = NamePropMatcher;
				this.FunctionNamePropMatcher = FunctionNamePropMatcher;
				this.AllPropMatcher = AllPropMatcher;
				this.FileGroupsPropMatcher = FileGroupsPropMatcher;
			}
			/// <summary>
			/// Same flow as the partition function matcher: two required compounds, the optional
			/// All under the presence rule, then the sequence. The first failing sub-result is
			/// returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlCreatePartitionScheme) {
					var comp = (TSqlCreatePartitionScheme)compound;
					var ret = new MatchResult(true);
					{
						var curRet = this.NamePropMatcher.MatchCompound(comp.Name);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					{
						var curRet = this.FunctionNamePropMatcher.MatchCompound(comp.FunctionName);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					// All is checked as an atom. A node with All but a pattern without it, or the
					// reverse, returns MatchResult.Fail.
					if (comp.All.HasValue && this.AllPropMatcher.Specified) {
						var curRet = this.AllPropMatcher.Matcher.MatchAtom(comp.All.Value);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else if (!comp.All.HasValue && !this.AllPropMatcher.Specified) {
						var curRet = new MatchResult(true);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else {
						return MatchResult.Fail;
					}
					{
						var curRet = this.FileGroupsPropMatcher.Match(0, comp.FileGroups);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					return ret;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Enumerates Name, then FunctionName, then the optional All, then FileGroups
			/// alternatives. Every yielded result has passed all four levels.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var ret = currBs;
				if (compound is TSqlCreatePartitionScheme) {
					var comp = (TSqlCreatePartitionScheme)compound;
					foreach (var currBs1 in this.NamePropMatcher.MultiMatchCompound(comp.Name, ret, ctxt)) {
						ret = currBs1;
						foreach (var currBs2 in this.FunctionNamePropMatcher.MultiMatchCompound(comp.FunctionName, ret, ctxt)) {
							ret = currBs2;
							// When All is present on both sides, each All alternative starts its
							// own pass over the FileGroups sequence.
							if (comp.All.HasValue && this.AllPropMatcher.Specified) {
								foreach (var currBs3 in this.AllPropMatcher.Matcher.MultiMatchAtom(comp.All.Value, ret, ctxt)) {
									ret = currBs3;
									foreach (var currBs4 in this.FileGroupsPropMatcher.MultiMatch(0, comp.FileGroups, ret, ctxt)) {
										ret = currBs4;
										yield return ret;
									}
								}
							} else if (!comp.All.HasValue && !this.AllPropMatcher.Specified) {
								// All absent on both sides: the FileGroups sequence is matched
								// directly against the FunctionName result.
								foreach (var currBs3 in this.FileGroupsPropMatcher.MultiMatch(0, comp.FileGroups, ret, ctxt)) {
									ret = currBs3;
									yield return ret;
								}
							} else {
								yield break;
							}
						}
					}
				}
			}
			/// <summary>
			/// Emits the TSqlCreatePartitionScheme pattern with Name, FunctionName, All and
			/// FileGroups groups joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlCreatePartitionScheme _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Name` :");
					this.NamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.FunctionName` :");
					this.FunctionNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.All` :");
					this.AllPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.FileGroups` :");
					this.FileGroupsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlCreateProcedureStart node. The StartOptions sequence comes first, then the
		/// required ProcedureOrProc atom, then two optional parts: Semicolon, an atom, and Number,
		/// a compound.
		/// </summary>
		public class TSqlCreateProcedureStartMatcher : BaseTypeMatcher {
			/// <summary>
			/// Matched from index 0 before any other property, so a failure here returns before
			/// ProcedureOrProc is examined.
			/// </summary>
			private ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> StartOptionsPropMatcher;
			private IMatcher ProcedureOrProcPropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			private OptionMatcher NumberPropMatcher;
			public TSqlCreateProcedureStartMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> StartOptionsPropMatcher, IMatcher ProcedureOrProcPropMatcher, OptionMatcher SemicolonPropMatcher, OptionMatcher NumberPropMatcher) {
				this.StartOptionsPropMatcher = StartOptionsPropMatcher;
				this.ProcedureOrProcPropMatcher = ProcedureOrProcPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
				this.NumberPropMatcher = NumberPropMatcher;
			}
			/// <summary>
			/// Order is StartOptions, ProcedureOrProc, Semicolon, Number. Semicolon and Number each
			/// follow the presence rule on their own, so a node with a Number but no Semicolon can
			/// still match a pattern built the same way.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlCreateProcedureStart) {
					var comp = (TSqlCreateProcedureStart)compound;
					var ret = new MatchResult(true);
					{
						var curRet = this.StartOptionsPropMatcher.Match(0, comp.StartOptions);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					{
						// ProcedureOrProc is an atom, so MatchAtom is used even though this
						// property is required.
						var curRet = this.ProcedureOrProcPropMatcher.MatchAtom(comp.ProcedureOrProc);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					if (comp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) {
						var curRet = this.SemicolonPropMatcher.Matcher.MatchAtom(comp.Semicolon.Value);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else if (!comp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) {
						var curRet = new MatchResult(true);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else {
						return MatchResult.Fail;
					}
					// Number is optional but is a compound, so the inner matcher is called with
					// MatchCompound.
					if (comp.Number.HasValue && this.NumberPropMatcher.Specified) {
						var curRet = this.NumberPropMatcher.Matcher.MatchCompound(comp.Number.Value);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else if (!comp.Number.HasValue && !this.NumberPropMatcher.Specified) {
						var curRet = new MatchResult(true);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					} else {
						return MatchResult.Fail;
					}
					return ret;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// StartOptions alternatives feed ProcedureOrProc alternatives, which then branch on
			/// Semicolon presence. Each Semicolon branch repeats the Number check, so all four
			/// presence combinations are handled, and any mismatch ends the enumeration.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var ret = currBs;
				if (compound is TSqlCreateProcedureStart) {
					var comp = (TSqlCreateProcedureStart)compound;
					foreach (var currBs1 in this.StartOptionsPropMatcher.MultiMatch(0, comp.StartOptions, ret, ctxt)) {
						ret = currBs1;
						foreach (var currBs2 in this.ProcedureOrProcPropMatcher.MultiMatchAtom(comp.ProcedureOrProc, ret, ctxt)) {
							ret = currBs2;
							if (comp.Semicolon.HasValue && this.SemicolonPropMatcher.Specified) {
								foreach (var currBs3 in this.SemicolonPropMatcher.Matcher.MultiMatchAtom(comp.Semicolon.Value, ret, ctxt)) {
									ret = currBs3;
									if (comp.Number.HasValue && this.NumberPropMatcher.Specified) {
										foreach (var currBs4 in this.NumberPropMatcher.Matcher.MultiMatchCompound(comp.Number.Value, ret, ctxt)) {
											ret = currBs4;
											yield return ret;
										}
									} else if (!comp.Number.HasValue && !this.NumberPropMatcher.Specified) {
										yield return ret;
									} else {
										// A Number mismatch inside the Semicolon loop stops the
										// whole sequence, including any later StartOptions or
										// ProcedureOrProc alternatives.
										yield break;
									}
								}
							} else if (!comp.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified) {
								// Semicolon absent on both sides: Number is checked directly
								// against the ProcedureOrProc result.
								if (comp.Number.HasValue && this.NumberPropMatcher.Specified) {
									foreach (var currBs3 in this.NumberPropMatcher.Matcher.MultiMatchCompound(comp.Number.Value, ret, ctxt)) {
										ret = currBs3;
										yield return ret;
									}
								} else if (!comp.Number.HasValue && !this.NumberPropMatcher.Specified) {
									yield return ret;
								} else {
									yield break;
								}
							} else {
								// A Semicolon presence mismatch yields nothing at all.
								yield break;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the TSqlCreateProcedureStart pattern with StartOptions, ProcedureOrProc,
			/// Semicolon and Number groups in match order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlCreateProcedureStart _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.StartOptions` :");
					this.StartOptionsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.ProcedureOrProc` :");
					this.ProcedureOrProcPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.Semicolon` :");
					this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.Number` :");
					this.NumberPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches any TSqlEncryptionOption node. It has no property sub-matchers, so only the node
		/// type is tested.
		/// </summary>
		public class TSqlEncryptionOptionMatcher : BaseTypeMatcher {
			public TSqlEncryptionOptionMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlEncryptionOption) {
					var comp = (TSqlEncryptionOption)compound;
					// Success with nothing combined into it, since there are no properties to
					// bind.
					var ret = new MatchResult(true);
					return ret;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// For a TSqlEncryptionOption, yields the incoming result unchanged exactly once. For
			/// any other node it yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var ret = currBs;
				if (compound is TSqlEncryptionOption) {
					var comp = (TSqlEncryptionOption)compound;
					yield return ret;
				} else {
					yield break;
				}
			}
			/// <summary>
			/// Pattern is just "(TSqlEncryptionOption _)", with no ": (...)" property group because
			/// there are no properties.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlEncryptionOption _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlExecuteOption node. Both properties are required: Execute is matched as an
		/// atom and Clause as a compound.
		/// </summary>
		public class TSqlExecuteOptionMatcher : BaseTypeMatcher {
			private IMatcher ExecutePropMatcher;
			private IMatcher ClausePropMatcher;
			public TSqlExecuteOptionMatcher(IMatcher ExecutePropMatcher, IMatcher ClausePropMatcher) {
				this.ExecutePropMatcher = ExecutePropMatcher;
				this.ClausePropMatcher = ClausePropMatcher;
			}
			/// <summary>
			/// Execute is tested before Clause. If Execute fails, its result is returned and Clause
			/// is never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is TSqlExecuteOption) {
					var comp = (TSqlExecuteOption)compound;
					var ret = new MatchResult(true);
					{
						var curRet = this.ExecutePropMatcher.MatchAtom(comp.Execute);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					{
						var curRet = this.ClausePropMatcher.MatchCompound(comp.Clause);
						if (!curRet.Success) {
							return curRet;
						}
						ret = ret.Combine(curRet);
					}
					return ret;
				} else {
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Each Execute alternative is extended by each Clause alternative, so the number of
			/// results is the sum, over Execute results, of the Clause results each one allows.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var ret = currBs;
				if (compound is TSqlExecuteOption) {
					var comp = (TSqlExecuteOption)compound;
					foreach (var currBs1 in this.ExecutePropMatcher.MultiMatchAtom(comp.Execute, ret, ctxt)) {
						ret = currBs1;
						foreach (var currBs2 in this.ClausePropMatcher.MultiMatchCompound(comp.Clause, ret, ctxt)) {
							ret = currBs2;
							yield return ret;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TSqlExecuteOption _: ((@`_.Execute` :...)&amp;(@`_.Clause` :...)))", with
			/// each sub-matcher adding its own pattern in place.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TSqlExecuteOption _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Execute` :");
					this.ExecutePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append("&");
				{
					builder.Append("(");
					builder.Append("@`_.Clause` :");
					this.ClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TSqlExternalNameOptionMatcher : BaseTypeMatcher {
			/// <summary>
			/// Sub-matcher for the FullyQualifiedName property, set once by the constructor.
			/// </summary>
			private IMatcher FullyQualifiedNamePropMatcher;
			public TSqlExternalNameOptionMatcher(IMatcher FullyQualifiedNamePropMatcher) {
				this.FullyQualifiedNamePropMatcher = FullyQualifiedNamePropMatcher;
			}
		}
	}
}
