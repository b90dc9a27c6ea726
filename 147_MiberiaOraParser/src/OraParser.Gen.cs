/*
 * Extends the ANSI SQL parser with hand-ordered grammar rules for table-definition syntax:
 * parenthesised column-name lists whose entries may carry constraint sequences, runs of physical
 * and table properties, default collation, the two ON COMMIT clause forms, COLLATE, and extra
 * table-element alternatives. Every rule takes a token Fragment, calls MλAlloc on it, records
 * rootIndex, and then either matches single tokens or calls a sub-rule on a fragment created at
 * the current position. Each sub-rule call is bracketed by Save, then Rollback when MλIsFail
 * reports failure, or Sync followed by Commit when it succeeds. A successful rule calls SyncParent
 * before building its node. On any mismatch a rule falls through to Reset(rootIndex) and returns
 * default, which its callers here test with MλIsFail.
 */
namespace Miberia.Ora.Parser
{
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches LPAR, then one or more CtasColumnName entries separated by COMMA, then RPAR, and
        /// builds the node with CreateColumnNameList. The names and the COMMA tokens come back
        /// through the two ref lists filled by base.Seq. Any step that fails sends control to the
        /// shared Reset/return default exit at the end.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlColumnNameList CtasColumnNameList(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = default;
            /* Token LPAR */
            Zenletia.Parsers.Coco.Token vLPAR = default;
            /* List<CtasColumnName COMMA>{1} */
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName> vCtasColumnName = default;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> vCOMMA = default;
            /* Token RPAR */
            Zenletia.Parsers.Coco.Token vRPAR = default;
            // When MλAlloc returns false, no token is read and control goes straight to the
            // failure exit with rootIndex still 0.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                /* Token LPAR */
                if (c.c.MoveNext())
                {
                    // Because of the ?. operator, a null current value yields null, and null !=
                    // true, so a missing token counts as a mismatch just like a wrong token.
                    if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        vLPAR = c.c.Value;
                        /* List<CtasColumnName COMMA>{1} */
                        c.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment = c.c.CreateFragment();
                        // Adapts CtasColumnName to the element delegate shape that Seq expects,
                        // passing the parser instance explicitly.
                        var vGenRule = new System.Func<OraParser, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>, Miberia.AnsiSql.AST.SqlName>((OraParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) =>
                        {
                            return p.CtasColumnName(in s2);
                        });
                        var vGenDelimitor = Miberia.AnsiSql.Parser.Tokens._COMMA;
                        var vGenRecovery = Miberia.AnsiSql.Parser.SqlParser.ColumnDefinitionRecovery;
                        // The last two arguments set the allowed count to between 1 and
                        // int.MaxValue entries, so an empty list such as ( ) fails here instead of
                        // producing an empty node. The recovery set and SqlSimpleName.Factory are
                        // passed through unchanged.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlName, OraParser, Miberia.AnsiSql.AST.SqlSimpleName>(this, ref vGenFragment,
                            (new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlName, OraParser>(vGenRule)),
                            vGenDelimitor,
                            vGenRecovery,
                            AnsiSql.AST.SqlSimpleName.Factory, ref vCtasColumnName, ref vCOMMA, false, 1, int.MaxValue)))
                        {
                            // On a failed list the Save above is undone and no RPAR is tried; the
                            // method then returns default through the shared exit.
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync and then Commit keep the position reached by the list, so the
                            // RPAR check starts after the last name.
                            c.c.Sync();
                            c.c.Commit();
                            /* Token RPAR */
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    vRPAR = c.c.Value;
                                    c.c.SyncParent();
                                    // The bracket tokens are passed along with the names and
                                    // separators, so the node is built from every token matched.
                                    return base.CreateColumnNameList(vLPAR, vCtasColumnName, vCOMMA, vRPAR);
                                }
                            }
                        }
                    }
                }
            }

            // Single failure exit for every branch above that did not return.
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Matches one Name followed by zero or more ColumnConstraintSequence items and passes both
        /// to CreateCtasColumnName. Only a failed Name makes the whole rule fail. Running out of
        /// constraints just ends the loop.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlName CtasColumnName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = default;
            Miberia.AnsiSql.AST.SqlName vName = default;
            Miberia.AnsiSql.AST.SqlName vnName = default;
            Miberia.Ora.Sql.Ast.OraColumnConstraintSequence vOraColumnConstraintSequence = null;
            var vList = default(System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraColumnConstraintSequence>);
            var vListLength = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                /* UserDefinedRule */
                c.c.Save();
                {
                    var vGenInstance = this;
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment;
                    vGenFragment = c.c.CreateFragment();
                    // Name takes its fragment by ref, unlike the other sub-rules here, which take
                    // it with in.
                    vName = vGenInstance.Name(ref vGenFragment);
                }
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(vName))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vnName = vName;
                    /* List<OraColumnConstraintSequence> */
                    vListLength = (vList == null ? 0 : vList.Count);
                    // Each pass attempts one more constraint sequence. The first failure rolls
                    // back that attempt's Save and ends the loop, so everything matched before it
                    // is kept.
                    while (true)
                    {
                        c.c.Save();
                        {
                            var vGenInstance = this;
                            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment;
                            vGenFragment = c.c.CreateFragment();
                            vOraColumnConstraintSequence = vGenInstance.ColumnConstraintSequence(in vGenFragment);
                        }
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraColumnConstraintSequence>(vOraColumnConstraintSequence))
                        {
                            c.c.Rollback();
                            break;
                        }

                        c.c.Sync();
                        c.c.Commit();
                        // vList is passed by ref and only AddBinding assigns it, so it stays null
                        // when no constraint sequence was matched.
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref vList, vOraColumnConstraintSequence);
                        // The length is re-read after every addition, so after the loop it equals
                        // the list's current count.
                        vListLength = (vList == null ? 0 : vList.Count);
                    }

                    // Applies the count tracked in the loop; for example, with two constraint
                    // sequences this passes 2.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(vList, vListLength);
                    c.c.SyncParent();
                    // With no constraints the factory receives a null list rather than an empty
                    // one.
                    return CreateCtasColumnName(vnName, vList);
                }
            }

            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Matches an optional StartingPhysicalProperty, then zero or more
        /// PhysicalOrTablePropertyElement items, then an optional ForExchangeOrSubquery. It
        /// succeeds only when at least one of the three is present. Two bits in _state make sure
        /// each optional part's "absent" branch is taken at most once before the rule gives up.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPhysicalAndTableProperties PhysicalAndTableProperties(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // Bit 1 (value 1) marks that the "no ForExchangeOrSubquery" fallback has been used.
            // Bit 2 (value 2) marks that the "no StartingPhysicalProperty" fallback has been used.
            uint _state = 0;
            int rootIndex = default;
            int __end_0 = default;
            Miberia.Ora.Sql.Ast.OraStartingPhysicalProperty vOraStartingPhysicalProperty = null;
            Miberia.Ora.Sql.Ast.OraStartingPhysicalProperty vStartingPhysicalProperty = null;
            Miberia.AnsiSql.AST.SqlClause vOraPhysicalOrTablePropertyElement = null;
            var vList = default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlClause>);
            var vListLength = 0;
            Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> vSlice = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
            Miberia.Ora.Sql.Ast.OraForExchangeOrSubquery vOraForExchangeOrSubquery = null;
            Miberia.Ora.Sql.Ast.OraForExchangeOrSubquery vForExchangeOrSubquery = null;
            // These hold the values the optional parts had before each attempt, so a fallback can
            // put them back; both start as null.
            var __callerExchange = vForExchangeOrSubquery;
            var __callerStarting = vStartingPhysicalProperty;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment;
            bool allocated = s.MλAlloc(ref c);
            // Without an allocated cursor, the loop's tail is entered at once with
            // skipToExchangeFallback set, so no element or exchange parsing is tried on the first
            // pass.
            bool parseTail = !allocated;
            bool skipToExchangeFallback = !allocated;
            if (allocated)
            {
                rootIndex = c.c.RootIndex;
                /* optional StartingPhysicalProperty */
                c.c.Save();
                // Clearing bit 2 re-arms the "no StartingPhysicalProperty" fallback for this
                // attempt.
                _state &= ~2U;
                __callerStarting = vStartingPhysicalProperty;
                c.c.Save();
                vGenFragment = c.c.CreateFragment();
                vOraStartingPhysicalProperty = this.StartingPhysicalProperty(in vGenFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraStartingPhysicalProperty>(vOraStartingPhysicalProperty))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vStartingPhysicalProperty = vOraStartingPhysicalProperty;
                    // parseTail is set only on success. When StartingPhysicalProperty fails, the
                    // first loop pass skips straight to the bit-2 fallback, which restores and
                    // then sets parseTail.
                    parseTail = true;
                }
            }

            // Each pass either breaks out with a result, continues once through the bit-2
            // fallback, or returns default after both fallbacks are spent.
            while (true)
            {
                if (parseTail)
                {
                    bool exchangeParsed = false;
                    if (!skipToExchangeFallback)
                    {
                        /* List<PhysicalOrTablePropertyElement> */
                        vListLength = (vList == null ? 0 : vList.Count);
                        // Collects property elements until the first one that fails; zero matches
                        // are allowed here.
                        while (true)
                        {
                            c.c.Save();
                            vGenFragment = c.c.CreateFragment();
                            vOraPhysicalOrTablePropertyElement = this.PhysicalOrTablePropertyElement(in vGenFragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlClause>(vOraPhysicalOrTablePropertyElement))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref vList, vOraPhysicalOrTablePropertyElement);
                            vListLength = (vList == null ? 0 : vList.Count);
                        }

                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(vList, vListLength);
                        // Records the index after the property elements as the start passed to
                        // CreateSlice below.
                        __end_0 = c.c.RootIndex + 1;
                        /* optional ForExchangeOrSubquery */
                        c.c.Save();
                        // Clearing bit 1 re-arms the "no ForExchangeOrSubquery" fallback; the
                        // outer Save before it is what Restore returns to there.
                        _state &= ~1U;
                        __callerExchange = vForExchangeOrSubquery;
                        c.c.Save();
                        vGenFragment = c.c.CreateFragment();
                        vOraForExchangeOrSubquery = this.ForExchangeOrSubquery(in vGenFragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraForExchangeOrSubquery>(vOraForExchangeOrSubquery))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            vForExchangeOrSubquery = vOraForExchangeOrSubquery;
                            exchangeParsed = true;
                        }
                    }

                    // Cleared here so that any later pass parses the element list normally.
                    skipToExchangeFallback = false;
                    if (exchangeParsed)
                    {
                        // With a ForExchangeOrSubquery matched, the third check below is non-null,
                        // so this path always breaks and returns.
                        c.c.CreateSlice(__end_0, ref vSlice);
                        if (vStartingPhysicalProperty != null || vList != null || vForExchangeOrSubquery != null)
                        {
                            break;
                        }
                    }

                    // Taken once when ForExchangeOrSubquery did not match. It restores to before
                    // that attempt, resets the field to its pre-attempt value, and succeeds if a
                    // starting property or at least one element was found.
                    if ((_state & 1U) == 0U)
                    {
                        _state |= 1U;
                        c.c.Restore();
                        vForExchangeOrSubquery = __callerExchange;
                        c.c.CreateSlice(__end_0, ref vSlice);
                        // Example: input holding only one property element leaves
                        // vStartingPhysicalProperty and vForExchangeOrSubquery null but vList
                        // non-null, so the rule breaks here with success.
                        if (vStartingPhysicalProperty != null || vList != null || vForExchangeOrSubquery != null)
                        {
                            break;
                        }
                    }

                    // Reached when all three parts are absent, for example on empty input.
                    c.c.Rollback();
                }

                // Taken once to retry the tail as if no StartingPhysicalProperty had been given,
                // after restoring to the outer Save made before it.
                if ((_state & 2U) == 0U)
                {
                    _state |= 2U;
                    c.c.Restore();
                    vStartingPhysicalProperty = __callerStarting;
                    parseTail = true;
                    continue;
                }

                // Both fallbacks are spent, so the rule fails through Reset and default.
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return default;
            }

            c.c.SyncParent();
            // Any of the three arguments may be null, but not all three at once.
            return CreatePhysicalAndTableProperties(vStartingPhysicalProperty, vList, vForExchangeOrSubquery);
        }

        /// <summary>
        /// Ordered choice between TableProperty and PhysicalPropertiesAdditionalClauses. The first
        /// alternative that matches wins, so input that TableProperty accepts is never offered to
        /// the second rule.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlClause PhysicalOrTablePropertyElement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = default;
            Miberia.Ora.Sql.Ast.OraClause vOraTableProperty = default;
            Miberia.Ora.Sql.Ast.OraClause vTableProperty = default;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                /* UserDefinedRule */
                c.c.Save();
                vGenFragment = c.c.CreateFragment();
                vOraTableProperty = this.TableProperty(in vGenFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraClause>(vOraTableProperty))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vTableProperty = vOraTableProperty;
                    c.c.SyncParent();
                    return vTableProperty;
                }
            }

            // Resets to the start and calls MλAlloc again, so the second alternative reads from
            // the same first token as the first one.
            c.c.Reset(rootIndex);
            Miberia.AnsiSql.AST.SqlClause vOraPhysicalPropertiesAdditionalClauses = default;
            Miberia.AnsiSql.AST.SqlClause vPhysicalPropertiesAdditionalClauses = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                /* UserDefinedRule */
                c.c.Save();
                vGenFragment = c.c.CreateFragment();
                vOraPhysicalPropertiesAdditionalClauses = this.PhysicalPropertiesAdditionalClauses(in vGenFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlClause>(vOraPhysicalPropertiesAdditionalClauses))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vPhysicalPropertiesAdditionalClauses = vOraPhysicalPropertiesAdditionalClauses;
                    c.c.SyncParent();
                    return vPhysicalPropertiesAdditionalClauses;
                }
            }

            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Wraps one DefaultCollationClause into the node returned by CreateDefaultCollation; it
        /// fails exactly when that sub-rule fails.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation DefaultCollationName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = default;
            Miberia.Ora.Sql.Ast.OraDefaultCollationClause vOraDefaultCollationClause = default;
            Miberia.Ora.Sql.Ast.OraDefaultCollationClause vDefaultCollationClause = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                /* UserDefinedRule */
                c.c.Save();
                {
                    var vGenInstance = this;
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment;
                    vGenFragment = c.c.CreateFragment();
                    vOraDefaultCollationClause = vGenInstance.DefaultCollationClause(in vGenFragment);
                }
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraDefaultCollationClause>(vOraDefaultCollationClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vDefaultCollationClause = vOraDefaultCollationClause;
                    c.c.SyncParent();
                    return CreateDefaultCollation(vDefaultCollationClause);
                }
            }

            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Matches ON COMMIT, then DROP or PRESERVE, then DEFINITION, and builds the node with
        /// CreateOnCommitDefinition. The DROP-or-PRESERVE choice is handled in the loop below, with
        /// bit 1 of _state making sure PRESERVE is tried at most once.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraTableOnCommitDefinition OnCommitDefinition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            uint _state = 0;
            int rootIndex = default;
            /* Token ON */
            Zenletia.Parsers.Coco.Token vON = default;
            /* Token COMMIT */
            Zenletia.Parsers.Coco.Token vCOMMIT = default;
            /* Token DROP or PRESERVE */
            Zenletia.Parsers.Coco.Token vDROP = default;
            /* Token DEFINITION */
            Zenletia.Parsers.Coco.Token vDEFINITION = default;
            bool allocated = s.MλAlloc(ref c);
            // atChoice becomes true only after ON and COMMIT match and a further token is
            // available; otherwise the method goes straight to the failure exit.
            bool atChoice = !allocated;
            bool firstAlternativeMatched = false;
            if (allocated)
            {
                rootIndex = c.c.RootIndex;
                /* Token ON */
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        vON = c.c.Value;
                        /* Token COMMIT */
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMIT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                vCOMMIT = c.c.Value;
                                /* DROP | PRESERVE */
                                if (c.c.MoveNext())
                                {
                                    // The Save marks the position of the DROP-or-PRESERVE token,
                                    // so the PRESERVE branch can return to it after DROP
                                    // DEFINITION fails further on.
                                    c.c.Save();
                                    _state &= ~1U;
                                    if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        firstAlternativeMatched = true;
                                    }

                                    // Set whether or not DROP matched; firstAlternativeMatched
                                    // tells the loop which branch to begin with.
                                    atChoice = true;
                                }
                            }
                        }
                    }
                }
            }

            if (atChoice)
            {
                bool tryDefinition = firstAlternativeMatched;
                // restore starts false on the normal path. If DROP did not match, no token was
                // consumed after it, so PRESERVE can be tested on the same current value without a
                // Restore.
                bool restore = !allocated;
                while (true)
                {
                    if (tryDefinition)
                    {
                        // Whichever of DROP or PRESERVE matched is the current value here, so
                        // vDROP ends up holding either keyword.
                        vDROP = c.c.Value;
                        /* Token DEFINITION */
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFINITION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                vDEFINITION = c.c.Value;
                                c.c.SyncParent();
                                return CreateOnCommitDefinition(vON, vCOMMIT, vDROP, vDEFINITION);
                            }

                            this.MλFailed(c.c.Value);
                        }

                        // DEFINITION failed after advancing one token, so the next step has to
                        // Restore to the saved keyword position before trying PRESERVE.
                        restore = true;
                    }

                    if (restore)
                    {
                        c.c.Restore();
                    }

                    // Example: for ON COMMIT PRESERVE DEFINITION, DROP fails, this bit is still
                    // clear, PRESERVE matches on the same token, and the next pass matches
                    // DEFINITION.
                    if ((_state & 1U) == 0U)
                    {
                        _state |= 1U;
                        if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._PRESERVE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                        {
                            this.MλMatched(c.c.Value);
                            tryDefinition = true;
                            continue;
                        }

                        this.MλFailed(c.c.Value);
                    }

                    // Reached when PRESERVE was already tried or did not match; this undoes the
                    // Save above and leads to the failure exit.
                    c.c.Rollback();
                    break;
                }
            }

            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Same structure as OnCommitDefinition, with DELETE or PRESERVE followed by ROWS. The
        /// result is built by CreateOnCommitRows.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraTableOnCommitRows OnCommitRows(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            uint _state = 0;
            int rootIndex = default;
            /* Token ON */
            Zenletia.Parsers.Coco.Token vON = default;
            /* Token COMMIT */
            Zenletia.Parsers.Coco.Token vCOMMIT = default;
            /* Token DELETE or PRESERVE */
            Zenletia.Parsers.Coco.Token vDELETE = default;
            /* Token ROWS */
            Zenletia.Parsers.Coco.Token vROWS = default;
            bool allocated = s.MλAlloc(ref c);
            bool atChoice = !allocated;
            bool firstAlternativeMatched = false;
            if (allocated)
            {
                rootIndex = c.c.RootIndex;
                /* Token ON */
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        vON = c.c.Value;
                        /* Token COMMIT */
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMIT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                vCOMMIT = c.c.Value;
                                /* DELETE | PRESERVE */
                                if (c.c.MoveNext())
                                {
                                    c.c.Save();
                                    _state &= ~1U;
                                    if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DELETE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        firstAlternativeMatched = true;
                                    }

                                    atChoice = true;
                                }
                            }
                        }
                    }
                }
            }

            if (atChoice)
            {
                // On the normal path, tryRows is true only when DELETE matched, and restore is
                // false because a failed DELETE left the current token unconsumed.
                bool tryRows = firstAlternativeMatched;
                bool restore = !allocated;
                while (true)
                {
                    if (tryRows)
                    {
                        // Holds DELETE or PRESERVE, whichever led into this branch.
                        vDELETE = c.c.Value;
                        /* Token ROWS */
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROWS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                vROWS = c.c.Value;
                                c.c.SyncParent();
                                return CreateOnCommitRows(vON, vCOMMIT, vDELETE, vROWS);
                            }

                            this.MλFailed(c.c.Value);
                        }

                        // ROWS failed after advancing, so the next step restores to the saved
                        // keyword before PRESERVE is tested.
                        restore = true;
                    }

                    if (restore)
                    {
                        c.c.Restore();
                    }

                    if ((_state & 1U) == 0U)
                    {
                        _state |= 1U;
                        // PRESERVE is tested once, guarded by bit 1, on the token where DELETE
                        // failed or on the restored position.
                        if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._PRESERVE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                        {
                            this.MλMatched(c.c.Value);
                            tryRows = true;
                            continue;
                        }

                        this.MλFailed(c.c.Value);
                    }

                    // No keyword pair completed, so the saved position is rolled back and the rule
                    // fails.
                    c.c.Rollback();
                    break;
                }
            }

            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Tries four dialect-specific table-element forms in fixed order: column definition,
        /// out-of-line constraint, out-of-line ref constraint, and supplemental logging properties.
        /// The first that matches is returned; if none matches, the base ANSI TableElement rule is
        /// tried. Each attempt starts with its own Reset and MλAlloc, so all four read from the
        /// same start token.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlTableElement TableElement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = default;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment;
            /* ColumnDefinition */
            Miberia.AnsiSql.AST.SqlColumnDefinition vColumnDefinition = default;
            Miberia.AnsiSql.AST.SqlColumnDefinition vOraColumnDefinition = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                vGenFragment = c.c.CreateFragment();
                // The fragment goes by ref, together with true and InvalidTableAndColumnNames.
                // Because this alternative comes first, input it accepts never reaches the
                // constraint alternatives.
                vOraColumnDefinition = this.ColumnDefinition(/*InOut*/ref vGenFragment, true, InvalidTableAndColumnNames);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlColumnDefinition>(vOraColumnDefinition))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vColumnDefinition = vOraColumnDefinition;
                    c.c.SyncParent();
                    return vColumnDefinition;
                }
            }

            c.c.Reset(rootIndex);
            /* OutOfLineConstraint */
            Miberia.Ora.Sql.Ast.OraColumnOutOfLineConstraint vOraOutOfLineConstraint = default;
            Miberia.Ora.Sql.Ast.OraColumnOutOfLineConstraint vOutOfLineConstraint = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                vGenFragment = c.c.CreateFragment();
                vOraOutOfLineConstraint = this.OutOfLineConstraint(in vGenFragment, true);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraColumnOutOfLineConstraint>(vOraOutOfLineConstraint))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vOutOfLineConstraint = vOraOutOfLineConstraint;
                    c.c.SyncParent();
                    // The out-of-line constraint is wrapped in OraOutOfLineConstraintProperty,
                    // while the other alternatives are returned as parsed.
                    return new Miberia.Ora.Sql.Ast.OraOutOfLineConstraintProperty(vOutOfLineConstraint);
                }
            }

            c.c.Reset(rootIndex);
            /* OutOfLineRefConstraint */
            Miberia.Ora.Sql.Ast.OraOutOfLineRefConstraint vOraOutOfLineRefConstraint = default;
            Miberia.Ora.Sql.Ast.OraOutOfLineRefConstraint vOutOfLineRefConstraint = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                vGenFragment = c.c.CreateFragment();
                vOraOutOfLineRefConstraint = this.OutOfLineRefConstraint(in vGenFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraOutOfLineRefConstraint>(vOraOutOfLineRefConstraint))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vOutOfLineRefConstraint = vOraOutOfLineRefConstraint;
                    c.c.SyncParent();
                    return vOutOfLineRefConstraint;
                }
            }

            c.c.Reset(rootIndex);
            /* SupplementalLoggingProps */
            Miberia.Ora.Sql.Ast.OraSupplementalLoggingProps vOraSupplementalLoggingProps = default;
            Miberia.Ora.Sql.Ast.OraSupplementalLoggingProps vSupplementalLoggingProps = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                vGenFragment = c.c.CreateFragment();
                vOraSupplementalLoggingProps = this.SupplementalLoggingProps(in vGenFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Ora.Sql.Ast.OraSupplementalLoggingProps>(vOraSupplementalLoggingProps))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    vSupplementalLoggingProps = vOraSupplementalLoggingProps;
                    c.c.SyncParent();
                    return vSupplementalLoggingProps;
                }
            }

            c.c.Reset(rootIndex);
            // Reached only after all four alternatives here have failed and the position has been
            // reset; whatever the base rule returns, including a failure, is passed straight
            // through.
            return base.TableElement(in s);
        }

        /// <summary>
        /// Matches the COLLATE token followed by a Name and builds the node with CreateCollate. If
        /// the Name fails, the COLLATE token alone does not count as a match, and the rule resets
        /// and returns default.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraCollate Collate(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = default;
            /* Token COLLATE */
            Zenletia.Parsers.Coco.Token vCOLLATE = default;
            /* UserDefinedRule */
            Miberia.AnsiSql.AST.SqlName vName = default;
            Miberia.AnsiSql.AST.SqlName vcName = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                /* Token 'COLLATE' */
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLLATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) != true)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        vCOLLATE = c.c.Value;
                        /* UserDefinedRule */
                        c.c.Save();
                        {
                            var vGenInstance = this;
                            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> vGenFragment;
                            vGenFragment = c.c.CreateFragment();
                            vName = vGenInstance.Name(ref vGenFragment);
                        }
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(vName))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            vcName = vName;
                            c.c.SyncParent();
                            return CreateCollate(vCOLLATE, vcName);
                        }
                    }
                }
            }

            c.c.Reset(rootIndex);
            return default;
        }
    }
}
