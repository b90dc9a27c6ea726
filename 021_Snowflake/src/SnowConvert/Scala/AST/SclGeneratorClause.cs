/*
 * Abstract base for generator clauses that adds no members; its constructors only forward to
 * SclCompound. The constructor that takes only a location passes true as the base's error flag, so
 * it yields an error node. The isError overload lets a subclass choose.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract class SclGeneratorClause : SclCompound
    {
        
        public new const string NodeName = "GeneratorClause";
        
        /// <summary>
        /// The int argument only tells this overload apart from the others.
        /// </summary>
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorClause(int __filler) : 
                base(0)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorClause(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorClause(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorClause(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclGeneratorClause(PlainAtom node) : 
                base(node)
        {
        }
    }
}
