#pragma warning disable CS0436 // The type 'BuilderAttribute' in '' conflicts with the imported type 'BuilderAttribute' in 'Zenletia.Common.AST, Version=1.1.59.0, Culture=neutral, PublicKeyToken=c2f4f130c87df7c3'. Using the type defined in ''.
#pragma warning disable CS1570 // This crefs weren't resolved successfully.
#pragma warning disable CS1574 // Rebuild/Refresh this project to resolve this link: code-ref parameter name is not valid.
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member.
#pragma warning disable CS1592 // Badly formed XML comment - ignored.

#pragma warning disable CS8019 // Unnecessary using directive.  The namespaces the directive imports are already imported in the whole package.
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
#pragma warning restore CS8019
namespace Miberia.SnowFlake.Sql.Ast
{
public partial class SfCharacterSubstringFunctionExpr : SqlStringValueFunctionExpr
{
}
}
