/*
 * Rewrites a CREATE TYPE whose body lists column definitions into one based on an object data type
 * with one parameter per column, then hands it to the shared TransformWithDataType. The Export
 * attributes register it for the three dialect pipelines. IsApplicable checks the body's shape so
 * that NewNode can cast without checks.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.AnsiToSnow.CreateType
{
    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SqlCreateTypeElementListReplacer : SqlCreateTypeReplacer
    {
        protected override bool IsApplicable(SqlCreateType node, ToSnowContext context)
        {
            // The null-conditional chain yields false when any part of the body is missing or is
            // not an element list.
            return ((node.CreateTypeBody.Value as SqlCreateTypeBody)?.TypeDefinition.Value?.DefinitionBody as SqlCreateTypeElementList) is SqlCreateTypeElementList list
                && HasValidColumnDefinitions(list);
        }

        protected override SqlCreateType NewNode(SqlCreateType node, ToSnowContext ctx)
        {
            // These casts and ! operators rely on IsApplicable having accepted the node and would
            // throw on any other shape.
            var columnDefinitions = ((SqlCreateTypeElementList)(node.CreateTypeBody.Value as SqlCreateTypeBody)!.TypeDefinition.Value!
                .DefinitionBody).Elements.Select(e => (SqlColumnDefinition)e.TypeElement.Value1);

            // Columns map in order to name/type parameters, so (a INT, b VARCHAR) becomes
            // parameters a INT and b VARCHAR.
            var parameterDeclarations = columnDefinitions.Select(col
                => Sql.ParameterDeclarationValue(col.ColumnType.Value, null, col.ColumnName)).ToList<SqlParameterDeclaration>();

            var parameterList = Sql.ParameterList(true, 
                parameterDeclarations,
                true);

            var objectType = Sf.ObjectType(null).Copy(parameterList, null);

            return TransformWithDataType(node, objectType, ctx);
        }

        private static bool HasValidColumnDefinitions(SqlCreateTypeElementList elementList)
        {
            // All returns true on an empty list, so a type with no elements is accepted and
            // produces an object type with no parameters.
            return elementList.Elements.All(e => e.TypeElement.HasValue1
                && e.TypeElement.Value1 is SqlColumnDefinition col
                && col.ColumnType.HasValue);
        }
    }
}
