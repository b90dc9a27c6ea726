/*
 * Matches nodes of an Oracle SQL syntax tree against patterns. Each nested matcher class first
 * checks the node's runtime type, then runs child matchers over the node's properties in a fixed
 * order. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound lazily enumerates every way the properties can match, passing the binding
 * state from each property to the next through nested loops, so later properties start from the
 * bindings earlier ones produced. GenerateMatchinePattern writes the same structure as text, with
 * each property rendered as "(@`_.Name` :subpattern)" and the properties joined by "&"; optional
 * properties use OptionMatcher and two-way properties use ChoiceMatcher.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using sy = System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    
    public partial class OraSelectBodyMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Writes "(OraSelectBody _: ((@`_.StartOptions` :…)&amp;(@`_.Columns`
        /// :…)&amp;(@`_.SelectBodyClauses` :…)))", where each "…" is appended into the same builder
        /// by that property's own matcher. The text is therefore built depth-first in one pass,
        /// with no intermediate strings.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // This opening parenthesis pairs with the last Append; the ": (" below opens the
            // property conjunction, which the second-to-last Append closes.
            builder.Append("(");
            builder.Append("OraSelectBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StartOptions` :");
            // The child matcher writes its sub-pattern directly after the "@`_.StartOptions` :"
            // label, so the label and the sub-pattern read as one property clause.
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
            // The two closing parentheses close, in order, the conjunction opened by ": (" and the
            // outer group from the first Append; dropping either leaves the pattern unbalanced.
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node with no properties to check, so the result depends only on whether the
    /// node is an OraSetQuantifierUnique.
    /// </summary>
    public class OraSetQuantifierUniqueMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraSetQuantifierUnique)
            {
                OraSetQuantifierUnique typedCompound = ((OraSetQuantifierUnique) compound);
                // There are no properties to combine, so a fresh success with no bindings is the
                // whole result.
                return new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                // Any other node type fails; the shared Fail result carries no bindings.
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        /// <summary>
        /// On a type match, yields the incoming bindings currBs once and unchanged, so an enclosing
        /// matcher continues with exactly what it passed in. A different type produces an empty
        /// sequence, which the caller's foreach treats as no match.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraSetQuantifierUnique)
            {
                OraSetQuantifierUnique typedCompound = ((OraSetQuantifierUnique) compound);
                yield return res;
            }
            else
            {
                yield break;
            }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            // The pattern is only the type name bound to "_", with no ": (...)" property section,
            // because there is nothing to constrain.
            builder.Append("OraSetQuantifierUnique _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node whose single property holds one of two alternatives, told apart by a
    /// numeric Kind.
    /// </summary>
    public class OraWindowNameOrPartitionMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Holds the Kind the pattern expects and one inner Matcher, which is applied to whichever
        /// alternative that Kind selects.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ChoiceMatcher WindowPartitionOrNamePropMatcher;
        public OraWindowNameOrPartitionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher WindowPartitionOrNamePropMatcher)
        {
            this.WindowPartitionOrNamePropMatcher = WindowPartitionOrNamePropMatcher;
        }
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraWindowNameOrPartition)
            {
                OraWindowNameOrPartition typedCompound = ((OraWindowNameOrPartition) compound);
                // Starts from an empty success so that Combine can add the property's bindings.
                Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                Zenletia.Common.Tools.Matching.IMatchResult match_5;
                // The node's alternative must have the same Kind as the pattern's. For example, a
                // node with Kind 2 tested against a matcher with Kind 1 fails here before any
                // inner matcher runs.
                if (typedCompound.WindowPartitionOrName.Kind == this.WindowPartitionOrNamePropMatcher.Kind)
                {
                    // When the kinds agree, Kind 1 reads Value1 and Kind 2 reads Value2; the same
                    // inner matcher handles both.
                    if (typedCompound.WindowPartitionOrName.Kind == 1)
                    {
                        match_5 = WindowPartitionOrNamePropMatcher.Matcher.MatchCompound(typedCompound.WindowPartitionOrName.Value1);
                    }
                    else if (typedCompound.WindowPartitionOrName.Kind == 2)
                    {
                        match_5 = WindowPartitionOrNamePropMatcher.Matcher.MatchCompound(typedCompound.WindowPartitionOrName.Value2);
                    }
                    else
                    {
                        // The kinds agree but are neither 1 nor 2, so there is no value to test
                        // and the match fails.
                        match_5 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                }
                else
                {
                    match_5 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                // A failed result is returned as produced; a success is merged into res with
                // Combine.
                if (!match_5.Success)
                {
                    return match_5;
                }
                else
                {
                    res = res.Combine(match_5);
                }
                
                return res;
            }
            else
            {
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        /// <summary>
        /// Enumerates the bindings produced by the selected alternative. A Kind mismatch falls past
        /// the if and ends the iterator, and an unknown Kind takes the yield break below; both give
        /// an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraWindowNameOrPartition)
            {
                OraWindowNameOrPartition typedCompound = ((OraWindowNameOrPartition) compound);
                
                if (typedCompound.WindowPartitionOrName.Kind == this.WindowPartitionOrNamePropMatcher.Kind)
                {
                    if (typedCompound.WindowPartitionOrName.Kind == 1)
                    {
                        // currBs goes in as the starting bindings, so each result from the inner
                        // matcher already includes the caller's bindings.
                        foreach (var match_6 in WindowPartitionOrNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.WindowPartitionOrName.Value1, res, ctxt))
                        {
                            res = match_6;
                            // Each yield hands out one complete binding set; the caller may stop
                            // early, and the remaining alternatives are then never computed.
                            yield return res;
                        }
                    }
                    else if (typedCompound.WindowPartitionOrName.Kind == 2)
                    {
                        foreach (var match_6 in WindowPartitionOrNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.WindowPartitionOrName.Value2, res, ctxt))
                        {
                            res = match_6;
                            yield return res;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                }
            }
        }
        /// <summary>
        /// Writes "(OraWindowNameOrPartition _: ((@`_.WindowPartitionOrName` :…)))"; the
        /// ChoiceMatcher writes its own sub-pattern, including how the chosen alternative is shown.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraWindowNameOrPartition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.WindowPartitionOrName` :");
            this.WindowPartitionOrNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node with one required Integer and two optional properties, To and Integer2.
    /// </summary>
    public class OraArrayIntegerMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher;
        /// <summary>
        /// For an OptionMatcher, Specified says whether the pattern expects the property to be
        /// present; its Matcher is used only when both the pattern and the node have a value.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher Integer2PropMatcher;
        public OraArrayIntegerMatcher(Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ToPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher Integer2PropMatcher)
        {
            this.IntegerPropMatcher = IntegerPropMatcher;
            this.ToPropMatcher = ToPropMatcher;
            this.Integer2PropMatcher = Integer2PropMatcher;
        }
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraArrayInteger)
            {
                OraArrayInteger typedCompound = ((OraArrayInteger) compound);
                Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                // The required property is always tested first, and its failure ends the match
                // before the optional properties are looked at.
                Zenletia.Common.Tools.Matching.IMatchResult match_7 = this.IntegerPropMatcher.MatchCompound(typedCompound.Integer);
                if (!match_7.Success)
                {
                    return match_7;
                }
                else
                {
                    res = res.Combine(match_7);
                }
                
                Zenletia.Common.Tools.Matching.IMatchResult match_8;
                // The rule for optional properties has four cases: node value present and pattern
                // specified uses the inner matcher; both absent succeeds without adding bindings;
                // present in only one of them fails. For example, a node with a To value matched
                // against a pattern that leaves To unspecified fails here.
                if (typedCompound.To.HasValue && this.ToPropMatcher.Specified)
                {
                    // To is tested as an atom: the value is cast to Atom and passed to MatchAtom.
                    // Integer2 below is tested with MatchCompound.
                    match_8 = this.ToPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom) typedCompound.To.Value));
                }
                else if (!typedCompound.To.HasValue && !this.ToPropMatcher.Specified)
                {
                    match_8 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    match_8 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                if (!match_8.Success)
                {
                    return match_8;
                }
                else
                {
                    res = res.Combine(match_8);
                }
                
                Zenletia.Common.Tools.Matching.IMatchResult match_9;
                // The same four-case presence rule, applied to Integer2.
                if (typedCompound.Integer2.HasValue && this.Integer2PropMatcher.Specified)
                {
                    match_9 = this.Integer2PropMatcher.Matcher.MatchCompound(typedCompound.Integer2.Value);
                }
                else if (!typedCompound.Integer2.HasValue && !this.Integer2PropMatcher.Specified)
                {
                    match_9 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    match_9 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                if (!match_9.Success)
                {
                    return match_9;
                }
                else
                {
                    res = res.Combine(match_9);
                }
                
                // Reached only if all three property checks succeeded; res now holds the bindings
                // of all three, combined in order.
                return res;
            }
            else
            {
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        /// <summary>
        /// Nested loops give a depth-first search over combinations. Each Integer result becomes
        /// the starting bindings for To, and each To result the start for Integer2. For example,
        /// two Integer results, one To result each and three Integer2 results each yield up to six
        /// binding sets, in that order.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraArrayInteger)
            {
                OraArrayInteger typedCompound = ((OraArrayInteger) compound);
                
                foreach (var match_10 in this.IntegerPropMatcher.MultiMatchCompound(typedCompound.Integer, res, ctxt))
                {
                    res = match_10;
                    
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> match_11;
                    if (typedCompound.To.HasValue && this.ToPropMatcher.Specified)
                    {
                        // res is passed by value when the call is made, so later reassignments of
                        // res inside the inner loops do not change the starting bindings of this
                        // sequence. Sibling alternatives therefore all branch from the same parent
                        // binding.
                        match_11 = this.ToPropMatcher.Matcher.MultiMatchAtom(typedCompound.To.Value, res, ctxt);
                    }
                    else if (!typedCompound.To.HasValue && !this.ToPropMatcher.Specified)
                    {
                        // SingleElementSequence wraps the unchanged bindings, so the case where
                        // both are absent passes through the same loop once without adding
                        // anything.
                        match_11 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // The presence check does not depend on res, so if it fails it fails on
                        // the first outer iteration. Breaking out of the outer loop then ends the
                        // iterator before anything has been yielded.
                        break;
                    }
                    
                    foreach (var match_12 in match_11)
                    {
                        res = match_12;
                        
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> match_13;
                        if (typedCompound.Integer2.HasValue && this.Integer2PropMatcher.Specified)
                        {
                            match_13 = this.Integer2PropMatcher.Matcher.MultiMatchCompound(typedCompound.Integer2.Value, res, ctxt);
                        }
                        else if (!typedCompound.Integer2.HasValue && !this.Integer2PropMatcher.Specified)
                        {
                            // As for To, a single unchanged element lets the innermost loop run
                            // once when Integer2 is absent on both sides.
                            match_13 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // This yield break can only be reached before any yield has happened,
                            // because every yield passes this same binding-independent check. So a
                            // presence mismatch always gives an empty sequence.
                            yield break;
                        }
                        
                        foreach (var match_14 in match_13)
                        {
                            res = match_14;
                            // Only the innermost level yields, so every result has passed all
                            // three properties.
                            yield return res;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the three property clauses joined by "&amp;", in the same order as the checks:
        /// Integer, To, Integer2.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraArrayInteger _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Integer` :");
            this.IntegerPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.To` :");
            this.ToPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Integer2` :");
            this.Integer2PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node whose only property is a list of OraArrayInteger elements, handed as a
    /// whole to a sequence matcher.
    /// </summary>
    public class OraArrayIntegerSequenceMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraArrayInteger> IntegerListPropMatcher;
        public OraArrayIntegerSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.Ora.Sql.Ast.OraArrayInteger> IntegerListPropMatcher)
        {
            this.IntegerListPropMatcher = IntegerListPropMatcher;
        }
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraArrayIntegerSequence)
            {
                OraArrayIntegerSequence typedCompound = ((OraArrayIntegerSequence) compound);
                Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                // Sequence matching starts at index 0, the first element of IntegerList.
                Zenletia.Common.Tools.Matching.IMatchResult match_15 = this.IntegerListPropMatcher.Match(0, typedCompound.IntegerList);
                if (!match_15.Success)
                {
                    return match_15;
                }
                else
                {
                    res = res.Combine(match_15);
                }
                
                return res;
            }
            else
            {
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraArrayIntegerSequence)
            {
                OraArrayIntegerSequence typedCompound = ((OraArrayIntegerSequence) compound);
                
                // Each way the sequence matcher can fit the list, starting from the caller's
                // bindings, is passed on as one result.
                foreach (var match_16 in this.IntegerListPropMatcher.MultiMatch(0, typedCompound.IntegerList, res, ctxt))
                {
                    res = match_16;
                    yield return res;
                }
            }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraArrayIntegerSequence _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.IntegerList` :");
            // The sequence matcher writes its own sub-pattern for the list into the same builder.
            this.IntegerListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node with one required StepElement, which is tested as a compound.
    /// </summary>
    public class OraArrayStepMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher StepElementPropMatcher;
        public OraArrayStepMatcher(Zenletia.Common.Tools.Matching.IMatcher StepElementPropMatcher)
        {
            this.StepElementPropMatcher = StepElementPropMatcher;
        }
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraArrayStep)
            {
                OraArrayStep typedCompound = ((OraArrayStep) compound);
                Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                // The failure or success of StepElement alone decides the whole match after the
                // type check.
                Zenletia.Common.Tools.Matching.IMatchResult match_17 = this.StepElementPropMatcher.MatchCompound(typedCompound.StepElement);
                if (!match_17.Success)
                {
                    return match_17;
                }
                else
                {
                    res = res.Combine(match_17);
                }
                
                return res;
            }
            else
            {
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraArrayStep)
            {
                OraArrayStep typedCompound = ((OraArrayStep) compound);
                
                // Each binding set produced for StepElement, starting from currBs, is yielded as
                // it arrives.
                foreach (var match_18 in this.StepElementPropMatcher.MultiMatchCompound(typedCompound.StepElement, res, ctxt))
                {
                    res = match_18;
                    yield return res;
                }
            }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraArrayStep _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StepElement` :");
            this.StepElementPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node with no properties; only the type test on OraArrayStepPointer decides the
    /// result.
    /// </summary>
    public class OraArrayStepPointerMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraArrayStepPointer)
            {
                OraArrayStepPointer typedCompound = ((OraArrayStepPointer) compound);
                return new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        /// <summary>
        /// On a type match, currBs passes through once, unchanged; otherwise the sequence is empty.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraArrayStepPointer)
            {
                OraArrayStepPointer typedCompound = ((OraArrayStepPointer) compound);
                yield return res;
            }
            else
            {
                yield break;
            }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraArrayStepPointer _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node with no properties; only the type test on OraFalseBehavior decides the
    /// result.
    /// </summary>
    public class OraFalseBehaviorMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraFalseBehavior)
            {
                OraFalseBehavior typedCompound = ((OraFalseBehavior) compound);
                return new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        /// <summary>
        /// As in the other matchers without properties, the single yield leaves the incoming
        /// bindings untouched.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraFalseBehavior)
            {
                OraFalseBehavior typedCompound = ((OraFalseBehavior) compound);
                yield return res;
            }
            else
            {
                yield break;
            }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraFalseBehavior _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matcher for a node with a required ColumnName, optional DataType, Path and
    /// ColumnPathSpecification, and an OnEmptyError list, tested in that order.
    /// </summary>
    public class OraJsonExistsColumnMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher;
        private Zenletia.Common.Tools.Matching.OptionMatcher ColumnPathSpecificationPropMatcher;
        /// <summary>
        /// Sequence matcher over the SqlJsonTableBehavior elements of OnEmptyError.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlJsonTableBehavior> OnEmptyErrorPropMatcher;
        public OraJsonExistsColumnMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnPathSpecificationPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlJsonTableBehavior> OnEmptyErrorPropMatcher)
        {
            this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            this.DataTypePropMatcher = DataTypePropMatcher;
            this.PathPropMatcher = PathPropMatcher;
            this.ColumnPathSpecificationPropMatcher = ColumnPathSpecificationPropMatcher;
            this.OnEmptyErrorPropMatcher = OnEmptyErrorPropMatcher;
        }
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            
            if (compound is OraJsonExistsColumn)
            {
                OraJsonExistsColumn typedCompound = ((OraJsonExistsColumn) compound);
                Zenletia.Common.Tools.Matching.IMatchResult res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                // ColumnName is required and tested first, so a wrong name stops the match before
                // the optional checks run.
                Zenletia.Common.Tools.Matching.IMatchResult match_19 = this.ColumnNamePropMatcher.MatchCompound(typedCompound.ColumnName);
                if (!match_19.Success)
                {
                    return match_19;
                }
                else
                {
                    res = res.Combine(match_19);
                }
                
                Zenletia.Common.Tools.Matching.IMatchResult match_20;
                // DataType follows the four-case presence rule and is tested as a compound when
                // present on both sides.
                if (typedCompound.DataType.HasValue && this.DataTypePropMatcher.Specified)
                {
                    match_20 = this.DataTypePropMatcher.Matcher.MatchCompound(typedCompound.DataType.Value);
                }
                else if (!typedCompound.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                {
                    match_20 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    match_20 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                if (!match_20.Success)
                {
                    return match_20;
                }
                else
                {
                    res = res.Combine(match_20);
                }
                
                Zenletia.Common.Tools.Matching.IMatchResult match_21;
                if (typedCompound.Path.HasValue && this.PathPropMatcher.Specified)
                {
                    // Path is tested as an atom, cast to Atom as with To in
                    // OraArrayIntegerMatcher.
                    match_21 = this.PathPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom) typedCompound.Path.Value));
                }
                else if (!typedCompound.Path.HasValue && !this.PathPropMatcher.Specified)
                {
                    match_21 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    match_21 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                if (!match_21.Success)
                {
                    return match_21;
                }
                else
                {
                    res = res.Combine(match_21);
                }
                
                Zenletia.Common.Tools.Matching.IMatchResult match_22;
                // ColumnPathSpecification follows the same presence rule and is tested as a
                // compound.
                if (typedCompound.ColumnPathSpecification.HasValue && this.ColumnPathSpecificationPropMatcher.Specified)
                {
                    match_22 = this.ColumnPathSpecificationPropMatcher.Matcher.MatchCompound(typedCompound.ColumnPathSpecification.Value);
                }
                else if (!typedCompound.ColumnPathSpecification.HasValue && !this.ColumnPathSpecificationPropMatcher.Specified)
                {
                    match_22 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    match_22 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                if (!match_22.Success)
                {
                    return match_22;
                }
                else
                {
                    res = res.Combine(match_22);
                }
                
                // OnEmptyError is always passed to the sequence matcher from index 0, even when
                // the list is empty. Whether an empty list matches is left to that matcher.
                Zenletia.Common.Tools.Matching.IMatchResult match_23 = this.OnEmptyErrorPropMatcher.Match(0, typedCompound.OnEmptyError);
                if (!match_23.Success)
                {
                    return match_23;
                }
                else
                {
                    res = res.Combine(match_23);
                }
                
                // Holds the bindings of all five properties, combined in the order they were
                // checked.
                return res;
            }
            else
            {
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
        }
        /// <summary>
        /// Five nested loops search the properties depth-first in the same order as Match. Each
        /// level starts from the bindings of the level above, and a result is yielded only after
        /// OnEmptyError succeeds.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var res = currBs;
            
            if (compound is OraJsonExistsColumn)
            {
                OraJsonExistsColumn typedCompound = ((OraJsonExistsColumn) compound);
                
                foreach (var match_24 in this.ColumnNamePropMatcher.MultiMatchCompound(typedCompound.ColumnName, res, ctxt))
                {
                    res = match_24;
                    
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> match_25;
                    if (typedCompound.DataType.HasValue && this.DataTypePropMatcher.Specified)
                    {
                        match_25 = this.DataTypePropMatcher.Matcher.MultiMatchCompound(typedCompound.DataType.Value, res, ctxt);
                    }
                    else if (!typedCompound.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                    {
                        match_25 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // A presence mismatch on DataType is independent of bindings, so it
                        // triggers on the first outer pass and ends the sequence with no results.
                        break;
                    }
                    
                    foreach (var match_26 in match_25)
                    {
                        res = match_26;
                        
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> match_27;
                        if (typedCompound.Path.HasValue && this.PathPropMatcher.Specified)
                        {
                            match_27 = this.PathPropMatcher.Matcher.MultiMatchAtom(typedCompound.Path.Value, res, ctxt);
                        }
                        else if (!typedCompound.Path.HasValue && !this.PathPropMatcher.Specified)
                        {
                            match_27 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // As at the DataType check, this exit can only happen before any
                            // yield, since every yield passes this same check.
                            yield break;
                        }
                        
                        foreach (var match_28 in match_27)
                        {
                            res = match_28;
                            
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> match_29;
                            if (typedCompound.ColumnPathSpecification.HasValue && this.ColumnPathSpecificationPropMatcher.Specified)
                            {
                                match_29 = this.ColumnPathSpecificationPropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnPathSpecification.Value, res, ctxt);
                            }
                            else if (!typedCompound.ColumnPathSpecification.HasValue && !this.ColumnPathSpecificationPropMatcher.Specified)
                            {
                                match_29 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                // The ColumnPathSpecification mismatch likewise ends the whole
                                // iterator, not just the current branch.
                                yield break;
                            }
                            
                            foreach (var match_30 in match_29)
                            {
                                res = match_30;
                                
                                // The innermost level: each way the list matches, given the
                                // bindings collected so far, becomes one complete result.
                                foreach (var match_31 in this.OnEmptyErrorPropMatcher.MultiMatch(0, typedCompound.OnEmptyError, res, ctxt))
                                {
                                    res = match_31;
                                    yield return res;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes five property clauses joined by "&amp;", in the order ColumnName, DataType, Path,
        /// ColumnPathSpecification, OnEmptyError.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("OraJsonExistsColumn _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ColumnName` :");
            this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DataType` :");
            this.DataTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Path` :");
            this.PathPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ColumnPathSpecification` :");
            this.ColumnPathSpecificationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.OnEmptyError` :");
            this.OnEmptyErrorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class OraJsonObjectArrayMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Both properties are required and tested as plain matchers; the fields are set only by
        /// the constructor below.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher ObjectKeyPropMatcher;
        private Zenletia.Common.Tools.Matching.IMatcher ArrayStepPropMatcher;
        public OraJsonObjectArrayMatcher(Zenletia.Common.Tools.Matching.IMatcher ObjectKeyPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ArrayStepPropMatcher)
        {
            this.ObjectKeyPropMatcher = ObjectKeyPropMatcher;
            this.ArrayStepPropMatcher = ArrayStepPropMatcher;
        }
    }
}
}
