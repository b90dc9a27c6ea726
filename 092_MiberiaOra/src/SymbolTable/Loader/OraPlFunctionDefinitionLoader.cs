/*
 * A FullSemanticAnalysis AST delegate that opens a scope for each PL/SQL function definition and
 * builds its function symbol. The scope is named by the function's simple qualified name within
 * the current top-level schema and object. The symbol's settings come from the parent chain in the
 * loader context. The nearest DDL code unit gives the parent element kind, and the presence of an
 * embedded object definition ancestor decides whether the function is treated as embedded.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;


using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Loader;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Ora.SymbolTable.Loader
{
  [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
  public class OraPlFunctionDefinitionLoader : BaseScopeLoader<OraPlFunctionDefinition, OraSymbolLoaderContext>
  {
    /// <summary>
    /// Priority 1 orders this delegate relative to other extensible AST delegates.
    /// </summary>
    public override int Priority => 1;

    protected override IEnumerable<ScopeData> CreateScopeData(OraPlFunctionDefinition node, OraSymbolLoaderContext ctx)
    {
      var name = node.Heading.Name.GetName(NameFormat.SimpleQualified);
      // Yields a single scope entry. A function named "CALC" inside top-level object "PKG" of
      // schema "HR" gets the name "CALC" with schema "HR" and top-level name "PKG".
      yield return new OraScopeData(name, ctx.CurrentTopLevelSchema, ctx.CurrentTopLevelName);
    }

    protected override IScopeSymbol CreateScope(OraPlFunctionDefinition node, OraSymbolLoaderContext ctx, ref ScopeData data)
    {
      var parentNodes = ctx.GetParents();
      // Looks for the first parent that is both a code unit and a DDL node. That parent becomes
      // null through the "as" cast if it is not an ISqlReferencingElement.
      var parentCtx = parentNodes.FirstOrDefault(ctx, (OraSymbolLoaderContext _, Compound parent) =>
      {
        if (parent is ISqlCodeUnit codeUnit && codeUnit is ISqlDdl)
          return true;
        return false;
      }) as ISqlReferencingElement;
      // With no matching parent, the kind falls back to UnknownObject.
      var parentKind = parentCtx?.GetElementKind() ?? ElementKind.UnknownObject;

      parentNodes = ctx.GetParents();
      // Any ancestor that is an embedded object definition marks the function as embedded. The
      // built-in flag is simply its opposite.
      var isEmbedded = parentNodes.Any(ctx, (OraSymbolLoaderContext _, Compound parent) => parent is ISqlEmbeddedObjectDefinition);
      var isBuiltIn = !isEmbedded;

      // The return type is null when the return clause is not a SqlReturnsDataType, and that null
      // is passed to CreateType.
      var returnType = (node.GetHeading().ReturnClause.ReturnsType as SqlReturnsDataType)?.DataType;
      return new PlFunctionSymbol(data.Key,
                                    data.Name,
                                    ctx.CurrentTopLevelSchema,
                                    ctx.TypeAnalyzer.CreateType(returnType),
                                    false,
                                    null,
                                    isEmbedded ? string.Empty : ctx.CurrentTopLevelName,
                                    hasOnlyOneNestingLevel: isBuiltIn, 
                                    parentKind: parentKind);
    }
  }
}
