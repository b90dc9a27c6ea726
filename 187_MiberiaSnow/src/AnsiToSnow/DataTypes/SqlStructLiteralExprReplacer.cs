using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

/// <summary>
/// Abstract replacer for SqlStructLiteralExpr nodes. Handles transformation of struct literal
/// expressions into Snowflake OBJECT_CONSTRUCT function calls.
/// </summary>
public abstract class SqlStructLiteralExprReplacer : SingleReplaceAstDelegate<SqlStructLiteralExpr, SqlExpr, ToSnowContext, StructLocalContext>
{
    private static readonly HashSet<SqlType> NoExplicitCastTypes = [SqlType.Json];

    private const string NameNotAvailable = "NAME_NOT_AVAILABLE";
    private const string TypeNotAvailable = "TYPE_NOT_AVAILABLE";

    protected virtual ISqlDataTypeMapper dataTypeMapper { get; }


    protected virtual SqlTypeAnalyzer TypeAnalyzer { get; }

    /// <summary>
    /// Override to provide an ordinal-based unnamed field name (for example column_1, key_1, value_1).
    /// Return null to keep the default behavior.
    /// </summary>
    /// <param name="oneBasedFieldPosition">1-based ordinal position of the unnamed field.</param>
    protected virtual string? GetUnnamedFieldName(int oneBasedFieldPosition) => null;


