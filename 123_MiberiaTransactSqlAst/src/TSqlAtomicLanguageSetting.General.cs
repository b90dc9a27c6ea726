/*
 * Declares the single Language keyword child of this atomic-block setting, which only constructors
 * assign, and its node name constant.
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

public partial class TSqlAtomicLanguageSetting : TSqlRequiredAtomicBlockSetting
{
    public readonly SqlKeyword Language;

    public const string NodeName = "AtomicLanguageSetting";
}
