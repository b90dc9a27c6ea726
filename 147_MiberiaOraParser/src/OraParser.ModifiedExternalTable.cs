/*
 * Parses an EXTERNAL MODIFY clause and its ACCESS PARAMETERS sub-clause. ModifiedExternalTable
 * matches the two keywords and then an optional "(", four optional parts (default directory,
 * directory location, access parameters, reject limit) and a ")" that must appear exactly when "("
 * did. Each optional part is a two-pass loop: pass 0 tries to parse it, pass 1 takes it as absent,
 * so the first working combination found with the most parts present wins.
 * ModifiedExternalAccessParameter is one of those parts: ACCESS PARAMETERS followed by a BADFILE,
 * LOGFILE or DISCARDFILE keyword and a literal.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using py = Zenletia.Parsers.Coco;
using gms = Miberia.AnsiSql.AST;
using gmp = Miberia.AnsiSql.Parser;
using yms = Miberia.Ora.Sql.Ast;
using ymp = Miberia.Ora.Parser;

namespace Miberia.Ora.Parser
{
    partial class OraParser
    {
        /// <summary>
        /// Returns default when allocation fails, when the EXTERNAL MODIFY prefix does not match,
        /// or when no combination of the optional parts includes at least one of the four clauses.
        /// </summary>
        protected virtual yms.OraModifiedExternalTable ModifiedExternalTable(in Fragment<py.Token> s)
        {
            CursorForFragment<py.Token> cursor;
            if (!s.MλAlloc(out cursor))
                return default;
            int rootIndex = cursor.c.RootIndex;
            py.Token externalToken = null;
            py.Token modifyToken = null;
            py.Token lparToken = null;
            py.Token rparToken = null;
            yms.OraDefaultDirectory defaultDirectory = null;
            yms.OraDirectoryLocation directoryLocation = null;
            yms.OraModifiedExternalAccessParameters accessParameters = null;
            yms.OraRejectLimitValue rejectLimit = null;
            Slice<py.Token> slice;

            // Set only when both keywords match, so everything after this depends on the full
            // two-token prefix.
            bool prefixMatched = false;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._EXTERNAL, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    externalToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._MODIFY, this, default))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            modifyToken = cursor.c.Value;
                            prefixMatched = true;
                        }
                    }
                }
            }

            // The loops below use Save before each level and Rollback after each level's loop
            // ends, so every level backtracks to where it started before the enclosing loop tries
            // its next option.
            if (prefixMatched)
            {
                cursor.c.Save();
                // If no token follows MODIFY, pass 0 is skipped: the loop starts at 1 and the "("
                // is taken as absent without calling Restore.
                bool lparAvailable = cursor.c.MoveNext();
                for (int lparOption = lparAvailable ? 0 : 1; lparOption < 2; lparOption++)
                {
                    // When the next token is not "(", continue moves to pass 1, which restores the
                    // saved position so that token can begin one of the optional parts.
                    if (lparOption == 0)
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._LPAR, this, default))
                        {
                            this.MλFailed(cursor.c.Value);
                            continue;
                        }
                        this.MλMatched(cursor.c.Value);
                        lparToken = cursor.c.Value;
                    }
                    else
                    {
                        if (lparAvailable)
                            cursor.c.Restore();
                        lparToken = null;
                    }

                    cursor.c.Save();
                    // Pass 0 tries DefaultDirectory; on failure its inner mark is rolled back and
                    // continue falls through to pass 1, where the part is null and the position is
                    // restored to the mark saved before this loop.
                    for (int directoryOption = 0; directoryOption < 2; directoryOption++)
                    {
                        if (directoryOption == 0)
                        {
                            cursor.c.Save();
                            var parsedDirectory = this.DefaultDirectory(cursor.c.CreateFragment());
                            if (FailOps.MλIsFail(parsedDirectory))
                            {
                                cursor.c.Rollback();
                                continue;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            defaultDirectory = parsedDirectory;
                        }
                        else
                        {
                            cursor.c.Restore();
                            defaultDirectory = null;
                        }

                        cursor.c.Save();
                        // Same present-then-absent pattern for DirectoryLocation, nested inside
                        // the directory loop so every location choice is tried for each directory
                        // choice.
                        for (int locationOption = 0; locationOption < 2; locationOption++)
                        {
                            if (locationOption == 0)
                            {
                                cursor.c.Save();
                                var parsedLocation = this.DirectoryLocation(cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(parsedLocation))
                                {
                                    cursor.c.Rollback();
                                    continue;
                                }
                                cursor.c.Sync();
                                cursor.c.Commit();
                                directoryLocation = parsedLocation;
                            }
                            else
                            {
                                cursor.c.Restore();
                                directoryLocation = null;
                            }

                            cursor.c.Save();
                            // Same pattern for ModifiedExternalAccessParameter, nested one level
                            // deeper.
                            for (int parametersOption = 0; parametersOption < 2; parametersOption++)
                            {
                                if (parametersOption == 0)
                                {
                                    cursor.c.Save();
                                    var parsedParameters = this.ModifiedExternalAccessParameter(cursor.c.CreateFragment());
                                    if (FailOps.MλIsFail(parsedParameters))
                                    {
                                        cursor.c.Rollback();
                                        continue;
                                    }
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    accessParameters = parsedParameters;
                                }
                                else
                                {
                                    cursor.c.Restore();
                                    accessParameters = null;
                                }

                                cursor.c.Save();
                                // Same pattern for RejectLimitValue, the innermost optional part;
                                // with four parts and two passes each there are up to 16
                                // combinations per choice of "(".
                                for (int rejectOption = 0; rejectOption < 2; rejectOption++)
                                {
                                    if (rejectOption == 0)
                                    {
                                        cursor.c.Save();
                                        var parsedReject = this.RejectLimitValue(cursor.c.CreateFragment());
                                        if (FailOps.MλIsFail(parsedReject))
                                        {
                                            cursor.c.Rollback();
                                            continue;
                                        }
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        rejectLimit = parsedReject;
                                    }
                                    else
                                    {
                                        cursor.c.Restore();
                                        rejectLimit = null;
                                    }

                                    // The slice begins one past the current root index, which is
                                    // the first token after the prefix and the optional parts.
                                    int sliceStart = cursor.c.RootIndex + 1;
                                    cursor.c.Save();
                                    bool rparAvailable = cursor.c.MoveNext();
                                    // As with "(", pass 0 is skipped when no token is left, so the
                                    // absent-")" branch is reached without a Restore.
                                    for (int rparOption = rparAvailable ? 0 : 1; rparOption < 2; rparOption++)
                                    {
                                        if (rparOption == 0)
                                        {
                                            // Without an opening "(", a ")" is never matched; pass
                                            // 1 then restores the position and leaves the closing
                                            // token for the caller.
                                            if (lparToken == null)
                                                continue;
                                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._RPAR, this, default))
                                            {
                                                this.MλFailed(cursor.c.Value);
                                                continue;
                                            }
                                            this.MλMatched(cursor.c.Value);
                                            rparToken = cursor.c.Value;
                                        }
                                        else
                                        {
                                            // An opening "(" requires the closing ")".
                                            if (lparToken != null)
                                                continue;
                                            if (rparAvailable)
                                                cursor.c.Restore();
                                            rparToken = null;
                                        }

                                        cursor.c.CreateSlice(sliceStart, out slice);
                                        // A clause with no optional part is rejected: with
                                        // EXTERNAL MODIFY ( ) all four values are null, every
                                        // combination fails this test, and the method reaches the
                                        // final reset.
                                        if (defaultDirectory != null || directoryLocation != null || accessParameters != null || rejectLimit != null)
                                        {
                                            cursor.c.SyncParent();
                                            return CreateModifiedExternalTable(externalToken, modifyToken, lparToken, defaultDirectory, directoryLocation, accessParameters, rejectLimit, rparToken);
                                        }
                                    }
                                    // Reached when neither ")" pass returned; the inner loops then
                                    // roll back and try the next option at each enclosing level.
                                    cursor.c.Rollback();
                                }
                                cursor.c.Rollback();
                            }
                            cursor.c.Rollback();
                        }
                        cursor.c.Rollback();
                    }
                    cursor.c.Rollback();
                }
                cursor.c.Rollback();
            }

            // Every unsuccessful path, including a missing prefix, ends here with the cursor reset
            // to where this rule began.
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Returns default unless ACCESS PARAMETERS is followed by one of the three file keywords
        /// and a literal expression; at most one keyword and literal pair is parsed.
        /// </summary>
        protected virtual yms.OraModifiedExternalAccessParameters ModifiedExternalAccessParameter(in Fragment<py.Token> s)
        {
            CursorForFragment<py.Token> cursor;
            if (!s.MλAlloc(out cursor))
                return default(yms.OraModifiedExternalAccessParameters);
            int rootIndex = cursor.c.RootIndex;
            py.Token accessToken = null;
            py.Token parametersToken = null;

            bool prefixMatched = false;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._ACCESS, this, default))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    accessToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(gmp.Tokens._PARAMETERS, this, default))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            parametersToken = cursor.c.Value;
                            // This MoveNext places the cursor on the token after PARAMETERS, so
                            // the loop below tests the current Value rather than advancing again;
                            // if no token follows, prefixMatched stays false and the rule fails.
                            prefixMatched = cursor.c.MoveNext();
                        }
                    }
                }
            }

            if (prefixMatched)
            {
                cursor.c.Save();
                // All three kinds are tested against the same token: fileKind 0 checks BADFILE, 1
                // LOGFILE, 2 DISCARDFILE, and a mismatch moves on to the next kind.
                for (int fileKind = 0; fileKind < 3; fileKind++)
                {
                    py.Token current = cursor.c.Value;
                    bool keywordMatched;
                    if (current == null)
                        keywordMatched = false;
                    else if (fileKind == 0)
                        keywordMatched = current.MλMatch<RObjectType>(ymp.Tokens._BADFILE, this, default);
                    else if (fileKind == 1)
                        keywordMatched = current.MλMatch<RObjectType>(ymp.Tokens._LOGFILE, this, default);
                    else
                        keywordMatched = current.MλMatch<RObjectType>(ymp.Tokens._DISCARDFILE, this, default);

                    if (!keywordMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                        continue;
                    }
                    this.MλMatched(cursor.c.Value);
                    py.Token fileToken = cursor.c.Value;

                    cursor.c.Save();
                    // The literal sub-parse starts from a fragment at the keyword's position,
                    // bracketed by Save and either Rollback or Sync with Commit like the other
                    // sub-parses.
                    var expression = this.LiteralExpression(cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(expression))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // A parse that succeeds but yields something other than a SqlLiteralExpr
                        // is not accepted; it falls through to the Restore below like a failed
                        // parse.
                        var literal = expression as gms.SqlLiteralExpr;
                        if (literal != null)
                        {
                            cursor.c.SyncParent();
                            return CreateModifiedExternalAccessParameters(accessToken, parametersToken, fileToken, literal);
                        }
                    }
                    // Restoring the mark saved before the loop puts the cursor back on the keyword
                    // token so the next fileKind can test it; once all three fail, the outer
                    // Rollback and Reset follow.
                    cursor.c.Restore();
                }
                cursor.c.Rollback();
            }

            cursor.c.Reset(rootIndex);
            return default(yms.OraModifiedExternalAccessParameters);
        }
    }
}
