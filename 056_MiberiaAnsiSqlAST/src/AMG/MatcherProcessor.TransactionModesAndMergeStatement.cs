/*
 * Matchers for SQL transaction-mode and MERGE syntax-tree nodes. Each nested class accepts one
 * exact node type and then checks that node's properties, in a fixed order, with the sub-matchers
 * passed to its constructor. Match gives one result: it starts from a success, combines in each
 * property's result, and stops at the first property that fails. MultiMatchCompound is a lazy
 * enumerator that passes a running result through nested loops, one loop per property, and yields
 * every combination the sub-matchers allow. GenerateMatchinePattern writes the same structure as
 * text, so all three methods must list the properties in the same order.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlTransactionModeDiagnosticsSizeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes "(SqlTransactionModeDiagnosticsSize _: ((@`_.SimpleValueSpecification` :",
            /// then the sub-matcher's own pattern, then three closing parentheses. Those three
            /// close the property group, the property list and the type group, in that order, so
            /// the output stays balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTransactionModeDiagnosticsSize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SimpleValueSpecification` :");
                // The sub-matcher appends its text to the same builder at this point, so its
                // pattern ends up nested inside this property's parentheses.
                this.SimpleValueSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlTransactionModeIsolationLevel node whose IsolationLevel property satisfies
        /// the single sub-matcher given at construction.
        /// </summary>
        public class SqlTransactionModeIsolationLevelMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the IsolationLevel property. It is set once in the constructor and used by
            /// Match, MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            IMatcher IsolationLevelPropMatcher;
            public SqlTransactionModeIsolationLevelMatcher(IMatcher IsolationLevelPropMatcher)
            {
                this.IsolationLevelPropMatcher = IsolationLevelPropMatcher;
            }
            /// <summary>
            /// Any other node type gives MatchResult.Fail. For this type, the method starts from a
            /// success and combines it with the IsolationLevel result; if that result failed, it is
            /// returned as is instead.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                // The is test is false for null, so a null node also takes the Fail branch.
                if ((compound is SqlTransactionModeIsolationLevel))
                {
                    IMatchResult tmpVar;
                    // This cast cannot throw, because the is test above has already passed.
                    var _ = ((SqlTransactionModeIsolationLevel)(compound));
                    RESULT = new MatchResult(true);
                    tmpVar = this.IsolationLevelPropMatcher.MatchCompound(_.IsolationLevel);
                    // Returning the failed sub-result directly skips the Combine step, so the
                    // caller gets the sub-matcher's own failure rather than MatchResult.Fail.
                    if ((tmpVar.Success == false))
                    {
                        return tmpVar;
                    }
                    RESULT = RESULT.Combine(tmpVar);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
            /// <summary>
            /// Lazily yields every result the IsolationLevel sub-matcher produces when started from
            /// currBs. A node of another type yields an empty sequence rather than a failure
            /// result, so callers must read "no results" as "no match".
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmp = currBs;
                if ((compound is SqlTransactionModeIsolationLevel))
                {
                    var _ = ((SqlTransactionModeIsolationLevel)(compound));
                    foreach (IMatchResult iterRESULT in this.IsolationLevelPropMatcher.MultiMatchCompound(_.IsolationLevel, tmp, ctxt))
                    {
                        // With a single property, each item from the sub-matcher is yielded
                        // unchanged as a complete result.
                        tmp = iterRESULT;
                        yield return tmp;
                    }
                }
            }
            /// <summary>
            /// Output has the form "(SqlTransactionModeIsolationLevel _: ((@`_.IsolationLevel`
            /// :&lt;sub-pattern&gt;)))", where the sub-matcher writes &lt;sub-pattern&gt;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTransactionModeIsolationLevel _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IsolationLevel` :");
                this.IsolationLevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlByTargetSource node by checking its TargetSource property with one
        /// sub-matcher.
        /// </summary>
        public class SqlByTargetSourceMatcher : BaseTypeMatcher
        {
            IMatcher TargetSourcePropMatcher;
            public SqlByTargetSourceMatcher(IMatcher TargetSourcePropMatcher)
            {
                this.TargetSourcePropMatcher = TargetSourcePropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                if ((compound is SqlByTargetSource))
                {
                    IMatchResult tmpVar;
                    var _ = ((SqlByTargetSource)(compound));
                    RESULT = new MatchResult(true);
                    // TargetSource goes to MatchAtom rather than MatchCompound, so the sub-matcher
                    // checks it as a leaf value. MultiMatchCompound below uses MultiMatchAtom for
                    // the same property, and the two calls must stay consistent.
                    tmpVar = this.TargetSourcePropMatcher.MatchAtom(_.TargetSource);
                    if ((tmpVar.Success == false))
                    {
                        return tmpVar;
                    }
                    RESULT = RESULT.Combine(tmpVar);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmp = currBs;
                if ((compound is SqlByTargetSource))
                {
                    var _ = ((SqlByTargetSource)(compound));
                    // Every result the atom matcher yields from the incoming state is passed on,
                    // so this matcher yields exactly as many results as the sub-matcher does.
                    foreach (IMatchResult iterRESULT in this.TargetSourcePropMatcher.MultiMatchAtom(_.TargetSource, tmp, ctxt))
                    {
                        tmp = iterRESULT;
                        yield return tmp;
                    }
                }
            }
            /// <summary>
            /// Writes the same three-level parenthesised form as the other one-property matchers,
            /// labelling the property "@`_.TargetSource`".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlByTargetSource _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TargetSource` :");
                this.TargetSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches any SqlMergeDeleteSpecification node. The node type is the whole test: no
        /// property is checked, and the constructor takes no sub-matchers.
        /// </summary>
        public class SqlMergeDeleteSpecificationMatcher : BaseTypeMatcher
        {
            public SqlMergeDeleteSpecificationMatcher()
            {
            }
            /// <summary>
            /// A node of the right type gives a plain success with nothing to combine; any other
            /// type, including null, gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                if ((compound is SqlMergeDeleteSpecification))
                {
                    var _ = ((SqlMergeDeleteSpecification)(compound));
                    RESULT = new MatchResult(true);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
            /// <summary>
            /// For a node of this type, yields currBs once, unchanged, and otherwise yields
            /// nothing. It therefore never branches or changes the running result of an enclosing
            /// matcher.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmp = currBs;
                if ((compound is SqlMergeDeleteSpecification))
                {
                    var _ = ((SqlMergeDeleteSpecification)(compound));
                    yield return tmp;
                }
            }
            /// <summary>
            /// With no properties, the pattern is just "(SqlMergeDeleteSpecification _)", without
            /// the ": (...)" property list the other matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeDeleteSpecification _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlMergeInsertDefaultValuesBody node by checking its DefaultValues property as
        /// a compound node.
        /// </summary>
        public class SqlMergeInsertDefaultValuesBodyMatcher : BaseTypeMatcher
        {
            IMatcher DefaultValuesPropMatcher;
            public SqlMergeInsertDefaultValuesBodyMatcher(IMatcher DefaultValuesPropMatcher)
            {
                this.DefaultValuesPropMatcher = DefaultValuesPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                if ((compound is SqlMergeInsertDefaultValuesBody))
                {
                    IMatchResult tmpVar;
                    var _ = ((SqlMergeInsertDefaultValuesBody)(compound));
                    RESULT = new MatchResult(true);
                    // DefaultValues is required and is matched as a compound, so no presence check
                    // comes first.
                    tmpVar = this.DefaultValuesPropMatcher.MatchCompound(_.DefaultValues);
                    if ((tmpVar.Success == false))
                    {
                        return tmpVar;
                    }
                    RESULT = RESULT.Combine(tmpVar);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmp = currBs;
                if ((compound is SqlMergeInsertDefaultValuesBody))
                {
                    var _ = ((SqlMergeInsertDefaultValuesBody)(compound));
                    // The number of results yielded equals the number the DefaultValues
                    // sub-matcher yields from currBs.
                    foreach (IMatchResult iterRESULT in this.DefaultValuesPropMatcher.MultiMatchCompound(_.DefaultValues, tmp, ctxt))
                    {
                        tmp = iterRESULT;
                        yield return tmp;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeInsertDefaultValuesBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DefaultValues` :");
                this.DefaultValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlMergeInsertSpecification node on four properties. Columns, OverrideClause
        /// and WhereClause are optional on the node, and Body is required.
        /// </summary>
        public class SqlMergeInsertSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each optional property is paired with an OptionMatcher. Its Specified flag records
            /// whether the pattern expects a value, and its Matcher checks that value when one is
            /// expected.
            /// </summary>
            OptionMatcher ColumnsPropMatcher;
            OptionMatcher OverrideClausePropMatcher;
            /// <summary>
            /// Body is always present on the node, so it takes a plain IMatcher with no Specified
            /// flag.
            /// </summary>
            IMatcher BodyPropMatcher;
            OptionMatcher WhereClausePropMatcher;
            public SqlMergeInsertSpecificationMatcher(OptionMatcher ColumnsPropMatcher, OptionMatcher OverrideClausePropMatcher, IMatcher BodyPropMatcher, OptionMatcher WhereClausePropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.OverrideClausePropMatcher = OverrideClausePropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
                this.WhereClausePropMatcher = WhereClausePropMatcher;
            }
            /// <summary>
            /// Checks Columns, OverrideClause, Body and WhereClause in that order and returns at
            /// the first failure, so later properties are not examined once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                if ((compound is SqlMergeInsertSpecification))
                {
                    IMatchResult tmp;
                    var _ = ((SqlMergeInsertSpecification)(compound));
                    RESULT = new MatchResult(true);
                    // An optional property passes only when node and pattern agree. If the value
                    // is present and Specified is true, the wrapped matcher runs on the value. If
                    // the value is absent and Specified is false, the property passes with an
                    // empty success. Any mix fails: for example, a node with a column list checked
                    // against Specified false fails here without running any sub-matcher.
                    if (((_.Columns.HasValue == true)
                                && (this.ColumnsPropMatcher.Specified == true)))
                    {
                        tmp = this.ColumnsPropMatcher.Matcher.MatchCompound(_.Columns.Value);
                    }
                    else if (((_.Columns.HasValue == false)
                                && (this.ColumnsPropMatcher.Specified == false)))
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        // A mismatch in presence yields a plain Fail, which the check below
                        // returns at once.
                        tmp = MatchResult.Fail;
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    // OverrideClause follows the same presence rule as Columns, applied to its own
                    // value and OptionMatcher.
                    if (((_.OverrideClause.HasValue == true)
                                && (this.OverrideClausePropMatcher.Specified == true)))
                    {
                        tmp = this.OverrideClausePropMatcher.Matcher.MatchCompound(_.OverrideClause.Value);
                    }
                    else if (((_.OverrideClause.HasValue == false)
                                && (this.OverrideClausePropMatcher.Specified == false)))
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    // Body is required, so it is matched directly, with no presence check.
                    tmp = this.BodyPropMatcher.MatchCompound(_.Body);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    // WhereClause is checked last with the same presence rule. Its success is the
                    // final part combined into RESULT.
                    if (((_.WhereClause.HasValue == true)
                                && (this.WhereClausePropMatcher.Specified == true)))
                    {
                        tmp = this.WhereClausePropMatcher.Matcher.MatchCompound(_.WhereClause.Value);
                    }
                    else if (((_.WhereClause.HasValue == false)
                                && (this.WhereClausePropMatcher.Specified == false)))
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
            /// <summary>
            /// Enumerates every way the four properties can match together. Each nested loop takes
            /// one result from the previous property and feeds it in as the starting result of the
            /// next. For example, if Columns yields 2 results and Body yields 3 for each, up to 6
            /// results reach the WhereClause step.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmp = currBs;
                if ((compound is SqlMergeInsertSpecification))
                {
                    var _ = ((SqlMergeInsertSpecification)(compound));
                    IEnumerable<IMatchResult> onPassCollection1;
                    // The Columns presence check runs before any loop. A mismatch ends the
                    // sequence with no results, matching the Fail branch of Match.
                    if (((_.Columns.HasValue == true)
                                && (this.ColumnsPropMatcher.Specified == true)))
                    {
                        onPassCollection1 = this.ColumnsPropMatcher.Matcher.MultiMatchCompound(_.Columns.Value, tmp, ctxt);
                    }
                    else if (((_.Columns.HasValue == false)
                                && (this.ColumnsPropMatcher.Specified == false)))
                    {
                        // An absent, unspecified property adds nothing, so the current result is
                        // wrapped as a one-item sequence and the loop below runs once with it.
                        onPassCollection1 = MatchResult.SingleElementSequence(tmp);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult iterRESULT in onPassCollection1)
                    {
                        IEnumerable<IMatchResult> onPassCollection2;
                        // tmp is reset from the loop item before each inner step, so every branch
                        // starts from its own result and not from one left by a sibling branch.
                        tmp = iterRESULT;
                        if (((_.OverrideClause.HasValue == true)
                                    && (this.OverrideClausePropMatcher.Specified == true)))
                        {
                            onPassCollection2 = this.OverrideClausePropMatcher.Matcher.MultiMatchCompound(_.OverrideClause.Value, tmp, ctxt);
                        }
                        else if (((_.OverrideClause.HasValue == false)
                                    && (this.OverrideClausePropMatcher.Specified == false)))
                        {
                            onPassCollection2 = MatchResult.SingleElementSequence(tmp);
                        }
                        else
                        {
                            // break leaves the Columns loop, and nothing follows that loop, so the
                            // enumeration ends. The node and matcher do not change between
                            // iterations, so a mismatch is met on the first pass before anything
                            // is yielded, and the effect is the same as yield break.
                            break;
                        }
                        foreach (IMatchResult iterRESULT1 in onPassCollection2)
                        {
                            IEnumerable<IMatchResult> onPassCollection3;
                            tmp = iterRESULT1;
                            foreach (IMatchResult iterRESULT2 in this.BodyPropMatcher.MultiMatchCompound(_.Body, tmp, ctxt))
                            {
                                tmp = iterRESULT2;
                                // This WhereClause presence check is repeated for every Body
                                // result but always gives the same answer. On a mismatch it is
                                // reached before the first yield, so yield break below returns an
                                // empty sequence.
                                if (((_.WhereClause.HasValue == true)
                                            && (this.WhereClausePropMatcher.Specified == true)))
                                {
                                    onPassCollection3 = this.WhereClausePropMatcher.Matcher.MultiMatchCompound(_.WhereClause.Value, tmp, ctxt);
                                }
                                else if (((_.WhereClause.HasValue == false)
                                            && (this.WhereClausePropMatcher.Specified == false)))
                                {
                                    onPassCollection3 = MatchResult.SingleElementSequence(tmp);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult iterRESULT3 in onPassCollection3)
                                {
                                    tmp = iterRESULT3;
                                    // Only results that pass all four steps are yielded. A step
                                    // that yields nothing prunes its branch, and the loops move on
                                    // to the next result of the step above.
                                    yield return tmp;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Joins the four property groups with "&amp;", in the same order Match checks them.
            /// Each OptionMatcher writes its own pattern text, whether or not it is Specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeInsertSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OverrideClause` :");
                this.OverrideClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WhereClause` :");
                this.WhereClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlMergeInsertValuesBody node on its optional Values property and its
        /// Arguments list.
        /// </summary>
        public class SqlMergeInsertValuesBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Values is optional and is matched as an atom, through MatchAtom and MultiMatchAtom.
            /// </summary>
            OptionMatcher ValuesPropMatcher;
            /// <summary>
            /// Matches Arguments as a sequence of SqlExpr items rather than as a single node.
            /// </summary>
            ISeqMatcher<SqlExpr> ArgumentsPropMatcher;
            public SqlMergeInsertValuesBodyMatcher(OptionMatcher ValuesPropMatcher, ISeqMatcher<SqlExpr> ArgumentsPropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                if ((compound is SqlMergeInsertValuesBody))
                {
                    IMatchResult tmp;
                    var _ = ((SqlMergeInsertValuesBody)(compound));
                    RESULT = new MatchResult(true);
                    // Uses the same presence rule as the other optional properties: value present
                    // and Specified runs the matcher, both absent passes, and any mix fails.
                    if (((_.Values.HasValue == true)
                                && (this.ValuesPropMatcher.Specified == true)))
                    {
                        tmp = this.ValuesPropMatcher.Matcher.MatchAtom(_.Values.Value);
                    }
                    else if (((_.Values.HasValue == false)
                                && (this.ValuesPropMatcher.Specified == false)))
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    // The sequence matcher is started at index 0, so matching begins at the first
                    // argument.
                    tmp = this.ArgumentsPropMatcher.Match(0, _.Arguments);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmp = currBs;
                if ((compound is SqlMergeInsertValuesBody))
                {
                    var _ = ((SqlMergeInsertValuesBody)(compound));
                    IEnumerable<IMatchResult> onPassCollection;
                    // The presence check comes before the loops, so a mismatch ends the sequence
                    // before anything is yielded.
                    if (((_.Values.HasValue == true)
                                && (this.ValuesPropMatcher.Specified == true)))
                    {
                        onPassCollection = this.ValuesPropMatcher.Matcher.MultiMatchAtom(_.Values.Value, tmp, ctxt);
                    }
                    else if (((_.Values.HasValue == false)
                                && (this.ValuesPropMatcher.Specified == false)))
                    {
                        onPassCollection = MatchResult.SingleElementSequence(tmp);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult iterRESULT in onPassCollection)
                    {
                        tmp = iterRESULT;
                        // For each Values result, every result the sequence matcher yields from
                        // index 0 is passed on, so the total is the sum of the sequence results
                        // over all Values results.
                        foreach (IMatchResult iterRESULT1 in this.ArgumentsPropMatcher.MultiMatch(0, _.Arguments, tmp, ctxt))
                        {
                            tmp = iterRESULT1;
                            yield return tmp;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the Values and Arguments groups joined by "&amp;". The sequence matcher
            /// supplies the text for the whole argument list.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeInsertValuesBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                this.ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a SqlMergeStatement node on six properties in order: Into (optional atom),
        /// Target, AsCorrelationName (optional compound), MergeUsing, SearchCondition and
        /// MergeOperation (a sequence).
        /// </summary>
        public class SqlMergeStatementMatcher : BaseTypeMatcher
        {
            OptionMatcher IntoPropMatcher;
            IMatcher TargetPropMatcher;
            OptionMatcher AsCorrelationNamePropMatcher;
            IMatcher MergeUsingPropMatcher;
            IMatcher SearchConditionPropMatcher;
            /// <summary>
            /// Matches the MergeOperation list item by item as a sequence of
            /// ISqlMergeMatchOperation, started at index 0.
            /// </summary>
            ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher;
            public SqlMergeStatementMatcher(OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher)
            {
                this.IntoPropMatcher = IntoPropMatcher;
                this.TargetPropMatcher = TargetPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
                this.MergeUsingPropMatcher = MergeUsingPropMatcher;
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.MergeOperationPropMatcher = MergeOperationPropMatcher;
            }
            /// <summary>
            /// Goes through the six properties in declaration order and returns the first failing
            /// sub-result. RESULT holds the combination of every property checked so far.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                if ((compound is SqlMergeStatement))
                {
                    IMatchResult tmp;
                    var _ = ((SqlMergeStatement)(compound));
                    RESULT = new MatchResult(true);
                    // Into is optional and is checked as an atom. It passes only when the node's
                    // presence and the pattern's Specified flag agree.
                    if (((_.Into.HasValue == true)
                                && (this.IntoPropMatcher.Specified == true)))
                    {
                        tmp = this.IntoPropMatcher.Matcher.MatchAtom(_.Into.Value);
                    }
                    else if (((_.Into.HasValue == false)
                                && (this.IntoPropMatcher.Specified == false)))
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    tmp = this.TargetPropMatcher.MatchCompound(_.Target);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    // AsCorrelationName is optional but, unlike Into, is checked as a compound
                    // node.
                    if (((_.AsCorrelationName.HasValue == true)
                                && (this.AsCorrelationNamePropMatcher.Specified == true)))
                    {
                        tmp = this.AsCorrelationNamePropMatcher.Matcher.MatchCompound(_.AsCorrelationName.Value);
                    }
                    else if (((_.AsCorrelationName.HasValue == false)
                                && (this.AsCorrelationNamePropMatcher.Specified == false)))
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    tmp = this.MergeUsingPropMatcher.MatchCompound(_.MergeUsing);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    tmp = this.SearchConditionPropMatcher.MatchCompound(_.SearchCondition);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                    // MergeOperation is matched as a sequence starting at index 0. This is the
                    // last check before the combined success is returned.
                    tmp = this.MergeOperationPropMatcher.Match(0, _.MergeOperation);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    RESULT = RESULT.Combine(tmp);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
            /// <summary>
            /// Nests one loop per property, so each result from one step becomes the starting state
            /// of the next. A result is yielded only after all six steps have accepted it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmp = currBs;
                if ((compound is SqlMergeStatement))
                {
                    var _ = ((SqlMergeStatement)(compound));
                    IEnumerable<IMatchResult> onPassCollection1;
                    // The Into presence check runs once, before any loop. A mismatch gives an
                    // empty sequence.
                    if (((_.Into.HasValue == true)
                                && (this.IntoPropMatcher.Specified == true)))
                    {
                        onPassCollection1 = this.IntoPropMatcher.Matcher.MultiMatchAtom(_.Into.Value, tmp, ctxt);
                    }
                    else if (((_.Into.HasValue == false)
                                && (this.IntoPropMatcher.Specified == false)))
                    {
                        onPassCollection1 = MatchResult.SingleElementSequence(tmp);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult iterRESULT in onPassCollection1)
                    {
                        IEnumerable<IMatchResult> onPassCollection2;
                        tmp = iterRESULT;
                        foreach (IMatchResult iterRESULT1 in this.TargetPropMatcher.MultiMatchCompound(_.Target, tmp, ctxt))
                        {
                            tmp = iterRESULT1;
                            // This check runs inside the Target loop, once per Target result, but
                            // its answer never changes. A mismatch is met on the first Target
                            // result before anything is yielded, so yield break returns an empty
                            // sequence.
                            if (((_.AsCorrelationName.HasValue == true)
                                        && (this.AsCorrelationNamePropMatcher.Specified == true)))
                            {
                                onPassCollection2 = this.AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(_.AsCorrelationName.Value, tmp, ctxt);
                            }
                            else if (((_.AsCorrelationName.HasValue == false)
                                        && (this.AsCorrelationNamePropMatcher.Specified == false)))
                            {
                                // With no correlation name expected or present, the current result
                                // passes on as a single item.
                                onPassCollection2 = MatchResult.SingleElementSequence(tmp);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult iterRESULT2 in onPassCollection2)
                            {
                                tmp = iterRESULT2;
                                foreach (IMatchResult iterRESULT3 in this.MergeUsingPropMatcher.MultiMatchCompound(_.MergeUsing, tmp, ctxt))
                                {
                                    tmp = iterRESULT3;
                                    foreach (IMatchResult iterRESULT4 in this.SearchConditionPropMatcher.MultiMatchCompound(_.SearchCondition, tmp, ctxt))
                                    {
                                        tmp = iterRESULT4;
                                        // The sequence matcher on MergeOperation is the innermost
                                        // step. Each of its results is a complete match of the
                                        // whole statement and is yielded at once.
                                        foreach (IMatchResult iterRESULT5 in this.MergeOperationPropMatcher.MultiMatch(0, _.MergeOperation, tmp, ctxt))
                                        {
                                            tmp = iterRESULT5;
                                            yield return tmp;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes six parenthesised property groups joined by "&amp;", in the same order as
            /// Match and MultiMatchCompound. A property added in one of these methods must be added
            /// to the other two in the same position.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMergeStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                this.IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Target` :");
                this.TargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                this.AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeUsing` :");
                this.MergeUsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                this.SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeOperation` :");
                this.MergeOperationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class SqlMergeTargetNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the Name property of a SqlMergeTargetName node. It is set once by the
            /// constructor.
            /// </summary>
            IMatcher NamePropMatcher;
            public SqlMergeTargetNameMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Any other node type, including null, gives MatchResult.Fail. For this type, a
            /// failing Name result is returned directly; otherwise it is combined into the initial
            /// success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult RESULT;
                if ((compound is SqlMergeTargetName))
                {
                    IMatchResult tmpVar;
                    var _ = ((SqlMergeTargetName)(compound));
                    RESULT = new MatchResult(true);
                    tmpVar = this.NamePropMatcher.MatchCompound(_.Name);
                    if ((tmpVar.Success == false))
                    {
                        return tmpVar;
                    }
                    RESULT = RESULT.Combine(tmpVar);
                }
                else
                {
                    RESULT = MatchResult.Fail;
                }
                return RESULT;
            }
        }
    }
}
