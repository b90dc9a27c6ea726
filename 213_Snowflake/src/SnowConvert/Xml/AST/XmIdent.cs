/*
 * Identifier atom of the XML AST, used for element and attribute names. Equality compares only the
 * text, and a serializer delegate creates a bare instance when an identifier is deserialized.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Xml.AST;

[AstGenerated ]
public class XmIdent : XmAtom, IUnfixedAtom
{
    private const long uniqueKey = 639276723398850214L;

    /// <summary>
    /// Parameterless constructor used only by Serializer.CreateObject.
    /// </summary>
    private XmIdent()
    {
    }
    internal XmIdent(string value, ref AtomMetadata md)
        : base(value, ref md)
    {
    }
    internal XmIdent(string value, ref EmitMetadata md)
        : base(value, ref md)
    {
    }

    public override bool SEquals(IAst other)
    {
        XmIdent node = other as XmIdent;
        // Equality depends only on type and text, so two identifiers with the same name but
        // different comments or locations compare equal.
        return node != null && node.Text == Text;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => XmConstants.Ident;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    /// <summary>
    /// Computed once, when the type initializes, and shared by every instance.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    /// <summary>
    /// XML serializer delegate.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Atom.Serializer<XmIdent>
    {
        protected override XmIdent CreateObject(SerializerContext ctx)
        {
            return new XmIdent();
        }
        public override long Key => uniqueKey;
    }
}
