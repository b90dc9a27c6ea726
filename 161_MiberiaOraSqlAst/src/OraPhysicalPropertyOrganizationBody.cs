/*
 * Abstract base for physical-property organization-body nodes such as
 * OraPhysicalPropertiesOrgIndex. It adds no members and only forwards each constructor form to
 * OraCompound, so subclasses can create normal, located and error nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract class OraPhysicalPropertyOrganizationBody : OraCompound
{
    public const string NodeName = "PhysicalPropertyOrganizationBody";

    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertyOrganizationBody(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertyOrganizationBody(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertyOrganizationBody(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// The location-only form always passes isError true, which marks the node as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertyOrganizationBody(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertyOrganizationBody(PlainAtom node)
        : base(node)
    {
    }
}
