/*
 * Adds ALTER VIEW and ALTER MATERIALIZED VIEW parsing to the inherited SQL parser, tries ALTER
 * TABLE and ALTER SCHEMA before falling back, and overrides a quantifier check. Each rule gets its
 * tokens as a Fragment and opens a cursor τc with MλAlloc. On success it returns a node built by a
 * Create… call. On failure it calls Reset with the index it started from and returns null. A
 * nested rule runs on a child fragment made by CreateFragment after Save, and is followed by
 * Rollback if it fails or by Sync and Commit if it succeeds. SyncParent runs just before every
 * successful return.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Miberia.BQ.Sql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.BQ.Sql.Ast;
namespace Miberia.BQ.Sql.Parser
{
    public partial class BQParser : SqlParser
    {
        /// <summary>
        /// Ordered choice over the ALTER forms. The first alternative whose result is not a fail
        /// value wins, so VIEW is tried first, then MATERIALIZED VIEW, then table, then schema. The
        /// base grammar only sees input that none of these accepts. The ALTER token has already
        /// been read by the caller and is passed unchanged to each alternative, which matches from
        /// the token after it.
        /// </summary>
        protected override SqlAlterStatement AlterStatement(Token alter, in Fragment<Token> s)
        {
            CursorForFragment<Token> τc = default;
            var τl = 0;
            if (s.MλAlloc(ref τc))
            {
                τl = τc.c.RootIndex;
                // AlterView and AlterMaterializedView receive s directly. The table and schema
                // alternatives below get a child fragment taken after Save, so only those two need
                // Rollback or Commit here.
                var view = AlterView(alter, in s);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(view))
                {
                    τc.c.SyncParent();
                    return view;
                }
            }

            // Returns the cursor to the root index recorded for the previous attempt before the
            // next alternative starts.
            τc.c.Reset(τl);
            if (s.MλAlloc(ref τc))
            {
                τl = τc.c.RootIndex;
                var materializedView = AlterMaterializedView(alter, in s);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(materializedView))
                {
                    τc.c.SyncParent();
                    return materializedView;
                }
            }

            τc.c.Reset(τl);
            if (s.MλAlloc(ref τc))
            {
                τl = τc.c.RootIndex;
                τc.c.Save();
                var fragment = τc.c.CreateFragment();
                var table = AlterTableStatement(alter, in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(table))
                    τc.c.Rollback();
                else
                {
                    τc.c.Sync();
                    τc.c.Commit();
                    τc.c.SyncParent();
                    return table;
                }
            }

            τc.c.Reset(τl);
            if (s.MλAlloc(ref τc))
            {
                τl = τc.c.RootIndex;
                τc.c.Save();
                var fragment = τc.c.CreateFragment();
                var schema = AlterSchema(alter, in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(schema))
                    τc.c.Rollback();
                else
                {
                    τc.c.Sync();
                    τc.c.Commit();
                    τc.c.SyncParent();
                    return schema;
                }
            }

            τc.c.Reset(τl);
            // None of the four alternatives matched, so the inherited rule decides, given the same
            // ALTER token and fragment.
            return base.AlterStatement(alter, in s);
        }

        /// <summary>
        /// Matches VIEW, an optional IfNotExists clause, a Name and then AlterViewOptions, and
        /// builds the node with CreateAlterView. Name and options are both required, so the method
        /// returns null if either cannot be parsed, with or without the optional clause.
        /// </summary>
        protected virtual SqlAlterViewStatement AlterView(Token alter, in Fragment<Token> s)
        {
            CursorForFragment<Token> τc = default;
            var τl = 0u;
            var τi = 0;
            Token alter_view = null;
            SqlIfNotExists exists = null;
            SqlName name = null;
            ISqlAlterViewOption alter_view_option = null;
            // keep holds the value exists had before the optional clause, which is null here. A
            // retry restores it, dropping whatever IfNotExists produced on the first pass.
            var keep = exists;
            if (!s.MλAlloc(ref τc))
                return null;
            τi = τc.c.RootIndex;
            if (τc.c.MoveNext())
            {
                if (!(τc.c.Value != null && τc.c.Value.MλMatch(Tokens._VIEW, this)))
                    MλFailed(τc.c.Value);
                else
                {
                    MλMatched(τc.c.Value);
                    alter_view = τc.c.Value;
                    // This Save marks the position just after VIEW. Restore in the retry path goes
                    // back to it, and the Rollback after the loop closes it. The second Save below
                    // is the one IfNotExists consumes.
                    τc.c.Save();
                    // Bit 0 of τl is the flag that the retry without the optional clause has
                    // already run.
                    τl &= ~1u;
                    keep = exists;
                    τc.c.Save();
                    var fragment = τc.c.CreateFragment();
                    var ifNotExists = IfNotExists(in fragment);
                    var attempt = !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ifNotExists);
                    if (!attempt)
                        τc.c.Rollback();
                    else
                    {
                        τc.c.Sync();
                        τc.c.Commit();
                        exists = ifNotExists;
                    }

                    // At most two passes. Trace for VIEW v SET …: IfNotExists fails, so attempt is
                    // false and the first pass skips parsing. Bit 0 is then set, the cursor is
                    // restored to just after VIEW, and the second pass reads v as the Name. If
                    // IfNotExists succeeds but Name or options fail, the second pass reparses the
                    // same tokens with exists back to null.
                    while (true)
                    {
                        if (attempt)
                        {
                            τc.c.Save();
                            fragment = τc.c.CreateFragment();
                            var parsedName = Name(in fragment);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                                τc.c.Rollback();
                            else
                            {
                                τc.c.Sync();
                                τc.c.Commit();
                                name = parsedName;
                                τc.c.Save();
                                fragment = τc.c.CreateFragment();
                                var parsedOption = AlterViewOptions(in fragment);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOption))
                                    τc.c.Rollback();
                                else
                                {
                                    τc.c.Sync();
                                    τc.c.Commit();
                                    alter_view_option = parsedOption;
                                    τc.c.SyncParent();
                                    return CreateAlterView(alter, alter_view, exists, name, alter_view_option);
                                }
                            }
                        }

                        // Both passes have failed, so the loop ends and the method falls through
                        // to the null return.
                        if ((τl & (1u << 0)) != 0)
                            break;
                        τl |= (1u << 0);
                        τc.c.Restore();
                        exists = keep;
                        attempt = true;
                    }

                    τc.c.Rollback();
                }
            }

            // Resetting to τi returns the cursor to where AlterView began, so AlterStatement can
            // start its next alternative from the same token.
            τc.c.Reset(τi);
            return null;
        }

        /// <summary>
        /// Same shape as AlterView, but MATERIALIZED must come before VIEW. Both tokens are passed
        /// to CreateAlterMaterializedView along with the optional clause, the name and the option.
        /// </summary>
        protected virtual BQAlterMaterializedViewStatement AlterMaterializedView(Token alter, in Fragment<Token> s)
        {
            CursorForFragment<Token> τc = default;
            var τl = 0u;
            var τi = 0;
            Token materialized = null;
            Token alter_view = null;
            SqlIfNotExists exists = null;
            SqlName name = null;
            ISqlAlterViewOption alter_view_option = null;
            var keep = exists;
            if (!s.MλAlloc(ref τc))
                return null;
            τi = τc.c.RootIndex;
            if (τc.c.MoveNext())
            {
                if (!(τc.c.Value != null && τc.c.Value.MλMatch(Tokens._MATERIALIZED, this)))
                    MλFailed(τc.c.Value);
                else
                {
                    MλMatched(τc.c.Value);
                    materialized = τc.c.Value;
                    // VIEW must be the very next token after MATERIALIZED. A different token or
                    // the end of input fails the whole rule through the Reset to τi below.
                    if (τc.c.MoveNext())
                    {
                        if (!(τc.c.Value != null && τc.c.Value.MλMatch(Tokens._VIEW, this)))
                            MλFailed(τc.c.Value);
                        else
                        {
                            MλMatched(τc.c.Value);
                            alter_view = τc.c.Value;
                            τc.c.Save();
                            τl &= ~1u;
                            keep = exists;
                            τc.c.Save();
                            var fragment = τc.c.CreateFragment();
                            var ifNotExists = IfNotExists(in fragment);
                            var attempt = !FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ifNotExists);
                            if (!attempt)
                                τc.c.Rollback();
                            else
                            {
                                τc.c.Sync();
                                τc.c.Commit();
                                exists = ifNotExists;
                            }

                            // Same two-pass loop as in AlterView. Bit 0 of τl allows one retry
                            // from just after VIEW without the optional clause before the rule
                            // gives up.
                            while (true)
                            {
                                if (attempt)
                                {
                                    τc.c.Save();
                                    fragment = τc.c.CreateFragment();
                                    var parsedName = Name(in fragment);
                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                                        τc.c.Rollback();
                                    else
                                    {
                                        τc.c.Sync();
                                        τc.c.Commit();
                                        name = parsedName;
                                        τc.c.Save();
                                        fragment = τc.c.CreateFragment();
                                        var parsedOption = AlterViewOptions(in fragment);
                                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOption))
                                            τc.c.Rollback();
                                        else
                                        {
                                            τc.c.Sync();
                                            τc.c.Commit();
                                            alter_view_option = parsedOption;
                                            τc.c.SyncParent();
                                            return CreateAlterMaterializedView(alter, materialized, alter_view, exists, name, alter_view_option);
                                        }
                                    }
                                }

                                if ((τl & (1u << 0)) != 0)
                                    break;
                                τl |= (1u << 0);
                                τc.c.Restore();
                                exists = keep;
                                attempt = true;
                            }

                            τc.c.Rollback();
                        }
                    }
                }
            }

            τc.c.Reset(τi);
            return null;
        }

        /// <summary>
        /// Single-alternative choice: only the SET form is accepted. Its node is returned as
        /// ISqlAlterViewOption, and null is returned when it fails.
        /// </summary>
        protected virtual ISqlAlterViewOption AlterViewOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> τc = default;
            var τl = 0;
            if (s.MλAlloc(ref τc))
            {
                τl = τc.c.RootIndex;
                τc.c.Save();
                var fragment = τc.c.CreateFragment();
                var setOption = AlterViewSetOptions(in fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setOption))
                    τc.c.Rollback();
                else
                {
                    τc.c.Sync();
                    τc.c.Commit();
                    τc.c.SyncParent();
                    return setOption;
                }
            }

            τc.c.Reset(τl);
            return null;
        }

        /// <summary>
        /// Matches SET followed by a BQPropertiesOptions list. Both parts are required. The SET
        /// token and the parsed options are handed to CreateAlterViewSetOptions.
        /// </summary>
        protected virtual BQAlterViewSetOption AlterViewSetOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> τc = default;
            var τl = 0;
            Token set = null;
            BQOptions options = null;
            if (s.MλAlloc(ref τc))
            {
                τl = τc.c.RootIndex;
                if (τc.c.MoveNext())
                {
                    // A missing token (null Value) is reported through MλFailed just like a wrong
                    // keyword, and both lead to the Reset and null return.
                    if (τc.c.Value == null || !τc.c.Value.MλMatch(Tokens._SET, this))
                        MλFailed(τc.c.Value);
                    else
                    {
                        MλMatched(τc.c.Value);
                        set = τc.c.Value;
                        τc.c.Save();
                        var fragment = τc.c.CreateFragment();
                        var parsedOptions = BQPropertiesOptions(in fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOptions))
                            τc.c.Rollback();
                        else
                        {
                            τc.c.Sync();
                            τc.c.Commit();
                            options = parsedOptions;
                            τc.c.SyncParent();
                            return CreateAlterViewSetOptions(set, options);
                        }
                    }
                }
            }

            τc.c.Reset(τl);
            return null;
        }

        /// <summary>
        /// Returns true when the next token is ALL and the item at relative offset 1 after it is
        /// _FROM_. Any other input, including ALL followed by something else, is decided by the
        /// base implementation after the cursor is reset.
        /// </summary>
        protected override bool? IsQuantifierInvalid(in Fragment<Token> s)
        {
            CursorForFragment<Token> τc = default;
            var τl = 0;
            Token from = null;
            if (s.MλAlloc(ref τc))
            {
                τl = τc.c.RootIndex;
                if (τc.c.MoveNext())
                {
                    if (τc.c.Value == null || !τc.c.Value.MλMatch(Tokens._ALL, this))
                        MλFailed(τc.c.Value);
                    else
                    {
                        MλMatched(τc.c.Value);
                        // The second token is read through GetRelativeItem with offset 1 rather
                        // than MoveNext. A false result means no such item, and falls through to
                        // the base check.
                        if (MatcherOps.GetRelativeItem(ref τc.c, 1, ref from))
                        {
                            if (from == null || !from.MλMatch(Tokens._FROM_, this))
                                MλFailed(from);
                            else
                            {
                                MλMatched(from);
                                τc.c.SyncParent();
                                return true;
                            }
                        }
                    }
                }
            }

            τc.c.Reset(τl);
            // The result is nullable, so whatever the base rule returns, including null, is passed
            // through unchanged.
            return base.IsQuantifierInvalid(in s);
        }
    }
}
