/*
 * Structural matchers for several Oracle SQL syntax-tree node types, each checking a node's
 * optional properties against one option matcher per property. Every matcher follows one scheme.
 * Match tests the node's runtime type, then walks its properties in a fixed order. A property must
 * be present exactly when its option matcher is Specified; present pairs go to the sub-matcher,
 * and the first failure stops the walk. MultiMatchCompound does the same lazily, threading the
 * bindings from one property's sub-matcher into the next so that every combination of alternatives
 * is yielded. GenerateMatchinePattern writes a textual pattern naming the node type, with one
 * clause per property joined by '&'.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
	using System;
	using System.Collections.Generic;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Miberia.Ora.Sql.Ast;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraEncryptionClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Returns MatchResult.Fail for any other node type. The single property follows the
			/// presence rule: value present and matcher Specified delegates to MatchAtom, both
			/// absent succeeds, and one without the other fails. A failing result is returned as is
			/// rather than combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is OraEncryptionClause) {
					var cp = (OraEncryptionClause)compound;
					IMatchResult res = new MatchResult(true);
					IMatchResult temp;
					if (cp.EnabledDisabled.HasValue && EnabledDisabledPropMatcher.Specified) {
						temp = EnabledDisabledPropMatcher.Matcher.MatchAtom(cp.EnabledDisabled.Value);
					} else if (!cp.EnabledDisabled.HasValue && !EnabledDisabledPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					// Combine merges the property's result into the running result, which starts
					// as an empty success.
					res = res.Combine(temp);
					return res;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Lazy iterator, so nothing runs until the caller enumerates. It starts from the
			/// caller's bindings currBs. A node of another type, or a presence mismatch, yields an
			/// empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult tmr = currBs;
				if (compound is OraEncryptionClause) {
					var cp = (OraEncryptionClause)compound;
					IEnumerable<IMatchResult> temp;
					if (cp.EnabledDisabled.HasValue && EnabledDisabledPropMatcher.Specified) {
						temp = EnabledDisabledPropMatcher.Matcher.MultiMatchAtom(cp.EnabledDisabled.Value, tmr, ctxt);
					} else if (!cp.EnabledDisabled.HasValue && !EnabledDisabledPropMatcher.Specified) {
						// When the property is absent and unspecified, the incoming bindings pass
						// through unchanged as a one-element sequence, so earlier matching is kept
						// for the caller.
						temp = MatchResult.SingleElementSequence(tmr);
					} else {
						yield break;
					}
					foreach (var iMatchResult in temp) {
						tmr = iMatchResult;
						yield return tmr;
					}
				}
			}

			/// <summary>
			/// Example output with sub-pattern S: (OraEncryptionClause _: ((@`_.EnabledDisabled`
			/// :S))). The sub-matcher appends S straight into the same builder, so the parentheses
			/// written around it must stay balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraEncryptionClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.EnabledDisabled` :");
				EnabledDisabledPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches external-data property nodes on three optional properties. All three methods use
		/// the same fixed order: DefaultDirectory, AccessParameters, DirectoryLocation.
		/// </summary>
		public class OraExternalDataPropsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each OptionMatcher tells whether a pattern for the property was given (Specified)
			/// and, if so, supplies the Matcher used on the property's value.
			/// </summary>
			private OptionMatcher DefaultDirectoryPropMatcher;
			private OptionMatcher AccessParametersPropMatcher;
			private OptionMatcher DirectoryLocationPropMatcher;

			/// <summary>
			/// Stores the three option matchers as given with no null checks, so each must be
			/// non-null before Match or pattern generation runs.
			/// </summary>
			public OraExternalDataPropsMatcher(OptionMatcher DefaultDirectoryPropMatcher, OptionMatcher AccessParametersPropMatcher, OptionMatcher DirectoryLocationPropMatcher) {
				this.DefaultDirectoryPropMatcher = DefaultDirectoryPropMatcher;
				this.AccessParametersPropMatcher = AccessParametersPropMatcher;
				this.DirectoryLocationPropMatcher = DirectoryLocationPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if (compound is OraExternalDataProps) {
					var cp = (OraExternalDataProps)compound;
					IMatchResult res = new MatchResult(true);
					IMatchResult temp;
					// All three properties here are compound nodes, so they go through
					// MatchCompound rather than MatchAtom.
					if (cp.DefaultDirectory.HasValue && DefaultDirectoryPropMatcher.Specified) {
						temp = DefaultDirectoryPropMatcher.Matcher.MatchCompound(cp.DefaultDirectory.Value);
					} else if (!cp.DefaultDirectory.HasValue && !DefaultDirectoryPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					// The early return stops later properties from being checked. For example, a
					// DefaultDirectory mismatch returns before AccessParameters is looked at.
					if (!temp.Success) {
						return temp;
					}
					// Results are combined in property order, each onto the accumulated result of
					// the properties before it.
					res = res.Combine(temp);
					if (cp.AccessParameters.HasValue && AccessParametersPropMatcher.Specified) {
						temp = AccessParametersPropMatcher.Matcher.MatchCompound(cp.AccessParameters.Value);
					} else if (!cp.AccessParameters.HasValue && !AccessParametersPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					if (cp.DirectoryLocation.HasValue && DirectoryLocationPropMatcher.Specified) {
						temp = DirectoryLocationPropMatcher.Matcher.MatchCompound(cp.DirectoryLocation.Value);
					} else if (!cp.DirectoryLocation.HasValue && !DirectoryLocationPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					return res;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Nested loops build a cross product. For each result of the first property, every
			/// result of the second is tried, and so on, with tmr carrying the bindings down. If
			/// DefaultDirectory gives 2 results and the other two give 1 each, 2 results are
			/// yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult tmr = currBs;
				if (compound is OraExternalDataProps) {
					var cp = (OraExternalDataProps)compound;
					IEnumerable<IMatchResult> temp;
					// The presence checks do not depend on tmr. A mismatch found at any level
					// would therefore recur for every other alternative, so ending the whole
					// enumeration there loses nothing.
					if (cp.DefaultDirectory.HasValue && DefaultDirectoryPropMatcher.Specified) {
						temp = DefaultDirectoryPropMatcher.Matcher.MultiMatchCompound(cp.DefaultDirectory.Value, tmr, ctxt);
					} else if (!cp.DefaultDirectory.HasValue && !DefaultDirectoryPropMatcher.Specified) {
						temp = MatchResult.SingleElementSequence(tmr);
					} else {
						yield break;
					}
					// foreach reads temp once when the loop starts. Reassigning temp inside the
					// body for the next property does not disturb the sequence being walked here.
					foreach (var iMatchResult in temp) {
						tmr = iMatchResult;
						if (cp.AccessParameters.HasValue && AccessParametersPropMatcher.Specified) {
							temp = AccessParametersPropMatcher.Matcher.MultiMatchCompound(cp.AccessParameters.Value, tmr, ctxt);
						} else if (!cp.AccessParameters.HasValue && !AccessParametersPropMatcher.Specified) {
							temp = MatchResult.SingleElementSequence(tmr);
						} else {
							// break leaves the loop over first-property results, and no code
							// follows that loop, so the enumeration ends just as with yield break.
							break;
						}
						foreach (var matchResult in temp) {
							tmr = matchResult;
							if (cp.DirectoryLocation.HasValue && DirectoryLocationPropMatcher.Specified) {
								temp = DirectoryLocationPropMatcher.Matcher.MultiMatchCompound(cp.DirectoryLocation.Value, tmr, ctxt);
							} else if (!cp.DirectoryLocation.HasValue && !DirectoryLocationPropMatcher.Specified) {
								temp = MatchResult.SingleElementSequence(tmr);
							} else {
								yield break;
							}
							foreach (var result in temp) {
								tmr = result;
								// Only the innermost level yields, so each yielded result has
								// passed all three properties.
								yield return tmr;
							}
						}
					}
				}
			}

			/// <summary>
			/// Clauses follow the matching order and are joined by '&amp;'. For example:
			/// (OraExternalDataProps _: ((@`_.DefaultDirectory` :A)&amp;(@`_.AccessParameters`
			/// :B)&amp;(@`_.DirectoryLocation` :C))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraExternalDataProps _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DefaultDirectory` :");
				DefaultDirectoryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AccessParameters` :");
				AccessParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DirectoryLocation` :");
				DirectoryLocationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches external table clause nodes on five optional properties. Type and
		/// AccessDriverKeyword are matched as atoms; DataProps, Reject and Inmemory are matched as
		/// compound nodes.
		/// </summary>
		public class OraExternalTableClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher TypePropMatcher;
			private OptionMatcher AccessDriverKeywordPropMatcher;
			private OptionMatcher DataPropsPropMatcher;
			private OptionMatcher RejectPropMatcher;
			private OptionMatcher InmemoryPropMatcher;

			/// <summary>
			/// The argument order fixes which option matcher guards which property. Swapping two
			/// arguments of the same type compiles but matches the wrong property.
			/// </summary>
			public OraExternalTableClauseMatcher(OptionMatcher TypePropMatcher, OptionMatcher AccessDriverKeywordPropMatcher, OptionMatcher DataPropsPropMatcher, OptionMatcher RejectPropMatcher, OptionMatcher InmemoryPropMatcher) {
				this.TypePropMatcher = TypePropMatcher;
				this.AccessDriverKeywordPropMatcher = AccessDriverKeywordPropMatcher;
				this.DataPropsPropMatcher = DataPropsPropMatcher;
				this.RejectPropMatcher = RejectPropMatcher;
				this.InmemoryPropMatcher = InmemoryPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if (compound is OraExternalTableClause) {
					var cp = (OraExternalTableClause)compound;
					IMatchResult res = new MatchResult(true);
					IMatchResult temp;
					// Properties are checked in the order Type, AccessDriverKeyword, DataProps,
					// Reject, Inmemory, and the first failure is returned. The same order fixes
					// how results are combined.
					if (cp.Type.HasValue && TypePropMatcher.Specified) {
						temp = TypePropMatcher.Matcher.MatchAtom(cp.Type.Value);
					} else if (!cp.Type.HasValue && !TypePropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					if (cp.AccessDriverKeyword.HasValue && AccessDriverKeywordPropMatcher.Specified) {
						temp = AccessDriverKeywordPropMatcher.Matcher.MatchAtom(cp.AccessDriverKeyword.Value);
					} else if (!cp.AccessDriverKeyword.HasValue && !AccessDriverKeywordPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					// From here on the properties are nodes, so matching switches from MatchAtom
					// to MatchCompound.
					if (cp.DataProps.HasValue && DataPropsPropMatcher.Specified) {
						temp = DataPropsPropMatcher.Matcher.MatchCompound(cp.DataProps.Value);
					} else if (!cp.DataProps.HasValue && !DataPropsPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					if (cp.Reject.HasValue && RejectPropMatcher.Specified) {
						temp = RejectPropMatcher.Matcher.MatchCompound(cp.Reject.Value);
					} else if (!cp.Reject.HasValue && !RejectPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					if (cp.Inmemory.HasValue && InmemoryPropMatcher.Specified) {
						temp = InmemoryPropMatcher.Matcher.MatchCompound(cp.Inmemory.Value);
					} else if (!cp.Inmemory.HasValue && !InmemoryPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					return res;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Five nested levels, one per property, in the same order as Match. The number of
			/// results yielded is the product of each level's result count for the bindings it
			/// receives. A level that yields nothing for some bindings prunes only that branch.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult tmr = currBs;
				if (compound is OraExternalTableClause) {
					var cp = (OraExternalTableClause)compound;
					IEnumerable<IMatchResult> temp;
					if (cp.Type.HasValue && TypePropMatcher.Specified) {
						temp = TypePropMatcher.Matcher.MultiMatchAtom(cp.Type.Value, tmr, ctxt);
					} else if (!cp.Type.HasValue && !TypePropMatcher.Specified) {
						temp = MatchResult.SingleElementSequence(tmr);
					} else {
						yield break;
					}
					foreach (var iMatchResult in temp) {
						tmr = iMatchResult;
						if (cp.AccessDriverKeyword.HasValue && AccessDriverKeywordPropMatcher.Specified) {
							temp = AccessDriverKeywordPropMatcher.Matcher.MultiMatchAtom(cp.AccessDriverKeyword.Value, tmr, ctxt);
						} else if (!cp.AccessDriverKeyword.HasValue && !AccessDriverKeywordPropMatcher.Specified) {
							temp = MatchResult.SingleElementSequence(tmr);
						} else {
							// Leaving this loop ends the method, since no code follows the outer
							// foreach.
							break;
						}
						foreach (var matchResult in temp) {
							tmr = matchResult;
							if (cp.DataProps.HasValue && DataPropsPropMatcher.Specified) {
								temp = DataPropsPropMatcher.Matcher.MultiMatchCompound(cp.DataProps.Value, tmr, ctxt);
							} else if (!cp.DataProps.HasValue && !DataPropsPropMatcher.Specified) {
								temp = MatchResult.SingleElementSequence(tmr);
							} else {
								yield break;
							}
							foreach (var iMatchResult1 in temp) {
								tmr = iMatchResult1;
								if (cp.Reject.HasValue && RejectPropMatcher.Specified) {
									temp = RejectPropMatcher.Matcher.MultiMatchCompound(cp.Reject.Value, tmr, ctxt);
								} else if (!cp.Reject.HasValue && !RejectPropMatcher.Specified) {
									temp = MatchResult.SingleElementSequence(tmr);
								} else {
									yield break;
								}
								foreach (var result in temp) {
									tmr = result;
									if (cp.Inmemory.HasValue && InmemoryPropMatcher.Specified) {
										temp = InmemoryPropMatcher.Matcher.MultiMatchCompound(cp.Inmemory.Value, tmr, ctxt);
									} else if (!cp.Inmemory.HasValue && !InmemoryPropMatcher.Specified) {
										temp = MatchResult.SingleElementSequence(tmr);
									} else {
										yield break;
									}
									// Only this innermost loop yields, so each result has passed
									// all five properties with bindings threaded through every
									// level.
									foreach (var matchResult1 in temp) {
										tmr = matchResult1;
										yield return tmr;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Emits five clauses in property order, joined by '&amp;'. Each sub-matcher appends
			/// its own pattern in place between its clause's parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraExternalTableClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AccessDriverKeyword` :");
				AccessDriverKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataProps` :");
				DataPropsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Reject` :");
				RejectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Inmemory` :");
				InmemoryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches Hadoop trailers clause nodes on the single optional atom property
		/// EnabledDisabled, using the same presence rule as the other matchers.
		/// </summary>
		public class OraHadoopTrailersClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher EnabledDisabledPropMatcher;

			public OraHadoopTrailersClauseMatcher(OptionMatcher EnabledDisabledPropMatcher) {
				this.EnabledDisabledPropMatcher = EnabledDisabledPropMatcher;
			}

			/// <summary>
			/// A node of another type gives MatchResult.Fail. Otherwise the result is either the
			/// empty success combined with the property's result, or the property's own failing
			/// result.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is OraHadoopTrailersClause) {
					var cp = (OraHadoopTrailersClause)compound;
					IMatchResult res = new MatchResult(true);
					IMatchResult temp;
					if (cp.EnabledDisabled.HasValue && EnabledDisabledPropMatcher.Specified) {
						temp = EnabledDisabledPropMatcher.Matcher.MatchAtom(cp.EnabledDisabled.Value);
					} else if (!cp.EnabledDisabled.HasValue && !EnabledDisabledPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					return res;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields currBs unchanged when the property is absent and unspecified, and each
			/// sub-matcher result when both are present. It yields nothing on a presence mismatch
			/// or a node of the wrong type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult tmr = currBs;
				if (compound is OraHadoopTrailersClause) {
					var cp = (OraHadoopTrailersClause)compound;
					IEnumerable<IMatchResult> temp;
					if (cp.EnabledDisabled.HasValue && EnabledDisabledPropMatcher.Specified) {
						temp = EnabledDisabledPropMatcher.Matcher.MultiMatchAtom(cp.EnabledDisabled.Value, tmr, ctxt);
					} else if (!cp.EnabledDisabled.HasValue && !EnabledDisabledPropMatcher.Specified) {
						temp = MatchResult.SingleElementSequence(tmr);
					} else {
						yield break;
					}
					foreach (var iMatchResult in temp) {
						tmr = iMatchResult;
						yield return tmr;
					}
				}
			}

			/// <summary>
			/// With sub-pattern S the output is (OraHadoopTrailersClause _: ((@`_.EnabledDisabled`
			/// :S))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraHadoopTrailersClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.EnabledDisabled` :");
				EnabledDisabledPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches hexadecimal string nodes on three optional atom properties: FirstLiteral, Ident
		/// and SecondLiteral. All three go through MatchAtom and MultiMatchAtom.
		/// </summary>
		public class OraHexadecimalStringMatcher : BaseTypeMatcher
		{
			private OptionMatcher FirstLiteralPropMatcher;
			private OptionMatcher IdentPropMatcher;
			private OptionMatcher SecondLiteralPropMatcher;

			public OraHexadecimalStringMatcher(OptionMatcher FirstLiteralPropMatcher, OptionMatcher IdentPropMatcher, OptionMatcher SecondLiteralPropMatcher) {
				this.FirstLiteralPropMatcher = FirstLiteralPropMatcher;
				this.IdentPropMatcher = IdentPropMatcher;
				this.SecondLiteralPropMatcher = SecondLiteralPropMatcher;
			}

			/// <summary>
			/// Uses the same short-circuit scheme as the other matchers: a failing FirstLiteral
			/// returns before Ident and SecondLiteral are examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is OraHexadecimalString) {
					var cp = (OraHexadecimalString)compound;
					IMatchResult res = new MatchResult(true);
					IMatchResult temp;
					if (cp.FirstLiteral.HasValue && FirstLiteralPropMatcher.Specified) {
						temp = FirstLiteralPropMatcher.Matcher.MatchAtom(cp.FirstLiteral.Value);
					} else if (!cp.FirstLiteral.HasValue && !FirstLiteralPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					if (cp.Ident.HasValue && IdentPropMatcher.Specified) {
						temp = IdentPropMatcher.Matcher.MatchAtom(cp.Ident.Value);
					} else if (!cp.Ident.HasValue && !IdentPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					if (cp.SecondLiteral.HasValue && SecondLiteralPropMatcher.Specified) {
						temp = SecondLiteralPropMatcher.Matcher.MatchAtom(cp.SecondLiteral.Value);
					} else if (!cp.SecondLiteral.HasValue && !SecondLiteralPropMatcher.Specified) {
						temp = new MatchResult(true);
					} else {
						temp = MatchResult.Fail;
					}
					if (!temp.Success) {
						return temp;
					}
					res = res.Combine(temp);
					return res;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Three nested levels thread bindings from FirstLiteral through Ident to
			/// SecondLiteral, and only the innermost loop yields.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult tmr = currBs;
				if (compound is OraHexadecimalString) {
					var cp = (OraHexadecimalString)compound;
					IEnumerable<IMatchResult> temp;
					if (cp.FirstLiteral.HasValue && FirstLiteralPropMatcher.Specified) {
						temp = FirstLiteralPropMatcher.Matcher.MultiMatchAtom(cp.FirstLiteral.Value, tmr, ctxt);
					} else if (!cp.FirstLiteral.HasValue && !FirstLiteralPropMatcher.Specified) {
						temp = MatchResult.SingleElementSequence(tmr);
					} else {
						yield break;
					}
					foreach (var iMatchResult in temp) {
						tmr = iMatchResult;
						if (cp.Ident.HasValue && IdentPropMatcher.Specified) {
							temp = IdentPropMatcher.Matcher.MultiMatchAtom(cp.Ident.Value, tmr, ctxt);
						} else if (!cp.Ident.HasValue && !IdentPropMatcher.Specified) {
							temp = MatchResult.SingleElementSequence(tmr);
						} else {
							// Ends the whole enumeration: break exits the FirstLiteral loop, and
							// the method has nothing after it.
							break;
						}
						foreach (var matchResult in temp) {
							tmr = matchResult;
							if (cp.SecondLiteral.HasValue && SecondLiteralPropMatcher.Specified) {
								temp = SecondLiteralPropMatcher.Matcher.MultiMatchAtom(cp.SecondLiteral.Value, tmr, ctxt);
							} else if (!cp.SecondLiteral.HasValue && !SecondLiteralPropMatcher.Specified) {
								temp = MatchResult.SingleElementSequence(tmr);
							} else {
								yield break;
							}
							foreach (var result in temp) {
								tmr = result;
								yield return tmr;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the three clauses in matching order, joined by '&amp;', inside the
			/// OraHexadecimalString type header.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraHexadecimalString _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FirstLiteral` :");
				FirstLiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Ident` :");
				IdentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SecondLiteral` :");
				SecondLiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		public partial class OraJobClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Held as a plain IMatcher rather than an OptionMatcher like the other property
			/// matchers in this file.
			/// </summary>
			private IMatcher ParenthesizedExprPropMatcher;

			/// <summary>
			/// Stores the given matcher as is, with no null check.
			/// </summary>
			public OraJobClauseMatcher(IMatcher ParenthesizedExprPropMatcher) {
				this.ParenthesizedExprPropMatcher = ParenthesizedExprPropMatcher;
			}
		}

	}
}
