/*
 * Matches PgPrepareStatement nodes property by property in a fixed order: StatementName, From,
 * StatementVariable, DataTypes, Aas, then Statement. StatementName and Statement are required and
 * go straight to their IMatcher. The four middle properties are optional and pass only when the
 * node's presence of the value agrees with the OptionMatcher's Specified flag. Each success is
 * folded into the running result with Combine, and the first failure is returned at once.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using static Miberia.Pg.Sql.Ast.AMG.MatcherProcessor;

    public abstract partial class MatcherProcessor
    {
        public partial class PgPrepareStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required properties use plain IMatcher fields. Optional ones use OptionMatcher,
            /// whose inner Matcher is consulted only when the value is present and Specified is
            /// true.
            /// </summary>
            private IMatcher StatementNamePropMatcher;

            /// <summary>
            /// From and Aas hold atomic values and are matched with MatchAtom. StatementVariable
            /// and DataTypes are matched with MatchCompound.
            /// </summary>
            private OptionMatcher FromPropMatcher;

            private OptionMatcher StatementVariablePropMatcher;

            private OptionMatcher DataTypesPropMatcher;

            private OptionMatcher AasPropMatcher;

            private IMatcher StatementPropMatcher;

            /// <summary>
            /// The arguments follow the order in which Match checks the properties.
            /// </summary>
            public PgPrepareStatementMatcher(IMatcher StatementNamePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher StatementVariablePropMatcher, OptionMatcher DataTypesPropMatcher, OptionMatcher AasPropMatcher, IMatcher StatementPropMatcher)
            {
                this.StatementNamePropMatcher = StatementNamePropMatcher;
                this.FromPropMatcher = FromPropMatcher;
                this.StatementVariablePropMatcher = StatementVariablePropMatcher;
                this.DataTypesPropMatcher = DataTypesPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.StatementPropMatcher = StatementPropMatcher;
            }

            /// <summary>
            /// Builds the result from a fresh success combined with each property result in turn. A
            /// compound that is not a PgPrepareStatement fails without any property being checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgPrepareStatement derivedCompound)
                {
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult tempMatch;
                    tempMatch = this.StatementNamePropMatcher.MatchCompound(derivedCompound.StatementName);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    // Example: a node with From set but FromPropMatcher not specified takes the
                    // else branch and fails, even though StatementName already matched. From
                    // absent and not specified succeeds without calling any matcher.
                    if (derivedCompound.From.HasValue && this.FromPropMatcher.Specified)
                    {
                        tempMatch = this.FromPropMatcher.Matcher.MatchAtom(derivedCompound.From.Value);
                    }
                    else if (!derivedCompound.From.HasValue && !this.FromPropMatcher.Specified)
                    {
                        tempMatch = new MatchResult(true);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                    
                    // Returning here means StatementVariable, DataTypes, Aas and Statement are not
                    // examined.
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    if (derivedCompound.StatementVariable.HasValue && this.StatementVariablePropMatcher.Specified)
                    {
                        tempMatch = this.StatementVariablePropMatcher.Matcher.MatchCompound(derivedCompound.StatementVariable.Value);
                    }
                    else if (!derivedCompound.StatementVariable.HasValue && !this.StatementVariablePropMatcher.Specified)
                    {
                        tempMatch = new MatchResult(true);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                    
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    if (derivedCompound.DataTypes.HasValue && this.DataTypesPropMatcher.Specified)
                    {
                        tempMatch = this.DataTypesPropMatcher.Matcher.MatchCompound(derivedCompound.DataTypes.Value);
                    }
                    else if (!derivedCompound.DataTypes.HasValue && !this.DataTypesPropMatcher.Specified)
                    {
                        tempMatch = new MatchResult(true);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                    
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    if (derivedCompound.Aas.HasValue && this.AasPropMatcher.Specified)
                    {
                        tempMatch = this.AasPropMatcher.Matcher.MatchAtom(derivedCompound.Aas.Value);
                    }
                    else if (!derivedCompound.Aas.HasValue && !this.AasPropMatcher.Specified)
                    {
                        tempMatch = new MatchResult(true);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                    
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    // Statement is checked last, so a mismatch in any earlier property fails
                    // without StatementPropMatcher ever being called.
                    tempMatch = this.StatementPropMatcher.MatchCompound(derivedCompound.Statement);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    // On success the result holds the combination of all six property results, in
                    // the order they were checked.
                    return ret;
                }
                return MatchResult.Fail;
            }
        }
    }
}
