/*
 * Adds the OptionMatcher field NotPropMatcher to the partial OraSubstitutableAtAllLevelsMatcher
 * class. It holds the matcher for an optional value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraSubstitutableAtAllLevelsMatcher : BaseTypeMatcher
        {
            OptionMatcher NotPropMatcher;
        }
    }
}
