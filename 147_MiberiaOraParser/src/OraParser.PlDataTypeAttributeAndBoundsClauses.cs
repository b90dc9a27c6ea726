/*
 * Parses type attributes and collection bounds clauses from a fragment of Coco tokens into AST
 * nodes, and returns null when no form matches. Each rule method allocates a cursor over its input
 * fragment with MλAlloc and then matches tokens in sequence with MoveNext and MλMatch. Sub-rules
 * run on child fragments between Save and either Rollback on failure or Sync and Commit on
 * success, so a failed sub-rule does not move the cursor. PlDataTypeAttribute and PlBoundsClause
 * are ordered choices: each alternative restarts from the same root index, and the first one that
 * succeeds wins. PlBoundsClauseIndices takes PlBoundsClauseBetween as an optional tail, and every
 * rule builds its node through a matching Create... method.
 */
namespace Miberia.Ora.Parser;
#nullable disable
public partial class OraParser : global::Miberia.AnsiSql.Parser.SqlParser {
/// <summary>
/// Ordered choice among three forms: REF plus a user-defined type, a type attribute access, and a
/// bare Type, tried in that order. The first result that MλIsFail does not flag is returned. A bare
/// Type is passed to the one-argument CreatePlDataTypeAttributeRef overload, so it comes back
/// through the same factory as the REF form. Example: for an input with no leading REF, Try 0 fails
/// on its first token, and Try 1 and then Try 2 start from the same root token.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(2071817672, new int[] {
        0,
        0,
        1})]
protected virtual global::Miberia.AnsiSql.AST.SqlTypeAttribute PlDataTypeAttribute
  (in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  // One cursor variable serves all three alternatives; each alternative calls MλAlloc on it again
  // and is skipped entirely when MλAlloc returns false.
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_1 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    // The root index is captured before anything is consumed, so the Reset after this block can
    // rewind for the next alternative.
    c0_root_1 = c0.c.RootIndex;
    // Backtrack point (Try 0)
    c0.c.Save();
    var @_5_PlDataTypeAttributeRef
      = this.PlDataTypeAttributeRef(
        c0.c.CreateFragment());
    // Failure is decided by MλIsFail rather than by a direct null comparison. That is why all
    // three alternatives use the same test whatever their result type.
    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_5_PlDataTypeAttributeRef)) {
      // Fail (Try 0)
      c0.c.Rollback();
    } else {
      // Sync, Commit and then SyncParent run in this order on the success path, after the Save
      // above.
      c0.c.Sync();
      c0.c.Commit();
      // Succeed (Try 0)
      c0.c.SyncParent();
      return @_5_PlDataTypeAttributeRef;
    }
  }
  // Rewinds to the recorded root so Try 1 starts at the same token Try 0 started at, not after
  // whatever Try 0 consumed.
  c0.c.Reset(c0_root_1);

  var c1_root_2 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c1_root_2 = c0.c.RootIndex;
    // Backtrack point (Try 1)
    c0.c.Save();
    var @_9_PlTypeAttributeAccess
      = this.PlTypeAttributeAccess(
        c0.c.CreateFragment());
    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_9_PlTypeAttributeAccess)) {
      // Fail (Try 1)
      c0.c.Rollback();
    } else {
      c0.c.Sync();
      c0.c.Commit();
      // Succeed (Try 1)
      c0.c.SyncParent();
      return @_9_PlTypeAttributeAccess;
    }
  }
  c0.c.Reset(c1_root_2);

  var c2_root_3 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c2_root_3 = c0.c.RootIndex;
    // Backtrack point (Try 2)
    c0.c.Save();
    // Type takes its fragment by ref, so the fragment is held in a local here; the two earlier
    // alternatives pass CreateFragment() directly.
    var @_13_fragment = c0.c.CreateFragment();
    var @_13_Type
      = this.Type(
        ref @_13_fragment);
    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_13_Type)) {
      // Fail (Try 2)
      c0.c.Rollback();
    } else {
      c0.c.Sync();
      c0.c.Commit();
      // Succeed (Try 2)
      c0.c.SyncParent();
      // The Type node is wrapped here rather than returned as is, unlike the first two
      // alternatives, which return their sub-rule result unchanged.
      return this
        .CreatePlDataTypeAttributeRef(
          @_13_Type);
    }
  }
  c0.c.Reset(c2_root_3);
  // Reached only when all three alternatives failed or could not allocate a cursor.
  return null;
}
/// <summary>
/// Matches the REF token followed by a UserDefinedType and keeps the REF token so the factory
/// receives both. If the token is not REF, MλFailed is reported and the method returns null without
/// trying the type.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(3962384545, new int[] {
        0,
        0,
        1})]
