/*
 * Acts as the abstract base for Scala Expr1 nodes such as do-while loops and identifier
 * assignments, adding only a node-name constant and an overridable GetId. Its constructors forward
 * each construction mode (plain, located, raw-text, error and single-atom) unchanged to
 * SclCompound.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Base type

    public abstract class SclExpr1 : SclCompound
    {
        public const string NodeName = "Expr1";

        /// <summary>
        /// Defaults to the empty string; SclIdAssignExpr1 overrides it to return its identifier's
        /// text.
        /// </summary>
        public virtual string GetId()
        {
            return string.Empty;
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1(int __filler) :
            base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1(PlainAtom node)
            : base(node)
        {
        }
    }
}
