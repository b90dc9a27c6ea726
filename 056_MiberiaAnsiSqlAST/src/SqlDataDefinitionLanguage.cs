/*
 * Abstract base for data definition statement nodes. It derives from SqlStat, marks its subclasses
 * with ISqlDdl and adds no children of its own. Each constructor form, whether filler, location,
 * error text or PlainAtom, is simply forwarded to the base class.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlDataDefinitionLanguage : SqlStat, ISqlDdl
    {
        public const string NodeName = "DataDefinitionLanguage";

        #region Class Initializers

        [ExcludeFromCodeCoverage]
        protected SqlDataDefinitionLanguage(int __filler) : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDataDefinitionLanguage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDataDefinitionLanguage(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDataDefinitionLanguage(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDataDefinitionLanguage(PlainAtom node) : base(node)
        { }
        #endregion
    }
}
