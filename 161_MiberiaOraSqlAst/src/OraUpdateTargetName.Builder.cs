// Added: the missing half of the partial OraUpdateTargetName.Builder (its constructor, which NodeFactory.CreateBuilder
// calls); written from the half in the class's own file: the builder starts from its origin's members.
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraUpdateTargetName
	{
		public new partial class Builder
		{
			public Builder(OraUpdateTargetName origin = null) : base(origin)
			{
				if (origin != null)
				{
					nameTarget.Value = origin.NameTarget;
					partitionOrDblink.Value = origin.PartitionOrDblink.GetValueOrDefault();
					asCorrelationName.Value = origin.AsCorrelationName.GetValueOrDefault();
				}
			}
		}
	}
}
