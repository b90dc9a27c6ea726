using Miberia.Ora.Script.Ast;

using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

namespace Miberia.Ora.Script.Parser
{
	partial class ScriptParser
	{
	}
}
