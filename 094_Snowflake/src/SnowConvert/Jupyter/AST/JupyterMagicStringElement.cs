/*
 * Abstract base for magic-string nodes whose first and last children are a pair of quote
 * punctuators, marked by the First and Last attributes. Subclasses supply the middle content and
 * implement CopyMagicStringElement. The public Copy forwards to that method, so callers can copy
 * any magic string without knowing its concrete type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    public abstract class JupyterMagicStringElement : JupyterElement
    {
        [Compound.FirstAttribute]
        public readonly JupyterPunctuator Quote1;

        [Compound.LastAttribute]
        public readonly JupyterPunctuator Quote2;

        public const string NodeName = "MagicStringElement";

        protected abstract JupyterMagicStringElement CopyMagicStringElement(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Stores both quotes without checking for null, so the check falls to subclass
        /// constructors. The error-node constructors below leave both quotes null.
        /// </summary>
        protected JupyterMagicStringElement(JupyterPunctuator quote1, JupyterPunctuator quote2, int __filler) : base(0)
        {
            this.Quote1 = quote1;
            this.Quote2 = quote2;
        }

        protected JupyterMagicStringElement(ref LocationInfo locationInfo, JupyterPunctuator quote1, JupyterPunctuator quote2) : base(ref locationInfo, false)
        {
            this.Quote1 = quote1;
            this.Quote2 = quote2;
        }

        protected JupyterMagicStringElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected JupyterMagicStringElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected JupyterMagicStringElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected JupyterMagicStringElement(PlainAtom node) : base(node)
        {
        }

        public JupyterMagicStringElement Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyMagicStringElement(trackerTokenSource);
        }
    }
}
