/*
 * Builds JsonSource objects: CreateSource passes this builder to the JsonSource constructor, and a
 * null encoding is replaced with Encoding.Default.
 */
using System.Text;

namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonSourceInstance : Zenletia.Common.AST.AstSourceBuilder
    {
        public JsonSourceInstance(JsonSource source) : base(source) { }

        protected internal JsonSourceInstance(string name, Encoding encoding) : base(name, encoding ?? Encoding.Default) { }

        public virtual string Language { get { return "Json"; } }

        protected override Zenletia.Common.AST.AstSource CreateSource() { return new JsonSource(this); }
    }
}
