/*
 * Exposes the vartext import as a read-only, delimited script I/O operation and reports the shell
 * variables named in its filename.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public partial class TdsImportVartext : ITdShellVariableBearingNode, ITdsScriptIo, ITdsScriptIoVisitable
	{
		public override TdsFileOrDdName GetFile()
		{
			return File;
		}
		public override string GetSeparator()
		{
			// Returns the separator literal's raw text.
			return Separator.Text;
		}
		public bool IsWrite => false;
		public ScriptIoFormatKind Format => ScriptIoFormatKind.Delimited;
		public string FormatNative => "vartext";

		public TdsFileOrDdName GetIoFile()
		{
			return GetFile();
		}

		public void Accept(IScriptIoVisitor visitor) => visitor.Record(this);
		public void Leave(IScriptIoVisitor visitor)
		{
		}

		public IEnumerable<ShellVariableSite> ExtractBindings()
		{
			// Yields a bare site for each filename part starting with '$', skipping parts with
			// null text. For example, the parts "$DIR" and "a.txt" yield one site, "$DIR".
			foreach (TdsLiteral p in File.Filename.Parts)
				if (p.Text != null && p.Text.StartsWith('$'))
					yield return new ShellVariableSite(
						p.Text,
						ShellVariableSitePosition.Bare);
		}
	}
}
