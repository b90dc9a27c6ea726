/*
 * Maps three keyword names to fixed integer values.
 */
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast;


public enum ObjectPrivilegeKeywords {
	User = 607,
	Edition = 778,
	Directory = 755,
}
