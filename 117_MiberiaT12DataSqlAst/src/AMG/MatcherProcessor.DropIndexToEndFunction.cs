/*
 * Structural matchers for a group of SQL syntax tree node types, each nested in MatcherProcessor
 * and derived from BaseTypeMatcher. Each matcher is built from one sub-matcher per node property.
 * Match checks the node's runtime type, then asks each sub-matcher in property order and stops at
 * the first failure. MultiMatchCompound lazily threads a running result through nested loops over
 * each sub-matcher's alternatives and yields every full combination. Optional properties pair a
 * nullable node value with an OptionMatcher and succeed only when both are present or both absent,
 * while GenerateMatchinePattern writes the same structure as a text pattern by letting each
 * sub-matcher append its own part.
 */
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {

        
        
        public partial class TdDropIndexMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Yields every way a TdDropIndex node can match, as a lazy sequence. IndexDefinitions
            /// alternatives form the outer loop, and each one feeds its result into Ordering and
            /// then OnTemporary. So 2 index-definition results, 1 ordering result and 3
            /// on-temporary results per step give 2 × 1 × 3 = 6 yielded results. A node of any
            /// other type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // currentResult carries the bindings gathered so far. Each loop level overwrites
                // it with the alternative it is exploring before going deeper, so inner matchers
                // extend the outer choice instead of starting from currBs again.
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdDropIndex);
                if (isMatch)
                {
                    TdDropIndex _ = ((TdDropIndex)(compound));
                    // The property matcher gets position 0, the whole IndexDefinitions value and
                    // the running result, and each result it yields becomes the starting point for
                    // the remaining properties.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r4 in IndexDefinitionsPropMatcher.MultiMatch(0, _.IndexDefinitions, currentResult, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r5;
                        currentResult = r4;
                        // Ordering is optional and is delegated, with its unwrapped value, only
                        // when the node has a value and the pattern specifies one.
                        if (_.Ordering.HasValue && OrderingPropMatcher.Specified)
                        {
                            r5 = OrderingPropMatcher.Matcher.MultiMatchCompound(_.Ordering.Value, currentResult, ctxt);
                        }
                        else
                        {
                            // Both absent counts as a match, and the running result passes through
                            // unchanged as a one-element sequence.
                            if ((_.Ordering.HasValue == false && OrderingPropMatcher.Specified == false))
                            {
                                r5 = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                            {
                                // Exactly one side is present, which is a mismatch; break leaves
                                // the IndexDefinitions loop and so ends the iterator. The test
                                // depends only on the node and the matcher, so it fires on the
                                // first pass before anything is yielded.
                                break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r6 in r5)
                        {
                            currentResult = r6;
                            // OnTemporary is passed as it is, with no HasValue check, so how it is
                            // treated is left to its matcher.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult r7 in OnTemporaryPropMatcher.MultiMatchCompound(_.OnTemporary, currentResult, ctxt))
                            {
                                currentResult = r7;
                                // Reaching the innermost loop means all three properties matched
                                // for this particular combination of alternatives.
                                yield return currentResult;

                            }

                        }

                    }

                }
            }
            
            /// <summary>
            /// Appends a text pattern that binds the node type to _ and adds one @`_.Property`
            /// clause per property, joined by &amp; in the order MultiMatchCompound visits them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexDefinitions` :");
                IndexDefinitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & separates the property clauses. The last two closing parentheses close the
                // clause group opened by ": (" and the outer node pattern.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ordering` :");
                OrderingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnTemporary` :");
                OnTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdDropJoinIndex node on its single Name property through one sub-matcher
        /// supplied at construction.
        /// </summary>
        public class TdDropJoinIndexMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Set once by the constructor and read by all three members, so it is dereferenced
            /// whenever the node has the right type and whenever the pattern text is generated.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            
            public TdDropJoinIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            /// <summary>
            /// Gives one result. A node of another type gets MatchResult.Fail, a rejected Name gets
            /// the Name matcher's own failing result, and otherwise a fresh success is combined
            /// with the Name result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdDropJoinIndex);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdDropJoinIndex _ = ((TdDropJoinIndex)(compound));
                    // Starts from an empty success so that Combine has a base into which the
                    // property results are merged.
                    r1 = new MatchResult(true);
                    r2 = NamePropMatcher.MatchCompound(_.Name);
                    if ((r2.Success == false))
                    {
                        // Returns the child's failure itself rather than MatchResult.Fail, so the
                        // caller sees exactly what the Name matcher produced.
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Lazy variant: forwards each alternative the Name matcher yields for the node's Name,
            /// continuing from currBs, and yields nothing for other node types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdDropJoinIndex);
                if (isMatch)
                {
                    TdDropJoinIndex _ = ((TdDropJoinIndex)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in NamePropMatcher.MultiMatchCompound(_.Name, currentResult, ctxt))
                    {
                        currentResult = r3;
                        yield return currentResult;
                    }
                }
            }
            
            /// <summary>
            /// For a Name sub-matcher that appends P, this writes (TdDropJoinIndex _: ((@`_.Name`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropJoinIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Same shape as the join-index matcher but for TdDropMacro, with MacroName as the only
        /// property checked.
        /// </summary>
        public class TdDropMacroMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for the MacroName property, supplied once through the constructor.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher MacroNamePropMatcher;
            
            public TdDropMacroMatcher(Zenletia.Common.Tools.Matching.IMatcher MacroNamePropMatcher)
            {
                this.MacroNamePropMatcher = MacroNamePropMatcher;
            }
            
            /// <summary>
            /// Fails fast: a node that is not a TdDropMacro gives MatchResult.Fail, a rejected
            /// MacroName gives that rejection, and otherwise the combined success is returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdDropMacro);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdDropMacro _ = ((TdDropMacro)(compound));
                    r1 = new MatchResult(true);
                    r2 = MacroNamePropMatcher.MatchCompound(_.MacroName);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Each MacroName alternative is yielded as soon as it is produced, because this is a
            /// C# iterator that only runs as the caller pulls items. Nothing runs, not even the
            /// type check, until enumeration starts.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdDropMacro);
                if (isMatch)
                {
                    TdDropMacro _ = ((TdDropMacro)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in MacroNamePropMatcher.MultiMatchCompound(_.MacroName, currentResult, ctxt))
                    {
                        currentResult = r3;
                        yield return currentResult;
                    }
                }
            }
            
            /// <summary>
            /// For a MacroName sub-matcher that appends P, this writes (TdDropMacro _:
            /// ((@`_.MacroName` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropMacro _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MacroName` :");
                MacroNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdDropMap nodes on their Name property alone.
        /// </summary>
        public class TdDropMapMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher applied to the node's Name in all three members.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            
            public TdDropMapMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            /// <summary>
            /// Returns Fail for another node type, the Name matcher's failing result if it rejects,
            /// or a success combined with the Name result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdDropMap);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdDropMap _ = ((TdDropMap)(compound));
                    r1 = new MatchResult(true);
                    r2 = NamePropMatcher.MatchCompound(_.Name);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Passes currBs to the Name matcher and yields each of its alternatives in turn. An
            /// empty sequence from the Name matcher means no match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdDropMap);
                if (isMatch)
                {
                    TdDropMap _ = ((TdDropMap)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in NamePropMatcher.MultiMatchCompound(_.Name, currentResult, ctxt))
                    {
                        currentResult = r3;
                        yield return currentResult;
                    }
                }
            }
            
            /// <summary>
            /// For a Name sub-matcher that appends P, this writes (TdDropMap _: ((@`_.Name` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropMap _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdDropTable on three properties in fixed order: optional Temporary, required
        /// Name and optional All. The two optional ones are paired with OptionMatcher instances and
        /// compared as atoms rather than compounds.
        /// </summary>
        public class TdDropTableMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// OptionMatcher for the nullable Temporary value. Specified tells whether the pattern
            /// constrains it, and Matcher does the comparison when both sides are present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher TemporaryPropMatcher;
            
            /// <summary>
            /// Sub-matcher for the required Name, which is consulted only after Temporary has
            /// passed.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            
            /// <summary>
            /// Uses the same rule as Temporary, applied to the nullable All value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher;
            
            public TdDropTableMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TemporaryPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AllPropMatcher)
            {
                this.TemporaryPropMatcher = TemporaryPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.AllPropMatcher = AllPropMatcher;
            }
            
            /// <summary>
            /// Checks properties in the same order as the pattern text and returns the first
            /// failing result. Once one property fails, later properties are not examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdDropTable);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdDropTable _ = ((TdDropTable)(compound));
                    r1 = new MatchResult(true);
                    // Rule for an optional property: a present value with a specified pattern is
                    // handed to MatchAtom unwrapped; both absent means success; a value without a
                    // pattern, or a pattern without a value, means Fail.
                    if (_.Temporary.HasValue && TemporaryPropMatcher.Specified)
                    {
                        r2 = TemporaryPropMatcher.Matcher.MatchAtom(_.Temporary.Value);
                    }
                    else
                    {
                        if (_.Temporary.HasValue == false && TemporaryPropMatcher.Specified == false)
                        {
                            r2 = new MatchResult(true);
                        }
                        else
                        {
                            // Here exactly one side is set, for example the node has Temporary but
                            // the pattern left it unspecified.
                            r2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (r2.Success == false)
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                    r2 = NamePropMatcher.MatchCompound(_.Name);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                    // All follows the same rule as Temporary, and its result is combined last.
                    if (_.All.HasValue && AllPropMatcher.Specified)
                    {
                        r2 = AllPropMatcher.Matcher.MatchAtom(_.All.Value);
                    }
                    else
                    {
                        if (_.All.HasValue == false && AllPropMatcher.Specified == false)
                        {
                            r2 = new MatchResult(true);
                        }
                        else
                        {
                            r2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (r2.Success == false)
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }


            /// <summary>
            /// Nests the Temporary, Name and All alternatives in that order and yields each full
            /// combination. A mismatched optional property stops the whole enumeration.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdDropTable);
                if (isMatch)
                {
                    TdDropTable _ = ((TdDropTable)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r3;
                    if (_.Temporary.HasValue && TemporaryPropMatcher.Specified)
                    {
                        r3 = TemporaryPropMatcher.Matcher.MultiMatchAtom(_.Temporary.Value, currentResult, ctxt);
                    }
                    else
                    {
                        // Reached only after the first test failed, so this is true only when
                        // exactly one side is set, and the iterator then ends with no results.
                        if (_.Temporary.HasValue || TemporaryPropMatcher.Specified)
                        {
                            yield break;
                        }
                        // Both absent: the running result passes through as the only alternative
                        // for Temporary.
                        r3 = MatchResult.SingleElementSequence(currentResult);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r4 in r3)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r5;
                        currentResult = r4;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r6 in NamePropMatcher.MultiMatchCompound(_.Name, currentResult, ctxt))
                        {
                            currentResult = r6;
                            // Re-evaluated for each Name alternative, but the outcome depends only
                            // on the node and the matcher, so it is the same every time.
                            if (_.All.HasValue && AllPropMatcher.Specified)
                            {
                                r5 = AllPropMatcher.Matcher.MultiMatchAtom(_.All.Value, currentResult, ctxt);
                            }
                            else
                            {
                                if (_.All.HasValue == false && AllPropMatcher.Specified == false)
                                {
                                    r5 = MatchResult.SingleElementSequence(currentResult);
                                }
                                else
                                {
                                    // Stops the entire iterator, not just this inner step. The
                                    // check does not depend on the loop variables, so it fires on
                                    // the first Name alternative before anything is yielded.
                                    yield break;
                                }
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult r7 in r5)
                            {
                                currentResult = r7;
                                // Yielded only after Temporary, Name and All have all accepted
                                // this chain of alternatives.
                                yield return currentResult;

                            }

                        }

                    }

                }
            }
            
            /// <summary>
            /// Emits three clauses joined by &amp;, one per property, in the order
            /// MultiMatchCompound visits them, with each OptionMatcher writing its own part.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Temporary` :");
                TemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.All` :");
                AllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdDropZone nodes on their Name property alone, in the same way as the other
        /// single-property matchers here.
        /// </summary>
        public class TdDropZoneMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for the zone's Name, fixed at construction.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            
            public TdDropZoneMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            /// <summary>
            /// Gives MatchResult.Fail for another node type. Otherwise it gives the Name matcher's
            /// result combined with an initial success, or that matcher's failure unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdDropZone);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdDropZone _ = ((TdDropZone)(compound));
                    r1 = new MatchResult(true);
                    r2 = NamePropMatcher.MatchCompound(_.Name);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Yields each Name alternative, extended from currBs, and nothing for other node
            /// types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdDropZone);
                if (isMatch)
                {
                    TdDropZone _ = ((TdDropZone)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in NamePropMatcher.MultiMatchCompound(_.Name, currentResult, ctxt))
                    {
                        currentResult = r3;
                        yield return currentResult;
                    }
                }
            }
            
            /// <summary>
            /// For a Name sub-matcher that appends P, this writes (TdDropZone _: ((@`_.Name` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDropZone _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdEachRangeSize nodes on their RangeSize property.
        /// </summary>
        public class TdEachRangeSizeMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for RangeSize, which is handed the property as a compound node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher RangeSizePropMatcher;
            
            public TdEachRangeSizeMatcher(Zenletia.Common.Tools.Matching.IMatcher RangeSizePropMatcher)
            {
                this.RangeSizePropMatcher = RangeSizePropMatcher;
            }
            
            /// <summary>
            /// Type check first, then RangeSize. A failing RangeSize result is returned as it is so
            /// its details reach the caller.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdEachRangeSize);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdEachRangeSize _ = ((TdEachRangeSize)(compound));
                    r1 = new MatchResult(true);
                    r2 = RangeSizePropMatcher.MatchCompound(_.RangeSize);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Lazily forwards each RangeSize alternative, continuing from currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdEachRangeSize);
                if (isMatch)
                {
                    TdEachRangeSize _ = ((TdEachRangeSize)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in RangeSizePropMatcher.MultiMatchCompound(_.RangeSize, currentResult, ctxt))
                    {
                        currentResult = r3;
                        yield return currentResult;
                    }
                }
            }
            
            /// <summary>
            /// For a RangeSize sub-matcher that appends P, this writes (TdEachRangeSize _:
            /// ((@`_.RangeSize` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEachRangeSize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RangeSize` :");
                RangeSizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdEcho nodes on their Literal property.
        /// </summary>
        public class TdEchoMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for the echoed Literal, supplied by the constructor.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;
            
            public TdEchoMatcher(Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
            
            /// <summary>
            /// A node of another type gives MatchResult.Fail. Otherwise the outcome is the Literal
            /// matcher's result, merged into a fresh success when it passes.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdEcho);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdEcho _ = ((TdEcho)(compound));
                    r1 = new MatchResult(true);
                    r2 = LiteralPropMatcher.MatchCompound(_.Literal);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Yields one result for each alternative the Literal matcher yields; a node of any
            /// other type yields none.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdEcho);
                if (isMatch)
                {
                    TdEcho _ = ((TdEcho)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in LiteralPropMatcher.MultiMatchCompound(_.Literal, currentResult, ctxt))
                    {
                        currentResult = r3;
                        yield return currentResult;
                    }
                }
            }
            
            /// <summary>
            /// For a Literal sub-matcher that appends P, this writes (TdEcho _: ((@`_.Literal`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEcho _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdEmptyExpr, whose only property, Comma, is optional. With no Comma in the node
        /// and none in the pattern, it matches without consulting any sub-matcher.
        /// </summary>
        public class TdEmptyExprMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// OptionMatcher for Comma: Specified says whether the pattern mentions a comma, and
            /// Matcher compares the atom when both sides have one.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
            
            public TdEmptyExprMatcher(Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
            {
                this.CommaPropMatcher = CommaPropMatcher;
            }




            /// <summary>
            /// With only Comma to check, the result is Fail for a wrong node type, Fail on a
            /// one-sided Comma, and otherwise the Comma outcome combined into a success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdEmptyExpr);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdEmptyExpr _ = ((TdEmptyExpr)(compound));
                    r1 = new MatchResult(true);
                    if (_.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        r2 = CommaPropMatcher.Matcher.MatchAtom(_.Comma.Value);
                    }
                    else
                    {
                        // Both absent: succeed without delegating.
                        if (_.Comma.HasValue == false && CommaPropMatcher.Specified == false)
                        {
                            r2 = new MatchResult(true);
                        }
                        else
                        {
                            r2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (r2.Success == false)
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }



            /// <summary>
            /// Yields the Comma matcher's alternatives when both sides have a Comma, currBs alone
            /// when neither does, and nothing otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdEmptyExpr);
                if (isMatch)
                {
                    TdEmptyExpr _ = ((TdEmptyExpr)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r3;
                    if (_.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        r3 = CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, currentResult, ctxt);
                    }
                    else
                    {
                        // Exactly one side has a Comma, so the iterator ends empty.
                        if (_.Comma.HasValue || CommaPropMatcher.Specified)
                        {
                            yield break;
                        }
                        r3 = MatchResult.SingleElementSequence(currentResult);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r4 in r3)
                    {
                        currentResult = r4;
                        yield return currentResult;

                    }

                }
            }

            /// <summary>
            /// Writes a single clause for Comma. The OptionMatcher appends its own text, whether or
            /// not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEmptyExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdEncodingXml nodes on their EncodingName property.
        /// </summary>
        public class TdEncodingXmlMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for the EncodingName, fixed at construction.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher EncodingNamePropMatcher;
            
            public TdEncodingXmlMatcher(Zenletia.Common.Tools.Matching.IMatcher EncodingNamePropMatcher)
            {
                this.EncodingNamePropMatcher = EncodingNamePropMatcher;
            }
            
            /// <summary>
            /// Returns Fail for another node type, the EncodingName failure if that matcher
            /// rejects, or the combined success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdEncodingXml);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdEncodingXml _ = ((TdEncodingXml)(compound));
                    r1 = new MatchResult(true);
                    r2 = EncodingNamePropMatcher.MatchCompound(_.EncodingName);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Forwards each EncodingName alternative, extended from currBs, as the caller
            /// enumerates.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdEncodingXml);
                if (isMatch)
                {
                    TdEncodingXml _ = ((TdEncodingXml)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in EncodingNamePropMatcher.MultiMatchCompound(_.EncodingName, currentResult, ctxt))
                    {
                        currentResult = r3;
                        yield return currentResult;
                    }
                }
            }
            
            /// <summary>
            /// For an EncodingName sub-matcher that appends P, this writes (TdEncodingXml _:
            /// ((@`_.EncodingName` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEncodingXml _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EncodingName` :");
                EncodingNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class TdEndFunctionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for the required PeriodExpression, which is always checked before
            /// IsFunction.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher PeriodExpressionPropMatcher;
            
            /// <summary>
            /// OptionMatcher for the nullable IsFunction value, which is matched only when both the
            /// node and the pattern have it.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IsFunctionPropMatcher;
            
            public TdEndFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher PeriodExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsFunctionPropMatcher)
            {
                this.PeriodExpressionPropMatcher = PeriodExpressionPropMatcher;
                this.IsFunctionPropMatcher = IsFunctionPropMatcher;
            }
            
            /// <summary>
            /// Checks PeriodExpression, then IsFunction, and returns the first failing result
            /// unchanged. If both pass, the result merges both into the initial success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult r1;
                bool isMatch = (compound is TdEndFunction);
                if (isMatch)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult r2;
                    TdEndFunction _ = ((TdEndFunction)(compound));
                    r1 = new MatchResult(true);
                    r2 = PeriodExpressionPropMatcher.MatchCompound(_.PeriodExpression);
                    if ((r2.Success == false))
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                    // Unlike the other optional properties in this file, IsFunction's unwrapped
                    // value goes to MatchCompound, so the inner matcher treats it as a compound
                    // node rather than an atom.
                    if (_.IsFunction.HasValue && IsFunctionPropMatcher.Specified)
                    {
                        r2 = IsFunctionPropMatcher.Matcher.MatchCompound(_.IsFunction.Value);
                    }
                    else
                    {
                        if (_.IsFunction.HasValue == false && IsFunctionPropMatcher.Specified == false)
                        {
                            r2 = new MatchResult(true);
                        }
                        else
                        {
                            // One-sided IsFunction, either in the node or in the pattern, fails
                            // the whole match.
                            r2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (r2.Success == false)
                    {
                        return r2;
                    }
                    r1 = r1.Combine(r2);
                }
                else
                {
                    r1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return r1;
            }
            
            /// <summary>
            /// Outer loop over PeriodExpression alternatives and inner loop over IsFunction
            /// alternatives, yielding each pair. With 3 period results and IsFunction absent on
            /// both sides, it yields 3 results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                bool isMatch = (compound is TdEndFunction);
                if (isMatch)
                {
                    TdEndFunction _ = ((TdEndFunction)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in PeriodExpressionPropMatcher.MultiMatchCompound(_.PeriodExpression, currentResult, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> r4;
                        currentResult = r3;
                        // Evaluated for each PeriodExpression alternative, though its outcome
                        // depends only on the node and the matcher.
                        if (_.IsFunction.HasValue && IsFunctionPropMatcher.Specified)
                        {
                            r4 = IsFunctionPropMatcher.Matcher.MultiMatchCompound(_.IsFunction.Value, currentResult, ctxt);
                        }
                        else
                        {
                            if (_.IsFunction.HasValue == false && IsFunctionPropMatcher.Specified == false)
                            {
                                r4 = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                            {
                                // Ends the whole iterator on a one-sided IsFunction. Because the
                                // test is the same on every pass, this happens on the first
                                // PeriodExpression alternative, before any yield.
                                yield break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r5 in r4)
                        {
                            currentResult = r5;
                            yield return currentResult;

                        }

                    }

                }
            }
        }
    }
}
