/*
 * Matches an SclVarDefIdsType node by checking its Ids child and then its Type child, each with
 * its own compound sub-matcher. Match stops at the first child that fails and otherwise combines
 * the bindings of both. MultiMatchCompound enumerates every pairing, starting the Type match from
 * each binding set found for Ids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class SclVarDefIdsTypeMatcher : BaseTypeMatcher
    {
        private IMatcher IdsPropMatcher; 
        private IMatcher TypePropMatcher; 
        public SclVarDefIdsTypeMatcher(IMatcher IdsPropMatcher, IMatcher TypePropMatcher)
        {
            this.IdsPropMatcher = IdsPropMatcher;
            this.TypePropMatcher = TypePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclVarDefIdsType)
            {
                SclVarDefIdsType compoundT = (SclVarDefIdsType)compound; 
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                // Ids is matched before Type, so a failure in Ids returns its result without
                // examining Type.
                propMatch = IdsPropMatcher.MatchCompound(compoundT.Ids);
                if (!propMatch.Success) {
                    return propMatch;
                }
                else {
                    match = match.Combine(propMatch);
                }
                // Type is checked only after Ids has succeeded, and its bindings are combined
                // after those of Ids.
                propMatch = TypePropMatcher.MatchCompound(compoundT.Type);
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
        /// A lazy iterator that yields nothing for a node of another type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclVarDefIdsType)
            {
                SclVarDefIdsType compoundT = (SclVarDefIdsType)compound; 
                // Nested loops: two Ids binding sets with one Type result each yield two sets,
                // each holding the bindings from both children.
                var enumMatch1 = IdsPropMatcher.MultiMatchCompound(compoundT.Ids, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    var enumMatch6 = TypePropMatcher.MultiMatchCompound(compoundT.Type, currBindings, ctxt); 
                    foreach (var bindings4CurrentCompound6 in enumMatch6) {
                        currBindings = bindings4CurrentCompound6; 
                        yield return currBindings; 
                    }
                }
            }
        }
    }
}
}
