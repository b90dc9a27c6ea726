/*
 * Builds generated matchers that test whether a Redshift-style ALTER syntax node has a given node
 * type and whether its properties satisfy nested property matchers, and that can print the
 * equivalent textual pattern. Each matcher is given its property matchers through its constructor
 * and keeps them in private fields. Match checks the node type and then runs the property matchers
 * in declaration order, stopping at the first failure and folding each success into one result
 * with Combine. MultiMatchCompound does the same as a lazy sequence, nesting one loop per property
 * so that every binding set from one property is fed into the next. GenerateMatchinePattern writes
 * the same property order as text, recursing into each property matcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.RS.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        //BEGIN META-META Code - RSAlterPartitionSetLocation Pattern Matcher Generator
        public class RSAlterPartitionSetLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the node's Expr property; it runs before the SetLocation matcher
            /// in both Match and MultiMatchCompound.
            /// </summary>
            private IMatcher ExprPropMatcher;
            private IMatcher SetLocationPropMatcher;
            /// <summary>
            /// The matchers are stored exactly as passed, with no null check, so a null argument
            /// only surfaces later as an exception when a matching method dereferences the field.
            /// </summary>
            public RSAlterPartitionSetLocationMatcher(
                IMatcher ExprPropMatcher,
                IMatcher SetLocationPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.SetLocationPropMatcher = SetLocationPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type; otherwise it returns either the
            /// first failing property result unchanged or the combination of both successful ones.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterPartitionSetLocation)
                {
                    var rSAlterPartitionSetLocation = (RSAlterPartitionSetLocation)compound;
                    // Starts from an empty successful result so that Combine has a base to fold
                    // the property results into.
                    IMatchResult mres = new MatchResult(true);
                    IMatchResult ir = this.ExprPropMatcher.MatchCompound(rSAlterPartitionSetLocation.Expr);
                    // A failed property result is returned as it is, not replaced with
                    // MatchResult.Fail, so the caller sees the sub-matcher's own failure and
                    // SetLocation is never examined.
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    // SetLocation is matched only after Expr has succeeded; its result is combined
                    // after Expr's, so that order is kept in the final result.
                    ir = this.SetLocationPropMatcher.MatchCompound(rSAlterPartitionSetLocation.SetLocation);
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    return mres;
                }
                else
                {
                    // A node of another type fails at once, without any property matcher being
                    // called.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazily yields every binding set under which both properties match, starting from the
            /// bindings in currBs; a node of another type yields an empty sequence rather than a
            /// failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is RSAlterPartitionSetLocation)
                {
                    var rSAlterPartitionSetLocation = (RSAlterPartitionSetLocation)compound;
                    // Each binding set produced for Expr becomes the starting bindings for the
                    // SetLocation search, so the result is the cross product of the alternatives,
                    // restricted to consistent ones. For example, two Expr alternatives that each
                    // allow three SetLocation alternatives yield six sets.
                    foreach (var bs1 in this.ExprPropMatcher.MultiMatchCompound(rSAlterPartitionSetLocation.Expr, prevBs, ctxt))
                    {
                        // prevBs is reset from the outer loop on every iteration, so the value
                        // left over from the inner loop's last pass never leaks into the next Expr
                        // alternative.
                        prevBs = bs1;
                        foreach (var bs2 in this.SetLocationPropMatcher.MultiMatchCompound(rSAlterPartitionSetLocation.SetLocation, prevBs, ctxt))
                        {
                            prevBs = bs2;
                            // Only binding sets that have passed both properties are yielded;
                            // intermediate Expr-only sets are never exposed to the caller.
                            yield return prevBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text. With sub-patterns A and B it produces
            /// "(RSAlterPartitionSetLocation _: ((@`_.Expr` :A)&amp;(@`_.SetLocation` :B)))", with
            /// the properties in the same order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterPartitionSetLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" between the property groups joins them, mirroring that both property
                // matchers must succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetLocation` :");
                this.SetLocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        //END META-META Code - RSAlterPartitionSetLocation Pattern Matcher Generator

        //BEGIN META-META Code - RSAlterRowLevelSecurity Pattern Matcher Generator
        public class RSAlterRowLevelSecurityMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// RowLevelSecurity and OnOff are required properties matched with plain IMatcher
            /// instances; the last two properties are optional and use OptionMatcher instead.
            /// </summary>
            private IMatcher RowLevelSecurityPropMatcher;
            private IMatcher OnOffPropMatcher;
            /// <summary>
            /// For an optional property, Specified tells whether the pattern expects a value;
            /// together with HasValue on the node it selects one of three cases during matching.
            /// </summary>
            private OptionMatcher ConjunctionTypePropMatcher;
            private OptionMatcher ForDataSharesPropMatcher;
            public RSAlterRowLevelSecurityMatcher(
                IMatcher RowLevelSecurityPropMatcher,
                IMatcher OnOffPropMatcher,
                OptionMatcher ConjunctionTypePropMatcher,
                OptionMatcher ForDataSharesPropMatcher)
            {
                this.RowLevelSecurityPropMatcher = RowLevelSecurityPropMatcher;
                this.OnOffPropMatcher = OnOffPropMatcher;
                this.ConjunctionTypePropMatcher = ConjunctionTypePropMatcher;
                this.ForDataSharesPropMatcher = ForDataSharesPropMatcher;
            }
            /// <summary>
            /// Checks the properties in the order RowLevelSecurity, OnOff, ConjunctionType,
            /// ForDataShares and returns at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterRowLevelSecurity)
                {
                    var rSAlterRowLevelSecurity = (RSAlterRowLevelSecurity)compound;
                    IMatchResult mres = new MatchResult(true);
                    IMatchResult ir = this.RowLevelSecurityPropMatcher.MatchCompound(rSAlterRowLevelSecurity.RowLevelSecurity);
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    // OnOff goes through MatchAtom rather than MatchCompound, unlike the other
                    // properties.
                    ir = this.OnOffPropMatcher.MatchAtom(rSAlterRowLevelSecurity.OnOff);
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    // The optional property matches only when node and pattern agree. If both have
                    // it, the inner matcher decides; if neither has it, it succeeds trivially; if
                    // exactly one side has it, for example a node with ConjunctionType set against
                    // an unspecified matcher, matching fails.
                    if (rSAlterRowLevelSecurity.ConjunctionType.HasValue && this.ConjunctionTypePropMatcher.Specified)
                    {
                        ir = this.ConjunctionTypePropMatcher.Matcher.MatchCompound(rSAlterRowLevelSecurity.ConjunctionType.Value);
                    }
                    else if (!rSAlterRowLevelSecurity.ConjunctionType.HasValue && !this.ConjunctionTypePropMatcher.Specified)
                    {
                        ir = new MatchResult(true);
                    }
                    else
                    {
                        // The presence mismatch returns MatchResult.Fail directly, because no
                        // sub-matcher result exists to pass back.
                        return MatchResult.Fail;
                    }
                    // Reached by both the inner-matcher case and the trivial-success case, so one
                    // check covers both before combining.
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    // Same three-way presence rule as ConjunctionType, applied to ForDataShares.
                    if (rSAlterRowLevelSecurity.ForDataShares.HasValue && this.ForDataSharesPropMatcher.Specified)
                    {
                        ir = this.ForDataSharesPropMatcher.Matcher.MatchCompound(rSAlterRowLevelSecurity.ForDataShares.Value);
                    }
                    else if (!rSAlterRowLevelSecurity.ForDataShares.HasValue && !this.ForDataSharesPropMatcher.Specified)
                    {
                        ir = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    return mres;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Nests four loops, one per property in matching order, each starting from the
            /// bindings of the enclosing loop's current alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is RSAlterRowLevelSecurity)
                {
                    var rSAlterRowLevelSecurity = (RSAlterRowLevelSecurity)compound;
                    foreach (var bs1 in this.RowLevelSecurityPropMatcher.MultiMatchCompound(rSAlterRowLevelSecurity.RowLevelSecurity, prevBs, ctxt))
                    {
                        prevBs = bs1;
                        // OnOff uses MultiMatchAtom, matching how Match treats it as an atom.
                        foreach (var bs2 in this.OnOffPropMatcher.MultiMatchAtom(rSAlterRowLevelSecurity.OnOff, prevBs, ctxt))
                        {
                            prevBs = bs2;
                            // bs3 holds the alternatives for the optional ConjunctionType
                            // property, chosen by the same three-way presence rule used in Match.
                            IEnumerable<IMatchResult> bs3;
                            if (rSAlterRowLevelSecurity.ConjunctionType.HasValue && this.ConjunctionTypePropMatcher.Specified)
                            {
                                bs3 = this.ConjunctionTypePropMatcher.Matcher.MultiMatchCompound(rSAlterRowLevelSecurity.ConjunctionType.Value, prevBs, ctxt);
                            }
                            else if (!rSAlterRowLevelSecurity.ConjunctionType.HasValue && !this.ConjunctionTypePropMatcher.Specified)
                            {
                                // When both sides lack the property, the current bindings pass
                                // through unchanged as a single-element sequence, so the loop
                                // below runs exactly once.
                                bs3 = MatchResult.SingleElementSequence(prevBs);
                            }
                            else
                            {
                                // The presence test depends only on the node and the matcher, not
                                // on the bindings, so a mismatch is hit on the first combination
                                // before anything is yielded. The enumeration therefore ends empty
                                // instead of skipping just one alternative.
                                yield break;
                            }
                            foreach (var bs3opr in bs3)
                            {
                                prevBs = bs3opr;
                                // bs4 applies the same selection to ForDataShares, using the
                                // bindings produced for ConjunctionType.
                                IEnumerable<IMatchResult> bs4;
                                if (rSAlterRowLevelSecurity.ForDataShares.HasValue && this.ForDataSharesPropMatcher.Specified)
                                {
                                    bs4 = this.ForDataSharesPropMatcher.Matcher.MultiMatchCompound(rSAlterRowLevelSecurity.ForDataShares.Value, prevBs, ctxt);
                                }
                                else if (!rSAlterRowLevelSecurity.ForDataShares.HasValue && !this.ForDataSharesPropMatcher.Specified)
                                {
                                    bs4 = MatchResult.SingleElementSequence(prevBs);
                                }
                                else
                                {
                                    // As with ConjunctionType, a presence mismatch is found before
                                    // any yield and ends the whole sequence empty.
                                    yield break;
                                }
                                foreach (var bs4opr in bs4)
                                {
                                    prevBs = bs4opr;
                                    // Only binding sets that have passed all four properties are
                                    // yielded.
                                    yield return prevBs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits four "&amp;"-joined property groups in matching order; the optional matchers
            /// write their own text through their GenerateMatchinePattern method.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterRowLevelSecurity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowLevelSecurity` :");
                this.RowLevelSecurityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConjunctionType` :");
                this.ConjunctionTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForDataShares` :");
                this.ForDataSharesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        //END META-META Code - RSAlterRowLevelSecurity Pattern Matcher Generator

        //BEGIN META-META Code - RSAlterSetFileFormat Pattern Matcher Generator
        public class RSAlterSetFileFormatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sole property matcher, applied to the node's FormatName.
            /// </summary>
            private IMatcher FormatNamePropMatcher;
            public RSAlterSetFileFormatMatcher(
                IMatcher FormatNamePropMatcher)
            {
                this.FormatNamePropMatcher = FormatNamePropMatcher;
            }
            /// <summary>
            /// With one property, the result is either that property's failure returned as it is or
            /// the seed combined with its success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterSetFileFormat)
                {
                    var rSAlterSetFileFormat = (RSAlterSetFileFormat)compound;
                    IMatchResult mres = new MatchResult(true);
                    IMatchResult ir = this.FormatNamePropMatcher.MatchCompound(rSAlterSetFileFormat.FormatName);
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    return mres;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Passes through every binding set the FormatName matcher yields, each starting from
            /// currBs; another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is RSAlterSetFileFormat)
                {
                    var rSAlterSetFileFormat = (RSAlterSetFileFormat)compound;
                    foreach (var bs1 in this.FormatNamePropMatcher.MultiMatchCompound(rSAlterSetFileFormat.FormatName, prevBs, ctxt))
                    {
                        prevBs = bs1;
                        yield return prevBs;
                    }
                }
            }
            /// <summary>
            /// With a sub-pattern X this writes "(RSAlterSetFileFormat _: ((@`_.FormatName` :X)))",
            /// the same wrapper shape used by the other matchers, holding one property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterSetFileFormat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FormatName` :");
                this.FormatNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        //END META-META Code - RSAlterSetFileFormat Pattern Matcher Generator

        //BEGIN META-META Code - RSAlterSetLocation Pattern Matcher Generator
        public class RSAlterSetLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sole property matcher, applied to the node's LiteralValue.
            /// </summary>
            private IMatcher LiteralValuePropMatcher;
            public RSAlterSetLocationMatcher(
                IMatcher LiteralValuePropMatcher)
            {
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }
            /// <summary>
            /// Type check followed by a single property match; a failing LiteralValue result is
            /// returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterSetLocation)
                {
                    var rSAlterSetLocation = (RSAlterSetLocation)compound;
                    IMatchResult mres = new MatchResult(true);
                    IMatchResult ir = this.LiteralValuePropMatcher.MatchCompound(rSAlterSetLocation.LiteralValue);
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    return mres;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each binding set produced by the LiteralValue matcher from currBs, or nothing
            /// for another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is RSAlterSetLocation)
                {
                    var rSAlterSetLocation = (RSAlterSetLocation)compound;
                    foreach (var bs1 in this.LiteralValuePropMatcher.MultiMatchCompound(rSAlterSetLocation.LiteralValue, prevBs, ctxt))
                    {
                        prevBs = bs1;
                        yield return prevBs;
                    }
                }
            }
            /// <summary>
            /// Writes the one-property pattern, for example "(RSAlterSetLocation _:
            /// ((@`_.LiteralValue` :X)))" for a sub-pattern X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterSetLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                this.LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        //END META-META Code - RSAlterSetLocation Pattern Matcher Generator

        //BEGIN META-META Code - RSAlterSetTableProperties Pattern Matcher Generator
        public class RSAlterSetTablePropertiesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sole property matcher, applied to the node's Expr.
            /// </summary>
            private IMatcher ExprPropMatcher;
            public RSAlterSetTablePropertiesMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Same single-property flow as the other one-field matchers: type check, match Expr,
            /// then return its failure or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterSetTableProperties)
                {
                    var rSAlterSetTableProperties = (RSAlterSetTableProperties)compound;
                    IMatchResult mres = new MatchResult(true);
                    IMatchResult ir = this.ExprPropMatcher.MatchCompound(rSAlterSetTableProperties.Expr);
                    if (!ir.Success)
                    {
                        return ir;
                    }
                    mres = mres.Combine(ir);
                    return mres;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each binding set produced by the Expr matcher from currBs, or nothing for
            /// another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prevBs = currBs;
                if (compound is RSAlterSetTableProperties)
                {
                    var rSAlterSetTableProperties = (RSAlterSetTableProperties)compound;
                    foreach (var bs1 in this.ExprPropMatcher.MultiMatchCompound(rSAlterSetTableProperties.Expr, prevBs, ctxt))
                    {
                        prevBs = bs1;
                        yield return prevBs;
                    }
                }
            }
            /// <summary>
            /// Writes the one-property pattern for RSAlterSetTableProperties, with its Expr group
            /// wrapped in the same parentheses as the other matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterSetTableProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        //END META-META Code - RSAlterSetTableProperties Pattern Matcher Generator

        //BEGIN META-META Code - RSAlterSortkey Pattern Matcher Generator
        public partial class RSAlterSortkeyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the optional property named Compound_, held as an OptionMatcher like the
            /// other optional properties in this file.
            /// </summary>
            private OptionMatcher Compound_PropMatcher;
            /// <summary>
            /// Matcher for the Value property, held as a ChoiceMatcher rather than a plain
            /// IMatcher.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;
            /// <summary>
            /// Stores both matchers exactly as passed, with no null check.
            /// </summary>
            public RSAlterSortkeyMatcher(
                OptionMatcher Compound_PropMatcher,
                ChoiceMatcher ValuePropMatcher)
            {
                this.Compound_PropMatcher = Compound_PropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
        }
    }
}
