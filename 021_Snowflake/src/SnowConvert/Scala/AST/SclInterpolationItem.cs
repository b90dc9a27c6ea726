/*
 * Abstract base for the parts of an interpolation's item sequence. It only passes constructors on
 * to SclCompound and makes each subclass render itself through GetLiteralExpression, whose results
 * SclInterpolation.GetExpression joins in order.
 */
using Zenletia.Common.AST;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
	[ExcludeFromCodeCoverage]
	public abstract class SclInterpolationItem : SclCompound
	{
		protected SclInterpolationItem(int __filler) : base(default(int))
		{
		}
		protected SclInterpolationItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		protected SclInterpolationItem(Sequence<PlainAtom> text) : base(text)
		{
		}
		protected SclInterpolationItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected SclInterpolationItem(PlainAtom node) : base(node)
		{
		}

		public abstract string GetLiteralExpression();

		public const string NodeName = "InterpolationItem";
	}
}
