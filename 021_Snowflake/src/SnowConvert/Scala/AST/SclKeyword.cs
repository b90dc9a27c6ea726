/*
 * Maps Scala keywords to their text and wraps them as AST atoms. KeywordExt keeps one array whose
 * positions are the Keyword enum values, checked against the enum when the class initializes, plus
 * a set for reserved-word lookup. SclKeyword stores only a ushort kind and gets its text by
 * indexing that array in SetKind. SclWith is a subclass fixed to 'with' that has its own
 * serializer key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public static class KeywordExt
{
    /// <summary>
    /// The only operator identifier recognized here; SclIdent.ValidateIdentifier accepts any string
    /// in this list before it checks reserved words.
    /// </summary>
    internal static readonly string[] Op = { "-" };
	internal static readonly string[] Values = {
	"abstract","case","catch","class","def","do","else","extends","false","final","finally","for","forSome","if","implicit","import","lazy","macro","match","new","null","object","override","package","private","protected","return","sealed","super","this","throw","trait","try","true","type","val","var","while","with","yield"};
	private static readonly HashSet<string> Reserved = CheckAndCreateReserved(Values);
	private static HashSet<string> CheckAndCreateReserved(string[] values)
	{
		// 40 words are listed, so the largest Keyword value must be 39. A mismatch throws while
		// the static fields initialize, which surfaces as a TypeInitializationException on first
		// use of KeywordExt. Only the count is compared, not the order.
		if (values.Length != Enum.GetValues(typeof(Keyword)).Cast<Int32>().Max() + 1)
			throw new InvalidOperationException("Keyword is not consistent.");
		var hs = new HashSet<string>();
		foreach (var v in values)
			hs.Add(v);
		return hs;
	}
	public static string ToText(this Keyword kw)
	{
		// Indexes by the enum's integer, so position 38 yields "with"; a value outside 0..39
		// throws IndexOutOfRangeException.
		return Values[(int)kw];
	}

    /// <summary>
    /// An exact, case-sensitive match, so "class" is reserved but "Class" is not.
    /// </summary>
    public static bool IsScalaReserved(this string text) => Reserved.Contains(text);
    public static bool IsOperatorId(this string text) => Op.Contains(text);
}

public class SclKeyword:SclAtom, IAtomWithKind<Keyword>
{
	protected SclKeyword() { }
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.Keyword; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
	internal SclKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) { }
	internal SclKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }
	internal SclKeyword(Keyword kind, ref AtomMetadata md) : base((int)kind, ref md) { }
	public static explicit operator SclKeyword (Keyword keyword)
	{
		return SclEmit.Instance.Keyword(keyword);
	}

	private ushort kind;

	[ExcludeFromCodeCoverage]
	public Keyword Kind { get { return (Keyword)kind; } }
	[ExcludeFromCodeCoverage]
	protected override int IntKind { get { return kind; } }
	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		// Narrowing to ushort keeps only the low 16 bits. Text is looked up only when getText is
		// true; otherwise null is returned.
		kind = (ushort)value;
		if (!getText)
			return null;
		return ((Keyword)kind).ToText();
	}

	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
		var o = other as SclKeyword;
		if (o == null)
			return false;
        // Compares kinds only and ignores the stored text, so two atoms of the same kind are equal
        // even if one was built with custom text.
        return o.kind == kind;
	}

    private const long uniqueKey = 637610947930456049L;

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SclKeyword>
	{
		protected override SclKeyword CreateObject(SerializerContext ctx) { return new SclKeyword(); }

		public override long Key { get { return uniqueKey; } }
	}
}

public class SclWith:SclKeyword
{
    protected SclWith() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.With; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
    /// <summary>
    /// Always built with Keyword.With, so the kind cannot vary.
    /// </summary>
    internal SclWith(ref EmitMetadata md) : base(Keyword.With, ref md) { }
	internal SclWith(ref AtomMetadata md) : base(Keyword.With, ref md) { }
	
    private const long uniqueKey = 637641136405187517L;

    static readonly int nodeIndex = GetNodeIndex();
    
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : SclKeyword.Serializer
    {
        /// <summary>
        /// Overriding CreateObject makes this serializer, under its own Key, rebuild an SclWith
        /// rather than a plain SclKeyword.
        /// </summary>
        protected override SclKeyword CreateObject(SerializerContext ctx) 
        { 
            return new SclWith();
        }

        public override long Key { get { return uniqueKey; } }
    }
}
