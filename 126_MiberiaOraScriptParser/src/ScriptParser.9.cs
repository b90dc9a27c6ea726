using Miberia.Ora.Script.Ast;

using Artinsoft.Matchine.Runtime.Collections;
using Miberia.Ora.Script.Ast.SelectionExtensions;
using Artinsoft.Matchine.Runtime.Mappers;
using Artinsoft.Matchine.Runtime.Matcher;

namespace Miberia.Ora.Script.Parser
{
	partial class ScriptParser
	{
	}
}
