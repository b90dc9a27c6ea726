/*
 * Has no members of its own: BaseRemoveNodeReplacer does the work for SqlWindowClause nodes in
 * both the TSql and Sy pipelines.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select
{
    [Export ("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWindowClauseReplacer : BaseRemoveNodeReplacer<SqlWindowClause, TSqlToSnowContext>
    {
    }
}
