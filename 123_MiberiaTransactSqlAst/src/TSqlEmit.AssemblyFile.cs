/*
 * Builds an assembly file node from a source expression, an optional Aas keyword and an optional
 * file name. A null aas falls back to the field assemblyFileAasDefaultValue; true yields an Option
 * holding the Aas keyword with the comments, and false yields Option<SqlKeyword>.Empty.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TSqlAssemblyFile AssemblyFile(SqlExpr source, bool? aas = default(bool?), SqlExpr fileName = default(SqlExpr), Comments comments = default(Comments))
        {
            return this.CreateAssemblyFile(source, (!aas.HasValue ? assemblyFileAasDefaultValue : aas.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, Option.New<SqlExpr>(fileName));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAssemblyFile CreateAssemblyFile(SqlExpr source, Option<SqlKeyword> aas, Option<SqlExpr> fileName)
            => new TSqlAssemblyFile(source, aas, fileName);
    }
}
