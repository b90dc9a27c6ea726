/*
 * Parses T-SQL forms of ALTER COLUMN and of a WITH-clause element. It overrides base parser rules
 * so the T-SQL alternatives are tried before the inherited ones. Each rule allocates a cursor over
 * its token fragment and tests tokens or calls sub-rules in a fixed order. On success it calls
 * SyncParent and builds a node through a Create method; on failure it resets the cursor to its
 * root and returns default or null, which callers detect with MatcherOps.MλIsFail. Sub-rule calls
 * are wrapped in Save, then Sync and Commit on success or Rollback on failure, and optional parts
 * add a second Save so Restore can rewind past them.
 */
namespace Miberia.Transact.Parser;

using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

public partial class TSqlParser : SqlParser
{
    /// <summary>
    /// Matches ALTER, an optional COLUMN, a name, an alter action and an optional WITH online
    /// clause. The loop runs at most twice. The first pass includes COLUMN when it matched; the
    /// second starts just after ALTER with no COLUMN keyword, so a token that failed as COLUMN is
    /// retried as the start of the name.
    /// </summary>
    protected override SqlAlterColumnDefinition AlterColumnDefinition(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;
        // Set once the pass without COLUMN has been tried, or when nothing follows ALTER, so the
        // loop stops instead of retrying again.
        var columnOptionDone = false;
        Token? alterKeyword = default;
        Token? columnKeyword = default;
        SqlName name = default!;
        SqlAlterColumnAction action = default!;
        TSqlWithOnlineClause withOnline = default!;
        // Copied back into columnKeyword before the second pass. In this flow it is read before
        // COLUMN is ever matched, so it holds the unset value.
        var savedColumnKeyword = columnKeyword;
        // When the fragment cannot be allocated, this path reports failure.
        if (!s.MλAlloc(out cursor))
        {
            cursor.c.Reset(root);
            return default!;
        }

        // The root index is the reset target for every failure path below.
        root = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(root);
            return default!;
        }

        // The first token must be ALTER; any other token, or a null value, fails the whole rule.
        if (cursor.c.Value?.MλMatch(AnsiTokens._ALTER, this, default(RObjectType)) != true)
        {
            this.MλFailed(cursor.c.Value);
            cursor.c.Reset(root);
            return default!;
        }

        this.MλMatched(cursor.c.Value);
        alterKeyword = cursor.c.Value;
        // Marks the position right after ALTER; the Restore at the bottom of the loop returns here
        // for the pass without COLUMN.
        cursor.c.Save();
        var parseRest = true;
        if (!cursor.c.MoveNext())
        {
            // Nothing follows ALTER, so only one pass is allowed and a failure there ends the
            // rule.
            columnOptionDone = true;
        }
        else
        {
            savedColumnKeyword = columnKeyword;
            if (cursor.c.Value?.MλMatch(AnsiTokens._COLUMN, this, default(RObjectType)) == true)
            {
                this.MλMatched(cursor.c.Value);
                columnKeyword = cursor.c.Value;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                // Not COLUMN, so the first pass is skipped and the loop goes straight to the
                // retry, which reads this token as part of the name.
                parseRest = false;
            }
        }

