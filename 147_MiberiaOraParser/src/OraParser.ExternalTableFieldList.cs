/*
 * Parses a parenthesized list of field definitions from a token fragment into syntax nodes. Each
 * rule method allocates a cursor over its fragment. On success it consumes tokens and returns a
 * node built by a Create* factory; on failure it resets the cursor to its starting root index and
 * returns default. FieldList wraps repeated FieldListItem calls in parentheses. Each item is a
 * name or string literal followed by an optional position spec, data type spec, init spec, LLS
 * clause and comma. Sub-rules run on child fragments from CreateFragment: Save comes before the
 * call, Sync and Commit follow success, and Rollback follows failure. PosSpec tracks its optional
 * tokens with a PosSpecStep state machine that backtracks by dropping the most recent optional
 * token first.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Collections;
using System.Collections.Generic;
using System;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Stages of the PosSpec state machine. The first four stages each consume the next
        /// expected token. Each Retry stage undoes one optional token and resumes at the stage
        /// after it, with that token absent.
        /// </summary>
        private enum PosSpecStep
        {
            /// <summary>
            /// Besides '(' this stage also parses the LiteralOrPosSpec operand and tries the
            /// optional ':'.
            /// </summary>
            OpenParen,
            Plus,
            IntegerConstant,
            CloseParen,
            /// <summary>
            /// On the first visit this stage drops the integer constant and goes to CloseParen;
            /// once the constant is already dropped, it falls back to RetryWithoutPlus.
            /// </summary>
            RetryWithoutIntegerConstant,
            RetryWithoutPlus,
            RetryWithoutColon,
            /// <summary>
            /// The last fallback: if POSITION has already been dropped too, PosSpec fails.
            /// </summary>
            RetryWithoutPosition
        }

        #region Parser Rules

        /// <summary>
        /// Matches '(' followed by one or more FieldListItem results and then ')'. A missing '(',
        /// zero items, or a missing or wrong ')' all reach the Reset at the end and return default.
        /// </summary>
        protected virtual OraFieldList FieldList(in Fragment<Token> s)
        {
            #region Initializations

            CursorForFragment<Token> c = default;
            // Bit 1 records that at least one item was bound; the closing paren is only tried when
            // it is set, so an empty "()" fails.
            uint k = 0;
            // Root index captured at allocation; Reset returns the cursor there on failure.
            System.Int32 d = 0;

            Token left = default;
            OraFieldListItem FieldListItem0 = default;
            IList<OraFieldListItem> FieldListItem = default;
            System.Int32 FieldListItem_BoundCount = default;
            Token right = default;

            #endregion

            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        left = c.c.Value;
                        FieldListItem_BoundCount = (FieldListItem?.Count ?? 0);

                        while (true)
                        {
                            // Each attempt gets its own Save. Rollback undoes a failed attempt and
                            // ends the loop, while Sync and Commit keep the tokens a successful
                            // item consumed.
                            c.c.Save();

                            FieldListItem0 = this.FieldListItem(c.c.CreateFragment());
                            if (FailOps.MλIsFail(FieldListItem0))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();

                            // After each successful item, the count is refreshed. For example, if
                            // three items parse and the fourth fails, the count is 3, and
                            // SetLength below trims the list to that.
                            MatcherOps.AddBinding(ref FieldListItem, FieldListItem0); k |= (1); FieldListItem_BoundCount = (FieldListItem?.Count ?? 0);
                        }

                        if ((k & (1)) != 0)
                        {
                            MatcherOps.SetLength(FieldListItem, FieldListItem_BoundCount);

                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    right = c.c.Value;

                                    // Every successful return in this file calls SyncParent first,
                                    // while the failure paths call Reset instead.
                                    c.c.SyncParent();
                                    return CreateFieldList(left, FieldListItem, right);
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(d);

            return default;
        }
        /// <summary>
        /// The column name is required. The four optional clauses are each tried once in a fixed
        /// order, then an optional comma. If the name fails, the cursor is reset and a recovery
        /// attempt is made.
        /// </summary>
        protected virtual OraFieldListItem FieldListItem(in Fragment<Token> s)
        {
            #region Initializations

            CursorForFragment<Token> c = default;
            System.Int32 d = 0;

            Choice<SqlName, SqlLiteral> ColumnNameResult = default;
            Choice<SqlName, SqlLiteral> ColumnName = default;
            OraFieldListPosSpec PosSpecResult = default;
            OraFieldListPosSpec PosSpec = default;
            OraDataTypeSpec DataTypeSpecResult = default;
            OraDataTypeSpec DataTypeSpec = default;
            OraInitSpec InitSpecResult = default;
            OraInitSpec InitSpec = default;
            OraLLSClause LLSClauseResult = default;
            OraLLSClause LLSClause = default;
            Token Comma = default;

            #endregion

            // Snapshots of the optional results; each is written back when its sub-rule fails, so
            // a failed attempt leaves no partial value behind.
            var __Comma35 = Comma;
            var __LLSClause37 = LLSClause;
            var __InitSpec39 = InitSpec;
            var __DataTypeSpec41 = DataTypeSpec;
            var __PosSpec43 = PosSpec;

            if (!s.MλAlloc(ref c))
            {
                return default;
            }

            d = c.c.RootIndex;

            c.c.Save();
            ColumnNameResult = this.NameOrStringLiteral(c.c.CreateFragment());
            if (FailOps.MλIsFail(ColumnNameResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ColumnName = ColumnNameResult;

                // A successful result carrying neither a name nor a literal counts as failure and
                // falls through to the reset and recovery below.
                if (!(ColumnName.Value1 is null && ColumnName.Value2 is null))
                {
                    // The optional pattern works like this: the outer Save marks the point to
                    // return to, and the inner Save brackets the call. On failure, Rollback and
                    // Restore run and the variable is reset, so parsing continues as though the
                    // clause were absent.
                    c.c.Save(); __PosSpec43 = PosSpec;
                    c.c.Save();
                    PosSpecResult = this.PosSpec(c.c.CreateFragment());
                    if (FailOps.MλIsFail(PosSpecResult))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        PosSpec = __PosSpec43;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        PosSpec = PosSpecResult;
                    }

                    // Clauses are tried in the order position spec, data type, init spec, LLS
                    // clause; a clause written out of this order is not matched by its rule here.
                    c.c.Save(); __DataTypeSpec41 = DataTypeSpec;
                    c.c.Save();
                    DataTypeSpecResult = this.DataTypeSpec(c.c.CreateFragment());
                    if (FailOps.MλIsFail(DataTypeSpecResult))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        DataTypeSpec = __DataTypeSpec41;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        DataTypeSpec = DataTypeSpecResult;
                    }

                    c.c.Save(); __InitSpec39 = InitSpec;
                    c.c.Save();
                    InitSpecResult = this.InitSpec(c.c.CreateFragment());
                    if (FailOps.MλIsFail(InitSpecResult))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        InitSpec = __InitSpec39;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        InitSpec = InitSpecResult;
                    }

                    c.c.Save(); __LLSClause37 = LLSClause;
                    c.c.Save();
                    LLSClauseResult = this.LLSClause(c.c.CreateFragment());
                    if (FailOps.MλIsFail(LLSClauseResult))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        LLSClause = __LLSClause37;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        LLSClause = LLSClauseResult;
                    }

                    // The comma is optional. A non-comma token is restored, so it stays
                    // unconsumed, and Comma keeps its prior value. The item is returned whether or
                    // not a comma follows.
                    c.c.Save();
                    if (c.c.MoveNext())
                    {
                        __Comma35 = Comma;
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            Comma = c.c.Value;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                            c.c.Restore();
                            Comma = __Comma35;
                        }
                    }

                    c.c.SyncParent();
                    return CreateFieldListItem(ColumnName, PosSpec, DataTypeSpec, InitSpec, LLSClause, Comma);
                }
            }

            c.c.Reset(d);

            // Recovery uses ColumnFieldDefinitionRecovery with the OraFieldListItem factory; a
            // failed recovery is turned into null.
            var x = base.TryRecover<OraFieldListItem>(s, ColumnFieldDefinitionRecovery, OraFieldListItem.Factory);
            return !FailOps.MλIsFail(x) ? x : null;
        }
        /// <summary>
        /// Two ordered alternatives: Name first, then a single string-constant token. When both
        /// could match, the Name result is returned.
        /// </summary>
        protected virtual Choice<SqlName, SqlLiteral> NameOrStringLiteral(in Fragment<Token> s)
        {
            #region Initializations

            CursorForFragment<Token> c = default;
            System.Int32 d = 0;
            Fragment<Token> fragment = default;

            SqlName NameResult = default;
            SqlName Name = default;
            Token STRING_CONSTANT = default;

            #endregion

            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;

                c.c.Save();
                fragment = c.c.CreateFragment();
                // Name takes its fragment by ref, unlike the other sub-rules in this file, which
                // take theirs by in.
                NameResult = this.Name(ref fragment);
                if (FailOps.MλIsFail(NameResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    Name = NameResult;

                    c.c.SyncParent();
                    return Name;
                }
            }

            // Resetting here makes the string-constant alternative start from the same token the
            // Name attempt started from.
            c.c.Reset(d);

            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        STRING_CONSTANT = c.c.Value;

                        c.c.SyncParent();
                        // The literal is built from the token and wrapped with ToAtom together
                        // with that token.
                        return this.ToAtom(STRING_CONSTANT, ToLiteral(STRING_CONSTANT));
                    }

                    this.MλFailed(c.c.Value);
                }
            }

            c.c.Reset(d);

            return default;
        }
        /// <summary>
        /// Accepts an optional POSITION, then '(', then an operand, then optional ':', optional '+'
        /// and an optional integer constant, then ')'. For example, for "POSITION ( 5 : 10 )",
        /// POSITION, '(', 5 and ':' all match. The Plus stage then sees 10, which is not '+', so
        /// RetryWithoutPlus drops '+', and IntegerConstant takes 10. CloseParen matches ')', and
        /// CreatePosSpec receives a default PLUS.
        /// </summary>
        protected virtual OraFieldListPosSpec PosSpec(in Fragment<Token> s)
        {
            #region Initializations

            CursorForFragment<Token> c = default;
            // Bit 8 is POSITION, 4 is the colon, 2 is plus and 1 is the integer constant. A set
            // bit means that token is already treated as absent, because it was dropped by a retry
            // or no token was left to read. A retry on a set bit moves further back instead.
            uint k = 0;
            System.Int32 d = 0;
            PosSpecStep step;

            Token Position = default;
            Token LPAREN = default;
            Choice<SqlLiteral, OraPosSpecIncrement> LiteralOrPosSpecResult = default;
            Choice<SqlLiteral, OraPosSpecIncrement> LiteralOrPosSpec = default;
            Token COLON = default;
            Token PLUS = default;
            Token INTEGER_CONSTANT = default;
            Token RPAREN = default;

            #endregion

            // Snapshots written back into the token variables when their optional token is
            // dropped.
            var __Position61 = Position;
            var __PLUS63 = PLUS;
            var __COLON65 = COLON;
            var __INTEGER_CONSTANT71 = INTEGER_CONSTANT;

            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;

                c.c.Save();
                step = PosSpecStep.OpenParen;
                if (!c.c.MoveNext())
                {
                    // No tokens at all: POSITION is marked absent. The OpenParen stage then finds
                    // no token either, and RetryWithoutPosition fails at once because bit 8 is
                    // set.
                    k |= 8;
                }
                else
                {
                    k &= ~8u;
                    __Position61 = Position;
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._POSITION, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Position = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        // A non-POSITION first token leads to RetryWithoutPosition, which restores
                        // to before it and restarts at OpenParen with bit 8 set.
                        step = PosSpecStep.RetryWithoutPosition;
                    }
                }
            }
            else
            {
                step = PosSpecStep.RetryWithoutIntegerConstant;
            }

            // The loop only ends by returning: CloseParen succeeds, or RetryWithoutPosition finds
            // every choice used up.
            while (true)
            {
                switch (step)
                {
                    case PosSpecStep.OpenParen:
                        // Preset fallback: no optional token sits between POSITION and the '(' or
                        // the operand, so a failure on either goes straight back to POSITION.
                        step = PosSpecStep.RetryWithoutPosition;

                        if (!c.c.MoveNext())
                        {
                            break;
                        }

                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                            break;
                        }

                        this.MλMatched(c.c.Value);
                        LPAREN = c.c.Value;

                        c.c.Save();
                        LiteralOrPosSpecResult = this.LiteralOrPosSpec(c.c.CreateFragment());
                        if (FailOps.MλIsFail(LiteralOrPosSpecResult))
                        {
                            c.c.Rollback();
                            break;
                        }

                        c.c.Sync();
                        c.c.Commit();
                        LiteralOrPosSpec = LiteralOrPosSpecResult;

                        c.c.Save();
                        step = PosSpecStep.Plus;
                        if (!c.c.MoveNext())
                        {
                            // Running out of tokens marks the colon absent and moves on to Plus
                            // without any restore.
                            k |= 4;
                            break;
                        }

                        k &= ~4u;
                        __COLON65 = COLON;
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLON, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                            // A token that is not ':' sends control to RetryWithoutColon, which
                            // restores that token for the Plus stage to read.
                            step = PosSpecStep.RetryWithoutColon;
                            break;
                        }

                        this.MλMatched(c.c.Value);
                        COLON = c.c.Value;
                        break;

                    case PosSpecStep.Plus:
                        c.c.Save();
                        step = PosSpecStep.IntegerConstant;
                        if (!c.c.MoveNext())
                        {
                            k |= 2;
                            break;
                        }

                        k &= ~2u;
                        __PLUS63 = PLUS;
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PLUS, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                            step = PosSpecStep.RetryWithoutPlus;
                            break;
                        }

                        this.MλMatched(c.c.Value);
                        PLUS = c.c.Value;
                        break;

                    case PosSpecStep.IntegerConstant:
                        c.c.Save();
                        step = PosSpecStep.CloseParen;
                        if (!c.c.MoveNext())
                        {
                            // Running out of tokens here marks the integer absent; CloseParen then
                            // also finds no token and starts the retry cascade.
                            k |= 1;
                            break;
                        }

                        k &= ~1u;
                        __INTEGER_CONSTANT71 = INTEGER_CONSTANT;
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                            step = PosSpecStep.RetryWithoutIntegerConstant;
                            break;
                        }

                        this.MλMatched(c.c.Value);
                        INTEGER_CONSTANT = c.c.Value;
                        break;

                    case PosSpecStep.CloseParen:
                        // A missing or wrong ')' starts the cascade from the integer constant and
                        // works backwards, so later optional tokens are dropped before earlier
                        // ones.
                        step = PosSpecStep.RetryWithoutIntegerConstant;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                RPAREN = c.c.Value;

                                c.c.SyncParent();
                                return CreatePosSpec(Position, LPAREN, LiteralOrPosSpec, COLON, PLUS, INTEGER_CONSTANT, RPAREN);
                            }

                            this.MλFailed(c.c.Value);
                        }
                        break;

                    // For "( 1 )", the first token is not POSITION, so POSITION is dropped. Then
                    // '(' and 1 match, and ')' fails as colon, plus and integer in turn, and each
                    // is dropped by its Retry stage. CloseParen finally matches ')'.
                    case PosSpecStep.RetryWithoutIntegerConstant:
                        if ((k & 1) == 0)
                        {
                            c.c.Restore();
                            k |= 1;
                            INTEGER_CONSTANT = __INTEGER_CONSTANT71;
                            step = PosSpecStep.CloseParen;
                            break;
                        }

                        // The integer constant is already absent, so its saved point is rolled
                        // back and the cascade moves to the plus sign.
                        c.c.Rollback();
                        step = PosSpecStep.RetryWithoutPlus;
                        break;

                    case PosSpecStep.RetryWithoutPlus:
                        if ((k & 2) == 0)
                        {
                            c.c.Restore();
                            k |= 2;
                            PLUS = __PLUS63;
                            step = PosSpecStep.IntegerConstant;
                            break;
                        }

                        c.c.Rollback();
                        step = PosSpecStep.RetryWithoutColon;
                        break;

                    case PosSpecStep.RetryWithoutColon:
                        if ((k & 4) == 0)
                        {
                            c.c.Restore();
                            k |= 4;
                            COLON = __COLON65;
                            step = PosSpecStep.Plus;
                            break;
                        }

                        c.c.Rollback();
                        step = PosSpecStep.RetryWithoutPosition;
                        break;

                    case PosSpecStep.RetryWithoutPosition:
                        if ((k & 8) == 0)
                        {
                            c.c.Restore();
                            k |= 8;
                            Position = __Position61;
                            step = PosSpecStep.OpenParen;
                            break;
                        }

                        c.c.Rollback();
                        // All four optional tokens have been dropped without reaching ')', so the
                        // whole rule fails from its starting index.
                        c.c.Reset(d);
                        return default;
                }
            }
        }
        /// <summary>
        /// Tries a single integer constant first, then PosSpecIncrement, resetting between them. An
        /// integer token is always taken as the literal alternative, even if PosSpecIncrement could
        /// also start with it.
        /// </summary>
        Choice<SqlLiteral, OraPosSpecIncrement> LiteralOrPosSpec(in Fragment<Token> s)
        {
            #region Initializations

            CursorForFragment<Token> c = default;
            System.Int32 d = 0;

            Token INTEGER_CONSTANT = default;
            OraPosSpecIncrement PosSpecIncrementResult = default;
            OraPosSpecIncrement PosSpecIncrement = default;

            #endregion

            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        INTEGER_CONSTANT = c.c.Value;

                        c.c.SyncParent();
                        return CreateLiteral(INTEGER_CONSTANT);
                    }

                    this.MλFailed(c.c.Value);
                }
            }

            // Reset so PosSpecIncrement starts at the same token the integer check used.
            c.c.Reset(d);

            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;

                c.c.Save();
                PosSpecIncrementResult = this.PosSpecIncrement(c.c.CreateFragment());
                if (FailOps.MλIsFail(PosSpecIncrementResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    PosSpecIncrement = PosSpecIncrementResult;

                    c.c.SyncParent();
                    return PosSpecIncrement;
                }
            }

            // Neither alternative matched; the cursor returns to the start and default signals
            // failure to PosSpec.
            c.c.Reset(d);

            return default;
        }

        #endregion
    }
}
