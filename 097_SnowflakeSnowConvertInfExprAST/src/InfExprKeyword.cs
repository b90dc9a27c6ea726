/*
 * Keyword atoms for InfExpr. Each keyword is stored as a ushort kind, and its text is produced
 * from that kind on demand through the ToText extension. A registered serializer rebuilds the
 * node, and an explicit cast from Keyword hands creation to InfExprEmit.Instance.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class InfExprKeyword : InfExprAtom, IAtomWithKind<Keyword>
{
    /// <summary>
    /// Holds the Keyword value narrowed to ushort; SetKind is the only code here that writes it.
    /// </summary>
    ushort kind;
    const long uniqueKey = 639276723443620321;

    protected InfExprKeyword()
    {
    }

    internal InfExprKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md)
    {
    }

    internal InfExprKeyword(string text, Keyword kind, ref AtomMetadata md) :
        base(text, (int)kind, ref md)
    {
    }

    internal InfExprKeyword(Keyword kind, ref AtomMetadata md) :
        base((int)kind, ref md)
    {
    }

    public static explicit operator InfExprKeyword(Keyword keyword)
        => InfExprEmit.Instance.Keyword(keyword);

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.Keyword;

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
    /// Stores the kind and returns its text only when asked for it; ToText throws
    /// NotImplementedException for any Keyword value that has no case.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string? SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        if (!getText)
        {
            return null; // garbage collection optimization
        }

        return ((Keyword)kind).ToText();
    }

    /// <summary>
    /// Equality checks only the kind, so two keywords with the same kind match even if they were
    /// built with different text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is InfExprKeyword i && i.kind == kind;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<InfExprKeyword>
    {
        protected override InfExprKeyword CreateObject(SerializerContext ctx)
            => new InfExprKeyword();

        public override long Key => uniqueKey;
    }
}

public static class KeywordExt
{
    /// <summary>
    /// Maps each Keyword to the text the keyword atom reports; the reserved keywords are written
    /// bare, and the entries above them carry a leading colon.
    /// </summary>
    public static string ToText(this Keyword kw)
        => kw switch
        {
            Keyword.Infa => ":INFA",
            Keyword.Lkp => ":LKP",
            Keyword.Sp => ":SP",
            Keyword.Udf => ":UDF",
            Keyword.Ncr => ":MCR",
            Keyword.Type => ":TYPE",
            // reserved keywords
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
