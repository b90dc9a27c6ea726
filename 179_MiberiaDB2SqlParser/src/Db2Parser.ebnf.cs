/*
 * These are rules of a recursive-descent DB2 SQL parser. Each method reads tokens from a
 * Fragment<Token> through a cursor and returns a node built by a Create factory, or default when
 * the input does not match; callers test the result with MatcherOps.MλIsFail.
 * ColumnDefinitionOption tries several DB2 column options, among them EnforcedTrusted and
 * EnableDisableQueryOptimization, and then hands over to the ANSI base rule. EnforcedTrusted in
 * turn calls TrustedKeyword. Every rule records the cursor's RootIndex on entry and resets to it
 * on failure. Sub-rule calls are bracketed by Save with either Rollback or Sync and Commit, and
 * the λRedo bit flags let a rule retry once without an optional leading keyword.
 */
namespace Miberia.DB2.Sql.Parser
{
   using global::Zenletia.Parsers.Coco;
   using global::Zenletia.Matchine.Runtime;
   using global::Zenletia.Matchine.Runtime.Collections;
   using global::Zenletia.Matchine.Runtime.Matcher;

   using global::Miberia.AnsiSql.Parser;
   using global::Miberia.AnsiSql.AST;

   using global::Miberia.DB2.Sql.Ast;

   using MatcherOps = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

   public partial class Db2Parser
   {
      private Db2UnderClause UnderTypedTableOption(in Fragment<Token> s)
      {
         var c = default(CursorForFragment<Token>);
         var l = default(int);
         var p = default(Token);
         var r = default(SqlName);
         var t = default(SqlName);
         var w = default(Token);
         var @as = default(Token);
         var by = default(Token);
         var f = default(Fragment<Token>);

         if (!s.MλAlloc(out c))
         {
            goto Fails;
         }

         // l keeps the starting RootIndex so that every failure path can Reset the cursor back to
         // where the rule began.
         l = c.c.RootIndex;

         //UNDER$
         if (!c.c.MoveNext())
         {
            goto Fails;
         }
         // A null token counts as a mismatch, the same as a wrong keyword.
         if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._UNDER, this, default(RObjectType)))
         {
            this.MλFailed(c.c.Value);
            goto Fails;
         }
         this.MλMatched(c.c.Value);
         p = c.c.Value;
         // Saves the position before delegating to Name. Name's failure is followed by Rollback,
         // and its success by Sync and Commit.
         c.c.Save();

         //Name$
         f = c.c.CreateFragment();
         // Name parses a fragment that starts at the current cursor position. Its failure is
         // detected with MλIsFail, not with a null check.
         r = this.Name(in f);
         if (MatcherOps.MλIsFail(r))
         {
            c.c.Rollback();
            goto Fails;
         }
         c.c.Sync();
         c.c.Commit();
         t = r;

