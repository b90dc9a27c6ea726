using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;

/// <summary>
/// Builds the per-function Snowflake Scripting stored-procedure statement for a compositor output.
/// A procedure carries its own first <c>LET</c> declarations (one per referenced variable,
/// built via <see cref="InfPcVariableLetBuilder"/>, with type hints looked up from the
/// function's variable catalog) followed by the composed body and any extra statements.
/// </summary>
public static class EtlPipelineProcedureBuilder
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Builds a stored-procedure statement from a compositor.
    ///
    /// <para>
    /// <paramref name="compositorBody"/> is the CTE chain wrapped in whatever outer envelope
    /// the compositor uses: <c>SqlCompoundStat</c> for non-recursive compositors, a
    /// recursive-CTE <c>SfWithClause</c>/<c>SfInsert</c> for compositors that contain a
    /// self-feedback loop.  The builder scans the body for variable references,
    /// extracts the inner statements, and re-wraps everything in a stored-procedure envelope.
    /// </para>
    /// </summary>
    public static ISqlStatement BuildProcedure(
        string procedureName,
        ISqlStatement compositorBody,
        IReadOnlyList<EtlVariableDefinition> variableCatalog,
        ISfCreateProcedureEmitter procedureEmitter,
        ILogger logger,
        IReadOnlyList<ISqlStatement>? extraStatements = null)
    {
        // The scan runs before any wrapping, so references inside the recursive-CTE envelope or
        // the expression body all get a LET.
        var varReferences = InfPcVariableReferenceScanner.Scan(compositorBody);

        // Case-insensitive keys let a reference spelled in any case find its catalog entry.
        var catalogByName = new Dictionary<string, EtlVariableDefinition>(StringComparer.OrdinalIgnoreCase);
        foreach (var def in variableCatalog)
        {
            if (!string.IsNullOrEmpty(def.Name))
            {
                // TryAdd keeps the first definition when two share a name; later duplicates are
                // ignored rather than throwing.
                catalogByName.TryAdd(def.Name, def);
            }

            if (!string.IsNullOrEmpty(def.ConstantReference))
            {
                // The same definition is also reachable by its constant reference, so a lookup by
                // either spelling resolves; a name already taken by an earlier entry wins.
                catalogByName.TryAdd(def.ConstantReference, def);
            }
        }

        var statements = new List<ISqlStatement>();

        // First LET declarations; sort alphabetically case-insensitive for stable output.
        foreach (var name in varReferences.OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
        {
            // LETs must precede the body so every variable is declared before the composed
            // statements use it.
            statements.Add(BuildVariableLet(name, catalogByName, logger));
        }

        if (compositorBody is SqlCompoundStat innerCompound)
        {
            // The compound's own statements are spliced in flat; adding the compound itself would
            // nest a second block inside the procedure body.
            statements.AddRange(innerCompound.Statements);
        }
        else if (compositorBody is SfStat)
        {
            // recursive WITH / INSERT: already a complete statement.
            statements.Add(compositorBody);
        }
        else
        {
            // expression-bodied compositor (e.g. case_binary_copier)
            statements.Add(Sf.Stat(compositorBody, true));
        }

        // Extra statements always come last, after the composed body has run.
        if (extraStatements != null)
        {
            statements.AddRange(extraStatements);
        }

        var compoundStat = Sql.CompoundStat([.. statements]);
        var bodyStatements = new List<ISqlStatement> { compoundStat };
        // Every procedure takes the same single scope parameter, so EmitCall can pass one argument
        // to any of them.
        var scopeParam = BuildScopeParameter();
        return procedureEmitter.EmitReusablePackageProcedureStatement(
            procedureName, bodyStatements, [scopeParam], returnsClause: null);
    }

    /// <summary>
    /// Builds a placeholder stored procedure with an empty body and no rowset parameter.
    /// Used for functions whose compositor could not be resolved but are still called
    /// from other pipeline functions.
    /// </summary>
    public static ISqlStatement BuildPlaceholderProcedure(
        string procedureName,
        ISqlStatement emptyBody,
        ISfCreateProcedureEmitter procedureEmitter)
    {
        // Even an empty body is wrapped in a compound so placeholder and real procedures share one
        // shape and one signature.
        var compound = Sql.CompoundStat([Sf.Stat(emptyBody, true)]);
        var scopeParam = BuildScopeParameter();
        return procedureEmitter.EmitReusablePackageProcedureStatement(
            procedureName, [compound], [scopeParam], returnsClause: null);
    }

    /// <summary>
    /// Builds a call statement for a function dependency, passing scope by name.
    /// </summary>
    public static ISqlStatement EmitCall(string procedureName)
    {
        // Plain calls rely on the enclosing procedure's parameter being named scope, matching
        // BuildScopeParameter.
        return EmitCall(procedureName, "scope");
    }

    /// <summary>
    /// Builds a call statement for a function dependency using an explicit scope variable.
    /// Used when calls happen from within compositor SQL context (e.g., chunk loop) where
    /// <c>scope</c> is not available from the enclosing procedure parameter.
    /// </summary>
    public static ISqlStatement EmitCall(string procedureName, string scopeVariableName)
    {
        // Procedures are always called through the public schema; the name is not otherwise
        // qualified.
        var functionName = Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(procedureName));
        var scopeArg = Sql.Argument(
            Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName)));
        var invocation = Sql.RoutineInvocation(functionName, Sql.ArgumentList([scopeArg]));
        var call = Sql.Call(invocation);
        return Sql.StatementWithTermination(call, semicolon: true);
    }

    private static ISqlStatement BuildVariableLet(
        string varName,
        IReadOnlyDictionary<string, EtlVariableDefinition> catalogByName,
        ILogger logger)
    {
        // Only an ordinal, case-sensitive v__ prefix is stripped, e.g. v__Count looks up Count
        // while V__Count is looked up whole.
        var bare = varName.StartsWith("v__", StringComparison.Ordinal) ? varName[3..] : varName;
        catalogByName.TryGetValue(bare, out var catalogEntry);

        string logicalType;
        if (catalogEntry is not null)
        {
            // A catalog entry without a data type also falls back to VARCHAR, but without a
            // warning.
            logicalType = catalogEntry.DataType ?? "VARCHAR";
        }
        else
        {
            logger.LogWarning(
                "Inline-SQL variable '{VarName}' not found in variable catalog; defaulting to VARCHAR.",
                varName);
            logicalType = "VARCHAR";
        }

        // Initialize from the catalog's constant reference, falling back to the bare name.
        var constName = catalogEntry?.ConstantReference ?? bare;
        // The declared name keeps any v__ prefix, while the initial value comes from the constant
        // reference or the stripped name.
        return InfPcVariableLetBuilder.BuildVariableLet(varName, constName, logicalType);
    }

    private static SqlParameterDeclaration BuildScopeParameter()
    {
        var scopeName = Sql.SimpleName("scope");
        // VARCHAR, as the calling task declares the scope it passes (LET scope VARCHAR = ...).
        var scopeType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
        return Sf.ParameterDeclaration(scopeType, scopeName, null);
    }
}
