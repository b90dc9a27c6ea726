using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlFunctionParameterChecker"/>, as its callers use it.</summary>
public interface IFunctionParameterChecker
{
    HashSet<string> BodyIdentifiers { get; }
    List<string> ParameterNames { get; }
    void Analyze(SqlCreateFunction node);
}
