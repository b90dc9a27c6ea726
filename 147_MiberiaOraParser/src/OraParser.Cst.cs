/*
 * Recognizes clauses from a token stream: LOB retention, deduplication and compression options,
 * and PL cursor parameter lists, declarations, definitions and return types. Each method allocates
 * a cursor over its fragment with MλAlloc and records the root index as start. It then matches
 * keyword tokens or calls other rule methods. A call to another rule is bracketed by Save, then
 * Rollback if the result tests as a fail, or Sync and Commit if it succeeds. A hit is reported
 * through MλMatched and each miss through MλFailed, and alternatives are tested in order against
 * the same current token. Success calls SyncParent and returns the node; every path that returns
 * null first resets the cursor to start.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;


namespace Miberia.Ora.Parser {

    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Accepts an optional AUTO, MAX or NONE keyword followed by an optional minimum clause,
        /// and succeeds when at least one of the two is present. For "AUTO" alone, keyword is AUTO
        /// and the minimum attempt is rolled back, so the node has a null minimum. For "MIN 10",
        /// the three keyword tests all fail on MIN, the cursor is restored and LobRetentionMin
        /// supplies the minimum. When neither part is found, the method returns null.
        /// </summary>
        protected virtual Sql.Ast.OraLobRetentionOption LobRetentionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token keyword = null;
            Slice<Token> slice = default;
            Sql.Ast.OraLobRetentionMin minimum = null;
            bool allocated = s.MλAlloc(ref cursor);
            bool found = false;
            // When allocation fails, tryOthers is already true, so the MAX and NONE tests below
            // still run.
            bool tryOthers = !allocated;
            if (allocated)
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    // AUTO comes from this parser's own Tokens, while MAX and NONE below come from
                    // the AnsiSql Tokens class.
                    found = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._AUTO, this, default);
                    if (!found)
                    {
                        this.MλFailed(cursor.c.Value);
                        tryOthers = true;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
                cursor.c.CreateSlice(0, ref slice);
                cursor.c.Rollback();
                cursor.c.Restore();
            }

            if (tryOthers)
            {
                // No MoveNext happens between alternatives, so MAX and then NONE are tested
                // against the same token that failed to match AUTO.
                found = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._MAX, this, default);
                if (!found)
                {
                    this.MλFailed(cursor.c.Value);
                    found = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NONE, this, default);
                    if (!found)
                        this.MλFailed(cursor.c.Value);
                }
            }

            // On a miss, Restore returns the cursor to the position saved before the keyword
            // token, so the minimum clause can start at that token instead.
            if (found)
            {
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
            }
            else
                cursor.c.Restore();

            int sliceStart = cursor.c.RootIndex + 1;
            cursor.c.Save();
            // Two saves are made here. On failure, the Rollback below discards one and Restore
            // returns to the other, so the minimum clause leaves the cursor where the keyword step
            // ended.
            cursor.c.Save();
            Sql.Ast.OraLobRetentionMin parsedMinimum = this.LobRetentionMin(cursor.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedMinimum))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                minimum = parsedMinimum;
            }

            cursor.c.CreateSlice(sliceStart, ref slice);
            // A node is returned if either part was found, so a keyword without a minimum, or a
            // minimum without a keyword, is valid.
            if (keyword is not null || minimum is not null)
            {
                cursor.c.SyncParent();
                return CreateLobRetentionOption(keyword, minimum);
            }

            // This path is reached only when both parts are absent. These two rollbacks, together
            // with the one in the failed-minimum branch, discard the saves made in this method
            // before the cursor returns to start.
            cursor.c.Rollback();
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Requires MIN followed directly by an integer constant. "MIN 30" yields a node holding
        /// both tokens. "MIN X" reports X through MλFailed and returns null. If the fragment ends
        /// right after MIN, no failure is reported and the result is still null.
        /// </summary>
        protected virtual Sql.Ast.OraLobRetentionMin LobRetentionMin(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token minToken = null;
            Token value = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._MIN, this, default))
                    {
                        this.MλMatched(cursor.c.Value);
                        minToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default))
                            {
                                this.MλMatched(cursor.c.Value);
                                value = cursor.c.Value;
                                // Both tokens are consumed with no intermediate saves, so on any
                                // miss a single Reset to start is enough to undo the partial
                                // match.
                                cursor.c.SyncParent();
                                return CreateLobRetentionMin(minToken, value);
                            }
                            else
                                this.MλFailed(cursor.c.Value);
                        }
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }

            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Matches exactly one token, either DEDUPLICATE or KEEP_DUPLICATES, and wraps it in a
        /// deduplication node.
        /// </summary>
        protected virtual Sql.Ast.OraLobDeduplicatedClause LobDuplicateClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token option = null;
            bool found = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // An empty fragment returns here before any Save, so no Rollback is needed on this
                // path.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }

                // This Save is discarded by the Rollback on the failure path at the end of the
                // method.
                cursor.c.Save();
                found = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEDUPLICATE, this, default);
                if (!found)
                    this.MλFailed(cursor.c.Value);
            }
            else
                cursor.c.Restore();

            // KEEP_DUPLICATES is tested only when DEDUPLICATE did not match, and it is tested
            // against the same current token.
            if (!found)
            {
                found = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._KEEP_DUPLICATES, this, default);
                if (!found)
                    this.MλFailed(cursor.c.Value);
            }

            if (found)
            {
                this.MλMatched(cursor.c.Value);
                option = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateLobDuplicatedClause(option);
            }

            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries two alternatives in order. The first is NOCOMPRESS alone. The second is COMPRESS
        /// followed by HIGH, MEDIUM or LOW, and its node is wrapped in CreateLobCompress. For
        /// "COMPRESS MEDIUM", NOCOMPRESS fails on COMPRESS and is reported. The cursor is reset and
        /// allocated again, COMPRESS matches, HIGH fails on MEDIUM, and MEDIUM matches. A bare
        /// COMPRESS with no level returns null.
        /// </summary>
        protected virtual Sql.Ast.OraLobCompressionClause LobCompressionClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token noCompress = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOCOMPRESS, this, default))
                    {
                        this.MλMatched(cursor.c.Value);
                        noCompress = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateLobCompressionClause(noCompress);
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }

            // Resetting here lets the second alternative reallocate the cursor from the same
            // fragment and start again at its first token.
            cursor.c.Reset(start);

            Token compress = null;
            Token level = null;
            bool levelFound = false;
            // The early returns in this block happen before any Save, so a Reset to start is the
            // only cleanup they need.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }

                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMPRESS, this, default)))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }

                this.MλMatched(cursor.c.Value);
                compress = cursor.c.Value;
                // A level token is required: if the fragment ends after COMPRESS, the whole clause
                // fails.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }

                // Saved before the level tests. The Rollback in the final failure path discards
                // this save.
                cursor.c.Save();
                levelFound = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HIGH, this, default);
                if (!levelFound)
                    this.MλFailed(cursor.c.Value);
            }
            else
                cursor.c.Restore();

            // MEDIUM and then LOW are tested against the token that failed HIGH, so the first of
            // the three that matches sets the level.
            if (!levelFound)
            {
                levelFound = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MEDIUM, this, default);
                if (!levelFound)
                {
                    this.MλFailed(cursor.c.Value);
                    levelFound = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LOW, this, default);
                    if (!levelFound)
                        this.MλFailed(cursor.c.Value);
                }
            }

            if (levelFound)
            {
                this.MλMatched(cursor.c.Value);
                level = cursor.c.Value;
                cursor.c.SyncParent();
                // Both alternatives return the same node type; here the COMPRESS and level tokens
                // are first combined through CreateLobCompress.
                return CreateLobCompressionClause(CreateLobCompress(compress, level));
            }

            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses a parenthesized list of one or more parameter declarations separated by commas.
        /// The parentheses, the declarations and the separator tokens are all kept in the node. A
        /// missing right parenthesis, an empty list or a failed declaration makes the whole rule
        /// return null.
        /// </summary>
        protected virtual Sql.Ast.OraPlCursorParameterSeq PlCursorParameterSeq(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token leftParen = null;
            IList<SqlParameterDeclaration> parameters = null;
            IList<Token> commas = null;
            Token rightParen = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
                    {
                        this.MλMatched(cursor.c.Value);
                        leftParen = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Seq is given minimum 1 and maximum int.MaxValue, with COMMA as the
                        // separator. It fills parameters and commas by reference, and its result
                        // is tested with the Nullable fail check.
                        if (FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlParameterDeclaration, OraParser>(this, in fragment, new BaseParser.SequenceElementParser<SqlParameterDeclaration, OraParser>((OraParser p, Fragment<Token> part) => p.ParameterDeclaration(in part)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref parameters, ref commas, false, 1, int.MaxValue)))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // The right parenthesis must be the next token after the sequence; any
                            // other token is reported and the rule fails.
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
                                {
                                    this.MλMatched(cursor.c.Value);
                                    rightParen = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreatePlCursorParameterSeq(leftParen, parameters, commas, rightParen);
                                }
                                else
                                    this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }

            // A failed sequence was already rolled back. This Reset returns the cursor to before
            // the left parenthesis.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses a cursor name with parameters, an optional RETURN clause, IS, and a subquery. The
        /// loop makes at most two passes. The first pass tries IS only if RETURN parsed. The second
        /// restores the position saved before RETURN, drops cursorReturn and tries IS there. For "c
        /// IS SELECT ...", RETURN fails on IS, the first pass is skipped and the second matches.
        /// Error recovery runs only once IS has matched.
        /// </summary>
        protected virtual Sql.Ast.OraPlCursorDefinition PlCursorDefinition(in Fragment<Token> s)
        {
            bool recoverable = false;
            bool required = false;
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Sql.Ast.OraPlCursorNameParameters nameParameters = null;
            Sql.Ast.OraPlCursorReturn cursorReturn = null;
            Token isToken = null;
            SqlSubQuery query = null;
            // nameFailed skips the whole IS loop, and attempt records whether the first pass may
            // try IS after a parsed RETURN clause.
            bool nameFailed = false;
            bool attempt = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                // recoverable is filled by the name rule and later decides whether error recovery
                // is tried.
                Sql.Ast.OraPlCursorNameParameters parsedName = this.PlCursorNameParameters(cursor.c.CreateFragment(), out recoverable);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                {
                    cursor.c.Rollback();
                    nameFailed = true;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    nameParameters = parsedName;
                    cursor.c.Save();
                    // Two saves are made here. A failed RETURN rolls one back, and the other
                    // remains for the Restore before the second pass.
                    cursor.c.Save();
                    Sql.Ast.OraPlCursorReturn parsedReturn = this.PlCursorReturn(cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedReturn))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursorReturn = parsedReturn;
                        attempt = true;
                    }
                }
            }

            if (!nameFailed)
            {
                bool retried = false;
                while (true)
                {
                    // On the first pass, attempt is true only if a RETURN clause parsed. On the
                    // second pass it is forced true.
                    if (attempt && cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IS, this, default))
                        {
                            this.MλMatched(cursor.c.Value);
                            isToken = cursor.c.Value;
                            // Setting required as soon as IS matches means a failed subquery after
                            // IS still qualifies for recovery.
                            required = true;
                            cursor.c.Save();
                            SqlSubQuery parsedQuery = this.SubQuery(cursor.c.CreateFragment());
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedQuery))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                query = parsedQuery;
                                cursor.c.SyncParent();
                                return CreateOraPlCursorDefinition(nameParameters, cursorReturn, isToken, query);
                            }
                        }
                        else
                            this.MλFailed(cursor.c.Value);
                    }

                    // The second pass ends the loop whether or not IS matched there, so the loop
                    // never makes more than two passes.
                    if (retried)
                        break;
                    retried = true;
                    // Restore goes back to the position before RETURN. Clearing cursorReturn keeps
                    // a clause parsed on the first pass out of the node built on the second.
                    cursor.c.Restore();
                    cursorReturn = null;
                    attempt = true;
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(start);
            // Recovery needs both conditions: the name rule reported it as possible, and IS was
            // matched. TryRecover reparses the original fragment using PlCursorRecovery and the
            // definition's Factory.
            if (recoverable)
            {
                if (required)
                {
                    Sql.Ast.OraPlCursorDefinition recovered = TryRecover<Sql.Ast.OraPlCursorDefinition>(in s, PlCursorRecovery, Sql.Ast.OraPlCursorDefinition.Factory);
                    if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
                        return recovered;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses a cursor name with parameters followed by a RETURN clause that must be present.
        /// No IS or query is accepted. When the name rule reports recoverable, recovery is tried on
        /// any failure, because this rule sets no IS condition.
        /// </summary>
        protected virtual Sql.Ast.OraPlCursorDeclaration PlCursorDeclaration(in Fragment<Token> s)
        {
            bool recoverable = false;
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Sql.Ast.OraPlCursorNameParameters nameParameters = null;
            Sql.Ast.OraPlCursorReturn cursorReturn = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                // Unlike PlCursorDefinition, a failed name needs no separate flag here, because
                // the method simply falls through to the Reset below.
                Sql.Ast.OraPlCursorNameParameters parsedName = this.PlCursorNameParameters(cursor.c.CreateFragment(), out recoverable);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    nameParameters = parsedName;
                    cursor.c.Save();
                    Sql.Ast.OraPlCursorReturn parsedReturn = this.PlCursorReturn(cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedReturn))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursorReturn = parsedReturn;
                        cursor.c.SyncParent();
                        // Both parts must succeed; a name without a RETURN clause rolls back the
                        // return attempt and returns null, unless recovery succeeds.
                        return CreatePlCursorDeclaration(nameParameters, cursorReturn);
                    }
                }
            }

            cursor.c.Reset(start);
            // Recovery uses the same PlCursorRecovery as the definition rule, but it is paired
            // with the declaration's own Factory.
            if (recoverable)
            {
                Sql.Ast.OraPlCursorDeclaration recovered = TryRecover<Sql.Ast.OraPlCursorDeclaration>(in s, PlCursorRecovery, Sql.Ast.OraPlCursorDeclaration.Factory);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
                    return recovered;
            }

            return null;
        }

        /// <summary>
        /// Matches RETURN followed by a return type from CursorReturnType. The node keeps the
        /// RETURN token and the parsed type.
        /// </summary>
        protected virtual Sql.Ast.OraPlCursorReturn PlCursorReturn(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token returnToken = null;
            SqlTypeAttribute returnType = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RETURN, this, default))
                    {
                        this.MλMatched(cursor.c.Value);
                        returnToken = cursor.c.Value;
                        cursor.c.Save();
                        // A failed type is rolled back, and the Reset below then also undoes the
                        // consumed RETURN token.
                        SqlTypeAttribute parsedType = this.CursorReturnType(cursor.c.CreateFragment());
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            returnType = parsedType;
                            cursor.c.SyncParent();
                            return CreatePlCursorReturn(returnToken, returnType);
                        }
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }

            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Tries two return-type forms in order. The first is a type attribute access, returned as
        /// it is. The second is a plain name, wrapped by CreateNameReturnType. Because attribute
        /// access is tried first, the name form is used only when that attempt fails.
        /// </summary>
        protected virtual SqlTypeAttribute CursorReturnType(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Sql.Ast.OraPlTypeAttributeAccess attributeAccess = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Sql.Ast.OraPlTypeAttributeAccess parsedAccess = this.PlTypeAttributeAccess(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedAccess))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    attributeAccess = parsedAccess;
                    cursor.c.SyncParent();
                    // The attribute-access node is returned directly with no Create call, as it is
                    // itself a SqlTypeAttribute.
                    return attributeAccess;
                }
            }

            // The cursor is reset and reallocated from the same fragment, so the name alternative
            // starts at the first token again.
            cursor.c.Reset(start);

            SqlName name = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                SqlName parsedName = this.Name(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;
                    cursor.c.SyncParent();
                    // When both forms fail, the Reset below leaves the cursor at start and null is
                    // returned.
                    return CreateNameReturnType(name);
                }
            }

            cursor.c.Reset(start);
            return null;
        }
    }
}
