/*
 * Rewrites a DB2 CREATE TYPE whose predefined definition is an array data type into a Snowflake
 * array type, and is exported under "Db2->Snow". IsApplicable matches that shape, and NewNode then
 * walks the same path again, so NewNode relies on that check having passed first.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.CreateType;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.DB2.Sql.Ast;

namespace Miberia.Snow.Db2ToSnow.CreateType
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CreateTypeArrayReplacer : SqlCreateTypeReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.HigherThanNormal;
        protected override bool IsApplicable(SqlCreateType node,
            ToSnowContext context)
        {
            if (node.CreateTypeBody.Value is SqlCreateTypeBody body &&
                body.TypeDefinition.Value is SqlCreateTypeDefinition definition &&
                definition.DefinitionBody is SqlCreateTypePredefinedDefinition predefinedDefinition &&
                predefinedDefinition.Type is Db2ArrayDataType)
            {
                return true;
            }

            return false;
        }

        protected override SqlCreateType NewNode(SqlCreateType node, ToSnowContext ctx)
        {
            // Walks the same chain IsApplicable checked; the null-forgiving cast only holds for
            // nodes that passed it.
            var dataType = (Db2ArrayDataType)(((node.CreateTypeBody.Value as SqlCreateTypeBody)?.TypeDefinition.Value?.DefinitionBody as SqlCreateTypePredefinedDefinition)?.Type)!;
            var sfType = Sf.ArrayType(lpar: true, innerType: dataType.DataType, rpar: true);
            var result = TransformWithDataType(node, sfType, ctx);
            // Only a literal length such as 10 adds a decoration, which carries its text "10"; any
            // other length expression adds none.
            if (dataType.Expr.HasValue && dataType.Expr.Value is SqlLiteralExpr arrayLenExpr)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.Db2CreateType2, default, arrayLenExpr.Literal.Text);
            }
            return result;
        }
    }
}