        while (true)
        {
            if (parseRest)
            {
                cursor.c.Save();
                name = this.Name(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(name))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    // Reached only after the name is committed, so the action starts at the token
                    // after the name.
                    action = this.AlterColumnAction(cursor.c.CreateFragment());
                    if (MatcherOps.MλIsFail(action))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // Two Saves: one is closed by the Commit or Rollback around
                        // WithOnlineClause, and the other lets Restore rewind here when the
                        // optional clause is absent, leaving withOnline at its default.
                        cursor.c.Save();
                        cursor.c.Save();
                        var parsedWithOnline = this.WithOnlineClause(cursor.c.CreateFragment());
                        if (MatcherOps.MλIsFail(parsedWithOnline))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            withOnline = parsedWithOnline;
                        }

                        // Reached whether or not the WITH clause matched, so a failed optional
                        // clause never fails the definition.
                        cursor.c.SyncParent();
                        return this.CreateAlterColumnDefinition(alterKeyword, columnKeyword, name, action, withOnline);
                    }
                }
            }

            // The retry has also failed, or no retry was possible, so the open mark is undone and
            // failure is reported from the root.
            if (columnOptionDone)
            {
                cursor.c.Rollback();
                cursor.c.Reset(root);
                return default!;
            }

            // Example: for ALTER x INT, the token after ALTER is x, not COLUMN, so the first pass
            // is skipped and this rewinds to just after ALTER; the second pass then reads x as the
            // name and INT as the action.
            cursor.c.Restore();
            columnOptionDone = true;
            // Drops any COLUMN token matched in the failed pass so it is not put into the built
            // node.
            columnKeyword = savedColumnKeyword;
            parseRest = true;
        }
    }

    /// <summary>
    /// Matches WITH, a left parenthesis, an online index option and a right parenthesis, all
    /// required. A miss at any step falls through to the single reset and failure at the end.
    /// </summary>
    protected TSqlWithOnlineClause WithOnlineClause(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;
        Token? withKeyword = default;
        Token? leftParen = default;
        TSqlOnlineIndexOption option = default!;
        Token? rightParen = default;
        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch(AnsiTokens._WITH, this, default(RObjectType)) != true)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    withKeyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)) != true)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            leftParen = cursor.c.Value;
                            // Only the inner option is a sub-rule, so it alone gets a Save; the
                            // keyword and the parentheses are plain token tests.
                            cursor.c.Save();
                            option = this.OnlineIndexOption(cursor.c.CreateFragment());
                            if (MatcherOps.MλIsFail(option))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value?.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)) != true)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        rightParen = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return this.CreateWithOnlineClause(withKeyword, leftParen, option, rightParen);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Shared failure exit for every branch above, including a failed allocation and running
        // out of tokens.
        cursor.c.Reset(root);
        return default!;
    }

    /// <summary>
    /// Ordered choice: add/drop property, then add/drop masked, then data type, then the base rule.
    /// Each alternative allocates a fresh cursor from s, so every one starts at the first token,
    /// and the first to succeed wins. Both add/drop rules begin with AddDropKeyword, so an add/drop
    /// keyword not followed by a property is retried as a masked option.
    /// </summary>
    protected override SqlAlterColumnAction AlterColumnAction(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var property = this.AlterColumnAddDropProperty(fragment);
            if (MatcherOps.MλIsFail(property))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return property;
            }
        }

        // Clears what the failed alternative did before the next one allocates its own cursor.
        cursor.c.Reset(root);

        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var masked = this.AlterColumnAddDropMasked(fragment);
            if (MatcherOps.MλIsFail(masked))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return masked;
            }
        }

        cursor.c.Reset(root);

        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var dataType = this.AlterColumnDataType(fragment);
            if (MatcherOps.MλIsFail(dataType))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dataType;
            }
        }

        cursor.c.Reset(root);
        // None of the T-SQL forms matched, so the inherited alternatives get the same fragment
        // from its start.
        return base.AlterColumnAction(s);
    }

    /// <summary>
    /// Matches a data type, then an optional COLLATE, then the NOT, NULL and SPARSE keywords, each
    /// tested on its own in that order. Example: for INT NOT NULL SPARSE all three tokens are
    /// captured; for INT NULL the NOT test fails and rewinds, so only nullKeyword is set. Keywords
    /// out of this order are left unconsumed.
    /// </summary>
    protected SqlAlterColumnAction AlterColumnDataType(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;
        SqlDataType dataType = default!;
        SqlCollate collate = default!;
        Token? notKeyword = default;
        Token? nullKeyword = default;
        Token? sparseKeyword = default;
        if (!s.MλAlloc(out cursor))
        {
            // On allocation failure the rule reports failure, as in the other rules with this
            // shape.
            cursor.c.Reset(root);
            return default!;
        }

        root = cursor.c.RootIndex;
        cursor.c.Save();
        dataType = this.Type(cursor.c.CreateFragment());
        if (MatcherOps.MλIsFail(dataType))
        {
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return default!;
        }

        cursor.c.Sync();
        cursor.c.Commit();
        // As with the WITH clause above, the extra Save lets Restore rewind when no COLLATE
        // follows, leaving collate at its default.
        cursor.c.Save();
        cursor.c.Save();
        var parsedCollate = this.Collate(cursor.c.CreateFragment());
        if (MatcherOps.MλIsFail(parsedCollate))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            collate = parsedCollate;
        }

        // Each optional keyword gets its own Save before MoveNext, so a mismatch restores the
        // cursor to before that token and the next keyword test sees it again.
        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value?.MλMatch(AnsiTokens._NOT, this, default(RObjectType)) == true)
            {
                this.MλMatched(cursor.c.Value);
                notKeyword = cursor.c.Value;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
        }

        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value?.MλMatch(AnsiTokens._NULL, this, default(RObjectType)) == true)
            {
                this.MλMatched(cursor.c.Value);
                nullKeyword = cursor.c.Value;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
        }

        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
            // SPARSE comes from the T-SQL token set, whereas NOT and NULL use the ANSI tokens.
            if (cursor.c.Value?.MλMatch(Tokens._SPARSE, this, default(RObjectType)) == true)
            {
                this.MλMatched(cursor.c.Value);
                sparseKeyword = cursor.c.Value;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Restore();
            }
        }

        // Once the type has matched, the rule succeeds whatever optional parts were found.
        cursor.c.SyncParent();
        return this.CreateAlterColumnDataType(dataType, collate, notKeyword, nullKeyword, sparseKeyword);
    }

    /// <summary>
    /// Requires an add/drop keyword followed by a property. The node is built only when the
    /// property's Value is non-null; otherwise the rule fails with null.
    /// </summary>
    protected TSqlAlterColumnAddDropColumnProperty AlterColumnAddDropProperty(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;

        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            var keyword = this.AddDropKeyword(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(keyword))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.Save();
                var property = this.AlterColumnProperty(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(property))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (property.Value is not null)
                    {
                        cursor.c.SyncParent();
                        return this.CreateAlterColumnAddDropProperty(keyword, property);
                    }
                }
            }
        }

        cursor.c.Reset(root);
        return null!;
    }

    /// <summary>
    /// Returns a Choice holding either a single property keyword (ROWGUIDCOL, PERSISTED, SPARSE or
    /// HIDDEN) or, when none of those matches, the result of NotForReplicationOption parsed from
    /// the start of the fragment.
    /// </summary>
    protected Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> AlterColumnProperty(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;
        var matched = false;
        var tryKeywords = true;
        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // All four keyword tests look at this same token. The cursor is not advanced
                // between them, so the first keyword that fits is chosen.
                cursor.c.Save();
                if (cursor.c.Value?.MλMatch(Tokens._ROWGUIDCOL, this, default(RObjectType)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                tryKeywords = false;
            }
        }
        else
        {
            cursor.c.Restore();
        }

        // tryKeywords is false when the fragment had no token, which skips every keyword test and
        // goes to the fallback.
        if (tryKeywords && !matched)
        {
            if (cursor.c.Value?.MλMatch(Tokens._PERSISTED, this, default(RObjectType)) == true)
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }

        if (tryKeywords && !matched)
        {
            if (cursor.c.Value?.MλMatch(Tokens._SPARSE, this, default(RObjectType)) == true)
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }

        if (tryKeywords && !matched)
        {
            if (cursor.c.Value?.MλMatch(Tokens._HIDDEN, this, default(RObjectType)) == true)
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                // The last keyword failed, so the mark saved before the tests is discarded before
                // the fallback.
                cursor.c.Rollback();
            }
        }

        if (matched)
        {
            // The token that matched is still current, so it is what the node records.
            Token? keyword = cursor.c.Value;
            cursor.c.SyncParent();
            return this.CreateAlterColumnProperty(keyword);
        }

        cursor.c.Reset(root);

        // The fallback allocates again from s, so it starts from the first token, not from where
        // the keyword tests stopped.
        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            var option = this.NotForReplicationOption(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(option))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return option;
            }
        }

        cursor.c.Reset(root);
        return default!;
    }

    /// <summary>
    /// Same shape as AlterColumnAddDropProperty, but a masked option follows the add/drop keyword;
    /// both parts are required, and failure returns null.
    /// </summary>
    protected TSqlAlterColumnAddDropColumnMaskedOption AlterColumnAddDropMasked(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;

        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            var keyword = this.AddDropKeyword(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(keyword))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.Save();
                var maskedOption = this.ColumnMaskedOption(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(maskedOption))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return this.CreateAlterColumnAddDropMasked(keyword, maskedOption);
                }
            }
        }

        cursor.c.Reset(root);
        return null!;
    }

    /// <summary>
    /// Tries an XML namespaces CTE first and passes the fragment to the base rule only when that
    /// fails.
    /// </summary>
    protected override SqlWithElement WithElementBase(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;

        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            var namespaceCte = this.XmlNameSpaceCTE(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(namespaceCte))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return namespaceCte;
            }
        }

        cursor.c.Reset(root);
        return base.WithElementBase(s);
    }

    /// <summary>
    /// Wraps a successful XmlNamespacesDeclaration in a node; this rule matches no tokens of its
    /// own.
    /// </summary>
    protected virtual TSqlXmlNameSpaceCTE XmlNameSpaceCTE(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var root = 0;

        if (s.MλAlloc(out cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            var declaration = this.XmlNamespacesDeclaration(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(declaration))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return this.CreateXmlNameSpaceCTE(declaration);
            }
        }

        cursor.c.Reset(root);
        return default!;
    }
}
