using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public partial class OraPlProcedureDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher HeadingPropMatcher;
            private ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher;
            private OptionMatcher RoutineBodyPropMatcher;

            public OraPlProcedureDefinitionMatcher(IMatcher HeadingPropMatcher, ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher, OptionMatcher RoutineBodyPropMatcher)
            {
                this.HeadingPropMatcher = HeadingPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
            }
        }
    }
}
