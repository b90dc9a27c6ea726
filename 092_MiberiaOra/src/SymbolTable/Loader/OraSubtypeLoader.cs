/*
 * A FullSemanticAnalysis AST delegate that turns each PL/SQL SUBTYPE definition into a
 * SubtypeSymbol. Subtypes declared through a %TYPE or %ROWTYPE attribute get an access symbol that
 * names the referenced element. All other subtypes get a concrete symbol type from the context's
 * type analyzer.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

using Miberia.Ora.Loader;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable.Loader
{
  [Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
  public class OraSubtypeLoader : SymbolLoaderDelegate<OraPlSubtypeDefinition, OraSymbolLoaderContext>
  {
    /// <summary>
    /// This property has no setter or initializer, so it is always 0.
    /// </summary>
    public override int Priority { get;  }

    protected override IEnumerable<SymbolData> CreateSymbolData(OraPlSubtypeDefinition node, OraSymbolLoaderContext ctx)
    {
      yield return new SymbolData(node.TypeName.GetName(NameFormat.SimpleQualified));
    }

    protected override ISymbol CreateSymbol(OraPlSubtypeDefinition node, OraSymbolLoaderContext ctx, ref SymbolData data)
    {
      if (node.DataType is OraPlTypeAttributeAccess typeAccess)
      {
        var className = typeAccess.Name.GetName(NameFormat.SimpleQualified);
        // For example, a name "EMP" with keyword text "ROWTYPE" gives the symbol name
        // "EMP%ROWTYPE", which is also used to build the key.
        var symbolName = className + "%" + typeAccess.Keyword.Text;
        var key = ctx.Factory.KeyFactory.CreateKey(symbolName);
        // Any keyword kind other than Type gives a row-type access symbol. Both access symbols
        // keep the class name as their reference element.
        var accessKind = typeAccess.Keyword.Kind != Miberia.Ora.Sql.Ast.Keyword.Type
                        ? (IOraAccessSymbol)new OraRowTypeAccessSymbol(key, symbolName, className) : new OraTypeAccessSymbol(key, symbolName, className);
        return new SubtypeSymbol(data.Key, data.Name, accessKind);
      }
      else
      {
       // If the data type is not an OraPlDataTypeAttributeRef, null is passed to CreateType.
       var dataType = (node.DataType as OraPlDataTypeAttributeRef)?.DataType;
       var subtypeDataType = ctx.TypeAnalyzer.CreateType(dataType);
        return new SubtypeSymbol(data.Key, data.Name, subtypeDataType);
      }
    }
  }
}
