// Added: the missing half of the partial OraCreateTriggerStart.Builder (its constructor, which
// NodeFactory.CreateBuilder calls); written from the half in OraCreateTriggerStart.cs: the builder
// starts from its origin's members.
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraCreateTriggerStart
	{
		public new partial class Builder
		{
			public Builder(OraCreateTriggerStart origin = null) : base(origin)
			{
				if (origin != null)
				{
					orReplace.Value = origin.OrReplace.GetValueOrDefault();
					editionableKeyword = origin.EditionableKeyword.GetValueOrDefault();
					name.Value = origin.Name;
				}
			}
		}
	}
}
