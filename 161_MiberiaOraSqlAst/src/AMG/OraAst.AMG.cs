/*
 * Matches nodes of an Oracle SQL syntax tree against pattern matchers and writes those patterns
 * out as text. Each node matcher first tests the node's runtime type. It then hands each property
 * of the node to a per-property sub-matcher, in a fixed order. Match gives one combined yes/no
 * result and stops at the first property that fails. MultiMatchCompound lazily yields every
 * result, threading the result of one property stage into the next through nested loops.
 * GenerateMatchinePattern appends the same properties, in the same order, to a StringBuilder as a
 * conjunction of labelled sub-patterns.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast.AMG;

using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
public partial class OraDeleteStatementMatcher : BaseTypeMatcher {

      /// <summary>
      /// Yields every way the five optional clauses can match. It starts from currBs and feeds each
      /// result of one clause matcher in as the starting result of the next, in this order:
      /// FromClause, Where, Using, ReturningClause, ErrorLogging. A node of another type yields
      /// nothing, because the type test has no else branch.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        // Each nested loop reassigns this variable from its own loop variable before the inner
        // stage reads it. So every stage always starts from the result its enclosing stage just
        // produced, even after an inner loop has overwritten it.
        IMatchResult curr_stage_result = currBs;
        if (compound is OraDeleteStatement) {
          OraDeleteStatement ora_delete_statement = (OraDeleteStatement)compound;
          System.Collections.Generic.IEnumerable<IMatchResult> seq;
          // An optional property matches only when the node and the matcher agree. If both have
          // it, the sub-matcher runs on the value. If neither has it, the current result passes
          // through unchanged. If only one side has it, there is no match.
          if (ora_delete_statement.FromClause.HasValue && FromClausePropMatcher.Specified) {
            seq = FromClausePropMatcher.Matcher.MultiMatchCompound(ora_delete_statement.FromClause.Value, curr_stage_result, ctxt);
          }
          else if (!ora_delete_statement.FromClause.HasValue && !FromClausePropMatcher.Specified) {
            // A one-element sequence stands for "nothing to match here", so the nested loops below
            // still run exactly once and carry the result forward.
            seq = MatchResult.SingleElementSequence(curr_stage_result);
          }
          else {
            // This happens before anything is yielded, so a FromClause presence mismatch makes the
            // whole enumeration empty.
            yield break;
          }

          // The nesting forms a product of all alternatives. For example, if FromClause yields 2
          // results, Where yields 1 for each, and the last three clauses are absent on both sides,
          // the method yields 2 results.
          foreach (var match_a in seq) {
            curr_stage_result = match_a;
            System.Collections.Generic.IEnumerable<IMatchResult> seq_1;
            if (ora_delete_statement.Where.HasValue && WherePropMatcher.Specified) {
              seq_1 = WherePropMatcher.Matcher.MultiMatchCompound(ora_delete_statement.Where.Value, curr_stage_result, ctxt);
            }
            else if (!ora_delete_statement.Where.HasValue && !WherePropMatcher.Specified) {
              seq_1 = MatchResult.SingleElementSequence(curr_stage_result);
            }
            else {
              // The presence test depends only on the node and the matchers, not on the threaded
              // result. A mismatch is therefore seen on the first pass, before any yield, and
              // leaving this outermost loop ends the enumeration with no results.
              break;
            }

            foreach (var match_a_1 in seq_1) {
              System.Collections.Generic.IEnumerable<IMatchResult> seq_2;
              curr_stage_result = match_a_1;
              if (ora_delete_statement.Using.HasValue && UsingPropMatcher.Specified) {
                seq_2 = UsingPropMatcher.Matcher.MultiMatchCompound(ora_delete_statement.Using.Value, curr_stage_result, ctxt);
              }
              else if (!ora_delete_statement.Using.HasValue && !UsingPropMatcher.Specified) {
                seq_2 = MatchResult.SingleElementSequence(curr_stage_result);
              }
              else {
                // As with Where, a Using mismatch is caught on the first pass, so no result has
                // been yielded yet.
                yield break;
              }

              foreach (var match_a_2 in seq_2) {
                System.Collections.Generic.IEnumerable<IMatchResult> seq_3;
                // seq_4 is declared at this level but assigned fresh inside each pass over seq_3,
                // so no ErrorLogging sequence from an earlier alternative is reused.
                System.Collections.Generic.IEnumerable<IMatchResult> seq_4;
                curr_stage_result = match_a_2;
                if (ora_delete_statement.ReturningClause.HasValue && ReturningClausePropMatcher.Specified) {
                  seq_3 = ReturningClausePropMatcher.Matcher.MultiMatchCompound(ora_delete_statement.ReturningClause.Value,
                    curr_stage_result, ctxt);
                }
                else if (!ora_delete_statement.ReturningClause.HasValue && !ReturningClausePropMatcher.Specified) {
                  seq_3 = MatchResult.SingleElementSequence(curr_stage_result);
                }
                else {
                  yield break;
                }

                foreach (var match_a_3 in seq_3) {
                  curr_stage_result = match_a_3;
                  if (ora_delete_statement.ErrorLogging.HasValue && ErrorLoggingPropMatcher.Specified) {
                    seq_4 = ErrorLoggingPropMatcher.Matcher.MultiMatchCompound(ora_delete_statement.ErrorLogging.Value,
                      curr_stage_result, ctxt);
                  }
                  else if (!ora_delete_statement.ErrorLogging.HasValue && !ErrorLoggingPropMatcher.Specified) {
                    seq_4 = MatchResult.SingleElementSequence(curr_stage_result);
                  }
                  else {
                    yield break;
                  }

                  foreach (var match_a_4 in seq_4) {
                    curr_stage_result = match_a_4;
                    // Only results that came through all five stages reach here. Each one is a
                    // complete match that includes every binding added along the chain.
                    yield return curr_stage_result;
                  }
                }

              }
            }
          }
        }
      }


      /// <summary>
      /// Writes the pattern as "(OraDeleteStatement _: ((@`_.FromClause` :…)&amp;(@`_.Where`
      /// :…)&amp;…))". Each "…" is filled in by the property matcher itself, and the properties
      /// keep the same order that matching uses.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraDeleteStatement _");
        builder.Append(": (");
        builder.Append("(");
        // The "@`_.Prop` :" label ties the nested sub-pattern to that property of the node, which
        // the pattern names "_".
        builder.Append("@`_.FromClause` :");
        this.FromClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // "&" joins the property sub-patterns, so every one of them has to match.
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Where` :");
        this.WherePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Using` :");
        this.UsingPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ReturningClause` :");
        this.ReturningClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ErrorLogging` :");
        this.ErrorLoggingPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
}
/// <summary>
/// Matches a domain index clause with one required property, IndexTypeName, and three optional
/// ones, each checked with the same presence rule used for the delete statement.
/// </summary>
public class OraDomainIndexClauseMatcher : BaseTypeMatcher {
/// <summary>
/// IndexTypeName is held as a plain IMatcher and always matched. The other three are OptionMatchers
/// whose Specified flag says whether the pattern expects the property.
/// </summary>
private IMatcher IndexTypeNamePropMatcher;
private OptionMatcher LocalDomainIndexClausePropMatcher;
private OptionMatcher ParallerlClausePropMatcher;
private OptionMatcher ODCIParametersPropMatcher;

      public OraDomainIndexClauseMatcher(IMatcher IndexTypeNamePropMatcher, OptionMatcher LocalDomainIndexClausePropMatcher, OptionMatcher ParallerlClausePropMatcher, OptionMatcher ODCIParametersPropMatcher) {
        this.IndexTypeNamePropMatcher = IndexTypeNamePropMatcher;
        this.LocalDomainIndexClausePropMatcher = LocalDomainIndexClausePropMatcher;
        this.ParallerlClausePropMatcher = ParallerlClausePropMatcher;
        this.ODCIParametersPropMatcher = ODCIParametersPropMatcher;
      }

      /// <summary>
      /// Returns the first failing property result as it is. Otherwise it returns a success that
      /// has combined in the results of all four properties, in declaration order.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraDomainIndexClause) {
          OraDomainIndexClause ora_domain_index_clause = (OraDomainIndexClause)compound;
          temp_result = new MatchResult(true);
          // The required property is checked first. Its failure result goes back to the caller as
          // it is, not wrapped into temp_result.
          IMatchResult matchresult_b = IndexTypeNamePropMatcher.MatchCompound(ora_domain_index_clause.IndexTypeName);
          if (!matchresult_b.Success)
            return matchresult_b;
          // Combine folds this property's result into the running success, so the final result
          // carries what every property contributed.
          temp_result = temp_result.Combine(matchresult_b);
          if (ora_domain_index_clause.LocalDomainIndexClause.HasValue && LocalDomainIndexClausePropMatcher.Specified) {
            matchresult_b = LocalDomainIndexClausePropMatcher.Matcher.MatchCompound(ora_domain_index_clause.LocalDomainIndexClause.Value);
          }
          else if (!ora_domain_index_clause.LocalDomainIndexClause.HasValue && !LocalDomainIndexClausePropMatcher.Specified) {
            // Absent on both sides counts as a neutral success that adds nothing when combined.
            matchresult_b = new MatchResult(true);
          }
          else {
            // A presence mismatch fails the whole match, even if the property's content would have
            // matched.
            matchresult_b = MatchResult.Fail;
          }

          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
          if (ora_domain_index_clause.ParallerlClause.HasValue && ParallerlClausePropMatcher.Specified) {
            matchresult_b = ParallerlClausePropMatcher.Matcher.MatchCompound(ora_domain_index_clause.ParallerlClause.Value);
          }
          else if (!ora_domain_index_clause.ParallerlClause.HasValue && !ParallerlClausePropMatcher.Specified) {
            matchresult_b = new MatchResult(true);
          }
          else {
            matchresult_b = MatchResult.Fail;
          }

          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
          if (ora_domain_index_clause.ODCIParameters.HasValue && ODCIParametersPropMatcher.Specified) {
            matchresult_b = ODCIParametersPropMatcher.Matcher.MatchCompound(ora_domain_index_clause.ODCIParameters.Value);
          }
          else if (!ora_domain_index_clause.ODCIParameters.HasValue && !ODCIParametersPropMatcher.Specified) {
            matchresult_b = new MatchResult(true);
          }
          else {
            matchresult_b = MatchResult.Fail;
          }

          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
        }

        else {
          // A node of another runtime type fails at once, and no property matcher is consulted.
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      /// <summary>
      /// Enumerates results lazily. Each alternative of IndexTypeName starts its own chain through
      /// the three optional properties, in the same order Match uses.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult matchresult_a = currBs;
        if (compound is OraDomainIndexClause) {
          OraDomainIndexClause ora_domain_index_clause = (OraDomainIndexClause)compound;
          // The required property has no presence test, so its alternatives drive the outermost
          // loop straight away.
          foreach (var matchresult_a_b in IndexTypeNamePropMatcher.MultiMatchCompound(ora_domain_index_clause.IndexTypeName, matchresult_a, ctxt)) {
            matchresult_a = matchresult_a_b;
            System.Collections.Generic.IEnumerable<IMatchResult> seq;
            if (ora_domain_index_clause.LocalDomainIndexClause.HasValue && LocalDomainIndexClausePropMatcher.Specified) {
              seq = LocalDomainIndexClausePropMatcher.Matcher.MultiMatchCompound(ora_domain_index_clause.LocalDomainIndexClause.Value,
                matchresult_a, ctxt);
            }
            else if (!ora_domain_index_clause.LocalDomainIndexClause.HasValue && !LocalDomainIndexClausePropMatcher.Specified) {
              seq = MatchResult.SingleElementSequence(matchresult_a);
            }
            else {
              // The presence test does not depend on the threaded result, so a mismatch shows up
              // on the first alternative, and leaving the loop yields nothing at all.
              break;
            }

            foreach (var matchresult_b in seq) {
              System.Collections.Generic.IEnumerable<IMatchResult> seq_1;
              matchresult_a = matchresult_b;
              if (ora_domain_index_clause.ParallerlClause.HasValue && ParallerlClausePropMatcher.Specified) {
                seq_1 = ParallerlClausePropMatcher.Matcher.MultiMatchCompound(ora_domain_index_clause.ParallerlClause.Value,
                  matchresult_a, ctxt);
              }
              else if (!ora_domain_index_clause.ParallerlClause.HasValue && !ParallerlClausePropMatcher.Specified) {
                seq_1 = MatchResult.SingleElementSequence(matchresult_a);
              }
              else {
                // This is reached before the first yield, so a ParallerlClause presence mismatch
                // ends the enumeration with nothing produced.
                yield break;
              }

              foreach (var matchresult_c in seq_1) {
                System.Collections.Generic.IEnumerable<IMatchResult> seq_2;
                matchresult_a = matchresult_c;
                if (ora_domain_index_clause.ODCIParameters.HasValue && ODCIParametersPropMatcher.Specified) {
                  seq_2 = ODCIParametersPropMatcher.Matcher.MultiMatchCompound(ora_domain_index_clause.ODCIParameters.Value,
                    matchresult_a, ctxt);
                }
                else if (!ora_domain_index_clause.ODCIParameters.HasValue && !ODCIParametersPropMatcher.Specified) {
                  seq_2 = MatchResult.SingleElementSequence(matchresult_a);
                }
                else {
                  yield break;
                }

                // Every result that ODCIParameters produces for this chain is a full match of the
                // clause and is handed straight to the caller.
                foreach (var matchresult_d in seq_2) {
                  matchresult_a = matchresult_d;
                  yield return matchresult_a;
                }

              }
            }
          }
        }
      }


      /// <summary>
      /// Produces "(OraDomainIndexClause _: ((@`_.IndexTypeName`
      /// :…)&amp;(@`_.LocalDomainIndexClause` :…)&amp;(@`_.ParallerlClause`
      /// :…)&amp;(@`_.ODCIParameters` :…)))". Each "…" is filled in by the matching property
      /// matcher.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraDomainIndexClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.IndexTypeName` :");
        this.IndexTypeNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LocalDomainIndexClause` :");
        this.LocalDomainIndexClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ParallerlClause` :");
        this.ParallerlClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ODCIParameters` :");
        this.ODCIParametersPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
}
/// <summary>
/// Matches a node whose single optional property All is an atomic value, not a sub-node.
/// </summary>
public class OraDropAllMatcher : BaseTypeMatcher {
private OptionMatcher AllPropMatcher;

      public OraDropAllMatcher(OptionMatcher AllPropMatcher) {
        this.AllPropMatcher = AllPropMatcher;
      }

      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraDropAll) {
          OraDropAll ora_drop_all = (OraDropAll)compound;
          temp_result = new MatchResult(true);
          IMatchResult matchresult_b;
          if (ora_drop_all.All.HasValue && AllPropMatcher.Specified) {
            // All is an atom, so the atom entry point of the sub-matcher is used rather than
            // MatchCompound.
            matchresult_b = AllPropMatcher.Matcher.MatchAtom(ora_drop_all.All.Value);
          }
          else if (!ora_drop_all.All.HasValue && !AllPropMatcher.Specified) {
            matchresult_b = new MatchResult(true);
          }
          else {
            // The pattern and the node disagree on whether All is present, so the match fails.
            matchresult_b = MatchResult.Fail;
          }
          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
        }

        else {
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      /// <summary>
      /// Yields nothing for another node type or a presence mismatch. With both sides lacking All,
      /// it yields currBs once. Otherwise it yields each result that the atom matcher produces from
      /// currBs.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult matchresult_a = currBs;
        if (compound is OraDropAll) {
          OraDropAll ora_drop_all = (OraDropAll)compound;
          System.Collections.Generic.IEnumerable<IMatchResult> seq;
          if (ora_drop_all.All.HasValue && AllPropMatcher.Specified) {
            // MultiMatchAtom takes the current result and the context, so any bindings it makes
            // build on those already collected.
            seq = AllPropMatcher.Matcher.MultiMatchAtom(ora_drop_all.All.Value, matchresult_a, ctxt);
          }
          else if (!ora_drop_all.All.HasValue && !AllPropMatcher.Specified) {
            seq = MatchResult.SingleElementSequence(matchresult_a);
          }
          else {
            yield break;
          }

          foreach (var matchresult_b in seq) {
            matchresult_a = matchresult_b;
            yield return matchresult_a;
          }

        }
      }


      /// <summary>
      /// With a pattern for All, the output has the form "(OraDropAll _: ((@`_.All` :…)))", where
      /// the option matcher writes the inner part.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraDropAll _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.All` :");
        this.AllPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
}
/// <summary>
/// Matches an evaluation edition clause by its one required sub-node, EvaluationEditionOption.
/// </summary>
public class OraEvaluationEditionClauseMatcher : BaseTypeMatcher {
private IMatcher EvaluationEditionOptionPropMatcher;

      public OraEvaluationEditionClauseMatcher(IMatcher EvaluationEditionOptionPropMatcher) {
        this.EvaluationEditionOptionPropMatcher = EvaluationEditionOptionPropMatcher;
      }

      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraEvaluationEditionClause) {
          OraEvaluationEditionClause ora_evaluation_edition_clause = (OraEvaluationEditionClause)compound;
          temp_result = new MatchResult(true);
          // The clause's result is just this sub-match combined into a fresh success. A failure is
          // returned unchanged.
          IMatchResult matchresult_b = EvaluationEditionOptionPropMatcher.MatchCompound(ora_evaluation_edition_clause.EvaluationEditionOption);
          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
        }

        else {
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult matchresult_a = currBs;
        if (compound is OraEvaluationEditionClause) {
          OraEvaluationEditionClause ora_evaluation_edition_clause = (OraEvaluationEditionClause)compound;
          // Every alternative the sub-matcher finds is passed through as a result of the clause.
          foreach (var matchresult_a_b in EvaluationEditionOptionPropMatcher.MultiMatchCompound(ora_evaluation_edition_clause.EvaluationEditionOption,
            matchresult_a, ctxt)) {
            matchresult_a = matchresult_a_b;
            yield return matchresult_a;
          }

        }
      }


      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraEvaluationEditionClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.EvaluationEditionOption` :");
        this.EvaluationEditionOptionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
}
/// <summary>
/// Matches on node type alone. The node has no properties that this matcher checks.
/// </summary>
public class OraEvaluationEditionOptionMatcher : BaseTypeMatcher {

      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraEvaluationEditionOption) {
          OraEvaluationEditionOption ora_evaluation_edition_option = (OraEvaluationEditionOption)compound;
          // Success depends only on the type test, so every OraEvaluationEditionOption matches.
          temp_result = new MatchResult(true);
        }

        else {
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      /// <summary>
      /// For a matching type it yields the incoming result exactly once, adding no bindings. For
      /// any other type it yields nothing.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult matchresult_a = currBs;
        if (compound is OraEvaluationEditionOption) {
          OraEvaluationEditionOption ora_evaluation_edition_option = (OraEvaluationEditionOption)compound;
          yield return matchresult_a;
        }


      }


      /// <summary>
      /// Produces just "(OraEvaluationEditionOption _)", because there are no property sub-patterns
      /// to append.
      /// </summary>
      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraEvaluationEditionOption _");
        builder.Append(")");
      }
}
/// <summary>
/// Matches a window boundary node through its one required sub-node, CurrentMember.
/// </summary>
public class OraBoundaryCurrentMemberMatcher : BaseTypeMatcher {
private IMatcher CurrentMemberPropMatcher;

      public OraBoundaryCurrentMemberMatcher(IMatcher CurrentMemberPropMatcher) {
        this.CurrentMemberPropMatcher = CurrentMemberPropMatcher;
      }

      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraBoundaryCurrentMember) {
          OraBoundaryCurrentMember ora_boundary_current_member = (OraBoundaryCurrentMember)compound;
          temp_result = new MatchResult(true);
          // The sub-node is required, so it is matched directly without a presence test, and its
          // failure ends the match.
          IMatchResult matchresult_b = CurrentMemberPropMatcher.MatchCompound(ora_boundary_current_member.CurrentMember);
          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
        }

        else {
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult matchresult_a = currBs;
        if (compound is OraBoundaryCurrentMember) {
          OraBoundaryCurrentMember ora_boundary_current_member = (OraBoundaryCurrentMember)compound;
          // Each alternative from CurrentMember becomes one result of this node, built on currBs.
          foreach (var matchresult_a_b in CurrentMemberPropMatcher.MultiMatchCompound(ora_boundary_current_member.CurrentMember,
            matchresult_a, ctxt)) {
            matchresult_a = matchresult_a_b;
            yield return matchresult_a;
          }

        }
      }


      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraBoundaryCurrentMember _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.CurrentMember` :");
        this.CurrentMemberPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
}
/// <summary>
/// Matches OraBoundaryExprFollowing nodes through their ExprPreceding property, with the same
/// single-property shape as the other boundary matchers.
/// </summary>
public class OraBoundaryExprFollowingMatcher : BaseTypeMatcher {
private IMatcher ExprPrecedingPropMatcher;

      public OraBoundaryExprFollowingMatcher(IMatcher ExprPrecedingPropMatcher) {
        this.ExprPrecedingPropMatcher = ExprPrecedingPropMatcher;
      }

      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraBoundaryExprFollowing) {
          OraBoundaryExprFollowing ora_boundary_expr_following = (OraBoundaryExprFollowing)compound;
          temp_result = new MatchResult(true);
          // The whole result comes from the ExprPreceding sub-match. A success is combined into a
          // fresh one, and a failure is returned as it is.
          IMatchResult matchresult_b = ExprPrecedingPropMatcher.MatchCompound(ora_boundary_expr_following.ExprPreceding);
          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
        }

        else {
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult matchresult_a = currBs;
        if (compound is OraBoundaryExprFollowing) {
          OraBoundaryExprFollowing ora_boundary_expr_following = (OraBoundaryExprFollowing)compound;
          // Yields as many results as the ExprPreceding matcher yields for this node, each one
          // carrying on from currBs.
          foreach (var matchresult_a_b in ExprPrecedingPropMatcher.MultiMatchCompound(ora_boundary_expr_following.ExprPreceding,
            matchresult_a, ctxt)) {
            matchresult_a = matchresult_a_b;
            yield return matchresult_a;
          }

        }
      }


      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraBoundaryExprFollowing _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ExprPreceding` :");
        this.ExprPrecedingPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
}
/// <summary>
/// Matches OraBoundaryExprPreceding nodes through their required ExprPreceding sub-node.
/// </summary>
public class OraBoundaryExprPrecedingMatcher : BaseTypeMatcher {
private IMatcher ExprPrecedingPropMatcher;

      public OraBoundaryExprPrecedingMatcher(IMatcher ExprPrecedingPropMatcher) {
        this.ExprPrecedingPropMatcher = ExprPrecedingPropMatcher;
      }

      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraBoundaryExprPreceding) {
          OraBoundaryExprPreceding ora_boundary_expr_preceding = (OraBoundaryExprPreceding)compound;
          temp_result = new MatchResult(true);
          // This is the same rule as the following-side matcher: the required sub-node decides
          // success, and its failure result goes back as it is.
          IMatchResult matchresult_b = ExprPrecedingPropMatcher.MatchCompound(ora_boundary_expr_preceding.ExprPreceding);
          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
        }

        else {
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        IMatchResult matchresult_a = currBs;
        if (compound is OraBoundaryExprPreceding) {
          OraBoundaryExprPreceding ora_boundary_expr_preceding = (OraBoundaryExprPreceding)compound;
          // Passes through every ExprPreceding alternative as a result of this node.
          foreach (var matchresult_a_b in ExprPrecedingPropMatcher.MultiMatchCompound(ora_boundary_expr_preceding.ExprPreceding,
            matchresult_a, ctxt)) {
            matchresult_a = matchresult_a_b;
            yield return matchresult_a;
          }

        }
      }


      public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
        builder.Append("(");
        builder.Append("OraBoundaryExprPreceding _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ExprPreceding` :");
        this.ExprPrecedingPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
}
public partial class OraBoundaryPrecedingFollowingMatcher : BaseTypeMatcher {
/// <summary>
/// A ChoiceMatcher carries a Kind that has to equal the Kind of the node's PrecedingValue before
/// its inner matcher is applied.
/// </summary>
private ChoiceMatcher PrecedingValuePropMatcher;

      public OraBoundaryPrecedingFollowingMatcher(ChoiceMatcher PrecedingValuePropMatcher) {
        this.PrecedingValuePropMatcher = PrecedingValuePropMatcher;
      }

      /// <summary>
      /// Fails for another node type or for a Kind that differs or is unhandled. Otherwise it
      /// returns the inner match combined into a fresh success.
      /// </summary>
      public override IMatchResult Match(ICompound compound) {
        IMatchResult temp_result;
        if (compound is OraBoundaryPrecedingFollowing) {
          OraBoundaryPrecedingFollowing ora_boundary_preceding_following = (OraBoundaryPrecedingFollowing)compound;
          temp_result = new MatchResult(true);
          IMatchResult matchresult_b;
          // Differing kinds fail without calling the inner matcher. For example, a node of Kind 1
          // against a matcher of Kind 2 gives Fail.
          if (ora_boundary_preceding_following.PrecedingValue.Kind == PrecedingValuePropMatcher.Kind) {
            // Kind 1 holds an atomic value in Value1, so the atom entry point is used.
            if (ora_boundary_preceding_following.PrecedingValue.Kind == 1) {
              matchresult_b = PrecedingValuePropMatcher.Matcher.MatchAtom(ora_boundary_preceding_following.PrecedingValue.Value1);
            }
            else if (ora_boundary_preceding_following.PrecedingValue.Kind == 2) {
              // Kind 2 holds a sub-node in Value2, so it is matched as a compound.
              matchresult_b = PrecedingValuePropMatcher.Matcher.MatchCompound(ora_boundary_preceding_following.PrecedingValue.Value2);
            }
            else {
              // A Kind other than 1 or 2 fails, even when the node and the matcher agree on it.
              matchresult_b = MatchResult.Fail;
            }
          }
          else {
            matchresult_b = MatchResult.Fail;
          }
          // Whichever branch ran, a failure is returned directly, and only a success is combined
          // into temp_result.
          if (!matchresult_b.Success)
            return matchresult_b;
          temp_result = temp_result.Combine(matchresult_b);
        }

        else {
          temp_result = MatchResult.Fail;
        }

        return temp_result;
      }

      }
    }
}
