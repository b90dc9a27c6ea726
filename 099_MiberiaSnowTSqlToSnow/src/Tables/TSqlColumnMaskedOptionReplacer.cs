/*
 * Handles a column's MASKED option while migrating tables. The mask function's signature is
 * extracted and checked against the four known functions. For a supported case, the column's
 * transformed name and signature are recorded under the CREATE TABLE target in
 * ctx.CreateTableMaskingColumns, and the node is removed. Any other case keeps the node and adds
 * the MaskingPolicy EWI. A "default" mask becomes a type-specific signature through
 * GetDefaultSignatureForColumnType. Each recorded signature is also passed to the optional policy
 * handler.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities.Masking;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlColumnMaskedOptionReplacer : TSqlSingleReplaceAstDelegate<TSqlColumnMaskedOption, TSqlColumnMaskedOption, TSqlToSnowContext>
{
    /// <summary>
    /// Imported with AllowDefault, so it can be null; every use goes through ?. and is skipped
    /// then.
    /// </summary>
    private readonly MaskingPolicy.TSqlMaskingPolicyHandler? maskingPolicyHandler;
    private readonly TSqlToSnowNameTransformer nameTransformer;
    /// <summary>
    /// Types whose "default" mask maps to default_number; Float and Double are matched earlier as
    /// default_float.
    /// </summary>
    private static readonly HashSet<SqlType> NumericSqlTypes = new HashSet<SqlType>
        {
            SqlType.Integer, SqlType.Int, SqlType.Number,
            SqlType.Decimal, SqlType.Real, SqlType.Numeric,
            SqlType.Smallint, SqlType.Bigint, SqlType.Tinyint,
            SqlType.SmallMoney, SqlType.Money
        };

    [ImportingConstructor]
    public TSqlColumnMaskedOptionReplacer(
        [Import(AllowDefault = true)]MaskingPolicy.TSqlMaskingPolicyHandler? maskingPolicyHandler, TSqlToSnowNameTransformer nameTransformer)
    {
        this.maskingPolicyHandler = maskingPolicyHandler;
        this.nameTransformer = nameTransformer;
    }
    protected override void BeforeChildren(TSqlColumnMaskedOption node, TSqlToSnowContext ctx)
    {
        // Children are never visited, so the mask function inside this node is not rewritten by
        // other delegates before NewNode reads it.
        ctx.Visitor.SkipChildren();
    }
    protected override TSqlColumnMaskedOption NewNode(TSqlColumnMaskedOption node, TSqlToSnowContext ctx)
    {
        var signature = MaskingStatementPatternCheck.ExtractSignature(node.MaskFunction);

        // Columns are recorded only for known mask functions inside a CREATE TABLE target, and
        // only where the batch scope (Snowflake Scripting) adds their policy ALTERs; anything else
        // is kept and flagged below.
        if (!string.IsNullOrEmpty(signature) && IsKnownFunction(signature) && !string.IsNullOrEmpty(ctx.CreateTableTarget) && ctx.ShouldMigrateToSnowScript)
        {
            // The parent must be a column definition; otherwise the name is empty and nothing is
            // recorded below.
            var columnName = (ctx.Parent as SqlColumnDefinition)?.ColumnName.GetName() ?? string.Empty;

            // Transform column name so that it respects the active name transform rule - user settings can alter the shape of name transformation
            var transformedMaskingPolicyColumnName = this.nameTransformer.TransformNameString(columnName);
            var target = ctx.CreateTableTarget;

            // For example, a default mask on a DATE column is recorded as default_date, and on an
            // INT column as default_number.
            var metadataSignature =
                signature == "default"
                    ? GetDefaultSignatureForColumnType((ctx.Parent as SqlColumnDefinition)?.ColumnType.GetValueOrDefault())
                    : signature;

            // With an empty name nothing is recorded, yet the node is still removed below.
            if (!string.IsNullOrEmpty(transformedMaskingPolicyColumnName))
            {
                // Creates the target's list on first use; later columns of the same table append
                // to it in visit order.
                if (!ctx.CreateTableMaskingColumns.TryGetValue(target, out var columns))
                {
                    columns = new List<(string ColumnName, string FunctionSignature)>();
                    ctx.CreateTableMaskingColumns[target] = columns;
                }
                columns.Add((transformedMaskingPolicyColumnName, metadataSignature));

                // Called once per recorded column, so the same signature can reach the handler
                // several times.
                this.maskingPolicyHandler?.AddValues(metadataSignature);
            }

            // Removing this Node here because it has to be added at the end of the create table statement
            return null!;
        }

        // The same instance is decorated and returned, so the original option stays in place.
        var changedNode = node;
        EwiProcessor.AddEwiDecoration(changedNode, ctx, IssueName.MaskingPolicy);

        return changedNode;
    }

    private static string GetDefaultSignatureForColumnType(SqlDataType? columnType)
    {
        // Case order matters: T-SQL date types are checked before ANSI ones, then Bit or Boolean,
        // then Float or Double, then the numeric set. A null type fails every guard and yields
        // "default".
        switch (columnType)
        {
            case TSqlDateTimeType { DateTime: TSqlDateTimes dateTimes }:
                return dateTimes.Alias.Kind switch
                {
                    Miberia.Transact.Sql.Ast.Keyword.Date => "default_date",
                    Miberia.Transact.Sql.Ast.Keyword.Time => "default_time",
                    Miberia.Transact.Sql.Ast.Keyword.Datetimeoffset => "default_timestamptz",
                    _ => "default_datetime",
                };
            case SqlDateTimeType dateTimeType:
                return dateTimeType.DateTime switch
                {
                    SqlDate => "default_date",
                    SqlTime => "default_time",
                    SfTimestampTZ => "default_timestamptz",
                    _ => "default_datetime",
                };
            // With a null columnType, both comparisons are false, so a null type never matches
            // here.
            case var _ when columnType?.Value == SqlType.Bit || columnType?.Value == SqlType.Boolean:
                return "default_boolean";
            case var _ when columnType?.Value == SqlType.Float || columnType?.Value == SqlType.Double:
                return "default_float";
            case var _ when columnType is not null && NumericSqlTypes.Contains(columnType.Value):
                return "default_number";
            default:
                return "default";
        };
    }

    private static bool IsKnownFunction(string signature)
    {
        // Normalize against <sc-masking-separator>. PARTIAL(...) signatures may later
        // contain suffixes such as "partial<sc-masking-separator>Z".
        string function = signature.Split("<sc-masking-separator>", 2)[0];
        // The comparison is case-sensitive.
        return function == "default"
            || function == "random"
            || function == "partial"
            || function == "email";
    }
}
