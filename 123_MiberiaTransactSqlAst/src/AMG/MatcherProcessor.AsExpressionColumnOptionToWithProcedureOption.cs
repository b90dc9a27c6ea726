/*
 * Matches nodes of the T-SQL syntax tree against structural patterns, with one matcher class for
 * each node kind: the column AS-expression option, the external-name option, the FOR REPLICATION
 * clause, the native-compilation, recompile and schema-binding options, procedure parameters, and
 * the WITH procedure-option list. Each matcher first tests the runtime type of the compound. It
 * then hands each property of the node to a child matcher that was supplied when the matcher was
 * built, and folds the child results into one result. Match returns a single result and stops at
 * the first property that fails. MultiMatchCompound threads an incoming result through the child
 * matchers lazily and yields every combination they allow. GenerateMatchinePattern writes a
 * textual form of the pattern by recursing into the same child matchers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
      /// <summary>
      /// Matches a TSqlAsExpressionColumnOption by checking its single ComputedColumnExpr property
      /// with a child matcher given at construction.
      /// </summary>
      public class TSqlAsExpressionColumnOptionMatcher : BaseTypeMatcher
      {
          /// <summary>
          /// Applied to the ComputedColumnExpr property in all three operations of this matcher:
          /// Match, MultiMatchCompound and GenerateMatchinePattern.
          /// </summary>
          private IMatcher ComputedColumnExprPropMatcher;

          public TSqlAsExpressionColumnOptionMatcher(IMatcher ComputedColumnExprPropMatcher):base()
          {
              this.ComputedColumnExprPropMatcher = ComputedColumnExprPropMatcher;
          }



          /// <summary>
          /// Gives a successful result only when the compound is a TSqlAsExpressionColumnOption and
          /// its ComputedColumnExpr satisfies the child matcher. Any other node type gives
          /// MatchResult.Fail.
          /// </summary>
          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlAsExpressionColumnOption)
              {
                  IMatchResult MatchBindings;
                  TSqlAsExpressionColumnOption compoundMatching = (TSqlAsExpressionColumnOption) compound;

                  // Starts from an empty success so that the property's bindings can be combined
                  // into it afterwards.
                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);

                // The child matcher decides the outcome for the nested expression. Its bindings
                // are what this matcher adds to the result.
                MatchBindings = ComputedColumnExprPropMatcher.MatchCompound(compoundMatching.ComputedColumnExpr);
                if (!MatchBindings.Success)
                {
                    // Returns the child's failing result itself rather than a new Fail, so
                    // whatever the child reported is passed on unchanged.
                    return MatchBindings;
                }
                MatchResult = MatchResult.Combine(MatchBindings);

              }
              else
              {
                  // A node of any other type cannot match, whatever the child matcher would say.
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          /// <summary>
          /// Passes currBs through the child matcher and yields each result the child produces. If
          /// the child yields three ways of matching the expression, this yields those same three.
          /// A node of the wrong type yields an empty sequence.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlAsExpressionColumnOption)
              {
                  TSqlAsExpressionColumnOption compoundMatching = (TSqlAsExpressionColumnOption) compound;
                  // Iteration is lazy, so the child matcher only does its work as the caller pulls
                  // results.
                  foreach(IMatchResult Matchcases_ in ComputedColumnExprPropMatcher.MultiMatchCompound(compoundMatching.ComputedColumnExpr, Matchcases, ctxt))
                  {
                      Matchcases = Matchcases_;
                      yield return Matchcases;
                  }
              }
              else
              {
                  // Ends the sequence without yielding anything, which callers read as "no match".
                  yield break;
              }
          }

          /// <summary>
          /// Appends text of the form "(TSqlAsExpressionColumnOption _: ((@`_.ComputedColumnExpr`
          /// :&lt;child pattern&gt;)))", where the child matcher writes its own pattern in place of
          /// &lt;child pattern&gt;.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlAsExpressionColumnOption _");
              builder.Append(": (");

              builder.Append("(");
              builder.Append("@`_.ComputedColumnExpr` :");
              ComputedColumnExprPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");


              builder.Append(")");
              builder.Append(")");
          }

      }

      public partial class TSqlCheckColumnConstraintMatcher : BaseTypeMatcher
      {
          /// <summary>
          /// Each of these three properties is paired with an OptionMatcher, which holds the rule
          /// for whether the optional property is present as well as a matcher for its value.
          /// </summary>
          private OptionMatcher NameDefinitionPropMatcher;

          private OptionMatcher NotForReplicationPropMatcher;

          private OptionMatcher BodyPropMatcher;

          /// <summary>
          /// Only stores the three option matchers. Their order here is the constructor's parameter
          /// order, so callers must pass them as name, not-for-replication, then body.
          /// </summary>
          public TSqlCheckColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher NotForReplicationPropMatcher, OptionMatcher BodyPropMatcher):base()
          {
              this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;

              this.NotForReplicationPropMatcher = NotForReplicationPropMatcher;

              this.BodyPropMatcher = BodyPropMatcher;
          }

      }

      public partial class TSqlExternalNameOptionMatcher : BaseTypeMatcher
      {

          /// <summary>
          /// Matches a TSqlExternalNameOption by checking its FullyQualifiedName property with
          /// FullyQualifiedNamePropMatcher. It returns the child's failing result as soon as the
          /// child fails, and MatchResult.Fail for any other node type.
          /// </summary>
          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlExternalNameOption)
              {
                  IMatchResult MatchBindings;
                  TSqlExternalNameOption compoundMatching = (TSqlExternalNameOption) compound;

                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);

                MatchBindings = FullyQualifiedNamePropMatcher.MatchCompound(compoundMatching.FullyQualifiedName);
                if (!MatchBindings.Success)
                {
                    return MatchBindings;
                }
                MatchResult = MatchResult.Combine(MatchBindings);

              }
              else
              {
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          /// <summary>
          /// Yields each result the FullyQualifiedName matcher produces from currBs. There is no
          /// else branch, but an iterator that runs off its end yields nothing, so a node of the
          /// wrong type still gives an empty sequence.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlExternalNameOption)
              {
                  TSqlExternalNameOption compoundMatching = (TSqlExternalNameOption) compound;
                  foreach(IMatchResult Matchcases_ in FullyQualifiedNamePropMatcher.MultiMatchCompound(compoundMatching.FullyQualifiedName, Matchcases, ctxt))
                  {
                      Matchcases = Matchcases_;
                      yield return Matchcases;
                  }
              }
          }

          /// <summary>
          /// Writes "(TSqlExternalNameOption _: ((@`_.FullyQualifiedName` :&lt;child
          /// pattern&gt;)))", with the name matcher writing its own pattern in the middle.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlExternalNameOption _");
              builder.Append(": (");

              builder.Append("(");
              builder.Append("@`_.FullyQualifiedName` :");
              FullyQualifiedNamePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");


              builder.Append(")");
              builder.Append(")");
          }

      }

      /// <summary>
      /// Matches a TSqlForReplicationClause on its type alone. No child matchers are involved, so
      /// every node of that type matches and adds no bindings.
      /// </summary>
      public class TSqlForReplicationClauseMatcher : BaseTypeMatcher
      {

          public TSqlForReplicationClauseMatcher():base()
          {

          }



          /// <summary>
          /// Gives a bare success for a TSqlForReplicationClause and MatchResult.Fail for any other
          /// compound.
          /// </summary>
          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlForReplicationClause)
              {
                  TSqlForReplicationClause compoundMatching = (TSqlForReplicationClause) compound;

                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);

              }
              else
              {
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          /// <summary>
          /// For a matching type it yields currBs once, unchanged, so the results gathered by outer
          /// matchers pass straight through. For any other type it yields nothing.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlForReplicationClause)
              {
                  TSqlForReplicationClause compoundMatching = (TSqlForReplicationClause) compound;
                  yield return Matchcases;
              }
              else
              {
                  yield break;
              }
          }

          /// <summary>
          /// Writes just "(TSqlForReplicationClause _)", because there are no properties to
          /// constrain.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlForReplicationClause _");
              builder.Append(")");
          }

      }

      /// <summary>
      /// Like the replication-clause matcher, but for TSqlNativeCompilationOption: it succeeds on
      /// the type alone, passes currBs through once, and writes "(TSqlNativeCompilationOption _)".
      /// </summary>
      public class TSqlNativeCompilationOptionMatcher : BaseTypeMatcher
      {

          public TSqlNativeCompilationOptionMatcher():base()
          {

          }



          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlNativeCompilationOption)
              {
                  TSqlNativeCompilationOption compoundMatching = (TSqlNativeCompilationOption) compound;

                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);

              }
              else
              {
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlNativeCompilationOption)
              {
                  TSqlNativeCompilationOption compoundMatching = (TSqlNativeCompilationOption) compound;
                  yield return Matchcases;
              }
              else
              {
                  yield break;
              }
          }

          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlNativeCompilationOption _");
              builder.Append(")");
          }

      }

      /// <summary>
      /// Matches a TSqlProcedureParameter by checking eight properties in a fixed order: Name, Aas,
      /// DataType, Varying, Default, NullClause, OutOrOutput and Readonly. DataType is required.
      /// The other seven are optional values, and each is checked by an OptionMatcher.
      /// </summary>
      public class TSqlProcedureParameterMatcher : BaseTypeMatcher
      {
          /// <summary>
          /// An OptionMatcher's Specified flag must agree with whether the property has a value.
          /// The inner Matcher is consulted only when both are present.
          /// </summary>
          private OptionMatcher NamePropMatcher;

          private OptionMatcher AasPropMatcher;

          /// <summary>
          /// A plain IMatcher because DataType is always present on a parameter, so there is no
          /// presence check for it.
          /// </summary>
          private IMatcher DataTypePropMatcher;

          private OptionMatcher VaryingPropMatcher;

          private OptionMatcher DefaultPropMatcher;

          private OptionMatcher NullClausePropMatcher;

          private OptionMatcher OutOrOutputPropMatcher;


          private OptionMatcher ReadonlyPropMatcher;


          /// <summary>
          /// Only stores the matchers. Callers must pass them in the same property order that Match
          /// and MultiMatchCompound check them in.
          /// </summary>
          public TSqlProcedureParameterMatcher(OptionMatcher NamePropMatcher, OptionMatcher AasPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher VaryingPropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher NullClausePropMatcher, OptionMatcher OutOrOutputPropMatcher, OptionMatcher ReadonlyPropMatcher):base()
          {
              this.NamePropMatcher = NamePropMatcher;

              this.AasPropMatcher = AasPropMatcher;

              this.DataTypePropMatcher = DataTypePropMatcher;

              this.VaryingPropMatcher = VaryingPropMatcher;

              this.DefaultPropMatcher = DefaultPropMatcher;

              this.NullClausePropMatcher = NullClausePropMatcher;

              this.OutOrOutputPropMatcher = OutOrOutputPropMatcher;


              this.ReadonlyPropMatcher = ReadonlyPropMatcher;

          }



          /// <summary>
          /// Checks the properties one after another and combines each success into MatchResult.
          /// The first property that fails ends the method, and that property's failing result is
          /// returned.
          /// </summary>
          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlProcedureParameter)
              {
                  IMatchResult MatchBindings;
                  TSqlProcedureParameter compoundMatching = (TSqlProcedureParameter) compound;

                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);



            // Each optional property follows a three-way rule. If the value is present and the
            // pattern is specified, the inner matcher decides. If both are absent, the property
            // matches trivially. If only one side is present, the match fails. For example, a
            // parameter with no Name checked against a pattern whose Name is specified goes to the
            // Fail branch.
            if (compoundMatching.Name.HasValue && NamePropMatcher.Specified)
            {
                MatchBindings = NamePropMatcher.Matcher.MatchCompound(compoundMatching.Name.Value);
            }
            else if (!compoundMatching.Name.HasValue && !NamePropMatcher.Specified)
            {
                // Absent on both sides: the property adds nothing, but it also does not block the
                // match.
                MatchBindings = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                // Presence disagrees, for example the pattern requires a name that the parameter
                // lacks, or the parameter has one where the pattern has none.
                MatchBindings = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (!MatchBindings.Success)
            {
                // Returns at once, so later properties are never examined once an earlier one has
                // failed.
                return MatchBindings;
            }
            MatchResult = MatchResult.Combine(MatchBindings);



            if (compoundMatching.Aas.HasValue && AasPropMatcher.Specified)
            {
                // Aas, Varying, OutOrOutput and Readonly are checked with MatchAtom, while Name,
                // Default and NullClause are checked with MatchCompound. That follows whether the
                // value is an atom or a compound node.
                MatchBindings = AasPropMatcher.Matcher.MatchAtom(compoundMatching.Aas.Value);
            }
            else if (!compoundMatching.Aas.HasValue && !AasPropMatcher.Specified)
            {
                MatchBindings = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                MatchBindings = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (!MatchBindings.Success)
            {
                return MatchBindings;
            }
            MatchResult = MatchResult.Combine(MatchBindings);

                // DataType has no presence check and is always passed to its matcher. A failure
                // here stops the method just like a failed optional property.
                MatchBindings = DataTypePropMatcher.MatchCompound(compoundMatching.DataType);
                if (!MatchBindings.Success)
                {
                    return MatchBindings;
                }
                MatchResult = MatchResult.Combine(MatchBindings);


            if (compoundMatching.Varying.HasValue && VaryingPropMatcher.Specified)
            {
                MatchBindings = VaryingPropMatcher.Matcher.MatchAtom(compoundMatching.Varying.Value);
            }
            else if (!compoundMatching.Varying.HasValue && !VaryingPropMatcher.Specified)
            {
                MatchBindings = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                MatchBindings = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (!MatchBindings.Success)
            {
                return MatchBindings;
            }
            MatchResult = MatchResult.Combine(MatchBindings);


            if (compoundMatching.Default.HasValue && DefaultPropMatcher.Specified)
            {
                MatchBindings = DefaultPropMatcher.Matcher.MatchCompound(compoundMatching.Default.Value);
            }
            else if (!compoundMatching.Default.HasValue && !DefaultPropMatcher.Specified)
            {
                MatchBindings = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                MatchBindings = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (!MatchBindings.Success)
            {
                return MatchBindings;
            }
            MatchResult = MatchResult.Combine(MatchBindings);


            if (compoundMatching.NullClause.HasValue && NullClausePropMatcher.Specified)
            {
                MatchBindings = NullClausePropMatcher.Matcher.MatchCompound(compoundMatching.NullClause.Value);
            }
            else if (!compoundMatching.NullClause.HasValue && !NullClausePropMatcher.Specified)
            {
                MatchBindings = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                MatchBindings = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (!MatchBindings.Success)
            {
                return MatchBindings;
            }
            MatchResult = MatchResult.Combine(MatchBindings);


            if (compoundMatching.OutOrOutput.HasValue && OutOrOutputPropMatcher.Specified)
            {
                MatchBindings = OutOrOutputPropMatcher.Matcher.MatchAtom(compoundMatching.OutOrOutput.Value);
            }
            else if (!compoundMatching.OutOrOutput.HasValue && !OutOrOutputPropMatcher.Specified)
            {
                MatchBindings = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                MatchBindings = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (!MatchBindings.Success)
            {
                return MatchBindings;
            }
            MatchResult = MatchResult.Combine(MatchBindings);


            // The last property. Reaching the combine below it means all eight checks succeeded.
            if (compoundMatching.Readonly.HasValue && ReadonlyPropMatcher.Specified)
            {
                MatchBindings = ReadonlyPropMatcher.Matcher.MatchAtom(compoundMatching.Readonly.Value);
            }
            else if (!compoundMatching.Readonly.HasValue && !ReadonlyPropMatcher.Specified)
            {
                MatchBindings = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                MatchBindings = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (!MatchBindings.Success)
            {
                return MatchBindings;
            }
            MatchResult = MatchResult.Combine(MatchBindings);

              }
              else
              {
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          /// <summary>
          /// Builds every consistent way to match the parameter as nested lazy loops, one level per
          /// property in the same order as Match. Each level feeds the result from the level above
          /// into its own matcher. A result is yielded only from the innermost Readonly level, so
          /// each yielded result has passed all eight properties.
          /// </summary>
          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlProcedureParameter)
              {
                  TSqlProcedureParameter compoundMatching = (TSqlProcedureParameter) compound;


              // Each optional stage picks a sequence: the inner matcher's alternatives when both
              // sides are present, or a single element carrying the current result when both are
              // absent.
              IEnumerable<IMatchResult> Matchcases_Name;
              if (compoundMatching.Name.HasValue && NamePropMatcher.Specified)
              {
                  Matchcases_Name = NamePropMatcher.Matcher.MultiMatchCompound(compoundMatching.Name.Value, Matchcases, ctxt);
              }
              else if (!compoundMatching.Name.HasValue && !NamePropMatcher.Specified)
              {
                  // A one-element sequence lets "both absent" share the loop below without
                  // changing Matchcases.
                  Matchcases_Name = MatchResult.SingleElementSequence(Matchcases);
              }
              else
              {
                  // A presence mismatch depends only on the node and the pattern, never on the
                  // results so far. Ending the whole iterator therefore gives the same output as
                  // skipping the branch: no results at all.
                  yield break;
              }
              // Matchcases is reassigned at the top of every loop. Each deeper stage therefore
              // starts from the result of the branch currently being explored, not from what a
              // sibling branch left in it.
              foreach (IMatchResult MatchcasesName_ in Matchcases_Name)
              {
                  Matchcases = MatchcasesName_;



              IEnumerable<IMatchResult> Matchcases_Aas;
              if (compoundMatching.Aas.HasValue && AasPropMatcher.Specified)
              {
                  Matchcases_Aas = AasPropMatcher.Matcher.MultiMatchAtom(compoundMatching.Aas.Value, Matchcases, ctxt);
              }
              else if (!compoundMatching.Aas.HasValue && !AasPropMatcher.Specified)
              {
                  Matchcases_Aas = MatchResult.SingleElementSequence(Matchcases);
              }
              else
              {
                  yield break;
              }
              foreach (IMatchResult MatchcasesAas_ in Matchcases_Aas)
              {
                  Matchcases = MatchcasesAas_;


                  // DataType is required, so it is matched directly with no presence check. If it
                  // yields no results, every deeper stage is skipped for this branch.
                  foreach(IMatchResult MatchcasesDataType_ in DataTypePropMatcher.MultiMatchCompound(compoundMatching.DataType, Matchcases, ctxt))
                  {
                      Matchcases = MatchcasesDataType_;


              IEnumerable<IMatchResult> Matchcases_Varying;
              if (compoundMatching.Varying.HasValue && VaryingPropMatcher.Specified)
              {
                  Matchcases_Varying = VaryingPropMatcher.Matcher.MultiMatchAtom(compoundMatching.Varying.Value, Matchcases, ctxt);
              }
              else if (!compoundMatching.Varying.HasValue && !VaryingPropMatcher.Specified)
              {
                  Matchcases_Varying = MatchResult.SingleElementSequence(Matchcases);
              }
              else
              {
                 // Reached only after the earlier stages have yielded something. Because the
                 // mismatch does not depend on those results, ending here still gives no results
                 // overall.
                 yield break;
              }
              foreach (IMatchResult MatchcasesVarying_ in Matchcases_Varying)
              {
                  Matchcases = MatchcasesVarying_;


              IEnumerable<IMatchResult> Matchcases_Default;
              if (compoundMatching.Default.HasValue && DefaultPropMatcher.Specified)
              {
                  Matchcases_Default = DefaultPropMatcher.Matcher.MultiMatchCompound(compoundMatching.Default.Value, Matchcases, ctxt);
              }
              else if (!compoundMatching.Default.HasValue && !DefaultPropMatcher.Specified)
              {
                  Matchcases_Default = MatchResult.SingleElementSequence(Matchcases);
              }
              else
              {
                yield break;
              }
              foreach (IMatchResult MatchcasesDefault_ in Matchcases_Default)
              {
                  Matchcases = MatchcasesDefault_;


              IEnumerable<IMatchResult> Matchcases_NullClause;
              if (compoundMatching.NullClause.HasValue && NullClausePropMatcher.Specified)
              {
                  Matchcases_NullClause = NullClausePropMatcher.Matcher.MultiMatchCompound(compoundMatching.NullClause.Value, Matchcases, ctxt);
              }
              else if (!compoundMatching.NullClause.HasValue && !NullClausePropMatcher.Specified)
              {
                  Matchcases_NullClause = MatchResult.SingleElementSequence(Matchcases);
              }
              else
              {
                yield break;
              }
              foreach (IMatchResult MatchcasesNullClause_ in Matchcases_NullClause)
              {
                  Matchcases = MatchcasesNullClause_;


              IEnumerable<IMatchResult> Matchcases_OutOrOutput;
              if (compoundMatching.OutOrOutput.HasValue && OutOrOutputPropMatcher.Specified)
              {
                  Matchcases_OutOrOutput = OutOrOutputPropMatcher.Matcher.MultiMatchAtom(compoundMatching.OutOrOutput.Value, Matchcases, ctxt);
              }
              else if (!compoundMatching.OutOrOutput.HasValue && !OutOrOutputPropMatcher.Specified)
              {
                  Matchcases_OutOrOutput = MatchResult.SingleElementSequence(Matchcases);
              }
              else
              {
                 yield break;
              }
              foreach (IMatchResult MatchcasesOutOrOutput_ in Matchcases_OutOrOutput)
              {
                  Matchcases = MatchcasesOutOrOutput_;


              IEnumerable<IMatchResult> Matchcases_Readonly;
              if (compoundMatching.Readonly.HasValue && ReadonlyPropMatcher.Specified)
              {
                  Matchcases_Readonly = ReadonlyPropMatcher.Matcher.MultiMatchAtom(compoundMatching.Readonly.Value, Matchcases, ctxt);
              }
              else if (!compoundMatching.Readonly.HasValue && !ReadonlyPropMatcher.Specified)
              {
                  Matchcases_Readonly = MatchResult.SingleElementSequence(Matchcases);
              }
              else
              {
                 yield break;
              }
              // The innermost level. If Name gave 2 alternatives, DataType gave 3 and every other
              // stage gave 1, this line runs 2 × 3 = 6 times.
              foreach (IMatchResult MatchcasesReadonly_ in Matchcases_Readonly)
              {
                  Matchcases = MatchcasesReadonly_;
                  yield return Matchcases;
              }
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
          /// Writes "(TSqlProcedureParameter _: (" and then one "(@`_.Prop` :&lt;pattern&gt;)"
          /// group for each of the eight properties, before closing both parentheses. Each option
          /// matcher writes its own pattern for its group.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlProcedureParameter _");
              builder.Append(": (");

              builder.Append("(");
              builder.Append("@`_.Name` :");
              NamePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              // "&" joins the property groups, so the pattern reads as a conjunction of all eight
              // constraints.
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Aas` :");
              AasPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.DataType` :");
              DataTypePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Varying` :");
              VaryingPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Default` :");
              DefaultPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.NullClause` :");
              NullClausePropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.OutOrOutput` :");
              OutOrOutputPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");
              builder.Append("&");
              builder.Append("(");
              builder.Append("@`_.Readonly` :");
              ReadonlyPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");


              builder.Append(")");
              builder.Append(")");
          }

      }

      /// <summary>
      /// Matches TSqlRecompileOption on its type alone: a bare success, currBs passed through once,
      /// and the pattern "(TSqlRecompileOption _)".
      /// </summary>
      public class TSqlRecompileOptionMatcher : BaseTypeMatcher
      {

          public TSqlRecompileOptionMatcher():base()
          {

          }



          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlRecompileOption)
              {
                  TSqlRecompileOption compoundMatching = (TSqlRecompileOption) compound;

                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);

              }
              else
              {
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlRecompileOption)
              {
                  TSqlRecompileOption compoundMatching = (TSqlRecompileOption) compound;
                  yield return Matchcases;
              }
              else
              {
                  yield break;
              }
          }

          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlRecompileOption _");
              builder.Append(")");
          }

      }

      /// <summary>
      /// Matches TSqlSchemaBindingOption on its type alone, in the same way as the other matchers
      /// without properties, and writes "(TSqlSchemaBindingOption _)".
      /// </summary>
      public class TSqlSchemaBindingOptionMatcher : BaseTypeMatcher
      {

          public TSqlSchemaBindingOptionMatcher():base()
          {

          }



          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlSchemaBindingOption)
              {
                  TSqlSchemaBindingOption compoundMatching = (TSqlSchemaBindingOption) compound;

                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);

              }
              else
              {
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlSchemaBindingOption)
              {
                  TSqlSchemaBindingOption compoundMatching = (TSqlSchemaBindingOption) compound;
                  yield return Matchcases;
              }
              else
              {
                  yield break;
              }
          }

          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlSchemaBindingOption _");
              builder.Append(")");
          }

      }

      /// <summary>
      /// Matches a TSqlWithProcedureOption by matching its ProcedureOption sequence with a sequence
      /// matcher rather than a single-node matcher.
      /// </summary>
      public class TSqlWithProcedureOptionMatcher : BaseTypeMatcher
      {
          /// <summary>
          /// Matches the ProcedureOption collection of routine characteristics element by element.
          /// </summary>
          private ISeqMatcher<ISqlRoutineCharacteristic> ProcedureOptionPropMatcher;

          public TSqlWithProcedureOptionMatcher(ISeqMatcher<ISqlRoutineCharacteristic> ProcedureOptionPropMatcher):base()
          {
              this.ProcedureOptionPropMatcher = ProcedureOptionPropMatcher;
          }



          public override IMatchResult Match (ICompound compound)
          {
              IMatchResult MatchResult;
              if(compound is TSqlWithProcedureOption)
              {
                  IMatchResult MatchBindings;
                  TSqlWithProcedureOption compoundMatching = (TSqlWithProcedureOption) compound;

                  MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);

                // Starts the sequence matcher at position 0, so the whole ProcedureOption sequence
                // is checked from its first element. A failing result is returned as it is.
                MatchBindings = ProcedureOptionPropMatcher.Match(0, compoundMatching.ProcedureOption);
                if (!MatchBindings.Success)
                {
                    return MatchBindings;
                }
                MatchResult = MatchResult.Combine(MatchBindings);

              }
              else
              {
                  MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
              }
              return MatchResult;
          }

          public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
          {
              IMatchResult Matchcases = currBs;
              if(compound is TSqlWithProcedureOption)
              {
                  TSqlWithProcedureOption compoundMatching = (TSqlWithProcedureOption) compound;
                  // Also starts at position 0 and yields each result the sequence matcher finds
                  // from currBs. There is no else branch, so a node of the wrong type leaves the
                  // iterator empty.
                  foreach(IMatchResult Matchcases_ in ProcedureOptionPropMatcher.MultiMatch(0, compoundMatching.ProcedureOption, Matchcases, ctxt))
                  {
                      Matchcases = Matchcases_;
                      yield return Matchcases;
                  }
              }
          }

          /// <summary>
          /// Writes "(TSqlWithProcedureOption _: ((@`_.ProcedureOption` :&lt;sequence
          /// pattern&gt;)))", where the sequence matcher writes its own pattern in the middle.
          /// </summary>
          public override void GenerateMatchinePattern(StringBuilder builder)
          {
              builder.Append("(");
              builder.Append("TSqlWithProcedureOption _");
              builder.Append(": (");

              builder.Append("(");
              builder.Append("@`_.ProcedureOption` :");
              ProcedureOptionPropMatcher.GenerateMatchinePattern(builder);
              builder.Append(")");


              builder.Append(")");
              builder.Append(")");
          }

      }

  }
}
