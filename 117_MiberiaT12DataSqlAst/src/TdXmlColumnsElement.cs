/*
 * Declares an abstract node base with no children of its own. It gives derived nodes the same
 * constructor shapes, static token initialization and language services as the concrete nodes
 * beside it.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


//<code>
namespace Miberia.T12Data.Sql.Ast
{
	[ExcludeFromCodeCoverage]
    public abstract class TdXmlColumnsElement: SqlCompound, IT12DataAst
    {
	    /// <summary>
	    /// The int parameter only tells this overload apart from the others; the base always
	    /// receives 0, whatever value is passed.
	    /// </summary>
	    protected TdXmlColumnsElement(int __filler):
		    base(0) {
		    _ = TdXmlColumnsElement.InitToken;
	    }

	    protected TdXmlColumnsElement(ref LocationInfo locationInfo, bool isError):
		    base(ref locationInfo, isError) {
		    _ = TdXmlColumnsElement.InitToken;
	    }

    	protected TdXmlColumnsElement(Sequence<PlainAtom> text):
	    	base(text) {
		    _ = TdXmlColumnsElement.InitToken;
	    }

	    protected TdXmlColumnsElement(ref LocationInfo locationInfo):
        	base(ref locationInfo, true) {
		    _ = TdXmlColumnsElement.InitToken;
        }

	    protected TdXmlColumnsElement(PlainAtom node):
	    	base(node) {
		    _ = TdXmlColumnsElement.InitToken;
	    }

	    public const string NodeName = "XmlColumnsElement";

		/// <summary>
		/// Each constructor reads this token, so TdLanguageServices.InitToken has been fetched by
		/// the static constructor before any instance is built.
		/// </summary>
		private static readonly Nil InitToken;

		static TdXmlColumnsElement() {
			InitToken = TdLanguageServices.InitToken;
		}

		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    }
}
//</code>
