/*
 * Abstract base for StarEtc node kinds that adds no members. It only forwards each constructor
 * form (unchecked filler, location with error flag, raw text, error location, wrapped atom) to
 * PyCompound for subclasses to call.
 */
using Zenletia.Common.AST;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	public abstract class PyStarEtc : PyCompound
    {
		public const string NodeName = "StarEtc";


        [ExcludeFromCodeCoverage]
        protected PyStarEtc(int __filler)
			: base(0)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PyStarEtc(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PyStarEtc(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PyStarEtc(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PyStarEtc(PlainAtom node)
			: base(node)
		{
		}
	}
}
