/*
 * Pattern matchers for several SQL syntax-tree node types, each nested in MatcherProcessor, first
 * check a node's runtime type and then test its properties one at a time against property matchers
 * held in fields. Match gives a single answer: it starts from a success result, folds in each
 * property result with Combine in declaration order, and returns the first failing property result
 * as it is. MultiMatchCompound lazily lists every way the properties can match, passing the result
 * of each property on to the next through nested loops that start from currBs and share ctxt.
 * Optional properties pass only when the node and the matcher agree on whether a value is present,
 * and choice properties only when their Kind numbers are equal. GenerateMatchinePattern writes the
 * same structure as text, one parenthesized "@`_.Name` :" term per property, joined by '&'.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
	using System.Diagnostics.CodeAnalysis; 
	public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
        public partial class OraUpdateTargetNameMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Checks the properties in the order NameTarget, PartitionOrDblink, AsCorrelationName,
            /// and stops at the first one that fails, so a later property matcher never runs once
            /// an earlier one has failed.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraUpdateTargetName' matching the following properties:
                // NameTarget: Match by matcher, BindingType: Output, Type: Default
                // PartitionOrDblink: Match by matcher, BindingType: Output, Type: Option
                // AsCorrelationName: Match by matcher, BindingType: Output, Type: Option
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                // A null compound or a node of any other type fails the pattern test, which sends
                // control to the Fail branch at the end without touching any property matcher.
                if (compound is global::Miberia.Ora.Sql.Ast.OraUpdateTargetName)
                {
                    global::Miberia.Ora.Sql.Ast.OraUpdateTargetName actual = (global::Miberia.Ora.Sql.Ast.OraUpdateTargetName)compound;
                    // The running result starts as a plain success, so a node whose properties all
                    // pass returns this seed folded with each property result.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // NameTarget is a required property, so it goes straight to its matcher with
                    // no presence check.
                    propResult = NameTargetPropMatcher.MatchCompound(actual.NameTarget);
                    // The failing property result is returned unchanged, not the shared Fail
                    // value, so the caller sees exactly what the property matcher reported.
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                    // Optional property, four cases: node has a value and matcher is specified, so
                    // the matcher decides; neither has one, so it passes; node has a value but
                    // matcher is unspecified (or the reverse), so it fails. For example, a target
                    // written with a correlation name checked against a matcher built without one
                    // fails at the AsCorrelationName step below.
                    if (actual.PartitionOrDblink.HasValue && PartitionOrDblinkPropMatcher.Specified)
                    {
                        propResult = PartitionOrDblinkPropMatcher.Matcher.MatchCompound(actual.PartitionOrDblink.Value);
                    }
                    else if (!actual.PartitionOrDblink.HasValue && !PartitionOrDblinkPropMatcher.Specified)
                    {         
                        // Absent on both sides counts as a match that adds nothing to the result.
                        propResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Presence disagrees between node and matcher, so this property fails even
                        // though no matcher ran.
                        propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!propResult.Success) { return propResult; }
                    // Only reached on success, so Combine only ever folds successful property
                    // results into the running result.
                    result = result.Combine(propResult);
                    // Same four-case presence rule as PartitionOrDblink, applied to the
                    // correlation name.
                    if (actual.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                    {
                        propResult = AsCorrelationNamePropMatcher.Matcher.MatchCompound(actual.AsCorrelationName.Value);
                    }
                    else if (!actual.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                    {         
                        propResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	// Type mismatch path; the shared Fail result is returned with no property
		        	// checks.
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// Lazy backtracking form of Match: nothing runs until the caller enumerates the
            /// sequence. Each yielded result builds on currBs plus the results of all three
            /// properties, and the count is the product of the alternatives per property. For
            /// example, 2 NameTarget results, each followed by 1 PartitionOrDblink and 1
            /// AsCorrelationName result, yield 2 results.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraUpdateTargetName' matching the following properties:
                // NameTarget: Match by matcher, BindingType: Output, Type: Default
                // PartitionOrDblink: Match by matcher, BindingType: Output, Type: Option
                // AsCorrelationName: Match by matcher, BindingType: Output, Type: Option
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                // A null compound or a node of another type yields an empty sequence rather than a
                // failure value.
                if (compound is global::Miberia.Ora.Sql.Ast.OraUpdateTargetName)
                {
                    global::Miberia.Ora.Sql.Ast.OraUpdateTargetName actual = (global::Miberia.Ora.Sql.Ast.OraUpdateTargetName)compound;
                    // Each alternative from the NameTarget matcher is tried in turn, and the later
                    // properties are matched starting from that alternative's result.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in NameTargetPropMatcher.MultiMatchCompound(actual.NameTarget, currResult, ctxt))
                    {
                        global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> match;
                        // currResult carries the result built so far into the next property
                        // matcher, so each nested level extends the result of the level above it.
                        currResult = propResult;
                        // Same presence rule as in Match, but here a matching case produces a
                        // sequence of alternatives and not a single result.
                        if (actual.PartitionOrDblink.HasValue && PartitionOrDblinkPropMatcher.Specified)
                        {
                            match = PartitionOrDblinkPropMatcher.Matcher.MultiMatchCompound(actual.PartitionOrDblink.Value, currResult, ctxt);
                        }
                        else if (!actual.PartitionOrDblink.HasValue && !PartitionOrDblinkPropMatcher.Specified)
                        {
                            // Both absent: the current result passes through unchanged as a
                            // one-element sequence, so the inner loop still runs exactly once.
                            match = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                        }
                        else
                        {
                            // Presence disagrees; leaving the outer loop ends the method, and
                            // because the mismatch does not depend on which NameTarget alternative
                            // is current, this happens on the first pass and nothing is yielded.
                            break;
                        }
                        // Each PartitionOrDblink alternative continues from the NameTarget
                        // alternative that produced it.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult2 in match)
                        {
                            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> match2;
                            currResult = propResult2;
                            if (actual.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                            {
                                match2 = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(actual.AsCorrelationName.Value, currResult, ctxt);
                            }
                            else if (!actual.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                            {
                                match2 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                            }
                            else
                            {
                                // Presence of AsCorrelationName disagrees; this ends the whole
                                // sequence at once, including any NameTarget alternatives not yet
                                // tried.
                                yield break;
                            }
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult3 in match2)
                            {
                                currResult = propResult3;
                                // Only results that got through all three properties reach the
                                // caller.
                                yield return currResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern text "(OraUpdateTargetName _: ((@`_.NameTarget`
            /// :A)&amp;(@`_.PartitionOrDblink` :B)&amp;(@`_.AsCorrelationName` :C)))", where A, B
            /// and C are the texts the property matchers append in turn.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraUpdateTargetName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameTarget` :");
                // The property matcher appends its own pattern in place, so the text nests as
                // deeply as the matchers do.
                NameTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' joins the property terms, the same conjunction that Match and
                // MultiMatchCompound apply.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionOrDblink` :");
                PartitionOrDblinkPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraUsageQueue nodes whose Queue and UsageName properties are both optional;
        /// Queue is an atom and UsageName a compound.
        /// </summary>
        public class OraUsageQueueMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Option wrappers: Specified says whether the pattern expects a value, and Matcher is
            /// used only when both the node and the pattern have one.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher QueuePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher UsageNamePropMatcher;

            /// <summary>
            /// Stores the two option matchers; Match and MultiMatchCompound read them on every
            /// call.
            /// </summary>
            public OraUsageQueueMatcher(
                global::Zenletia.Common.Tools.Matching.OptionMatcher QueuePropMatcher,
                global::Zenletia.Common.Tools.Matching.OptionMatcher UsageNamePropMatcher)
            {
                this.QueuePropMatcher = QueuePropMatcher;
                this.UsageNamePropMatcher = UsageNamePropMatcher;
            }

            /// <summary>
            /// Applies the option presence rule to Queue and then to UsageName, returning the first
            /// failing result.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraUsageQueue' matching the following properties:
                // Queue: Match by matcher, BindingType: Output, Type: Option
                // UsageName: Match by matcher, BindingType: Output, Type: Option
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraUsageQueue)
                {
                    global::Miberia.Ora.Sql.Ast.OraUsageQueue actual = (global::Miberia.Ora.Sql.Ast.OraUsageQueue)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // Queue present with a specified matcher delegates; both absent passes; any
                    // disagreement fails. For example, a node with no queue against a pattern that
                    // specifies one fails here, and UsageName is never checked.
                    if (actual.Queue.HasValue && QueuePropMatcher.Specified)
                    {
                        // Queue holds an atom, so it goes through MatchAtom rather than
                        // MatchCompound.
                        propResult = QueuePropMatcher.Matcher.MatchAtom(actual.Queue.Value);
                    }
                    else if (!actual.Queue.HasValue && !QueuePropMatcher.Specified)
                    {         
                        propResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                    // UsageName uses the same four-case presence rule, but its value is a
                    // compound.
                    if (actual.UsageName.HasValue && UsageNamePropMatcher.Specified)
                    {
                        propResult = UsageNamePropMatcher.Matcher.MatchCompound(actual.UsageName.Value);
                    }
                    else if (!actual.UsageName.HasValue && !UsageNamePropMatcher.Specified)
                    {         
                        propResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	// Any node that is not an OraUsageQueue, null included, fails without checking
		        	// a property.
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// Lists every combination of Queue and UsageName alternatives, each one built on the
            /// result the earlier property produced.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraUsageQueue' matching the following properties:
                // Queue: Match by matcher, BindingType: Output, Type: Option
                // UsageName: Match by matcher, BindingType: Output, Type: Option
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraUsageQueue)
                {
                    global::Miberia.Ora.Sql.Ast.OraUsageQueue actual = (global::Miberia.Ora.Sql.Ast.OraUsageQueue)compound;
                    global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> match;
                    // Queue is the outer level here, unlike matchers whose first property is
                    // required and goes straight into a loop.
                    if (actual.Queue.HasValue && QueuePropMatcher.Specified)
                    {
                        match = QueuePropMatcher.Matcher.MultiMatchAtom(actual.Queue.Value, currResult, ctxt);
                    }
                    else if (!actual.Queue.HasValue && !QueuePropMatcher.Specified)
                    {
                        // Both absent: the incoming result passes through once so that UsageName
                        // is still checked.
                        match = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // Queue presence disagrees, so the sequence ends before any UsageName
                        // work.
                        yield break;
                    }
                    // Each Queue alternative becomes the starting result for matching UsageName.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in match)
                    {
                        global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> match2;
                        currResult = propResult;
                        // The UsageName presence check does not depend on the Queue alternative,
                        // so a disagreement shows up on the first pass.
                        if (actual.UsageName.HasValue && UsageNamePropMatcher.Specified)
                        {
                            match2 = UsageNamePropMatcher.Matcher.MultiMatchCompound(actual.UsageName.Value, currResult, ctxt);
                        }
                        else if (!actual.UsageName.HasValue && !UsageNamePropMatcher.Specified)
                        {
                            match2 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                        }
                        else
                        {
                            // Leaving the loop ends the method, so a UsageName disagreement yields
                            // nothing at all.
                            break;
                        }
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult2 in match2)
                        {
                            currResult = propResult2;
                            // Each yielded result covers both properties.
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraUsageQueue _: ((@`_.Queue` :Q)&amp;(@`_.UsageName` :U)))", where Q and U
            /// are appended by the option matchers themselves.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraUsageQueue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Queue` :");
                QueuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsageName` :");
                UsageNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraValuesPassword nodes by handing their single compound Value property to one
        /// matcher.
        /// </summary>
        public class OraValuesPasswordMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The one matcher that decides whether Value matches; there is no presence check
            /// around it.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

            public OraValuesPasswordMatcher(
                global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// With one property, the result is the success seed folded with Value's result, or
            /// Value's failure returned unchanged.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraValuesPassword' matching the following properties:
                // Value: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraValuesPassword)
                {
                    global::Miberia.Ora.Sql.Ast.OraValuesPassword actual = (global::Miberia.Ora.Sql.Ast.OraValuesPassword)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // Value is a compound, so MatchCompound is used.
                    propResult = ValuePropMatcher.MatchCompound(actual.Value);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// The yielded sequence is exactly the Value matcher's alternatives, each built on
            /// currBs, and it is empty for any other node type.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraValuesPassword' matching the following properties:
                // Value: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraValuesPassword)
                {
                    global::Miberia.Ora.Sql.Ast.OraValuesPassword actual = (global::Miberia.Ora.Sql.Ast.OraValuesPassword)compound;
                    // Each alternative is passed straight on; there are no further properties to
                    // nest.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in ValuePropMatcher.MultiMatchCompound(actual.Value, currResult, ctxt))
                    {
                        currResult = propResult;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraValuesPassword _: ((@`_.Value` :V)))" with V from the Value matcher; the
            /// opening and closing parentheses balance three to three.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraValuesPassword _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraVersionsClause nodes: a required atom Keyword, then StartValue and EndValue,
        /// each of which holds either an atom or a compound chosen by a Kind number.
        /// </summary>
        public class OraVersionsClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            /// <summary>
            /// A choice matcher: its Kind must equal the node's Kind, and its Matcher then handles
            /// whichever value that Kind selects.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher StartValuePropMatcher;
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher EndValuePropMatcher;

            /// <summary>
            /// Stores the three property matchers in the order the match methods check them.
            /// </summary>
            public OraVersionsClauseMatcher(
                global::Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher,
                global::Zenletia.Common.Tools.Matching.ChoiceMatcher StartValuePropMatcher,
                global::Zenletia.Common.Tools.Matching.ChoiceMatcher EndValuePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.StartValuePropMatcher = StartValuePropMatcher;
                this.EndValuePropMatcher = EndValuePropMatcher;
            }

            /// <summary>
            /// Keyword first, then StartValue, then EndValue; a choice property passes only when
            /// the node's Kind and the matcher's Kind agree and are 1 or 2.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraVersionsClause' matching the following properties:
                // Keyword: Match by matcher, BindingType: Output, Type: Default
                // StartValue: Match by matcher, BindingType: Output, Type: Choice
                // EndValue: Match by matcher, BindingType: Output, Type: Choice
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraVersionsClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraVersionsClause actual = (global::Miberia.Ora.Sql.Ast.OraVersionsClause)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // Keyword is an atom and is required.
                    propResult = KeywordPropMatcher.MatchAtom(actual.Keyword);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                    // Kinds must agree before any value is looked at. For example, a node whose
                    // StartValue has Kind 2 against a matcher of Kind 1 fails here without calling
                    // the matcher.
                    if (actual.StartValue.Kind == StartValuePropMatcher.Kind)
                    {
                        // Kind 1 selects Value1, which is checked as an atom.
                        if (actual.StartValue.Kind == 1)
                        {
                            propResult = StartValuePropMatcher.Matcher.MatchAtom(actual.StartValue.Value1);
                        }
                        else if (actual.StartValue.Kind == 2)
                        {
                            // Kind 2 selects Value2, which is checked as a compound.
                            propResult = StartValuePropMatcher.Matcher.MatchCompound(actual.StartValue.Value2);
                        }
                        else
                        {
                            // Equal Kinds other than 1 or 2 have no value to match, so the
                            // property fails.
                            propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // Kind mismatch between the node and the matcher.
                        propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                    // EndValue follows the same Kind rules as StartValue and is reached only if
                    // StartValue succeeded.
                    if (actual.EndValue.Kind == EndValuePropMatcher.Kind)
                    {
                        if (actual.EndValue.Kind == 1)
                        {
                            propResult = EndValuePropMatcher.Matcher.MatchAtom(actual.EndValue.Value1);
                        }
                        else if (actual.EndValue.Kind == 2)
                        {
                            propResult = EndValuePropMatcher.Matcher.MatchCompound(actual.EndValue.Value2);
                        }
                        else
                        {
                            propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        propResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// Nests the Keyword, StartValue and EndValue alternatives, so each yielded result
            /// carries all three properties built on currBs.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraVersionsClause' matching the following properties:
                // Keyword: Match by matcher, BindingType: Output, Type: Default
                // StartValue: Match by matcher, BindingType: Output, Type: Choice
                // EndValue: Match by matcher, BindingType: Output, Type: Choice
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraVersionsClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraVersionsClause actual = (global::Miberia.Ora.Sql.Ast.OraVersionsClause)compound;
                    // Keyword alternatives form the outer loop; StartValue is matched from each
                    // one.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in KeywordPropMatcher.MultiMatchAtom(actual.Keyword, currResult, ctxt))
                    {
                        global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> match;
                        currResult = propResult;
                        // The Kind tests mirror Match; the matching branch produces an alternative
                        // sequence instead of a single result.
                        if (actual.StartValue.Kind == StartValuePropMatcher.Kind)
                        {
                            if (actual.StartValue.Kind == 1)
                            {
                                match = StartValuePropMatcher.Matcher.MultiMatchAtom(actual.StartValue.Value1, currResult, ctxt);
                            }
                            else if (actual.StartValue.Kind == 2)
                            {
                                match = StartValuePropMatcher.Matcher.MultiMatchCompound(actual.StartValue.Value2, currResult, ctxt);
                            }
                            else
                            {
                                // Equal Kinds outside 1 and 2: leaving the loop ends the method
                                // and nothing is yielded.
                                break;
                            }
                        }
                        else
                        {
                            // Kind mismatch also ends the method through the loop exit, with no
                            // results.
                            break;
                        }
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult2 in match)
                        {
                            global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> match2;
                            currResult = propResult2;
                            // The EndValue Kind check is repeated for each StartValue alternative,
                            // but its outcome is the same every time.
                            if (actual.EndValue.Kind == EndValuePropMatcher.Kind)
                            {
                                if (actual.EndValue.Kind == 1)
                                {
                                    match2 = EndValuePropMatcher.Matcher.MultiMatchAtom(actual.EndValue.Value1, currResult, ctxt);
                                }
                                else if (actual.EndValue.Kind == 2)
                                {
                                    match2 = EndValuePropMatcher.Matcher.MultiMatchCompound(actual.EndValue.Value2, currResult, ctxt);
                                }
                                else
                                {
                                    // Equal but unsupported EndValue Kind ends the whole sequence
                                    // at once.
                                    yield break;
                                }
                            }
                            else
                            {
                                // EndValue Kind mismatch ends the whole sequence.
                                yield break;
                            }
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult3 in match2)
                            {
                                currResult = propResult3;
                                yield return currResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraVersionsClause _: ((@`_.Keyword` :K)&amp;(@`_.StartValue`
            /// :S)&amp;(@`_.EndValue` :E)))", the choice matchers appending their own parts.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraVersionsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartValue` :");
                StartValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndValue` :");
                EndValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraWait nodes by their single atom property Integer.
        /// </summary>
        public class OraWaitMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher;

            public OraWaitMatcher(
                global::Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }

            /// <summary>
            /// Folds Integer's result into the success seed, or returns its failure as it is; any
            /// other node type gives Fail.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraWait' matching the following properties:
                // Integer: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraWait)
                {
                    global::Miberia.Ora.Sql.Ast.OraWait actual = (global::Miberia.Ora.Sql.Ast.OraWait)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // Integer is an atom, so MatchAtom is used rather than MatchCompound.
                    propResult = IntegerPropMatcher.MatchAtom(actual.Integer);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// Yields each alternative from the Integer matcher, built on currBs; any other node
            /// type yields nothing.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraWait' matching the following properties:
                // Integer: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraWait)
                {
                    global::Miberia.Ora.Sql.Ast.OraWait actual = (global::Miberia.Ora.Sql.Ast.OraWait)compound;
                    // MultiMatchAtom receives the running result and the shared context, the same
                    // way compound properties do.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in IntegerPropMatcher.MultiMatchAtom(actual.Integer, currResult, ctxt))
                    {
                        currResult = propResult;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraWait _: ((@`_.Integer` :N)))" with N from the Integer matcher.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraWait _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraAddCalcsClause nodes whose CalcMeasClause property is checked by a sequence
        /// matcher instead of a single-value matcher.
        /// </summary>
        public class OraAddCalcsClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over OraCalcMeasClause elements; Match and MultiMatch both call it
            /// with 0 as the leading argument.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<OraCalcMeasClause> CalcMeasClausePropMatcher;

            public OraAddCalcsClauseMatcher(
                global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.Ora.Sql.Ast.OraCalcMeasClause> CalcMeasClausePropMatcher)
            {
                this.CalcMeasClausePropMatcher = CalcMeasClausePropMatcher;
            }

            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraAddCalcsClause' matching the following properties:
                // CalcMeasClause: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraAddCalcsClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraAddCalcsClause actual = (global::Miberia.Ora.Sql.Ast.OraAddCalcsClause)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // The whole CalcMeasClause collection goes to the sequence matcher in one
                    // call; its result decides the match.
                    propResult = CalcMeasClausePropMatcher.Match(0, actual.CalcMeasClause);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// Yields the sequence matcher's alternatives for CalcMeasClause, each built on currBs.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraAddCalcsClause' matching the following properties:
                // CalcMeasClause: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraAddCalcsClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraAddCalcsClause actual = (global::Miberia.Ora.Sql.Ast.OraAddCalcsClause)compound;
                    // The same 0 argument as in Match keeps both match paths starting from the
                    // same point.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in CalcMeasClausePropMatcher.MultiMatch(0, actual.CalcMeasClause, currResult, ctxt))
                    {
                        currResult = propResult;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraAddCalcsClause _: ((@`_.CalcMeasClause` :L)))" with L from the sequence
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAddCalcsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CalcMeasClause` :");
                // The sequence matcher appends the pattern for the element list.
                CalcMeasClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraCalcMeasClause nodes by two required compound properties, MeasName and Expr.
        /// </summary>
        public class OraCalcMeasClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher MeasNamePropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public OraCalcMeasClauseMatcher(
                global::Zenletia.Common.Tools.Matching.IMatcher MeasNamePropMatcher,
                global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.MeasNamePropMatcher = MeasNamePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// MeasName is checked before Expr; if MeasName fails, Expr is never matched.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraCalcMeasClause' matching the following properties:
                // MeasName: Match by matcher, BindingType: Output, Type: Default
                // Expr: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraCalcMeasClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraCalcMeasClause actual = (global::Miberia.Ora.Sql.Ast.OraCalcMeasClause)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // MeasName failure returns at once with that failing result.
                    propResult = MeasNamePropMatcher.MatchCompound(actual.MeasName);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                    // Expr is matched only after MeasName succeeded, and its result is folded in
                    // last.
                    propResult = ExprPropMatcher.MatchCompound(actual.Expr);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// Nested loops: every MeasName alternative is combined with every Expr alternative
            /// that follows from it. For example, 2 MeasName results with 3 Expr results each yield
            /// 6 results.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraCalcMeasClause' matching the following properties:
                // MeasName: Match by matcher, BindingType: Output, Type: Default
                // Expr: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraCalcMeasClause)
                {
                    global::Miberia.Ora.Sql.Ast.OraCalcMeasClause actual = (global::Miberia.Ora.Sql.Ast.OraCalcMeasClause)compound;
                    // MeasName alternatives form the outer loop.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in MeasNamePropMatcher.MultiMatchCompound(actual.MeasName, currResult, ctxt))
                    {
                        currResult = propResult;
                        // Expr is matched starting from the current MeasName result, so what Expr
                        // yields builds on MeasName's result.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult2 in ExprPropMatcher.MultiMatchCompound(actual.Expr, currResult, ctxt))
                        {
                            currResult = propResult2;
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraCalcMeasClause _: ((@`_.MeasName` :M)&amp;(@`_.Expr` :X)))" with M and X
            /// from the property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCalcMeasClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MeasName` :");
                MeasNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraFilterClauseHierAlias nodes by two required compound properties, HierAlias
        /// and Predicate.
        /// </summary>
        public class OraFilterClauseHierAliasMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher HierAliasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher PredicatePropMatcher;

            public OraFilterClauseHierAliasMatcher(
                global::Zenletia.Common.Tools.Matching.IMatcher HierAliasPropMatcher,
                global::Zenletia.Common.Tools.Matching.IMatcher PredicatePropMatcher)
            {
                this.HierAliasPropMatcher = HierAliasPropMatcher;
                this.PredicatePropMatcher = PredicatePropMatcher;
            }

            /// <summary>
            /// HierAlias is checked before Predicate, and the first failing result is returned
            /// unchanged.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                // This matcher will match any compound of type 'OraFilterClauseHierAlias' matching the following properties:
                // HierAlias: Match by matcher, BindingType: Output, Type: Default
                // Predicate: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is global::Miberia.Ora.Sql.Ast.OraFilterClauseHierAlias)
                {
                    global::Miberia.Ora.Sql.Ast.OraFilterClauseHierAlias actual = (global::Miberia.Ora.Sql.Ast.OraFilterClauseHierAlias)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult propResult;
                    // A HierAlias failure stops the match before Predicate is looked at.
                    propResult = HierAliasPropMatcher.MatchCompound(actual.HierAlias);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                    // Predicate is checked only after HierAlias succeeded.
                    propResult = PredicatePropMatcher.MatchCompound(actual.Predicate);
                    if (!propResult.Success) { return propResult; }
                    result = result.Combine(propResult);
                }
        		else
	        	{
		        	result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
        		}
	        	return result;
            }
            
            /// <summary>
            /// Every HierAlias alternative is paired with every Predicate alternative matched from
            /// it, each built on currBs.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // This matcher will match any compound of type 'OraFilterClauseHierAlias' matching the following properties:
                // HierAlias: Match by matcher, BindingType: Output, Type: Default
                // Predicate: Match by matcher, BindingType: Output, Type: Default
                global::Zenletia.Common.Tools.Matching.IMatchResult currResult = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraFilterClauseHierAlias)
                {
                    global::Miberia.Ora.Sql.Ast.OraFilterClauseHierAlias actual = (global::Miberia.Ora.Sql.Ast.OraFilterClauseHierAlias)compound;
                    // HierAlias alternatives form the outer loop; an empty HierAlias sequence
                    // yields nothing.
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult in HierAliasPropMatcher.MultiMatchCompound(actual.HierAlias, currResult, ctxt))
                    {
                        currResult = propResult;
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult propResult2 in PredicatePropMatcher.MultiMatchCompound(actual.Predicate, currResult, ctxt))
                        {
                            currResult = propResult2;
                            // Results come out lazily, one pair at a time, as the caller
                            // enumerates.
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraFilterClauseHierAlias _: ((@`_.HierAlias` :H)&amp;(@`_.Predicate` :P)))"
            /// with H and P from the property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraFilterClauseHierAlias _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HierAlias` :");
                HierAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Predicate` :");
                PredicatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
