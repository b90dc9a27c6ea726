/*
 * Pattern matchers for DB2 SQL syntax-tree nodes, nested in MatcherProcessor, each checking that a
 * node has the expected runtime type and then testing its properties in a fixed order. Match gives
 * one result: it starts from a successful MatchResult, folds each property's result in with
 * Combine, and returns the first failing child result as soon as one appears. MultiMatchCompound
 * threads a current result through nested loops over each child matcher's alternatives and lazily
 * yields one result for every combination that gets through all properties.
 * GenerateMatchinePattern writes the same structure as text, with each property as an "@`_.Name`
 * :" clause and the clauses joined by "&".
 */
namespace Miberia.DB2.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    namespace AMG
    {
        using System.Collections.Generic;
        using System.Linq;
        using System.Text;
        using Zenletia.Common.AST;
        using System.Runtime.CompilerServices;
        using System.Runtime.Versioning;


        [ExcludeFromCodeCoverage()]
        public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
        {
            public partial class Db2ReadOnlyClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
            {
                /// <summary>
                /// Keeps the one child matcher used for the ReadFecth property; Match,
                /// MultiMatchCompound and GenerateMatchinePattern all go through it.
                /// </summary>
                public Db2ReadOnlyClauseMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ReadFecthPropMatcher)
                {
                    this.ReadFecthPropMatcher = ReadFecthPropMatcher;
                }

                /// <summary>
                /// Gives a single, non-backtracking result: the node must be a Db2ReadOnlyClause
                /// and its ReadFecth atom must satisfy the child matcher. Any other node type
                /// fails.
                /// </summary>
                public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0;
                    // The type test comes first, so the cast on the next lines cannot throw; a
                    // compound of any other type takes the else branch and fails.
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2ReadOnlyClause)
                    {
                        global::Zenletia.Common.Tools.Matching.IMatchResult bs_1;
                        global::Miberia.DB2.Sql.Ast.Db2ReadOnlyClause ose1 = (global::Miberia.DB2.Sql.Ast.Db2ReadOnlyClause)compound;

                        // The accumulator starts as a success, so that when the child succeeds the
                        // result returned is the child's result combined with an empty success.
                        bs_0 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        // ReadFecth is cast to Atom and matched as an atom, not as a compound, so
                        // the child matcher's MatchAtom path decides the outcome.
                        bs_1 = ReadFecthPropMatcher.MatchAtom((global::Zenletia.Common.AST.Atom)ose1.ReadFecth);
                        if (!bs_1.Success)
                        {
                            // The child's own failed result is returned as is, not
                            // MatchResult.Fail, so whatever the failed result carries reaches the
                            // caller unchanged.
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                    }
                    else
                    {
                        // A node of the wrong type is a plain failure; no child matcher runs.
                        bs_0 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    return bs_0;
                }

                /// <summary>
                /// Enumerates every way the ReadFecth atom can match, starting from currBs and
                /// passing ctxt down. A node of the wrong type yields an empty sequence, not a
                /// failed result, so callers see "no alternatives".
                /// </summary>
                public override IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
                {
                    // bs_0 holds the result threaded into the child call; at first it is the
                    // caller's currBs.
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0 = currBs;

                    if (compound is global::Miberia.DB2.Sql.Ast.Db2ReadOnlyClause)
                    {
                        global::Miberia.DB2.Sql.Ast.Db2ReadOnlyClause ose1 = (global::Miberia.DB2.Sql.Ast.Db2ReadOnlyClause)compound;

                        // Each alternative from the child already builds on bs_0, so it is yielded
                        // directly and not combined again here. Example: if the child yields two
                        // alternatives, this method yields those same two.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_1 in ReadFecthPropMatcher.MultiMatchAtom(ose1.ReadFecth, bs_0, ctxt))
                        {
                            bs_0 = bs_1;
                            // The sequence is lazy; nothing past the yielded item is computed
                            // until the caller asks for the next one.
                            yield return bs_0;
                        }
                    }
                }

                /// <summary>
                /// Writes the textual pattern for this matcher. With a child that writes X, the
                /// output is "(Db2ReadOnlyClause _: ((@`_.ReadFecth` :X)))": an outer group, the
                /// type name with the "_" binder, then a group holding the single property clause.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2ReadOnlyClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ReadFecth` :");
                    ReadFecthPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matcher for Db2Select nodes. It checks six properties in this order: Lpar,
            /// SelectBody, OrderBy, ResultOffset, FetchFirstClause, Rpar. SelectBody is required;
            /// the other five are optional on the node and are matched through OptionMatcher.
            /// </summary>
            public class Db2SelectMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
            {
                /// <summary>
                /// For each OptionMatcher, Specified tells whether the pattern expects the property
                /// to be present; when it does, Matcher is the matcher applied to the value.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
                /// <summary>
                /// The only required property, so it uses a plain IMatcher and no presence test.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.IMatcher SelectBodyPropMatcher;
                private global::Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher;
                private global::Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher;
                private global::Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher;
                private global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;

                /// <summary>
                /// Stores the six property matchers; their parameter order is the order in which
                /// Match and MultiMatchCompound visit the properties.
                /// </summary>
                public Db2SelectMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher SelectBodyPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
                {
                    this.LparPropMatcher = LparPropMatcher;
                    this.SelectBodyPropMatcher = SelectBodyPropMatcher;
                    this.OrderByPropMatcher = OrderByPropMatcher;
                    this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                    this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
                    this.RparPropMatcher = RparPropMatcher;
                }

                /// <summary>
                /// Walks the six properties in order and stops at the first failure, returning that
                /// child's failed result. Each optional property passes on its own only when the
                /// node's presence agrees with the pattern: present and Specified runs the child
                /// matcher, absent and not Specified is an automatic success, and any mismatch
                /// fails. Example: a node with no Lpar against a pattern whose Lpar is Specified
                /// fails at once, and SelectBody is never tried.
                /// </summary>
                public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2Select)
                    {
                        global::Zenletia.Common.Tools.Matching.IMatchResult bs_1;
                        global::Miberia.DB2.Sql.Ast.Db2Select ose1 = (global::Miberia.DB2.Sql.Ast.Db2Select)compound;

                        // The accumulator starts as a success, so a node whose optional properties
                        // are all absent and unspecified, and whose body matches, ends with just
                        // the body's result combined in.
                        bs_0 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        // Lpar is a parenthesis atom, so it goes through MatchAtom, while the
                        // clause properties further down go through MatchCompound.
                        if (ose1.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            bs_1 = LparPropMatcher.Matcher.MatchAtom(ose1.Lpar.Value);
                        }
                        else if (!ose1.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            // Presence disagrees with the pattern (present but not Specified, or
                            // absent but Specified), and that counts as failure without running
                            // any matcher.
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            // An early return skips every later property; later matchers never run
                            // for a node that has already failed.
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                        // SelectBody has no HasValue test, so it is always matched once Lpar has
                        // passed.
                        bs_1 = SelectBodyPropMatcher.MatchCompound(ose1.SelectBody);
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }

                        // OrderBy is read through the node viewed as SqlSetQuery, and its value is
                        // cast to ICompound before matching, so this test uses the OrderBy member
                        // of that base type.
                        if (((global::Miberia.AnsiSql.AST.SqlSetQuery)ose1).OrderBy.HasValue && OrderByPropMatcher.Specified)
                        {
                            bs_1 = OrderByPropMatcher.Matcher.MatchCompound((global::Zenletia.Common.AST.ICompound)((global::Miberia.AnsiSql.AST.SqlSetQuery)ose1).OrderBy.Value);
                        }
                        else if (!((global::Miberia.AnsiSql.AST.SqlSetQuery)ose1).OrderBy.HasValue && !OrderByPropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }

                        // Same presence rule for ResultOffset; its value is matched as a compound.
                        if (ose1.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                        {
                            bs_1 = ResultOffsetPropMatcher.Matcher.MatchCompound(ose1.ResultOffset.Value);
                        }
                        else if (!ose1.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }

                        // Same presence rule for FetchFirstClause, matched as a compound.
                        if (ose1.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                        {
                            bs_1 = FetchFirstClausePropMatcher.Matcher.MatchCompound(ose1.FetchFirstClause.Value);
                        }
                        else if (!ose1.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                        // Rpar is checked last and, like Lpar, matched as an atom.
                        if (ose1.Rpar.HasValue && RparPropMatcher.Specified)
                        {
                            bs_1 = RparPropMatcher.Matcher.MatchAtom(ose1.Rpar.Value);
                        }
                        else if (!ose1.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                    }
                    else
                    {
                        // Any compound that is not a Db2Select fails without any property being
                        // inspected.
                        bs_0 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // On success this is the combination of all six property results, in visiting
                    // order.
                    return bs_0;
                }

                /// <summary>
                /// Backtracking version of Match. Each property gets its own nested loop, so the
                /// results yielded are the cross product of every property's alternatives, each
                /// built on the result from the properties before it. Example: Lpar, OrderBy,
                /// ResultOffset, FetchFirstClause and Rpar each giving one alternative while
                /// SelectBody gives two means two results are yielded, one for each body
                /// alternative.
                /// </summary>
                public override IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
                {
                    // bs_0 is the running result passed into each deeper matcher; every loop
                    // reassigns it, so a deeper call always starts from the alternative currently
                    // chosen above it.
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0 = currBs;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2Select)
                    {
                        global::Miberia.DB2.Sql.Ast.Db2Select ose1 = (global::Miberia.DB2.Sql.Ast.Db2Select)compound;

                        // The bs_hseq variables hold the alternatives for one optional property,
                        // picked by the same presence rule that Match uses.
                        IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_0;
                        if (ose1.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            bs_hseq_0 = LparPropMatcher.Matcher.MultiMatchAtom(ose1.Lpar.Value, bs_0, ctxt);
                        }
                        else if (!ose1.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            // An absent, unspecified property adds no alternatives of its own: the
                            // current result passes through as a one-item sequence, so the loop
                            // below runs exactly once.
                            bs_hseq_0 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                        }
                        else
                        {
                            // yield break ends the whole enumeration, not just this branch. This
                            // matches Match because the presence test depends only on the node and
                            // the matcher, never on bs_0, so it would fail the same way on every
                            // pass.
                            yield break;
                        }
                        // Outermost loop, one pass for each way Lpar can match.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_1 in bs_hseq_0)
                        {
                            bs_0 = bs_1;
                            // SelectBody is always enumerated, with no presence test, seeded by
                            // the current Lpar alternative.
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_2 in SelectBodyPropMatcher.MultiMatchCompound(ose1.SelectBody, bs_0, ctxt))
                            {
                                bs_0 = bs_2;

                                IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_1;
                                // In this method OrderBy is read directly from the Db2Select and
                                // passed without a cast, while Match reads it through SqlSetQuery.
                                if (ose1.OrderBy.HasValue && OrderByPropMatcher.Specified)
                                {
                                    bs_hseq_1 = OrderByPropMatcher.Matcher.MultiMatchCompound(ose1.OrderBy.Value, bs_0, ctxt);
                                }
                                else if (!ose1.OrderBy.HasValue && !OrderByPropMatcher.Specified)
                                {
                                    bs_hseq_1 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                                }
                                else
                                {
                                    // Reached on the first SelectBody alternative at the latest,
                                    // so a presence mismatch on OrderBy ends the sequence before
                                    // anything is yielded.
                                    yield break;
                                }
                                // For each OrderBy alternative the deeper properties are
                                // enumerated again, which gives the cross product.
                                foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_3 in bs_hseq_1)
                                {
                                    bs_0 = bs_3;

                                    IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_2;
                                    if (ose1.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                                    {
                                        bs_hseq_2 = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(ose1.ResultOffset.Value, bs_0, ctxt);
                                    }
                                    else if (!ose1.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
                                    {
                                        bs_hseq_2 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                                    }
                                    else
                                    {
                                        // A ResultOffset presence mismatch likewise ends the
                                        // enumeration before any yield.
                                        yield break;
                                    }
                                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_4 in bs_hseq_2)
                                    {
                                        bs_0 = bs_4;

                                        IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_3;
                                        if (ose1.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                                        {
                                            bs_hseq_3 = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(ose1.FetchFirstClause.Value, bs_0, ctxt);
                                        }
                                        else if (!ose1.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
                                        {
                                            bs_hseq_3 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                                        }
                                        else
                                        {
                                            // A FetchFirstClause presence mismatch stops the whole
                                            // enumeration.
                                            yield break;
                                        }
                                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_5 in bs_hseq_3)
                                        {
                                            bs_0 = bs_5;
                                            IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_4;
                                            if (ose1.Rpar.HasValue && RparPropMatcher.Specified)
                                            {
                                                bs_hseq_4 = RparPropMatcher.Matcher.MultiMatchAtom(ose1.Rpar.Value, bs_0, ctxt);
                                            }
                                            else if (!ose1.Rpar.HasValue && !RparPropMatcher.Specified)
                                            {
                                                bs_hseq_4 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                                            }
                                            else
                                            {
                                                // An Rpar presence mismatch stops the enumeration as
                                                // well, before the innermost yield is reached.
                                                yield break;
                                            }
                                            // Innermost loop: each Rpar alternative is a complete
                                            // match of all six properties.
                                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_6 in bs_hseq_4)
                                            {
                                                bs_0 = bs_6;
                                                // The yielded result already contains every earlier
                                                // property's contribution, because each level passed
                                                // bs_0 down rather than combining afterwards.
                                                yield return bs_0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(Db2Select _: (" then one "(@`_.Name` :...)" clause for each property,
                /// joined by "&amp;", then "))". Option matchers write their own text, so an
                /// optional property that is not Specified still gets a clause here.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2Select _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Lpar` :");
                    LparPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The "&" separators sit between clauses only, so six clauses produce five
                    // separators.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.SelectBody` :");
                    SelectBodyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.OrderBy` :");
                    OrderByPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ResultOffset` :");
                    ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.FetchFirstClause` :");
                    FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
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
            /// Matcher for Db2UpdateClause nodes: an optional Of atom followed by a sequence of
            /// column expressions.
            /// </summary>
            public class Db2UpdateClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
            {
                /// <summary>
                /// Of is optional; a node with Of present matches only a pattern that Specifies it,
                /// and a node without Of matches only a pattern that does not.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher;
                /// <summary>
                /// The columns are matched as a sequence of SqlExpr with a sequence matcher, not
                /// item by item here.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher;

                /// <summary>
                /// Stores the Of and Columns matchers, which are visited in that order.
                /// </summary>
                public Db2UpdateClauseMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher)
                {
                    this.OfPropMatcher = OfPropMatcher;
                    this.ColumnsPropMatcher = ColumnsPropMatcher;
                }

                /// <summary>
                /// Checks Of with the presence rule, then matches the Columns list from index 0,
                /// returning the first failing child result.
                /// </summary>
                public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2UpdateClause)
                    {
                        global::Zenletia.Common.Tools.Matching.IMatchResult bs_1;
                        global::Miberia.DB2.Sql.Ast.Db2UpdateClause ose1 = (global::Miberia.DB2.Sql.Ast.Db2UpdateClause)compound;

                        bs_0 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        // Both present and Specified: Of is matched as an atom.
                        if (ose1.Of.HasValue && OfPropMatcher.Specified)
                        {
                            bs_1 = OfPropMatcher.Matcher.MatchAtom(ose1.Of.Value);
                        }
                        else if (!ose1.Of.HasValue && !OfPropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                        // The sequence matcher starts at index 0, so the whole Columns list is
                        // offered to it; what it accepts, including an empty list, is up to that
                        // matcher.
                        bs_1 = ColumnsPropMatcher.Match(0, ose1.Columns);
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                    }
                    else
                    {
                        bs_0 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    return bs_0;
                }

                /// <summary>
                /// Enumerates every Of alternative and, for each, every way the Columns sequence
                /// matches from index 0, yielding the combined results lazily.
                /// </summary>
                public override IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0 = currBs;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2UpdateClause)
                    {
                        global::Miberia.DB2.Sql.Ast.Db2UpdateClause ose1 = (global::Miberia.DB2.Sql.Ast.Db2UpdateClause)compound;

                        IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_0;
                        // The presence rule from Match decides whether Of runs its child
                        // enumeration, passes bs_0 through unchanged, or stops.
                        if (ose1.Of.HasValue && OfPropMatcher.Specified)
                        {
                            bs_hseq_0 = OfPropMatcher.Matcher.MultiMatchAtom(ose1.Of.Value, bs_0, ctxt);
                        }
                        else if (!ose1.Of.HasValue && !OfPropMatcher.Specified)
                        {
                            bs_hseq_0 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                        }
                        else
                        {
                            // Ends the whole sequence; because the test ignores bs_0, nothing is
                            // lost by stopping here.
                            yield break;
                        }
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_1 in bs_hseq_0)
                        {
                            bs_0 = bs_1;
                            // The sequence matcher gets the current Of alternative as its starting
                            // result, so its alternatives build on it. Example: one Of alternative
                            // and three column alternatives yield three results.
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_2 in ColumnsPropMatcher.MultiMatch(0, ose1.Columns, bs_0, ctxt))
                            {
                                bs_0 = bs_2;
                                yield return bs_0;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(Db2UpdateClause _: ((@`_.Of` :A)&amp;(@`_.Columns` :B)))", where A and
                /// B are the text written by the Of and Columns matchers.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2UpdateClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Of` :");
                    OfPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Columns` :");
                    ColumnsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");

                }
            }
            /// <summary>
            /// Matcher for Db2ValuesClause nodes: a required sequence of Db2ValuesRow followed by
            /// an optional IntoClause compound.
            /// </summary>
            public class Db2ValuesClauseMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
            {
                /// <summary>
                /// Matches the ValuesRow list as a whole from index 0; each row would be checked by
                /// whatever item matcher this sequence matcher holds.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.DB2.Sql.Ast.Db2ValuesRow> ValuesRowPropMatcher;
                /// <summary>
                /// IntoClause is optional and uses the same presence rule as the other optional
                /// properties.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.OptionMatcher IntoClausePropMatcher;

                public Db2ValuesClauseMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.DB2.Sql.Ast.Db2ValuesRow> ValuesRowPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher IntoClausePropMatcher)
                {
                    this.ValuesRowPropMatcher = ValuesRowPropMatcher;
                    this.IntoClausePropMatcher = IntoClausePropMatcher;
                }

                /// <summary>
                /// Matches the rows first and returns the rows' failed result if they fail, so
                /// IntoClause is only examined once the rows have passed.
                /// </summary>
                public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2ValuesClause)
                    {
                        global::Zenletia.Common.Tools.Matching.IMatchResult bs_1;
                        global::Miberia.DB2.Sql.Ast.Db2ValuesClause ose1 = (global::Miberia.DB2.Sql.Ast.Db2ValuesClause)compound;

                        bs_0 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        // Index 0 means the sequence matcher sees the full ValuesRow list.
                        bs_1 = ValuesRowPropMatcher.Match(0, ose1.ValuesRow);
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                        // IntoClause is a compound, so it goes through MatchCompound, not
                        // MatchAtom.
                        if (ose1.IntoClause.HasValue && IntoClausePropMatcher.Specified)
                        {
                            bs_1 = IntoClausePropMatcher.Matcher.MatchCompound(ose1.IntoClause.Value);
                        }
                        else if (!ose1.IntoClause.HasValue && !IntoClausePropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                    }
                    else
                    {
                        bs_0 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    return bs_0;
                }

                /// <summary>
                /// Here the sequence is enumerated first, and for each row alternative the
                /// IntoClause alternatives are enumerated, which gives their cross product.
                /// </summary>
                public override IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0 = currBs;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2ValuesClause)
                    {
                        global::Miberia.DB2.Sql.Ast.Db2ValuesClause ose1 = (global::Miberia.DB2.Sql.Ast.Db2ValuesClause)compound;

                        // Each row alternative becomes the starting result for the IntoClause
                        // step.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_1 in ValuesRowPropMatcher.MultiMatch(0, ose1.ValuesRow, bs_0, ctxt))
                        {
                            bs_0 = bs_1;

                            IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_0;
                            // Presence rule again: present and Specified enumerates the child,
                            // both absent passes bs_0 through as one item, any mismatch stops.
                            if (ose1.IntoClause.HasValue && IntoClausePropMatcher.Specified)
                            {
                                bs_hseq_0 = IntoClausePropMatcher.Matcher.MultiMatchCompound(ose1.IntoClause.Value, bs_0, ctxt);
                            }
                            else if (!ose1.IntoClause.HasValue && !IntoClausePropMatcher.Specified)
                            {
                                bs_hseq_0 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                            }
                            else
                            {
                                // The stop happens inside the rows loop, but since the presence
                                // test does not depend on which row alternative is current, the
                                // sequence ends after the first row alternative without yielding
                                // anything.
                                yield break;
                            }
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_2 in bs_hseq_0)
                            {
                                bs_0 = bs_2;
                                yield return bs_0;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(Db2ValuesClause _: ((@`_.ValuesRow` :A)&amp;(@`_.IntoClause` :B)))",
                /// with A and B coming from the two child matchers.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2ValuesClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ValuesRow` :");
                    ValuesRowPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.IntoClause` :");
                    IntoClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");

                }
            }
            /// <summary>
            /// Matcher for one Db2ValuesRow: optional Lpar atom, a required sequence of SqlExpr,
            /// then optional Rpar atom, checked in that order.
            /// </summary>
            public class Db2ValuesRowMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
            {
                /// <summary>
                /// Lpar and Rpar are separate OptionMatchers, so a pattern may expect one
                /// parenthesis and not the other, and each is checked on its own against the node.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
                /// <summary>
                /// The row's expressions are matched as a list by the sequence matcher, starting at
                /// index 0.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ExprsPropMatcher;
                private global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;

                public Db2ValuesRowMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ExprsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
                {
                    this.LparPropMatcher = LparPropMatcher;
                    this.ExprsPropMatcher = ExprsPropMatcher;
                    this.RparPropMatcher = RparPropMatcher;
                }

                /// <summary>
                /// Runs the Lpar presence test, the Exprs sequence and the Rpar presence test in
                /// order, returning the first failing child result. Example: a row with both
                /// parentheses, matched against a pattern that Specifies Lpar but not Rpar, passes
                /// Lpar and Exprs and then fails on Rpar.
                /// </summary>
                public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2ValuesRow)
                    {
                        global::Zenletia.Common.Tools.Matching.IMatchResult bs_1;
                        global::Miberia.DB2.Sql.Ast.Db2ValuesRow ose1 = (global::Miberia.DB2.Sql.Ast.Db2ValuesRow)compound;

                        bs_0 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        // Present and Specified: the parenthesis token is matched as an atom.
                        if (ose1.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            bs_1 = LparPropMatcher.Matcher.MatchAtom(ose1.Lpar.Value);
                        }
                        else if (!ose1.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                        // Reached only after Lpar has passed; a failure here returns the sequence
                        // matcher's own result.
                        bs_1 = ExprsPropMatcher.Match(0, ose1.Exprs);
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                        // Rpar is tested after the expressions, so a row that fails on Exprs never
                        // reaches this test.
                        if (ose1.Rpar.HasValue && RparPropMatcher.Specified)
                        {
                            bs_1 = RparPropMatcher.Matcher.MatchAtom(ose1.Rpar.Value);
                        }
                        else if (!ose1.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            bs_1 = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            bs_1 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!bs_1.Success)
                        {
                            return bs_1;
                        }
                        else
                        {
                            bs_0 = bs_0.Combine(bs_1);
                        }
                    }
                    else
                    {
                        bs_0 = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    return bs_0;
                }

                /// <summary>
                /// Nested enumeration over the Lpar alternatives, the expression-sequence
                /// alternatives and the Rpar alternatives, yielding each full combination built on
                /// currBs.
                /// </summary>
                public override IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult bs_0 = currBs;
                    if (compound is global::Miberia.DB2.Sql.Ast.Db2ValuesRow)
                    {
                        global::Miberia.DB2.Sql.Ast.Db2ValuesRow ose1 = (global::Miberia.DB2.Sql.Ast.Db2ValuesRow)compound;

                        IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_0;
                        // Chooses the Lpar alternatives by the presence rule; with no Lpar on
                        // either side, bs_0 passes through once.
                        if (ose1.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            bs_hseq_0 = LparPropMatcher.Matcher.MultiMatchAtom(ose1.Lpar.Value, bs_0, ctxt);
                        }
                        else if (!ose1.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            bs_hseq_0 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_1 in bs_hseq_0)
                        {
                            bs_0 = bs_1;
                            // Each way the expression list matches starts from the current Lpar
                            // alternative, so alternatives multiply. Example: one Lpar, two Exprs
                            // and one Rpar alternative yield two results.
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_2 in ExprsPropMatcher.MultiMatch(0, ose1.Exprs, bs_0, ctxt))
                            {
                                bs_0 = bs_2;
                                IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> bs_hseq_1;
                                if (ose1.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    bs_hseq_1 = RparPropMatcher.Matcher.MultiMatchAtom(ose1.Rpar.Value, bs_0, ctxt);
                                }
                                else if (!ose1.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    bs_hseq_1 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs_0);
                                }
                                else
                                {
                                    // Ends the whole enumeration on an Rpar presence mismatch; it
                                    // is hit on the first Exprs alternative, so nothing is
                                    // yielded.
                                    yield break;
                                }
                                foreach (global::Zenletia.Common.Tools.Matching.IMatchResult bs_3 in bs_hseq_1)
                                {
                                    bs_0 = bs_3;
                                    yield return bs_0;
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(Db2ValuesRow _: ((@`_.Lpar` :A)&amp;(@`_.Exprs` :B)&amp;(@`_.Rpar`
                /// :C)))", in the same property order that the match methods use.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2ValuesRow _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Lpar` :");
                    LparPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Exprs` :");
                    ExprsPropMatcher.GenerateMatchinePattern(builder);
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

            public partial class Db2SetVariableMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
            {
                /// <summary>
                /// Sequence matcher over the Elements property, whose items are typed as
                /// ISqlSetBody.
                /// </summary>
                private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlSetBody> ElementsPropMatcher;

                /// <summary>
                /// Only stores the Elements sequence matcher; this type declares no match or
                /// pattern methods of its own.
                /// </summary>
                public Db2SetVariableMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlSetBody> ElementsPropMatcher)
                {
                    this.ElementsPropMatcher = ElementsPropMatcher;
                }
            }
        }

    }
}
