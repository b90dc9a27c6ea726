/*
 * Abstract base for Jupyter syntax-tree nodes, built on the JSON element base, that points every
 * node's Services at the Jupyter language services. The static constructor reads
 * JupyterLanguageServices.InitToken, which initializes that type before any Jupyter node exists.
 * Each instance constructor also reads the InitToken copy, and the local it assigns is never used.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    public abstract class JupyterElement : JsonElement
    {
        public const string NodeName = "Element";

        private static readonly Zenletia.Common.Nil InitToken;

        protected JupyterElement(int __filler) : base(0)
        {
            Zenletia.Common.Nil initToken = JupyterElement.InitToken;
        }

        protected JupyterElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            Zenletia.Common.Nil initToken = JupyterElement.InitToken;
        }

        protected JupyterElement(Sequence<PlainAtom> text) : base(text)
        {
            Zenletia.Common.Nil initToken = JupyterElement.InitToken;
        }

        protected JupyterElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            Zenletia.Common.Nil initToken = JupyterElement.InitToken;
        }

        protected JupyterElement(PlainAtom node) : base(node)
        {
            Zenletia.Common.Nil initToken = JupyterElement.InitToken;
        }

        public override LanguageServices Services
        {
            get
            {
                return JupyterLanguageServices.Instance;
            }
        }

        static JupyterElement()
        {
            JupyterElement.InitToken = JupyterLanguageServices.InitToken;
        }
    }
}
