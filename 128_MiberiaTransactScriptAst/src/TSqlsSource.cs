/*
 * Wraps a T-SQL script tree as a repository source whose language is "Transact" and whose content
 * is its Root. This class and TSqlsSourceInstance convert into each other: CreateBuilder wraps
 * this source in a builder, and that builder's CreateSource builds a new TSqlsSource from it.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Script.Ast
{
	public class TSqlsSource : AstSource
	{
		const long uniqueKey = 639276723910460381;

		/// <summary>
		/// The metadata goes to the base; the root argument becomes the source's root.
		/// </summary>
		protected internal TSqlsSource(in AstSourceMetadata md, Compound root) : base(md)
		{
			Root = root;
		}

		protected internal TSqlsSource(TSqlsSourceInstance builder) : base(builder)
		{
		}

		/// <summary>
		/// Used by the serializer, which creates an empty source and writes nothing of its own to
		/// the stream.
		/// </summary>
		protected TSqlsSource()
		{
		}

		public override string Language => "Transact";

		public virtual Compound ScriptContent => Root;

		public override LanguageServices Services => TSqlsLanguageServices.Instance;

		protected override RepositoryItemBuilder CreateBuilder() => new TSqlsSourceInstance(this);

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : AstSource.Serializer<TSqlsSource>
		{
			protected override TSqlsSource CreateObject(SerializerContext ctx)
			{
				return new TSqlsSource();
			}

			protected override void DeserializeSourceImpl(TSqlsSource node, SerializerContext ctx)
			{
			}

			protected override void SerializeSourceImpl(TSqlsSource node, SerializerContext ctx)
			{
			}

			public override long Key => uniqueKey;
		}
	}
}
