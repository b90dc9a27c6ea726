using System.ComponentModel.Composition;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Builder for a Python source. Descriptive information and an AST tree as root node.
    /// </summary>
    public class PySourceInstance: AstSourceBuilder
    {
        /// <summary>
        /// A null encoding falls back to Encoding.Default.
        /// </summary>
        internal PySourceInstance(string name, Encoding encoding) : base(name, encoding ?? Encoding.Default){}

        internal PySourceInstance(PySource source) : base(source){}

		public string Language { get { return "Py"; } }

		/// <summary>
		/// Each call produces a new PySource from this builder's current state.
		/// </summary>
		protected override AstSource CreateSource()
		{
			return new PySource(this);
		}
		

	}
}