    /// <inheritdoc/>
    protected override SqlExpr NewNode(SqlStructLiteralExpr node, ToSnowContext ctx, ref StructLocalContext localCtx)
    {
        SqlExpr result = node; // Default fallback is the original node.
        List<SqlArgumentBase> objectConstructArguments = [];

        var structArguments = node.StructTuple.Expr;
        var originalStructArguments = GetOriginalStructArguments(structArguments, ctx, out var originalArgsMatchCount);

        // This resets the per-node state. ArgumentIndex has to track the loop index, because the
        // non-nested lookup and the unnamed-field ordinal both read it.
        localCtx = new StructLocalContext
        {
            ShouldAddWarning = false,
            StructArgumentsCount = structArguments.Count,
            ArgumentIndex = 0
        };

        for (int i = 0; i < structArguments.Count; i++)
        {
            var convertedStructArg = structArguments[i];
            // Original arguments are used only when their count matches the converted ones.
            // Otherwise indexing by i could go out of range or pair the wrong arguments, so null
            // is passed instead.
            var originalStructArg = originalArgsMatchCount ? originalStructArguments?[i] : null;

            var (fieldArg, valueArg) = ReplaceStructArgument(node, convertedStructArg, originalStructArg!, ctx, ref localCtx);
            objectConstructArguments.Add(fieldArg);
            objectConstructArguments.Add(valueArg);
            // The index advances after each argument, so the ordinal passed to GetUnnamedFieldName
            // is ArgumentIndex + 1. The third argument gets 3.
            localCtx.ArgumentIndex++;
        }

        // The node is always replaced, even when every field falls back to placeholders.
        result = BuildObjectConstruct(objectConstructArguments);

        // A single warning covers the whole call, however many fields fell back to placeholders.
        if (localCtx.ShouldAddWarning)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.StructNotFullNameLiteral);
        }

        // The ReferencedItem decorations are copied onto the new call so that later passes still
        // see the source item and data type.
        TryPreserveReferencedItemDecorations(node, ctx, result);
        return result;
    }

    /// <summary>
    /// Gets the original struct arguments if the original node is available and they match
    /// the count of the converted arguments.
    /// </summary>
    private Sequence<SqlExpr, SqlComma>? GetOriginalStructArguments(
        Sequence<SqlExpr, SqlComma> structArguments,
        ToSnowContext ctx,
        out bool originalArgsMatchCount)
    {
        if (ctx.OriginalNode is SqlStructLiteralExpr originalStructLiteralExpr)
        {
            var args = originalStructLiteralExpr.StructTuple.Expr;
            // A null argument sequence compares as not equal here, so it reports no match.
            originalArgsMatchCount = args?.Count == structArguments.Count;
            return args;
        }

        originalArgsMatchCount = false;
        return null;
    }

    /// <summary>
    /// Builds the OBJECT_CONSTRUCT function call from the converted arguments.
    /// </summary>
    private static SqlFunctionExpr BuildObjectConstruct(List<SqlArgumentBase> objectConstructArguments)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
            Sql.ArgumentList(objectConstructArguments));
    }

    /// <summary>
    /// Checks if the current struct context is from a target column (PIVOT/COLUMNS/UNPIVOT).
    /// Target columns need named arguments even at nesting level 0.
    /// </summary>
    private static bool IsTargetColumnContext(StructContextInformation? structContextInformation)
    {
        var topLevelType = structContextInformation?.TopLevelObjectType;
        // Only pivot and unpivot targets count here. For these, the unnamed-field override is
        // skipped and the placeholder path is taken instead.
        return topLevelType is TopLevelType.PivotColumnsInfo or TopLevelType.UnpivotColumnsInfo;
    }

    /// <summary>
    /// Determines if an explicit cast should be added to the value argument.
    /// Skips cast when the original argument is a string literal (which already represents a typed value),
    /// or when the target type is in the NoExplicitCastTypes exclusion list.
    /// </summary>
    private static bool ShouldAddExplicitCast(SqlExpr originalStructArg, TypedFieldInfo targetSymbol)
    {
        // If no symbol is available the previous code would already have returned early,
        // so here we know targetSymbol.SymbolType is non-null.
        if (NoExplicitCastTypes.Contains(targetSymbol.SymbolType!.Value))
        {
            return false;
        }

        // A string literal is left uncast.
        if (originalStructArg is SqlLiteralExpr { Literal.Kind: LiteralKind.String })
        {
            return false;
        }

        return true;
    }

    private static void TryPreserveReferencedItemDecorations(SqlStructLiteralExpr node, ToSnowContext ctx, SqlExpr result)
    {
        // Keep the original ReferencedItem decorations on the result.
        Decorations.SetDecorationReferencedItem(result, Decorations.GetDecorationReferencedItem(node, ctx.ItemInstance), ctx.ItemInstance);
        Decorations.SetDecorationReferencedItemDataType(result, Decorations.GetDecorationReferencedItemDataType(node, ctx.ItemInstance), ctx.ItemInstance);
    }

    /// <summary>
    /// Replaces a single struct argument with OBJECT_CONSTRUCT name-value pair.
    /// </summary>
    /// <returns>A tuple containing the field name argument and the value argument.</returns>
    private (SqlArgumentBase FieldName, SqlArgumentBase ValueArg) ReplaceStructArgument(
        SqlStructLiteralExpr node,
        SqlExpr convertedStructArg,
        SqlExpr originalStructArg,
        ToSnowContext ctx,
        ref StructLocalContext localCtx)
    {
        // A nesting level above 0 selects location-based lookup. Level 0 uses the argument's
        // position.
        var isNested = Decorations.GetDecorationStructNestingLevel(node, ctx.ItemInstance) > 0;
        var structContextInformation = Decorations.GetDecorationStructContextInformation(ctx.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.OriginalNode as SqlCompound, ctx.ItemInstance);
        var referencedObjectSymbol = GetReferencedColumnSymbol(structContextInformation, ctx, node, isNested, ref localCtx);

        TypedFieldInfo targetSymbol;
        if (isNested)
        {
            var argumentLocation = Decorations.GetDecorationStructLocation(convertedStructArg, ctx.ItemInstance);
            targetSymbol = GetTargetSymbol(referencedObjectSymbol, argumentLocation, convertedStructArg, ctx);
        }
        else
        {
            targetSymbol = GetTargetSymbol(convertedStructArg, ctx, localCtx.ArgumentIndex, referencedObjectSymbol);
        }

        // Handle case where no name or type was found
        if (string.IsNullOrEmpty(targetSymbol.ItemName) || targetSymbol.SymbolType == null)
        {
            // When the struct is aliased (e.g., struct {...} AS name), use the alias name as the field name
            // instead of the generic "column_1", "column_2" naming.
            if (originalStructArg is SqlExprAlias exprAlias)
            {
                // An alias on the original argument takes priority over both the ordinal name and
                // the placeholder, and the value is left uncast.
                return (Sql.Argument(Sql.LiteralExpr(exprAlias.GetAliasName())), Sql.Argument(convertedStructArg));
            }

            if (!IsTargetColumnContext(structContextInformation))
            {
                var fieldName = GetUnnamedFieldName(localCtx.ArgumentIndex + 1);
                if (fieldName != null)
                {
                    return (Sql.Argument(Sql.LiteralExpr(fieldName)), Sql.Argument(convertedStructArg));
                }
            }

            // Both the name and the value are replaced by placeholder literals, so the original
            // value expression is dropped from the output.
            var nameArgument = Sql.Argument(Sql.LiteralExpr(NameNotAvailable));
            var typeArgument = Sql.Argument(Sql.LiteralExpr(TypeNotAvailable));

            // Only this placeholder path raises the warning. The alias and ordinal-name paths do
            // not.
            localCtx.ShouldAddWarning = true;
            return (nameArgument, typeArgument);
        }

        return CreateResultTuple(convertedStructArg, targetSymbol, ctx);
    }

    /// <summary>
    /// Gets the referenced column symbol based on context information.
    /// </summary>
    private ISqlTypeSymbol? GetReferencedColumnSymbol(
        StructContextInformation? structContextInformation,
        ToSnowContext ctx,
        SqlExpr node,
        bool isNested,
        ref StructLocalContext localCtx)
    {
        switch (structContextInformation?.TopLevelObjectType)
        {
            case TopLevelType.PivotColumnsInfo:
                // CurrentReferencedItemIndex is read before it may be advanced below, so the item
                // used here is the one for the struct being replaced.
                var referencedItemPivot = structContextInformation.ReferencedItems[structContextInformation.CurrentReferencedItemIndex];
                // The pivot cursor advances only after the last top-level argument. Every field of
                // one struct literal therefore resolves against the same referenced item, and the
                // next struct literal moves on to the next item.
                if (!isNested && localCtx.ArgumentIndex == localCtx.StructArgumentsCount - 1)
                {
                    structContextInformation.IncreaseReferencedItemIndex();
                }

                // Only the first referenced object name is used to qualify the column.
                var tableNamePivot = structContextInformation.ReferencedObjectsNames.First();
                return ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(tableNamePivot + "." + referencedItemPivot);

            case TopLevelType.UnpivotColumnsInfo:
                var referencedItemUnpivot = Decorations.GetDecorationReferencedItem(node, ctx.ItemInstance);
                var tableNameUnpivot = structContextInformation.ReferencedObjectsNames.First();
                return ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(tableNameUnpivot + "." + referencedItemUnpivot);

            default:
                return null;
        }
    }

    /// <summary>
    /// Creates the result tuple containing field name and value argument.
    /// </summary>
    private (SqlArgumentBase FieldName, SqlArgumentBase ValueArg) CreateResultTuple(
        SqlExpr originalStructArg,
        TypedFieldInfo targetSymbol,
        ToSnowContext ctx)
    {
        if (ShouldAddExplicitCast(originalStructArg, targetSymbol))
        {
            // Don't wrap OBJECT_CONSTRUCT in :: (breaks Snowflake OBJECT_CONSTRUCT(literal, type))
            if (targetSymbol.SymbolType is not SqlStructSymbolType
                && (originalStructArg is not SqlFunctionExpr { } functionExpr
                    || !functionExpr.GetFunctionName().Equals("OBJECT_CONSTRUCT")))
            {
                // The third argument is passed as true for every field mapped here.
                var sqlDataType = dataTypeMapper.Transform(SqlDataTypeMapper.AstType(targetSymbol.SymbolType), ctx, true);
                var castArgument = Sql.Argument(Sql.ExplicitCast(originalStructArg, sqlDataType));
                return (Sql.Argument(Sql.LiteralExpr(targetSymbol.ItemName)), castArgument);
            }
        }

        // Either when the type is Json or if the converter should return OBJECT_CONSTRUCT({constant}, {function}) in the value part instead of OBJECT_CONSTRUCT({function});
        return (Sql.Argument(Sql.LiteralExpr(targetSymbol.ItemName)), Sql.Argument(originalStructArg));
    }

    /// <summary>
    /// Attempts to get item name and type from decorations.
    /// </summary>
    private bool TryGetItemNameAndTypeFromDecoration(SqlExpr originalStructArg, IDecorable instance, out TypedFieldInfo target)
    {
        var decorationStructReferencedItem = Decorations.GetDecorationReferencedItem(originalStructArg, instance);
        var decorationReferencedItemDataType = Decorations.GetDecorationReferencedItemDataType(originalStructArg, instance);
        // The type is built even when the decoration is missing. Callers rely on the return value,
        // not on target, to know whether the lookup succeeded.
        var type = TypeAnalyzer.CreateType(decorationReferencedItemDataType);

        target = new TypedFieldInfo(decorationStructReferencedItem, type);
        return !string.IsNullOrEmpty(decorationStructReferencedItem) && decorationReferencedItemDataType != null;
    }

    /// <summary>
    /// Gets the target symbol for nested struct fields.
    /// </summary>
    private TypedFieldInfo GetTargetSymbol(
        ISqlTypeSymbol? columnSymbol,
        IReadOnlyList<int> argumentLocation,
        SqlExpr originalStructArg,
        ToSnowContext ctx)
    {
        TypedFieldInfo target;

        // First, try to get from decorations
        if (TryGetItemNameAndTypeFromDecoration(originalStructArg, ctx.ItemInstance, out target))
        {
            return target;
        }

        // Fall back to nested traversal if the expected column's type is a collection that contains the information
        if (columnSymbol?.Type is SqlStructSymbolType structSymbol)
        {
            // If the column is not a struct, target keeps the empty result from the failed
            // decoration lookup. The caller then takes the placeholder path.
            target = GetNestedTargetSymbol(argumentLocation, structSymbol);
        }

        return target;
    }

    /// <summary>
    /// Gets the target symbol for non-nested struct fields.
    /// </summary>
    private TypedFieldInfo GetTargetSymbol(
        SqlExpr originalStructArg,
        ToSnowContext ctx,
        int argumentIndex,
        ISqlTypeSymbol? referencedSymbol)
    {
        // First, try to get from the referenced symbol's struct type
        if (referencedSymbol?.Type is SqlStructSymbolType structSymbol)
        {
            // The symbol's struct type wins over decorations here. The argument index must be
            // within Contents, and no range check is made.
            return structSymbol.Contents[argumentIndex];
        }

        // Fall back to decorations
        TryGetItemNameAndTypeFromDecoration(originalStructArg, ctx.ItemInstance, out var target);
        return target;
    }

    /// <summary>
    /// Traverses nested struct symbols to find the target field symbol.
    /// </summary>
    private TypedFieldInfo GetNestedTargetSymbol(IReadOnlyList<int> argumentLocation, SqlStructSymbolType structSymbol)
    {
        var level = 1;
        // Index 0 of the location is skipped: the loop starts at level 1 and descends one struct
        // per entry up to the next-to-last. The last entry then selects the field. For location
        // [0, 2, 1], Contents[2] is entered and its Contents[1] is returned. The cast assumes each
        // intermediate field's type is itself a struct.
        for (; level < argumentLocation.Count - 1; level++)
        {
            structSymbol = (SqlStructSymbolType)structSymbol.Contents[argumentLocation[level]].SymbolType!;
        }

        return structSymbol.Contents[argumentLocation[level]];
    }
}
