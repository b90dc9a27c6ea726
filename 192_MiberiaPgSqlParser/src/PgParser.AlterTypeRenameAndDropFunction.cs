/*
 * Adds two pieces of PostgreSQL grammar to the parser: the actions that may follow ALTER TYPE, and
 * the DROP FUNCTION statement. Every method works the same backtracking way. It takes a cursor
 * over the input fragment with MλAlloc and records the cursor's RootIndex as start. It then reads
 * tokens with MoveNext and hands each sub-rule a fragment made after Save, calling Rollback if
 * that sub-rule fails and Sync then Commit if it succeeds. On success a method calls SyncParent
 * and returns a node from a Create… method; on a mismatch it falls through to Reset(start) and
 * returns null.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        #region 1) Alter Type
        /// <summary>
        /// Matches RENAME ATTRIBUTE old TO new, with an optional CASCADE or RESTRICT after it, and
        /// returns the node from CreateRenameAttributeTo, built from every keyword token and both
        /// names. For RENAME ATTRIBUTE a TO b CASCADE the behavior argument is the CASCADE token;
        /// for RENAME ATTRIBUTE a TO b it is null. A mismatch before the optional tail resets the
        /// cursor and returns null, and AlterTypeAction then moves on to its next alternative.
        /// </summary>
        protected virtual ISqlAlterStatementAction RenameAttributeTo(in Fragment<Token> s)
        {
            int start = default(int);
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref cursor))
            {
                // RootIndex at entry is the position that every failure path returns to through
                // the Reset(start) at the end of the method.
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RENAME, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        // The matched keyword tokens are kept in locals so that the node built at
                        // the end carries the actual tokens, not just the fact that they matched.
                        Token rename = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ATTRIBUTE, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                Token attribute = cursor.c.Value;
                                // Save marks the point before the name, so that Rollback can undo
                                // whatever a failed Name parse consumed.
                                cursor.c.Save();
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                SqlName oldName = this.Name(ref fragment);
                                if (oldName.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    // Sync and Commit run before the next MoveNext, so that the TO
                                    // keyword is read after the parsed name and not from inside
                                    // it.
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            Token to = cursor.c.Value;
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            SqlName newName = this.Name(ref fragment);
                                            if (newName.MλIsFail())
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                // The drop behavior is optional. The extra Save lets
                                                // the method Restore when the input ends or the next
                                                // token is neither CASCADE nor RESTRICT, and the
                                                // statement still succeeds with behavior left null.
                                                Token behavior = null;
                                                cursor.c.Save();
                                                if (!cursor.c.MoveNext())
                                                {
                                                    cursor.c.Restore();
                                                }
                                                else if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CASCADE, this, default(RObjectType)))
                                                {
                                                    this.MλMatched(cursor.c.Value);
                                                    behavior = cursor.c.Value;
                                                }
                                                else
                                                {
                                                    // CASCADE did not match, so the same token is tested
                                                    // against RESTRICT; no MoveNext happens between the
                                                    // two tests.
                                                    this.MλFailed(cursor.c.Value);
                                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RESTRICT, this, default(RObjectType)))
                                                    {
                                                        this.MλMatched(cursor.c.Value);
                                                        behavior = cursor.c.Value;
                                                    }
                                                    else
                                                    {
                                                        this.MλFailed(cursor.c.Value);
                                                        // Neither keyword matched, so Restore undoes the
                                                        // lookahead MoveNext and leaves the unmatched token
                                                        // for whatever rule follows this action.
                                                        cursor.c.Restore();
                                                    }
                                                }
                                                // Every path through the optional tail reaches
                                                // SyncParent, so the consumed tokens are handed back
                                                // to the caller whether or not a behavior was found.
                                                cursor.c.SyncParent();
                                                return CreateRenameAttributeTo(rename, attribute, oldName, to, newName, behavior);
                                            }
                                        }
                                        else
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Every failure in the nested matches falls through to here, and the input is reset to
            // where it was on entry before null is returned.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches RENAME VALUE old TO new and returns CreateRenameValue, built from the RENAME,
        /// VALUE and TO tokens and both values. Both values are parsed with Expression rather than
        /// Name. Unlike RenameAttributeTo there is no optional CASCADE or RESTRICT tail, so
        /// SyncParent follows as soon as the new value is committed.
        /// </summary>
        protected virtual ISqlAlterStatementAction RenameValue(in Fragment<Token> s)
        {
            int start = default(int);
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RENAME, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token rename = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._VALUE, this, default(RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                Token value = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                // Each Expression call gets a new fragment from CreateFragment
                                // after a Save, and the same fragment variable is reused later for
                                // the new value.
                                SqlExpr oldValue = this.Expression(ref fragment);
                                if (oldValue.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // Running out of tokens after the old value, or finding
                                    // something other than TO, ends in the shared reset and null
                                    // return.
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            Token to = cursor.c.Value;
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            SqlExpr newValue = this.Expression(ref fragment);
                                            if (newValue.MλIsFail())
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                cursor.c.SyncParent();
                                                return CreateRenameValue(rename, value, oldValue, to, newValue);
                                            }
                                        }
                                        else
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries eight ALTER TYPE actions in a fixed order and returns the first that succeeds:
        /// AddValue, AlterAttributeElement, OwnerTo, RenameValue, RenameToOption,
        /// RenameAttributeTo, SetResetExpression and SetSchema. When none of them matches, the
        /// inherited AnsiSql rule base.AlterTypeAction gets the original fragment s. The PostgreSQL
        /// forms are therefore tried first, and the standard forms remain available afterwards.
        /// Because the first success wins, moving an alternative earlier changes which rule claims
        /// input that more than one of them could match.
        /// </summary>
        protected override ISqlAlterStatementAction AlterTypeAction(in Fragment<Token> s)
        {
            int start = default(int);
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            Fragment<Token> fragment;
            // Each attempt allocates its cursor from s again and records a new RootIndex as start,
            // so a failed alternative can be wound back before the next one begins.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ISqlAlterStatementAction addValue = this.AddValue(in fragment);
                if (addValue.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return addValue;
                }
            }
            // The Reset between attempts undoes anything the failed alternative moved, so the next
            // alternative starts from the same input position as the first.
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ISqlAlterStatementAction attributeElement = this.AlterAttributeElement(in fragment);
                if (attributeElement.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return attributeElement;
                }
            }
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgOwnerTo ownerTo = this.OwnerTo(in fragment);
                if (ownerTo.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return ownerTo;
                }
            }
            cursor.c.Reset(start);
            // RenameValue and RenameAttributeTo both begin with RENAME and then need VALUE or
            // ATTRIBUTE. A wrong second keyword only costs a reset before the next alternative is
            // tried.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ISqlAlterStatementAction renameValue = this.RenameValue(in fragment);
                if (renameValue.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return renameValue;
                }
            }
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgRenameToOption renameTo = this.RenameToOption(in fragment);
                if (renameTo.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return renameTo;
                }
            }
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ISqlAlterStatementAction renameAttribute = this.RenameAttributeTo(in fragment);
                if (renameAttribute.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return renameAttribute;
                }
            }
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgSetResetExpression setReset = this.SetResetExpression(in fragment);
                if (setReset.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setReset;
                }
            }
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PgSetSchema setSchema = this.SetSchema(in fragment);
                if (setSchema.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setSchema;
                }
            }
            // Reaching this point means every PostgreSQL-specific alternative failed, and the
            // cursor is reset so that the base rule sees the input as it was on entry.
            cursor.c.Reset(start);
            return base.AlterTypeAction(in s);
        }
        #endregion
        #region 2) Drop Function
        /// <summary>
        /// Matches AFTER expression or BEFORE expression and returns CreateAfterOrBefore with the
        /// keyword token that matched and its expression. Only one MoveNext reads the keyword, and
        /// AFTER is tested first. BEFORE is tested only when the AFTER branch has not returned. If
        /// neither branch returns, the cursor is reset and the result is null.
        /// </summary>
        protected virtual PgAfterOrBeforeStatement AfterOrBefore(in Fragment<Token> s)
        {
            int start = default(int);
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The checkpoint taken here, after the keyword token is read, is released by
                    // the Rollback that follows both branches when neither of them returns.
                    cursor.c.Save();
                    Fragment<Token> fragment;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AFTER, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token after = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr afterExpression = this.Expression(ref fragment);
                        if (afterExpression.MλIsFail())
                        {
                            // After a failed AFTER expression, both Rollback and Restore run
                            // before the BEFORE test, so that test does not start from inside the
                            // failed expression.
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateAfterOrBefore(after, afterExpression);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    // No MoveNext precedes this test, so BEFORE is compared with the token that
                    // was already read for AFTER.
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._BEFORE, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token before = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlExpr beforeExpression = this.Expression(ref fragment);
                        if (beforeExpression.MλIsFail())
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateAfterOrBefore(before, beforeExpression);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Parses FUNCTION, an optional IfNotExists clause, a name, a parenthesised parameter list
        /// and an optional drop behavior. The DROP token has already been consumed by the caller;
        /// it arrives as drop and is stored in the node from CreateDropFunction. If the method
        /// fails after FUNCTION has matched, it tries recovery before returning null.
        /// </summary>
        protected override SqlDropFunction DropFunction(Token drop, in Fragment<Token> s)
        {
            bool recover = false;
            int start = default(int);
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        Token function = cursor.c.Value;
                        // Once FUNCTION has matched, recover is set, so any later failure ends in
                        // TryRecover instead of a plain null. When FUNCTION is missing, the method
                        // returns null without any recovery.
                        recover = true;
                        // This Save is the checkpoint the loop works from: attempt 1 calls Restore
                        // before parsing the name, and the Rollback after the loop pairs with it.
                        cursor.c.Save();
                        // parameters and separators are declared outside the loop, filled by
                        // reference through Seq, and then passed to CreateDropFunction.
                        IList<SqlParameterDeclarationValue> parameters = null;
                        IList<Token> separators = null;
                        // Attempt 0 requires the IfNotExists clause and attempt 1 parses without
                        // it. A failure inside an attempt uses continue, so a failed first attempt
                        // falls through to the second and a failed second attempt leaves the loop.
                        // For example, with input f(x) and no clause, attempt 0 fails at
                        // IfNotExists with matched set to false, and attempt 1 then parses f
                        // directly.
                        for (int attempt = 0; attempt < 2; attempt++)
                        {
                            // ifNotExists is set back to null at the start of each attempt, so a
                            // clause parsed in attempt 0 is never reused in attempt 1.
                            SqlIfNotExists ifNotExists = null;
                            bool matched = true;
                            Fragment<Token> fragment;
                            if (attempt == 0)
                            {
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                SqlIfNotExists parsedIfNotExists = this.IfNotExists(ref fragment);
                                if (parsedIfNotExists.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                    matched = false;
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    ifNotExists = parsedIfNotExists;
                                }
                            }
                            else
                            {
                                cursor.c.Restore();
                            }
                            // matched is false only when attempt 0 did not find the clause;
                            // skipping ahead keeps attempt 0 from parsing a name without it.
                            if (!matched)
                            {
                                continue;
                            }
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlName name = this.Name(ref fragment);
                            if (name.MλIsFail())
                            {
                                cursor.c.Rollback();
                                continue;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // Running out of tokens after the name ends only this attempt, not the
                            // whole method, so attempt 1 can still run.
                            if (!cursor.c.MoveNext())
                            {
                                continue;
                            }
                            // A missing left parenthesis also ends only this attempt, after the
                            // unmatched token is passed to MλFailed.
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                                continue;
                            }
                            this.MλMatched(cursor.c.Value);
                            Token leftParen = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // The base Seq helper reads the parameter list. Each element is parsed
                            // by ParameterDeclarationValue and elements are separated by COMMA
                            // tokens. FunctionArgumentsRecovery and
                            // SqlParameterDeclarationValue.Factory are passed along, and the
                            // parsed elements and comma tokens are written to parameters and
                            // separators. Seq's result is checked with the nullable
                            // MatcherOps.MλIsFail for bool.
                            if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlParameterDeclarationValue, PgParser, SqlParameterDeclarationValue>(this, ref fragment,
                                    new BaseParser.SequenceElementParser<SqlParameterDeclarationValue, PgParser>((PgParser parser, Fragment<Token> elementFragment) => parser.ParameterDeclarationValue(ref elementFragment)),
                                    global::Miberia.AnsiSql.Parser.Tokens._COMMA, SqlParser.FunctionArgumentsRecovery, SqlParameterDeclarationValue.Factory,
                                    ref parameters, ref separators, false, 0, int.MaxValue)))
                            {
                                cursor.c.Rollback();
                                continue;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (!cursor.c.MoveNext())
                            {
                                continue;
                            }
                            // The list must be closed by a right parenthesis in this same attempt;
                            // otherwise the loop goes on to the next attempt or ends.
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                                continue;
                            }
                            this.MλMatched(cursor.c.Value);
                            Token rightParen = cursor.c.Value;
                            // The drop behavior is optional. When DropBehavior fails, Rollback and
                            // Restore undo that try, dropBehavior stays null and the statement
                            // still succeeds.
                            SqlDropBehavior dropBehavior = null;
                            cursor.c.Save();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlDropBehavior parsedDropBehavior = this.DropBehavior(in fragment);
                            if (parsedDropBehavior.MλIsFail())
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                dropBehavior = parsedDropBehavior;
                            }
                            // SyncParent runs only on this success path; every other path
                            // continues the loop or ends at the Reset below.
                            cursor.c.SyncParent();
                            return CreateDropFunction(drop, function, ifNotExists, name, leftParen, parameters, separators, rightParen, dropBehavior);
                        }
                        // This line is reached only when both attempts failed, and the Rollback
                        // pairs with the Save taken right after FUNCTION.
                        cursor.c.Rollback();
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            // Recovery is tried only after FUNCTION has matched. TryRecover gets the original
            // fragment s together with DropFunctionRecovery and PgDropFunction.Factory. Its result
            // is returned unless MλIsFail reports a failure, in which case null is returned as for
            // any other mismatch.
            if (recover)
            {
                PgDropFunction recovered = base.TryRecover<PgDropFunction>(in s, DropFunctionRecovery, PgDropFunction.Factory);
                if (!recovered.MλIsFail())
                {
                    return recovered;
                }
            }
            return null;
        }
        #endregion
    }
}
