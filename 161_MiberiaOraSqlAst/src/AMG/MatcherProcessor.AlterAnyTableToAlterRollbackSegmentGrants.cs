/*
 * Matches Oracle grant nodes of the abstract syntax tree against patterns, with one nested matcher
 * per grant node type, each deciding by a runtime type test on the ICompound it receives. Match
 * gives a single result: a fresh success when the type fits, MatchResult.Fail otherwise.
 * MultiMatchCompound is the enumerating form: it threads the caller's current result through and
 * yields zero or more results, where an empty sequence means no match. GenerateMatchinePattern
 * appends a textual pattern for the matcher to a shared StringBuilder. The cube and database link
 * matchers also test one nullable property through an OptionMatcher given at construction, and
 * their methods apply the same present-or-absent rule to it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast.AMG
{
public abstract partial class MatcherProcessor:BaseMatcherProcessor
    {
		///<summary>
        /// Compound:OraAlterAnyTableGrant
        ///</summary>
        public partial class OraAlterAnyTableGrantMatcher : BaseTypeMatcher {
			/// <summary>
			/// Iterator method, so the type test runs only when the caller starts enumerating, not
			/// at the call itself. For an OraAlterAnyTableGrant it yields the incoming currBs
			/// unchanged exactly once, since no property is checked. For any other node the
			/// sequence is empty, which the caller reads as no match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterAnyTableGrant)
				{
					OraAlterAnyTableGrant castNode = (OraAlterAnyTableGrant)compound;
					// The incoming result is passed back as it is, so whatever the caller has
					// matched so far stays in the result.
					yield return matchResult;
				}
				else yield break;

			}
			/// <summary>
			/// Writes the type name and an underscore inside parentheses; for this type the builder
			/// receives exactly (OraAlterAnyTableGrant _). Text is appended, so the builder may
			/// already hold output from enclosing patterns.
			/// </summary>
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterAnyTableGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterAnyTriggerGrant
        ///</summary>
        public class OraAlterAnyTriggerGrantMatcher : BaseTypeMatcher {
			/// <summary>
			/// Takes no settings, because the matcher depends only on the node's type.
			/// </summary>
			public OraAlterAnyTriggerGrantMatcher()
			{}
			/// <summary>
			/// Single-result form: a new MatchResult(true) when the node is an
			/// OraAlterAnyTriggerGrant, otherwise the shared MatchResult.Fail value. A null
			/// compound fails the is test and so also gets Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterAnyTriggerGrant)
				{
					OraAlterAnyTriggerGrant castNode = (OraAlterAnyTriggerGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			/// <summary>
			/// Yields currBs once for an OraAlterAnyTriggerGrant and nothing otherwise, which is
			/// the same decision Match makes while keeping the caller's result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterAnyTriggerGrant)
				{
					OraAlterAnyTriggerGrant castNode = (OraAlterAnyTriggerGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			/// <summary>
			/// Appends (OraAlterAnyTriggerGrant _), the form every matcher here uses when it checks
			/// no property.
			/// </summary>
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterAnyTriggerGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterAnyTypeGrant
        ///</summary>
        public class OraAlterAnyTypeGrantMatcher : BaseTypeMatcher {
			public OraAlterAnyTypeGrantMatcher()
			{}
			/// <summary>
			/// Same type-only test as the other plain matchers; a success carries nothing beyond
			/// the fresh MatchResult(true).
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterAnyTypeGrant)
				{
					OraAlterAnyTypeGrant castNode = (OraAlterAnyTypeGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterAnyTypeGrant)
				{
					OraAlterAnyTypeGrant castNode = (OraAlterAnyTypeGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterAnyTypeGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterAttributeDimensionGrant
        ///</summary>
        public class OraAlterAttributeDimensionGrantMatcher : BaseTypeMatcher {
			public OraAlterAttributeDimensionGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				// The is test also accepts any type that derives from
				// OraAlterAttributeDimensionGrant, so such a node matches here too.
				if (compound is OraAlterAttributeDimensionGrant)
				{
					OraAlterAttributeDimensionGrant castNode = (OraAlterAttributeDimensionGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterAttributeDimensionGrant)
				{
					OraAlterAttributeDimensionGrant castNode = (OraAlterAttributeDimensionGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterAttributeDimensionGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterClusterGrant
        ///</summary>
        public class OraAlterClusterGrantMatcher : BaseTypeMatcher {
			public OraAlterClusterGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterClusterGrant)
				{
					OraAlterClusterGrant castNode = (OraAlterClusterGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterClusterGrant)
				{
					OraAlterClusterGrant castNode = (OraAlterClusterGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			/// <summary>
			/// Example: an empty builder ends as (OraAlterClusterGrant _).
			/// </summary>
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterClusterGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterCubeGrant
        ///</summary>
        public class OraAlterCubeGrantMatcher : BaseTypeMatcher {
			/// <summary>
			/// Describes the expected Dimension value: Specified says whether the pattern expects
			/// one, and Matcher tests it. Match and MultiMatchCompound read it without a null
			/// check, so it must be supplied.
			/// </summary>
			private OptionMatcher DimensionPropMatcher;
			/// <summary>
			/// Stores the option matcher for the Dimension property; nothing else is configured.
			/// </summary>
			public OraAlterCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
			{
				this.DimensionPropMatcher = DimensionPropMatcher;
			}
			/// <summary>
			/// Succeeds only when the node is an OraAlterCubeGrant and its Dimension agrees with
			/// the option. That means both are present and the inner matcher accepts the value, or
			/// both are absent. A present Dimension with an unspecified option fails, and so does
			/// an absent one with a specified option.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterCubeGrant)
				{
					OraAlterCubeGrant castNode = (OraAlterCubeGrant)compound;
					matchResult = new MatchResult(true);
					IMatchResult cmpMchR;
					// Example: if Dimension has a value and the option is specified, the value
					// goes to MatchAtom. If Dimension is null but the option is specified, neither
					// of the first two branches fits and the result is Fail.
					if (castNode.Dimension.HasValue && DimensionPropMatcher.Specified) cmpMchR = DimensionPropMatcher.Matcher.MatchAtom( castNode.Dimension.Value );
					else if (!castNode.Dimension.HasValue && !DimensionPropMatcher.Specified) cmpMchR = new MatchResult(true);
					else cmpMchR = MatchResult.Fail;
					// A failed property test is returned at once, so Combine only ever sees
					// successes.
					if (!cmpMchR.Success) return cmpMchR;
					// Merges the property result into the type success, so whatever the option
					// matcher produced travels with the final result.
					matchResult =  matchResult.Combine( cmpMchR );
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			/// <summary>
			/// Enumerating form of the same rule. The caller's currBs is handed to MultiMatchAtom
			/// as the starting state, and each alternative the atom matcher finds becomes one
			/// yielded result. A property mismatch ends the sequence with nothing yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterCubeGrant)
				{
					OraAlterCubeGrant castNode = (OraAlterCubeGrant)compound;
					IEnumerable<IMatchResult> cmpMchRs;
					// When both sides are absent, SingleElementSequence wraps the unchanged
					// currBs, so the loop below yields it exactly once. A mismatch leaves the
					// method without any yield.
					if (castNode.Dimension.HasValue && DimensionPropMatcher.Specified) cmpMchRs = DimensionPropMatcher.Matcher.MultiMatchAtom( castNode.Dimension.Value, matchResult, ctxt );
					else if (!castNode.Dimension.HasValue && !DimensionPropMatcher.Specified) cmpMchRs = MatchResult.SingleElementSequence( matchResult ) ;
					else yield break;
					// Each yielded result replaces matchResult, so the caller receives the results
					// in the order the atom matcher produces them.
					foreach(var mr in cmpMchRs) {
						matchResult = mr;
						yield return matchResult;
					}
				}
				else yield break;

			}
			/// <summary>
			/// Nests the property pattern after a colon. If the option writes X, the builder
			/// receives (OraAlterCubeGrant _: ((@`_.Dimension` :X))), with three opening and three
			/// closing parentheses in all.
			/// </summary>
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterCubeGrant _" );
				builder.Append(": (");
				builder.Append("(");
				 builder.Append("@`_.Dimension` :" );
				DimensionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterDatabaseGrant
        ///</summary>
        public class OraAlterDatabaseGrantMatcher : BaseTypeMatcher {
			public OraAlterDatabaseGrantMatcher()
			{}
			/// <summary>
			/// Type-only test that returns a new success or MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterDatabaseGrant)
				{
					OraAlterDatabaseGrant castNode = (OraAlterDatabaseGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterDatabaseGrant)
				{
					OraAlterDatabaseGrant castNode = (OraAlterDatabaseGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterDatabaseGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterDatabaseLinkGrant
        ///</summary>
        public class OraAlterDatabaseLinkGrantMatcher : BaseTypeMatcher {
			/// <summary>
			/// Option for the nullable Public property, read by all three methods below. It has the
			/// same role and the same non-null requirement as the cube matcher's option.
			/// </summary>
			private OptionMatcher PublicPropMatcher;
			public OraAlterDatabaseLinkGrantMatcher(OptionMatcher PublicPropMatcher)
			{
				this.PublicPropMatcher = PublicPropMatcher;
			}
			/// <summary>
			/// Applies the present-or-absent rule to Public. If Public is present and the option is
			/// specified, the result comes from MatchAtom on the value. If both are absent, the
			/// match succeeds. Either mismatch returns Fail before any Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterDatabaseLinkGrant)
				{
					OraAlterDatabaseLinkGrant castNode = (OraAlterDatabaseLinkGrant)compound;
					matchResult = new MatchResult(true);
					IMatchResult cmpMchR;
					if (castNode.Public.HasValue && PublicPropMatcher.Specified) cmpMchR = PublicPropMatcher.Matcher.MatchAtom( castNode.Public.Value );
					else if (!castNode.Public.HasValue && !PublicPropMatcher.Specified) cmpMchR = new MatchResult(true);
					else cmpMchR = MatchResult.Fail;
					if (!cmpMchR.Success) return cmpMchR;
					matchResult =  matchResult.Combine( cmpMchR );
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			/// <summary>
			/// Yields one result per alternative from MultiMatchAtom, or currBs once when Public is
			/// absent and the option is unspecified. Any mismatch yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterDatabaseLinkGrant)
				{
					OraAlterDatabaseLinkGrant castNode = (OraAlterDatabaseLinkGrant)compound;
					IEnumerable<IMatchResult> cmpMchRs;
					if (castNode.Public.HasValue && PublicPropMatcher.Specified) cmpMchRs = PublicPropMatcher.Matcher.MultiMatchAtom( castNode.Public.Value, matchResult, ctxt );
					else if (!castNode.Public.HasValue && !PublicPropMatcher.Specified) cmpMchRs = MatchResult.SingleElementSequence( matchResult ) ;
					else yield break;
					foreach(var mr in cmpMchRs) {
						matchResult = mr;
						yield return matchResult;
					}
				}
				else yield break;

			}
			/// <summary>
			/// Example: if the option writes X, the output is (OraAlterDatabaseLinkGrant _:
			/// ((@`_.Public` :X))).
			/// </summary>
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterDatabaseLinkGrant _" );
				builder.Append(": (");
				builder.Append("(");
				 builder.Append("@`_.Public` :" );
				PublicPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterDimensionGrant
        ///</summary>
        public class OraAlterDimensionGrantMatcher : BaseTypeMatcher {
			public OraAlterDimensionGrantMatcher()
			{}
			/// <summary>
			/// A different grant node fails here unless its type derives from
			/// OraAlterDimensionGrant.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterDimensionGrant)
				{
					OraAlterDimensionGrant castNode = (OraAlterDimensionGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterDimensionGrant)
				{
					OraAlterDimensionGrant castNode = (OraAlterDimensionGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterDimensionGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterHierarchyGrant
        ///</summary>
        public class OraAlterHierarchyGrantMatcher : BaseTypeMatcher {
			public OraAlterHierarchyGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterHierarchyGrant)
				{
					OraAlterHierarchyGrant castNode = (OraAlterHierarchyGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			/// <summary>
			/// For a node of another type the else branch ends enumeration, so the caller's loop
			/// over the results runs zero times.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterHierarchyGrant)
				{
					OraAlterHierarchyGrant castNode = (OraAlterHierarchyGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterHierarchyGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterIndexTypeGrant
        ///</summary>
        public class OraAlterIndexTypeGrantMatcher : BaseTypeMatcher {
			/// <summary>
			/// Holds no fields, so calls on one instance do not affect each other.
			/// </summary>
			public OraAlterIndexTypeGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterIndexTypeGrant)
				{
					OraAlterIndexTypeGrant castNode = (OraAlterIndexTypeGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterIndexTypeGrant)
				{
					OraAlterIndexTypeGrant castNode = (OraAlterIndexTypeGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterIndexTypeGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterLibraryGrant
        ///</summary>
        public class OraAlterLibraryGrantMatcher : BaseTypeMatcher {
			public OraAlterLibraryGrantMatcher()
			{}
			/// <summary>
			/// Each successful call returns a fresh success object, while every failure returns the
			/// shared MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterLibraryGrant)
				{
					OraAlterLibraryGrant castNode = (OraAlterLibraryGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterLibraryGrant)
				{
					OraAlterLibraryGrant castNode = (OraAlterLibraryGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterLibraryGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterLockdownProfileGrant
        ///</summary>
        public class OraAlterLockdownProfileGrantMatcher : BaseTypeMatcher {
			public OraAlterLockdownProfileGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterLockdownProfileGrant)
				{
					OraAlterLockdownProfileGrant castNode = (OraAlterLockdownProfileGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterLockdownProfileGrant)
				{
					OraAlterLockdownProfileGrant castNode = (OraAlterLockdownProfileGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			/// <summary>
			/// The pattern has no property section because this matcher tests only the type.
			/// </summary>
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterLockdownProfileGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterMaterializedViewGrant
        ///</summary>
        public class OraAlterMaterializedViewGrantMatcher : BaseTypeMatcher {
			public OraAlterMaterializedViewGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterMaterializedViewGrant)
				{
					OraAlterMaterializedViewGrant castNode = (OraAlterMaterializedViewGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterMaterializedViewGrant)
				{
					OraAlterMaterializedViewGrant castNode = (OraAlterMaterializedViewGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterMaterializedViewGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterMiningModelGrant
        ///</summary>
        public class OraAlterMiningModelGrantMatcher : BaseTypeMatcher {
			public OraAlterMiningModelGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterMiningModelGrant)
				{
					OraAlterMiningModelGrant castNode = (OraAlterMiningModelGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			/// <summary>
			/// Yields at most one result, and that result is always the caller's currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterMiningModelGrant)
				{
					OraAlterMiningModelGrant castNode = (OraAlterMiningModelGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterMiningModelGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterOperatorGrant
        ///</summary>
        public class OraAlterOperatorGrantMatcher : BaseTypeMatcher {
			public OraAlterOperatorGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterOperatorGrant)
				{
					OraAlterOperatorGrant castNode = (OraAlterOperatorGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterOperatorGrant)
				{
					OraAlterOperatorGrant castNode = (OraAlterOperatorGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterOperatorGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterOutlineGrant
        ///</summary>
        public class OraAlterOutlineGrantMatcher : BaseTypeMatcher {
			public OraAlterOutlineGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterOutlineGrant)
				{
					OraAlterOutlineGrant castNode = (OraAlterOutlineGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			/// <summary>
			/// Unlike Match, this never creates a new result: on success it hands back the caller's
			/// currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterOutlineGrant)
				{
					OraAlterOutlineGrant castNode = (OraAlterOutlineGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterOutlineGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterProfileGrant
        ///</summary>
        public class OraAlterProfileGrantMatcher : BaseTypeMatcher {
			public OraAlterProfileGrantMatcher()
			{}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterProfileGrant)
				{
					OraAlterProfileGrant castNode = (OraAlterProfileGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterProfileGrant)
				{
					OraAlterProfileGrant castNode = (OraAlterProfileGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			/// <summary>
			/// Output for this type is (OraAlterProfileGrant _).
			/// </summary>
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterProfileGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterResourceCostGrant
        ///</summary>
        public class OraAlterResourceCostGrantMatcher : BaseTypeMatcher {
			public OraAlterResourceCostGrantMatcher()
			{}
			/// <summary>
			/// Returns MatchResult.Fail for a null compound as well as for any other node type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is OraAlterResourceCostGrant)
				{
					OraAlterResourceCostGrant castNode = (OraAlterResourceCostGrant)compound;
					matchResult = new MatchResult(true);
				}
				else  matchResult = MatchResult.Fail;
				return matchResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult matchResult = currBs;
				if (compound is OraAlterResourceCostGrant)
				{
					OraAlterResourceCostGrant castNode = (OraAlterResourceCostGrant)compound;
					yield return matchResult;
				}
				else yield break;

			}
			public override void GenerateMatchinePattern( System.Text.StringBuilder builder ) {
				builder.Append("(");
				 builder.Append("OraAlterResourceCostGrant _" );
				builder.Append(")");
			}
		}
		///<summary>
        /// Compound:OraAlterRollbackSegmentGrant
        ///</summary>
        public partial class OraAlterRollbackSegmentGrantMatcher : BaseTypeMatcher {
			/// <summary>
			/// Parameterless, because this matcher takes no option matchers.
			/// </summary>
			public OraAlterRollbackSegmentGrantMatcher()
			{}
		}
    }
}