protected virtual global::Miberia.Ora.Sql.Ast.OraPlDataTypeAttributeRef PlDataTypeAttributeRef
  (in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_4 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c0_root_4 = c0.c.RootIndex;
    // If there is no next token, no match or failure is reported; control falls through to the
    // Reset and null below.
    if (c0.c.MoveNext()) {
      // The null-conditional call combined with == true makes a null token Value count as a
      // mismatch, which then goes to the MλFailed branch.
      if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
        global::Miberia.AnsiSql.Parser.Tokens._REF,
        this, default) == true) {
        // MλMatched and MλFailed report the outcome of each single-token test to the parser;
        // sub-rule calls report their own tokens.
        this.MλMatched(
          c0.c.Value);
        // The REF token is captured before Save and the sub-rule call, so it stays available for
        // the node even though the cursor moves on.
        var @tkr = c0.c.Value;
        // Backtrack point (Try 0)
        c0.c.Save();
        var @_17_fragment = c0.c.CreateFragment();
        var @_17_UserDefinedType
          = this.UserDefinedType(
            ref @_17_fragment);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_17_UserDefinedType)) {
          // Fail (Try 0)
          c0.c.Rollback();
        } else {
          c0.c.Sync();
          c0.c.Commit();
          // Succeed (Try 0)
          c0.c.SyncParent();
          return this
            .CreatePlDataTypeAttributeRef(
              @tkr,
              @_17_UserDefinedType);
        }
      } else {
        this.MλFailed(
          c0.c.Value);
      }
    }
  }
  // Every failing path converges here, rewinding the cursor to where this rule began.
  c0.c.Reset(c0_root_4);
  return null;
}
/// <summary>
/// Parses the sequence EXCEPTION_INIT, LPAR, Name, COMMA, LiteralExpression, RPAR, in that order.
/// The token tkp is not read here; it is supplied by the caller and forwarded unchanged to
/// CreatePlPragmaExceptionInit together with the six items matched. Example: EXCEPTION_INIT ( e1 ,
/// 5 ) yields l1 = the Name node for e1 and l0 = the literal node for 5.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(3159085399, new int[] {
        0,
        0,
        1,
        2,
        3,
        1,
        0,
        4,
        5,
        5,
        0,
        1})]
protected virtual global::Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit PlPragmaExceptionInit
  (global::Zenletia.Parsers.Coco.Token tkp, in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_5 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c0_root_5 = c0.c.RootIndex;
    if (c0.c.MoveNext()) {
      if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
        global::Miberia.Ora.Parser.Tokens._EXCEPTION_INIT,
        this, default) == true) {
        this.MλMatched(
          c0.c.Value);
        // EXCEPTION_INIT is matched against the Ora-specific token set, while the punctuation
        // comes from the AnsiSql token set.
        var @tkINAme = c0.c.Value;
        if (c0.c.MoveNext()) {
          if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
            global::Miberia.AnsiSql.Parser.Tokens._LPAR,
            this, default) == true) {
            this.MλMatched(
              c0.c.Value);
            var @lpr = c0.c.Value;
            // Backtrack point (Try 0)
            c0.c.Save();
            var @_21_fragment = c0.c.CreateFragment();
            var @_21_Name
              = this.Name(
                ref @_21_fragment);
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_21_Name)) {
              // Fail (Try 0)
              c0.c.Rollback();
            } else {
              c0.c.Sync();
              c0.c.Commit();
              // The Name result is copied into l1 before the fragment variable is reused for the
              // literal at the next sub-rule call.
              var l1 = @_21_Name;
              if (c0.c.MoveNext()) {
                if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                  global::Miberia.AnsiSql.Parser.Tokens._COMMA,
                  this, default) == true) {
                  this.MλMatched(
                    c0.c.Value);
                  var @cmm = c0.c.Value;
                  // Backtrack point (Try 1)
                  c0.c.Save();
                  // The same fragment variable is reassigned to a fresh fragment at the cursor's
                  // current position, which is after the comma.
                  @_21_fragment = c0.c.CreateFragment();
                  var @_29_LiteralExpression
                    = this.LiteralExpression(
                      ref @_21_fragment);
                  if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_29_LiteralExpression)) {
                    // Fail (Try 1)
                    c0.c.Rollback();
                  } else {
                    c0.c.Sync();
                    c0.c.Commit();
                    // The literal must also be a SqlLiteralExpr. If it is not, the RPAR test is
                    // skipped and the rule returns null, even though LiteralExpression itself
                    // succeeded and was committed.
                    if (@_29_LiteralExpression
                      is global::Miberia.AnsiSql.AST.SqlLiteralExpr
                      l0) {
                      // Succeed (Try 1)
                      if (c0.c.MoveNext()) {
                        if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
                          global::Miberia.AnsiSql.Parser.Tokens._RPAR,
                          this, default) == true) {
                          this.MλMatched(
                            c0.c.Value);
                          var @rps = c0.c.Value;
                          c0.c.SyncParent();
                          return this
                            .CreatePlPragmaExceptionInit(
                              tkp, @tkINAme, @lpr, l1, @cmm, l0, @rps);
                        } else {
                          this.MλFailed(
                            c0.c.Value);
                        }
                      }
                    }
                  }
                } else {
                  this.MλFailed(
                    c0.c.Value);
                }
              }
            }
          } else {
            this.MλFailed(
              c0.c.Value);
          }
        }
      } else {
        this.MλFailed(
          c0.c.Value);
      }
    }
  }
  // Any mismatch, whether in a missing paren, a missing comma, a failed sub-rule or a non-literal
  // value, ends here with the cursor rewound.
  c0.c.Reset(c0_root_5);
  return null;
}
/// <summary>
/// Matches VALUES OF followed by a Name and passes both keyword tokens and the Name node to
/// CreatePlBoundsClauseValues. Returns null if either keyword is missing or the Name fails.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(905169811, new int[] {
        0,
        0,
        1,
        2,
        3})]
