using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterOptionsDrop : TdAlterOptionsDrop:
    //    /// <remarks>
    //    /// : ALTER?
    //    /// FOREIGN? CONSTRAINT? Name?
    //    /// CHECK? : AnsiSQL.AltDropConstraintItem
    //    /// </remarks>
    //    SqlAltDropConstraintItem TdAlterOptionsDropForeign Drop(Drop{?}, Constraint{?}, Name{?}, FOREIGN ReferentialConstraintDefinition=>foreignNode);
    //SqlReferentialConstraintDefinition     : [SqlAltDropConstraintItem] TdAlterOptionsDropForeign ReferentialConstraintDefinition(node=>TdAlterOptionsDropForeign.foreignNode);
    public partial class TdEmit : Emit
    {
        /// <summary>
        /// Internal builder used when all parts already exist; constraint and name may be empty
        /// Options, but foreignNode is passed through as given with no null substitution.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropForeign CreateAlterOptionsDropForeign(SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlReferentialConstraintDefinition foreignNode)
        {
            // Arguments are forwarded in grammar order: DROP, CONSTRAINT, name, then the
            // referential definition.
            return new TdAlterOptionsDropForeign(drop,constraint,name,foreignNode);
        }
    }
}
