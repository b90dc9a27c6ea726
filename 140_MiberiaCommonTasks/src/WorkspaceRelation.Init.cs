// The other half of the partial class WorkspaceRelation is not in the first commit. WorkspaceRelation.cs
// initializes its static separators with Init() and splits a relation's extension list with them: the
// lists are written with ';' (205 WorkspaceSetup: ".sql;.dml;.ddl;.hql"), and the workspace loader
// provider splits its own extension list on ',', ';' and ':'.
namespace Miberia.Common.Tasks;

public partial class WorkspaceRelation
{
  private static char[] Init() => [';', ',', ':'];
}
