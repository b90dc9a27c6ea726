using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST {
/// <summary>
/// Wrapper for one SQL source file; its root is expected to be a compilation unit.
/// </summary>
public class SqlSource : AstSource {
	/// <summary>
	/// The root argument becomes the source's root.
	/// </summary>
	internal SqlSource(in AstSourceMetadata md, Compound root) : base(in md) { Root = root; }

	internal SqlSource(SqlSourceInstance builder) : base(builder) { }

	private SqlSource() { }

	public override LanguageServices Services { get { return SqlLanguageServices.Instance; } }

	public override string Language { get { return SqlLanguageServices.Instance.Name; } }

	/// <summary>
	/// The root node just cast to SqlCompilationUnit.
	/// If the root is not a SqlCompilationUnit, returns null.
	/// </summary>
	public SqlCompilationUnit Unit { get { return Root as SqlCompilationUnit; } }

	protected override RepositoryItemBuilder CreateBuilder() {
		return new SqlSourceInstance(this);
	}

	/// <summary>
	/// Binary Serializer for SqlSource
	/// </summary>
	protected abstract class Serializer<T> : AstSource.Serializer<T> where T : SqlSource
	{
		protected Serializer() { }
	}

	/// <summary>
	/// Serializer key for SqlSource; it must stay stable for stored data to deserialize.
	/// </summary>
	const long uniqueKey = 639276723486653668L;
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : SqlSource.Serializer<SqlSource>, ISerializerDelegate
	{
		protected override SqlSource CreateObject(SerializerContext ctx)
		{
			return new SqlSource();
		}

		/// <summary>
		/// SqlSource adds no fields of its own, so there is nothing beyond the base state to write
		/// or read.
		/// </summary>
		protected override void SerializeSourceImpl(SqlSource node, SerializerContext ctx)
		{
		}

		protected override void DeserializeSourceImpl(SqlSource node, SerializerContext ctx)
		{
		}

		public override long Key { get { return uniqueKey; } }
	}

	}
}
