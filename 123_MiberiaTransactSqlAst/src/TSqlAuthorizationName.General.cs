/*
 * Declares the Authorization keyword and role-name children of a node that can serve as a
 * create-role option, plus its node name constant.
 */
#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public partial class TSqlAuthorizationName : SqlCompound, ISqlCreateRoleOption
{
    public readonly SqlKeyword Authorization;
    public readonly SqlName RoleName;

    public const string NodeName = "AuthorizationName";
}
