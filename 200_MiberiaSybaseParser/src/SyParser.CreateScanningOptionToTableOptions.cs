/*
 * Builds Sybase-specific AST nodes for the parser and chooses among grammar alternatives for
 * statements and CREATE TABLE options. The Create* factories take tokens and already-parsed
 * subtrees, tag each token with the keyword, punctuator or operator it must be through ToAtom, and
 * pair list items with their separating commas where commas exist. The two overridden rules,
 * LanguageStatement and CreateTableOptions, try alternatives in a fixed order on a backtracking
 * cursor. Each attempt saves the cursor and parses a sub-fragment, then either commits and returns
 * the first non-failing result or rolls back and resets to the recorded offset before the next
 * one. CreateTableOptions hands anything unmatched to the inherited TSqlParser rule.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Sybase.Sql.Ast;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.Parser;
using AST = Miberia.AnsiSql.AST;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


namespace Miberia.Sybase.Parser
{
    public partial class SyParser: TSqlParser
    {

        #region Helper Methods for Parsing

        #region Parser Helper Methods

        /// <summary>
        /// Scan options arrive without separators, so they become a sequence through
        /// SequenceExt.ToSeq rather than ToCommaSeq, and the surrounding parentheses are kept as
        /// punctuator atoms.
        /// </summary>
        protected virtual SyScanningOption CreateScanningOption(Token option, Token lpar, IList<ISyScanOption> scanOptions, Token rpar)
        {
            return new SyScanningOption(ToAtom(option, AST.Keyword.Option_), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), SequenceExt.ToSeq(scanOptions), ToAtom(rpar, AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The namespace qualifiers pick the dialect set each word comes from: BYTE is a Sybase
        /// keyword, ORDER an ANSI one and MARK a Transact-SQL one. The final mode token goes
        /// through CreateOnOffKeyword instead of ToAtom.
        /// </summary>
        protected virtual SyByteOrderMark CreateByteOrderMark(Token byteTk, Token order, Token mark, Token mode)
        {
            return new SyByteOrderMark(ToAtom(byteTk, Sybase.Sql.Ast.Keyword.Byte), ToAtom(order, AST.Keyword.Order), ToAtom(mark, Transact.Sql.Ast.Keyword.Mark), CreateOnOffKeyword(mode));
        }

        /// <summary>
        /// COMMENTS and INTRODUCED are Sybase keywords while BY is the ANSI one; the expression
        /// that follows is passed through as already parsed.
        /// </summary>
        protected virtual SyCommentsIntroducedBy CreateCommentsIntroducedBy(Token comments, Token introduced, Token by, SqlExpr expr)
        {
            return new SyCommentsIntroducedBy(ToAtom(comments, Sybase.Sql.Ast.Keyword.Comments_), ToAtom(introduced, Sybase.Sql.Ast.Keyword.Introduced), ToAtom(by, AST.Keyword.By), expr);
        }

        protected virtual SyDelimitedBy CreateDelimitedBy(Token delimited, Token by, SqlExpr expr)
        {
            return new SyDelimitedBy(ToAtom(delimited, Sybase.Sql.Ast.Keyword.Delimited), ToAtom(by, AST.Keyword.By), expr);
        }

        protected virtual SyEncoding CreateEncoding(Token encoding, SqlExpr expr)
        {
            return new SyEncoding(ToAtom(encoding, Sybase.Sql.Ast.Keyword.Encoding), expr);
        }

        protected virtual SyEscapeCharacter CreateEscapeCharacter(Token escape, Token character, SqlExpr literal)
        {
            return new SyEscapeCharacter(ToAtom(escape, AST.Keyword.Escape), ToAtom(character, AST.Keyword.Character), literal);
        }

        protected virtual SyEscapes CreateEscapes(Token escapes, Token mode)
        {
            return new SyEscapes(ToAtom(escapes, Sybase.Sql.Ast.Keyword.Escapes), CreateOnOffKeyword(mode));
        }

        /// <summary>
        /// Unlike the ON/OFF options, the mode token of FORMAT is converted by
        /// CreateTextBcpKeyword.
        /// </summary>
        protected virtual SyFormat CreateFormat(Token format, Token mode)
        {
            return new SyFormat(ToAtom(format, AST.Keyword.Format), CreateTextBcpKeyword(mode));
        }

        protected virtual SyHexadecimalOnOff CreateHexadecimalOnOff(Token hexadecimal, Token mode)
        {
            return new SyHexadecimalOnOff(ToAtom(hexadecimal, Sybase.Sql.Ast.Keyword.Hexadecimal), CreateOnOffKeyword(mode));
        }

        protected virtual SyQuote CreateQuote(Token quote, SqlExpr expr)
        {
            return new SyQuote(ToAtom(quote, Sybase.Sql.Ast.Keyword.Quote), expr);
        }

        protected virtual SyQuotes CreateQuotes(Token quotes, Token mode)
        {
            return new SyQuotes(ToAtom(quotes, Sybase.Sql.Ast.Keyword.Quotes), CreateOnOffKeyword(mode));
        }

        protected virtual SyRowDelimitedBy CreateRowDelimitedBy(Token row, Token delimited, Token by, SqlExpr expr)
        {
            return new SyRowDelimitedBy(ToAtom(row, AST.Keyword.Row), ToAtom(delimited, Sybase.Sql.Ast.Keyword.Delimited), ToAtom(by, AST.Keyword.By), expr);
        }

        protected virtual SySkip CreateSkip(Token skip, SqlExpr expr)
        {
            return new SySkip(ToAtom(skip, AST.Keyword.Skip), expr);
        }

        /// <summary>
        /// The STRIP mode goes through CreateStripModeKeyword, not the ON/OFF converter used by
        /// ESCAPES, QUOTES, HEXADECIMAL and BYTE ORDER MARK.
        /// </summary>
        protected virtual SyStrip CreateStrip(Token strip, Token mode)
        {
            return new SyStrip(ToAtom(strip, Sybase.Sql.Ast.Keyword.Strip), CreateStripModeKeyword(mode));
        }

        /// <summary>
        /// ToCommaSeq pairs the argument expressions with the commas between them, so for
        /// CONTAINS(a, b, c) it receives three items and two commas.
        /// </summary>
        protected virtual SyContainsExpression CreateContainsExpression(Token contains, Token lpar, IList<SqlExpr> items, IList<Token> commas, Token rpar)
        {
            return new SyContainsExpression(ToAtom(contains, AST.Keyword.Contains), ToAtom(lpar, AST.Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, AST.Punctuator.Rpar));
        }

        protected virtual SyKeyJoin CreateKeyJoin(Token key)
        {
            return new SyKeyJoin(ToAtom(key, AST.Keyword.Key));
        }

        /// <summary>
        /// The name/value options after WITH keep their separating commas in the same way as the
        /// CONTAINS arguments.
        /// </summary>
        protected virtual SyWithTableOption CreateWithTableOption(Token with, IList<SqlNameExprValue> options, IList<Token> commas)
        {
            return new SyWithTableOption(ToAtom(with, AST.Keyword.With), ToCommaSeq(options, commas));
        }

        protected virtual SyMessageConsoleDestination CreateMessageConsoleDestination(Token console)
        {
            return new SyMessageConsoleDestination(ToAtom(console, Sybase.Sql.Ast.Keyword.Console));
        }

        protected virtual SyMessageClientDestination CreateMessageClientDestination(Token client)
        {
            return new SyMessageClientDestination(ToAtom(client, Sybase.Sql.Ast.Keyword.Client));
        }

        /// <summary>
        /// The log type word is optional. A null type token yields Option.Empty; otherwise the
        /// token is mapped to a log type keyword and wrapped with Option.New. In both cases the LOG
        /// keyword is converted first.
        /// </summary>
        protected virtual SyMessageLogDestination CreateMessageLogDestination(Token type, Token log)
        {
            SqlKeyword logKeyword = ToAtom(log, AST.Keyword.Log);
            if (type == null)
            {
                return new SyMessageLogDestination(Option.Empty, logKeyword);
            }
            else
            {
                string context = "SyMessageLogType";
                // The shared mapper resolves the token against the SyMessageLogType set together
                // with the context string. The explicit cast would throw InvalidCastException if
                // the returned object were of another type.
                return new SyMessageLogDestination(Option.New((SyMessageLogTypeKeyword)SyParser.mapper.GetKeyword<SyMessageLogType>(type, context)), logKeyword);
            }
        }

        /// <summary>
        /// Only the TO token is converted here. The destination type (a console, client or log node
        /// from the factories above) and the DEBUG ONLY node are passed through as built.
        /// </summary>
        protected virtual SyMessageDestination CreateMessageDestination(Token to, ISyMessageDestinationType type, SyMessageDebugOnly debugOnly)
        {
            return new SyMessageDestination(ToAtom(to, AST.Keyword.To), type, debugOnly);
        }

        protected virtual SyMessageDebugOnly CreateMessageDebugOnly(Token debug, Token only)
        {
            return new SyMessageDebugOnly(ToAtom(debug, AST.Keyword.Debug), ToAtom(only, AST.Keyword.Only));
        }

        protected virtual SyMessageStatement CreateMessageStatement(Token message, IList<SqlExpr> expressions, IList<Token> commas, SyMessageClientType messageType, SyMessageDestination destination)
        {
            return new SyMessageStatement(ToAtom(message, Transact.Sql.Ast.Keyword.Message), ToCommaSeq(expressions, commas), messageType, destination);
        }

        /// <summary>
        /// The TYPE token becomes a keyword atom, while the message type token is resolved by the
        /// mapper against the SyMessageType set and cast to SyMessageTypeKeyword.
        /// </summary>
        protected virtual SyMessageClientType CreateMessageClientType(Token type, Token messageType)
        {
            string context = "SyMessageType";
            return new SyMessageClientType(ToAtom(type, AST.Keyword.Type), (SyMessageTypeKeyword)SyParser.mapper.GetKeyword<SyMessageType>(messageType, context));
        }

        /// <summary>
        /// Builds the shared Transact-SQL-shaped delete node from the Sybase form. DELETE, FROM,
        /// the target name converted by ToReferencedName, the alias, the FROM and WHERE clauses and
        /// the USING part come from the caller. The TOP, table-hint, OUTPUT and OPTION slots
        /// receive default values because this factory takes no tokens for them.
        /// </summary>
        protected virtual SyDelete CreateDelete(Token delete, Token tkf, SqlName nm, SqlAsCorrelationName alias, SqlFromClause fr, SqlWhereClause wh, SqlUsing us)
        {
            return new SyDelete(ToAtom(delete, AST.Keyword.Delete), default(Option<TSqlTopClause>), ToAtom(tkf, AST.Keyword.From), ToReferencedName(nm), alias, default(Option<TSqlWithTableHintLimitedClause>), default(Option<SqlOutputClause>), fr, wh, default(Option<TSqlOptionClause>), us);
        }

        /// <summary>
        /// In SET TEMPORARY OPTION name = value, the equals token becomes the Equal operator atom
        /// rather than a punctuator.
        /// </summary>
        protected virtual SySetTemporaryOptionStatement CreateSetTemporaryOptionStatement(Token set, Token temporary, Token option, SqlName optionName, Token equals, SqlExpr optionValue)
        {
            return new SySetTemporaryOptionStatement(ToAtom(set, AST.Keyword.Set), ToAtom(temporary, AST.Keyword.Temporary), ToAtom(option, AST.Keyword.Option_), optionName, ToAtom(equals, AST.Operator.Equal), optionValue);
        }

        protected virtual SyCreateVariable CreateSyCreateVariable(Token create, Token variable, SqlName variableName, SqlDataType dataType, Token equals, SqlExpr defaultValue)
        {
            return new SyCreateVariable(ToAtom(create, AST.Keyword.Create), ToAtom(variable, Sybase.Sql.Ast.Keyword.Variable), variableName, dataType, ToAtom(equals, AST.Operator.Equal), defaultValue);
        }

        /// <summary>
        /// Several variable names may be dropped at once, kept with their commas via ToCommaSeq.
        /// </summary>
        protected virtual SyDropVariable CreateSyDropVariable(Token drop, Token variable, IList<SqlName> variableNames, IList<Token> commas)
        {
            return new SyDropVariable(ToAtom(drop, AST.Keyword.Drop), ToAtom(variable, Sybase.Sql.Ast.Keyword.Variable), ToCommaSeq(variableNames, commas));
        }

        protected virtual SyCommentOnForeignKey CreateCommentOnForeignKey(Token oForeign, Token oKey, SqlName objectName)
        {
            return new SyCommentOnForeignKey(ToAtom(oForeign, AST.Keyword.Foreign), ToAtom(oKey, AST.Keyword.Key), objectName);
        }



        #endregion

        #endregion






        /// <summary>
        /// Tries a labeled statement first, then an ordinary statement that Semicolon wraps into a
        /// SyStat. The first alternative that does not fail is returned, and null is returned when
        /// neither matches.
        /// </summary>
        protected override ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
        {
            CursorForFragment<Token> cursor = default;
            int offset = 0;
            // alternate LabeledStat
            if (s.MλAlloc(ref cursor))
            {
                // The root index is recorded before parsing so that Reset can return to this
                // position if the alternative fails.
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                SqlBaseLabeledStat labeledStat = this.LabeledStat(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(labeledStat)))
                {
                    // On success the sub-cursor's progress is synced, committed and pushed to the
                    // parent fragment before returning, so the caller continues after the consumed
                    // tokens.
                    cursor.c.Sync(); cursor.c.Commit();
                    cursor.c.SyncParent();
                    return labeledStat;
                }
                // Rollback discards the failed attempt, and the Reset below restores the recorded
                // offset so the next alternative starts at the same token.
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // alternate Statement followed by a semicolon
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                // The inherited Statement rule is called with the follow set, while LabeledStat
                // gets only the fragment.
                ISqlStatement sqlStatement = base.Statement(cursor.c.CreateFragment(), (follow));
                if (MatcherOps.MλIsFail(sqlStatement))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // The statement is committed before the semicolon is tried, and a fresh Save
                    // marks the point right after it. The Semicolon attempt therefore starts after
                    // the statement and receives the parsed statement to wrap.
                    cursor.c.Sync(); cursor.c.Commit();
                    cursor.c.Save();
                    SyStat syStat = Semicolon(cursor.c.CreateFragment(), sqlStatement);
                    if (!(MatcherOps.MλIsFail(syStat)))
                    {
                        cursor.c.Sync(); cursor.c.Commit();
                        cursor.c.SyncParent();
                        return syStat;
                    }
                    // If Semicolon fails, this attempt is rolled back. The method then resets to
                    // the offset taken before the statement and returns null.
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(offset);
            return null;
        }

        /// <summary>
        /// Tries the table options in a fixed order and returns the first that parses: AT location,
        /// IN dbspace, PARTITION BY, the inherited ON COMMIT rule, RLV, WITH options and LOCK. The
        /// order matters because the first success wins. If none matches, the inherited
        /// CreateTableOptions receives the original fragment and the enableRecovery flag, which the
        /// alternatives here never use.
        /// </summary>
        protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
        {
            CursorForFragment<Token> cursor = default;
            int offset = 0;
            // alternate AtLocation
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                SyAtLocation atLocation = this.AtLocation(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(atLocation))) { cursor.c.Sync(); cursor.c.Commit(); cursor.c.SyncParent(); return (atLocation); }
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // alternate InDbSpace
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                SyInDbSpace db = this.InDbSpace(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(db))) { cursor.c.Sync(); cursor.c.Commit(); cursor.c.SyncParent(); return (db); }
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // alternate PartitionBy
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                SyPartitionBy partitionBy = this.PartitionBy(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(partitionBy))) { cursor.c.Sync(); cursor.c.Commit(); cursor.c.SyncParent(); return (partitionBy); }
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // alternate OnCommit
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                // ON COMMIT is called explicitly through base, so any override of OnCommit in this
                // class would be bypassed for this alternative.
                SqlCreateTableOnCommit onCommit = base.OnCommit(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(onCommit))) { cursor.c.Sync(); cursor.c.Commit(); cursor.c.SyncParent(); return (onCommit); }
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // alternate RLV
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                SyRLV rLV = this.RLV(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(rLV))) { cursor.c.Sync(); cursor.c.Commit(); cursor.c.SyncParent(); return (rLV); }
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // alternate WithTableOption
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                SyWithTableOption withTableOption = this.WithTableOption(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(withTableOption))) { cursor.c.Sync(); cursor.c.Commit(); cursor.c.SyncParent(); return (withTableOption); }
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // alternate Lock
            if (s.MλAlloc(ref cursor))
            {
                offset = cursor.c.RootIndex;
                cursor.c.Save();
                SyLock syLock = this.Lock(cursor.c.CreateFragment());
                if (!(MatcherOps.MλIsFail(syLock))) { cursor.c.Sync(); cursor.c.Commit(); cursor.c.SyncParent(); return (syLock); }
                cursor.c.Rollback();
            }
            cursor.c.Reset(offset);
            // Fallback for input that none of the seven alternatives accepts; it receives s rather
            // than the cursor's fragment.
            return (base.CreateTableOptions(s, enableRecovery));
        }
    }
}
