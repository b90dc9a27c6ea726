/*
 * Declares the abstract base shared by assignment statement nodes, whose constructors only forward
 * to PySmallStat.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The int constructor ignores its argument and always passes 0; the location-only constructor
    /// marks the node as an error.
    /// </summary>
    public abstract class PyAssignment : PySmallStat
	{
		public const string NodeName = "Assignment";
		
		[ExcludeFromCodeCoverage]
		protected PyAssignment(int __filler) : base(0) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignment(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignment(PlainAtom node) : base(node)
		{
		}
	}
}
