using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;


[assembly: SuppressMessage("CodeCracker", "SCI0003:Class can be sealed.", Justification = "<Pending>", Scope = "type", Target = "Miberia.BQ.Sql.Ast.BQLanguageServices")]
