/*
 * Creates local variable symbols from a variable declaration node. CreateSymbolData yields one
 * SymbolData per declared name, keyed by its simple-qualified form. CreateSymbol builds each
 * LocalVariableSymbol from the node's declared data type, turned into a type by the context's type
 * analyzer. It also takes the first value assigned in the declaration as the default.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Transact.Loader
{
    /// <summary>
    /// Loader for local variables
    /// Similar to TSqlParameterLoader, but for local variables
    /// </summary>
    [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
    public class TSqlLocalVariableLoader : SymbolLoaderDelegate<TSqlLocalVariableDeclare, TSqlSymbolLoaderContext>
    {
        public override int Priority => 1;

        protected override IEnumerable<SymbolData> CreateSymbolData(
            TSqlLocalVariableDeclare node,
            TSqlSymbolLoaderContext ctx)
        {
            // A declaration listing several names gives several SymbolData entries, one for each
            // name in Names order.
            return node.VariablesNames.Names
                .Select(variablesName => new SymbolData(variablesName.GetName(NameFormat.SimpleQualified)));
        }

        protected override ISymbol CreateSymbol(TSqlLocalVariableDeclare node, TSqlSymbolLoaderContext ctx, ref SymbolData data)
        {
            // The node's DataType value is expected to be a SqlDataTypeAttribute; any other value
            // makes type null here, and the next line then fails on it.
            var type = (node.DataType.Value as SqlDataTypeAttribute)!;
            var dataType = ctx.TypeAnalyzer.CreateType(type.DataType!);
            // FirstOrDefault gives null when the declaration assigns nothing.
            var defaultValue = node.GetAssignedValues().FirstOrDefault();
            return new LocalVariableSymbol(data.Key, data.Name, dataType, false, defaultValue);
        }
    }
}
