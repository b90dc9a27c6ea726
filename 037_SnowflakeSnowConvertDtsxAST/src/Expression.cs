/*
 * Declares two enums with one member each: LiteralKind, which holds only String, and Keyword,
 * which holds only Executable.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Dtsx.Tools;
using Snowflake.SnowConvert.Dtsx.Tools.PrettyPrinter;
using IO = System.IO;

namespace Snowflake.SnowConvert.Dtsx.AST;


public enum LiteralKind
{
    String
}

public enum Keyword
{
    Executable
}
