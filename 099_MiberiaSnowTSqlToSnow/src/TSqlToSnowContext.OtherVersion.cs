using Miberia.Transact.Script.Ast;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using System.Numerics;
using Zenletia.Common.AST;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

public partial class TSqlToSnowContext
{
    /// <summary>
    /// Use the database name to fully qualify the temporal tables
    /// CREATE DATABASE db1;
    /// CREATE TABLE db1.schema1.tableName;
    /// USE db1;
    /// SELECT * FROM tableName; -- db1.schema1.tableName2
    /// </summary>
    public string UseDatabaseName {get; set;}

    /// <summary>
    /// Use the variable <paramref name="ProcedureName"/> to fully qualify the temporal tables
    /// </summary>
    /// <example>
    /// CREATE TABLE tableName; -- tableName
    /// CREATE PROCEDURE procedureNameA; -- procedureNameA
    /// CREATE TABLE tableName; -- procedureNameA__tableName
    /// CREATE PROCEDURE procedureNameB; -- procedureNameB
    /// CREATE TABLE tableName; -- procedureNameB__tableName
    /// </example>
    public string CurrentProcedureName {get; set;}

    /// <summary>
    /// This type is used to know the type of the SELECT statement that is generated
    /// </summary>
    public TupleType SelectTupleType { get; set; }
}
