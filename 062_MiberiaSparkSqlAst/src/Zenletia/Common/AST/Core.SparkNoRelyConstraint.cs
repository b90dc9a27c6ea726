/*
 * Exposes the SparkNoRelyConstraint factory through the shared Core class, returning the same
 * cached instance as the node's own Factory property.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Spark.Sql.Ast;


namespace Zenletia.Common.AST
{
    public static partial class Core
    {
        public static Factory<SparkNoRelyConstraint, SparkNoRelyConstraint.Builder> SparkNoRelyConstraint
        {
            get
            {
                return Miberia.Spark.Sql.Ast.SparkNoRelyConstraint.Factory;
            }
        }
    }
    
}
