/*
 * Base for the JavaScript compound nodes, binding them to JSLanguageServices through Services. Its
 * static constructor reads JSLanguageServices.InitToken, which makes that class initialize before
 * any JSCompound is constructed. Each instance constructor also reads the copied token.
 */
#pragma warning disable CS1591
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    public abstract class JSCompound : Compound, IJSCompound
    {
        public new const string NodeName = "Compound";
        /// <summary>
        /// Holds the value read from JSLanguageServices; reading it matters for the initialization
        /// the read triggers.
        /// </summary>
        private static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        protected JSCompound(int __filler) : base(0)
        {
            var tmp = JSCompound.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected JSCompound(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var tmp = JSCompound.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected JSCompound(Sequence<PlainAtom> text) : base(text)
        {
            var tmp = JSCompound.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected JSCompound(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var tmp = JSCompound.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected JSCompound(PlainAtom node) : base(node)
        {
            var tmp = JSCompound.InitToken;
        }
        /// <summary>
        /// Every node of this language reports the same shared services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => JSLanguageServices.Instance;
        static JSCompound() => JSCompound.InitToken = JSLanguageServices.InitToken;
    }
}
#pragma warning restore CS1591
