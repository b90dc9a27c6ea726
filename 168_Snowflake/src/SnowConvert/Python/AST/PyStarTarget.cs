/*
 * Abstract base for star-target nodes. It adds no members of its own and only forwards each
 * constructor form to PyCompound, so PyStarTargetStar and PyStarTargetWithStarAtom can be built
 * from parts, a location, text or a single atom, or as error nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
	public abstract class PyStarTarget : PyCompound
	{
		new public const string NodeName = "StarTarget";

		[ExcludeFromCodeCoverage]
		protected PyStarTarget(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTarget(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTarget(PlainAtom node) : base(node) { }
	}
}
