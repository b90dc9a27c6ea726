namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// An infix comparison / logical operator a dialect's table declares, with its operand domain and arity.
/// </summary>
public sealed record ValueOperator(string Canonical, OperandDomain Domain = OperandDomain.Any, int Arity = 2);
