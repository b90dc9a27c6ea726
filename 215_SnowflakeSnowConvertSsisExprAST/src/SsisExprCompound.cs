/*
 * Base type for the compound nodes of the SSIS expression tree. Every constructor is forwarded to
 * Compound, and every node reports SsisExprLanguageServices.Instance as its language services.
 * Each constructor also reads the static InitToken, which the static constructor copies from
 * SsisExprLanguageServices.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;

#endregion

namespace Snowflake.SnowConvert.SsisExpr.AST
{
    public abstract class SsisExprCompound : Compound, ISsisExprCompound
    {
        public const string NodeName = "Compound";
        private static readonly Nil InitToken;

        static SsisExprCompound()
        {
            InitToken = SsisExprLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SsisExprCompound(
            int __filler)
            : base(0)
        {
            // The value is discarded; the statement only reads the static field that the static
            // constructor filled.
            var __temp = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SsisExprCompound(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var __temp = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SsisExprCompound(
            Sequence<PlainAtom> text)
            : base(text)
        {
            var __temp = InitToken;
        }

        /// <summary>
        /// Unlike the overload that takes isError, this one always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprCompound(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var __temp = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SsisExprCompound(
            PlainAtom node)
            : base(node)
        {
            var __temp = InitToken;
        }

        #region Overrides

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SsisExprLanguageServices.Instance;

        #endregion
    }
}
