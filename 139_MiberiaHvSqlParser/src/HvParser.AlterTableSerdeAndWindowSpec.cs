/*
 * Extends the inherited SQL grammar with ALTER TABLE actions that set or unset serde properties or
 * a location, a record reader/writer class clause, a check that stops join and clause keywords
 * from being read as aliases, and extra window ordering and partitioning forms. Each rule gets a
 * cursor over its input fragment, records the start index, and tries its alternatives in a fixed
 * order. A sub-rule runs on a child fragment created after a save point: on failure Rollback drops
 * it, and on success Sync and Commit advance this cursor past the consumed tokens. A failing rule
 * resets to its start and either returns null or defers to the base rule. A succeeding rule calls
 * SyncParent before building its node. The `tried` bitmask records which keyword alternatives were
 * already attempted, so backward jumps do not retry them.
 */
using Zenletia.Matchine.Runtime;
using System;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Miberia.Hv.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;


namespace Miberia.Hv.Sql.Parser
{
    public partial class HvParser
    {
        
        /// <summary>
        /// Parses "SET SERDEPROPERTIES (...)" or "UNSET SERDEPROPERTIES (...)" and builds a node
        /// from the leading keyword token, the SERDEPROPERTIES token and the parenthesized
        /// expression. It returns null when any part is missing. Example: for "UNSET
        /// SERDEPROPERTIES ('k')", SET fails on the first token, L2 matches UNSET, and control
        /// re-enters at L0 with keyword holding the UNSET token.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvSetUnsetSerdeProperties SetunsetSerdeProps(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
    
            // Bit 0 marks that the UNSET alternative was tried. The UNSET branch jumps back to L0,
            // and failures after L0 lead back to L2, so this bit is what ends the loop and lets
            // the failure path reach Rollback.
            uint tried = 0;
            int start = 0;
            Token keyword = null;
            Token propertiesKeyword = null;
            SqlExpr value = null;
            AnsiSql.AST.SqlParenthesizedExpr properties = null;
            
