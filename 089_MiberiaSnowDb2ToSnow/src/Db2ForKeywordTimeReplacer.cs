using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Db2ToSnow {
    /// <summary>
    /// FOR ... TIME fetch clauses are commented out with a warning.
    /// </summary>
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2ForKeywordTimeReplacer : BaseCommentOutEwiReplacer<SqlForKeywordTime, Db2ToSnowContext > {


        protected override IssueName IssueToApply(SqlForKeywordTime node, Db2ToSnowContext ctx) {
            return IssueName.FetchTimeNotSupported;
        }
    }
}
