// Added: the missing half of the partial OraCrossJoin.Builder (its constructor, which NodeFactory.CreateBuilder
// calls); written from the half in the class's own file: the builder starts from its origin's members (the optional keywords stay unset: null keeps the origin's).
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraCrossJoin
	{
		public new partial class Builder
		{
			public Builder(OraCrossJoin origin = null) : base(origin)
			{
				if (origin != null)
				{
					tableReference2.Value = origin.TableReference2.GetValueOrDefault();
				}
			}
		}
	}
}
