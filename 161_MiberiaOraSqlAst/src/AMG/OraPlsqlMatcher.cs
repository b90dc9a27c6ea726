using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    #region OraPlsqlMatcher


	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        #region Compound Matchers

            /// <summary>
            /// Matches an OraPlPragmaExceptionInit node by its ExceptionName and ErrorCode
            /// properties. Both sub-matchers are fixed at construction and shared by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public class OraPlPragmaExceptionInitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's ExceptionName; it runs before ErrorCodePropMatcher in both
            /// Match and MultiMatchCompound.
            /// </summary>
            IMatcher ExceptionNamePropMatcher;
            IMatcher ErrorCodePropMatcher;

            /// <summary>
            /// Stores the two property matchers as given, without checks; a null one only fails
            /// later, when a match or pattern method calls it.
            /// </summary>
            public OraPlPragmaExceptionInitMatcher(IMatcher ExceptionNamePropMatcher, IMatcher ErrorCodePropMatcher)
            {
                this.ExceptionNamePropMatcher = ExceptionNamePropMatcher;
                this.ErrorCodePropMatcher = ErrorCodePropMatcher;

            }

            /// <summary>
            /// Returns a failed result for any other node type. For an OraPlPragmaExceptionInit, it
            /// returns a combination of both property results, or the first failing property result
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                // The type test decides the outcome before any property is examined, so a node of
                // another type never reaches the sub-matchers.
                if (compound is OraPlPragmaExceptionInit)
                {
                    var typedCompound = (OraPlPragmaExceptionInit)compound;

                   IMatchResult result;
                    // Property results are folded into this starting value with Combine, so the
                    // returned result gathers what every successful property match contributed.
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults


                    // Match property "ExceptionName" with (type) "IMatcher"

                    IMatchResult ExceptionNameResult = ExceptionNamePropMatcher.MatchCompound(typedCompound.ExceptionName);

                    // Returning the failing sub-result itself, rather than MatchResult.Fail,
                    // passes on whatever that result carries; ErrorCode is then never matched.
                    if (!ExceptionNameResult.Success)
                        return ExceptionNameResult;

                    // Reached only on success, so the combination never includes a failed result.
                    result = result.Combine(ExceptionNameResult);


                    // Match property "ErrorCode" with (type) "IMatcher"

                    IMatchResult ErrorCodeResult = ErrorCodePropMatcher.MatchCompound(typedCompound.ErrorCode);

                    // Same early exit as for ExceptionName: the failing ErrorCode result is
                    // returned, and the combined ExceptionName result is dropped.
                    if (!ErrorCodeResult.Success)
                        return ErrorCodeResult;

                    result = result.Combine(ErrorCodeResult);




                    //End match process of all properties

                    return result;
                }
                else
                {
                    // Shared failure value for a node of the wrong type.
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Lazily yields every way both properties can match, starting from currBs. For
            /// example, if ExceptionName yields results E1 and E2 and, from each, ErrorCode yields
            /// R1 and R2, four results come out, in the order E1R1, E1R2, E2R1, E2R2.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				// The running result; each nested matcher receives the result produced by the
				// level above it, so later properties see what earlier ones produced.
				IMatchResult chainedBs = currBs;
				
                // A node of another type skips this block, so the enumeration is empty instead of
                // holding a failure.
                if (compound is OraPlPragmaExceptionInit)
				{
					var typedCompound = (OraPlPragmaExceptionInit)compound;

					// Match final properties from object

					// Match and iterate through object's "ExceptionName" results

					foreach (var ExceptionNameResult in ExceptionNamePropMatcher.MultiMatchCompound(typedCompound.ExceptionName, chainedBs, ctxt))
					{
						// Reset on each outer iteration, so ErrorCode starts from this
						// ExceptionName result and not from a result left by an earlier inner
						// loop.
						chainedBs = ExceptionNameResult;
						// Match and iterate through object's "ErrorCode" results

						foreach (var ErrorCodeResult in ErrorCodePropMatcher.MultiMatchCompound(typedCompound.ErrorCode, chainedBs, ctxt))
						{
							chainedBs = ErrorCodeResult;
							// Only results that got through both properties are yielded; an empty
							// inner enumeration yields nothing for that ExceptionName result.
							yield return chainedBs;
						}

					}

				}
				

            }

            /// <summary>
            /// Writes the textual pattern. With sub-patterns A and B it appends
            /// "(OraPlPragmaExceptionInit _: ((@`_.ExceptionName` :A)&amp;(@`_.ErrorCode` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This outer parenthesis is closed by the last Append of the method.
                builder.Append("(");

                builder.Append("OraPlPragmaExceptionInit _");

                builder.Append(": (");

                // Append code for property "ExceptionName" with (type) "IMatcher"

                builder.Append("(");

                // Labels the clause with the property path on the placeholder "_" named in the
                // type test; the sub-matcher's own pattern follows the colon.
                builder.Append("@`_.ExceptionName` :");

                ExceptionNamePropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                // Joins the property clauses; nothing follows the last clause.
                builder.Append("&");


                // Append code for property "ErrorCode" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.ErrorCode` :");

                ErrorCodePropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append(")");

                // Closes the outer parenthesis; the one before it closed the group of property
                // clauses opened with ": (".
                builder.Append(")");
            }

            
        }
        /// <summary>
        /// Matches an OraPlPragmaInline node by SubProgram and then YesNo, with the same structure
        /// as the exception-init matcher.
        /// </summary>
        public class OraPlPragmaInlineMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied first, to the SubProgram property; YesNoPropMatcher runs only after it
            /// succeeds.
            /// </summary>
            IMatcher SubProgramPropMatcher;
            IMatcher YesNoPropMatcher;

            public OraPlPragmaInlineMatcher(IMatcher SubProgramPropMatcher, IMatcher YesNoPropMatcher)
            {
                this.SubProgramPropMatcher = SubProgramPropMatcher;
                this.YesNoPropMatcher = YesNoPropMatcher;

            }

            /// <summary>
            /// Fails for other node types; otherwise returns the combined SubProgram and YesNo
            /// results, or the first failing one unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaInline)
                {
                    var typedCompound = (OraPlPragmaInline)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults


                    // Match property "SubProgram" with (type) "IMatcher"

                    IMatchResult SubProgramResult = SubProgramPropMatcher.MatchCompound(typedCompound.SubProgram);

                    // If SubProgram fails, YesNo is never matched and the failing result is
                    // returned as is.
                    if (!SubProgramResult.Success)
                        return SubProgramResult;

                    result = result.Combine(SubProgramResult);


                    // Match property "YesNo" with (type) "IMatcher"

                    IMatchResult YesNoResult = YesNoPropMatcher.MatchCompound(typedCompound.YesNo);

                    if (!YesNoResult.Success)
                        return YesNoResult;

                    result = result.Combine(YesNoResult);




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Enumerates every YesNo result reachable from every SubProgram result, threading the
            /// chained result through both levels; a node of another type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaInline)
				{
					var typedCompound = (OraPlPragmaInline)compound;

					// Match final properties from object

					// Match and iterate through object's "SubProgram" results

					foreach (var SubProgramResult in SubProgramPropMatcher.MultiMatchCompound(typedCompound.SubProgram, chainedBs, ctxt))
					{
						// Each SubProgram alternative restarts the YesNo matching from itself.
						chainedBs = SubProgramResult;
						// Match and iterate through object's "YesNo" results

						foreach (var YesNoResult in YesNoPropMatcher.MultiMatchCompound(typedCompound.YesNo, chainedBs, ctxt))
						{
							chainedBs = YesNoResult;
							yield return chainedBs;
						}

					}

				}
				

            }

            /// <summary>
            /// Output has the form "(OraPlPragmaInline _: ((@`_.SubProgram` :A)&amp;(@`_.YesNo`
            /// :B)))" for sub-patterns A and B.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaInline _");

                builder.Append(": (");

                // Append code for property "SubProgram" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.SubProgram` :");

                SubProgramPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                builder.Append("&");


                // Append code for property "YesNo" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.YesNo` :");

                YesNoPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append(")");

                builder.Append(")");
            }

            
        }
        /// <summary>
        /// Matches an OraPlPragmaRestrictReferences node. NameOrDefault holds one of two
        /// alternatives, told apart by an integer Kind, and Mode is a sequence of
        /// OraRestrictReferencePragmaMode items.
        /// </summary>
        public class OraPlPragmaRestrictReferencesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Carries both the Kind it expects and the Matcher to apply; a node whose
            /// NameOrDefault has a different Kind fails without calling the Matcher.
            /// </summary>
            ChoiceMatcher NameOrDefaultPropMatcher;
            /// <summary>
            /// Sequence matcher for the Mode list, called from position 0 by Match and by
            /// MultiMatchCompound.
            /// </summary>
            ISeqMatcher<OraRestrictReferencePragmaMode> ModePropMatcher;

            public OraPlPragmaRestrictReferencesMatcher(ChoiceMatcher NameOrDefaultPropMatcher, ISeqMatcher<OraRestrictReferencePragmaMode> ModePropMatcher)
            {
                this.NameOrDefaultPropMatcher = NameOrDefaultPropMatcher;
                this.ModePropMatcher = ModePropMatcher;

            }

            /// <summary>
            /// Checks NameOrDefault first, then Mode; returns the first failing result unchanged,
            /// otherwise both combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaRestrictReferences)
                {
                    var typedCompound = (OraPlPragmaRestrictReferences)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults


                    // Match property "NameOrDefault" with (type) "ChoiceMatcher"

                    IMatchResult NameOrDefaultResult;

                    // Kind selects which alternative is present. Only the Kind this matcher was
                    // built for can match, so a matcher built for Kind 1 fails on a node whose
                    // NameOrDefault has Kind 2.
                    if (typedCompound.NameOrDefault.Kind == NameOrDefaultPropMatcher.Kind)
                    {
                        // Debug.Assert runs only in debug builds; in a release build a Kind of
                        // ChoiceKind.None falls through to the final else and fails.
                        System.Diagnostics.Debug.Assert(typedCompound.NameOrDefault.Kind != (int)ChoiceKind.None, "Kind value of OneOrAnother type was 'Unknown' for property NameOrDefault in class OraPlPragmaRestrictReferences");

                        // Kind 1 is matched as a compound through Value1.
                        if (typedCompound.NameOrDefault.Kind == 1)
                        {
                            NameOrDefaultResult = NameOrDefaultPropMatcher.Matcher.MatchCompound((ICompound)typedCompound.NameOrDefault.Value1);
                        }
                        else if (typedCompound.NameOrDefault.Kind == 2)
                        {
                            // Kind 2 is matched as an atom through Value2, so the one Matcher must
                            // handle whichever form its Kind selects.
                            NameOrDefaultResult = NameOrDefaultPropMatcher.Matcher.MatchAtom((Atom)typedCompound.NameOrDefault.Value2);
                        }
                        else
                        {
                            // Any Kind other than 1 or 2 fails, even though it equals the
                            // matcher's Kind.
                            NameOrDefaultResult = MatchResult.Fail;
                        }

                    }
                    else
                    {
                        // A Kind that differs from the matcher's fails here.
                        NameOrDefaultResult = MatchResult.Fail;
                    }

                    if (!NameOrDefaultResult.Success)
                        return NameOrDefaultResult;

                    result = result.Combine(NameOrDefaultResult);


                    // Match property "Mode" with (type) "ISeqMatcher<OraRestrictReferencePragmaMode>"

                    IMatchResult ModeResult = ModePropMatcher.Match(0, typedCompound.Mode);

                    // The Mode sequence is matched starting at index 0; a failure returns that
                    // result, dropping the NameOrDefault result already combined.
                    if (!ModeResult.Success)
                        return ModeResult;

                    result = result.Combine(ModeResult);




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Picks the branch for NameOrDefault by Kind, then nests the Mode sequence enumeration
            /// inside it. A Kind that does not equal the matcher's Kind, or that is neither 1 nor
            /// 2, yields no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaRestrictReferences)
				{
					var typedCompound = (OraPlPragmaRestrictReferences)compound;

					// Match final properties from object


                    // Match OneOrAnother property "NameOrDefault" with corresponding matchers

                    
                    if (typedCompound.NameOrDefault.Kind == NameOrDefaultPropMatcher.Kind)
                    {
                        // Debug-only check, as in Match; release builds go on to the Kind
                        // comparisons below.
                        System.Diagnostics.Debug.Assert(typedCompound.NameOrDefault.Kind != (int)ChoiceKind.None, "Kind value of OneOrAnother type was 'Unknown' for property NameOrDefault in class OraPlPragmaRestrictReferences");

                        // Compound branch: each NameOrDefault result from Value1 becomes the
                        // starting point for the Mode sequence.
                        if (typedCompound.NameOrDefault.Kind == 1)
						{
							// Match and iterate through object's "NameOrDefault" option = (ICompound([1]) results

							foreach (var NameOrDefaultResult in NameOrDefaultPropMatcher.Matcher.MultiMatchCompound(typedCompound.NameOrDefault.Value1, chainedBs, ctxt))
							{
								// Reset per alternative, so MultiMatch on Mode begins from this
								// NameOrDefault result.
								chainedBs = NameOrDefaultResult;
								// Match and iterate through object's "Mode" results
		
								foreach (var ModeResult in ModePropMatcher.MultiMatch(0, typedCompound.Mode, chainedBs, ctxt))
								{
									// Each complete NameOrDefault-plus-Mode match is yielded as
									// soon as it is found, so callers can stop early without
									// computing the rest.
									chainedBs = ModeResult;
									yield return chainedBs;
								}

							}

						} 
                        else if (typedCompound.NameOrDefault.Kind == 2)
						{
							// Match and iterate through object's "NameOrDefault" option = (Atom([2])) results
		
							foreach (var NameOrDefaultResult in NameOrDefaultPropMatcher.Matcher.MultiMatchAtom(typedCompound.NameOrDefault.Value2, chainedBs, ctxt))
							{
								// Atom branch: the same Mode nesting, started from each result of
								// matching Value2 as an atom.
								chainedBs = NameOrDefaultResult;
								// Match and iterate through object's "Mode" results
		
								foreach (var ModeResult in ModePropMatcher.MultiMatch(0, typedCompound.Mode, chainedBs, ctxt))
								{
									chainedBs = ModeResult;
									yield return chainedBs;
								}

							}

						}
					}

				}
				

            }

            /// <summary>
            /// Output has the form "(OraPlPragmaRestrictReferences _: ((@`_.NameOrDefault`
            /// :N)&amp;(@`_.Mode` :M)))", with N from the choice matcher and M from the sequence
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaRestrictReferences _");

                builder.Append(": (");

                // Append code for property "NameOrDefault" with (type) "ChoiceMatcher"

                builder.Append("(");

                builder.Append("@`_.NameOrDefault` :");

                NameOrDefaultPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                builder.Append("&");


                // Append code for property "Mode" with (type) "ISeqMatcher<OraRestrictReferencePragmaMode>"

                builder.Append("(");

                builder.Append("@`_.Mode` :");

                ModePropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append(")");

                builder.Append(")");
            }

            
        }

            public partial class OraPlSubtypeDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for OraPlSubtypeDefinition with five clauses in this order:
            /// TypeName, DataType, ConstraintOrCharacterSet, Not and Null, joined by "&amp;". The
            /// last three use option matchers, which write their own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlSubtypeDefinition _");

                builder.Append(": (");

                // Append code for property "TypeName" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.TypeName` :");

                TypeNamePropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                builder.Append("&");


                // Append code for property "DataType" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.DataType` :");

                DataTypePropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                // Separator before the ConstraintOrCharacterSet clause; four separators join the
                // five clauses.
                builder.Append("&");


                // Append code for property "ConstraintOrCharacterSet" with (type) "OptionMatcher"

                builder.Append("(");

                builder.Append("@`_.ConstraintOrCharacterSet` :");

                ConstraintOrCharacterSetPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                builder.Append("&");


                // Append code for property "Not" with (type) "OptionMatcher"

                builder.Append("(");

                builder.Append("@`_.Not` :");

                NotPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                builder.Append("&");


                // Append code for property "Null" with (type) "OptionMatcher"

                builder.Append("(");

                builder.Append("@`_.Null` :");

                NullPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                // Closes the clause group; the next Append closes the outer type test.
                builder.Append(")");

                builder.Append(")");
            }

            
        }

            /// <summary>
            /// Matches an OraPlPragmaAutonomousTransaction node by type alone; the node has no
            /// properties to compare.
            /// </summary>
            public class OraPlPragmaAutonomousTransactionMatcher : BaseTypeMatcher
        {
            
            public OraPlPragmaAutonomousTransactionMatcher()
            {
                

            }

            /// <summary>
            /// With no properties, the result depends only on the type test: a starting result for
            /// the right type, MatchResult.Fail for any other.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaAutonomousTransaction)
                {
                    var typedCompound = (OraPlPragmaAutonomousTransaction)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Yields currBs exactly once for the right type and nothing otherwise, so it acts as a
            /// pass-through in an enclosing chain.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaAutonomousTransaction)
				{
					var typedCompound = (OraPlPragmaAutonomousTransaction)compound;

					// Match final properties from object

					yield return chainedBs;

				}
				

            }

            /// <summary>
            /// Writes only "(OraPlPragmaAutonomousTransaction _)", with no ": (" clause group,
            /// since there are no properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaAutonomousTransaction _");

                builder.Append(")");
            }

            
        }
        public class OraPlPragmaCoverageMatcher : BaseTypeMatcher
        {
            IMatcher PragmaArgumentPropMatcher;

            public OraPlPragmaCoverageMatcher(IMatcher PragmaArgumentPropMatcher)
            {
                this.PragmaArgumentPropMatcher = PragmaArgumentPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaCoverage)
                {
                    var typedCompound = (OraPlPragmaCoverage)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults


                    // Match property "PragmaArgument" with (type) "IMatcher"

                    IMatchResult PragmaArgumentResult = PragmaArgumentPropMatcher.MatchCompound(typedCompound.PragmaArgument);

                    if (!PragmaArgumentResult.Success)
                        return PragmaArgumentResult;

                    result = result.Combine(PragmaArgumentResult);




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaCoverage)
				{
					var typedCompound = (OraPlPragmaCoverage)compound;

					// Match final properties from object

					// Match and iterate through object's "PragmaArgument" results

					foreach (var PragmaArgumentResult in PragmaArgumentPropMatcher.MultiMatchCompound(typedCompound.PragmaArgument, chainedBs, ctxt))
					{
						chainedBs = PragmaArgumentResult;
						yield return chainedBs;
					}

				}
				

            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaCoverage _");

                builder.Append(": (");

                // Append code for property "PragmaArgument" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.PragmaArgument` :");

                PragmaArgumentPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append(")");

                builder.Append(")");
            }

            
        }
        /// <summary>
        /// Matches an OraPlPragmaDeprecate node: a required PlsIdentifier and two optional parts,
        /// Comma (an atom) and CharacterLiteral (a compound).
        /// </summary>
        public class OraPlPragmaDeprecateMatcher : BaseTypeMatcher
        {
            IMatcher PlsIdentifierPropMatcher;
            /// <summary>
            /// Option matchers tie presence to the pattern: Specified must agree with whether the
            /// node has the value.
            /// </summary>
            OptionMatcher CommaPropMatcher;
            OptionMatcher CharacterLiteralPropMatcher;

            public OraPlPragmaDeprecateMatcher(IMatcher PlsIdentifierPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher CharacterLiteralPropMatcher)
            {
                this.PlsIdentifierPropMatcher = PlsIdentifierPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.CharacterLiteralPropMatcher = CharacterLiteralPropMatcher;

            }

            /// <summary>
            /// Matches PlsIdentifier, then Comma, then CharacterLiteral, returning the first
            /// failure unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaDeprecate)
                {
                    var typedCompound = (OraPlPragmaDeprecate)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults


                    // Match property "PlsIdentifier" with (type) "IMatcher"

                    IMatchResult PlsIdentifierResult = PlsIdentifierPropMatcher.MatchCompound(typedCompound.PlsIdentifier);

                    if (!PlsIdentifierResult.Success)
                        return PlsIdentifierResult;

                    result = result.Combine(PlsIdentifierResult);


                    // Match property "Comma" with (type) "OptionMatcher"

                    IMatchResult CommaResult;

                    // Three cases. Value present and option specified: the value is matched. Both
                    // absent: success with nothing matched. Presence and Specified disagree: fail.
                    // So a node with a comma fails against a matcher whose Comma is unspecified.
                    if (typedCompound.Comma.HasValue && CommaPropMatcher.Specified)
                        CommaResult = CommaPropMatcher.Matcher.MatchAtom(typedCompound.Comma.Value);
                    else if ((!typedCompound.Comma.HasValue) && (!CommaPropMatcher.Specified))
                        CommaResult = new MatchResult(true);
                    else
                        CommaResult = MatchResult.Fail;

                    if (!CommaResult.Success)
                        return CommaResult;

                    result = result.Combine(CommaResult);


                    // Match property "CharacterLiteral" with (type) "OptionMatcher"

                    IMatchResult CharacterLiteralResult;

                    // Same rule for CharacterLiteral, except that the present value is matched as
                    // a compound rather than as an atom.
                    if (typedCompound.CharacterLiteral.HasValue && CharacterLiteralPropMatcher.Specified)
                        CharacterLiteralResult = CharacterLiteralPropMatcher.Matcher.MatchCompound(typedCompound.CharacterLiteral.Value);
                    else if ((!typedCompound.CharacterLiteral.HasValue) && (!CharacterLiteralPropMatcher.Specified))
                        CharacterLiteralResult = new MatchResult(true);
                    else
                        CharacterLiteralResult = MatchResult.Fail;

                    if (!CharacterLiteralResult.Success)
                        return CharacterLiteralResult;

                    result = result.Combine(CharacterLiteralResult);




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Enumerates PlsIdentifier results and, within each, the Comma option results, and
            /// within those the CharacterLiteral option results, yielding each full combination.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaDeprecate)
				{
					var typedCompound = (OraPlPragmaDeprecate)compound;

					// Match final properties from object

					// Match and iterate through object's "PlsIdentifier" results

					foreach (var PlsIdentifierResult in PlsIdentifierPropMatcher.MultiMatchCompound(typedCompound.PlsIdentifier, chainedBs, ctxt))
					{
						chainedBs = PlsIdentifierResult;
						
						// Match and iterate through object's "Comma" option results

						IEnumerable<IMatchResult> CommaResults;
						
						// For a specified and present Comma, all its alternatives are enumerated.
						// For an absent and unspecified one, the chained result is passed on as
						// the single candidate. On a mismatch the loop is left, and since nothing
						// follows it, the enumeration ends.
						if (typedCompound.Comma.HasValue && CommaPropMatcher.Specified)
		                     CommaResults = CommaPropMatcher.Matcher.MultiMatchAtom(typedCompound.Comma.Value, chainedBs, ctxt);
						else if ((!typedCompound.Comma.HasValue) && (!CommaPropMatcher.Specified))
							CommaResults = MatchResult.SingleElementSequence(chainedBs); // no match of option value
						else
		                     break;
		
						// One iteration per Comma alternative; in the absent case this runs once,
						// with the PlsIdentifier result unchanged.
						foreach (var CommaResult in CommaResults)
						{
							chainedBs = CommaResult;
							// Match and iterate through object's "CharacterLiteral" option results

							IEnumerable<IMatchResult> CharacterLiteralResults;
							
							// The same three cases for CharacterLiteral; on a mismatch, yield
							// break ends the whole enumeration at once.
							if (typedCompound.CharacterLiteral.HasValue && CharacterLiteralPropMatcher.Specified)
			                     CharacterLiteralResults = CharacterLiteralPropMatcher.Matcher.MultiMatchCompound(typedCompound.CharacterLiteral.Value, chainedBs, ctxt);
							else if ((!typedCompound.CharacterLiteral.HasValue) && (!CharacterLiteralPropMatcher.Specified))
								CharacterLiteralResults = MatchResult.SingleElementSequence(chainedBs); // no match of option value
							else
			                     yield break;

							// Yields each result that has passed all three properties, in nested
							// order.
							foreach (var CharacterLiteralResult in CharacterLiteralResults)
							{
								chainedBs = CharacterLiteralResult;
								yield return chainedBs;
							}
						}

					}

				}
				

            }

            /// <summary>
            /// Output has the form "(OraPlPragmaDeprecate _: ((@`_.PlsIdentifier`
            /// :I)&amp;(@`_.Comma` :C)&amp;(@`_.CharacterLiteral` :L)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaDeprecate _");

                builder.Append(": (");

                // Append code for property "PlsIdentifier" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.PlsIdentifier` :");

                PlsIdentifierPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                builder.Append("&");


                // Append code for property "Comma" with (type) "OptionMatcher"

                builder.Append("(");

                builder.Append("@`_.Comma` :");

                CommaPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

                builder.Append("&");


                // Append code for property "CharacterLiteral" with (type) "OptionMatcher"

                builder.Append("(");

                builder.Append("@`_.CharacterLiteral` :");

                CharacterLiteralPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append(")");

                builder.Append(")");
            }

            
        }
