/*
 * Defines an abstract syntax-tree node whose only own child is the RightArrow operator; everything
 * else is passed through to the SclCompound base. Constructors that carry no operator leave
 * RightArrow null. The public Copy calls the abstract CopySelfType, so each concrete subclass
 * decides how its own copy is built.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	public abstract class SclSelfType : SclCompound
	{
		[LastAttribute]
		public readonly SclOperator RightArrow;

		public const string NodeName = "SelfType";
		#region Generated

		/// <summary>
		/// The __filler argument only tells this overload apart from the others, and RightArrow is
		/// stored without a null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclSelfType(SclOperator rightArrow, int __filler)
			: base(0)
		{
			this.RightArrow = rightArrow;
		}

		[ExcludeFromCodeCoverage]
		protected SclSelfType(ref LocationInfo locationInfo, SclOperator rightArrow)
			: base(ref locationInfo, false)
		{
			this.RightArrow = rightArrow;
		}

		[ExcludeFromCodeCoverage]
		protected SclSelfType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclSelfType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclSelfType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclSelfType(PlainAtom node)
			: base(node)
		{
		}


		/// <summary>
		/// Returns whatever the subclass's CopySelfType produces, passing the tracker token source
		/// on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclSelfType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopySelfType(trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected abstract SclSelfType CopySelfType(ICopyTrackerTokenSource trackerTokenSource);
		#endregion
	}
}
