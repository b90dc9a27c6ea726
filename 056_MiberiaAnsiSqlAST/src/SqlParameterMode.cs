/*
 * Abstract base for parameter mode nodes that carry a single keyword token. Its public Copy is not
 * virtual and dispatches to CopyParameterMode, which each subclass implements to return its own
 * concrete type.
 */
#region Usings

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#endregion

namespace Miberia.AnsiSql.AST
{
	#region Node

	[ExcludeFromCodeCoverage]
	public abstract class SqlParameterMode : SqlBaseParameterMode
	{
		#region Constructor

		/// <summary>
		/// Assigned only by the keyword constructors, so it is null on error nodes.
		/// </summary>
		public readonly SqlKeyword Keyword;

		public const string NodeName = "ParameterMode";

		protected abstract SqlParameterMode CopyParameterMode(ICopyTrackerTokenSource trackerTokenSource);

		protected SqlParameterMode(SqlKeyword keyword, int __filler) : base(0)
		{
			this.Keyword = keyword;
		}

		protected SqlParameterMode(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, false)
		{
			this.Keyword = keyword;
		}

		/// <summary>
		/// Leaves Keyword unset; the isError flag goes to the base class.
		/// </summary>
		protected SqlParameterMode(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected SqlParameterMode(Sequence<PlainAtom> text) : base(text)
		{
		}

		protected SqlParameterMode(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected SqlParameterMode(PlainAtom node) : base(node)
		{
		}
		#endregion

		/// <summary>
		/// Copies this instance of SqlParameterMode.
		/// </summary>
		/// <returns>A new instance of SqlParameterMode identical to this.</returns>
		public SqlParameterMode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Lets callers copy through the base type; the subclass override decides which
			// concrete node is created.
			return CopyParameterMode(trackerTokenSource);
		}
	}

	#endregion
}
