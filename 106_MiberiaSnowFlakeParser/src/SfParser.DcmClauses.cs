/*
 * Parses one Dcm clause from a token fragment by ordered backtracking. DcmClause tries seventeen
 * clause parsers in a fixed order and returns the first result that MλIsFail does not flag; if
 * none succeeds it returns null. Each attempt, and each helper shown, allocates a cursor over its
 * source fragment and records its RootIndex. A nested fragment is opened only after Save, so a
 * failed sub-parse can Rollback, and the cursor can Reset before the next choice. The helpers
 * match leading keywords such as FROM, ON TABLE, ALLOWED_VALUES, or one of WITH, STARTED and
 * SUSPENDED, hand the rest to the shared Expression, Name, ReturnsClause or LanguageClause
 * parsers, and pass the pieces to Create* factories.
 */
#pragma warning disable
namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Tries each Dcm alternative against the same starting position and returns the first node
        /// that parses. The alternatives run in a fixed order, so when two could match the same
        /// tokens, the earlier block wins. Every attempt follows one pattern: allocate the cursor,
        /// save it, open a fragment, call the sub-parser, then either roll back or finish the
        /// success sequence and return. A Reset to the recorded root separates each attempt from
        /// the next.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfDcmClause DcmClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> source)
        {
            // MλAlloc takes this by ref, and whenever it returns true the attempt continues
            // through cursor.c.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Holds the RootIndex from the latest MλAlloc that returned true, and every Reset
            // below is given this value. When an MλAlloc returns false, its Reset reuses the index
            // from the previous attempt, or 0 if no attempt has allocated yet.
            int rootIndex = 0;
            // All seventeen attempts share this variable, and each assigns it a fresh
            // CreateFragment result before calling its sub-parser.
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

            // The FROM alternative comes first. It only succeeds when the first token is FROM, so
            // it cannot claim a clause that begins with any other keyword.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Save precedes CreateFragment so that the Rollback in the failure branch has this
                // point to return to.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmFromClause fromClause = this.DcmFromClause(fragment);
                // MλIsFail decides whether the sub-parser produced a usable node; every helper
                // shown in this file returns null when it does not match.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmFromClause>(fromClause))
                {
                    // This undoes what the failed sub-parse consumed. Control then falls through
                    // to Reset and the next alternative rather than returning.
                    cursor.c.Rollback();
                }
                else
                {
                    // The success path runs Sync, Commit and SyncParent in that order, the same
                    // order every successful sub-parse in this file uses. It then returns at once,
                    // so no later alternative is tried.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return fromClause;
                }
            }
            // Each attempt starts again from the recorded root token, whether the previous attempt
            // failed inside its sub-parser or MλAlloc returned false.
            cursor.c.Reset(rootIndex);

            // The second alternative needs ON and then TABLE, so it does not compete with the FROM
            // alternative for the same first token.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmOnTable onTable = this.DcmOnTable(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmOnTable>(onTable))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return onTable;
                }
            }
            cursor.c.Reset(rootIndex);

            // This alternative consumes no keyword of its own. It succeeds exactly when
            // ReturnsClause accepts the tokens, so any change to ReturnsClause changes what this
            // alternative matches.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmReturns returns = this.DcmReturns(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmReturns>(returns))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return returns;
                }
            }
            cursor.c.Reset(rootIndex);

            // This alternative delegates entirely to LanguageClause, as the returns alternative
            // does with ReturnsClause.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmLanguage language = this.DcmLanguage(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmLanguage>(language))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return language;
                }
            }
            cursor.c.Reset(rootIndex);

            // The one-token word alternative succeeds on WITH, STARTED or SUSPENDED alone. A
            // clause starting with one of those words therefore ends here unless an earlier
            // alternative already succeeded, and the later alternatives are never reached for such
            // a token.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmWord word = this.DcmWord(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmWord>(word))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return word;
                }
            }
            cursor.c.Reset(rootIndex);

            // ALLOWED_VALUES must come first, followed by an expression.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmAllowedValues allowedValues = this.DcmAllowedValues(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmAllowedValues>(allowedValues))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return allowedValues;
                }
            }
            cursor.c.Reset(rootIndex);

            // If task defaults fail, the cursor is Reset before the semantic alternatives are
            // tried.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmTaskDefaults taskDefaults = this.DcmTaskDefaults(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmTaskDefaults>(taskDefaults))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return taskDefaults;
                }
            }
            cursor.c.Reset(rootIndex);

            // The four semantic alternatives run in a fixed order: tables, relationships,
            // dimensions, metrics. The first that succeeds returns.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmSemanticTables semanticTables = this.DcmSemanticTables(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticTables>(semanticTables))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return semanticTables;
                }
            }
            cursor.c.Reset(rootIndex);

            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmSemanticRelationships semanticRelationships = this.DcmSemanticRelationships(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticRelationships>(semanticRelationships))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return semanticRelationships;
                }
            }
            cursor.c.Reset(rootIndex);

            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimensions semanticDimensions = this.DcmSemanticDimensions(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimensions>(semanticDimensions))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return semanticDimensions;
                }
            }
            cursor.c.Reset(rootIndex);

            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetrics semanticMetrics = this.DcmSemanticMetrics(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetrics>(semanticMetrics))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return semanticMetrics;
                }
            }
            cursor.c.Reset(rootIndex);

            // The After alternative is tried only after all four semantic alternatives have
            // failed.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmAfter after = this.DcmAfter(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmAfter>(after))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return after;
                }
            }
            cursor.c.Reset(rootIndex);

            // The IfAction alternative comes before the three As alternatives.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmIfAction ifAction = this.DcmIfAction(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmIfAction>(ifAction))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return ifAction;
                }
            }
            cursor.c.Reset(rootIndex);

            // The As alternatives are tried in the order copy, query, routine, and the first that
            // succeeds ends the search.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmAsCopy asCopy = this.DcmAsCopy(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmAsCopy>(asCopy))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return asCopy;
                }
            }
            cursor.c.Reset(rootIndex);

            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmAsQuery asQuery = this.DcmAsQuery(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmAsQuery>(asQuery))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return asQuery;
                }
            }
            cursor.c.Reset(rootIndex);

            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmAsRoutine asRoutine = this.DcmAsRoutine(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmAsRoutine>(asRoutine))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return asRoutine;
                }
            }
            cursor.c.Reset(rootIndex);

            // Assignment is the last alternative, reached only when all sixteen earlier ones have
            // failed.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfDcmAssignment assignment = this.DcmAssignment(fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfDcmAssignment>(assignment))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return assignment;
                }
            }
            cursor.c.Reset(rootIndex);

            // No alternative matched. The cursor has already been Reset to the root, so the caller
            // receives null.
            return null;
        }

        /// <summary>
        /// Matches the FROM token followed by an expression. For the tokens FROM x, FROM is matched
        /// and kept, Expression parses x from a fragment opened just after FROM, and
        /// CreateDcmFromClause builds the node from both. If either part is missing, the cursor is
        /// Reset and the method returns null.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfDcmFromClause DcmFromClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> source)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            // If MλAlloc returns false, both branches are skipped and the method goes straight to
            // Reset and null.
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // A false result means the fragment has no token left, so the method ends with
                // Reset and null.
                if (cursor.c.MoveNext())
                {
                    // A null token counts as a mismatch without calling MλMatch.
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!matched)
                    {
                        // The rejected token, which may be null, is reported to MλFailed, and
                        // control falls out to the Reset at the end.
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        // The FROM token is stored while cursor.c.Value still refers to it,
                        // because the factory call after the expression parse needs it.
                        Zenletia.Parsers.Coco.Token fromToken = cursor.c.Value;
                        // Save marks the position just after FROM, and the Rollback on a failed
                        // expression returns there.
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // Expression receives the fragment by ref.
                        Miberia.AnsiSql.AST.SqlExpr expression = this.Expression(ref fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(expression))
                        {
                            // Rollback returns the cursor to the point after FROM, but the method
                            // still ends at Reset, so the FROM token is given up as well.
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // The node is built from the kept FROM token and the parsed
                            // expression.
                            return this.CreateDcmFromClause(fromToken, expression);
                        }
                    }
                }
            }
            // Every failure path reaches this Reset, so a failed FROM clause consumes nothing from
            // the caller's position.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches ON, then TABLE, then a name. For example, ON TABLE t1 results in
        /// CreateDcmOnTable(onToken, tableToken, the name t1). If any of the three is missing, the
        /// method returns null after Reset, so a lone ON, or ON followed by another word, consumes
        /// nothing.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfDcmOnTable DcmOnTable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> source)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // As in the other keyword tests, a null token is treated as a mismatch.
                    bool onMatched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!onMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        // The ON token is stored before the cursor advances, because the factory
                        // needs it along with TABLE.
                        Zenletia.Parsers.Coco.Token onToken = cursor.c.Value;
                        // A second token must exist; if it does not, control falls to Reset and
                        // null.
                        if (cursor.c.MoveNext())
                        {
                            // After ON, only TABLE is accepted at this position.
                            bool tableMatched = cursor.c.Value != null
                                && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!tableMatched)
                            {
                                // A token other than TABLE after ON is reported as failed, and the
                                // method gives up the whole clause.
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                Zenletia.Parsers.Coco.Token tableToken = cursor.c.Value;
                                // Save is placed after both keywords, so the Rollback after a
                                // failed name returns to just past TABLE.
                                cursor.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                // Name receives the fragment by ref and parses the table name that
                                // follows TABLE.
                                Miberia.AnsiSql.AST.SqlName tableName = this.Name(ref fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(tableName))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    // Both keyword tokens and the name go to the factory, in
                                    // source order.
                                    return this.CreateDcmOnTable(onToken, tableToken, tableName);
                                }
                            }
                        }
                    }
                }
            }
            // Every failure path leads here.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Consumes no keyword itself. The whole clause is delegated to ReturnsClause and its
        /// result is wrapped by CreateDcmReturns, so this method accepts exactly what ReturnsClause
        /// accepts.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfDcmReturns DcmReturns(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> source)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Save comes right after allocation because nothing is consumed before the
                // sub-parser runs.
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlReturnsClause returnsClause = this.ReturnsClause(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlReturnsClause>(returnsClause))
                {
                    // A failed ReturnsClause is rolled back, and the method then Resets and
                    // returns null.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // The ReturnsClause node is wrapped as it is, with no extra tokens.
                    return this.CreateDcmReturns(returnsClause);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Has the same shape as DcmReturns, but delegates to LanguageClause and wraps its result
        /// with CreateDcmLanguage.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfDcmLanguage DcmLanguage(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> source)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Nothing is consumed before LanguageClause runs, so Save comes straight after
                // allocation.
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlLanguageClause languageClause = this.LanguageClause(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlLanguageClause>(languageClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // The LanguageClause node is wrapped on its own, with no keyword tokens from
                    // this method.
                    return this.CreateDcmLanguage(languageClause);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Accepts exactly one token, either WITH, STARTED or SUSPENDED, tested in that order, and
        /// builds the node from that token alone. For a STARTED token: the WITH test fails and
        /// MλFailed is called, the STARTED test matches and MλMatched is called, and CreateDcmWord
        /// receives the STARTED token. A token that matches none of the three gets three MλFailed
        /// calls before Rollback.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfDcmWord DcmWord(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> source)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Unlike the other helpers, Save here comes after MoveNext and before the
                    // keyword tests, and the Rollback near the end pairs with it.
                    cursor.c.Save();
                    // WITH comes from the shared ANSI token set, while STARTED and SUSPENDED come
                    // from the SnowFlake token set.
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (matched)
                    {
                        this.MλMatched(cursor.c.Value);
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                        // There is no MoveNext between the tests, so all three compare the same
                        // cursor.c.Value.
                        matched = cursor.c.Value != null
                            && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.SnowFlake.Parser.Tokens._STARTED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                        if (matched)
                        {
                            this.MλMatched(cursor.c.Value);
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                            // SUSPENDED is the last choice, and if it fails, matched stays false.
                            matched = cursor.c.Value != null
                                && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.SnowFlake.Parser.Tokens._SUSPENDED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (matched)
                            {
                                this.MλMatched(cursor.c.Value);
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    // matched holds the result of the last test that ran, which is true only if
                    // one of the three words matched.
                    if (matched)
                    {
                        // Captured before SyncParent, while the cursor still holds the matched
                        // word.
                        Zenletia.Parsers.Coco.Token wordToken = cursor.c.Value;
                        // No sub-fragment was opened in this method, and the success path runs
                        // SyncParent alone before returning.
                        cursor.c.SyncParent();
                        return this.CreateDcmWord(wordToken);
                    }
                    // If no word matched, Rollback pairs with the Save above, and then Reset
                    // restores the root.
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Has the same shape as DcmFromClause, but with the SnowFlake ALLOWED_VALUES token in
        /// place of FROM. If the expression fails, the keyword is given up through Rollback and
        /// Reset.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfDcmAllowedValues DcmAllowedValues(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> source)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (source.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // With no token available, the method returns null after Reset.
                if (cursor.c.MoveNext())
                {
                    // The keyword comes from the SnowFlake token set rather than the shared ANSI
                    // one.
                    bool matched = cursor.c.Value != null
                        && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.SnowFlake.Parser.Tokens._ALLOWED_VALUES, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        // The keyword token is stored for the factory before the expression
                        // fragment is opened.
                        Zenletia.Parsers.Coco.Token allowedValuesToken = cursor.c.Value;
                        // Save marks the position after ALLOWED_VALUES, so a failed expression
                        // rolls back only to that point before the final Reset.
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // Expression takes the fragment by ref.
                        Miberia.AnsiSql.AST.SqlExpr expression = this.Expression(ref fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(expression))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // The node combines the keyword token with the parsed expression.
                            return this.CreateDcmAllowedValues(allowedValuesToken, expression);
                        }
                    }
                }
            }
            // A missing token, a wrong keyword and a failed expression all end here with a Reset
            // to the root index.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
