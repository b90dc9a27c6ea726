using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// High-priority removal of a NONATOMIC block that starts a transaction
/// (the @c BEGIN TRANSACTION / @c COMMIT scaffolding). Runs before the
/// comment-out replacers so that it takes the node first.
/// </summary>
#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))] 
public class RSNonatomicWithTransactionControlReplacer : BaseRemoveNodeReplacer<RSNonAtomic, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

	protected override bool IsApplicable(RSNonAtomic node, RSToSnowContext context)
	{
		return RSDecorations.HasTransactionStart(node, context.ItemInstance);
	}

}
