/*
 * Matches Python import, assert and break AST nodes against structural patterns, with one matcher
 * class per node type. Each matcher holds sub-matchers for the node's properties. Match tests the
 * node's runtime type, runs the sub-matchers in declaration order, and stops at the first failed
 * result; otherwise it folds each success into one result with Combine. MultiMatchCompound lazily
 * enumerates the ways a node can match by nesting one loop per property, passing the result built
 * so far into the next sub-matcher and yielding each complete combination. GenerateMatchinePattern
 * writes the same structure as text and lets each property's sub-matcher append its own part.
 */
namespace Miberia.Python.AST.AMG{
    using System.Text;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyImportFromAsNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Succeeds only when the node is a PyImportFromAsName and both Name and AsName satisfy
            /// their matchers; any other node type gives MatchResult.Fail without looking at
            /// properties.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyImportFromAsName)
                {
                    PyImportFromAsName casted = ((PyImportFromAsName)(compound));
                    // Starts from a plain success so each property's result can be folded in with
                    // Combine; for a matcher with no properties, such as
                    // PyImportFromAsStarMatcher, this starting value is the whole answer.
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // Name is matched through MatchAtom, as an atom value, whereas AsName below
                    // goes through MatchCompound.
                    innerResult = NamePropMatcher.MatchAtom(casted.Name);
                    // The failing inner result is returned unchanged, so AsName is never examined
                    // once Name has failed.
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    // AsName is optional on the node, and the pattern may or may not specify it.
                    // When both have it, the inner matcher decides. When neither has it, the step
                    // counts as a success. Any disagreement fails: a node whose AsName has a
                    // value, checked against an unspecified AsNamePropMatcher, reaches the else
                    // branch and gets MatchResult.Fail.
                    if (casted.AsName.HasValue && AsNamePropMatcher.Specified)
                        innerResult = AsNamePropMatcher.Matcher.MatchCompound(casted.AsName.Value);
                    else if (!casted.AsName.HasValue && !AsNamePropMatcher.Specified)
                        innerResult = new MatchResult(true);
                    else
                        innerResult = MatchResult.Fail;
                    if (!innerResult.Success)
                        return innerResult;
                    // After both steps succeed, result holds the combination of the Name and
                    // AsName results.
                    result = result.Combine(innerResult);
                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Starts from currBs, the result the caller has built so far, and shares ctxt with
        	/// every sub-matcher. Each Name result is extended by each AsName result, so 2 Name
        	/// results with 3 AsName results apiece give 6 yields in Name-major order. A node of
        	/// another type yields an empty sequence, not a failure result.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportFromAsName)
                {
                    PyImportFromAsName casted = ((PyImportFromAsName)(compound));
                    // Each alternative from the Name matcher becomes the starting result handed to
                    // the AsName step.
                    foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(casted.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                         IEnumerable<IMatchResult> AsNamepropMatchResult;
                        // Same presence rule as in Match. The check depends only on the node and
                        // the matcher, not on the current Name result, so a disagreement ends the
                        // enumeration at the first Name result, before anything is yielded.
                        if (casted.AsName.HasValue && AsNamePropMatcher.Specified)
                            AsNamepropMatchResult = AsNamePropMatcher.Matcher.MultiMatchCompound(casted.AsName.Value, currentResult, ctxt);
                        else if (!casted.AsName.HasValue && !AsNamePropMatcher.Specified)
                            AsNamepropMatchResult = MatchResult.SingleElementSequence((currentResult));
                        else
                            yield break;
                        foreach (IMatchResult AsNameMatchResult in AsNamepropMatchResult)
                        {
                            
                            // Overwriting currentResult does not disturb the AsName sequence being
                            // looped over, because that sequence was created with the value
                            // current at the time; the next Name result overwrites it again.
                            currentResult = AsNameMatchResult;
                             yield return currentResult;
                        }
                    }
                }
            }

             /// <summary>
             /// Appends (PyImportFromAsName _: ((@`_.Name` :N)&amp;(@`_.AsName` :A))), where N and
             /// A are whatever the two property matchers append for their own parts.
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportFromAsName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                 NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		// The & joins property sections; the two closing parentheses at the end close the
        		// property group and the outer group opened first.
        		builder.Append("&");
        		builder.Append("(");
                builder.Append("@`_.AsName` :");
                 AsNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Matches a PyImportFromAsNames node by its single list property, ImportFromAsNames,
        /// through a sequence matcher.
        /// </summary>
        public class PyImportFromAsNamesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over PyImportFromAsName elements; it is called with a start index
            /// instead of with the list as one compound.
            /// </summary>
            ISeqMatcher<PyImportFromAsName> ImportFromAsNamesPropMatcher;

