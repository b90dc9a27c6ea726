/*
 * Each matcher class here checks whether an AST compound is of one node type and whether its
 * properties satisfy sub-matchers supplied to its constructor. Match makes a single pass. It tests
 * the properties in a fixed order, combines each success into a running result, and returns the
 * first failing result at once. MultiMatchCompound is a lazy iterator instead. It threads the
 * incoming result through nested loops, one per property, so each combination of alternatives from
 * the sub-matchers yields one result. An optional property goes through an OptionMatcher and
 * matches only when the node's value presence agrees with that matcher's Specified flag, and
 * GenerateMatchinePattern writes the same property sequence as text joined by '&'.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class TdLikeQuantifiedMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Yields every way the node's Left, Not, Alias, Right and EscapeSpecifier can match, in that
      /// order, with each alternative feeding the next sub-matcher; a compound of another type
      /// yields nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // bt carries the result reached so far. Each loop body overwrites it before calling
        // further in, so a sub-matcher always receives the value from its enclosing loop's current
        // alternative, not a leftover from a sibling branch.
        IMatchResult bt = currBs;
        if (compound is TdLikeQuantified)
        {
          TdLikeQuantified c = (TdLikeQuantified)compound;
          // Left is required, so its alternatives drive the outermost loop; if the Left matcher
          // yields none, the whole sequence is empty.
          foreach (IMatchResult bs in this.LeftPropMatcher.MultiMatchCompound(c.Left, bt, ctxt))
          {
            bt = bs;
            System.Collections.Generic.IEnumerable<IMatchResult> btResults;
            // Not is optional. A present value is matched only when the option matcher is
            // Specified, and an absent value passes unchanged only when it is not Specified.
            if (c.Not.HasValue && this.NotPropMatcher.Specified)
            {
              btResults = this.NotPropMatcher.Matcher.MultiMatchCompound(c.Not.Value, bt, ctxt);
            }
            else if (!c.Not.HasValue && !this.NotPropMatcher.Specified)
            {
              // Wrapping bt in a one-element sequence lets the loop below run once with the result
              // untouched, so an absent, unspecified property acts like a match that adds nothing.
              btResults = MatchResult.SingleElementSequence(bt);
            }
            else
            {
              // On a presence mismatch, break leaves the Left loop and nothing follows it, so the
              // iterator ends. The test depends only on c and the matcher, so it trips on the
              // first Left alternative, before anything was yielded.
              break;
            }
            foreach (IMatchResult bs1 in btResults)
            {
              bt = bs1;
              // The cast requires Alias to be an Atom, and it is matched with MultiMatchAtom
              // rather than as a compound.
              foreach (IMatchResult bs2 in this.AliasPropMatcher.MultiMatchAtom((Atom)c.Alias, bt, ctxt))
              {
                bt = bs2;
                // Right is matched once for each Alias alternative, so branches multiply. For
                // example, 2 Left results, a Not that passes once, 1 Alias result and 3 Right
                // results reach the escape check 2 × 1 × 1 × 3 = 6 times.
                foreach (IMatchResult bs3 in this.RightPropMatcher.MultiMatchCompound((ICompound)c.Right, bt, ctxt))
                {
                  bt = bs3;
                  System.Collections.Generic.IEnumerable<IMatchResult> btResults1;
                  // EscapeSpecifier follows the same presence rule as Not; its value is cast to
                  // ICompound before matching.
                  if (c.EscapeSpecifier.HasValue && this.EscapeSpecifierPropMatcher.Specified)
                  {
                    btResults1 = this.EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound((ICompound)c.EscapeSpecifier.Value, bt, ctxt);
                  }
                  else if (!c.EscapeSpecifier.HasValue && !this.EscapeSpecifierPropMatcher.Specified)
                  {
                    btResults1 = MatchResult.SingleElementSequence(bt);
                  }
                  else
                  {
                    // yield break ends the whole enumeration, not just this Right alternative.
                    // Because the condition ignores bt, the first arrival here already fails, and
                    // that comes before any yield, so the result is empty rather than cut short.
                    yield break;
                  }
                  foreach (IMatchResult bs4 in btResults1)
                  {
                    bt = bs4;
                    // Each result that passes all five properties is yielded. The consumer pulls
                    // results lazily, so later alternatives are computed only when asked for.
                    yield return bt;
                  }
                }
              }
            }
          }
        }
      }

      /// <summary>
      /// Writes '(TdLikeQuantified _: (' and then one group per property in matching order, joined
      /// by '&amp;'. With sub-patterns A to E the output is '(TdLikeQuantified _: ((@`_.Left`
      /// :A)&amp;(@`_.Not` :B)&amp;(@`_.Alias` :C)&amp;(@`_.Right` :D)&amp;(@`_.EscapeSpecifier`
      /// :E)))'.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdLikeQuantified _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Left` :");
        this.LeftPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Not` :");
        this.NotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Alias` :");
        this.AliasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Right` :");
        this.RightPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.EscapeSpecifier` :");
        this.EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // These two parentheses close the property list opened by ': (' and the outer group opened
        // first; dropping either unbalances the pattern.
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdLimitOfError nodes on an optional OffsetWithin compound and a required LimitValue
    /// compound.
    /// </summary>
    public class TdLimitOfErrorMatcher : BaseTypeMatcher
    {
      #region Matchers for syntax modifiers

      /// <summary>
      /// Its Specified flag decides whether OffsetWithin must be present or absent, and its Matcher
      /// is applied to a present value.
      /// </summary>
      private OptionMatcher OffsetWithinPropMatcher;

      /// <summary>
      /// Always applied to LimitValue, which has no presence check.
      /// </summary>
      private IMatcher LimitValuePropMatcher;

      #endregion

      public TdLimitOfErrorMatcher(OptionMatcher OffsetWithinPropMatcher, IMatcher LimitValuePropMatcher)
      {
        this.OffsetWithinPropMatcher = OffsetWithinPropMatcher;
        this.LimitValuePropMatcher = LimitValuePropMatcher;
      }

      /// <summary>
      /// Starts from a fresh successful result rather than an incoming one, so the outcome reflects
      /// only this node. It checks OffsetWithin and then LimitValue, returning the first failing
      /// result as it is instead of replacing it with Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult bt;
        if (compound is TdLimitOfError)
        {
          IMatchResult bs;
          TdLimitOfError c = (TdLimitOfError)compound;
          bt = new MatchResult(true);
          // A present value with a Specified matcher is matched, and an absent value with an
          // unspecified matcher counts as success. Either mismatch fails, for example a value
          // present while the matcher is not Specified.
          if (c.OffsetWithin.HasValue && this.OffsetWithinPropMatcher.Specified)
          {
            bs = this.OffsetWithinPropMatcher.Matcher.MatchCompound(c.OffsetWithin.Value);
          }
          else if (!c.OffsetWithin.HasValue && !this.OffsetWithinPropMatcher.Specified)
          {
            bs = new MatchResult(true);
          }
          else
          {
            bs = MatchResult.Fail;
          }
          if (!bs.Success)
          {
            return bs;
          }
          // Each success is combined into bt before the next property is tested, so the returned
          // result includes the outcome of every property.
          bt = bt.Combine(bs);
          bs = this.LimitValuePropMatcher.MatchCompound(c.LimitValue);
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
        }
        else
        {
          bt = MatchResult.Fail;
        }
        return bt;
      }

      /// <summary>
      /// Unlike Match, this continues from currBs, so the result built while matching earlier nodes
      /// carries through. An OffsetWithin presence mismatch yields nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TdLimitOfError)
        {
          TdLimitOfError c = (TdLimitOfError)compound;
          System.Collections.Generic.IEnumerable<IMatchResult> btResults;
          if (c.OffsetWithin.HasValue && this.OffsetWithinPropMatcher.Specified)
          {
            btResults = this.OffsetWithinPropMatcher.Matcher.MultiMatchCompound(c.OffsetWithin.Value, bs, ctxt);
          }
          else if (!c.OffsetWithin.HasValue && !this.OffsetWithinPropMatcher.Specified)
          {
            // A one-element sequence of the unchanged result lets the LimitValue loop run exactly
            // once.
            btResults = MatchResult.SingleElementSequence(bs);
          }
          else
          {
            yield break;
          }
          foreach (IMatchResult bs1 in btResults)
          {
            bs = bs1;
            // Every OffsetWithin alternative is extended by every LimitValue alternative, and each
            // pair yields one result.
            foreach (IMatchResult bs2 in this.LimitValuePropMatcher.MultiMatchCompound(c.LimitValue, bs, ctxt))
            {
              bs = bs2;
              yield return bs;
            }
          }
        }
      }

      /// <summary>
      /// With sub-patterns A and B the output is '(TdLimitOfError _: ((@`_.OffsetWithin`
      /// :A)&amp;(@`_.LimitValue` :B)))'.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdLimitOfError _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.OffsetWithin` :");
        this.OffsetWithinPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LimitValue` :");
        this.LimitValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdLoading nodes, whose only property, No, is optional and holds an atom.
    /// </summary>
    public class TdLoadingMatcher : BaseTypeMatcher
    {
      #region Matchers for syntax modifiers

      private OptionMatcher NoPropMatcher;

      #endregion

      public TdLoadingMatcher(OptionMatcher NoPropMatcher)
      {
        this.NoPropMatcher = NoPropMatcher;
      }

      /// <summary>
      /// With one property, success needs No's presence to agree with NoPropMatcher.Specified and,
      /// when No is present, MatchAtom to accept it. Any other compound type gives
      /// MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult bt;
        if (compound is TdLoading)
        {
          IMatchResult bs;
          TdLoading c = (TdLoading)compound;
          bt = new MatchResult(true);
          if (c.No.HasValue && this.NoPropMatcher.Specified)
          {
            // No holds an atom, so MatchAtom is used instead of MatchCompound.
            bs = this.NoPropMatcher.Matcher.MatchAtom(c.No.Value);
          }
          else if (!c.No.HasValue && !this.NoPropMatcher.Specified)
          {
            bs = new MatchResult(true);
          }
          else
          {
            bs = MatchResult.Fail;
          }
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
        }
        else
        {
          bt = MatchResult.Fail;
        }
        return bt;
      }

      /// <summary>
      /// Yields each result of matching a present No, or currBs once when No is absent and
      /// unspecified; a presence mismatch or another compound type yields nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TdLoading)
        {
          TdLoading c = (TdLoading)compound;
          System.Collections.Generic.IEnumerable<IMatchResult> btResults;
          if (c.No.HasValue && this.NoPropMatcher.Specified)
          {
            btResults = this.NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value, bs, ctxt);
          }
          else if (!c.No.HasValue && !this.NoPropMatcher.Specified)
          {
            btResults = MatchResult.SingleElementSequence(bs);
          }
          else
          {
            yield break;
          }
          foreach (IMatchResult bs1 in btResults)
          {
            bs = bs1;
            yield return bs;
          }
        }
      }

      /// <summary>
      /// If NoPropMatcher writes X, the output is '(TdLoading _: ((@`_.No` :X)))'.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdLoading _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.No` :");
        this.NoPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdLocking nodes on seven properties. Keyword, Config and LockingType are required;
    /// LockingPlace, Comma, Mode and NoWait are optional.
    /// </summary>
    public class TdLockingMatcher : BaseTypeMatcher
    {
      #region Matchers for syntax modifiers

      private IMatcher KeywordPropMatcher;

      private IMatcher ConfigPropMatcher;

      /// <summary>
      /// LockingPlace is matched as a compound, while Comma, Mode and NoWait hold atoms and are
      /// matched with the atom methods.
      /// </summary>
      private OptionMatcher LockingPlacePropMatcher;

      private IMatcher LockingTypePropMatcher;

      private OptionMatcher CommaPropMatcher;

      private OptionMatcher ModePropMatcher;

      private OptionMatcher NoWaitPropMatcher;

      #endregion

      public TdLockingMatcher(IMatcher KeywordPropMatcher, IMatcher ConfigPropMatcher, OptionMatcher LockingPlacePropMatcher, IMatcher LockingTypePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ModePropMatcher, OptionMatcher NoWaitPropMatcher)
      {
        this.KeywordPropMatcher = KeywordPropMatcher;
        this.ConfigPropMatcher = ConfigPropMatcher;
        this.LockingPlacePropMatcher = LockingPlacePropMatcher;
        this.LockingTypePropMatcher = LockingTypePropMatcher;
        this.CommaPropMatcher = CommaPropMatcher;
        this.ModePropMatcher = ModePropMatcher;
        this.NoWaitPropMatcher = NoWaitPropMatcher;
      }

      /// <summary>
      /// Tests the properties in the order Keyword, Config, LockingPlace, LockingType, Comma, Mode,
      /// NoWait and stops at the first failure, so later sub-matchers never run. For example, a
      /// Config failure returns that result without looking at LockingPlace.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult bt;
        if (compound is TdLocking)
        {
          IMatchResult bs;
          TdLocking c = (TdLocking)compound;
          bt = new MatchResult(true);
          bs = this.KeywordPropMatcher.MatchCompound(c.Keyword);
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
          bs = this.ConfigPropMatcher.MatchCompound(c.Config);
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
          // Optional-property rule: match a present value only under a Specified matcher, accept
          // absence only under an unspecified one, and fail otherwise.
          if (c.LockingPlace.HasValue && this.LockingPlacePropMatcher.Specified)
          {
            bs = this.LockingPlacePropMatcher.Matcher.MatchCompound(c.LockingPlace.Value);
          }
          else if (!c.LockingPlace.HasValue && !this.LockingPlacePropMatcher.Specified)
          {
            bs = new MatchResult(true);
          }
          else
          {
            bs = MatchResult.Fail;
          }
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
          bs = this.LockingTypePropMatcher.MatchCompound(c.LockingType);
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
          // Comma, Mode and NoWait hold atoms, hence MatchAtom here and below.
          if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
          {
            bs = this.CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
          }
          else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
          {
            bs = new MatchResult(true);
          }
          else
          {
            bs = MatchResult.Fail;
          }
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
          if (c.Mode.HasValue && this.ModePropMatcher.Specified)
          {
            bs = this.ModePropMatcher.Matcher.MatchAtom(c.Mode.Value);
          }
          else if (!c.Mode.HasValue && !this.ModePropMatcher.Specified)
          {
            bs = new MatchResult(true);
          }
          else
          {
            bs = MatchResult.Fail;
          }
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
          if (c.NoWait.HasValue && this.NoWaitPropMatcher.Specified)
          {
            bs = this.NoWaitPropMatcher.Matcher.MatchAtom(c.NoWait.Value);
          }
          else if (!c.NoWait.HasValue && !this.NoWaitPropMatcher.Specified)
          {
            bs = new MatchResult(true);
          }
          else
          {
            bs = MatchResult.Fail;
          }
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
        }
        else
        {
          bt = MatchResult.Fail;
        }
        return bt;
      }

      /// <summary>
      /// Nests seven levels, one per property, in the same order as Match. Each combination of
      /// alternatives along a branch yields one result, and a compound of another type yields
      /// nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bt = currBs;
        if (compound is TdLocking)
        {
          TdLocking c = (TdLocking)compound;
          foreach (IMatchResult bs in this.KeywordPropMatcher.MultiMatchCompound(c.Keyword, bt, ctxt))
          {
            bt = bs;
            foreach (IMatchResult bs1 in this.ConfigPropMatcher.MultiMatchCompound(c.Config, bt, ctxt))
            {
              bt = bs1;
              System.Collections.Generic.IEnumerable<IMatchResult> btResults;
              if (c.LockingPlace.HasValue && this.LockingPlacePropMatcher.Specified)
              {
                btResults = this.LockingPlacePropMatcher.Matcher.MultiMatchCompound(c.LockingPlace.Value, bt, ctxt);
              }
              else if (!c.LockingPlace.HasValue && !this.LockingPlacePropMatcher.Specified)
              {
                btResults = MatchResult.SingleElementSequence(bt);
              }
              else
              {
                // yield break ends the entire enumeration, not only this Config alternative. The
                // condition ignores bt, so it fires on the first arrival, before any result has
                // been yielded.
                yield break;
              }
              foreach (IMatchResult bs2 in btResults)
              {
                bt = bs2;
                foreach (IMatchResult bs3 in this.LockingTypePropMatcher.MultiMatchCompound(c.LockingType, bt, ctxt))
                {
                  bt = bs3;
                  System.Collections.Generic.IEnumerable<IMatchResult> btResults1;
                  if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
                  {
                    btResults1 = this.CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, bt, ctxt);
                  }
                  else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
                  {
                    btResults1 = MatchResult.SingleElementSequence(bt);
                  }
                  else
                  {
                    // As with LockingPlace, a Comma presence mismatch empties the whole sequence;
                    // Mode and NoWait below behave the same.
                    yield break;
                  }
                  foreach (IMatchResult bs4 in btResults1)
                  {
                    bt = bs4;
                    System.Collections.Generic.IEnumerable<IMatchResult> btResults2;
                    if (c.Mode.HasValue && this.ModePropMatcher.Specified)
                    {
                      btResults2 = this.ModePropMatcher.Matcher.MultiMatchAtom(c.Mode.Value, bt, ctxt);
                    }
                    else if (!c.Mode.HasValue && !this.ModePropMatcher.Specified)
                    {
                      btResults2 = MatchResult.SingleElementSequence(bt);
                    }
                    else
                    {
                      yield break;
                    }
                    foreach (IMatchResult bs5 in btResults2)
                    {
                      bt = bs5;
                      System.Collections.Generic.IEnumerable<IMatchResult> btResults3;
                      if (c.NoWait.HasValue && this.NoWaitPropMatcher.Specified)
                      {
                        btResults3 = this.NoWaitPropMatcher.Matcher.MultiMatchAtom(c.NoWait.Value, bt, ctxt);
                      }
                      else if (!c.NoWait.HasValue && !this.NoWaitPropMatcher.Specified)
                      {
                        btResults3 = MatchResult.SingleElementSequence(bt);
                      }
                      else
                      {
                        yield break;
                      }
                      foreach (IMatchResult bs6 in btResults3)
                      {
                        bt = bs6;
                        // Only results that have passed all seven properties reach this point.
                        yield return bt;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      /// <summary>
      /// Emits seven '(@`_.Name` :...)' groups joined by '&amp;' in the same property order the
      /// matching methods use, wrapped in '(TdLocking _: (' and '))'.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdLocking _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Keyword` :");
        this.KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Config` :");
        this.ConfigPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LockingPlace` :");
        this.LockingPlacePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LockingType` :");
        this.LockingTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Comma` :");
        this.CommaPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Mode` :");
        this.ModePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.NoWait` :");
        this.NoWaitPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdLockingSimpleConfig nodes by their one required property, ObjectIdentifier.
    /// </summary>
    public class TdLockingSimpleConfigMatcher : BaseTypeMatcher
    {
      #region Matchers for syntax modifiers

      private IMatcher ObjectIdentifierPropMatcher;

      #endregion

      public TdLockingSimpleConfigMatcher(IMatcher ObjectIdentifierPropMatcher)
      {
        this.ObjectIdentifierPropMatcher = ObjectIdentifierPropMatcher;
      }

      /// <summary>
      /// Returns the ObjectIdentifier failure itself, or a fresh success combined with it; a
      /// compound of another type gives MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult bt;
        if (compound is TdLockingSimpleConfig)
        {
          IMatchResult bs;
          TdLockingSimpleConfig c = (TdLockingSimpleConfig)compound;
          bt = new MatchResult(true);
          bs = this.ObjectIdentifierPropMatcher.MatchCompound(c.ObjectIdentifier);
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
        }
        else
        {
          bt = MatchResult.Fail;
        }
        return bt;
      }

      /// <summary>
      /// Passes currBs straight to the ObjectIdentifier matcher and yields each of its results, so
      /// the count of results equals that matcher's count.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TdLockingSimpleConfig)
        {
          TdLockingSimpleConfig c = (TdLockingSimpleConfig)compound;
          foreach (IMatchResult bs1 in this.ObjectIdentifierPropMatcher.MultiMatchCompound(c.ObjectIdentifier, bs, ctxt))
          {
            bs = bs1;
            yield return bs;
          }
        }
      }

      /// <summary>
      /// With sub-pattern A the output is '(TdLockingSimpleConfig _: ((@`_.ObjectIdentifier`
      /// :A)))'.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdLockingSimpleConfig _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ObjectIdentifier` :");
        this.ObjectIdentifierPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Has no property matchers, so the node type alone decides the match.
    /// </summary>
    public class TdLockingRowConfigMatcher : BaseTypeMatcher
    {
      public TdLockingRowConfigMatcher()
      {
      }

      /// <summary>
      /// Any TdLockingRowConfig succeeds with a fresh result, and anything else gives
      /// MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult bt;
        if (compound is TdLockingRowConfig)
        {
          TdLockingRowConfig c = (TdLockingRowConfig)compound;
          bt = new MatchResult(true);
        }
        else
        {
          bt = MatchResult.Fail;
        }
        return bt;
      }

      /// <summary>
      /// Yields currBs exactly once, unchanged, for a TdLockingRowConfig, and nothing for any other
      /// compound.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TdLockingRowConfig)
        {
          TdLockingRowConfig c = (TdLockingRowConfig)compound;
          yield return bs;
        }
      }

      /// <summary>
      /// With no properties the pattern has no ': (' part and is just '(TdLockingRowConfig _)'.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdLockingRowConfig _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches TdLockingTableConfig nodes by their one required property, TableIdentifier.
    /// </summary>
    public class TdLockingTableConfigMatcher : BaseTypeMatcher
    {
      #region Matchers for syntax modifiers

      private IMatcher TableIdentifierPropMatcher;

      #endregion

      public TdLockingTableConfigMatcher(IMatcher TableIdentifierPropMatcher)
      {
        this.TableIdentifierPropMatcher = TableIdentifierPropMatcher;
      }

      /// <summary>
      /// Returns the TableIdentifier failure as it is, or a fresh success combined with it; a
      /// compound of another type gives MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult bt;
        if (compound is TdLockingTableConfig)
        {
          IMatchResult bs;
          TdLockingTableConfig c = (TdLockingTableConfig)compound;
          bt = new MatchResult(true);
          bs = this.TableIdentifierPropMatcher.MatchCompound(c.TableIdentifier);
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
        }
        else
        {
          bt = MatchResult.Fail;
        }
        return bt;
      }

      /// <summary>
      /// Yields each result the TableIdentifier matcher produces from currBs, and nothing for a
      /// compound of another type.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult bs = currBs;
        if (compound is TdLockingTableConfig)
        {
          TdLockingTableConfig c = (TdLockingTableConfig)compound;
          foreach (IMatchResult bs1 in this.TableIdentifierPropMatcher.MultiMatchCompound(c.TableIdentifier, bs, ctxt))
          {
            bs = bs1;
            yield return bs;
          }
        }
      }

      /// <summary>
      /// With sub-pattern A the output is '(TdLockingTableConfig _: ((@`_.TableIdentifier` :A)))'.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdLockingTableConfig _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.TableIdentifier` :");
        this.TableIdentifierPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    public partial class TdLockingViewConfigMatcher : BaseTypeMatcher
    {
      #region Matchers for syntax modifiers

      /// <summary>
      /// Applied to ViewIdentifier, the only property this matcher tests.
      /// </summary>
      private IMatcher ViewIdentifierPropMatcher;

      #endregion

      public TdLockingViewConfigMatcher(IMatcher ViewIdentifierPropMatcher)
      {
        this.ViewIdentifierPropMatcher = ViewIdentifierPropMatcher;
      }

      /// <summary>
      /// Checks the type, then matches ViewIdentifier. A failing result is returned as it is, a
      /// success is combined into a fresh successful result, and a compound of another type gives
      /// MatchResult.Fail.
      /// </summary>
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult bt;
        if (compound is TdLockingViewConfig)
        {
          IMatchResult bs;
          TdLockingViewConfig c = (TdLockingViewConfig)compound;
          bt = new MatchResult(true);
          bs = this.ViewIdentifierPropMatcher.MatchCompound(c.ViewIdentifier);
          if (!bs.Success)
          {
            return bs;
          }
          bt = bt.Combine(bs);
        }
        else
        {
          bt = MatchResult.Fail;
        }
        return bt;
      }
    }
  }
}
