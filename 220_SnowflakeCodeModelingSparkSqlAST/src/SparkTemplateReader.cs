/*
 * Builds the Spark table that maps each category name to the SparkConstants node kinds filed under
 * it. Setup is the only member and returns a new dictionary on each call. One kind may sit under
 * several keys, so the lists overlap rather than forming a strict tree. Each key is added exactly
 * once, which Dictionary.Add requires.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST;

[ExcludeFromCodeCoverage]
public class SparkTemplateReader : Miberia.AnsiSql.AST.SqlTemplateReader
{
    /// <summary>
    /// Overrides the base reader's table source; string keys must match the category names spelled
    /// exactly, since lookups on Dictionary are case-sensitive by default.
    /// </summary>
    protected override Dictionary<string, int[]> Setup()
    {
        var result = new Dictionary<string, int[]>();
        // Each of these drop kinds is also listed again under Compound below, so a kind can be
        // found from either key.
        result.Add("DropAction", new int[] {
            SparkConstants.DropConstraint,
            SparkConstants.DropForeignKey,
            SparkConstants.DropPartition,
            SparkConstants.DropPrimaryKey,
            SparkConstants.DropRowFilter
        });
        // Atom lists Keyword and Operator together with their members, such as BinaryOperator and
        // the nine keyword kinds, so this list is flattened and not derived from the lists below.
        result.Add("Atom", new int[] {
            SparkConstants.Keyword,
            SparkConstants.AlterChangeKeyword,
            SparkConstants.Operator,
            SparkConstants.BinaryOperator,
            SparkConstants.DatabaseSchemaKeyword,
            SparkConstants.DescOrDescribeKeyword,
            SparkConstants.FunctionKindKeyword,
            SparkConstants.OverwriteIntoKeyword,
            SparkConstants.Punctuator,
            SparkConstants.SetDropKeyword,
            SparkConstants.ShallowDeepKeyword,
            SparkConstants.TablesViewsKeyword,
            SparkConstants.FromOrInKeyword
        });
        result.Add("Ident", new int[]
        {
            SparkConstants.DelimitedIdent
        });
        // The same nine keyword kinds that appear in Atom, and no others; adding a keyword kind
        // here without adding it to Atom would make the two lists disagree.
        result.Add("Keyword", new int[] {
            SparkConstants.AlterChangeKeyword,
            SparkConstants.DatabaseSchemaKeyword,
            SparkConstants.DescOrDescribeKeyword,
            SparkConstants.FunctionKindKeyword,
            SparkConstants.OverwriteIntoKeyword,
            SparkConstants.SetDropKeyword,
            SparkConstants.ShallowDeepKeyword,
            SparkConstants.TablesViewsKeyword,
            SparkConstants.FromOrInKeyword
        });
        result.Add("Operator", new int[] {
            SparkConstants.BinaryOperator
        });
        result.Add("Expr", new int[] {
            SparkConstants.BinaryExpr,
            SparkConstants.QueryParameter
        });
        // IntegerDivision is filed under both CalculationOperationBase and BinaryOperationBase,
        // each as its only entry.
        result.Add("CalculationOperationBase", new int[] {
            SparkConstants.IntegerDivision
        });
        result.Add("BinaryOperationBase", new int[] {
            SparkConstants.IntegerDivision
        });
        result.Add("PivotColumnList", new int[] {
            SparkConstants.PivotColumnName,
            SparkConstants.PivotColumnNameList
        });
        result.Add("SelectBodyClause", new int[] {
            SparkConstants.Pivot,
            SparkConstants.SelectExceptClause
        });
        // The widest list: it repeats the five drop kinds, the two pivot column kinds and the two
        // local variable set kinds that also appear under DropAction, PivotColumnList and SetItem.
        result.Add("Compound", new int[] {
            SparkConstants.NoRelyConstraint,
            SparkConstants.DropConstraint,
            SparkConstants.DropForeignKey,
            SparkConstants.DropPartition,
            SparkConstants.DropPrimaryKey,
            SparkConstants.DropRowFilter,
            SparkConstants.WithSerdeProperties,
            SparkConstants.AlterViewOwnerTo,
            SparkConstants.AnalyzeTable,
            SparkConstants.ComputeStatistics,
            SparkConstants.ComputeStatisticsOptions,
            SparkConstants.ForClause,
            SparkConstants.PartitionClause,
            SparkConstants.WithDatabaseProperties,
            SparkConstants.TableCloneClause,
            SparkConstants.Location,
            SparkConstants.TableContentsSourceOption,
            SparkConstants.DataSourceOptions,
            SparkConstants.PivotColumnName,
            SparkConstants.PivotColumnNameList,
            SparkConstants.PivotInClause,
            SparkConstants.ConcatStat,
            SparkConstants.DatabaseProperties,
            SparkConstants.LocalVariableSet,
            SparkConstants.LocalVariableSetParen,
            SparkConstants.MaskClause,
            SparkConstants.Options,
            SparkConstants.PartitionLocation,
            SparkConstants.Refresh,
            SparkConstants.RowFilter,
            SparkConstants.RowFilterStatement,
            SparkConstants.Using,
            SparkConstants.UsingColumns,
            SparkConstants.ZOrderClause
        });
        result.Add("PositionIdentifier", new int[] {
            SparkConstants.PositionIdentifierAfter,
            SparkConstants.PositionIdentifierFirst
        });
        result.Add("SetItem", new int[] {
            SparkConstants.LocalVariableSet,
            SparkConstants.LocalVariableSetParen
        });
        // CreateWidget and RemoveWidget are the statement kinds whose nodes the provider's widget
        // delegates handle.
        result.Add("Stat", new int[] {
            SparkConstants.Optimize,
            SparkConstants.Statement,
            SparkConstants.CreateWidget,
            SparkConstants.RemoveWidget
        });
        // The caller receives its own new dictionary, so changes to it do not affect later calls.
        return result;
    }
}
