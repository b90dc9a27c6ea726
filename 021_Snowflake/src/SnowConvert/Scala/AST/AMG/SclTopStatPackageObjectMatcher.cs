/*
 * Matches an SclTopStatPackageObject node by running one compound sub-matcher on its PackageObject
 * child. The single-result Match and the enumerating MultiMatchCompound both reject other node
 * types first. GenerateMatchinePattern describes the same check as pattern text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class SclTopStatPackageObjectMatcher : BaseTypeMatcher
    {
        private IMatcher PackageObjectPropMatcher; 
        public SclTopStatPackageObjectMatcher(IMatcher PackageObjectPropMatcher)
        {
            this.PackageObjectPropMatcher = PackageObjectPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTopStatPackageObject)
            {
                SclTopStatPackageObject compoundT = (SclTopStatPackageObject)compound; 
                // Starts as a success with no bindings; Combine then merges the PackageObject
                // bindings into it.
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                propMatch = PackageObjectPropMatcher.MatchCompound(compoundT.PackageObject);
                // The failing child result is returned as it is, not replaced with
                // MatchResult.Fail.
                if (!propMatch.Success) {
                    return propMatch;
                }
                else {
                    match = match.Combine(propMatch);
                }
            }
            else
                match = MatchResult.Fail; 
            return match; 
        }
        /// <summary>
        /// Each binding set that PackageObjectPropMatcher extends from currBs is passed on
        /// unchanged, and a node of another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTopStatPackageObject)
            {
                SclTopStatPackageObject compoundT = (SclTopStatPackageObject)compound; 
                var enumMatch1 = PackageObjectPropMatcher.MultiMatchCompound(compoundT.PackageObject, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    yield return currBindings; 
                }
            }
        }
        /// <summary>
        /// For a sub-pattern P this writes "(SclTopStatPackageObject _: ((@`_.PackageObject`
        /// :P)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTopStatPackageObject _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.PackageObject` :");
            PackageObjectPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
