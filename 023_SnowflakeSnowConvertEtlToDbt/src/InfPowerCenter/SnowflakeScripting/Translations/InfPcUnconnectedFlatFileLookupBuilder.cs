/*
 * Produces the SQL for an unconnected lookup that reads a staged flat file. Both entry points
 * build the same read plan from the lookup's flat-file source, mapping and folder.
 * BuildRuntimeMaterialization may register a file format script and return a statement that loads
 * the staged rows into a temp table. BuildScalarSubquery returns a one-value subquery that reads
 * either that temp table, when the plan has a runtime path, or the stage directly. Both take the
 * temp table name from RuntimeTempTableName, so they always agree on it.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using SnowflakeScripting.Context;
using Utils;
using InfPowerCenter.Translations;

/// <summary>
/// Builds the SQL for an unconnected LOOKUP() over a flat-file source: an
/// optional runtime materialization of the staged file and a scalar subquery
/// returning the lookup's return column from a row that matches the
/// lookup conditions.
/// </summary>
internal static class InfPcUnconnectedFlatFileLookupBuilder
{
    /// <summary>
    /// The stage select names its columns with this prefix through BuildPositionalColumns, and
    /// BuildLookupColumnRef reads them back under the alias, so a return column ID is referenced as
    /// lkp.lkp_ID, after sanitizing.
    /// </summary>
    private const string LookupAlias = "lkp";
    private const string LookupColumnPrefix = "lkp_";

    private static SqlEmit Sql => SqlEmit.Instance;

    internal static ISqlStatement BuildRuntimeMaterialization(
        InfPcUnconnectedLookup lookup,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // A missing plan or a plan without a stage read gives null, and nothing is registered on
        // the context.
        var plan = BuildReadPlan(lookup, context.MappingName, context.FolderName);
        if (plan is null || !plan.HasStageRead)
        {
            return null;
        }

        // The file format DDL is added to the context even when there is no runtime path and the
        // method then returns null.
        var fileFormatDdl = plan.BuildFileFormatDdl();
        if (fileFormatDdl != null)
        {
            context.AddFileFormatScript(fileFormatDdl);
        }

        if (!plan.HasRuntimePath)
        {
            return null;
        }

        // The staged read carries placeholder identifiers, which must be resolved to concrete runtime variables.
        var select = BuildStageSelect(plan);
        // The trailing semicolon is removed before substitution. The call returns the rewritten
        // SQL together with the placeholders that the temp-table statement resolves from the
        // context's variable definitions.
        var (sql, placeholders) = SqlPlaceholderUtils.SubstituteVariableTokens(
            Dbt.DbtSqlFormatter.FormatSqlQuery(select, null).Trim().TrimEnd(';'));

        return InfPcSourceQualifierTranslatorBase.BuildExecuteImmediateTempTableFromPlaceholders(
            RuntimeTempTableName(lookup),
            sql,
            placeholders,
            context.VariableDefinitions);
    }

    internal static SqlExpr BuildScalarSubquery(
        InfPcUnconnectedLookup lookup,
        IReadOnlyList<SqlExpr> arguments,
        string mappingName,
        string folderName)
    {
        var plan = BuildReadPlan(lookup, mappingName, folderName);
        // Arguments are paired with input columns by position, so a count mismatch gives null, as
        // do no stage read, no return column or no conditions.
        if (plan is null ||
            !plan.HasStageRead ||
            lookup.ReturnColumn == null ||
            lookup.Conditions.Count == 0 ||
            arguments.Count != lookup.InputColumns.Count)
        {
            return null;
        }

        SqlFromClause from;
        if (plan.HasRuntimePath)
        {
            // Read the staged flat file from the runtime temp table; no stage literal.
            var sourceTable = Sql.TableOrQueryFactor(
                Sql.SimpleName(RuntimeTempTableName(lookup)),
                new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(LookupAlias)) });
            from = Sql.FromClause(true, new SqlFromElement[] { sourceTable });
        }
        else
        {
            var stageSelect = BuildStageSelect(plan);
            var sourceTable = Sql.DerivedTableFactor(
                Sql.SubQuery(stageSelect, true, true),
                new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(LookupAlias)) });
            from = Sql.FromClause(true, new SqlFromElement[] { sourceTable });
        }

        // Input column names map to call arguments ignoring case; two names that differ only in
        // case would make ToDictionary throw.
        var inputArguments = lookup.InputColumns
            .Select((column, index) => new { column.Name, Expr = arguments[index] })
            .ToDictionary(
                pair => pair.Name,
                pair => pair.Expr,
                StringComparer.OrdinalIgnoreCase);

        // Never null here, because at least one condition was checked above.
        var where = BuildWhere(lookup, inputArguments);
        // A LOOKUP returns NULL when no row matches; ANY_VALUE yields one matching row's value otherwise.
        var output = BuildLookupColumnRef(lookup.ReturnColumn.Name);
        var anyValue = Sql.FunctionExpr(
            Sql.SingleNameExpr("ANY_VALUE"),
            Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(output) }));
        var select = Sql.Select(Sql.SelectBody(
            null,
            new SqlExpr[] { anyValue },
            new SqlSelectBodyClause[] { from, Sql.WhereClause(where) }));
        return Sql.SubQuery(select, true, true);
    }

    internal static string RuntimeTempTableName(InfPcUnconnectedLookup lookup) =>
        EtlNameUtilities.SanitizeIdentifier("tmp_flat_file_lookup_" + lookup.Name, true);

    private static SqlExpr BuildWhere(
        InfPcUnconnectedLookup lookup,
        IReadOnlyDictionary<string, SqlExpr> inputArguments)
    {
        // Predicates are ANDed in condition order. Example: conditions ID = IN_ID and AMT > 0 give
        // EQUAL_NULL(...) AND ... > ....
        SqlExpr where = null;
        foreach (var condition in lookup.Conditions)
        {
            var left = BuildConditionSide(condition.Left, inputArguments);
            var right = BuildConditionSide(condition.Right, inputArguments);
            // Only "=" and unrecognised operators use EQUAL_NULL, so NULL matches NULL there,
            // while the other operators use plain comparisons.
            SqlExpr predicate = condition.Operator switch
            {
                "=" => BuildNullSafeEqual(left, right),
                "!=" => Sql.NotEq(left, right),
                "<>" => Sql.Different(left, right),
                ">" => Sql.Gt(left, right),
                ">=" => Sql.GtEq(left, right),
                "<" => Sql.Lt(left, right),
                "<=" => Sql.LtEq(left, right),
                _ => BuildNullSafeEqual(left, right)
            };
            where = where is null ? predicate : Sql.And(where, predicate);
        }

        return where;
    }

    private static SqlExpr BuildConditionSide(string name, IReadOnlyDictionary<string, SqlExpr> inputArguments)
    {
        // A side naming an input column becomes that call argument. Any other name is treated as a
        // lookup column, for example lkp.lkp_ID.
        if (inputArguments.TryGetValue(name, out var argument))
        {
            return argument;
        }

        return BuildLookupColumnRef(name);
    }

    private static SqlExpr BuildLookupColumnRef(string name) =>
        Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(LookupAlias),
            Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(LookupColumnPrefix + name, true)));

    private static SqlExpr BuildNullSafeEqual(SqlExpr left, SqlExpr right) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("EQUAL_NULL"),
            Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(left), Sql.Argument(right) }));

    private static InfPcFlatFileReadPlan BuildReadPlan(
        InfPcUnconnectedLookup lookup,
        string mappingName,
        string folderName) => InfPcFlatFileReadPlan.For(lookup.FlatFileSource, mappingName, folderName, false);

    /// <summary>
    /// Every positional column is prefixed with lkp_ so that BuildLookupColumnRef can find it.
    /// </summary>
    private static SqlSelect BuildStageSelect(InfPcFlatFileReadPlan plan) => Sql.Select(
        Sql.SelectBody(null,
            plan.BuildPositionalColumns(LookupColumnPrefix),
            new SqlSelectBodyClause[] { InfPcFlatFileReadPlan.BuildBoundLandStageFromClause(plan.StagePathName, plan.FileFormatName) }));
}
