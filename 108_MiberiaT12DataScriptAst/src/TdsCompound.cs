/*
 * Abstract base for the script language's compound nodes. Each constructor forwards to the
 * matching Compound constructor and then reads the static InitToken, and Services ties every
 * derived node to TdsLanguageServices.Instance.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
    public abstract class TdsCompound : Compound, ITdsCompound
    {
        /// <summary>
        /// Every constructor reads this field, which forces the type's static initializer, and with
        /// it the TdsLanguageServices.InitToken access, to run before any instance exists.
        /// </summary>
        static readonly Nil InitToken = TdsLanguageServices.InitToken;

        public const string NodeName = "Compound";

        [ExcludeFromCodeCoverage]
		protected TdsCompound(int __filler)
		:base(0)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCompound(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCompound(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds an error node: isError is always true here, unlike the overload that takes
        /// isError as a parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCompound(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCompound(PlainAtom node)
        : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdsLanguageServices.Instance;
    }
}
