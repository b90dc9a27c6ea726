/*
 * Removes a T-SQL WITH table-hint clause through its remove-node base, except when the clause
 * belongs to an OPENJSON table-valued function call.
 */
using System;	 
using System.ComponentModel.Composition;	
using Zenletia.Common.Tools.Composition;	
using Miberia.AnsiSql.AST;	 
using Miberia.Snow.Common;	 
using Miberia.Transact.Sql.Ast;	 
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]	
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithTableHintClauseReplacer : BaseRemoveNodeReplacer<TSqlWithTableHintClause, TSqlToSnowContext>
    {
        private const string OpenJson = "OPENJSON";	

        protected override bool IsApplicable(TSqlWithTableHintClause node, TSqlToSnowContext context)	
        {
            // The name comparison ignores case, so "openjson" also keeps its WITH clause. A hint
            // under any other kind of parent is always handled.
            return context.Parent is not SqlTableValuedFunctionCall tableValuedFunctionCall
                || !tableValuedFunctionCall.Name.GetName(NameFormat.TSqlNameSymTable).Equals(OpenJson, StringComparison.OrdinalIgnoreCase);
        }
    }
}
