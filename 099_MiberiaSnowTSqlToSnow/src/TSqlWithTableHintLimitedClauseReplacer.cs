/*
 * Registers, under both contracts, a replacer for TSqlWithTableHintLimitedClause that adds no
 * members. All behaviour comes from BaseRemoveNodeReplacer with this clause type and the T-SQL
 * context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.VisualBasic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithTableHintLimitedClauseReplacer : BaseRemoveNodeReplacer<TSqlWithTableHintLimitedClause, TSqlToSnowContext>
    { }
}