/// <summary>
/// Matches an OraPlPragmaSeriallyReusable node by type alone; there are no properties.
/// </summary>
public class OraPlPragmaSeriallyReusableMatcher : BaseTypeMatcher
        {
            
            public OraPlPragmaSeriallyReusableMatcher()
            {
                

            }

            /// <summary>
            /// Succeeds with the starting result for the right type, and fails for any other.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaSeriallyReusable)
                {
                    var typedCompound = (OraPlPragmaSeriallyReusable)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Yields currBs once for a matching node and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaSeriallyReusable)
				{
					var typedCompound = (OraPlPragmaSeriallyReusable)compound;

					// Match final properties from object

					yield return chainedBs;

				}
				

            }

            /// <summary>
            /// Writes only "(OraPlPragmaSeriallyReusable _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaSeriallyReusable _");

                builder.Append(")");
            }

            
        }
        public class OraPlPragmaUdfMatcher : BaseTypeMatcher
        {
            
            public OraPlPragmaUdfMatcher()
            {
                

            }

            /// <summary>
            /// The result depends only on the type test.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaUdf)
                {
                    var typedCompound = (OraPlPragmaUdf)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Yields currBs unchanged once when the type matches, and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaUdf)
				{
					var typedCompound = (OraPlPragmaUdf)compound;

					// Match final properties from object

					yield return chainedBs;

				}
				

            }

            /// <summary>
            /// Writes "(OraPlPragmaUdf _)", with no property clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaUdf _");

                builder.Append(")");
            }

            
        }
        /// <summary>
        /// Matches an OraPlPragmaSuppressesWarning node through its single PlsIdentifier property.
        /// </summary>
        public class OraPlPragmaSuppressesWarningMatcher : BaseTypeMatcher
        {
            IMatcher PlsIdentifierPropMatcher;

            public OraPlPragmaSuppressesWarningMatcher(IMatcher PlsIdentifierPropMatcher)
            {
                this.PlsIdentifierPropMatcher = PlsIdentifierPropMatcher;

            }

            /// <summary>
            /// Returns MatchResult.Fail for another type, the failing PlsIdentifier result if that
            /// fails, or otherwise the combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraPlPragmaSuppressesWarning)
                {
                    var typedCompound = (OraPlPragmaSuppressesWarning)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults


                    // Match property "PlsIdentifier" with (type) "IMatcher"

                    IMatchResult PlsIdentifierResult = PlsIdentifierPropMatcher.MatchCompound(typedCompound.PlsIdentifier);

                    if (!PlsIdentifierResult.Success)
                        return PlsIdentifierResult;

                    result = result.Combine(PlsIdentifierResult);




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            

            /// <summary>
            /// Yields each PlsIdentifier result, starting from currBs; a node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
				IMatchResult chainedBs = currBs;
				
                if (compound is OraPlPragmaSuppressesWarning)
				{
					var typedCompound = (OraPlPragmaSuppressesWarning)compound;

					// Match final properties from object

					// Match and iterate through object's "PlsIdentifier" results

					foreach (var PlsIdentifierResult in PlsIdentifierPropMatcher.MultiMatchCompound(typedCompound.PlsIdentifier, chainedBs, ctxt))
					{
						chainedBs = PlsIdentifierResult;
						yield return chainedBs;
					}

				}
				

            }

            /// <summary>
            /// Output has the form "(OraPlPragmaSuppressesWarning _: ((@`_.PlsIdentifier` :I)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("OraPlPragmaSuppressesWarning _");

                builder.Append(": (");

                // Append code for property "PlsIdentifier" with (type) "IMatcher"

                builder.Append("(");

                builder.Append("@`_.PlsIdentifier` :");

                PlsIdentifierPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append(")");

                builder.Append(")");
            }

            
        }

        #endregion Compound Matchers

        #region Atom Matchers

            public partial class OraRestrictReferencePragmaModeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The Keyword matcher is applied with MatchAtom; the Comma option follows the same
            /// presence rule as in the deprecate matcher.
            /// </summary>
            IMatcher KeywordPropMatcher;
            OptionMatcher CommaPropMatcher;

            public OraRestrictReferencePragmaModeMatcher(IMatcher KeywordPropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;

            }

            /// <summary>
            /// Even under the atom region, this takes an ICompound and type-tests it as an
            /// OraRestrictReferencePragmaMode; Keyword, then the optional Comma, must both succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                if (compound is OraRestrictReferencePragmaMode)
                {
                    var typedCompound = (OraRestrictReferencePragmaMode)compound;

                   IMatchResult result;
                    result = new MatchResult();
                    //Initialize result as success and plug the subresults


                    // Match property "Keyword" with (type) "IMatcher"

                    IMatchResult KeywordResult = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);

                    // A failing Keyword ends the match before Comma is examined, and that failing
                    // result is returned as is.
                    if (!KeywordResult.Success)
                        return KeywordResult;

                    result = result.Combine(KeywordResult);


                    // Match property "Comma" with (type) "OptionMatcher"

                    IMatchResult CommaResult;

                    // Matched only when present and specified, accepted when both absent, failed
                    // otherwise; for example, a trailing comma on the last mode item fails against
                    // a matcher with Comma unspecified.
                    if (typedCompound.Comma.HasValue && CommaPropMatcher.Specified)
                        CommaResult = CommaPropMatcher.Matcher.MatchAtom(typedCompound.Comma.Value);
                    else if ((!typedCompound.Comma.HasValue) && (!CommaPropMatcher.Specified))
                        CommaResult = new MatchResult(true);
                    else
                        CommaResult = MatchResult.Fail;

                    if (!CommaResult.Success)
                        return CommaResult;

                    result = result.Combine(CommaResult);




                    //End match process of all properties

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

        }

        #endregion Atom Matchers

        #region Sequence Matchers


        #endregion Sequence Matchers
    }

    #endregion OraPlsqlMatcher
}
