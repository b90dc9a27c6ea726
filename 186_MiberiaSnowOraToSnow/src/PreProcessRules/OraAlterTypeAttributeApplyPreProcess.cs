/*
 * Replays the ADD, DROP and MODIFY ATTRIBUTE actions of an ALTER TYPE against the attribute list
 * held for that type in the injected OraTypeEvolutionRegistry. The result is written back to the
 * registry and stored as a snapshot decoration on both the registered CREATE TYPE node and the
 * ALTER TYPE node. Unnamed or unregistered types are skipped. Adding or dropping a MAP or ORDER
 * method marks the type in the registry before the attributes are applied. If any action cannot be
 * applied exactly, the whole statement's attribute change is dropped, so a partial list is never
 * recorded.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraAlterTypeAttributeApplyPreProcess : Miberia.Snow.Common.BaseSearchAstDelegate<SqlAlterTypeStatement, OraPreprocessContext>
{
    /// <summary>
    /// Registry of per-type attribute lists and declarations, supplied through the importing
    /// constructor. Each ALTER TYPE reads the list that earlier statements left there through
    /// Update.
    /// </summary>
    private readonly OraTypeEvolutionRegistry registry;

    [ImportingConstructor]
    public OraAlterTypeAttributeApplyPreProcess(OraTypeEvolutionRegistry registry)
    {
        this.registry = registry;
    }

    public override PriorityLevel SCPriority => unchecked((PriorityLevel)(-10));

    protected override void Visit(SqlAlterTypeStatement node, OraPreprocessContext ctx)
    {
        // The all-caps original name is the key for every registry call in this method.
        var typeName = node.Name?.GetName(NameFormat.OriginalNameAllCaps);
        if (string.IsNullOrEmpty(typeName))
        {
            return;
        }

        var currentAttributes = registry.TryGet(typeName);
        if (currentAttributes == null)
        {
            return;
        }

        // This check covers all actions before any is applied, so the mark stays set even when
        // ApplyActions later rejects the statement.
        if (node.AlterTypeActions.Any(action =>
               action is OraAlterTypeAddMethod { MethodSpec: OraMapOrderFunctionSpec } or
                        OraAlterTypeDropMethod { MethodSpec: OraMapOrderFunctionSpec }))
        {
            registry.MarkMapOrOrderEvolutionUnsupported(typeName);
        }

        var updatedAttributes = ApplyActions(node, currentAttributes);
        if (updatedAttributes == null)
        {
            return;
        }

        registry.Update(typeName, updatedAttributes);

        // Without a recorded CREATE TYPE, the registry still holds the new list, but neither node
        // is decorated.
        var createType = registry.TryGetCreateType(typeName);
        if (createType == null)
        {
            return;
        }

        createType.SetAlterTypeAttributeSnapshot(ctx.ItemInstance, updatedAttributes);
        if (registry.HasMembers(typeName))
        {
            createType.SetAlterTypeAttributeHasMembers(ctx.ItemInstance);
        }

        node.SetAlterTypeAttributeSnapshot(ctx.ItemInstance, updatedAttributes);
    }

    private static List<SqlColumnDefinition>? ApplyActions(SqlAlterTypeStatement node, List<SqlColumnDefinition> current)
    {
        // Works on a copy, so a rejected statement leaves the registry's list unchanged. Actions
        // apply in statement order: for example, ADD ATTRIBUTE C followed by DROP ATTRIBUTE C ends
        // with the original list.
        var updated = new List<SqlColumnDefinition>(current);

        foreach (var action in node.AlterTypeActions)
        {
            switch (action)
            {
                case OraAlterTypeAddAttribute add:
                    foreach (var attribute in add.Attributes)
                    {
                        // An added attribute without a data type cannot be recorded, so the
                        // statement is rejected.
                        if (!attribute.ColumnType.HasValue)
                        {
                            return null;
                        }

                        var colName = attribute.ColumnName.GetName(NameFormat.OriginalNameAllCaps);
                        // Adding a name that is already present, compared case-insensitively,
                        // rejects the whole statement.
                        if (updated.Any(c => MatchesColumnName(c, colName)))
                        {
                            return null;
                        }

                        updated.Add(attribute);
                    }
                    break;

                case OraAlterTypeDropAttribute drop:
                    foreach (var name in drop.Attributes)
                    {
                        var colName = name.GetName(NameFormat.OriginalNameAllCaps);
                        var index = updated.FindIndex(c => MatchesColumnName(c, colName));
                        // Dropping an attribute the list does not contain rejects the statement.
                        if (index < 0)
                        {
                            return null;
                        }
                        updated.RemoveAt(index);
                    }

                    // Removing every attribute is rejected. For example, a type with A and B and
                    // DROP ATTRIBUTE (A, B) returns null.
                    if (updated.Count == 0)
                    {
                        return null;
                    }
                    break;

                case OraAlterTypeModifyAttribute modify:
                    foreach (var attribute in modify.Attributes)
                    {
                        if (!attribute.ColumnType.HasValue)
                        {
                            return null;
                        }

                        var colName = attribute.ColumnName.GetName(NameFormat.OriginalNameAllCaps);
                        var index = updated.FindIndex(c => MatchesColumnName(c, colName));
                        if (index < 0)
                        {
                            return null;
                        }

                        // The new definition replaces the old one in place, keeping the
                        // attribute's position.
                        updated[index] = attribute;
                    }
                    break;

                default:
                    // Any other action kind, including the method changes checked in Visit,
                    // rejects the attribute update.
                    return null;
            }
        }

        return updated;
    }

    /// <summary>
    /// Both sides use the all-caps original name and are compared ignoring case, so "Col" and "COL"
    /// match.
    /// </summary>
    internal static bool MatchesColumnName(SqlColumnDefinition c, string name) =>
        string.Equals(c.ColumnName.GetName(NameFormat.OriginalNameAllCaps), name, StringComparison.OrdinalIgnoreCase);
}
