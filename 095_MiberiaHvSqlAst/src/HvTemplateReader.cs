/*
 * Supplies this dialect's grouping table to the SqlTemplateReader base class. Setup builds a
 * dictionary that maps 12 group names to arrays of HvConstants codes and returns it for the base
 * class to use. The groups overlap: apart from Keyword, UnaryExpr and BinaryOperation, every code
 * in a narrow group also appears in the 40-entry Compound group. For example, StoredAsFileType is
 * listed under both StoredOption and Compound.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// ExcludeFromCodeCoverage makes coverage tools skip this class; Setup only assembles constant
    /// data and has no branches.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HvTemplateReader : SqlTemplateReader
    {
        /// <summary>
        /// A new dictionary and new arrays are built on every call, so a caller that changes the
        /// returned table does not affect later calls. The collection initializer adds entries
        /// through Add, so repeating a group name would throw ArgumentException as soon as Setup
        /// runs. Codes listed twice inside one array are not rejected.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            //First level of node cuts.
            var structures = new Dictionary<string, int[]>
            {
                { "Keyword", new[]
                {
                    HvConstants.AsByKeyword,
                    HvConstants.CursorAttributeKeyword,
                    HvConstants.DbSchemaConnectorKeyword,
                    HvConstants.DefinedTerminatedKeyword,
                    HvConstants.ExtendedFormattedKeyword,
                    HvConstants.OverwriteIntoKeyword,
                    HvConstants.ProcedureProcKeyword,
                    HvConstants.RecordReaderOrWriterKeyword,
                    HvConstants.RowTypeTypeKeyword,
                    HvConstants.SemiAntiKeyword,
                    HvConstants.SetUnsetKeyword,
                    HvConstants.StoredAsKeyword
                }},
                { "EnableOrDisable", new[]
                {
                    HvConstants.DisableOption,
                    HvConstants.EnableOption
                }},
                { "StoredOption", new[]
                {
                    HvConstants.InputFormat,
                    HvConstants.StoredAsFileType,
                    HvConstants.StoredByBody
                }},
                { "RowFormatDelimitedOption", new[]
                {
                    HvConstants.DelimitedCollection,
                    HvConstants.DelimitedFields,
                    HvConstants.DelimitedLines,
                    HvConstants.DelimitedMapKeys,
                    HvConstants.DelimitedNull,
                }},
                { "RowFormatOption", new[]
                {
                    HvConstants.RowFormatDelimited,
                    HvConstants.RowFormatSerde,
                }},
                { "AllocateCursorProcedureOrResult", new[]
                {
                    HvConstants.AllocateCursorProcedure,
                    HvConstants.AllocateCursorResult
                }},
                { "QueryOrExpression", new[]
                {
                    HvConstants.Expression,
                    HvConstants.Query
                }},
                { "Describe", new[]
                {
                    HvConstants.DescribeDatabase,
                    HvConstants.DescribeTable
                }},
                { "UnaryExpr", new[]
                {
                    HvConstants.NotSymbolOperator
                }},
                { "BinaryOperation", new[]
                {
                    HvConstants.BitwiseExpr,
                    HvConstants.DivExpr,
                    HvConstants.DoubleEqlExpr,
                    HvConstants.EqualExpr,
                    HvConstants.Regexp
                }},
                { "Compound", new[]
                {
                    HvConstants.IgnoreProtection,
                    HvConstants.AnalyzeTable,
                    HvConstants.ComputeStatistics,
                    HvConstants.ForClause,
                    HvConstants.DisableOption,
                    HvConstants.EnableOption,
                    HvConstants.WithSerdeProperties,
                    HvConstants.InputFormat,
                    HvConstants.SortedBy,
                    HvConstants.StoredAsFileType,
                    HvConstants.StoredByBody,
                    HvConstants.DelimitedCollection,
                    HvConstants.DelimitedFields,
                    HvConstants.DelimitedLines,
                    HvConstants.DelimitedMapKeys,
                    HvConstants.DelimitedNull,
                    HvConstants.DelimitedOptionBody,
                    HvConstants.Escaped,
                    HvConstants.RowFormatDelimited,
                    HvConstants.RowFormatSerde,
                    HvConstants.AllocateCursorProcedure,
                    HvConstants.AllocateCursorResult,
                    HvConstants.Expression,
                    HvConstants.Query,
                    HvConstants.DescribeDatabase,
                    HvConstants.DescribeTable,
                    HvConstants.ComputeStats,
                    HvConstants.InvalidateMetadata,
                    HvConstants.LoadData,
                    HvConstants.Refresh,
                    HvConstants.Comment,
                    HvConstants.LocalVariableSet,
                    HvConstants.LocalVariableSetParen,
                    HvConstants.PartitionClause,
                    HvConstants.RecordReaderWriterClass,
                    HvConstants.ShowPartitions,
                    HvConstants.TableProperties,
                    HvConstants.JvmBooleanFlag,
                    HvConstants.JvmCustomFlag,
                    HvConstants.DataTypeArray
                }},
                { "SetItem", new[]
                {
                    HvConstants.LocalVariableSet,
                    HvConstants.LocalVariableSetParen
                }}
            };

            // Returns the table as built. Each array keeps the order it is written in, and a code
            // shared between groups, such as LocalVariableSet in both Compound and SetItem, stays
            // in every group it is listed in.
            return structures;
        }
    }
}
