/*
 * Abstract base for scope-type nodes that carry one optional keyword, `Scoped`. It stores that
 * keyword in its constructors and leaves copying to subclasses through `CopyScopeType`.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast
{
	public abstract class SfScopeType : SfCompound
	{
		#region Attributes
		public const string NodeName = "ScopeType";

		public readonly Option<SfKeyword> Scoped;

		#endregion

		#region Constructors
		/// <summary>
		/// No null validation happens here; the absence of the keyword is expressed through the
		/// `Option` itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfScopeType
			(
				   Option<SfKeyword> scoped,
				int __filler)
				: base(0)
		{
			Scoped = scoped;
		}

		[ExcludeFromCodeCoverage]
		protected SfScopeType
			(
			ref LocationInfo locationInfo, 
				   Option<SfKeyword> scoped)
			: base(ref locationInfo, false)
		{
			Scoped = scoped;
		}

		[ExcludeFromCodeCoverage]
		protected SfScopeType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		#endregion

		#region Error constructors
		[ExcludeFromCodeCoverage]
		protected SfScopeType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfScopeType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfScopeType(PlainAtom node)
			: base(node)
		{
		}
		#endregion
		/// <summary>
		/// The nullable flag is forwarded unchanged, so what null, true or false produce is decided
		/// by each subclass's `CopyScopeType`.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfScopeType Copy(bool? scoped = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyScopeType(scoped, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected abstract SfScopeType CopyScopeType(bool? scoped, ICopyTrackerTokenSource trackerTokenSource);
	}
}
