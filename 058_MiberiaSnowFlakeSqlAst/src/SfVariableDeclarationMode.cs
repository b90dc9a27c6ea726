/*
 * Abstract base for variable declaration mode nodes. It adds no children or slots, only a node
 * name and constructors that pass location, error, text or atom data straight to SfCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract class SfVariableDeclarationMode : SfCompound
    {
        public const string NodeName = "VariableDeclarationMode";
        /// <summary>
        /// This constructor exists only to inform the compiler to initialize this field
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationMode(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationMode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationMode(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Any node built from a location alone is always marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationMode(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true) { }
        [ExcludeFromCodeCoverage]
        protected SfVariableDeclarationMode(PlainAtom node) : base(node) { }
    }

}
