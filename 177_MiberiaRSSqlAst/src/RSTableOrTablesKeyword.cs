/*
 * Defines a keyword node whose kind is an RSTableOrTables value. A node is created either from
 * parsed text with atom metadata or from emit metadata. An enum value converts implicitly through
 * RSEmit's factory, and a nested serializer exported through MEF supplies empty instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSTableOrTablesKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833045616L;

    protected RSTableOrTablesKeyword() { }

    /// <summary>
    /// Casting to Keyword keeps the underlying number of the RSTableOrTables value.
    /// </summary>
    internal RSTableOrTablesKeyword(string text, RSTableOrTables kind, ref AtomMetadata md)
    : base(text, (Keyword)kind, ref md)
    { }

    internal RSTableOrTablesKeyword(RSTableOrTables kind, ref EmitMetadata md)
    : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Computed once for this type during static initialization.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.TableOrTablesKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSTableOrTablesKeyword
{
    public static implicit operator RSTableOrTablesKeyword(RSTableOrTables kind)
    {
        return RSEmit.Instance.TableOrTablesKeyword(kind);
    }
}

public partial class RSTableOrTablesKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSTableOrTablesKeyword>
    {
        protected override RSTableOrTablesKeyword CreateObject(SerializerContext ctx)
        { return new RSTableOrTablesKeyword(); }

        public override long Key => uniqueKey;
    }
}
