/*
 * Matches Scala syntax nodes for import expressions, import selectors, modifiers, annotations,
 * bindings, imports and template bodies against patterns built from child matchers. Each matcher
 * checks the node's runtime type, then tests its properties in a fixed order. Match stops at the
 * first failing property and otherwise folds each property result in with Combine.
 * MultiMatchCompound nests one lazy loop per property, so every combination of alternatives is
 * yielded, each inner search seeded with the outer result. GenerateMatchinePattern prints the same
 * structure as pattern text, with the child matchers writing their own parts.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SclImportExprImportSelectorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node type, then tests StableId before ImportSelector. When a property
            /// fails, that property's own result is returned rather than MatchResult.Fail, so the
            /// caller sees the child's failure. A node of any other type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclImportExprImportSelector)
                {
                    // The cast cannot throw, because the type test on the line above has just
                    // passed.
                    var realCompound = (SclImportExprImportSelector)compound;
                    IMatchResult result;
                    // Starts from a successful result so that Combine can fold in each property
                    // result in turn.
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.StableIdPropMatcher.MatchCompound(realCompound.StableId);
                    // Returning here means ImportSelector is never tested when StableId fails, so
                    // the second child matcher does no work on a node already rejected.
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    // Only a successful StableId result is combined; the combined value then
                    // carries forward to the ImportSelector step.
                    result = result.Combine(propResult);
                    propResult = this.ImportSelectorPropMatcher.MatchCompound(realCompound.ImportSelector);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                // Reached for every node that is not an SclImportExprImportSelector, whatever its
                // property values.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates every way both properties can match together. For each StableId
            /// alternative, ImportSelector is matched starting from that alternative's result, so
            /// bindings accumulate from currBs through both children. Nothing runs until the
            /// sequence is enumerated, and a node of another type gives an empty sequence rather
            /// than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclImportExprImportSelector)
                {
                    var realCompound = (SclImportExprImportSelector)compound;
                    foreach (var res1 in this.StableIdPropMatcher.MultiMatchCompound(realCompound.StableId, tmpResult, ctxt))
                    {
                        // Reassigning tmpResult before the inner loop makes the ImportSelector
                        // search start from this StableId alternative. For example, 2 StableId
                        // results with 3 ImportSelector results each give 6 yields, in
                        // outer-then-inner order.
                        tmpResult = res1;
                        foreach (var res2 in this.ImportSelectorPropMatcher.MultiMatchCompound(realCompound.ImportSelector, tmpResult, ctxt))
                        {
                            tmpResult = res2;
                            // Each yielded value already includes whatever both children added on
                            // top of currBs.
                            yield return tmpResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes this matcher as pattern text: the node type, then each property tagged with
            /// its name and joined by &amp;. With children printing A and B the output is
            /// (SclImportExprImportSelector _: ((@`_.StableId` :A)&amp;(@`_.ImportSelector` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclImportExprImportSelector _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StableId` :");
                this.StableIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & joins the two property patterns, in the same way that Match needs both
                // properties to succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ImportSelector` :");
                this.ImportSelectorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers pair with the ': (' part and the first '(' of the whole
                // pattern; dropping either leaves the text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclImportExprUnderscore nodes by their single StableId property.
        /// </summary>
        public class SclImportExprUnderscoreMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for StableId, fixed at construction and used by all three methods of
            /// this class.
            /// </summary>
            IMatcher StableIdPropMatcher;
            public SclImportExprUnderscoreMatcher(IMatcher StableIdPropMatcher)
            {
                this.StableIdPropMatcher = StableIdPropMatcher;
            }
            /// <summary>
            /// With one property, the result is that property's outcome folded into a fresh
            /// success, or the property's own failing result as-is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclImportExprUnderscore)
                {
                    var realCompound = (SclImportExprUnderscore)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.StableIdPropMatcher.MatchCompound(realCompound.StableId);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result per StableId alternative, each built on currBs. Other node types
            /// yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclImportExprUnderscore)
                {
                    var realCompound = (SclImportExprUnderscore)compound;
                    foreach (var res1 in this.StableIdPropMatcher.MultiMatchCompound(realCompound.StableId, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        yield return tmpResult;
                    }
                }
            }

            /// <summary>
            /// With a child printing A, this writes (SclImportExprUnderscore _: ((@`_.StableId`
            /// :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclImportExprUnderscore _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StableId` :");
                this.StableIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclImportSelectors nodes by running a sequence matcher over their
        /// ImportSelectors list.
        /// </summary>
        public class SclImportSelectorsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This is a sequence matcher over the selector list, unlike the single-node IMatcher
            /// used for compound properties.
            /// </summary>
            ISeqMatcher<SclImportSelector> ImportSelectorsPropMatcher;
            public SclImportSelectorsMatcher(ISeqMatcher<SclImportSelector> ImportSelectorsPropMatcher)
            {
                this.ImportSelectorsPropMatcher = ImportSelectorsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclImportSelectors)
                {
                    var realCompound = (SclImportSelectors)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // The list is matched from index 0, its first element. How much of the list
                    // must be covered is left to the sequence matcher.
                    propResult = this.ImportSelectorsPropMatcher.Match(0, realCompound.ImportSelectors);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs is the result carried in from the enclosing match, and the list search
                // builds on it.
                var tmpResult = currBs;
                if (compound is SclImportSelectors)
                {
                    var realCompound = (SclImportSelectors)compound;
                    // Each way the sequence matcher fits the list, seeded from currBs, is passed
                    // on unchanged.
                    foreach (var res1 in this.ImportSelectorsPropMatcher.MultiMatch(0, realCompound.ImportSelectors, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        yield return tmpResult;
                    }
                }
            }

            /// <summary>
            /// Produces (SclImportSelectors _: ((@`_.ImportSelectors` :S))), where S is the
            /// sequence matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclImportSelectors _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ImportSelectors` :");
                this.ImportSelectorsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclModifierAccess nodes through their AccessModifier property.
        /// </summary>
        public class SclModifierAccessMatcher : BaseTypeMatcher
        {
            IMatcher AccessModifierPropMatcher;
            public SclModifierAccessMatcher(IMatcher AccessModifierPropMatcher)
            {
                this.AccessModifierPropMatcher = AccessModifierPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclModifierAccess)
                {
                    var realCompound = (SclModifierAccess)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // AccessModifier is a compound node, so it goes through MatchCompound. A
                    // failure here is returned unchanged.
                    propResult = this.AccessModifierPropMatcher.MatchCompound(realCompound.AccessModifier);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclModifierAccess)
                {
                    var realCompound = (SclModifierAccess)compound;
                    // One yield per AccessModifier alternative, each seeded from currBs.
                    foreach (var res1 in this.AccessModifierPropMatcher.MultiMatchCompound(realCompound.AccessModifier, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        yield return tmpResult;
                    }
                }
            }

            /// <summary>
            /// With a child printing M, this writes (SclModifierAccess _: ((@`_.AccessModifier`
            /// :M))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclModifierAccess _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AccessModifier` :");
                this.AccessModifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclModifierLocal nodes. Unlike the other matchers here, its one property is
        /// matched as a token.
        /// </summary>
        public class SclModifierLocalMatcher : BaseTypeMatcher
        {
            IMatcher KeywordPropMatcher;
            public SclModifierLocalMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclModifierLocal)
                {
                    var realCompound = (SclModifierLocal)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // Keyword is handed to MatchAtom rather than MatchCompound, so the child
                    // matcher given to the constructor must handle atoms.
                    propResult = this.KeywordPropMatcher.MatchAtom(realCompound.Keyword);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclModifierLocal)
                {
                    var realCompound = (SclModifierLocal)compound;
                    // The multi-match path likewise uses MultiMatchAtom for the keyword, keeping
                    // it consistent with Match.
                    foreach (var res1 in this.KeywordPropMatcher.MultiMatchAtom(realCompound.Keyword, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        yield return tmpResult;
                    }
                }
            }

            /// <summary>
            /// With a child printing K, this writes (SclModifierLocal _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclModifierLocal _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclModifierOverride nodes, which have no properties to check, so the constructor
        /// takes no child matchers.
        /// </summary>
        public class SclModifierOverrideMatcher : BaseTypeMatcher
        {
            public SclModifierOverrideMatcher() { }
            /// <summary>
            /// Any SclModifierOverride succeeds with a plain success result; every other node
            /// fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclModifierOverride)
                {
                    var realCompound = (SclModifierOverride)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs exactly once for an SclModifierOverride, adding no bindings, and
            /// yields nothing for other types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclModifierOverride)
                {
                    var realCompound = (SclModifierOverride)compound;
                    yield return tmpResult;
                }
            }

            /// <summary>
            /// With no properties, the pattern is just (SclModifierOverride _), without the ':
            /// (...)' part.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclModifierOverride _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclAnnotation nodes by SimpleType first and then by the ArgumentExprs list.
        /// </summary>
        public class SclAnnotationMatcher : BaseTypeMatcher
        {
            IMatcher SimpleTypePropMatcher;
            /// <summary>
            /// ArgumentExprs here is a list of SclArgumentExprs, so it takes a sequence matcher.
            /// SclConstrAnnotationMatcher below treats its ArgumentExprs as one compound instead.
            /// </summary>
            ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher;
            public SclAnnotationMatcher(IMatcher SimpleTypePropMatcher, ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher)
            {
                this.SimpleTypePropMatcher = SimpleTypePropMatcher;
                this.ArgumentExprsPropMatcher = ArgumentExprsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclAnnotation)
                {
                    var realCompound = (SclAnnotation)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.SimpleTypePropMatcher.MatchCompound(realCompound.SimpleType);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Reached only after SimpleType has succeeded; the argument list is matched
                    // from index 0.
                    propResult = this.ArgumentExprsPropMatcher.Match(0, realCompound.ArgumentExprs);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclAnnotation)
                {
                    var realCompound = (SclAnnotation)compound;
                    foreach (var res1 in this.SimpleTypePropMatcher.MultiMatchCompound(realCompound.SimpleType, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        // For each SimpleType alternative, the argument list is searched again
                        // from that alternative's result, so alternatives multiply as in the other
                        // two-property matchers.
                        foreach (var res2 in this.ArgumentExprsPropMatcher.MultiMatch(0, realCompound.ArgumentExprs, tmpResult, ctxt))
                        {
                            tmpResult = res2;
                            yield return tmpResult;
                        }
                    }
                }
            }

            /// <summary>
            /// With children printing T and S, this writes (SclAnnotation _: ((@`_.SimpleType`
            /// :T)&amp;(@`_.ArgumentExprs` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclAnnotation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SimpleType` :");
                this.SimpleTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentExprs` :");
                this.ArgumentExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclBindings nodes by their list of SclBinding elements, starting at index 0.
        /// </summary>
        public class SclBindingsMatcher : BaseTypeMatcher
        {
            ISeqMatcher<SclBinding> BindingsPropMatcher;
            public SclBindingsMatcher(ISeqMatcher<SclBinding> BindingsPropMatcher)
            {
                this.BindingsPropMatcher = BindingsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclBindings)
                {
                    var realCompound = (SclBindings)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // A failure from the sequence matcher is returned as-is, in place of
                    // MatchResult.Fail.
                    propResult = this.BindingsPropMatcher.Match(0, realCompound.Bindings);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclBindings)
                {
                    var realCompound = (SclBindings)compound;
                    // Every alternative fit of the bindings list, seeded from currBs, is yielded
                    // in the order the sequence matcher produces it.
                    foreach (var res1 in this.BindingsPropMatcher.MultiMatch(0, realCompound.Bindings, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        yield return tmpResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclBindings _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Bindings` :");
                this.BindingsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclConstrAnnotation nodes by SimpleType and a single ArgumentExprs compound.
        /// Both must succeed, and they are tested in that order.
        /// </summary>
        public class SclConstrAnnotationMatcher : BaseTypeMatcher
        {
            IMatcher SimpleTypePropMatcher;
            /// <summary>
            /// A plain IMatcher, because ArgumentExprs here is one node and not a list.
            /// </summary>
            IMatcher ArgumentExprsPropMatcher;
            public SclConstrAnnotationMatcher(IMatcher SimpleTypePropMatcher, IMatcher ArgumentExprsPropMatcher)
            {
                this.SimpleTypePropMatcher = SimpleTypePropMatcher;
                this.ArgumentExprsPropMatcher = ArgumentExprsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclConstrAnnotation)
                {
                    var realCompound = (SclConstrAnnotation)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.SimpleTypePropMatcher.MatchCompound(realCompound.SimpleType);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Matched as one compound node through MatchCompound, and only reached when
                    // SimpleType succeeded.
                    propResult = this.ArgumentExprsPropMatcher.MatchCompound(realCompound.ArgumentExprs);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclConstrAnnotation)
                {
                    var realCompound = (SclConstrAnnotation)compound;
                    foreach (var res1 in this.SimpleTypePropMatcher.MultiMatchCompound(realCompound.SimpleType, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        // The ArgumentExprs search restarts for each SimpleType alternative,
                        // building on that alternative's result.
                        foreach (var res2 in this.ArgumentExprsPropMatcher.MultiMatchCompound(realCompound.ArgumentExprs, tmpResult, ctxt))
                        {
                            tmpResult = res2;
                            yield return tmpResult;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclConstrAnnotation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SimpleType` :");
                this.SimpleTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentExprs` :");
                this.ArgumentExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclImport nodes by their list of import expressions.
        /// </summary>
        public class SclImportMatcher : BaseTypeMatcher
        {
            ISeqMatcher<SclImportExpr> ImportExprsPropMatcher;
            public SclImportMatcher(ISeqMatcher<SclImportExpr> ImportExprsPropMatcher)
            {
                this.ImportExprsPropMatcher = ImportExprsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclImport)
                {
                    var realCompound = (SclImport)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // The import expression list is matched from index 0 by the sequence matcher
                    // given to the constructor.
                    propResult = this.ImportExprsPropMatcher.Match(0, realCompound.ImportExprs);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclImport)
                {
                    var realCompound = (SclImport)compound;
                    // Each alternative fit of the import expression list, seeded from currBs, is
                    // yielded as it is found.
                    foreach (var res1 in this.ImportExprsPropMatcher.MultiMatch(0, realCompound.ImportExprs, tmpResult, ctxt))
                    {
                        tmpResult = res1;
                        yield return tmpResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclImport _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ImportExprs` :");
                this.ImportExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclTemplateBody nodes by an optional SelfType and then by the TemplateStats
        /// list. The option matcher decides whether a self type must be present or absent.
        /// </summary>
        public class SclTemplateBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified tells whether the pattern expects a SelfType; Matcher is the child used
            /// when one is expected and present.
            /// </summary>
            OptionMatcher SelfTypePropMatcher;
            ISeqMatcher<SclTemplateStat> TemplateStatsPropMatcher;
            public SclTemplateBodyMatcher(OptionMatcher SelfTypePropMatcher, ISeqMatcher<SclTemplateStat> TemplateStatsPropMatcher)
            {
                this.SelfTypePropMatcher = SelfTypePropMatcher;
                this.TemplateStatsPropMatcher = TemplateStatsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclTemplateBody)
                {
                    var realCompound = (SclTemplateBody)compound;
                    IMatchResult result;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // Four cases: present and expected goes to the child matcher; absent and not
                    // expected succeeds; present but not expected, or absent but expected, fails.
                    // For example, a body with no self type, checked against an option matcher
                    // with Specified set, gives MatchResult.Fail.
                    if (realCompound.SelfType.HasValue && SelfTypePropMatcher.Specified)
                    {
                        // SelfType.Value is read only on this branch, where HasValue is true.
                        propResult = this.SelfTypePropMatcher.Matcher.MatchCompound(realCompound.SelfType.Value);
                    }
                    else if (!realCompound.SelfType.HasValue && !this.SelfTypePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    // A failed self-type check returns before TemplateStats is tested.
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // The statements list is matched from index 0 only after the self-type case
                    // has succeeded.
                    propResult = this.TemplateStatsPropMatcher.Match(0, realCompound.TemplateStats);
                    if (propResult.Success == false)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Follows the same four cases as Match, but as sequences. A matching self type feeds
            /// each of its alternatives into the TemplateStats search; a mismatch ends the sequence
            /// with no results; a self type that is both absent and not expected passes currBs
            /// through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpResult = currBs;
                if (compound is SclTemplateBody)
                {
                    var realCompound = (SclTemplateBody)compound;
                    IEnumerable<IMatchResult> res;
                    if (realCompound.SelfType.HasValue && SelfTypePropMatcher.Specified)
                    {
                        res = this.SelfTypePropMatcher.Matcher.MultiMatchCompound(realCompound.SelfType.Value, tmpResult, ctxt);
                    }
                    else if (realCompound.SelfType.HasValue || this.SelfTypePropMatcher.Specified)
                    {
                        yield break;
                    }
                    else
                    {
                        // SingleElementSequence wraps currBs so that the loop below runs with it,
                        // and one code path serves both matching cases.
                        res = MatchResult.SingleElementSequence(tmpResult);
                    }
                    foreach (var res1 in res)
                    {
                        tmpResult = res1;
                        // For each self-type alternative, the statements list is searched from
                        // that alternative's result.
                        foreach (var res2 in this.TemplateStatsPropMatcher.MultiMatch(0, realCompound.TemplateStats, tmpResult, ctxt))
                        {
                            tmpResult = res2;
                            yield return tmpResult;
                        }
                    }
                }
            }

            /// <summary>
            /// The option matcher prints its own part for SelfType, whether a self type is expected
            /// or not: (SclTemplateBody _: ((@`_.SelfType` :O)&amp;(@`_.TemplateStats` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTemplateBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SelfType` :");
                this.SelfTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TemplateStats` :");
                this.TemplateStatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SclTemplateStatDclMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the annotations list of a template statement declaration.
            /// </summary>
            ISeqMatcher<SclAnnotation> AnnotationsPropMatcher;
            /// <summary>
            /// Sequence matcher for the modifiers list, whose elements are SclModifier nodes.
            /// </summary>
            ISeqMatcher<SclModifier> ModifiersPropMatcher;
            /// <summary>
            /// Single-node matcher for the Dcl property.
            /// </summary>
            IMatcher DclPropMatcher;
            /// <summary>
            /// The constructor only stores its three arguments, one for each property, in the
            /// fields above.
            /// </summary>
            public SclTemplateStatDclMatcher(ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, ISeqMatcher<SclModifier> ModifiersPropMatcher, IMatcher DclPropMatcher)
            {
                this.AnnotationsPropMatcher = AnnotationsPropMatcher;
                this.ModifiersPropMatcher = ModifiersPropMatcher;
                this.DclPropMatcher = DclPropMatcher;
            }
        }
    }
}
