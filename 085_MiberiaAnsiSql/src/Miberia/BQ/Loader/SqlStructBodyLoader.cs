/*
 * Builds a struct-field scope from SqlStructBody nodes and is exported through MEF for both
 * partial and full semantic analysis. The scope is named after the field's simple-qualified name.
 * The symbol carries a type that the context's type analyzer builds from the node's data type.
 * Unnamed fields, and fields met while inside an array type definition, get no scope.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.BQ.Loader
{
	[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
	[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
	public class SqlStructBodyLoader : BaseScopeLoader<SqlStructBody, SqlSymbolLoaderContext>
	{
		public override int Priority => 0;

		protected override IEnumerable<ScopeData> CreateScopeData(SqlStructBody node, SqlSymbolLoaderContext ctx)
		{
			return new[] { new ScopeData(node.FieldName.Value?.GetName(NameFormat.SimpleQualified) ?? string.Empty) };
		}

		protected override IScopeSymbol CreateScope(SqlStructBody node, SqlSymbolLoaderContext ctx, ref ScopeData data)
		{
			var structType = ctx.TypeAnalyzer.CreateType(node.DataType);
			return new StructSymbol(data.Key, data.Name, structType);
		}

		protected override bool IsApplicable(SqlStructBody node, SqlSymbolLoaderContext ctx, ScopeData data)
		{
			return node.FieldName.HasValue && !ctx.IsInsideArrayTypeDefinition;
		}
	}
}
