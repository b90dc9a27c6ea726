namespace Miberia.Ora.Sql.Ast
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using ArtSerializer = Zenletia.Common.Serialization;
    using ArtAST = Zenletia.Common.AST;
    using ArtTools = Zenletia.Common.Tools;
    using AstSql = AnsiSql.AST;
    
    /// <summary>
    /// An abstract class that represents a hier navigation node
    /// </summary>
    public abstract class OraHierNavigationExpression : OraCompound
    {
        /// <summary>
        /// The name of this node
        /// </summary>
        public new const string NodeName = "HierNavigationExpression";
        /// <summary>
        /// Initializes a new Abstract Compound OraHierNavigationExpression with default children.
        /// </summary>
        /// <param name="__filler">A filler parameter.</param>
        [ExcludeFromCodeCoverage]
        protected OraHierNavigationExpression(int __filler) : 
                base(0)
        {
        }
        
        /// <summary>
        /// Initializes a new Error Node OraHierNavigationExpression.
        /// </summary>
        /// <param name="locationInfo">The location in the source where the node was found.</param>
        /// <param name="isError">A error param to diferenciate error constructors.</param>
        [ExcludeFromCodeCoverage]
        protected OraHierNavigationExpression(ref ArtAST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the OraHierNavigationExpression class when
        /// the text for the nodes responsible to recognize a valid OraHierNavigationExpression
        /// is unrecognized.
        /// </summary>
        /// <param name="text">The text contained by the error node.</param>
        /// <remarks>This constructor is used for error handling and
        /// in deserialization. It will create an error node
        /// that contains the specifed children.</remarks>
        [ExcludeFromCodeCoverage]
        protected OraHierNavigationExpression(ArtAST.Sequence<ArtAST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the OraHierNavigationExpression class
        /// with contextual information.
        /// </summary>
        /// <param name="locationInfo">The location in the source where the nodes were found.</param>
        [ExcludeFromCodeCoverage]
        protected OraHierNavigationExpression(ref ArtAST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Initializes a OraHierNavigationExpression instance with the Node class information
        /// and text from a plain atom.
        /// </summary>
        /// <param name="node">The plain atom that contains all the information about the OraHierNavigationExpression.</param>
        [ExcludeFromCodeCoverage]
        protected OraHierNavigationExpression(ArtAST.PlainAtom node) : 
                base(node)
        {
        }
    }
}
