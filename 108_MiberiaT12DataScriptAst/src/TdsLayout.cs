/*
 * Declares the abstract base for layout statements, holding a keyword, a layout name and optional
 * indicators on top of the point handled by the base class. Subclasses supply CopyLayout, and the
 * error constructors leave all three fields unset.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
	public abstract class TdsLayout : TdsStatWithPoint
	{
		public readonly TdsKeyword Layout;
		public readonly TdsIdent Layoutname;
		public readonly Option<TdsContinueIfOrIndicators> Indicators;
		
		public const string NodeName = "Layout";
		
		[ExcludeFromCodeCoverage]
		protected abstract TdsLayout CopyLayout(bool? point, TdsIdent layoutname, Option<TdsContinueIfOrIndicators>? indicators, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);
		/// <summary>
		/// Passes every argument straight to CopyLayout, so what a null argument means is up to
		/// each subclass's override. Point is taken as bool? here, while the constructors receive
		/// it as Option&lt;TdsOperator&gt;.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsLayout Copy(bool? point = default(bool?), TdsIdent layoutname = default(TdsIdent), Option<TdsContinueIfOrIndicators>? indicators = default(Option<TdsContinueIfOrIndicators>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{ 
			return CopyLayout(point, layoutname, indicators, trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsLayout(Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsContinueIfOrIndicators> indicators, int __filler) : base(point, 0)
		{
			Layout = layout;
			Layoutname = layoutname;
			Indicators = indicators;
		}

		[ExcludeFromCodeCoverage]
		protected TdsLayout(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword layout, TdsIdent layoutname, Option<TdsContinueIfOrIndicators> indicators) : base(ref locationInfo, point)
		{
			Layout = layout;
			Layoutname = layoutname;
			Indicators = indicators;
		}

		/// <summary>
		/// This and the following constructors build error nodes and assign none of the three
		/// fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLayout(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsLayout(Sequence<PlainAtom> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLayout(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsLayout(PlainAtom node) : base(node)
		{
		}
	}
}
