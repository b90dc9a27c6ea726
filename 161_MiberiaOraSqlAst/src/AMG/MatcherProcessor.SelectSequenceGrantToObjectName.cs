/*
 * Provides nested matcher classes that test whether an ICompound syntax-tree node has one specific
 * node type and, for some types, whether a property of that node also satisfies a child matcher
 * passed to the constructor. Each matcher has two forms. Match returns a single result.
 * MultiMatchCompound lazily yields zero or more results, threading the caller's current match
 * state through any child matcher. A property held in an OptionMatcher matches only when the
 * node's value and the matcher's Specified flag agree on presence, while IMatcher properties are
 * passed straight to the child. GenerateMatchinePattern writes each matcher as a parenthesised
 * text pattern, with the child's own pattern nested under the property path.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
                /// <summary>
        /// Matches a node of type <see cref="OraSelectMiningModelGrant"/>
        /// </summary>
        public partial class OraSelectMiningModelGrantMatcher : BaseTypeMatcher 
        { 
       

            /// <summary>
            /// Succeeds on the node type alone. It yields the caller's incoming state once when the
            /// node is an OraSelectMiningModelGrant and yields nothing otherwise, so later matching
            /// sees the state unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                // The incoming state is passed through untouched because no property of this node
                // is examined or bound.
                var sourceMatch = currBs;
                

                if (compound is OraSelectMiningModelGrant casted)
                {

                    yield return sourceMatch;


                }
                // Reached for both matching and non-matching nodes; it only ends the sequence
                // after the optional single yield above.
                yield break;
            }

        /// <summary>
        /// Writes "(OraSelectMiningModelGrant _)". The underscore is the same name that property
        /// paths such as `_.Any` use in the matchers that constrain properties; here no property
        /// constraint follows it.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraSelectMiningModelGrant _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraSelectSequenceGrant"/>
        /// </summary>
        public class OraSelectSequenceGrantMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// Takes no child matchers because only the node's runtime type is tested.
            /// </summary>
            public OraSelectSequenceGrantMatcher()
            {
            }


            /// <summary>
            /// Returns a new successful result when the type test passes. The is-test also accepts
            /// any type derived from OraSelectSequenceGrant, and a null compound fails it and falls
            /// through to Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraSelectSequenceGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Yields exactly one result, the unchanged incoming state, for a matching node and an
            /// empty sequence otherwise. In this multi-result form, an empty sequence is how a
            /// non-match is expressed.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraSelectSequenceGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Emits the bare type pattern "(OraSelectSequenceGrant _)" with no property section,
        /// matching the type-only checks in Match and MultiMatchCompound.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraSelectSequenceGrant _");
builder.Append(")");

        }





        }




        /// <summary>
        /// Matches a node of type <see cref="OraSetContainerGrant"/>
        /// </summary>
        public class OraSetContainerGrantMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// Parameterless, like the other type-only matchers; nothing is stored per instance.
            /// </summary>
            public OraSetContainerGrantMatcher()
            {
            }


            /// <summary>
            /// Succeeds for an OraSetContainerGrant node, or a type derived from it, and returns
            /// the shared Fail result for any other node.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraSetContainerGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Same single-yield rule as Match. A match passes currBs on once, and a mismatch
            /// yields no alternatives at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraSetContainerGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Pattern text is "(OraSetContainerGrant _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraSetContainerGrant _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraTranslateSqlGrant"/>
        /// </summary>
        public class OraTranslateSqlGrantMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// Optional-property constraint for Any. Specified states whether the pattern expects
            /// Any to have a value, and Matcher is consulted only when it does.
            /// </summary>
            private OptionMatcher AnyPropMatcher;
            public OraTranslateSqlGrantMatcher(OptionMatcher AnyPropMatcher)
            {
                this.AnyPropMatcher = AnyPropMatcher;
            }


            /// <summary>
            /// Combines the type test with a presence check on the nullable Any property. The node
            /// matches only if the type fits and Any either agrees with the constraint or is absent
            /// on both sides.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraTranslateSqlGrant casted)
                {

                    IMatchResult AnyPropMatch;
// When both sides have a value, the unwrapped Any is handed to MatchAtom, so this property is
// treated as an atom rather than as a nested compound.
if ( casted.Any.HasValue && AnyPropMatcher.Specified)
{
    AnyPropMatch = AnyPropMatcher.Matcher.MatchAtom( casted.Any.Value);
}
else if ( !casted.Any.HasValue && !AnyPropMatcher.Specified)
{
    // Both absent counts as success with nothing from the child to merge.
    AnyPropMatch = new MatchResult(true);
}
else 
{
    // Presence disagrees, for example a node with Any set tested against a matcher whose Specified
    // is false. The method fails at once without consulting the child matcher.
    return MatchResult.Fail;
}
// A failed child result is returned as it stands, so the caller receives the child's own failure
// rather than the generic Fail.
if (AnyPropMatch.Success == false)
{
    return AnyPropMatch;
}
// Starts from a plain success and merges the child result into it with Combine, so that whatever
// the child matcher recorded travels with the outer result.
IMatchResult summaryMatch = new MatchResult(true);

                     summaryMatch = summaryMatch.Combine(AnyPropMatch);


                    return summaryMatch;

                }
                
                 // Non-OraTranslateSqlGrant nodes, and null, end up here.
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Multi-result counterpart of Match. It applies the same presence rule but forwards
            /// every alternative the Any matcher yields, each one starting from the caller's state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                // When the type test fails, the iterator simply runs off the end and produces an
                // empty sequence.
                if (compound is OraTranslateSqlGrant casted)
                {

IEnumerable<IMatchResult> AnyPropMatch_IEnumerable;
if ( casted.Any.HasValue && AnyPropMatcher.Specified)
{
    // The child receives the caller's state and context and may yield several alternatives for the
    // same atom.
    AnyPropMatch_IEnumerable = AnyPropMatcher.Matcher.MultiMatchAtom( casted.Any.Value, sourceMatch, ctxt);
}
else if ( !casted.Any.HasValue && !AnyPropMatcher.Specified)
{
    // Absent on both sides passes the incoming state through as the only alternative.
    AnyPropMatch_IEnumerable = MatchResult.SingleElementSequence(sourceMatch);
}
else 
{
    // Presence mismatch yields no alternatives, which is the failure case for this form.
    yield break;
}

                        // Alternatives are produced lazily. The child is asked for the next one
                        // only when the consumer keeps enumerating.
                        foreach (var summaryMatch in AnyPropMatch_IEnumerable)
                    {
                         // sourceMatch follows the latest yielded result. The child sequence was
                         // already created with the original state, so this assignment does not
                         // change what the child receives.
                         sourceMatch = summaryMatch;
                         yield return sourceMatch;

                    }


                    

                }

            }


        /// <summary>
        /// Nests the child's pattern under the Any path. With a child that writes X, the output is
        /// "(OraTranslateSqlGrant _: ((@`_.Any` :X)))", and the three closing parentheses balance
        /// the three opened before it.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraTranslateSqlGrant _");
builder.Append(": (");builder.Append("(");
builder.Append("@`_.Any` :");
AnyPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");builder.Append(")");builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraUnderAnyTypeGrant"/>
        /// </summary>
        public class OraUnderAnyTypeGrantMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// No per-instance state; the check is purely on type.
            /// </summary>
            public OraUnderAnyTypeGrantMatcher()
            {
            }


            /// <summary>
            /// Accepts OraUnderAnyTypeGrant or a derived type. Anything else, including null, gets
            /// Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUnderAnyTypeGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// A matching node yields currBs once; any other node yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUnderAnyTypeGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraUnderAnyTypeGrant _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUnderAnyTypeGrant _");
builder.Append(")");

        }





        }




        /// <summary>
        /// Matches a node of type <see cref="OraUnderAnyViewGrant"/>
        /// </summary>
        public class OraUnderAnyViewGrantMatcher : BaseTypeMatcher 
        { 
       
            public OraUnderAnyViewGrantMatcher()
            {
            }


            /// <summary>
            /// Type-only test against OraUnderAnyViewGrant, returning a new success or the shared
            /// Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUnderAnyViewGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// A match is one unchanged alternative and a mismatch is none, consistent with Match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUnderAnyViewGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraUnderAnyViewGrant _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUnderAnyViewGrant _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraUnlimitedTablespaceGrant"/>
        /// </summary>
        public class OraUnlimitedTablespaceGrantMatcher : BaseTypeMatcher 
        { 
       
            public OraUnlimitedTablespaceGrantMatcher()
            {
            }


            /// <summary>
            /// Succeeds exactly when the is-test against OraUnlimitedTablespaceGrant succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUnlimitedTablespaceGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Passes the caller's state through once for an OraUnlimitedTablespaceGrant node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUnlimitedTablespaceGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraUnlimitedTablespaceGrant _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUnlimitedTablespaceGrant _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraUpdateAnyTableGrant"/>
        /// </summary>
        public class OraUpdateAnyTableGrantMatcher : BaseTypeMatcher 
        { 
       
            public OraUpdateAnyTableGrantMatcher()
            {
            }


            /// <summary>
            /// Type-only check for OraUpdateAnyTableGrant; a null compound fails the is-test.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUpdateAnyTableGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Yields the unchanged incoming state once, or nothing for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUpdateAnyTableGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraUpdateAnyTableGrant _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUpdateAnyTableGrant _");
builder.Append(")");

        }





        }




        /// <summary>
        /// Matches a node of type <see cref="OraUpdateCubeBuildProcessGrant"/>
        /// </summary>
        public class OraUpdateCubeBuildProcessGrantMatcher : BaseTypeMatcher 
        { 
       
            public OraUpdateCubeBuildProcessGrantMatcher()
            {
            }


            /// <summary>
            /// Accepts OraUpdateCubeBuildProcessGrant nodes and returns Fail for everything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUpdateCubeBuildProcessGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Single pass-through alternative on a type match, none otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUpdateCubeBuildProcessGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraUpdateCubeBuildProcessGrant _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUpdateCubeBuildProcessGrant _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraUpdateCubeGrant"/>
        /// </summary>
        public class OraUpdateCubeGrantMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// Optional constraint on the nullable Dimension property, with the same Specified and
            /// Matcher roles as the Any constraint on the translate-SQL grant matcher.
            /// </summary>
            private OptionMatcher DimensionPropMatcher;
            public OraUpdateCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
            {
                this.DimensionPropMatcher = DimensionPropMatcher;
            }


            /// <summary>
            /// Matches when the node is an OraUpdateCubeGrant and the presence of Dimension agrees
            /// with DimensionPropMatcher.Specified. If both are present, the Dimension value must
            /// also pass the child's MatchAtom.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUpdateCubeGrant casted)
                {

                    IMatchResult DimensionPropMatch;
if ( casted.Dimension.HasValue && DimensionPropMatcher.Specified)
{
    DimensionPropMatch = DimensionPropMatcher.Matcher.MatchAtom( casted.Dimension.Value);
}
else if ( !casted.Dimension.HasValue && !DimensionPropMatcher.Specified)
{
    DimensionPropMatch = new MatchResult(true);
}
else 
{
    // A Dimension value without a specified constraint, or a specified constraint without a value,
    // fails before any child call.
    return MatchResult.Fail;
}
// Returning the child's failed result keeps its details instead of replacing them with Fail.
if (DimensionPropMatch.Success == false)
{
    return DimensionPropMatch;
}
// On success, the child's result is merged into a fresh success through Combine.
IMatchResult summaryMatch = new MatchResult(true);

                     summaryMatch = summaryMatch.Combine(DimensionPropMatch);


                    return summaryMatch;

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Forwards every alternative produced for Dimension. The outcomes are zero
            /// alternatives on a presence mismatch, the incoming state alone when both sides are
            /// absent, or whatever the child yields when both are present.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUpdateCubeGrant casted)
                {

IEnumerable<IMatchResult> DimensionPropMatch_IEnumerable;
if ( casted.Dimension.HasValue && DimensionPropMatcher.Specified)
{
    // The caller's state and context go to the child so that its alternatives build on what has
    // already been matched.
    DimensionPropMatch_IEnumerable = DimensionPropMatcher.Matcher.MultiMatchAtom( casted.Dimension.Value, sourceMatch, ctxt);
}
else if ( !casted.Dimension.HasValue && !DimensionPropMatcher.Specified)
{
    // Both absent means one alternative equal to the incoming state.
    DimensionPropMatch_IEnumerable = MatchResult.SingleElementSequence(sourceMatch);
}
else 
{
    yield break;
}

                        // Each child alternative is re-yielded as it arrives; nothing is buffered.
                        foreach (var summaryMatch in DimensionPropMatch_IEnumerable)
                    {
                         sourceMatch = summaryMatch;
                         yield return sourceMatch;

                    }


                    

                }

            }


        /// <summary>
        /// With a child pattern D, the output is "(OraUpdateCubeGrant _: ((@`_.Dimension` :D)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUpdateCubeGrant _");
builder.Append(": (");builder.Append("(");
builder.Append("@`_.Dimension` :");
DimensionPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");builder.Append(")");builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraUseAnyJobResourceGrant"/>
        /// </summary>
        public class OraUseAnyJobResourceGrantMatcher : BaseTypeMatcher 
        { 
       
            public OraUseAnyJobResourceGrantMatcher()
            {
            }


            /// <summary>
            /// Type-only check against OraUseAnyJobResourceGrant.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUseAnyJobResourceGrant casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// One unchanged alternative on a type match, none otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUseAnyJobResourceGrant casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraUseAnyJobResourceGrant _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUseAnyJobResourceGrant _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraUseSqlTranslationProfileGrant"/>
        /// </summary>
        public class OraUseSqlTranslationProfileGrantMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// Required constraint on TranslationProfile. Unlike the OptionMatcher properties,
            /// there is no Specified flag and no presence comparison.
            /// </summary>
            private IMatcher TranslationProfilePropMatcher;
            public OraUseSqlTranslationProfileGrantMatcher(IMatcher TranslationProfilePropMatcher)
            {
                this.TranslationProfilePropMatcher = TranslationProfilePropMatcher;
            }


            /// <summary>
            /// After the type test, the TranslationProfile property is handed directly to the
            /// child's MatchCompound, so it is matched as a nested compound node rather than as an
            /// atom.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraUseSqlTranslationProfileGrant casted)
                {

                    var TranslationProfilePropMatch = TranslationProfilePropMatcher.MatchCompound( casted.TranslationProfile);

                // A child failure is returned unchanged, so the outer match fails with the child's
                // result.
                if (TranslationProfilePropMatch.Success == false)
                {
                    return TranslationProfilePropMatch;
                }
                // A child success is folded into a new success with Combine and returned.
                IMatchResult summaryMatch = new MatchResult(true);

                     summaryMatch = summaryMatch.Combine(TranslationProfilePropMatch);


                    return summaryMatch;

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Yields each alternative that the child's MultiMatchCompound produces for
            /// TranslationProfile, starting from the caller's state. An empty child sequence or a
            /// wrong node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraUseSqlTranslationProfileGrant casted)
                {

                         foreach (var summaryMatch in TranslationProfilePropMatcher.MultiMatchCompound( casted.TranslationProfile, sourceMatch, ctxt))
                    {
                         // Keeps sourceMatch equal to the alternative just produced; the child's
                         // enumeration was already started with the original state.
                         sourceMatch = summaryMatch;
                         yield return sourceMatch;

                    }


                    

                }

            }


        /// <summary>
        /// Nests the child pattern under `_.TranslationProfile`. With a child pattern P, the text
        /// is "(OraUseSqlTranslationProfileGrant _: ((@`_.TranslationProfile` :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraUseSqlTranslationProfileGrant _");
builder.Append(": (");builder.Append("(");
builder.Append("@`_.TranslationProfile` :");
TranslationProfilePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");builder.Append(")");builder.Append(")");

        }





        }




        /// <summary>
        /// Matches a node of type <see cref="OraCascadeConstraintsOption"/>
        /// </summary>
        public class OraCascadeConstraintsOptionMatcher : BaseTypeMatcher 
        { 
       
            public OraCascadeConstraintsOptionMatcher()
            {
            }


            /// <summary>
            /// Succeeds for OraCascadeConstraintsOption nodes by type alone.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraCascadeConstraintsOption casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// The incoming state is passed on once for a match; no alternatives are produced
            /// otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraCascadeConstraintsOption casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraCascadeConstraintsOption _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraCascadeConstraintsOption _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraContainerOption"/>
        /// </summary>
        public class OraContainerOptionMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// Required constraint on AllCurrent, which is tested as an atom value rather than as a
            /// compound node.
            /// </summary>
            private IMatcher AllCurrentPropMatcher;
            public OraContainerOptionMatcher(IMatcher AllCurrentPropMatcher)
            {
                this.AllCurrentPropMatcher = AllCurrentPropMatcher;
            }


            /// <summary>
            /// Requires an OraContainerOption node whose AllCurrent value passes the child's
            /// MatchAtom. There is no presence check, so the value is always handed to the child
            /// once the type matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraContainerOption casted)
                {

                    var AllCurrentPropMatch = AllCurrentPropMatcher.MatchAtom( casted.AllCurrent);

                // On child failure, the child's own result is returned.
                if (AllCurrentPropMatch.Success == false)
                {
                    return AllCurrentPropMatch;
                }
                // On child success, the result is merged into a new success through Combine.
                IMatchResult summaryMatch = new MatchResult(true);

                     summaryMatch = summaryMatch.Combine(AllCurrentPropMatch);


                    return summaryMatch;

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Streams every alternative that the child's MultiMatchAtom yields for AllCurrent,
            /// beginning from the caller's state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraContainerOption casted)
                {

                         foreach (var summaryMatch in AllCurrentPropMatcher.MultiMatchAtom( casted.AllCurrent, sourceMatch, ctxt))
                    {
                         sourceMatch = summaryMatch;
                         yield return sourceMatch;

                    }


                    

                }

            }


        /// <summary>
        /// With a child pattern A, the output is "(OraContainerOption _: ((@`_.AllCurrent` :A)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraContainerOption _");
builder.Append(": (");builder.Append("(");
builder.Append("@`_.AllCurrent` :");
AllCurrentPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");builder.Append(")");builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraForceOption"/>
        /// </summary>
        public class OraForceOptionMatcher : BaseTypeMatcher 
        { 
       
            public OraForceOptionMatcher()
            {
            }


            /// <summary>
            /// Type-only check against OraForceOption.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraForceOption casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// One pass-through alternative on a match, an empty sequence otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraForceOption casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraForceOption _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraForceOption _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraJavaResourceObject"/>
        /// </summary>
        public class OraJavaResourceObjectMatcher : BaseTypeMatcher 
        { 
       
            public OraJavaResourceObjectMatcher()
            {
            }


            /// <summary>
            /// Succeeds for OraJavaResourceObject nodes; other nodes, and null, get Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraJavaResourceObject casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// Yields currBs once for a matching node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraJavaResourceObject casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraJavaResourceObject _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraJavaResourceObject _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraJavaSourceObject"/>
        /// </summary>
        public class OraJavaSourceObjectMatcher : BaseTypeMatcher 
        { 
       
            public OraJavaSourceObjectMatcher()
            {
            }


            /// <summary>
            /// Type-only check against OraJavaSourceObject.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                
                if (compound is OraJavaSourceObject casted)
                {

                    return new MatchResult(true);

                }
                
                 return MatchResult.Fail;
            }


            /// <summary>
            /// A match passes the state through once; a mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound
                                                         , IMatchResult currBs
                                                         , IMatchContext ctxt)
            {

                var sourceMatch = currBs;
                

                if (compound is OraJavaSourceObject casted)
                {

                    yield return sourceMatch;


                }
                yield break;
            }

        /// <summary>
        /// Produces "(OraJavaSourceObject _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
builder.Append("(");
builder.Append("OraJavaSourceObject _");
builder.Append(")");

        }





        }






                /// <summary>
        /// Matches a node of type <see cref="OraObjectName"/>
        /// </summary>
        public partial class OraObjectNameMatcher : BaseTypeMatcher 
        { 
       
            /// <summary>
            /// Child matcher applied to the node's Object property; it is stored here and used by
            /// the rest of this partial class.
            /// </summary>
            private IMatcher ObjectPropMatcher;
private IMatcher ObjectNamePropMatcher;
            /// <summary>
            /// Receives one required IMatcher per constrained property, Object and ObjectName, in
            /// that order, and stores each for use during matching.
            /// </summary>
            public OraObjectNameMatcher(IMatcher ObjectPropMatcher, IMatcher ObjectNamePropMatcher)
            {
                this.ObjectPropMatcher = ObjectPropMatcher;
this.ObjectNamePropMatcher = ObjectNamePropMatcher;
            }



        }







    
    }
}
