// Added: the first commit uses this type (125's Decorations; 186, 187) but does not hold it; written from
// its callers (187 SqlNestedProcedureDefinitionReplacer reads its name, as a named element the
// symbol resolver looks up, its parameters and its body).
namespace Miberia.AnsiSql.AST;

/// <summary>A procedure defined inside the declarations of another routine.</summary>
public interface ISqlNestedProcedureDefinition : ISqlCompound, ISqlNamedElement
{
    SqlParameterList ParameterList { get; }

    SqlRoutineBody Body { get; }
}
