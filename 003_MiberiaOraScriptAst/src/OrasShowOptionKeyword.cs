/*
 * Keyword atom for a ShowOptionKeywordEnum value that also implements IDynamicGrammarElement.
 * GetGrammarElement yields a grammar element name for only three kinds and a fixed marker for the
 * rest. Construction, implicit conversion through OrasEmit.Instance, and serialization follow the
 * same pattern as the other keyword atoms.
 */
namespace Miberia.Ora.Script.Ast
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;

	[Category("SQL*Plus", true, false)]
	public class OrasShowOptionKeyword : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom, IDynamicGrammarElement
	{
		public string GetGrammarElement(IElementsContext elementsContext)
		{	
			// Kind is cast to ShowOptionKeywordEnum before the lookup. For example, a History node
			// with text "history" returns "HISTORY".
			if (validElements.Contains((ShowOptionKeywordEnum)this.Kind)){
				return this.Text.ToUpperInvariant();
			}
			// Every other kind returns this marker instead of its text. The elementsContext
			// argument is not read.
			return "IGNORE_GRAMMAR_ELEMENT";
		}
		/// <summary>
		/// Built for each instance, blank ones from the Serializer included, because field
		/// initializers run with every constructor.
		/// </summary>
		private HashSet<ShowOptionKeywordEnum> validElements = new HashSet<ShowOptionKeywordEnum>()
	    {
	      ShowOptionKeywordEnum.History, ShowOptionKeywordEnum.Repfooter, ShowOptionKeywordEnum.Repheader
	    };

		protected OrasShowOptionKeyword() { }
        internal OrasShowOptionKeyword(ShowOptionKeywordEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OrasShowOptionKeyword(string text, ShowOptionKeywordEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator OrasShowOptionKeyword(ShowOptionKeywordEnum kind)
        {
            return OrasEmit.Instance.ShowOptionKeyword(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.ShowOptionKeyword;

        /// <summary>
        /// Serializer key, distinct from the other atoms' keys.
        /// </summary>
        private const long uniqueKey = 639276724018064126L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasShowOptionKeyword>, ISerializerDelegate
        {
            protected override OrasShowOptionKeyword CreateObject(SerializerContext ctx) { return new OrasShowOptionKeyword(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
