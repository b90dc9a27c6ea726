/*
 * Abstract base class for the T12Data XML function expression nodes. It only adds constructors
 * that pass their arguments straight to SqlExpr, plus a Services property that returns
 * TdLanguageServices.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Base class for the XML functions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class TdXmlFunction
       : SqlExpr, IT12DataAst
    {
        #region Constants

        public const string NodeName = "XmlFunction";

        /// <summary>
        /// Read by each constructor so that TdLanguageServices is initialized before any derived
        /// node exists.
        /// </summary>
        private static readonly Nil InitToken;

        #endregion
        #region Constructors

        static TdXmlFunction()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// The unused __filler argument only tells this overload apart from the others.
        /// </summary>
        protected TdXmlFunction(Int32 __filler) : base(0)
        {
            _ = InitToken;
        }

        protected TdXmlFunction(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected TdXmlFunction(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true for isError to the base class.
        /// </summary>
        protected TdXmlFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected TdXmlFunction(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}
