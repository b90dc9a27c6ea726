// Added: SsisExprIdentMultipleLines, the token of a qualified identifier kept whole (the parser (195) builds
// it for a qualified identifier token; SsisExprEmit.IdentMultipleLines, SsisExprConstants.IdentMultipleLines),
// is used by the first commit but not held by it; written from those callers in the form of SsisExprIdent,
// which it extends (the parser hands it on as an SsisExprIdent).
namespace Snowflake.SnowConvert.SsisExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

public class SsisExprIdentMultipleLines : SsisExprIdent
{
    const long uniqueKey = 639276725215000110;

    private SsisExprIdentMultipleLines()
    {
    }

    internal SsisExprIdentMultipleLines(string value, ref AtomMetadata md) : base(value, ref md)
    {
    }

    internal SsisExprIdentMultipleLines(string value, ref EmitMetadata md) : base(value, ref md)
    {
    }

    /// <summary>The text may span several lines and is printed as written.</summary>
    protected override Atom.Flag Flags => base.Flags | Atom.Flag.MultiLineString;

    [ExcludeFromCodeCoverage]
    protected override int AstType => SsisExprConstants.IdentMultipleLines;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    new class Serializer : Atom.Serializer<SsisExprIdentMultipleLines>
    {
        protected override SsisExprIdentMultipleLines CreateObject(SerializerContext ctx)
            => new SsisExprIdentMultipleLines();

        public override long Key => uniqueKey;
    }
}