            /// <summary>
            /// Stores the supplied sequence matcher as given; every Match and MultiMatchCompound
            /// call delegates to it.
            /// </summary>
            public PyImportFromAsNamesMatcher(ISeqMatcher<PyImportFromAsName> ImportFromAsNamesPropMatcher)
                     : base()
            {
                this.ImportFromAsNamesPropMatcher = ImportFromAsNamesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyImportFromAsNames)
                {
                    PyImportFromAsNames casted = ((PyImportFromAsNames)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // Index 0 makes the sequence matcher begin at the first element of
                    // ImportFromAsNames.
                    innerResult = ImportFromAsNamesPropMatcher.Match(0, casted.ImportFromAsNames);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    return result;
                }

                 // Wrong node type: fail without touching the list.
                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// With only one property there is nothing to nest, so every result the sequence
        	/// matcher produces from position 0 and currBs is yielded directly, in the order it
        	/// gives them.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportFromAsNames)
                {
                    PyImportFromAsNames casted = ((PyImportFromAsNames)(compound));
                    foreach (IMatchResult ImportFromAsNamesMatchResult in ImportFromAsNamesPropMatcher.MultiMatch(0, casted.ImportFromAsNames, currentResult, ctxt))
                    {
                        currentResult = ImportFromAsNamesMatchResult;
                        yield return currentResult;
                    }
                }
            }

             /// <summary>
             /// Appends (PyImportFromAsNames _: ((@`_.ImportFromAsNames` :S))), with S written by
             /// the sequence matcher.
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportFromAsNames _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ImportFromAsNames` :");
                 ImportFromAsNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Unlike PyImportFromAsNamesMatcher, this matcher treats its ImportFromAsNames property as
        /// one compound passed to an IMatcher, with no start index.
        /// </summary>
        public class PyImportFromAsNameSeqMatcher : BaseTypeMatcher
        {
            IMatcher ImportFromAsNamesPropMatcher;

            public PyImportFromAsNameSeqMatcher(IMatcher ImportFromAsNamesPropMatcher)
                     : base()
            {
                this.ImportFromAsNamesPropMatcher = ImportFromAsNamesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyImportFromAsNameSeq)
                {
                    PyImportFromAsNameSeq casted = ((PyImportFromAsNameSeq)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // The whole ImportFromAsNames value is handed to MatchCompound at once; a
                    // failure is returned unchanged.
                    innerResult = ImportFromAsNamesPropMatcher.MatchCompound(casted.ImportFromAsNames);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Yields every result of the single property matcher, each one seeded from currBs.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportFromAsNameSeq)
                {
                    PyImportFromAsNameSeq casted = ((PyImportFromAsNameSeq)(compound));
                    foreach (IMatchResult ImportFromAsNamesMatchResult in ImportFromAsNamesPropMatcher.MultiMatchCompound(casted.ImportFromAsNames, currentResult, ctxt))
                    {
                        currentResult = ImportFromAsNamesMatchResult;
                        yield return currentResult;
                    }
                }
            }

             /// <summary>
             /// Appends (PyImportFromAsNameSeq _: ((@`_.ImportFromAsNames` :X))), with X written by
             /// the property matcher.
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportFromAsNameSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ImportFromAsNames` :");
                 ImportFromAsNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Matches a PyImportFromAsNamesPSeq node by an ImportFromAsNames compound followed by an
        /// optional Comma atom.
        /// </summary>
        public class PyImportFromAsNamesPSeqMatcher : BaseTypeMatcher
        {
            IMatcher ImportFromAsNamesPropMatcher;
            /// <summary>
            /// Optional matcher: Specified says whether the pattern constrains Comma at all, and
            /// its inner Matcher is used only when Specified is true.
            /// </summary>
            OptionMatcher CommaPropMatcher;

