/*
 * Takes one matcher for the Type property of TdsTptStandardOperatorTypes nodes and keeps it in a
 * private field, set once by the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG 
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        public partial class TdsTptStandardOperatorTypesMatcher : BaseTypeMatcher
        {
            IMatcher TypePropMatcher;

            public TdsTptStandardOperatorTypesMatcher
            (
                IMatcher TypePropMatcher
            )
            {
                this.TypePropMatcher = TypePropMatcher;
            }
        }
	}
}
