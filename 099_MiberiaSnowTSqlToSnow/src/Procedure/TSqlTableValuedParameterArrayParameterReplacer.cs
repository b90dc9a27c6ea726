/*
 * Rewrites a table-valued procedure parameter into an array parameter declaration, at Highest
 * priority. A parameter qualifies only if it has a name, its lowering is not refused, and either
 * its columns or inferred column names can be found. After building the array parameter under the
 * provider-transformed name, the user-defined type's name is removed from the missing-object sets.
 * This happens on the original parameter and on each parent, so that a type that was converted is
 * no longer reported as missing.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableValuedParameterArrayParameterReplacer : TSqlSingleReplaceAstDelegate<TSqlProcedureParameter, SqlParameterDeclaration, TSqlToSnowContext>
{
    private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlTableValuedParameterArrayParameterReplacer(
        ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(TSqlProcedureParameter node, TSqlToSnowContext context)
    {
        // The name pattern binds `name` for the refusal check. The column lookups are only probed
        // here; their outputs are discarded.
        return node.Name is { HasValue: true, Value: var name } &&
               !TSqlDecorations.IsRefusedTableValuedParameterLowering(name, context.ItemInstance) &&
               (TSqlTableValuedParameterArrayRewrite.TryGetColumns(node, context, out _) ||
                TSqlTableValuedParameterArrayRewrite.TryGetInferredColumnNames(node, context, out _));
    }

    protected override SqlParameterDeclaration NewNode(TSqlProcedureParameter node, TSqlToSnowContext ctx)
    {
        // If the original node is not a procedure parameter, the node is returned unchanged and no
        // missing-object cleanup happens.
        if (ctx.OriginalNode is not TSqlProcedureParameter originalParameter)
        {
            return node;
        }

        // originalName stays null when the original parameter has no name; it is passed to the
        // provider as-is.
        ISqlName originalName = null;
        if (originalParameter.Name.HasValue)
        {
            originalName = originalParameter.Name.Value;
        }

        var result = TSqlTableValuedParameterArrayRewrite.BuildArrayParameter(
            procedureVariableTransformationProvider.TransformTSqlName(
                node.Name.Value,
                ctx,
                false,
                originalName));

        RemoveConvertedTypeFromMissingObjects(originalParameter, ctx);

        return result;
    }

    private static void RemoveConvertedTypeFromMissingObjects(
        TSqlProcedureParameter originalParameter,
        TSqlToSnowContext ctx)
    {
        // Only user-defined types are cleaned up. Built-in data types return at once.
        if (originalParameter.DataType is not SqlUserDefinedType userDefinedType)
        {
            return;
        }

        var fullName = userDefinedType.TypeName.GetName(NameFormat.ToDisplay);
        // Clearing the Qualified flag gives the name without its qualification, so both spellings
        // can be matched.
        var shortName = userDefinedType.TypeName.GetName(NameFormat.ToDisplay & ~NameFormat.Qualified);

        ResolveConvertedTypeReferences(originalParameter);
        foreach (var parent in ctx.GetParents())
        {
            ResolveConvertedTypeReferences(parent);
        }

        // When a compound has no missing-object set, the null-conditional call does nothing.
        void ResolveConvertedTypeReferences(ICompound compound) =>
            Decorations.GetMissingObjects(compound, ctx.ItemInstance)
                ?.RemoveWhere(name => Matches(name.Trim('"')));

        // Entries have surrounding double quotes trimmed and are compared ignoring case. For
        // example, if the unqualified name is MyType, the entry "mytype" in quotes is removed.
        bool Matches(string name) =>
            string.Equals(name, fullName, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(name, shortName, StringComparison.OrdinalIgnoreCase);
    }
}
