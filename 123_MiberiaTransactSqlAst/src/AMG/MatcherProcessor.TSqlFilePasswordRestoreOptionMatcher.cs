/*
 * Matches a TSqlFilePasswordRestoreOption node on three properties, checked in this order: the
 * FileOrPasswordKeyword atom, the Value compound, and an optional RecoveryOption compound. The
 * optional property uses an OptionMatcher rule. A present value needs a Specified matcher and is
 * passed to its inner matcher. An absent value needs an unspecified matcher and succeeds with
 * nothing to check. Any mismatch fails. MultiMatchCompound nests the three searches so each stage
 * starts from the previous stage's binding, and GenerateMatchinePattern writes the three checks
 * joined by "&".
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
		public class TSqlFilePasswordRestoreOptionMatcher : BaseTypeMatcher {
				private IMatcher FileOrPasswordKeywordPropMatcher;
				private IMatcher ValuePropMatcher;
				/// <summary>
				/// OptionMatcher rather than IMatcher because RecoveryOption may have no value;
				/// Specified states whether the pattern expects one.
				/// </summary>
				private OptionMatcher RecoveryOptionPropMatcher;

			public TSqlFilePasswordRestoreOptionMatcher(
					IMatcher FileOrPasswordKeywordPropMatcher,
					IMatcher ValuePropMatcher,
					OptionMatcher RecoveryOptionPropMatcher) {
				this.FileOrPasswordKeywordPropMatcher = FileOrPasswordKeywordPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
				this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
			}

			/// <summary>
			/// Short-circuits on the first failing property and returns that property's result.
			/// Example: RecoveryOption absent while RecoveryOptionPropMatcher.Specified is true
			/// gives MatchResult.Fail even if the other two properties matched.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is TSqlFilePasswordRestoreOption) {
					TSqlFilePasswordRestoreOption _ = (TSqlFilePasswordRestoreOption)compound;
					var res = new MatchResult(true);
					var propres = FileOrPasswordKeywordPropMatcher.MatchAtom(_.FileOrPasswordKeyword);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					propres = ValuePropMatcher.MatchCompound(_.Value);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					// Presence on the node and Specified on the matcher must agree: both true
					// delegates, both false succeeds, and either mismatch fails.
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
			/// Each yielded state has passed all three properties. The keyword matcher's results
			/// feed the Value matcher, and the Value matcher's results feed the optional step.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult at = currBs;
				if(compound is TSqlFilePasswordRestoreOption) {
					TSqlFilePasswordRestoreOption _ = (TSqlFilePasswordRestoreOption)compound;
					foreach (var FileOrPasswordKeywordRes in FileOrPasswordKeywordPropMatcher.MultiMatchAtom(_.FileOrPasswordKeyword, at, ctxt)){
						at = FileOrPasswordKeywordRes;
						foreach (var ValueRes in ValuePropMatcher.MultiMatchCompound(_.Value, at, ctxt)){
							at = ValueRes;
							// The presence rule does not depend on the current binding, so the
							// same branch is taken for every Value result.
							if (_.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified) {
								foreach (var propRes in RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(_.RecoveryOption.Value, at, ctxt)) {
									at = propRes;
									yield return at;
								}
							} else if (!_.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified) {
								// An absent and unspecified option adds no binding. Wrapping the
								// current state in a one-element sequence passes it through
								// unchanged.
								foreach (var propRes in MatchResult.SingleElementSequence(at)) {
									at = propRes;
									yield return at;
								}
							} else {
								// Presence mismatch: the whole enumeration stops here, before
								// anything is yielded.
								yield break;
							}
						}
					}
				}
			}

            /// <summary>
            /// Writes "(TSqlFilePasswordRestoreOption _: ((@`_.FileOrPasswordKeyword`
            /// :K)&amp;(@`_.Value` :V)&amp;(@`_.RecoveryOption` :R)))" for sub-patterns K, V and R.
            /// R is whatever the OptionMatcher writes for itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Root pattern
                builder.Append("(");
                    // Type match
                    builder.Append("TSqlFilePasswordRestoreOption _");

                    // Values match
                    builder.Append(": (");

                        // &'(FileOrPasswordKeyword' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.FileOrPasswordKeyword` :");
                            FileOrPasswordKeywordPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        // &'(Value' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Value` :");
                            ValuePropMatcher.GenerateMatchinePattern(builder);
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
