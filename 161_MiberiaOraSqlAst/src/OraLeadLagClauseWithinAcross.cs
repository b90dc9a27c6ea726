/*
 * Abstract node type with no parts of its own, which OraLeadLagClauseWith derives from; every
 * constructor only forwards to OraCompound.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract class OraLeadLagClauseWithinAcross : OraCompound
	{
		public const string NodeName = "LeadLagClauseWithinAcross";

		/// <summary>
		/// The int argument is ignored, and 0 is always passed on to OraCompound.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWithinAcross(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWithinAcross(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWithinAcross(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// This overload always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWithinAcross(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLeadLagClauseWithinAcross(PlainAtom node)
			: base(node)
		{
		}
	}
}
