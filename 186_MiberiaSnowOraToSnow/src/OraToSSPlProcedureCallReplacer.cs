/*
 * Rewrites an Oracle PL procedure call statement into one or more Snowflake statements.
 * IsApplicable decides which calls are handled. BeforeChildren runs before the call's children and
 * fills the per-call local context (parameter symbols, argument indexes, the owner-lookup
 * parameter index), marks output arguments and resets the shared dictionary of package variables
 * passed as output arguments. NewNodes then builds the replacement: a call with rebuilt arguments,
 * plus statements that read in-out package variables before it and copy out cursors, records and
 * package variables after it. Some built-in package calls go to helper replacers instead, and
 * three of those helpers exist only when both package utility imports are present.
 */
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Script.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public partial class OraToSSPlProcedureCallReplacer
    : OraToSSMultiReplaceAstDelegate<OraStat, SqlStat, OraToSnowContext, OraProcedureCallLocalContext>
{
    /// <summary>
    /// IsApplicable compares the call name to this case-insensitively and rejects matching calls,
    /// so they are never rewritten here.
    /// </summary>
    private const string ProcedureExceptionName = "raise_application_error";
    /// <summary>
    /// Name of the variable registered for declaration when a nested call has out or in-out
    /// parameters; OutParameterHelper builds the call and reads results around it.
    /// </summary>
    private const string CallResults = "call_results";
    internal readonly IOutParameterHelper OutParameterHelper;
    /// <summary>
    /// Optional import; every use goes through ?., so without it the local context is not
    /// initialized here and NewNodes gets no new argument list.
    /// </summary>
    private readonly OraProcedureArgumentsBuilder ProcedureArgumentsBuilder;
    private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
    private readonly ISqlDataTypeMapper DataTypeMapper;
    /// <summary>
    /// This field and the next two are set only in the constructor, and only when both package
    /// utility imports are present; otherwise they stay null.
    /// </summary>
    private readonly OraToSSUtlFileFGetAttrProcedureCallReplacer UtlFileFGetAttrReplacer;
    private readonly OraToSSUtlFileGetLineProcedureCallReplacer UtlFileGetLineReplacer;
    private readonly OraToSSBuiltInPackageCallArgumentHoistReplacer BuiltInPackageCallArgumentHoistReplacer;
    /// <summary>
    /// A required import, so it is called without null checks, unlike the three helper replacers
    /// above.
    /// </summary>
    private readonly IOraToSSUdfDbmsOutputCallReplacer UdfDbmsOutputCallReplacer;
    /// <summary>
    /// Passed to the scalar subtype bridge lookup in NewNodes.
    /// </summary>
    private readonly Miberia.Snow.Common.IdentifierConverter proceduralIdentifierConverter;

    [ImportingConstructor]
    public OraToSSPlProcedureCallReplacer(
        [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper,
        [Import(AllowDefault = true)] OraProcedureArgumentsBuilder procedureArgumentsBuilder,
        [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils,
        [Import("Ora->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper,
        [Import(AllowDefault = true)] IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils,
        [Import("ProceduralIdentifierConverter")] Miberia.Snow.Common.IdentifierConverter proceduralIdentifierConverter,
        IOraToSSUdfDbmsOutputCallReplacer udfDbmsOutputCallReplacer)
    {
        OutParameterHelper = outParameterHelper;
        ProcedureArgumentsBuilder = procedureArgumentsBuilder;
        OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        DataTypeMapper = dataTypeMapper;
        this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        UdfDbmsOutputCallReplacer = udfDbmsOutputCallReplacer;

        // With either utility missing, the helper fields stay null and every
        // `?.IsSupportedCall(...) == true` test on them is false.
        if (oraBuiltInPackageUtils != null && oraBuiltInPackageTransformationUtils != null)
        {
            UtlFileFGetAttrReplacer = new OraToSSUtlFileFGetAttrProcedureCallReplacer(oraBuiltInPackageUtils, oraBuiltInPackageTransformationUtils);
            UtlFileGetLineReplacer = new OraToSSUtlFileGetLineProcedureCallReplacer(oraBuiltInPackageTransformationUtils, oraBuiltInPackageUtils);
            BuiltInPackageCallArgumentHoistReplacer = new OraToSSBuiltInPackageCallArgumentHoistReplacer(oraBuiltInPackageUtils, oraBuiltInPackageTransformationUtils);
        }
    }

    protected override void BeforeChildren(OraStat node, OraToSnowContext ctx, ref OraProcedureCallLocalContext localCtx)
    {
        OraPlProcedureCall call = (OraPlProcedureCall)node.Stat;

        // Delegated calls skip the local-context setup below, because their helper replacers build
        // the statements from the call alone.
        if (UtlFileFGetAttrReplacer?.IsSupportedCall(call, ctx) == true ||
            BuiltInPackageCallArgumentHoistReplacer?.IsSupportedCall(call, ctx) == true ||
            UdfDbmsOutputCallReplacer.IsSupportedCall(call, ctx))
        {
            base.BeforeChildren(node, ctx, ref localCtx);
            return;
        }

        // Unlike the other helpers, this one must be prepared before the children are transformed.
        if (UtlFileGetLineReplacer?.IsSupportedCall(call, ctx) == true)
        {
            UtlFileGetLineReplacer.PrepareCall(call, ctx);
            base.BeforeChildren(node, ctx, ref localCtx);
            return;
        }

        Sequence<SqlArgumentBase, SqlComma>? arguments = call.ParameterList.Value?.Arguments;
        // Must run first: the next two steps read ParameterSymbols and ParameterIndexes from the
        // local context this fills.
        ProcedureArgumentsBuilder?.InitializeLocalContext(call, ctx, ref localCtx);
        localCtx.PackageOwnerLookupInOutParameterIndex = 
            GetPackageOwnerLookupInOutParameterIndex(call, localCtx.ParameterSymbols, ctx);
        SetOutputArgumentsDecoration(arguments, localCtx.ParameterSymbols, ctx, localCtx.ParameterIndexes);
        // A fresh dictionary per call, so NewNodes only turns entries added after this point into
        // reads before and updates after this call.
        ctx.PackageVariablesToBeUpdatedAsOutputArgument = new Dictionary<string, string>();

        base.BeforeChildren(node, ctx, ref localCtx);
    }


    /// <summary>
    /// Checks run in this order: not a named call, then the error-raising call, then the delegated
    /// built-in calls (accepted), then other built-in packages (rejected), then labeled statements
    /// (rejected).
    /// </summary>
    protected override bool IsApplicable(OraStat node, OraToSnowContext context, out OraProcedureCallLocalContext localContext)
    {
        localContext = default;

        if (node.Stat is not OraPlProcedureCall procedureCall || procedureCall.Name == null)
        {
            return false;  
        }

        if(procedureCall.Name.GetName(NameFormat.UpperName).Equals(ProcedureExceptionName, System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // This test comes before the built-in package rejection so that built-in calls with a
        // helper replacer are still handled.
        if (UtlFileFGetAttrReplacer?.IsSupportedCall(procedureCall, context) == true ||
            UtlFileGetLineReplacer?.IsSupportedCall(procedureCall, context) == true ||
            BuiltInPackageCallArgumentHoistReplacer?.IsSupportedCall(procedureCall, context) == true ||
            UdfDbmsOutputCallReplacer.IsSupportedCall(procedureCall, context))
        {
            return true;
        }

        var builtInPackage = OraBuiltInPackageUtils.GetBuiltInPackageName(OraBuiltInPackageUtils.GetPackageName(procedureCall.Name));
        if (OraBuiltInPackageUtils.IsBuiltInPkg(builtInPackage, context))
            return false;

        if (context.Parent is OraLabeledStat)
            return false;

        return true;
    }




    protected override SqlStat[] NewNodes(OraStat node, OraToSnowContext ctx, ref OraProcedureCallLocalContext localCtx)
    {
        // OriginalNode holds the call as written, which carries the argument decorations;
        // procedureCall is the version whose children are already transformed. If either is not a
        // call, the node is returned unchanged.
        if (ctx.OriginalNode is not OraStat { Stat: OraPlProcedureCall originalCall } || node.Stat is not OraPlProcedureCall procedureCall)
        {
            return [node];
        }

        // The first two helpers are chosen by whether they build a non-empty array; the last two
        // by IsSupportedCall on the original call.
        if (UtlFileFGetAttrReplacer?.BuildStatements(procedureCall, ctx) is {Length: >0} toFileFGetAttrCall)
        {
            return toFileFGetAttrCall;
        }

        if (UtlFileGetLineReplacer?.BuildStatements(procedureCall, ctx, EwiProcessor) is { Length: > 0 } toFileGetLineCall)
        {
            return toFileGetLineCall;
        }

        if (BuiltInPackageCallArgumentHoistReplacer?.IsSupportedCall(originalCall, ctx) == true)
        {
            return BuiltInPackageCallArgumentHoistReplacer.BuildStatements(originalCall, procedureCall, ctx);
        }

        if (UdfDbmsOutputCallReplacer.IsSupportedCall(originalCall, ctx))
        {
            return UdfDbmsOutputCallReplacer.BuildStatements(originalCall, procedureCall, ctx, EwiProcessor);
        }

        var nestedCall = procedureCall.NestedCall;
        Sequence<SqlArgumentBase, SqlComma>? arguments = procedureCall.ParameterList.Value?.Arguments;
        var statList = new List<SqlStat>();
        var newProcedureCallName = BuildNewProcedureCallName(procedureCall, ctx);
        var otherPositions = new List<int>();
        var isNestedCall = IsNestedCall(procedureCall, ctx);

        // The builder fills otherPositions with the indexes of default parameters to drop from the
        // new list.
        var newArgumentList = ProcedureArgumentsBuilder?.BuildNewArgumentList(
            originalCall, 
            arguments, 
            localCtx, 
            ctx, 
            ref otherPositions, 
            isNestedCall);

        // Defaults are dropped only for non-nested calls; nested calls keep every position.
        var finalArgumentList = isNestedCall ? newArgumentList : RemoveDefaultParameters(newArgumentList, otherPositions);
        // Runs after removal, so the insert position is shifted by the number of dropped positions
        // before it.
        AddPackageOwnerLookupInOutInputArgument(finalArgumentList, otherPositions, localCtx);

        var scalarSubtypeBridgeEnterStatements = new List<SqlStat>();
        var scalarSubtypeBridgeExitStatements = new List<SqlStat>();
        // When bridges exist, their arguments are swapped in and their enter and exit statements
        // are kept for wrapping the call below.
        if (finalArgumentList is not null
            && Miberia.Snow.OraToSnow.OraPackages.TypeHoisting.OraPackageScalarSubtypeProcedureCallBridge.
                TryGetInHoistedUdtBridges(
                    procedureCall,
                    ctx,
                    proceduralIdentifierConverter,
                    out var inBridges))
        {
            finalArgumentList = Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
                .OraPackageScalarSubtypeProcedureCallBridge
                .ApplyScalarBridges(finalArgumentList, inBridges);
            Miberia.Snow.OraToSnow.OraPackages.TypeHoisting.OraPackageScalarSubtypeProcedureCallBridge
                .EmitBridgeStatements(inBridges, ctx, out scalarSubtypeBridgeEnterStatements, out scalarSubtypeBridgeExitStatements);
        }

        // Runs before the argument list is built because it replaces entries of finalArgumentList
        // in place. Its assignments go into statList ahead of the call.
        HoistExceptionContextArguments(originalCall, finalArgumentList, localCtx, statList, ctx);
        var argumentList = Sql.ArgumentList(finalArgumentList!);
        var newProcedureCall = Sf.Stat(Sql.Call(Sql.RoutineInvocation(newProcedureCallName, argumentList), default), true);

        // When the call has a nested part, the transformed original statement is emitted first,
        // with the decorations of the first nested element copied onto it.
        if (!procedureCall.NestedCall.IsEmpty)
        {
            var oldProcedureCall = Sf.Stat(procedureCall);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(oldProcedureCall, nestedCall.First, true);
            statList.Add(oldProcedureCall);
        }


        // Order of emitted statements: bridge entry, in-out package variable reads, the call, out
        // cursor copies with their open flags, out record assignments, out package variable
        // updates, bridge exit.
        if (localCtx.IsProcedureKnown && newArgumentList != null)
        {
            statList.AddRange(scalarSubtypeBridgeEnterStatements);
            ProcessPackageVariableAsInOutArguments(ctx, arguments, localCtx, statList);
            int outCount = localCtx.ParameterSymbols.Count(param => param.Mode == ParameterModeKind.Out || param.Mode == ParameterModeKind.InOut);
            // Nested calls with out or in-out parameters use OutParameterHelper's call form and
            // result handling instead of the plain call.
            if (isNestedCall && outCount > 0)
            {
                // call_results is a VARIANT, as the anonymous block declares it (OraAnonymousBlockUtils).
                ctx.PackageVariablesToBeDeclared.AddSafe(CallResults, (IType)Sql.VariantType());
                newProcedureCall = OutParameterHelper.BuildCall(newProcedureCallName, argumentList);
                statList.Add(newProcedureCall);
                statList.AddRange(OutParameterHelper.HandleOutParameters(ctx, localCtx.ParameterSymbols, argumentList, outCount));
            }
            else
            {
                statList.Add(newProcedureCall);
            }

            foreach (var (cursorName, outCursorVariableName) in localCtx.OutCursorNames)
            {
                statList.AddRange(OutParameterHelper.CreateOutputCursorStatements(cursorName, outCursorVariableName));
                AppendOutCursorIsOpenFlagSet(originalCall, cursorName, ctx, statList);
            }

            foreach (var (qualifiedSymbolKey, variableName, symbolType) in localCtx.OutRecordNames)
            {
                var statement = CreateOutputRecordStatement(qualifiedSymbolKey, variableName);
                statList.Add(statement);
                // TryAdd keeps the first type registered for a record variable name.
                ctx.RecordVariablesToBeDeclared.TryAdd(variableName, symbolType);
            }

            ProcessPackageVariableAsOutputArguments( ctx, ref statList);
            statList.AddRange(scalarSubtypeBridgeExitStatements);
        }
        else
        {
            // A call marked as commented is emitted as the original statement, without bridges.
            if (Decorations.IsCommented(node.Stat, ctx.ItemInstance))
            {
                statList.Add(Sf.Stat(node.Stat));
            }
            else
            {
                statList.AddRange(scalarSubtypeBridgeEnterStatements);
                statList.Add(newProcedureCall);
                statList.AddRange(scalarSubtypeBridgeExitStatements);
            }
        }

        return [.. statList];
    }

    /// <summary>
    /// Returns the index in parameterSymbols of the in-out parameter that needs an owner lookup, or
    /// -1 when the symbol is unresolved, the resolver is not the Oracle one, no such parameter is
    /// recorded, the package rights are unknown, or the package has definer rights. FindIndex also
    /// gives -1 when no parameter name matches.
    /// </summary>
    private int GetPackageOwnerLookupInOutParameterIndex(
        OraPlProcedureCall procedureCall,
        List<IParameterSymbol> parameterSymbols,
        OraToSnowContext ctx)
    {
        var procedureSymbol = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(procedureCall);
        if (procedureSymbol == null)
        {
            return -1;
        }

        if (ctx.SymbolResolver is not Miberia.Ora.SymbolTable.Interfaces.IOraSymbolResolver oraSymbolResolver ||
            !oraSymbolResolver.TryGetPackageOwnerLookupInOutParameter(
                procedureSymbol,
                out var ownerPackageName,
                out var parameterName) ||
            !oraSymbolResolver.TryGetPackageExecutionRights(ownerPackageName, out var hasDefinerRights) ||
            hasDefinerRights)
        {
            return -1;
        }

        return parameterSymbols.FindIndex(parameter =>
            string.Equals(parameter.Name, parameterName, System.StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Inserts a copy of the in-out argument's expression just before it as an extra input
    /// argument. For example, index 4 with removed positions 1 and 5 counts one earlier removal, so
    /// the copy goes in at 3.
    /// </summary>
    private static void AddPackageOwnerLookupInOutInputArgument(
        List<SqlArgumentBase>? arguments,
        IEnumerable<int> removedOptionalParameterIndexes,
        OraProcedureCallLocalContext localCtx)
    {
        if (arguments == null || localCtx.PackageOwnerLookupInOutParameterIndex < 0)
        {
            return;
        }

        var adjustedIndex = localCtx.PackageOwnerLookupInOutParameterIndex -
            removedOptionalParameterIndexes.Count(index => index < localCtx.PackageOwnerLookupInOutParameterIndex);
        // Guards against an index shifted past the list, for example when the argument was itself
        // removed as a default.
        if (adjustedIndex < 0 || adjustedIndex >= arguments.Count)
        {
            return;
        }

        var hostReference = arguments[adjustedIndex].GetExpression();
        if (hostReference is null)
        {
            return;
        }

        SqlArgumentBase hostArgument = Sql.Argument(hostReference);
        // A named in-out argument gets a named copy, using the derived input parameter name.
        if (arguments[adjustedIndex] is SqlNamedArgument)
        {
            var parameterName = localCtx.ParameterSymbols[localCtx.PackageOwnerLookupInOutParameterIndex].Name;
            hostArgument = Sql.NamedArgument(
                Sql.SimpleName(OraToSSPackageOwnerLookupReplacer.GetInOutInputParameterName(parameterName)),
                hostReference);
        }

        arguments.Insert(adjustedIndex, hostArgument);
    }

    /// <summary>
    /// After an out cursor is copied, sets its open flag to true if the original argument for that
    /// cursor carries one.
    /// </summary>
    private static void AppendOutCursorIsOpenFlagSet(
        OraPlProcedureCall originalCall,
        string cursorName,
        OraToSnowContext ctx,
        List<SqlStat> statements)
    {
        var flagName = OraCursorIsOpenOutCursorArguments
            .FindCursorName(originalCall.ParameterList.Value?.Arguments, cursorName)
            ?.GetCursorIsOpenFlag(ctx.ItemInstance);
        if (flagName != null)
        {
            statements.Add(OraCursorIsOpenEmitHelper.BuildSetStatement(flagName, true));
        }
    }

    /// <summary>
    /// A call counts as nested when its procedure symbol sits in a CREATE PROCEDURE, or in a
    /// package body below the first nesting level.
    /// </summary>
    private static bool IsNestedCall(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        return ctx.SymbolResolver
            .GetSymbol<IProcedureSymbol>(node) is PlProcedureSymbol symbol &&
            (IsWithinProcedure(symbol) || IsWithinPackageBody(symbol));
    }

    private static bool IsWithinProcedure(PlProcedureSymbol symbol)
        => symbol.ParentElementKind == ElementKind.CreateProcedure;

    private static bool IsWithinPackageBody(PlProcedureSymbol symbol)
        => symbol.ParentElementKind == ElementKind.CreatePackageBody && !symbol.HasOnlyOneNestingLevel;

    /// <summary>
    /// Builds the assignment that writes an out value back into a record member. Each pass moves
    /// the key to currentKey.PruneChild(), reads that key as a path with dots turned into colons,
    /// wrapped in COALESCE(..., OBJECT_CONSTRUCT()) so a missing object starts empty, and inserts
    /// the value built so far under the child key name. The loop ends when the key is no longer
    /// qualified, and that key names the assigned variable.
    /// </summary>
    private SqlStat CreateOutputRecordStatement(IQualifiedSymbolKey key, string variableName)
    {
        var symbolKey = (ISymbolKey)key;
        SqlExpr assignmentValue = Sql.HostParameterName(Sql.SingleNameExpr(variableName));

        while (symbolKey is IQualifiedSymbolKey currentKey)
        {
            symbolKey = currentKey.PruneChild();

            var columnKeyNameExpr = Sql.SingleNameExpr(symbolKey.Key.Replace('.', ':'));
            var args = Sql.ArgumentList(
                Sql.Argument(columnKeyNameExpr),
                Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"))));
            var defaultValueFunc = Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), args);
            assignmentValue = CreateRecordAssignment(defaultValueFunc, currentKey.ChildKey.Key, assignmentValue);
        }

        var assignStat = Sf.AssignStat(Sql.SimpleName(symbolKey.Key), assignmentValue);
        return Sf.Stat(assignStat, true);
    }

    /// <summary>
    /// The last argument to OBJECT_INSERT is true so an existing member is overwritten rather than
    /// raising an error.
    /// </summary>
    private SqlExpr CreateRecordAssignment(SqlExpr objectKey, string objectMember, SqlExpr assignmentValue)
    {
        var args = Sql.ArgumentList(
            Sql.Argument(objectKey),
            Sql.Argument(Sql.LiteralExpr(objectMember)),
            Sql.Argument(assignmentValue),
            Sql.Argument(Sql.LiteralExpr(true)));
        var functionName = Sql.SingleNameExpr("OBJECT_INSERT");

        return Sql.FunctionExpr(functionName, args);
    }

    /// <summary>
    /// Moves each argument marked as an exception context argument into a new VARCHAR variable
    /// assigned before the call, and passes the variable as a bind reference instead. If three
    /// variables are already queued, the next one is SQLERRM_ARG_4.
    /// </summary>
    private static void HoistExceptionContextArguments(
        OraPlProcedureCall originalCall,
        List<SqlArgumentBase>? arguments,
        OraProcedureCallLocalContext localCtx,
        List<SqlStat> statements,
        OraToSnowContext ctx)
    {
        var originalArguments = originalCall.ParameterList.Value?.Arguments;

        // The equal-count check is needed because arguments are matched to the original ones by
        // position. Named parameters would break that match, so they also skip hoisting.
        if (ctx.InForAllErrorLoggingHandler ||
            ctx.PackageVariablesToBeDeclared is null ||
            IsConsumedForAllErrorLoggingHandler(ctx) ||
            arguments is null ||
            originalArguments is null ||
            localCtx.HasNamedParameters ||
            arguments.Count != originalArguments.Count)
        {
            return;
        }

        for (int index = 0; index < arguments.Count; index++)
        {
            if (!originalArguments[index].GetExceptionContextCallArgument(ctx.ItemInstance))
            {
                continue;
            }

            var expression = arguments[index].GetExpression();
            if (expression is null)
            {
                continue;
            }

            var variableName = $"SQLERRM_ARG_{ctx.PackageVariablesToBeDeclared.Count + 1}";
            IType dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
            ctx.PackageVariablesToBeDeclared.AddSafe(variableName, dataType);

            statements.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(variableName), expression), true));
            arguments[index] = Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(variableName)));
        }
    }

    private static bool IsConsumedForAllErrorLoggingHandler(OraToSnowContext ctx)
    {
        // Finds the nearest enclosing exception handler section and reports whether it is marked
        // as the error-logging handler.
        var exceptionHandler = ctx.GetParents().FirstOfType<SqlExceptionHandlerSection>(ctx);
        return exceptionHandler is not null && exceptionHandler.IsForAllErrorLoggingHandler(ctx.ItemInstance);
    }

    /// <summary>
    /// Reverses the caller's list in place so indexes are removed from highest to lowest; for
    /// positions 1 and 3, removing 3 first keeps 1 pointing at the right argument.
    /// </summary>
    private List<SqlArgumentBase> RemoveDefaultParameters(List<SqlArgumentBase>? newArgumentList, List<int> positions)
    {
        positions.Reverse();
        foreach(var position in positions)
        {
            newArgumentList.RemoveAt(position);
        }

        return newArgumentList;
    }

    /// <summary>
    /// Marks the call argument of each out or in-out parameter as an output argument, using its
    /// position from parameterIndexes.
    /// </summary>
    private void SetOutputArgumentsDecoration(Sequence<SqlArgumentBase, SqlComma>? arguments, List<IParameterSymbol> parameterSymbols, 
        OraToSnowContext ctx, Dictionary<string, int> parameterIndexes)
    {
        foreach (var paramSymbol in parameterSymbols)
        {
            if (paramSymbol.Mode == ParameterModeKind.Out || paramSymbol.Mode == ParameterModeKind.InOut)
            {
                parameterIndexes.TryGetValue(paramSymbol.Name, out int index);

                TryAddOutputParameterDecoration(arguments, ctx, index);
            }
        }
    }

    private void TryAddOutputParameterDecoration(Sequence<SqlArgumentBase, SqlComma>? arguments, OraToSnowContext ctx, int index)
    {
        // An index of -1 is skipped, as are calls with no argument list.
        if (index != -1 && arguments is not null)
        {
            OraDecorations.SetOutputArgumentDecoration(arguments[index], ctx.ItemInstance, true);
        }
    }

    /// <summary>
    /// Package element calls are renamed by the package transformation utility, which returns the
    /// name used in the new call.
    /// </summary>
    private SqlName BuildNewProcedureCallName(OraPlProcedureCall procedureCall, OraToSnowContext ctx)
    {
        return (SqlName)OraCreatePackageTransformationUtils.RenamePackageElementCall(procedureCall.Name, ctx, SourceCalculator);
    }

    /// <summary>
    /// Before the call, each in-out argument that is a bind reference to a package variable
    /// recorded in the shared dictionary is assigned GETVARIABLE(key), cast to the mapped type of
    /// that variable. The match is on the dictionary value, case-insensitive, and the dictionary
    /// key is the name read.
    /// </summary>
    private void ProcessPackageVariableAsInOutArguments(
        OraToSnowContext ctx, 
        Sequence<SqlArgumentBase, SqlComma>? callArguments, 
        OraProcedureCallLocalContext localCtx, 
        List<SqlStat>  statList)
    {
        if (callArguments == null)
        {
            return;
        }

        // call functions with inout package variables
        foreach (var paramSymbol in localCtx.ParameterSymbols.Where(parameter => parameter.Mode == ParameterModeKind.InOut))
        {
            // The index is checked against the argument count because ParameterIndexes may hold
            // positions not present in this call.
            if (localCtx.ParameterIndexes.TryGetValue(paramSymbol.Name, out var index) && index >= 0 && index < callArguments.Count)
            {
                if (callArguments[index].GetExpression() is SqlHostParameterName parameter &&
                    parameter.Identifier is ISqlName identifier)
                {
                    var bindName = identifier.GetName(NameFormat.UpperName);
                    var key = ctx.PackageVariablesToBeUpdatedAsOutputArgument.FirstOrDefault(variable =>
                        string.Equals(variable.Value, bindName, System.StringComparison.OrdinalIgnoreCase)).Key;

                    if (!string.IsNullOrEmpty(key))
                    {
                        ctx.PackageVariablesToBeDeclared.TryGetValue(bindName, out var dataType);
                        var convertedDataType = DataTypeMapper.Transform(dataType, ctx, false);
                        var function = Sql.FunctionExpr(Sql.SingleNameExpr("GETVARIABLE"),
                            Sql.ArgumentList(Sql.Argument(Sql.LiteralExpr(key))));
                        var explicitCast = Sql.ExplicitCast(function, convertedDataType);
                        statList.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(bindName), explicitCast), true));
                    }
                }
            }
        }
    }

    /// <summary>
    /// After the call, each recorded pair writes the bind variable's value back to the package
    /// variable state named by the key.
    /// </summary>
    private void ProcessPackageVariableAsOutputArguments(OraToSnowContext ctx, ref List<SqlStat> statList)
    {
        // call functions with out package variables
        foreach (var selectResult in ctx.PackageVariablesToBeUpdatedAsOutputArgument)
        {
            var function = OraPackageVariablesTransformationUtils.EmitUpdateVariableStateUdtCall(Sql.HostParameterName(Sql.SingleNameExpr(selectResult.Value)), ctx, selectResult.Key, EwiProcessor);
            statList.Add(Sf.Stat(function, true));
        }
    }
}
