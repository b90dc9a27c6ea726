using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    //  Redshift implicitly casts NULL to VARCHAR(65535) for CRC32 arguments.
    //  Snowflake lacks conversion rules for untyped NULL (it is not inferred as VARCHAR), so the UDF and function lookup fail.
    //  We cast NULL to VARCHAR only for untyped NULL and assume VARCHAR when the type cannot be inferred.
    //  This restores Redshift's implicit-cast semantics for this UDF.
    public static class RSCrc32Udf
    {
        public const string Name = "CRC32_UDF";

        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private const string HelperFile = "CRC32_UDF.sql";

        /// <summary>
        /// The single argument is cast first, so the helper is deployed and invoked with a typed
        /// NULL.
        /// </summary>
        public static SqlFunctionExpr Invoke(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            SqlArgumentList argumentList = EnsureVarcharNullArgument(node.ArgumentList);

            return ctx
                .UdfManager
                .GetDeploymentLocalUdfInvocation(
                    node,
                    Name,
                    argumentList,
                    ctx,
                    HelperFile,
                    SourceLanguage.RedShift
                );
        }

        /// <summary>
        /// Returns the input list unchanged unless it is exactly one plain argument holding an
        /// uncast NULL.
        /// </summary>
        public static SqlArgumentList EnsureVarcharNullArgument(SqlArgumentList argumentList)
        {
            if (argumentList.Arguments.Count != 1 || 
                argumentList.Arguments.First is not SqlArgument arg)
                return argumentList;

            // Any explicit cast already gives the argument a type, so it is kept even if it wraps
            // NULL.
            if (arg.Expr is SqlExplicitCast)
                return argumentList;

            if (!ExpressionUtils.IsNullExpression(arg.Expr))
                return argumentList;

            //  NULL is now explicitly cast to VARCHAR.
            var cast = Sql.ExplicitCast(
                arg.Expr,
                Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)
                )
            );
            // Builds a new list instead of changing the one passed in.
            return Sql.ArgumentList(new List<SqlArgumentBase>()
            {
                Sql.Argument(cast)
            });
        }
    }
}
