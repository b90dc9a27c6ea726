/*
 * Records facts about each procedure parameter in the preprocess context. A TVP's name maps to its
 * user-defined table type name, or to an empty string when its type is not user-defined. Every
 * named parameter is registered as a declared variable, together with the
 * PreservesEncryptedPlaintext result for its type. The rule runs at low priority and then visits
 * children.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlTableValuedParameterPreprocess :
    BaseSearchAstDelegate<TSqlProcedureParameter, TSqlPreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override void Visit(TSqlProcedureParameter node, TSqlPreProcessContext ctx)
    {
        if (node.IsTableValuedParameter())
        {
            var userDefinedType = string.Empty;
            if (node.DataType is SqlUserDefinedType tableTypeDefinition)
            {
                userDefinedType = tableTypeDefinition.TypeName.GetName(NameFormat.Original); 
            }
            // Keyed by the name's original spelling, so a repeated parameter name overwrites and
            // the last visit wins.
            ctx.TableValuedParameterDeclaredTypes[node.Name.Value.GetName(NameFormat.Original)] = userDefinedType;
        }

        // Applies to every named parameter, table-valued or not.
        if (node.Name.HasValue)
        {
            ctx.RegisterEncryptedPlaintextWidth(
                node.Name.Value,
                Miberia.Snow.TSqlToSnow.Utils.TSqlEncryptedPlaintextWidth.PreservesEncryptedPlaintext(node.DataType, keepsAnExplicitWidth: false));
            ctx.RegisterDeclaredVariable(node.Name.Value);
        }

        base.Visit(node, ctx);
    }
}
