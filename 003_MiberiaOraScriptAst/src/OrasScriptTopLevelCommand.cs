/*
 * Abstract base for the SQL*Plus commands PROMPT, REMARK and SET. Each subclass supplies its
 * element kind. Every command reports the code unit category "SCRIPT" and is excluded from
 * lineage. The constructors only forward to OrasStat, and the constructor that takes just a
 * location marks an error node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Script.Ast
{
	[ExcludeFromCodeCoverage]
	public abstract class OrasScriptTopLevelCommand : OrasStat, IOrasScriptTopLevelCommand
	{
		public abstract ElementKind GetElementKind();
		
		public const string NodeName = "ScriptTopLevelCommand";
		
		public string CodeUnitCategory => "SCRIPT";
		
		public bool ExcludeFromLineage => true;
		
		protected OrasScriptTopLevelCommand(int __filler)
			: base(0)
		{}
		
		protected OrasScriptTopLevelCommand(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		protected OrasScriptTopLevelCommand(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		protected OrasScriptTopLevelCommand(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		protected OrasScriptTopLevelCommand(PlainAtom node)
			: base(node)
		{}
	}
}
