/*
 * Records, in the enclosing procedural scope's bulk-collect target set, each collection type whose
 * element is a user-defined type, keyed by the collection type name and paired with the element
 * type name. The set is created if it is missing and then stored back. Aggregate-target processing
 * looks these entries up to override element type names.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraBulkCollectCollectionTypePreProcess : BaseSearchAstDelegate<OraPlCollectionTypeDefinition, OraPreprocessContext>
{
    protected override void Visit(OraPlCollectionTypeDefinition node, OraPreprocessContext ctx)
    {
        // Element types that are not user-defined types are skipped.
        if (node.DefinitionValue.DefinitionDatatype is not SqlDataTypeAttribute { DataType: SqlUserDefinedType rowType })
        {
            return;
        }

        // Outside a procedural scope nothing is recorded.
        ICompound? scope = OraBulkCollectLoopUtils.GetProceduralScope(ctx);
        if (scope == null)
        {
            return;
        }

        IBulkCollectIntoTargets targets = OraDecorations.GetBulkCollectIntoTargets(scope, ctx.ItemInstance)
            ?? new BulkCollectIntoTargets();
        targets.AddCollectionElementType(node.TypeName.GetName(NameFormat.WithoutDelimiters), rowType.TypeName.GetName(NameFormat.WithoutDelimiters));
        OraDecorations.SetBulkCollectIntoTargets(scope, ctx.ItemInstance, targets);
    }
}
