/*
 * Parses the field-names, I/O-option, DNFS and directory-link-check, and output-file clauses of a
 * record specification from a token stream into AST nodes. Each rule method allocates a cursor
 * over its fragment, matches keywords through AcceptCurrent, and runs sub-rules on child
 * fragments. A sub-rule's progress is committed when it succeeds, and the cursor is rolled back to
 * a saved point when it fails. A rule that succeeds syncs its cursor into the parent and builds
 * its node through a Create method. A rule that fails resets to its root index and returns
 * default, while optional parts are tried and skipped without failing the rule that encloses them.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Accepts exactly one token that is DNFS_DISABLE, DNFS_ENABLE or
        /// DISABLE_DIRECTORY_LINK_CHECK. The rule fails when the fragment can't be allocated or
        /// holds no token.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecDNFSDisableDirectory(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                c.c.Save();
                bool matched = AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._DNFS_DISABLE, this, default(RObjectType)));
                if (!matched)
                {
                    // The alternatives are tested against the same current token, and Restore
                    // rewinds to the save taken before the first test.
                    c.c.Restore();
                    matched = AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._DNFS_ENABLE, this, default(RObjectType)))
                        || AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._DISABLE_DIRECTORY_LINK_CHECK, this, default(RObjectType)));
                }
                if (matched)
                {
                    // The matched keyword itself becomes the node's setting, so a consumer can
                    // tell which of the three alternatives was written.
                    Token setting = c.c.Value;
                    c.c.SyncParent();
                    return CreateRecordSpecDNFSDisableDirectory(setting);
                }
                c.c.Rollback();
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Matches FIELD_NAMES followed by any of FIRST FILE, ALL FILES and NONE, in that order.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecFieldNames(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            Slice<Token> slice = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;
            if (c.c.MoveNext() && AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._FIELD_NAMES, this, default(RObjectType))))
            {
                Token fieldNames = c.c.Value;

                OraRecordSpecFirstFile firstFile = default;
                // FIRST FILE is optional. When it fails, Rollback and Restore put the cursor back
                // where it was, and the rule carries on with firstFile left null.
                c.c.Save();
                c.c.Save();
                OraRecordSpecFirstFile firstFileResult = this.FirstFile(c.c.CreateFragment());
                if (FailOps.MλIsFail(firstFileResult))
                {
                    c.c.Rollback();
                    c.c.Restore();
                }
                else
                {
                    // On success the child's progress is synced and committed, so ALL FILES is
                    // tried on the tokens after FIRST FILE.
                    c.c.Sync();
                    c.c.Commit();
                    firstFile = firstFileResult;
                }

                OraRecordSpecAllFiles allFiles = default;
                c.c.Save();
                c.c.Save();
                OraRecordSpecAllFiles allFilesResult = this.AllFiles(c.c.CreateFragment());
                if (FailOps.MλIsFail(allFilesResult))
                {
                    c.c.Rollback();
                    c.c.Restore();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    allFiles = allFilesResult;
                }

                Token none = default;
                int sliceStart = c.c.RootIndex + 1;
                c.c.Save();
                // NONE is optional. Any other token is restored so that it stays for the caller.
                if (c.c.MoveNext())
                {
                    if (AcceptCurrent(c.c.Value, v => v.MλMatch(AnsiTokens._NONE, this, default(RObjectType))))
                        none = c.c.Value;
                    else
                        c.c.Restore();
                }
                c.c.CreateSlice(sliceStart, ref slice);
                // At least one of the three options is required. FIELD_NAMES NONE succeeds with
                // firstFile and allFiles null, while a bare FIELD_NAMES falls through, unwinds and
                // returns default.
                if ((firstFile is not null || allFiles is not null) || none is not null)
                {
                    c.c.SyncParent();
                    return CreateRecordSpecFieldNames(fieldNames, firstFile, allFiles, none);
                }
                c.c.Rollback();
                c.c.Rollback();
                c.c.Rollback();
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Matches ALL FILES with an optional trailing IGNORE.
        /// </summary>
        protected virtual OraRecordSpecAllFiles AllFiles(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;
            if (c.c.MoveNext() && AcceptCurrent(c.c.Value, v => v.MλMatch(AnsiTokens._ALL, this, default(RObjectType))))
            {
                Token all = c.c.Value;
                // Without FILES directly after ALL, the whole rule resets and fails, so ALL on its
                // own is never accepted.
                if (c.c.MoveNext() && AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._FILES, this, default(RObjectType))))
                {
                    Token files = c.c.Value;
                    Token ignore = default;
                    c.c.Save();
                    if (c.c.MoveNext())
                    {
                        // Only a following IGNORE is taken. Any other token is restored, so a
                        // FIELD_NAMES clause can still read NONE after ALL FILES.
                        if (AcceptCurrent(c.c.Value, v => v.MλMatch(AnsiTokens._IGNORE_, this, default(RObjectType))))
                            ignore = c.c.Value;
                        else
                            c.c.Restore();
                    }
                    c.c.SyncParent();
                    return CreateRecordSpecAllFiles(all, files, ignore);
                }
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Matches FIRST FILE with an optional trailing IGNORE, handled the same way as in
        /// AllFiles.
        /// </summary>
        protected virtual OraRecordSpecFirstFile FirstFile(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;
            if (c.c.MoveNext() && AcceptCurrent(c.c.Value, v => v.MλMatch(AnsiTokens._FIRST, this, default(RObjectType))))
            {
                Token first = c.c.Value;
                if (c.c.MoveNext() && AcceptCurrent(c.c.Value, v => v.MλMatch(AnsiTokens._FILE, this, default(RObjectType))))
                {
                    Token file = c.c.Value;
                    Token ignore = default;
                    c.c.Save();
                    if (c.c.MoveNext())
                    {
                        if (AcceptCurrent(c.c.Value, v => v.MλMatch(AnsiTokens._IGNORE_, this, default(RObjectType))))
                            ignore = c.c.Value;
                        else
                            c.c.Restore();
                    }
                    c.c.SyncParent();
                    return CreateRecordSpecFirstFile(first, file, ignore);
                }
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// IO_OPTIONS must be followed by DIRECTIO or NODIRECTIO. Any other token after it fails
        /// the whole rule.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecIoOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;
            if (c.c.MoveNext() && AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._IO_OPTIONS, this, default(RObjectType))))
            {
                Token ioOptions = c.c.Value;
                if (c.c.MoveNext())
                {
                    c.c.Save();
                    bool matched = AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._DIRECTIO, this, default(RObjectType)));
                    if (!matched)
                    {
                        c.c.Restore();
                        matched = AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._NODIRECTIO, this, default(RObjectType)));
                    }
                    if (matched)
                    {
                        // The mode token records which of the two alternatives matched.
                        Token mode = c.c.Value;
                        c.c.SyncParent();
                        return CreateRecordSpecIoOptions(ioOptions, mode);
                    }
                    c.c.Rollback();
                }
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Collects one or more output-file entries, stopping at the first token sequence that
        /// EtOutputFiles rejects.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecEtOutputFilesSequence(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            IList<OraEtOutputFiles> outputFiles = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;
            bool anyMatched = false;
            // Starts at 0 because the list is still null until the first entry is bound.
            int length = outputFiles is null ? 0 : outputFiles.Count;
            while (true)
            {
                c.c.Save();
                // Each entry is parsed on its own fragment. A failed attempt is rolled back alone,
                // and the entries committed before it are kept.
                OraEtOutputFiles item = this.EtOutputFiles(c.c.CreateFragment());
                if (FailOps.MλIsFail(item))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                // AddBinding creates the list on the first successful entry.
                RuntimeOps.AddBinding<OraEtOutputFiles, OraEtOutputFiles>(ref outputFiles, item);
                anyMatched = true;
                length = outputFiles is null ? 0 : outputFiles.Count;
            }
            // For BADFILE a LOGFILE b, two entries are collected, one per keyword. With no entry
            // matched, the rule resets and fails.
            if (anyMatched)
            {
                // Sets the list to the count recorded after the last add.
                RuntimeOps.SetLength<OraEtOutputFiles>(outputFiles, length);
                c.c.SyncParent();
                return CreateRecordSpecOutpuFilesSequence(outputFiles);
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Matches an optional NOBADFILE, NODISCARDFILE or NOLOGFILE keyword followed by an
        /// optional file option. At least one of the two must be present, so NOBADFILE LOGFILE x
        /// forms a single entry holding both.
        /// </summary>
        protected virtual OraEtOutputFiles EtOutputFiles(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            Slice<Token> slice = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;

            Token noFile = default;
            c.c.Save();
            // The three keywords are tested in turn on one token. If none matches, Restore rewinds
            // so that the option parser sees the token again.
            if (c.c.MoveNext()
                && (AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._NOBADFILE, this, default(RObjectType)))
                    || AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._NODISCARDFILE, this, default(RObjectType)))
                    || AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._NOLOGFILE, this, default(RObjectType)))))
                noFile = c.c.Value;
            else
                c.c.Restore();

            OraEtOutputFilesOption option = default;
            int sliceStart = c.c.RootIndex + 1;
            c.c.Save();
            c.c.Save();
            OraEtOutputFilesOption optionResult = this.EtOutputFilesOptions(c.c.CreateFragment());
            if (FailOps.MλIsFail(optionResult))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                option = optionResult;
            }
            c.c.CreateSlice(sliceStart, ref slice);
            // If neither part matched, the entry fails, which is what ends the loop in
            // RecordSpecEtOutputFilesSequence.
            if (noFile is not null || option is not null)
            {
                c.c.SyncParent();
                return CreateEtOutputFiles(noFile, option);
            }
            c.c.Rollback();
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Requires a BADFILE, DISCARDFILE or LOGFILE keyword. The directory prefix and the file
        /// name after it are both optional, so the keyword alone already succeeds.
        /// </summary>
        protected virtual OraEtOutputFilesOption EtOutputFilesOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if (!s.MλAlloc(ref c))
                return default;
            int rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                c.c.Save();
                if (AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._BADFILE, this, default(RObjectType)))
                    || AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._DISCARDFILE, this, default(RObjectType)))
                    || AcceptCurrent(c.c.Value, v => v.MλMatch(Tokens._LOGFILE, this, default(RObjectType))))
                {
                    // The keyword token tells the node which kind of output file it describes.
                    Token fileKind = c.c.Value;

                    OraNameColon directory = default;
                    c.c.Save();
                    c.c.Save();
                    // NameColon is tried before LiteralOrName, so a directory prefix is consumed
                    // first and the file name is read after it.
                    OraNameColon directoryResult = this.NameColon(c.c.CreateFragment());
                    if (FailOps.MλIsFail(directoryResult))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        directory = directoryResult;
                    }

                    SqlExpr fileName = default;
                    c.c.Save();
                    c.c.Save();
                    // When LiteralOrName fails, fileName stays null and the option still succeeds
                    // with only the keyword and any directory.
                    SqlExpr fileNameResult = this.LiteralOrName(c.c.CreateFragment());
                    if (FailOps.MλIsFail(fileNameResult))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        fileName = fileNameResult;
                    }

                    c.c.SyncParent();
                    return CreateEtOutputFilesOptions(fileKind, directory, fileName);
                }
                c.c.Rollback();
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Reports every test to MλMatched or MλFailed. A null token, as when there is no current
        /// token, is never passed to match and is reported as a failure.
        /// </summary>
        private bool AcceptCurrent(Token value, Func<Token, bool> match)
        {
            if (value is not null && match(value))
            {
                MλMatched(value);
                return true;
            }
            MλFailed(value);
            return false;
        }
    }
}
