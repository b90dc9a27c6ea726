using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow {
  // This rule do the following transformations:
  //
  // From:
  // SELECT a FROM table1;
  // ;

  // To:
  // SELECT a FROM table1
  [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class SqlEmptyStatReplacer : BaseRemoveNodeReplacer<SqlEmptyStat, ToSnowContext> {

  }
}
