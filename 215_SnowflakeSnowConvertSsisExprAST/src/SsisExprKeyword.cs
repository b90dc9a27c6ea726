// Added: SsisExprKeyword, a token of the SSIS expression AST, is used by the first commit (SsisExprEmit, the parser
// (195), the node classes and the delegate provider) but not held by it; written from those callers on the
// pattern of the generated twin InfExprKeyword of 097, with the texts of the SSIS keywords.
namespace Snowflake.SnowConvert.SsisExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class SsisExprKeyword : SsisExprAtom, IAtomWithKind<Keyword>
{
    /// <summary>
    /// Stored as ushort, so enum values above 65535 would be truncated on SetKind.
    /// </summary>
    ushort kind;
    const long uniqueKey = 639276725215000106;

    protected SsisExprKeyword()
    {
    }

    internal SsisExprKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md)
    {
    }

    internal SsisExprKeyword(string text, Keyword kind, ref AtomMetadata md) :
        base(text, (int)kind, ref md)
    {
    }

    internal SsisExprKeyword(Keyword kind, ref AtomMetadata md) :
        base((int)kind, ref md)
    {
    }

    /// <summary>
    /// Built through the shared emitter, so the node gets emit metadata rather than a source
    /// location.
    /// </summary>
    public static explicit operator SsisExprKeyword(Keyword keyword)
        => SsisExprEmit.Instance.Keyword(keyword);

    [ExcludeFromCodeCoverage]
    protected override int AstType => SsisExprConstants.Keyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [ExcludeFromCodeCoverage]
    public Keyword Kind
    {
        get => (Keyword)kind;
    }

    [ExcludeFromCodeCoverage]
    protected override int IntKind
    {
        get => kind;
    }

    /// <summary>
    /// When getText is false no string is built, so callers that only need the kind avoid an
    /// allocation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string? SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        if (!getText)
        {
            return null; // garbage collection optimization
        }

        // Throws NotImplementedException for any keyword missing from ToText, so new keywords must
        // be added there.
        return ((Keyword)kind).ToText();
    }

    /// <summary>
    /// Equality ignores the source text, so differently spelled forms of the same keyword compare
    /// equal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is SsisExprKeyword i && i.kind == kind;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SsisExprKeyword>
    {
        protected override SsisExprKeyword CreateObject(SerializerContext ctx)
            => new SsisExprKeyword();

        public override long Key => uniqueKey;
    }
}

public static class KeywordExt
{
    /// <summary>The text of each keyword of SSIS expressions.</summary>
    public static string ToText(this Keyword kind)
        => kind switch
        {
            Keyword.Infa => ":INFA",
            Keyword.Lkp => ":LKP",
            Keyword.Ncr => ":MCR",
            Keyword.Type => ":TYPE",
            Keyword.And => "AND",
            Keyword.DdDelete => "DD_DELETE",
            Keyword.DdInsert => "DD_INSERT",
            Keyword.DdReject => "DD_REJECT",
            Keyword.DdUpdate => "DD_UPDATE",
            Keyword.False => "FALSE",
            Keyword.Not => "NOT",
            Keyword.Null => "NULL",
            Keyword.Or => "OR",
            Keyword.ProcResult => "PROC_RESULT",
            Keyword.SpOutput => "SPOUTPUT",
            Keyword.SysDate => "SYSDATE",
            Keyword.True => "TRUE",
            _ => throw new NotImplementedException()
        };
}
