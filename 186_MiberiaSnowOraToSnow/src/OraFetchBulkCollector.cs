using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects Issues related to Fetch Bulk execution.
  /// Fetch Bulk is not supported by SnowFlake.
  /// </summary>
  /// <remarks>
  /// <para>  
  /// <seealso href="https://docs.oracle.com/en/database/oracle/oracle-database/19/lnpls/FETCH-statement.html#GUID-76126F76-E34B-4788-A495-5C532A72F1E0"/>
  /// </para>
  /// </remarks>
#if USE_EXT_COMP 
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraFetchBulkCollector : OraBaseAssessmentCollector<OraFetchBulkCollect>
  {
    protected override string Key => "FetchBulk";
  }
}
