/*
 * Stores the choice matcher for a Db2DimensionsClauseElement's ElementValue property, which is
 * supplied once through the constructor.
 */
namespace Miberia.DB2.Sql.Ast.AMG;

using Zenletia.Common.Tools.Matching;

#nullable enable

public abstract partial class MatcherProcessor
{
    public partial class Db2DimensionsClauseElementMatcher 
        : BaseTypeMatcher
    {
        private ChoiceMatcher ElementValuePropMatcher;
        
        public Db2DimensionsClauseElementMatcher(ChoiceMatcher ElementValuePropMatcher)
        {
            this.ElementValuePropMatcher = ElementValuePropMatcher;
        }
    }
}
