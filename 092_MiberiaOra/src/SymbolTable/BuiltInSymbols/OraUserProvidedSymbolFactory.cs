/*
 * The Oracle version of the user-provided symbol loader. It uses the same Oracle key factory and
 * MEF "Oracle" provider import as the built-in factory. Type strings are turned into symbol types
 * through the base helper, with OraType as the type argument.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Collections.Generic;

using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Ora.Sql.Ast;

using Miberia.Ora.SymbolTable.BuiltInSymbols.Providers;

namespace Miberia.Ora.SymbolTable.BuiltInSymbols
{
  [Export]
  public class OraUserProvidedSymbolFactory : UserProvidedSymbolLoader
  {
    #region implemented abstract members of UserProvidedSymbolLoader

    public override SqlSymbolKeyFactory KeyFactory { get; } = OraSymbolKeyFactory.Instance;

    /// <summary>
    /// Filled by MEF with every ISymbolProvider exported under "Oracle", such as the package,
    /// database link and varray providers.
    /// </summary>
    [ImportMany("Oracle", AllowRecomposition = true)]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }

    public override SqlSymbolType CreateSqlSymbolType(string stringType, IData symbolData)
    {
      var oraType = CreateSqlSymbolType<OraType>(stringType, symbolData);
      return oraType;
    }

    #endregion

  }
}
