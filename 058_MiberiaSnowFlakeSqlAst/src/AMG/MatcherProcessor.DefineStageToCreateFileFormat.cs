/*
 * Decides whether a syntax-tree node has a given node type and whether its properties satisfy
 * sub-matchers held by the matcher, for stage, stream, table-start, view-start, dynamic-table,
 * downstream-value, refresh-mode-value and file-format nodes. Each matcher follows the same
 * three-part pattern. Match checks the type, then tests the properties in a fixed order and stops
 * at the first failure, merging successful results with Combine. MultiMatchCompound enumerates
 * every combination of alternative bindings lazily, feeding each property's bindings into the next
 * property's sub-matcher. GenerateMatchinePattern writes the same properties, in the same order,
 * as text.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfDefineStageMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns one result for the whole node. Temporary, Name and Options are tested in
            /// that order. The first property that fails makes its own result the return value, so
            /// later properties are never evaluated and nothing from earlier successes is kept.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfDefineStage)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    SfDefineStage node = ((SfDefineStage)(compound));
                    // Seeds the accumulation with an empty success so each passing property can be
                    // merged into it with Combine; when every property passes, the return value is
                    // this seed combined with three property results.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Optional-property rule: if the node has a value and the matcher specifies
                    // one, the comparison is delegated; if neither does, the property passes; if
                    // only one side has it, the match fails. For example, a node with Temporary
                    // set checked against an unspecified TemporaryPropMatcher fails here.
                    if (((node.Temporary.HasValue && TemporaryPropMatcher.Specified)))
                    {
                        // Temporary is compared with MatchAtom, as a plain value, while Name is
                        // compared with MatchCompound as a sub-node.
                        currResult = TemporaryPropMatcher.Matcher.MatchAtom(node.Temporary.Value);
                    }
                    else
                    {
                        if ((!node.Temporary.HasValue && !(TemporaryPropMatcher.Specified)))
                        {
                            currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    // Returning here skips the Combine step, so a failed match hands back the
                    // sub-matcher's own failing result, not the partial bindings gathered so far.
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    currResult = NamePropMatcher.MatchCompound(node.Name);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    // The sequence matcher is started at position 0 of the Options list.
                    currResult = OptionsPropMatcher.Match(0, node.Options);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                }
                else
                {
                    // Any node that is not an SfDefineStage fails before any property matcher is
                    // consulted.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// An iterator, so nothing runs, not even the type test, until the caller enumerates.
            /// Each nested loop takes the bindings produced by its enclosing loop and passes them
            /// to the next property's sub-matcher, so the output holds every combination of
            /// alternatives in depth-first order. A node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currBindings = currBs;
                if (compound is SfDefineStage)
                {
                    SfDefineStage node = ((SfDefineStage)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> temporaryResults;
                    if (((node.Temporary.HasValue && TemporaryPropMatcher.Specified)))
                    {
                        temporaryResults = TemporaryPropMatcher.Matcher.MultiMatchAtom(node.Temporary.Value, currBindings, ctxt);
                    }
                    else
                    {
                        // Exactly one side has Temporary here, which is the mismatch that Match
                        // turns into Fail; the multi-match form yields no results at all instead.
                        if ((node.Temporary.HasValue || TemporaryPropMatcher.Specified))
                        {
                            yield break;
                        }
                        else
                        {
                            // Neither side has Temporary, so the incoming bindings are wrapped as
                            // a one-element sequence and the loop below runs once with them
                            // unchanged.
                            temporaryResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBindings);
                        }
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult temporaryResult in temporaryResults)
                    {
                        // Reassigning currBindings does not disturb sibling alternatives, because
                        // each inner call receives the value current when its foreach starts. With
                        // 2 Temporary results, 3 Name results for each, and 1 Options result for
                        // each of those, six binding sets are yielded.
                        currBindings = temporaryResult;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nameResult in NamePropMatcher.MultiMatchCompound(node.Name, currBindings, ctxt))
                        {
                            currBindings = nameResult;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult optionsResult in OptionsPropMatcher.MultiMatch(0, node.Options, currBindings, ctxt))
                            {
                                currBindings = optionsResult;
                                yield return currBindings;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the textual pattern for this matcher, and sub-matchers append their own text
            /// in place. With sub-patterns T, N and O the output is "(SfDefineStage _:
            /// ((@`_.Temporary` :T)&amp;(@`_.Name` :N)&amp;(@`_.Options` :O)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDefineStage _");
                builder.Append(": (");
                builder.Append("(");
                // Each property group has the form "(@`_.Property` :" followed by the sub-pattern
                // and a closing parenthesis.
                builder.Append("@`_.Temporary` :");
                TemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates property groups. The groups appear in the same order that Match
                // tests the properties.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list opened by ": (", then the outermost parenthesis, so the
                // parentheses balance.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfDefineStream nodes on four required properties. None of them is optional, so
        /// there is no present-or-absent check as there is for Temporary in the stage matcher.
        /// </summary>
        public class SfDefineStreamMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Compared against the node's Name with MatchCompound.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Compared against the node's StreamSource with MatchCompound.
            /// </summary>
            private IMatcher StreamSourcePropMatcher;

            /// <summary>
            /// Compared against the node's SourceName with MatchCompound.
            /// </summary>
            private IMatcher SourceNamePropMatcher;

            /// <summary>
            /// Matches the ConfigurationElements list, starting at position 0.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlCreateTableOption> ConfigurationElementsPropMatcher;

            /// <summary>
            /// Only stores the sub-matchers; no argument is checked here.
            /// </summary>
            public SfDefineStreamMatcher(
                        IMatcher NamePropMatcher, 
                        IMatcher StreamSourcePropMatcher, 
                        IMatcher SourceNamePropMatcher, 
                        ISeqMatcher<Miberia.AnsiSql.AST.ISqlCreateTableOption> ConfigurationElementsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.StreamSourcePropMatcher = StreamSourcePropMatcher;
                this.SourceNamePropMatcher = SourceNamePropMatcher;
                this.ConfigurationElementsPropMatcher = ConfigurationElementsPropMatcher;
            }
            /// <summary>
            /// Tests Name, StreamSource, SourceName and ConfigurationElements in that order. A
            /// failure returns that property's own result at once; otherwise all four results are
            /// folded into the initial success with Combine.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfDefineStream)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    SfDefineStream node = ((SfDefineStream)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    currResult = NamePropMatcher.MatchCompound(node.Name);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    // Reached only if Name matched, so a failing Name means StreamSource's matcher
                    // is never called.
                    currResult = StreamSourcePropMatcher.MatchCompound(node.StreamSource);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    currResult = SourceNamePropMatcher.MatchCompound(node.SourceName);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    // The list is matched from index 0 with Match, while the multi-match path uses
                    // MultiMatch from the same index.
                    currResult = ConfigurationElementsPropMatcher.Match(0, node.ConfigurationElements);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                }
                else
                {
                    // A node of any other type fails without touching the sub-matchers.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// A lazy four-level nesting. Each yielded result extends the bindings chosen for Name,
            /// then StreamSource, then SourceName, then ConfigurationElements. If any level
            /// produces no alternatives, its enclosing iteration contributes nothing.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currBindings = currBs;
                if (compound is SfDefineStream)
                {
                    SfDefineStream node = ((SfDefineStream)(compound));
                    // The input bindings reach only the Name matcher directly; deeper matchers see
                    // bindings that already include the Name result.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult nameResult in NamePropMatcher.MultiMatchCompound(node.Name, currBindings, ctxt))
                    {
                        currBindings = nameResult;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult streamSourceResult in StreamSourcePropMatcher.MultiMatchCompound(node.StreamSource, currBindings, ctxt))
                        {
                            currBindings = streamSourceResult;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult sourceNameResult in SourceNamePropMatcher.MultiMatchCompound(node.SourceName, currBindings, ctxt))
                            {
                                currBindings = sourceNameResult;
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult configurationElementsResult in ConfigurationElementsPropMatcher.MultiMatch(0, node.ConfigurationElements, currBindings, ctxt))
                                {
                                    currBindings = configurationElementsResult;
                                    // The innermost binding set is yielded once for each full
                                    // combination; for example, 2 Name alternatives times 1
                                    // alternative at each other level yields 2 results.
                                    yield return currBindings;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Produces "(SfDefineStream _: ((@`_.Name` :A)&amp;(@`_.StreamSource`
            /// :B)&amp;(@`_.SourceName` :C)&amp;(@`_.ConfigurationElements` :D)))", where A to D
            /// are the sub-matchers' patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDefineStream _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StreamSource` :");
                StreamSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SourceName` :");
                SourceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConfigurationElements` :");
                ConfigurationElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfDefineTableStart nodes on their single optional TableScope property.
        /// </summary>
        public class SfDefineTableStartMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// An optional-property matcher. Specified says whether the pattern expects TableScope,
            /// and Matcher compares it when both sides have one.
            /// </summary>
            private OptionMatcher TableScopePropMatcher;

            public SfDefineTableStartMatcher(OptionMatcher TableScopePropMatcher)
            {
                this.TableScopePropMatcher = TableScopePropMatcher;
            }
            /// <summary>
            /// Succeeds on the type, then applies the present-or-absent rule to TableScope. For
            /// example, a node without TableScope checked against a matcher that specifies one
            /// returns Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfDefineTableStart)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    SfDefineTableStart node = ((SfDefineTableStart)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if (((node.TableScope.HasValue && TableScopePropMatcher.Specified)))
                    {
                        // TableScope is compared as a compound node, unlike the atomic Temporary
                        // used by the stage matcher.
                        currResult = TableScopePropMatcher.Matcher.MatchCompound(node.TableScope.Value);
                    }
                    else
                    {
                        if ((!node.TableScope.HasValue && !(TableScopePropMatcher.Specified)))
                        {
                            currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields the bindings from the TableScope comparison, or the input bindings once if
            /// neither side has TableScope, or nothing if exactly one side does.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currBindings = currBs;
                if (compound is SfDefineTableStart)
                {
                    SfDefineTableStart node = ((SfDefineTableStart)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> tableScopeResults;
                    if (((node.TableScope.HasValue && TableScopePropMatcher.Specified)))
                    {
                        tableScopeResults = TableScopePropMatcher.Matcher.MultiMatchCompound(node.TableScope.Value, currBindings, ctxt);
                    }
                    else
                    {
                        // One side has TableScope and the other does not, so the sequence ends
                        // with no results.
                        if ((node.TableScope.HasValue || TableScopePropMatcher.Specified))
                        {
                            yield break;
                        }
                        else
                        {
                            // Neither side has TableScope, so the bindings pass through unchanged
                            // as a single element.
                            tableScopeResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBindings);
                        }
                    }
                    // There are no further properties, so each TableScope alternative is yielded
                    // directly.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult tableScopeResult in tableScopeResults)
                    {
                        currBindings = tableScopeResult;
                        yield return currBindings;
                    }
                }
            }
                        
            /// <summary>
            /// Produces "(SfDefineTableStart _: ((@`_.TableScope` :X)))", where X is the option
            /// matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDefineTableStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableScope` :");
                TableScopePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfDefineViewStart nodes by matching their OptionalStart list with a sequence
        /// matcher.
        /// </summary>
        public class SfDefineViewStartMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sequence matcher for the OptionalStart elements, applied from position 0.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> OptionalStartPropMatcher;

            public SfDefineViewStartMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> OptionalStartPropMatcher)
            {
                this.OptionalStartPropMatcher = OptionalStartPropMatcher;
            }
            /// <summary>
            /// A wrong type gives Fail. Otherwise the result is the sequence matcher's outcome on
            /// OptionalStart, combined into an initial success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfDefineViewStart)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    SfDefineViewStart node = ((SfDefineViewStart)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Whether an empty OptionalStart passes is decided by the sequence matcher,
                    // not here.
                    currResult = OptionalStartPropMatcher.Match(0, node.OptionalStart);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one binding set per alternative that the sequence matcher finds for
            /// OptionalStart, and nothing for other node types.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currBindings = currBs;
                if (compound is SfDefineViewStart)
                {
                    SfDefineViewStart node = ((SfDefineViewStart)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult optionalStartResult in OptionalStartPropMatcher.MultiMatch(0, node.OptionalStart, currBindings, ctxt))
                    {
                        currBindings = optionalStartResult;
                        yield return currBindings;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfDefineViewStart _: ((@`_.OptionalStart` :S)))", where S is the sequence
            /// matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDefineViewStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OptionalStart` :");
                OptionalStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfCreateDynamicTable nodes on one optional property, OrReplace, followed by
        /// three required ones: Name, DynamicTableOptions and QueryExpression.
        /// </summary>
        public class SfCreateDynamicTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An optional-property matcher for OrReplace. The node's value is compared with
            /// MatchCompound only when both sides have one.
            /// </summary>
            private OptionMatcher OrReplacePropMatcher;

            private IMatcher NamePropMatcher;

            /// <summary>
            /// Matches the DynamicTableOptions list from position 0.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlCreateTableOption> DynamicTableOptionsPropMatcher;

            /// <summary>
            /// Compared against the node's QueryExpression as a compound node.
            /// </summary>
            private IMatcher QueryExpressionPropMatcher;

            public SfCreateDynamicTableMatcher(
                        OptionMatcher OrReplacePropMatcher, 
                        IMatcher NamePropMatcher, 
                        ISeqMatcher<Miberia.AnsiSql.AST.ISqlCreateTableOption> DynamicTableOptionsPropMatcher, 
                        IMatcher QueryExpressionPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.DynamicTableOptionsPropMatcher = DynamicTableOptionsPropMatcher;
                this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
            }
            /// <summary>
            /// Tests OrReplace, Name, DynamicTableOptions and QueryExpression in that order. It
            /// stops at the first failing property and returns that property's result; otherwise it
            /// combines all four with the initial success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfCreateDynamicTable)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    SfCreateDynamicTable node = ((SfCreateDynamicTable)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Same optional rule as elsewhere: present and specified delegates, absent and
                    // unspecified passes, and any other pairing fails.
                    if (((node.OrReplace.HasValue && OrReplacePropMatcher.Specified)))
                    {
                        currResult = OrReplacePropMatcher.Matcher.MatchCompound(node.OrReplace.Value);
                    }
                    else
                    {
                        if ((!node.OrReplace.HasValue && !(OrReplacePropMatcher.Specified)))
                        {
                            currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    currResult = NamePropMatcher.MatchCompound(node.Name);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    // Reached only after OrReplace and Name have matched; a failure here prevents
                    // QueryExpression from being examined.
                    currResult = DynamicTableOptionsPropMatcher.Match(0, node.DynamicTableOptions);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    // The last check, and the most expensive position to fail in, because the
                    // three earlier properties have already been matched.
                    currResult = QueryExpressionPropMatcher.MatchCompound(node.QueryExpression);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// A lazy four-level backtracking enumeration. The OrReplace alternatives are chosen
            /// first, and the QueryExpression alternatives last, inside every earlier choice.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currBindings = currBs;
                if (compound is SfCreateDynamicTable)
                {
                    SfCreateDynamicTable node = ((SfCreateDynamicTable)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> orReplaceResults;
                    if (((node.OrReplace.HasValue && OrReplacePropMatcher.Specified)))
                    {
                        orReplaceResults = OrReplacePropMatcher.Matcher.MultiMatchCompound(node.OrReplace.Value, currBindings, ctxt);
                    }
                    else
                    {
                        // Exactly one side has OrReplace, so no bindings are yielded at all.
                        if ((node.OrReplace.HasValue || OrReplacePropMatcher.Specified))
                        {
                            yield break;
                        }
                        else
                        {
                            // Neither side has OrReplace, so the input bindings are carried into
                            // the Name level unchanged.
                            orReplaceResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBindings);
                        }
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult orReplaceResult in orReplaceResults)
                    {
                        currBindings = orReplaceResult;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nameResult in NamePropMatcher.MultiMatchCompound(node.Name, currBindings, ctxt))
                        {
                            currBindings = nameResult;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult dynamicTableOptionsResult in DynamicTableOptionsPropMatcher.MultiMatch(0, node.DynamicTableOptions, currBindings, ctxt))
                            {
                                currBindings = dynamicTableOptionsResult;
                                // Innermost level: each QueryExpression alternative completes one
                                // combination. For example, 1 OrReplace, 2 Name, 1 options and 3
                                // query alternatives yield 6 results.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult queryExpressionResult in QueryExpressionPropMatcher.MultiMatchCompound(node.QueryExpression, currBindings, ctxt))
                                {
                                    currBindings = queryExpressionResult;
                                    yield return currBindings;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(SfCreateDynamicTable _: ((@`_.OrReplace` :R)&amp;(@`_.Name`
            /// :N)&amp;(@`_.DynamicTableOptions` :O)&amp;(@`_.QueryExpression` :Q)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCreateDynamicTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DynamicTableOptions` :");
                DynamicTableOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryExpression` :");
                QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfDownstreamConfigurationValue nodes on type alone; it holds no property
        /// matchers.
        /// </summary>
        public class SfDownstreamConfigurationValueMatcher : BaseTypeMatcher
        {

            public SfDownstreamConfigurationValueMatcher()
            {
            }
            /// <summary>
            /// Success depends only on the type test; no properties are inspected, so the success
            /// carries no bindings of its own.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfDownstreamConfigurationValue)
                {
                    SfDownstreamConfigurationValue node = ((SfDownstreamConfigurationValue)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// For a matching node, the incoming bindings are yielded once, unchanged; any other
            /// node yields nothing.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currBindings = currBs;
                if (compound is SfDownstreamConfigurationValue)
                {
                    SfDownstreamConfigurationValue node = ((SfDownstreamConfigurationValue)(compound));
                    yield return currBindings;
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// With no properties, the pattern is just "(SfDownstreamConfigurationValue _)", with
            /// no ": (" property list.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDownstreamConfigurationValue _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfRefreshModeConfigurationValue nodes on their RefreshModeType value.
        /// </summary>
        public class SfRefreshModeConfigurationValueMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Compares RefreshModeType as an atom, using MatchAtom and MultiMatchAtom rather than
            /// the compound forms.
            /// </summary>
            private IMatcher RefreshModeTypePropMatcher;

            public SfRefreshModeConfigurationValueMatcher(IMatcher RefreshModeTypePropMatcher)
            {
                this.RefreshModeTypePropMatcher = RefreshModeTypePropMatcher;
            }
            /// <summary>
            /// A wrong type gives Fail. Otherwise the result is the RefreshModeType atom comparison
            /// combined into an initial success, or that comparison's own failing result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfRefreshModeConfigurationValue)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    SfRefreshModeConfigurationValue node = ((SfRefreshModeConfigurationValue)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    currResult = RefreshModeTypePropMatcher.MatchAtom(node.RefreshModeType);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currBindings = currBs;
                if (compound is SfRefreshModeConfigurationValue)
                {
                    SfRefreshModeConfigurationValue node = ((SfRefreshModeConfigurationValue)(compound));
                    // Each atom-match alternative becomes one yielded binding set built on the
                    // input bindings.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult refreshModeTypeResult in RefreshModeTypePropMatcher.MultiMatchAtom(node.RefreshModeType, currBindings, ctxt))
                    {
                        currBindings = refreshModeTypeResult;
                        yield return currBindings;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfRefreshModeConfigurationValue _: ((@`_.RefreshModeType` :M)))", where M
            /// is the atom matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfRefreshModeConfigurationValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RefreshModeType` :");
                RefreshModeTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SfCreateFileFormatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional-property matcher for OrReplace, compared with MatchCompound when both sides
            /// have a value.
            /// </summary>
            private OptionMatcher OrReplacePropMatcher;

            /// <summary>
            /// Optional-property matcher for Temporary. Its value is compared with MatchAtom,
            /// unlike the other two optional properties.
            /// </summary>
            private OptionMatcher TemporaryPropMatcher;

            /// <summary>
            /// Optional-property matcher for IfNotExist, compared with MatchCompound when both
            /// sides have a value.
            /// </summary>
            private OptionMatcher IfNotExistPropMatcher;

            private IMatcher NamePropMatcher;

            /// <summary>
            /// Matches the Options list of name-and-value entries from position 0.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlNameExprValue> OptionsPropMatcher;

            /// <summary>
            /// Only stores the five sub-matchers; nothing is validated.
            /// </summary>
            public SfCreateFileFormatMatcher(
                OptionMatcher OrReplacePropMatcher, 
                OptionMatcher TemporaryPropMatcher, 
                OptionMatcher IfNotExistPropMatcher, 
                IMatcher NamePropMatcher, 
                ISeqMatcher<Miberia.AnsiSql.AST.SqlNameExprValue> OptionsPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.TemporaryPropMatcher = TemporaryPropMatcher;
                this.IfNotExistPropMatcher = IfNotExistPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Runs five checks in order: OrReplace, Temporary, IfNotExist, Name, then Options.
            /// Each of the three optional properties uses the present-or-absent rule. The first
            /// failure is returned as is; otherwise each success is merged with Combine.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is SfCreateFileFormat)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    SfCreateFileFormat node = ((SfCreateFileFormat)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Both sides must agree on whether OrReplace is present before any value
                    // comparison happens; for example, an absent OrReplace checked against a
                    // specified matcher fails here.
                    if (((node.OrReplace.HasValue && OrReplacePropMatcher.Specified)))
                    {
                        currResult = OrReplacePropMatcher.Matcher.MatchCompound(node.OrReplace.Value);
                    }
                    else
                    {
                        if ((!node.OrReplace.HasValue && !(OrReplacePropMatcher.Specified)))
                        {
                            currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    if (((node.Temporary.HasValue && TemporaryPropMatcher.Specified)))
                    {
                        // Temporary's value is compared as an atom, not as a compound node.
                        currResult = TemporaryPropMatcher.Matcher.MatchAtom(node.Temporary.Value);
                    }
                    else
                    {
                        if ((!node.Temporary.HasValue && !(TemporaryPropMatcher.Specified)))
                        {
                            currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    // IfNotExist follows the same rule: a value on only one side fails the whole
                    // match before Name is looked at.
                    if (((node.IfNotExist.HasValue && IfNotExistPropMatcher.Specified)))
                    {
                        currResult = IfNotExistPropMatcher.Matcher.MatchCompound(node.IfNotExist.Value);
                    }
                    else
                    {
                        if ((!node.IfNotExist.HasValue && !(IfNotExistPropMatcher.Specified)))
                        {
                            currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    currResult = NamePropMatcher.MatchCompound(node.Name);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                    // The last check runs only if all four earlier properties matched; the list is
                    // matched from index 0.
                    currResult = OptionsPropMatcher.Match(0, node.Options);
                    if ((currResult.Success == false))
                    {
                        return currResult;
                    }
                    result = result.Combine(currResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

        }
    }
}
