/*
 * Adds inner-query access to the nested-query node by returning its Select member as
 * ISqlNestedQuery requires.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using AST = Miberia.Ora.Sql.Ast;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraNestedQuery : SqlSetQuery, ISqlNestedQuery
    {
		public ISqlQuery GetInnerQuery()
		{
			return Select;
		}
    }
}
