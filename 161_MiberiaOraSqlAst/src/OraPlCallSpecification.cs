/*
 * Abstract base for call specification nodes: it declares no children and only forwards each
 * constructor to OraPlProceduralSourceBody, giving subclasses the same normal, error and
 * text-based construction paths.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraPlCallSpecification : OraPlProceduralSourceBody
    {
        public const string NodeName = "PlCallSpecification";

        [ExcludeFromCodeCoverage]
        protected OraPlCallSpecification(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected OraPlCallSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected OraPlCallSpecification(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This overload always marks the node as an error by passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCallSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraPlCallSpecification(PlainAtom node) : base(node) { }
    }

}
