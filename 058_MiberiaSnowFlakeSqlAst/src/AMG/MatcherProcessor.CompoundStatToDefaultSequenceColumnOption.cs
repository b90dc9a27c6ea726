/*
 * Matchers for a group of AST node types, each nested in the partial MatcherProcessor class. A
 * matcher holds one sub-matcher per property of its node type, given to its constructor, and tests
 * a node by checking its runtime type and then each property in declaration order. Match returns
 * one result: it stops at the first failing property and otherwise merges the property results
 * with Combine. MultiMatchCompound enumerates every way the properties can match, threading the
 * current result currBs through nested loops so bindings build up depth-first. An optional
 * property matches only when the node's value and the sub-matcher's Specified flag agree, and
 * GenerateMatchinePattern writes the same structure as pattern text.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using AnsiSql.AST.AMG;
    using AnsiSql.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfCompoundStatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every result under which the compound statement matches, checking
            /// DeclareSection, Atomic, Statements, Exception and EndLabelName in that order. Each
            /// level's results feed the next, so the output is the depth-first product of
            /// alternatives. For example, two DeclareSection results, each followed by three
            /// Statements results, with the other properties absent on both sides, yield six
            /// results. A node that is not an SfCompoundStat yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // This working result is shared by all nesting levels. Each loop reassigns it from
                // its own loop variable before going deeper, so a backtracked alternative starts
                // from its parent's result and not from bindings left by a sibling.
                IMatchResult currBs_ = currBs;
                if (compound is SfCompoundStat)
                {
                    SfCompoundStat c = (SfCompoundStat)compound;
                    System.Collections.Generic.IEnumerable<IMatchResult> enumerable;
                    // Optional-property rule: if the value is present and the sub-matcher is
                    // Specified, the match is delegated. If exactly one of the two holds, the node
                    // cannot match. If neither holds, currBs_ is passed on unchanged through
                    // MatchResult.SingleElementSequence.
                    if (c.DeclareSection.HasValue && this.DeclareSectionPropMatcher.Specified)
                        enumerable = this.DeclareSectionPropMatcher.Matcher.MultiMatchCompound(c.DeclareSection.Value, currBs_, ctxt);
                    else if (c.DeclareSection.HasValue || this.DeclareSectionPropMatcher.Specified)
                    {
                        // DeclareSection presence and the Specified flag disagree, so the iterator
                        // ends with no results.
                        yield break;
                    }
                    else
                        enumerable = MatchResult.SingleElementSequence(currBs_);
                    // Each DeclareSection alternative is extended by the remaining properties in
                    // turn.
                    foreach (IMatchResult Bs in enumerable)
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> enumerable1;
                        currBs_ = Bs;
                        // Atomic follows the same optional rule but is matched through
                        // MultiMatchAtom rather than MultiMatchCompound. On a mismatch, break
                        // leaves the DeclareSection loop, and since nothing follows that loop the
                        // iterator ends with the same effect as a yield break. The condition does
                        // not depend on Bs, so this happens on the first alternative.
                        if (c.Atomic.HasValue && this.AtomicPropMatcher.Specified)
                            enumerable1 = this.AtomicPropMatcher.Matcher.MultiMatchAtom(c.Atomic.Value, currBs_, ctxt);
                        else if (!c.Atomic.HasValue && !this.AtomicPropMatcher.Specified)
                            enumerable1 = MatchResult.SingleElementSequence(currBs_);
                        else
                            break;
                        foreach (IMatchResult Bs1 in enumerable1)
                        {
                            currBs_ = Bs1;
                            // Statements is a sequence property matched from index 0 by
                            // StatementsPropMatcher.MultiMatch; each way the sequence can match is
                            // a separate alternative.
                            foreach (IMatchResult Bs2 in this.StatementsPropMatcher.MultiMatch(0, c.Statements, currBs_, ctxt))
                            {
                                currBs_ = Bs2;
                                System.Collections.Generic.IEnumerable<IMatchResult> enumerable2;
                                // Exception is read into a local Option and re-read before each
                                // use. The same optional rule applies, with the sub-matcher and
                                // value cast to IMatcher and ICompound before delegating.
                                Option<SqlExceptionHandlerSection> option = c.Exception;
                                if (option.HasValue && this.ExceptionPropMatcher.Specified)
                                {
                                    IMatcher matcher = (IMatcher)this.ExceptionPropMatcher.Matcher;
                                    option = c.Exception;
                                    ICompound compound1 = (ICompound)option.Value;
                                    IMatchResult currBs1 = currBs_;
                                    IMatchContext ctxt1 = ctxt;
                                    enumerable2 = (IEnumerable<IMatchResult>)matcher.MultiMatchCompound(compound1, currBs1, ctxt1);
                                }
                                else
                                {
                                    option = c.Exception;
                                    // A mismatch between Exception presence and Specified ends the
                                    // whole iterator. This check sits inside the Statements loop,
                                    // so it is reached only when Statements produced an
                                    // alternative; otherwise the loop is empty, with the same
                                    // empty outcome.
                                    if (!option.HasValue && !this.ExceptionPropMatcher.Specified)
                                        enumerable2 = MatchResult.SingleElementSequence(currBs_);
                                    else
                                        yield break;
                                }
                                foreach (IMatchResult Bs3 in enumerable2)
                                {
                                    currBs_ = Bs3;
                                    System.Collections.Generic.IEnumerable<IMatchResult> enumerable3;
                                    // EndLabelName, an Option of SqlName, is the last property and
                                    // is handled exactly like Exception.
                                    Option<SqlName> option1 = c.EndLabelName;
                                    if (option1.HasValue && this.EndLabelNamePropMatcher.Specified)
                                    {
                                        IMatcher matcher1 = (IMatcher)this.EndLabelNamePropMatcher.Matcher;
                                        option1 = c.EndLabelName;
                                        ICompound compound2 = (ICompound)option1.Value;
                                        IMatchResult currBs2 = currBs_;
                                        IMatchContext ctxt2 = ctxt;
                                        enumerable3 = (IEnumerable<IMatchResult>)matcher1.MultiMatchCompound(compound2, currBs2, ctxt2);
                                    }
                                    else
                                    {
                                        option1 = c.EndLabelName;
                                        if (!option1.HasValue && !this.EndLabelNamePropMatcher.Specified)
                                            enumerable3 = MatchResult.SingleElementSequence(currBs_);
                                        else
                                            yield break;
                                    }
                                    foreach (IMatchResult Bs4 in enumerable3)
                                    {
                                        currBs_ = Bs4;
                                        // Every result that survives all five properties is
                                        // yielded, carrying the bindings accumulated along that
                                        // path.
                                        yield return currBs_;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern for this node type: the type name with the placeholder _, then
            /// one clause per property in the order MultiMatchCompound checks them, with each
            /// sub-matcher appending its own text in place. With sub-patterns P1 to P5 the output
            /// is (SfCompoundStat _: ((@`_.DeclareSection` :P1)&amp;(@`_.Atomic`
            /// :P2)&amp;...&amp;(@`_.EndLabelName` :P5))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCompoundStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DeclareSection` :");
                this.DeclareSectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & joins property clauses, and every property must match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Atomic` :");
                this.AtomicPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Exception` :");
                this.ExceptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndLabelName` :");
                this.EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first parenthesis closes the property group opened by ": (", the second
                // closes the one opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SfComputedColumnDefinition. All four properties are required, so each is
        /// matched directly with no presence check.
        /// </summary>
        public class SfComputedColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the three single-valued properties, used by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;
            private IMatcher ColumnTypePropMatcher;
            private IMatcher ComputedColumnExprPropMatcher;
            /// <summary>
            /// Sequence matcher for the ColumnOption list, started at index 0 by both Match and
            /// MultiMatchCompound.
            /// </summary>
            private ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionPropMatcher;

            public SfComputedColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher, IMatcher ComputedColumnExprPropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.ColumnTypePropMatcher = ColumnTypePropMatcher;
                this.ComputedColumnExprPropMatcher = ComputedColumnExprPropMatcher;
                this.ColumnOptionPropMatcher = ColumnOptionPropMatcher;
            }

            /// <summary>
            /// Single-result match that checks properties in the order ColumnName, ColumnType,
            /// ComputedColumnExpr, ColumnOption. The first unsuccessful sub-result is returned as
            /// it is, so later properties are not examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SfComputedColumnDefinition)
                {
                    // Starts from a successful result; each property result is merged into it with
                    // Combine.
                    ret = new MatchResult(true);
                    var im = ColumnNamePropMatcher.MatchCompound(((SfComputedColumnDefinition)(compound)).ColumnName);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                    im = ColumnTypePropMatcher.MatchCompound(((SfComputedColumnDefinition)(compound)).ColumnType);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                    im = ComputedColumnExprPropMatcher.MatchCompound(((SfComputedColumnDefinition)(compound)).ComputedColumnExpr);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                    // ColumnOption is a list, so the sequence matcher's Match takes the start
                    // index 0 and the whole list.
                    im = ColumnOptionPropMatcher.Match(0, ((SfComputedColumnDefinition)(compound)).ColumnOption);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                }
                else
                {
                    // A node of any other type fails without any property being examined.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Enumerates all matches with one nested loop per property, in the same order as
            /// Match. Since no property is optional, an empty sequence from any sub-matcher ends
            /// that path, and a node of another type yields nothing. Each level overwrites currBs
            /// from its own loop variable, so each alternative continues from its parent result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is SfComputedColumnDefinition)
                {
                    SfComputedColumnDefinition c = (SfComputedColumnDefinition)compound;
                    foreach (IMatchResult B in ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, currBs, ctxt))
                    {
                        currBs = B;
                        foreach (IMatchResult B1 in ColumnTypePropMatcher.MultiMatchCompound(c.ColumnType, currBs, ctxt))
                        {
                            currBs = B1;
                            foreach (IMatchResult B2 in ComputedColumnExprPropMatcher.MultiMatchCompound(c.ComputedColumnExpr, currBs, ctxt))
                            {
                                currBs = B2;
                                // Each result of the ColumnOption sequence match completes one
                                // full alternative.
                                foreach (IMatchResult B3 in ColumnOptionPropMatcher.MultiMatch(0, c.ColumnOption, currBs, ctxt))
                                {
                                    currBs = B3;
                                    yield return currBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same pattern layout as for compound statements, with four clauses: ColumnName,
            /// ColumnType, ComputedColumnExpr and ColumnOption.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfComputedColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnType` :");
                this.ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ComputedColumnExpr` :");
                this.ComputedColumnExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnOption` :");
                this.ColumnOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SfCreateIcebergTableStart. Its three properties, OrReplace, TableScope and
        /// IfNotExists, are all optional and are held as OptionMatcher instances.
        /// </summary>
        public class SfCreateIcebergTableStartMatcher : BaseTypeMatcher
        {
            private OptionMatcher OrReplacePropMatcher;
            private OptionMatcher TableScopePropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;

            public SfCreateIcebergTableStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.TableScopePropMatcher = TableScopePropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }

            /// <summary>
            /// Applies the optional rule to each property in turn and returns the first
            /// unsuccessful result. For example, a node with OrReplace present, checked against an
            /// OrReplacePropMatcher that is not Specified, gives MatchResult.Fail at once, and
            /// TableScope and IfNotExists are not checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SfCreateIcebergTableStart)
                {
                    ret = new MatchResult(true);
                    // If both are present, the match is delegated to the sub-matcher; if both are
                    // absent, it is a plain success; a presence mismatch gives MatchResult.Fail.
                    var im = (((SfCreateIcebergTableStart)(compound)).OrReplace.HasValue && this.OrReplacePropMatcher.Specified) ?
                        this.OrReplacePropMatcher.Matcher.MatchCompound(((SfCreateIcebergTableStart)(compound)).OrReplace.Value) :
                        ((!((SfCreateIcebergTableStart)(compound)).OrReplace.HasValue && !this.OrReplacePropMatcher.Specified) ?
                        new MatchResult(true) :
                        MatchResult.Fail);
                    // A failing result is returned directly rather than merged, ending the match.
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                    im = (((SfCreateIcebergTableStart)(compound)).TableScope.HasValue && this.TableScopePropMatcher.Specified) ?
                        this.TableScopePropMatcher.Matcher.MatchCompound(((SfCreateIcebergTableStart)(compound)).TableScope.Value) :
                        ((!((SfCreateIcebergTableStart)(compound)).TableScope.HasValue && !this.TableScopePropMatcher.Specified) ?
                        new MatchResult(true) :
                        MatchResult.Fail);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                    im = (((SfCreateIcebergTableStart)(compound)).IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified) ?
                        this.IfNotExistsPropMatcher.Matcher.MatchCompound(((SfCreateIcebergTableStart)(compound)).IfNotExists.Value) :
                        ((!((SfCreateIcebergTableStart)(compound)).IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified) ?
                        new MatchResult(true) :
                        MatchResult.Fail);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                }
                else
                {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Multi-result form of Match, with nested loops over the OrReplace, TableScope and
            /// IfNotExists alternatives. A presence mismatch produces an empty array, so that level
            /// and every deeper one contribute nothing for that path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the incoming result for the first level only; deeper levels use currBs,
                // which each loop has already set from its own variable.
                IMatchResult onlyOne = currBs;
                if (compound is SfCreateIcebergTableStart)
                {
                    SfCreateIcebergTableStart c = (SfCreateIcebergTableStart)compound;
                    System.Collections.Generic.IEnumerable<IMatchResult> tmpM;
                    tmpM = (((SfCreateIcebergTableStart)(compound)).OrReplace.HasValue && this.OrReplacePropMatcher.Specified) ?
                        (this.OrReplacePropMatcher.Matcher.MultiMatchCompound(((SfCreateIcebergTableStart)(compound)).OrReplace.Value, currBs, ctxt)) :
                        ((!((SfCreateIcebergTableStart)(compound)).OrReplace.HasValue && !this.OrReplacePropMatcher.Specified) ?
                        MatchResult.SingleElementSequence(onlyOne) :
                        new MatchResult[] { });
                    // tmpM is reassigned inside this loop for the next level. This does not
                    // disturb the enumeration here, because foreach reads its sequence once when
                    // the loop starts.
                    foreach (IMatchResult B in tmpM)
                    {
                        currBs = B;
                        // TableScope alternatives for the current OrReplace result.
                        tmpM = (((SfCreateIcebergTableStart)(compound)).TableScope.HasValue && this.TableScopePropMatcher.Specified) ?
                            (this.TableScopePropMatcher.Matcher.MultiMatchCompound(((SfCreateIcebergTableStart)(compound)).TableScope.Value, currBs, ctxt)) :
                            ((!((SfCreateIcebergTableStart)(compound)).TableScope.HasValue && !this.TableScopePropMatcher.Specified) ?
                            MatchResult.SingleElementSequence(currBs) :
                            new MatchResult[] { });
                        foreach (IMatchResult B1 in tmpM)
                        {
                            currBs = B1;
                            // IfNotExists alternatives; each one completes a result.
                            tmpM = (((SfCreateIcebergTableStart)(compound)).IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified) ?
                                (this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(((SfCreateIcebergTableStart)(compound)).IfNotExists.Value, currBs, ctxt)) :
                                ((!((SfCreateIcebergTableStart)(compound)).IfNotExists.HasValue && !this.IfNotExistsPropMatcher.Specified) ?
                                MatchResult.SingleElementSequence(currBs) :
                                new MatchResult[] { });
                            foreach (IMatchResult B2 in tmpM)
                            {
                                currBs = B2;
                                yield return currBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Pattern text with three clauses; each OptionMatcher writes its own form for the
            /// optional value.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCreateIcebergTableStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableScope` :");
                this.TableScopePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SfCursorDeclaration. Name and QueryOrResultsetName are required, while
        /// Arguments is optional and follows the presence rule.
        /// </summary>
        public class SfCursorDeclarationMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Held as an OptionMatcher, the type these matchers use for optional properties.
            /// </summary>
            private OptionMatcher ArgumentsPropMatcher;
            private IMatcher QueryOrResultsetNamePropMatcher;

            public SfCursorDeclarationMatcher(IMatcher NamePropMatcher, OptionMatcher ArgumentsPropMatcher, IMatcher QueryOrResultsetNamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                this.QueryOrResultsetNamePropMatcher = QueryOrResultsetNamePropMatcher;
            }

            /// <summary>
            /// Checks Name, then Arguments under the optional rule, then QueryOrResultsetName,
            /// stopping at the first unsuccessful result. For example, a node without Arguments
            /// matches only if ArgumentsPropMatcher is not Specified.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SfCursorDeclaration)
                {
                    ret = new MatchResult(true);
                    var im = NamePropMatcher.MatchCompound(((SfCursorDeclaration)(compound)).Name);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                    im = (((SfCursorDeclaration)(compound)).Arguments.HasValue && this.ArgumentsPropMatcher.Specified) ?
                        this.ArgumentsPropMatcher.Matcher.MatchCompound(((SfCursorDeclaration)(compound)).Arguments.Value) :
                        ((!((SfCursorDeclaration)(compound)).Arguments.HasValue && !this.ArgumentsPropMatcher.Specified) ?
                        new MatchResult(true) :
                        MatchResult.Fail);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                    im = QueryOrResultsetNamePropMatcher.MatchCompound(((SfCursorDeclaration)(compound)).QueryOrResultsetName);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                }
                else
                {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Nested enumeration in the same property order as Match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is SfCursorDeclaration)
                {
                    SfCursorDeclaration c = (SfCursorDeclaration)compound;
                    foreach (IMatchResult B in NamePropMatcher.MultiMatchCompound(c.Name, currBs, ctxt))
                    {
                        currBs = B;
                        System.Collections.Generic.IEnumerable<IMatchResult> tmpM;
                        // An Arguments presence mismatch gives an empty array, so that Name
                        // alternative yields nothing.
                        tmpM = (((SfCursorDeclaration)(compound)).Arguments.HasValue && this.ArgumentsPropMatcher.Specified) ?
                            (this.ArgumentsPropMatcher.Matcher.MultiMatchCompound(((SfCursorDeclaration)(compound)).Arguments.Value, currBs, ctxt)) :
                            ((!((SfCursorDeclaration)(compound)).Arguments.HasValue && !this.ArgumentsPropMatcher.Specified) ?
                            MatchResult.SingleElementSequence(currBs) :
                            new MatchResult[] { });
                        foreach (IMatchResult B1 in tmpM)
                        {
                            currBs = B1;
                            foreach (IMatchResult B2 in QueryOrResultsetNamePropMatcher.MultiMatchCompound(c.QueryOrResultsetName, currBs, ctxt))
                            {
                                currBs = B2;
                                yield return currBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Three clauses, in the same order as matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCursorDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryOrResultsetName` :");
                this.QueryOrResultsetNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SfDefaultDDLCollation, which has a single required property, Literal.
        /// </summary>
        public class SfDefaultDDLCollationMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;

            public SfDefaultDDLCollationMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// The result is the Literal sub-result merged into an initial success, or that
            /// sub-result itself when it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SfDefaultDDLCollation)
                {
                    ret = new MatchResult(true);
                    var im = LiteralPropMatcher.MatchCompound(((SfDefaultDDLCollation)(compound)).Literal);
                    if (!im.Success)
                        return im;
                    ret = ret.Combine(im);
                }
                else
                {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields one result for each way Literal matches, each one continuing from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is SfDefaultDDLCollation)
                {
                    SfDefaultDDLCollation c = (SfDefaultDDLCollation)compound;
                    foreach (IMatchResult B in LiteralPropMatcher.MultiMatchCompound(c.Literal, currBs, ctxt))
                    {
                        currBs = B;
                        yield return currBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDefaultDDLCollation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SfDefaultMode, a node type with no properties, so a match depends on the
        /// runtime type alone.
        /// </summary>
        public class SfDefaultModeMatcher : BaseTypeMatcher
        {
            public SfDefaultModeMatcher()
            {
            }

            /// <summary>
            /// Gives success when the node is an SfDefaultMode and MatchResult.Fail otherwise;
            /// there are no sub-results to combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SfDefaultMode)
                {
                    ret = new MatchResult(true);
                }
                else
                {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// For an SfDefaultMode node, yields currBs once, unchanged, so no bindings are added.
            /// Any other node yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is SfDefaultMode)
                {
                    yield return currBs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// The pattern is only the type and placeholder, (SfDefaultMode _), with no property
            /// clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDefaultMode _");
                builder.Append(")");
            }
        }

        public partial class SfDefaultSequenceColumnOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the SequenceName property, given as a plain IMatcher.
            /// </summary>
            private IMatcher SequenceNamePropMatcher;
            /// <summary>
            /// OriginalSpecification is held as an OptionMatcher, the type the other matchers here
            /// use for optional properties.
            /// </summary>
            private OptionMatcher OriginalSpecificationPropMatcher;

            /// <summary>
            /// Stores the two property sub-matchers, in the same order as the constructor
            /// parameters.
            /// </summary>
            public SfDefaultSequenceColumnOptionMatcher(IMatcher SequenceNamePropMatcher, OptionMatcher OriginalSpecificationPropMatcher)
            {
                this.SequenceNamePropMatcher = SequenceNamePropMatcher;
                this.OriginalSpecificationPropMatcher = OriginalSpecificationPropMatcher;
            }
        }
    }
}
