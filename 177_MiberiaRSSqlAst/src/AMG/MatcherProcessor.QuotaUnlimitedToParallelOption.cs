/*
 * Type-directed matchers for several node kinds from Miberia.RS.Sql.Ast, nested in the abstract
 * MatcherProcessor. Each matcher first tests a compound's runtime type, then checks the node's
 * properties in a fixed order using sub-matchers handed to its constructor, so a pattern is a tree
 * of matchers that mirrors the AST. Match returns one result: it folds property results together
 * with Combine and hands back the first failing sub-result unchanged. MultiMatchCompound lazily
 * enumerates every way the properties can match, threading the accumulated result through nested
 * loops so later properties build on earlier choices. Optional properties use an OptionMatcher: if
 * value and pattern are both present the inner matcher decides, if both are absent the check
 * succeeds, and any other pairing fails; GenerateMatchinePattern renders the same pattern as text
 * by recursing into the sub-matchers.
 */
#pragma warning disable CS3021
namespace Miberia.RS.Sql.Ast.AMG {
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Provides a base class for processing and matching compound nodes
    /// within a Miberia RedShift SQL abstract syntax tree (AST).
    /// </summary>
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        /// <summary>
        /// Matcher for the type RSQuotaUnlimited.
        /// </summary>
        public class RSQuotaUnlimitedMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Takes no sub-matchers because an RSQuotaUnlimited node is matched on its type alone,
            /// so none of its properties is ever inspected.
            /// </summary>
            public RSQuotaUnlimitedMatcher() {
                    }

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // Only the runtime type decides the outcome; a null compound fails the is-test and
                // falls to the Fail branch.
                if (compound is Miberia.RS.Sql.Ast.RSQuotaUnlimited) {
                                        // The cast result is discarded: after the is-test above
                                        // the cast cannot throw, and nothing read from the node
                                        // feeds the result.
                                        _ = ((RSQuotaUnlimited)(compound));
                    // A fresh success with nothing combined into it, since there are no properties
                    // to add.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // This leaf type adds nothing, so the caller's accumulated result is passed
                // through unchanged.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.RS.Sql.Ast.RSQuotaUnlimited) {
                    _ = ((RSQuotaUnlimited)(compound));
                    // On a type match exactly one alternative is produced, and it is currBs as
                    // given.
                    yield return result;
                }
                // On a type mismatch the sequence is empty; enclosing nested foreach loops treat
                // that as no way to match and move on to their next alternative.
                yield break;
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Emits the text (RSQuotaUnlimited _); leaf matchers write no property clause
                // after the type name.
                builder.Append("(");
                builder.Append("RSQuotaUnlimited _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSSelectBody.
        /// </summary>
        public class RSSelectBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Receives one matcher per RSSelectBody property. TopClause gets an OptionMatcher
            /// because that property is an Option, and the other three get sequence matchers typed
            /// to the elements of the node's lists. Arguments are stored without checks.
            /// </summary>
            public RSSelectBodyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TopClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> StartOptionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlSelectBodyClause> SelectBodyClausesPropMatcher) {
            this.TopClausePropMatcher = TopClausePropMatcher;
            this.StartOptionsPropMatcher = StartOptionsPropMatcher;
            this.ColumnsPropMatcher = ColumnsPropMatcher;
            this.SelectBodyClausesPropMatcher = SelectBodyClausesPropMatcher;
                    }
                    /// <summary>
                    /// Read through Specified and Matcher: Specified says whether the pattern
                    /// expects a TopClause at all, and Matcher is used only when both it and the
                    /// node's TopClause are present.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.OptionMatcher TopClausePropMatcher;

                    /// <summary>
                    /// Applied to c.StartOptions starting at position 0 in Match and through
                    /// MultiMatch in MultiMatchCompound.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> StartOptionsPropMatcher;

                    /// <summary>
                    /// Applied to c.Columns in the same way as the start options.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher;

