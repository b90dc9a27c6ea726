/*
 * Matchers for a set of Python syntax-tree node kinds, each checking that a node has the expected
 * runtime type and then handing each of its properties to a child matcher supplied at
 * construction. Match gives a single pass-or-fail answer and stops at the first failing property.
 * MultiMatchCompound instead enumerates every way the properties can match, threading the running
 * result from one property to the next through nested loops. GenerateMatchinePattern writes a
 * textual form of the same pattern. Optional properties go through an OptionMatcher whose
 * Specified flag must agree with whether the node holds a value, and all three methods visit
 * properties in the same order, so a change to one should be mirrored in the other two.
 */
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyTWSAStarMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node's runtime type first, and any other type fails at once. For a
            /// PyTWSAStar, the StarAtom property goes to StarAtomPropMatcher. A failing child
            /// result is returned as is rather than replaced by MatchResult.Fail, so the caller
            /// sees exactly what the child reported.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyTWSAStar)
                {
                    var typedNode = (PyTWSAStar)compound;
                    // Starts from a plain success so that Combine always has a left operand, even
                    // before any property is checked.
                    result = new MatchResult(true);
                    
                       var AuxResult0 = StarAtomPropMatcher.MatchCompound(typedNode.StarAtom);
                       if(!AuxResult0.Success){
                            return AuxResult0;
                       }
                       // Folds the child's successful result into the running one; with a single
                       // property, this combination is the final result.
                       result = result.Combine(AuxResult0);
                }
                else
                {
                    // A node of another type yields the shared Fail result without touching any
                    // property matcher.
                    result = MatchResult.Fail;
                }
                return result;
            
            }
            
            /// <summary>
            /// Lazily enumerates every result the StarAtom child matcher produces when started from
            /// currBs. A node of the wrong type makes the iterator end without yielding anything,
            /// which is how this method signals failure; no Fail value is produced.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                // currBsAux carries the running result that is handed to the next child matcher.
                IMatchResult currBsAux = currBs;
                if(compound is PyTWSAStar)
                {
                    var typedNode = (PyTWSAStar)compound;
                    // Each result from the child becomes a complete match of this node, so the
                    // number yielded equals the number the child yields: three child results give
                    // three outputs.
                    foreach(var bsItemTypedNode in StarAtomPropMatcher.MultiMatchCompound(typedNode.StarAtom, currBsAux, ctxt) )
                    {
                        currBsAux = bsItemTypedNode;
                    yield return currBsAux;
                    }

                }

            }
            
            /// <summary>
            /// Writes this matcher's pattern as text, with the child's own pattern nested under the
            /// StarAtom property; the output reads (PyTWSAStar _: ((@`_.StarAtom` :C))), where C is
            /// whatever the child appends.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTWSAStar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarAtom` :");
                StarAtomPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyTPrimary by requiring both its AtomElem child and its TPrimarySuffix
        /// sequence to match, in that order.
        /// </summary>
        public class PyTPrimaryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single AtomElem node.
            /// </summary>
            IMatcher AtomElemPropMatcher;
            /// <summary>
            /// Sequence matcher for the TPrimarySuffix list.
            /// </summary>
            ISeqMatcher<PyTPrimarySuffix> TPrimarySuffixPropMatcher;

            /// <summary>
            /// Stores the two property matchers as given; no argument is checked here.
            /// </summary>
            public PyTPrimaryMatcher(IMatcher AtomElemPropMatcher, ISeqMatcher<PyTPrimarySuffix> TPrimarySuffixPropMatcher)
            {
                this.AtomElemPropMatcher = AtomElemPropMatcher;
                this.TPrimarySuffixPropMatcher = TPrimarySuffixPropMatcher;
            }

            /// <summary>
            /// Checks AtomElem before the suffix sequence and returns on the first failure, so when
            /// AtomElem fails the sequence matcher is never called.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyTPrimary)
                {
                    var typedNode = (PyTPrimary)compound;
                    result = new MatchResult(true);
                    
                       var AuxResult0 = AtomElemPropMatcher.MatchCompound(typedNode.AtomElem);
                       if(!AuxResult0.Success){
                            return AuxResult0;
                       }
                       result = result.Combine(AuxResult0);
                    
                       // The sequence matcher receives 0 together with the whole TPrimarySuffix
                       // list; MultiMatchCompound passes the same 0, so both paths call it alike.
                       var AuxResult1 = TPrimarySuffixPropMatcher.Match(0, typedNode.TPrimarySuffix);
                       if(!AuxResult1.Success){
                            return AuxResult1;
                       }
                       // Both partial results are combined into one, so success requires every
                       // property to succeed.
                       result = result.Combine(AuxResult1);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
                        }
            
            /// <summary>
            /// Nested loops produce the cross product of the two children's matches: for each
            /// AtomElem result, the suffix sequence is matched starting from that result, and each
            /// inner result is yielded. With 2 AtomElem results and 3 suffix results for each, 6
            /// results are yielded; if AtomElem yields none, the suffix matcher is never called.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyTPrimary)
                {
                    var typedNode = (PyTPrimary)compound;
                    foreach(var bsItemTypedNode in AtomElemPropMatcher.MultiMatchCompound(typedNode.AtomElem, currBsAux, ctxt) )
                    {
                        // The outer result becomes the starting point for the suffix match. The
                        // argument is read when MultiMatch is called, so reassigning currBsAux in
                        // the inner loop does not change what that enumeration started from.
                        currBsAux = bsItemTypedNode;
                        foreach(var bsItemTypedNode0 in TPrimarySuffixPropMatcher.MultiMatch(0, typedNode.TPrimarySuffix, currBsAux, ctxt) )
                        {
                            currBsAux = bsItemTypedNode0;
                        yield return currBsAux;
                        }
                    }

                }

            }
            
            /// <summary>
            /// Properties are joined with &amp; in the same order Match checks them, giving
            /// (PyTPrimary _: ((@`_.AtomElem` :A)&amp;(@`_.TPrimarySuffix` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTPrimary _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AtomElem` :");
                AtomElemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TPrimarySuffix` :");
                TPrimarySuffixPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyTPSBracedSlices node by delegating its only property, BracedSlices, to one
        /// child matcher.
        /// </summary>
        public class PyTPSBracedSlicesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher applied to BracedSlices.
            /// </summary>
            IMatcher BracedSlicesPropMatcher;

            public PyTPSBracedSlicesMatcher(IMatcher BracedSlicesPropMatcher)
            {
                this.BracedSlicesPropMatcher = BracedSlicesPropMatcher;
            }

            /// <summary>
            /// Fails for any other node type; otherwise the child's result decides, returned
            /// unchanged on failure or combined with the initial success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyTPSBracedSlices)
                {
                    var typedNode = (PyTPSBracedSlices)compound;
                    result = new MatchResult(true);
                    
                       var AuxResult0 = BracedSlicesPropMatcher.MatchCompound(typedNode.BracedSlices);
                       if(!AuxResult0.Success){
                            return AuxResult0;
                       }
                       result = result.Combine(AuxResult0);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyTPSBracedSlices)
                {
                    var typedNode = (PyTPSBracedSlices)compound;
                    // Every BracedSlices match started from currBs is yielded as a match of this
                    // node; a wrong node type yields an empty sequence.
                    foreach(var bsItemTypedNode in BracedSlicesPropMatcher.MultiMatchCompound(typedNode.BracedSlices, currBsAux, ctxt) )
                    {
                        currBsAux = bsItemTypedNode;
                    yield return currBsAux;
                    }

                }

            }
            
            /// <summary>
            /// Writes one property clause for BracedSlices inside the type clause, with the child's
            /// pattern appended after the colon.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTPSBracedSlices _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BracedSlices` :");
                BracedSlicesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyTPSDotName, whose BackSlash is optional and whose DotName is required.
        /// </summary>
        public class PyTPSDotNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for BackSlash: Specified says whether the pattern expects a
            /// BackSlash, and Matcher checks its value when one is present.
            /// </summary>
            OptionMatcher BackSlashPropMatcher;
            /// <summary>
            /// Matcher for the required DotName node.
            /// </summary>
            IMatcher DotNamePropMatcher;

            public PyTPSDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher DotNamePropMatcher)
            {
                this.BackSlashPropMatcher = BackSlashPropMatcher;
                this.DotNamePropMatcher = DotNamePropMatcher;
            }

            /// <summary>
            /// BackSlash is checked first, then DotName. An unspecified option here means the
            /// BackSlash must be absent, not that anything goes.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyTPSDotName)
                {
                    var typedNode = (PyTPSDotName)compound;
                    result = new MatchResult(true);
                    // Four cases: value present and option specified runs the atom matcher; both
                    // absent is a success; a present value with an unspecified option, or a
                    // missing value with a specified one, fails immediately. For example, a node
                    // holding a BackSlash against a pattern without one returns Fail before
                    // DotName is tried.
                    if(typedNode.BackSlash.HasValue && BackSlashPropMatcher.Specified)
                    {
                        // BackSlash is checked with MatchAtom, not MatchCompound as DotName is.
                        var AuxResult0 = BackSlashPropMatcher.Matcher.MatchAtom(typedNode.BackSlash.Value);
                        if(!AuxResult0.Success){
                            return AuxResult0;
                        }
                        result = result.Combine(AuxResult0);
                    }
                    else
                    {
                        if(!typedNode.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                        {
                            // Adds an empty success so both passing branches end with a Combine
                            // before DotName is checked.
                            result = result.Combine(new MatchResult(true));
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    
                       var AuxResult1 = DotNamePropMatcher.MatchCompound(typedNode.DotName);
                       if(!AuxResult1.Success){
                            return AuxResult1;
                       }
                       result = result.Combine(AuxResult1);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
                        }
            
            /// <summary>
            /// Follows the same four BackSlash cases as Match, but as nested enumerations: each
            /// BackSlash result is used as the start for every DotName match. The two mismatched
            /// cases fall through both branches and yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyTPSDotName)
                {
                    var typedNode = (PyTPSDotName)compound;
                    if(typedNode.BackSlash.HasValue && BackSlashPropMatcher.Specified)
                    {
                        // With one BackSlash result and two DotName results, two results are
                        // yielded.
                        foreach(var bsItemTypedNode in BackSlashPropMatcher.Matcher.MultiMatchAtom(typedNode.BackSlash.Value, currBsAux, ctxt))
                        {
                            currBsAux = bsItemTypedNode;
                            foreach(var bsItemTypedNode0 in DotNamePropMatcher.MultiMatchCompound(typedNode.DotName, currBsAux, ctxt) )
                            {
                                currBsAux = bsItemTypedNode0;
                            yield return currBsAux;
                            }
                        }
                    }
                    else
                    {
                        if(!typedNode.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                        {
                            // The absent case iterates the sequence SingleElementSequence builds
                            // from currBsAux, giving this branch the same loop shape as the
                            // matched branch before DotName is enumerated.
                            foreach(var bsItemTypedNode in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsAux))
                            {
                                currBsAux = bsItemTypedNode;
                                foreach(var bsItemTypedNode1 in DotNamePropMatcher.MultiMatchCompound(typedNode.DotName, currBsAux, ctxt) )
                                {
                                    currBsAux = bsItemTypedNode1;
                                yield return currBsAux;
                                }
                            }
                        }
                    }

                }

            }
            
            /// <summary>
            /// The BackSlash clause is written unconditionally, and what appears after its colon is
            /// whatever the OptionMatcher appends; the DotName clause follows after &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTPSDotName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BackSlash` :");
                BackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DotName` :");
                DotNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyTPSGenExp through its single GenExp property.
        /// </summary>
        public class PyTPSGenExpMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher applied to GenExp.
            /// </summary>
            IMatcher GenExpPropMatcher;

            public PyTPSGenExpMatcher(IMatcher GenExpPropMatcher)
            {
                this.GenExpPropMatcher = GenExpPropMatcher;
            }

            /// <summary>
            /// Wrong node types give MatchResult.Fail; for a PyTPSGenExp, the GenExp child's result
            /// is returned directly when it fails and combined otherwise.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyTPSGenExp)
                {
                    var typedNode = (PyTPSGenExp)compound;
                    result = new MatchResult(true);
                    
                       var AuxResult0 = GenExpPropMatcher.MatchCompound(typedNode.GenExp);
                       if(!AuxResult0.Success){
                            return AuxResult0;
                       }
                       result = result.Combine(AuxResult0);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyTPSGenExp)
                {
                    var typedNode = (PyTPSGenExp)compound;
                    // Yields one result per GenExp match, each starting from currBs.
                    foreach(var bsItemTypedNode in GenExpPropMatcher.MultiMatchCompound(typedNode.GenExp, currBsAux, ctxt) )
                    {
                        currBsAux = bsItemTypedNode;
                    yield return currBsAux;
                    }

                }

            }
            
            /// <summary>
            /// Produces (PyTPSGenExp _: ((@`_.GenExp` :G))), with G written by the child.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTPSGenExp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.GenExp` :");
                GenExpPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyTPSPar, whose only property, Arguments, is optional.
        /// </summary>
        public class PyTPSParMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for Arguments; its Specified flag has to agree with whether the node
            /// holds Arguments.
            /// </summary>
            OptionMatcher ArgumentsPropMatcher;

            public PyTPSParMatcher(OptionMatcher ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }

            /// <summary>
            /// With no required property, the outcome rests on the Arguments cases alone: both
            /// absent succeeds with nothing else checked, both present defers to the child matcher,
            /// and any disagreement fails. So a pattern expecting Arguments rejects a node written
            /// without them.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyTPSPar)
                {
                    var typedNode = (PyTPSPar)compound;
                    result = new MatchResult(true);
                    if(typedNode.Arguments.HasValue && ArgumentsPropMatcher.Specified)
                    {
                        // Unlike BackSlash and Comma in this file, Arguments is checked with
                        // MatchCompound.
                        var AuxResult0 = ArgumentsPropMatcher.Matcher.MatchCompound(typedNode.Arguments.Value);
                        if(!AuxResult0.Success){
                            return AuxResult0;
                        }
                        result = result.Combine(AuxResult0);
                    }
                    else
                    {
                        if(!typedNode.Arguments.HasValue && !ArgumentsPropMatcher.Specified)
                        {
                            result = result.Combine(new MatchResult(true));
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
                        }
            
            /// <summary>
            /// A present and specified Arguments yields one result per child match; absent and
            /// unspecified yields currBs once through SingleElementSequence; a mismatch leaves the
            /// iterator empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyTPSPar)
                {
                    var typedNode = (PyTPSPar)compound;
                    if(typedNode.Arguments.HasValue && ArgumentsPropMatcher.Specified)
                    {
                        foreach(var bsItemTypedNode in ArgumentsPropMatcher.Matcher.MultiMatchCompound(typedNode.Arguments.Value, currBsAux, ctxt))
                        {
                        currBsAux = bsItemTypedNode;
                        yield return currBsAux;
                        }
                    }
                    else
                    {
                        if(!typedNode.Arguments.HasValue && !ArgumentsPropMatcher.Specified)
                        {
                            foreach(var bsItemTypedNode in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsAux))
                            {
                            currBsAux = bsItemTypedNode;
                            yield return currBsAux;
                            }
                        }
                    }

                }

            }
            
            /// <summary>
            /// Writes a single Arguments clause whose content comes from the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTPSPar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyDict, which carries an optional DoubleStarKvpairs node.
        /// </summary>
        public class PyDictMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for the DoubleStarKvpairs content; unspecified means the node must
            /// have none.
            /// </summary>
            OptionMatcher DoubleStarKvpairsPropMatcher;

            public PyDictMatcher(OptionMatcher DoubleStarKvpairsPropMatcher)
            {
                this.DoubleStarKvpairsPropMatcher = DoubleStarKvpairsPropMatcher;
            }

            /// <summary>
            /// Follows the same optional-property rule as PyTPSParMatcher: both absent succeeds,
            /// both present uses the child's result, and a mismatch returns Fail. A node with
            /// DoubleStarKvpairs content checked against an unspecified option therefore fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyDict)
                {
                    var typedNode = (PyDict)compound;
                    result = new MatchResult(true);
                    if(typedNode.DoubleStarKvpairs.HasValue && DoubleStarKvpairsPropMatcher.Specified)
                    {
                        var AuxResult0 = DoubleStarKvpairsPropMatcher.Matcher.MatchCompound(typedNode.DoubleStarKvpairs.Value);
                        if(!AuxResult0.Success){
                            return AuxResult0;
                        }
                        result = result.Combine(AuxResult0);
                    }
                    else
                    {
                        if(!typedNode.DoubleStarKvpairs.HasValue && !DoubleStarKvpairsPropMatcher.Specified)
                        {
                            result = result.Combine(new MatchResult(true));
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
                        }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyDict)
                {
                    var typedNode = (PyDict)compound;
                    // Only the matched branch can yield more than one result; the unspecified
                    // branch passes currBs through once.
                    if(typedNode.DoubleStarKvpairs.HasValue && DoubleStarKvpairsPropMatcher.Specified)
                    {
                        foreach(var bsItemTypedNode in DoubleStarKvpairsPropMatcher.Matcher.MultiMatchCompound(typedNode.DoubleStarKvpairs.Value, currBsAux, ctxt))
                        {
                        currBsAux = bsItemTypedNode;
                        yield return currBsAux;
                        }
                    }
                    else
                    {
                        if(!typedNode.DoubleStarKvpairs.HasValue && !DoubleStarKvpairsPropMatcher.Specified)
                        {
                            foreach(var bsItemTypedNode in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsAux))
                            {
                            currBsAux = bsItemTypedNode;
                            yield return currBsAux;
                            }
                        }
                    }

                }

            }
            
            /// <summary>
            /// Writes one DoubleStarKvpairs clause; its inner text is whatever the OptionMatcher
            /// appends.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDict _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DoubleStarKvpairs` :");
                DoubleStarKvpairsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyDoubleStarKvpairDoubleFExpr by checking its FExpr property with one child
        /// matcher.
        /// </summary>
        public class PyDoubleStarKvpairDoubleFExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher applied to FExpr.
            /// </summary>
            IMatcher FExprPropMatcher;

            public PyDoubleStarKvpairDoubleFExprMatcher(IMatcher FExprPropMatcher)
            {
                this.FExprPropMatcher = FExprPropMatcher;
            }

            /// <summary>
            /// Type check first, then FExpr; a failing child result is passed back unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyDoubleStarKvpairDoubleFExpr)
                {
                    var typedNode = (PyDoubleStarKvpairDoubleFExpr)compound;
                    result = new MatchResult(true);
                    
                       var AuxResult0 = FExprPropMatcher.MatchCompound(typedNode.FExpr);
                       if(!AuxResult0.Success){
                            return AuxResult0;
                       }
                       result = result.Combine(AuxResult0);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyDoubleStarKvpairDoubleFExpr)
                {
                    var typedNode = (PyDoubleStarKvpairDoubleFExpr)compound;
                    // One output per FExpr match, each started from currBs; none if the node type
                    // differs.
                    foreach(var bsItemTypedNode in FExprPropMatcher.MultiMatchCompound(typedNode.FExpr, currBsAux, ctxt) )
                    {
                        currBsAux = bsItemTypedNode;
                    yield return currBsAux;
                    }

                }

            }
            
            /// <summary>
            /// Writes (PyDoubleStarKvpairDoubleFExpr _: ((@`_.FExpr` :F))), with F supplied by the
            /// child.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDoubleStarKvpairDoubleFExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FExpr` :");
                FExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyDoubleStarKvpairPair through its Kvpair property.
        /// </summary>
        public class PyDoubleStarKvpairPairMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher applied to Kvpair.
            /// </summary>
            IMatcher KvpairPropMatcher;

            public PyDoubleStarKvpairPairMatcher(IMatcher KvpairPropMatcher)
            {
                this.KvpairPropMatcher = KvpairPropMatcher;
            }

            /// <summary>
            /// Same shape as the other single-property matchers: type check, then Kvpair, with the
            /// child's failure returned as is.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyDoubleStarKvpairPair)
                {
                    var typedNode = (PyDoubleStarKvpairPair)compound;
                    result = new MatchResult(true);
                    
                       var AuxResult0 = KvpairPropMatcher.MatchCompound(typedNode.Kvpair);
                       if(!AuxResult0.Success){
                            return AuxResult0;
                       }
                       result = result.Combine(AuxResult0);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyDoubleStarKvpairPair)
                {
                    var typedNode = (PyDoubleStarKvpairPair)compound;
                    // Each Kvpair match is yielded as a match of this node.
                    foreach(var bsItemTypedNode in KvpairPropMatcher.MultiMatchCompound(typedNode.Kvpair, currBsAux, ctxt) )
                    {
                        currBsAux = bsItemTypedNode;
                    yield return currBsAux;
                    }

                }

            }
            
            /// <summary>
            /// Nests the Kvpair matcher's pattern under a single property clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDoubleStarKvpairPair _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Kvpair` :");
                KvpairPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }

        /// <summary>
        /// Matches a PyDoubleStarKvpairs: a required sequence of entries followed by an optional
        /// trailing Comma.
        /// </summary>
        public class PyDoubleStarKvpairsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the entry list.
            /// </summary>
            ISeqMatcher<PyDoubleStarKvpair> DoubleStarKvpairsPropMatcher;
            /// <summary>
            /// Option wrapper for the trailing Comma; a pattern without it accepts only nodes that
            /// have no Comma.
            /// </summary>
            OptionMatcher CommaPropMatcher;

            public PyDoubleStarKvpairsMatcher(ISeqMatcher<PyDoubleStarKvpair> DoubleStarKvpairsPropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.DoubleStarKvpairsPropMatcher = DoubleStarKvpairsPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            /// <summary>
            /// The entry sequence is checked before the Comma, so a failing sequence returns its
            /// own result and the Comma is never looked at.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is PyDoubleStarKvpairs)
                {
                    var typedNode = (PyDoubleStarKvpairs)compound;
                    result = new MatchResult(true);
                    
                       var AuxResult0 = DoubleStarKvpairsPropMatcher.Match(0, typedNode.DoubleStarKvpairs);
                       if(!AuxResult0.Success){
                            return AuxResult0;
                       }
                       result = result.Combine(AuxResult0);
                    // Comma follows the four-case option rule: present and specified runs
                    // MatchAtom, both absent succeeds, and any mismatch returns Fail even though
                    // the entries matched.
                    if(typedNode.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        var AuxResult1 = CommaPropMatcher.Matcher.MatchAtom(typedNode.Comma.Value);
                        if(!AuxResult1.Success){
                            return AuxResult1;
                        }
                        result = result.Combine(AuxResult1);
                    }
                    else
                    {
                        if(!typedNode.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            result = result.Combine(new MatchResult(true));
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
                        }
            
            /// <summary>
            /// For each result of the entry sequence, the Comma step is tried from that result.
            /// Because the Comma check sits inside the outer loop, it runs once per sequence result
            /// rather than once overall.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                IMatchResult currBsAux = currBs;
                if(compound is PyDoubleStarKvpairs)
                {
                    var typedNode = (PyDoubleStarKvpairs)compound;
                    foreach(var bsItemTypedNode in DoubleStarKvpairsPropMatcher.MultiMatch(0, typedNode.DoubleStarKvpairs, currBsAux, ctxt) )
                    {
                        currBsAux = bsItemTypedNode;
                        // With 3 sequence results and a present, specified Comma that matches once
                        // from each, 3 results are yielded.
                        if(typedNode.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            foreach(var bsItemTypedNode0 in CommaPropMatcher.Matcher.MultiMatchAtom(typedNode.Comma.Value, currBsAux, ctxt))
                            {
                            currBsAux = bsItemTypedNode0;
                            yield return currBsAux;
                            }
                        }
                        else
                        {
                            if(!typedNode.Comma.HasValue && !CommaPropMatcher.Specified)
                            {
                                foreach(var bsItemTypedNode0 in Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBsAux))
                                {
                                currBsAux = bsItemTypedNode0;
                                yield return currBsAux;
                                }
                            }
                            else
                            {
                                // On a Comma mismatch, break leaves the outer loop at its first
                                // item, so nothing is yielded; the mismatch depends only on the
                                // node and the option, so later sequence results would fare the
                                // same.
                                break;
                            }
                        }
                    }

                }

            }
            
            /// <summary>
            /// Writes the sequence clause and the Comma clause joined by &amp;, in the order used
            /// in Match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDoubleStarKvpairs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DoubleStarKvpairs` :");
                DoubleStarKvpairsPropMatcher.GenerateMatchinePattern(builder);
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

        public partial class PyKvpairMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the LExpr property.
            /// </summary>
            IMatcher LExprPropMatcher;
            /// <summary>
            /// Child matcher for the RExpr property.
            /// </summary>
            IMatcher RExprPropMatcher;

            /// <summary>
            /// Stores both matchers as given; no argument is checked.
            /// </summary>
            public PyKvpairMatcher(IMatcher LExprPropMatcher, IMatcher RExprPropMatcher)
            {
                this.LExprPropMatcher = LExprPropMatcher;
                this.RExprPropMatcher = RExprPropMatcher;
            }

        }

    }
}
