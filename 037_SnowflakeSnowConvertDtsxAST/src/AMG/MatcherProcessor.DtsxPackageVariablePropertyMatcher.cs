/*
 * Matches a DtsxPackageVariableProperty node on Name, an optional DataType and TextContents, in
 * that order, returning either the first failing result or the combination of all three.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        
        public partial class DtsxPackageVariablePropertyMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Passes only when DataType presence on the node agrees with this matcher's Specified
            /// flag.
            /// </summary>
            private OptionMatcher DataTypePropMatcher;
            private IMatcher TextContentsPropMatcher;
        
            public DtsxPackageVariablePropertyMatcher (IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher, IMatcher TextContentsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.TextContentsPropMatcher = TextContentsPropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound)
            {
                DtsxPackageVariableProperty compoundElem = compound as DtsxPackageVariableProperty;
                if (compoundElem == null) return MatchResult.Fail;
        
                IMatchResult success = new MatchResult(true), currRes;
                currRes = this.NamePropMatcher.MatchCompound (compoundElem.Name);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                // Example: a property with no DataType against an unspecified DataType matcher is
                // a bare success, and checking moves on to TextContents. Give the property a
                // DataType value and the same pattern fails here.
                if (compoundElem.DataType.HasValue && this.DataTypePropMatcher.Specified)
                    currRes = this.DataTypePropMatcher.Matcher.MatchCompound (compoundElem.DataType.Value);
                else if (!compoundElem.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.TextContentsPropMatcher.MatchCompound (compoundElem.TextContents);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                return success;
            }
        }
    }
}
