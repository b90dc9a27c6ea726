/*
 * Matches a TSqlFromBackupDevice node on three properties in order: an optional BackupDeviceOption
 * atom, an optional Equal atom, and a required Expr compound. Each optional property follows the
 * same presence rule. A value present on the node needs a Specified OptionMatcher and goes to its
 * inner matcher as an atom. A value absent needs an unspecified one and succeeds. Any other
 * combination fails. Match stops at the first failure. MultiMatchCompound chains the three
 * searches so that each stage starts from the previous binding. GenerateMatchinePattern writes the
 * three checks joined by "&".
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
		/// Two OptionMatchers for the nullable atoms and one IMatcher for the always-present Expr.
		/// </summary>
		public class TSqlFromBackupDeviceMatcher : BaseTypeMatcher {
				private OptionMatcher BackupDeviceOptionPropMatcher;
				private OptionMatcher EqualPropMatcher;
				private IMatcher ExprPropMatcher;

			public TSqlFromBackupDeviceMatcher(
					OptionMatcher BackupDeviceOptionPropMatcher,
					OptionMatcher EqualPropMatcher,
					IMatcher ExprPropMatcher) {
				this.BackupDeviceOptionPropMatcher = BackupDeviceOptionPropMatcher;
				this.EqualPropMatcher = EqualPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}

			/// <summary>
			/// Example: BackupDeviceOption absent and unspecified succeeds; Equal present and
			/// Specified delegates to MatchAtom; then Expr is matched. If Equal is present but its
			/// matcher is unspecified, the method returns Fail before Expr is looked at.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is TSqlFromBackupDevice) {
					TSqlFromBackupDevice _ = (TSqlFromBackupDevice)compound;
					var res = new MatchResult(true);
					IMatchResult propRes;
					// Unlike the other optional properties in this group, these two are atoms, so
					// the inner matcher's MatchAtom is used.
					if (_.BackupDeviceOption.HasValue && BackupDeviceOptionPropMatcher.Specified) {
						propRes = BackupDeviceOptionPropMatcher.Matcher.MatchAtom(_.BackupDeviceOption.Value);
					} else if (!_.BackupDeviceOption.HasValue && !BackupDeviceOptionPropMatcher.Specified) {
						propRes = new MatchResult(true);
					} else {
						propRes = MatchResult.Fail;
					}
					if(!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					if (_.Equal.HasValue && EqualPropMatcher.Specified) {
						propRes = EqualPropMatcher.Matcher.MatchAtom(_.Equal.Value);
					} else if (!_.Equal.HasValue && !EqualPropMatcher.Specified) {
						propRes = new MatchResult(true);
					} else {
						propRes = MatchResult.Fail;
					}
					if(!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					// Expr is checked last, only once both optional atoms have passed.
					propRes = ExprPropMatcher.MatchCompound(_.Expr);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Backtracking search over all three properties; each yielded state carries bindings
			/// from every stage.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult at = currBs;
				if(compound is TSqlFromBackupDevice) {
					TSqlFromBackupDevice _ = (TSqlFromBackupDevice)compound;
					// Holds the sequence for the current optional stage. It is reused for the
					// Equal stage, which reassigning inside the outer foreach allows because
					// foreach has already taken its enumerator.
					IEnumerable<IMatchResult> matchRes;
					if (_.BackupDeviceOption.HasValue && BackupDeviceOptionPropMatcher.Specified) {
						matchRes = BackupDeviceOptionPropMatcher.Matcher.MultiMatchAtom(_.BackupDeviceOption.Value, at, ctxt);
					} else if (!_.BackupDeviceOption.HasValue && !BackupDeviceOptionPropMatcher.Specified) {
						matchRes = MatchResult.SingleElementSequence(at);
					} else {
						// BackupDeviceOption presence mismatch: no results at all.
						yield break;
					}
					// For each BackupDeviceOption binding, the Equal stage is rebuilt from that
					// binding.
					foreach (var propRes in matchRes) {
						at = propRes;
						if (_.Equal.HasValue && EqualPropMatcher.Specified) {
							matchRes = EqualPropMatcher.Matcher.MultiMatchAtom(_.Equal.Value, at, ctxt);
						} else if (!_.Equal.HasValue && !EqualPropMatcher.Specified) {
							matchRes = MatchResult.SingleElementSequence(at);
						} else {
							// Equal presence mismatch ends the whole sequence. The check does not
							// depend on the binding, so it fails on the first pass or never.
							yield break;
						}
						// Every Equal binding is tried against Expr, starting from the binding it
						// produced.
						foreach (var propRes2 in matchRes) {
							at = propRes2;
							foreach (var ExprRes in ExprPropMatcher.MultiMatchCompound(_.Expr, at, ctxt)){
								at = ExprRes;
								yield return at;
							}
						}
					}
				}
			}

            /// <summary>
            /// Writes "(TSqlFromBackupDevice _: ((@`_.BackupDeviceOption` :O)&amp;(@`_.Equal`
            /// :E)&amp;(@`_.Expr` :X)))" for sub-patterns O, E and X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Root pattern
                builder.Append("(");
                    // Type match
                    builder.Append("TSqlFromBackupDevice _");

                    // Values match
                    builder.Append(": (");

                        // &'(BackupDeviceOption' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.BackupDeviceOption` :");
                            BackupDeviceOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        // &'(Equal' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Equal` :");
                            EqualPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        // &'(Expr' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Expr` :");
                            ExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    builder.Append(")");

                // Root pattern
                builder.Append(")");
            }
        }
	}
}
