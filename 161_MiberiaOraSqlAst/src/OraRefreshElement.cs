/*
 * Abstract base for the elements held in OraMaterializedViewRefresh.RefreshElements;
 * OraRefreshMethod is one such element. It holds no children and only forwards each constructor
 * form to OraCompound, which includes normal, located, error and raw-text nodes.
 */
#nullable enable
using System.Collections.Immutable; 

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	#region Node Class
	/// <summary>OracleDB compound node.</summary>
	public abstract class OraRefreshElement : OraCompound
	{
		public const string NodeName = "RefreshElement";

		#region Constructors

		/// <summary>
		/// Used by subclasses' unchecked constructors, which set their own fields after this runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshElement(int __filler) : base(0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshElement(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraRefreshElement(PlainAtom node) : base(node) { }

		#endregion
	}
	#endregion
}
