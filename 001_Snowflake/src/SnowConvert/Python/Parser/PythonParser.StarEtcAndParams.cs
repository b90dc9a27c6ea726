/*
 * Parses the starred tail of a Python parameter list and single parameters from a token sequence,
 * building AST nodes through the Create* factory calls. StarEtc tries four rules in a fixed order
 * and returns the first that succeeds, so an earlier rule that matches hides a later one for the
 * same input. Each rule allocates a cursor over its input and calls sub-rules on child fragments
 * created from it. Each sub-rule call is preceded by Save and followed by Rollback on failure, or
 * by Sync and Commit on success. The public Parse* methods run one rule over a whole token
 * sequence and return null unless no token is left after the match.
 */
#pragma warning disable
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Snowflake.SnowConvert.Python.AST;
using Manus = Zenletia.Matchine.Runtime.Matcher;
using Parse = Zenletia.Common.Tools.Parser;
using token = Zenletia.Parsers.Coco.Token;
namespace Snowflake.SnowConvert.Python.Parser
{
  public partial class PythonParser : Parse.BaseParser<global::Snowflake.SnowConvert.Python.AST.PySource>
  {
    /// <summary>
    /// Ordered choice over StarEtcNoDefault, StarEtcNoDefaultStar, StarEtcMaybeDefault and
    /// StarEtcKwds, returning the first non-failing result as its PyStarEtc subtype. Swapping the
    /// order can change which node a given input produces, because a later rule is never tried once
    /// an earlier one succeeds.
    /// </summary>
    private PyStarEtc StarEtc(in Zenletia.Matchine.Runtime.Collections.Fragment<token> s)
    {
      var cursor = default(CursorForFragment<token>);
      int rootIndex = 0;
      Fragment<token> fragment;
      // Each attempt re-allocates the cursor from the same input s and records rootIndex, so every
      // alternative starts from the same place.
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyStarEtcNoDefault noDefault = StarEtcNoDefault(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(noDefault)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return noDefault;
        }
      }
      // Resetting to the recorded root before the next alternative discards whatever the failed
      // attempt advanced.
      cursor.c.Reset(rootIndex);
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyStarEtcNoDefaultStar noDefaultStar = StarEtcNoDefaultStar(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(noDefaultStar)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return noDefaultStar;
        }
      }
      cursor.c.Reset(rootIndex);
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyStarEtcMaybeDefault maybeDefault = StarEtcMaybeDefault(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(maybeDefault)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return maybeDefault;
        }
      }
      cursor.c.Reset(rootIndex);
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyStarEtcKwds kwds = StarEtcKwds(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(kwds)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return kwds;
        }
      }
      cursor.c.Reset(rootIndex);
      // Null is returned only after all four alternatives have failed.
      return null;
    }
    /// <summary>
    /// Matches a star token, then one required ParamNoDefault, then zero or more ParamMaybeDefault
    /// items, then an optional Kwds. A missing star or parameter resets the cursor and yields null.
    /// A missing Kwds only leaves that part null in the node.
    /// </summary>
    private PyStarEtcNoDefault StarEtcNoDefault(in Zenletia.Matchine.Runtime.Collections.Fragment<token> s)
    {
      var cursor = default(CursorForFragment<token>);
      int rootIndex = 0;
      token star = null;
      PyParamNoDefault param = null;
      IList<PyParamMaybeDefault> defaults = null;
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext()) {
          cursor.c.Reset(rootIndex);
          return null;
        }
        // A null token or a token other than Tokens._STAR is reported through MλFailed before the
        // rule gives up, so failures are recorded as well as matches.
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._STAR, this, default(Manus.RObjectType))) {
          this.MλFailed(cursor.c.Value);
          cursor.c.Reset(rootIndex);
          return null;
        }
        this.MλMatched(cursor.c.Value);
        star = cursor.c.Value;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        // The parameter after the star is mandatory; its failure rolls back the child fragment and
        // resets to the root, rejecting the whole rule.
        param = ParamNoDefault(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(param)) {
          cursor.c.Rollback();
          cursor.c.Reset(rootIndex);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        // Greedy repetition: the loop keeps calling ParamMaybeDefault until one call fails, and
        // that failed call is rolled back so it consumes nothing.
        int count = ((defaults == null) ? 0 : defaults.Count);
        while (true) {
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          PyParamMaybeDefault item = ParamMaybeDefault(in fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(item)) {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          // AddBinding runs only after a successful item, so when no item matches, defaults stays
          // null and count stays 0.
          MatcherOps.AddBinding<PyParamMaybeDefault, PyParamMaybeDefault>(ref defaults, item);
          count = ((defaults == null) ? 0 : defaults.Count);
        }
        MatcherOps.SetLength(defaults, count);
        // Two Saves guard the optional Kwds: on failure the inner one is rolled back and the outer
        // one is popped by the Restore after the if block.
        cursor.c.Save();
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyKwds kwds = Kwds(in fragment);
        if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(kwds)) {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateStarEtcNoDefault(star, param, defaults, kwds);
        }
        cursor.c.Rollback();
      }
      // Reached when Kwds fails; the star, parameter and defaults already matched are kept and the
      // node is built with null kwds.
      cursor.c.Restore();
      cursor.c.SyncParent();
      return CreateStarEtcNoDefault(star, param, defaults, null);
    }
    /// <summary>
    /// Same shape as StarEtcNoDefault, except that the required item after the star is a
    /// ParamNoDefaultStarAnnotation. Because StarEtc tries StarEtcNoDefault first, this rule only
    /// gets a chance when that one has returned a failure.
    /// </summary>
    private PyStarEtcNoDefaultStar StarEtcNoDefaultStar(in Zenletia.Matchine.Runtime.Collections.Fragment<token> s)
    {
      var cursor = default(CursorForFragment<token>);
      int rootIndex = 0;
      token star = null;
      PyParamNoDefaultStarAnnotation param = null;
      IList<PyParamMaybeDefault> defaults = null;
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext()) {
          cursor.c.Reset(rootIndex);
          return null;
        }
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._STAR, this, default(Manus.RObjectType))) {
          this.MλFailed(cursor.c.Value);
          cursor.c.Reset(rootIndex);
          return null;
        }
        this.MλMatched(cursor.c.Value);
        star = cursor.c.Value;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        // Failure here rolls back and resets to the root, so a star with no following parameter of
        // this kind yields null.
        param = ParamNoDefaultStarAnnotation(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(param)) {
          cursor.c.Rollback();
          cursor.c.Reset(rootIndex);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        int count = ((defaults == null) ? 0 : defaults.Count);
        // Collects trailing parameters the same way as the other star rules; an empty run leaves
        // defaults null.
        while (true) {
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          PyParamMaybeDefault item = ParamMaybeDefault(in fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(item)) {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          MatcherOps.AddBinding<PyParamMaybeDefault, PyParamMaybeDefault>(ref defaults, item);
          count = ((defaults == null) ? 0 : defaults.Count);
        }
        MatcherOps.SetLength(defaults, count);
        // Optional Kwds, handled with the same double Save and Rollback then Restore sequence as
        // in StarEtcNoDefault.
        cursor.c.Save();
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyKwds kwds = Kwds(in fragment);
        if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(kwds)) {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateStarEtcNoDefaultStar(star, param, defaults, kwds);
        }
        cursor.c.Rollback();
      }
      cursor.c.Restore();
      cursor.c.SyncParent();
      return CreateStarEtcNoDefaultStar(star, param, defaults, null);
    }
    /// <summary>
    /// Matches a bare star followed directly by a comma, then zero or more ParamMaybeDefault items
    /// and an optional Kwds. For example, a star followed by a name token fails at the comma check
    /// and returns null, leaving that input to the other alternatives.
    /// </summary>
    private PyStarEtcMaybeDefault StarEtcMaybeDefault(in Zenletia.Matchine.Runtime.Collections.Fragment<token> s)
    {
      var cursor = default(CursorForFragment<token>);
      int rootIndex = 0;
      token star = null;
      token comma = null;
      IList<PyParamMaybeDefault> defaults = null;
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext()) {
          cursor.c.Reset(rootIndex);
          return null;
        }
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._STAR, this, default(Manus.RObjectType))) {
          this.MλFailed(cursor.c.Value);
          cursor.c.Reset(rootIndex);
          return null;
        }
        this.MλMatched(cursor.c.Value);
        star = cursor.c.Value;
        // Running out of tokens right after the star is a failure, not an empty match.
        if (!cursor.c.MoveNext()) {
          cursor.c.Reset(rootIndex);
          return null;
        }
        // The comma is a literal token check, not a sub-rule, so it needs no Save around it; a
        // mismatch resets straight to the root.
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._COMMA, this, default(Manus.RObjectType))) {
          this.MλFailed(cursor.c.Value);
          cursor.c.Reset(rootIndex);
          return null;
        }
        this.MλMatched(cursor.c.Value);
        comma = cursor.c.Value;
        int count = ((defaults == null) ? 0 : defaults.Count);
        Fragment<token> fragment;
        while (true) {
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          PyParamMaybeDefault item = ParamMaybeDefault(in fragment);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(item)) {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          MatcherOps.AddBinding<PyParamMaybeDefault, PyParamMaybeDefault>(ref defaults, item);
          count = ((defaults == null) ? 0 : defaults.Count);
        }
        // count equals the number of collected items (0 when defaults is null), and SetLength is
        // given that number before the node is built.
        MatcherOps.SetLength(defaults, count);
        cursor.c.Save();
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyKwds kwds = Kwds(in fragment);
        if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(kwds)) {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateStarEtcMaybeDefault(star, comma, defaults, kwds);
        }
        cursor.c.Rollback();
      }
      // Falls through here when Kwds failed, keeping star, comma and defaults and passing null for
      // kwds.
      cursor.c.Restore();
      cursor.c.SyncParent();
      return CreateStarEtcMaybeDefault(star, comma, defaults, null);
    }
    /// <summary>
    /// Wraps a lone Kwds match in a PyStarEtcKwds; it is the last choice in StarEtc, so it applies
    /// only when none of the star-led forms match.
    /// </summary>
    private PyStarEtcKwds StarEtcKwds(in Zenletia.Matchine.Runtime.Collections.Fragment<token> s)
    {
      var cursor = default(CursorForFragment<token>);
      int rootIndex = 0;
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        PyKwds kwds = Kwds(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(kwds)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateStarEtcKwds(kwds);
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }
    /// <summary>
    /// Entry point that parses one Param from an arbitrary token sequence. For example, if Param
    /// matches a first token x and a second token y is still present, MoveNext succeeds and null is
    /// returned instead of a partial result.
    /// </summary>
    public global::Snowflake.SnowConvert.Python.AST.PyParam ParseParam(IEnumerable<token> s)
    {
      var cursor = default(CursorForEnum<token>);
      int rootIndex = 0;
      if (Manus.AllocOps.MλAlloc<token>(s, ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        PyParam param = Param(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(param)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          // A false MoveNext after the match means no tokens remain; only then is the parameter
          // returned.
          if (!cursor.c.MoveNext()) {
            cursor.c.SyncParent();
            return param;
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }
    /// <summary>
    /// Matches a required Name, then an optional BackSlash token, then an optional Annotation. Only
    /// a missing name makes the rule fail; the optional parts become null in CreateParam.
    /// </summary>
    private PyParam Param(in Zenletia.Matchine.Runtime.Collections.Fragment<token> s)
    {
      var cursor = default(CursorForFragment<token>);
      int rootIndex = 0;
      PyName name = null;
      token backSlash = null;
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        name = Name(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) {
          cursor.c.Rollback();
          cursor.c.Reset(rootIndex);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        // The double Save lets a failed BackSlash be undone by Rollback and the outer mark dropped
        // by Restore, leaving the cursor where the name ended.
        cursor.c.Save();
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        token parsedBackSlash = BackSlash(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedBackSlash)) {
          cursor.c.Rollback();
          cursor.c.Restore();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          // backSlash is assigned only on success, so it stays null when no backslash follows the
          // name.
          backSlash = parsedBackSlash;
        }
        cursor.c.Save();
        // Annotation is optional in the same way; its success returns at once with all three
        // parts.
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyAnnotation annotation = Annotation(in fragment);
        if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(annotation)) {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateParam(name, backSlash, annotation);
        }
        cursor.c.Rollback();
      }
      // Reached when Annotation fails; the outer Save from before it is popped and the node is
      // built with a null annotation.
      cursor.c.Restore();
      cursor.c.SyncParent();
      return CreateParam(name, backSlash, null);
    }
    /// <summary>
    /// Whole-input wrapper for ParamNoDefault; it returns the parameter only if nothing follows it
    /// in s.
    /// </summary>
    public global::Snowflake.SnowConvert.Python.AST.PyParamNoDefault ParseParamNoDefault(IEnumerable<token> s)
    {
      var cursor = default(CursorForEnum<token>);
      int rootIndex = 0;
      if (Manus.AllocOps.MλAlloc<token>(s, ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        PyParamNoDefault param = ParamNoDefault(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(param)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          if (!cursor.c.MoveNext()) {
            cursor.c.SyncParent();
            return param;
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }
    /// <summary>
    /// Two alternatives. The first is a Param, then a comma, then an optional BackSlash. The second
    /// is a Param whose next token has kind 62, checked without adding that token to the match.
    /// firstFailed tells the code after the first block whether the first form matched.
    /// </summary>
    private PyParamNoDefault ParamNoDefault(in Zenletia.Matchine.Runtime.Collections.Fragment<token> s)
    {
      var cursor = default(CursorForFragment<token>);
      int rootIndex = 0;
      PyParam param = null;
      token comma = null;
      Fragment<token> fragment;
      bool firstFailed = false;
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        param = Param(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(param)) {
          cursor.c.Rollback();
          firstFailed = true;
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          // A Param at the very end of the input fails the first form, because a comma is required
          // there.
          if (!cursor.c.MoveNext()) {
            firstFailed = true;
          } else if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._COMMA, this, default(Manus.RObjectType))) {
            this.MλFailed(cursor.c.Value);
            firstFailed = true;
          } else {
            this.MλMatched(cursor.c.Value);
            comma = cursor.c.Value;
            // The comma is accepted; a following BackSlash is optional and is attached only when
            // it parses.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            token backSlash = BackSlash(in fragment);
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(backSlash)) {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateParamNoDefaultComma(param, comma, backSlash, null);
            }
            cursor.c.Rollback();
          }
        }
      }
      // Param and comma matched but BackSlash did not, so the first form still succeeds with a
      // null backslash.
      if (!firstFailed) {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return CreateParamNoDefaultComma(param, comma, null, null);
      }
      // Second alternative, tried only after the first failed, starting again from the recorded
      // root.
      cursor.c.Reset(rootIndex);
      if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        PyParam lookaheadParam = Param(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lookaheadParam)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          token next = null;
          // GetRelativeItem reads the item at relative offset 1 from the cursor without a MoveNext
          // call, so next is only inspected before the result is returned.
          if (MatcherOps.GetRelativeItem<token>(ref cursor.c, 1, ref next)) {
            if (next != null && next.MλMatch(62, this, default(Manus.RObjectType))) {
              this.MλMatched(next);
              cursor.c.SyncParent();
              // This form carries no comma, so CreateParamNoDefault receives only the parameter
              // and null.
              return CreateParamNoDefault(lookaheadParam, null);
            }
            // A non-matching next token is reported through MλFailed, then the rule resets and
            // returns null.
            this.MλFailed(next);
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }
    /// <summary>
    /// Whole-input wrapper for ParamMaybeDefault, following the same rule as the other Parse*
    /// methods: leftover tokens after the match make the result null.
    /// </summary>
    public global::Snowflake.SnowConvert.Python.AST.PyParamMaybeDefault ParseParamMaybeDefault(IEnumerable<token> s)
    {
      var cursor = default(CursorForEnum<token>);
      int rootIndex = 0;
      if (Manus.AllocOps.MλAlloc<token>(s, ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        PyParamMaybeDefault param = ParamMaybeDefault(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(param)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          if (!cursor.c.MoveNext()) {
            cursor.c.SyncParent();
            return param;
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }
  }
}
