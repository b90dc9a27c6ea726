/*
 * Extends the PostgreSQL parser with backtracking rules for view WITH parameters, UNIQUE column
 * constraints with their optional index parameters (INCLUDE, WITH, USING INDEX), and GRANT-style
 * privilege and action keywords. Each rule allocates a cursor over its input fragment, remembers
 * the root index, and tries its alternatives one after another. A nested rule is always bracketed
 * the same way: Save and CreateFragment before the call, Rollback if the result is a fail value,
 * Sync and Commit if it succeeds. Success ends with SyncParent before a node is built. Failure
 * resets to the root and returns null, or defers to the base parser for overridden rules, so
 * callers can try the next alternative.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.ExceptionServices;
using Zenletia.Common.AST;
using static System.Runtime.ExceptionServices.ExceptionDispatchInfo;
using Miberia.AnsiSql.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Pg.Sql.Parser
{
    /// <summary>
    /// Parser de archivos SQL para PostgreSql
    /// </summary>
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Tests the token under the cursor against one expected token kind without moving the
        /// cursor, so several calls in a row all test the same token. A null token counts as a
        /// mismatch. Every call reports its outcome through MλMatched or MλFailed, so a chain of
        /// attempts reports a failure for each kind that missed.
        /// </summary>
        private bool MatchCurrentToken(ref CursorForFragment<Token> cursor, int expected)
        {
            Token token = cursor.c.Value;
            if (token is not null && token.MλMatch<RObjectType>(expected, this, default(RObjectType)))
            {
                MλMatched(token);
                return true;
            }
            MλFailed(token);
            return false;
        }

        /// <summary>
        /// Matches WITH followed by an argument list and builds the view-parameter node from both.
        /// When WITH is missing or the argument list fails, the cursor goes back to the root and
        /// null is returned, which callers take to mean the clause is absent.
        /// </summary>
        protected virtual PgWithViewParameters WithViewParameters(
            in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._WITH))
                {
                    Token withToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    SqlArgumentList arguments = ArgumentList(in fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlArgumentList>(arguments))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateViewWithParameters(withToken, arguments);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses the UNIQUE specification, which is required, then at most one optional
        /// index-parameter clause. A failed specification returns null. A missing index clause
        /// still builds the constraint, with null index parameters.
        /// </summary>
        protected override SqlColumnConstraint UniqueColumnConstraint(
            SqlConstraintNameDefinition cndef,
            in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            SqlUniqueSpecification specification = null;
            PgIndexParameters indexParameters = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                specification = UniqueSpecification(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUniqueSpecification>(specification))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();

                // Two Saves are taken here. One is paired with the Rollback or Commit below. The
                // other is left for the Restore after the block, which runs when no index
                // parameters follow.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgIndexParameters parsed = IndexParameters(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PgIndexParameters>(parsed))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    indexParameters = parsed;
                    cursor.c.SyncParent();
                    return CreateUniqueColumnConstraintIndexParameters(cndef, specification, indexParameters);
                }
            }
            // The index parameters are optional
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateUniqueColumnConstraintIndexParameters(cndef, specification, indexParameters);
        }

        /// <summary>
        /// Ordered choice among three alternatives: INCLUDE, then WITH, then USING INDEX. The first
        /// one that parses is returned on its own, so this call yields a single clause rather than
        /// a combination. Each failed attempt resets to the root before the next one starts from
        /// the same token. Null is returned when none match.
        /// </summary>
        protected virtual PgIndexParameters IndexParameters(
        in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgIncludeParameter include = IncludeParameter(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PgIncludeParameter>(include))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return include;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgWithParameter with = WithParameter(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PgWithParameter>(with))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return with;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgUsingParameter usingParameter = UsingParameter(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PgUsingParameter>(usingParameter))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return usingParameter;
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Expects INCLUDE, a left parenthesis, one or more names separated by commas, and a right
        /// parenthesis. The keyword and both parentheses are kept as tokens on the node, along with
        /// the separator tokens gathered by the sequence.
        /// </summary>
        protected virtual PgIncludeParameter IncludeParameter(
        in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            IList<SqlName> names = null;
            IList<Token> nameTokens = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._INCLUDE))
                {
                    Token includeToken = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._LPAR))
                    {
                        Token leftParenthesis = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Seq fills names and nameTokens through ref, parsing each element with
                        // Name and using commas as separators. The bounds 1 and int.MaxValue
                        // reject an empty list such as INCLUDE (). A fail value of the nullable
                        // result ends the rule at once.
                        bool? sequence = base.Seq<SqlName, PgParser>(
                            this,
                            ref fragment,
                            new BaseParser.SequenceElementParser<SqlName, PgParser>((PgParser parser, Fragment<Token> element) => parser.Name(in element)),
                            AnsiTokens._COMMA,
                            ref names,
                            ref nameTokens,
                            false,
                            1,
                            int.MaxValue);
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(sequence))
                        {
                            cursor.c.Rollback();
                            cursor.c.Reset(root);
                            return null;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // If the closing parenthesis is missing after a valid name list, control
                        // falls through to the reset at the end. The whole INCLUDE clause is then
                        // discarded and null is returned.
                        if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._RPAR))
                        {
                            Token rightParenthesis = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateIncludeParameter(includeToken, leftParenthesis, names, nameTokens, rightParenthesis);
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps the result of the With rule in a WITH index-parameter node. This rule adds no
        /// tokens of its own, so it succeeds or fails exactly as With does.
        /// </summary>
        protected virtual PgWithParameter WithParameter(
            in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                PgWithClause withClause = With(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PgWithClause>(withClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateWithParameter(withClause);
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Expects USING, then INDEX, then a tablespace clause parsed by TableSpace. All three are
        /// needed: a USING not followed by INDEX, or an INDEX without a valid tablespace, makes the
        /// rule return null.
        /// </summary>
        protected virtual PgUsingParameter UsingParameter(
        in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._USING))
                {
                    Token usingToken = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._INDEX))
                    {
                        Token indexToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        PgTableSpace tableSpace = TableSpace(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PgTableSpace>(tableSpace))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateUsingParameter(usingToken, indexToken, tableSpace);
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Overrides the base rule to accept ALL, then an optional PRIVILEGES, then a parenthesized
        /// name list. Any input this form cannot take falls back to base.AllPrivileges. For ALL
        /// PRIVILEGES (a), the list is parsed after PRIVILEGES. For ALL (a), the first check sees
        /// no PRIVILEGES, so parseList is false. The loop then restores to the point after ALL and
        /// parses the list there, with privilegesToken null.
        /// </summary>
        protected override SqlAllPrivileges AllPrivileges(
            in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token allToken = null;
            Token privilegesToken = null;
            bool retriedWithoutPrivileges = false;
            bool parseList;

            // When no cursor can be allocated, parseList starts out false and the loop moves on to
            // the retry branch.
            if (!s.MλAlloc(ref cursor))
            {
                parseList = false;
            }
            else
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext() || !MatchCurrentToken(ref cursor, AnsiTokens._ALL))
                {
                    cursor.c.Reset(root);
                    return base.AllPrivileges(in s);
                }
                allToken = cursor.c.Value;
                // Checkpoint right after ALL. The Restore in the retry branch returns here, so the
                // name list can be tried again without PRIVILEGES.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // With no token after ALL there is nothing to retry. The flag is set up front
                    // so that a failed list attempt leaves the loop instead of restoring.
                    retriedWithoutPrivileges = true;
                    parseList = true;
                }
                else if (MatchCurrentToken(ref cursor, AnsiTokens._PRIVILEGES))
                {
                    privilegesToken = cursor.c.Value;
                    parseList = true;
                }
                else
                {
                    parseList = false;
                }
            }

            // Runs at most twice: once as decided above, and once more after restoring to just
            // after ALL. retriedWithoutPrivileges stops a third pass.
            while (true)
            {
                if (parseList)
                {
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    SqlParenthesizedNameList names = ParenthesizedNameList(in fragment);
                    if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlParenthesizedNameList>(names))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateAllPrivileges(allToken, privilegesToken, names);
                    }
                    cursor.c.Rollback();
                }
                // Once the form without PRIVILEGES has been tried, the loop ends and falls through
                // to the base rule.
                if (retriedWithoutPrivileges)
                    break;
                // The PRIVILEGES keyword is optional
                cursor.c.Restore();
                retriedWithoutPrivileges = true;
                privilegesToken = null;
                parseList = true;
            }

            // The Rollback pairs with the checkpoint taken after ALL. The reset then undoes the
            // ALL match, so the base rule sees the original fragment.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return base.AllPrivileges(in s);
        }

        /// <summary>
        /// Matches the two keywords ALTER SYSTEM with nothing after them and keeps both tokens on
        /// the node. Both are required, so ALTER alone returns null.
        /// </summary>
        protected virtual PgAlterSystemPrivilege AlterSystemPrivilege(
            in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._ALTER))
                {
                    Token alterToken = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchCurrentToken(ref cursor, AnsiTokens._SYSTEM))
                    {
                        Token systemToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateAlterSystemPrivilege(alterToken, systemToken);
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Tries the PostgreSQL ALTER SYSTEM privilege first. Only when it fails does the rule
        /// reset and defer to the base object-privilege rule, so ALTER SYSTEM never reaches the
        /// base parser.
        /// </summary>
        protected override ISqlObjectPrivileges ObjectPrivileges(
            in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                PgAlterSystemPrivilege privilege = AlterSystemPrivilege(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PgAlterSystemPrivilege>(privilege))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return privilege;
                }
            }
            cursor.c.Reset(root);
            return base.ObjectPrivileges(in s);
        }

        /// <summary>
        /// Accepts one of six action keywords, optionally followed by a parenthesized name list.
        /// Any other token, or an empty fragment, defers to base.ActionKeywordValue. For example,
        /// SET (a, b) builds a node with the SET token and the list, while TEMP alone builds one
        /// with null names.
        /// </summary>
        protected override ISqlAction ActionKeywordValue(
            in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token keyword = null;
            SqlParenthesizedNameList names = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return base.ActionKeywordValue(in s);
                }
                cursor.c.Save();
                // The short-circuit OR stops at the first kind that matches. Since
                // MatchCurrentToken does not advance, every alternative is tested against the same
                // token. For TRUNCATE, five failures are reported before the match.
                bool matched = MatchCurrentToken(ref cursor, AnsiTokens._CONNECT)
                    || MatchCurrentToken(ref cursor, AnsiTokens._CREATE)
                    || MatchCurrentToken(ref cursor, AnsiTokens._SET)
                    || MatchCurrentToken(ref cursor, AnsiTokens._TEMP)
                    || MatchCurrentToken(ref cursor, AnsiTokens._TEMPORARY)
                    || MatchCurrentToken(ref cursor, AnsiTokens._TRUNCATE);
                if (!matched)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return base.ActionKeywordValue(in s);
                }
                keyword = cursor.c.Value;
                // As in UniqueColumnConstraint, the first Save is left for the Restore below, used
                // when no name list follows the keyword. The second is paired with the Rollback or
                // Commit of the list attempt.
                cursor.c.Save();
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlParenthesizedNameList parsed = ParenthesizedNameList(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlParenthesizedNameList>(parsed))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    names = parsed;
                    cursor.c.SyncParent();
                    return CreateActionValue(keyword, names);
                }
            }
            // The name list is optional
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateActionValue(keyword, names);
        }
    }
}
