/*
 * Represents a parsed Snowflake script as a repository source whose root node holds the script's
 * syntax tree. It is paired with a builder type that creates and edits it: CreateBuilder wraps an
 * existing source in an SfsSourceInstance, and that builder's CreateSource makes a new SfsSource
 * from itself.
 */
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System.Text;

namespace Miberia.SnowFlake.Script.Ast
{
	public class SfsSource :
	  AstSource
	{
		private const long uniqueKey = 639276724058076175L;

		internal SfsSource(
		  in AstSourceMetadata md,
		  Compound root)
		  : base(in md)
		{
			// Assigns the given root only when Root is still null after the base constructor.
			Root ??= root;
		}

		internal SfsSource(SfsSourceInstance builder)
		  : base(builder)
		{
		}

		private SfsSource()
		  : base()
		{
		}

		public Compound ScriptContent => Root;

		public override string Language => "Snowflake";

		public override LanguageServices Services => SfsLanguageServices.Instance;

		protected override RepositoryItemBuilder CreateBuilder()
		{
			return new SfsSourceInstance(this);
		}

		/// <summary>
		/// Exported for discovery as a serializer delegate. Its two source hooks add no data of
		/// their own, and CreateObject uses the private empty constructor.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer
		  : AstSource.Serializer<SfsSource>
		{
			protected override SfsSource CreateObject(
			  SerializerContext ctx)
			{
				return new SfsSource();
			}

			protected override void SerializeSourceImpl(
			  SfsSource node,
			  SerializerContext ctx)
			{
			}

			protected override void DeserializeSourceImpl(
			  SfsSource node,
			  SerializerContext ctx)
			{
			}

			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
		}
	}

	public class SfsSourceInstance :
	  AstSourceBuilder
	{
		public SfsSourceInstance(string name, Encoding encoding)
		  : base(name, encoding)
		{
		}

		public SfsSourceInstance(SfsSource source)
		  : base(source)
		{
		}

		protected override AstSource CreateSource()
		{
			return new SfsSource(this);
		}
	}
}
