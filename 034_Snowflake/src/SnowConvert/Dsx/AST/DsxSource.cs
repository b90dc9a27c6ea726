using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Dsx.AST ;

/// <summary> An <see cref="AstSource"/> for the DSX language. </summary>
public class DsxSource : AstSource
{
	/// <summary> Key identifying the serializer of <see cref="DsxSource"/> instances. </summary>
	private const long uniqueKey = 639276723401742097L;

	/// <summary> Initializing constructor, used by the instance builder. </summary>
	internal DsxSource(DsxSourceInstance builder) : base(builder) {}

	/// <summary> Initializing constructor. </summary>
	internal DsxSource(in AstSourceMetadata md, Compound root) : base(md: md) {}

	/// <summary> A constructor required to support <see cref="Serializer"/>. </summary>
	private DsxSource() : base() {}

	/// <summary> Always returns <see cref="DsxLanguageServices.Instance"/>. </summary>
	public override LanguageServices Services => DsxLanguageServices.Instance;

	/// <summary> Always returns <see cref="DsxLanguageServices.Instance"/>.<see cref="DsxLanguageServices.Name"/>. </summary>
	public override string Language => DsxLanguageServices.Instance.Name;

	/// <summary> The root of the tree as a <see cref="DsxUnit"/>. </summary>
	public DsxUnit Unit => Root as DsxUnit;

	/// <inheritdoc/>
	protected override RepositoryItemBuilder CreateBuilder() => new DsxSourceInstance (source: this);

	/// <summary> A <see cref="Serializer"/> capable of persisting <see cref="DsxSource"/> instances. </summary>
	protected abstract new class Serializer<T> : AstSource.Serializer<T> where T : DsxSource
	{
		/// <summary> Constructs a <see cref="Serializer{T}"/> instance. </summary>
		protected Serializer() : base() {}
	}

	/// <summary> An <see cref="AstSource.Serializer"/> capable of persisting <see cref="DsxSource"/> instances.</summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Serializer<DsxSource>, ISerializerDelegate, IWellKnownDelegate
	{
		/// <inheritdoc/>
		protected override DsxSource CreateObject(SerializerContext ctx) => new DsxSource ();

		/// <inheritdoc/>
		protected override void SerializeSourceImpl(DsxSource node, SerializerContext ctx) {}

		/// <inheritdoc/>
		protected override void DeserializeSourceImpl(DsxSource node, SerializerContext ctx) {}

		/// <inheritdoc/>
		public override long Key => DsxSource.uniqueKey;

		/// <summary> Constructs a <see cref="DsxSource.Serializer"/> instance. </summary>
		public Serializer() : base() {}
	}
}
