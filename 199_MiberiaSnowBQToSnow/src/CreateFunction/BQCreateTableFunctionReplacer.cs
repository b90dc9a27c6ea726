/*
 * Fills in the RETURNS clause of BigQuery inline table-valued functions that were declared without
 * one. The node qualifies only when the symbol resolver classifies it as an inline table-valued
 * function and its returns clause is empty. The statement is then rebuilt around a TABLE(...)
 * return type whose columns come from that symbol. When the symbol has no columns, an empty
 * TABLE() type is emitted instead, with an EWI on the original function start.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow.CreateFunction
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCreateTableFunctionReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction, BQToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so composition supplies null when no matching BQ-&gt;Snow
        /// mapper is exported.
        /// </summary>
        private readonly ISqlDataTypeMapper DataTypeMapper;
        /// <summary>
        /// Prefix for the names given to unnamed result columns; GetReturnsClause appends a running
        /// number to it.
        /// </summary>
        private const string DefaultReturnColumnName = "return_column_name";

        [ImportingConstructor]
        public BQCreateTableFunctionReplacer(
            [Import("BQ->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper
        )
        {
            DataTypeMapper = dataTypeMapper;
        }

        protected override bool IsApplicable(SqlCreateFunction node, BQToSnowContext context)
        {
            var symbol = context.SymbolResolver.GetSymbol<IInlineTableValuedFunction>(node);
            // Both conditions must hold: a resolved symbol of the table-valued kind, and a
            // ReturnsClause that exists but carries no value.
            return symbol != null && node.ReturnsClause is { HasValue: false };
        }

        protected override bool ReplaceTopLevel(SqlCreateFunction node, BQToSnowContext ctx, out SqlCreateFunction result)
        {
            // Every part of the input statement is carried over unchanged except the returns
            // clause, which is rebuilt; the two null arguments leave those positions empty.
            var finalResult = Sf.CreateFunction(
                node.FunctionStart,
                node.SchemaQualifiedRoutineName,
                node.ParameterList.Value,
                CreateNewReturnsClause(node, ctx),
                node.Specs,
                null,
                null,
                node.DispathClause.Value,
                node.Body.Value
            );
            result = finalResult;
            return true;
        }

        private static SqlReturnsClause GetInvalidReturnsClause(SqlCreateFunction node, BQToSnowContext ctx)
        {
            var columnDefinitions = new SequenceBuilder<ISqlTableElement, SqlComma>();
            var invalidSqlReturnsClause = Sql.ReturnsClause(
                Sql.ReturnsDataType(
                Sql.TableType(
                    Sql.TableTypeColumnDefinition(
                        Sql.TableElementList(columnDefinitions.Build())))));

            // The EWI is anchored on the untransformed statement's FunctionStart, so the context's
            // original node is expected to be a SqlCreateFunction.
            var originalNode = ctx.OriginalNode as SqlCreateFunction;
            ctx.EwiProcessor.AddEwiDecoration(invalidSqlReturnsClause, originalNode.FunctionStart, ctx, IssueName.BQEwi086_InvalidSyntaxForTableValuedFunctionReturnType);

            return invalidSqlReturnsClause;
        }

        private SqlReturnsClause CreateNewReturnsClause(SqlCreateFunction node, BQToSnowContext ctx)
        {
            var orignal = ctx.OriginalNode as SqlCreateFunction;
            // Columns are read from the symbol of the original node, not from the node being
            // replaced.
            var temp = ctx.SymbolResolver.GetSymbol<IInlineTableValuedFunction>(orignal).Columns.ToList();
            var returnsClauseColumns = temp ?? new List<IColumnSymbol>();
            if (!returnsClauseColumns.Any())
            {
                return GetInvalidReturnsClause(node, ctx);
            }
            return GetReturnsClause(returnsClauseColumns, ctx);
        }

        private SqlReturnsClause GetReturnsClause(List<IColumnSymbol> columns, BQToSnowContext ctx)
        {
            var index = 0;
            var columnDefinitions = new SequenceBuilder<ISqlTableElement, SqlComma>();
            foreach (var column in columns)
            {
                // Each symbol type is first turned into an AST data type, then mapped to its
                // Snowflake form by the imported mapper.
                var dataType = DataTypeMapper.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(column.Type), ctx, false);
                // Only unnamed columns advance the counter, so columns (a, '', b, '') become a,
                // return_column_name_1, b, return_column_name_2.
                columnDefinitions.Add(Sql.ColumnDefinition(Sql.SimpleName(string.IsNullOrEmpty(column.Name) ? $"{DefaultReturnColumnName}_{++index}" : column.Name), dataType));
            }

            var returnsClauseWith = Sql.ReturnsClause(
                Sql.ReturnsDataType(
                    Sql.TableType(
                        Sql.TableTypeColumnDefinition(
                            Sql.TableElementList(columnDefinitions.Build())))));

            return returnsClauseWith;
        }
    }
}
