/*
 * Registers a PL/SQL REF CURSOR type definition as a custom type scope named by the type's simple
 * qualified name. The scope symbol embeds an OraRefCursorTypeSymbol built from that name alone,
 * using the same embedded custom type wrapper that record types use.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Loader;

namespace Miberia.Ora.SymbolTable
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraRefCursorTypeLoader : BaseScopeLoader<OraPlRefCursorTypeDefinition, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override IEnumerable<ScopeData> CreateScopeData(OraPlRefCursorTypeDefinition node, OraSymbolLoaderContext ctx)
        {
            var typeName = node.TypeName.GetName(NameFormat.SimpleQualified);
            return new[] { new ScopeData(typeName) };
        }

        /// <summary>
        /// Nothing from the node beyond the name reaches the symbol, so every REF CURSOR type is
        /// represented only by its name.
        /// </summary>
        protected override IScopeSymbol CreateScope(OraPlRefCursorTypeDefinition node, OraSymbolLoaderContext ctx, ref ScopeData data)
        {
            var sqlType = new OraRefCursorTypeSymbol(data.Name);
            return new SqlEmbeddedCustomTypeSymbol(data.Key, data.Name, sqlType);
        }
    }
}
