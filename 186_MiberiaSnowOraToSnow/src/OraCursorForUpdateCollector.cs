using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  ///   Collects for update cursor clause.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraCursorForUpdateCollector : OraBaseAssessmentCollector<OraForUpdateClause>
  {
    protected override string Key => "CursorForUpdate";

    protected override bool IsApplicable(OraForUpdateClause node, OraPreConversionAssessmentContext ctx) => ctx.GetParents().HasOfType<OraPlCursorDefinition>(ctx);
  }

}
