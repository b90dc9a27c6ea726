/*
 * Matches parsed Python parameter nodes against structural patterns, one nested matcher class per
 * node type. Each matcher first checks the node's runtime type, then runs one sub-matcher per
 * property in declaration order, and stops at the first failure. Optional properties go through an
 * OptionMatcher, whose Specified flag must agree with whether the node has the value. Most classes
 * also have MultiMatchCompound, which lazily enumerates every binding state by threading the
 * current result from one property's matcher into the next, and GenerateMatchinePattern, which
 * writes the same structure back out as pattern text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Snowflake.SnowConvert.Python.AST.AMG;

namespace Snowflake.SnowConvert.Python.AST.AMG {
  /// A matcher processor is a subclass of The BaseMatcherProcessor 
  public abstract partial class MatcherProcessor : BaseMatcherProcessor {
    public partial class PyKwdsMatcher : BaseTypeMatcher {
      /// <summary>
      /// Succeeds only for a PyKwds node whose ParamNoDefault child satisfies
      /// ParamNoDefaultPropMatcher. The result is a fresh success folded with the child's result
      /// through Combine.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        if (compound is PyKwds) {
          var persistented__0 = ((PyKwds)compound);
          var toReturn__1 = new MatchResult(true);
          var sub__2 = ParamNoDefaultPropMatcher.MatchCompound(persistented__0.ParamNoDefault);
          if (!sub__2.Success) {
            // The sub-matcher's own failing result is returned rather than MatchResult.Fail, so
            // whatever it carries reaches the caller, and nothing is combined.
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          return toReturn__1;
        } else {
          // Any other node type lands here, and so does a null compound, because `null is PyKwds`
          // is false.
          return MatchResult.Fail;
        }
      }
      /// <summary>
      /// Lazily yields each result the ParamNoDefault sub-matcher produces when it starts from
      /// currBs. A node of another type, or null, yields an empty sequence instead of a Fail value,
      /// and an empty sequence is how this method reports no match.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var f__3 = currBs;
        if (compound is PyKwds) {
          var persistented__0 = ((PyKwds)compound);
          foreach (var f__4 in ParamNoDefaultPropMatcher.MultiMatchCompound(persistented__0.ParamNoDefault, f__3, ctxt)) {
            // With a single property, each state from the sub-matcher is passed straight through
            // as a result of this matcher.
            f__3 = f__4;
            yield return f__3;
          }
        }
      }
      /// <summary>
      /// Writes "(PyKwds _: ((@`_.ParamNoDefault` :X)))", where X is the text appended by
      /// ParamNoDefaultPropMatcher. With only one property there is no "&amp;" separator.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyKwds _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ParamNoDefault` :");
        ParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a PyParam node. The Name atom is required; the BackSlash atom and the Annotation
    /// compound are optional and each is governed by its own OptionMatcher.
    /// </summary>
    public class PyParamMatcher : BaseTypeMatcher {
      private IMatcher NamePropMatcher;
      /// <summary>
      /// Specified says whether the pattern expects this property to be present. The wrapped
      /// Matcher is consulted only when both the pattern and the node have a value.
      /// </summary>
      private OptionMatcher BackSlashPropMatcher;
      private OptionMatcher AnnotationPropMatcher;
      /// <summary>
      /// Takes one matcher per property, in the same order that Match and the pattern text use
      /// them.
      /// </summary>
      public PyParamMatcher (IMatcher NamePropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher AnnotationPropMatcher) {
        this.NamePropMatcher = NamePropMatcher;
        this.BackSlashPropMatcher = BackSlashPropMatcher;
        this.AnnotationPropMatcher = AnnotationPropMatcher;
      }
      /// <summary>
      /// Checks Name, then BackSlash, then Annotation. The first failing step returns immediately,
      /// so later properties are never examined.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        if (compound is PyParam) {
          var persistented__0 = ((PyParam)compound);
          var toReturn__1 = new MatchResult(true);
          var sub__2 = NamePropMatcher.MatchAtom(persistented__0.Name);
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // Optional-property rule: if the node has a value and the pattern specifies one, the
          // inner matcher decides. If neither has one, the step succeeds. A mismatch fails either
          // way, for example a node with a BackSlash checked against a pattern that leaves
          // BackSlash unspecified.
          if (persistented__0.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
            sub__2 = BackSlashPropMatcher.Matcher.MatchAtom(persistented__0.BackSlash.Value);
          } else if (!persistented__0.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          // A BackSlash failure returns here, before the Annotation matcher is ever called.
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // Same four-way rule as BackSlash, but the annotation is a compound, so MatchCompound is
          // used instead of MatchAtom.
          if (persistented__0.Annotation.HasValue && AnnotationPropMatcher.Specified) {
            sub__2 = AnnotationPropMatcher.Matcher.MatchCompound(persistented__0.Annotation.Value);
          } else if (!persistented__0.Annotation.HasValue && !AnnotationPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          return toReturn__1;
        } else {
          return MatchResult.Fail;
        }
      }
      /// <summary>
      /// Enumerates results as a nested product of each property's alternatives. Each stage starts
      /// from the state left by the previous stage. For example, 2 Name results, each leading to 1
      /// BackSlash result and 3 Annotation results, yield 6 states in total.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var f__3 = currBs;
        if (compound is PyParam) {
          var persistented__0 = ((PyParam)compound);
          foreach (var f__4 in NamePropMatcher.MultiMatchAtom(persistented__0.Name, f__3, ctxt)) {
            // f__3 carries the binding state forward. It is reassigned at every level before it is
            // used, so each branch sees only the state from its own path.
            f__3 = f__4;
            IEnumerable<IMatchResult> f__5;
            if (persistented__0.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
              f__5 = BackSlashPropMatcher.Matcher.MultiMatchAtom(persistented__0.BackSlash.Value, f__3, ctxt);
            } else if (!persistented__0.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
              // When both sides lack the property, the incoming state is wrapped as a one-item
              // sequence so the Annotation stage still runs exactly once for it.
              f__5 = MatchResult.SingleElementSequence(f__3);
            } else {
              // The mismatch depends only on the node and the pattern, not on the state, so it
              // triggers on the first Name result and the method yields nothing at all.
              break;
            }
            foreach (var f__6 in f__5) {
              f__3 = f__6;
              IEnumerable<IMatchResult> f__7;
              if (persistented__0.Annotation.HasValue && AnnotationPropMatcher.Specified) {
                f__7 = AnnotationPropMatcher.Matcher.MultiMatchCompound(persistented__0.Annotation.Value, f__3, ctxt);
              } else if (!persistented__0.Annotation.HasValue && !AnnotationPropMatcher.Specified) {
                f__7 = MatchResult.SingleElementSequence(f__3);
              } else {
                // Like the break above, this mismatch fires before anything has been yielded, so
                // the enumeration ends empty.
                yield break;
              }
              foreach (var f__8 in f__7) {
                f__3 = f__8;
                // Only states that made it through all three properties are yielded.
                yield return f__3;
              }
            }
          }
        }
      }
      /// <summary>
      /// Produces "(PyParam _: ((@`_.Name` :N)&amp;(@`_.BackSlash` :B)&amp;(@`_.Annotation` :A)))",
      /// where N, B and A are the texts the sub-matchers append. An "&amp;" joins adjacent
      /// properties.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyParam _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.BackSlash` :");
        BackSlashPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Annotation` :");
        AnnotationPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a PyParamMaybeDefault node. Param is required, while Default and TypeComment are
    /// optional compounds checked in that order.
    /// </summary>
    public class PyParamMaybeDefaultMatcher : BaseTypeMatcher {
      private IMatcher ParamPropMatcher;
      private OptionMatcher DefaultPropMatcher;
      private OptionMatcher TypeCommentPropMatcher;
      public PyParamMaybeDefaultMatcher (IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher) {
        this.ParamPropMatcher = ParamPropMatcher;
        this.DefaultPropMatcher = DefaultPropMatcher;
        this.TypeCommentPropMatcher = TypeCommentPropMatcher;
      }
      /// <summary>
      /// Runs Param, Default and TypeComment in sequence, combining each success into the running
      /// result and returning the first failing sub-result.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        if (compound is PyParamMaybeDefault) {
          var persistented__0 = ((PyParamMaybeDefault)compound);
          var toReturn__1 = new MatchResult(true);
          var sub__2 = ParamPropMatcher.MatchCompound(persistented__0.Param);
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // A node carrying a default matches only a pattern whose DefaultPropMatcher is
          // Specified. A node without one matches only an unspecified pattern.
          if (persistented__0.Default.HasValue && DefaultPropMatcher.Specified) {
            sub__2 = DefaultPropMatcher.Matcher.MatchCompound(persistented__0.Default.Value);
          } else if (!persistented__0.Default.HasValue && !DefaultPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // TypeComment follows the same presence rule and is reached only after Param and Default
          // have both succeeded.
          if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
            sub__2 = TypeCommentPropMatcher.Matcher.MatchCompound(persistented__0.TypeComment.Value);
          } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          return toReturn__1;
        } else {
          return MatchResult.Fail;
        }
      }
      /// <summary>
      /// Three nested stages, Param, then Default, then TypeComment, each seeded with the state
      /// produced by the stage before it.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var f__3 = currBs;
        if (compound is PyParamMaybeDefault) {
          var persistented__0 = ((PyParamMaybeDefault)compound);
          foreach (var f__4 in ParamPropMatcher.MultiMatchCompound(persistented__0.Param, f__3, ctxt)) {
            f__3 = f__4;
            IEnumerable<IMatchResult> f__5;
            if (persistented__0.Default.HasValue && DefaultPropMatcher.Specified) {
              f__5 = DefaultPropMatcher.Matcher.MultiMatchCompound(persistented__0.Default.Value, f__3, ctxt);
            } else if (!persistented__0.Default.HasValue && !DefaultPropMatcher.Specified) {
              f__5 = MatchResult.SingleElementSequence(f__3);
            } else {
              // A Default presence mismatch ends the enumeration on the first Param result, before
              // any state is yielded.
              break;
            }
            foreach (var f__6 in f__5) {
              f__3 = f__6;
              IEnumerable<IMatchResult> f__7;
              if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
                f__7 = TypeCommentPropMatcher.Matcher.MultiMatchCompound(persistented__0.TypeComment.Value, f__3, ctxt);
              } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
                f__7 = MatchResult.SingleElementSequence(f__3);
              } else {
                // A TypeComment presence mismatch likewise ends the enumeration before anything is
                // yielded.
                yield break;
              }
              foreach (var f__8 in f__7) {
                f__3 = f__8;
                yield return f__3;
              }
            }
          }
        }
      }
      /// <summary>
      /// Produces "(PyParamMaybeDefault _: ((@`_.Param` :P)&amp;(@`_.Default`
      /// :D)&amp;(@`_.TypeComment` :T)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyParamMaybeDefault _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Param` :");
        ParamPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Default` :");
        DefaultPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TypeComment` :");
        TypeCommentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Has the same three properties and the same checks as PyParamMaybeDefaultMatcher, but the
    /// type test is for PyParamMaybeDefaultComma, and the pattern text names that type.
    /// </summary>
    public class PyParamMaybeDefaultCommaMatcher : BaseTypeMatcher {
      private IMatcher ParamPropMatcher;
      private OptionMatcher DefaultPropMatcher;
      private OptionMatcher TypeCommentPropMatcher;
      public PyParamMaybeDefaultCommaMatcher (IMatcher ParamPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher) {
        this.ParamPropMatcher = ParamPropMatcher;
        this.DefaultPropMatcher = DefaultPropMatcher;
        this.TypeCommentPropMatcher = TypeCommentPropMatcher;
      }
      /// <summary>
      /// Param is checked first; Default and TypeComment are consulted only while every earlier
      /// step has succeeded.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        if (compound is PyParamMaybeDefaultComma) {
          var persistented__0 = ((PyParamMaybeDefaultComma)compound);
          var toReturn__1 = new MatchResult(true);
          var sub__2 = ParamPropMatcher.MatchCompound(persistented__0.Param);
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // Presence must agree: a value together with a Specified matcher delegates, no value
          // together with an unspecified matcher succeeds, and any other combination fails.
          if (persistented__0.Default.HasValue && DefaultPropMatcher.Specified) {
            sub__2 = DefaultPropMatcher.Matcher.MatchCompound(persistented__0.Default.Value);
          } else if (!persistented__0.Default.HasValue && !DefaultPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // The TypeComment step applies the same presence rule to the type comment.
          if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
            sub__2 = TypeCommentPropMatcher.Matcher.MatchCompound(persistented__0.TypeComment.Value);
          } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          return toReturn__1;
        } else {
          return MatchResult.Fail;
        }
      }
      /// <summary>
      /// Threads the state through Param, Default and TypeComment, yielding one result for each
      /// complete path through the three stages.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var f__3 = currBs;
        if (compound is PyParamMaybeDefaultComma) {
          var persistented__0 = ((PyParamMaybeDefaultComma)compound);
          foreach (var f__4 in ParamPropMatcher.MultiMatchCompound(persistented__0.Param, f__3, ctxt)) {
            f__3 = f__4;
            IEnumerable<IMatchResult> f__5;
            if (persistented__0.Default.HasValue && DefaultPropMatcher.Specified) {
              f__5 = DefaultPropMatcher.Matcher.MultiMatchCompound(persistented__0.Default.Value, f__3, ctxt);
            } else if (!persistented__0.Default.HasValue && !DefaultPropMatcher.Specified) {
              f__5 = MatchResult.SingleElementSequence(f__3);
            } else {
              // A presence mismatch on Default stops the outer loop, so nothing is yielded.
              break;
            }
            foreach (var f__6 in f__5) {
              f__3 = f__6;
              IEnumerable<IMatchResult> f__7;
              if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
                f__7 = TypeCommentPropMatcher.Matcher.MultiMatchCompound(persistented__0.TypeComment.Value, f__3, ctxt);
              } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
                f__7 = MatchResult.SingleElementSequence(f__3);
              } else {
                // A presence mismatch on TypeComment exits the iterator before anything is
                // yielded.
                yield break;
              }
              foreach (var f__8 in f__7) {
                f__3 = f__8;
                yield return f__3;
              }
            }
          }
        }
      }
      /// <summary>
      /// Produces "(PyParamMaybeDefaultComma _: ((@`_.Param` :P)&amp;(@`_.Default`
      /// :D)&amp;(@`_.TypeComment` :T)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyParamMaybeDefaultComma _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Param` :");
        ParamPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Default` :");
        DefaultPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TypeComment` :");
        TypeCommentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a PyParamNoDefault node, which has a required Param and an optional TypeComment.
    /// </summary>
    public class PyParamNoDefaultMatcher : BaseTypeMatcher {
      private IMatcher ParamPropMatcher;
      private OptionMatcher TypeCommentPropMatcher;
      public PyParamNoDefaultMatcher (IMatcher ParamPropMatcher, OptionMatcher TypeCommentPropMatcher) {
        this.ParamPropMatcher = ParamPropMatcher;
        this.TypeCommentPropMatcher = TypeCommentPropMatcher;
      }
      /// <summary>
      /// Two steps: Param must match, then the TypeComment presence rule must hold. The first
      /// failing sub-result is returned unchanged.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        if (compound is PyParamNoDefault) {
          var persistented__0 = ((PyParamNoDefault)compound);
          var toReturn__1 = new MatchResult(true);
          var sub__2 = ParamPropMatcher.MatchCompound(persistented__0.Param);
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // For example, a node with no type comment matched against a pattern whose
          // TypeCommentPropMatcher is Specified fails here.
          if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
            sub__2 = TypeCommentPropMatcher.Matcher.MatchCompound(persistented__0.TypeComment.Value);
          } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          return toReturn__1;
        } else {
          return MatchResult.Fail;
        }
      }
      /// <summary>
      /// Only two stages, so the TypeComment results are yielded directly from the second loop.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var f__3 = currBs;
        if (compound is PyParamNoDefault) {
          var persistented__0 = ((PyParamNoDefault)compound);
          foreach (var f__4 in ParamPropMatcher.MultiMatchCompound(persistented__0.Param, f__3, ctxt)) {
            f__3 = f__4;
            IEnumerable<IMatchResult> f__5;
            if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
              f__5 = TypeCommentPropMatcher.Matcher.MultiMatchCompound(persistented__0.TypeComment.Value, f__3, ctxt);
            } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
              f__5 = MatchResult.SingleElementSequence(f__3);
            } else {
              // A presence mismatch ends the enumeration on the first Param result, leaving the
              // sequence empty.
              break;
            }
            foreach (var f__6 in f__5) {
              f__3 = f__6;
              yield return f__3;
            }
          }
        }
      }
      /// <summary>
      /// Produces "(PyParamNoDefault _: ((@`_.Param` :P)&amp;(@`_.TypeComment` :T)))", with a
      /// single "&amp;".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyParamNoDefault _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Param` :");
        ParamPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TypeComment` :");
        TypeCommentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    /// <summary>
    /// Matches a PyParamNoDefaultComma node: a required Param compound, an optional BackSlash atom
    /// and an optional TypeComment compound.
    /// </summary>
    public class PyParamNoDefaultCommaMatcher : BaseTypeMatcher {
      private IMatcher ParamPropMatcher;
      private OptionMatcher BackSlashPropMatcher;
      private OptionMatcher TypeCommentPropMatcher;
      public PyParamNoDefaultCommaMatcher (IMatcher ParamPropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher TypeCommentPropMatcher) {
        this.ParamPropMatcher = ParamPropMatcher;
        this.BackSlashPropMatcher = BackSlashPropMatcher;
        this.TypeCommentPropMatcher = TypeCommentPropMatcher;
      }
      /// <summary>
      /// Checks Param, then BackSlash, then TypeComment, returning early on the first failure.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        if (compound is PyParamNoDefaultComma) {
          var persistented__0 = ((PyParamNoDefaultComma)compound);
          var toReturn__1 = new MatchResult(true);
          var sub__2 = ParamPropMatcher.MatchCompound(persistented__0.Param);
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // BackSlash is an atom, so it goes through MatchAtom. Its presence must agree with
          // whether BackSlashPropMatcher is Specified.
          if (persistented__0.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
            sub__2 = BackSlashPropMatcher.Matcher.MatchAtom(persistented__0.BackSlash.Value);
          } else if (!persistented__0.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // Reached only after Param and BackSlash have both succeeded.
          if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
            sub__2 = TypeCommentPropMatcher.Matcher.MatchCompound(persistented__0.TypeComment.Value);
          } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          return toReturn__1;
        } else {
          return MatchResult.Fail;
        }
      }
      /// <summary>
      /// Nested product over Param, BackSlash and TypeComment results, each stage seeded with the
      /// state from the stage before it.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var f__3 = currBs;
        if (compound is PyParamNoDefaultComma) {
          var persistented__0 = ((PyParamNoDefaultComma)compound);
          foreach (var f__4 in ParamPropMatcher.MultiMatchCompound(persistented__0.Param, f__3, ctxt)) {
            f__3 = f__4;
            IEnumerable<IMatchResult> f__5;
            if (persistented__0.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
              f__5 = BackSlashPropMatcher.Matcher.MultiMatchAtom(persistented__0.BackSlash.Value, f__3, ctxt);
            } else if (!persistented__0.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
              f__5 = MatchResult.SingleElementSequence(f__3);
            } else {
              // A BackSlash presence mismatch stops the outer loop before any state is yielded.
              break;
            }
            foreach (var f__6 in f__5) {
              f__3 = f__6;
              IEnumerable<IMatchResult> f__7;
              if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
                f__7 = TypeCommentPropMatcher.Matcher.MultiMatchCompound(persistented__0.TypeComment.Value, f__3, ctxt);
              } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
                f__7 = MatchResult.SingleElementSequence(f__3);
              } else {
                // A TypeComment presence mismatch exits the iterator, so the sequence is empty.
                yield break;
              }
              foreach (var f__8 in f__7) {
                f__3 = f__8;
                yield return f__3;
              }
            }
          }
        }
      }
      /// <summary>
      /// Produces "(PyParamNoDefaultComma _: ((@`_.Param` :P)&amp;(@`_.BackSlash`
      /// :B)&amp;(@`_.TypeComment` :T)))".
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("PyParamNoDefaultComma _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Param` :");
        ParamPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.BackSlash` :");
        BackSlashPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.TypeComment` :");
        TypeCommentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }

    public partial class PyParamNoDefStarAnnotationMatcher : BaseTypeMatcher {
      /// <summary>
      /// Matches the required ParamStarAnnotation child of a PyParamNoDefStarAnnotation node.
      /// </summary>
      private IMatcher ParamStarAnnotationPropMatcher;
      private OptionMatcher TypeCommentPropMatcher;
      /// <summary>
      /// Takes the required matcher first and the optional TypeComment matcher second, matching the
      /// order in which Match checks them.
      /// </summary>
      public PyParamNoDefStarAnnotationMatcher (IMatcher ParamStarAnnotationPropMatcher, OptionMatcher TypeCommentPropMatcher) {
        this.ParamStarAnnotationPropMatcher = ParamStarAnnotationPropMatcher;
        this.TypeCommentPropMatcher = TypeCommentPropMatcher;
      }
      /// <summary>
      /// Succeeds only for a PyParamNoDefStarAnnotation whose ParamStarAnnotation child matches and
      /// whose TypeComment presence agrees with the pattern. Results are combined in that order.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        if (compound is PyParamNoDefStarAnnotation) {
          var persistented__0 = ((PyParamNoDefStarAnnotation)compound);
          var toReturn__1 = new MatchResult(true);
          var sub__2 = ParamStarAnnotationPropMatcher.MatchCompound(persistented__0.ParamStarAnnotation);
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          // Same presence rule as the other matchers: a value with a Specified matcher delegates,
          // neither side having one succeeds, and a mismatch fails.
          if (persistented__0.TypeComment.HasValue && TypeCommentPropMatcher.Specified) {
            sub__2 = TypeCommentPropMatcher.Matcher.MatchCompound(persistented__0.TypeComment.Value);
          } else if (!persistented__0.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) {
            sub__2 = new MatchResult(true);
          } else {
            sub__2 = MatchResult.Fail;
          }
          if (!sub__2.Success) {
            return sub__2;
          }
          toReturn__1 = toReturn__1.Combine(sub__2);
          return toReturn__1;
        } else {
          // A node of any other type, or null, fails without running either sub-matcher.
          return MatchResult.Fail;
        }
      }
    }
  }
}
