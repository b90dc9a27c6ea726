/*
 * Serves as the abstract base for index property nodes; it holds only the node name and
 * constructors that forward to OraUsingIndexElement. OraIndexPropertySequence and OraIndexType
 * derive from it and reach these constructors from their own valid and error forms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
    public  abstract partial class OraIndexProperties : OraUsingIndexElement
    {
        public const string NodeName = "IndexProperties";


        [ExcludeFromCodeCoverage]
        protected OraIndexProperties(int __filler)
            : base(0)
        {        }

        [ExcludeFromCodeCoverage]
        protected OraIndexProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexProperties(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// The location-only form marks the node as an error by passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndexProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexProperties(PlainAtom node)
            : base(node)
        { }
    }

} // end namespace
