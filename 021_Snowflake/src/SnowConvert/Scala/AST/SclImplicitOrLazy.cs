/*
 * Models a Scala keyword atom limited to the implicit and lazy kinds. It stores the kind as a
 * Keyword on the SclKeyword base, so text and equality come from there. The implicit conversion
 * lets callers write an SclImplicitOrLazyEnum value wherever this node is expected.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclImplicitOrLazy : SclKeyword, IUnfixedAtom
{
	public static implicit operator SclImplicitOrLazy(SclImplicitOrLazyEnum kind) 
	{ 
		return SclEmit.Instance.ImplicitOrLazy(kind); 
	}

    protected SclImplicitOrLazy() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.ImplicitOrLazy; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
	/// <summary>
	/// The cast reuses the enum's integer as a Keyword, so each SclImplicitOrLazyEnum member must
	/// equal its word's index in KeywordExt.Values (14 for implicit, 16 for lazy).
	/// </summary>
	internal SclImplicitOrLazy(SclImplicitOrLazyEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}
	internal SclImplicitOrLazy(SclImplicitOrLazyEnum kind, ref AtomMetadata md) : base((Keyword)kind, ref md) {}
	internal SclImplicitOrLazy(string text, SclImplicitOrLazyEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}

    private const long uniqueKey = 637666928124424233L;		

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<SclImplicitOrLazy>
	{
		protected override SclImplicitOrLazy CreateObject(SerializerContext ctx) { return new SclImplicitOrLazy(); }

		public override long Key { get { return uniqueKey; } }
	}
}
