using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <remarks>
	/// This is a compound node (<see cref="SfCompound" />).<br />
	/// Clients should not derive from SfStageQueryOption. Doing so may result in undefined behavior.
	/// </remarks>
	public abstract class SfStageQueryOption : SfCompound
	{
		#region Members


		/// <summary>
		/// The name of the class implementing this node.
		/// </summary>
		public new const string NodeName = "StageQueryOption";

		#endregion

		#region Constructors

		/// <remarks>
		/// Reserved for node construction used by designated constructors.
		/// Some validation is removed.
		/// Use this one for completely unvalidated construction.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOption(int __filler)
			: base(0)
		{
		}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It only has the added version which implicitly marks the node as erroneous.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo,isError)
		{}

		/// <exception cref="ArgumentNullException"><paramref name="text" /> is <c>null</c>.</exception>
		/// <exception cref="OverflowException">The sum of the lengths of plain atoms in <paramref name="text" /> is too large.</exception>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOption(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It is distinguishable from the version with a Sequence parameter because of the added bool argument.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOption(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{}

		/// <summary>
		/// Base constructors only. This abstract type has no slots and no serializer, and each
		/// concrete option supplies its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOption(PlainAtom node)
			: base(node)
		{}

		#endregion
	}
}
