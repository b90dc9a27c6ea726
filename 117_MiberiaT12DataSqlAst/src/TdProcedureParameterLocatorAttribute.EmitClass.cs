/*
 * Copy hides the base Copy. It copies LocatorIndication with the same token source, builds a new
 * attribute around that copy through TdEmit, and then records the new node with TrackCopy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdProcedureParameterLocatorAttribute : TdProcedureParameterAttribute
	{
		[ExcludeFromCodeCoverage]
		public new TdProcedureParameterLocatorAttribute Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateProcedureParameterLocatorAttribute(LocatorIndication.Copy(trackerTokenSource));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
	}
}
