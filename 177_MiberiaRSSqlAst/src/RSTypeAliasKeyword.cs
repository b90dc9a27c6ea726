/*
 * Defines a type-alias keyword node on SqlTypeAliasKeywordBase whose kind is an RSTypeAlias value.
 * A node is built either from emit metadata or from parsed text with atom metadata. An enum value
 * converts implicitly through RSEmit's factory, and a nested serializer exported through MEF
 * creates instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast;

public partial class RSTypeAliasKeyword : SqlTypeAliasKeywordBase
{
    private const long uniqueKey = 639276723833045763L;

    protected RSTypeAliasKeyword() { }

    /// <summary>
    /// The cast goes to the ANSI SQL Keyword enum by underlying number, not by member name.
    /// </summary>
    internal RSTypeAliasKeyword(RSTypeAlias kind, ref EmitMetadata md)
    : base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
    { }

    internal RSTypeAliasKeyword(string text, RSTypeAlias kind, ref AtomMetadata md)
    : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md)
    { }

    /// <summary>
    /// Computed once per type while static fields initialize.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.TypeAliasKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSTypeAliasKeyword
{
    public static implicit operator RSTypeAliasKeyword(RSTypeAlias kind)
    {
        return RSEmit.Instance.TypeAliasKeyword(kind);
    }
}

public partial class RSTypeAliasKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSTypeAliasKeyword>
    {
        protected override RSTypeAliasKeyword CreateObject(SerializerContext ctx)
        { return new RSTypeAliasKeyword(); }

        public override long Key => uniqueKey;
    }
}
