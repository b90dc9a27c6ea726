/*
 * Models the keyword atom that stands for either OUT or OUTPUT, storing which one as a
 * TSqlOutOrOutputKeyword cast to the shared Keyword type. Instances come from the text
 * constructor, the emit constructor or an implicit conversion from the enum. A nested serializer
 * recreates instances through the parameterless constructor and tags them with this type's key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using ISerializable = System.Runtime.Serialization.ISerializable;

namespace Miberia.Transact.Sql.Ast;

public class TSqlOutOrOutput : TSqlKeyword, IUnfixedAtom
{
    protected TSqlOutOrOutput() { }
    /// <summary>
    /// Computed once, when the type is initialized, and returned by NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    internal TSqlOutOrOutput(string text, TSqlOutOrOutputKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
    internal TSqlOutOrOutput(TSqlOutOrOutputKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

    /// <summary>
    /// Lets a TSqlOutOrOutputKeyword value be used wherever this atom is expected, building the
    /// atom through TSqlEmit.
    /// </summary>
    public static implicit operator TSqlOutOrOutput(TSqlOutOrOutputKeyword kind) => TSqlEmit.Instance.OutOrOutput(kind);

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.OutOrOutput;
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    private const long uniqueKey = 639276723842744320;

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<TSqlOutOrOutput>, ISerializerDelegate
    {
        protected override TSqlOutOrOutput CreateObject(SerializerContext ctx) => new TSqlOutOrOutput();
        public override long Key => uniqueKey;
    }
}
