/*
 * Handles a CREATE TYPE whose body already holds a predefined data type definition. It passes that
 * data type unchanged to TransformWithDataType, which rebuilds the statement. It is registered for
 * the same three dialect pipelines.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow.CreateType
{
    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SqlCreateTypePredefinedReplacer : SqlCreateTypeReplacer
    {
        protected override bool IsApplicable(SqlCreateType node, ToSnowContext context)
        {
            return (node.CreateTypeBody.Value as SqlCreateTypeBody)?.TypeDefinition.Value?.DefinitionBody is SqlCreateTypePredefinedDefinition;
        }

        protected override SqlCreateType NewNode(SqlCreateType node, ToSnowContext ctx)
        {
            // The ! operators depend on IsApplicable having confirmed this body shape.
            var predefinedDefinition = (node.CreateTypeBody.Value as SqlCreateTypeBody)!.TypeDefinition.Value!.DefinitionBody as SqlCreateTypePredefinedDefinition;

            return TransformWithDataType(node, predefinedDefinition!.Type, ctx);
        }
    }
}
