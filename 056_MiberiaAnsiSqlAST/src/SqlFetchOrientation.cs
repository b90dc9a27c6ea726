/*
 * Abstract base shared by fetch orientation nodes such as SqlFetchNext, SqlFetchPrior and
 * SqlFetchReference. It adds no members of its own and only forwards each constructor form to
 * SqlCompound: plain, location with error flag, raw text, error location and atom.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;


namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// This is the abstract base class to model FetchOrientation.
    /// </summary>
    public abstract class SqlFetchOrientation : SqlCompound
    {
        public const string NodeName = "FetchOrientation";

        [ExcludeFromCodeCoverage]
        protected SqlFetchOrientation(int __filler) : base(0)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlFetchOrientation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlFetchOrientation(Sequence<PlainAtom> text) : base(text)  
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlFetchOrientation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlFetchOrientation(PlainAtom node) : base(node) {}


    }
}
