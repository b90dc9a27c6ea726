// Added: AnsisSource of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsSource of 103_MiberiaCalScriptAst.
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.Ansi.Script.Ast
{
    /// <summary>
    /// Source container for a script. Its root compound is the script content.
    /// </summary>
    public class AnsisSource : AstSource
    {
		#region Version control constants
		private const long uniqueKey = 639276917435415270L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		/// <param name="root"> the script content </param>
		internal AnsisSource(in AstSourceMetadata md, Compound root)
			: base(in md)
		{ Root = root; }

		/// <summary>
		/// Creates a new source collection from the script content code.
		/// </summary>
		/// <param name="name">The name of the source.</param>
		/// <param name="root">The content of root item.</param>
		public AnsisSource(string name, Compound root) : base(new AstSourceMetadata(name, root))
		{
		}
		#endregion
		#region Version control
		#endregion


		#region Generic constructors
		internal AnsisSource(AnsisSourceInstance builder)
			: base(builder)
		{ }

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		private AnsisSource() { }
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
		public override string Language => "Druid";

		public override LanguageServices Services => AnsisLanguageServices.Instance;
		#endregion

		 #region Global default instance generated code
		#endregion

		#region Builder
		/// <summary>
		/// The builder copies this source, and CreateSource later builds the new AnsisSource from
		/// it.
		/// </summary>
		protected override RepositoryItemBuilder CreateBuilder() => new AnsisSourceInstance(this);
		#endregion
		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="AnsisSource"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Serializer<AnsisSource>
		{
			public override long Key => uniqueKey;

			protected override AnsisSource CreateObject(SerializerContext ctx)
			{
				return new AnsisSource();
			}

			/// <summary>
			/// Nothing specific to this source is written. Only the base serializer's data is
			/// saved.
			/// </summary>
			protected override void SerializeSourceImpl(AnsisSource node, SerializerContext ctx)
			{
			}
			/// <summary>
			/// Must mirror SerializeSourceImpl. If one of them writes extra data, the other must
			/// read the same data in the same order.
			/// </summary>
			protected override void DeserializeSourceImpl(AnsisSource node, SerializerContext ctx)
			{
			}
		}
		#endregion
	}
    /// <summary>
    /// Builder for AnsisSource. It can start from a name and encoding, or from an existing source.
    /// </summary>
    public class AnsisSourceInstance : AstSourceBuilder
    {
        /// <summary>
        /// Initializes a new instance of the script source builder.
        /// </summary>
        /// <param name="name">The name of the source.</param>
        /// <param name="encoding">Text encoding in which the source was deserialized.</param>
        public AnsisSourceInstance(string name, Encoding encoding) : base(name, encoding)
        {
        }
        /// <summary>
        /// Constructs a new builder from an existing source.
        /// </summary>
        /// <param name="source">The source to copy.</param>
        public AnsisSourceInstance(AnsisSource source) : base(source)
        {
        }

        /// <summary>
        /// Creates the source represented by this builder.
        /// </summary>
        /// <returns>A new source of same type as the one the builder was based on.</returns>
        protected override AstSource CreateSource() => new AnsisSource(this);
    }
}
