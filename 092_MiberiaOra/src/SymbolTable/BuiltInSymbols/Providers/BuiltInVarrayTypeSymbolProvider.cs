/*
 * Turns a VARRAY_TYPE data record into a symbol. The record's name, schema, size limit and element
 * type are read into an Oracle varray custom type. That type is wrapped in a top-level custom type
 * symbol, so the varray can be looked up by its plain name and schema.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.SymbolTable.BuiltInSymbols.Providers
{
  [Export("Oracle", typeof(ISymbolProvider))]
  public class BuiltInVarrayTypeSymbolProvider : ScopeSymbolProvider
  {
    private const string ElementTypeField = "ELEMENTTYPE";
    private const string SizeLimitField = "SIZELIMIT";

    public override string Type { get { return "VARRAY_TYPE"; } }

    protected override IScopeSymbol CreateSymbol(IData data,
                                                ISymbolKey key,
                                                SymbolLoader factory)
    {
      var name = data.GetSymbolName();
      var schema = data.GetSymbolSchema();
      // The varray keeps the qualified name: schema "HR" and name "NUMS" give "HR.NUMS". With an
      // empty or null schema, the plain name is kept.
      var fullName = name;
      if (!String.IsNullOrEmpty(schema))
      {
        fullName = schema + "." + name;
      }
      // If SIZELIMIT is missing or not an integer, TryParse leaves size at 0.
      Int32.TryParse(data.GetValue(SizeLimitField), System.Globalization.NumberStyles.Integer,
                             System.Globalization.CultureInfo.InvariantCulture, out var size);
      var varrayType
        = new OraPlVarrayCustomTypeSymbol(key, fullName, factory.CreateSqlSymbolType(ElementTypeField, data) , size);

      // The wrapper gets the unqualified name and the schema as separate values, unlike the inner
      // varray, which holds the joined full name.
      return new SqlTopLevelCustomTypeSymbol(key, name, schema, varrayType, factory.IsBuiltIn);
    }
  }
}
