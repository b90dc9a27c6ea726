/*
 * Base class for Python leaf atoms that forwards text, kind and metadata to Atom and ties its own
 * type initialization to the Python language services.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public abstract class PyAtom : Atom, IPyAtom, IPy
	{
		private static readonly Nil InitToken;

		protected PyAtom()
		{
		}

		protected PyAtom(string text, ref EmitMetadata md) : base(text, ref md) { }
		protected PyAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
		protected PyAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }
		protected PyAtom(string text, ref AtomMetadata md) : base(text, ref md) { }
		/// <summary>
		/// Reading PyLanguageServices.InitToken makes that type initialize before the first PyAtom
		/// is created.
		/// </summary>
		static PyAtom() => PyAtom.InitToken = PyLanguageServices.InitToken;
	}
}
