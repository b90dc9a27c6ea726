/*
 * Holds the constructors of three SQL AST nodes, OraInmemoryNoMemcompress, OraInmemoryOrNoInmemory
 * and OraInmemoryPriority, which all follow the same pattern. The internal constructors run
 * MemberValidation inside their initializer, then chain to a protected constructor that only
 * stores the members. The int filler parameter keeps the storing overload apart from the
 * validating one. The remaining constructors build error nodes or text-based nodes and leave the
 * member fields unset. The location-aware storing constructors pass false as the error flag to the
 * base, and the error-node constructor passes true.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using PlainAtom = Zenletia.Common.AST.PlainAtom;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraInmemoryNoMemcompress : OraCompound
	{
		/// <summary>
		/// The ternary always yields no, because MemberValidation either returns true or throws.
		/// Writing it this way runs the null check before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraInmemoryNoMemcompress(SqlKeyword no, OraKeyword memcompress)
		:this(MemberValidation(no, memcompress) ? no : null,memcompress , 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword no, OraKeyword memcompress)
		{
			// Members are checked in declaration order, and only the first null one is named: if
			// both are null, the exception names No.
			var memberName =
			no == null ?
				"No" :
			memcompress == null ?
				"Memcompress" :
			null;

			if(memberName != null)
				throw new System.ArgumentNullException(memberName, "OraInmemoryNoMemcompress must not contain null members.");

			return true;
		}

		/// <summary>
		/// used by internal emmiter / serializer only.
		/// </summary>
		/// <param name="__filler">a filler argument to avoid collision with the public constructor.</param>
		[ExcludeFromCodeCoverage]
		protected OraInmemoryNoMemcompress(SqlKeyword no, OraKeyword memcompress, int __filler)
		: base(0)
		{
			No = no;
			Memcompress = memcompress;
		}
		#region internal use constructors
		/// <summary>
		/// Runs the same validation as the constructor above, but the storing constructor also
		/// receives the source location and passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraInmemoryNoMemcompress(SqlKeyword no, OraKeyword memcompress
			, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(no, memcompress) ? no : null,memcompress)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraInmemoryNoMemcompress(ref LocationInfo locationInfo, SqlKeyword no, OraKeyword memcompress
		)
		: base(ref locationInfo, false)
		{
			No = no;
			Memcompress = memcompress;
		}

		/// <summary>
		/// Lets the caller choose the error flag; No and Memcompress stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraInmemoryNoMemcompress(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Wraps raw text from the parser. No members are set, so No and Memcompress stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		// used by parser for deserialization
		protected internal OraInmemoryNoMemcompress(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		/// <summary>
		/// Used by the factory's CreateErrorNode; the base receives true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraInmemoryNoMemcompress(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraInmemoryNoMemcompress(PlainAtom node)
		: base(node)
		{
		}

		#endregion internal use constructors
	}
	public partial class OraInmemoryOrNoInmemory : OraCompound
	{
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemory)
		{
			// The check looks at the Choice's Value, so what is rejected is a Choice whose Value
			// is null.
			var memberName =
			inmemoryOrNoInmemory.Value == null ?
				nameof(InmemoryOrNoInmemory) :
			null;

			if(memberName != null)
				throw new System.ArgumentNullException(memberName, "OraInmemoryOrNoInmemory must not contain null members.");

			return true;
		}

		/// <summary>
		/// used by internal emmiter / serializer only.
		/// </summary>
		/// <param name="__filler">a filler argument to avoid collision with the public constructor.</param>
		[ExcludeFromCodeCoverage]
		internal OraInmemoryOrNoInmemory(Choice<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemory) : this(MemberValidation(inmemoryOrNoInmemory) ? inmemoryOrNoInmemory : default, 0) { }

		/// <summary>
		/// As in the other validating constructors, the default branch is never taken, because
		/// MemberValidation throws instead of returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraInmemoryOrNoInmemory(Choice<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemory, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(inmemoryOrNoInmemory) ? inmemoryOrNoInmemory : default) { }

		[ExcludeFromCodeCoverage]
		protected OraInmemoryOrNoInmemory(Choice<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemory, int __filler)
		: base(0)
		{
			InmemoryOrNoInmemory = inmemoryOrNoInmemory;
		}
		#region internal use constructors
		[ExcludeFromCodeCoverage]
		protected OraInmemoryOrNoInmemory(ref LocationInfo locationInfo, Choice<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemory
		)
		: base(ref locationInfo, false)
		{
			InmemoryOrNoInmemory = inmemoryOrNoInmemory;
		}

		[ExcludeFromCodeCoverage]
		protected OraInmemoryOrNoInmemory(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		// used by parser for deserialization
		protected internal OraInmemoryOrNoInmemory(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraInmemoryOrNoInmemory(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraInmemoryOrNoInmemory(PlainAtom node)
		: base(node)
		{
		}

		#endregion internal use constructors
	}
	public partial class OraInmemoryPriority : OraCompound
	{
		[ExcludeFromCodeCoverage]
		internal OraInmemoryPriority(OraKeyword priority, OraCriticalHighLowMediumNoneKeyword keyword)
		:this(MemberValidation(priority, keyword) ? priority : null,keyword , 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword priority, OraCriticalHighLowMediumNoneKeyword keyword)
		{
			// Priority is checked before Keyword, so with both null the exception names Priority.
			// The Keyword name comes from nameof and follows the field if it is renamed.
			var memberName =
			priority == null ?
				"Priority" :
			keyword == null ?
				nameof(Keyword) :
			null;

			if(memberName != null)
				throw new System.ArgumentNullException(memberName, "OraInmemoryPriority must not contain null members.");

			return true;
		}

		/// <summary>
		/// used by internal emmiter / serializer only.
		/// </summary>
		/// <param name="__filler">a filler argument to avoid collision with the public constructor.</param>
		[ExcludeFromCodeCoverage]
		protected OraInmemoryPriority(OraKeyword priority, OraCriticalHighLowMediumNoneKeyword keyword, int __filler)
		: base(0)
		{
			Priority = priority;
			Keyword = keyword;
		}
		#region internal use constructors
		/// <summary>
		/// Validates both members, then stores them with the location and a false error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraInmemoryPriority(OraKeyword priority, OraCriticalHighLowMediumNoneKeyword keyword
			, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(priority, keyword) ? priority : null,keyword)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraInmemoryPriority(ref LocationInfo locationInfo, OraKeyword priority, OraCriticalHighLowMediumNoneKeyword keyword
		)
		: base(ref locationInfo, false)
		{
			Priority = priority;
			Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		protected OraInmemoryPriority(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		// used by parser for deserialization
		protected internal OraInmemoryPriority(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		/// <summary>
		/// Builds an error node for the factory: the base gets true as the error flag, and Priority
		/// and Keyword stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraInmemoryPriority(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraInmemoryPriority(PlainAtom node)
		: base(node)
		{
		}

		#endregion internal use constructors
	}
}
