/*
 * Abstract base shared by table factors whose source is either a plain name or an expression,
 * adding only a typed Copy over the options. Each constructor forwards unchanged to
 * SqlTableFactor, so the base keeps the options, location and error state while subclasses add
 * their TableOrQuery child.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlTableOrQueryFactorBase : SqlTableFactor
	{
		public const string NodeName = "TableOrQueryFactorBase";

		[ExcludeFromCodeCoverage]
		protected abstract SqlTableOrQueryFactorBase CopyTableOrQueryFactorBase(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>
		/// Delegates to the abstract hook so that a caller holding only this base type receives a
		/// copy of the concrete subclass; a null options argument keeps the existing options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTableOrQueryFactorBase Copy(Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyTableOrQueryFactorBase(options, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorBase(Sequence<ISqlTableFactorOption> options, int __filler)
			: base(options, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorBase(ref LocationInfo locationInfo, Sequence<ISqlTableFactorOption> options)
			: base(ref locationInfo, options)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorBase(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorBase(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes true for the error flag, so a node built from a location alone is an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorBase(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableOrQueryFactorBase(PlainAtom node)
			: base(node)
		{
		}
	}
}
