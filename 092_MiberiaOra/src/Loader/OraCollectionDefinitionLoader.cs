/*
 * Turns a collection type definition into a symbol-table scope named after the type. Its symbol is
 * an embedded custom type that wraps a varray, associative-array or nested-table type body. The
 * context's type analyzer builds the element type and, for associative arrays, the index type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Loader;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Ora.Loader
{
	[Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
	public class OraCollectionDefinitionLoader : BaseScopeLoader<OraPlCollectionTypeDefinition, OraSymbolLoaderContext>
	{

        public override int Priority => 0;

		protected override IEnumerable<ScopeData> CreateScopeData(OraPlCollectionTypeDefinition node, OraSymbolLoaderContext ctx)
		{
			string typeName = node.TypeName.GetName(NameFormat.SimpleQualified);
			yield return new ScopeData(typeName, false);
		}

		protected override IScopeSymbol CreateScope(OraPlCollectionTypeDefinition node, OraSymbolLoaderContext ctx, ref ScopeData data)
		{

			OraTypeAnalyzer typeAnalizer = (OraTypeAnalyzer)ctx.TypeAnalyzer;
			ISqlSymbolType scopeTypeBody;
			// The branches are tried in order. A definition start marks a varray; otherwise an
			// INDEX BY clause marks an associative array; with neither, the type is a nested
			// table.
			if (node.DefinitionValue.DefinitionStart.HasValue2)
			{
				// The varray size limit is the token text parsed as an int, so "10" gives a limit
				// of 10.
				var varrayStart = (OraCreateTypeVarrayStart)node.DefinitionValue.DefinitionStart.Value;
				scopeTypeBody = new OraPlVarrayCustomTypeSymbol(data.Key, data.Name, 
					typeAnalizer.CreateType(node.DefinitionValue.DefinitionDatatype),
					int.Parse(varrayStart.SizeLimit.Text));
			}
			else if (node.IndexByClause is { HasValue: true })
			{
				scopeTypeBody = new OraPlAssocArrayCustomTypeSymbol(data.Key, data.Name,
					typeAnalizer.CreateType(node.IndexByClause.Value?.DataType),
					typeAnalizer.CreateType(node.DefinitionValue.DefinitionDatatype));

			}
			else//nested table
			{
				scopeTypeBody = new OraPlNestedTableCustomTypeSymbol(data.Key, data.Name,
					typeAnalizer.CreateType(node.DefinitionValue.DefinitionDatatype));
			}
			
			
			return new SqlEmbeddedCustomTypeSymbol(data.Key, data.Name, scopeTypeBody);
		}

		
	}
}
