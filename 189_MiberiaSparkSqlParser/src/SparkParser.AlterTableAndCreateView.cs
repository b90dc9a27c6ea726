/*
 * Adds Spark-specific parsing on top of the inherited SQL parser for ALTER TABLE actions, view
 * specifications, arguments and CREATE VIEW, each written as an ordered choice over a token
 * cursor. Every rule allocates a cursor from the incoming fragment, records its root index and
 * tries sub-rules one at a time between a Save and either a Rollback on failure or Sync, Commit
 * and SyncParent on success. When all Spark alternatives fail, the cursor is reset to that root
 * and an override falls through to the base rule, so Spark forms are tried before inherited ones.
 * DataSourceOptions sets the shared IsDataSource flag, which ArgumentRule reads before trying a
 * name/value BinaryArgument. Non-overriding rules return null on failure, and InitWithPartition
 * passes an already parsed partition clause down to RenameOrSetLocation and its two branches.
 */
namespace Miberia.Spark.Sql.Parser;

using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Ast;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Ansi = AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Matcher = Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using static Miberia.AnsiSql.Parser.Tokens;

public partial class SparkParser : HvParser
{
    /// <summary>
    /// Tries seven Spark actions in a fixed order and returns the first that does not fail:
    /// AddPartition, DropTableAlterAction, InitWithPartition, RecoverPartitions, SetSerde,
    /// SetRowFilter, then AlterColumnDefinition. Because this is ordered choice, an earlier
    /// alternative wins even if a later one could consume more tokens, so reordering changes which
    /// node is built for inputs more than one rule accepts.
    /// </summary>
    protected override Ansi.SqlAlterTableAction AlterTableAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            // The root index is kept so the Reset after this block can rewind the cursor before
            // the next alternative allocates again from s.
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = AddPartition(in tmp);
            // Failure is decided by MλIsFail on the returned node, not by a null check; on failure
            // the saved point is rolled back and control drops to the Reset below.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                // Sync, Commit and SyncParent, in this order, close every success path in this
                // file before a node is returned; a new alternative should follow the same
                // sequence.
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        // Rewinds to the recorded root; each of the following blocks repeats this allocate, try,
        // rollback-or-commit pattern with only the called sub-rule changed.
        c.c.Reset(root); //rollback
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = DropTableAlterAction(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            // Covers actions that open with a partition clause, such as renaming a partition or
            // setting its location.
            var alt1 = this.InitWithPartition(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.RecoverPartitions(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.SetSerde(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.SetRowFilter(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.AlterColumnDefinition(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback

        // Reached only after all seven Spark alternatives failed and the cursor was reset, so the
        // base grammar parses s from its start.
        return base.AlterTableAction(in s);
    }

    /// <summary>
    /// Tries a Spark data-source clause before any inherited view specification; a null from
    /// DataSourceOptions counts as failure, so the base rule then runs.
    /// </summary>
    protected override Ansi.ISqlViewSpecification ViewSpecification(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.DataSourceOptions(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback

        return base.ViewSpecification(in s);
    }

    /// <summary>
    /// The BinaryArgument alternative is tried only while IsDataSource is set; otherwise arguments
    /// go straight to the base rule.
    /// </summary>
    protected override Ansi.SqlArgumentBase ArgumentRule(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (IsDataSource)
        {
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var tmp = c.c.CreateFragment();
                var alt1 = this.BinaryArgument(in tmp);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return alt1;
                }
            }
            // Reset happens only inside the flag check, because the cursor is never allocated when
            // IsDataSource is false.
            c.c.Reset(root); //rollback
        }
       
        return base.ArgumentRule(in s);

    }

    /// <summary>
    /// Parses a data-source name followed by options and combines them with
    /// CreateDataSourceOptions; both parts are required, and null is returned if either fails.
    /// </summary>
    protected virtual SparkDataSourceOptions DataSourceOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            // The name is committed before the options are tried, but that commit is undone by the
            // Reset to root if the options fail.
            var name = this.UsingName(in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();

                // Assigns true to IsDataSource, so the body always runs, and ArgumentRule from
                // this point on tries name/value arguments first; this method never sets the flag
                // back.
                if (IsDataSource = true)
                {
                    c.c.Save();
                    tmp = c.c.CreateFragment();
                    // Only this inner success path calls SyncParent, so a name without options
                    // leaves the parent fragment untouched.
                    var options = this.Options(in tmp);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(options)) c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return this.CreateDataSourceOptions(name, options);
                    }
                }
            }
        }
        // Reached when the name or the options failed; rewinding to root discards the committed
        // name as well.
        c.c.Reset(root); //rollback

        return null;
    }

