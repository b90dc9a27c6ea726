/*
 * Holds the four property matchers a TSqlOnlineIndexOption pattern uses: an IMatcher for OnOff and
 * OptionMatchers for Lpar, WaitAtLowPriority and Rpar, each set by the constructor.
 */
#pragma warning disable
using System.Collections.Immutable;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Sql.Ast.AMG;




namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    public partial class TSqlOnlineIndexOptionMatcher: BaseTypeMatcher
    {

        IMatcher OnOffPropMatcher;

        /// <summary>
        /// Like the other two OptionMatchers, this one has a Specified flag and a Matcher, as
        /// Minutes does in TSqlMaxDurationOptionMatcher, so a pattern can state whether this part
        /// is present as well as what it must match.
        /// </summary>
        OptionMatcher LparPropMatcher;

        OptionMatcher WaitAtLowPriorityPropMatcher;

        OptionMatcher RparPropMatcher;

        // Constructors

        public TSqlOnlineIndexOptionMatcher(
            IMatcher OnOffPropMatcher, 
            OptionMatcher LparPropMatcher, 
            OptionMatcher WaitAtLowPriorityPropMatcher, 
            OptionMatcher RparPropMatcher

        )
        {

            this.OnOffPropMatcher = OnOffPropMatcher;



            this.LparPropMatcher = LparPropMatcher;



            this.WaitAtLowPriorityPropMatcher = WaitAtLowPriorityPropMatcher;



            this.RparPropMatcher = RparPropMatcher;

        }

    }

    }
}
