/*
 * Copy builds a new character-set attribute through TdEmit, using this node's CharacterSetPhrase
 * when no replacement is passed, and records the new node against this one with TrackCopy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdProcedureParameterCharacterSetAttribute : TdProcedureParameterAttribute
	{
		[ExcludeFromCodeCoverage]
		public TdProcedureParameterCharacterSetAttribute Copy(global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType characterSetPhrase = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateProcedureParameterCharacterSetAttribute(characterSetPhrase ?? CharacterSetPhrase);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
	}
}