    /// <summary>
    /// Parses a name followed by a value that may be a name or a literal, and pairs them with
    /// CreateBinaryArgument; a lone name without a value fails and returns null.
    /// </summary>
    protected virtual Ansi.SqlArgumentBase BinaryArgument(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            // NameExpr takes its fragment by ref, unlike most sub-rules here, which take it by in.
            var name = this.NameExpr(ref tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.Save();
                tmp = c.c.CreateFragment();
                var value = this.NameExprOrLiteralExpr(in tmp);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(value)) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return this.CreateBinaryArgument(name, value);
                }
            }
        }
        c.c.Reset(root); //rollback
        return null;

    }

    /// <summary>
    /// Parses a leading partition clause and hands the resulting HvPartitionClause to
    /// RenameOrSetLocation; the clause alone is not an action, so a partition with neither a rename
    /// nor a location fails as a whole and returns null.
    /// </summary>
    protected virtual Ansi.SqlAlterTableAction InitWithPartition(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.PartitionClause(ref tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.Save();
                tmp = c.c.CreateFragment();
                // The first clause is passed in, not re-parsed, so both branches of
                // RenameOrSetLocation start at the token after it.
                var alt2 = this.RenameOrSetLocation(alt1, in tmp);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt2)) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return alt2;
                }
            }
        }
        c.c.Reset(root); //rollback
        return null;

    }

    /// <summary>
    /// Builds a Spark CREATE VIEW from a view start, a name, zero or more specifications, an
    /// optional AS query and zero or more options. Only the start and the name are required; if
    /// either fails, the cursor is reset and the base CreateView is tried with the same arguments.
    /// </summary>
    protected override Ansi.SqlCreateView CreateView(in Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var viewStart = this.ViewStart(ref tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(viewStart)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.Save();
                tmp = c.c.CreateFragment();
                var name = this.Name(ref tmp);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // The list starts as null and AddBinding receives it by ref; the loop ends at
                    // the first specification that fails, and that attempt is rolled back.
                    var specifications = (IList<Ansi.ISqlViewSpecification>)null;
                    while (true)
                    {
                        c.c.Save();
                        tmp = c.c.CreateFragment();
                        var specification = this.ViewSpecification(ref tmp);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(specification)) { c.c.Rollback(); break; }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref specifications, specification);
                    }
                    // SetLength receives 0 when no specification matched and the list is still
                    // null.
                    MatcherOps.SetLength(specifications, specifications == null ? 0 : specifications.Count);

                    Zenletia.Parsers.Coco.Token asToken = null;
                    Ansi.SqlViewQuery viewQuery = null;
                    // This Save sits before the token read, so Restore can undo both the AS token
                    // and any partial query that followed it.
                    c.c.Save();
                    if (c.c.MoveNext())
                    {
                        var matched = false;
                        // A null token counts as no match, so MλFailed is reported and the
                        // optional query is skipped.
                        var isAs = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(_AS, this, default(Matcher.RObjectType));
                        if (!isAs) this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            asToken = c.c.Value;
                            c.c.Save();
                            tmp = c.c.CreateFragment();
                            var query = this.ViewQuery(ref tmp);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query)) c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                viewQuery = query;
                                matched = true;
                            }
                        }
                        // If AS was missing or the query after it failed, the cursor is restored
                        // and both results are cleared, so CreateCreateView never receives an AS
                        // token without a query.
                        if (!matched)
                        {
                            c.c.Restore();
                            asToken = null;
                            viewQuery = null;
                        }
                    }

                    var options = (IList<Ansi.ISqlViewOption>)null;
                    while (true)
                    {
                        c.c.Save();
                        tmp = c.c.CreateFragment();
                        // ViewOptions is told whether this view is top-level by passing the
                        // negation of isNested.
                        var option = this.ViewOptions(ref tmp, !isNested);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option)) { c.c.Rollback(); break; }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref options, option);
                    }
                    // As with specifications, a null options list is reported with length 0.
                    MatcherOps.SetLength(options, options == null ? 0 : options.Count);
                    c.c.SyncParent();
                    // The view is built even when no specification, query or option matched; those
                    // arguments are then null.
                    return this.CreateCreateView(viewStart, name, specifications, asToken, viewQuery, options);
                }
            }
        }
        c.c.Reset(root); //rollback

        return base.CreateView(in s, isNested);
    }

    /// <summary>
    /// Given the partition already parsed, tries a rename first and a location change second, and
    /// returns null when neither fits so InitWithPartition rolls back.
    /// </summary>
    protected virtual Ansi.SqlAlterTableAction RenameOrSetLocation(HvPartitionClause fromPartition, in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.RenamePartition(fromPartition, in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            var tmp = c.c.CreateFragment();
            var alt1 = this.PartitionSetLocation(fromPartition, in tmp);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alt1)) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return alt1;
            }
        }
        c.c.Reset(root); //rollback

        return null;
    }

    /// <summary>
    /// Expects the RENAME token, then the TO token, then a target partition clause, and builds the
    /// node from the source clause, both keyword tokens and the target clause.
    /// </summary>
    protected virtual SparkRenamePartition RenamePartition(HvPartitionClause fromPartition, in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            // Keywords are read directly with MoveNext and matched against token constants, so
            // only the nested PartitionClause call is wrapped in Save and a child fragment.
            if(c.c.MoveNext())
            {
                var x2 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(_RENAME, this, default(Matcher.RObjectType));
                // A wrong token is reported through MλFailed and falls through to the Reset; a
                // missing token skips the branch the same way.
                if (!x2) this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    var rename = c.c.Value;
                    if(c.c.MoveNext())
                    {
                        x2 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(_TO_, this, default(Matcher.RObjectType));
                        if (!x2) this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            var to = c.c.Value;
                            c.c.Save();
                            var tmp = c.c.CreateFragment();
                            // The target is a full partition clause; if it fails, the consumed
                            // RENAME and TO tokens are discarded by the Reset below.
                            var toPartition = this.PartitionClause(ref tmp);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(toPartition)) c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateRenamePartition(fromPartition, rename, to, toPartition);
                            }
                        }

                    }
                }
            }
        }
        c.c.Reset(root); //rollback
        return null;

    }

    /// <summary>
    /// Matches the SET token and then a location, and pairs them with the given partition through
    /// CreatePartitionSetLocation.
    /// </summary>
    protected virtual SparkPartitionSetLocation PartitionSetLocation(HvPartitionClause partition, in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
        var root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if(c.c.MoveNext())
            {
                var x2 = c.c.Value is not null && c.c.Value.MλMatch<Matcher.RObjectType>(_SET, this, default(Matcher.RObjectType));
                if (!x2) this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    var set = c.c.Value;
                    c.c.Save();
                    var tmp = c.c.CreateFragment();
                    // A SET followed by anything the Location rule rejects is rolled back, and the
                    // whole rule returns null after resetting to root.
                    var location = this.Location(ref tmp);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(location)) c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreatePartitionSetLocation(partition, set, location);
                    }
                }
            }
        }
        // Every failure path, including a missing or non-matching SET token, ends here and returns
        // null.
        c.c.Reset(root); //rollback
        return null;

    }
}
