/*
 * Maps punctuation kinds to their printed text and wraps them as AST atoms. PunctuatorExt holds an
 * array indexed by the Punctuator enum and checks it against the enum's size during static
 * initialization. SclPunctuator stores only a ushort kind and takes its text from that array in
 * SetKind. SclComma, SclDot, SclSemi and SclVertical fix or narrow the kind. Each exports a
 * serializer with its own Key whose CreateObject builds that subtype.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public static class PunctuatorExt
{
	private static string[] Check(string[] values)
	{
		// 17 strings are listed, so the highest Punctuator value must be 16. Otherwise the
		// initializer of Values throws and the type cannot be used.
		if (values.Length != Enum.GetValues(typeof(Punctuator)).Cast<Int32>().Max() + 1)
			throw new InvalidOperationException("Punctuator is not consistent.");
		return values;
	}
	/// <summary>
	/// Positions follow the enum: 0 is "{", 6 is ".", 8 is ",", 9 is ";", 13 is "|", 15 is a triple
	/// quote and 16 is the line break. Because of Environment.NewLine the last entry is "\r\n" on
	/// Windows and "\n" elsewhere, so printed output differs by platform.
	/// </summary>
	private static readonly string[] Values = Check(new string[]{ "{", "}", "(", ")", "[", "]", ".", ":", ",", ";", " ", "#", "@", "|", "_", "\"\"\"", Environment.NewLine });
	public static string ToText(this Punctuator p)
	{
		return Values[(int)p];
	}
}

public class SclPunctuator:SclAtom, IAtomWithKind<Punctuator>
{
	public static implicit operator SclPunctuator(Punctuator value)
	{
        return SclEmit.Instance.Punctuator(value);
	}

	protected override Atom.Flag Flags
	{
		// Adds both blank flags to whatever the base reports, and this applies to every punctuator
		// subclass as well.
		get { return base.Flags | Atom.Flag.HasLBlanks | Atom.Flag.HasRBlanks; }
	}

	protected SclPunctuator() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.Punctuator; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
	internal SclPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) {}
	internal SclPunctuator(Punctuator kind, ref AtomMetadata md) : base((int)kind, ref md) {}

	private ushort kind;

	[ExcludeFromCodeCoverage]
	public Punctuator Kind { get { return (Punctuator)kind; } }

	[ExcludeFromCodeCoverage]
	protected override int IntKind { get { return kind; } }
	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		// Uses the same scheme as SclKeyword: the kind is narrowed to ushort, and its text is
		// looked up only when getText is true.
		kind = (ushort)value;
		if (!getText) return null;
		return ((Punctuator)kind).ToText();
	}

	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
		var o = other as SclPunctuator;
		if (o == null)
			return false;
        // Compares kinds only. The test is 'as SclPunctuator' rather than an exact type check, so
        // an SclComma equals a plain SclPunctuator built with Punctuator.Comma.
        return o.kind == kind;
	}

    private const long uniqueKey = 637610947930476045L;	

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SclPunctuator>
	{
		protected override SclPunctuator CreateObject(SerializerContext ctx) { return new SclPunctuator(); }

		public override long Key { get { return uniqueKey; } }
	}
}

public class SclComma:SclPunctuator
{
    /// <summary>
    /// Private, so within this class only the nested serializer's CreateObject calls it.
    /// </summary>
    private SclComma() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.Comma; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
	internal SclComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md) { }
	internal SclComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md) { }

    private const long uniqueKey = 637636577693573392L;		

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	private new class Serializer : SclPunctuator.Serializer
	{
		protected override SclPunctuator CreateObject(SerializerContext ctx) 
        { 
            return new SclComma(); 
        }

		public override long Key { get { return uniqueKey; } }
	}
}

public class SclDot:SclPunctuator
{
    protected SclDot() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.Dot; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
	internal SclDot(ref EmitMetadata md) : base(Punctuator.Dot, ref md) { }
	internal SclDot(ref AtomMetadata md) : base(Punctuator.Dot, ref md) { }

    private const long uniqueKey = 637614508204965648L;		

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	private new class Serializer : SclPunctuator.Serializer
	{
		protected override SclPunctuator CreateObject(SerializerContext ctx) { return new SclDot(); }

		public override long Key { get { return uniqueKey; } }
	}
}

public class SclSemi:SclPunctuator, IUnfixedAtom
{
    protected SclSemi() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.Semi; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
	internal SclSemi(ref EmitMetadata md) : base(Punctuator.Semicolon, ref md) { }
	/// <summary>
	/// The Semi value is reused as a Punctuator index, so each Semi member must share its number
	/// with a Punctuator entry. A Semi equal to 9 prints ";", and one equal to 16 prints the
	/// platform line break. The EmitMetadata-only overload always uses Punctuator.Semicolon.
	/// </summary>
	internal SclSemi(Semi kind, ref AtomMetadata md) : base((Punctuator)kind, ref md) { }
	internal SclSemi(Semi kind, ref EmitMetadata md) : base((Punctuator)kind, ref md) { }
    public static implicit operator SclSemi(Semi kind) 
	{ 
		return SclEmit.Instance.Semi(kind); 
	}

    private const long uniqueKey = 637652994208831341L;		

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : SclPunctuator.Serializer
	{
		protected override SclPunctuator CreateObject(SerializerContext ctx) { return new SclSemi(); }

		public override long Key { get { return uniqueKey; } }
	}
}

public class SclVertical:SclPunctuator
{
    protected SclVertical() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.Vertical; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
    /// <summary>
    /// Fixed to Punctuator.Vertical, which prints "|" from position 13.
    /// </summary>
    internal SclVertical(ref AtomMetadata md) : base(Punctuator.Vertical, ref md) { }
    internal SclVertical(ref EmitMetadata md) : base(Punctuator.Vertical, ref md) { }

    private const long uniqueKey = 637654006282402345L;		

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	private new class Serializer : SclPunctuator.Serializer
	{
		protected override SclPunctuator CreateObject(SerializerContext ctx) { return new SclVertical(); }

		public override long Key { get { return uniqueKey; } }
	}
}