         //INHERIT$
         if (!c.c.MoveNext())
         {
            goto Fails;
         }
         if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.DB2.Sql.Parser.Tokens._INHERIT, this, default(RObjectType)))
         {
            this.MλFailed(c.c.Value);
            goto Fails;
         }
         this.MλMatched(c.c.Value);
         w = c.c.Value;

         //SELECT$
         if (!c.c.MoveNext())
         {
            goto Fails;
         }
         if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SELECT, this, default(RObjectType)))
         {
            this.MλFailed(c.c.Value);
            goto Fails;
         }
         this.MλMatched(c.c.Value);
         @as = c.c.Value;

         //PRIVILEGES$
         if (!c.c.MoveNext())
         {
            goto Fails;
         }
         if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._PRIVILEGES, this, default(RObjectType)))
         {
            this.MλFailed(c.c.Value);
            goto Fails;
         }
         this.MλMatched(c.c.Value);
         by = c.c.Value;
         // All five parts have matched, so control skips the failure block.
         goto End;

         Fails:

         c.c.Reset(l);
         goto Finally;

         // Only the success path calls SyncParent before building the node; the failure path
         // resets to l instead.
         End:

         c.c.SyncParent();
         return this.CreateUnderTypedTableOption(p, t, w, @as, by);

         // default is the failure value that callers test with MλIsFail.
         Finally:

         return default;
      }

      /// <summary>
      /// Works as an ordered choice in which the first alternative that succeeds is returned, so
      /// earlier alternatives take priority over later ones. Each attempt allocates a fresh cursor
      /// from s, so every alternative starts at the beginning of the fragment, however far a failed
      /// attempt advanced. If all eleven DB2 alternatives fail, the ANSI base rule is given the
      /// untouched fragment.
      /// </summary>
      protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s)
      {
         var c = default(CursorForFragment<Token>);
         var l = default(int);
         var f = default(Fragment<Token>);

         //( ColumnOptionInlineLength$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var inlineLength = this.ColumnOptionInlineLength(in f);
            if (MatcherOps.MλIsFail(inlineLength))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return inlineLength;
            }
         }
         // Resets to the attempt's starting index before the next alternative is tried.
         c.c.Reset(l);

         //| EnforcedTrusted$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var enforcedTrusted = this.EnforcedTrusted(in f);
            if (MatcherOps.MλIsFail(enforcedTrusted))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return enforcedTrusted;
            }
         }
         c.c.Reset(l);

         //| EnableDisableQueryOptimization$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var queryOptimization = this.EnableDisableQueryOptimization(in f);
            if (MatcherOps.MλIsFail(queryOptimization))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return queryOptimization;
            }
         }
         c.c.Reset(l);

         //| ColumnOptionCompressSystem$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var compressSystem = this.ColumnOptionCompressSystem(in f);
            if (MatcherOps.MλIsFail(compressSystem))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return compressSystem;
            }
         }
         c.c.Reset(l);

         //| ColumnOptionSecuredWith$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var securedWith = this.ColumnOptionSecuredWith(in f);
            if (MatcherOps.MλIsFail(securedWith))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return securedWith;
            }
         }
         c.c.Reset(l);

         //| ColumnOptionHidden$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var hidden = this.ColumnOptionHidden(in f);
            if (MatcherOps.MλIsFail(hidden))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return hidden;
            }
         }
         c.c.Reset(l);

         //| ColumnOptionScope$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var scope = this.ColumnOptionScope(in f);
            if (MatcherOps.MλIsFail(scope))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return scope;
            }
         }
         c.c.Reset(l);

         //| ColumnOptionReadOnly$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var readOnly = this.ColumnOptionReadOnly(in f);
            if (MatcherOps.MλIsFail(readOnly))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return readOnly;
            }
         }
         c.c.Reset(l);

         //| LobOption$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var lobOption = this.LobOption(in f);
            if (MatcherOps.MλIsFail(lobOption))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return lobOption;
            }
         }
         c.c.Reset(l);

         //| CcssiClause$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var ccsid = this.CcssiClause(in f);
            if (MatcherOps.MλIsFail(ccsid))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return ccsid;
            }
         }
         c.c.Reset(l);

         //| ForStringSubtypeData$
         if (s.MλAlloc(out c))
         {
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            var subtypeData = this.ForStringSubtypeData(in f);
            if (MatcherOps.MλIsFail(subtypeData))
            {
               c.c.Rollback();
            }
            else
            {
               c.c.Sync();
               c.c.Commit();
               c.c.SyncParent();
               return subtypeData;
            }
         }
         // After the last DB2 alternative fails, parsing falls back to
         // base.ColumnDefinitionOption.
         c.c.Reset(l);

         //)
         return base.ColumnDefinitionOption(in s);
      }

      /// <summary>
      /// Parses [NOT] ENFORCED [TrustedKeyword]. In λRedo, bit 2 marks that the attempt without NOT
      /// is used up, and bit 1 marks that the optional TrustedKeyword has been skipped. For the
      /// input ENFORCED TRUSTED, the first token is not NOT, so Retry restores, sets bit 2 and
      /// reads ENFORCED at Begin; TrustedKeyword then matches TRUSTED.
      /// </summary>
      protected virtual Db2EnforcedTrusted EnforcedTrusted(in Fragment<Token> s)
      {
         var c = default(CursorForFragment<Token>);
         uint λRedo = default(uint);
         var l = default(int);
         var r = default(Token);
         var t = default(Token);
         var w = default(Db2TrustedKeyword);
         var @as = default(Db2TrustedKeyword);
         // by and cd hold the empty values that a retry puts back when it drops an optional part.
         // by is the result without a keyword, and cd is the token used when there is no NOT.
         var by = @as;
         var cd = r;
         var f = default(Fragment<Token>);

         if (!s.MλAlloc(out c))
         {
            goto Fails;
         }

         l = c.c.RootIndex;

         c.c.Save();

         //( NOT$
         if (!c.c.MoveNext())
         {
            // With no token at all, bit 2 is set so that Retry will not try again, and ENFORCED
            // then fails at end of input.
            λRedo |= 2;
         }
         else
         {
            λRedo &= ~2u;

            cd = r;
            // A first token other than NOT sends control to Retry, which reads that same token
            // again as ENFORCED.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)))
            {
               this.MλFailed(c.c.Value);
               goto Retry;
            }
            this.MλMatched(c.c.Value);
            r = c.c.Value;
         }

         //)

         Begin:

         //ENFORCED$
         if (!c.c.MoveNext())
         {
            goto Retry;
         }
         if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ENFORCED, this, default(RObjectType)))
         {
            this.MλFailed(c.c.Value);
            // If NOT has matched, a mismatch here still retries from the start without NOT. For
            // NOT X, the retry tests NOT as ENFORCED and then fails for good.
            goto Retry;
         }
         this.MλMatched(c.c.Value);
         t = c.c.Value;
         // This position after ENFORCED is where the Fails block restores to when the optional
         // keyword is skipped.
         c.c.Save();

         // Clearing bit 1 lets the Fails block treat the missing keyword as allowed, not as an
         // error.
         λRedo &= ~1u;

         by = @as;

         // ( TrustedKeyword$
         c.c.Save();
         f = c.c.CreateFragment();
         // TrustedKeyword may begin with its own NOT. NOT ENFORCED NOT TRUSTED gives r=NOT,
         // t=ENFORCED and a keyword node that carries the second NOT.
         w = this.TrustedKeyword(in f);
         if (MatcherOps.MλIsFail(w))
         {
            c.c.Rollback();
         }
         else
         {
            c.c.Sync();
            c.c.Commit();
            @as = w;
            goto End;
         }

         // Reached when TrustedKeyword fails. The rule sets bit 1, restores to the position after
         // ENFORCED and ends with @as set to by, so ENFORCED alone still succeeds without a
         // keyword.
         Fails:

         if ((λRedo & 1) == 0)
         {
            λRedo |= 1;
            c.c.Restore();
            @as = by;

            // )
            goto End;
         }
         c.c.Rollback();

         // Only runs while bit 2 is clear, so the rule restores and reparses from Begin at most
         // once. r is cleared back to cd so that a NOT matched earlier is discarded.
         Retry:

         if ((λRedo & 2) == 0)
         {
            c.c.Restore();

            λRedo |= 2;

            r = cd;
            goto Begin;
         }
         // Both ways have been tried, so the rule rolls back, resets to the start and returns
         // default.
         c.c.Rollback();

         c.c.Reset(l);
         goto Finally;

         End:

         c.c.SyncParent();
         // r is default when no NOT was kept, and @as is default when no trusted keyword followed.
         return this.CreateEnforcedTrusted(r, t, @as);

         Finally:

         return default;
      }

      /// <summary>
      /// Parses [NOT] TRUSTED, with bit 1 of λRedo marking that the attempt without NOT has been
      /// used. TRUSTED gives r=default and t=TRUSTED. NOT TRUSTED gives r=NOT and t=TRUSTED. NOT
      /// FOO matches NOT, fails on FOO, retries with NOT read as TRUSTED, and returns default.
      /// </summary>
      protected virtual Db2TrustedKeyword TrustedKeyword(in Fragment<Token> s)
      {
         var c = default(CursorForFragment<Token>);
         uint λRedo = default(uint);
         var l = default(int);
         var r = default(Token);
         var t = default(Token);
         var w = r;

         if (!s.MλAlloc(out c))
         {
            goto Fails;
         }

         l = c.c.RootIndex;

         c.c.Save();

         //( NOT$
         if (!c.c.MoveNext())
         {
            // With no token, the bit is set so that Fails gives up at once instead of retrying.
            λRedo |= 1;
         }
         else
         {
            λRedo &= ~1u;

            w = r;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)))
            {
               this.MλFailed(c.c.Value);
               // A first token other than NOT goes to Fails, which retries the same token as
               // TRUSTED.
               goto Fails;
            }
            this.MλMatched(c.c.Value);
            r = c.c.Value;
         }

         //)

         Begin:

         //TRUSTED$
         if (c.c.MoveNext())
         {
            // A mismatch, or end of input, falls through to Fails instead of jumping there.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._TRUSTED, this, default(RObjectType)))
            {
               this.MλFailed(c.c.Value);
            }
            else
            {
               this.MλMatched(c.c.Value);
               t = c.c.Value;
               goto End;
            }
         }

         // On the first failure the rule restores, sets the bit, resets r to the empty w and tries
         // TRUSTED again. On a second failure it rolls back and resets.
         Fails:

         if ((λRedo & 1) == 0)
         {
            c.c.Restore();
            λRedo |= 1;

            r = w;
            goto Begin;
         }
         c.c.Rollback();

         c.c.Reset(l);
         goto Finally;

         End:

         c.c.SyncParent();
         // r is the NOT token only when the first pass succeeded.
         return this.CreateTrustedKeyword(r, t);

         Finally:

         return default;
      }

      /// <summary>
      /// Parses { ENABLE | DISABLE } QUERY OPTIMIZATION. The first token is read once, before Save,
      /// and bit 1 of λRedo marks that DISABLE has been tried. ENABLE QUERY OPTIMIZATION and
      /// DISABLE QUERY OPTIMIZATION each pass their three tokens to
      /// CreateEnableDisableQueryOptimization.
      /// </summary>
      protected virtual Db2EnableDisableQueryOptimization EnableDisableQueryOptimization(in Fragment<Token> s)
      {
         var c = default(CursorForFragment<Token>);
         uint λRedo = default(uint);
         var l = default(int);
         var r = default(Token);
         var t = default(Token);
         var w = default(Token);

         if (!s.MλAlloc(out c))
         {
            goto Fails;
         }

         l = c.c.RootIndex;

         if (!c.c.MoveNext())
         {
            // Empty input goes to Abort, which skips Rollback because no Save has happened yet.
            goto Abort;
         }

         // Save comes after the first token, so Restore brings the cursor back to that token.
         c.c.Save();

         λRedo &= ~1u;

         //{ ENABLE$
         if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType)))
         {
            this.MλFailed(c.c.Value);
            // On a mismatch the rule jumps straight to Retry without Restore. The cursor is still
            // on the first token, so the DISABLE test sees the same token.
            goto Retry;
         }
         this.MλMatched(c.c.Value);

         // r takes whichever of ENABLE or DISABLE matched.
         Begin:

         r = c.c.Value;

         //QUERY$
         if (c.c.MoveNext())
         {
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._QUERY, this, default(RObjectType)))
            {
               this.MλFailed(c.c.Value);
            }
            else
            {
               this.MλMatched(c.c.Value);
               t = c.c.Value;

               //OPTIMIZATION$
               if (c.c.MoveNext())
               {
                  if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.DB2.Sql.Parser.Tokens._OPTIMIZATION, this, default(RObjectType)))
                  {
                     this.MλFailed(c.c.Value);
                  }
                  else
                  {
                     this.MλMatched(c.c.Value);
                     w = c.c.Value;
                     goto End;
                  }
               }
            }
         }

         // Reached when QUERY or OPTIMIZATION is missing. After ENABLE, the DISABLE test then
         // fails on the same first token. After DISABLE, bit 1 is already set, so the rule fails.
         Fails:

         c.c.Restore();

         Retry:

         if ((λRedo & 1) == 0)
         {
            // Setting the bit means DISABLE is tried once. It is tested against the current Value
            // without calling MoveNext.
            λRedo |= 1;

            //| DISABLE$
            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)))
            {
               this.MλMatched(c.c.Value);
               goto Begin;
            }
            this.MλFailed(c.c.Value);
         }

         //}
         c.c.Rollback();

         Abort:

         c.c.Reset(l);
         goto Finally;

         End:

         c.c.SyncParent();
         // r holds ENABLE or DISABLE, t holds QUERY and w holds OPTIMIZATION.
         return this.CreateEnableDisableQueryOptimization(r, t, w);

         Finally:

         return default;
      }

      protected override SqlDefaultClause DefaultClause(in Fragment<Token> s)
      {
         var c = default(CursorForFragment<Token>);
         uint λRedo = default(uint);
         var l = default(int);
         var r = default(Token);
         var t = default(Token);
         var w = default(SqlDefaultOption);
         var @as = default(SqlDefaultOption);
         var by = @as;
         var cd = r;
         var f = default(Fragment<Token>);

         if (!s.MλAlloc(out c))
         {
            goto Fails;
         }

         l = c.c.RootIndex;

         c.c.Save();

         //( WITH$
         if (!c.c.MoveNext())
         {
            // With no token, bit 2 is set, so the later DEFAULT failure does not lead to a retry.
            λRedo |= 2;
         }
         else
         {
            λRedo &= ~2u;

            cd = r;
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
            {
               this.MλFailed(c.c.Value);
               // A first token other than WITH is reread as DEFAULT through Retry.
               goto Retry;
            }
            this.MλMatched(c.c.Value);
            r = c.c.Value;
         }

         //)

         Begin:

         //DEFAULT$
         if (!c.c.MoveNext())
         {
            goto Retry;
         }
         if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
         {
            this.MλFailed(c.c.Value);
            goto Retry;
         }
         this.MλMatched(c.c.Value);
         t = c.c.Value;
         c.c.Save();

         // Clearing bit 1 makes a failed DefaultOption a skip rather than a failure of the clause.
         λRedo &= ~1u;

         by = @as;

         // ( DefaultOption$
         c.c.Save();
         f = c.c.CreateFragment();
         w = this.DefaultOption(in f);
         if (MatcherOps.MλIsFail(w))
         {
            c.c.Rollback();
         }
         else
         {
            c.c.Sync();
            c.c.Commit();
            @as = w;
            goto End;
         }

         // When DefaultOption fails, the rule restores to the position after DEFAULT and finishes
         // with @as set to the empty by.
         Fails:

         if ((λRedo & 1) == 0)
         {
            λRedo |= 1;
            c.c.Restore();
            @as = by;

            // )
            goto End;
         }
         c.c.Rollback();

         // Only runs while bit 2 is clear, so the rule restarts at most once without WITH,
         // clearing r to cd.
         Retry:

         if ((λRedo & 2) == 0)
         {
            c.c.Restore();

            λRedo |= 2;

            r = cd;
            goto Begin;
         }
         // Both the form with WITH and the form without it have failed, so the rule rolls back,
         // resets and returns default.
         c.c.Rollback();

         c.c.Reset(l);
         goto Finally;

         End:

         c.c.SyncParent();
         // r is default when no WITH was kept, and @as is default when no option followed.
         return this.CreateDefaultClause(r, t, @as);

         Finally:

         return default;
      }
   }
}
