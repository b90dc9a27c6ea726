/*
 * Abstract base for XML column element nodes in the SQL syntax tree. It declares no members of its
 * own and only forwards each constructor's arguments to the compound base, so concrete column
 * kinds such as the ordinality column share one common type.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    
    public abstract class SqlXmlColumnElement : SqlCompound
    {
        
        public const string NodeName = "XmlColumnElement";

        /// <summary>
        /// The unused int parameter only gives this constructor its own signature; it always calls
        /// the base constructor with zero.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnElement(int __filler) : 
                base(0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnElement(ref LocationInfo locationInfo, System.Boolean isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnElement(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the base error flag, so a node built from a location alone is an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnElement(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlXmlColumnElement(PlainAtom node) : 
                base(node)
        {
        }
    }
}