                    /// <summary>
                    /// Applied to c.SelectBodyClauses last, after the other three properties have
                    /// matched.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlSelectBodyClause> SelectBodyClausesPropMatcher;

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // A node of the wrong type fails at once without running any property matcher.
                if (compound is Miberia.RS.Sql.Ast.RSSelectBody) {
                                        Zenletia.Common.Tools.Matching.IMatchResult r;
                    RSSelectBody c = ((RSSelectBody)(compound));
                    // Starts from an empty success. Each property's result is folded into it with
                    // Combine in the fixed order TopClause, StartOptions, Columns,
                    // SelectBodyClauses.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Option rule: node value and pattern both present delegate to the inner
                    // compound matcher, both absent succeed, otherwise the check fails. For
                    // example, a body with a TOP clause checked against a pattern whose TopClause
                    // is not specified reaches the last branch and fails.
                    if (c.TopClause.HasValue && TopClausePropMatcher.Specified) {
                        r = TopClausePropMatcher.Matcher.MatchCompound(c.TopClause.Value);
                    }
                    else if ((!(c.TopClause.HasValue) && !(TopClausePropMatcher.Specified))) {
                        r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Short-circuits: the failing sub-result itself is returned rather than
                    // MatchResult.Fail, and the remaining properties are never examined.
                    if ((r.Success == false)) {
                        return r;
                    }
                    // Combine merges the TopClause sub-result into the running result before the
                    // sequence properties are checked.
                    result = result.Combine(r);
                    // The start-options matcher is asked to match the node's whole list from
                    // position 0, and it alone decides how many elements it accepts.
                    r = StartOptionsPropMatcher.Match(0, c.StartOptions);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                    // Runs only if the start options succeeded; a failure here returns before
                    // SelectBodyClauses is looked at.
                    r = ColumnsPropMatcher.Match(0, c.Columns);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                    // The last property checked; its failure discards everything combined so far.
                    r = SelectBodyClausesPropMatcher.Match(0, c.SelectBodyClauses);
                    if ((r.Success == false)) {
                        return r;
                    }
                    // Reached only when all four properties succeed, so result now carries every
                    // combined sub-result.
                    result = result.Combine(r);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // currBs is the result accumulated by enclosing matchers. Each nested level below
                // extends it rather than starting a new one, so alternatives found deeper stay
                // tied to the choices made above them.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.RS.Sql.Ast.RSSelectBody) {
                    RSSelectBody c = ((RSSelectBody)(compound));
                    IEnumerable<IMatchResult> r;
                    // Same option rule as in Match, except that a present and specified TopClause
                    // may yield several alternatives instead of one.
                    if (c.TopClause.HasValue && TopClausePropMatcher.Specified) {
                        r = TopClausePropMatcher.Matcher.MultiMatchCompound(c.TopClause.Value, result, ctxt);
                    }
                    else {
                        // Exactly one side is present, so no alternative exists and the whole
                        // enumeration ends empty.
                        if ((c.TopClause.HasValue || TopClausePropMatcher.Specified)) {
                            yield break;
                        }
                        // Both sides are absent, which gives a single alternative: the unchanged
                        // accumulator. Wrapping it in a sequence lets the loops below treat both
                        // branches the same way.
                        r = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    // The nested loops form a depth-first search. For each TopClause alternative
                    // every StartOptions alternative is tried, then every Columns alternative, and
                    // so on, and each full combination is yielded. With 2 TopClause alternatives,
                    // 3 Columns alternatives and 1 each for the rest, 6 results come out.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r1 in r) {
                        // result is overwritten at each level, and each inner MultiMatch call
                        // receives the value just assigned. A later alternative at this level
                        // therefore starts again from r1, not from what an earlier pass left
                        // behind.
                        result = r1;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r2 in StartOptionsPropMatcher.MultiMatch(0, c.StartOptions, result, ctxt)) {
                            result = r2;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in ColumnsPropMatcher.MultiMatch(0, c.Columns, result, ctxt)) {
                                result = r3;
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult r4 in SelectBodyClausesPropMatcher.MultiMatch(0, c.SelectBodyClauses, result, ctxt)) {
                                    result = r4;
                                    // Lazy: nothing further runs until the caller asks for the
                                    // next item, and a caller that stops early leaves the
                                    // remaining combinations unexplored.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Writes (RSSelectBody _: ( and then one (@`_.Prop` : sub-pattern ) group per
                // property joined by &, closing with )). Properties appear in the same order Match
                // checks them.
                builder.Append("(");
                builder.Append("RSSelectBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TopClause` :");
                // The option matcher renders its own text in place, so nested patterns appear
                // inline inside this group.
                this.TopClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartOptions` :");
                this.StartOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SelectBodyClauses` :");
                this.SelectBodyClausesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSShowProcedure.
        /// </summary>
        public class RSShowProcedureMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Both properties are required compounds, so plain IMatcher instances are taken and no
            /// Option handling is needed.
            /// </summary>
            public RSShowProcedureMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher) {
            this.NamePropMatcher = NamePropMatcher;
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                    }
                    /// <summary>
                    /// Applied to c.Name, which is checked first.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

                    /// <summary>
                    /// Applied to c.Arguments, only after Name has matched.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher;

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // A node of the wrong type fails without consulting either property matcher.
                if (compound is Miberia.RS.Sql.Ast.RSShowProcedure) {
                                        Zenletia.Common.Tools.Matching.IMatchResult r;
                    RSShowProcedure c = ((RSShowProcedure)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A failing Name returns its own result immediately, so the Arguments matcher
                    // never runs in that case.
                    r = NamePropMatcher.MatchCompound(c.Name);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                    // Arguments is matched as a compound; its result is combined only on success.
                    r = ArgumentsPropMatcher.MatchCompound(c.Arguments);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // The incoming accumulator is extended, first by Name and then by Arguments.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.RS.Sql.Ast.RSShowProcedure) {
                    RSShowProcedure c = ((RSShowProcedure)(compound));
                    // Every Name alternative is paired with every Arguments alternative built from
                    // it. For example, 2 Name results that each allow 2 Arguments results yield 4
                    // in all.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r in NamePropMatcher.MultiMatchCompound(c.Name, result, ctxt)) {
                        result = r;
                        // The Arguments enumeration is started afresh from each Name alternative,
                        // so its results include that alternative's contribution.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r1 in ArgumentsPropMatcher.MultiMatchCompound(c.Arguments, result, ctxt)) {
                            result = r1;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Produces (RSShowProcedure _: ((@`_.Name` :N)&(@`_.Arguments` :A))), where N and
                // A are the texts the two sub-matchers write.
                builder.Append("(");
                builder.Append("RSShowProcedure _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSSortkeyAuto.
        /// </summary>
        public class RSSortkeyAutoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// A type-only matcher like RSQuotaUnlimitedMatcher: no property of the node is
            /// consulted.
            /// </summary>
            public RSSortkeyAutoMatcher() {
                    }

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // Success depends on the runtime type alone; the discarded cast below cannot fail
                // once this test passes.
                if (compound is Miberia.RS.Sql.Ast.RSSortkeyAuto) {
                                        _ = ((RSSortkeyAuto)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // The accumulator passes through untouched because nothing is added for this type.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.RS.Sql.Ast.RSSortkeyAuto) {
                    _ = ((RSSortkeyAuto)(compound));
                    // One alternative on a type match; none otherwise.
                    yield return result;
                }
                yield break;
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Leaf text: (RSSortkeyAuto _).
                builder.Append("(");
                builder.Append("RSSortkeyAuto _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSSortkeyColumns.
        /// </summary>
        public class RSSortkeyColumnsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// CompoundOrInterleaved is an Option whose value is matched as an atom; ColumnList is
            /// a required compound.
            /// </summary>
            public RSSortkeyColumnsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CompoundOrInterleavedPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnListPropMatcher) {
            this.CompoundOrInterleavedPropMatcher = CompoundOrInterleavedPropMatcher;
            this.ColumnListPropMatcher = ColumnListPropMatcher;
                    }
                    /// <summary>
                    /// Its inner Matcher is applied with MatchAtom and MultiMatchAtom rather than
                    /// the compound variants.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.OptionMatcher CompoundOrInterleavedPropMatcher;

                    /// <summary>
                    /// Applied to c.ColumnList after the optional property has succeeded.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher ColumnListPropMatcher;

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Miberia.RS.Sql.Ast.RSSortkeyColumns) {
                                        Zenletia.Common.Tools.Matching.IMatchResult r;
                    RSSortkeyColumns c = ((RSSortkeyColumns)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Option rule as in RSSelectBodyMatcher, except that a present value goes
                    // through MatchAtom. A sort key written without the compound or interleaved
                    // keyword only matches a pattern that leaves this option unspecified.
                    if (c.CompoundOrInterleaved.HasValue && CompoundOrInterleavedPropMatcher.Specified) {
                        r = CompoundOrInterleavedPropMatcher.Matcher.MatchAtom(c.CompoundOrInterleaved.Value);
                    }
                    else if ((!(c.CompoundOrInterleaved.HasValue) && !(CompoundOrInterleavedPropMatcher.Specified))) {
                        r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returns the option's failing result, whether that is Fail or the inner
                    // matcher's own, before ColumnList is tried.
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                    // Reached only if the optional part succeeded.
                    r = ColumnListPropMatcher.MatchCompound(c.ColumnList);
                    if ((r.Success == false)) {
                        return r;
                    }
                    // Both parts have matched, so the combined result is returned.
                    result = result.Combine(r);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // Extended first by the optional keyword and then by the column list.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.RS.Sql.Ast.RSSortkeyColumns) {
                    RSSortkeyColumns c = ((RSSortkeyColumns)(compound));
                    IEnumerable<IMatchResult> r;
                    // A present and specified keyword may give several atom alternatives, each
                    // starting from the accumulator.
                    if (c.CompoundOrInterleaved.HasValue && CompoundOrInterleavedPropMatcher.Specified) {
                        r = CompoundOrInterleavedPropMatcher.Matcher.MultiMatchAtom(c.CompoundOrInterleaved.Value, result, ctxt);
                    }
                    else {
                        // A one-sided presence ends the enumeration with no results.
                        if ((c.CompoundOrInterleaved.HasValue || CompoundOrInterleavedPropMatcher.Specified)) {
                            yield break;
                        }
                        // Both absent: the accumulator becomes the single alternative, which keeps
                        // the loop below uniform.
                        r = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    // Each option alternative is extended by every ColumnList alternative built
                    // from it.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r1 in r) {
                        result = r1;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r2 in ColumnListPropMatcher.MultiMatchCompound(c.ColumnList, result, ctxt)) {
                            result = r2;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Produces (RSSortkeyColumns _: ((@`_.CompoundOrInterleaved` :K)&(@`_.ColumnList`
                // :L))), with K and L coming from the sub-matchers.
                builder.Append("(");
                builder.Append("RSSortkeyColumns _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CompoundOrInterleaved` :");
                this.CompoundOrInterleavedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSStat.
        /// </summary>
        public class RSStatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Stat is required. Semicolon is an optional punctuator, so a specified matcher
            /// demands a trailing semicolon and an unspecified one forbids it.
            /// </summary>
            public RSStatMatcher(Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SemicolonPropMatcher) {
            this.StatPropMatcher = StatPropMatcher;
            this.SemicolonPropMatcher = SemicolonPropMatcher;
                    }
                    /// <summary>
                    /// Applied to c.Stat as a compound, before the semicolon is checked.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher;

                    /// <summary>
                    /// Its inner Matcher matches the punctuator as an atom.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.OptionMatcher SemicolonPropMatcher;

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // A node of the wrong type fails without consulting either property matcher.
                if (compound is Miberia.RS.Sql.Ast.RSStat) {
                                        Zenletia.Common.Tools.Matching.IMatchResult r;
                    RSStat c = ((RSStat)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A failing Stat returns its own result and the semicolon is never examined.
                    r = StatPropMatcher.MatchCompound(c.Stat);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                    // The Option is copied into a local before the test, and each branch below
                    // reads c.Semicolon into it again before using it.
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> optProperty = c.Semicolon;
                    // Present and specified: the punctuator itself is handed to MatchAtom.
                    if (optProperty.HasValue && SemicolonPropMatcher.Specified) {
                        optProperty = c.Semicolon;
                        r = SemicolonPropMatcher.Matcher.MatchAtom(optProperty.Value);
                    }
                    else {
                        optProperty = c.Semicolon;
                        // Both absent succeeds. A semicolon with no specified matcher, or a
                        // specified matcher with no semicolon, fails.
                        if ((!(optProperty.HasValue) && !(SemicolonPropMatcher.Specified))) {
                            r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    // Returns the semicolon check's failure as is, discarding the Stat result
                    // already combined.
                    if ((r.Success == false)) {
                        return r;
                    }
                    // Both parts matched, so the result carries the Stat and semicolon
                    // contributions.
                    result = result.Combine(r);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // The accumulator is extended by each Stat alternative and then by the semicolon
                // check.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is Miberia.RS.Sql.Ast.RSStat) {
                    RSStat c = ((RSStat)(compound));
                    // The semicolon alternatives are computed again for each Stat alternative,
                    // starting from that alternative's result.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r in StatPropMatcher.MultiMatchCompound(c.Stat, result, ctxt)) {
                        result = r;
                        IEnumerable<IMatchResult> r1;
                        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> optProperty = c.Semicolon;
                        if (optProperty.HasValue && SemicolonPropMatcher.Specified) {
                            optProperty = c.Semicolon;
                            // A specified, present semicolon may give several atom alternatives.
                            r1 = SemicolonPropMatcher.Matcher.MultiMatchAtom(optProperty.Value, result, ctxt);
                        }
                        else {
                            optProperty = c.Semicolon;
                            if ((!(optProperty.HasValue) && !(SemicolonPropMatcher.Specified))) {
                                // Both absent gives the single alternative of the Stat result
                                // unchanged.
                                r1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else {
                                // break leaves the outer Stat loop and ends the sequence with
                                // nothing yielded. The mismatch depends only on the semicolon and
                                // Specified, not on the Stat alternative taken, so no later Stat
                                // alternative could succeed either.
                                break;
                            }
                        }
                        // Each semicolon alternative completes one full match and is yielded.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r2 in r1) {
                            result = r2;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Produces (RSStat _: ((@`_.Stat` :S)&(@`_.Semicolon` :P))), with S and P written
                // by the sub-matchers.
                builder.Append("(");
                builder.Append("RSStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                this.StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSSysdateFunction.
        /// </summary>
        public class RSSysdateFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// A type-only matcher: an RSSysdateFunction node matches on its type, with no property
            /// checks.
            /// </summary>
            public RSSysdateFunctionMatcher() {
                    }

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // The type test alone decides success; a null compound fails it.
                if (compound is Miberia.RS.Sql.Ast.RSSysdateFunction) {
                                        _ = ((RSSysdateFunction)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                // On a type match the caller's accumulator is yielded once, unchanged.
                if (compound is Miberia.RS.Sql.Ast.RSSysdateFunction) {
                    _ = ((RSSysdateFunction)(compound));
                    yield return result;
                }
                yield break;
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Leaf text: (RSSysdateFunction _).
                builder.Append("(");
                builder.Append("RSSysdateFunction _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSTopClause.
        /// </summary>
        public class RSTopClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Only the Number property is matched, as a compound.
            /// </summary>
            public RSTopClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher NumberPropMatcher) {
            this.NumberPropMatcher = NumberPropMatcher;
                    }
                    /// <summary>
                    /// The sole sub-matcher; its result is the whole outcome once the type test
                    /// passes.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher NumberPropMatcher;

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // A node of the wrong type fails without consulting the Number matcher.
                if (compound is Miberia.RS.Sql.Ast.RSTopClause) {
                                        Zenletia.Common.Tools.Matching.IMatchResult r;
                    RSTopClause c = ((RSTopClause)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A failing Number result is returned as is; on success it is combined into a
                    // fresh success.
                    r = NumberPropMatcher.MatchCompound(c.Number);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                // The number of results equals the number of Number alternatives, each built on
                // currBs; a wrong type gives none.
                if (compound is Miberia.RS.Sql.Ast.RSTopClause) {
                    RSTopClause c = ((RSTopClause)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r in NumberPropMatcher.MultiMatchCompound(c.Number, result, ctxt)) {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Produces (RSTopClause _: ((@`_.Number` :X))), where X is the Number matcher's
                // text.
                builder.Append("(");
                builder.Append("RSTopClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                this.NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for the type RSEncryptedOption.
        /// </summary>
        public class RSEncryptedOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Keyword is matched as an atom through MatchAtom, unlike the Number compound in
            /// RSTopClauseMatcher.
            /// </summary>
            public RSEncryptedOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher) {
            this.KeywordPropMatcher = KeywordPropMatcher;
                    }
                    /// <summary>
                    /// The only sub-matcher of this type, applied to c.Keyword.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary> 
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // A node of the wrong type fails before the keyword is looked at.
                if (compound is Miberia.RS.Sql.Ast.RSEncryptedOption) {
                                        Zenletia.Common.Tools.Matching.IMatchResult r;
                    RSEncryptedOption c = ((RSEncryptedOption)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A keyword that does not match returns the atom matcher's own failing result.
                    r = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                // Yields one result per keyword alternative, each extending currBs.
                if (compound is Miberia.RS.Sql.Ast.RSEncryptedOption) {
                    RSEncryptedOption c = ((RSEncryptedOption)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r in KeywordPropMatcher.MultiMatchAtom(c.Keyword, result, ctxt)) {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Produces (RSEncryptedOption _: ((@`_.Keyword` :K))).
                builder.Append("(");
                builder.Append("RSEncryptedOption _");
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
        /// Matcher for the type RSManifestOption.
        /// </summary>
        public class RSManifestOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Has the same shape as RSEncryptedOptionMatcher: one atom property named Keyword.
            /// </summary>
            public RSManifestOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher) {
            this.KeywordPropMatcher = KeywordPropMatcher;
                    }
                    
                    /// <summary>
                    /// Applied to c.Keyword with the atom variants of the matcher calls.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            
            /// <summary>
            /// Match <see cref="Zenletia.Common.AST.ICompound" />  
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // A node of the wrong type fails before the keyword is looked at.
                if ((compound is Miberia.RS.Sql.Ast.RSManifestOption)) {
                    Zenletia.Common.Tools.Matching.IMatchResult r;
                    RSManifestOption c = ((RSManifestOption)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A keyword that does not match returns its own failing result; otherwise that
                    // result is combined into a fresh success.
                    r = this.KeywordPropMatcher.MatchAtom(c.Keyword);
                    if ((r.Success == false)) {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Get all match results that match <see cref="Zenletia.Common.AST.ICompound" /> 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                // Yields one result per keyword alternative, each built on currBs.
                if ((compound is Miberia.RS.Sql.Ast.RSManifestOption)) {
                    RSManifestOption c = ((RSManifestOption)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, result, ctxt)) {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Generates matchine pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                // Produces (RSManifestOption _: ((@`_.Keyword` :K))).
                builder.Append("(");
                builder.Append("RSManifestOption _");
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
        /// Matcher for the type RSParallelOption.
        /// </summary>
        public partial class RSParallelOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            /// <summary>
            /// Takes one matcher for each of the two properties and stores them in the fields
            /// below. No checks are made, so any argument is kept exactly as given.
            /// </summary>
            public RSParallelOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OnOffOrTrueFalseKeywordPropMatcher) {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.OnOffOrTrueFalseKeywordPropMatcher = OnOffOrTrueFalseKeywordPropMatcher;
                    }
                    /// <summary>
                    /// Matcher for the Keyword property.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

                    /// <summary>
                    /// Matcher for the OnOffOrTrueFalseKeyword property.
                    /// </summary>
                    private Zenletia.Common.Tools.Matching.IMatcher OnOffOrTrueFalseKeywordPropMatcher;
        }
    }
}
