/*
 * Turns a composed mapplet body query into a stored procedure statement. BuildProcedure declares a
 * result set variable and first seeds every catalog variable referenced in the body or preamble.
 * It then runs the preamble, assigns the body query to the result set and returns it as a table.
 * The compound block goes to the supplied emitter under a name built from the folder and mapplet
 * names. GetResolvedVariableReferences drives both the seeding and
 * HasResolvableVariableReferences, so a caller can learn beforehand whether any variable will be
 * seeded.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Builds ANSI SQL PROCEDURE AST nodes for Informatica mapplets emitted as Snowflake Scripting procedures.
/// </summary>
public static class InfPcMappletProcedureBuilder
{
    /// <summary>
    /// The declaration, the assignment and the RETURN TABLE argument all use this name; if they
    /// differed, the returned table would read a variable that was never declared.
    /// </summary>
    private const string ResultSetVariableName = "res";

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Builds the procedure AST node wrapping a composed mapplet body.
    /// Statements seeding the referenced variables come first, then the optional
    /// <paramref name="preambleStatements"/>, then the assignment of the body query to
    /// <c>res</c> and the final <c>RETURN TABLE(res)</c>.
    /// </summary>
    public static ISqlStatement BuildProcedure(
        string folderName,
        string mappletName,
        ISqlSetQuery bodyQuery,
        SqlReturnsClause returnsClause,
        IReadOnlyList<SqlParameterDeclaration> parameters,
        ISfCreateProcedureEmitter procedureEmitter,
        IReadOnlyList<ISqlStatement>? preambleStatements = null,
        IReadOnlyList<EtlVariableDefinition>? variableCatalog = null)
    {
        var decItemList = new List<SqlDeclarationItemWithSemiColon>
        {
            Sql.DeclarationItemWithSemiColon(
                Sf.ResultsetDeclaration(
                    Sql.SimpleName(ResultSetVariableName)))
        };
        var planDeclarations = Sql.DeclareStatement(
            true,
            Sql.DeclarationItemList(decItemList));
        var assignResStatement = Sf.Stat(
            Sf.AssignStat(Sql.SimpleName(ResultSetVariableName), Sql.SelectExpr(bodyQuery)));
        var tableFunctionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("TABLE"), Sql.ArgumentList(
            new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SingleNameExpr(ResultSetVariableName))
            }));
        var returnStatement = Sf.Stat(Sql.ReturnStatement(tableFunctionExpr));
        var bodies = new List<ISqlStatement>();
        // Seeding runs before the preamble, so preamble statements that read a variable find it
        // already assigned. Entries arrive sorted case-insensitively by reference name, which
        // keeps the emitted order stable.
        foreach (var (varName, resolvedVariable) in GetResolvedVariableReferences(bodyQuery, preambleStatements, variableCatalog))
        {
            bodies.Add(BuildVariableLet(varName, resolvedVariable));
        }
        if (preambleStatements != null)
        {
            bodies.AddRange(preambleStatements);
        }
        // The assignment must come before the return, because RETURN TABLE(res) reads the result
        // set that the assignment fills.
        bodies.Add(assignResStatement);
        bodies.Add(returnStatement);
        var compoundStatement = Sf.CompoundStat(planDeclarations, bodies);
        var compoundStatementWithSemicolon = Sf.Stat(compoundStatement);

        var procedureName = FormatProcedureName(folderName, mappletName);
        return procedureEmitter.EmitReusablePackageProcedureStatement(procedureName, [compoundStatementWithSemicolon], parameters, returnsClause);
    }

    public static string FormatProcedureName(string folderName, string mappletName)
        => InfPcSharedObjectNaming.BuildName(folderName, mappletName);

    /// <summary>
    /// Returns true when the composed body or the preamble statements reference at least
    /// one variable that the catalog can resolve.
    /// </summary>
    public static bool HasResolvableVariableReferences(
        ISqlSetQuery bodyQuery,
        IReadOnlyList<ISqlStatement>? preambleStatements,
        IReadOnlyList<EtlVariableDefinition>? variableCatalog)
        => GetResolvedVariableReferences(bodyQuery, preambleStatements, variableCatalog).Count > 0;

    private static List<(string VarName, EtlVariableDefinition Variable)> GetResolvedVariableReferences(
        ISqlSetQuery bodyQuery,
        IReadOnlyList<ISqlStatement>? preambleStatements,
        IReadOnlyList<EtlVariableDefinition>? variableCatalog)
    {
        var resolved = new List<(string VarName, EtlVariableDefinition Variable)>();
        // Without a catalog no reference can resolve, so scanning is skipped and the empty list
        // makes HasResolvableVariableReferences return false.
        if (variableCatalog is null || variableCatalog.Count == 0)
        {
            return resolved;
        }

        // References are collected case-insensitively, so a name written as X in the body and as x
        // in the preamble becomes a single entry.
        var refs = new HashSet<string>(
            InfPcVariableReferenceScanner.Scan(bodyQuery),
            StringComparer.OrdinalIgnoreCase);
        if (preambleStatements != null)
        {
            foreach (var stmt in preambleStatements)
            {
                refs.UnionWith(InfPcVariableReferenceScanner.Scan(stmt));
            }
        }

        if (refs.Count == 0)
        {
            return resolved;
        }

        // Entries without a constant reference can never match and are dropped. When several
        // entries share a reference that differs only in case, the first in catalog order wins, so
        // ToDictionary never meets a duplicate key.
        var catalogByReference = variableCatalog
            .Where(v => v.ConstantReference != null)
            .GroupBy(v => v.ConstantReference, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        // Sorting removes any dependence on HashSet enumeration order, and references missing from
        // the catalog are left out silently. For example, refs {b, A, c} with catalog entries for
        // a and b yield (A, a-entry) and then (b, b-entry).
        foreach (var refName in refs.OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
        {
            if (catalogByReference.TryGetValue(refName, out var match))
            {
                // The name is kept as written in the scanned SQL, not in the catalog's casing.
                resolved.Add((refName, match));
            }
        }

        return resolved;
    }

    /// <summary>
    /// Builds the <c>scope</c> parameter declaration typed with the variable table type alias.
    /// </summary>
    public static SqlParameterDeclaration BuildScopeParameter()
    {
        var paramName = Sql.SimpleName("scope");
        var paramType = Sql.SimpleDataType(
            Sql.TypeAliasKeyword((SqlTypeAlias)617));

        return Sf.ParameterDeclaration(
            paramType,
            paramName);
    }

    /// <summary>
    /// Builds the statement that seeds a referenced variable from its catalog definition.
    /// </summary>
    private static ISqlStatement BuildVariableLet(string varName, EtlVariableDefinition definition)
    {
        // For definitions reached through GetResolvedVariableReferences the constant reference is
        // never null, so it is the one used; a definition without a data type falls back to
        // VARCHAR.
        var preferredReference = definition.ConstantReference ?? varName;
        var preferredDataType = definition.DataType ?? "VARCHAR";
        var letStatement = InfPcVariableLetBuilder.BuildVariableLet(varName, preferredReference, preferredDataType);
        return letStatement;
    }
}
