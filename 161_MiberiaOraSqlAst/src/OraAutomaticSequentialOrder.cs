/*
 * Abstract compound node with two keyword children, AutomaticSequential and Order, which concrete
 * subclasses build through its protected constructors. The constructors that take an error flag,
 * plain text or a single atom leave both fields null, so code reading them must allow for error
 * nodes. Copying is left to subclasses: Copy forwards to the abstract
 * CopyAutomaticSequentialOrder.
 */
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	public abstract class OraAutomaticSequentialOrder : OraCompound
	{
		public readonly OraAutomaticSequentialKeyword AutomaticSequential;
		public readonly SqlKeyword Order;
		/// <summary>
		/// Stores both keywords without null checks; the int parameter is never read and only tells
		/// this overload apart from the others.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAutomaticSequentialOrder(OraAutomaticSequentialKeyword automaticSequential, SqlKeyword order, int __filler)
			: base(0)
		{
			this.AutomaticSequential = automaticSequential;
			this.Order = order;
		}
		[ExcludeFromCodeCoverage]
		protected OraAutomaticSequentialOrder(ref LocationInfo locationInfo, OraAutomaticSequentialKeyword automaticSequential, SqlKeyword order)
			: base(ref locationInfo, false)
		{
			this.AutomaticSequential = automaticSequential;
			this.Order = order;
		}
		[ExcludeFromCodeCoverage]
		protected OraAutomaticSequentialOrder(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraAutomaticSequentialOrder(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraAutomaticSequentialOrder(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraAutomaticSequentialOrder(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected abstract OraAutomaticSequentialOrder CopyAutomaticSequentialOrder(
			OraAutomaticSequentialKeyword automaticSequential,
			ICopyTrackerTokenSource trackerTokenSource);
		public const string NodeName = "AutomaticSequentialOrder";
		/// <summary>
		/// Passes on only the new keyword and the tracker source. With the defaults both are null,
		/// and the subclass override decides what that means.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAutomaticSequentialOrder Copy(
			OraAutomaticSequentialKeyword automaticSequential = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return this.CopyAutomaticSequentialOrder(automaticSequential, trackerTokenSource);
		}
	}
}
