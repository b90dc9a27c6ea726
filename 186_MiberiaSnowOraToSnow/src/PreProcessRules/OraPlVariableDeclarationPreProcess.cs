/*
 * Registers every declared variable name, in exact and uppercase form, on each ancestor node. It
 * uses the same declared-type-name decoration that OraPlTypeDefinitionPreProcess uses for type
 * names.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlVariableDeclarationPreProcess : BaseSearchAstDelegate<OraPlVariableDeclaration, OraPreprocessContext>
    {
        protected override void EnterNodeLogic(OraPlVariableDeclaration node, OraPreprocessContext ctx)
        {
            // Include both identifier styles.
            var names = node.VariablesNames?.Names;
            // A declaration with no name list skips registration but still reaches the base logic.
            if (names is null)
            {
                base.EnterNodeLogic(node, ctx);
                return;
            }

            foreach (var name in names)
            {
                var exactName = name.GetName(NameFormat.Exact);
                var normalizedName = name.GetName(NameFormat.Upper);

                // Each name is added across the whole parent chain, so a declaration with two
                // names makes four add calls per ancestor.
                foreach (var parent in ctx.GetParents())
                {
                    OraDecorations.AddDeclaredPlTypeName(parent, ctx.ItemInstance, exactName);
                    OraDecorations.AddDeclaredPlTypeName(parent, ctx.ItemInstance, normalizedName);
                }
            }

            base.EnterNodeLogic(node, ctx);
        }
    }
}
