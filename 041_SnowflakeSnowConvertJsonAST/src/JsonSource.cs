/*
 * Represents a parsed Json source in the repository. It reports Json as its language,
 * JsonLanguageServices.Instance as its services and JsonSourceInstance as its builder. The only
 * state it adds is NotebookType, None by default, which its serializer carries as a 32-bit integer
 * alongside the base source data.
 */
namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonSource : Zenletia.Common.AST.AstSource
    {
        /// <summary>
        /// Returned as the serializer's Key to identify this type.
        /// </summary>
        private const long uniqueKey = 638309937926051860L;
        public NotebookType NotebookType { get; set; } = NotebookType.None;

        protected internal JsonSource(in Zenletia.Common.AST.AstSourceMetadata md, Zenletia.Common.AST.Compound program) : base(in md)
        {
        }

        protected internal JsonSource(JsonSourceInstance builder) : base(builder) { }

        protected JsonSource() { }

        /// <summary>
        /// Adds the NotebookType on top of the base serializer; it is read back in the order it is
        /// written.
        /// </summary>
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.AstSource.Serializer<JsonSource>,
                                                               Zenletia.Common.Serialization.ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate {
            /// <summary>
            /// The new object starts with NotebookType set to None; DeserializeSourceImpl then sets
            /// it from the stream.
            /// </summary>
            protected override JsonSource CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) { return new JsonSource(); }

            /// <summary>
            /// The cast does not check the integer, so a value that matches no named NotebookType
            /// member is kept as it is.
            /// </summary>
            protected override void DeserializeSourceImpl(JsonSource node, Zenletia.Common.Serialization.SerializerContext ctx) { node.NotebookType = (NotebookType)ctx.Reader.ReadInt32(); }

            protected override void SerializeSourceImpl(JsonSource node, Zenletia.Common.Serialization.SerializerContext ctx) { ctx.Writer.Write((int)node.NotebookType); }

            public override long Key { get { return uniqueKey; } }
        }

        public override string Language { get { return "Json"; } }

        protected override Zenletia.Common.Store.RepositoryItemBuilder CreateBuilder() { return new JsonSourceInstance(this); }

        public override Zenletia.Common.AST.LanguageServices Services { get { return JsonLanguageServices.Instance; } }
    }
}
