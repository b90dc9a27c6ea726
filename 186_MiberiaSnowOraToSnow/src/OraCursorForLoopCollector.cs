using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  ///   Collects cursor for loops declarations
  /// </summary>
#if USE_EXT_COMP 
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraCursorForLoopCollector : OraBaseAssessmentCollector<OraPlCursorForLoop>
  {
    protected override string Key => "CursorForLoop";
  }
}
