using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using ComponentModel = System.ComponentModel;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Base class for all PatVarDef nodes
    /// </summary>
    public abstract class SclPatVarDef : SclCompound
    {
        /// <summary>
        /// The name of this tree node (SclPatVarDef)
        /// </summary>
        public new const string NodeName = "PatVarDef";

        /// <summary>
        /// Returns the names of every definition inside of the tree
        /// </summary>
        /// <returns>The list of declaration names</returns>
        public abstract string[] GetNames();

        /// <summary>
        /// Retrieves the type which is being declared
        /// </summary>
        /// <returns>The name of the type</returns>
        public abstract string GetTypeName();


#pragma warning disable IDE1006

        // Do not use anywhere except in auto-generated code


        /// <summary>
        /// Bypasses the normal creation path, overriding the creation action with a NoOp action
        /// </summary>
        /// <param name="__filler">A copy of '0', which doesn't do anything.</param>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDef(int __filler)
            : base(0)
        {
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDef "/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDef(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDef "/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDef(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDef "/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDef(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        /// <summary>Initialize a new instance of 
        /// <see cref="SclPatVarDef "/>
        /// class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclPatVarDef(PlainAtom node)
            : base(node)
        {
        }
    }
}
