/*
 * Tests whether a Spark SQL syntax-tree node has a given node type and whether each of its
 * properties satisfies a sub-matcher, and prints the same test as a textual pattern. Each type
 * matcher gets its sub-matchers through its constructor and has three entry points. Match checks
 * the properties in a fixed order and stops at the first failure. MultiMatchCompound lazily lists
 * every way the properties can match, passing one growing result from each property's matcher to
 * the next. GenerateMatchinePattern writes the pattern text. Optional properties are paired with
 * an OptionMatcher, whose Specified flag must agree with whether the node's property has a value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
namespace Snowflake.CodeModeling.Spark.Sql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {  
        public partial class SparkBinaryExprMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Writes one clause per property in the order LeftExpr, Operator, RightExpr, each
            /// tagged with an @`_.Name` binding, so the output has the shape (SparkBinaryExpr _:
            /// ((@`_.LeftExpr` :L)&amp;(@`_.Operator` :O)&amp;(@`_.RightExpr` :R))), where L, O and
            /// R are what the sub-matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("SparkBinaryExpr _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.LeftExpr` :");
                            LeftExprPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        // The & joins the property clauses, so the printed pattern requires all of
                        // them to hold together, as Match does.
                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.Operator` :");
                            OperatorPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.RightExpr` :");
                            RightExprPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");
                    }
                    builder.Append(")");

                }
                builder.Append(")");


            }


        }

        /// <summary>
        /// Matches a lateral table factor by its derived table, as a compound node, and by its list
        /// of table-factor options, through a sequence matcher.
        /// </summary>
        public class SparkLateralTableFactorMatcher : BaseTypeMatcher
        {


            IMatcher DerivedTablePropMatcher;


            /// <summary>
            /// Sequence matcher, because Options is a list and its matcher may consume elements
            /// from a start index rather than match a single node.
            /// </summary>
            ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

            public SparkLateralTableFactorMatcher(IMatcher DerivedTablePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {


                this.DerivedTablePropMatcher = DerivedTablePropMatcher;


                this.OptionsPropMatcher = OptionsPropMatcher;

            }

            /// <summary>
            /// Returns a success combined from both property results, the first failing property
            /// result, or MatchResult.Fail when the node has another type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult result;
                // Any other node type fails here without calling either sub-matcher.
                if (compound is SparkLateralTableFactor)
                {
                    var c = (SparkLateralTableFactor)compound;
                    // Starts from an empty success so that each Combine below adds one property's
                    // bindings to it.
                    result = new MatchResult(true);


                    // DerivedTable is cast to ICompound so it can be handed to the compound
                    // overload of the sub-matcher.
                    IMatchResult partialResult = DerivedTablePropMatcher.MatchCompound((ICompound)c.DerivedTable);

                    // Returns the sub-matcher's own failing result rather than MatchResult.Fail,
                    // and the Options list is not examined.
                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);



                    // The sequence matcher is started at index 0, the first element of Options.
                    partialResult = OptionsPropMatcher.Match(0, c.Options);

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;

            }

            /// <summary>
            /// Yields nothing for a node of another type. Otherwise, for each binding the
            /// DerivedTable matcher yields, it yields each Options binding that extends it: two
            /// derived-table results with three option results each give six results. Nothing runs
            /// until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is SparkLateralTableFactor)
                {
                    var c = (SparkLateralTableFactor)compound;

                    foreach (var newResult in DerivedTablePropMatcher.MultiMatchCompound(c.DerivedTable, currResult, ctxt))
                    {

                        // The inner matcher receives this result, so its bindings build on the
                        // derived-table bindings of the same branch.
                        currResult = newResult;

                        foreach (var newResult0 in OptionsPropMatcher.MultiMatch(0, c.Options, currResult, ctxt))
                        {

                            currResult = newResult0;

                            yield return currResult;

                        }
                    }
                }
            }

            /// <summary>
            /// Same layout as the other patterns, with a DerivedTable clause and an Options clause
            /// joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("SparkLateralTableFactor _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.DerivedTable` :");
                            DerivedTablePropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.Options` :");
                            OptionsPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");
                    }
                    builder.Append(")");

                }
                builder.Append(")");


            }


        }

        /// <summary>
        /// Matches an INSERT INTO body on six properties. OverwriteInto and InsertionTarget are
        /// always checked. Table, Into, PartitionClause and InsertBody are optional and go through
        /// OptionMatchers.
        /// </summary>
        public class SparkInsertIntoBodyMatcher : BaseTypeMatcher
        {


            /// <summary>
            /// OverwriteInto is matched as an atom value, not as a compound node.
            /// </summary>
            IMatcher OverwriteIntoPropMatcher;

            /// <summary>
            /// An OptionMatcher carries a Specified flag and, when set, the Matcher applied to the
            /// property's value.
            /// </summary>
            OptionMatcher TablePropMatcher;

            OptionMatcher IntoPropMatcher;

            IMatcher InsertionTargetPropMatcher;

            OptionMatcher PartitionClausePropMatcher;

            OptionMatcher InsertBodyPropMatcher;

            public SparkInsertIntoBodyMatcher(IMatcher OverwriteIntoPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher InsertBodyPropMatcher)
            {

                this.OverwriteIntoPropMatcher = OverwriteIntoPropMatcher;

                this.TablePropMatcher = TablePropMatcher;

                this.IntoPropMatcher = IntoPropMatcher;

                this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;

                this.PartitionClausePropMatcher = PartitionClausePropMatcher;

                this.InsertBodyPropMatcher = InsertBodyPropMatcher;

            }

            /// <summary>
            /// Checks the properties in declaration order and returns the first failing partial
            /// result, so later properties are not examined once one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult result;
                if (compound is SparkInsertIntoBody)
                {
                    var c = (SparkInsertIntoBody)compound;
                    result = new MatchResult(true);


                    IMatchResult partialResult = OverwriteIntoPropMatcher.MatchAtom(c.OverwriteInto);

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);



                    // Three cases. If the node has a Table value and the pattern specifies one,
                    // the inner matcher decides. If both are absent, the step succeeds with no
                    // bindings. If only one side has it, the match fails: for example, a node with
                    // a Table value against a pattern that leaves Table unspecified.
                    if (c.Table.HasValue && TablePropMatcher.Specified)


                        partialResult = TablePropMatcher.Matcher.MatchAtom(c.Table.Value);

                    else if (!c.Table.HasValue && !TablePropMatcher.Specified)


                        partialResult = new MatchResult(true);

                    else


                        partialResult = MatchResult.Fail;

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);



                    // Same presence rule as for Table, applied to the atom value Into.
                    if (c.Into.HasValue && IntoPropMatcher.Specified)


                        partialResult = IntoPropMatcher.Matcher.MatchAtom(c.Into.Value);

                    else if (!c.Into.HasValue && !IntoPropMatcher.Specified)


                        partialResult = new MatchResult(true);

                    else


                        partialResult = MatchResult.Fail;

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);



                    // InsertionTarget is required, so it is matched directly as a compound with no
                    // presence check.
                    partialResult = InsertionTargetPropMatcher.MatchCompound(c.InsertionTarget);

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);



                    // Same presence rule, but PartitionClause holds a compound, so MatchCompound
                    // is used instead of MatchAtom.
                    if (c.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)


                        partialResult = PartitionClausePropMatcher.Matcher.MatchCompound(c.PartitionClause.Value);

                    else if (!c.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)


                        partialResult = new MatchResult(true);

                    else


                        partialResult = MatchResult.Fail;

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);



                    // Same presence rule for the optional InsertBody compound, the last property
                    // checked.
                    if (c.InsertBody.HasValue && InsertBodyPropMatcher.Specified)


                        partialResult = InsertBodyPropMatcher.Matcher.MatchCompound(c.InsertBody.Value);

                    else if (!c.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)


                        partialResult = new MatchResult(true);

                    else


                        partialResult = MatchResult.Fail;

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;

            }

            /// <summary>
            /// Nests one loop per property in the order used by Match, so each yielded result holds
            /// bindings from all six properties along one branch of choices.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is SparkInsertIntoBody)
                {
                    var c = (SparkInsertIntoBody)compound;

                    foreach (var newResult in OverwriteIntoPropMatcher.MultiMatchAtom(c.OverwriteInto, currResult, ctxt))
                    {

                        currResult = newResult;

                        IEnumerable<IMatchResult> tableResults;
                        // When presence and Specified disagree, yield break ends the whole
                        // enumeration. This test depends only on the node and the matcher, not on
                        // earlier bindings, so it fails on the first pass, before anything is
                        // yielded, and the method yields no results.
                        if (c.Table.HasValue && TablePropMatcher.Specified)
                            tableResults = TablePropMatcher.Matcher.MultiMatchAtom(c.Table.Value, currResult, ctxt);
                        else if (!c.Table.HasValue && !TablePropMatcher.Specified)
                            tableResults = MatchResult.SingleElementSequence(currResult);
                        else
                            yield break;

                        foreach (var newResult0 in tableResults)
                        {

                            currResult = newResult0;

                            IEnumerable<IMatchResult> intoResults;
                            // Same agreement rule and pass-through for Into.
                            if (c.Into.HasValue && IntoPropMatcher.Specified)
                                intoResults = IntoPropMatcher.Matcher.MultiMatchAtom(c.Into.Value, currResult, ctxt);
                            else if (!c.Into.HasValue && !IntoPropMatcher.Specified)
                                intoResults = MatchResult.SingleElementSequence(currResult);
                            else
                                yield break;

                            foreach (var newResult1 in intoResults)
                            {

                                currResult = newResult1;

                                // The required target has no presence check. Each of its bindings
                                // extends the Table and Into bindings of the current branch.
                                foreach (var newResult2 in InsertionTargetPropMatcher.MultiMatchCompound(c.InsertionTarget, currResult, ctxt))
                                {

                                    currResult = newResult2;

                                    IEnumerable<IMatchResult> partitionResults;
                                    // Same agreement rule and pass-through for PartitionClause.
                                    if (c.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
                                        partitionResults = PartitionClausePropMatcher.Matcher.MultiMatchCompound(c.PartitionClause.Value, currResult, ctxt);
                                    else if (!c.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                                        partitionResults = MatchResult.SingleElementSequence(currResult);
                                    else
                                        yield break;

                                    foreach (var newResult3 in partitionResults)
                                    {

                                        currResult = newResult3;

                                        IEnumerable<IMatchResult> insertBodyResults;
                                        // Same agreement rule and pass-through for InsertBody.
                                        if (c.InsertBody.HasValue && InsertBodyPropMatcher.Specified)
                                            insertBodyResults = InsertBodyPropMatcher.Matcher.MultiMatchCompound(c.InsertBody.Value, currResult, ctxt);
                                        else if (!c.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                                            insertBodyResults = MatchResult.SingleElementSequence(currResult);
                                        else
                                            yield break;

                                        // The innermost loop yields exactly once for each complete
                                        // combination of property bindings.
                                        foreach (var newResult4 in insertBodyResults)
                                        {
                                            currResult = newResult4;

                                            yield return currResult;

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes six &amp; joined clauses. For the optional properties, the OptionMatcher
            /// writes its own pattern text, whatever form it uses to show an unspecified value.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("SparkInsertIntoBody _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.OverwriteInto` :");
                            OverwriteIntoPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.Table` :");
                            TablePropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.Into` :");
                            IntoPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.InsertionTarget` :");
                            InsertionTargetPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.PartitionClause` :");
                            PartitionClausePropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.InsertBody` :");
                            InsertBodyPropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");
                    }
                    builder.Append(")");

                }
                builder.Append(")");


            }


        }

        /// <summary>
        /// Matches an INSERT statement body on its target table name and its source table name,
        /// both required compound properties.
        /// </summary>
        public class SparkInsertStatementBodyMatcher : BaseTypeMatcher
        {


            IMatcher NameTargetTablePropMatcher;


            IMatcher NameSourceTablePropMatcher;

            public SparkInsertStatementBodyMatcher(IMatcher NameTargetTablePropMatcher, IMatcher NameSourceTablePropMatcher)
            {


                this.NameTargetTablePropMatcher = NameTargetTablePropMatcher;


                this.NameSourceTablePropMatcher = NameSourceTablePropMatcher;

            }

            /// <summary>
            /// The target table is checked first. If it fails, its failing result is returned and
            /// the source table is never matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult result;
                if (compound is SparkInsertStatementBody)
                {
                    var c = (SparkInsertStatementBody)compound;
                    result = new MatchResult(true);


                    IMatchResult partialResult = NameTargetTablePropMatcher.MatchCompound(c.NameTargetTable);

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);



                    partialResult = NameSourceTablePropMatcher.MatchCompound(c.NameSourceTable);

                    if (!partialResult.Success) return partialResult;

                    result = result.Combine(partialResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;

            }

            /// <summary>
            /// For each binding of the target table, each source-table binding that extends it is
            /// yielded. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is SparkInsertStatementBody)
                {
                    var c = (SparkInsertStatementBody)compound;

                    foreach (var newResult in NameTargetTablePropMatcher.MultiMatchCompound(c.NameTargetTable, currResult, ctxt))
                    {

                        currResult = newResult;

                        foreach (var newResult0 in NameSourceTablePropMatcher.MultiMatchCompound(c.NameSourceTable, currResult, ctxt))
                        {

                            currResult = newResult0;

                            yield return currResult;

                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns P and Q, the output is (SparkInsertStatementBody _:
            /// ((@`_.NameTargetTable` :P)&amp;(@`_.NameSourceTable` :Q))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("SparkInsertStatementBody _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.NameTargetTable` :");
                            NameTargetTablePropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");



                        builder.Append("&");



                        builder.Append("(");
                        {
                            builder.Append("@`_.NameSourceTable` :");
                            NameSourceTablePropMatcher.GenerateMatchinePattern(builder);

                        }
                        builder.Append(")");
                    }
                    builder.Append(")");

                }
                builder.Append(")");


            }


        }

        /// <summary>
        /// Matches a MERGE insert specification on its node type alone, because it has no property
        /// sub-matchers.
        /// </summary>
        public class SparkMergeInsertSpecificationMatcher : BaseTypeMatcher
        {


            public SparkMergeInsertSpecificationMatcher()
            {

            }

            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult result;
                // Any node of this type succeeds with an empty success result, and any other type
                // fails.
                if (compound is SparkMergeInsertSpecification)
                {
                    var c = (SparkMergeInsertSpecification)compound;
                    result = new MatchResult(true);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;

            }

            /// <summary>
            /// Yields the incoming result once, unchanged, for a node of this type and nothing
            /// otherwise, so it adds no bindings to the caller's branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currResult = currBs;
                if (compound is SparkMergeInsertSpecification)
                {
                    var c = (SparkMergeInsertSpecification)compound;

                    yield return currResult;

                }
            }

            /// <summary>
            /// With no properties, the pattern is just the type name and its binding:
            /// (SparkMergeInsertSpecification _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("SparkMergeInsertSpecification _");
                }
                builder.Append(")");


            }


        }

        public partial class SparkMergeUpdateSpecificationMatcher : BaseTypeMatcher
        {


            /// <summary>
            /// Optional Pointer property, governed by the same Specified-versus-present rule as the
            /// optional properties above.
            /// </summary>
            OptionMatcher PointerPropMatcher;


            /// <summary>
            /// Sequence matcher over the SET clause list of SqlExpr items.
            /// </summary>
            ISeqMatcher<SqlExpr> SetClauseListPropMatcher;

            public SparkMergeUpdateSpecificationMatcher(OptionMatcher PointerPropMatcher, ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
            {


                this.PointerPropMatcher = PointerPropMatcher;


                this.SetClauseListPropMatcher = SetClauseListPropMatcher;

            }


        }
    }
}
