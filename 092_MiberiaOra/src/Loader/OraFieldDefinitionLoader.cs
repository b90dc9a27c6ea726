/*
 * Registers one symbol for each field of a PL/SQL record definition, named by the field's simple
 * qualified name. CreateSymbol resolves the declared data type through the context's type
 * analyzer. It then builds the field symbol with the key and name carried in the symbol data.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraFieldDefinitionLoader : SymbolLoaderDelegate<OraPlFieldDefinition, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override IEnumerable<SymbolData> CreateSymbolData(OraPlFieldDefinition node, OraSymbolLoaderContext ctx)
        {
            yield return new SymbolData(node.Field.GetName(NameFormat.SimpleQualified));
        }

        protected override ISymbol CreateSymbol(OraPlFieldDefinition node, OraSymbolLoaderContext ctx, ref SymbolData data)
        {
            var dataType = ctx.TypeAnalyzer.CreateType(node.DataType);
            return new OraFieldDefinitionSymbol(data.Key, data.Name, dataType);
        }
    }
}
