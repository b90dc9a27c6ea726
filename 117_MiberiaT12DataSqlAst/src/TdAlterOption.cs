/*
 * Abstract base shared by alter-option nodes such as TdAlterValues; it declares no children and
 * only forwards its constructors to TdCompound, so subclasses can build normal, located or error
 * nodes.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization; 
 
namespace Miberia.T12Data.Sql.Ast
{ 
    public abstract class TdAlterOption : TdCompound
    { 
         public const string NodeName = "AlterOption";

        /// <summary>
        /// The unused int keeps this signature apart from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterOption(int __filler) : base(0) { 
             }

        [ExcludeFromCodeCoverage]
        protected TdAlterOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected TdAlterOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected TdAlterOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdAlterOption(PlainAtom node) : base(node) { }
	}
}
