/*
 * Rewrites table-valued function calls. Arguments are first reordered when the resolved signature
 * of the original call gives reordered parameter indexes. The branches are then tried in order: a
 * mapped built-in gets its target name. A call resolving to a stored procedure is emitted with a
 * TableValuedFunctionFromStoredProcedure EWI. A name known as neither function nor procedure is
 * left unchanged with a FunctionNotAvailable EWI. Anything else is emitted under its own name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableValuedFunctionCallReplacer : TSqlSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall, TSqlToSnowContext>
{
    /// <summary>
    /// Imported with AllowDefault, so it can be null. ResolveTargetName then returns null for every
    /// name.
    /// </summary>
    private readonly TSqlBuiltInFunctionMappings Mappings;
    private readonly TableValuedFunctionCallCommonReplacer CommonReplacer;
    private readonly TSqlToSnowNameTransformer NameTransformer;

    [ImportingConstructor]
    public TSqlTableValuedFunctionCallReplacer(
        [Import(AllowDefault = true)] TSqlBuiltInFunctionMappings? mappings,
        TableValuedFunctionCallCommonReplacer commonReplacer,
        TSqlToSnowNameTransformer nameTransformer)
    {
        Mappings = mappings;
        CommonReplacer = commonReplacer;
        NameTransformer = nameTransformer;
    }

    protected override SqlTableValuedFunctionCall NewNode(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
    {
        var argumentList = node.ArgumentList;
        // The signature is resolved from ctx.OriginalNode. The count check requires the current
        // node to still have as many arguments as the original, because the computed indexes are
        // applied to both lists.
        if (ctx.OriginalNode is SqlTableValuedFunctionCall originalCall &&
            ctx.SymbolResolver.GetSymbol<ITableValuedFunction>(originalCall) is SignatureSymbol signatureSymbol &&
            TSqlUdfCallerReplacer.TryGetReorderedParameterIndexes(
                [.. signatureSymbol.Parameters],
                [.. originalCall.ArgumentList.Arguments],
                out var reorderedIndexes) &&
            node.ArgumentList.Arguments.Count == originalCall.ArgumentList.Arguments.Count)
        {
            argumentList = TSqlUdfCallerReplacer.CreateReorderedArgumentList(
                reorderedIndexes,
                [.. originalCall.ArgumentList.Arguments],
                [.. node.ArgumentList.Arguments],
                NameTransformer);
        }

        // Built-in mappings win over symbol lookups, and ResolveTargetName is handed over as the
        // name resolver.
        if (CommonReplacer.IsApplicable(node, ctx))
        {
            var resolvedName = CommonReplacer.GetMappedFunctionName(node, ResolveTargetName);
            var functionName = TSql.SingleNameExpr(resolvedName);
            return CommonReplacer.EmitSfTableValuedFunctionCall(node, functionName, argumentList);
        }

        var name = node.Name.GetName(NameFormat.Emit);
        // A procedure symbol takes precedence over the plain function checks below. The EWI goes
        // on the emitted result, not on the source node.
        if (ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(node) is not null)
        {
            var functionName = TSql.SingleNameExpr(name);
            var result = CommonReplacer.EmitSfTableValuedFunctionCall(node, functionName, argumentList);
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TableValuedFunctionFromStoredProcedure);
            return result;
        }

        // In this branch the original node is returned, so any argument reordering done above is
        // discarded.
        if (!ctx.SymbolResolver.IsFunction(name) && !ctx.SymbolResolver.IsProcedure(name))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionNotAvailable);
            return node;
        }

        var functionNameTable = TSql.SingleNameExpr(name);
        return CommonReplacer.EmitSfTableValuedFunctionCall(node, functionNameTable, argumentList);
    }

    /// <summary>
    /// Returns null both when Mappings is absent and when the name has no entry.
    /// </summary>
    private string ResolveTargetName(string name)
    {
        return Mappings?.FunctionsMappings.TryGetValue(name, out var mappings) == true
            ? mappings.targetFunction
            : null;
    }
}
