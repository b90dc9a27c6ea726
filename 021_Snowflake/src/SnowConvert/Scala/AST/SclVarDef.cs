using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Base for variable definitions that can declare several names at once. Callers must use
    /// GetNames, because GetName always throws here.
    /// </summary>
    public abstract class SclVarDef : SclCompound
    {
        /// <summary>
        /// Node Type name for Scala Variable Definition: <c>VarDef</c>
        /// </summary>
        public const string NodeName = "VarDef";

        /// <summary>
        /// Returns the names declared by the <c>VarDef</c> node.
        /// </summary>
        /// <returns>The names of the <c>VarDef</c> node.</returns>
        public abstract string[] GetNames();

        /// <summary>
        /// Returns the Type of the SclVarDef.
        /// </summary>
        /// <returns>The type name of the SclVarDef.</returns>
        public abstract string GetTypeName();

        /// <summary>The name will throw <c>System.NotSupportedException</c> because this node have multiple names</summary>
        /// <returns>Nothing</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public override string GetName()
        {
            // Overrides the single-name contract for every derived class that does not override it
            // again; any generic code that calls GetName on a node of this type will fail.
            throw new System.NotSupportedException("This node have multiple names, should use GetNames instead.");
        }

        /// <summary>
        /// Returns the expression of the <c>VarDef</c> node, if any. This function is overridden in derived classes to return the expression of the <c>VarDef</c> node.
        /// </summary>
        /// <returns>The expression of the <c>VarDef</c> node, or <c>null</c> if there is no expression.</returns>
        public virtual SclExpr? GetExpression() { return null; }

        [ExcludeFromCodeCoverage]
        protected SclVarDef(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclVarDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclVarDef(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclVarDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclVarDef(PlainAtom node) : base(node)
        {
        }
    }
}
