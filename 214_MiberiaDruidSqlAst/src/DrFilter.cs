using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.Druid.Sql.Ast
{
    ///<summary>Abstract Syntax Tree type: DrFilter</summary>	
    public abstract class DrFilter : DrCompound
    {
        /// <summary>
        /// This is the shared node name for all filter kinds. DrFilter is abstract, so only its
        /// subclasses are created; it has no members of its own, only the constructors they chain
        /// to.
        /// </summary>
        public const string NodeName = @"Filter";
        
        ///<summary>Create a <code>DrFilter</code> bypassing some safety checks.
        ///For internal use only.
        ///Use at your own risk, it can break compatibility with the grammar.
        ///</summary>
        [ExcludeFromCodeCoverage]
        protected DrFilter(int __filler)
            : base(0)
        {
        }
        
        ///<summary>Create an error <code>DrFilter</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrFilter(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }
        
        ///<summary>Create an error <code>DrFilter</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrFilter(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        ///<summary>Create an error <code>DrFilter</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrFilter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        ///<summary>Create an error <code>DrFilter</code> for use in error recovering.</summary>
        [ExcludeFromCodeCoverage]
        protected DrFilter(PlainAtom node)
            : base(node)
        {
        }
    }
}
