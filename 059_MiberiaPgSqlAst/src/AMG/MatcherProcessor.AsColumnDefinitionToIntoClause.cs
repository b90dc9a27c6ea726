/*
 * Matchers for the PgAsColumnDefinition and PgIntoClause node types, each holding one sub-matcher
 * per property of its node. Match gives a single result: it checks the node type, runs the
 * property matchers in a fixed order, and returns the first failing property result as is or else
 * all results combined. MultiMatchCompound enumerates every way the properties can match, feeding
 * the result built so far into the next property's matcher so each yielded result carries every
 * property's bindings. GenerateMatchinePattern writes the same structure as pattern text in the
 * same property order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Collections.Generic;
using Miberia.Assessment;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {

        /// <summary>
        /// Matches a PgAsColumnDefinition node whose AsAndAliasName and TableElementList both
        /// satisfy their own matchers; neither property is optional, and both are matched as
        /// compounds.
        /// </summary>
        public class PgAsColumnDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher AsAndAliasNamePropMatcher;
            private IMatcher TableElementListPropMatcher;
            public PgAsColumnDefinitionMatcher(
                IMatcher AsAndAliasNamePropMatcher,
                IMatcher TableElementListPropMatcher)
            {
                this.AsAndAliasNamePropMatcher = AsAndAliasNamePropMatcher;
                this.TableElementListPropMatcher = TableElementListPropMatcher;
            }

            /// <summary>
            /// A node of another type fails with MatchResult.Fail; for the right type, a failing
            /// property returns that property's own result, so the caller sees the failure from the
            /// matcher that caused it rather than a generic one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retBs;
                if (compound is PgAsColumnDefinition)
                {
                    var c = compound as PgAsColumnDefinition;
                    IMatchResult partialRes;
                    // Starts from a plain success so that Combine can fold in each property's
                    // result in turn.
                    retBs = new MatchResult(true);
                    partialRes = this.AsAndAliasNamePropMatcher.MatchCompound(c.AsAndAliasName);
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                    partialRes = this.TableElementListPropMatcher.MatchCompound(c.TableElementList);
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                }
                else
                    retBs = MatchResult.Fail;
                return retBs;
            }

            /// <summary>
            /// Yields nothing for a node of another type. Otherwise every TableElementList result
            /// built on each AsAndAliasName result is yielded: two alias results with three list
            /// results each give six results, and an alias result whose list matcher yields nothing
            /// is dropped.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retBs = currBs;
                if (compound is PgAsColumnDefinition)
                {
                    var c = compound as PgAsColumnDefinition;
                    foreach (var currBs54 in this.AsAndAliasNamePropMatcher.MultiMatchCompound(c.AsAndAliasName, retBs, ctxt))
                    {
                        // Overwritten before the inner matcher runs so the TableElementList match
                        // starts from this particular alias match's bindings.
                        retBs = currBs54;
                        foreach (var currBs55 in this.TableElementListPropMatcher.MultiMatchCompound(c.TableElementList, retBs, ctxt))
                        {
                            retBs = currBs55;
                            yield return retBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits text such as (PgAsColumnDefinition _: ((@`_.AsAndAliasName`
            /// :A)&amp;(@`_.TableElementList` :B))), where A and B are written by the two
            /// sub-matchers; the properties are joined with &amp; in the order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAsColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsAndAliasName` :");
                this.AsAndAliasNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableElementList` :");
                this.TableElementListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgIntoClause node: TableOptions and Table are optional values matched through
        /// OptionMatcher, and Arguments is a SqlArgumentBase sequence matched through a sequence
        /// matcher.
        /// </summary>
        public class PgIntoClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher TableOptionsPropMatcher;
            private OptionMatcher TablePropMatcher;
            private ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher;
            public PgIntoClauseMatcher(
                OptionMatcher TableOptionsPropMatcher,
                OptionMatcher TablePropMatcher,
                ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
            {
                this.TableOptionsPropMatcher = TableOptionsPropMatcher;
                this.TablePropMatcher = TablePropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retBs;
                if (compound is PgIntoClause)
                {
                    var c = compound as PgIntoClause;
                    IMatchResult partialRes;
                    retBs = new MatchResult(true);
                    // An optional property matches in two cases only: both node and matcher have a
                    // value, and the inner matcher judges that atom, or neither has one, which
                    // succeeds with nothing to bind. A value on one side only fails, e.g. a node
                    // with TableOptions against an unspecified matcher.
                    if (c.TableOptions.HasValue && this.TableOptionsPropMatcher.Specified)
                        partialRes = this.TableOptionsPropMatcher.Matcher.MatchAtom(c.TableOptions.Value);
                    else if (!c.TableOptions.HasValue && !this.TableOptionsPropMatcher.Specified)
                        partialRes = new MatchResult(true);
                    else
                        partialRes = MatchResult.Fail;
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                    if (c.Table.HasValue && this.TablePropMatcher.Specified)
                        partialRes = this.TablePropMatcher.Matcher.MatchAtom(c.Table.Value);
                    else if (!c.Table.HasValue && !this.TablePropMatcher.Specified)
                        partialRes = new MatchResult(true);
                    else
                        partialRes = MatchResult.Fail;
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                    // Arguments is checked last, with 0 passed as the sequence matcher's first
                    // argument, as in MultiMatchCompound.
                    partialRes = this.ArgumentsPropMatcher.Match(0, c.Arguments);
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                }
                else
                    retBs = MatchResult.Fail;
                return retBs;
            }

            /// <summary>
            /// Same three steps as Match, but each enumerates results; an option absent on both
            /// sides contributes exactly one result, the incoming one unchanged, so the loops run
            /// the same way with or without it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retBs = currBs;
                if (compound is PgIntoClause)
                {
                    var c = compound as PgIntoClause;
                    IEnumerable<IMatchResult> lastMatches;
                    if (c.TableOptions.HasValue && this.TableOptionsPropMatcher.Specified)
                        lastMatches = this.TableOptionsPropMatcher.Matcher.MultiMatchAtom(c.TableOptions.Value, retBs, ctxt);
                    else if (!c.TableOptions.HasValue && !this.TableOptionsPropMatcher.Specified)
                        lastMatches = MatchResult.SingleElementSequence(retBs);
                    else
                        yield break;
                    // Reassigning lastMatches inside this loop does not change what it iterates,
                    // since foreach already holds the enumerator it started with.
                    foreach (var currBs59 in lastMatches)
                    {
                        retBs = currBs59;
                        // The Table presence check does not depend on retBs, so on a mismatch the
                        // break ends the outer loop on its first pass and nothing is yielded.
                        if (c.Table.HasValue && this.TablePropMatcher.Specified)
                            lastMatches = this.TablePropMatcher.Matcher.MultiMatchAtom(c.Table.Value, retBs, ctxt);
                        else if (!c.Table.HasValue && !this.TablePropMatcher.Specified)
                            lastMatches = MatchResult.SingleElementSequence(retBs);
                        else
                            break;
                        foreach (var currBs61 in lastMatches)
                        {
                            retBs = currBs61;
                            foreach (var currBs62 in this.ArgumentsPropMatcher.MultiMatch(0, c.Arguments, retBs, ctxt))
                            {
                                retBs = currBs62;
                                yield return retBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the TableOptions, Table and Arguments clauses joined by &amp;; the option and
            /// sequence matchers write their own inner parts.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgIntoClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableOptions` :");
                this.TableOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Table` :");
                this.TablePropMatcher.GenerateMatchinePattern(builder);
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

    }
}
