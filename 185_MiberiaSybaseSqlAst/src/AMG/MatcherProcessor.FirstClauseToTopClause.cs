/*
 * Matchers here test Sybase SQL syntax-tree nodes of six kinds (first clause, INTO, SET TEMPORARY
 * OPTION, START AT, statement wrapper and TOP clause) against patterns built from child matchers,
 * one child matcher per node property. Each matcher offers three paths. Match checks properties in
 * a fixed order and returns the first failed sub-result. MultiMatchCompound lazily enumerates
 * every combination of sub-matches by threading the running result through nested loops.
 * GenerateMatchinePattern writes the pattern as text. Optional properties share one rule: a
 * present value with a specified option matcher delegates, an absent value with an unspecified one
 * succeeds, and any other pairing fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Sybase.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
        : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches any SyFirstClause node regardless of its contents; it holds no child matchers,
        /// so there is nothing to configure.
        /// </summary>
        public class SyFirstClauseMatcher
            : BaseTypeMatcher
        {
            public SyFirstClauseMatcher()
            {
            }

            /// <summary>
            /// Succeeds for every SyFirstClause and returns MatchResult.Fail for any other node
            /// type, including null, since a type pattern test is false for null.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is SyFirstClause vtarget1) // Default setup for SyFirstClause target
                {
                    _ = vtarget1;
                    // The success result has nothing combined into it, as no properties are
                    // examined.
                    result = new MatchResult(success: true);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// For a SyFirstClause this yields the incoming result once, unchanged; for other nodes
            /// it yields nothing, so a type mismatch gives an empty sequence rather than a failed
            /// result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cr = currBs;
                if (compound is SyFirstClause vtarget3) // Default setup for SyFirstClause target
                {
                    yield return cr;
                }
            }

            /// <summary>
            /// Writes the fixed text (SyFirstClause _) with no property group, because there are no
            /// child matchers to describe.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyFirstClause _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SyInto node by running a sequence matcher over its whole Arguments list.
        /// </summary>
        public class SyIntoMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the entire Arguments sequence rather than single elements, so any
            /// per-element logic lives inside this matcher.
            /// </summary>
            ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher;

            public SyIntoMatcher(ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }


            /// <summary>
            /// Starts from a success result, returns the sequence matcher's own result straight
            /// away when it fails, and otherwise combines the two.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is SyInto vtarget7) // Default setup for SyInto target
                {
                    IMatchResult vres8;
                    result = new MatchResult(success: true);
                    vres8 = ArgumentsPropMatcher.Match(0, vtarget7.Arguments);
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Each alternative from the sequence matcher becomes one result of this matcher. cr is
            /// advanced to that alternative before it is yielded, so results map one for one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cr = currBs;
                if (compound is SyInto vtarget9) // Default setup for SyInto target
                {
                    foreach (IMatchResult cr2 in ArgumentsPropMatcher.MultiMatch(0, vtarget9.Arguments, cr, ctxt))
                    {
                        cr = cr2;
                        yield return cr;
                    }
                }
            }

            /// <summary>
            /// With an arguments matcher that writes P, the output is (SyInto _: ((@`_.Arguments`
            /// :P))); the inner parentheses wrap the property group even when it has a single
            /// member.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyInto _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SySetTemporaryOptionStatement node on its optional Temporary token, its option
        /// name and its option value, checked in that order.
        /// </summary>
        public class SySetTemporaryOptionStatementMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern expects Temporary to be present, and Matcher
            /// tests the token's value when it is.
            /// </summary>
            OptionMatcher TemporaryPropMatcher;
            IMatcher OptionNamePropMatcher;
            IMatcher OptionValuePropMatcher;

            /// <summary>
            /// Stores the child matchers as given with no checks, so a null one only surfaces when
            /// a match method dereferences it.
            /// </summary>
            public SySetTemporaryOptionStatementMatcher(
                OptionMatcher TemporaryPropMatcher,
                IMatcher OptionNamePropMatcher,
                IMatcher OptionValuePropMatcher)
            {
                this.TemporaryPropMatcher = TemporaryPropMatcher;
                this.OptionNamePropMatcher = OptionNamePropMatcher;
                this.OptionValuePropMatcher = OptionValuePropMatcher;
            }


            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is SySetTemporaryOptionStatement vtarget7) // Default setup for SySetTemporaryOptionStatement target
                {
                    IMatchResult vres8;
                    result = new MatchResult(success: true);
                    // Both present delegates to the inner atom matcher, and both absent succeeds.
                    // A present token against an unspecified matcher fails, as does the reverse.
                    // For example, a statement without Temporary matches only when
                    // TemporaryPropMatcher.Specified is false.
                    if (vtarget7.Temporary.HasValue && this.TemporaryPropMatcher.Specified)
                    {
                        vres8 = this.TemporaryPropMatcher.Matcher.MatchAtom(vtarget7.Temporary.Value);
                    }
                    else if (!vtarget7.Temporary.HasValue && !this.TemporaryPropMatcher.Specified)
                    {
                        vres8 = new MatchResult(success: true);
                    }
                    else
                        vres8 = MatchResult.Fail;
                    // Each property check returns its own failed result immediately, so later
                    // properties are never examined after the first failure.
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                    vres8 = this.OptionNamePropMatcher.MatchCompound(vtarget7.OptionName);
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                    vres8 = this.OptionValuePropMatcher.MatchCompound(vtarget7.OptionValue);
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Enumerates every combination of alternatives. For each Temporary result it tries
            /// each option-name result, and for each of those each option-value result, yielding
            /// one combined result per complete path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cr = currBs;
                if (compound is SySetTemporaryOptionStatement vtarget11) // Default setup for SySetTemporaryOptionStatement target
                {
                    IEnumerable<IMatchResult> coll12;
                    if (vtarget11.Temporary.HasValue && this.TemporaryPropMatcher.Specified)
                    {
                        coll12 = this.TemporaryPropMatcher.Matcher.MultiMatchAtom(vtarget11.Temporary.Value, cr, ctxt);
                    }
                    else
                    {
                        {
                            // A mismatch between presence and Specified ends the sequence before
                            // any child matcher runs. When both are absent, the incoming result is
                            // wrapped as a one-element sequence so the nested loops below run
                            // unchanged.
                            if (vtarget11.Temporary.HasValue || this.TemporaryPropMatcher.Specified)
                                yield break;
                            coll12 = MatchResult.SingleElementSequence(cr);
                        }
                    }
                    foreach (IMatchResult cr2 in coll12)
                    {
                        cr = cr2;
                        // cr is reassigned at each level so that the next property's matcher
                        // starts from a result that already includes the earlier properties'
                        // matches.
                        foreach (IMatchResult cr3 in this.OptionNamePropMatcher.MultiMatchCompound(vtarget11.OptionName, cr, ctxt))
                        {
                            cr = cr3;
                            foreach (IMatchResult cr4 in this.OptionValuePropMatcher.MultiMatchCompound(vtarget11.OptionValue, cr, ctxt))
                            {
                                cr = cr4;
                                yield return cr;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Joins the three property sub-patterns with &amp; inside one group, in the same order
            /// that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SySetTemporaryOptionStatement _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Temporary` :");
                this.TemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OptionName` :");
                this.OptionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OptionValue` :");
                this.OptionValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SyStartAt node on its Expression child alone.
        /// </summary>
        public class SyStartAtMatcher
            : BaseTypeMatcher
        {
            IMatcher ExpressionPropMatcher;

            public SyStartAtMatcher(IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }


            /// <summary>
            /// Returns the expression matcher's failure unchanged; otherwise it combines that
            /// result with an initial success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is SyStartAt vtarget7) // Default setup for SyStartAt target
                {
                    IMatchResult vres8;
                    result = new MatchResult(success: true);
                    vres8 = ExpressionPropMatcher.MatchCompound(vtarget7.Expression);
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields each alternative the expression matcher produces from the incoming result;
            /// other node types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cr = currBs;
                if (compound is SyStartAt vtarget9) // Default setup for SyStartAt target
                {
                    foreach (IMatchResult cr2 in ExpressionPropMatcher.MultiMatchCompound(vtarget9.Expression, cr, ctxt))
                    {
                        cr = cr2;
                        yield return cr;
                    }
                }
            }

            /// <summary>
            /// With an expression matcher that writes E, the text is (SyStartAt _:
            /// ((@`_.Expression` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyStartAt _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SyStat node first on its wrapped statement and then on its optional semicolon
        /// punctuator.
        /// </summary>
        public class SyStatMatcher
            : BaseTypeMatcher
        {
            IMatcher StatPropMatcher;
            OptionMatcher SemicolonPropMatcher;

            public SyStatMatcher(
                IMatcher StatPropMatcher,
                OptionMatcher SemicolonPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }


            /// <summary>
            /// Checks Stat first and Semicolon second under the optional rule. For example, a
            /// statement ending in a semicolon fails against a matcher whose semicolon option is
            /// not specified, even if Stat matched.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is SyStat vtarget7) // Default setup for SyStat target
                {
                    IMatchResult vres8;
                    result = new MatchResult(success: true);
                    vres8 = StatPropMatcher.MatchCompound(vtarget7.Stat);
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                    if (vtarget7.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                    {
                        vres8 = this.SemicolonPropMatcher.Matcher.MatchAtom(vtarget7.Semicolon.Value);
                    }
                    else if (!vtarget7.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                    {
                        vres8 = new MatchResult(success: true);
                    }
                    else
                        vres8 = MatchResult.Fail;
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// The semicolon check sits inside the loop over Stat alternatives. The statement
            /// matcher is therefore advanced to its first alternative before a semicolon mismatch
            /// can be found, and a Stat with no alternatives yields nothing without the semicolon
            /// being looked at.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cr = currBs;
                if (compound is SyStat vtarget10) // Default setup for SyStat target
                {
                    foreach (IMatchResult cr2 in StatPropMatcher.MultiMatchCompound(vtarget10.Stat, cr, ctxt))
                    {
                        IEnumerable<IMatchResult> coll11;
                        cr = cr2;
                        // Semicolon presence does not change between iterations, so every Stat
                        // alternative takes the same branch here.
                        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> vOpt12 = vtarget10.Semicolon;
                        if (vOpt12.HasValue && this.SemicolonPropMatcher.Specified)
                        {
                            coll11 = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(vtarget10.Semicolon.Value, cr, ctxt);
                        }
                        else
                        {
                            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> vOpt13 = vtarget10.Semicolon;
                            if (!vOpt13.HasValue && !this.SemicolonPropMatcher.Specified)
                            {
                                coll11 = MatchResult.SingleElementSequence(cr);
                            }
                            else
                            {
                                // Leaves the loop over Stat alternatives and, with nothing after
                                // that loop, ends the sequence. Because presence is the same for
                                // every alternative, a mismatch yields no results at all.
                                break;
                            }
                        }
                        // Each semicolon alternative, already built on the current Stat result, is
                        // yielded as a complete match.
                        foreach (IMatchResult cr3 in coll11)
                        {
                            cr = cr3;
                            yield return cr;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the Stat and Semicolon sub-patterns joined by &amp; in checking order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyStat _");
                builder.Append(": ");
                builder.Append("(");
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
        /// Matches a SyTopClause on a required Expression and three optional parts: Percent,
        /// WithTies and StartAt.
        /// </summary>
        public class SyTopClauseMatcher
            : BaseTypeMatcher
        {
            IMatcher ExpressionPropMatcher;
            /// <summary>
            /// Percent holds a keyword token and is tested with MatchAtom, while WithTies and
            /// StartAt hold nodes and are tested with MatchCompound.
            /// </summary>
            OptionMatcher PercentPropMatcher;
            OptionMatcher WithTiesPropMatcher;
            OptionMatcher StartAtPropMatcher;

            public SyTopClauseMatcher(
                IMatcher ExpressionPropMatcher,
                OptionMatcher PercentPropMatcher,
                OptionMatcher WithTiesPropMatcher,
                OptionMatcher StartAtPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.PercentPropMatcher = PercentPropMatcher;
                this.WithTiesPropMatcher = WithTiesPropMatcher;
                this.StartAtPropMatcher = StartAtPropMatcher;
            }


            /// <summary>
            /// Checks Expression, Percent, WithTies and StartAt in that order and returns the first
            /// failed sub-result unchanged. For example, a clause that has Percent fails here
            /// against an unspecified PercentPropMatcher, before WithTies or StartAt are looked at.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is SyTopClause vtarget7) // Default setup for SyTopClause target
                {
                    IMatchResult vres8;
                    result = new MatchResult(success: true);
                    vres8 = ExpressionPropMatcher.MatchCompound(vtarget7.Expression);
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                    if (vtarget7.Percent.HasValue && this.PercentPropMatcher.Specified)
                    {
                        vres8 = this.PercentPropMatcher.Matcher.MatchAtom(vtarget7.Percent.Value);
                    }
                    else if (!vtarget7.Percent.HasValue && !this.PercentPropMatcher.Specified)
                    {
                        vres8 = new MatchResult(success: true);
                    }
                    else
                        vres8 = MatchResult.Fail;
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                    if (vtarget7.WithTies.HasValue && this.WithTiesPropMatcher.Specified)
                    {
                        vres8 = this.WithTiesPropMatcher.Matcher.MatchCompound(vtarget7.WithTies.Value);
                    }
                    else if (!vtarget7.WithTies.HasValue && !this.WithTiesPropMatcher.Specified)
                    {
                        vres8 = new MatchResult(success: true);
                    }
                    else
                        vres8 = MatchResult.Fail;
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                    if (vtarget7.StartAt.HasValue && this.StartAtPropMatcher.Specified)
                    {
                        vres8 = this.StartAtPropMatcher.Matcher.MatchCompound(vtarget7.StartAt.Value);
                    }
                    else if (!vtarget7.StartAt.HasValue && !this.StartAtPropMatcher.Specified)
                    {
                        vres8 = new MatchResult(success: true);
                    }
                    else
                        vres8 = MatchResult.Fail;
                    if (!vres8.Success)
                        return vres8;
                    result = result.Combine(vres8);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Nests four loops, one per property, in the same order as Match. Each loop's results
            /// feed the next through cr, and only a path through all four is yielded. When every
            /// option agrees with its matcher, the result count is the product of the alternatives
            /// per level; two expression alternatives with one each for the rest give two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cr = currBs;
                if (compound is SyTopClause vtarget15) // Default setup for SyTopClause target
                {
                    foreach (IMatchResult cr2 in ExpressionPropMatcher.MultiMatchCompound(vtarget15.Expression, cr, ctxt))
                    {
                        IEnumerable<IMatchResult> coll16;
                        cr = cr2;
                        Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> vOpt17 = vtarget15.Percent;
                        if (vOpt17.HasValue && this.PercentPropMatcher.Specified)
                        {
                            coll16 = this.PercentPropMatcher.Matcher.MultiMatchAtom(vtarget15.Percent.Value, cr, ctxt);
                        }
                        else
                        {
                            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> vOpt18 = vtarget15.Percent;
                            if (!vOpt18.HasValue && !this.PercentPropMatcher.Specified)
                            {
                                coll16 = MatchResult.SingleElementSequence(cr);
                            }
                            else
                            {
                                // Exits the loop over Expression alternatives and so ends the
                                // sequence. Percent presence is fixed, so no later expression
                                // alternative could pass this check.
                                break;
                            }
                        }
                        foreach (IMatchResult cr3 in coll16)
                        {
                            IEnumerable<IMatchResult> coll19;
                            cr = cr3;
                            Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies> vOpt20 = vtarget15.WithTies;
                            if (vOpt20.HasValue && this.WithTiesPropMatcher.Specified)
                            {
                                coll19 = this.WithTiesPropMatcher.Matcher.MultiMatchCompound(vtarget15.WithTies.Value, cr, ctxt);
                            }
                            else
                            {
                                Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithTies> vOpt21 = vtarget15.WithTies;
                                if (!vOpt21.HasValue && !this.WithTiesPropMatcher.Specified)
                                {
                                    coll19 = MatchResult.SingleElementSequence(cr);
                                }
                                else
                                {
                                    // A WithTies mismatch ends the whole enumeration at once. This
                                    // has the same effect as the break used for Percent, since the
                                    // presence test cannot change between iterations.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult cr4 in coll19)
                            {
                                IEnumerable<IMatchResult> coll22;
                                cr = cr4;
                                // StartAt is tested through the property directly rather than
                                // through a local copy; the outcome is the same.
                                if (vtarget15.StartAt.HasValue && this.StartAtPropMatcher.Specified)
                                {
                                    coll22 = this.StartAtPropMatcher.Matcher.MultiMatchCompound(vtarget15.StartAt.Value, cr, ctxt);
                                }
                                else
                                {
                                    if (!vtarget15.StartAt.HasValue && !this.StartAtPropMatcher.Specified)
                                    {
                                        coll22 = MatchResult.SingleElementSequence(cr);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                // A result is yielded only here, after all four properties have
                                // matched along this path.
                                foreach (IMatchResult cr5 in coll22)
                                {
                                    cr = cr5;
                                    yield return cr;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the four property sub-patterns joined by &amp; within one group, for example
            /// (SyTopClause _: ((@`_.Expression` :E)&amp;(@`_.Percent` :P)&amp;(@`_.WithTies`
            /// :W)&amp;(@`_.StartAt` :S))), where each letter stands for the text its child matcher
            /// writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyTopClause _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Percent` :");
                this.PercentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithTies` :");
                this.WithTiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartAt` :");
                this.StartAtPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
