/*
 * Abstract base for the options inside a PUT statement's option sequence. It holds no children and
 * only forwards each constructor form to SfCompound, so concrete options can be built from
 * members, from a location with an error flag, from raw text, from a location marked as an error,
 * or from an atom.
 */
#pragma warning disable 931
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;

    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;

    public abstract class SfPutOption : SfCompound
    {
        public const string NodeName = "PutOption";

        [ExcludeFromCodeCoverage]
		protected SfPutOption(int __filler) : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
		protected SfPutOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
	    
        [ExcludeFromCodeCoverage]
		protected SfPutOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
		protected SfPutOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {	
        }
	    
        [ExcludeFromCodeCoverage]
		protected SfPutOption(PlainAtom node) : base(node)
        {
        }
    }
}
#pragma warning restore 931
