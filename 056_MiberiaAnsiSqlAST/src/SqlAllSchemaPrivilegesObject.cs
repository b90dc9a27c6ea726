/*
 * Abstract base for the object child of SqlAllSchemaPrivileges; it adds no members and only
 * mirrors the base constructors, so subtypes can build either valid nodes or error nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
    [SuppressMessage("ReSharper", "RedundantStringFormatCall")]
    public abstract class SqlAllSchemaPrivilegesObject : SqlCompound
    {
        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivilegesObject(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivilegesObject(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivilegesObject(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the base error flag, marking an error node, whereas the int constructor
        /// above creates a valid one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivilegesObject(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlAllSchemaPrivilegesObject(PlainAtom node) : base(node) { }

        /// <summary>
        /// Name for the antlr node this AST node represents.
        /// </summary>
        public const String NodeName = "AllSchemaPrivilegesObject";

    }
}
