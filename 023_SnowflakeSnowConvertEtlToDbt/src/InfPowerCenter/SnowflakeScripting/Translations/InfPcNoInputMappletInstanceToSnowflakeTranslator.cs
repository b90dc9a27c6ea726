using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translates Informatica mapplet instances without inputs in the SnowflakeScripting export.
/// Pure mapplets are read through a no-argument table function in a CTE.
/// Imperative mapplets first CALL the generated procedure and then expose its
/// result with RESULT_SCAN.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcNoInputMappletInstanceToSnowflakeTranslator : BaseGenericInstanceScriptingTranslator<MappletInstanceTransformation>
{
    private static SqlEmit Sql => SqlEmit.Instance;

    private readonly IInfPcMappletTracker mappletTracker;

    [ImportingConstructor]
    public InfPcNoInputMappletInstanceToSnowflakeTranslator(IInfPcMappletTracker mappletTracker)
    {
        this.mappletTracker = mappletTracker ?? throw new ArgumentNullException(nameof(mappletTracker));
    }

    /// <summary>
    /// The procedure name comes from the declaring folder and definition when they are present. The
    /// tracker lookup below always uses the instance's own folder and mapplet name.
    /// </summary>
    public override SnowflakeTranslationResult Translate(
        MappletInstanceTransformation mappletInstance,
        Context.IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        var qualifiedMappletName = InfPcMappletProcedureBuilder.FormatProcedureName(
            mappletInstance.DeclaringFolderName ?? mappletInstance.FolderName,
            mappletInstance.DeclaringDefinitionName ?? mappletInstance.MappletName);

        var mappletKey = new MappletKey(mappletInstance.FolderName, mappletInstance.MappletName);
        if (!mappletTracker.TryGetScriptingBodyKind(mappletKey, out var bodyKind))
        {
            // Without a recorded definition body kind the call-site form cannot be chosen;
            // surface the instance as unsupported instead.
            return InfPcUnsupportedSqlHelper.Generate(
                mappletInstance,
                infPcContext,
                "mapplet definition was not built or its Snowflake Scripting body kind is not yet known; cannot determine the call-site form");
        }

        // The CTE name is generated only after the body kind is known, so unsupported instances do
        // not consume a name.
        var cteName = infPcContext.GenerateCteName(mappletInstance);

        // Only imperative mapplets take the CALL and RESULTSCAN path below; all others
        // are read through a no-argument table function.
        if (bodyKind != MappletBodyKind.Imperative)
        {
            return BuildPureResult(qualifiedMappletName, cteName);
        }

        return BuildImperativeResult(qualifiedMappletName, cteName);
    }

    /// <summary>
    /// Pure mapplets are exposed through a table-function CTE.
    /// </summary>
    private static SnowflakeTranslationResult BuildPureResult(string qualifiedMappletName, string cteName)
    {
        var tableFunctionFactor = BuildNoArgsMappletTableFunctionFactor(qualifiedMappletName);
        var cteStatement = BuildCteFromTableFunctionFactor(tableFunctionFactor, cteName);

        return SnowflakeTranslationResult.FromCte(cteStatement);
    }

    /// <summary>
    /// Calls the generated imperative procedure before exposing its result via
    /// RESULTSCAN. Side effects therefore survive even when downstream
    /// statements consume only a projection of the mapplet.
    /// </summary>
    private static SnowflakeTranslationResult BuildImperativeResult(string qualifiedMappletName, string cteName)
    {
        // Here the procedure name is built as a dotted name for CALL. The table-function path
        // builds a member-access expression over the same "public" schema.
        var qualifiedProcedureName = Sql.DotName(
            Sql.SimpleName((SqlIdent)"public"),
            Sql.SimpleName((SqlIdent)qualifiedMappletName));
        var invocation = Sql.RoutineInvocation(
            qualifiedProcedureName,
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>()));
        // The CALL is returned as a supporting statement and the CTE reads RESULT_SCAN. The CALL
        // must run immediately before the CTE's query, because RESULT_SCAN reads the result of the
        // preceding query.
        var call = Sql.Call(invocation);

        var tableFunctionFactor = BaseGenericInstanceScriptingTranslator<MappletInstanceTransformation>.BuildResultScanTableFunctionFactor();
        var cteStatement = BuildCteFromTableFunctionFactor(tableFunctionFactor, cteName);
        return new SnowflakeTranslationResult(
            cteStatement,
            null,
            PreHookStatements: [call]);
    }

    // Builds public.<mapplet>() as a table function factor.
    private static SqlTableFunctionFactor BuildNoArgsMappletTableFunctionFactor(string qualifiedMappletName)
    {
        var mappletName = Sql.MemberAccessExpr(
            Sql.SingleNameExpr((SqlIdent)"public"),
            Sql.SimpleName((SqlIdent)qualifiedMappletName));
        var mappletTableFunction = Sql.FunctionExpr(
            mappletName,
            Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>()));

        // The function call is wrapped in parentheses to form the table-function factor, giving
        // FROM (public.<name>()).
        return Sql.TableFunctionFactor(
            Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { mappletTableFunction }));
    }

    /// <summary>
    /// Wraps a table function in a SELECT * CTE: WITH cteName AS (SELECT * FROM tableFunction).
    /// </summary>
    private static SqlCommonTableExpression BuildCteFromTableFunctionFactor(
        SqlTableFunctionFactor tableFunctionFactor,
        string cteName)
    {
        // The true flag is passed straight through to FromClause. Its meaning is defined by
        // SqlEmit.
        var fromClause = Sql.FromClause(
            new System.Nullable<bool>(true),
            (Sequence<SqlFromElement, SqlComma>)new SqlFromElement[] { tableFunctionFactor });

        return Sql.CommonTableExpression(
            Sql.SimpleName((SqlIdent)cteName),
            BuildSelectStar(fromClause),
            null,
            null,
            true);
    }

}
