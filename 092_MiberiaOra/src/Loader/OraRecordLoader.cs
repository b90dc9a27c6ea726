/*
 * Registers a PL/SQL record type definition as a custom type scope named by the type's qualified
 * name. The record's field names are collected, in declaration order, into an immutable list
 * inside an OraRecordCustomTypeSymbol. That symbol is then embedded in the scope symbol under the
 * scope's key and name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using Miberia.Ora.SymbolTable;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraRecordLoader : BaseScopeLoader<OraPlRecordTypeDefinition, OraSymbolLoaderContext>
    {
        public override int Priority => 0;

        protected override IEnumerable<ScopeData> CreateScopeData(OraPlRecordTypeDefinition node, OraSymbolLoaderContext ctx)
        {
            return new[] { new ScopeData(node.TypeName.GetName(NameFormat.SimpleQualified)) };
        }

        protected override IScopeSymbol CreateScope(OraPlRecordTypeDefinition node, OraSymbolLoaderContext ctx, ref ScopeData data)
        {
            // Only the field names are kept here; the field data types are not read.
            var fields = node.FieldDefinition.Select(field => field.Field.GetName(NameFormat.SimpleQualified)).ToImmutableList();
            var sqlType = new OraRecordCustomTypeSymbol(data.Name, fields);

            return new SqlEmbeddedCustomTypeSymbol(data.Key, data.Name, sqlType);
        }
    }
}
