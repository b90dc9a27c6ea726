/*
 * Wraps a Python source as an AstSource whose root is the program node, reporting language "Py"
 * and PyLanguageServices. Edits go through a PySourceInstance builder, whose CreateSource builds a
 * new PySource from it. The nested Serializer is exported through MEF and identified by a fixed
 * key.
 */
using System;
using System.ComponentModel.Composition;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Represents a Python source. Descriptive information and an AST tree as root node.
    /// </summary>
    public class PySource : AstSource
    {
        /// <summary>
        /// Key returned by the nested Serializer to identify PySource among the exported serializer
        /// delegates.
        /// </summary>
        private const long uniqueKey = 636625024530619136L;

        /// <summary>
        /// Only this overload sets Root from an argument after the base constructor has taken the
        /// metadata.
        /// </summary>
        internal PySource(in AstSourceMetadata md, Compound program) : base(in md) { Root = program; }

        internal PySource(PySourceInstance builder) : base(builder) { }

        internal PySource(string name, Encoding encoding, string indent, Compound root) : base(name, encoding, indent, root) { }

        /// <summary>
        /// Parameterless constructor used by Serializer.CreateObject to create an empty instance.
        /// </summary>
        private PySource() { }

		public override string Language { get { return "Py"; } }
        public override LanguageServices Services { get { return PyLanguageServices.Instance; } }

        /// <summary>
        /// Seeds the builder with this source; building from it calls PySource(PySourceInstance).
        /// </summary>
        protected override Zenletia.Common.Store.RepositoryItemBuilder CreateBuilder()
        {
          return new PySourceInstance(this);
        }
		
		#region Serialization	

        /// <summary>
        /// The Export attribute registers this class as an ISerializerDelegate for MEF composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
		protected class Serializer : AstSource.Serializer<PySource>, ISerializerDelegate
		{
			protected override PySource CreateObject(SerializerContext ctx)
			{
                return new PySource();
			}

			protected override void DeserializeSourceImpl(PySource node, SerializerContext ctx)
			{
				throw new System.NotImplementedException();
			}

			protected override void SerializeSourceImpl(PySource node, SerializerContext ctx)
			{
				throw new System.NotImplementedException();
			}

			#region ISerializerDelegate Members
			public override long Key { get { return uniqueKey; } }
			#endregion
        }
		#endregion
	}
}
