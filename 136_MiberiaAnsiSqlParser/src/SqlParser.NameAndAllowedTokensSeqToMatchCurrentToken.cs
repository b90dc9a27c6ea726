/*
 * Recursive-descent rules for SQL dotted names, empty ARRAY and MULTISET constructors, bracket
 * tokens, the OUTPUT suffix and argument lists. Each rule takes a cursor from the incoming
 * fragment, advances it token by token, and checks each token with MatchCurrentToken. Every
 * attempt is bracketed: a Save before it, then either Rollback on failure or Sync and Commit on
 * success. A rule that succeeds calls SyncParent so the caller's fragment moves past what was
 * consumed. A rule that fails resets to its starting index and returns null, so the caller can try
 * another alternative at the same spot.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Zenletia.Matchine.Runtime.MatcherOps;
using AnyFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses a name followed by any number of further name parts, each preceded by a dot, such
        /// as a.b.c. It fills names with three tokens and dots with two, returns true on success
        /// and null otherwise. Each part may be an identifier, a quoted identifier or a quoted
        /// multiline identifier, and must also have a kind listed in allowed unless allowed is
        /// null.
        /// </summary>
        protected virtual bool? NameAndAllowedTokensSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<int> allowed)
        {
            names = null;
            dots = null;
            var match = default(CursorForFragment<Token>);
            var cursor = 0;
            // Remembers how many names were bound before this rule, so that a failure trims names
            // back to that size.
            var oldBindingCountnames = 0;
            Token dot = null;
            var triedQuoted = false;
            var triedMultiline = false;
            var matched = false;
            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                oldBindingCountnames = names?.Count ?? 0;
                if (!match.c.MoveNext())
                {
                    SetLength(names, oldBindingCountnames);
                    match.c.Reset(cursor);
                    return null;
                }
                // This checks only the plain identifier; the quoted forms are tried further down
                // against the same token, without advancing.
                matched = MatchCurrentToken(ref match, Tokens._IDENT);
            }
            else
                match.c.Rollback();
            // Loops over the three alternatives for the first name part. Each failed test falls
            // through to the next untried form, and continue re-enters with its result.
            while (true)
            {
                if (matched && (allowed == null || allowed.Contains(match.c.Value.kind)))
                {
                    AddBinding(ref names, match.c.Value);
                    // Marks the position just after the first name, so the outer Rollback below
                    // can undo any unfinished dot lookahead.
                    match.c.Save();
                    while (true)
                    {
                        // A fresh mark before each dot lookahead. If the dot or the part after it
                        // fails, this mark lets the trailing dot stay unconsumed.
                        match.c.Save();
                        if (!match.c.MoveNext())
                            break;
                        // Keeps the previous dot so it can be restored if this dot has no valid
                        // name part after it.
                        var prev = dot;
                        if (MatchCurrentToken(ref match, Tokens._DOT))
                        {
                            dot = match.c.Value;
                            // Records binding counts before this part so that a partial match, a
                            // dot without a following name, can be trimmed away.
                            var oldBindingCountdots = dots?.Count ?? 0;
                            var oldBindingCountpart = names?.Count ?? 0;
                            var namePartAdded = false;
                            if (match.c.MoveNext())
                            {
                                var namePart = MatchCurrentToken(ref match, Tokens._IDENT);
                                var triedQuotedPart = false;
                                var triedMultilinePart = false;
                                while (true)
                                {
                                    if (namePart && (allowed == null || allowed.Contains(match.c.Value.kind)))
                                    {
                                        AddBinding(ref names, match.c.Value);
                                        // The name is bound before the dot is checked. If the dot
                                        // is a fail value, the SetLength calls below remove that
                                        // orphan name.
                                        if (!AnyFailTest.MλIsFail(dot))
                                        {
                                            AddBinding(ref dots, dot);
                                            namePartAdded = true;
                                            break;
                                        }
                                    }
                                    if (!triedQuotedPart)
                                    {
                                        triedQuotedPart = true;
                                        namePart = MatchCurrentToken(ref match, Tokens._QUOTEDIDENTIFIER);
                                        if (namePart)
                                            continue;
                                    }
                                    if (!triedMultilinePart)
                                    {
                                        triedMultilinePart = true;
                                        namePart = MatchCurrentToken(ref match, Tokens._QUOTEDMULTILINEIDENTIFIER);
                                        if (namePart)
                                            continue;
                                    }
                                    break;
                                }
                            }
                            // A complete dot plus name part is accepted and the loop looks for
                            // another one. Anything else ends the sequence.
                            if (namePartAdded)
                            {
                                match.c.Save();
                                match.c.Commit();
                                continue;
                            }
                            // Removes anything bound during the failed attempt. For input a.1,
                            // names goes back to holding just a, and dots to empty.
                            SetLength(dots, oldBindingCountdots);
                            SetLength(names, oldBindingCountpart);
                        }
                        dot = prev;
                        break;
                    }
                    // Returns to the mark taken before the last failed lookahead, so the cursor
                    // ends just after the last complete name part.
                    match.c.Rollback();
                    match.c.SyncParent();
                    return true;
                }
                if (!triedQuoted)
                {
                    triedQuoted = true;
                    matched = MatchCurrentToken(ref match, Tokens._QUOTEDIDENTIFIER);
                    if (matched)
                        continue;
                }
                if (!triedMultiline)
                {
                    triedMultiline = true;
                    matched = MatchCurrentToken(ref match, Tokens._QUOTEDMULTILINEIDENTIFIER);
                    if (matched)
                        continue;
                }
                break;
            } // end while
            // No form matched the first token, so the rule undoes all bindings and resets the
            // cursor.
            SetLength(names, oldBindingCountnames);
            match.c.Reset(cursor);
            return null;
        }

        /// <summary>
        /// Matches the ARRAY keyword followed by an opening bracket and a closing bracket with
        /// nothing in between. It builds the node from all three parts.
        /// </summary>
        protected virtual SqlEmptyArray EmptyArray(in Fragment<Token> s)
        {
            var match = default(CursorForFragment<Token>);
            var cursor = 0;
            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                if (match.c.MoveNext() && MatchCurrentToken(ref match, Tokens._ARRAY))
                {
                    var arr = match.c.Value;
                    match.c.Save();
                    // The two bracket rules are independent, so either opening form pairs with
                    // either closing form.
                    var _1 = this.LbOrLbT(match.c.CreateFragment());
                    if (AnyFailTest.MλIsFail(_1))
                        match.c.Rollback();
                    else
                    {
                        match.c.Sync();
                        match.c.Commit();
                        match.c.Save();
                        // The closing bracket is read right after the opening one, so a non-empty
                        // array fails here and falls through to the reset.
                        var _3 = this.RbOrRbT(match.c.CreateFragment());
                        if (AnyFailTest.MλIsFail(_3))
                            match.c.Rollback();
                        else
                        {
                            match.c.Sync();
                            match.c.Commit();
                            match.c.SyncParent();
                            return CreateEmptyArray(arr, _1, _3);
                        }
                    }
                } // end if
            }
            match.c.Reset(cursor);
            return null;
        }

        /// <summary>
        /// Same shape as EmptyArray but led by the MULTISET keyword. The variable arr here holds
        /// the MULTISET token.
        /// </summary>
        protected virtual SqlEmptyMultiset EmptyMultiset(in Fragment<Token> s)
        {
            var match = default(CursorForFragment<Token>);
            var cursor = 0;
            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                if (match.c.MoveNext() && MatchCurrentToken(ref match, Tokens._MULTISET))
                {
                    var arr = match.c.Value;
                    match.c.Save();
                    var _1 = this.LbOrLbT(match.c.CreateFragment());
                    if (AnyFailTest.MλIsFail(_1))
                        match.c.Rollback();
                    else
                    {
                        match.c.Sync();
                        match.c.Commit();
                        match.c.Save();
                        var _3 = this.RbOrRbT(match.c.CreateFragment());
                        if (AnyFailTest.MλIsFail(_3))
                            match.c.Rollback();
                        else
                        {
                            match.c.Sync();
                            match.c.Commit();
                            match.c.SyncParent();
                            return CreateEmptyMultiset(arr, _1, _3);
                        }
                    }
                } // end if
            }
            match.c.Reset(cursor);
            return null;
        }

        #region BRACKETS START
        /// <summary>
        /// Accepts either the plain left-bracket token or the LBRACKTRI token. Each form gets its
        /// own cursor allocated from s.
        /// </summary>
        protected virtual SqlLbOrLbT LbOrLbT(in Fragment<Token> s)
        {
            var match = default(CursorForFragment<Token>);
            var cursor = 0;
            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                if (match.c.MoveNext() && MatchCurrentToken(ref match, Tokens._LBRACK))
                {
                    var lb = match.c.Value;
                    match.c.SyncParent();
                    return CreateLb(lb);
                }
            }
            // Resets before the second alternative so the LBRACKTRI test starts from the same
            // token as the first attempt.
            match.c.Reset(cursor);

            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                if (match.c.MoveNext() && MatchCurrentToken(ref match, Tokens._LBRACKTRI))
                {
                    var lbTrill = match.c.Value;
                    match.c.SyncParent();
                    return CreateLbT(lbTrill);
                }
            }
            match.c.Reset(cursor);
            return null;
        }

        /// <summary>
        /// The closing counterpart of LbOrLbT. It tries RBRACK first, then RBRACKTRI from the same
        /// start, and returns null if neither matches.
        /// </summary>
        protected virtual SqlRbOrRbT RbOrRbT(in Fragment<Token> s)
        {
            var match = default(CursorForFragment<Token>);
            var cursor = 0;
            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                if (match.c.MoveNext() && MatchCurrentToken(ref match, Tokens._RBRACK))
                {
                    var rb = match.c.Value;
                    match.c.SyncParent();
                    return CreateRb(rb);
                }
            }
            match.c.Reset(cursor);

            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                if (match.c.MoveNext() && MatchCurrentToken(ref match, Tokens._RBRACKTRI))
                {
                    var rbTrill = match.c.Value;
                    match.c.SyncParent();
                    return CreateRbT(rbTrill);
                }
            }
            match.c.Reset(cursor);
            return null;
        }
        #endregion
        #region OUTPUT RULE START

        /// <summary>
        /// Does not parse the left operand. It receives an already parsed expression and only
        /// matches a following OUTPUT token, then wraps both in one node.
        /// </summary>
        protected virtual SqlExprOut OutExpr(SqlExpr left, in Fragment<Token> s)
        {
            var match = default(CursorForFragment<Token>);
            var cursor = 0;
            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                if (match.c.MoveNext() && MatchCurrentToken(ref match, Tokens._OUTPUT))
                {
                    var op = match.c.Value;
                    match.c.SyncParent();
                    return CreateOutExpr(left, op);
                }
            }
            match.c.Reset(cursor);
            return null;
        }

        #endregion
        #region ARGUMENT LIST START

        /// <summary>
        /// Parses a comma-separated list of arguments, each read by ArgSelect, so each may carry
        /// pre- and post-arguments. ArgumentRecovery and SqlArgument.Factory are passed through to
        /// Seq. It returns true unless Seq's result is a fail value, in which case it returns null.
        /// </summary>
        protected virtual bool? ArgsList(in Fragment<Token> s, out IList<SqlArgumentBase> listArgs, out IList<Token> commas)
        {
            listArgs = null;
            commas = null;
            var fragment = s;
            if
               (!NullableFailTest.MλIsFail(Seq<SqlArgumentBase, SqlParser, SqlArgument>(this, ref fragment, (p_, s_) => p_.ArgSelect(s_), Tokens._COMMA, ArgumentRecovery,
                                                          SqlArgument.Factory, ref listArgs, ref commas, false, 0, int.MaxValue)))
                return true;
            return null;
        }

        /// <summary>
        /// Same list shape as ArgsList, but each element is parsed by Argument directly, so no pre-
        /// or post-arguments are collected.
        /// </summary>
        protected virtual bool? ArgsListNoParenthesis(in Fragment<Token> s, out IList<SqlArgumentBase> listArgs,
                                                      out IList<Token> commas)
        {
            listArgs = null;
            commas = null;
            var fragment = s;
            if
               (!NullableFailTest.MλIsFail(Seq<SqlArgumentBase, SqlParser, SqlArgument>(this, ref fragment, (p_, s_) => p_.Argument(s_), Tokens._COMMA, ArgumentRecovery,
                                                          SqlArgument.Factory, ref listArgs, ref commas, false, 0, int.MaxValue)))
                return true;
            return null;
        }

        /// <summary>
        /// Reads zero or more pre-arguments, an optional argument, then zero or more
        /// post-arguments. It succeeds if any of the three parts produced something.
        /// </summary>
        protected virtual SqlArgumentBase ArgSelect(in Fragment<Token> s)
        {
            var match = default(CursorForFragment<Token>);
            var cursor = 0;
            IList<ISqlPreArgument> p = null;
            IList<ISqlPostArgument> pp = null;
            SqlArgumentBase resarg = null;
            var slice = default(Slice<Token>);
            var readPostArguments = false;
            if (s.MλAlloc(ref match))
            {
                cursor = match.c.RootIndex;
                var oldBindingCountp = p?.Count ?? 0;
                // Greedily consumes pre-arguments until one fails. Each success is committed and
                // bound into p.
                while (true)
                {
                    match.c.Save();
                    var pre = this.PreArgument(match.c.CreateFragment());
                    if (AnyFailTest.MλIsFail(pre))
                    {
                        match.c.Rollback(); break;
                    }
                    match.c.Sync();
                    match.c.Commit();
                    AddBinding(ref p, pre);
                    oldBindingCountp = p?.Count ?? 0;
                } // end while
                SetLength(p, oldBindingCountp);
                // Two marks are taken. The inner one pairs with the Argument attempt's Rollback or
                // Commit, and the outer one is left for the Restore and the final Rollback below.
                match.c.Save();
                match.c.Save();
                var arg = this.Argument(match.c.CreateFragment());
                if (AnyFailTest.MλIsFail(arg))
                    match.c.Rollback();
                else
                {
                    match.c.Sync();
                    match.c.Commit();
                    resarg = arg;
                    readPostArguments = true;
                }
            }

            // The first pass reads post-arguments only if Argument succeeded. Because resarg is
            // then non-null, that pass always returns. The second pass, after Restore, reads
            // post-arguments with no main argument.
            var retried = false;
            while (true)
            {
                if (readPostArguments)
                {
                    var sliceStart = match.c.RootIndex + 1;
                    var oldBindingCountpp = pp?.Count ?? 0;
                    while (true)
                    {
                        match.c.Save();
                        var post = this.PostArgument(match.c.CreateFragment());
                        if (AnyFailTest.MλIsFail(post))
                        {
                            match.c.Rollback(); break;
                        }
                        match.c.Sync();
                        match.c.Commit();
                        AddBinding(ref pp, post);
                        match.c.CreateSlice(sliceStart, ref slice);
                        oldBindingCountpp = pp?.Count ?? 0;
                    } // end while
                    SetLength(pp, oldBindingCountpp);
                    // Example: two pre-arguments and no main argument. The first pass skips this
                    // block, the retry keeps p with two items, and the node is still built with a
                    // null argument.
                    if (p != null || resarg != null || pp != null)
                    {
                        match.c.SyncParent();
                        return CreateArgument(p, resarg, pp);
                    }
                }
                // At most one retry; after it, everything is undone and null is returned.
                if (retried)
                    break;
                retried = true;
                match.c.Restore();
                resarg = null;
                readPostArguments = true;
            }
            // Drops the outer mark left by the double Save before resetting the cursor to the
            // rule's start.
            match.c.Rollback();
            match.c.Reset(cursor);
            return null;
        }

        /// <summary>
        /// Delegates to ArgumentDeepRecursionValidation, so every argument parse goes through that
        /// method.
        /// </summary>
        protected virtual SqlArgumentBase Argument(in Fragment<Token> s)
        {
            return ArgumentDeepRecursionValidation(s);
        }
        #endregion

        /// <summary>
        /// Tests the token the cursor is on without advancing, so callers call MoveNext first and
        /// may test several kinds against the same token. A null token counts as a failure. Either
        /// outcome is reported through MλMatched or MλFailed.
        /// </summary>
        private bool MatchCurrentToken(ref CursorForFragment<Token> match, int kind)
        {
            var token = match.c.Value;
            if (!(token is null) && token.MλMatch<RObjectType>(kind, this, default(RObjectType)))
            {
                this.MλMatched(token);
                return true;
            }
            this.MλFailed(token);
            return false;
        }
    }
}