            do
            {
                if(!s.MλAlloc(ref cursor)) goto L1;
                // start is the root index before any token is consumed. Every failure path ends in
                // Reset(start), so a failed parse leaves the input where the caller had it.
                start = cursor.c.RootIndex;

                if(!(cursor.c.MoveNext())) goto L3;
                // This save point marks the first token, so L1's Restore can return to it before
                // UNSET is tried on that same token.
                cursor.c.Save();

                tried &= 0b0;

                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this)))
                {
                    MλFailed(cursor.c.Value);
                    goto L2;
                }
                MλMatched(cursor.c.Value);
            // Both SET and UNSET arrive here. The keyword token is kept so the created node can
            // tell the two forms apart.
            L0:
                keyword = cursor.c.Value;

                if(!(cursor.c.MoveNext())) goto L1;

                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._SERDEPROPERTIES, this)))
                {
                    MλFailed(cursor.c.Value);
                    goto L1;
                }
                MλMatched(cursor.c.Value);

                propertiesKeyword = cursor.c.Value;

                cursor.c.Save();
                // The value is parsed on a child fragment after a save point. Rollback discards a
                // failed attempt, while Sync moves this cursor past the tokens the child consumed
                // and Commit keeps them.
                Fragment<Token> fragment = cursor.c.CreateFragment();
                value = base.ParenthesizedValueExpression(ref fragment);

                if( value.MλIsFail() )
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // Only a SqlParenthesizedExpr is accepted. Any other expression type falls into L1
                // and fails like a missing keyword, so the method returns null.
                if (value is SqlParenthesizedExpr parenthesized)
                {
                    properties = parenthesized;
                    goto L4;
                }
            L1:
                cursor.c.Restore();

            // Reached when the first token is not SET, or when a SET or UNSET branch failed later
            // on. Example: for "SET LOCATION 'p'", SERDEPROPERTIES fails, L1 restores to the SET
            // token, UNSET does not match it, and Rollback then Reset(start) leave the input
            // untouched.
            L2:
                if (0 == ((tried >> 0) & 1))
                {
                    tried |= 0b1;
                    if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._UNSET, this)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        goto L0;
                    }
                }
                cursor.c.Rollback();
            L3:
                cursor.c.Reset(start);

                break;
            } while (true);
            // Null means neither keyword form matched, and the cursor has already been reset to
            // start.
            return null;
            L4:
            do
            {
                // SyncParent carries this cursor's final position to the caller's fragment, so the
                // matched tokens count as consumed.
                cursor.c.SyncParent();
                return CreateSetUnsetSerdeproperties(keyword, propertiesKeyword, properties);
            } while (true);
        }
        
        /// <summary>
        /// Same control flow as SetunsetSerdeProps, but it expects LOCATION after SET or UNSET,
        /// followed by an expression. Example: "SET LOCATION 'p'" yields keyword SET, the LOCATION
        /// token and the parsed expression.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvSetUnsetLocation SetunsetLocation(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
    
            uint tried = 0;
            int start = 0;
            Token keyword = null;
            Token locationKeyword = null;
            SqlExpr expression = null;
            AnsiSql.AST.SqlExpr location = null;
            
            do
            {
                if(!s.MλAlloc(ref cursor)) goto L1;
                start = cursor.c.RootIndex;

                if(!(cursor.c.MoveNext())) goto L3;
                cursor.c.Save();

                tried &= 0b0;

                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this)))
                {
                    MλFailed(cursor.c.Value);
                    goto L2;
                }
                MλMatched(cursor.c.Value);
            L0:
                keyword = cursor.c.Value;

                if(!(cursor.c.MoveNext())) goto L1;

                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCATION, this)))
                {
                    MλFailed(cursor.c.Value);
                    goto L1;
                }
                MλMatched(cursor.c.Value);

                locationKeyword = cursor.c.Value;

                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The location is parsed with this parser's Expression rule on a child fragment. A
                // failure rolls back and goes to L1, which then tries UNSET on the first token.
                expression = this.Expression(ref fragment);

                if( expression.MλIsFail() )
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // Unlike the serde form there is no type check: any expression that parses becomes
                // the location.
                location = expression;
                goto L4;
            L1:
                cursor.c.Restore();

            L2:
                if (0 == ((tried >> 0) & 1))
                {
                    tried |= 0b1;
                    if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._UNSET, this)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        goto L0;
                    }
                }
                cursor.c.Rollback();
            L3:
                cursor.c.Reset(start);

                break;
            } while (true);
            return null;
            L4:
            do
            {
                cursor.c.SyncParent();
                return CreateSetUnsetLocation(keyword, locationKeyword, location);
            } while (true);
        }
        
        /// <summary>
        /// Ordered choice over four action forms, ending with the base rule. Each attempt starts
        /// from the same start index because a failed attempt calls Reset(start). The first success
        /// is returned, so input that an earlier form accepts never reaches the later forms or
        /// base.AlterTableAction.
        /// </summary>
        protected override SqlAlterTableAction AlterTableAction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
    
            int start = 0;
            Miberia.Hv.Sql.Ast.HvSetUnsetSerdeProperties parsedSerdeProps = null;
            Miberia.Hv.Sql.Ast.HvSetUnsetSerdeProperties serdeProps = null;
            Miberia.Hv.Sql.Ast.HvSetUnsetLocation parsedLocation = null;
            Miberia.Hv.Sql.Ast.HvSetUnsetLocation location = null;
            Miberia.Hv.Sql.Ast.HvDropPartition parsedDropPartition = null;
            Miberia.Hv.Sql.Ast.HvDropPartition dropPartition = null;
            Miberia.Hv.Sql.Ast.HvSetTableProperties parsedTableProperties = null;
            Miberia.Hv.Sql.Ast.HvSetTableProperties tableProperties = null;
            Fragment<Token> fragment;
            
            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // On failure, Rollback and break leave the do/while(false) block, which ends in
                // Reset(start) and a jump to the next alternative.
                parsedSerdeProps = this.SetunsetSerdeProps(in fragment);
                if( parsedSerdeProps.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                serdeProps = parsedSerdeProps;

                goto L0;
            } while (false);
            // Reset(start) undoes whatever the failed alternative consumed before the location
            // form is tried.
            cursor.c.Reset(start);
            goto L1;
            L0:
            cursor.c.SyncParent();
            return serdeProps;
            L1:

            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Tried only after the serde form failed. "SET LOCATION ..." is rejected there at
                // the SERDEPROPERTIES check and is accepted here.
                parsedLocation = this.SetunsetLocation(in fragment);
                if( parsedLocation.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                location = parsedLocation;

                goto L2;
            } while (false);
            cursor.c.Reset(start);
            goto L3;
            L2:
            cursor.c.SyncParent();
            return location;
            L3:

            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Third alternative. DropPartition runs on its own child fragment from the same
                // start position.
                parsedDropPartition = this.DropPartition(in fragment);
                if( parsedDropPartition.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                dropPartition = parsedDropPartition;

                goto L4;
            } while (false);
            cursor.c.Reset(start);
            goto L5;
            L4:
            cursor.c.SyncParent();
            return dropPartition;
            L5:

            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Last alternative specific to this parser. If SetTableProperties also fails, the
                // cursor is reset and control falls through to the base rule.
                parsedTableProperties = this.SetTableProperties(in fragment);
                if( parsedTableProperties.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                tableProperties = parsedTableProperties;

                goto L6;
            } while (false);
            cursor.c.Reset(start);
            goto L7;
            L6:
            cursor.c.SyncParent();
            return tableProperties;
            // Reached only when all four forms above failed, so the base grammar sees the tokens
            // from start.
            L7:
            return base.AlterTableAction( in s     );
            
        }
        
        /// <summary>
        /// Matches a single token, RECORDREADER or RECORDWRITER, and passes that token to the
        /// factory so the node knows which one was given. It returns null when the input is empty
        /// or the first token is neither keyword.
        /// </summary>
        protected Miberia.Hv.Sql.Ast.HvRecordReaderOrWriterKeyword RecordReaderOrWriterKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
    
            uint tried = 0;
            int start = 0;
            Token keyword = null;

            if(!s.MλAlloc(ref cursor)) goto L3;
            start = cursor.c.RootIndex;

            if(!(cursor.c.MoveNext())) goto L2;
            cursor.c.Save();

            // Bit 0 guards the RECORDWRITER attempt, so the jump back to L0 after it matches
            // cannot lead to a second try.
            tried &= 0b0;

            if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._RECORDREADER, this)))
            {
                MλFailed(cursor.c.Value);
                goto L1;
            }
            MλMatched(cursor.c.Value);
        L0:
            keyword = cursor.c.Value;
            goto L4;
        // RECORDWRITER is tried on the same first token that failed as RECORDREADER. A match jumps
        // to L0 to record the token.
        L1:
            if (0 == ((tried >> 0) & 1))
            {
                tried |= 0b1;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._RECORDWRITER, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
            }
            cursor.c.Rollback();
        L2:
            cursor.c.Reset(start);
            goto L5;
        L3:
            cursor.c.Restore();

            goto L1;
        L4:
            cursor.c.SyncParent();
            return CreateRecordReaderOrWriterKeyword( keyword     );
        L5:
            return null;
        }
        
        /// <summary>
        /// Sequence rule: the reader/writer keyword, then a literal. Both are required. If the
        /// literal fails, the whole rule resets to start, so the keyword is not left consumed
        /// either, and null is returned.
        /// </summary>
        protected Miberia.Hv.Sql.Ast.HvRecordReaderWriterClass RecordReaderWriterClass(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
    
            int start = 0;
            Miberia.Hv.Sql.Ast.HvRecordReaderOrWriterKeyword parsedKeyword = null;
            Miberia.Hv.Sql.Ast.HvRecordReaderOrWriterKeyword keyword = null;
            AnsiSql.AST.SqlLiteral parsedClassName = null;
            AnsiSql.AST.SqlLiteral className = null;
            Fragment<Token> fragment;
            
            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                parsedKeyword = this.RecordReaderOrWriterKeyword(in fragment);
                if( parsedKeyword.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                keyword = parsedKeyword;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The literal is parsed only after the keyword's child fragment was committed, so
                // it begins at the token after RECORDREADER or RECORDWRITER.
                parsedClassName = this.Literal(ref fragment);
                if( parsedClassName.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                className = parsedClassName;

                goto L0;
            } while (false);
            cursor.c.Reset(start);
            goto L1;
            L0:

            do
            {
                cursor.c.SyncParent();
                return CreateRecordReaderWriterClass(keyword, className);
            }
            while (true);
            L1:
            return null;
        }
        
        
        /// <summary>
        /// Returns true when the upcoming tokens begin something that must not be taken as an
        /// alias. That covers LEFT, RIGHT, INNER, CROSS, ANTI, SEMI or FULL followed by JOIN or
        /// OUTER; CLUSTER, SORT or DISTRIBUTE followed by BY; or SET. Otherwise it returns the base
        /// answer. The first token is consumed with MoveNext, and the second is only looked at
        /// through GetRelativeItem(1).
        /// </summary>
        protected override System.Nullable<bool> IsInvalidIdentForAlias(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
    
            uint tried = 0;
            int start = 0;
            Token next = null;
            Token following = null;

            if(!s.MλAlloc(ref cursor)) goto L1;
            start = cursor.c.RootIndex;

            if(!(cursor.c.MoveNext())) goto L4;
            cursor.c.Save();

            // Bits 1 to 6 guard the first-keyword alternatives after LEFT: RIGHT is bit 1, INNER
            // bit 2, CROSS bit 3, ANTI bit 4, SEMI bit 5 and FULL bit 6. Clearing them gives each
            // one try against the first token.
            tried &= ~0b1000000u;
            tried &= ~0b100000u;
            tried &= ~0b10000u;
            tried &= ~0b1000u;
            tried &= ~0b100u;
            tried &= ~0b10u;

            if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEFT, this)))
            {
                MλFailed(cursor.c.Value);
                goto L3;
            }
            MλMatched(cursor.c.Value);
        L0:
            if(!(cursor.c.GetRelativeItem(1, ref next))) goto L2;

            // Bit 0 guards the OUTER check. It is cleared on every entry to L0, so OUTER can be
            // checked after whichever first keyword matched.
            tried &= ~0b1u;

            if(!(next is null ? false : next.MλMatch(Miberia.AnsiSql.Parser.Tokens._JOIN, this)))
            {
                MλFailed(next);
                goto L1;
            }
            MλMatched(next);
            goto L5;
        // Example "a LEFT OUTER JOIN b": JOIN fails on OUTER, the OUTER check here succeeds, and
        // the method returns true. For "a LEFT x" both checks fail and control restores to LEFT.
        L1:
            if (0 == ((tried >> 0) & 1))
            {
                tried |= 0b1;
                if(!(next is null ? false : next.MλMatch(Miberia.AnsiSql.Parser.Tokens._OUTER, this)))
                {
                    MλFailed(next);
                }
                else
                {
                    MλMatched(next);
                    goto L5;
                }
            }
        L2:
            cursor.c.Restore();

        // The remaining first keywords are each tried at most once on the restored first token. A
        // match jumps back to L0 to check the following token.
        L3:
            if (0 == ((tried >> 1) & 1))
            {
                tried |= 0b10;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RIGHT, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
            }

            if (0 == ((tried >> 2) & 1))
            {
                tried |= 0b100;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INNER, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
            }

            if (0 == ((tried >> 3) & 1))
            {
                tried |= 0b1000;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CROSS, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
            }

            if (0 == ((tried >> 4) & 1))
            {
                tried |= 0b10000;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._ANTI, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
            }

            if (0 == ((tried >> 5) & 1))
            {
                tried |= 0b100000;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._SEMI, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
            }

            if (0 == ((tried >> 6) & 1))
            {
                tried |= 0b1000000;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FULL, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L0;
                }
            }
            // No join begins here. Rollback and Reset(start) put the cursor back so the
            // clause-keyword check starts from the same token.
            cursor.c.Rollback();
        L4:
            cursor.c.Reset(start);
            goto L6;
        L5:
            cursor.c.SyncParent();
            return true        ;
        L6:
            if(!(s.MλAlloc(ref cursor))) goto L8;
            start = cursor.c.RootIndex;

            if(!(cursor.c.MoveNext())) goto L10;
            cursor.c.Save();

            // Bits 7 and 8 guard SORT and DISTRIBUTE. CLUSTER is tried first without a guard bit.
            tried &= ~0b100000000u;
            tried &= ~0b10000000u;

            if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CLUSTER, this)))
            {
                MλFailed(cursor.c.Value);
                goto L9;
            }
            MλMatched(cursor.c.Value);
        L7:
            if(!(cursor.c.GetRelativeItem(1, ref following))) goto L8;

            if(!(following is null ? false : following.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this)))
            {
                MλFailed(following);
                goto L8;
            }
            MλMatched(following);
            goto L11;
        L8:
            cursor.c.Restore();

        L9:
            if (0 == ((tried >> 7) & 1))
            {
                tried |= 0b10000000;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._SORT, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L7;
                }
            }

            if (0 == ((tried >> 8) & 1))
            {
                tried |= 0b100000000;
                if(!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._DISTRIBUTE, this)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    goto L7;
                }
            }
            // Neither a join nor a CLUSTER/SORT/DISTRIBUTE BY start matched, so the position is
            // reset before the SET check.
            cursor.c.Rollback();
        L10:
            cursor.c.Reset(start);
            goto L12;
        L11:
            cursor.c.SyncParent();
            return true        ;
        L12:
            // SET opens the SET clause after UPDATE's target ("UPDATE t SET c = 1"), so it is no alias.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && cursor.c.Value is { } token && token.kind == Miberia.AnsiSql.Parser.Tokens._SET)
                {
                    cursor.c.SyncParent();
                    return true;
                }
                cursor.c.Reset(start);
            }
            return base.IsInvalidIdentForAlias(in s     );
        }
        
        /// <summary>
        /// Runs IsInvalidIdentForAlias on a child fragment first. If the check succeeds, it returns
        /// null so that no alias is parsed. Otherwise base.AsClause parses the alias from the
        /// original start. Example: in "FROM a LEFT JOIN b", LEFT is not taken as an alias of a.
        /// </summary>
        protected override SqlAsClause AsClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
    
            int start = 0;
            Fragment<Token> fragment;
            
            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();

                // A failed check means the next tokens may be an alias. The code breaks out,
                // resets to start and defers to base.AsClause.
                if(this.IsInvalidIdentForAlias( ref fragment       ).MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();

                goto L0;
            } while (false);
            cursor.c.Reset(start);
            goto L1;
            L0:

            do
            {
                // A null AS clause here means no alias, and the keyword tokens are left for the
                // surrounding rule.
                cursor.c.SyncParent();
                return null        ;
            } while (true);
            L1:
            return base.AsClause(in s     );
            
        }

        /// <summary>
        /// Tries this parser's SortBy form first and returns it as the window ordering. If that
        /// fails, the reset to start lets base.WindowOrdering see the same tokens.
        /// </summary>
        protected override ISqlWindowOrdering WindowOrdering(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
        
            int start = 0;
            Miberia.Hv.Sql.Ast.HvSortBy parsedSortBy = null;
            Miberia.Hv.Sql.Ast.HvSortBy sortBy = null;
            Fragment<Token> fragment;
            
            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // SortBy runs on a child fragment, so a partial match is rolled back before the
                // base form is tried.
                parsedSortBy = this.SortBy(in fragment);
                if( parsedSortBy.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                sortBy = parsedSortBy;

                goto L0;
            } while (false);
            cursor.c.Reset(start);
            goto L1;
            L0:

            do
            {
                cursor.c.SyncParent();
                return sortBy;
            } while (true);
            L1:
            return base.WindowOrdering( in s     );
        
        }
        
        /// <summary>
        /// Tries DistributeBy first as the window partitioning. If it fails, the cursor is reset to
        /// start and base.WindowPartitioning parses the standard form from the same tokens.
        /// </summary>
        protected override ISqlWindowPartitioning WindowPartitioning(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
        
            int start = 0;
            Miberia.Hv.Sql.Ast.HvDistributeBy parsedDistributeBy = null;
            Miberia.Hv.Sql.Ast.HvDistributeBy distributeBy = null;
            Fragment<Token> fragment;
            
            do
            {
                if(!s.MλAlloc(ref cursor)) break;
                start = cursor.c.RootIndex;

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // DistributeBy runs on a child fragment, and only a successful result is synced
                // into this cursor.
                parsedDistributeBy = this.DistributeBy(in fragment);
                if( parsedDistributeBy.MλIsFail() )
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                distributeBy = parsedDistributeBy;

                goto L0;
            } while (false);
            cursor.c.Reset(start);
            goto L1;
            L0:

            do
            {
                cursor.c.SyncParent();
                return distributeBy;
            } while (true);
            L1:
            return base.WindowPartitioning( in s     );
        
        }
    }
}
