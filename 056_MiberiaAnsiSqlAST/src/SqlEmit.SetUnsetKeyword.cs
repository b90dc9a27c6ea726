// Added: SqlSetUnsetKeyword (and part 058) create this keyword through SqlEmit.SetUnsetKeyword, which
// the first commit does not hold; written like the keyword factories beside it (SqlEmit.KeywordFactories.cs).
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	public partial class SqlEmit
	{
		[ExcludeFromCodeCoverage]
		public SqlSetUnsetKeyword SetUnsetKeyword(SetUnsetKeywords kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlSetUnsetKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
	}
}
