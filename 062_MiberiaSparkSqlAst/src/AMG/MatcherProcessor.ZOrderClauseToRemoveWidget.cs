/*
 * Three nested matcher classes each test whether an AST node is one particular Spark node type and
 * then match that node's child properties with matchers passed to the constructor. Each class has
 * three entry points. Match returns a single result: it combines the child results that succeed
 * and hands back the first failing child result unchanged. MultiMatchCompound lazily lists every
 * binding set, passing each child's result into the next child's matcher through nested loops.
 * GenerateMatchinePattern writes a text pattern of the node type and its property sub-patterns
 * into a caller-owned StringBuilder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;


using Miberia.AnsiSql.AST;
using SparkCompat = Miberia.Spark.Sql.Ast;
using Miberia.Spark.Sql.Ast;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Spark.Sql.Ast.AMG
{
    /// <summary>
    /// This class defines all the Match helper classes used in the matching process.
    /// They follow the Pure Virtual Constructor(Ridge 2015) pattern, and basically
    ///  are objects that "match" against an <see cref="ICompound"/>.
    ///
    /// We will follow a naming convention for all the Matchers classes, for instance
    ///  all the Matchers for the <see cref="ICompound"/> SelectStatement will be named
    ///  <code>SelectStatementMatcher</code>
    ///
    /// When possible, all <see cref="IMatcher"/> objects should be created using MatchFactory class,
    ///  for example in order to create a Matcher for the INode object <see cref="INamedNode.TypeName"/>,
    ///  we can use
    ///  <see cref="MatcherFactory.PropMatcher(Func{ICompound, object}, IMatcher, string)"/>,
    ///  which builds a Matcher for a property, whose type is a string.
    ///
    /// So a simple rule to build a Matcher for a simple string is
    ///  <code>PropMatcher(x => x.TypeName, IncludePattern("foo"))</code>
    ///  which creates a Matcher that given a <see cref="ICompound"/> returns if the
    ///  property TypeName inlcudes the word 'foo'.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a SparkZOrderClause by running one sequence matcher over its Columns list.
        /// </summary>
        public class SparkZOrderClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This is a sequence matcher, not a single-node matcher, because Columns is matched as
            /// an ordered list of SqlName items.
            /// </summary>
            ISeqMatcher<SqlName> ColumnsPropMatcher;

            public SparkZOrderClauseMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                // A null compound also takes the Fail branch, because the `is` test is false for
                // null.
                if (compound is SparkCompat.SparkZOrderClause)
                {
                    var c = (SparkCompat.SparkZOrderClause)compound;
                    // Starts from an empty success so that Combine can add in the bindings
                    // produced by the child matcher.
                    res = new MatchResult(true);
                    IMatchResult temp;
                    // The 0 is the starting position in the Columns sequence, so matching begins
                    // at the first column.
                    temp = ColumnsPropMatcher.Match(0, c.Columns);
                    // The child's own failure result is returned here rather than
                    // MatchResult.Fail, so whatever that failure carries reaches the caller.
                    if (!(temp.Success))
                        return temp;
                    else
                        res = res.Combine(temp);
                }
                else res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// When the type does not match, nothing is yielded at all; no failure result is
            /// produced, so callers see an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinds = currBs;
                if (compound is SparkCompat.SparkZOrderClause)
                {
                    var c = (SparkCompat.SparkZOrderClause)compound;
                    foreach (var rColumns in ColumnsPropMatcher.MultiMatch(0, c.Columns, currBinds, ctxt))
                    {
                        // Each yielded result already extends the incoming bindings, because
                        // currBinds was passed into MultiMatch.
                        currBinds = rColumns;
                        yield return currBinds;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With a column pattern P, the output is "(SparkZOrderClause _: ((@`_.Columns`
                // :P)))".
                builder.Append("(");
                builder.Append("SparkZOrderClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SparkCreateWidget by checking its Name and then its DefaultClause, each with
        /// its own matcher.
        /// </summary>
        public class SparkCreateWidgetMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            IMatcher DefaultClausePropMatcher;

            public SparkCreateWidgetMatcher(
                IMatcher NamePropMatcher,
                IMatcher DefaultClausePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DefaultClausePropMatcher = DefaultClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SparkCompat.SparkCreateWidget)
                {
                    var c = (SparkCompat.SparkCreateWidget)compound;
                    res = new MatchResult(true);
                    IMatchResult temp;
                    // Name is checked first; if it fails, DefaultClause is never matched, and the
                    // Name failure result is returned.
                    temp = NamePropMatcher.MatchCompound(c.Name);
                    if (!(temp.Success))
                        return temp;
                    else
                        res = res.Combine(temp);
                    // This is reached only after Name succeeded, so the combined result holds
                    // bindings from both properties.
                    temp = DefaultClausePropMatcher.MatchCompound(c.DefaultClause);
                    if (!(temp.Success))
                        return temp;
                    else
                        res = res.Combine(temp);
                }
                else res = MatchResult.Fail;
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinds = currBs;
                if (compound is SparkCompat.SparkCreateWidget)
                {
                    var c = (SparkCompat.SparkCreateWidget)compound;
                    // The nested loops yield the cross product of results. For example, 2 Name
                    // bindings that each allow 3 DefaultClause bindings produce 6 results.
                    foreach (var rName in NamePropMatcher.MultiMatchCompound(c.Name, currBinds, ctxt))
                    {
                        // Reassigning currBinds here passes the current Name binding into the
                        // inner DefaultClause matcher. The inner loop leaves currBinds set to its
                        // last result, but the next outer iteration overwrites it before it is
                        // used again.
                        currBinds = rName;
                        foreach (var rDefaultClause in DefaultClausePropMatcher.MultiMatchCompound(c.DefaultClause, currBinds, ctxt))
                        {
                            currBinds = rDefaultClause;
                            // Every yielded result carries both the Name and the DefaultClause
                            // bindings.
                            yield return currBinds;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SparkCreateWidget _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" joins the property sub-patterns, giving "(SparkCreateWidget _:
                // ((@`_.Name` :N)&(@`_.DefaultClause` :D)))" for child patterns N and D.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultClause` :");
                this.DefaultClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SparkRemoveWidget by checking only its Name property with the supplied
        /// matcher.
        /// </summary>
        public class SparkRemoveWidgetMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;

            public SparkRemoveWidgetMatcher(
                IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is SparkCompat.SparkRemoveWidget)
                {
                    var c = (SparkCompat.SparkRemoveWidget)compound;
                    res = new MatchResult(true);
                    IMatchResult temp;
                    // A failing Name result is returned as is, so that failure goes straight back
                    // to the caller.
                    temp = NamePropMatcher.MatchCompound(c.Name);
                    if (!(temp.Success))
                        return temp;
                    else
                        res = res.Combine(temp);
                }
                else res = MatchResult.Fail;
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinds = currBs;
                if (compound is SparkCompat.SparkRemoveWidget)
                {
                    var c = (SparkCompat.SparkRemoveWidget)compound;
                    // Yields one result for each Name binding and nothing when the node is not a
                    // SparkRemoveWidget.
                    foreach (var rName in NamePropMatcher.MultiMatchCompound(c.Name, currBinds, ctxt))
                    {
                        currBinds = rName;
                        yield return currBinds;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With a name pattern N, the output is "(SparkRemoveWidget _: ((@`_.Name` :N)))".
                builder.Append("(");
                builder.Append("SparkRemoveWidget _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
