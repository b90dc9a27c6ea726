/*
 * Provides structural matchers for several ALTER TABLE clause nodes; each checks a node's runtime
 * type and hands its properties to sub-matchers passed to its constructor. Match gives one result,
 * stopping at the first property that fails and otherwise combining the property results in
 * declaration order. MultiMatchCompound lazily enumerates every way the properties can match,
 * passing the running match state from one property's matcher into the next through nested loops.
 * GenerateMatchinePattern writes the same structure as text, placing each sub-matcher's pattern
 * under the property path it applies to. Optional properties go through an OptionMatcher, whose
 * Specified flag must agree with whether the node holds a value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.DB2.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class Db2AlterTableAlterConstraintMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Stores the three property matchers; Match and MultiMatchCompound apply them in Keyword,
        /// ConstraintName, ConstraintAlteration order.
        /// </summary>
        public Db2AlterTableAlterConstraintMatcher(IMatcher KeywordPropMatcher, IMatcher ConstraintNamePropMatcher, IMatcher ConstraintAlterationPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
            this.ConstraintAlterationPropMatcher = ConstraintAlterationPropMatcher;
        }

        /// <summary>
        /// Returns MatchResult.Fail for any other node type. For the right type, each property
        /// result is checked before it is combined, so a failure returns the property matcher's own
        /// result rather than MatchResult.Fail, and later properties are not tried; for example, if
        /// ConstraintName fails, ConstraintAlteration is never matched.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableAlterConstraint @alterConstraint)
            {
                {
                    // Starts from an empty success so Combine can fold in each property result;
                    // when nothing fails, all three are accumulated into this value.
                    var result = new MatchResult(success: true);
                    IMatchResult propResult;
                    propResult = KeywordPropMatcher.MatchCompound(@alterConstraint.Keyword);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = ConstraintNamePropMatcher.MatchCompound(@alterConstraint.ConstraintName);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = ConstraintAlterationPropMatcher.MatchCompound(@alterConstraint.ConstraintAlteration);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Iterator that yields one result per combination of property matches, each built on
        /// currBs as extended by the earlier properties; it yields nothing for another node type or
        /// when any property has no match. Example: 2 Keyword results, 3 ConstraintName results for
        /// each, and 1 ConstraintAlteration result for each give 2 × 3 × 1 = 6 results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableAlterConstraint @alterConstraint)
            {

                foreach (var result1 in KeywordPropMatcher.MultiMatchCompound(@alterConstraint.Keyword, result, ctxt))
                {
                    // Reset on each outer pass, so the inner matchers always start from the
                    // current Keyword result and not from state left by a previous branch.
                    result = result1;
                    foreach (var result2 in ConstraintNamePropMatcher.MultiMatchCompound(@alterConstraint.ConstraintName, result, ctxt))
                    {
                        result = result2;
                        foreach (var result3 in ConstraintAlterationPropMatcher.MultiMatchCompound(@alterConstraint.ConstraintAlteration, result, ctxt))
                        {
                            result = result3;
                            // Because this is lazy, later combinations are computed only if the
                            // caller keeps enumerating.
                            yield return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes "(Db2AlterTableAlterConstraint _: ((@`_.Keyword` :K)&amp;(@`_.ConstraintName`
        /// :N)&amp;(@`_.ConstraintAlteration` :A)))", where K, N and A are the sub-matchers' own
        /// patterns appended in place; the final two closing parentheses end the property group and
        /// then the node group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableAlterConstraint _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ConstraintName` :");
            ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ConstraintAlteration` :");
            ConstraintAlterationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableAlterForeignKey nodes by type alone, because it has no property
    /// matchers.
    /// </summary>
    public class Db2AlterTableAlterForeignKeyMatcher : BaseTypeMatcher
    {

        public Db2AlterTableAlterForeignKeyMatcher()
        {
        }

        /// <summary>
        /// Succeeds for the right type with an empty result and fails with MatchResult.Fail for any
        /// other type.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableAlterForeignKey)
            {
                {
                    var result = new MatchResult(success: true);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Yields currBs unchanged once for the right type, and yields nothing otherwise, so no
        /// bindings are added.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableAlterForeignKey)
            {

                yield return result;

            }
            yield break;
        }

        /// <summary>
        /// Writes only "(Db2AlterTableAlterForeignKey _)" because there are no properties to
        /// describe.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableAlterForeignKey _");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableAppend nodes on their Keyword property alone.
    /// </summary>
    public class Db2AlterTableAppendMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matcher for Keyword; it is applied through the atom entry points, not the compound
        /// ones.
        /// </summary>
        IMatcher KeywordPropMatcher;

        public Db2AlterTableAppendMatcher(IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableAppend @alterTableAppend)
            {
                {
                    var result = new MatchResult(success: true);
                    IMatchResult propResult;
                    // Keyword is matched through MatchAtom, not MatchCompound, so this sub-matcher
                    // must handle atom values; MultiMatchAtom below follows the same rule.
                    propResult = KeywordPropMatcher.MatchAtom(@alterTableAppend.Keyword);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableAppend @alterTableAppend)
            {

                // Each Keyword result is yielded directly, since there is no further property to
                // extend it.
                foreach (var result1 in KeywordPropMatcher.MultiMatchAtom(@alterTableAppend.Keyword, result, ctxt))
                {
                    result = result1;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Produces "(Db2AlterTableAppend _: ((@`_.Keyword` :K)))", with K the Keyword
        /// sub-matcher's pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableAppend _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableAttachPartition nodes, where PartitionName and OptionValue are optional
    /// and BoundarySpec and TableName are required.
    /// </summary>
    public class Db2AlterTableAttachPartitionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Wraps the PartitionName sub-matcher together with a Specified flag that says whether a
        /// value is expected.
        /// </summary>
        OptionMatcher PartitionNamePropMatcher;
        IMatcher BoundarySpecPropMatcher;
        IMatcher TableNamePropMatcher;
        /// <summary>
        /// Applied last, after TableName, and follows the same presence rule as
        /// PartitionNamePropMatcher.
        /// </summary>
        OptionMatcher OptionValuePropMatcher;

        public Db2AlterTableAttachPartitionMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher BoundarySpecPropMatcher, IMatcher TableNamePropMatcher, OptionMatcher OptionValuePropMatcher)
        {
            this.PartitionNamePropMatcher = PartitionNamePropMatcher;
            this.BoundarySpecPropMatcher = BoundarySpecPropMatcher;
            this.TableNamePropMatcher = TableNamePropMatcher;
            this.OptionValuePropMatcher = OptionValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableAttachPartition @alterTableAttachPartition)
            {
                {
                    var result = new MatchResult(success: true);
                    IMatchResult propResult;
                    // Optional property rule: a present value is matched only when the
                    // OptionMatcher is Specified, an absent value succeeds only when it is not
                    // Specified, and the two mixed cases fail. For example, a node without
                    // PartitionName checked against a Specified matcher gives MatchResult.Fail.
                    if (@alterTableAttachPartition.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                    {
                        propResult = PartitionNamePropMatcher.Matcher.MatchCompound(@alterTableAttachPartition.PartitionName.Value);
                    }
                    else if (!@alterTableAttachPartition.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                    {
                        // There is nothing to match, so an empty success is combined and the
                        // accumulated result stays as it was.
                        propResult = new MatchResult(success: true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // Required properties are matched only after the optional PartitionName check
                    // has passed.
                    propResult = BoundarySpecPropMatcher.MatchCompound(@alterTableAttachPartition.BoundarySpec);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = TableNamePropMatcher.MatchCompound(@alterTableAttachPartition.TableName);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // The same presence rule is applied to OptionValue, the last property checked.
                    if (@alterTableAttachPartition.OptionValue.HasValue && OptionValuePropMatcher.Specified)
                    {
                        propResult = OptionValuePropMatcher.Matcher.MatchCompound(@alterTableAttachPartition.OptionValue.Value);
                    }
                    else if (!@alterTableAttachPartition.OptionValue.HasValue && !OptionValuePropMatcher.Specified)
                    {
                        propResult = new MatchResult(success: true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Iterator that nests the four properties in declaration order, with each optional
        /// property giving either its sub-matcher's sequence or a single pass-through element.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableAttachPartition @alterTableAttachPartition)
            {

                IEnumerable<IMatchResult> multiMatches;
                if (@alterTableAttachPartition.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
                {
                    multiMatches = PartitionNamePropMatcher.Matcher.MultiMatchCompound(@alterTableAttachPartition.PartitionName.Value, result, ctxt);
                }
                else if (!@alterTableAttachPartition.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
                {
                    // A one-element sequence carries currBs through unchanged, so the loops below
                    // run exactly once for an absent, unspecified PartitionName.
                    multiMatches = new[] { result };
                }
                else
                {
                    // A presence mismatch ends the iterator before any result is produced.
                    yield break;
                }

                foreach (var result1 in multiMatches)
                {
                    result = result1;
                    foreach (var result2 in BoundarySpecPropMatcher.MultiMatchCompound(@alterTableAttachPartition.BoundarySpec, result, ctxt))
                    {
                        result = result2;
                        // TableName results extend the BoundarySpec result, which in turn extends
                        // the PartitionName result.
                        foreach (var result3 in TableNamePropMatcher.MultiMatchCompound(@alterTableAttachPartition.TableName, result, ctxt))
                        {
                            result = result3;
                            IEnumerable<IMatchResult> multiMatches2;
                            if (@alterTableAttachPartition.OptionValue.HasValue && OptionValuePropMatcher.Specified)
                            {
                                multiMatches2 = OptionValuePropMatcher.Matcher.MultiMatchCompound(@alterTableAttachPartition.OptionValue.Value, result, ctxt);
                            }
                            else if (!@alterTableAttachPartition.OptionValue.HasValue && !OptionValuePropMatcher.Specified)
                            {
                                // Like the PartitionName case, this passes the current TableName
                                // result through once when OptionValue is absent and unspecified.
                                multiMatches2 = new[] { result };
                            }
                            else
                            {
                                // The check depends only on the node and the OptionMatcher, not on
                                // the current result. A failure therefore happens on the first
                                // pass, before anything is yielded, and ending the whole iterator
                                // gives the same empty output that skipping every pass would.
                                yield break;
                            }

                            foreach (var result4 in multiMatches2)
                            {
                                result = result4;
                                yield return result;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Match, this always writes both optional properties through the OptionMatcher's
        /// own GenerateMatchinePattern, whatever its Specified flag.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableAttachPartition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.PartitionName` :");
            PartitionNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.BoundarySpec` :");
            BoundarySpecPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TableName` :");
            TableNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.OptionValue` :");
            OptionValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableCompress nodes on their single Value property.
    /// </summary>
    public class Db2AlterTableCompressMatcher : BaseTypeMatcher
    {
        IMatcher ValuePropMatcher;

        public Db2AlterTableCompressMatcher(IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        /// <summary>
        /// Returns the Value sub-matcher's failure as it is, or that result combined into an empty
        /// success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableCompress @alterTableCompress)
            {
                {
                    var result = new MatchResult(success: true);
                    IMatchResult propResult;
                    propResult = ValuePropMatcher.MatchCompound(@alterTableCompress.Value);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableCompress @alterTableCompress)
            {

                // Yields one result per match of Value, each extending currBs; for another node
                // type the iterator yields nothing.
                foreach (var result1 in ValuePropMatcher.MultiMatchCompound(@alterTableCompress.Value, result, ctxt))
                {
                    result = result1;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Produces "(Db2AlterTableCompress _: ((@`_.Value` :V)))", with V the Value sub-matcher's
        /// pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableCompress _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableDataCapture nodes, where Data is required and Include is optional.
    /// </summary>
    public class Db2AlterTableDataCaptureMatcher : BaseTypeMatcher
    {
        IMatcher DataPropMatcher;
        /// <summary>
        /// Holds the Include sub-matcher and the Specified flag that must agree with whether the
        /// node has an Include value.
        /// </summary>
        OptionMatcher IncludePropMatcher;

        public Db2AlterTableDataCaptureMatcher(IMatcher DataPropMatcher, OptionMatcher IncludePropMatcher)
        {
            this.DataPropMatcher = DataPropMatcher;
            this.IncludePropMatcher = IncludePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableDataCapture @alterTableDataCapture)
            {
                {
                    var result = new MatchResult(success: true);
                    IMatchResult propResult;
                    // Data is matched first; if it fails, Include is not examined.
                    propResult = DataPropMatcher.MatchCompound(@alterTableDataCapture.Data);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // Include is matched only when the node has it and the matcher is Specified,
                    // succeeds empty when both are absent, and fails on any mismatch.
                    if (@alterTableDataCapture.Include.HasValue && IncludePropMatcher.Specified)
                    {
                        propResult = IncludePropMatcher.Matcher.MatchCompound(@alterTableDataCapture.Include.Value);
                    }
                    else if (!@alterTableDataCapture.Include.HasValue && !IncludePropMatcher.Specified)
                    {
                        propResult = new MatchResult(success: true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableDataCapture @alterTableDataCapture)
            {

                // Each Data result becomes the starting state for the Include step.
                foreach (var result1 in DataPropMatcher.MultiMatchCompound(@alterTableDataCapture.Data, result, ctxt))
                {
                    result = result1;
                    IEnumerable<IMatchResult> multiMatches;
                    if (@alterTableDataCapture.Include.HasValue && IncludePropMatcher.Specified)
                    {
                        multiMatches = IncludePropMatcher.Matcher.MultiMatchCompound(@alterTableDataCapture.Include.Value, result, ctxt);
                    }
                    else if (!@alterTableDataCapture.Include.HasValue && !IncludePropMatcher.Specified)
                    {
                        // A single pass-through element keeps the Data result when Include is
                        // absent and unspecified.
                        multiMatches = new[] { result };
                    }
                    else
                    {
                        // Leaves the outer Data loop and ends the iterator. Because the check
                        // ignores the current result, a failure happens on the first pass, before
                        // any yield.
                        break;
                    }

                    foreach (var result2 in multiMatches)
                    {
                        result = result2;
                        yield return result;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableDataCapture _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Data` :");
            DataPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Include` :");
            IncludePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableDetachPartition nodes on two required compound properties,
    /// PartitionName and then TableName.
    /// </summary>
    public class Db2AlterTableDetachPartitionMatcher : BaseTypeMatcher
    {
        IMatcher PartitionNamePropMatcher;
        IMatcher TableNamePropMatcher;

        public Db2AlterTableDetachPartitionMatcher(IMatcher PartitionNamePropMatcher, IMatcher TableNamePropMatcher)
        {
            this.PartitionNamePropMatcher = PartitionNamePropMatcher;
            this.TableNamePropMatcher = TableNamePropMatcher;
        }

        /// <summary>
        /// Fails with MatchResult.Fail on type, or with the first failing property's own result;
        /// otherwise it combines both property results.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableDetachPartition @alterTableDetachPartition)
            {
                {
                    var result = new MatchResult(success: true);
                    IMatchResult propResult;
                    propResult = PartitionNamePropMatcher.MatchCompound(@alterTableDetachPartition.PartitionName);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = TableNamePropMatcher.MatchCompound(@alterTableDetachPartition.TableName);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableDetachPartition @alterTableDetachPartition)
            {

                // The nested loops yield every pairing of a PartitionName match with a TableName
                // match built on top of it.
                foreach (var result1 in PartitionNamePropMatcher.MultiMatchCompound(@alterTableDetachPartition.PartitionName, result, ctxt))
                {
                    result = result1;
                    foreach (var result2 in TableNamePropMatcher.MultiMatchCompound(@alterTableDetachPartition.TableName, result, ctxt))
                    {
                        result = result2;
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Produces "(Db2AlterTableDetachPartition _: ((@`_.PartitionName` :P)&amp;(@`_.TableName`
        /// :T)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableDetachPartition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.PartitionName` :");
            PartitionNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TableName` :");
            TableNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableDropConstraintName nodes; Keyword is an atom and ConstraintName is a
    /// compound.
    /// </summary>
    public class Db2AlterTableDropConstraintNameMatcher : BaseTypeMatcher
    {
        IMatcher KeywordPropMatcher;
        IMatcher ConstraintNamePropMatcher;

        public Db2AlterTableDropConstraintNameMatcher(IMatcher KeywordPropMatcher, IMatcher ConstraintNamePropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableDropConstraintName @alterTableDropConstraintName)
            {
                {
                    var result = new MatchResult(success: true);
                    IMatchResult propResult;
                    // Keyword uses MatchAtom and ConstraintName uses MatchCompound, so each
                    // sub-matcher must suit that kind of value.
                    propResult = KeywordPropMatcher.MatchAtom(@alterTableDropConstraintName.Keyword);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = ConstraintNamePropMatcher.MatchCompound(@alterTableDropConstraintName.ConstraintName);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableDropConstraintName @alterTableDropConstraintName)
            {

                // The atom entry point for Keyword comes first, and each of its results seeds the
                // ConstraintName matches.
                foreach (var result1 in KeywordPropMatcher.MultiMatchAtom(@alterTableDropConstraintName.Keyword, result, ctxt))
                {
                    result = result1;
                    foreach (var result2 in ConstraintNamePropMatcher.MultiMatchCompound(@alterTableDropConstraintName.ConstraintName, result, ctxt))
                    {
                        result = result2;
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Produces "(Db2AlterTableDropConstraintName _: ((@`_.Keyword`
        /// :K)&amp;(@`_.ConstraintName` :N)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableDropConstraintName _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ConstraintName` :");
            ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    /// <summary>
    /// Matches Db2AlterTableDropDistribution nodes by type alone, with no properties.
    /// </summary>
    public class Db2AlterTableDropDistributionMatcher : BaseTypeMatcher
    {

        public Db2AlterTableDropDistributionMatcher()
        {
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is Db2AlterTableDropDistribution)
            {
                {
                    var result = new MatchResult(success: true);
                    return result;

                }
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Yields currBs unchanged once for the right type, and yields nothing otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var result = currBs;
            if (compound is Db2AlterTableDropDistribution)
            {

                yield return result;

            }
            yield break;
        }

        /// <summary>
        /// Writes only "(Db2AlterTableDropDistribution _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("Db2AlterTableDropDistribution _");
            builder.Append(")");
        }
    }
    public partial class Db2AlterTableDropForeignKeyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matcher for the node's ConstraintName property, set once by the constructor.
        /// </summary>
        IMatcher ConstraintNamePropMatcher;

        public Db2AlterTableDropForeignKeyMatcher(IMatcher ConstraintNamePropMatcher)
        {
            this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
        }
    }
}
