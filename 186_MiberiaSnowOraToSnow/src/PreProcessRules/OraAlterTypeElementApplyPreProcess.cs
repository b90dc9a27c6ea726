/*
 * Applies an ALTER TYPE that only modifies a collection's element type to the collection's entry
 * in OraTypeEvolutionRegistry. It then decorates both the declaring CREATE TYPE node and the ALTER
 * node with the new element type. The statement must hold exactly that one action with a simple
 * data type. The type must be registered as a collection declared in the current item under the
 * same name. The registered element type must also be a simple data type whose GetTypeName equals
 * the new one, ignoring case. Anything else returns without changes.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using DeclaredNameUtils = Miberia.Snow.Common.NameManipulationUtils;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraAlterTypeElementApplyPreProcess : Miberia.Snow.Common.BaseSearchAstDelegate<SqlAlterTypeStatement, OraPreprocessContext>
{
    private readonly OraTypeEvolutionRegistry registry;

    [ImportingConstructor]
    public OraAlterTypeElementApplyPreProcess(OraTypeEvolutionRegistry registry)
    {
        this.registry = registry;
    }

    public override PriorityLevel SCPriority => unchecked((PriorityLevel)(-10));

    protected override void Visit(SqlAlterTypeStatement node, OraPreprocessContext ctx)
    {
        if (node.AlterTypeActions.Count != 1
            || node.AlterTypeActions[0] is not OraAlterTypeModifyElementType
            {
                ElementType: SqlSimpleDataType alteredElementType
            }
            || node.Name is not { } alteredName)
        {
            return;
        }

        var alteredTypeName = alteredName.GetName(NameFormat.OriginalNameAllCaps);
        if (string.IsNullOrEmpty(alteredTypeName)
            || registry.TryGetDeclaredKind(alteredTypeName) != OraDeclaredTypeKind.Collection)
        {
            return;
        }

        // The stored declaration node must be the current item instance, so an ALTER in a
        // different item than its CREATE TYPE is ignored.
        if (!registry.TryGetCollectionDeclaration(alteredTypeName, out var createType, out var declarationNode)
            || declarationNode != ctx.ItemInstance
            || !NamesMatch(createType.TypeName, alteredName)
            || registry.TryGetCollectionElement(alteredTypeName) is not SqlSimpleDataType declaredElementType
            || !string.Equals(declaredElementType.GetTypeName(), alteredElementType.GetTypeName(), StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // The registry is updated first, so later statements see the new element type.
        registry.UpdateCollectionElement(alteredTypeName, alteredElementType);
        createType.SetAlterTypeCollectionElementType(ctx.ItemInstance, alteredElementType);
        node.SetAlterTypeCollectionElementType(ctx.ItemInstance, alteredElementType);
    }

    /// <summary>
    /// Compares the name parts in order after RemoveDoubleQuotesWithCaseSensitivity, using ordinal
    /// comparison. Both names must have the same number of parts.
    /// </summary>
    private static bool NamesMatch(ISqlName declared, ISqlName altered)
        => declared.Names.Select(part => DeclaredNameUtils.RemoveDoubleQuotesWithCaseSensitivity(part))
            .SequenceEqual(
                altered.Names.Select(part => DeclaredNameUtils.RemoveDoubleQuotesWithCaseSensitivity(part)),
                System.StringComparer.Ordinal);
}
