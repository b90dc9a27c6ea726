// Added: rules of the Hive SQL parser that its other rules call but that the first commit does not
// hold: ComputeStatistics (HvParser.MetadataStatementsAndDescribe: ANALYZE TABLE ... COMPUTE STATISTICS) with its FOR [ALL] COLUMNS
// clause, TableProperties (HvParser.CreateTableOptions and HvParser.StartOptionAndLoadData: TBLPROPERTIES (...)), DashableTokenName (HvParser.IfStatAndNames:
// the name parts of SET names such as hive.exec.dynamic-partition) and LocalVariableSetParen (HvParser.LocalVariablesAndAssignment:
// SET (a, b) = (x, y)). Written from those callers and the node builders beside them
// (CreateComputeStatistics, CreateForClause, CreateTableProperties, CreateLocalVariableSetParen), in the
// form of the generated rules (the Spark parser's ComputeStatistics and LocalVariableSetParen, 189, parse
// the same constructs).
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Hv.Sql.Parser
{
    public partial class HvParser
    {
        /// <summary>
        /// COMPUTE STATISTICS [FOR [ALL] COLUMNS [names]]. Missing COMPUTE or STATISTICS gives null; a FOR
        /// clause that does not parse leaves the node without one.
        /// </summary>
        protected virtual HvComputeStatistics ComputeStatistics(in Fragment<Token> s)
        {
            // The cursor walks the caller's fragment. Every failure path below calls Reset with
            // the root index, so the caller sees no tokens consumed. Only the success path ends
            // with SyncParent, which hands the new position back to the caller.
            CursorForFragment<Token> cursor = default;
            if (!s.MλAlloc(ref cursor))
                return null;
            int rootIndex = cursor.c.RootIndex;
            // COMPUTE and STATISTICS are both required. The null check comes before MλMatch, so
            // MλMatch is only called on a real token.
            if (!cursor.c.MoveNext() || !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COMPUTE, this, default)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            // Both keyword tokens are kept so the node built at the end can carry them.
            Token computeToken = cursor.c.Value;
            if (!cursor.c.MoveNext() || !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._STATISTICS, this, default)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            Token statisticsToken = cursor.c.Value;
            HvForClause forClause = null;
            // The FOR clause is optional. A checkpoint is taken, and ForClause parses a child
            // fragment that starts at the current token, so a failed attempt can be undone without
            // losing COMPUTE STATISTICS.
            cursor.c.Save();
            Fragment<Token> forFragment = cursor.c.CreateFragment();
            HvForClause forResult = ForClause(in forFragment);
            if (AnyTypeOps.MλIsFail(forResult))
            {
                // On failure the checkpoint is rolled back and forClause stays null. The node is
                // still built, so "COMPUTE STATISTICS" with no FOR clause is a complete result.
                cursor.c.Rollback();
            }
            else
            {
                // Sync moves this cursor to where the child fragment stopped before the checkpoint
                // is committed; the FOR tokens then count as consumed here.
                cursor.c.Sync();
                cursor.c.Commit();
                forClause = forResult;
            }
            // Both branches reach this point, so the caller continues after STATISTICS or after
            // the FOR clause.
            cursor.c.SyncParent();
            return CreateComputeStatistics(computeToken, statisticsToken, forClause);
        }

        /// <summary>FOR [ALL] COLUMNS [names] of COMPUTE STATISTICS.</summary>
        protected virtual HvForClause ForClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            if (!s.MλAlloc(ref cursor))
                return null;
            // FOR and COLUMNS are required here, while ALL and the name list are optional.
            int rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext() || !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._FOR, this, default)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            Token forToken = cursor.c.Value;
            Token allToken = null;
            // ALL is tried behind its own checkpoint. If the next token is something else,
            // Rollback puts the cursor back, so that token is read again as COLUMNS. Example: "FOR
            // COLUMNS a" leaves allToken null and matches COLUMNS on the second token.
            cursor.c.Save();
            if (cursor.c.MoveNext() && cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ALL, this, default))
            {
                this.MλMatched(cursor.c.Value);
                allToken = cursor.c.Value;
                cursor.c.Commit();
            }
            else
            {
                cursor.c.Rollback();
            }
            if (!cursor.c.MoveNext() || !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COLUMNS, this, default)))
            {
                this.MλFailed(cursor.c.Value);
                // A missing COLUMNS after FOR, or after FOR ALL, resets to the rule's start, so
                // the FOR token is not left consumed.
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            Token columnsToken = cursor.c.Value;
            SqlNameList names = null;
            // The name list is optional. "FOR ALL COLUMNS" with nothing after it gives names null,
            // while "FOR COLUMNS a, b" stores the list NameList returns.
            cursor.c.Save();
            Fragment<Token> namesFragment = cursor.c.CreateFragment();
            SqlNameList namesResult = NameList(in namesFragment);
            if (AnyTypeOps.MλIsFail(namesResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                names = namesResult;
            }
            cursor.c.SyncParent();
            // allToken and names may be null and go to the builder as they are.
            return CreateForClause(forToken, allToken, columnsToken, names);
        }

        /// <summary>
        /// TBLPROPERTIES ( option, ... ) with any extra commas before the closing parenthesis; null when
        /// the keyword, a parenthesis or the first option is missing.
        /// </summary>
        protected virtual HvTableProperties TableProperties(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            if (!s.MλAlloc(ref cursor))
                return null;
            int rootIndex = cursor.c.RootIndex;
            // TBLPROPERTIES is matched through this parser's own Tokens class, while the
            // parentheses and commas come from the ANSI SQL token set.
            if (!cursor.c.MoveNext() || !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TBLPROPERTIES, this, default)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            Token keyword = cursor.c.Value;
            if (!cursor.c.MoveNext() || !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            Token lpar = cursor.c.Value;
            IList<ISqlDdlOption> options = null;
            IList<Token> commas = null;
            // Seq parses DdlOption items separated by commas, at least one of them, and fills
            // options and commas through ref. An empty "TBLPROPERTIES ()" therefore fails here,
            // and the whole rule returns null.
            cursor.c.Save();
            Fragment<Token> optionsFragment = cursor.c.CreateFragment();
            if (NullableOps.MλIsFail<bool>(Seq<ISqlDdlOption, HvParser>(this, ref optionsFragment, new SequenceElementParser<ISqlDdlOption, HvParser>((p, s2) => p.DdlOption(in s2)), SqlTokens._COMMA, ref options, ref commas, false, 1, int.MaxValue)))
            {
                // The checkpoint is rolled back first and then the cursor is reset to the start,
                // so nothing taken since TBLPROPERTIES stays consumed.
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            // <extra_commas>: commas after the last option are kept with the others.
            while (true)
            {
                // Each pass takes one checkpoint. A comma commits it and loops again; anything
                // else rolls it back, so that token is left for the RPAR check below.
                cursor.c.Save();
                if (cursor.c.MoveNext() && cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COMMA, this, default))
                {
                    this.MλMatched(cursor.c.Value);
                    // Extra commas go into the same list as the separators, so the list can hold
                    // as many commas as options, or more.
                    MatcherOps.AddBinding(ref commas, cursor.c.Value);
                    cursor.c.Commit();
                    continue;
                }
                cursor.c.Rollback();
                break;
            }
            // A missing RPAR after the options and extra commas fails the whole rule, even though
            // options were parsed.
            if (!cursor.c.MoveNext() || !(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            Token rpar = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateTableProperties(keyword, lpar, options, commas, rpar);
        }

        /// <summary>
        /// One part of a dotted name whose words may be joined by dashes written without spaces
        /// (dynamic-partition): the part's tokens become one identifier token with their text. A part
        /// without dashes is its own token. Null when the fragment does not start with a name.
        /// </summary>
        protected virtual Token DashableTokenName(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            if (!s.MλAlloc(ref cursor))
                return null;
            int rootIndex = cursor.c.RootIndex;
            // The first part must be an identifier or a token IsIdent accepts; a dash or an
            // integer cannot start the name.
            if (!cursor.c.MoveNext() || cursor.c.Value is null || !IsDashableNamePart(cursor.c.Value))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            Token first = cursor.c.Value;
            Token last = first;
            // text stays null until a dash is joined, so a plain name builds no string and is
            // returned as its own token.
            StringBuilder text = null;
            while (true)
            {
                // One checkpoint covers both the dash and the part after it. If only the dash
                // qualifies, Rollback returns both, and the dash is left for the caller.
                cursor.c.Save();
                // A token whose pos equals the pos2 of the token before it touches that token with
                // no space between. So "dynamic - partition" written with spaces stops after
                // "dynamic". After a dash, a part may also be an integer literal.
                if (cursor.c.MoveNext() && cursor.c.Value is { } dash && dash.MλMatch<RObjectType>(SqlTokens._MINUS, this, default) && dash.pos == last.pos2
                    && cursor.c.MoveNext() && cursor.c.Value is { } part && part.pos == dash.pos2
                    && (IsDashableNamePart(part) || part.kind == SqlTokens._INTCON))
                {
                    this.MλMatched(dash);
                    this.MλMatched(part);
                    cursor.c.Commit();
                    (text ??= new StringBuilder(first.val)).Append(dash.val).Append(part.val);
                    last = part;
                    continue;
                }
                cursor.c.Rollback();
                break;
            }
            cursor.c.SyncParent();
            if (text == null)
                return first;
            // The joined token becomes an identifier spanning from the first part's start to the
            // last part's end. It takes charPos, col and line from the first part, and pos2, line2
            // and col2 from the last.
            return new Token
            {
                kind = SqlTokens._IDENT,
                pos = first.pos,
                charPos = first.charPos,
                col = first.col,
                line = first.line,
                val = text.ToString(),
                pos2 = last.pos2,
                line2 = last.line2,
                col2 = last.col2,
            };
        }

        /// <summary>
        /// Used for the first part of the name, and, next to integer literals, for each part after
        /// a dash.
        /// </summary>
        private bool IsDashableNamePart(Token token)
            => token.kind == SqlTokens._IDENT || IsIdent(token);

        /// <summary>
        /// [(] names [)] = [(] expression, ... [)]: a SET item assigning several variables at once. Each
        /// of the four parentheses is optional: the rule tries it present first and goes back to try it
        /// absent, innermost first; "a = 1" alone is accepted too, with no parenthesis.
        /// </summary>
        protected virtual HvLocalVariableSetParen LocalVariableSetParen(in Fragment<Token> s)
        {
            // Each optional parenthesis has a bit in m_0: 8 for the one before the names, 4 for
            // the one after them, 2 for the one after =, and 1 for the closing one. A set bit
            // means that parenthesis is treated as absent, either because input ended or because
            // the rule is retrying without it.
            var tm0 = default(CursorForFragment<Token>);
            uint m_0 = 0;
            // m_1 keeps the root index so the final failure can reset to the rule's start.
            var m_1 = 0;
            Fragment<Token> frag;
            Token _t_0 = null;
            SqlNameList _t_1 = null;
            Token _t_2 = null;
            Token _t_3 = null;
            Token _t_4 = null;
            IList<SqlExpr> _t_5 = null;
            IList<Token> _t_6 = null;
            Token _t_7 = null;
            // The _bak copies hold each slot's value from before its parenthesis was tried.
            // Putting them back on a retry keeps an abandoned match out of the built node.
            Token _t_7_bak = _t_7;
            Token _t_4_bak = _t_4;
            Token _t_2_bak = _t_2;
            Token _t_0_bak = _t_0;

            if (!s.MλAlloc(ref tm0))
                return null;

            m_1 = tm0.c.RootIndex;
            // Each optional parenthesis gets a checkpoint before it, and the N labels return to it
            // with Restore when the choice is retried.
            tm0.c.Save();

            if (!tm0.c.MoveNext())
            {
                // With no token left, the parenthesis counts as absent and parsing goes on at A0
                // with the bit already set, so N3 will not retry it.
                m_0 |= 8u;
            }
            else
            {
                m_0 &= ~8u;
                _t_0_bak = _t_0;
                if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default)))
                {
                    this.MλFailed(tm0.c.Value);
                    // A first token that is not "(" jumps straight to N3, which retries from A0
                    // without it.
                    goto N3;
                }
                this.MλMatched(tm0.c.Value);
                _t_0 = tm0.c.Value;
            }
        // The names are required whichever way the first parenthesis went. A failure goes to N3,
        // where the only choice left to change is that first parenthesis.
        A0:
            tm0.c.Save();
            frag = tm0.c.CreateFragment();
            var _t_1_tmp_0 = NameList(in frag);
            if (AnyTypeOps.MλIsFail(_t_1_tmp_0))
            {
                tm0.c.Rollback();
                goto N3;
            }
            tm0.c.Sync();
            tm0.c.Commit();
            _t_1 = _t_1_tmp_0;

            tm0.c.Save();
            if (!tm0.c.MoveNext())
            {
                m_0 |= 4u;
            }
            else
            {
                m_0 &= ~4u;
                _t_2_bak = _t_2;
                if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default)))
                {
                    this.MλFailed(tm0.c.Value);
                    goto N2;
                }
                this.MλMatched(tm0.c.Value);
                _t_2 = tm0.c.Value;
            }
        // The = is required. Missing it goes to N2, which first tries dropping the ")" after the
        // names and then falls through to N3 for the "(" before them.
        A1:
            if (!tm0.c.MoveNext())
                goto N2;
            if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default)))
            {
                this.MλFailed(tm0.c.Value);
                goto N2;
            }
            this.MλMatched(tm0.c.Value);
            _t_3 = tm0.c.Value;

            tm0.c.Save();
            if (!tm0.c.MoveNext())
            {
                m_0 |= 2u;
            }
            else
            {
                m_0 &= ~2u;
                _t_4_bak = _t_4;
                if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default)))
                {
                    this.MλFailed(tm0.c.Value);
                    goto N1;
                }
                this.MλMatched(tm0.c.Value);
                _t_4 = tm0.c.Value;
            }
        // The right side is one or more comma-separated expressions, which Seq gathers into _t_5,
        // with the commas in _t_6. A failure goes to N1, which retries without the "(" after =.
        A2:
            tm0.c.Save();
            frag = tm0.c.CreateFragment();
            if (NullableOps.MλIsFail<bool>(Seq<SqlExpr, HvParser>(this, ref frag, new SequenceElementParser<SqlExpr, HvParser>((p, s2) => p.Expression(in s2)), SqlTokens._COMMA, ref _t_5, ref _t_6, false, 1, int.MaxValue)))
            {
                tm0.c.Rollback();
                goto N1;
            }
            tm0.c.Sync();
            tm0.c.Commit();

            tm0.c.Save();
            if (!tm0.c.MoveNext())
            {
                // Input ending after the expressions is accepted with the closing parenthesis
                // absent.
                m_0 |= 1u;
                goto A3;
            }
            m_0 &= ~1u;
            _t_7_bak = _t_7;
            if (tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
            {
                this.MλMatched(tm0.c.Value);
                _t_7 = tm0.c.Value;
                goto A3;
            }
            // A token other than ")" does not fail the rule. The cursor is restored to before that
            // token, the slot is set back, and the rule succeeds, leaving that token to the
            // caller.
            this.MλFailed(tm0.c.Value);
            if ((m_0 & 1u) == 0)
            {
                tm0.c.Restore();
                m_0 |= 1u;
                _t_7 = _t_7_bak;
                goto A3;
            }
            tm0.c.Rollback();
        // The N labels run innermost first. Each one whose parenthesis was taken restores the
        // cursor, marks it absent and jumps back to its A label; one whose parenthesis is already
        // absent rolls back its checkpoint and falls through to the next outer choice.
        N1:
            if ((m_0 & 2u) == 0)
            {
                tm0.c.Restore();
                m_0 |= 2u;
                _t_4 = _t_4_bak;
                goto A2;
            }
            tm0.c.Rollback();
        N2:
            if ((m_0 & 4u) == 0)
            {
                tm0.c.Restore();
                m_0 |= 4u;
                _t_2 = _t_2_bak;
                goto A1;
            }
            tm0.c.Rollback();
        N3:
            if ((m_0 & 8u) == 0)
            {
                tm0.c.Restore();
                m_0 |= 8u;
                _t_0 = _t_0_bak;
                goto A0;
            }
            // With every choice used up, the checkpoint is dropped and the cursor reset to the
            // start, so the caller sees nothing consumed.
            tm0.c.Rollback();
            tm0.c.Reset(m_1);
            return null;
        // Example, "a = 1;": "a" is not "(", so N3 retries and A0 takes a. "=" is not ")", so N2
        // retries and A1 takes =. "1" is not "(", so N1 retries and A2 takes 1. ";" is not ")", so
        // the rule ends here with _t_0, _t_2, _t_4 and _t_7 null and ";" unread.
        A3:
            tm0.c.SyncParent();
            // Any of the four parenthesis tokens may be null here, while the names, the = and the
            // expressions always come from a successful match.
            return CreateLocalVariableSetParen(_t_0, _t_1, _t_2, _t_3, _t_4, _t_5, _t_6, _t_7);
        }
    }
}
