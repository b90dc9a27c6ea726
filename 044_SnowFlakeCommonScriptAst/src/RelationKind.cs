using System.Diagnostics.CodeAnalysis;

namespace SnowFlake.Common.Script.Ast;

/// <summary>
/// Suppression keeps member names like OpenRowset and LoadData as written. Members carry implicit
/// ordinal values, so inserting in the middle renumbers everything after it.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum RelationKind
{
    Alter,
    Call,
    Clone,
    Copy,
    Delete,
    Drop,
    Execute,
    ForeignKey,
    Grant,
    Index,
    Insert,
    Like,
    Lock,
    LoadData,
    Merge,
    OpenRowset,
    Rename,
    Revoke,
    Run ,
    SelectColumn,
    SelectFrom,
    SelectGroupBy,
    SelectHaving,
    SelectJoin,
    SelectOrderBy,
    SelectWhere,
    SqlCommand,
    SqlStatement,
    Snapshot,
    Synonym,
    TableColumn,
    Truncate,
    Unknown,
    Update,
    // Creation of the related object (CREATE TABLE, CREATE TABLE AS / CLONE / COPY): 040 and 125 name it.
    Create,
    // The ETL package model (037 DtsxProperty) names these: a component property that reads a table
    // (Input), one that holds a SQL command (Script), and a property with no relation (None).
    Input,
    Script,
    None
}
