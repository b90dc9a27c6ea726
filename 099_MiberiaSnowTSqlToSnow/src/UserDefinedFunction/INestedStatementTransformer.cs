using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>The contract of <see cref="NestedStatementTransformer"/>, as its callers use it.</summary>
public interface INestedStatementTransformer
{
    Type Type { get; }
    SqlExpr[] Transform(ICompound node, NestedStatementContext context);
}
