/*
 * Uses the shared single-access function replacer with a PostgreSQL mapper set in the constructor.
 * It is exported only for the GP, Pg and RS to Snow conversions.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgSingleAccessFunctionReplacer : SqlSingleAccessFunctionReplacer
{
   public PgSingleAccessFunctionReplacer()
   {
      SingleAccessFunctionMapper = new PgSingleAccessFunctionMapper();
   }
}
