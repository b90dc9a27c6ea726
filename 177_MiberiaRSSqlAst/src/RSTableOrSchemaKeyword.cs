/*
 * Defines a keyword node whose kind is an RSTableOrSchemaKeywords value. A node is built either
 * from parsed text with atom metadata or from emit metadata. Implicit conversion from the enum
 * goes through RSEmit's factory, and a nested serializer exported through MEF creates instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSTableOrSchemaKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833045472L;

    protected RSTableOrSchemaKeyword() { }

    /// <summary>
    /// The enum is cast to Keyword by its number, not its name.
    /// </summary>
    internal RSTableOrSchemaKeyword(string text, RSTableOrSchemaKeywords kind, ref AtomMetadata md)
    : base(text, (Keyword)kind, ref md)
    { }

    internal RSTableOrSchemaKeyword(RSTableOrSchemaKeywords kind, ref EmitMetadata md)
    : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Evaluated once per type at static initialization.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.TableOrSchemaKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSTableOrSchemaKeyword
{
    public static implicit operator RSTableOrSchemaKeyword(RSTableOrSchemaKeywords kind)
    {
        return RSEmit.Instance.TableOrSchemaKeyword(kind);
    }
}

public partial class RSTableOrSchemaKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSTableOrSchemaKeyword>
    {
        protected override RSTableOrSchemaKeyword CreateObject(SerializerContext ctx)
        { return new RSTableOrSchemaKeyword(); }

        public override long Key => uniqueKey;
    }
}