            public PyImportFromAsNamesPSeqMatcher(IMatcher ImportFromAsNamesPropMatcher,OptionMatcher CommaPropMatcher)
                     : base()
            {
                this.ImportFromAsNamesPropMatcher = ImportFromAsNamesPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyImportFromAsNamesPSeq)
                {
                    PyImportFromAsNamesPSeq casted = ((PyImportFromAsNamesPSeq)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // ImportFromAsNames is checked first; if it fails, Comma is never examined.
                    innerResult = ImportFromAsNamesPropMatcher.MatchCompound(casted.ImportFromAsNames);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    // Comma is an atom, so it goes through MatchAtom. Node and pattern must agree
                    // on whether a comma is present: a node with Comma but an unspecified pattern,
                    // or the reverse, gets MatchResult.Fail.
                    if (casted.Comma.HasValue && CommaPropMatcher.Specified)
                        innerResult = CommaPropMatcher.Matcher.MatchAtom(casted.Comma.Value);
                    else if (!casted.Comma.HasValue && !CommaPropMatcher.Specified)
                        innerResult = new MatchResult(true);
                    else
                        innerResult = MatchResult.Fail;
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);
                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Each ImportFromAsNames result is extended by each Comma result; with 2 and 1 results
        	/// that gives 2 yields. A node of another type yields nothing.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportFromAsNamesPSeq)
                {
                    PyImportFromAsNamesPSeq casted = ((PyImportFromAsNamesPSeq)(compound));
                    foreach (IMatchResult ImportFromAsNamesMatchResult in ImportFromAsNamesPropMatcher.MultiMatchCompound(casted.ImportFromAsNames, currentResult, ctxt))
                    {
                        currentResult = ImportFromAsNamesMatchResult;
                         IEnumerable<IMatchResult> CommapropMatchResult;
                        // As in Match, a presence mismatch ends the enumeration. It does not vary
                        // between outer results, so it fires at the first ImportFromAsNames
                        // result, before any yield.
                        if (casted.Comma.HasValue && CommaPropMatcher.Specified)
                            CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(casted.Comma.Value, currentResult, ctxt);
                        else if (!casted.Comma.HasValue && !CommaPropMatcher.Specified)
                            CommapropMatchResult = MatchResult.SingleElementSequence((currentResult));
                        else
                            yield break;
                        foreach (IMatchResult CommaMatchResult in CommapropMatchResult)
                        {
                            
                            currentResult = CommaMatchResult;
                             yield return currentResult;
                        }
                    }
                }
            }

             /// <summary>
             /// Appends (PyImportFromAsNamesPSeq _: ((@`_.ImportFromAsNames` :X)&amp;(@`_.Comma`
             /// :C))).
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportFromAsNamesPSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ImportFromAsNames` :");
                 ImportFromAsNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append("&");
        		builder.Append("(");
                builder.Append("@`_.Comma` :");
                 CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Has no properties, so matching reduces to a type test.
        /// </summary>
        public class PyImportFromAsStarMatcher : BaseTypeMatcher
        {

            public PyImportFromAsStarMatcher()
                     : base()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Any PyImportFromAsStar succeeds with an empty success result, and nothing is
                // combined into it.
                if (compound is PyImportFromAsStar)
                {
                    PyImportFromAsStar casted = ((PyImportFromAsStar)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Yields currBs unchanged exactly once when the type fits, and an empty sequence
        	/// otherwise.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportFromAsStar)
                {
                    PyImportFromAsStar casted = ((PyImportFromAsStar)(compound));
                    yield return currentResult;
                }
            }

             /// <summary>
             /// Only the node type is written, giving (PyImportFromAsStar _) with no property
             /// section.
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportFromAsStar _");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Matches a PyImportFromDot node by its DotOrEllipsis list and then its ImportFromTargets
        /// compound.
        /// </summary>
        public class PyImportFromDotMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the PyDotOrEllipsis elements, always started at index 0 here.
            /// </summary>
            ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher;
            IMatcher ImportFromTargetsPropMatcher;

            public PyImportFromDotMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher,IMatcher ImportFromTargetsPropMatcher)
                     : base()
            {
                this.DotOrEllipsisPropMatcher = DotOrEllipsisPropMatcher;
                this.ImportFromTargetsPropMatcher = ImportFromTargetsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyImportFromDot)
                {
                    PyImportFromDot casted = ((PyImportFromDot)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // The list is matched from its first element; on failure ImportFromTargets is
                    // never checked.
                    innerResult = DotOrEllipsisPropMatcher.Match(0, casted.DotOrEllipsis);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    // Runs only after the dots have matched, and its result is combined after
                    // theirs.
                    innerResult = ImportFromTargetsPropMatcher.MatchCompound(casted.ImportFromTargets);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Each DotOrEllipsis result seeds a run of the ImportFromTargets matcher. With 1 dot
        	/// result and 3 target results, 3 results are yielded; a dot result with no target
        	/// results contributes nothing.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportFromDot)
                {
                    PyImportFromDot casted = ((PyImportFromDot)(compound));
                    foreach (IMatchResult DotOrEllipsisMatchResult in DotOrEllipsisPropMatcher.MultiMatch(0, casted.DotOrEllipsis, currentResult, ctxt))
                    {
                        currentResult = DotOrEllipsisMatchResult;
                        foreach (IMatchResult ImportFromTargetsMatchResult in ImportFromTargetsPropMatcher.MultiMatchCompound(casted.ImportFromTargets, currentResult, ctxt))
                        {
                            currentResult = ImportFromTargetsMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

             /// <summary>
             /// Appends (PyImportFromDot _: ((@`_.DotOrEllipsis` :D)&amp;(@`_.ImportFromTargets`
             /// :T))), with the properties in the same order they are matched.
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportFromDot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DotOrEllipsis` :");
                 DotOrEllipsisPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append("&");
        		builder.Append("(");
                builder.Append("@`_.ImportFromTargets` :");
                 ImportFromTargetsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Matches a PyImportFromDotName node by three properties in a fixed order: the
        /// DotOrEllipses list, the DottedName compound, then ImportFromTargets.
        /// </summary>
        public class PyImportFromDotNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the leading PyDotOrEllipsis elements, started at index 0.
            /// </summary>
            ISeqMatcher<PyDotOrEllipsis> DotOrEllipsesPropMatcher;
            IMatcher DottedNamePropMatcher;
            IMatcher ImportFromTargetsPropMatcher;

