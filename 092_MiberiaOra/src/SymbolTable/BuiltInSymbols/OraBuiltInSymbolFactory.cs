/*
 * The Oracle version of the built-in symbol factory. It supplies the Oracle symbol key factory and
 * receives every symbol provider exported under the "Oracle" contract through MEF. Symbol types
 * are built with OraType as the type argument of the base generic helper.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable.BuiltInSymbols.Providers;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Ora.SymbolTable.BuiltInSymbols
{
  [Export]
  public class OraBuiltInSymbolFactory : SqlBuiltInSymbolFactory
  {
    #region implemented abstract members of SqlBuiltInSymbolFactory

    public override SqlSymbolKeyFactory KeyFactory { get; } = OraSymbolKeyFactory.Instance;

    /// <summary>
    /// AllowRecomposition lets MEF replace this provider set if the catalog changes after
    /// composition.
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
