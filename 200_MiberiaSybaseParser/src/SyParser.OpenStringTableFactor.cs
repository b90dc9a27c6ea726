/*
 * Adds the Sybase OPENSTRING form to the inherited table-factor rule. It tries
 * OpenStringTableFactor first and falls back to the base rule when that fails.
 * OpenStringTableFactor reads OPENSTRING ( FILE|VALUE expression ) WITH ( [TABLE name]
 * column-definitions ) [scanning option] correlation-name, token by token, on a cursor. The
 * cursor's Save/Rollback/Restore/Commit marks let each optional part be tried and then retried
 * without it. ScanningOption parses OPTION ( one or more scan options ), and each rule passes the
 * tokens and sub-results it matched to a Create method that builds the node.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Collections;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using System.Collections.Immutable;
using Ast = Miberia.Sybase.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Sybase.Parser
{
    public partial class SyParser: Miberia.Transact.Parser.TSqlParser
    {
        /// <summary>
        /// Tries the OPENSTRING form on a child fragment and returns it if it matched; otherwise
        /// rewinds to the start position and defers to the base rule, so OPENSTRING takes
        /// precedence over every inherited table factor.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlTableFactor TableFactorElements(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
         CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
         int _c0pos = default;
         Ast.SyOpenStringTableFactor _c00 = default;
         Ast.SyOpenStringTableFactor _c0 = default;
         if (s.MλAlloc(ref c))
         {
            _c0pos = c.c.RootIndex;
            // The mark is taken before the child fragment is created so that a failed sub-parse
            // can be rolled back without consuming tokens.
            c.c.Save();
            Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
            _c00 = this.OpenStringTableFactor(in fragment);
            if (FailOps.MλIsFail(_c00))
            {
               c.c.Rollback();
            }
            else
            {
               // Sync brings the child's progress into this cursor before Commit keeps it;
               // SyncParent later passes it on to the caller's cursor.
               c.c.Sync();
               c.c.Commit();
               _c0 = _c00;
               goto _c0L;
            }
         }
         // Reached both when allocation fails and when the OPENSTRING parse fails, so the base
         // rule always starts from the original position.
         c.c.Reset(_c0pos);
         goto _c1L;
         _c0L:
         c.c.SyncParent();
         return _c0;
         _c1L: ;
         return base.TableFactorElements(in s);
        }

        /// <summary>
        /// Returns null when no alternative matches. Failures backtrack in a fixed order: first
        /// drop the scanning option, then drop the TABLE clause, then switch from FILE to VALUE,
        /// and only then give up.
        /// </summary>
        protected virtual Ast.SyOpenStringTableFactor OpenStringTableFactor(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
         CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
         // Bit flags for backtracking: 1 means the retry without a scanning option was taken, 2
         // means the TABLE clause is skipped, and 4 means the VALUE keyword has been tried.
         uint _c0m = 0;
         int _c0pos = default;
         Zenletia.Parsers.Coco.Token _c00 = default;
         Zenletia.Parsers.Coco.Token _c01 = default;
         Zenletia.Parsers.Coco.Token _c02 = default;
         Miberia.AnsiSql.AST.SqlExpr _c03 = default;
         Miberia.AnsiSql.AST.SqlExpr _c04 = default;
         Zenletia.Parsers.Coco.Token _c05 = default;
         Zenletia.Parsers.Coco.Token _c06 = default;
         Zenletia.Parsers.Coco.Token _c07 = default;
         Zenletia.Parsers.Coco.Token _c08 = default;
         Miberia.AnsiSql.AST.SqlName _c09 = default;
         Miberia.AnsiSql.AST.SqlName _c010 = default;
         Miberia.AnsiSql.AST.SqlColumnDefinition  _c011 = default;
         IList<Miberia.AnsiSql.AST.SqlColumnDefinition  > _c012 = default;
         IList<Zenletia.Parsers.Coco.Token> _c013 = default;
         Miberia.AnsiSql.AST.SqlColumnDefinition  _c014 = default;
         Zenletia.Parsers.Coco.Token _c015 = default;
         Ast.SyScanningOption _c016 = default;
         Ast.SyScanningOption _c017 = default;
         Miberia.AnsiSql.AST.SqlAsCorrelationName _c018 = default;
         Miberia.AnsiSql.AST.SqlAsCorrelationName _c019 = default;
         // Keeps the scanning-option value to put back when the correlation name is retried
         // without it.
         Ast.SyScanningOption _c0m0 = _c017;
         (int columnsDefinition, int commas) old = default;
         (Miberia.AnsiSql.AST.SqlName tableName, Zenletia.Parsers.Coco.Token table) tableBackup = default;
         Fragment<Zenletia.Parsers.Coco.Token> fragment;
         // With no cursor or no first token the rule fails at once and returns null.
         if (!s.MλAlloc(ref c))
         {
            goto _c8L;
         }
         _c0pos = c.c.RootIndex;
         if (!c.c.MoveNext())
         {
            goto _c8L;
         }
         bool _c0;
         // A null token never matches; the token constant is only read and discarded.
         if (ReferenceEquals(c.c.Value, null))
         {
            _ = Tokens._OPENSTRING;
            _c0 = false;
         }
         else
         {
            _c0 = c.c.Value.MλMatch<RObjectType>(Tokens._OPENSTRING, this, default);
         }
         if (!_c0)
         {
            MλFailed(c.c.Value);
            goto _c8L;
         }
         // Each matched keyword is reported and kept so that it can be passed to the node factory.
         MλMatched(c.c.Value);
         _c00 = c.c.Value;
         if (!c.c.MoveNext())
         {
            goto _c8L;
         }
         bool _c1;
         if (ReferenceEquals(c.c.Value, null))
         {
            _ = Miberia.AnsiSql.Parser.Tokens._LPAR;
            _c1 = false;
         }
         else
         {
            _c1 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default);
         }
         if (!_c1)
         {
            MλFailed(c.c.Value);
            goto _c8L;
         }
         MλMatched(c.c.Value);
         _c01 = c.c.Value;
         if (!c.c.MoveNext())
         {
            goto _c8L;
         }
         // The mark taken here is the point that the VALUE alternative rewinds to; clearing bit 4
         // allows that one attempt.
         c.c.Save();
         _c0m &= 4294967291;
         bool _c2;
         if (ReferenceEquals(c.c.Value, null))
         {
            _ = Miberia.AnsiSql.Parser.Tokens._FILE;
            _c2 = false;
         }
         else
         {
            _c2 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FILE, this, default);
         }
         // If the keyword is not FILE, control goes straight to the VALUE check, which tests this
         // same token.
         if (!_c2)
         {
            MλFailed(c.c.Value);
            goto _c7L;
         }
         MλMatched(c.c.Value);
         // Shared continuation for both keywords: _c02 holds whichever of FILE or VALUE matched.
         _c0L: ;
         _c02 = c.c.Value;
         c.c.Save();
         fragment = c.c.CreateFragment();
         // The source expression is parsed in a child fragment; its failure, like every later
         // failure before the column list, unwinds to the FILE/VALUE choice.
         _c03 = this.Expression(in fragment);
         if (FailOps.MλIsFail(_c03))
         {
            c.c.Rollback();
            goto _c6L;
         }
         c.c.Sync();
         c.c.Commit();
         _c04 = _c03;
         if (!c.c.MoveNext())
         {
            goto _c6L;
         }
         bool _c3;
         if (ReferenceEquals(c.c.Value, null))
         {
            _ = Miberia.AnsiSql.Parser.Tokens._RPAR;
            _c3 = false;
         }
         else
         {
            _c3 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default);
         }
         if (!_c3)
         {
            MλFailed(c.c.Value);
            goto _c6L;
         }
         MλMatched(c.c.Value);
         _c05 = c.c.Value;
         if (!c.c.MoveNext())
         {
            goto _c6L;
         }
         bool _c4;
         if (ReferenceEquals(c.c.Value, null))
         {
            _ = Miberia.AnsiSql.Parser.Tokens._WITH;
            _c4 = false;
         }
         else
         {
            _c4 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default);
         }
         if (!_c4)
         {
            MλFailed(c.c.Value);
            goto _c6L;
         }
         MλMatched(c.c.Value);
         _c06 = c.c.Value;
         if (!c.c.MoveNext())
         {
            goto _c6L;
         }
         bool _c5;
         if (ReferenceEquals(c.c.Value, null))
         {
            _ = Miberia.AnsiSql.Parser.Tokens._LPAR;
            _c5 = false;
         }
         else
         {
            _c5 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default);
         }
         if (!_c5)
         {
            MλFailed(c.c.Value);
            goto _c6L;
         }
         MλMatched(c.c.Value);
         _c07 = c.c.Value;
         // Mark for the optional TABLE clause; when no token follows, bit 2 is set so the column
         // list is parsed without it.
         c.c.Save();
         if (!c.c.MoveNext())
         {
            _c0m |= 2;
         }
         else
         {
            _c0m &= 4294967293;
            // Records the current name and TABLE token so that a later retry without the clause
            // can put them back.
            tableBackup = (_c010, _c08);
            bool _c6;
            if (ReferenceEquals(c.c.Value, null))
            {
               _ = Miberia.AnsiSql.Parser.Tokens._TABLE;
               _c6 = false;
            }
            else
            {
               _c6 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default);
            }
            if (!_c6)
            {
               MλFailed(c.c.Value);
               // A non-TABLE token sends control to the retry path, which sets bit 2 and parses
               // the columns from this same position.
               goto _c5L;
            }
            MλMatched(c.c.Value);
            _c08 = c.c.Value;
            c.c.Save();
            fragment = c.c.CreateFragment();
            _c09 = this.Name(in fragment);
            if (FailOps.MλIsFail(_c09))
            {
               c.c.Rollback();
               goto _c5L;
            }
            c.c.Sync();
            c.c.Commit();
            _c010 = _c09;
         }
         // At least one column definition is required; further ones must each be preceded by a
         // comma.
         _c1L: ;
         c.c.Save();
         fragment = c.c.CreateFragment();
         _c011 = this.ColumnDefinition(in fragment, false);
         if (FailOps.MλIsFail(_c011))
         {
            c.c.Rollback();
            goto _c5L;
         }
         c.c.Sync();
         c.c.Commit();
         MatcherOps.AddBinding(ref _c012, _c011);
         while (true)
         {
            c.c.Save();
            if (!c.c.MoveNext())
            {
               goto _c2L;
            }
            // Counts taken before each comma attempt. For "a, b)" the second pass records (2,1),
            // fails on ")" and keeps both columns and one comma; for "a, b, )" the failed third
            // column makes the list trim back to one comma.
            old = (_c012?.Count ?? 0, _c013?.Count ?? 0);
            bool _c7;
            if (ReferenceEquals(c.c.Value, null))
            {
               _ = Miberia.AnsiSql.Parser.Tokens._COMMA;
               _c7 = false;
            }
            else
            {
               _c7 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default);
            }
            if (!_c7)
            {
               MλFailed(c.c.Value);
               break;
            }
            MλMatched(c.c.Value);
            MatcherOps.AddBinding(ref _c013, c.c.Value);
            c.c.Save();
            fragment = c.c.CreateFragment();
            _c014 = this.ColumnDefinition(in fragment, false);
            if (FailOps.MλIsFail(_c014))
            {
               c.c.Rollback();
               break;
            }
            c.c.Sync();
            c.c.Commit();
            MatcherOps.AddBinding(ref _c012, _c014);
            // The second Commit releases the mark taken at the top of this loop pass.
            c.c.Commit();
         }
         // Drops a comma that was bound without a following column definition.
         MatcherOps.SetLength(_c012, old.columnsDefinition);
         MatcherOps.SetLength(_c013, old.commas);
         _c2L: ;
         // Rewinds to the loop's last mark, so the token that ended the list is read again as the
         // closing parenthesis.
         c.c.Rollback();
         if (!c.c.MoveNext())
         {
            goto _c5L;
         }
         bool _c8;
         if (ReferenceEquals(c.c.Value, null))
         {
            _ = Miberia.AnsiSql.Parser.Tokens._RPAR;
            _c8 = false;
         }
         else
         {
            _c8 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default);
         }
         if (!_c8)
         {
            MλFailed(c.c.Value);
            goto _c5L;
         }
         MλMatched(c.c.Value);
         _c015 = c.c.Value;
         c.c.Save();
         // Bit 1 is cleared on each pass through here, so every retry of the TABLE choice can
         // again retry without a scanning option.
         _c0m &= 4294967294;
         _c0m0 = _c017;
         c.c.Save();
         fragment = c.c.CreateFragment();
         _c016 = this.ScanningOption(in fragment);
         if (FailOps.MλIsFail(_c016))
         {
            c.c.Rollback();
            goto _c4L;
         }
         c.c.Sync();
         c.c.Commit();
         _c017 = _c016;
         _c3L: ;
         c.c.Save();
         fragment = c.c.CreateFragment();
         // The correlation name is not optional: if it fails both with and without a scanning
         // option, this TABLE choice fails.
         _c018 = AsCorrelationName(in fragment);
         if (FailOps.MλIsFail(_c018))
         {
            c.c.Rollback();
         }
         else
         {
            c.c.Sync();
            c.c.Commit();
            _c019 = _c018;
            goto _c9L;
         }
         _c4L: ;
         // First retry: rewind to before the scanning option, restore its old value, and parse the
         // correlation name from there.
         if ((_c0m & 1) == 0)
         {
            _c0m |= 1;
            c.c.Restore();
            _c017 = _c0m0;
            goto _c3L;
         }
         c.c.Rollback();
         _c5L: ;
         // Second retry: if the TABLE clause was taken, rewind after WITH ( and parse the columns
         // without it, restoring the name and token saved before.
         if ((_c0m & 2) == 0)
         {
            c.c.Restore();
            _c0m |= 2;
            _c010 = tableBackup.tableName;
            _c08 = tableBackup.table;
            goto _c1L;
         }
         c.c.Rollback();
         _c6L: ;
         // Rewinds to the FILE/VALUE keyword so that the VALUE alternative sees the same token.
         c.c.Restore();
         _c7L: ;
         // VALUE is tried at most once; on a match it rejoins the expression parsing with _c02 set
         // to the VALUE token.
         if ((_c0m & 4) == 0)
         {
            _c0m |= 4;
            bool _c9;
            if (ReferenceEquals(c.c.Value, null))
            {
               _ = Miberia.AnsiSql.Parser.Tokens._VALUE;
               _c9 = false;
            }
            else
            {
               _c9 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VALUE, this, default);
            }
            if (_c9)
            {
               MλMatched(c.c.Value);
               goto _c0L;
            }
            MλFailed(c.c.Value);
         }
         // All alternatives are exhausted: the mark is dropped and the cursor is reset to the
         // rule's start before null is returned.
         c.c.Rollback();
         _c8L: ;
         c.c.Reset(_c0pos);
         goto _c10L;
         _c9L: ;
         c.c.SyncParent();
         // Unmatched optional parts reach the factory as defaults: the TABLE token and name, the
         // scanning option, and the comma list when no comma was bound.
         return this.CreateOpenStringTableFactor(_c00, _c01, _c02, _c04, _c05, _c06, _c07, _c08, _c010, _c012, _c013, _c015, _c017, _c019);
         _c10L: ;
         return null;
        }

        /// <summary>
        /// Parses OPTION ( scan-option … ) and requires at least one scan option; it returns null
        /// and resets to the start position on any mismatch.
        /// </summary>
        protected virtual Ast.SyScanningOption ScanningOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
         CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
         uint _c0m = 0;
         int _c0pos = default;
         Zenletia.Parsers.Coco.Token _c00 = default;
         Zenletia.Parsers.Coco.Token _c01 = default;
         Ast.ISyScanOption _c02 = default;
         IList<Ast.ISyScanOption> _c03 = default;
         Zenletia.Parsers.Coco.Token _c04 = default;
         int old = 0;
         if (s.MλAlloc(ref c))
         {
            _c0pos = c.c.RootIndex;
            if (c.c.MoveNext())
            {
               bool _c0;
               if (ReferenceEquals(c.c.Value, null))
               {
                  _ = Miberia.AnsiSql.Parser.Tokens._OPTION;
                  _c0 = false;
               }
               else
               {
                  _c0 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OPTION, this, default);
               }
               if (!_c0)
               {
                  MλFailed(c.c.Value);
               }
               else
               {
                  MλMatched(c.c.Value);
                  _c00 = c.c.Value;
                  if (c.c.MoveNext())
                  {
                     bool _c1;
                     if (ReferenceEquals(c.c.Value, null))
                     {
                        _ = Miberia.AnsiSql.Parser.Tokens._LPAR;
                        _c1 = false;
                     }
                     else
                     {
                        _c1 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default);
                     }
                     if (!_c1)
                     {
                        MλFailed(c.c.Value);
                     }
                     else
                     {
                        MλMatched(c.c.Value);
                        _c01 = c.c.Value;
                        // Bit 1 records that at least one scan option was bound, which is what
                        // lets the closing parenthesis be checked.
                        _c0m &= 4294967294;
                        old = _c03?.Count ?? 0;
                        // Each scan option is parsed in its own child fragment; the first failure
                        // rolls back its mark and ends the loop, leaving the cursor after the last
                        // good option.
                        while (true)
                        {
                           c.c.Save();
                           Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                           _c02 = this.ScanOption(in fragment);
                           if (FailOps.MλIsFail(_c02))
                           {
                              c.c.Rollback();
                              break;
                           }
                           c.c.Sync();
                           c.c.Commit();
                           MatcherOps.AddBinding(ref _c03, _c02);
                           _c0m |= 1;
                           old = _c03?.Count ?? 0;
                        }
                        if ((_c0m & 1) != 0)
                        {
                           // old holds the count after the last successful add, so this keeps
                           // every bound option.
                           MatcherOps.SetLength(_c03, old);
                           if (c.c.MoveNext())
                           {
                              bool _c2;
                              if (ReferenceEquals(c.c.Value, null))
                              {
                                 _ = Miberia.AnsiSql.Parser.Tokens._RPAR;
                                 _c2 = false;
                              }
                              else
                              {
                                 _c2 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default);
                              }
                              if (!_c2)
                              {
                                 MλFailed(c.c.Value);
                              }
                              else
                              {
                                 MλMatched(c.c.Value);
                                 _c04 = c.c.Value;
                                 goto _c0L;
                              }
                           }
                        }
                     }
                  }
               }
            }
         }
         // Any failed step lands here: the cursor returns to where OPTION was expected, so the
         // caller can retry without it.
         c.c.Reset(_c0pos);
         goto _c1L;
         _c0L: ;
         c.c.SyncParent();
         // Builds the node from the OPTION and parenthesis tokens and the list of scan options.
         return this.CreateScanningOption(_c00, _c01, _c03, _c04);
         _c1L: ;
         return null;
        }
    }
}
