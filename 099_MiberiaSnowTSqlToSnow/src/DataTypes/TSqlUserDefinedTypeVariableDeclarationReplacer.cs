/*
 * Finds local variable declarations typed with an untranslated user-defined type that is neither
 * an alias with a resolvable base type nor a table type known to the table-type lowering. Such
 * declarations keep their node, and NewNode only reports the first variable name through the
 * reporting helper, placing the comment on the right. The lowering service is supplied through MEF
 * constructor injection.
 */
using System.ComponentModel.Composition;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUserDefinedTypeVariableDeclarationReplacer : TSqlSingleReplaceAstDelegate<TSqlLocalVariableDeclare, TSqlLocalVariableDeclare, TSqlToSnowContext>
{
    private readonly ITSqlTableTypeVariableLowering tableTypeVariableLowering;

    [ImportingConstructor]
    public TSqlUserDefinedTypeVariableDeclarationReplacer(ITSqlTableTypeVariableLowering tableTypeVariableLowering)
    {
        this.tableTypeVariableLowering = tableTypeVariableLowering;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(TSqlLocalVariableDeclare node, TSqlToSnowContext context)
    {
        if (node.DataType is { HasValue: true } &&
            node.DataType.Value is SqlDataTypeAttribute { DataType: TSqlUserDefinedType userDefinedType } &&
            TSqlTranslatedUserDefinedTypeNames.IsUntranslated(userDefinedType))
        {
            // The type from the original declaration is preferred, since the current node can
            // differ from it; the current type is the fallback.
            var sourceType = GetSourceType(context) ?? userDefinedType;
            // Aliases with a resolvable base type are not reported by this delegate.
            if (!TSqlAliasTypeBase.TryGetBaseType(sourceType, context.SymbolResolver, out _))
            {
                // Keep table type variables on the generic table-type support path.
                return !tableTypeVariableLowering.TryGetDefinition(
                    ((context.OriginalNode as TSqlLocalVariableDeclare) ?? node).VariablesNames.Names.First,
                    context,
                    out _);
            }
        }

        return false;
    }

    protected override TSqlLocalVariableDeclare NewNode(TSqlLocalVariableDeclare node, TSqlToSnowContext ctx)
    {
        // Repeats the type test from IsApplicable; any other shape returns the node without a
        // report.
        if (node.DataType is not { HasValue: true } ||
            node.DataType.Value is not SqlDataTypeAttribute { DataType: TSqlUserDefinedType userDefinedType })
        {
            return node;
        }

        // The name comes from the original declaration when available, and only the first declared
        // variable is reported.
        var variableName = ((ctx.OriginalNode as TSqlLocalVariableDeclare) ?? node).VariablesNames.Names.First;

        TSqlTableTypeReferenceReporting.ReportUserDefinedTypeVariable(userDefinedType, variableName, variableName.GetName(NameFormat.Normal), EwiProcessor, ctx, CommentPos.Right);

        return node;
    }

    private static ISqlDataType GetSourceType(TSqlToSnowContext context)
    {
        if (context.OriginalNode is TSqlLocalVariableDeclare { DataType: { HasValue: true } } originalDeclare &&
            originalDeclare.DataType.Value is SqlDataTypeAttribute { DataType: var dataType })
        {
            return dataType;
        }

        return null;
    }
}
