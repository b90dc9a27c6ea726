/*
 * Creates a ParameterSymbol for each procedure parameter node. The symbol is keyed by the
 * parameter's simple-qualified name. It holds the type the context's type analyzer builds from the
 * declared data type, the parameter mode read from the node, and the default value's expression
 * value. Each node yields exactly one SymbolData, so one parameter maps to one symbol.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Transact.Loader
{
    [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
    public class TSqlParameterLoader : SymbolLoaderDelegate<TSqlProcedureParameter, TSqlSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override IEnumerable<SymbolData> CreateSymbolData(
            TSqlProcedureParameter node,
            TSqlSymbolLoaderContext ctx)
        {
            var name = node.Name;
            yield return new SymbolData(name.Value.GetName(NameFormat.SimpleQualified));
        }

        protected override ISymbol CreateSymbol(TSqlProcedureParameter node, TSqlSymbolLoaderContext ctx, ref SymbolData data)
        {
            // The null-conditional gives a null default when the parameter declares none.
            var defaultValue = node.GetDefaultValue()?.GetExpressionValue();
            return new ParameterSymbol(data.Key, data.Name, ctx.TypeAnalyzer.CreateType(node.DataType), node.GetParameterMode(), defaultValue);
        }
    }
}
