/*
 * Abstract base for constructor-clause nodes, which have no members of their own; each constructor
 * only forwards to SclCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

// Auto-generated code, do not change.
namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>
	/// Represents the node {FunDefConstrClause=FunDefConstrBlock|FunDefConstructor}.
	/// </summary>
	public abstract partial class SclFunDefConstrClause
	: SclCompound
	{
		/// <summary>
		/// The node name used in a path expression.
		/// </summary>
		public const string NodeName = "FunDefConstrClause";
		/// <summary>
		/// Reached through base(0) when a subclass is built from members without a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrClause(int __filler)
			: base(0)
		{
		}
		/// <summary>
		/// SclFunDefConstrBlock passes false here when given a location and a valid member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// The subclass factory reaches this when it creates an error node from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SclFunDefConstrClause(PlainAtom node)
			: base(node)
		{
		}
	}
}
