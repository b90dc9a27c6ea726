/*
 * Matches Oracle grant AST nodes against patterns, with one matcher class per grant node type.
 * Each class tests the runtime type of an ICompound. Where the node has properties, it passes them
 * to sub-matchers supplied to its constructor. Match returns one combined result,
 * MultiMatchCompound lazily yields every result reachable from an incoming binding state, and
 * GenerateMatchinePattern writes the pattern as text. A nullable property is checked through an
 * OptionMatcher, and the property's presence must agree with whether that option is Specified;
 * with two properties, each result of the first seeds the matching of the second.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Sql.Ast.AMG;


namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class OraCreatePluggableDatabaseGrantMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Succeeds with a fresh true result when the node is an OraCreatePluggableDatabaseGrant. No
      /// property of the node is inspected, so any instance of that type matches.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraCreatePluggableDatabaseGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreatePluggableDatabaseGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          // The is test also accepts types derived from the grant type, so only other node types
          // reach this shared failure value.
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Multi-result form of Match. Instead of building a new result, it passes the caller's
      /// binding state currBs through, yielding it once on a type match and nothing otherwise.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreatePluggableDatabaseGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreatePluggableDatabaseGrant)compound;
          // Yielding the incoming state untouched keeps every binding the caller gathered earlier;
          // this matcher adds none of its own.
          yield return res;
        }
        else
        {
          // An empty sequence is how the multi path signals no match, so a caller's foreach over
          // it simply runs zero times.
          yield break;
        }
      }

      /// <summary>
      /// Always writes the fixed text (OraCreatePluggableDatabaseGrant _), because there are no
      /// property clauses to nest.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreatePluggableDatabaseGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches any OraCreatePublicSynonymGrant. It holds no sub-matchers, so the parameterless
    /// constructor has nothing to store.
    /// </summary>
    public class OraCreatePublicSynonymGrantMatcher : BaseTypeMatcher
    {
      public OraCreatePublicSynonymGrantMatcher()
      {
      }

      /// <summary>
      /// Only the node's type decides the outcome: a match gives a new true result, anything else
      /// gives MatchResult.Fail.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraCreatePublicSynonymGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreatePublicSynonymGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Yields currBs once for a type match and an empty sequence otherwise. ctxt is handed to
      /// nothing, since there are no property matchers to consult.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreatePublicSynonymGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreatePublicSynonymGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreatePublicSynonymGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for OraCreateRollbackSegmentGrant, built the same way as the other
    /// matchers here that have no properties.
    /// </summary>
    public class OraCreateRollbackSegmentGrantMatcher : BaseTypeMatcher
    {
      public OraCreateRollbackSegmentGrantMatcher()
      {
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraCreateRollbackSegmentGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateRollbackSegmentGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// A type match forwards the caller's state unchanged as the single result; any other node
      /// yields nothing.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreateRollbackSegmentGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateRollbackSegmentGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      /// <summary>
      /// Writes (OraCreateRollbackSegmentGrant _) with no property clause.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateRollbackSegmentGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraCreateSequenceGrant nodes and also checks their nullable Any property through the
    /// option matcher passed in.
    /// </summary>
    public class OraCreateSequenceGrantMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Set once in the constructor and never reassigned. Both matching paths and pattern
      /// generation dereference it, so it must not be null.
      /// </summary>
      private OptionMatcher AnyPropMatcher;
      public OraCreateSequenceGrantMatcher(OptionMatcher AnyPropMatcher)
      {
        this.AnyPropMatcher = AnyPropMatcher;
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res;
        if (compound is OraCreateSequenceGrant)
        {
          Zenletia.Common.Tools.Matching.IMatchResult partRes;
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSequenceGrant)compound;
          // Starts from an unconditional success so that the property result can be folded in with
          // Combine below.
          res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // Presence must agree with the option. A value with a Specified option goes to the inner
          // matcher, and no value with an unspecified option succeeds trivially. Either mismatch
          // fails: for example, Any present with the option not Specified gives Fail before any
          // value is compared.
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
            partRes = AnyPropMatcher.Matcher.MatchAtom(_.Any.Value);
          }
          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            partRes = MatchResult.Fail;
          }

          // A failed property result is returned as it stands, not combined, so the caller
          // receives the property's own failure.
          if (!partRes.Success)
          {
            return partRes;
          }

          // Combine merges the property's result, with whatever it carries, into the node result
          // built above.
          res = res.Combine(partRes);
        }
        else
        {
          // Wrong node type: the property is never looked at.
          res = MatchResult.Fail;
        }

        return res;
      }

      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        // When the node is not an OraCreateSequenceGrant, the method just ends, which gives an
        // empty sequence.
        if (compound is OraCreateSequenceGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSequenceGrant)compound;
          IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iResIterator1;
          // Same presence rule as in Match, but each branch produces a sequence of results instead
          // of a single result.
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
             // The inner matcher is seeded with the incoming state res, so every result it yields
             // starts from the caller's earlier bindings.
             iResIterator1 = AnyPropMatcher.Matcher.MultiMatchAtom(_.Any.Value, res, ctxt)
            ;
          }

          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
             // Wrapping the current state in a one-element sequence makes the loop below run
             // exactly once when the value is absent and the option is unspecified.
             iResIterator1 = MatchResult.SingleElementSequence(res);
          }
          else
          {
            // Presence mismatch: nothing is yielded, which callers read as no match.
            yield break;
          }

          // Each alternative from the property matcher becomes one result of this node. The
          // iterator was created from the original state, so overwriting res here doesn't feed one
          // alternative into the next.
          foreach (var iter1 in iResIterator1)
          {
            res = iter1;
            yield return res;
          }
        }
      }

      /// <summary>
      /// The pattern nests the property clause after the type, for example (OraCreateSequenceGrant
      /// _: ((@`_.Any` :X))), where X is whatever the option matcher writes.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateSequenceGrant _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Any` :");
        // The option matcher appends its own text to the same builder, so its output lands inside
        // the @`_.Any` clause before the closing parentheses.
        AnyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for OraCreateSessionGrant; its three methods follow the same shape as the
    /// other property-less matchers.
    /// </summary>
    public class OraCreateSessionGrantMatcher : BaseTypeMatcher
    {
      public OraCreateSessionGrantMatcher()
      {
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraCreateSessionGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSessionGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Passes currBs through on a type match, otherwise yields nothing.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreateSessionGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSessionGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      /// <summary>
      /// Writes (OraCreateSessionGrant _).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateSessionGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for OraCreateSqlProfileGrant; no node property affects the outcome.
    /// </summary>
    public class OraCreateSqlProfileGrantMatcher : BaseTypeMatcher
    {
      public OraCreateSqlProfileGrantMatcher()
      {
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraCreateSqlProfileGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSqlProfileGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// The single yielded result is the caller's own state, so no bindings are added.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreateSqlProfileGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSqlProfileGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateSqlProfileGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraCreateSqlTranslationProfileGrant by its type, its nullable Any property and its
    /// TranslationProfile child node; all three must succeed.
    /// </summary>
    public class OraCreateSqlTranslationProfileGrantMatcher : BaseTypeMatcher
    {
      private OptionMatcher AnyPropMatcher;
      /// <summary>
      /// A plain IMatcher rather than an OptionMatcher, so TranslationProfile is matched as a
      /// compound on every type match, with no presence check.
      /// </summary>
      private IMatcher TranslationProfilePropMatcher;
      public OraCreateSqlTranslationProfileGrantMatcher(OptionMatcher AnyPropMatcher, IMatcher TranslationProfilePropMatcher)
      {
        this.AnyPropMatcher = AnyPropMatcher;
        this.TranslationProfilePropMatcher = TranslationProfilePropMatcher;
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res;
        if (compound is OraCreateSqlTranslationProfileGrant)
        {
          Zenletia.Common.Tools.Matching.IMatchResult partRes;
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSqlTranslationProfileGrant)compound;
          res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // Any is checked first with the same presence rule as in the single-property matchers. A
          // failure here returns before TranslationProfile is touched.
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
            partRes = AnyPropMatcher.Matcher.MatchAtom(_.Any.Value);
          }
          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            partRes = MatchResult.Fail;
          }

          if (!partRes.Success)
          {
            return partRes;
          }

          res = res.Combine(partRes);
          // Reached only after Any succeeded. The child node goes to MatchCompound, and a failure
          // is returned uncombined, just like the first property's.
          partRes = TranslationProfilePropMatcher.MatchCompound(_.TranslationProfile);
          if (!partRes.Success)
          {
            return partRes;
          }

          // Both property results are now folded in, so a success carries what each sub-matcher
          // contributed.
          res = res.Combine(partRes);
        }
        else
        {
          // A node of another type fails without either sub-matcher being called.
          res = MatchResult.Fail;
        }

        return res;
      }

      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreateSqlTranslationProfileGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSqlTranslationProfileGrant)compound;
          IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iResIterator2;
          // Any's presence rule decides whether there is any sequence to walk; a mismatch ends the
          // node with no results.
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
             iResIterator2 = AnyPropMatcher.Matcher.MultiMatchAtom(_.Any.Value, res, ctxt)
            ;
          }

          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
             iResIterator2 = MatchResult.SingleElementSequence(res);
          }
          else
          {
            yield break;
          }

          // The nested loops yield the product of the alternatives. If Any yields 2 states and
          // TranslationProfile yields 3 for each, 6 results come out; if either yields none, the
          // node yields none.
          foreach (var iter2 in iResIterator2)
          {
            res = iter2;
            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iResIterator3;
             // Seeded with the state from the current Any alternative, so bindings made for Any
             // are visible while TranslationProfile is matched.
             iResIterator3 = TranslationProfilePropMatcher.MultiMatchCompound(_.TranslationProfile, res, ctxt)
            ;
            foreach (var iter3 in iResIterator3)
            {
              res = iter3;
              yield return res;
            }
          }
        }
      }

      /// <summary>
      /// Writes for example (OraCreateSqlTranslationProfileGrant _: ((@`_.Any`
      /// :A)&amp;(@`_.TranslationProfile` :T))), where A and T come from the two sub-matchers.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateSqlTranslationProfileGrant _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // & joins the two property clauses, in the same order that Match checks them.
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TranslationProfile` :");
        TranslationProfilePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraCreateSynonymGrant and its nullable Any property, with the same structure as the
    /// sequence grant matcher.
    /// </summary>
    public class OraCreateSynonymGrantMatcher : BaseTypeMatcher
    {
      private OptionMatcher AnyPropMatcher;
      public OraCreateSynonymGrantMatcher(OptionMatcher AnyPropMatcher)
      {
        this.AnyPropMatcher = AnyPropMatcher;
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res;
        if (compound is OraCreateSynonymGrant)
        {
          Zenletia.Common.Tools.Matching.IMatchResult partRes;
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSynonymGrant)compound;
          res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // Present and Specified delegates to the inner matcher, both absent succeeds, and a
          // mismatch fails. For example, no Any value with a Specified option gives Fail.
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
            partRes = AnyPropMatcher.Matcher.MatchAtom(_.Any.Value);
          }
          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            partRes = MatchResult.Fail;
          }

          // A failing property result goes back unchanged, without being merged into res.
          if (!partRes.Success)
          {
            return partRes;
          }

          res = res.Combine(partRes);
        }
        else
        {
          res = MatchResult.Fail;
        }

        return res;
      }

      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreateSynonymGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateSynonymGrant)compound;
          IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iResIterator4;
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
             // Seeded with the caller's state so the inner matcher's results extend it.
             iResIterator4 = AnyPropMatcher.Matcher.MultiMatchAtom(_.Any.Value, res, ctxt)
            ;
          }

          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
             // The absent and unspecified case yields the incoming state exactly once.
             iResIterator4 = MatchResult.SingleElementSequence(res);
          }
          else
          {
            yield break;
          }

          // Every alternative from the Any matcher is re-yielded as a result of this node.
          foreach (var iter4 in iResIterator4)
          {
            res = iter4;
            yield return res;
          }
        }
      }

      /// <summary>
      /// Writes (OraCreateSynonymGrant _: ((@`_.Any` :X))), with X supplied by the option matcher.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateSynonymGrant _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for OraCreateTablespaceGrant.
    /// </summary>
    public class OraCreateTablespaceGrantMatcher : BaseTypeMatcher
    {
      public OraCreateTablespaceGrantMatcher()
      {
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraCreateTablespaceGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateTablespaceGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Yields currBs once on a type match; otherwise the sequence is empty.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreateTablespaceGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateTablespaceGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateTablespaceGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraCreateTypeGrant and checks its nullable Any property through the option matcher
    /// it was given.
    /// </summary>
    public class OraCreateTypeGrantMatcher : BaseTypeMatcher
    {
      private OptionMatcher AnyPropMatcher;
      public OraCreateTypeGrantMatcher(OptionMatcher AnyPropMatcher)
      {
        this.AnyPropMatcher = AnyPropMatcher;
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res;
        if (compound is OraCreateTypeGrant)
        {
          Zenletia.Common.Tools.Matching.IMatchResult partRes;
          var _ = (Miberia.Ora.Sql.Ast.OraCreateTypeGrant)compound;
          res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // Same four-way presence table as the other Any checks; only the present-and-Specified
          // case compares the actual value.
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
            partRes = AnyPropMatcher.Matcher.MatchAtom(_.Any.Value);
          }
          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            partRes = MatchResult.Fail;
          }

          // Stops at the first failing part and returns that failure directly.
          if (!partRes.Success)
          {
            return partRes;
          }

          res = res.Combine(partRes);
        }
        else
        {
          res = MatchResult.Fail;
        }

        return res;
      }

      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraCreateTypeGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraCreateTypeGrant)compound;
          IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iResIterator5;
          // The multi path applies the same presence table before it enumerates any results.
          if (_.Any.HasValue && AnyPropMatcher.Specified)
          {
             iResIterator5 = AnyPropMatcher.Matcher.MultiMatchAtom(_.Any.Value, res, ctxt)
            ;
          }

          else if (!_.Any.HasValue && !AnyPropMatcher.Specified)
          {
             iResIterator5 = MatchResult.SingleElementSequence(res);
          }
          else
          {
            yield break;
          }

          // Yields each Any alternative in turn; with no alternatives, the node produces no match.
          foreach (var iter5 in iResIterator5)
          {
            res = iter5;
            yield return res;
          }
        }
      }

      /// <summary>
      /// The property clause is written even though Match only consults it through the option, so
      /// the text mirrors the matcher's structure.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraCreateTypeGrant _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Any` :");
        AnyPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for OraDebugAnyProcedureGrant.
    /// </summary>
    public class OraDebugAnyProcedureGrantMatcher : BaseTypeMatcher
    {
      public OraDebugAnyProcedureGrantMatcher()
      {
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraDebugAnyProcedureGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDebugAnyProcedureGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Forwards the caller's state once for a matching node.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraDebugAnyProcedureGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDebugAnyProcedureGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDebugAnyProcedureGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for OraDebugConnectSessionGrant.
    /// </summary>
    public class OraDebugConnectSessionGrantMatcher : BaseTypeMatcher
    {
      public OraDebugConnectSessionGrantMatcher()
      {
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraDebugConnectSessionGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDebugConnectSessionGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// The one result on success is currBs itself; a non-matching node yields nothing.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraDebugConnectSessionGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDebugConnectSessionGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDebugConnectSessionGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Type-only matcher for OraDeleteAnyTableGrant.
    /// </summary>
    public class OraDeleteAnyTableGrantMatcher : BaseTypeMatcher
    {
      public OraDeleteAnyTableGrantMatcher()
      {
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraDeleteAnyTableGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDeleteAnyTableGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }

      /// <summary>
      /// Forwards the caller's state unchanged when the node type matches.
      /// </summary>
      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraDeleteAnyTableGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDeleteAnyTableGrant)compound;
          yield return res;
        }
        else
        {
          yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDeleteAnyTableGrant _");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches OraDeleteCubeGrant and checks its nullable Dimension property through the option
    /// matcher passed to the constructor.
    /// </summary>
    public class OraDeleteCubeGrantMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Must be non-null: every method of this class reads Specified or Matcher from it.
      /// </summary>
      private OptionMatcher DimensionPropMatcher;
      public OraDeleteCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
      {
        this.DimensionPropMatcher = DimensionPropMatcher;
      }

      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res;
        if (compound is OraDeleteCubeGrant)
        {
          Zenletia.Common.Tools.Matching.IMatchResult partRes;
          var _ = (Miberia.Ora.Sql.Ast.OraDeleteCubeGrant)compound;
          res = new Zenletia.Common.Tools.Matching.MatchResult(true);
          // Dimension follows the same presence rule as Any elsewhere. Present with a Specified
          // option is matched as an atom, absent with an unspecified option succeeds, and
          // otherwise the node fails.
          if (_.Dimension.HasValue && DimensionPropMatcher.Specified)
          {
            partRes = DimensionPropMatcher.Matcher.MatchAtom(_.Dimension.Value);
          }
          else if (!_.Dimension.HasValue && !DimensionPropMatcher.Specified)
          {
            partRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
          }
          else
          {
            partRes = MatchResult.Fail;
          }

          // The Dimension failure is returned as is, so the node result never carries a partial
          // success.
          if (!partRes.Success)
          {
            return partRes;
          }

          res = res.Combine(partRes);
        }
        else
        {
          res = MatchResult.Fail;
        }

        return res;
      }

      public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
      {
        Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
        if (compound is OraDeleteCubeGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDeleteCubeGrant)compound;
          IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iResIterator6;
          if (_.Dimension.HasValue && DimensionPropMatcher.Specified)
          {
             // The atom matcher receives the incoming state so its alternatives build on it.
             iResIterator6 = DimensionPropMatcher.Matcher.MultiMatchAtom(_.Dimension.Value, res, ctxt)
            ;
          }

          else if (!_.Dimension.HasValue && !DimensionPropMatcher.Specified)
          {
             // Dimension absent and option unspecified: exactly one result, the caller's unchanged
             // state.
             iResIterator6 = MatchResult.SingleElementSequence(res);
          }
          else
          {
            yield break;
          }

          // Each Dimension alternative is yielded as its own result for the node.
          foreach (var iter6 in iResIterator6)
          {
            res = iter6;
            yield return res;
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("OraDeleteCubeGrant _");
        builder.Append(": (");
        builder.Append("(");
        // The clause label names the property the sub-pattern applies to, matching the Dimension
        // property used in Match.
        builder.Append("@`_.Dimension` :");
        DimensionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    public partial class OraDeleteMeasureFolderGrantMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// No sub-matchers are needed, since only the node type is tested.
      /// </summary>
      public OraDeleteMeasureFolderGrantMatcher()
      {
      }

      /// <summary>
      /// Type-only Match: any OraDeleteMeasureFolderGrant succeeds with a fresh true result, and
      /// other nodes get MatchResult.Fail.
      /// </summary>
      public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
      {
        if (compound is OraDeleteMeasureFolderGrant)
        {
          var _ = (Miberia.Ora.Sql.Ast.OraDeleteMeasureFolderGrant)compound;
          return new Zenletia.Common.Tools.Matching.MatchResult(true);
        }
        else
        {
          return MatchResult.Fail;
        }
      }
    }
  }
}
