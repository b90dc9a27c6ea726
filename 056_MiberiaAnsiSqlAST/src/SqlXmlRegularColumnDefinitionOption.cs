/*
 * Abstract base for the options that can follow a regular XML column definition, such as its
 * DEFAULT form. It holds no members and only forwards each constructor form to SqlCompound. The
 * location-only constructor passes isError true to mark an error node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public abstract class SqlXmlRegularColumnDefinitionOption : SqlCompound
{
    /// <summary>Node name defined in the BNF.</summary>
    public const string NodeName = "XmlRegularColumnDefinitionOption";

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionOption(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionOption(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionOption(PlainAtom node) : base(node)
    {
    }
}
