/*
 * Abstract base for the Path1 node family. It adds only pass-through constructors and a NodeName,
 * so subclasses such as SclPath1Id supply the slots, the name and the construction logic.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	[ExcludeFromCodeCoverage]
	public abstract class SclPath1 : SclCompound
	{
		protected SclPath1(int __filler) : base(default(int))
		{
		}
		protected SclPath1(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		protected SclPath1(Sequence<PlainAtom> text) : base(text)
		{
		}
		protected SclPath1(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected SclPath1(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "Path1";
	}
}
