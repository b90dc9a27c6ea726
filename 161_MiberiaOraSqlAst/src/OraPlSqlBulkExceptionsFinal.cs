/*
 * Abstract base for the final part of OraPlSqlBulkExceptions, with OraPlSqlBulkExceptionsCount as
 * one subclass. It adds no fields, and its constructors only pass a location, error flag, raw text
 * or atom through to OraCompound, mirroring the forms its subclasses use.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// This class has been generated. Do not change it, 
    /// as any change made to it will be lost on the next generation.
    /// </summary>
    public abstract class OraPlSqlBulkExceptionsFinal : OraCompound
    {
        public const string NodeName = "PlSqlBulkExceptionsFinal";

        /// <summary>
        /// The int only distinguishes this overload, and the constructor passes 0 to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsFinal(int __filler) : base(0) 
        {
        
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsFinal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsFinal(Sequence<PlainAtom> text) : base(text)
        {
            
        }
        
        /// <summary>
        /// The location-only form always passes isError true, so nodes built through it are flagged
        /// as errors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsFinal(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsFinal(PlainAtom node) : base(node)
        {
            
        }
    }
}
