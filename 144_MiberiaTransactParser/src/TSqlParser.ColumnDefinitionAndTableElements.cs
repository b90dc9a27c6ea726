/*
 * Extends the ANSI SQL parser with T-SQL rules for table definitions: column definitions, ADD
 * column elements, the parenthesised table element list, TEXTIMAGE_ON, WITH table options and AS
 * ROW START/END generated columns. Every rule allocates a cursor over the incoming token fragment
 * and records its start index. For each sub-rule it marks a point with Save, then calls Rollback
 * on failure, or Sync and Commit on success, before moving on. A rule that matches calls
 * SyncParent and builds its node through a Create... factory method. A rule that fails resets the
 * cursor to the start index and returns null, defers to the SqlParser base rule, or, for
 * TextImageOn and WithTableOption, calls TryRecover.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using static Zenletia.Matchine.Runtime.MatcherOps;



namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Parses a column definition as a name, an optional data type and any number of column
        /// options, then requires a follow token. The T-SQL path runs only when
        /// isInCreateTableElementSequence is true; when it is false the base SqlParser rule is used
        /// instead. If the T-SQL path fails with the flag true, the second flag check does not
        /// match and null is returned, so the base rule is not tried in that case.
        /// </summary>
        protected override SqlColumnDefinition ColumnDefinition(in Fragment<Token> s, bool isInCreateTableElementSequence)
        {
            if (MatchOps.MλMatch(isInCreateTableElementSequence, true, this, default(RStructType)))
            {
                MatchOps.MλMatched(this, isInCreateTableElementSequence);
                CursorForFragment<Token> c;
                // Allocating a cursor over s can fail, in which case the T-SQL path is skipped
                // entirely.
                if (s.MλAlloc(out c))
                {
                    // Bit 32 of consumeMask records that the type has been treated as absent. It
                    // decides whether a failed follow check may retry once without the type.
                    uint consumeMask = 0u;
                    // Start index used by Reset when the whole definition fails.
                    int p = c.c.RootIndex;
                    c.c.Save();
                    // A column name is mandatory. Without one the cursor is rolled back and reset,
                    // and the method falls through to the flag check and then to return null.
                    SqlName nameOrNull = this.Name(c.c.CreateFragment());
                    if (nameOrNull.MλIsFail())
                    {
                        c.c.Rollback();
                        c.c.Reset(p);
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        SqlName name = nameOrNull;
                        SqlDataType type = null;
                        IList<ISqlColumnDefinitionOption> options = null;
                        c.c.Save();
                        // Clear the bit so the first attempt parses with a type.
                        consumeMask &= ~32u;
                        // Holds the type value from before parsing, which is null here. It is
                        // copied back into type whenever the type is dropped, so a retry starts
                        // from the same state.
                        SqlDataType prevTrueTypeTrueToken = type;
                        c.c.Save();
                        SqlDataType trueTypeOrNull = this.Type(c.c.CreateFragment());
                        if (trueTypeOrNull.MλIsFail())
                        {
                            /** Type is optional: continue without it **/
                            c.c.Rollback();
                            // Setting the bit here means the later retry branch is skipped, since
                            // there is no type left to drop.
                            consumeMask |= 32u;
                            c.c.Restore();
                            type = prevTrueTypeTrueToken;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            type = trueTypeOrNull;
                        }

                        // The outer loop runs at most twice: once with the parsed type and, if the
                        // follow check fails, once more with the type treated as absent. A failure
                        // on the second pass breaks out.
                        while (true)
                        {
                            int looplStartIndex2 = c.c.RootIndex + 1;
                            // Holds the option count after the last successful
                            // ColumnDefinitionOption; SetLength applies it once the inner loop
                            // ends.
                            int loop3Length = (options == null ? 0 : options.Count);
                            // Reads options until ColumnDefinitionOption fails. The failing
                            // attempt is rolled back so its tokens stay unconsumed, and zero
                            // options are accepted.
                            while (true)
                            {
                                c.c.Save();
                                ISqlColumnDefinitionOption trueTokenOrNull = this.ColumnDefinitionOption(c.c.CreateFragment());
                                if (trueTokenOrNull.MλIsFail())
                                {
                                    c.c.Rollback();
                                    break;
                                }

                                c.c.Sync();
                                c.c.Commit();
                                // AddBinding takes options by ref, so the list is created on first
                                // use and stays null when no option matched.
                                AddBinding(ref options, trueTokenOrNull);
                                Slice<Token> subFragment4;
                                c.c.CreateSlice(looplStartIndex2, out subFragment4);
                                loop3Length = options == null ? 0 : options.Count;
                            }

                            SetLength(options, loop3Length);
                            // The token at relative offset 1 must be one of six follow tokens: a
                            // comma, a closing parenthesis, CONSTRAINT, PRIMARY, INDEX or UNIQUE.
                            // The candidates are tried in that order, and each miss is reported
                            // through MλFailed before the next one is tried.
                            Token optionalRefnNextToken = default;
                            // If GetRelativeItem returns false, the follow check is skipped and
                            // this pass counts as failed.
                            if (GetRelativeItem(ref c.c, 1, ref optionalRefnNextToken))
                            {
                                bool followMatched = false;
                                if (optionalRefnNextToken != null && optionalRefnNextToken.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                                {
                                    this.MλMatched(optionalRefnNextToken);
                                    followMatched = true;
                                }
                                else
                                {
                                    this.MλFailed(optionalRefnNextToken);
                                }

                                if (!followMatched)
                                {
                                    if (optionalRefnNextToken != null && optionalRefnNextToken.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλMatched(optionalRefnNextToken);
                                        followMatched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(optionalRefnNextToken);
                                    }
                                }

                                if (!followMatched)
                                {
                                    if (optionalRefnNextToken != null && optionalRefnNextToken.MλMatch(Tokens._CONSTRAINT, this, default(RObjectType)))
                                    {
                                        this.MλMatched(optionalRefnNextToken);
                                        followMatched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(optionalRefnNextToken);
                                    }
                                }

                                if (!followMatched)
                                {
                                    if (optionalRefnNextToken != null && optionalRefnNextToken.MλMatch(Tokens._PRIMARY, this, default(RObjectType)))
                                    {
                                        this.MλMatched(optionalRefnNextToken);
                                        followMatched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(optionalRefnNextToken);
                                    }
                                }

                                if (!followMatched)
                                {
                                    if (optionalRefnNextToken != null && optionalRefnNextToken.MλMatch(Tokens._INDEX, this, default(RObjectType)))
                                    {
                                        this.MλMatched(optionalRefnNextToken);
                                        followMatched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(optionalRefnNextToken);
                                    }
                                }

                                if (!followMatched)
                                {
                                    if (optionalRefnNextToken != null && optionalRefnNextToken.MλMatch(Tokens._UNIQUE, this, default(RObjectType)))
                                    {
                                        this.MλMatched(optionalRefnNextToken);
                                        followMatched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(optionalRefnNextToken);
                                    }
                                }

                                // Only a matched follow token lets the definition return. Example:
                                // for id INT followed by a comma, name is id, type is INT, options
                                // stays null when no option matched, and the comma satisfies the
                                // check.
                                if (followMatched)
                                {
                                    c.c.SyncParent();
                                    return CreateColumnDefinition(name, type, options);
                                }
                            }

                            // The follow check failed while a type was consumed. The cursor is
                            // restored to before the type and both type and options are dropped.
                            // The loop then runs again, so the tokens the type took are offered to
                            // the option parser instead.
                            if ((consumeMask & 32u) == 0u)
                            {
                                /** retry treating the type as absent **/
                                consumeMask |= 32u;
                                c.c.Restore();
                                type = prevTrueTypeTrueToken;
                                options = null;
                                continue;
                            }

                            // Both passes failed. The cursor is undone to the start index and the
                            // loop is left; control then reaches the flag check below, which does
                            // not match while the flag is true.
                            c.c.Rollback();
                            c.c.Reset(p);
                            break;
                        }
                    }
                }
            }
            else
            {
                MatchOps.MλFailed(this, isInCreateTableElementSequence);
            }

            // With the flag false, the ANSI SQL base rule parses the column definition unchanged.
            if (MatchOps.MλMatch(isInCreateTableElementSequence, false, this, default(RStructType)))
            {
                MatchOps.MλMatched(this, isInCreateTableElementSequence);
                return base.ColumnDefinition(in s, isInCreateTableElementSequence);
            }
            else
            {
                MatchOps.MλFailed(this, isInCreateTableElementSequence);
            }

            // Reached when the T-SQL path failed; no base fallback is attempted because the flag
            // is true.
            return null;
        }

        /// <summary>
        /// Tries the T-SQL forms of an added column first, in fixed order: a
        /// GeneratedAlwaysAddClause, then a ColumnSetDefinition. Each attempt allocates a fresh
        /// cursor from s and resets to its start on failure, so the next attempt and the base
        /// AddColumnElement see the original tokens. The first form to match wins, and both forms
        /// are wrapped by CreateAddColumnTableElement.
        /// </summary>
        protected override SqlAddColumnElement AddColumnElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int p;
            if (s.MλAlloc(out c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                TSqlGeneratedAlwaysAddClause trueTokenOrNull = this.GeneratedAlwaysAddClause(c.c.CreateFragment());
                if (trueTokenOrNull.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    TSqlGeneratedAlwaysAddClause clause = trueTokenOrNull;
                    c.c.SyncParent();
                    return CreateAddColumnTableElement(clause);
                }

                // Return to the start index so the column set attempt begins at the same token.
                c.c.Reset(p);
            }

            if (s.MλAlloc(out c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                TSqlColumnSetDefinition columnSetOrNull = this.ColumnSetDefinition(c.c.CreateFragment());
                if (columnSetOrNull.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    TSqlColumnSetDefinition clause = columnSetOrNull;
                    c.c.SyncParent();
                    return CreateAddColumnTableElement(clause);
                }

                c.c.Reset(p);
            }

            // Neither form matched here, so the base SqlParser rule gets the original fragment.
            return base.AddColumnElement(in s);
        }

        /// <summary>
        /// Parses an opening parenthesis, two comma-separated element sequences and a closing
        /// parenthesis. Both sequences parse elements through FirstTableElement and pass
        /// ColumnDefinitionRecovery and SqlColumnDefinition.Factory, with bounds 0 and int.MaxValue
        /// where WithTableOption passes 1. The first sequence's elements and separators land in l0
        /// and the second's in l1, and both pairs go to CreateTSqlTableElementList. On any failure
        /// the cursor is reset and null is returned; no recovery is tried in this method.
        /// </summary>
        protected override SqlTableElementList TableElementList(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int p;
            if (s.MλAlloc(out c))
            {
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The first token must be an opening parenthesis; otherwise MλFailed reports
                    // it and the rule resets.
                    if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))) == false)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token openParOrNull = c.c.Value;
                        c.c.Save();
                        Fragment<Token> subF3 = c.c.CreateFragment();
                        IList<ISqlTableElement> l0ElementsOrNull = default;
                        IList<Token> l0SeparatorsOrNull = default;
                        // The lambda receives the parser instance, so FirstTableElement is called
                        // on it with the sub-fragment passed by ref.
                        if (Seq(this, ref subF3, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<ISqlTableElement, TSqlParser>((TSqlParser p, Fragment<Token> s2) =>
                            {
                            return p.FirstTableElement(ref s2);
                            }), Tokens._COMMA, ColumnDefinitionRecovery, SqlColumnDefinition.Factory, ref l0ElementsOrNull, ref l0SeparatorsOrNull, true, 0, int.MaxValue).MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            // Seq can report success while its element list is still a failure
                            // value, so the list is checked separately before committing.
                            if (l0ElementsOrNull.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Commit();
                                c.c.Save();
                                // A new fragment is taken after the commit, so the second sequence
                                // starts where the first one stopped.
                                subF3 = c.c.CreateFragment();
                                IList<ISqlTableElement> l1ElementsOrNull = default;
                                IList<Token> l1SeparatorsOrNull = default;
                                if (Seq(this, ref subF3, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<ISqlTableElement, TSqlParser>((TSqlParser p, Fragment<Token> s2) =>
                                    {
                                    return p.FirstTableElement(ref s2);
                                    }), Tokens._COMMA, ColumnDefinitionRecovery, SqlColumnDefinition.Factory, ref l1ElementsOrNull, ref l1SeparatorsOrNull, true, 0, int.MaxValue).MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The closing parenthesis must come directly after the second
                                    // sequence, or the whole list fails.
                                    if (c.c.MoveNext())
                                    {
                                        if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))) == false)
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            Token closeParOrNull = c.c.Value;
                                            c.c.SyncParent();
                                            return CreateTSqlTableElementList(openParOrNull, l0ElementsOrNull, l0SeparatorsOrNull, l1ElementsOrNull, l1SeparatorsOrNull, closeParOrNull);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                c.c.Reset(p);
            }

            return null;
        }

        /// <summary>
        /// Parses TEXTIMAGE_ON followed by an expression and builds the node from both. If either
        /// part is missing, the cursor is reset and TryRecover is called with TextImageOnRecovery
        /// and TSqlTextImageOn.Factory. A recovered node is returned if there is one, otherwise
        /// null.
        /// </summary>
        protected virtual TSqlTextImageOn TextImageOn(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int p;
            if (s.MλAlloc(out c))
            {
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._TEXTIMAGE_ON, this, default(RObjectType))) == false)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token textImageOnOrNull = c.c.Value;
                        c.c.Save();
                        SqlExpr expressionOrNull = this.Expression(c.c.CreateFragment());
                        if (expressionOrNull.MλIsFail())
                        {
                            // A keyword without an expression fails the whole rule; no partial
                            // node is built.
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            SqlExpr expression = expressionOrNull;
                            c.c.SyncParent();
                            return CreateTextImageOn(textImageOnOrNull, expression);
                        }
                    }
                }

                c.c.Reset(p);
            }

            // Recovery is given the original fragment s rather than the cursor, so it works from
            // the rule's starting token.
            TSqlTextImageOn recoverOrNull = this.TryRecover<TSqlTextImageOn>(s, TextImageOnRecovery, TSqlTextImageOn.Factory);
            if (recoverOrNull.MλIsFail() == false)
            {
                return recoverOrNull;
            }

            return null;
        }

        /// <summary>
        /// Parses WITH, an opening parenthesis, one or more table options separated by commas and a
        /// closing parenthesis.
        /// </summary>
        protected virtual TSqlWithTableOption WithTableOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int p;
            if (s.MλAlloc(out c))
            {
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType))) == false)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token withOrNull = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))) == false)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                Token openParOrNull = c.c.Value;
                                c.c.Save();
                                Fragment<Token> subF5 = c.c.CreateFragment();
                                IList<ISqlCreateTableOption> optionsOrNull = default;
                                IList<Token> commasOrNull = default;
                                // Passes bounds 1 and int.MaxValue with the flag false. Unlike
                                // TableElementList, no recovery rule or factory is passed to this
                                // Seq call.
                                if (Seq(this, ref subF5, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<ISqlCreateTableOption, TSqlParser>((TSqlParser p, Fragment<Token> s2) =>
                                    {
                                    return p.TableOption(s2);
                                    }), Tokens._COMMA, ref optionsOrNull, ref commasOrNull, false, 1, int.MaxValue).MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    if (c.c.MoveNext())
                                    {
                                        if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))) == false)
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            Token closeParenOrNull = c.c.Value;
                                            c.c.SyncParent();
                                            // Keeps every token (WITH, both parentheses and the
                                            // commas) in the node alongside the parsed options.
                                            return CreateWithTableOption(withOrNull, openParOrNull, optionsOrNull, commasOrNull, closeParenOrNull);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                c.c.Reset(p);
            }

            // After any failure and reset, the original fragment goes to TryRecover with
            // WithRecovery, and only a non-failure result is returned.
            TSqlWithTableOption recoverOrNull = this.TryRecover<TSqlWithTableOption>(s, WithRecovery, TSqlWithTableOption.Factory);
            if (recoverOrNull.MλIsFail() == false)
            {
                return recoverOrNull;
            }

            return null;
        }

        /// <summary>
        /// Parses AS ROW followed by START or END and an optional HIDDEN. Example: AS ROW END
        /// HIDDEN yields asOrNull as AS, rowOrNull as ROW, startOrNull as END and hiddenOrNull as
        /// HIDDEN. AS ROW START gives hiddenOrNull as null.
        /// </summary>
        protected override SqlGeneratedClauseValue GeneratedAsRow(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int p;
            if (s.MλAlloc(out c))
            {
                p = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._AS, this, default(RObjectType))) == false)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token asOrNull = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._ROW, this, default(RObjectType))) == false)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                Token rowOrNull = c.c.Value;
                                // A missing token after ROW fails the rule and leads to the reset
                                // and null.
                                if (c.c.MoveNext())
                                {
                                    c.c.Save();
                                    // startOrNull holds whichever of START or END matched; the two
                                    // are tried in that order.
                                    Token startOrNull = null;
                                    bool startMatched = false;
                                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._START, this, default(RObjectType)))
                                    {
                                        this.MλMatched(c.c.Value);
                                        startOrNull = c.c.Value;
                                        startMatched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(c.c.Value);
                                        if (c.c.Value != null && c.c.Value.MλMatch(Tokens._END_, this, default(RObjectType)))
                                        {
                                            this.MλMatched(c.c.Value);
                                            startOrNull = c.c.Value;
                                            startMatched = true;
                                        }
                                        else
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                    }

                                    // Neither START nor END matched. The Rollback undoes the save,
                                    // and control falls through to the reset at the rule's start.
                                    if (startMatched == false)
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Save();
                                        Token hiddenOrNull = null;
                                        // If no token follows START or END, hiddenOrNull stays
                                        // null and the node is still built.
                                        if (c.c.MoveNext())
                                        {
                                            /** Optional: HIDDEN **/
                                            if (c.c.Value != null && c.c.Value.MλMatch(Tokens._HIDDEN, this, default(RObjectType)))
                                            {
                                                this.MλMatched(c.c.Value);
                                                hiddenOrNull = c.c.Value;
                                            }
                                            else
                                            {
                                                this.MλFailed(c.c.Value);
                                                // Restore returns the cursor to the Save point
                                                // before the read, leaving the non-HIDDEN token
                                                // unconsumed.
                                                c.c.Restore();
                                            }
                                        }

                                        c.c.SyncParent();
                                        return CreateGeneratedAsRow(asOrNull, rowOrNull, startOrNull, hiddenOrNull);
                                    }
                                }
                            }
                        }
                    }
                }

                c.c.Reset(p);
            }

            return null;
        }

    }
}
