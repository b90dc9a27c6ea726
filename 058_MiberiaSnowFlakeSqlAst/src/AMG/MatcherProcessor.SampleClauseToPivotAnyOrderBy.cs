/*
 * Matches SnowFlake SQL syntax-tree nodes against structural patterns, with one matcher class per
 * node type: SfSampleClause, SfSampleSeed, SfSampleSequence, SfTrim, SfNestedProcedureBody,
 * SfNestedProcedureDefinition, SfNestedProcedureHeading and SfPivotAnyOrderBy. Each matcher holds
 * one sub-matcher per node property. Match checks a node in a single pass and returns either the
 * first failing sub-result or the combination of all of them. MultiMatchCompound threads a running
 * match result through the sub-matchers in property order and yields every result that passes them
 * all. GenerateMatchinePattern writes the same structure as text, one parenthesised '@`_.Prop` :'
 * clause per property, joined by '&'.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor 
    {
        public partial class SfSampleClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every match result for an SfSampleClause by chaining seven stages in a
            /// fixed order: SamplingMethod, With, Replacement, Randomized, Allocation, SampleValue
            /// and Seed. Each stage starts from a result produced by the stage before it, so a
            /// binding made early constrains the later stages. Each value yielded at the bottom is
            /// one combination that passed every stage. As an iterator, the method does no work
            /// until the sequence is enumerated.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                // newBs carries the running result. Each loop below overwrites it with its current
                // candidate before building the next stage, so a stage always starts from its own
                // loop's candidate and not from a value left by a deeper loop.
                IMatchResult newBs = currBs;
                
                // A node of any other type gives an empty sequence; MatchResult.Fail is not
                // yielded.
                if (compound is SfSampleClause)
                {
               		SfSampleClause c = (SfSampleClause)compound;
                    IEnumerable<IMatchResult> samplingMethodResults;
                
                    // Optional-property rule, used for every optional property here. A value
                    // present on the node is matched only when the OptionMatcher is Specified. A
                    // value absent on the node with an unspecified matcher counts as a pass. Any
                    // other pairing ends the enumeration.
                    if (c.SamplingMethod.HasValue && this.SamplingMethodPropMatcher.Specified)
                    {
                        // SamplingMethod, With, Replacement, Randomized and Allocation hold atom
                        // values, so they go through MultiMatchAtom. Seed further down holds a
                        // compound value.
                        samplingMethodResults = this.SamplingMethodPropMatcher.Matcher.MultiMatchAtom(c.SamplingMethod.Value, newBs, ctxt);
                    }
                    else if (!c.SamplingMethod.HasValue && !this.SamplingMethodPropMatcher.Specified)
                    {
                        // Both sides are absent, so the incoming result becomes the only candidate
                        // and the nested loops still run once with it.
                        samplingMethodResults = MatchResult.SingleElementSequence(newBs);
                    }
                    else
                    {
                        // yield break ends the whole iterator. Because the pairing depends only on
                        // the node and the matcher, this check gives the same answer on every
                        // call.
                        yield break;
                    }
                    
                    // Backtracking happens here: for each SamplingMethod candidate, all later
                    // stages are tried again from that candidate. For example, 2 SamplingMethod
                    // results, each followed by single results at every later stage, give 2
                    // yielded results.
                    foreach(var inResult in samplingMethodResults)
                    {
                        newBs = inResult;
                        IEnumerable<IMatchResult> withResults;
                        if (c.With.HasValue && this.WithPropMatcher.Specified)
                        {
                            withResults = this.WithPropMatcher.Matcher.MultiMatchAtom(c.With.Value, newBs, ctxt);
                        }
                        else if (!c.With.HasValue && !this.WithPropMatcher.Specified)
                        {
                            withResults = MatchResult.SingleElementSequence(newBs);
                        }
                        else
                        {
                            // This yield break sits inside the outer loop but still stops the
                            // whole iterator. The pairing does not change between iterations, so a
                            // mismatch is hit on the first pass, before anything has been yielded,
                            // and the method yields nothing at all.
                            yield break;
                        }
                        
                        // Every With candidate is carried into the Replacement stage, and so on
                        // down the chain, so the total count is the product of the candidates at
                        // each level.
                        foreach(var inResult1 in withResults)
                        {
                            newBs = inResult1;
                            IEnumerable<IMatchResult> replacementResults;
                            if (c.Replacement.HasValue && this.ReplacementPropMatcher.Specified)
                            {
                                replacementResults = this.ReplacementPropMatcher.Matcher.MultiMatchAtom(c.Replacement.Value, newBs, ctxt);
                            }
                            else if (!c.Replacement.HasValue && !this.ReplacementPropMatcher.Specified)
                            {
                                replacementResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                // As with With, a mismatched Replacement pairing empties the
                                // entire result.
                                yield break;
                            }
                            
                            foreach(var inResult2 in replacementResults)
                            {
                                newBs = inResult2;
                                IEnumerable<IMatchResult> randomizedResults;
                                if (c.Randomized.HasValue && this.RandomizedPropMatcher.Specified)
                                {
                                    randomizedResults = this.RandomizedPropMatcher.Matcher.MultiMatchAtom(c.Randomized.Value, newBs, ctxt);
                                }
                                else if (!c.Randomized.HasValue && !this.RandomizedPropMatcher.Specified)
                                {
                                    randomizedResults = MatchResult.SingleElementSequence(newBs);
                                }
                                else
                                {
                                    // A mismatched Randomized pairing likewise ends the
                                    // enumeration before any yield.
                                    yield break;
                                }
                                
                                foreach(var inResult3 in randomizedResults)
                                {
                                    newBs = inResult3;
                                    IEnumerable<IMatchResult> allocationResults;
                                    if (c.Allocation.HasValue && this.AllocationPropMatcher.Specified)
                                    {
                                        allocationResults = this.AllocationPropMatcher.Matcher.MultiMatchAtom(c.Allocation.Value, newBs, ctxt);
                                    }
                                    else if (!c.Allocation.HasValue && !this.AllocationPropMatcher.Specified)
                                    {
                                        allocationResults = MatchResult.SingleElementSequence(newBs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    
                                    // Example of the multiplication: 2 Allocation candidates with
                                    // 3 SampleValue results each send up to 6 results into the
                                    // Seed stage.
                                    foreach(var inResult4 in allocationResults)
                                    {
                                        newBs = inResult4;
                                        // SampleValue is required and has no option check, so it
                                        // is always passed to SampleValuePropMatcher. If that
                                        // matcher yields nothing for a candidate, that branch adds
                                        // no results.
                                        foreach(var inResult5 in this.SampleValuePropMatcher.MultiMatchCompound(c.SampleValue, newBs, ctxt))
                                        {
                                            newBs = inResult5;
                                            IEnumerable<IMatchResult> seedResults;
                                            if (c.Seed.HasValue && this.SeedPropMatcher.Specified)
                                            {
                                                // Seed holds a compound value, so MultiMatchCompound
                                                // is called instead of MultiMatchAtom.
                                                seedResults = this.SeedPropMatcher.Matcher.MultiMatchCompound(c.Seed.Value, newBs, ctxt);
                                            }
                                            else if (!c.Seed.HasValue && !this.SeedPropMatcher.Specified)
                                            {
                                                seedResults = MatchResult.SingleElementSequence(newBs);
                                            }
                                            else
                                            {
                                                // A mismatched Seed pairing is reached on the first
                                                // full pass through the earlier stages, before the
                                                // first yield below.
                                                yield break;
                                            }
                                            
                                            foreach(var inResult6 in seedResults)
                                            {
                                                newBs = inResult6;
                                                // Each result yielded here has passed all seven
                                                // stages and reflects every binding made along the
                                                // way.
                                                yield return newBs;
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
            /// The pattern text follows the same property order as MultiMatchCompound, and each
            /// sub-matcher writes its own part. With parts A to G, the output reads
            /// '(SfSampleClause _: ((@`_.SamplingMethod` :A)&amp;(@`_.With`
            /// :B)&amp;...&amp;(@`_.Seed` :G)))'. The two final ')' close the leading '(' and the
            /// ': (' group, so the parentheses stay balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSampleClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SamplingMethod` :");
                this.SamplingMethodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Replacement` :");
                this.ReplacementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Randomized` :");
                this.RandomizedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Allocation` :");
                this.AllocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SampleValue` :");
                this.SampleValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Seed` :");
                this.SeedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        
            
        }
        
        /// <summary>
        /// Matches an SfSampleSeed node by its single Value property, which is a required compound.
        /// </summary>
        public class SfSampleSeedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for Value, assigned once by the constructor and used by all three
            /// methods.
            /// </summary>
            private IMatcher ValuePropMatcher;
        
            public SfSampleSeedMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
        
            /// <summary>
            /// Single-pass check. It returns MatchResult.Fail for any other node type and the
            /// failing sub-result if Value does not match. Otherwise it returns a true result
            /// combined with the Value result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SfSampleSeed)
                {
                    IMatchResult subRes;
                    SfSampleSeed c = (SfSampleSeed)compound;
                    res = new MatchResult(true);
                    subRes = this.ValuePropMatcher.MatchCompound(c.Value);
                    // Returning subRes itself on failure passes the sub-matcher's result to the
                    // caller instead of the success built so far.
                    if (!subRes.Success) return subRes;
                    // Combine merges the sub-result into the running result, so bindings from
                    // Value appear in the returned result.
                    res = res.Combine(subRes);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
        
                return res;
            }
        
            /// <summary>
            /// Backtracking counterpart of Match. It yields each result the Value matcher produces
            /// from currBs, and another node type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult newBs = currBs;
                
                if (compound is SfSampleSeed)
                {
               		SfSampleSeed c = (SfSampleSeed)compound;
                
                    foreach(var inResult in this.ValuePropMatcher.MultiMatchCompound(c.Value, newBs, ctxt))
                    {
                        newBs = inResult;
                        yield return newBs;
                    }
                    
                }
            }
        
            /// <summary>
            /// If the Value matcher writes V, the output is '(SfSampleSeed _: ((@`_.Value` :V)))'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSampleSeed _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        
            
        }
        
        /// <summary>
        /// Matches an SfSampleSequence node: Expr is a list handled by a sequence matcher, and Rows
        /// is an optional atom.
        /// </summary>
        public class SfSampleSequenceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Expr list. Both Match and MultiMatch call it with start
            /// position 0, so matching begins at the list's first element.
            /// </summary>
            private ISeqMatcher<SqlExpr> ExprPropMatcher;
            /// <summary>
            /// Decides whether Rows must be present. Its Specified flag is compared with
            /// c.Rows.HasValue.
            /// </summary>
            private OptionMatcher RowsPropMatcher;
        
            public SfSampleSequenceMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher, OptionMatcher RowsPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.RowsPropMatcher = RowsPropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SfSampleSequence)
                {
                    IMatchResult subRes;
                    SfSampleSequence c = (SfSampleSequence)compound;
                    res = new MatchResult(true);
                    // Expr is checked first; a failure returns at once, and Rows is then not
                    // examined.
                    subRes = this.ExprPropMatcher.Match(0, c.Expr);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    // Rows outcome table: a node value with a Specified matcher matches the atom,
                    // and both absent counts as success. Otherwise the result is Fail. For
                    // example, a node with Rows and an unspecified matcher returns
                    // MatchResult.Fail.
                    if (c.Rows.HasValue && this.RowsPropMatcher.Specified)
                    {
                        subRes = this.RowsPropMatcher.Matcher.MatchAtom(c.Rows.Value);
                    }
                    else if (!c.Rows.HasValue && !this.RowsPropMatcher.Specified)
                    {
                       subRes = new MatchResult(true);
                    }
                    else 
                    {
                       subRes = MatchResult.Fail;
                    }
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
        
                return res;
            }
        
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult newBs = currBs;
                
                if (compound is SfSampleSequence)
                {
               		SfSampleSequence c = (SfSampleSequence)compound;
                
                    // For each Expr result, the Rows check runs. A mismatched pairing breaks the
                    // iterator on the first Expr result, before anything is yielded.
                    foreach(var inResult in this.ExprPropMatcher.MultiMatch(0, c.Expr, newBs, ctxt))
                    {
                        newBs = inResult;
                        if (c.Rows.HasValue && this.RowsPropMatcher.Specified)
                        {
                            // Each Rows candidate extends the Expr result it started from, so one
                            // Expr result can produce several yielded results.
                            foreach(var inResult1 in this.RowsPropMatcher.Matcher.MultiMatchAtom(c.Rows.Value, newBs, ctxt))
                            {
                                newBs = inResult1;
                                yield return newBs;
                            }
                        }
                        else if (!c.Rows.HasValue && !this.RowsPropMatcher.Specified)
                        {
                            // Rows is absent on both sides, so the Expr result is already complete
                            // and is yielded as it is.
                            yield return newBs;
                        }
                        else
                        {
                            yield break;
                        }
                        
                    }
                    
                }
            }
        
            /// <summary>
            /// Writes '(SfSampleSequence _: ((@`_.Expr` :E)&amp;(@`_.Rows` :R)))', where E and R
            /// are the texts written by the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSampleSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rows` :");
                this.RowsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        
            
        }
        
        /// <summary>
        /// Matches SfTrim nodes: a required Operands compound, an optional Comma atom and an
        /// optional Character compound, checked in that order.
        /// </summary>
        public class SfTrimMatcher : BaseTypeMatcher
        {
            private IMatcher OperandsPropMatcher;
            /// <summary>
            /// Comma holds an atom value, so its inner matcher is reached through MatchAtom and
            /// MultiMatchAtom.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            /// <summary>
            /// Character holds a compound value, so its inner matcher is reached through
            /// MatchCompound and MultiMatchCompound.
            /// </summary>
            private OptionMatcher CharacterPropMatcher;
        
            public SfTrimMatcher(IMatcher OperandsPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher CharacterPropMatcher)
            {
                this.OperandsPropMatcher = OperandsPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.CharacterPropMatcher = CharacterPropMatcher;
            }
        
            /// <summary>
            /// Stops at the first failing property and returns that sub-result. Comma and Character
            /// each follow the rule that the node value and the Specified flag must be both present
            /// or both absent.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SfTrim)
                {
                    IMatchResult subRes;
                    SfTrim c = (SfTrim)compound;
                    res = new MatchResult(true);
                    subRes = this.OperandsPropMatcher.MatchCompound(c.Operands);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    // Example: a node without Comma and a matcher that is not Specified passes
                    // this step; a node with Comma and an unspecified matcher fails here, and
                    // Character is then not examined.
                    if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
                    {
                        subRes = this.CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                    }
                    else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
                    {
                       subRes = new MatchResult(true);
                    }
                    else 
                    {
                       subRes = MatchResult.Fail;
                    }
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    if (c.Character.HasValue && this.CharacterPropMatcher.Specified)
                    {
                        subRes = this.CharacterPropMatcher.Matcher.MatchCompound(c.Character.Value);
                    }
                    else if (!c.Character.HasValue && !this.CharacterPropMatcher.Specified)
                    {
                       subRes = new MatchResult(true);
                    }
                    else 
                    {
                       subRes = MatchResult.Fail;
                    }
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
        
                return res;
            }
        
            /// <summary>
            /// After each Operands result, the Comma case decides how Character is reached: once
            /// per Comma candidate, directly from the Operands result, or not at all. The Character
            /// handling is written out in both branches, so a change to one must be repeated in the
            /// other.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult newBs = currBs;
                
                if (compound is SfTrim)
                {
               		SfTrim c = (SfTrim)compound;
                
                    foreach(var inResult in this.OperandsPropMatcher.MultiMatchCompound(c.Operands, newBs, ctxt))
                    {
                        newBs = inResult;
                        if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
                        {
                            foreach(var inResult1 in this.CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, newBs, ctxt))
                            {
                                newBs = inResult1;
                                // The Character check is repeated for every Comma candidate, but
                                // since the pairing depends only on the node and the matcher, its
                                // outcome is the same each time.
                                if (c.Character.HasValue && this.CharacterPropMatcher.Specified)
                                {
                                    foreach(var inResult2 in this.CharacterPropMatcher.Matcher.MultiMatchCompound(c.Character.Value, newBs, ctxt))
                                    {
                                        newBs = inResult2;
                                        yield return newBs;
                                    }
                                }
                                else if (!c.Character.HasValue && !this.CharacterPropMatcher.Specified)
                                {
                                    yield return newBs;
                                }
                                else
                                {
                                    // A mismatched Character pairing ends the whole iterator on
                                    // the first pass, before any yield.
                                    yield break;
                                }
                                
                            }
                        }
                        else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
                        {
                            // Comma is absent on both sides, so Character is matched straight from
                            // the Operands result.
                            if (c.Character.HasValue && this.CharacterPropMatcher.Specified)
                            {
                                foreach(var inResult1 in this.CharacterPropMatcher.Matcher.MultiMatchCompound(c.Character.Value, newBs, ctxt))
                                {
                                    newBs = inResult1;
                                    yield return newBs;
                                }
                            }
                            else if (!c.Character.HasValue && !this.CharacterPropMatcher.Specified)
                            {
                                yield return newBs;
                            }
                            else
                            {
                                yield break;
                            }
                            
                        }
                        else
                        {
                            // A mismatched Comma pairing ends the iterator on the first Operands
                            // result, so nothing is yielded.
                            yield break;
                        }
                        
                    }
                    
                }
            }
        
            /// <summary>
            /// Writes '(SfTrim _: ((@`_.Operands` :O)&amp;(@`_.Comma` :C)&amp;(@`_.Character`
            /// :H)))' from the three sub-matcher texts.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfTrim _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Operands` :");
                this.OperandsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Character` :");
                this.CharacterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        
            
        }
        
        /// <summary>
        /// Matches an SfNestedProcedureBody node by its Stats statement list, using a sequence
        /// matcher that starts at position 0.
        /// </summary>
        public class SfNestedProcedureBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Stats list of statements; it is not wrapped in an
            /// OptionMatcher, so Stats is always checked.
            /// </summary>
            private ISeqMatcher<ISqlStatement> StatsPropMatcher;
        
            public SfNestedProcedureBodyMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }
        
            /// <summary>
            /// Returns Fail for other node types. Otherwise it returns the Stats result if that
            /// fails, or a true result combined with it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SfNestedProcedureBody)
                {
                    IMatchResult subRes;
                    SfNestedProcedureBody c = (SfNestedProcedureBody)compound;
                    res = new MatchResult(true);
                    subRes = this.StatsPropMatcher.Match(0, c.Stats);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
        
                return res;
            }
        
            /// <summary>
            /// Yields each result of matching Stats from currBs. A different node type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult newBs = currBs;
                
                if (compound is SfNestedProcedureBody)
                {
               		SfNestedProcedureBody c = (SfNestedProcedureBody)compound;
                
                    foreach(var inResult in this.StatsPropMatcher.MultiMatch(0, c.Stats, newBs, ctxt))
                    {
                        newBs = inResult;
                        yield return newBs;
                    }
                    
                }
            }
        
            /// <summary>
            /// Writes '(SfNestedProcedureBody _: ((@`_.Stats` :S)))', where S is the sequence
            /// matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfNestedProcedureBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                this.StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        
            
        }
        
        /// <summary>
        /// Matches an SfNestedProcedureDefinition node. Heading, ReturnsClause and RoutineBody are
        /// all required compounds, matched in that order by every method.
        /// </summary>
        public class SfNestedProcedureDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher HeadingPropMatcher;
            private IMatcher ReturnsClausePropMatcher;
            private IMatcher RoutineBodyPropMatcher;
        
            public SfNestedProcedureDefinitionMatcher(IMatcher HeadingPropMatcher, IMatcher ReturnsClausePropMatcher, IMatcher RoutineBodyPropMatcher)
            {
                this.HeadingPropMatcher = HeadingPropMatcher;
                this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
                this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
            }
        
            /// <summary>
            /// Each property is checked only if the ones before it succeeded; the first failing
            /// sub-result is returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SfNestedProcedureDefinition)
                {
                    IMatchResult subRes;
                    SfNestedProcedureDefinition c = (SfNestedProcedureDefinition)compound;
                    res = new MatchResult(true);
                    subRes = this.HeadingPropMatcher.MatchCompound(c.Heading);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    subRes = this.ReturnsClausePropMatcher.MatchCompound(c.ReturnsClause);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    subRes = this.RoutineBodyPropMatcher.MatchCompound(c.RoutineBody);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
        
                return res;
            }
        
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult newBs = currBs;
                
                if (compound is SfNestedProcedureDefinition)
                {
               		SfNestedProcedureDefinition c = (SfNestedProcedureDefinition)compound;
                
                    // Three nested loops: each Heading result starts the ReturnsClause matcher,
                    // and each of those results starts RoutineBody. For example, 2 Heading
                    // results, 1 ReturnsClause result each and 3 RoutineBody results each give 6
                    // yielded results.
                    foreach(var inResult in this.HeadingPropMatcher.MultiMatchCompound(c.Heading, newBs, ctxt))
                    {
                        newBs = inResult;
                        foreach(var inResult1 in this.ReturnsClausePropMatcher.MultiMatchCompound(c.ReturnsClause, newBs, ctxt))
                        {
                            newBs = inResult1;
                            foreach(var inResult2 in this.RoutineBodyPropMatcher.MultiMatchCompound(c.RoutineBody, newBs, ctxt))
                            {
                                newBs = inResult2;
                                yield return newBs;
                            }
                        }
                    }
                    
                }
            }
        
            /// <summary>
            /// Writes '(SfNestedProcedureDefinition _: ((@`_.Heading` :H)&amp;(@`_.ReturnsClause`
            /// :R)&amp;(@`_.RoutineBody` :B)))' in the same order the properties are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfNestedProcedureDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Heading` :");
                this.HeadingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReturnsClause` :");
                this.ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RoutineBody` :");
                this.RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        
            
        }
        
        /// <summary>
        /// Matches an SfNestedProcedureHeading node by its required Name and ParametersList
        /// compounds.
        /// </summary>
        public class SfNestedProcedureHeadingMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher ParametersListPropMatcher;
        
            public SfNestedProcedureHeadingMatcher(IMatcher NamePropMatcher, IMatcher ParametersListPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ParametersListPropMatcher = ParametersListPropMatcher;
            }
        
            /// <summary>
            /// Name is checked before ParametersList. A Name failure returns its sub-result without
            /// looking at ParametersList.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SfNestedProcedureHeading)
                {
                    IMatchResult subRes;
                    SfNestedProcedureHeading c = (SfNestedProcedureHeading)compound;
                    res = new MatchResult(true);
                    subRes = this.NamePropMatcher.MatchCompound(c.Name);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    subRes = this.ParametersListPropMatcher.MatchCompound(c.ParametersList);
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
        
                return res;
            }
        
            /// <summary>
            /// Each Name result becomes the starting point for ParametersList, and every
            /// ParametersList result is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            {
                IMatchResult newBs = currBs;
                
                if (compound is SfNestedProcedureHeading)
                {
               		SfNestedProcedureHeading c = (SfNestedProcedureHeading)compound;
                
                    foreach(var inResult in this.NamePropMatcher.MultiMatchCompound(c.Name, newBs, ctxt))
                    {
                        newBs = inResult;
                        foreach(var inResult1 in this.ParametersListPropMatcher.MultiMatchCompound(c.ParametersList, newBs, ctxt))
                        {
                            newBs = inResult1;
                            yield return newBs;
                        }
                    }
                    
                }
            }
        
            /// <summary>
            /// Writes '(SfNestedProcedureHeading _: ((@`_.Name` :N)&amp;(@`_.ParametersList`
            /// :P)))'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfNestedProcedureHeading _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParametersList` :");
                this.ParametersListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        
            
        }
        
        public partial class SfPivotAnyOrderByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Decides whether OrderBy must be present on an SfPivotAnyOrderBy node; when it is
            /// present, its inner matcher handles a compound value.
            /// </summary>
            private OptionMatcher OrderByPropMatcher;
        
            public SfPivotAnyOrderByMatcher(OptionMatcher OrderByPropMatcher)
            {
                this.OrderByPropMatcher = OrderByPropMatcher;
            }
        
            /// <summary>
            /// Outcome table: OrderBy present on the node with a Specified matcher lets the
            /// compound sub-match decide. Both absent gives a true result. One without the other
            /// gives MatchResult.Fail, as does any node that is not an SfPivotAnyOrderBy.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SfPivotAnyOrderBy)
                {
                    IMatchResult subRes;
                    SfPivotAnyOrderBy c = (SfPivotAnyOrderBy)compound;
                    res = new MatchResult(true);
                    if (c.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
                    {
                        subRes = this.OrderByPropMatcher.Matcher.MatchCompound(c.OrderBy.Value);
                    }
                    else if (!c.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
                    {
                       subRes = new MatchResult(true);
                    }
                    else 
                    {
                       subRes = MatchResult.Fail;
                    }
                    // On failure the sub-result is returned as it is. On success it is combined
                    // into the true result, so an absent OrderBy adds only an empty success.
                    if (!subRes.Success) return subRes;
                    res = res.Combine(subRes);
                    
                }
                else
                {
                    res = MatchResult.Fail;
                }
        
                return res;
            }
        }
    }
}
