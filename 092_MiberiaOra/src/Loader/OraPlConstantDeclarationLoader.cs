/*
 * Loads a PL/SQL constant declaration as a constant symbol named by the constant's simple
 * qualified name and typed through the context's type analyzer.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.Ora.SymbolTable;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraPlConstantDeclarationLoader : SymbolLoaderDelegate<OraPlConstantDeclaration, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override IEnumerable<SymbolData> CreateSymbolData(OraPlConstantDeclaration node, OraSymbolLoaderContext ctx)
        {
            yield return new SymbolData(node.ConstantName.GetName(NameFormat.SimpleQualified));
        }

        protected override ISymbol CreateSymbol(OraPlConstantDeclaration node, OraSymbolLoaderContext ctx, ref SymbolData data)
        {
            // A type is taken only when the declared type is a direct data type reference. For any
            // other attribute form, sqlDataType is null, and that null is what reaches CreateType.
            var sqlDataType = ((node.DataType as OraPlDataTypeAttributeRef)?.DataType);
            var dataType = ctx.TypeAnalyzer.CreateType(sqlDataType);
            return new OraConstantSymbol(data.Key, data.Name, dataType);
        }
    }
}
