/*
 * Parses a set of Transact-SQL grammar rules over a token fragment: DROP ROUTE, DROP ASSEMBLY and
 * DROP SYNONYM after an already-read DROP token, an index-on-object clause, WITH NO DEPENDENTS, a
 * fetch target, ROLLBACK options and SAVE TRANSACTION. Most rules take a cursor from their
 * fragment, note its root index, and either consume tokens and return a node from a Create
 * factory, or reset to that index and return null. A sub-rule runs on a fragment made from the
 * current cursor inside a Save. Sync and Commit follow its success, Rollback its failure, and
 * every non-null return is preceded by SyncParent. Optional parts push a second Save that Restore
 * returns to.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using System;
using System.Collections.Generic;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches ROUTE followed by a simple name. Any mismatch resets the cursor to the root
        /// index and yields null, so the caller can try another DROP form.
        /// </summary>
        protected TSqlDropRoute DropRoute(Token drop, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int num = 0;
            if (s.MλAlloc(ref c))
            {
                num = c.c.RootIndex;
                // ROUTE is not a token kind of its own: it arrives as an identifier token, and
                // IsIdentWord checks its text against the route keyword.
                if (c.c.MoveNext() && c.c.Value.kind == Miberia.AnsiSql.Parser.Tokens._IDENT && IsIdentWord(c.c.Value, Miberia.Transact.Sql.Ast.Keyword.Route))
                {
                    Token keyword = c.c.Value;
                    c.c.Save();
                    var rule_c = c.c.CreateFragment();
                    SqlName sqlName = SimpleName(in rule_c);
                    if (sqlName.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateDropRoute(drop, keyword, sqlName);
                    }
                }
            }
            // Reached when no cursor was allocated, the token after DROP is not ROUTE, or the name
            // failed. With no cursor, num stays 0.
            c.c.Reset(num);
            return null;
        }

        /// <summary>
        /// Grammar traced by the code: ASSEMBLY, then optional IF EXISTS, then one or more
        /// comma-separated names, then optional WITH NO DEPENDENTS. If IF EXISTS matches but no
        /// name list follows, one retry parses the names again with ifExists cleared.
        /// </summary>
        protected TSqlDropAssembly DropAssembly(Token drop, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool retried = false;
            bool parseNames;
            Token assemblyKeyword = null;
            SqlIfNotExists ifExists = null;
            IList<SqlName> list = null;
            IList<Token> list2 = null;
            TSqlWithNoDependents withNoDependents = null;
            // Without a cursor the method does not return null. It builds a node whose parts are
            // all still null.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateDropAssembly(drop, assemblyKeyword, ifExists, list, list2, withNoDependents);
            }
            int num2 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(num2);
                return null;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ASSEMBLY, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                c.c.Reset(num2);
                return null;
            }
            MλMatched(c.c.Value);
            assemblyKeyword = c.c.Value;
            // Two marks are pushed. The inner one is closed by the Rollback or Commit of the IF
            // EXISTS attempt. The outer one is what Restore goes back to when the loop retries.
            c.c.Save();
            c.c.Save();
            var rule_c = c.c.CreateFragment();
            SqlIfNotExists sqlIfNotExists = IfNotExists(in rule_c);
            if (sqlIfNotExists.MλIsFail())
            {
                c.c.Rollback();
                parseNames = false;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ifExists = sqlIfNotExists;
                parseNames = true;
            }
            // At most two passes. The first runs only if IF EXISTS parsed. The second always runs
            // after a Restore. If the second pass fails too, the retried flag ends the loop with
            // null.
            while (true)
            {
                if (parseNames)
                {
                    c.c.Save();
                    rule_c = c.c.CreateFragment();
                    // Seq reads AtNameOrName elements separated by the comma token, at least 1 and
                    // up to int.MaxValue. It fills list with the names and list2 with tokens that
                    // are passed on to CreateDropAssembly. For example, "ASSEMBLY a, b" gives two
                    // names.
                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlName, TSqlParser>(this, ref rule_c, new BaseParser.SequenceElementParser<SqlName, TSqlParser>((parser, fragment) => parser.AtNameOrName(in fragment)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref list, ref list2, false, 1, int.MaxValue)))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // WITH NO DEPENDENTS is optional. On failure, Rollback closes the attempt
                        // and Restore returns to the extra mark pushed here, so the statement
                        // still succeeds without it.
                        c.c.Save();
                        c.c.Save();
                        rule_c = c.c.CreateFragment();
                        TSqlWithNoDependents tSqlWithNoDependents = WithNoDependents(in rule_c);
                        if (tSqlWithNoDependents.MλIsFail())
                        {
                            c.c.Rollback();
                            c.c.Restore();
                            withNoDependents = null;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            withNoDependents = tSqlWithNoDependents;
                        }
                        c.c.SyncParent();
                        return CreateDropAssembly(drop, assemblyKeyword, ifExists, list, list2, withNoDependents);
                    }
                    c.c.Rollback();
                }
                if (retried)
                {
                    c.c.Rollback();
                    c.c.Reset(num2);
                    return null;
                }
                retried = true;
                // Goes back to the outer mark saved right after ASSEMBLY, so names are parsed
                // again from that point. For example, "ASSEMBLY IF EXISTS" with nothing after it
                // fails both passes.
                c.c.Restore();
                ifExists = null;
                parseNames = true;
            }
        }

        /// <summary>
        /// Same two-pass shape as DropAssembly, but it takes a single name and has no trailing
        /// clause: SYNONYM, optional IF EXISTS, then AtNameOrName.
        /// </summary>
        protected override SqlDropSynonym DropSynonym(Token drop, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            bool retried = false;
            bool parseName = false;
            int num2 = 0;
            Token synonymKeyword = null;
            SqlIfNotExists ifExists = null;
            // If no cursor is allocated, this block is skipped with parseName false. The loop's
            // retry then still runs Restore and a name attempt on the default cursor before
            // failing.
            if (s.MλAlloc(ref c))
            {
                num2 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(num2);
                    return null;
                }
                if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SYNONYM, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(num2);
                    return null;
                }
                MλMatched(c.c.Value);
                synonymKeyword = c.c.Value;
                // The outer mark is the Restore target for the retry, and the inner one is
                // consumed by the IF EXISTS attempt.
                c.c.Save();
                c.c.Save();
                var rule_c = c.c.CreateFragment();
                SqlIfNotExists sqlIfNotExists = IfNotExists(in rule_c);
                if (sqlIfNotExists.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    ifExists = sqlIfNotExists;
                    parseName = true;
                }
            }
            while (true)
            {
                // On the first pass, parseName is true only when IF EXISTS was parsed. For
                // example, for "SYNONYM s" the first pass is skipped and the retry parses s with
                // ifExists null.
                if (parseName)
                {
                    c.c.Save();
                    var rule_c = c.c.CreateFragment();
                    SqlName sqlName = AtNameOrName(in rule_c);
                    if (!sqlName.MλIsFail())
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateDropSynonym(drop, synonymKeyword, ifExists, sqlName);
                    }
                    c.c.Rollback();
                }
                if (retried)
                {
                    c.c.Rollback();
                    c.c.Reset(num2);
                    return null;
                }
                retried = true;
                // The retry discards any parsed IF EXISTS and reads the name from just after the
                // SYNONYM keyword.
                c.c.Restore();
                ifExists = null;
                parseName = true;
            }
        }

        /// <summary>
        /// A required name comes first. It is followed by an optional ON keyword, an optional
        /// second name and an optional WITH index option. Only the first name can make this rule
        /// fail.
        /// </summary>
        protected override SqlIndexOnObject IndexOnObject(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            SqlName indexedObject = null;
            Token keyword = null;
            SqlName on = null;
            TSqlWithIndexOption withOptions = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateIndexOnObject(indexedObject, keyword, on, withOptions);
            }
            int num2 = c.c.RootIndex;
            c.c.Save();
            var rule_c = c.c.CreateFragment();
            SqlName sqlName = AtNameOrName(in rule_c);
            if (sqlName.MλIsFail())
            {
                c.c.Rollback();
                c.c.Reset(num2);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            indexedObject = sqlName;
            // The mark taken here lets a token that is not ON be put back by Restore. When
            // MoveNext fails, no Restore is made on this path.
            c.c.Save();
            if (c.c.MoveNext())
            {
                if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    c.c.Restore();
                }
                else
                {
                    MλMatched(c.c.Value);
                    keyword = c.c.Value;
                }
            }
            // The second name is tried whether or not ON matched. When it fails, Rollback and
            // Restore leave the cursor where it was before the attempt, and on stays null.
            c.c.Save();
            c.c.Save();
            rule_c = c.c.CreateFragment();
            SqlName sqlName2 = AtNameOrName(in rule_c);
            if (sqlName2.MλIsFail())
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                on = sqlName2;
            }
            // The WITH option uses the same optional pattern, so a missing option leaves
            // withOptions null and the node is still built.
            c.c.Save();
            c.c.Save();
            rule_c = c.c.CreateFragment();
            TSqlWithIndexOption tSqlWithIndexOption = WithIndexOption(in rule_c);
            if (tSqlWithIndexOption.MλIsFail())
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                withOptions = tSqlWithIndexOption;
            }
            c.c.SyncParent();
            return CreateIndexOnObject(indexedObject, keyword, on, withOptions);
        }

        /// <summary>
        /// Requires exactly three keywords in order: WITH, NO, DEPENDENTS. Each mismatch is
        /// reported through MλFailed and falls through to the reset and null result. No partial
        /// node is produced.
        /// </summary>
        protected TSqlWithNoDependents WithNoDependents(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int num = 0;
            if (s.MλAlloc(ref c))
            {
                num = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        Token withKeyword = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                Token noKeyword = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._DEPENDENTS, this, default(RObjectType)))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        Token dependentsKeyword = c.c.Value;
                                        // Only after all three keywords match is the parent synced
                                        // and the node created from the three tokens.
                                        c.c.SyncParent();
                                        return CreateWithNoDependents(withKeyword, noKeyword, dependentsKeyword);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(num);
            return null;
        }

        /// <summary>
        /// A fetch target here is just a name parsed by AtNameOrName and wrapped by
        /// CreateFetchName. On failure the cursor is reset and null is returned.
        /// </summary>
        protected override SqlFetchTarget FetchTarget(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int num = 0;
            if (s.MλAlloc(ref c))
            {
                num = c.c.RootIndex;
                c.c.Save();
                var rule_c = c.c.CreateFragment();
                SqlName sqlName = AtNameOrName(in rule_c);
                if (sqlName.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateFetchName(sqlName);
                }
            }
            c.c.Reset(num);
            return null;
        }

        /// <summary>
        /// Reads an optional WORK, TRANSACTION or TRAN keyword, then zero or more rollback options.
        /// The rule never returns null: with no keyword and no options it still builds a node with
        /// a null keyword and list.
        /// </summary>
        protected override ISqlTcl Rollback(Token init, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Token keyword = null;
            IList<ISqlRollbackOption> list = null;
            bool hasKeyword = false;
            bool tryAlternatives;
            if (s.MλAlloc(ref c))
            {
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                    tryAlternatives = false;
                }
                else if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WORK, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    tryAlternatives = true;
                }
                else
                {
                    MλMatched(c.c.Value);
                    hasKeyword = true;
                    tryAlternatives = false;
                }
            }
            else
            {
                c.c.Restore();
                // With no cursor, the keyword alternatives are still tested on the default
                // cursor's value.
                tryAlternatives = true;
            }
            if (tryAlternatives)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRANSACTION, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    hasKeyword = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRAN, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        hasKeyword = true;
                    }
                    else
                    {
                        // None of the three keywords matched. Restore puts the read token back so
                        // the options loop starts from it.
                        MλFailed(c.c.Value);
                        c.c.Restore();
                    }
                }
            }
            if (hasKeyword)
            {
                // The keyword is taken from the current token after the match. For example,
                // "ROLLBACK TRAN t1" gives keyword TRAN.
                keyword = c.c.Value;
            }
            // num3 tracks the list count after the last added option. SetLength then trims the
            // list to that count once the loop ends.
            int num3 = list?.Count ?? 0;
            // Options are parsed until one fails. Each success is committed and appended through
            // AddBinding. For example, in "TRAN t1", one option t1 is added, and the next attempt
            // fails and is rolled back.
            while (true)
            {
                c.c.Save();
                var rule_c = c.c.CreateFragment();
                ISqlRollbackOption sqlRollbackOption = RollbackOption(in rule_c);
                if (sqlRollbackOption.MλIsFail())
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlRollbackOption, ISqlRollbackOption>(ref list, sqlRollbackOption);
                num3 = list?.Count ?? 0;
            }
            Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlRollbackOption>(list, num3);
            c.c.SyncParent();
            return CreateRollback(init, keyword, list);
        }

        /// <summary>
        /// A rollback option is a name wrapped by CreateRollbackName. If the wrapper reports
        /// failure, the cursor is reset to the root index and null is returned, even though the
        /// name itself parsed.
        /// </summary>
        protected override ISqlRollbackOption RollbackOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int num = 0;
            if (s.MλAlloc(ref c))
            {
                num = c.c.RootIndex;
                c.c.Save();
                var rule_c = c.c.CreateFragment();
                SqlName sqlName = AtNameOrName(in rule_c);
                if (sqlName.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    TSqlRollbackName tSqlRollbackName = CreateRollbackName(sqlName);
                    if (!tSqlRollbackName.MλIsFail())
                    {
                        c.c.SyncParent();
                        return tSqlRollbackName;
                    }
                }
            }
            c.c.Reset(num);
            return null;
        }

        /// <summary>
        /// Requires SAVE, then TRANSACTION or TRAN, then a name. SAVE alone, or SAVE followed by
        /// something else, yields null after resetting to the root index.
        /// </summary>
        protected TSqlSaveTransaction SaveTransaction(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            bool triedTran = false;
            bool matchedTransaction;
            int num2 = 0;
            Token saveKeyword = null;
            Token transactionKeyword = null;
            if (s.MλAlloc(ref c))
            {
                num2 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(num2);
                    return null;
                }
                if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SAVE, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(num2);
                    return null;
                }
                MλMatched(c.c.Value);
                saveKeyword = c.c.Value;
                // MoveNext here puts the token after SAVE into Value, and both the TRANSACTION
                // test and the later TRAN test read that token.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(num2);
                    return null;
                }
                // This mark is what Restore returns to when a keyword matched but no name
                // followed.
                c.c.Save();
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRANSACTION, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matchedTransaction = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                    matchedTransaction = false;
                }
            }
            else
            {
                c.c.Restore();
                matchedTransaction = false;
            }
            // At most two attempts: TRANSACTION first and, if that is not the keyword, TRAN on the
            // same token. For example, "SAVE TRAN sp1" fails the first test, matches TRAN on the
            // loop's first pass and continues to parse sp1.
            while (true)
            {
                if (matchedTransaction)
                {
                    // The matched keyword token is still the current value here, so it is captured
                    // before the name parse moves the cursor.
                    transactionKeyword = c.c.Value;
                    c.c.Save();
                    var rule_c = c.c.CreateFragment();
                    SqlName sqlName = AtNameOrName(in rule_c);
                    if (!sqlName.MλIsFail())
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateSaveTransaction(saveKeyword, transactionKeyword, sqlName);
                    }
                    c.c.Rollback();
                    c.c.Restore();
                }
                // triedTran lets the TRAN alternative be tried once. After that, or when TRAN does
                // not match, the rule rolls back and fails.
                if (!triedTran)
                {
                    triedTran = true;
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRAN, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        matchedTransaction = true;
                        continue;
                    }
                    MλFailed(c.c.Value);
                }
                c.c.Rollback();
                c.c.Reset(num2);
                return null;
            }
        }
    }
}
