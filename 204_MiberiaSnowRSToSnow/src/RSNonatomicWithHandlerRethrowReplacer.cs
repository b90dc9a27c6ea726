using System;
using System.ComponentModel.Composition;
using System.Reflection;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))] 
public class RSNonatomicWithHandlerRethrowReplacer : MultiReplaceAstDelegate<RSNonAtomic, RSNonAtomic, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override bool IsApplicable(RSNonAtomic node, RSToSnowContext context)
	{
		// Only fires inside a @c SqlCreateProcedure that has an exception
		// handler or a bare @c RAISE. Blocks that start a transaction are
		// left to the transaction-control replacer.
		SqlCreateProcedure p = context.GetParents().FirstOfType<SqlCreateProcedure>(context);
		// A block outside any procedure never qualifies.
		if (p is null) return false;
		if (!RSDecorations.HasExceptionHandler(p, context.ItemInstance) && !RSDecorations.HasBareRaise(p, context.ItemInstance)) return false;
		return !RSDecorations.HasTransactionStart(node, context.ItemInstance);
	}

	protected override RSNonAtomic[] NewNodes(RSNonAtomic node, RSToSnowContext ctx)
	{
		// An empty result removes the block outright, so no comment-out issue is attached.
		return Array.Empty<RSNonAtomic>();
	}
}
