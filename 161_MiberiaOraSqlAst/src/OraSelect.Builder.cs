// Added: the missing half of the partial OraSelect.Builder (its constructor, which NodeFactory.CreateBuilder
// calls); written from the half in the class's own file: the builder starts from its origin's members.
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraSelect
	{
		public new partial class Builder
		{
			public Builder(OraSelect origin = null) : base(origin)
			{
				if (origin != null)
				{
					selectBody.Value = origin.SelectBody;
					orderBy.Value = origin.OrderBy.GetValueOrDefault();
					resultOffset.Value = origin.ResultOffset.GetValueOrDefault();
					fetchFirstClause.Value = origin.FetchFirstClause.GetValueOrDefault();
					forUpdateClause.Value = origin.ForUpdateClause.GetValueOrDefault();
				}
			}
		}
	}
}
