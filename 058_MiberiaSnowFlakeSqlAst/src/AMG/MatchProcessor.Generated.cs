/*
 * Nested matcher classes test whether a syntax-tree node has one exact Snowflake node type and
 * whether each of its properties satisfies a property matcher given at construction. Match does a
 * single check: it tests the type, then the properties in declaration order, stops at the first
 * failing result and folds the successes into one result with Combine. MultiMatchCompound instead
 * enumerates every way of matching, passing the binding state from property to property through
 * nested loops so that each yielded result carries bindings from all properties. Optional
 * properties use an OptionMatcher and succeed only when the value's presence agrees with whether
 * the pattern was specified. GenerateMatchinePattern writes a text pattern: the type name, then
 * each property as "@`_.Prop` :" plus its matcher's own pattern, joined with "&".
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using static Zenletia.Common.Tools.Matching.MatchResult;
    
	/// <summary>
    /// Partial class with automatically generated Match methods ("Non virtual" pattern matchers).
    /// </summary>
    /// <remarks>
    /// Property matchers are generated according the following rules:
    ///  - If property is not optional, then pattern is also not optional.
    ///  - If property is optional, then pattern includes an optional matcher.
    ///  - If property is a list (seq), then a list matcher is used
    /// </remarks>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfConditionalMultiTableInsertValues" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public partial class SfConditionalMultiTableInsertValuesMatcher : BaseTypeMatcher
        {
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Opens the parenthesis around the whole clause; the last Append closes it, so the
                // type name and its property conjunction come out as one group.
                builder.Append("(");
                
                // The type name followed by "_" names the node, and every property reference below
                // is written relative to that "_".
                builder.Append("SfConditionalMultiTableInsertValues _");
                // Opens the property conjunction, which is closed by the second-to-last Append.
                // With conditions pattern C and else pattern E, the full output is
                // "(SfConditionalMultiTableInsertValues _: ((@`_.ConditionsStatement`
                // :C)&(@`_.ElseStatement` :E)))".
                builder.Append(": (");
                
				builder.Append("(");
				builder.Append("@`_.ConditionsStatement` :");
                // The property matcher appends its own pattern to the same builder, so nested
                // matchers write their text in place without building intermediate strings.
                ConditionsStatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				// "&" joins the property clauses, so the node matches only if both properties
				// match.
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.ElseStatement` :");
                ElseStatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfCopyFilesInto" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public class SfCopyFilesIntoMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's Destination property, which is required, so this matcher is
            /// always consulted after the type check passes.
            /// </summary>
            private IMatcher DestinationPropMatcher;
            /// <summary>
            /// Applied to Source, checked only after Destination has succeeded in Match, and nested
            /// inside Destination's results in MultiMatchCompound.
            /// </summary>
            private IMatcher SourcePropMatcher;
            
            /// <summary>
            /// Parameter names repeat the field names, so the "this." qualifier is what directs
            /// each assignment to the field and not back to the parameter.
            /// </summary>
            public SfCopyFilesIntoMatcher(IMatcher DestinationPropMatcher, IMatcher SourcePropMatcher)
            {
                this.DestinationPropMatcher = DestinationPropMatcher;
                this.SourcePropMatcher = SourcePropMatcher;
            }
            
            /// <inheritdoc />
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // A node of any other type fails at once, before any property matcher runs.
                if (!(compound is SfCopyFilesInto)) return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                IMatchResult result;
                var typedCompound = (SfCopyFilesInto)compound;
				
                // Starts from an empty success so that combining the first property result gives
                // that result's content unchanged.
                var mFinal = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // MatchCompound is used because Destination is a node and not an atom; atom-valued
                // properties in the matchers below use MatchAtom instead.
                result = DestinationPropMatcher.MatchCompound(typedCompound.Destination);
                // Returns the property's own failing result rather than the generic Fail, so the
                // caller sees whatever that property matcher reported.
                if (!result.Success) return result;
                // Combine merges what each successful property matched into one accumulated
                // result; the order of calls follows the property order.
                mFinal = mFinal.Combine(result);
                result = SourcePropMatcher.MatchCompound(typedCompound.Source);
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                
                return mFinal;
            }
						
            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // outBs holds the bindings gathered so far; each nested loop overwrites it with
                // the result from the level it belongs to.
                var outBs = currBs;
                // The method is an iterator, so this type check runs only when enumeration starts,
                // and a wrong type yields an empty sequence instead of a failure value.
                if (!(compound is SfCopyFilesInto)) yield break;
				
                var typedCompound = (SfCopyFilesInto)compound;
                // Each binding that Destination can produce seeds a separate search of Source; if
                // Destination yields two results and Source one for each, then two results come
                // out.
                foreach (var step0_outBs in DestinationPropMatcher.MultiMatchCompound(typedCompound.Destination, outBs, ctxt))
                {
                    // The inner enumerable is created after this assignment, so Source is matched
                    // against the bindings from this particular Destination result.
                    outBs = step0_outBs;
                    foreach (var step1_outBs in SourcePropMatcher.MultiMatchCompound(typedCompound.Source, outBs, ctxt))
                    {
                        outBs = step1_outBs;
						
                        // A result is yielded only at the innermost level, so every result has
                        // passed both property matchers in sequence.
                        yield return outBs;
                    }
                }
            }
						
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The same pattern layout is used for every matcher in this class. Here, with
                // destination pattern D and source pattern S, the output is "(SfCopyFilesInto _:
                // ((@`_.Destination` :D)&(@`_.Source` :S)))".
                builder.Append("(");
                
                builder.Append("SfCopyFilesInto _");
                builder.Append(": (");
                
				builder.Append("(");
				builder.Append("@`_.Destination` :");
                DestinationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Source` :");
                SourcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfDelete" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public class SfDeleteMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the required From property; the other three properties are optional and
            /// so are wrapped in OptionMatcher.
            /// </summary>
            private IMatcher FromPropMatcher;
            /// <summary>
            /// OptionMatcher carries a Specified flag and an inner Matcher; the inner matcher is
            /// used only when Specified is true and the node has a value.
            /// </summary>
            private OptionMatcher SfUsingPropMatcher;
            private OptionMatcher WherePropMatcher;
            private OptionMatcher UsingPropMatcher;
            
            /// <summary>
            /// Argument order follows the property order that Match, MultiMatchCompound and the
            /// pattern text all use: From, SfUsing, Where, Using.
            /// </summary>
            public SfDeleteMatcher(IMatcher FromPropMatcher, OptionMatcher SfUsingPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher)
            {
                this.FromPropMatcher = FromPropMatcher;
                this.SfUsingPropMatcher = SfUsingPropMatcher;
                this.WherePropMatcher = WherePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }
            
            /// <inheritdoc />
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Rejects every node that is not an SfDelete before any property is read.
                if (!(compound is SfDelete)) return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                IMatchResult result;
                var typedCompound = (SfDelete)compound;
				
                // Four properties are checked in order; the first failure ends the method, so
                // later matchers do not run.
                var mFinal = new Zenletia.Common.Tools.Matching.MatchResult(true);
                result = FromPropMatcher.MatchCompound(typedCompound.From);
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                // Three cases apply to an optional property. Value present and pattern specified:
                // the inner matcher decides. Both absent: success with nothing bound. Any
                // mismatch: failure. So an unspecified SfUsing pattern is not a wildcard; it
                // rejects a delete that does have that clause.
                if (typedCompound.SfUsing.HasValue && SfUsingPropMatcher.Specified)
                    result = SfUsingPropMatcher.Matcher.MatchCompound(typedCompound.SfUsing.Value);
                else if (!typedCompound.SfUsing.HasValue && !SfUsingPropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // Stops at the SfUsing result before Where is examined, keeping the same
                // short-circuit as for From.
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                // Where follows the same presence rule, so a pattern that leaves Where unspecified
                // matches only deletes without a Where value.
                if (typedCompound.Where.HasValue && WherePropMatcher.Specified)
                    result = WherePropMatcher.Matcher.MatchCompound(typedCompound.Where.Value);
                else if (!typedCompound.Where.HasValue && !WherePropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // On success the Where contribution is added to the accumulated result; on failure
                // that result is dropped and the failing result returned.
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                // Using is handled exactly like SfUsing and Where; the two using properties are
                // separate properties of the node and are matched independently.
                if (typedCompound.Using.HasValue && UsingPropMatcher.Specified)
                    result = UsingPropMatcher.Matcher.MatchCompound(typedCompound.Using.Value);
                else if (!typedCompound.Using.HasValue && !UsingPropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                
                // Reached only when all four property checks succeeded, so the returned result
                // holds every combined contribution.
                return mFinal;
            }
						
            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The bindings are passed down through four nesting levels, one for each property,
                // in the same order Match uses.
                var outBs = currBs;
                if (!(compound is SfDelete)) yield break;
				
                var typedCompound = (SfDelete)compound;
                // From may produce several bindings, and each one starts its own search through
                // the three optional properties below.
                foreach (var step0_outBs in FromPropMatcher.MultiMatchCompound(typedCompound.From, outBs, ctxt))
                {
                    outBs = step0_outBs;
                    // Declared here because which sequence to enumerate depends on the presence
                    // case chosen just below.
                    IEnumerable<IMatchResult> step1_outBs;
                    // When both SfUsing and its pattern are absent, SingleElementSequence wraps
                    // the current bindings so the loop below runs once with them unchanged. A
                    // presence mismatch ends the whole enumeration; because the check does not
                    // depend on bindings, it fails on the first From result, before anything is
                    // yielded.
                    if (typedCompound.SfUsing.HasValue && SfUsingPropMatcher.Specified)
                        step1_outBs = SfUsingPropMatcher.Matcher.MultiMatchCompound(typedCompound.SfUsing.Value, outBs, ctxt);
                    else if (!typedCompound.SfUsing.HasValue && !SfUsingPropMatcher.Specified)
                        step1_outBs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(outBs);
                    else 
                        yield break;
                    // Each SfUsing alternative leads into the Where level with its own bindings.
                    foreach (var step1_outBs_ in step1_outBs)
                    {
                        outBs = step1_outBs_;
                        IEnumerable<IMatchResult> step2_outBs;
                        // Same three-way choice for Where, made again for every binding that
                        // reaches this level.
                        if (typedCompound.Where.HasValue && WherePropMatcher.Specified)
                            step2_outBs = WherePropMatcher.Matcher.MultiMatchCompound(typedCompound.Where.Value, outBs, ctxt);
                        else if (!typedCompound.Where.HasValue && !WherePropMatcher.Specified)
                            step2_outBs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(outBs);
                        else 
                            yield break;
                        foreach (var step2_outBs_ in step2_outBs)
                        {
                            outBs = step2_outBs_;
                            IEnumerable<IMatchResult> step3_outBs;
                            // Same presence test for Using; when it passes, the innermost loop
                            // below is where results are finally yielded.
                            if (typedCompound.Using.HasValue && UsingPropMatcher.Specified)
                                step3_outBs = UsingPropMatcher.Matcher.MultiMatchCompound(typedCompound.Using.Value, outBs, ctxt);
                            else if (!typedCompound.Using.HasValue && !UsingPropMatcher.Specified)
                                step3_outBs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(outBs);
                            else 
                                yield break;
                            foreach (var step3_outBs_ in step3_outBs)
                            {
                                outBs = step3_outBs_;
						
                                // Each yielded result has passed From and all three optional
                                // checks along one path of alternatives.
                                yield return outBs;
                            }
                        }
                    }
                }
            }
						
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Optional properties write whatever pattern the OptionMatcher produces after
                // their "@`_.Prop` :" prefix, so specified and unspecified options both appear in
                // the text.
                builder.Append("(");
                
                builder.Append("SfDelete _");
                builder.Append(": (");
                
				builder.Append("(");
				builder.Append("@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				// Four property clauses need three "&" joiners, one between each adjacent pair.
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.SfUsing` :");
                SfUsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Where` :");
                WherePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfGetPathSegment" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public class SfGetPathSegmentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name is an atom and is required, so Match and MultiMatchCompound use the atom entry
            /// points of this matcher.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Dot and Extension are optional atoms; their presence must agree with the Specified
            /// flag of the pattern.
            /// </summary>
            private OptionMatcher DotPropMatcher;
            private OptionMatcher ExtensionPropMatcher;
            
            /// <summary>
            /// The constructor only stores the three matchers, and the order Name, Dot, Extension
            /// is the order of evaluation.
            /// </summary>
            public SfGetPathSegmentMatcher(IMatcher NamePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher ExtensionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DotPropMatcher = DotPropMatcher;
                this.ExtensionPropMatcher = ExtensionPropMatcher;
            }
            
            /// <inheritdoc />
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Type guard; a different node type fails without reading Name.
                if (!(compound is SfGetPathSegment)) return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                IMatchResult result;
                var typedCompound = (SfGetPathSegment)compound;
				
                var mFinal = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // MatchAtom instead of MatchCompound, because Name holds an atom value and not a
                // child node.
                result = NamePropMatcher.MatchAtom(typedCompound.Name);
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                // For example, a segment with a Dot value matched against a pattern whose Dot is
                // unspecified falls into the last case and fails, even if Name matched.
                if (typedCompound.Dot.HasValue && DotPropMatcher.Specified)
                    result = DotPropMatcher.Matcher.MatchAtom(typedCompound.Dot.Value);
                else if (!typedCompound.Dot.HasValue && !DotPropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // Failure here returns before Extension is checked.
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                // Extension uses the same presence rule; a segment without an Extension needs an
                // unspecified Extension pattern to succeed.
                if (typedCompound.Extension.HasValue && ExtensionPropMatcher.Specified)
                    result = ExtensionPropMatcher.Matcher.MatchAtom(typedCompound.Extension.Value);
                else if (!typedCompound.Extension.HasValue && !ExtensionPropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                
                return mFinal;
            }
						
            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Bindings flow from Name into Dot and then into Extension.
                var outBs = currBs;
                if (!(compound is SfGetPathSegment)) yield break;
				
                var typedCompound = (SfGetPathSegment)compound;
                // MultiMatchAtom may yield several bindings for the Name atom, and each one
                // continues separately through Dot and Extension.
                foreach (var step0_outBs in NamePropMatcher.MultiMatchAtom(typedCompound.Name, outBs, ctxt))
                {
                    outBs = step0_outBs;
                    IEnumerable<IMatchResult> step1_outBs;
                    // A presence mismatch on Dot stops the whole iterator; when both are absent,
                    // the current bindings pass through unchanged as a one-element sequence.
                    if (typedCompound.Dot.HasValue && DotPropMatcher.Specified)
                        step1_outBs = DotPropMatcher.Matcher.MultiMatchAtom(typedCompound.Dot.Value, outBs, ctxt);
                    else if (!typedCompound.Dot.HasValue && !DotPropMatcher.Specified)
                        step1_outBs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(outBs);
                    else 
                        yield break;
                    // One iteration per Dot alternative; a single pass-through element gives
                    // exactly one iteration.
                    foreach (var step1_outBs_ in step1_outBs)
                    {
                        outBs = step1_outBs_;
                        IEnumerable<IMatchResult> step2_outBs;
                        // Extension is decided per binding that survived Dot, using the same three
                        // cases.
                        if (typedCompound.Extension.HasValue && ExtensionPropMatcher.Specified)
                            step2_outBs = ExtensionPropMatcher.Matcher.MultiMatchAtom(typedCompound.Extension.Value, outBs, ctxt);
                        else if (!typedCompound.Extension.HasValue && !ExtensionPropMatcher.Specified)
                            step2_outBs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(outBs);
                        else 
                            yield break;
                        foreach (var step2_outBs_ in step2_outBs)
                        {
                            outBs = step2_outBs_;
						
                            // Yields only after all three levels succeed along this path.
                            yield return outBs;
                        }
                    }
                }
            }
						
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Output layout: "(SfGetPathSegment _: ((@`_.Name` :N)&(@`_.Dot`
                // :D)&(@`_.Extension` :E)))", where N, D and E are the property matchers' own
                // patterns.
                builder.Append("(");
                
                builder.Append("SfGetPathSegment _");
                builder.Append(": (");
                
				builder.Append("(");
				builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Dot` :");
                DotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.Extension` :");
                ExtensionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfInsertMultiTableStatementBody" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public class SfInsertMultiTableStatementBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The only property matcher, applied to the required MultiTableInsertValues child
            /// node.
            /// </summary>
            private IMatcher MultiTableInsertValuesPropMatcher;
            
            /// <summary>
            /// Stores the single property matcher; nothing else is configured for this node type.
            /// </summary>
            public SfInsertMultiTableStatementBodyMatcher(IMatcher MultiTableInsertValuesPropMatcher)
            {
                this.MultiTableInsertValuesPropMatcher = MultiTableInsertValuesPropMatcher;
            }
            
            /// <inheritdoc />
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Fails for any node type other than SfInsertMultiTableStatementBody.
                if (!(compound is SfInsertMultiTableStatementBody)) return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                IMatchResult result;
                var typedCompound = (SfInsertMultiTableStatementBody)compound;
				
                var mFinal = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // With one property, the result is that property's result combined once into the
                // empty success.
                result = MultiTableInsertValuesPropMatcher.MatchCompound(typedCompound.MultiTableInsertValues);
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                
                return mFinal;
            }
						
            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // A single level of nesting: the results of this matcher are exactly the results
                // of the property matcher for this node.
                var outBs = currBs;
                if (!(compound is SfInsertMultiTableStatementBody)) yield break;
				
                var typedCompound = (SfInsertMultiTableStatementBody)compound;
                // Each binding from the child matcher is yielded as it is, since no later property
                // constrains it.
                foreach (var step0_outBs in MultiTableInsertValuesPropMatcher.MultiMatchCompound(typedCompound.MultiTableInsertValues, outBs, ctxt))
                {
                    outBs = step0_outBs;
						
                    yield return outBs;
                }
            }
						
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Produces "(SfInsertMultiTableStatementBody _: ((@`_.MultiTableInsertValues`
                // :M)))" for child pattern M; with one property no "&" is written.
                builder.Append("(");
                
                builder.Append("SfInsertMultiTableStatementBody _");
                builder.Append(": (");
                
				builder.Append("(");
				builder.Append("@`_.MultiTableInsertValues` :");
                MultiTableInsertValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfInsertStatementStart" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public class SfInsertStatementStartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The only property is the optional Overwrite atom.
            /// </summary>
            private OptionMatcher OverwritePropMatcher;
            
            /// <summary>
            /// The OptionMatcher decides through Specified whether an Overwrite value must be
            /// present or absent.
            /// </summary>
            public SfInsertStatementStartMatcher(OptionMatcher OverwritePropMatcher)
            {
                this.OverwritePropMatcher = OverwritePropMatcher;
            }
            
            /// <inheritdoc />
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Type guard before Overwrite is read.
                if (!(compound is SfInsertStatementStart)) return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                IMatchResult result;
                var typedCompound = (SfInsertStatementStart)compound;
				
                var mFinal = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Overwrite present with a specified pattern delegates to MatchAtom; absent with
                // an unspecified pattern succeeds; any other combination fails.
                if (typedCompound.Overwrite.HasValue && OverwritePropMatcher.Specified)
                    result = OverwritePropMatcher.Matcher.MatchAtom(typedCompound.Overwrite.Value);
                else if (!typedCompound.Overwrite.HasValue && !OverwritePropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // Returns the Overwrite failure as it is; otherwise it is combined into the final
                // result.
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                
                return mFinal;
            }
						
            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The incoming bindings pass straight through when Overwrite and its pattern are
                // both absent.
                var outBs = currBs;
                if (!(compound is SfInsertStatementStart)) yield break;
				
                var typedCompound = (SfInsertStatementStart)compound;
                // The sequence to enumerate is chosen before the loop, because the optional
                // presence case determines its source.
                IEnumerable<IMatchResult> step0_outBs;
                // A presence mismatch ends the iterator with no results; the match then yields
                // nothing instead of a failure value.
                if (typedCompound.Overwrite.HasValue && OverwritePropMatcher.Specified)
                    step0_outBs = OverwritePropMatcher.Matcher.MultiMatchAtom(typedCompound.Overwrite.Value, outBs, ctxt);
                else if (!typedCompound.Overwrite.HasValue && !OverwritePropMatcher.Specified)
                    step0_outBs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(outBs);
                else 
                    yield break;
                // Every alternative from the Overwrite matcher, or the single pass-through,
                // becomes one yielded result.
                foreach (var step0_outBs_ in step0_outBs)
                {
                    outBs = step0_outBs_;
						
                    yield return outBs;
                }
            }
						
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Layout: "(SfInsertStatementStart _: ((@`_.Overwrite` :O)))", with O being
                // whatever the OptionMatcher writes.
                builder.Append("(");
                
                builder.Append("SfInsertStatementStart _");
                builder.Append(": (");
                
				builder.Append("(");
				builder.Append("@`_.Overwrite` :");
                OverwritePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfInsertValuesConstructor" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public class SfInsertValuesConstructorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional ColumnList child node, matched under the same presence rule as the other
            /// optional properties.
            /// </summary>
            private OptionMatcher ColumnListPropMatcher;
            /// <summary>
            /// A sequence matcher over the parenthesized value expressions; it works on the list as
            /// a whole instead of on a single child.
            /// </summary>
            private ISeqMatcher<SqlParenthesizedExpr> ValuesSequencePropMatcher;
            
            /// <summary>
            /// Order of evaluation is ColumnList first, then ValuesSequence.
            /// </summary>
            public SfInsertValuesConstructorMatcher(OptionMatcher ColumnListPropMatcher, ISeqMatcher<SqlParenthesizedExpr> ValuesSequencePropMatcher)
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.ValuesSequencePropMatcher = ValuesSequencePropMatcher;
            }
            
            /// <inheritdoc />
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Type guard before either property is read.
                if (!(compound is SfInsertValuesConstructor)) return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                IMatchResult result;
                var typedCompound = (SfInsertValuesConstructor)compound;
				
                var mFinal = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // ColumnList is a node, so the inner matcher is called through MatchCompound when
                // both value and pattern are present.
                if (typedCompound.ColumnList.HasValue && ColumnListPropMatcher.Specified)
                    result = ColumnListPropMatcher.Matcher.MatchCompound(typedCompound.ColumnList.Value);
                else if (!typedCompound.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                // The sequence matcher is started at index 0 of ValuesSequence, so matching begins
                // at the first value expression.
                result = ValuesSequencePropMatcher.Match(0, typedCompound.ValuesSequence);
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                
                return mFinal;
            }
						
            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Bindings from the ColumnList level are passed into the sequence matcher.
                var outBs = currBs;
                if (!(compound is SfInsertValuesConstructor)) yield break;
				
                var typedCompound = (SfInsertValuesConstructor)compound;
                // Holds either the ColumnList matcher's alternatives or the single pass-through
                // element.
                IEnumerable<IMatchResult> step0_outBs;
                // A presence mismatch on ColumnList ends the enumeration before the values list is
                // examined.
                if (typedCompound.ColumnList.HasValue && ColumnListPropMatcher.Specified)
                    step0_outBs = ColumnListPropMatcher.Matcher.MultiMatchCompound(typedCompound.ColumnList.Value, outBs, ctxt);
                else if (!typedCompound.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
                    step0_outBs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(outBs);
                else 
                    yield break;
                // For each ColumnList alternative, the values list is matched again from the start
                // with those bindings.
                foreach (var step0_outBs_ in step0_outBs)
                {
                    outBs = step0_outBs_;
                    // MultiMatch starts at index 0 as in Match and can yield several ways of
                    // matching the list, each yielded separately.
                    foreach (var step1_outBs in ValuesSequencePropMatcher.MultiMatch(0, typedCompound.ValuesSequence, outBs, ctxt))
                    {
                        outBs = step1_outBs;
						
                        yield return outBs;
                    }
                }
            }
						
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Layout: "(SfInsertValuesConstructor _: ((@`_.ColumnList`
                // :C)&(@`_.ValuesSequence` :V)))", where V is the sequence matcher's pattern.
                builder.Append("(");
                
                builder.Append("SfInsertValuesConstructor _");
                builder.Append(": (");
                
				builder.Append("(");
				builder.Append("@`_.ColumnList` :");
                ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
				builder.Append("&");
				
				builder.Append("(");
				builder.Append("@`_.ValuesSequence` :");
                ValuesSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
		#region Match Clause: GeneralContainer
        
        /// <summary>
        /// Matches a <see cref="SfMergeUsing" /> that satisfies the matcher
        /// </summary>
        /// <remarks>
        /// Built-in matcher element.
        /// </remarks>
        public partial class SfMergeUsingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the required Expression child node.
            /// </summary>
            private IMatcher ExpressionPropMatcher;
            /// <summary>
            /// Optional AsName child node under the presence rule: a value and a specified pattern
            /// are checked by the inner matcher; both absent is a success.
            /// </summary>
            private OptionMatcher AsNamePropMatcher;
            
            /// <summary>
            /// Stores both matchers in the order Match uses them: Expression first, then AsName.
            /// </summary>
            public SfMergeUsingMatcher(IMatcher ExpressionPropMatcher, OptionMatcher AsNamePropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.AsNamePropMatcher = AsNamePropMatcher;
            }
            
            /// <inheritdoc />
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Type guard; only an SfMergeUsing node proceeds.
                if (!(compound is SfMergeUsing)) return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                IMatchResult result;
                var typedCompound = (SfMergeUsing)compound;
				
                var mFinal = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Expression is checked first, and its failure returns before AsName is examined.
                result = ExpressionPropMatcher.MatchCompound(typedCompound.Expression);
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                // A node that has an AsName value fails against a pattern whose AsName is
                // unspecified, and the reverse also fails.
                if (typedCompound.AsName.HasValue && AsNamePropMatcher.Specified)
                    result = AsNamePropMatcher.Matcher.MatchCompound(typedCompound.AsName.Value);
                else if (!typedCompound.AsName.HasValue && !AsNamePropMatcher.Specified)
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);               
                else 
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // The AsName result is combined only on success, so a failure here discards the
                // Expression contribution already gathered.
                if (!result.Success) return result;
                mFinal = mFinal.Combine(result);
                
                // Holds the combined contributions of Expression and, when present, AsName.
                return mFinal;
            }
            
		}
        #endregion
    }
}
