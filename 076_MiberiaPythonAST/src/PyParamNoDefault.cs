/*
 * Stores the lazily created node factory that PyParamNoDefault.Factory returns.
 */
namespace Miberia.Python.AST
{
    public partial class PyParamNoDefault
    {
        /// <summary>
        /// Stays null until the Factory getter first reads it, then is reused.
        /// </summary>
        private static NodeFactory factory;
    }
}
