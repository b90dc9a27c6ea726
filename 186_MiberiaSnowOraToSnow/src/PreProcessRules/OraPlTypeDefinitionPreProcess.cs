/*
 * Registers each PL/SQL type definition's name on every node in the current parent chain, in both
 * its exact and its uppercase form. This lets a lookup on any enclosing node find the name in
 * either spelling.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlTypeDefinitionPreProcess : BaseSearchAstDelegate<OraPlTypeDefinition, OraPreprocessContext>
    {
        protected override void EnterNodeLogic(OraPlTypeDefinition node, OraPreprocessContext ctx)
        {
            // Include both identifier styles because some Oracle references preserve case-sensitive
            // identifiers, while legacy lookups normalize PL/SQL names to uppercase.
            var typeName = node.TypeName.GetName(NameFormat.Exact);
            var normalizedTypeName = node.TypeName.GetName(NameFormat.Upper);

            // Adding the name to all parents, not only the nearest scope, makes it visible from
            // every enclosing level. It is added twice per parent, once for each form.
            foreach (var parent in ctx.GetParents())
            {
                OraDecorations.AddDeclaredPlTypeName(parent, ctx.ItemInstance, typeName);
                OraDecorations.AddDeclaredPlTypeName(parent, ctx.ItemInstance, normalizedTypeName);
            }

            base.EnterNodeLogic(node, ctx);
        }
    }
}
