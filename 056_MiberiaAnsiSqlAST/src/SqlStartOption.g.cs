using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlStartOption: SqlCompound
    {
        public const string NodeName = "StartOption";

        [ExcludeFromCodeCoverage]
		protected SqlStartOption(int __filler) : base(0)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlStartOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlStartOption(Sequence<PlainAtom> text) : base(text)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlStartOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

        [ExcludeFromCodeCoverage]
		protected SqlStartOption(PlainAtom node) : base(node)
		{

		}
    }
}