protected virtual global::Miberia.Ora.Sql.Ast.OraPlBoundsClauseValues PlBoundsClauseValues
  (in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_6 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c0_root_6 = c0.c.RootIndex;
    if (c0.c.MoveNext()) {
      if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
        global::Miberia.AnsiSql.Parser.Tokens._VALUES,
        this, default) == true) {
        this.MλMatched(
          c0.c.Value);
        var @tkv = c0.c.Value;
        if (c0.c.MoveNext()) {
          if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
            global::Miberia.AnsiSql.Parser.Tokens._OF,
            this, default) == true) {
            this.MλMatched(
              c0.c.Value);
            var @tkof = c0.c.Value;
            // Backtrack point (Try 0)
            c0.c.Save();
            // Name takes its fragment by ref, hence the local fragment variable.
            var @_33_fragment = c0.c.CreateFragment();
            var @_33_Name
              = this.Name(
                ref @_33_fragment);
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_33_Name)) {
              // Fail (Try 0)
              c0.c.Rollback();
            } else {
              c0.c.Sync();
              c0.c.Commit();
              // Succeed (Try 0)
              c0.c.SyncParent();
              return this
                .CreatePlBoundsClauseValues(
                  @tkv, @tkof, @_33_Name);
            }
          } else {
            this.MλFailed(
              c0.c.Value);
          }
        }
      } else {
        this.MλFailed(
          c0.c.Value);
      }
    }
  }
  c0.c.Reset(c0_root_6);
  return null;
}
/// <summary>
/// Matches BETWEEN lower AND upper, where each bound is a UnaryExpression. The BETWEEN and AND
/// tokens are kept and passed to CreatePlBoundsClauseBetween in source order: BETWEEN, lower, AND,
/// upper. Example: BETWEEN 1 AND 3 gives l1 = the node for 1 and the second sub-rule result = the
/// node for 3.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(2481096493, new int[] {
        0,
        0,
        1,
        2,
        3,
        4,
        0,
        5,
        6,
        7,
        7,
        1})]
