/*
 * Matches Oracle in-memory option nodes of a SQL syntax tree against a pattern. There is one
 * matcher class per node type: it first checks the node's runtime type, then hands each property
 * to a sub-matcher given to its constructor. For an optional property, the option matcher's
 * Specified flag must agree with whether the node has a value. For a two-way choice property, the
 * choice matcher's Kind must equal the node's Kind before Value1 or Value2 is tried. Match gives
 * one combined result and stops at the first failing property, while MultiMatchCompound lazily
 * yields every result by feeding each property's candidates into the next property.
 * GenerateMatchinePattern writes the same structure as text and recurses into each sub-matcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class OraInmemoryAttributesOptionsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Enumerates all results for an OraInmemoryAttributesOptions node through four nested
        /// stages: Priority, Memcompress, Distribute, then Duplicate. Each stage runs once for
        /// every result the stage before it produced. Results are yielded lazily, so the
        /// sub-matchers only run as the caller pulls results.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // baseResult holds the result built so far. Each loop level overwrites it with its
            // current candidate before matching the next property, so later stages start from what
            // earlier ones produced.
            IMatchResult baseResult = currBs;
            // A node of any other type runs no stage, so the sequence is empty.
            if (compound is OraInmemoryAttributesOptions)
            {
                OraInmemoryAttributesOptions c = (OraInmemoryAttributesOptions)compound;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> matches;
                    // An optional property matches only when node and pattern agree on its
                    // presence. If both have it, the sub-matcher decides. If both lack it,
                    // baseResult is passed on as the single candidate. If they disagree, the
                    // sequence ends. For example, a node with a Priority against a pattern that
                    // leaves Priority unspecified yields nothing.
                    if (c.Priority.HasValue && PriorityPropMatcher.Specified)
                        matches = PriorityPropMatcher.Matcher.MultiMatchCompound(c.Priority.Value, baseResult, ctxt);
                    else if (!c.Priority.HasValue && !PriorityPropMatcher.Specified)
                        matches = MatchResult.SingleElementSequence(baseResult);
                    else yield break;
                    
                    // The Memcompress stage runs once for each Priority candidate, starting from
                    // that candidate.
                    foreach (IMatchResult res in matches)
                    {
                        baseResult = res;
                        {
                            System.Collections.Generic.IEnumerable<IMatchResult> memcompressMatches;
                            // Same presence rule for Memcompress. Here a mismatch uses break,
                            // which leaves the Priority loop; nothing follows that loop, so the
                            // sequence ends just as with yield break.
                            if (c.Memcompress.HasValue && MemcompressPropMatcher.Specified)
                                memcompressMatches = MemcompressPropMatcher.Matcher.MultiMatchCompound(c.Memcompress.Value, baseResult, ctxt);
                            else if (!c.Memcompress.HasValue && !MemcompressPropMatcher.Specified)
                                memcompressMatches = MatchResult.SingleElementSequence(baseResult);
                            else break;
                            
                            // The Distribute stage runs once for each Memcompress candidate.
                            foreach (IMatchResult memcompressRes in memcompressMatches)
                            {
                                baseResult = memcompressRes;
                                {
                                    System.Collections.Generic.IEnumerable<IMatchResult> distributeMatches;
                                    // Same presence rule for Distribute, checked again for every
                                    // Memcompress candidate.
                                    if (c.Distribute.HasValue && DistributePropMatcher.Specified)
                                        distributeMatches = DistributePropMatcher.Matcher.MultiMatchCompound(c.Distribute.Value, baseResult, ctxt);
                                    else if (!c.Distribute.HasValue && !DistributePropMatcher.Specified)
                                        distributeMatches = MatchResult.SingleElementSequence(baseResult);
                                    else yield break;
                                    
                                    foreach (IMatchResult distributeRes in distributeMatches)
                                    {
                                        baseResult = distributeRes;
                                        {
                                            System.Collections.Generic.IEnumerable<IMatchResult> duplicateMatches;
                                            // Same presence rule for Duplicate, the last of the
                                            // four properties.
                                            if (c.Duplicate.HasValue && DuplicatePropMatcher.Specified)
                                                duplicateMatches = DuplicatePropMatcher.Matcher.MultiMatchCompound(c.Duplicate.Value, baseResult, ctxt);
                                            else if (!c.Duplicate.HasValue && !DuplicatePropMatcher.Specified)
                                                duplicateMatches = MatchResult.SingleElementSequence(baseResult);
                                            else yield break;
                                            
                                            // Every Duplicate candidate is a complete match of all
                                            // four properties.
                                            foreach (IMatchResult duplicateRes in duplicateMatches)
                                            {
                                                baseResult = duplicateRes;
                                                // A result is yielded only at this depth, so the
                                                // total count is the product of the stage counts.
                                                // For example, if Priority gives 2 candidates,
                                                // Distribute gives 3 and the other two give 1 each,
                                                // the caller receives 2 × 1 × 3 × 1 = 6 results.
                                                yield return baseResult;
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
        /// Writes the pattern as text. It emits the type name bound to _, then one parenthesised
        /// @`_.Prop` : clause per property, joined by &amp;, with each clause filled in by that
        /// property's matcher. With sub-patterns A, B, C and D, the output is
        /// (OraInmemoryAttributesOptions _: ((@`_.Priority` :A)&amp;(@`_.Memcompress`
        /// :B)&amp;(@`_.Distribute` :C)&amp;(@`_.Duplicate` :D))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraInmemoryAttributesOptions _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Priority` :");
            PriorityPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Properties are joined with & and no spaces, in the same order MultiMatchCompound
            // matches them.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Memcompress` :");
            MemcompressPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Distribute` :");
            DistributePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Duplicate` :");
            DuplicatePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // These two closers balance the ": (" and the leading "(" written at the start;
            // dropping either leaves the pattern text unbalanced.
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches OraInmemoryColumItem nodes, which have a required InMemoryOrNoInMemory compound and
    /// an optional Columns value.
    /// </summary>
    public class OraInmemoryColumItemMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Called with c.InMemoryOrNoInMemory directly, with no presence check, unlike Columns.
        /// </summary>
        private IMatcher InMemoryOrNoInMemoryPropMatcher;
        /// <summary>
        /// Option matcher whose Specified flag must agree with whether the node has Columns.
        /// </summary>
        private OptionMatcher ColumnsPropMatcher;
        /// <summary>
        /// Stores the two sub-matchers; Match, MultiMatchCompound and GenerateMatchinePattern all
        /// delegate to them.
        /// </summary>
        public OraInmemoryColumItemMatcher(IMatcher InMemoryOrNoInMemoryPropMatcher, OptionMatcher ColumnsPropMatcher)
        {
            this.InMemoryOrNoInMemoryPropMatcher = InMemoryOrNoInMemoryPropMatcher;
            this.ColumnsPropMatcher = ColumnsPropMatcher;
        }
        
        /// <summary>
        /// Returns a single result. A node of another type gives MatchResult.Fail. Otherwise
        /// properties are checked in order, and the first failing property result is returned.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult retResult;
            if (compound is OraInmemoryColumItem)
            {
                IMatchResult result;
                OraInmemoryColumItem c = (OraInmemoryColumItem)compound;
                // The seed is a successful result, so each passing property result is combined
                // into it.
                retResult = new MatchResult(true);
                result = InMemoryOrNoInMemoryPropMatcher.MatchCompound(c.InMemoryOrNoInMemory);
                // The sub-matcher's own failed result is returned rather than MatchResult.Fail, so
                // whatever that sub-matcher put in it reaches the caller unchanged.
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
                // Presence rule: both present delegates to the sub-matcher, and both absent counts
                // as success. A node with Columns against an unspecified pattern fails, and so
                // does the reverse.
                if (c.Columns.HasValue && ColumnsPropMatcher.Specified)
                    result = ColumnsPropMatcher.Matcher.MatchCompound(c.Columns.Value);
                else if (!c.Columns.HasValue && !ColumnsPropMatcher.Specified)
                    result = new MatchResult(true);
                else result = MatchResult.Fail;
                
                if (!result.Success)
                    return result;
                // Reached only after both properties have succeeded.
                retResult = retResult.Combine(result);
            }
            else retResult = MatchResult.Fail;
            
            return retResult;
        }
        
        /// <summary>
        /// Yields one result for each pair of InMemoryOrNoInMemory and Columns candidates. A node
        /// of another type yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult baseResult = currBs;
            if (compound is OraInmemoryColumItem)
            {
                OraInmemoryColumItem c = (OraInmemoryColumItem)compound;
                // Each candidate from the first property becomes the starting result for the
                // Columns stage.
                foreach (IMatchResult res in InMemoryOrNoInMemoryPropMatcher.MultiMatchCompound(c.InMemoryOrNoInMemory, baseResult, ctxt))
                {
                    baseResult = res;
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> matches;
                        // The presence check does not depend on the candidate, so a mismatch
                        // breaks out on the first candidate, before anything is yielded, and the
                        // sequence stays empty.
                        if (c.Columns.HasValue && ColumnsPropMatcher.Specified)
                            matches = ColumnsPropMatcher.Matcher.MultiMatchCompound(c.Columns.Value, baseResult, ctxt);
                        else if (!c.Columns.HasValue && !ColumnsPropMatcher.Specified)
                            matches = MatchResult.SingleElementSequence(baseResult);
                        else break;
                        
                        foreach (IMatchResult columnsRes in matches)
                        {
                            baseResult = columnsRes;
                            yield return baseResult;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes (OraInmemoryColumItem _: ((@`_.InMemoryOrNoInMemory` :X)&amp;(@`_.Columns` :Y))),
        /// where X and Y come from the two sub-matchers.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraInmemoryColumItem _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.InMemoryOrNoInMemory` :");
            InMemoryOrNoInMemoryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Columns` :");
            ColumnsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches OraInmemoryColumns nodes by handing their Columns list of SqlName items to a
    /// sequence matcher.
    /// </summary>
    public class OraInmemoryColumnsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher over SqlName elements, applied to the whole Columns list.
        /// </summary>
        private ISeqMatcher<SqlName> ColumnsPropMatcher;
        public OraInmemoryColumnsMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher)
        {
            this.ColumnsPropMatcher = ColumnsPropMatcher;
        }
        
        /// <summary>
        /// A node of another type gives MatchResult.Fail; otherwise the sequence matcher's result
        /// decides, and a failure is returned as is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult retResult;
            if (compound is OraInmemoryColumns)
            {
                IMatchResult result;
                OraInmemoryColumns c = (OraInmemoryColumns)compound;
                retResult = new MatchResult(true);
                // Both Match and MultiMatch receive 0 with the full list, so the single and
                // multiple paths match the same span.
                result = ColumnsPropMatcher.Match(0, c.Columns);
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
            }
            else retResult = MatchResult.Fail;
            
            return retResult;
        }
        
        /// <summary>
        /// Every result the sequence matcher produces for the list is passed straight through; a
        /// node of another type yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult baseResult = currBs;
            if (compound is OraInmemoryColumns)
            {
                OraInmemoryColumns c = (OraInmemoryColumns)compound;
                foreach (IMatchResult res in ColumnsPropMatcher.MultiMatch(0, c.Columns, baseResult, ctxt))
                {
                    baseResult = res;
                    yield return baseResult;
                }
            }
        }
        
        /// <summary>
        /// Writes (OraInmemoryColumns _: ((@`_.Columns` :X))), where X is the sequence matcher's
        /// pattern.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraInmemoryColumns _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Columns` :");
            ColumnsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches OraInmemoryDistribute nodes. Both of their properties, DistributeAutoOrBy and
    /// ForService, are optional and follow the presence rule.
    /// </summary>
    public class OraInmemoryDistributeMatcher : BaseTypeMatcher
    {
        private OptionMatcher DistributeAutoOrByPropMatcher;
        private OptionMatcher ForServicePropMatcher;
        public OraInmemoryDistributeMatcher(OptionMatcher DistributeAutoOrByPropMatcher, OptionMatcher ForServicePropMatcher)
        {
            this.DistributeAutoOrByPropMatcher = DistributeAutoOrByPropMatcher;
            this.ForServicePropMatcher = ForServicePropMatcher;
        }
        
        /// <summary>
        /// Checks DistributeAutoOrBy before ForService; a failure on the first returns before the
        /// second sub-matcher is called.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult retResult;
            if (compound is OraInmemoryDistribute)
            {
                IMatchResult result;
                OraInmemoryDistribute c = (OraInmemoryDistribute)compound;
                retResult = new MatchResult(true);
                // Example: a node without DistributeAutoOrBy against a pattern that leaves it
                // unspecified succeeds, while a node with it against that same pattern gives
                // MatchResult.Fail.
                if (c.DistributeAutoOrBy.HasValue && DistributeAutoOrByPropMatcher.Specified)
                    result = DistributeAutoOrByPropMatcher.Matcher.MatchCompound(c.DistributeAutoOrBy.Value);
                else if (!c.DistributeAutoOrBy.HasValue && !DistributeAutoOrByPropMatcher.Specified)
                    result = new MatchResult(true);
                else result = MatchResult.Fail;
                
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
                // Same presence rule for ForService, checked only after the first property has
                // passed.
                if (c.ForService.HasValue && ForServicePropMatcher.Specified)
                    result = ForServicePropMatcher.Matcher.MatchCompound(c.ForService.Value);
                else if (!c.ForService.HasValue && !ForServicePropMatcher.Specified)
                    result = new MatchResult(true);
                else result = MatchResult.Fail;
                
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
            }
            else retResult = MatchResult.Fail;
            
            return retResult;
        }
        
        /// <summary>
        /// Nested enumeration: every DistributeAutoOrBy candidate feeds the ForService stage. A
        /// presence mismatch ends the sequence via yield break on the first property and via break
        /// on the second, and both leave the sequence empty.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult baseResult = currBs;
            if (compound is OraInmemoryDistribute)
            {
                OraInmemoryDistribute c = (OraInmemoryDistribute)compound;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> matches;
                    if (c.DistributeAutoOrBy.HasValue && DistributeAutoOrByPropMatcher.Specified)
                        matches = DistributeAutoOrByPropMatcher.Matcher.MultiMatchCompound(c.DistributeAutoOrBy.Value, baseResult, ctxt);
                    else if (!c.DistributeAutoOrBy.HasValue && !DistributeAutoOrByPropMatcher.Specified)
                        matches = MatchResult.SingleElementSequence(baseResult);
                    else yield break;
                    
                    foreach (IMatchResult res in matches)
                    {
                        baseResult = res;
                        {
                            System.Collections.Generic.IEnumerable<IMatchResult> forServiceMatches;
                            // Independent of the current candidate, so a mismatch here stops on
                            // the first candidate, before anything is yielded.
                            if (c.ForService.HasValue && ForServicePropMatcher.Specified)
                                forServiceMatches = ForServicePropMatcher.Matcher.MultiMatchCompound(c.ForService.Value, baseResult, ctxt);
                            else if (!c.ForService.HasValue && !ForServicePropMatcher.Specified)
                                forServiceMatches = MatchResult.SingleElementSequence(baseResult);
                            else break;
                            
                            foreach (IMatchResult forServiceRes in forServiceMatches)
                            {
                                baseResult = forServiceRes;
                                yield return baseResult;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes (OraInmemoryDistribute _: ((@`_.DistributeAutoOrBy` :X)&amp;(@`_.ForService`
        /// :Y))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraInmemoryDistribute _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.DistributeAutoOrBy` :");
            DistributeAutoOrByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ForService` :");
            ForServicePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches OraInmemoryDistributeAutoOrBy nodes. Their AutoOrBy choice holds an atom in Value1
    /// when Kind is 1 and a compound in Value2 when Kind is 2.
    /// </summary>
    public class OraInmemoryDistributeAutoOrByMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Choice matcher whose Kind must equal the node's Kind and whose Matcher handles the
        /// selected value.
        /// </summary>
        private ChoiceMatcher AutoOrByPropMatcher;
        public OraInmemoryDistributeAutoOrByMatcher(ChoiceMatcher AutoOrByPropMatcher)
        {
            this.AutoOrByPropMatcher = AutoOrByPropMatcher;
        }
        
        /// <summary>
        /// Returns MatchResult.Fail for another node type or a Kind mismatch; otherwise it returns
        /// the sub-matcher's result, or that result when it fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult retResult;
            if (compound is OraInmemoryDistributeAutoOrBy)
            {
                IMatchResult result;
                OraInmemoryDistributeAutoOrBy c = (OraInmemoryDistributeAutoOrBy)compound;
                retResult = new MatchResult(true);
                // Kinds must agree before either value is read. A node of Kind 2 against a matcher
                // of Kind 1 fails without calling the sub-matcher. A Kind other than 1 or 2 fails
                // even when both sides agree.
                if (c.AutoOrBy.Kind == AutoOrByPropMatcher.Kind)
                    if (c.AutoOrBy.Kind == 1)
                        result = AutoOrByPropMatcher.Matcher.MatchAtom(c.AutoOrBy.Value1);
                    else if (c.AutoOrBy.Kind == 2)
                        result = AutoOrByPropMatcher.Matcher.MatchCompound(c.AutoOrBy.Value2);
                    else result = MatchResult.Fail;
                else result = MatchResult.Fail;
                
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
            }
            else retResult = MatchResult.Fail;
            
            return retResult;
        }
        
        /// <summary>
        /// Yields nothing for another node type or a Kind mismatch; otherwise passes through every
        /// result for the chosen value.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult baseResult = currBs;
            if (compound is OraInmemoryDistributeAutoOrBy)
            {
                OraInmemoryDistributeAutoOrBy c = (OraInmemoryDistributeAutoOrBy)compound;
                if (c.AutoOrBy.Kind == AutoOrByPropMatcher.Kind)
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> matches;
                    // Kind 1 routes Value1 to MultiMatchAtom and Kind 2 routes Value2 to
                    // MultiMatchCompound; any other Kind ends the sequence.
                    if (c.AutoOrBy.Kind == 1)
                        matches = AutoOrByPropMatcher.Matcher.MultiMatchAtom(c.AutoOrBy.Value1, baseResult, ctxt);
                    else if (c.AutoOrBy.Kind == 2)
                        matches = AutoOrByPropMatcher.Matcher.MultiMatchCompound(c.AutoOrBy.Value2, baseResult, ctxt);
                    else yield break;
                    
                    foreach (IMatchResult res in matches)
                    {
                        baseResult = res;
                        yield return baseResult;
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes (OraInmemoryDistributeAutoOrBy _: ((@`_.AutoOrBy` :X))), where X is the choice
        /// matcher's pattern.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraInmemoryDistributeAutoOrBy _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.AutoOrBy` :");
            AutoOrByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches OraInmemoryDistributeBy nodes. Unlike AutoOrBy, the ByOptions choice has the reverse
    /// order: a compound in Value1 when Kind is 1 and an atom in Value2 when Kind is 2.
    /// </summary>
    public class OraInmemoryDistributeByMatcher : BaseTypeMatcher
    {
        private ChoiceMatcher ByOptionsPropMatcher;
        public OraInmemoryDistributeByMatcher(ChoiceMatcher ByOptionsPropMatcher)
        {
            this.ByOptionsPropMatcher = ByOptionsPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult retResult;
            if (compound is OraInmemoryDistributeBy)
            {
                IMatchResult result;
                OraInmemoryDistributeBy c = (OraInmemoryDistributeBy)compound;
                retResult = new MatchResult(true);
                // Kind 1 goes to MatchCompound and Kind 2 to MatchAtom. Swapping these would pass
                // a value to the wrong overload.
                if (c.ByOptions.Kind == ByOptionsPropMatcher.Kind)
                    if (c.ByOptions.Kind == 1)
                        result = ByOptionsPropMatcher.Matcher.MatchCompound(c.ByOptions.Value1);
                    else if (c.ByOptions.Kind == 2)
                        result = ByOptionsPropMatcher.Matcher.MatchAtom(c.ByOptions.Value2);
                    else result = MatchResult.Fail;
                else result = MatchResult.Fail;
                
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
            }
            else retResult = MatchResult.Fail;
            
            return retResult;
        }
        
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult baseResult = currBs;
            if (compound is OraInmemoryDistributeBy)
            {
                OraInmemoryDistributeBy c = (OraInmemoryDistributeBy)compound;
                if (c.ByOptions.Kind == ByOptionsPropMatcher.Kind)
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> matches;
                    // Same routing for enumeration: MultiMatchCompound for Kind 1 and
                    // MultiMatchAtom for Kind 2.
                    if (c.ByOptions.Kind == 1)
                        matches = ByOptionsPropMatcher.Matcher.MultiMatchCompound(c.ByOptions.Value1, baseResult, ctxt);
                    else if (c.ByOptions.Kind == 2)
                        matches = ByOptionsPropMatcher.Matcher.MultiMatchAtom(c.ByOptions.Value2, baseResult, ctxt);
                    else yield break;
                    
                    foreach (IMatchResult res in matches)
                    {
                        baseResult = res;
                        yield return baseResult;
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes (OraInmemoryDistributeBy _: ((@`_.ByOptions` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraInmemoryDistributeBy _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ByOptions` :");
            ByOptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches OraInmemoryDistributeForService nodes. Their ForServiceOption choice holds an atom
    /// for Kind 1 and a compound for Kind 2.
    /// </summary>
    public class OraInmemoryDistributeForServiceMatcher : BaseTypeMatcher
    {
        private ChoiceMatcher ForServiceOptionPropMatcher;
        public OraInmemoryDistributeForServiceMatcher(ChoiceMatcher ForServiceOptionPropMatcher)
        {
            this.ForServiceOptionPropMatcher = ForServiceOptionPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult retResult;
            if (compound is OraInmemoryDistributeForService)
            {
                IMatchResult result;
                OraInmemoryDistributeForService c = (OraInmemoryDistributeForService)compound;
                retResult = new MatchResult(true);
                // The Kind must match first; then Value1 goes through MatchAtom and Value2 through
                // MatchCompound, and any other Kind fails.
                if (c.ForServiceOption.Kind == ForServiceOptionPropMatcher.Kind)
                    if (c.ForServiceOption.Kind == 1)
                        result = ForServiceOptionPropMatcher.Matcher.MatchAtom(c.ForServiceOption.Value1);
                    else if (c.ForServiceOption.Kind == 2)
                        result = ForServiceOptionPropMatcher.Matcher.MatchCompound(c.ForServiceOption.Value2);
                    else result = MatchResult.Fail;
                else result = MatchResult.Fail;
                
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
            }
            else retResult = MatchResult.Fail;
            
            return retResult;
        }
        
        /// <summary>
        /// Passes through every result for the chosen value. It yields nothing for another node
        /// type, a Kind mismatch, or a Kind outside 1 and 2.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult baseResult = currBs;
            if (compound is OraInmemoryDistributeForService)
            {
                OraInmemoryDistributeForService c = (OraInmemoryDistributeForService)compound;
                if (c.ForServiceOption.Kind == ForServiceOptionPropMatcher.Kind)
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> matches;
                    if (c.ForServiceOption.Kind == 1)
                        matches = ForServiceOptionPropMatcher.Matcher.MultiMatchAtom(c.ForServiceOption.Value1, baseResult, ctxt);
                    else if (c.ForServiceOption.Kind == 2)
                        matches = ForServiceOptionPropMatcher.Matcher.MultiMatchCompound(c.ForServiceOption.Value2, baseResult, ctxt);
                    else yield break;
                    
                    foreach (IMatchResult res in matches)
                    {
                        baseResult = res;
                        yield return baseResult;
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes (OraInmemoryDistributeForService _: ((@`_.ForServiceOption` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraInmemoryDistributeForService _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ForServiceOption` :");
            ForServiceOptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    public partial class OraInmemoryDuplicateMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Choice matcher for DuplicateOrNoDuplicate. Both of its values are compounds.
        /// </summary>
        private ChoiceMatcher DuplicateOrNoDuplicatePropMatcher;
        public OraInmemoryDuplicateMatcher(ChoiceMatcher DuplicateOrNoDuplicatePropMatcher)
        {
            this.DuplicateOrNoDuplicatePropMatcher = DuplicateOrNoDuplicatePropMatcher;
        }
        
        /// <summary>
        /// Returns MatchResult.Fail for another node type or a Kind mismatch; otherwise it returns
        /// the sub-matcher's result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult retResult;
            if (compound is OraInmemoryDuplicate)
            {
                IMatchResult result;
                OraInmemoryDuplicate c = (OraInmemoryDuplicate)compound;
                retResult = new MatchResult(true);
                // Both Kinds use MatchCompound; only the value differs: Value1 for Kind 1 and
                // Value2 for Kind 2.
                if (c.DuplicateOrNoDuplicate.Kind == DuplicateOrNoDuplicatePropMatcher.Kind)
                    if (c.DuplicateOrNoDuplicate.Kind == 1)
                        result = DuplicateOrNoDuplicatePropMatcher.Matcher.MatchCompound(c.DuplicateOrNoDuplicate.Value1);
                    else if (c.DuplicateOrNoDuplicate.Kind == 2)
                        result = DuplicateOrNoDuplicatePropMatcher.Matcher.MatchCompound(c.DuplicateOrNoDuplicate.Value2);
                    else result = MatchResult.Fail;
                else result = MatchResult.Fail;
                
                if (!result.Success)
                    return result;
                retResult = retResult.Combine(result);
            }
            else retResult = MatchResult.Fail;
            
            return retResult;
        }
        
        /// <summary>
        /// Lazily yields every result for the selected compound; it yields nothing when the type or
        /// Kind does not match.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult baseResult = currBs;
            if (compound is OraInmemoryDuplicate)
            {
                OraInmemoryDuplicate c = (OraInmemoryDuplicate)compound;
                if (c.DuplicateOrNoDuplicate.Kind == DuplicateOrNoDuplicatePropMatcher.Kind)
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> matches;
                    // Value1 or Value2 is enumerated through MultiMatchCompound, chosen by Kind; a
                    // Kind outside 1 and 2 ends the sequence.
                    if (c.DuplicateOrNoDuplicate.Kind == 1)
                        matches = DuplicateOrNoDuplicatePropMatcher.Matcher.MultiMatchCompound(c.DuplicateOrNoDuplicate.Value1, baseResult, ctxt);
                    else if (c.DuplicateOrNoDuplicate.Kind == 2)
                        matches = DuplicateOrNoDuplicatePropMatcher.Matcher.MultiMatchCompound(c.DuplicateOrNoDuplicate.Value2, baseResult, ctxt);
                    else yield break;
                    
                    foreach (IMatchResult res in matches)
                    {
                        baseResult = res;
                        yield return baseResult;
                    }
                }
            }
        }
    }
}
