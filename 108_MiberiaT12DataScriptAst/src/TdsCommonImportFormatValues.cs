/*
 * Abstract base for the value clauses that can appear in an import format list, such as the trim
 * clause. It declares no children of its own. Each constructor only forwards to TdsCompound, so
 * subclasses keep the same plain, located, error, text and atom construction forms.
 */
namespace Miberia.T12Data.Script.Ast {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    
    using Miberia.AnsiSql.AST;
    
    using Miberia.T12Data.Sql.Ast;
    
    /// <summary> AST node for CommonImportFormatValues </summary>
    [ExcludeFromCodeCoverage]
    public abstract class TdsCommonImportFormatValues : TdsCompound {
        public const string NodeName = "CommonImportFormatValues";
        
        /// <summary>
        /// The int only mirrors the subclasses' filler overloads; the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatValues(int __filler) : 
                base(0) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatValues(ref LocationInfo locationInfo, Boolean isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatValues(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Always passes true, so nodes built this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatValues(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatValues(PlainAtom node) : 
                base(node) {
        }
    }
}
