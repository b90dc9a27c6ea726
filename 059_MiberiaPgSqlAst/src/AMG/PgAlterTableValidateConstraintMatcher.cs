/*
 * Gives PgAlterTableValidateConstraintMatcher its one sub-matcher, for ConstraintName, and a
 * constructor that stores the matcher as given, without checks.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class PgAlterTableValidateConstraintMatcher : BaseTypeMatcher
        {
            private IMatcher ConstraintNamePropMatcher;

            public PgAlterTableValidateConstraintMatcher(IMatcher ConstraintNamePropMatcher)
            {
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
            }
        }
    }
}
