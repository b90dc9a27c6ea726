using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Optional keyword specifying whether the optimizer can remove sorting
    /// when assumptions fail. You must specify a STRIP keyword when using
    /// a RANK function without a QUALIFY clause.
    /// </summary>
    public abstract class TdPreserveOrStrip : SqlCompound, IT12DataAst, ISqlPostArgument
    {
        /// <summary>
        /// Name of the abstract node kind. Concrete keyword nodes such as TdStripKeyword derive
        /// from this type and declare their own NodeName.
        /// </summary>
        public const String NodeName = "PreserveOrStrip";

        /// <summary>
        /// Protected constructor for <see cref="TdPreserveOrStrip" />
        /// object. This constructor is used when either the node has
        /// syntactical errors.
        /// </summary>
        /// <param name="__filler">Parameter only to differ from other
        /// constructors signatures.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveOrStrip(int __filler)
            : base(0)
        {
            // Every constructor reads InitToken so that TdLanguageServices is initialized before
            // the derived node sets its members.
            _ = InitToken;
        }



        /// <summary>
        /// Protected constructor for <see cref="TdPreserveOrStrip" />.
        /// This constructor is used when the syntax of the node is invalid.
        /// </summary>
        /// <param name="locationInfo">Location information.</param>
        /// <param name="isError">If true the node is an error node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveOrStrip(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Protected constructor for <see cref="TdPreserveOrStrip" />.
        /// Used by the testing infrastructure.
        /// </summary>
        /// <param name="text">Sequence of <see cref="PlainAtom" /> that
        /// describes the node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveOrStrip(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Protected constructor for a syntax error node in <see cref="TdPreserveOrStrip" />.
        /// </summary>
        /// <param name="locationInfo">Location information</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveOrStrip(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            // This always builds an error node, because true is passed as isError.
            _ = InitToken;
        }
        /// <summary>
        /// Protected constructor for <see cref="TdPreserveOrStrip" />.
        /// Used by the compiler.
        /// </summary>
        /// <param name="node"><see cref="PlainAtom" />.</param>

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPreserveOrStrip(PlainAtom node)
        : base(node)
        {
            _ = InitToken;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

         /// <summary>
         /// This hides the InitToken of any derived type. Derived constructors rely on the base
         /// constructor having already read it.
         /// </summary>
         private static readonly Nil InitToken = TdLanguageServices.InitToken;

    }
}
