/*
 * Builds the node for DROP followed by a period specification, pairing a newly made DROP keyword
 * with the caller's specification.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterOptionsDropPeriodFor:AnsiSQL.AltDropConstraintItem:DROP PeriodSpecification;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterOptionsDropPeriodFor AlterOptionsDropPeriodFor(SqlPeriodSpecification periodSpecification, Comments comments = default)
        {
            // The period specification is a required parameter with no fallback and is passed
            // through unchanged. Only DROP receives the comments.
            return CreateAlterOptionsDropPeriodFor(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop,comments),
                 periodSpecification
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropPeriodFor CreateAlterOptionsDropPeriodFor(SqlKeyword drop, SqlPeriodSpecification periodSpecification)
        {
            return new TdAlterOptionsDropPeriodFor(drop,periodSpecification);
        }
    }
}
