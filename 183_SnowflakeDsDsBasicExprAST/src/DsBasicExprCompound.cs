/*
 * Abstract base for DsBasicExpr composite nodes. Each constructor passes its arguments straight to
 * Compound and then reads the shared init token. Every node exposes
 * DsBasicExprLanguageServices.Instance as its Services.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public abstract class DsBasicExprCompound : Compound, IDsBasicExprCompound
    {
        public const string NodeName = "Compound";
        static readonly Nil InitToken = DsBasicExprLanguageServices.InitToken;

        /// <summary>
        /// The parameter only selects this overload: its value is ignored and the base always
        /// receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsBasicExprCompound(int __filler) : base(0)
        {
            // Reading the token inside each constructor makes sure the static setup of
            // DsBasicExprLanguageServices has run before any compound node exists.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprCompound(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same as the two-argument form with isError forced to true, for nodes built from a
        /// location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsBasicExprCompound(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprCompound(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => DsBasicExprLanguageServices.Instance;
    }
}
