/*
 * A FullSemanticAnalysis AST delegate that creates a top-level scope for each wrapped CREATE
 * statement. The statement's own name is used as the scope name. The wrapped object's keyword is
 * mapped to an element kind stored on the resulting WrappedSymbol.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Loader;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.SymbolTable.Loader
{
  [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
  public class OraWrappedObjectLoader : TopLevelScopeLoader<OraCreateWrappedElement, OraSymbolLoaderContext>
  {

    /// <summary>
    /// Getter-only with no initializer, so the priority is always 0.
    /// </summary>
    public override int Priority
    {
      get;
    }

    protected override IScopeSymbol CreateScope(OraCreateWrappedElement node, OraSymbolLoaderContext ctx, ref ScopeData data)
    {
      return new WrappedSymbol(GetKind(node), data.Key, data.Name, data.Schema);
    }

    protected override IEnumerable<ISqlName> GetSymbolName(OraCreateWrappedElement node, OraSymbolLoaderContext ctx)
    {
      // A wrapped element has exactly one name.
      return new[] { node.Name };
    }


    /// <summary>
    /// The Oracle-specific keywords are cast to the ANSI Keyword type, so that every case label
    /// compares against the same enum as node.GetKind(). Any keyword not listed maps to
    /// UnknownObject.
    /// </summary>
    private static ElementKind GetKind(IOraWrappedElement node)
    {
      switch (node.GetKind())
      {
        case (Keyword)Miberia.Ora.Sql.Ast.Keyword.Package:
          return ElementKind.CreatePackage;
        case Keyword.Procedure:
          return ElementKind.CreateProcedure;
        case Keyword.Function:
          return ElementKind.CreateFunction;
        case (Keyword)Miberia.Ora.Sql.Ast.Keyword.Type:
          return ElementKind.CreateType;
      }
      return ElementKind.UnknownObject;
    }
  }
}
