/*
 * Starts struct bookkeeping for an INSERT statement before its children are visited, handing the
 * struct preprocess manager the target table name and the STRUCT-typed columns that the insert
 * fills. When the insert lists its columns, only the listed columns whose resolved symbol has a
 * struct type are kept, and nested column types are flagged for evaluation. Otherwise every
 * struct-typed symbol in the table's scope is taken. The inherited AfterChildren then finalizes
 * the struct information once the subtree is done.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQInsertStatementPreProcess : BaseStructPreprocessDelegate<SqlInsertStatement, BQToSnowPreProcessContext>
    {
        protected override TopLevelType TopLevelType => TopLevelType.Insert;

        protected override void BeforeChildren(SqlInsertStatement node, BQToSnowPreProcessContext ctx)
        {
            var insertIntoBody = node.Body as SqlInsertIntoBody;
            // Falls back to an empty string, not null, when the body is not an INSERT INTO or the
            // target is not a plain name, so the object list below still gets exactly one entry.
            string referencedObject = (insertIntoBody?.InsertionTarget as SqlInsertionTargetName)?.InsertionTarget.GetName(NameFormat.SimpleQualified) ?? string.Empty;

            List<string> referencedObjects = new List<string> { referencedObject };

            List<string> referencedItems;
            bool evaluateNestedColumnTypes;

            // This is null when the insert source is not a VALUES constructor or has no column
            // list, and control then goes to the implicit branch.
            var columnList = (insertIntoBody?.InsertBody.Value as SqlInsertValuesConstructor)?.ColumnList.Value?.ColumnList;

            if (columnList?.Any() == true)
            {
                evaluateNestedColumnTypes = true;
                // This assigns the referenced items when the insertion explicitly specifies the columns to fill.
                referencedItems = new List<string>(columnList
                    .Where(column => IsStructTypedColumn(NameManipulationUtils.GetExpressionName(column, NameFormat.SimpleQualified), referencedObject, ctx))
                    .Select(column => NameManipulationUtils.GetExpressionName(column, NameFormat.SimpleQualified)));
            }
            else
            {
                // If the table's scope symbol is not found, the null-conditional chain yields null
                // and the ?? supplies an empty list instead.
                evaluateNestedColumnTypes = false;
                // This assigns the referenced items when the insertion implicitly specifies the columns to fill.
                referencedItems = new List<string>(ctx.SymbolResolver
                    .GetSymbol<Miberia.Common.SymbolTable.Interfaces.IScopeSymbol>(referencedObjects.First())
                    ?.NamedSymbols()
                    .Where(symbol => (symbol as Miberia.AnsiSql.SymbolTable.Interfaces.ISqlTypeSymbol)?.Type is Miberia.AnsiSql.SymbolTable.SqlStructSymbolType) // Only columns with the type STRUCT are needed.
                    .Select(symbol => symbol.Key.Key)
                 ?? Enumerable.Empty<string>());
            }

            // This replaces the base BeforeChildren, which passes only the top level type, with
            // the fuller overload; the base method is not called here.
            ctx.StructPreprocessManager.InitializeStructInformation(TopLevelType, referencedObjects, referencedItems, evaluateNestedColumnTypes);
        }

        /// <summary>
        /// Resolves the column as table plus "." plus column, e.g. target "ds.t" and column "s"
        /// give "ds.t.s"; it returns false when no symbol resolves or its type is not a struct.
        /// </summary>
        private bool IsStructTypedColumn(string name, string referencedObject, BQToSnowPreProcessContext ctx)
        {
            return ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ISqlTypeSymbol>(referencedObject + "." + name)?.Type
                 is Miberia.AnsiSql.SymbolTable.SqlStructSymbolType;
        }
    }
}