            public PyImportFromDotNameMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsesPropMatcher,IMatcher DottedNamePropMatcher,IMatcher ImportFromTargetsPropMatcher)
                     : base()
            {
                this.DotOrEllipsesPropMatcher = DotOrEllipsesPropMatcher;
                this.DottedNamePropMatcher = DottedNamePropMatcher;
                this.ImportFromTargetsPropMatcher = ImportFromTargetsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyImportFromDotName)
                {
                    PyImportFromDotName casted = ((PyImportFromDotName)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // Checked first; a failure here skips both later properties.
                    innerResult = DotOrEllipsesPropMatcher.Match(0, casted.DotOrEllipses);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    // Reached only when the dots matched; a failure returns before
                    // ImportFromTargets is checked.
                    innerResult = DottedNamePropMatcher.MatchCompound(casted.DottedName);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    // Last property; once it succeeds, result combines all three.
                    innerResult = ImportFromTargetsPropMatcher.MatchCompound(casted.ImportFromTargets);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Three nested loops. Each DotOrEllipses result is extended by each DottedName result,
        	/// and each of those by each ImportFromTargets result, so counts of 1, 2 and 2 give 4
        	/// yields. Any prefix for which a later stage yields nothing drops out silently.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportFromDotName)
                {
                    PyImportFromDotName casted = ((PyImportFromDotName)(compound));
                    foreach (IMatchResult DotOrEllipsesMatchResult in DotOrEllipsesPropMatcher.MultiMatch(0, casted.DotOrEllipses, currentResult, ctxt))
                    {
                        currentResult = DotOrEllipsesMatchResult;
                        // The DottedName sequence is created with the dot result current at this
                        // point, so later reassignments inside the inner loop do not change what
                        // it was seeded with.
                        foreach (IMatchResult DottedNameMatchResult in DottedNamePropMatcher.MultiMatchCompound(casted.DottedName, currentResult, ctxt))
                        {
                            currentResult = DottedNameMatchResult;
                            foreach (IMatchResult ImportFromTargetsMatchResult in ImportFromTargetsPropMatcher.MultiMatchCompound(casted.ImportFromTargets, currentResult, ctxt))
                            {
                                currentResult = ImportFromTargetsMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }

             /// <summary>
             /// Appends three &amp;-joined sections, DotOrEllipses, DottedName and
             /// ImportFromTargets, inside (PyImportFromDotName _: ( ... )).
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportFromDotName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DotOrEllipses` :");
                 DotOrEllipsesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append("&");
        		builder.Append("(");
                builder.Append("@`_.DottedName` :");
                 DottedNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append("&");
        		builder.Append("(");
                builder.Append("@`_.ImportFromTargets` :");
                 ImportFromTargetsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Matches a PyImportName node by its DottedAsNames list alone, through a sequence matcher.
        /// </summary>
        public class PyImportNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over PyDottedAsName elements, always started at the first element.
            /// </summary>
            ISeqMatcher<PyDottedAsName> DottedAsNamesPropMatcher;

            public PyImportNameMatcher(ISeqMatcher<PyDottedAsName> DottedAsNamesPropMatcher)
                     : base()
            {
                this.DottedAsNamesPropMatcher = DottedAsNamesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyImportName)
                {
                    PyImportName casted = ((PyImportName)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // Index 0 matches the list from its first element; the sequence matcher's
                    // result, success or failure, decides the outcome.
                    innerResult = DottedAsNamesPropMatcher.Match(0, casted.DottedAsNames);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Every result the sequence matcher produces from index 0 and currBs is yielded as it
        	/// comes; another node type yields nothing.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyImportName)
                {
                    PyImportName casted = ((PyImportName)(compound));
                    foreach (IMatchResult DottedAsNamesMatchResult in DottedAsNamesPropMatcher.MultiMatch(0, casted.DottedAsNames, currentResult, ctxt))
                    {
                        currentResult = DottedAsNamesMatchResult;
                        yield return currentResult;
                    }
                }
            }

             /// <summary>
             /// Appends (PyImportName _: ((@`_.DottedAsNames` :S))).
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyImportName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DottedAsNames` :");
                 DottedAsNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        /// <summary>
        /// Matches a PyAssertStat node by its required Expr and its optional CommaExpr, both
        /// treated as compounds.
        /// </summary>
        public class PyAssertStatMatcher : BaseTypeMatcher
        {
            IMatcher ExprPropMatcher;
            /// <summary>
            /// Optional matcher for CommaExpr: Specified says whether the pattern constrains it,
            /// and Matcher is used only when it does.
            /// </summary>
            OptionMatcher CommaExprPropMatcher;

            public PyAssertStatMatcher(IMatcher ExprPropMatcher,OptionMatcher CommaExprPropMatcher)
                     : base()
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.CommaExprPropMatcher = CommaExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAssertStat)
                {
                    PyAssertStat casted = ((PyAssertStat)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult innerResult;
                    
                    // Expr is matched first; a failing result is returned unchanged, so CommaExpr
                    // is not examined.
                    innerResult = ExprPropMatcher.MatchCompound(casted.Expr);
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);

                    // CommaExpr must be present on the node exactly when the pattern specifies it.
                    // Both present runs MatchCompound, both absent succeeds, and a mismatch gives
                    // MatchResult.Fail.
                    if (casted.CommaExpr.HasValue && CommaExprPropMatcher.Specified)
                        innerResult = CommaExprPropMatcher.Matcher.MatchCompound(casted.CommaExpr.Value);
                    else if (!casted.CommaExpr.HasValue && !CommaExprPropMatcher.Specified)
                        innerResult = new MatchResult(true);
                    else
                        innerResult = MatchResult.Fail;
                    if (!innerResult.Success)
                        return innerResult;
                    result = result.Combine(innerResult);
                    return result;
                }

                 return MatchResult.Fail;
            }
        	/// <summary>
        	/// Each Expr result is extended by each CommaExpr result, starting from currBs; a node
        	/// of another type yields nothing.
        	/// </summary>
        	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyAssertStat)
                {
                    PyAssertStat casted = ((PyAssertStat)(compound));
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(casted.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                         IEnumerable<IMatchResult> CommaExprpropMatchResult;
                        // A presence mismatch ends the enumeration. The check does not depend on
                        // the Expr result, so it happens before anything has been yielded.
                        if (casted.CommaExpr.HasValue && CommaExprPropMatcher.Specified)
                            CommaExprpropMatchResult = CommaExprPropMatcher.Matcher.MultiMatchCompound(casted.CommaExpr.Value, currentResult, ctxt);
                        else if (!casted.CommaExpr.HasValue && !CommaExprPropMatcher.Specified)
                            CommaExprpropMatchResult = MatchResult.SingleElementSequence((currentResult));
                        else
                            yield break;
                        foreach (IMatchResult CommaExprMatchResult in CommaExprpropMatchResult)
                        {
                            
                            currentResult = CommaExprMatchResult;
                             yield return currentResult;
                        }
                    }
                }
            }

             /// <summary>
             /// Appends (PyAssertStat _: ((@`_.Expr` :E)&amp;(@`_.CommaExpr` :C))), where C is
             /// written by the optional matcher itself.
             /// </summary>
             public override void GenerateMatchinePattern(StringBuilder builder)
             {
                builder.Append("(");
                builder.Append("PyAssertStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                 ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append("&");
        		builder.Append("(");
                builder.Append("@`_.CommaExpr` :");
                 CommaExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
        		builder.Append(")");
        		builder.Append(")");
             }
        }

        public partial class PyBreakMatcher : BaseTypeMatcher
        {

            public PyBreakMatcher()
                     : base()
            {
            }

            /// <summary>
            /// PyBreak has no properties here, so any PyBreak node matches with a plain success,
            /// and any other node fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyBreak)
                {
                    PyBreak casted = ((PyBreak)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }

                 return MatchResult.Fail;
            }
        }
    }
}
