/*
 * Provides the abstract base for loader transform options, the kind of node OraLoaderTransform
 * holds as its TransformOption child, with OraLoaderTransformNull as one subclass. It adds no
 * members and only forwards each constructor form to OraCompound, so subclasses can build normal,
 * located, error or text-based nodes.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    
    public abstract class OraLoaderTransformOption : OraCompound 
              
    {
        
        public const string NodeName = "LoaderTransformOption";
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformOption(int __filler) : 
                base(0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformOption(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// The location-only form always passes true as the error flag, marking the node as an
        /// error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformOption(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformOption(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
    }
}
