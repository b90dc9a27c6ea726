/*
 * Abstract base for script comments built on CustomComment; its constructor passes spaces and
 * location straight through, and InitToken links static setup to SysLanguageServices.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Sybase.Script.Ast;

public abstract class SysComment : CustomComment, ISysComment
{
	private static readonly Nil InitToken = SysLanguageServices.InitToken;

	protected SysComment() { }
	internal SysComment(string spaces, ref LocationInfo loc)
		: base(spaces, ref loc)
	{ }
}
