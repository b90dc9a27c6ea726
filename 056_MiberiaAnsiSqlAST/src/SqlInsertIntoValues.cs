/*
 * Abstract base for the values part of an INSERT body, which SqlInsertIntoBody holds as an
 * optional InsertBody. It adds no members, only constructors that forward to SqlCompound, plus
 * grammar metadata that ties it to the VALUES keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST 
{
    [Category("Query")]
    [GrammarElement("VALUES", true)]
    public abstract class SqlInsertIntoValues : SqlCompound
    {

        [ExcludeFromCodeCoverage]
        protected SqlInsertIntoValues(int __filler) : base(0)
        {

        }

        [ExcludeFromCodeCoverage]



        protected SqlInsertIntoValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertIntoValues(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always passes true to the base, so this overload produces error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertIntoValues(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertIntoValues(PlainAtom node) : base(node) { }

        public const string NodeName = "InsertIntoValues";
    }
}
