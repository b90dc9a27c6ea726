// Added: RSsSource of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.RS.Script.Ast
{
    /// <summary>
    /// Source container for a script. Its root compound is the script content.
    /// </summary>
    public class RSsSource : AstSource
    {
		#region Version control constants
		private const long uniqueKey = 639276917637435470L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		/// <param name="root"> the script content </param>
		internal RSsSource(in AstSourceMetadata md, Compound root)
			: base(in md)
		{ Root = root; }

		/// <summary>
		/// Creates a new source collection from the script content code.
		/// </summary>
		/// <param name="name">The name of the source.</param>
		/// <param name="root">The content of root item.</param>
		public RSsSource(string name, Compound root) : base(new AstSourceMetadata(name, root))
		{
		}
		#endregion
		#region Version control
		#endregion


		#region Generic constructors
		internal RSsSource(RSsSourceInstance builder)
			: base(builder)
		{ }

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		private RSsSource() { }
		#endregion
		#region Type and kind generated code
		/// <summary>
		/// Gets the root script content of this source.
		/// </summary>
		public Zenletia.Common.AST.Compound ScriptContent => Root;
		/// <summary>
		/// This language name is separate from the pretty printer's Language value, and it is a
		/// different string.
		/// </summary>
		public override string Language => "RedShift";

		public override LanguageServices Services => RSsLanguageServices.Instance;
		#endregion

		 #region Global default instance generated code
		#endregion

		#region Builder
		/// <summary>
		/// The builder copies this source, and CreateSource later builds the new RSsSource from
		/// it.
		/// </summary>
		protected override RepositoryItemBuilder CreateBuilder() => new RSsSourceInstance(this);
		#endregion
		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="RSsSource"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Serializer<RSsSource>
		{
			public override long Key => uniqueKey;

			protected override RSsSource CreateObject(SerializerContext ctx)
			{
				return new RSsSource();
			}

			/// <summary>
			/// Nothing specific to this source is written. Only the base serializer's data is
			/// saved.
			/// </summary>
			protected override void SerializeSourceImpl(RSsSource node, SerializerContext ctx)
			{
			}
			/// <summary>
			/// Must mirror SerializeSourceImpl. If one of them writes extra data, the other must
			/// read the same data in the same order.
			/// </summary>
			protected override void DeserializeSourceImpl(RSsSource node, SerializerContext ctx)
			{
			}
		}
		#endregion
	}
    /// <summary>
    /// Builder for RSsSource. It can start from a name and encoding, or from an existing source.
    /// </summary>
    public class RSsSourceInstance : AstSourceBuilder
    {
        /// <summary>
        /// Initializes a new instance of the script source builder.
        /// </summary>
        /// <param name="name">The name of the source.</param>
        /// <param name="encoding">Text encoding in which the source was deserialized.</param>
        public RSsSourceInstance(string name, Encoding encoding) : base(name, encoding)
        {
        }
        /// <summary>
        /// Constructs a new builder from an existing source.
        /// </summary>
        /// <param name="source">The source to copy.</param>
        public RSsSourceInstance(RSsSource source) : base(source)
        {
        }

        /// <summary>
        /// Creates the source represented by this builder.
        /// </summary>
        /// <returns>A new source of same type as the one the builder was based on.</returns>
        protected override AstSource CreateSource() => new RSsSource(this);
    }
}
