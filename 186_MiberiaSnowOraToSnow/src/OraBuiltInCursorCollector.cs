using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects usages of DBMS_SQL.OPEN_CURSOR, a built-in cursor-handling API, in the AST.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraBuiltInCursorCollector : OraBaseAssessmentCollector<SqlMemberAccessExpr>
  {
    /// <summary>
    /// Gets the key associated with this collection operation.
    /// </summary>
    protected override string Key => "BuiltInCursor";

    /// <summary>
    /// Determines whether the specified node and context are applicable for collection.
    /// </summary>
    /// <param name="node">The member access expression to check.</param>
    /// <param name="ctx">The pre-conversion assessment context.</param>
    /// <returns>True if the node is applicable; otherwise, false.</returns>
    protected override bool IsApplicable(SqlMemberAccessExpr node, OraPreConversionAssessmentContext ctx) =>
      node.GetName(NameFormat.Original).Equals("DBMS_SQL.OPEN_CURSOR", StringComparison.OrdinalIgnoreCase);
  }
}
