/*
 * Matchers for several script AST node types check a compound node's runtime type and then test
 * its properties one by one against matchers given at construction. Match returns a single result:
 * it starts from success, folds in each property's result, and returns the first failing result as
 * soon as one appears. MultiMatchCompound instead lists every binding, because each result from
 * one property matcher becomes the starting binding for the next, so the nested loops backtrack
 * across all combinations. An optional property is matched only when both the node value and the
 * OptionMatcher are present, and when exactly one is present the node cannot match.
 * GenerateMatchinePattern writes out the same properties, in the same order, as pattern text.
 */
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsCommonImportInFileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields every binding under which all four properties of a
            /// TdsCommonImportInFile match, starting from currBs; any other compound type yields
            /// nothing. Properties are visited in the order InfileValue, Axsmod, AxsmodName,
            /// InitString, and each loop level passes its current binding to the next matcher. The
            /// number of results is the product of the branches: if InfileValue yields 2 bindings
            /// and each later property yields 1, two results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs2 holds the binding reached so far. Each loop level overwrites it with its
                // own item before building the next level's sequence, so the next matcher always
                // starts from the innermost binding reached.
                IMatchResult currBs2 = currBs;
                // A compound of any other type falls through to the final yield break and produces
                // an empty sequence, which callers see as no match.
                if (compound is TdsCommonImportInFile)
                {
                    // The cast cannot fail because the type test above passed; the typed variable
                    // gives access to the node's properties.
                    TdsCommonImportInFile TdsCommonImportInFileCompound = (TdsCommonImportInFile)compound;
                    // InfileValue goes through MultiMatchCompound, so the property is treated as a
                    // compound node. It has no optional handling and is always matched.
                    foreach (var currBsIter in InfileValuePropMatcher.MultiMatchCompound(TdsCommonImportInFileCompound.InfileValue, currBs2, ctxt))
                    {
                        currBs2 = currBsIter;
                        IEnumerable<IMatchResult> AxsmodPropMatchSeq;
                        // Optional rule: Axsmod is matched only if the node has a value and the
                        // option carries a matcher. For example, Axsmod present with the option
                        // unspecified, or absent with it specified, means no match.
                        if (TdsCommonImportInFileCompound.Axsmod.HasValue && AxsmodPropMatcher.Specified)
                        {
                            AxsmodPropMatchSeq = AxsmodPropMatcher.Matcher.MultiMatchAtom(TdsCommonImportInFileCompound.Axsmod.Value, currBs2, ctxt);
                        }
                        else if (!TdsCommonImportInFileCompound.Axsmod.HasValue && !AxsmodPropMatcher.Specified)
                        {
                            // Both absent counts as a match that leaves the binding unchanged. The
                            // binding is passed on as a one-element sequence so the next loop runs
                            // exactly once.
                            AxsmodPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                        }
                        else
                        {
                            // The mismatch depends only on the node and the matchers, never on the
                            // binding, so every other InfileValue result would hit it too. Leaving
                            // the loop ends the sequence with nothing more yielded.
                            break;
                        }
                        foreach (var currBsIter1 in AxsmodPropMatchSeq)
                        {
                            currBs2 = currBsIter1;
                            IEnumerable<IMatchResult> AxsmodNamePropMatchSeq;
                            // AxsmodName follows the same optional rule as Axsmod, starting from
                            // the binding produced by the Axsmod level.
                            if (TdsCommonImportInFileCompound.AxsmodName.HasValue && AxsmodNamePropMatcher.Specified)
                            {
                                AxsmodNamePropMatchSeq = AxsmodNamePropMatcher.Matcher.MultiMatchAtom(TdsCommonImportInFileCompound.AxsmodName.Value, currBs2, ctxt);
                            }
                            else if (!TdsCommonImportInFileCompound.AxsmodName.HasValue && !AxsmodNamePropMatcher.Specified)
                            {
                                AxsmodNamePropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                            }
                            else
                            {
                                // yield break has the same effect as the break above: the mismatch
                                // holds for every outer binding, so the whole enumeration stops.
                                yield break;
                            }
                            foreach (var currBsIter2 in AxsmodNamePropMatchSeq)
                            {
                                currBs2 = currBsIter2;
                                IEnumerable<IMatchResult> InitStringPropMatchSeq;
                                if (TdsCommonImportInFileCompound.InitString.HasValue && InitStringPropMatcher.Specified)
                                {
                                    // InitString is matched as a compound, whereas Axsmod and
                                    // AxsmodName are matched as atoms.
                                    InitStringPropMatchSeq = InitStringPropMatcher.Matcher.MultiMatchCompound(TdsCommonImportInFileCompound.InitString.Value, currBs2, ctxt);
                                }
                                else if (!TdsCommonImportInFileCompound.InitString.HasValue && !InitStringPropMatcher.Specified)
                                {
                                    InitStringPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var currBsIter3 in InitStringPropMatchSeq)
                                {
                                    currBs2 = currBsIter3;
                                    // Only bindings that passed all four properties reach this
                                    // point. Each is yielded as soon as it is found, so a caller
                                    // that stops enumerating early skips the remaining
                                    // combinations.
                                    yield return currBs2;
                                }
                            }
                        }
                    }
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Appends a pattern description of this matcher: the node type bound to _, then a
            /// parenthesised conjunction with one clause per property in matching order. Each
            /// clause hands off to that property's matcher to append its own pattern. Parentheses
            /// are opened and closed in pairs, so the text stays balanced as long as each property
            /// matcher appends balanced text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportInFile _");
                builder.Append(": ");
                builder.Append("(");
                // This second opening parenthesis wraps the whole &-joined group of property
                // clauses; the second-last Append closes it.
                builder.Append("(");
                builder.Append("@`_.InfileValue` :");
                // The property matcher appends its text in place, so the clause reads
                // "@`_.InfileValue` :" followed directly by that matcher's pattern.
                InfileValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Axsmod` :");
                AxsmodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AxsmodName` :");
                AxsmodNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InitString` :");
                InitStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches TdsCommonImportInMod nodes against five property matchers: a required ModuleName
        /// matcher, optional Using, Lpar and Rpar matchers, and a sequence matcher for the Params
        /// list.
        /// </summary>
        public class TdsCommonImportInModMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain matcher with no option wrapper, so ModuleName is always matched as an atom,
            /// with no presence check.
            /// </summary>
            private IMatcher ModuleNamePropMatcher;
            /// <summary>
            /// Option wrapper: Specified tells whether a matcher was given and Matcher holds it.
            /// Lpar and Rpar use the same kind of wrapper.
            /// </summary>
            private OptionMatcher UsingPropMatcher;
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Matches the whole Params list of ITdsUsingParameter items rather than a single
            /// value.
            /// </summary>
            private ISeqMatcher<ITdsUsingParameter> ParamsPropMatcher;
            private OptionMatcher RparPropMatcher;
            public TdsCommonImportInModMatcher(IMatcher ModuleNamePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<ITdsUsingParameter> ParamsPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.ModuleNamePropMatcher = ModuleNamePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ParamsPropMatcher = ParamsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Returns one combined result for the node. It starts from a successful MatchResult
            /// and folds in each property's result with Combine, in the order ModuleName, Using,
            /// Lpar, Params, Rpar. The first failing local result is returned as is, so later
            /// properties are not examined and nothing combined so far is kept. A compound of
            /// another type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsCommonImportInMod)
                {
                    IMatchResult localResult;
                    TdsCommonImportInMod TdsCommonImportInModCompound = (TdsCommonImportInMod)compound;
                    // result starts as a success, so combining it with the first property's result
                    // gives just that property's contribution.
                    result = new MatchResult(true);
                    // ModuleName has no optional branch, so a failure here ends the match before
                    // any optional property is looked at.
                    localResult = ModuleNamePropMatcher.MatchAtom(TdsCommonImportInModCompound.ModuleName);
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    // Optional rule shared by Using, Lpar and Rpar. When both are present, the
                    // inner matcher decides; when both are absent, the result is success; when
                    // exactly one is present, the result is Fail. For example, a node written
                    // without Using, matched against a matcher that specifies Using, fails here.
                    if (TdsCommonImportInModCompound.Using.HasValue && UsingPropMatcher.Specified)
                    {
                        localResult = UsingPropMatcher.Matcher.MatchAtom(TdsCommonImportInModCompound.Using.Value);
                    }
                    else if (!TdsCommonImportInModCompound.Using.HasValue && !UsingPropMatcher.Specified)
                    {
                        // A fresh success result is combined in, so an absent property adds
                        // nothing beyond success.
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    // Returning localResult rather than result gives the caller the failing result
                    // itself.
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    if (TdsCommonImportInModCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        localResult = LparPropMatcher.Matcher.MatchAtom(TdsCommonImportInModCompound.Lpar.Value);
                    }
                    else if (!TdsCommonImportInModCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    // The whole Params list goes to the sequence matcher in one call, with 0 as
                    // its first argument. Its result is combined like any other property's.
                    localResult = ParamsPropMatcher.Match(0, TdsCommonImportInModCompound.Params);
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    if (TdsCommonImportInModCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        localResult = RparPropMatcher.Matcher.MatchAtom(TdsCommonImportInModCompound.Rpar.Value);
                    }
                    else if (!TdsCommonImportInModCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                // Reached with the fully combined result only when every property succeeded, or
                // with Fail for a compound of another type.
                return result;
            }

            /// <summary>
            /// Lists every binding under which a TdsCommonImportInMod matches. It uses the same
            /// property order and optional rules as Match, but backtracks: each binding produced
            /// for one property is the start binding for the next, and every complete combination
            /// is yielded. Where Match stops at the first failure, here a failing property yields
            /// no bindings, so that branch simply adds nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs2 = currBs;
                if (compound is TdsCommonImportInMod)
                {
                    TdsCommonImportInMod TdsCommonImportInModCompound = (TdsCommonImportInMod)compound;
                    // ModuleName is always matched, and an empty result from it makes the whole
                    // sequence empty.
                    foreach (var currBsIter in ModuleNamePropMatcher.MultiMatchAtom(TdsCommonImportInModCompound.ModuleName, currBs2, ctxt))
                    {
                        currBs2 = currBsIter;
                        IEnumerable<IMatchResult> UsingPropMatchSeq;
                        if (TdsCommonImportInModCompound.Using.HasValue && UsingPropMatcher.Specified)
                        {
                            UsingPropMatchSeq = UsingPropMatcher.Matcher.MultiMatchAtom(TdsCommonImportInModCompound.Using.Value, currBs2, ctxt);
                        }
                        else if (!TdsCommonImportInModCompound.Using.HasValue && !UsingPropMatcher.Specified)
                        {
                            // Both absent: the ModuleName binding passes through unchanged as a
                            // single-element sequence.
                            UsingPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                        }
                        else
                        {
                            // The Using mismatch does not depend on the binding from ModuleName,
                            // so leaving the loop loses no result that could have succeeded.
                            break;
                        }
                        foreach (var currBsIter1 in UsingPropMatchSeq)
                        {
                            currBs2 = currBsIter1;
                            IEnumerable<IMatchResult> LparPropMatchSeq;
                            if (TdsCommonImportInModCompound.Lpar.HasValue && LparPropMatcher.Specified)
                            {
                                LparPropMatchSeq = LparPropMatcher.Matcher.MultiMatchAtom(TdsCommonImportInModCompound.Lpar.Value, currBs2, ctxt);
                            }
                            else if (!TdsCommonImportInModCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                            {
                                LparPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var currBsIter2 in LparPropMatchSeq)
                            {
                                currBs2 = currBsIter2;
                                // RparPropMatchSeq is declared outside the Params loop but
                                // assigned afresh for each Params binding, so every binding gets
                                // its own Rpar sequence.
                                IEnumerable<IMatchResult> RparPropMatchSeq;
                                // Each binding the sequence matcher yields for the Params list
                                // becomes a separate start binding for the Rpar level.
                                foreach (var currBsIter3 in ParamsPropMatcher.MultiMatch(0, TdsCommonImportInModCompound.Params, currBs2, ctxt))
                                {
                                    currBs2 = currBsIter3;
                                    if (TdsCommonImportInModCompound.Rpar.HasValue && RparPropMatcher.Specified)
                                    {
                                        RparPropMatchSeq = RparPropMatcher.Matcher.MultiMatchAtom(TdsCommonImportInModCompound.Rpar.Value, currBs2, ctxt);
                                    }
                                    else if (!TdsCommonImportInModCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                                    {
                                        RparPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                                    }
                                    else
                                    {
                                        // The Rpar rule is checked inside the Params loop but
                                        // depends only on the node and matcher, so a mismatch
                                        // stops the whole enumeration on the first Params binding.
                                        yield break;
                                    }
                                    foreach (var currBsIter4 in RparPropMatchSeq)
                                    {
                                        currBs2 = currBsIter4;
                                        // Each yielded binding has passed ModuleName, Using, Lpar,
                                        // Params and Rpar in turn.
                                        yield return currBs2;
                                    }
                                }
                            }
                        }
                    }
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Writes the pattern for TdsCommonImportInMod as five clauses joined by &amp;, in the
            /// same order Match checks them. The Params clause is written by the sequence matcher
            /// and the optional ones by their OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportInMod _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.ModuleName` :");
                ModuleNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Params` :");
                ParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches TdsCommonImportLayoutName nodes on their single LayoutName property, which is
        /// always matched as an atom.
        /// </summary>
        public class TdsCommonImportLayoutNameMatcher : BaseTypeMatcher
        {
            private IMatcher LayoutNamePropMatcher;
            public TdsCommonImportLayoutNameMatcher(IMatcher LayoutNamePropMatcher)
            {
                this.LayoutNamePropMatcher = LayoutNamePropMatcher;
            }
            /// <summary>
            /// With one property, the result is the starting success combined with the LayoutName
            /// result. A LayoutName failure is returned unchanged, and a node of another type gives
            /// Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsCommonImportLayoutName)
                {
                    IMatchResult localResult;
                    TdsCommonImportLayoutName TdsCommonImportLayoutNameCompound = (TdsCommonImportLayoutName)compound;
                    result = new MatchResult(true);
                    localResult = LayoutNamePropMatcher.MatchAtom(TdsCommonImportLayoutNameCompound.LayoutName);
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one binding per result of the LayoutName matcher, each extending currBs. No
            /// results from that matcher, or a node of a different type, give an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs2 = currBs;
                if (compound is TdsCommonImportLayoutName)
                {
                    TdsCommonImportLayoutName TdsCommonImportLayoutNameCompound = (TdsCommonImportLayoutName)compound;
                    foreach (var currBsIter in LayoutNamePropMatcher.MultiMatchAtom(TdsCommonImportLayoutNameCompound.LayoutName, currBs2, ctxt))
                    {
                        currBs2 = currBsIter;
                        yield return currBs2;
                    }
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Produces "(TdsCommonImportLayoutName _: ((@`_.LayoutName` :" followed by the
            /// LayoutName matcher's own pattern, then ")))" to close the clause, the group and the
            /// outer parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportLayoutName _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.LayoutName` :");
                LayoutNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsCommonLogOff nodes on two optional properties: Point, matched as an atom, and
        /// Retcode, matched as a compound.
        /// </summary>
        public class TdsCommonLogOffMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private OptionMatcher RetcodePropMatcher;
            public TdsCommonLogOffMatcher(OptionMatcher PointPropMatcher, OptionMatcher RetcodePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.RetcodePropMatcher = RetcodePropMatcher;
            }
            /// <summary>
            /// Both properties follow the optional rule, so a node with neither property matches a
            /// matcher with neither specified and yields a plain success. A mismatch on Point
            /// returns Fail before Retcode is looked at.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsCommonLogOff)
                {
                    IMatchResult localResult;
                    TdsCommonLogOff TdsCommonLogOffCompound = (TdsCommonLogOff)compound;
                    result = new MatchResult(true);
                    if (TdsCommonLogOffCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        localResult = PointPropMatcher.Matcher.MatchAtom(TdsCommonLogOffCompound.Point.Value);
                    }
                    else if (!TdsCommonLogOffCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    if (TdsCommonLogOffCompound.Retcode.HasValue && RetcodePropMatcher.Specified)
                    {
                        // Retcode uses MatchCompound while Point uses MatchAtom, so the matcher
                        // given for Retcode receives a compound value.
                        localResult = RetcodePropMatcher.Matcher.MatchCompound(TdsCommonLogOffCompound.Retcode.Value);
                    }
                    else if (!TdsCommonLogOffCompound.Retcode.HasValue && !RetcodePropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields every binding for the two optional properties, Point then Retcode, starting
            /// from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs2 = currBs;
                if (compound is TdsCommonLogOff)
                {
                    TdsCommonLogOff TdsCommonLogOffCompound = (TdsCommonLogOff)compound;
                    IEnumerable<IMatchResult> PointPropMatchSeq;
                    // Point is checked before any loop, so a mismatch ends the sequence at once
                    // without enumerating anything.
                    if (TdsCommonLogOffCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        PointPropMatchSeq = PointPropMatcher.Matcher.MultiMatchAtom(TdsCommonLogOffCompound.Point.Value, currBs2, ctxt);
                    }
                    else
                    {
                        // Reached when Point and its matcher are not both present. If either one
                        // is present, presence disagrees and nothing is yielded; only when both
                        // are absent does the binding pass through unchanged.
                        if (TdsCommonLogOffCompound.Point.HasValue || PointPropMatcher.Specified)
                        {
                            yield break;
                        }
                        PointPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                    }
                    foreach (var currBsIter in PointPropMatchSeq)
                    {
                        currBs2 = currBsIter;
                        IEnumerable<IMatchResult> RetcodePropMatchSeq;
                        if (TdsCommonLogOffCompound.Retcode.HasValue && RetcodePropMatcher.Specified)
                        {
                            // The Retcode sequence starts from the binding produced by the Point
                            // level.
                            RetcodePropMatchSeq = RetcodePropMatcher.Matcher.MultiMatchCompound(TdsCommonLogOffCompound.Retcode.Value, currBs2, ctxt);
                        }
                        else if (!TdsCommonLogOffCompound.Retcode.HasValue && !RetcodePropMatcher.Specified)
                        {
                            RetcodePropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                        }
                        else
                        {
                            // break leaves the Point loop and reaches the yield break after it,
                            // ending the sequence just as a Point mismatch does.
                            break;
                        }
                        foreach (var currBsIter1 in RetcodePropMatchSeq)
                        {
                            currBs2 = currBsIter1;
                            yield return currBs2;
                        }
                    }
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Writes the pattern for TdsCommonLogOff as two &amp;-joined clauses, Point then
            /// Retcode, each handed off to its OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonLogOff _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Retcode` :");
                RetcodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matches TdsCommonLogOn nodes on six optional properties. Point and Comma1 are matched as
        /// atoms; Tdpid, UserId, Password and AcctId are matched as compounds.
        /// </summary>
        public class TdsCommonLogOnMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private OptionMatcher TdpidPropMatcher;
            private OptionMatcher UserIdPropMatcher;
            private OptionMatcher Comma1PropMatcher;
            private OptionMatcher PasswordPropMatcher;
            private OptionMatcher AcctIdPropMatcher;
            public TdsCommonLogOnMatcher(OptionMatcher PointPropMatcher, OptionMatcher TdpidPropMatcher, OptionMatcher UserIdPropMatcher, OptionMatcher Comma1PropMatcher, OptionMatcher PasswordPropMatcher, OptionMatcher AcctIdPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.TdpidPropMatcher = TdpidPropMatcher;
                this.UserIdPropMatcher = UserIdPropMatcher;
                this.Comma1PropMatcher = Comma1PropMatcher;
                this.PasswordPropMatcher = PasswordPropMatcher;
                this.AcctIdPropMatcher = AcctIdPropMatcher;
            }
            /// <summary>
            /// Checks Point, Tdpid, UserId, Comma1, Password and AcctId in that order, each under
            /// the optional presence rule. The first failing property's result is returned and the
            /// rest are skipped. For example, a node with Tdpid matched against a matcher without
            /// it returns Fail from the Tdpid step, even if Point matched.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsCommonLogOn)
                {
                    IMatchResult localResult;
                    TdsCommonLogOn TdsCommonLogOnCompound = (TdsCommonLogOn)compound;
                    result = new MatchResult(true);
                    if (TdsCommonLogOnCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        localResult = PointPropMatcher.Matcher.MatchAtom(TdsCommonLogOnCompound.Point.Value);
                    }
                    else if (!TdsCommonLogOnCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    // Tdpid, UserId, Password and AcctId go through MatchCompound, while Point and
                    // Comma1 go through MatchAtom.
                    if (TdsCommonLogOnCompound.Tdpid.HasValue && TdpidPropMatcher.Specified)
                    {
                        localResult = TdpidPropMatcher.Matcher.MatchCompound(TdsCommonLogOnCompound.Tdpid.Value);
                    }
                    else if (!TdsCommonLogOnCompound.Tdpid.HasValue && !TdpidPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    if (TdsCommonLogOnCompound.UserId.HasValue && UserIdPropMatcher.Specified)
                    {
                        localResult = UserIdPropMatcher.Matcher.MatchCompound(TdsCommonLogOnCompound.UserId.Value);
                    }
                    else if (!TdsCommonLogOnCompound.UserId.HasValue && !UserIdPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    if (TdsCommonLogOnCompound.Comma1.HasValue && Comma1PropMatcher.Specified)
                    {
                        // Comma1 is matched like any other optional property, so its presence on
                        // the node must agree with whether the matcher specifies it.
                        localResult = Comma1PropMatcher.Matcher.MatchAtom(TdsCommonLogOnCompound.Comma1.Value);
                    }
                    else if (!TdsCommonLogOnCompound.Comma1.HasValue && !Comma1PropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    if (TdsCommonLogOnCompound.Password.HasValue && PasswordPropMatcher.Specified)
                    {
                        localResult = PasswordPropMatcher.Matcher.MatchCompound(TdsCommonLogOnCompound.Password.Value);
                    }
                    else if (!TdsCommonLogOnCompound.Password.HasValue && !PasswordPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    result = result.Combine(localResult);
                    if (TdsCommonLogOnCompound.AcctId.HasValue && AcctIdPropMatcher.Specified)
                    {
                        localResult = AcctIdPropMatcher.Matcher.MatchCompound(TdsCommonLogOnCompound.AcctId.Value);
                    }
                    else if (!TdsCommonLogOnCompound.AcctId.HasValue && !AcctIdPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                    {
                        return localResult;
                    }
                    // After all six steps, result holds the Combine of every property's successful
                    // result.
                    result = result.Combine(localResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lists bindings across six optional properties, with one nested loop per property, so
            /// the number of results is the product of each level's branches. For example, two
            /// Tdpid bindings and one binding for each other property give two results. Any
            /// presence mismatch ends the sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs2 = currBs;
                if (compound is TdsCommonLogOn)
                {
                    TdsCommonLogOn TdsCommonLogOnCompound = (TdsCommonLogOn)compound;
                    IEnumerable<IMatchResult> PointPropMatchSeq;
                    if (TdsCommonLogOnCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        PointPropMatchSeq = PointPropMatcher.Matcher.MultiMatchAtom(TdsCommonLogOnCompound.Point.Value, currBs2, ctxt);
                    }
                    else
                    {
                        // As in the log-off matcher, a disagreement on Point ends the sequence
                        // before any looping.
                        if (TdsCommonLogOnCompound.Point.HasValue || PointPropMatcher.Specified)
                        {
                            yield break;
                        }
                        PointPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                    }
                    foreach (var currBsIter in PointPropMatchSeq)
                    {
                        currBs2 = currBsIter;
                        IEnumerable<IMatchResult> TdpidPropMatchSeq;
                        if (TdsCommonLogOnCompound.Tdpid.HasValue && TdpidPropMatcher.Specified)
                        {
                            TdpidPropMatchSeq = TdpidPropMatcher.Matcher.MultiMatchCompound(TdsCommonLogOnCompound.Tdpid.Value, currBs2, ctxt);
                        }
                        else if (!TdsCommonLogOnCompound.Tdpid.HasValue && !TdpidPropMatcher.Specified)
                        {
                            TdpidPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                        }
                        else
                        {
                            // The Tdpid check depends only on the node and matcher, so leaving the
                            // loop over Point bindings loses nothing.
                            break;
                        }
                        foreach (var currBsIter1 in TdpidPropMatchSeq)
                        {
                            currBs2 = currBsIter1;
                            IEnumerable<IMatchResult> UserIdPropMatchSeq;
                            if (TdsCommonLogOnCompound.UserId.HasValue && UserIdPropMatcher.Specified)
                            {
                                UserIdPropMatchSeq = UserIdPropMatcher.Matcher.MultiMatchCompound(TdsCommonLogOnCompound.UserId.Value, currBs2, ctxt);
                            }
                            else if (!TdsCommonLogOnCompound.UserId.HasValue && !UserIdPropMatcher.Specified)
                            {
                                UserIdPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                            }
                            else
                            {
                                // From here on a mismatch ends the whole enumeration through yield
                                // break. Because the mismatch holds for every binding, this gives
                                // the same outcome as the break above.
                                yield break;
                            }
                            foreach (var currBsIter2 in UserIdPropMatchSeq)
                            {
                                currBs2 = currBsIter2;
                                IEnumerable<IMatchResult> Comma1PropMatchSeq;
                                if (TdsCommonLogOnCompound.Comma1.HasValue && Comma1PropMatcher.Specified)
                                {
                                    Comma1PropMatchSeq = Comma1PropMatcher.Matcher.MultiMatchAtom(TdsCommonLogOnCompound.Comma1.Value, currBs2, ctxt);
                                }
                                else if (!TdsCommonLogOnCompound.Comma1.HasValue && !Comma1PropMatcher.Specified)
                                {
                                    Comma1PropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var currBsIter3 in Comma1PropMatchSeq)
                                {
                                    currBs2 = currBsIter3;
                                    IEnumerable<IMatchResult> PasswordPropMatchSeq;
                                    if (TdsCommonLogOnCompound.Password.HasValue && PasswordPropMatcher.Specified)
                                    {
                                        PasswordPropMatchSeq = PasswordPropMatcher.Matcher.MultiMatchCompound(TdsCommonLogOnCompound.Password.Value, currBs2, ctxt);
                                    }
                                    else if (!TdsCommonLogOnCompound.Password.HasValue && !PasswordPropMatcher.Specified)
                                    {
                                        PasswordPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var currBsIter4 in PasswordPropMatchSeq)
                                    {
                                        currBs2 = currBsIter4;
                                        IEnumerable<IMatchResult> AcctIdPropMatchSeq;
                                        if (TdsCommonLogOnCompound.AcctId.HasValue && AcctIdPropMatcher.Specified)
                                        {
                                            AcctIdPropMatchSeq = AcctIdPropMatcher.Matcher.MultiMatchCompound(TdsCommonLogOnCompound.AcctId.Value, currBs2, ctxt);
                                        }
                                        else if (!TdsCommonLogOnCompound.AcctId.HasValue && !AcctIdPropMatcher.Specified)
                                        {
                                            AcctIdPropMatchSeq = MatchResult.SingleElementSequence(currBs2);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var currBsIter5 in AcctIdPropMatchSeq)
                                        {
                                            currBs2 = currBsIter5;
                                            // A binding reaches here only after all six property
                                            // levels have accepted it.
                                            yield return currBs2;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    yield break;
                }
                yield break;
            }

            /// <summary>
            /// Writes six &amp;-joined clauses, in the same order that Match and MultiMatchCompound
            /// visit the properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonLogOn _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Tdpid` :");
                TdpidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UserId` :");
                UserIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma1` :");
                Comma1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Password` :");
                PasswordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AcctId` :");
                AcctIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        public partial class TdsCommonLogTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for the Point property, with Specified and Matcher as in the other
            /// matchers.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            /// <summary>
            /// Plain matcher for TableName, with no option wrapper.
            /// </summary>
            private IMatcher TableNamePropMatcher;
        }
    }
}
