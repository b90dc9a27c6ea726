/*
 * Shared base for the create-type replacers, run at medium priority. TransformWithDataType wraps a
 * data type in a predefined type definition and copies the node with a new type start and that
 * body.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.CreateType
{
    public abstract class SqlCreateTypeReplacer : SingleReplaceAstDelegate<SqlCreateType, SqlCreateType, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected SqlCreateType TransformWithDataType(SqlCreateType node, SqlDataType dataType, ToSnowContext ctx)
        {
            var typeBody = Sql.CreateTypeBody(
            null,
            Sql.CreateTypeDefinition(Sql.CreateTypePredefinedDefinition(dataType))
            );

            return node.Copy(
            Sql.CreateTypeStart(),
            null,
            typeBody,
            ctx
            );
        }
    }
}
