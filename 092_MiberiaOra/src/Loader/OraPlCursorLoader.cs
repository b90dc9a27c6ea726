/*
 * Opens one scope for each PL/SQL cursor definition. The scope is named by the cursor's name alone
 * and is represented by a cursor declaration symbol that takes its key and name from the scope
 * data.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraPlCursorLoader : BaseScopeLoader<OraPlCursorDefinition, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override IEnumerable<ScopeData> CreateScopeData(OraPlCursorDefinition node, OraSymbolLoaderContext ctx)
        {
            // This uses NameFormat.Simple, whereas the neighbouring loaders use SimpleQualified,
            // so the scope name is the bare cursor name.
            var objectName = node.CursorNameParameters.CursorName.GetName(NameFormat.Simple);
            return new[]{ new ScopeData( objectName) };
        }

        protected override IScopeSymbol CreateScope(OraPlCursorDefinition node, OraSymbolLoaderContext ctx, ref ScopeData data)
        {
            return new SqlCursorDeclareSymbol(data.Key, data.Name);
        }
    }
}
