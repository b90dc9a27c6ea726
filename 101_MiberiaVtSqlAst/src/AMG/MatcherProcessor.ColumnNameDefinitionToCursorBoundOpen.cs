/*
 * Nested matcher classes test whether an SQL syntax-tree node has an expected node type and
 * whether each of its properties satisfies a per-property sub-matcher. Each class keeps its
 * sub-matchers in fields set once by the constructor. Match checks the properties one at a time in
 * a fixed order, stops at the first failure and folds each success into one result with Combine.
 * MultiMatchCompound passes a running match result through nested loops, one per property, and
 * yields every combined result that gets through all of them. GenerateMatchinePattern writes the
 * same property structure out as pattern text, appending each sub-matcher's own text into the
 * shared builder.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class VtColumnNameDefinitionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Writes this matcher's pattern as text: the node type bound to `_`, then one
        /// parenthesised `@`_.Prop` :` group per property, joined by `&amp;`. The four property
        /// sub-matchers are called in the same order as the groups, and each appends its own text
        /// inside its group.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // The opening parenthesis here and the two appended at the end wrap the whole pattern,
            // so each `(` has a matching `)`.
            builder.Append("(");
            builder.Append("VtColumnNameDefinition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.EncodingClause` :");
            this.EncodingClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.AccessrankClause` :");
            this.AccessrankClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.GroupedClause` :");
            this.GroupedClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The first of these two closes the `&` group opened by ": (", and the second closes
            // the outer parenthesis from the start.
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a VtCreateTableStart node on four optional properties, each tested by its own
    /// OptionMatcher.
    /// </summary>
    public class VtCreateTableStartMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Each OptionMatcher tells, through Specified, whether the pattern expects the property to
        /// be present, and provides the Matcher used when it is.
        /// </summary>
        private OptionMatcher OrReplacePropMatcher;
        private OptionMatcher TableScopePropMatcher;
        private OptionMatcher FlexibleKeywordPropMatcher;
        private OptionMatcher IfNotExistsPropMatcher;

        public VtCreateTableStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher FlexibleKeywordPropMatcher, OptionMatcher IfNotExistsPropMatcher)
        {
            this.OrReplacePropMatcher = OrReplacePropMatcher;
            this.TableScopePropMatcher = TableScopePropMatcher;
            this.FlexibleKeywordPropMatcher = FlexibleKeywordPropMatcher;
            this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
        }

        /// <summary>
        /// Returns Fail when the node is not a VtCreateTableStart. Otherwise it checks OrReplace,
        /// TableScope, FlexibleKeyword and IfNotExists in that order and returns the first failing
        /// result unchanged, so properties after a failure are never looked at. For example, a node
        /// with no OrReplace matched against an unspecified OrReplace matcher passes that step; the
        /// same node against a specified matcher fails at once, and TableScope is never examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult localMatch;

            if (compound is VtCreateTableStart)
            {
                IMatchResult mr;
                var c = (VtCreateTableStart)compound;
                // Starts from a success, so when every property passes, the returned value is that
                // success combined with each property's result.
                localMatch = new MatchResult(true);
                {
                    // Three cases decide each property. If the value is present and the matcher is
                    // specified, the sub-matcher decides. If both are absent, the step succeeds.
                    // If only one of them is there, the step fails.
                    if (c.OrReplace.HasValue && OrReplacePropMatcher.Specified)
                        mr = OrReplacePropMatcher.Matcher.MatchCompound(c.OrReplace.Value);
                    else if (!c.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
                        mr = new MatchResult(true);
                    else
                        mr = MatchResult.Fail;
                    // A failing result is returned as it is, without being combined with the
                    // successes gathered so far.
                    if (!mr.Success)
                        return mr;
                    localMatch = localMatch.Combine(mr);
                    if (c.TableScope.HasValue && TableScopePropMatcher.Specified)
                        mr = TableScopePropMatcher.Matcher.MatchCompound(c.TableScope.Value);
                    else if (!c.TableScope.HasValue && !TableScopePropMatcher.Specified)
                        mr = new MatchResult(true);
                    else
                        mr = MatchResult.Fail;
                    if (!mr.Success)
                        return mr;
                    localMatch = localMatch.Combine(mr);
                    // FlexibleKeyword goes through MatchAtom rather than MatchCompound, unlike the
                    // other three properties.
                    if (c.FlexibleKeyword.HasValue && FlexibleKeywordPropMatcher.Specified)
                        mr = FlexibleKeywordPropMatcher.Matcher.MatchAtom(c.FlexibleKeyword.Value);
                    else if (!c.FlexibleKeyword.HasValue && !FlexibleKeywordPropMatcher.Specified)
                        mr = new MatchResult(true);
                    else
                        mr = MatchResult.Fail;
                    if (!mr.Success)
                        return mr;
                    localMatch = localMatch.Combine(mr);
                    if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                        mr = IfNotExistsPropMatcher.Matcher.MatchCompound(c.IfNotExists.Value);
                    else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                        mr = new MatchResult(true);
                    else
                        mr = MatchResult.Fail;
                    if (!mr.Success)
                        return mr;
                    localMatch = localMatch.Combine(mr);
                }

            }
            else
            {
                // A node of any other type fails the match outright, and none of its properties
                // are checked.
                localMatch = MatchResult.Fail;
            }

            return localMatch;
        }

        /// <summary>
        /// Yields nothing for a node of another type. Otherwise each nesting level takes one result
        /// from the level above as its starting state and asks the next property's matcher for
        /// every way to extend it. The results from the innermost level are yielded in loop order.
        /// For example, if OrReplace gives 2 results and TableScope gives 3 for each of them, while
        /// the other two properties are absent on both sides, 6 results are yielded. ctxt is passed
        /// unchanged to every sub-matcher.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // worklist holds the match state that the next property is matched against, starting
            // from the caller's currBs.
            var worklist = currBs;
            if (compound is VtCreateTableStart)
            {
                var c = (VtCreateTableStart)compound;
                IEnumerable<IMatchResult> subResults;
                // When the property is absent on both sides, the incoming state goes forward as a
                // one-element sequence, so the next loop runs once. When presence and Specified
                // disagree, enumeration stops and no results are produced.
                if (c.OrReplace.HasValue && OrReplacePropMatcher.Specified)
                    subResults = OrReplacePropMatcher.Matcher.MultiMatchCompound(c.OrReplace.Value, worklist, ctxt);
                else if (!c.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
                    subResults = MatchResult
.SingleElementSequence(worklist);
                else
                    yield break;
                // Each element here is a separate candidate state from the OrReplace step, and the
                // TableScope step is tried against each one in turn.
                foreach (var current in subResults)
                {
                    IEnumerable<IMatchResult> subResults_1;

                    // worklist is overwritten with the candidate from the enclosing loop before
                    // the next property is matched, so each sub-matcher extends only that one
                    // candidate.
                    worklist = current;
                    if (c.TableScope.HasValue && TableScopePropMatcher.Specified)
                        subResults_1 = TableScopePropMatcher.Matcher.MultiMatchCompound(c.TableScope.Value, worklist, ctxt);
                    else if (!c.TableScope.HasValue && !TableScopePropMatcher.Specified)
                        subResults_1 = MatchResult
.SingleElementSequence(worklist);
                    else
                        break;
                    foreach (var current_1 in subResults_1)
                    {
                        IEnumerable<IMatchResult> subResults_2;

                        worklist = current_1;
                        // FlexibleKeyword is matched with MultiMatchAtom, matching the MatchAtom
                        // call in Match.
                        if (c.FlexibleKeyword.HasValue && FlexibleKeywordPropMatcher.Specified)
                            subResults_2 = FlexibleKeywordPropMatcher.Matcher.MultiMatchAtom(c.FlexibleKeyword.Value, worklist, ctxt);
                        else if (!c.FlexibleKeyword.HasValue && !FlexibleKeywordPropMatcher.Specified)
                            subResults_2 = MatchResult
.SingleElementSequence(worklist);
                        else
                            yield break;
                        foreach (var current_2 in subResults_2)
                        {
                            IEnumerable<IMatchResult> subResults_3;

                            worklist = current_2;
                            if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                                subResults_3 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(c.IfNotExists.Value, worklist, ctxt);
                            else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                                subResults_3 = MatchResult
.SingleElementSequence(worklist);
                            else
                                yield break;
                            // After IfNotExists, the final level. Each state reaching this point
                            // has passed all four properties and is handed to the caller as one
                            // complete match.
                            foreach (var current_3 in subResults_3)
                            {
                                worklist = current_3;
                                yield return worklist;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the same pattern layout as the column-name matcher, but with these four property
        /// groups. With sub-patterns P1 to P4 the output is "(VtCreateTableStart _:
        /// ((@`_.OrReplace` :P1)&amp;(@`_.TableScope` :P2)&amp;(@`_.FlexibleKeyword`
        /// :P3)&amp;(@`_.IfNotExists` :P4)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtCreateTableStart _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OrReplace` :");
            this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TableScope` :");
            this.TableScopePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.FlexibleKeyword` :");
            this.FlexibleKeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IfNotExists` :");
            this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    
    }

    /// <summary>
    /// Matches a VtCursorBoundDeclare node on seven properties. CursorName is always checked
    /// through a plain IMatcher, and the other six go through OptionMatchers that allow the
    /// property to be missing.
    /// </summary>
    public class VtCursorBoundDeclareMatcher : BaseTypeMatcher
    {
        private OptionMatcher DeclarePropMatcher;
        /// <summary>
        /// CursorName has a plain IMatcher rather than an OptionMatcher, so there is no presence
        /// check: its value is always passed straight to the sub-matcher.
        /// </summary>
        private IMatcher CursorNamePropMatcher;
        private OptionMatcher CursorPropertiesPropMatcher;
        private OptionMatcher ArgumentsPropMatcher;
        private OptionMatcher ForPropMatcher;
        private OptionMatcher SetQueryOrNamePropMatcher;
        private OptionMatcher UpdatabilityClausePropMatcher;

        public VtCursorBoundDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ArgumentsPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
        {
            this.DeclarePropMatcher = DeclarePropMatcher;
            this.CursorNamePropMatcher = CursorNamePropMatcher;
            this.CursorPropertiesPropMatcher = CursorPropertiesPropMatcher;
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            this.ForPropMatcher = ForPropMatcher;
            this.SetQueryOrNamePropMatcher = SetQueryOrNamePropMatcher;
            this.UpdatabilityClausePropMatcher = UpdatabilityClausePropMatcher;
        }

        /// <summary>
        /// Returns Fail for any other node type. Otherwise it checks Declare, CursorName,
        /// CursorProperties, Arguments, For, SetQueryOrName and UpdatabilityClause in that order,
        /// returns the first failing result, and combines the successes into localMatch.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult localMatch;

            if (compound is VtCursorBoundDeclare)
            {
                IMatchResult matchResult;
                var c = (VtCursorBoundDeclare)compound;
                localMatch = new MatchResult(true);
                {
                    // Declare is matched as an atom. Presence and Specified must agree, or the
                    // match fails before CursorName is reached.
                    if (c.Declare.HasValue && DeclarePropMatcher.Specified)
                        matchResult = DeclarePropMatcher.Matcher.MatchAtom(c.Declare.Value);
                    else if (!c.Declare.HasValue && !DeclarePropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                    // CursorName is matched with no HasValue test, so its value reaches the
                    // sub-matcher whatever it holds.
                    matchResult = CursorNamePropMatcher.MatchCompound(c.CursorName);
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                    if (c.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                        matchResult = CursorPropertiesPropMatcher.Matcher.MatchCompound(c.CursorProperties.Value);
                    else if (!c.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                    if (c.Arguments.HasValue && ArgumentsPropMatcher.Specified)
                        matchResult = ArgumentsPropMatcher.Matcher.MatchCompound(c.Arguments.Value);
                    else if (!c.Arguments.HasValue && !ArgumentsPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                    // For is the second property matched through MatchAtom. The remaining ones use
                    // MatchCompound.
                    if (c.For.HasValue && ForPropMatcher.Specified)
                        matchResult = ForPropMatcher.Matcher.MatchAtom(c.For.Value);
                    else if (!c.For.HasValue && !ForPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                    {
                        // The extra braces around the last two checks only add scopes: the check
                        // order and the early returns work the same as for the properties above.
                        if (c.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                            matchResult = SetQueryOrNamePropMatcher.Matcher.MatchCompound(c.SetQueryOrName.Value);
                        else if (!c.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified)
                            matchResult = new MatchResult(true);
                        else
                            matchResult = MatchResult.Fail;
                        if (!matchResult.Success)
                            return matchResult;
                        localMatch = localMatch.Combine(matchResult);
                        {
                            if (c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                                matchResult = UpdatabilityClausePropMatcher.Matcher.MatchCompound(c.UpdatabilityClause.Value);
                            else if (!c.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified)
                                matchResult = new MatchResult(true);
                            else
                                matchResult = MatchResult.Fail;
                            if (!matchResult.Success)
                                return matchResult;
                            localMatch = localMatch.Combine(matchResult);
                        }
                    }
                }

            }
            else
            {
                localMatch = MatchResult.Fail;
            }

            return localMatch;
        }

        /// <summary>
        /// Yields nothing for a node of another type. Otherwise it goes through the seven
        /// properties in the same order as Match, one nested loop per property, and yields each
        /// state that has passed all seven. An optional property that is absent on both sides adds
        /// no branching. A presence mismatch at any level stops the whole enumeration.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var worklist = currBs;
            if (compound is VtCursorBoundDeclare)
            {
                var c = (VtCursorBoundDeclare)compound;
                IEnumerable<IMatchResult> subResults;
                // The Declare results seed the outer loop. As in Match, a mismatch between
                // HasValue and Specified means no result is yielded at all.
                if (c.Declare.HasValue && DeclarePropMatcher.Specified)
                    subResults = DeclarePropMatcher.Matcher.MultiMatchAtom(c.Declare.Value, worklist, ctxt);
                else if (!c.Declare.HasValue && !DeclarePropMatcher.Specified)
                    subResults = MatchResult
.SingleElementSequence(worklist);
                else
                    yield break;
                foreach (var current in subResults)
                {
                    worklist = current;
                    // CursorName results are iterated directly from the sub-matcher, with no
                    // presence case, since this property has no OptionMatcher.
                    foreach (var current_1 in CursorNamePropMatcher.MultiMatchCompound(c.CursorName, worklist, ctxt))
                    {
                        IEnumerable<IMatchResult> subResults_2;

                        worklist = current_1;
                        if (c.CursorProperties.HasValue && CursorPropertiesPropMatcher.Specified)
                            subResults_2 = CursorPropertiesPropMatcher.Matcher.MultiMatchCompound(c.CursorProperties.Value, worklist, ctxt);
                        else if (!c.CursorProperties.HasValue && !CursorPropertiesPropMatcher.Specified)
                            subResults_2 = MatchResult
.SingleElementSequence(worklist);
                        else
                            yield break;
                        foreach (var current_2 in subResults_2)
                        {
                            IEnumerable<IMatchResult> subResults_3;

                            worklist = current_2;
                            if (c.Arguments.HasValue && ArgumentsPropMatcher.Specified)
                                subResults_3 = ArgumentsPropMatcher.Matcher.MultiMatchCompound(c.Arguments.Value, worklist, ctxt);
                            else if (!c.Arguments.HasValue && !ArgumentsPropMatcher.Specified)
                                subResults_3 = MatchResult
.SingleElementSequence(worklist);
                            else
                                yield break;
                            foreach (var current_3 in subResults_3)
                            {
                                IEnumerable<IMatchResult> subResults_4; IEnumerable<IMatchResult> subResults_5;

                                worklist = current_3;
                                if (c.For.HasValue && ForPropMatcher.Specified)
                                    subResults_4 = ForPropMatcher.Matcher.MultiMatchAtom(c.For.Value, worklist, ctxt);
                                else if (!c.For.HasValue && !ForPropMatcher.Specified)
                                    subResults_4 = MatchResult
.SingleElementSequence(worklist);
                                else
                                    yield break;
                                // Each For result is extended in turn by SetQueryOrName, and then
                                // by UpdatabilityClause in the loop inside.
                                foreach (var current_4 in subResults_4)
                                {
                                    worklist = current_4;
                                    if (c.SetQueryOrName.HasValue && SetQueryOrNamePropMatcher.Specified)
                                        subResults_5 = SetQueryOrNamePropMatcher.Matcher.MultiMatchCompound(c.SetQueryOrName.Value, worklist, ctxt);
                                    else if (!c.SetQueryOrName.HasValue && !SetQueryOrNamePropMatcher.Specified)
                                        subResults_5 = MatchResult
.SingleElementSequence(worklist);
                                    else
                                        yield break;
                                    foreach (var current_5 in subResults_5)
                                    {
                                        IEnumerable<IMatchResult> subResults_6;

                                        worklist = current_5;
                                        if (c.UpdatabilityClause.HasValue && UpdatabilityClausePropMatcher.Specified)
                                            subResults_6 = UpdatabilityClausePropMatcher.Matcher.MultiMatchCompound(c.UpdatabilityClause.Value, worklist, ctxt);
                                        else if (!c.UpdatabilityClause.HasValue && !UpdatabilityClausePropMatcher.Specified)
                                            subResults_6 = MatchResult
.SingleElementSequence(worklist);
                                        else
                                            yield break;
                                        // States that reach here have passed every property, so
                                        // each one is yielded as a complete match.
                                        foreach (var current_6 in subResults_6)
                                        {
                                            worklist = current_6 ;
                                            yield return worklist;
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
        /// Writes the seven property groups in the same order that Match checks them, including
        /// CursorName through its plain IMatcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtCursorBoundDeclare _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Declare` :");
            this.DeclarePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CursorName` :");
            this.CursorNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CursorProperties` :");
            this.CursorPropertiesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Arguments` :");
            this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.For` :");
            this.ForPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SetQueryOrName` :");
            this.SetQueryOrNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.UpdatabilityClause` :");
            this.UpdatabilityClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    
    }

    public partial class VtCursorBoundOpenStatementMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// CursorName and Arguments are required properties matched through plain IMatchers. Only
        /// Using is optional.
        /// </summary>
        private IMatcher CursorNamePropMatcher;
        private IMatcher ArgumentsPropMatcher;
        private OptionMatcher UsingPropMatcher;

        public VtCursorBoundOpenStatementMatcher(IMatcher CursorNamePropMatcher, IMatcher ArgumentsPropMatcher, OptionMatcher UsingPropMatcher)
        {
            this.CursorNamePropMatcher = CursorNamePropMatcher;
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            this.UsingPropMatcher = UsingPropMatcher;
        }

        /// <summary>
        /// Returns Fail for any other node type. Otherwise it checks CursorName, then Arguments,
        /// then Using. The first failing result is returned as it is, and the successes are
        /// combined into the returned result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult localMatch;

            if (compound is VtCursorBoundOpenStatement)
            {
                IMatchResult matchResult;
                var c = (VtCursorBoundOpenStatement)compound;
                localMatch = new MatchResult(true);
                {
                    // CursorName and Arguments have no presence check: their values go straight to
                    // their sub-matchers.
                    matchResult = CursorNamePropMatcher.MatchCompound(c.CursorName);
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                    matchResult = ArgumentsPropMatcher.MatchCompound(c.Arguments);
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                    // Using follows the same three cases as the other optional properties. A Using
                    // value with an unspecified matcher, or a specified matcher with no Using
                    // value, fails the match.
                    if (c.Using.HasValue && UsingPropMatcher.Specified)
                        matchResult = UsingPropMatcher.Matcher.MatchCompound(c.Using.Value);
                    else if (!c.Using.HasValue && !UsingPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else
                        matchResult = MatchResult.Fail;
                    if (!matchResult.Success)
                        return matchResult;
                    localMatch = localMatch.Combine(matchResult);
                }

            }
            else
            {
                // A node of any other type fails immediately, and none of its properties are
                // checked.
                localMatch = MatchResult.Fail;
            }

            return localMatch;
        }
    }
}
