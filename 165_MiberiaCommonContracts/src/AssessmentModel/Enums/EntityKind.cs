/*
 * Kinds of element that AddElement and AddLibraryElement record: general code constructs, SQL
 * objects and statements, files, and placeholders for missing or unknown objects. No member is
 * given an explicit value, so each takes its number from its position. Inserting or reordering
 * members therefore changes the number of every member after it.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum EntityKind
    {
        Class,
        Enum,
        Type,
        Method,
        Property,
        Event,
        PBDataWindow,
        DotNetType,
        VB6Module,
        Field,
        Parameter,
        SQLDataSet,
        SQLTable,
        SQLView,
        SQLColumn,
        SQLColumnList,
        SQLFunction,
        SQLProcedure,
        File,
        MissingObject,
        SQLSequence,
        SQLMaterializedView,
        SQLDatabase,
        SQLSchema,
        SQLStream,
        SQLMacro,
        SQLPackageFunction,
        SQLPackageProcedure,
        SQLDatabaseLink,
        SQLSynonym,
        SQLIndex,
        SQLType,
        SQLJoinIndex,
        SQLPackage,
        SQLPackageType,
        SQLTrigger,
        SQLSelect,
        SQLUpdate,
        SQLDelete,
        SQLInsert,
        SQLMerge,
        SQLDrop,
        SQLCall,
        SQLExecute,
        SQLCommonTableExpression,
        SQLPackageBody,
        SfStage,
        UnknownObject
    }
}
