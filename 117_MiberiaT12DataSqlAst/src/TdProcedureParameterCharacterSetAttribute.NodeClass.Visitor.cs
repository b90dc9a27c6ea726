/*
 * Describes the node's shape to generic tree walkers. AstType uses the same constant as the
 * builder's TypeId, SlotCount is one, and GetSlot maps index 0 to CharacterSetPhrase and throws
 * for any other index.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdProcedureParameterCharacterSetAttribute : TdProcedureParameterAttribute
	{
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.ProcedureParameterCharacterSetAttribute; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
			    return slot.Fill(this.CharacterSetPhrase);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
	}
}
