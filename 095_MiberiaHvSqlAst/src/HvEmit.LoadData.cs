/*
 * Builds a LOAD DATA statement: LOAD, DATA, optional LOCAL, INPATH, the source path, optional
 * OVERWRITE, INTO TABLE and the destination table. LOAD and INPATH are dialect keywords and the
 * rest are ANSI ones, matching the parameter types of CreateLoadData. Every keyword receives the
 * same comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvLoadData LoadData(SqlExpr sourcePath, SqlName destinationTable, bool? local = null, bool? overwrite = null, Comments comments = default)
        {
            // A null local falls back to loadDataLocalDefaultValue and a null overwrite to
            // loadDataOverwriteDefaultValue. With both fields false, LoadData(p, t) has seven
            // parts, without LOCAL or OVERWRITE, while LoadData(p, t, local: true, overwrite:
            // true) fills all nine.
            return CreateLoadData
            (
                load: Instance.Keyword(Ast.Keyword.Load, comments),
                data: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Data, comments),
                local: (local ?? this.loadDataLocalDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Local, comments)
                    : Option<SqlKeyword>.Empty,
                inpath: Instance.Keyword(Ast.Keyword.Inpath, comments),
                sourcePath: sourcePath,
                overwrite: (overwrite ?? this.loadDataOverwriteDefaultValue)
                    ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Overwrite, comments)
                    : Option<SqlKeyword>.Empty,
                into: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Into, comments),
                table: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Table, comments),
                destinationTable: destinationTable
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvLoadData CreateLoadData(HvKeyword load, SqlKeyword data, Option<SqlKeyword> local, HvKeyword inpath, SqlExpr sourcePath, Option<SqlKeyword> overwrite, SqlKeyword into, SqlKeyword table, SqlName destinationTable)
        {
            return new HvLoadData
            (
                load: load,
                data: data,
                local: local,
                inpath: inpath,
                sourcePath: sourcePath,
                overwrite: overwrite,
                into: into,
                table: table,
                destinationTable: destinationTable
            );
        }
    }
}
