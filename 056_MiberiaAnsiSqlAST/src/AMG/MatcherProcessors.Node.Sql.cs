#pragma warning disable
// below are all the type definitions for the patterns

using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class SqlCastOperandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The operand holds one of two alternatives, chosen by Kind. Results come only when
            /// the node's Kind equals the Kind this matcher expects. Kind 1 sends Value1 to the
            /// sub-matcher and Kind 2 sends Value2; any other kind ends the sequence empty. For
            /// example, a node of Kind 2 checked by a matcher expecting Kind 2 runs the sub-matcher
            /// on Value2, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                // A node of another type yields an empty sequence, not a failure result, so
                // callers treat "no results" as no match.
                if ((compound is SqlCastOperand))
                {
                    var _ = ((SqlCastOperand)compound);
                    // A node whose active alternative differs from the expected one also yields
                    // nothing, and the sub-matcher is never called.
                    if (_.Operand.Kind == this.OperandPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> seq;
                        // Kind is compared by its integer value: 1 selects Value1 and 2 selects
                        // Value2. Each value is cast to ICompound so that the shared sub-matcher
                        // can take either alternative.
                        if ((int)_.Operand.Kind == 1)
                            seq = this.OperandPropMatcher.Matcher.MultiMatchCompound((ICompound)_.Operand.Value1, result, ctxt);
                        else if ((int)_.Operand.Kind == 2)
                            seq = this.OperandPropMatcher.Matcher.MultiMatchCompound((ICompound)_.Operand.Value2, result, ctxt);
                        else
                            yield break;
                        // Every result from the sub-matcher is passed on unchanged and in order,
                        // and the sequence is consumed lazily as the caller enumerates.
                        foreach (var r in seq)
                        {
                            result = r;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name, binds the node to "_", and nests the operand's sub-pattern
            /// under the "@`_.Operand` :" label. If the sub-matcher writes X, the output is
            /// "(SqlCastOperand _: ((@`_.Operand` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCastOperand _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Operand` :");
                this.OperandPropMatcher.GenerateMatchinePattern(builder);
                // These three closing parentheses balance the three opened above; the
                // sub-matcher's text must sit between them so that the nesting stays intact.
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCastTargetDomainName node, then checks its DomainName property with one
        /// sub-matcher.
        /// </summary>
        public class SqlCastTargetDomainNameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The sub-matcher applied to DomainName; it is set once in the constructor and never
            /// replaced.
            /// </summary>
            private IMatcher DomainNamePropMatcher;

            public SqlCastTargetDomainNameMatcher(IMatcher DomainNamePropMatcher)
            {
                this.DomainNamePropMatcher = DomainNamePropMatcher;
            }
            /// <summary>
            /// Single-result matching: a type check, then one property check, with the results
            /// merged by Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCastTargetDomainName))
                {
                    IMatchResult temp;
                    var _ = ((SqlCastTargetDomainName)compound);
                    // Starts from a plain success so that Combine has a base to merge the property
                    // result into.
                    result = new MatchResult(true);
                    temp = DomainNamePropMatcher.MatchCompound((ICompound)_.DomainName);
                    // Hands back the sub-matcher's own failed result rather than MatchResult.Fail,
                    // so whatever that result carries reaches the caller.
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Multi-result matching: currBs is passed into the sub-matcher as its starting state,
            /// so what was matched earlier carries into every yielded result. A node of another
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCastTargetDomainName))
                {
                    var _ = ((SqlCastTargetDomainName)compound);
                    foreach (var r in this.DomainNamePropMatcher.MultiMatchCompound((ICompound)_.DomainName, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Produces "(SqlCastTargetDomainName _: ((@`_.DomainName` :X)))", where X is the
            /// sub-matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCastTargetDomainName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DomainName` :");
                this.DomainNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCastTargetExpr node and checks its Target property with one sub-matcher. It
        /// follows the same Match, MultiMatchCompound and pattern steps as the domain-name matcher
        /// above.
        /// </summary>
        public class SqlCastTargetExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher TargetPropMatcher;

            public SqlCastTargetExprMatcher(IMatcher TargetPropMatcher)
            {
                this.TargetPropMatcher = TargetPropMatcher;
            }
            /// <summary>
            /// Returns a failure at once if Target does not match; on success it returns a fresh
            /// success combined with Target's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCastTargetExpr))
                {
                    IMatchResult temp;
                    var _ = ((SqlCastTargetExpr)compound);
                    result = new MatchResult(true);
                    // Target is cast to ICompound, because sub-matchers take only compound nodes.
                    temp = TargetPropMatcher.MatchCompound((ICompound)_.Target);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields one result for each way the Target sub-matcher can match, each built on
            /// currBs; if Target cannot match, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCastTargetExpr))
                {
                    var _ = ((SqlCastTargetExpr)compound);
                    foreach (var r in this.TargetPropMatcher.MultiMatchCompound((ICompound)_.Target, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// The property label is "@`_.Target`", which names the field actually read in Match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCastTargetExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Target` :");
                this.TargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCastTargetType node and checks its TypeTarget property.
        /// </summary>
        public class SqlCastTargetTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher TypeTargetPropMatcher;

            public SqlCastTargetTypeMatcher(IMatcher TypeTargetPropMatcher)
            {
                this.TypeTargetPropMatcher = TypeTargetPropMatcher;
            }
            /// <summary>
            /// A wrong node type gives MatchResult.Fail; a TypeTarget that does not match gives the
            /// sub-matcher's failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCastTargetType))
                {
                    IMatchResult temp;
                    var _ = ((SqlCastTargetType)compound);
                    result = new MatchResult(true);
                    temp = TypeTargetPropMatcher.MatchCompound((ICompound)_.TypeTarget);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Passes the TypeTarget sub-matcher's results through one by one, lazily, as the
            /// caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCastTargetType))
                {
                    var _ = ((SqlCastTargetType)compound);
                    foreach (var r in this.TypeTargetPropMatcher.MultiMatchCompound((ICompound)_.TypeTarget, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Pattern text for a SqlCastTargetType node with its TypeTarget sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCastTargetType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeTarget` :");
                this.TypeTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCharacterSet node and checks its Name property with one sub-matcher.
        /// </summary>
        public class SqlCharacterSetMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public SqlCharacterSetMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Success needs two things: the node is a SqlCharacterSet, and NamePropMatcher accepts
            /// its Name.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCharacterSet))
                {
                    IMatchResult temp;
                    var _ = ((SqlCharacterSet)compound);
                    result = new MatchResult(true);
                    temp = NamePropMatcher.MatchCompound((ICompound)_.Name);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Every Name match that builds on currBs is yielded; a node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCharacterSet))
                {
                    var _ = ((SqlCharacterSet)compound);
                    foreach (var r in this.NamePropMatcher.MultiMatchCompound((ICompound)_.Name, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Pattern text for a SqlCharacterSet node, with Name nested under its label.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCharacterSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCheckBody node and checks its SeachCondition property; the field,
        /// constructor argument and pattern label all use that spelling, the same as the node's
        /// property.
        /// </summary>
        public class SqlCheckBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher SeachConditionPropMatcher;

            public SqlCheckBodyMatcher(IMatcher SeachConditionPropMatcher)
            {
                this.SeachConditionPropMatcher = SeachConditionPropMatcher;
            }
            /// <summary>
            /// Checks the node type, then the SeachCondition sub-matcher, and combines the two on
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCheckBody))
                {
                    IMatchResult temp;
                    var _ = ((SqlCheckBody)compound);
                    result = new MatchResult(true);
                    temp = SeachConditionPropMatcher.MatchCompound((ICompound)_.SeachCondition);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Lazily yields each result of matching SeachCondition, each starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCheckBody))
                {
                    var _ = ((SqlCheckBody)compound);
                    foreach (var r in this.SeachConditionPropMatcher.MultiMatchCompound((ICompound)_.SeachCondition, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// The label "@`_.SeachCondition`" must stay the same as the property read in Match and
            /// MultiMatchCompound so that the pattern describes what is actually tested.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCheckBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SeachCondition` :");
                this.SeachConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCloseStatement node and checks its Value property with one sub-matcher.
        /// </summary>
        public class SqlCloseStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher ValuePropMatcher;

            public SqlCloseStatementMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            /// <summary>
            /// Returns the failed result from Value's sub-matcher, or MatchResult.Fail if the node
            /// is of another type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCloseStatement))
                {
                    IMatchResult temp;
                    var _ = ((SqlCloseStatement)compound);
                    result = new MatchResult(true);
                    temp = ValuePropMatcher.MatchCompound((ICompound)_.Value);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Enumerates the Value sub-matcher's results on top of currBs and yields each one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCloseStatement))
                {
                    var _ = ((SqlCloseStatement)compound);
                    foreach (var r in this.ValuePropMatcher.MultiMatchCompound((ICompound)_.Value, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Pattern text for a SqlCloseStatement node with its Value sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCloseStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCloseStatementName node and checks its Name property; it differs from
        /// SqlCloseStatementMatcher only in the node type and the property it reads.
        /// </summary>
        public class SqlCloseStatementNameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public SqlCloseStatementNameMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// One pass: type check, Name check, then Combine on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCloseStatementName))
                {
                    IMatchResult temp;
                    var _ = ((SqlCloseStatementName)compound);
                    result = new MatchResult(true);
                    temp = NamePropMatcher.MatchCompound((ICompound)_.Name);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields each Name match in turn, each starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCloseStatementName))
                {
                    var _ = ((SqlCloseStatementName)compound);
                    foreach (var r in this.NamePropMatcher.MultiMatchCompound((ICompound)_.Name, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Pattern text for a SqlCloseStatementName node with its Name sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCloseStatementName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCollate node and checks its CollationName property with one sub-matcher.
        /// </summary>
        public class SqlCollateMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher CollationNamePropMatcher;

            public SqlCollateMatcher(IMatcher CollationNamePropMatcher)
            {
                this.CollationNamePropMatcher = CollationNamePropMatcher;
            }
            /// <summary>
            /// Fails on a wrong node type or a CollationName that does not match; otherwise returns
            /// a success merged with the CollationName result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCollate))
                {
                    IMatchResult temp;
                    var _ = ((SqlCollate)compound);
                    result = new MatchResult(true);
                    temp = CollationNamePropMatcher.MatchCompound((ICompound)_.CollationName);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields every CollationName result built on currBs, lazily.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlCollate))
                {
                    var _ = ((SqlCollate)compound);
                    foreach (var r in this.CollationNamePropMatcher.MultiMatchCompound((ICompound)_.CollationName, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Pattern text for a SqlCollate node with its CollationName sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCollate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CollationName` :");
                this.CollationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlColumnNameDataType node, which has a required ColumnName and an optional
        /// DataType. Both have to match, and ColumnName is always checked first.
        /// </summary>
        public class SqlColumnNameDataTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;

            /// <summary>
            /// For optional properties: Specified says whether the pattern expects a value, and
            /// Matcher checks that value when one is expected.
            /// </summary>
            private OptionMatcher DataTypePropMatcher;

            public SqlColumnNameDataTypeMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DataTypePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
            }
            /// <summary>
            /// Checks ColumnName, then DataType, and merges both into one result, stopping at the
            /// first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlColumnNameDataType))
                {
                    IMatchResult temp;
                    var _ = ((SqlColumnNameDataType)compound);
                    result = new MatchResult(true);
                    temp = ColumnNamePropMatcher.MatchCompound((ICompound)_.ColumnName);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Handles the four presence cases. Value present and expected: run the inner
                    // matcher. Absent and not expected: succeed without matching. Present but not
                    // expected, or expected but absent: fail. For example, a column with no
                    // DataType checked against a pattern that specifies one fails here.
                    if (_.DataType.HasValue && DataTypePropMatcher.Specified)
                        temp = DataTypePropMatcher.Matcher.MatchCompound((ICompound)_.DataType.Value);
                    else if (!_.DataType.HasValue && !DataTypePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    // On failure the partial result holding only ColumnName is dropped, and the
                    // DataType failure is returned.
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// For each way ColumnName can match, DataType is then matched starting from that
            /// result, and every combined result is yielded. Example: if ColumnName gives results A
            /// and B and DataType is absent and not expected, the sequence is A, B.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlColumnNameDataType))
                {
                    var _ = ((SqlColumnNameDataType)compound);
                    foreach (var r1 in this.ColumnNamePropMatcher.MultiMatchCompound((ICompound)_.ColumnName, result, ctxt))
                    {
                        IEnumerable<IMatchResult> seq;
                        result = r1;
                        // The presence check depends only on the node and on Specified, not on r1.
                        if (_.DataType.HasValue && DataTypePropMatcher.Specified)
                            seq = DataTypePropMatcher.Matcher.MultiMatchCompound((ICompound)_.DataType.Value, result, ctxt);
                        else if (!_.DataType.HasValue && !DataTypePropMatcher.Specified)
                            seq = MatchResult.SingleElementSequence(result);
                        else
                            break;
                        foreach (var r in seq)
                        {
                            result = r;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Joins the ColumnName and DataType sub-patterns with "&amp;". With sub-patterns X and
            /// Y it writes "(SqlColumnNameDataType _: ((@`_.ColumnName` :X)&amp;(@`_.DataType`
            /// :Y)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlColumnNameDataType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                // The option matcher writes its own text here, which includes whether the DataType
                // is expected at all.
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlColumnNameList node by running a sequence matcher over its ColumnNames
        /// items, which are of type SqlName.
        /// </summary>
        public class SqlColumnNameListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Matches a run of SqlName items, not a single compound; it receives a start index
            /// along with the sequence.
            /// </summary>
            private ISeqMatcher<SqlName> ColumnNamesPropMatcher;

            public SqlColumnNameListMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher)
            {
                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
            }
            /// <summary>
            /// A single sequence match over the whole list; its failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlColumnNameList))
                {
                    IMatchResult temp;
                    var _ = ((SqlColumnNameList)compound);
                    result = new MatchResult(true);
                    // Matching starts at index 0, so the pattern is applied from the first column
                    // name.
                    temp = ColumnNamesPropMatcher.Match(0, (ISequence<SqlName>)_.ColumnNames);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Yields each way the sequence matcher can match ColumnNames from index 0, each built
            /// on currBs; a sequence pattern can match in more than one way, and each way is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is SqlColumnNameList))
                {
                    var _ = ((SqlColumnNameList)compound);
                    foreach (var r in this.ColumnNamesPropMatcher.MultiMatch(0, (ISequence<SqlName>)_.ColumnNames, result, ctxt))
                    {
                        result = r;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Pattern text for a SqlColumnNameList node, with the sequence matcher's pattern under
            /// "@`_.ColumnNames`".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlColumnNameList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNames` :");
                this.ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SqlCommonTableExpressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Of the seven property matchers, QueryName and Query use plain matchers; the other
            /// five, this one included, are OptionMatchers, which pair a Specified flag with an
            /// inner Matcher.
            /// </summary>
            private OptionMatcher RecursivePropMatcher;

            private IMatcher QueryNamePropMatcher;

            private OptionMatcher WithColumnNameListPropMatcher;

            private OptionMatcher AasPropMatcher;

            private IMatcher QueryPropMatcher;

            private OptionMatcher SearchPropMatcher;

            private OptionMatcher CyclePropMatcher;

            /// <summary>
            /// Stores the seven sub-matchers in order: Recursive, QueryName, WithColumnNameList,
            /// Aas, Query, Search, Cycle. Arguments bind by position, so swapping two of the same
            /// type would silently attach a matcher to the wrong property.
            /// </summary>
            public SqlCommonTableExpressionMatcher(OptionMatcher RecursivePropMatcher, IMatcher QueryNamePropMatcher, OptionMatcher WithColumnNameListPropMatcher, OptionMatcher AasPropMatcher, IMatcher QueryPropMatcher, OptionMatcher SearchPropMatcher, OptionMatcher CyclePropMatcher)
            {
				this.RecursivePropMatcher = RecursivePropMatcher;
				this.QueryNamePropMatcher = QueryNamePropMatcher;
				this.WithColumnNameListPropMatcher = WithColumnNameListPropMatcher;
				this.AasPropMatcher = AasPropMatcher;
				this.QueryPropMatcher = QueryPropMatcher;
				this.SearchPropMatcher = SearchPropMatcher;
				this.CyclePropMatcher = CyclePropMatcher;
            }
        }
    }
}
