/*
 * An abstract base for name-object optional-field nodes that also marks them as SQL table factor
 * options. It declares no children and only forwards each constructor form to OraCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using P = Miberia.AnsiSql.AST.Punctuator;
using O = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraNameObjectOptionalField : OraCompound, Miberia.AnsiSql.AST.ISqlTableFactorOption
    {
        public const string NodeName = "NameObjectOptionalField";

        /// <summary>
        /// The unused int parameter mirrors concrete nodes' field-assigning overloads, and base(0)
        /// is always passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNameObjectOptionalField(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNameObjectOptionalField(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNameObjectOptionalField(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node: isError is always passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNameObjectOptionalField(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNameObjectOptionalField(PlainAtom node) : base(node)
        {
        }
    }
}
