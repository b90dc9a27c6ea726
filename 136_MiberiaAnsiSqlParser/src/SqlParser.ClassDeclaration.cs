using Zenletia.Common.Tools.Parser;

namespace Miberia.AnsiSql.Parser;

/// <summary>
/// Concrete ANSI SQL parser.
/// </summary>
public partial class SqlParser : BaseParser<AST.SqlSource>, ISqlParser;
