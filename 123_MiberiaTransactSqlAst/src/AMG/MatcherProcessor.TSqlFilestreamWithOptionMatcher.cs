/*
 * Matches a TSqlFilestreamWithOption node on its DirectoryName compound and an optional
 * RecoveryOption compound. The optional property succeeds only when its presence on the node
 * agrees with whether the OptionMatcher is Specified; when both are present, the inner matcher
 * decides. Match checks the two properties in order and returns the first failing result.
 * MultiMatchCompound feeds each DirectoryName binding into the option step, and
 * GenerateMatchinePattern writes both checks joined by "&".
 */
#nullable disable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG {
  using AMProcessor = MatcherProcessor;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		/// <summary>
		/// DirectoryName is required and goes to a plain IMatcher; RecoveryOption is nullable and
		/// goes to an OptionMatcher.
		/// </summary>
		public class TSqlFilestreamWithOptionMatcher : BaseTypeMatcher {
				private IMatcher DirectoryNamePropMatcher;
				private OptionMatcher RecoveryOptionPropMatcher;

			public TSqlFilestreamWithOptionMatcher(
					IMatcher DirectoryNamePropMatcher,
					OptionMatcher RecoveryOptionPropMatcher) {
				this.DirectoryNamePropMatcher = DirectoryNamePropMatcher;
				this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
			}

			/// <summary>
			/// Example: DirectoryName matches, RecoveryOption has a value and the matcher is
			/// Specified. The result is the combination of both sub-results. If RecoveryOption is
			/// absent but Specified is true, the result is Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is TSqlFilestreamWithOption) {
					TSqlFilestreamWithOption _ = (TSqlFilestreamWithOption)compound;
					var res = new MatchResult(true);
					var propres = DirectoryNamePropMatcher.MatchCompound(_.DirectoryName);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					// Both present: delegate. Both absent: succeed with no binding. Otherwise:
					// fail.
					if (_.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified) {
						propres = RecoveryOptionPropMatcher.Matcher.MatchCompound(_.RecoveryOption.Value);
					} else if (!_.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified) {
						propres = new MatchResult(true);
					} else {
						propres = MatchResult.Fail;
					}
					if(!propres.Success)
						return propres;
					res = res.Combine(propres);
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one state per DirectoryName binding times each option binding. The sequence
			/// is empty when the type differs, DirectoryName has no match, or the option presence
			/// disagrees.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult at = currBs;
				if(compound is TSqlFilestreamWithOption) {
					TSqlFilestreamWithOption _ = (TSqlFilestreamWithOption)compound;
					foreach (var DirectoryNameRes in DirectoryNamePropMatcher.MultiMatchCompound(_.DirectoryName, at, ctxt)){
						at = DirectoryNameRes;
						if (_.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified) {
							foreach (var propRes in RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(_.RecoveryOption.Value, at, ctxt)) {
								at = propRes;
								yield return at;
							}
						} else if (!_.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified) {
							// Passes the current binding through unchanged when the option is
							// absent and unspecified.
							foreach (var propRes in MatchResult.SingleElementSequence(at)) {
								at = propRes;
								yield return at;
							}
						} else {
							// Stops the whole sequence; because presence is the same for every
							// DirectoryName result, no later iteration could succeed either.
							yield break;
						}
					}
				}
			}

            /// <summary>
            /// Writes "(TSqlFilestreamWithOption _: ((@`_.DirectoryName`
            /// :D)&amp;(@`_.RecoveryOption` :R)))" for sub-patterns D and R.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Root pattern
                builder.Append("(");
                    // Type match
                    builder.Append("TSqlFilestreamWithOption _");

                    // Values match
                    builder.Append(": (");

                        // &'(DirectoryName' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.DirectoryName` :");
                            DirectoryNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        // &'(RecoveryOption' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.RecoveryOption` :");
                            RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    builder.Append(")");

                // Root pattern
                builder.Append(")");
            }
        }
	}
}
