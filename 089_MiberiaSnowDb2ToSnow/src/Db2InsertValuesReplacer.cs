/*
 * Matches DB2 VALUES clauses at high priority, but only when the context parent is an INSERT INTO
 * ... VALUES node, and returns each match unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2InsertValuesReplacer : SingleReplaceAstDelegate<Db2ValuesClause, Db2ValuesClause, Db2ToSnowContext>
{
	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override bool IsApplicable(Db2ValuesClause node, Db2ToSnowContext context)
		=> context.Parent is Db2InsertIntoValues;

	/// <summary>
	/// Returning the same instance leaves the tree as it was.
	/// </summary>
	protected override Db2ValuesClause NewNode(Db2ValuesClause node, Db2ToSnowContext ctx)
	{
		return node;
	}
}