protected virtual global::Miberia.Ora.Sql.Ast.OraPlBoundsClauseBetween PlBoundsClauseBetween
  (in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_7 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c0_root_7 = c0.c.RootIndex;
    if (c0.c.MoveNext()) {
      if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
        global::Miberia.AnsiSql.Parser.Tokens._BETWEEN,
        this, default) == true) {
        this.MλMatched(
          c0.c.Value);
        var @tkb = c0.c.Value;
        // Backtrack point (Try 0)
        c0.c.Save();
        var @_37_fragment = c0.c.CreateFragment();
        var @_37_UnaryExpression
          = this.UnaryExpression(
            ref @_37_fragment);
        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_37_UnaryExpression)) {
          // Fail (Try 0)
          c0.c.Rollback();
        } else {
          c0.c.Sync();
          c0.c.Commit();
          // Keeps the lower bound in l1 because the fragment variable is reused for the upper
          // bound below.
          var l1 = @_37_UnaryExpression;
          if (c0.c.MoveNext()) {
            if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
              global::Miberia.AnsiSql.Parser.Tokens._AND,
              this, default) == true) {
              this.MλMatched(
                c0.c.Value);
              var @tka = c0.c.Value;
              // Backtrack point (Try 1)
              c0.c.Save();
              @_37_fragment = c0.c.CreateFragment();
              var @_45_UnaryExpression
                = this.UnaryExpression(
                  ref @_37_fragment);
              if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_45_UnaryExpression)) {
                // Fail (Try 1)
                c0.c.Rollback();
              } else {
                c0.c.Sync();
                c0.c.Commit();
                // Succeed (Try 1)
                c0.c.SyncParent();
                // Success requires both bounds. A failed upper bound leads to Rollback and then
                // the Reset below, so a partial BETWEEN x AND does not produce a node.
                return this
                  .CreatePlBoundsClauseBetween(
                    @tkb, l1, @tka, @_45_UnaryExpression);
              }
            } else {
              this.MλFailed(
                c0.c.Value);
            }
          }
        }
      } else {
        this.MλFailed(
          c0.c.Value);
      }
    }
  }
  c0.c.Reset(c0_root_7);
  return null;
}
/// <summary>
/// Matches INDICES OF Name, optionally followed by a BETWEEN clause. The result always carries the
/// Name; the between part is null when the optional clause does not parse. Example: INDICES OF t
/// gives (INDICES, OF, t, null), and INDICES OF t BETWEEN 1 AND 3 fills the fourth argument.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(2290117114, new int[] {
        0,
        0,
        0,
        1,
        2,
        0,
        0,
        0,
        3,
        4,
        4,
        0,
        0,
        0,
        2})]
protected virtual global::Miberia.Ora.Sql.Ast.OraPlBoundsClauseIndices PlBoundsClauseIndices
  (in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_8 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c0_root_8 = c0.c.RootIndex;
    if (c0.c.MoveNext()) {
      if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
        global::Miberia.Ora.Parser.Tokens._INDICES,
        this, default) == true) {
        this.MλMatched(
          c0.c.Value);
        var @tin = c0.c.Value;
        if (c0.c.MoveNext()) {
          if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
            global::Miberia.AnsiSql.Parser.Tokens._OF,
            this, default) == true) {
            this.MλMatched(
              c0.c.Value);
            var @tof = c0.c.Value;
            // Backtrack point (Try 0)
            c0.c.Save();
            var @_53_fragment = c0.c.CreateFragment();
            var @_53_Name
              = this.Name(
                ref @_53_fragment);
            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_53_Name)) {
              // Fail (Try 0)
              c0.c.Rollback();
            } else {
              c0.c.Sync();
              c0.c.Commit();
              // Parsing optional (opt01)
              c0.c.Save();
              // Backtrack point (Try 1; opt01)
              c0.c.Save();
              // Two Saves are stacked here: one guards the optional part as a whole and the other
              // the single try. On failure, Rollback undoes the inner one and Restore undoes the
              // outer one, leaving the cursor just after the Name.
              var @_57_PlBoundsClauseBetween
                = this.PlBoundsClauseBetween(
                  c0.c.CreateFragment());
              if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_57_PlBoundsClauseBetween)) {
                // Fail (Try 1; opt01)
                c0.c.Rollback();
              } else {
                c0.c.Sync();
                c0.c.Commit();
                // Succeed (Try 1; opt01)
                c0.c.SyncParent();
                return this
                  .CreatePlBoundsClauseIndices(
                    @tin, @tof, @_53_Name, @_57_PlBoundsClauseBetween);
              }
              // Failure to parse "opt01" is OK
              c0.c.Restore();
              // Failure of the optional BETWEEN does not fail the rule; the node is still built,
              // with null in place of the between clause.
              c0.c.SyncParent();
              return this
                .CreatePlBoundsClauseIndices(
                  @tin, @tof, @_53_Name, null);
            }
          } else {
            this.MλFailed(
              c0.c.Value);
          }
        }
      } else {
        this.MλFailed(
          c0.c.Value);
      }
    }
    // Reached when a keyword or the Name fails after allocation succeeded. The Reset at the end is
    // reached only when MλAlloc returns false; both rewind to the same root index.
    c0.c.Reset(c0_root_8);
    return null;
  }
  c0.c.Reset(c0_root_8);
  return null;
}
/// <summary>
/// Matches lower DOUBLEDOT upper, where both bounds are full Expression results. Example: 1 .. 10
/// gives l1 = the node for 1, td = the DOUBLEDOT token and the second Expression = the node for 10.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(238171455, new int[] {
        0,
        0,
        1,
        0})]
