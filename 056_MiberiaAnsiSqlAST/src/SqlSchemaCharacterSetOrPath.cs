/*
 * Abstract base for schema character-set-or-path nodes such as SqlSchemaCharacterPath; it holds no
 * fields and forwards each constructor form to SqlCompound.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    public abstract class SqlSchemaCharacterSetOrPath : SqlCompound, ISqlCreateSchemaOption, ISqlDdlOption, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql
    {
        public const string NodeName = "SchemaCharacterSetOrPath";

        /// <summary>
        /// The int argument is never read; it only selects this overload, which subclasses call
        /// when no location is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetOrPath(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetOrPath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetOrPath(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passes true as the error flag, so nodes built this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetOrPath(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterSetOrPath(PlainAtom node) : base(node) { }
    }
}
