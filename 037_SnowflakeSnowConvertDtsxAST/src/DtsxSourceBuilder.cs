/*
 * Builds DtsxSource instances, either from an existing source, whose root is captured as a
 * DtsxExecutable, or from a name and encoding for a new one.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxSourceBuilder : AstSourceBuilder
    {
        private DtsxExecutable root;

        internal DtsxSourceBuilder(DtsxSource source) : base(source)
        {
            root = source.Unit;
        }

        /// <summary>
        /// A null encoding falls back to the platform default encoding.
        /// </summary>
        public DtsxSourceBuilder(string name, System.Text.Encoding encoding) : 
            base(name, encoding ?? System.Text.Encoding.Default)
        {
        }

        public string Language => "Dtsx";

        protected override AstSource CreateSource() => new DtsxSource(this);
    }
}