protected virtual global::Miberia.Ora.Sql.Ast.OraPlBoundsClauseLowerUpper PlBoundsClauseLowerUpper
  (in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_9 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c0_root_9 = c0.c.RootIndex;
    // Backtrack point (Try 0)
    c0.c.Save();
    var @_61_fragment = c0.c.CreateFragment();
    var @_61_Expression
      = this.Expression(
        ref @_61_fragment);
    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_61_Expression)) {
      // Fail (Try 0)
      c0.c.Rollback();
    } else {
      c0.c.Sync();
      c0.c.Commit();
      // Keeps the lower bound before the fragment variable is reassigned for the upper bound.
      var l1 = @_61_Expression;
      if (c0.c.MoveNext()) {
        if (c0.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(
          global::Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT,
          this, default) == true) {
          this.MλMatched(
            c0.c.Value);
          // The DOUBLEDOT token is kept so the factory receives it between the two bounds.
          var @td = c0.c.Value;
          // Backtrack point (Try 1)
          c0.c.Save();
          @_61_fragment = c0.c.CreateFragment();
          var @_65_Expression
            = this.Expression(
              ref @_61_fragment);
          if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_65_Expression)) {
            // Fail (Try 1)
            c0.c.Rollback();
          } else {
            c0.c.Sync();
            c0.c.Commit();
            // Succeed (Try 1)
            c0.c.SyncParent();
            // No keyword token is passed here, unlike the other bounds forms; the node is built
            // from the two expressions and the separator only.
            return this
              .CreatePlBoundsClauseLowerUpper(
                l1, @td, @_65_Expression);
          }
        } else {
          this.MλFailed(
            c0.c.Value);
        }
      }
    }
  }
  c0.c.Reset(c0_root_9);
  return null;
}
/// <summary>
/// Ordered choice among the three bounds forms: lower..upper first, then INDICES OF, then VALUES
/// OF. Each is tried from the same root index, and the first result that MλIsFail does not flag is
/// returned unchanged.
/// </summary>
[global::Zenletia.Matchine.Runtime.RuleNodeMethodAttribute(2298101873, new int[] {
        0,
        0,
        1,
        2})]
protected virtual global::Miberia.Ora.Sql.Ast.OraPlBoundsClause PlBoundsClause
  (in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
  global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c0 = default;
  var c0_root_10 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c0_root_10 = c0.c.RootIndex;
    // Backtrack point (Try 0)
    c0.c.Save();
    var @_69_PlBoundsClauseLowerUpper
      = this.PlBoundsClauseLowerUpper(
        c0.c.CreateFragment());
    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_69_PlBoundsClauseLowerUpper)) {
      // Fail (Try 0)
      c0.c.Rollback();
    } else {
      c0.c.Sync();
      c0.c.Commit();
      // Succeed (Try 0)
      c0.c.SyncParent();
      return @_69_PlBoundsClauseLowerUpper;
    }
  }
  // Rewinds so the INDICES form starts from the same token the lower..upper attempt started from.
  c0.c.Reset(c0_root_10);

  var c1_root_11 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c1_root_11 = c0.c.RootIndex;
    // Backtrack point (Try 1)
    c0.c.Save();
    var @_73_PlBoundsClauseIndices
      = this.PlBoundsClauseIndices(
        c0.c.CreateFragment());
    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_73_PlBoundsClauseIndices)) {
      // Fail (Try 1)
      c0.c.Rollback();
    } else {
      c0.c.Sync();
      c0.c.Commit();
      // Succeed (Try 1)
      c0.c.SyncParent();
      return @_73_PlBoundsClauseIndices;
    }
  }
  // Rewinds again before the VALUES form, so all three tries see the same starting input.
  c0.c.Reset(c1_root_11);

  var c2_root_12 = 0; // Backtrack point for the root cursor
  if (s.MλAlloc(ref c0)) {
    c2_root_12 = c0.c.RootIndex;
    // Backtrack point (Try 2)
    c0.c.Save();
    var @_77_PlBoundsClauseValues
      = this.PlBoundsClauseValues(
        c0.c.CreateFragment());
    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(@_77_PlBoundsClauseValues)) {
      // Fail (Try 2)
      c0.c.Rollback();
    } else {
      c0.c.Sync();
      c0.c.Commit();
      // Succeed (Try 2)
      c0.c.SyncParent();
      return @_77_PlBoundsClauseValues;
    }
  }
  c0.c.Reset(c2_root_12);
  // Null means none of the three bounds forms matched at this position.
  return null;
}
}
