/*
 * Abstract base for syntax-tree nodes that adds no fields of its own; its protected constructors
 * forward unchanged to SqlCompound, so subclasses such as SqlJsonTableColumnsValue can offer
 * valid, error, raw-text and plain-atom forms.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;


namespace Miberia.AnsiSql.AST
{
	public abstract class SqlJsonTableColumnsContainer : SqlCompound
	{
		public const string NodeName = "JsonTableColumnsContainer";
		[ExcludeFromCodeCoverage]
        protected SqlJsonTableColumnsContainer(int __filler) : base(0) 
        {}

        [ExcludeFromCodeCoverage]
        protected SqlJsonTableColumnsContainer(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
		}

        [ExcludeFromCodeCoverage]
        protected SqlJsonTableColumnsContainer(Sequence<PlainAtom> text)
            : base(text)
        {
        }

		/// <summary>
		/// Always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SqlJsonTableColumnsContainer(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
		[ExcludeFromCodeCoverage]
        protected SqlJsonTableColumnsContainer(PlainAtom node) : base(node)
        {
        }
	}
}
