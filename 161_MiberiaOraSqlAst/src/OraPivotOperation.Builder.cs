// Added: the missing half of the partial OraPivotOperation.Builder (its constructor, which NodeFactory.CreateBuilder
// calls); written from the half in the class's own file: the builder starts from its origin's members (xml stays unset: null keeps the origin's).
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraPivotOperation
	{
		public new partial class Builder
		{
			public Builder(OraPivotOperation origin = null) : base(origin)
			{
				if (origin != null)
				{
					pivotUnpivot = origin.PivotUnpivot;
					aggregateFunctionList = origin.AggregateFunctionList;
					@for.Value = origin.For;
					withAggregateFunctionList.Value = origin.WithAggregateFunctionList.GetValueOrDefault();
					asDerivedTableName.Value = origin.AsDerivedTableName.GetValueOrDefault();
					derivedColumnList.Value = origin.DerivedColumnList.GetValueOrDefault();
				}
			}
		}
	}
}
