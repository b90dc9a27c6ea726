/*
 * Abstract base shared by the Position and Star nodes, so code expecting a start position can take
 * either one. It adds only a NodeName and constructors, each of which forwards to the matching
 * TdsCompound constructor. The location-only constructor always marks the node as an error.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class TdsStartPosition : TdsCompound
    {
        public const string NodeName = "StartPosition";


        /// <summary>
        /// The int argument only tells this overload apart; the storing constructors of both
        /// subclasses pass through here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsStartPosition(int __filler) : base(0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsStartPosition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsStartPosition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Always passes true for isError, so subclasses reach it only when building error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsStartPosition(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsStartPosition(PlainAtom node) : base(node)
        {
        }
    }
}
