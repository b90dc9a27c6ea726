// Written for this build from its callers (InfPcExprToScriptingExprTranslator, which calls an unconnected
// lookup's UDF by this name, and InfPcUnconnectedLookupToSnowflakeTranslator, which claims the shared UDF under it
// and asks for its definition): the first commit holds no file for it.
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Names the Snowflake SQL UDF an unconnected lookup becomes.
/// </summary>
public static class InfPcUnconnectedLookupUdfBuilder
{
    private const string UdfSchema = "public";

    /// <summary>
    /// A reusable lookup is named after its declaring folder and definition, as the reusable lookup procedure is, so
    /// every mapping calling it shares one UDF; any other lookup is named within its mapping.
    /// </summary>
    public static string BuildQualifiedName(InfPcUnconnectedLookup lookup, string mappingName)
    {
        var name = lookup.IsReusable || !string.IsNullOrWhiteSpace(lookup.DeclaringDefinitionName)
            ? InfPcSharedObjectNaming.BuildName(
                InfPcSharedObjectNaming.ResolveDeclaringFolder(lookup.DeclaringFolderName, lookup.ContainingFolderName),
                InfPcSharedObjectNaming.ResolveDefinitionName(lookup.DeclaringDefinitionName, lookup.Name))
            : InfPcSharedObjectNaming.BuildMappingScopedName(lookup.ContainingFolderName, mappingName, lookup.Name);
        return UdfSchema + "." + name;
    }

    private const string LookupTableAlias = "lkp";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// The UDF an unconnected lookup becomes, as the dbt macro of the same lookup reads it: the input ports are its
    /// parameters (in port order, as the calling expression passes them) and it returns MAX of the return port over
    /// the lookup table's rows that meet the conditions. Null (nothing emitted) when the lookup has a SQL override or a
    /// filter, conditions that cannot be translated, or no table or return port.
    /// </summary>
    public static ISqlStatement TryBuildDefinition(
        InfPcUnconnectedLookup lookup,
        string qualifiedName,
        SourceLanguage dialect,
        IInfPcEtlIrToSnowflakeContext context)
    {
        if (!string.IsNullOrWhiteSpace(lookup.SqlOverride) || !string.IsNullOrWhiteSpace(lookup.Filter)
            || lookup.HasUnsupportedConditions || string.IsNullOrWhiteSpace(lookup.Source) || lookup.ReturnColumn == null)
        {
            return null;
        }

        var inputPortNames = lookup.InputColumns.Select(c => c.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var lookupColumnNames = lookup.LookupColumns.Select(c => c.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
        SqlExpr where = null;
        foreach (var condition in lookup.Conditions)
        {
            var leftIsInput = IsParameter(condition.Left, inputPortNames, lookupColumnNames);
            // As the dbt macro reads `lkp_col = in_port` where in_port is also a lookup column: the right side is the
            // parameter when the left is not one.
            var rightIsInput = IsParameter(condition.Right, inputPortNames, lookupColumnNames)
                || (!leftIsInput && inputPortNames.Contains(condition.Right));
            var left = BuildOperand(condition.Left, leftIsInput);
            var right = BuildOperand(condition.Right, rightIsInput);
            SqlExpr comparison = condition.Operator switch
            {
                "=" => Sql.Eql(left, right),
                "!=" => Sql.NotEq(left, right),
                "<>" => Sql.Different(left, right),
                ">" => Sql.Gt(left, right),
                ">=" => Sql.GtEq(left, right),
                "<" => Sql.Lt(left, right),
                "<=" => Sql.LtEq(left, right),
                _ => null,
            };
            if (comparison == null)
            {
                return null;
            }

            where = where == null ? comparison : Sql.And(where, comparison);
        }

        var returnValue = Sql.FunctionExpr(
            Sql.SingleNameExpr("MAX"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.QualifiedNameExpr(Sql.SingleNameExpr(LookupTableAlias), Sql.SingleNameExpr(lookup.ReturnColumn.Name))),
            }));
        var from = Sql.FromClause(true, new SqlFromElement[]
        {
            Sql.TableOrQueryFactor(
                Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(lookup.Source, true)),
                new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(LookupTableAlias)) }),
        });
        var clauses = where == null
            ? new SqlSelectBodyClause[] { from }
            : new SqlSelectBodyClause[] { from, Sql.WhereClause(where) };
        var body = Sql.Select(Sql.SelectBody(null, new SqlExpr[] { returnValue }, clauses));

        var parameters = lookup.InputColumns
            .Select(c => Sql.ParameterDeclarationValue(
                InfPcDataTypeMapping.BuildSizedSnowflakeType(c.DataType, c.Precision, c.Scale), null, Sql.SimpleName(c.Name)))
            .ToArray();
        var returnColumn = lookup.ReturnColumn;
        return SfEmit.Instance.CreateFunction(
            Sql.CreateFunctionStart(new SqlStartOption[] { Sql.OrReplace() }, null),
            Sql.SimpleName(qualifiedName),
            Sql.ParameterList(true, parameters, true),
            Sql.ReturnsClause(Sql.ReturnsDataType(
                InfPcDataTypeMapping.BuildSizedSnowflakeType(returnColumn.DataType, returnColumn.Precision, returnColumn.Scale), null)),
            null,
            null,
            null,
            null,
            SfEmit.Instance.RoutineBody(
                SfEmit.Instance.DoubleDollarSignBody(new ISqlStatement[] { SfEmit.Instance.QuerySyntax(body) })));
    }

    // An input port that is not also a lookup column is the parameter of that name (and, above, a right side naming an
    // input port when the left is no parameter); anything else is the lookup table's column, as the dbt macro reads it.
    private static bool IsParameter(string name, HashSet<string> inputPortNames, HashSet<string> lookupColumnNames)
        => inputPortNames.Contains(name) && !lookupColumnNames.Contains(name);

    private static SqlExpr BuildOperand(string name, bool isParameter)
        => isParameter
            ? Sql.SingleNameExpr(name)
            : Sql.QualifiedNameExpr(Sql.SingleNameExpr(LookupTableAlias), Sql.SingleNameExpr(name));
}
