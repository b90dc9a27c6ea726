/*
 * Matchers for Spark SQL syntax tree nodes: each one tests whether a node is its one node type and
 * then checks that node's properties, one at a time and in a fixed order, against the sub-matchers
 * it was built with. Match gives one yes-or-no result that gathers every property's result with
 * Combine. MultiMatchCompound is a lazy iterator instead: the current bindings are passed into
 * each property's matcher in turn, and one result is yielded for each way all properties can
 * match. GenerateMatchinePattern writes the same checks back out as pattern text. A property that
 * may be absent is handled through an OptionMatcher, whose Specified flag says whether the pattern
 * expects a value there.
 */
namespace Miberia.Spark.Sql.Ast.AMG
{
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class SparkIntervalUnitValueMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Keeps the three property matchers used by Match, MultiMatchCompound and
        /// GenerateMatchinePattern. The sign goes through an OptionMatcher because a node's Sign
        /// may have no value.
        /// </summary>
        public SparkIntervalUnitValueMatcher(OptionMatcher SignPropMatcher, IMatcher ValuePropMatcher, IMatcher UnitPropMatcher)
        {
            this.SignPropMatcher = SignPropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
            this.UnitPropMatcher = UnitPropMatcher;
        }

        /// <summary>
        /// Fails at once when the node is some other type. Otherwise it checks Sign, then Value,
        /// then Unit, and returns the first failing sub-result as it is, so a caller sees that
        /// property's own failure rather than a generic one. If all three succeed, the result is
        /// all three combined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult r;
            if (compound is SparkIntervalUnitValue)
            {
                IMatchResult r_;
                var tpd = (SparkIntervalUnitValue)compound;
                r = new MatchResult(true);
                // The rule for an optional property: a value that is present is only checked when
                // the pattern specifies a matcher; when both the value and the matcher are absent
                // the check succeeds; when only one of them is there, the match fails. For
                // example, a node with no sign against a pattern that expects a sign gives
                // MatchResult.Fail.
                if (tpd.Sign.HasValue && SignPropMatcher.Specified)
                    r_ = SignPropMatcher.Matcher.MatchCompound(tpd.Sign.Value);
                else if (!tpd.Sign.HasValue && !SignPropMatcher.Specified)
                    r_ = new MatchResult(true);
                else
                    r_ = MatchResult.Fail;
                if (!r_.Success)
                    return r_;
                // Results are combined only after the success check, so a failed sub-result never
                // gets into r.
                r = r.Combine(r_);
                r_ = ValuePropMatcher.MatchAtom(tpd.Value);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                r_ = UnitPropMatcher.MatchAtom(tpd.Unit);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
            }
            else
                r = MatchResult.Fail;
            return r;
        }

        /// <summary>
        /// Sends the bindings through Sign, then Value, then Unit as nested loops, so each
        /// combination of alternatives is yielded once. If the node is another type, nothing is
        /// yielded. Because this is an iterator, no property matcher runs until the caller starts
        /// enumerating.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult b = currBs;
            if (compound is SparkIntervalUnitValue)
            {
                var tpd = (SparkIntervalUnitValue)compound;
                IEnumerable<IMatchResult> BAP;
                if (tpd.Sign.HasValue && SignPropMatcher.Specified)
                    BAP = SignPropMatcher.Matcher.MultiMatchCompound(tpd.Sign.Value, b, ctxt);
                else
                {
                    // The same presence rule as in Match: when only one of the sign or its matcher
                    // is present, the sequence ends empty. When both are absent, the current
                    // bindings go on unchanged as a single-element sequence.
                    if (tpd.Sign.HasValue || SignPropMatcher.Specified) yield break;
                    BAP = MatchResult.SingleElementSequence(b);
                }
                // Each inner loop starts from the bindings that the loop around it produced. For
                // example, if Value yields two results and Unit accepts both of them, two results
                // come out.
                foreach (var BAQ in BAP)
                {
                    b = BAQ;
                    foreach (var BAR in ValuePropMatcher.MultiMatchAtom(tpd.Value, b, ctxt))
                    {
                        b = BAR;
                        foreach (var BAS in UnitPropMatcher.MultiMatchAtom(tpd.Unit, b, ctxt))
                        {
                            b = BAS;
                            yield return b;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the node type with the placeholder _ followed by each property's pattern joined
        /// with &amp;, for example "(SparkIntervalUnitValue _: ((@`_.Sign` :…)&amp;(@`_.Value`
        /// :…)&amp;(@`_.Unit` :…)))". The order of the properties here is the same as the order
        /// they are checked in.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SparkIntervalUnitValue _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Sign` :");
            this.SignPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            this.ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Unit` :");
            this.UnitPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a multi-unit interval node by applying a sequence matcher to its Units list.
    /// </summary>
    public class SparkMultiUnitsIntervalExprMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// A sequence matcher over the interval-unit elements, so it can match a whole list and not
        /// just one node.
        /// </summary>
        private ISeqMatcher<Miberia.Spark.Sql.Ast.SparkIntervalUnitValue> UnitsPropMatcher;

        public SparkMultiUnitsIntervalExprMatcher(ISeqMatcher<Miberia.Spark.Sql.Ast.SparkIntervalUnitValue> UnitsPropMatcher)
        {
            this.UnitsPropMatcher = UnitsPropMatcher;
        }

        /// <summary>
        /// A type check followed by a single sequence match of Units starting at position 0. A
        /// failing sequence result is returned as it is.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult r;
            if (compound is SparkMultiUnitsIntervalExpr)
            {
                IMatchResult r_;
                var tpd = (SparkMultiUnitsIntervalExpr)compound;
                r = new MatchResult(true);
                r_ = UnitsPropMatcher.Match(0, tpd.Units);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
            }
            else
                r = MatchResult.Fail;
            return r;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult b = currBs;
            if (compound is SparkMultiUnitsIntervalExpr)
            {
                var tpd = (SparkMultiUnitsIntervalExpr)compound;
                // The sequence matcher yields alternatives from position 0 with the current
                // bindings, and each one is passed on unchanged.
                foreach (var BAT in UnitsPropMatcher.MultiMatch(0, tpd.Units, b, ctxt))
                {
                    b = BAT;
                    yield return b;
                }
            }
        }
        /// <summary>
        /// Writes a pattern that has only the Units property, for example
        /// "(SparkMultiUnitsIntervalExpr _: ((@`_.Units` :…)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SparkMultiUnitsIntervalExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Units` :");
            this.UnitsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a file-source FROM element by its format and its path, and both are matched as
    /// atoms.
    /// </summary>
    public class SparkFileFromElementMatcher : BaseTypeMatcher
    {
        private IMatcher FileFormatPropMatcher;

        private IMatcher FilePathPropMatcher;

        public SparkFileFromElementMatcher(IMatcher FileFormatPropMatcher, IMatcher FilePathPropMatcher)
        {
            this.FileFormatPropMatcher = FileFormatPropMatcher;
            this.FilePathPropMatcher = FilePathPropMatcher;
        }

        /// <summary>
        /// Checks FileFormat before FilePath. A failure in the format means the path is never
        /// looked at, and that failure result is what gets returned.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult r;
            if (compound is SparkFileFromElement)
            {
                IMatchResult r_;
                var tpd = (SparkFileFromElement)compound;
                r = new MatchResult(true);
                r_ = FileFormatPropMatcher.MatchAtom(tpd.FileFormat);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                r_ = FilePathPropMatcher.MatchAtom(tpd.FilePath);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
            }
            else
                r = MatchResult.Fail;
            return r;
        }

        /// <summary>
        /// Nested loops thread the bindings from each FileFormat alternative into the FilePath
        /// matching, so the number of results is the sum, over the format alternatives, of how many
        /// path matches each one allows.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult b = currBs;
            if (compound is SparkFileFromElement)
            {
                var tpd = (SparkFileFromElement)compound;
                foreach (var BAU in FileFormatPropMatcher.MultiMatchAtom(tpd.FileFormat, b, ctxt))
                {
                    b = BAU;
                    foreach (var BAV in FilePathPropMatcher.MultiMatchAtom(tpd.FilePath, b, ctxt))
                    {
                        b = BAV;
                        yield return b;
                    }
                }
            }
        }
        /// <summary>
        /// The output looks like "(SparkFileFromElement _: ((@`_.FileFormat` :…)&amp;(@`_.FilePath`
        /// :…)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SparkFileFromElement _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.FileFormat` :");
            this.FileFormatPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.FilePath` :");
            this.FilePathPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a lateral table factor by its derived table, which is matched as a compound node,
    /// and by its list of table-factor options, which uses a sequence matcher.
    /// </summary>
    public class SparkLateralTableFactorMatcher : BaseTypeMatcher
    {
        private IMatcher DerivedTablePropMatcher;

        private ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;

        public SparkLateralTableFactorMatcher(IMatcher DerivedTablePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
        {
            this.DerivedTablePropMatcher = DerivedTablePropMatcher;
            this.OptionsPropMatcher = OptionsPropMatcher;
        }

        /// <summary>
        /// Checks the derived table first and the options second. The first failure ends the match
        /// and is returned.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult r;
            if (compound is SparkLateralTableFactor)
            {
                IMatchResult r_;
                var tpd = (SparkLateralTableFactor)compound;
                r = new MatchResult(true);
                r_ = DerivedTablePropMatcher.MatchCompound(tpd.DerivedTable);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                // Options are matched as a list starting at position 0, so the pattern's sequence
                // matcher decides how the list's length and order are handled.
                r_ = OptionsPropMatcher.Match(0, tpd.Options);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
            }
            else
                r = MatchResult.Fail;
            return r;
        }

        /// <summary>
        /// For every binding set that the derived-table matcher produces, the options list is
        /// matched once again from position 0 with those bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult b = currBs;
            if (compound is SparkLateralTableFactor)
            {
                var tpd = (SparkLateralTableFactor)compound;
                foreach (var BAW in DerivedTablePropMatcher.MultiMatchCompound(tpd.DerivedTable, b, ctxt))
                {
                    b = BAW;
                    foreach (var BAX in OptionsPropMatcher.MultiMatch(0, tpd.Options, b, ctxt))
                    {
                        b = BAX;
                        yield return b;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the two properties in the order they are checked: DerivedTable, then Options.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SparkLateralTableFactor _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.DerivedTable` :");
            this.DerivedTablePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Options` :");
            this.OptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an insert body across eight properties. OverwriteInto and InsertionTarget are always
    /// present. The other six may be absent and each uses an OptionMatcher, and all of them follow
    /// the same presence rule.
    /// </summary>
    public class SparkInsertIntoBodyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matched as an atom, and it is the first property checked in every method here.
        /// </summary>
        private IMatcher OverwriteIntoPropMatcher;

        /// <summary>
        /// Table and Into hold atom values, while PartitionClause, ByExpr, ReplaceWhereClause and
        /// InsertBody hold compound nodes, so their inner matchers are called through MatchAtom or
        /// MatchCompound to suit.
        /// </summary>
        private OptionMatcher TablePropMatcher;

        private OptionMatcher IntoPropMatcher;

        private IMatcher InsertionTargetPropMatcher;

        private OptionMatcher PartitionClausePropMatcher;

        private OptionMatcher ByExprPropMatcher;

        private OptionMatcher ReplaceWhereClausePropMatcher;

        private OptionMatcher InsertBodyPropMatcher;

        /// <summary>
        /// The order of the parameters is the same as the order the properties are checked in and
        /// written out in the pattern.
        /// </summary>
        public SparkInsertIntoBodyMatcher(IMatcher OverwriteIntoPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher ByExprPropMatcher, OptionMatcher ReplaceWhereClausePropMatcher, OptionMatcher InsertBodyPropMatcher)
        {
            this.OverwriteIntoPropMatcher = OverwriteIntoPropMatcher;
            this.TablePropMatcher = TablePropMatcher;
            this.IntoPropMatcher = IntoPropMatcher;
            this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
            this.PartitionClausePropMatcher = PartitionClausePropMatcher;
            this.ByExprPropMatcher = ByExprPropMatcher;
            this.ReplaceWhereClausePropMatcher = ReplaceWhereClausePropMatcher;
            this.InsertBodyPropMatcher = InsertBodyPropMatcher;
        }

        /// <summary>
        /// Goes through the eight properties in a fixed order and returns at the first one that
        /// fails. A node missing PartitionClause against a pattern that specifies one therefore
        /// fails without ByExpr, ReplaceWhereClause or InsertBody ever being looked at.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult r;
            if (compound is SparkInsertIntoBody)
            {
                IMatchResult r_;
                var tpd = (SparkInsertIntoBody)compound;
                r = new MatchResult(true);
                r_ = OverwriteIntoPropMatcher.MatchAtom(tpd.OverwriteInto);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                // Table is an atom value. When both the value and the matcher are present, it is
                // checked with MatchAtom.
                if (tpd.Table.HasValue && TablePropMatcher.Specified)
                    r_ = TablePropMatcher.Matcher.MatchAtom(tpd.Table.Value);
                else if (!tpd.Table.HasValue && !TablePropMatcher.Specified)
                    r_ = new MatchResult(true);
                else
                    r_ = MatchResult.Fail;
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                if (tpd.Into.HasValue && IntoPropMatcher.Specified)
                    r_ = IntoPropMatcher.Matcher.MatchAtom(tpd.Into.Value);
                else if (!tpd.Into.HasValue && !IntoPropMatcher.Specified)
                    r_ = new MatchResult(true);
                else
                    r_ = MatchResult.Fail;
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                // InsertionTarget is required and is matched as a compound with no presence check.
                r_ = InsertionTargetPropMatcher.MatchCompound(tpd.InsertionTarget);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                // The optional clauses from here on hold compound nodes, so the matcher that was
                // specified is called with MatchCompound.
                if (tpd.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
                    r_ = PartitionClausePropMatcher.Matcher.MatchCompound(tpd.PartitionClause.Value);
                else if (!tpd.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                    r_ = new MatchResult(true);
                else
                    r_ = MatchResult.Fail;
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                if (tpd.ByExpr.HasValue && ByExprPropMatcher.Specified)
                    r_ = ByExprPropMatcher.Matcher.MatchCompound(tpd.ByExpr.Value);
                else if (!tpd.ByExpr.HasValue && !ByExprPropMatcher.Specified)
                    r_ = new MatchResult(true);
                else
                    r_ = MatchResult.Fail;
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                if (tpd.ReplaceWhereClause.HasValue && ReplaceWhereClausePropMatcher.Specified)
                    r_ = ReplaceWhereClausePropMatcher.Matcher.MatchCompound(tpd.ReplaceWhereClause.Value);
                else if (!tpd.ReplaceWhereClause.HasValue && !ReplaceWhereClausePropMatcher.Specified)
                    r_ = new MatchResult(true);
                else
                    r_ = MatchResult.Fail;
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                if (tpd.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
                    r_ = InsertBodyPropMatcher.Matcher.MatchCompound(tpd.InsertBody.Value);
                else if (!tpd.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                    r_ = new MatchResult(true);
                else
                    r_ = MatchResult.Fail;
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
            }
            else
                r = MatchResult.Fail;
            return r;
        }

        /// <summary>
        /// An eight-level nested iteration in which every level takes the bindings produced by the
        /// level above it. One result is yielded for each way all eight properties can match
        /// together.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult b = currBs;
            if (compound is SparkInsertIntoBody)
            {
                var tpd = (SparkInsertIntoBody)compound;
                foreach (var BAY in OverwriteIntoPropMatcher.MultiMatchAtom(tpd.OverwriteInto, b, ctxt))
                {
                    b = BAY;
                    IEnumerable<IMatchResult> BBB;
                    // When only one of the Table value or its matcher is present, break leaves the
                    // outer loop. The test does not depend on the bindings, so it fails on the
                    // first pass, before anything has been yielded, and the sequence ends empty.
                    if (tpd.Table.HasValue && TablePropMatcher.Specified)
                        BBB = TablePropMatcher.Matcher.MultiMatchAtom(tpd.Table.Value, b, ctxt);
                    else if (!tpd.Table.HasValue && !TablePropMatcher.Specified)
                        BBB = MatchResult.SingleElementSequence(b);
                    else
                        break;
                    foreach (var BBC in BBB)
                    {
                        b = BBC;
                        IEnumerable<IMatchResult> BBE;
                        // A presence mismatch ends the whole enumeration. Because the test depends
                        // only on the node and the pattern, it comes before any result is yielded,
                        // so a mismatch gives no results at all.
                        if (tpd.Into.HasValue && IntoPropMatcher.Specified)
                            BBE = IntoPropMatcher.Matcher.MultiMatchAtom(tpd.Into.Value, b, ctxt);
                        else if (!tpd.Into.HasValue && !IntoPropMatcher.Specified)
                            BBE = MatchResult.SingleElementSequence(b);
                        else
                            yield break;
                        foreach (var BBF in BBE)
                        {
                            b = BBF;
                            // InsertionTarget, which is required, is matched for each binding set
                            // that survives the Into check.
                            foreach (var BBI in InsertionTargetPropMatcher.MultiMatchCompound(tpd.InsertionTarget, b, ctxt))
                            {
                                b = BBI;
                                IEnumerable<IMatchResult> BBK;
                                if (tpd.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
                                    BBK = PartitionClausePropMatcher.Matcher.MultiMatchCompound(tpd.PartitionClause.Value, b, ctxt);
                                else if (!tpd.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                                    BBK = MatchResult.SingleElementSequence(b);
                                else
                                    yield break;
                                foreach (var BBL in BBK)
                                {
                                    b = BBL;
                                    IEnumerable<IMatchResult> BBN;
                                    // BBQ is declared here but is assigned in the next loop down,
                                    // once for each ByExpr alternative.
                                    IEnumerable<IMatchResult> BBQ;
                                    // ByExpr uses the same three-way presence check. When both are
                                    // absent, the current bindings are wrapped as a single element
                                    // so the nesting goes on unchanged.
                                    if (tpd.ByExpr.HasValue && ByExprPropMatcher.Specified)
                                        BBN = ByExprPropMatcher.Matcher.MultiMatchCompound(tpd.ByExpr.Value, b, ctxt);
                                    else if (!tpd.ByExpr.HasValue && !ByExprPropMatcher.Specified)
                                        BBN = MatchResult.SingleElementSequence(b);
                                    else
                                        yield break;
                                    foreach (var BBO in BBN)
                                    {
                                        b = BBO;
                                        if (tpd.ReplaceWhereClause.HasValue && ReplaceWhereClausePropMatcher.Specified)
                                            BBQ = ReplaceWhereClausePropMatcher.Matcher.MultiMatchCompound(tpd.ReplaceWhereClause.Value, b, ctxt);
                                        else if (!tpd.ReplaceWhereClause.HasValue && !ReplaceWhereClausePropMatcher.Specified)
                                            BBQ = MatchResult.SingleElementSequence(b);
                                        else
                                            yield break;
                                        foreach (var BBR in BBQ)
                                        {
                                            b = BBR;
                                            IEnumerable<IMatchResult> BBT;
                                            // InsertBody is the last property and the innermost
                                            // level, and its results are the final bindings.
                                            if (tpd.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
                                                BBT = InsertBodyPropMatcher.Matcher.MultiMatchCompound(tpd.InsertBody.Value, b, ctxt);
                                            else if (!tpd.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                                                BBT = MatchResult.SingleElementSequence(b);
                                            else
                                                yield break;
                                            // Each binding set that gets this far has passed all
                                            // eight properties.
                                            foreach (var BBU in BBT)
                                            {
                                                b = BBU;
                                                yield return b;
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
        /// Writes all eight properties joined with &amp; in the order they are checked, each as
        /// "(@`_.Name` :" followed by its sub-pattern and a closing parenthesis.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SparkInsertIntoBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OverwriteInto` :");
            this.OverwriteIntoPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Table` :");
            this.TablePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Into` :");
            this.IntoPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.InsertionTarget` :");
            this.InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.PartitionClause` :");
            this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ByExpr` :");
            this.ByExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ReplaceWhereClause` :");
            this.ReplaceWhereClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.InsertBody` :");
            this.InsertBodyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class SparkInsertStatementBodyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The target and source table names are both matched as compound nodes.
        /// </summary>
        private IMatcher NameTargetTablePropMatcher;

        private IMatcher NameSourceTablePropMatcher;

        /// <summary>
        /// Keeps the target-name matcher and the source-name matcher, which Match uses in that
        /// order.
        /// </summary>
        public SparkInsertStatementBodyMatcher(IMatcher NameTargetTablePropMatcher, IMatcher NameSourceTablePropMatcher)
        {
            this.NameTargetTablePropMatcher = NameTargetTablePropMatcher;
            this.NameSourceTablePropMatcher = NameSourceTablePropMatcher;
        }

        /// <summary>
        /// Checks the type, then the target table name, then the source table name. The first
        /// failure is returned as it is, and two successes are combined into a single result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult r;
            if (compound is SparkInsertStatementBody)
            {
                IMatchResult r_;
                var tpd = (SparkInsertStatementBody)compound;
                r = new MatchResult(true);
                r_ = NameTargetTablePropMatcher.MatchCompound(tpd.NameTargetTable);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
                r_ = NameSourceTablePropMatcher.MatchCompound(tpd.NameSourceTable);
                if (!r_.Success)
                    return r_;
                r = r.Combine(r_);
            }
            else
                r = MatchResult.Fail;
            return r;
        }
    }
}
}
