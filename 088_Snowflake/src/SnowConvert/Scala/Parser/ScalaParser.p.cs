/*
 * Parses Scala type parameters, self types and class parameter clauses from a token fragment, as
 * part of a backtracking recursive-descent parser whose methods return an AST node or null. Every
 * method allocates a cursor over its fragment and hands each sub-rule a child fragment made with
 * CreateFragment. On success a method calls SyncParent before returning; on failure it calls Reset
 * with its start index. Optional elements are tracked by bits in a mask m: when an optional
 * element fails, or something after it fails once it has matched, its bit is set and parsing
 * resumes without it. A second failure on the same bit abandons the rule, repeated elements are
 * gathered by AddBinding loops, and alternatives are tried in order with the first success
 * returned.
 */
namespace Snowflake.SnowConvert.Scala.Parser {
  public partial class ScalaParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource> {
    /// <summary>
    /// Matches an optional TypeParamClause, an optional LowerType and an optional UpperType, then
    /// any number of ViewType and ColonType elements, and builds the node around the caller's id.
    /// Absent optionals reach CreateTypeParamId as null.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclTypeParamId TypeParamId(Snowflake.SnowConvert.Scala.AST.SclIdent id, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      // Bit 4 of m guards the TypeParamClause, bit 2 the LowerType and bit 1 the UpperType; p
      // keeps the start index for the final Reset.
      uint m = 00000000u; var p = default(int);
      var t = default(Snowflake.SnowConvert.Scala.AST.SclTypeParamClause);
      var x = default(Snowflake.SnowConvert.Scala.AST.SclTypeParamClause);
      var @as = default(Snowflake.SnowConvert.Scala.AST.SclLowerType);
      var at = default(Snowflake.SnowConvert.Scala.AST.SclLowerType);
      var by = default(Snowflake.SnowConvert.Scala.AST.SclUpperType);
      var ch = default(Snowflake.SnowConvert.Scala.AST.SclUpperType);
      var cl = default(Snowflake.SnowConvert.Scala.AST.SclViewType);
      var df = default(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclViewType>);
      var @do = default(Snowflake.SnowConvert.Scala.AST.SclColonType);
      var dp = default(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclColonType>);
      var dq = default(int);
      var dr = default(int);
      // ds, dt and du snapshot ch, at and x before each optional attempt, so dropping that element
      // puts its slot back to the snapshot.
      var ds = ch;
      var dt = at;
      var du = x;
      if (!s.MλAlloc(ref c)) goto IL_0003;
      p = c.c.RootIndex;
      c.c.Save(); // @t
      // 4294967291u is ~4u (0xFFFFFFFB), so this clears only bit 4, marking the clause as not yet
      // dropped.
      m &= 4294967291u;
      du = x;
      // The outer Save comes before the optional element and is paired with the Restore in the
      // IL_0005 branch; this inner Save brackets just the sub-call and is rolled back or committed
      // right after it.
      c.c.Save(); // @t'
      var dv0 = c.c.CreateFragment();
      t = TypeParamClause(in dv0);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) {
        c.c.Rollback();
        // With bit 4 clear, IL_0005 sets it (m goes 0 to 4), calls Restore, resets x to du and
        // resumes at IL_0000, so a missing clause is simply skipped.
        goto IL_0005;
      } else {
        // Sync comes before Commit, so the tokens the sub-rule consumed stay consumed when its
        // checkpoint is closed.
        c.c.Sync();
        c.c.Commit();
        x = t;
      }
      IL_0000:
      c.c.Save(); // @x
      // 4294967293u is ~2u, clearing bit 2 for the LowerType attempt.
      m &= 4294967293u;
      dt = at;
      c.c.Save(); // @t'
      var dv1 = c.c.CreateFragment();
      @as = LowerType(in dv1);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@as)) {
        c.c.Rollback();
        // Goes to IL_0004; with bit 2 clear, that branch drops the LowerType and continues at
        // IL_0001.
        goto IL_0004;
      } else {
        c.c.Sync();
        c.c.Commit();
        at = @as;
      }
      IL_0001:
      c.c.Save(); // @x'
      // 4294967294u is ~1u, clearing bit 1 for the UpperType attempt.
      m &= 4294967294u;
      ds = ch;
      c.c.Save(); // @t''
      var dv2 = c.c.CreateFragment();
      by = UpperType(in dv2);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(by)) {
        c.c.Rollback();
        // With bit 1 clear, IL_0003 drops the UpperType and continues at the list loops.
        goto IL_0003;
      } else {
        c.c.Sync();
        c.c.Commit();
        ch = by;
      }
      IL_0002:
      dr = df == null ? 0 : df.Count;
      for (;;) {
        c.c.Save(); // @cl
        var dv3 = c.c.CreateFragment();
        cl = ViewType(in dv3);;
        // The first ViewType that fails ends the loop, so zero matches leave df as it was.
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cl)) {
          c.c.Rollback(); // @cl
          break;
        }
        c.c.Sync(); // @cl
        c.c.Commit(); // @cl
        // dr is refreshed after every successful add, so it always equals the number of ViewType
        // nodes actually matched.
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref df, cl);;
        dr = df == null ? 0 : df.Count;
      }
      // Cuts df back to dr entries, keeping exactly the matched elements.
      Zenletia.Matchine.Runtime.MatcherOps.SetLength(df, dr);
      dq = dp == null ? 0 : dp.Count;
      // Same collect-until-failure pattern as above, this time for ColonType into dp with dq as
      // its length.
      for (;;) {
        c.c.Save(); // @do
        var dv4 = c.c.CreateFragment();
        @do = ColonType(in dv4);;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@do)) {
          c.c.Rollback(); // @do
          break;
        }
        c.c.Sync(); // @do
        c.c.Commit(); // @do
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dp, @do);;
        dq = dp == null ? 0 : dp.Count;
      }
      Zenletia.Matchine.Runtime.MatcherOps.SetLength(dp, dq);
      // Reached once every element has been matched or skipped, since the loops cannot fail.
      goto IL_0006;
      IL_0003:
      if (0u == (m & 1u)) { m |= 1u; c.c.Restore(); ch = ds; goto IL_0002; } else c.c.Rollback();
      IL_0004:
      if (0u == (m & 2u)) { m |= 2u; c.c.Restore(); at = dt; goto IL_0001; } else c.c.Rollback();
      IL_0005:
      if (0u == (m & 4u)) { m |= 4u; c.c.Restore(); x = du; goto IL_0000; } else c.c.Rollback();
      c.c.Reset(p);
      goto IL_0007;
      IL_0006:
      c.c.SyncParent();
      // Passes x, at and ch, each either a matched node or null, along with the two lists, which
      // stay null if nothing was added.
      return CreateTypeParamId(id, x, at, ch, df, dp);
      IL_0007:;
      return null;
    }

    /// <summary>
    /// Same element sequence and retry scheme as TypeParamId, but the result is built around the
    /// underscore token und through CreateTypeParamUnderscore.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclTypeParamUnderscore TypeParamUnderscore(Zenletia.Parsers.Coco.Token und, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      uint m = 00000000u; var p = default(int);
      var t = default(Snowflake.SnowConvert.Scala.AST.SclTypeParamClause);
      var x = default(Snowflake.SnowConvert.Scala.AST.SclTypeParamClause);
      var @as = default(Snowflake.SnowConvert.Scala.AST.SclLowerType);
      var at = default(Snowflake.SnowConvert.Scala.AST.SclLowerType);
      var by = default(Snowflake.SnowConvert.Scala.AST.SclUpperType);
      var ch = default(Snowflake.SnowConvert.Scala.AST.SclUpperType);
      var cl = default(Snowflake.SnowConvert.Scala.AST.SclViewType);
      var df = default(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclViewType>);
      var @do = default(Snowflake.SnowConvert.Scala.AST.SclColonType);
      var dp = default(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclColonType>);
      var dq = default(int);
      var dr = default(int);
      var ds = ch;
      var dt = at;
      var du = x;
      if (!s.MλAlloc(ref c)) goto IL_0003;
      p = c.c.RootIndex;
      c.c.Save(); // @t
      // Clears bit 4 (~4u) before the optional TypeParamClause, as in TypeParamId.
      m &= 4294967291u;
      du = x;
      c.c.Save(); // @t'
      var dv0 = c.c.CreateFragment();
      t = TypeParamClause(in dv0);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) {
        c.c.Rollback();
        // With bit 4 clear, IL_0005 skips the clause and continues at IL_0000 with x reset to du.
        goto IL_0005;
      } else {
        c.c.Sync();
        c.c.Commit();
        x = t;
      }
      IL_0000:
      c.c.Save(); // @x
      m &= 4294967293u;
      dt = at;
      c.c.Save(); // @t'
      var dv1 = c.c.CreateFragment();
      @as = LowerType(in dv1);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@as)) {
        c.c.Rollback();
        goto IL_0004;
      } else {
        c.c.Sync();
        c.c.Commit();
        at = @as;
      }
      IL_0001:
      c.c.Save(); // @x'
      m &= 4294967294u;
      ds = ch;
      c.c.Save(); // @t''
      var dv2 = c.c.CreateFragment();
      by = UpperType(in dv2);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(by)) {
        c.c.Rollback();
        goto IL_0003;
      } else {
        c.c.Sync();
        c.c.Commit();
        ch = by;
      }
      IL_0002:
      dr = df == null ? 0 : df.Count;
      for (;;) {
        c.c.Save(); // @cl
        var dv3 = c.c.CreateFragment();
        cl = ViewType(in dv3);;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cl)) {
          c.c.Rollback(); // @cl
          break;
        }
        c.c.Sync(); // @cl
        c.c.Commit(); // @cl
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref df, cl);;
        dr = df == null ? 0 : df.Count;
      }
      // Trims df to dr, the count after the last ViewType that matched.
      Zenletia.Matchine.Runtime.MatcherOps.SetLength(df, dr);
      dq = dp == null ? 0 : dp.Count;
      for (;;) {
        c.c.Save(); // @do
        var dv4 = c.c.CreateFragment();
        @do = ColonType(in dv4);;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@do)) {
          c.c.Rollback(); // @do
          break;
        }
        c.c.Sync(); // @do
        c.c.Commit(); // @do
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dp, @do);;
        dq = dp == null ? 0 : dp.Count;
      }
      // Trims dp to dq, the count after the last ColonType that matched.
      Zenletia.Matchine.Runtime.MatcherOps.SetLength(dp, dq);
      goto IL_0006;
      IL_0003:
      if (0u == (m & 1u)) { m |= 1u; c.c.Restore(); ch = ds; goto IL_0002; } else c.c.Rollback();
      IL_0004:
      if (0u == (m & 2u)) { m |= 2u; c.c.Restore(); at = dt; goto IL_0001; } else c.c.Rollback();
      IL_0005:
      if (0u == (m & 4u)) { m |= 4u; c.c.Restore(); x = du; goto IL_0000; } else c.c.Rollback();
      c.c.Reset(p);
      goto IL_0007;
      IL_0006:
      c.c.SyncParent();
      // und, together with the matched or null optionals and the two lists, becomes the node.
      return CreateTypeParamUnderscore(und, x, at, ch, df, dp);
      IL_0007:;
      return null;
    }

    /// <summary>
    /// Matches a _VIEWTYPE token followed by a Type; both are required, and the token and type are
    /// passed to CreateViewType.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclViewType ViewType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var p = default(int);
      var t = default(Zenletia.Parsers.Coco.Token);
      var x = default(Snowflake.SnowConvert.Scala.AST.SclType);
      var @as = default(Snowflake.SnowConvert.Scala.AST.SclType);
      if (s.MλAlloc(ref c)) {
        p = c.c.RootIndex;
        if (c.c.MoveNext()) {
          // A null current token counts as a match only when Tokens._VIEWTYPE is also null;
          // otherwise the token's own MλMatch decides.
          if ((c.c.Value == null ? /* ?_VIEWTYPE = */ Tokens._VIEWTYPE == null : c.c.Value.MλMatch(/* _VIEWTYPE = */ Tokens._VIEWTYPE, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
            // MλMatched is called on a hit and MλFailed on a miss; when MoveNext finds no token,
            // neither is called.
            this.MλMatched(c.c.Value); // _VIEWTYPE
            t = c.c.Value; // _VIEWTYPE
            c.c.Save(); // @t
            var dv0 = c.c.CreateFragment();
            x = Type(in dv0);;
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x)) {
              c.c.Rollback();
            } else {
              c.c.Sync();
              c.c.Commit();
              @as = x;
              goto IL_0000;
            }
          } else this.MλFailed(c.c.Value);
        }
      }
      // Reached when tokens run out, the token does not match, or Type fails, so the cursor goes
      // back to its start and null is returned.
      c.c.Reset(p);
      goto IL_0001;
      IL_0000:
      c.c.SyncParent();
      return CreateViewType(t, @as);
      IL_0001:;
      return null;
    }

    /// <summary>
    /// Ordered choice: the this-form is tried first, and the identifier-form only if it fails.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclSelfType SelfType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var p = default(int);
      var t = default(Snowflake.SnowConvert.Scala.AST.SclSelfTypeThis);
      var x = default(Snowflake.SnowConvert.Scala.AST.SclSelfTypeThis);
      if (s.MλAlloc(ref c)) {
        p = c.c.RootIndex;
        c.c.Save(); // @t
        var dv0 = c.c.CreateFragment();
        t = SelfTypeThis(in dv0);;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          x = t;
          goto IL_0000;
        }
      }
      // Resets before the second alternative, which allocates a new cursor from the same fragment
      // s and so starts on the same tokens.
      c.c.Reset(p);
      goto IL_0001;
      IL_0000:
      c.c.SyncParent();
      return x;
      IL_0001:;
      var @as = default(Snowflake.SnowConvert.Scala.AST.SclSelfTypeId);
      var at = default(Snowflake.SnowConvert.Scala.AST.SclSelfTypeId);
      // Second alternative: a SelfTypeId parsed from the start of s.
      if (s.MλAlloc(ref c)) {
        p = c.c.RootIndex;
        c.c.Save(); // @as
        var dv1 = c.c.CreateFragment();
        @as = SelfTypeId(in dv1);;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@as)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          at = @as;
          goto IL_0002;
        }
      }
      c.c.Reset(p);
      goto IL_0003;
      IL_0002:
      c.c.SyncParent();
      return at;
      IL_0003:;
      // Both alternatives failed.
      return null;
    }

    /// <summary>
    /// Requires _THIS, _COLON, a Type and _RIGHTARROW in that order; any missing piece resets the
    /// cursor and yields null.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclSelfTypeThis SelfTypeThis(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var p = default(int);
      var t = default(Zenletia.Parsers.Coco.Token);
      var x = default(Zenletia.Parsers.Coco.Token);
      var @as = default(Snowflake.SnowConvert.Scala.AST.SclType);
      var at = default(Snowflake.SnowConvert.Scala.AST.SclType);
      var by = default(Zenletia.Parsers.Coco.Token);
      if (s.MλAlloc(ref c)) {
        p = c.c.RootIndex;
        if (c.c.MoveNext()) {
          if ((c.c.Value == null ? /* ?_THIS = */ Tokens._THIS == null : c.c.Value.MλMatch(/* _THIS = */ Tokens._THIS, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
            this.MλMatched(c.c.Value); // _THIS
            t = c.c.Value; // _THIS
            if (c.c.MoveNext()) {
              if ((c.c.Value == null ? /* ?_COLON = */ Tokens._COLON == null : c.c.Value.MλMatch(/* _COLON = */ Tokens._COLON, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                this.MλMatched(c.c.Value); // _COLON
                x = c.c.Value; // _COLON
                // The Type is parsed only after both leading tokens have matched; the colon token
                // is kept in x for the node.
                c.c.Save(); // @x
                var dv0 = c.c.CreateFragment();
                @as = Type(in dv0);;
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@as)) {
                  c.c.Rollback();
                } else {
                  c.c.Sync();
                  c.c.Commit();
                  at = @as;
                  if (c.c.MoveNext()) {
                    if ((c.c.Value == null ? /* ?_RIGHTARROW = */ Tokens._RIGHTARROW == null : c.c.Value.MλMatch(/* _RIGHTARROW = */ Tokens._RIGHTARROW, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                      this.MλMatched(c.c.Value); // _RIGHTARROW
                      by = c.c.Value; // _RIGHTARROW
                      // All four parts matched, and each is passed to CreateSelfTypeThis.
                      goto IL_0000;
                    } else this.MλFailed(c.c.Value);
                  }
                }
              } else this.MλFailed(c.c.Value);
            }
          } else this.MλFailed(c.c.Value);
        }
      }
      c.c.Reset(p);
      goto IL_0001;
      IL_0000:
      c.c.SyncParent();
      return CreateSelfTypeThis(t, x, at, by);
      IL_0001:;
      return null;
    }

    /// <summary>
    /// Matches a required Ident, an optional ColonType and a required _RIGHTARROW.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclSelfTypeId SelfTypeId(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var m = 00000000u; var p = default(int);
      var t = default(Snowflake.SnowConvert.Scala.AST.SclIdent);
      var x = default(Snowflake.SnowConvert.Scala.AST.SclIdent);
      var @as = default(Snowflake.SnowConvert.Scala.AST.SclColonType);
      var at = default(Snowflake.SnowConvert.Scala.AST.SclColonType);
      var by = default(Zenletia.Parsers.Coco.Token);
      var ch = at;
      if (!s.MλAlloc(ref c)) goto IL_0001;
      p = c.c.RootIndex;
      c.c.Save(); // @t
      var dv0 = c.c.CreateFragment();
      t = Ident(in dv0);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) {
        c.c.Rollback();
        // A missing Ident skips the retry logic entirely and goes straight to Reset.
        goto IL_0002;
      } else {
        c.c.Sync();
        c.c.Commit();
        x = t;
      }
      c.c.Save(); // @x
      // Clears bit 1 (~1u), the only optional bit this rule uses.
      m &= 4294967294u;
      ch = at;
      c.c.Save(); // @t'
      var dv1 = c.c.CreateFragment();
      @as = ColonType(in dv1);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@as)) {
        c.c.Rollback();
        // A failed ColonType enters IL_0001, which sets bit 1, resets at to ch (null) and tries
        // the arrow.
        goto IL_0001;
      } else {
        c.c.Sync();
        c.c.Commit();
        at = @as;
      }
      IL_0000:
      if (c.c.MoveNext()) {
        if ((c.c.Value == null ? /* ?_RIGHTARROW = */ Tokens._RIGHTARROW == null : c.c.Value.MλMatch(/* _RIGHTARROW = */ Tokens._RIGHTARROW, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
          this.MλMatched(c.c.Value); // _RIGHTARROW
          by = c.c.Value; // _RIGHTARROW
          goto IL_0003;
        } else this.MλFailed(c.c.Value);
      }
      IL_0001:
      if (0u == (m & 1u)) { m |= 1u; c.c.Restore(); at = ch; goto IL_0000; } else c.c.Rollback();
      IL_0002:
      c.c.Reset(p);
      goto IL_0004;
      IL_0003:
      c.c.SyncParent();
      // at is null when the ColonType was skipped or dropped.
      return CreateSelfTypeId(x, at, by);
      IL_0004:;
      return null;
    }

    /// <summary>
    /// Collects any number of ClassParamClause nodes and then an optional ImplicitClassParams, and
    /// succeeds only if at least one of the two is present.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclClassParamClauses ClassParamClauses(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      uint m = 00000000u; var p = default(int);
      var t = default(int);
      var x = default(Snowflake.SnowConvert.Scala.AST.SclClassParamClause);
      var @as = default(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclClassParamClause>);
      var at = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
      var by = default(Snowflake.SnowConvert.Scala.AST.SclImplicitClassParams);
      var ch = default(Snowflake.SnowConvert.Scala.AST.SclImplicitClassParams);
      var cl = ch;
      var df = default(int);
      if (!s.MλAlloc(ref c)) goto IL_0001;
      // t, not p, is the start index here, because p is reused below as the slice start.
      t = c.c.RootIndex;
      // df holds the list length before the loop, 0 while @as is null.
      df = @as == null ? 0 : @as.Count;
      for (;;) {
        c.c.Save(); // @x
        var dv0 = c.c.CreateFragment();
        x = ClassParamClause(in dv0);;
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x)) {
          c.c.Rollback(); // @x
          break;
        }
        c.c.Sync(); // @x
        c.c.Commit(); // @x
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref @as, x);;
        df = @as == null ? 0 : @as.Count;
      }
      // Trims @as to df, the count after the last clause that matched.
      Zenletia.Matchine.Runtime.MatcherOps.SetLength(@as, df);
      // p is set one past the current root index and passed to CreateSlice as the slice start.
      p = c.c.RootIndex + 1;
      c.c.Save(); // @as
      // Clears bit 1 for the optional ImplicitClassParams.
      m &= 4294967294u;
      cl = ch;
      c.c.Save(); // @x'
      var dv1 = c.c.CreateFragment();
      by = ImplicitClassParams(in dv1);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(by)) {
        c.c.Rollback();
        // With bit 1 clear, IL_0001 sets it, resets ch to cl and re-enters IL_0000 without
        // implicit parameters.
        goto IL_0001;
      } else {
        c.c.Sync();
        c.c.Commit();
        ch = by;
      }
      IL_0000:
      c.c.CreateSlice(p, ref at);
      // A non-null clause list alone is enough for success.
      if (@as != null) {
        goto IL_0002;
      }
      // With no clauses, the implicit parameters must be present.
      if (null != ch) goto IL_0002;
      IL_0001:
      if (0u == (m & 1u)) { m |= 1u; c.c.Restore(); ch = cl; goto IL_0000; } else c.c.Rollback();
      c.c.Reset(t);
      goto IL_0003;
      IL_0002:
      c.c.SyncParent();
      // @as may be null when only implicit parameters matched, and ch may be null when only
      // clauses matched.
      return CreateClassParamClauses(@as, ch);
      IL_0003:;
      return null;
    }

    /// <summary>
    /// Two alternatives tried in order: a clause opening with '(' and 'implicit', and a
    /// parenthesised clause with optional ClassParams.
    /// </summary>
    private Snowflake.SnowConvert.Scala.AST.SclClassParamClause ClassParamClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      uint m = 00000000u; var p = default(int);
      if (s.MλAlloc(ref c)) {
        p = c.c.RootIndex;
        if (c.c.MoveNext()) {
          // First alternative: only checks for _LPAR followed by _IMPLICIT.
          if ((c.c.Value == null ? /* ?_LPAR = */ Tokens._LPAR == null : c.c.Value.MλMatch(/* _LPAR = */ Tokens._LPAR, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
            this.MλMatched(c.c.Value); // _LPAR
            if (c.c.MoveNext()) {
              if ((c.c.Value == null ? /* ?_IMPLICIT = */ Tokens._IMPLICIT == null : c.c.Value.MλMatch(/* _IMPLICIT = */ Tokens._IMPLICIT, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
                this.MλMatched(c.c.Value); // _IMPLICIT
                goto IL_0000;
              } else this.MλFailed(c.c.Value);
            }
          } else this.MλFailed(c.c.Value);
        }
      }
      c.c.Reset(p);
      goto IL_0001;
      IL_0000:
      c.c.SyncParent();
      // A match of the first alternative still returns null, the same value as a failed match, so
      // this method never yields a clause for such input and the second alternative is not tried.
      return null;
      IL_0001:;
      // Second alternative, run only when the first did not match: it allocates a fresh cursor
      // from s and requires _LPAR, optional ClassParams and _RPAR.
      var x = default(Zenletia.Parsers.Coco.Token);
      var @as = default(Snowflake.SnowConvert.Scala.AST.SclClassParams);
      var at = default(Snowflake.SnowConvert.Scala.AST.SclClassParams);
      var by = default(Zenletia.Parsers.Coco.Token);
      var ch = at;
      if (!s.MλAlloc(ref c)) goto IL_0003;
      p = c.c.RootIndex;
      if (!c.c.MoveNext()) {
        // No token or no _LPAR means no clause, so control goes straight to IL_0004 without the
        // optional retry.
        goto IL_0004;
      }
      if (!(c.c.Value == null ? /* ?_LPAR = */ Tokens._LPAR == null : c.c.Value.MλMatch(/* _LPAR = */ Tokens._LPAR, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
        this.MλFailed(c.c.Value);
        goto IL_0004;
      }
      this.MλMatched(c.c.Value); // _LPAR
      x = c.c.Value; // _LPAR
      c.c.Save(); // @as
      // Clears bit 1 for the optional ClassParams.
      m &= 4294967294u;
      ch = at;
      c.c.Save(); // @at
      var dv0 = c.c.CreateFragment();
      @as = ClassParams(in dv0);;
      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@as)) {
        c.c.Rollback();
        // With bit 1 clear, IL_0003 skips ClassParams and looks for _RPAR right after the '('.
        goto IL_0003;
      } else {
        c.c.Sync();
        c.c.Commit();
        at = @as;
      }
      IL_0002:
      if (c.c.MoveNext()) {
        if ((c.c.Value == null ? /* ?_RPAR = */ Tokens._RPAR == null : c.c.Value.MλMatch(/* _RPAR = */ Tokens._RPAR, /* Parser = */ this, /* ^default = */ default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {
          this.MλMatched(c.c.Value); // _RPAR
          by = c.c.Value; // _RPAR
          goto IL_0005;
        } else this.MλFailed(c.c.Value);
      }
      IL_0003:
      if (0u == (m & 1u)) { m |= 1u; c.c.Restore(); at = ch; goto IL_0002; } else c.c.Rollback();
      IL_0004:
      c.c.Reset(p);
      goto IL_0006;
      IL_0005:
      c.c.SyncParent();
      // x is the '(' token, at holds the parameters or null, and by is the ')' token.
      return CreateClassParamClause(x, at, by);
      IL_0006:;
      return null;
    }
  }
}
