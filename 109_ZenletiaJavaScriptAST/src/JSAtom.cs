/*
 * Serves as the abstract base for JavaScript atoms and passes text and metadata through to the
 * common Atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;

namespace Zenletia.JavaScript.AST
{
	public abstract class JSAtom : Zenletia.Common.AST.Atom, IJSAtom, IJS
	{
		static readonly Zenletia.Common.Nil InitToken;

		protected JSAtom () : base ()
		{
		}

		protected JSAtom (string text, ref EmitMetadata md) : base (text, ref md) {}
		protected JSAtom (string text, ref AtomMetadata md) : base (text, ref md) {}

		/// <summary>
		/// Reading InitToken here makes JSLanguageServices initialize before any JSAtom is used.
		/// </summary>
		static JSAtom ()
		{
			InitToken = JSLanguageServices.InitToken;
		}
	}
}
