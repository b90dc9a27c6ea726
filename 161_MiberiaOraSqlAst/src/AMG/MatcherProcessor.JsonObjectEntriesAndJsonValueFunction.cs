/*
 * Matchers for JSON object entry nodes and the JSON value function node test a compound AST node
 * against one sub-matcher per property. Match first checks the node's runtime type, then visits
 * the properties in declaration order, stops at the first failing one and otherwise folds every
 * property result together with Combine. MultiMatchCompound passes the incoming bindings through
 * nested loops, handing each property the bindings produced by the one before, and yields every
 * combination the sub-matchers accept. Optional properties use an OptionMatcher, which succeeds
 * only when the presence of the value agrees with its Specified flag. GenerateMatchinePattern
 * writes the same properties, in the same order, as a textual pattern.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraKeyValueRegularEntryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores one sub-matcher per property of the entry. The key is optional, so its
            /// matcher is an OptionMatcher whose Specified flag says whether the pattern expects a
            /// key at all.
            /// </summary>
            public OraKeyValueRegularEntryMatcher(OptionMatcher KeyPropMatcher, IMatcher KeyExprPropMatcher, IMatcher ValuePropMatcher, IMatcher ValueExprPropMatcher)
            {
                this.KeyPropMatcher = KeyPropMatcher;
                this.KeyExprPropMatcher = KeyExprPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.ValueExprPropMatcher = ValueExprPropMatcher;
            }

            /// <summary>
            /// Gives a single deterministic answer. It starts from an empty successful result and
            /// combines the results for Key, KeyExpr, Value and ValueExpr in that order. A failing
            /// property's own result is returned unchanged, so later properties are never tried and
            /// the bindings combined so far are dropped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at once, before any sub-matcher runs.
                if (!(compound is OraKeyValueRegularEntry c)) return MatchResult.Fail;

                IMatchResult Bs = new MatchResult(true);
                IMatchResult Fs;

                // Presence must agree on both sides. A present key with a specified option goes to
                // the inner matcher, and an absent key with an unspecified option succeeds with no
                // bindings. Either mixed case fails; for example, a pattern with no key option
                // fails against an entry that has a key.
                if (c.Key.HasValue && KeyPropMatcher.Specified)
                    Fs = KeyPropMatcher.Matcher.MatchAtom(c.Key.Value);
                else if (!c.Key.HasValue && !KeyPropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                // The key expression and the value are required properties. They go through plain
                // matchers: MatchCompound for the compound expression and MatchAtom for the atom
                // value.
                Fs = KeyExprPropMatcher.MatchCompound(c.KeyExpr);
                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                Fs = ValuePropMatcher.MatchAtom(c.Value);
                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                Fs = ValueExprPropMatcher.MatchCompound(c.ValueExpr);
                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                return Bs;
            }

/// <summary>
/// Backtracking form of Match: it yields every result that extends currBs instead of just one. Each
/// property matcher gets the bindings produced by the previous property, so the nested loops form a
/// cross product. For example, 2 key results that each lead to 1 key-expression result, 1 value
/// result and 3 value-expression results yield 6 results. A node of another type yields an empty
/// sequence.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult Bs0 = currBs;

    if (compound is OraKeyValueRegularEntry c) {

        IEnumerable<IMatchResult> KeyResults;

        // The presence test depends only on the node and the pattern, not on the bindings, so it
        // runs once. On a mismatch the sequence ends with no results.
        if (c.Key.HasValue && KeyPropMatcher.Specified) {
            KeyResults = KeyPropMatcher.Matcher.MultiMatchAtom(c.Key.Value, Bs0, ctxt);
        } else if (!c.Key.HasValue && !KeyPropMatcher.Specified) {
            // An absent and unspecified key passes the incoming bindings through unchanged, as a
            // one-element sequence, so that the nested loops below still run once.
            KeyResults = MatchResult.SingleElementSequence(Bs0);
        } else {
            yield break;
        }

        // Because this method is an iterator, none of this runs until the caller enumerates, and
        // the work stops as soon as the caller stops asking for results.
        foreach (var Bs1 in KeyResults) {
            var Bs2 = Bs1;

            foreach (var Bs3 in KeyExprPropMatcher.MultiMatchCompound(c.KeyExpr, Bs2, ctxt)) {
                var Bs4 = Bs3;

                foreach (var Bs5 in ValuePropMatcher.MultiMatchAtom(c.Value, Bs4, ctxt)) {
                    var Bs6 = Bs5;

                    foreach (var Bs7 in ValueExprPropMatcher.MultiMatchCompound(c.ValueExpr, Bs6, ctxt)) {
                        yield return Bs7;
                    }
                }
            }
        }
    }
}
            /// <summary>
            /// Writes (OraKeyValueRegularEntry _: ((@`_.Key` :K)&amp;(@`_.KeyExpr`
            /// :KE)&amp;(@`_.Value` :V)&amp;(@`_.ValueExpr` :VE))), where K, KE, V and VE are the
            /// text the sub-matchers append. The property order is the same order that Match and
            /// MultiMatchCompound use.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraKeyValueRegularEntry _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Key` :");
                KeyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.KeyExpr` :");
                KeyExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValueExpr` :");
                ValueExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        /// <summary>
        /// Matches an entry that wraps a regular entry with two optional properties. The wrapped
        /// RegularEntry is always matched, while Format and Json each follow the same presence rule
        /// as the key above.
        /// </summary>
        public class OraRegularEntryWithFormatClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the wrapped RegularEntry compound, which is required and is checked
            /// first.
            /// </summary>
            IMatcher RegularEntryPropMatcher;
            /// <summary>
            /// For each option, Specified says whether the pattern expects the property to be
            /// present, and Matcher matches its atom value when both sides have one.
            /// </summary>
            OptionMatcher FormatPropMatcher;
            OptionMatcher JsonPropMatcher;

            public OraRegularEntryWithFormatClauseMatcher(IMatcher RegularEntryPropMatcher, OptionMatcher FormatPropMatcher, OptionMatcher JsonPropMatcher)
            {
                this.RegularEntryPropMatcher = RegularEntryPropMatcher;
                this.FormatPropMatcher = FormatPropMatcher;
                this.JsonPropMatcher = JsonPropMatcher;
            }

            /// <summary>
            /// Checks RegularEntry, then Format, then Json, and returns the first failing result.
            /// When all three succeed, it returns their results combined onto an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraRegularEntryWithFormatClause c)) return MatchResult.Fail;

                IMatchResult Bs = new MatchResult(true);
                IMatchResult Fs;

                Fs = RegularEntryPropMatcher.MatchCompound(c.RegularEntry);
                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                // Format present with the option specified runs the inner atom matcher, and both
                // absent succeeds with no bindings. Any other mix fails and stops the match before
                // Json is looked at.
                if (c.Format.HasValue && FormatPropMatcher.Specified)
                    Fs = FormatPropMatcher.Matcher.MatchAtom(c.Format.Value);
                else if (!c.Format.HasValue && !FormatPropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                // Json follows exactly the same three-way presence rule as Format.
                if (c.Json.HasValue && JsonPropMatcher.Specified)
                    Fs = JsonPropMatcher.Matcher.MatchAtom(c.Json.Value);
                else if (!c.Json.HasValue && !JsonPropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                return Bs;
            }

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult Bs0 = currBs;

    if (compound is OraRegularEntryWithFormatClause c) {

        // The outer loop enumerates the alternatives for the regular entry. For each one, the
        // Format and then the Json alternatives extend its bindings, so every yielded result
        // carries bindings from all three properties.
        foreach (var Bs1 in RegularEntryPropMatcher.MultiMatchCompound(c.RegularEntry, Bs0, ctxt)) {
            var Bs2 = Bs1;

            IEnumerable<IMatchResult> FormatResults;
            if (c.Format.HasValue && FormatPropMatcher.Specified) {
                FormatResults = FormatPropMatcher.Matcher.MultiMatchAtom(c.Format.Value, Bs2, ctxt);
            } else if (!c.Format.HasValue && !FormatPropMatcher.Specified) {
                FormatResults = MatchResult.SingleElementSequence(Bs2);
            } else {
                // This break leaves the outer loop, and since nothing follows that loop, the
                // sequence ends. The presence test ignores the bindings, so it fails on the first
                // regular-entry alternative before anything is yielded: the same empty outcome as
                // the yield break used for Json.
                break;
            }

            foreach (var Bs3 in FormatResults) {
                var Bs4 = Bs3;

                IEnumerable<IMatchResult> JsonResults;
                if (c.Json.HasValue && JsonPropMatcher.Specified) {
                    JsonResults = JsonPropMatcher.Matcher.MultiMatchAtom(c.Json.Value, Bs4, ctxt);
                } else if (!c.Json.HasValue && !JsonPropMatcher.Specified) {
                    // An absent and unspecified Json passes the current bindings through once, so
                    // each Format alternative yields exactly one result.
                    JsonResults = MatchResult.SingleElementSequence(Bs4);
                } else {
                    yield break;
                }

                foreach (var Bs5 in JsonResults) {
                    yield return Bs5;
                }
            }
        }
    }
}
            /// <summary>
            /// Writes (OraRegularEntryWithFormatClause _: ((@`_.RegularEntry` :R)&amp;(@`_.Format`
            /// :F)&amp;(@`_.Json` :J))), where each letter stands for the text its sub-matcher
            /// appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRegularEntryWithFormatClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RegularEntry` :");
                RegularEntryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Format` :");
                FormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Json` :");
                JsonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        /// <summary>
        /// Matches a wildcard entry through its single Id compound, with no optional properties to
        /// reconcile.
        /// </summary>
        public class OraWildCardEntryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for the Id compound.
            /// </summary>
            IMatcher IdPropMatcher;

            public OraWildCardEntryMatcher(IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraWildCardEntry c)) return MatchResult.Fail;

                IMatchResult Bs = new MatchResult(true);
                IMatchResult Fs;

                // With only one property, the combined result is just the Id result added to an
                // empty success. A failing Id result is returned unchanged.
                Fs = IdPropMatcher.MatchCompound(c.Id);
                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                return Bs;
            }

/// <summary>
/// Yields exactly the alternatives of the Id matcher, each already built on currBs. A node of
/// another type yields nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult Bs0 = currBs;

    if (compound is OraWildCardEntry c) {

        foreach (var Bs1 in IdPropMatcher.MultiMatchCompound(c.Id, Bs0, ctxt)) {
            yield return Bs1;
        }
    }
}
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraWildCardEntry _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        /// <summary>
        /// Type-only matcher. No properties of an OraExtraData node are checked, so the outcome
        /// depends only on the node's runtime type.
        /// </summary>
        public class OraExtraDataMatcher : BaseTypeMatcher
        {

            public OraExtraDataMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraExtraData c)) return MatchResult.Fail;

                // The success carries no bindings of its own.
                IMatchResult Bs = new MatchResult(true);

                return Bs;
            }

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult Bs0 = currBs;

    if (compound is OraExtraData c) {
        // Passes the incoming bindings through exactly once, so this matcher adds neither
        // alternatives nor bindings.
        yield return Bs0;
    }
}
            /// <summary>
            /// Writes only (OraExtraData _), with no property sub-patterns and no colon part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExtraData _");
                builder.Append(")");
            }
        }



        /// <summary>
        /// Matches a JSON value function node through eight property matchers. JsonExpr is
        /// required, six properties are optional and go through OptionMatcher, and OnMismatchClause
        /// is a list of clauses handled by a sequence matcher.
        /// </summary>
        public class OraJsonValueFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for the input JSON expression, which is checked first.
            /// </summary>
            IMatcher JsonExprPropMatcher;
            /// <summary>
            /// Format and Json hold atom values and are matched with MatchAtom. The path
            /// expression, returning, on-error and on-empty options hold compounds and are matched
            /// with MatchCompound.
            /// </summary>
            OptionMatcher FormatPropMatcher;
            OptionMatcher JsonPropMatcher;
            OptionMatcher JsonPathExprPropMatcher;
            OptionMatcher ReturningClausePropMatcher;
            OptionMatcher OnErrorClausePropMatcher;
            OptionMatcher OnEmptyClausePropMatcher;
            /// <summary>
            /// Matches the whole list of on-mismatch clauses as a sequence, not clause by clause
            /// here.
            /// </summary>
            ISeqMatcher<OraJsonValueOnMismatchClause> OnMismatchClausePropMatcher;

            public OraJsonValueFunctionMatcher(IMatcher JsonExprPropMatcher, OptionMatcher FormatPropMatcher, OptionMatcher JsonPropMatcher, OptionMatcher JsonPathExprPropMatcher, OptionMatcher ReturningClausePropMatcher, OptionMatcher OnErrorClausePropMatcher, OptionMatcher OnEmptyClausePropMatcher, ISeqMatcher<OraJsonValueOnMismatchClause> OnMismatchClausePropMatcher)
            {
                this.JsonExprPropMatcher = JsonExprPropMatcher;
                this.FormatPropMatcher = FormatPropMatcher;
                this.JsonPropMatcher = JsonPropMatcher;
                this.JsonPathExprPropMatcher = JsonPathExprPropMatcher;
                this.ReturningClausePropMatcher = ReturningClausePropMatcher;
                this.OnErrorClausePropMatcher = OnErrorClausePropMatcher;
                this.OnEmptyClausePropMatcher = OnEmptyClausePropMatcher;
                this.OnMismatchClausePropMatcher = OnMismatchClausePropMatcher;
            }

            /// <summary>
            /// Properties are checked in declaration order, and the first failing result is
            /// returned. Later properties, including the clause list, are matched only when every
            /// earlier one has succeeded.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraJsonValueFunction c)) return MatchResult.Fail;

                IMatchResult Bs = new MatchResult(true);
                IMatchResult Fs;

                Fs = JsonExprPropMatcher.MatchCompound(c.JsonExpr);
                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                // Format present with the option specified uses the inner matcher, both absent
                // succeeds with no bindings, and any mismatch fails.
                if (c.Format.HasValue && FormatPropMatcher.Specified)
                    Fs = FormatPropMatcher.Matcher.MatchAtom(c.Format.Value);
                else if (!c.Format.HasValue && !FormatPropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                if (c.Json.HasValue && JsonPropMatcher.Specified)
                    Fs = JsonPropMatcher.Matcher.MatchAtom(c.Json.Value);
                else if (!c.Json.HasValue && !JsonPropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                // Same presence rule as Format, except that the path expression is a compound and
                // goes through MatchCompound.
                if (c.JsonPathExpr.HasValue && JsonPathExprPropMatcher.Specified)
                    Fs = JsonPathExprPropMatcher.Matcher.MatchCompound(c.JsonPathExpr.Value);
                else if (!c.JsonPathExpr.HasValue && !JsonPathExprPropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                if (c.ReturningClause.HasValue && ReturningClausePropMatcher.Specified)
                    Fs = ReturningClausePropMatcher.Matcher.MatchCompound(c.ReturningClause.Value);
                else if (!c.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                if (c.OnErrorClause.HasValue && OnErrorClausePropMatcher.Specified)
                    Fs = OnErrorClausePropMatcher.Matcher.MatchCompound(c.OnErrorClause.Value);
                else if (!c.OnErrorClause.HasValue && !OnErrorClausePropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                if (c.OnEmptyClause.HasValue && OnEmptyClausePropMatcher.Specified)
                    Fs = OnEmptyClausePropMatcher.Matcher.MatchCompound(c.OnEmptyClause.Value);
                else if (!c.OnEmptyClause.HasValue && !OnEmptyClausePropMatcher.Specified)
                    Fs = new MatchResult(true);
                else
                    Fs = MatchResult.Fail;

                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                // The sequence matcher starts at position 0, so the clause list is matched from
                // its first clause. This is the last check, so its bindings complete the combined
                // result.
                Fs = OnMismatchClausePropMatcher.Match(0, c.OnMismatchClause);
                if(!Fs.Success) return Fs;
                Bs = Bs.Combine(Fs);

                return Bs;
            }

/// <summary>
/// Eight nested levels carry the bindings from JsonExpr down to the clause list. The number of
/// results is the product of the alternatives at each level; for example, 2 JsonExpr results with a
/// single alternative at every later level yield 2 results.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult Bs0 = currBs;

    if (compound is OraJsonValueFunction c) {

        foreach (var Bs1 in JsonExprPropMatcher.MultiMatchCompound(c.JsonExpr, Bs0, ctxt)) {
            var Bs2 = Bs1;

            IEnumerable<IMatchResult> FormatResults;
            if (c.Format.HasValue && FormatPropMatcher.Specified) {
                FormatResults = FormatPropMatcher.Matcher.MultiMatchAtom(c.Format.Value, Bs2, ctxt);
            } else if (!c.Format.HasValue && !FormatPropMatcher.Specified) {
                FormatResults = MatchResult.SingleElementSequence(Bs2);
            } else {
                // As in the format-clause matcher, this break exits on the first JsonExpr
                // alternative before anything is yielded. A Format presence mismatch therefore
                // gives an empty sequence.
                break;
            }

            foreach (var Bs3 in FormatResults) {
                var Bs4 = Bs3;

                IEnumerable<IMatchResult> JsonResults;
                if (c.Json.HasValue && JsonPropMatcher.Specified) {
                    JsonResults = JsonPropMatcher.Matcher.MultiMatchAtom(c.Json.Value, Bs4, ctxt);
                } else if (!c.Json.HasValue && !JsonPropMatcher.Specified) {
                    JsonResults = MatchResult.SingleElementSequence(Bs4);
                } else {
                    // For the later options, a presence mismatch ends the whole sequence. Presence
                    // does not depend on bindings, so the mismatch is hit on the first path
                    // through the loops, before any result is yielded.
                    yield break;
                }

                foreach (var Bs5 in JsonResults) {
                    var Bs6 = Bs5;

                    IEnumerable<IMatchResult> JsonPathExprResults;
                    if (c.JsonPathExpr.HasValue && JsonPathExprPropMatcher.Specified) {
                        JsonPathExprResults = JsonPathExprPropMatcher.Matcher.MultiMatchCompound(c.JsonPathExpr.Value, Bs6, ctxt);
                    } else if (!c.JsonPathExpr.HasValue && !JsonPathExprPropMatcher.Specified) {
                        JsonPathExprResults = MatchResult.SingleElementSequence(Bs6);
                    } else {
                        yield break;
                    }

                    foreach (var Bs7 in JsonPathExprResults) {
                        var Bs8 = Bs7;

                        IEnumerable<IMatchResult> ReturningClauseResults;
                        if (c.ReturningClause.HasValue && ReturningClausePropMatcher.Specified) {
                            ReturningClauseResults = ReturningClausePropMatcher.Matcher.MultiMatchCompound(c.ReturningClause.Value, Bs8, ctxt);
                        } else if (!c.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified) {
                            ReturningClauseResults = MatchResult.SingleElementSequence(Bs8);
                        } else {
                            yield break;
                        }

                        foreach (var Bs9 in ReturningClauseResults) {
                            var Bs10 = Bs9;

                            IEnumerable<IMatchResult> OnErrorClauseResults;
                            if (c.OnErrorClause.HasValue && OnErrorClausePropMatcher.Specified) {
                                OnErrorClauseResults = OnErrorClausePropMatcher.Matcher.MultiMatchCompound(c.OnErrorClause.Value, Bs10, ctxt);
                            } else if (!c.OnErrorClause.HasValue && !OnErrorClausePropMatcher.Specified) {
                                OnErrorClauseResults = MatchResult.SingleElementSequence(Bs10);
                            } else {
                                yield break;
                            }

                            foreach (var Bs11 in OnErrorClauseResults) {
                                var Bs12 = Bs11;

                                IEnumerable<IMatchResult> OnEmptyClauseResults;
                                if (c.OnEmptyClause.HasValue && OnEmptyClausePropMatcher.Specified) {
                                    OnEmptyClauseResults = OnEmptyClausePropMatcher.Matcher.MultiMatchCompound(c.OnEmptyClause.Value, Bs12, ctxt);
                                } else if (!c.OnEmptyClause.HasValue && !OnEmptyClausePropMatcher.Specified) {
                                    OnEmptyClauseResults = MatchResult.SingleElementSequence(Bs12);
                                } else {
                                    yield break;
                                }

                                foreach (var Bs13 in OnEmptyClauseResults) {
                                    var Bs14 = Bs13;

                                    // The clause sequence matcher extends the bindings that every
                                    // earlier property has built up, so each yielded result
                                    // reflects all eight properties, starting from currBs.
                                    foreach (var Bs15 in OnMismatchClausePropMatcher.MultiMatch(0, c.OnMismatchClause, Bs14, ctxt)) {
                                        var Bs16 = Bs15;
                                        yield return Bs16;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
            /// <summary>
            /// Writes (OraJsonValueFunction _: ((@`_.JsonExpr` :...)&amp;(@`_.Format` :...)&amp;
            /// ... &amp;(@`_.OnMismatchClause` :...))): eight property groups joined by &amp;, in
            /// the same order that Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraJsonValueFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.JsonExpr` :");
                JsonExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Format` :");
                FormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Json` :");
                JsonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.JsonPathExpr` :");
                JsonPathExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReturningClause` :");
                ReturningClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnErrorClause` :");
                OnErrorClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnEmptyClause` :");
                OnEmptyClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnMismatchClause` :");
                OnMismatchClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }



        public partial class OraJsonValueOnErrorEmptyClauseMatcher : BaseTypeMatcher
        {
            IMatcher ErrorNullDefaultPropMatcher;
            OptionMatcher LiteralPropMatcher;
            IMatcher EmptyErrorKeywordPropMatcher;

            /// <summary>
            /// Stores the three property matchers. The literal is the only one wrapped in an
            /// OptionMatcher, so it alone is subject to the rule that presence and Specified must
            /// agree.
            /// </summary>
            public OraJsonValueOnErrorEmptyClauseMatcher(IMatcher ErrorNullDefaultPropMatcher, OptionMatcher LiteralPropMatcher, IMatcher EmptyErrorKeywordPropMatcher)
            {
                this.ErrorNullDefaultPropMatcher = ErrorNullDefaultPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
                this.EmptyErrorKeywordPropMatcher = EmptyErrorKeywordPropMatcher;
            }
        }
    }
}
