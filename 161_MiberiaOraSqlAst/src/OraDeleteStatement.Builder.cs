// Added: the missing half of the partial OraDeleteStatement.Builder (its constructor, which NodeFactory.CreateBuilder
// calls); written from the half in the class's own file: the builder starts from its origin's members.
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraDeleteStatement
	{
		public partial class Builder
		{
			public Builder(OraDeleteStatement origin = null) : base(origin)
			{
				if (origin != null)
				{
					fromClause.Value = origin.FromClause.GetValueOrDefault();
					where.Value = origin.Where.GetValueOrDefault();
					@using.Value = origin.Using.GetValueOrDefault();
					returningClause.Value = origin.ReturningClause.GetValueOrDefault();
					errorLogging.Value = origin.ErrorLogging.GetValueOrDefault();
				}
			}
		}
	}
}
