/*
 * Defines the syntax-tree node for the Or punctuator. Every constructor fixes the kind to
 * Punctuator.Or, and SqlEmit.Instance supplies instances. The nested serializer, exported through
 * MEF, reuses the SqlPunctuator serializer and supplies only its own object factory and key.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public class SqlOrPunctuator : SqlPunctuator
{
    private const long uniqueKey = 639276723486653130;
    /// <summary>
    /// Parameterless constructor, used by the nested Serializer's CreateObject.
    /// </summary>
    private SqlOrPunctuator() : base() { }
    internal SqlOrPunctuator(ref EmitMetadata md) : base(Punctuator.Or, ref md) { }
    internal SqlOrPunctuator(string text, ref AtomMetadata md) : base(text, Punctuator.Or, ref md) { }
    public static implicit operator SqlOrPunctuator (Punctuator keyword)  => SqlEmit.Instance.OrPunctuator();
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.OrPunctuator;
    /// <summary>
    /// Fetched once per type when the class is initialized, then returned by NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [Export(typeof(ISerializerDelegate))]
    private class Serializer : SqlPunctuator.Serializer
    {
        protected override SqlPunctuator CreateObject(SerializerContext ctx)
        {
            return new SqlOrPunctuator();
        }
        public override long Key => uniqueKey;
    }
}
