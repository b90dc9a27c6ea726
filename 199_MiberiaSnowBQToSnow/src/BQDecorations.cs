/*
 * Saves and reads per-node side data for the translation passes, with each kind of data under its
 * own fixed long key in the decoration tables of an IDecorable instance. Setters save a value for
 * a node. Getters go through the private GetDecoration helper, which returns a caller-chosen
 * default when the instance is null, the table is absent, or the node has no entry. Most flags are
 * booleans saved only as true, so an unmarked node reads false. The other entries hold an
 * expression, name sets, offset maps, a scope object or an alias string. A reader such as the
 * geography replacer only sees data that a setter saved earlier for the same node on the same
 * instance.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.BQToSnow.PreProcess;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// This class allow us to read/write the decorations used during
    /// the translation. We must use all this functions instead of
    /// reading/writing the decorations directly.
    /// </summary>
    public static class BQDecorations
    {
        /// <summary>
        /// Each key selects one decoration table, and all the values here are distinct, so every
        /// kind of data keeps its entries apart from the others.
        /// </summary>
        private const long TimestampLiteral = 638321526217120798;
        private const long TableWithGeographyColumn = 638321526233320798;
        private const long InsertValuesIntoTableWithArrayColumn = 638336581162820240;
        private const long ChangeDefaultToExpressionValue = 638338290533132880;
        private const long StatWithExceptionVariables = 638361181689467309;
        private const long DeclareAtScriptLevel = 638380554999631720;
        private const long IsSessionVariableReference = 638380578247302350;
        private const long UsesSessionVariable = 638380707500015390;
        private const long TransformLabelsKey = 638308169473301274;
        private const long UnnestTableNames = 638932901409694250;
        private const long UnnestOffsetInformation = 638932902377100740;
        private const long UnnestTableName = 638932928231047710;
        private const long UnnestOfArrayOfStructs = 638948612908944710;
        private const long SelectScopeKey = 638962307534484460;
        private const long LoopRecordFieldInSqlStatement = 638962307534484461;

        public static void SetDecorationTimestampLiteral(SqlLiteralExpr node, IDecorable instance)
        {
            // Only true is ever stored, so clearing the flag is not possible through this class
            // and an absent entry is what means false.
            instance.GetDecoration<bool>(TimestampLiteral).Save(node, true);
        }
        public static bool GetDecorationTimestampLiteral(SqlLiteralExpr node, IDecorable instance)
        {
            return GetDecoration(node, instance, TimestampLiteral, false);
        }

        public static void SetDecorationTableWithGeographyColumn(ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(TableWithGeographyColumn).Save(node, true);
        }
        public static bool GetDecorationTableWithGeographyColumn(ICompound node, IDecorable instance)
        {
            return GetDecoration(node, instance, TableWithGeographyColumn, false);
        }

        public static void SetDecorationInsertValuesIntoTableWithArrayColumn(SqlInsertIntoBody node, IDecorable instance)
        {
            instance.GetDecoration<bool>(InsertValuesIntoTableWithArrayColumn).Save(node, true);
        }
        public static bool GetDecorationInsertValuesIntoTableWithArrayColumn(SqlInsertIntoBody node, IDecorable instance)
        {
            return GetDecoration(node, instance, InsertValuesIntoTableWithArrayColumn, false);
        }

        public static void SetDecorationChangeDefaultToExpressionValue(SqlExpr node, SqlExpr defaultValue, IDecorable instance)
        {
            // Saves the expression that goes with this node. The getter returns default(SqlExpr)
            // when nothing was saved for the node.
            instance.GetDecoration<SqlExpr>(ChangeDefaultToExpressionValue).Save(node, defaultValue);
        }
        public static SqlExpr GetDecorationChangeDefaultToExpressionValue(SqlExpr node, IDecorable instance)
        {
            return GetDecoration(node, instance, ChangeDefaultToExpressionValue, default(SqlExpr));
        }

        public static void SetDecorationStatWithExceptionVariables(ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(StatWithExceptionVariables).Save(node, true);
        }
        /// <summary>
        /// Because this is an extension method it can be called on a statement as
        /// statement.GetDecorationStatWithExceptionVariables(instance). The setter, however,
        /// accepts any ICompound.
        /// </summary>
        public static bool GetDecorationStatWithExceptionVariables(this ISqlStatement node, IDecorable instance)
        {
            return GetDecoration(node, instance, StatWithExceptionVariables, false);
        }

        public static void SetDecorationDeclareAtScriptLevel(SqlDeclareStatement node, IDecorable instance)
        {
            instance.GetDecoration<bool>(DeclareAtScriptLevel).Save(node, true);
        }
        public static bool GetDecorationDeclareAtScriptLevel(this SqlDeclareStatement node, IDecorable instance)
        {
            return GetDecoration(node, instance, DeclareAtScriptLevel, false);
        }

        public static void SetDecorationIsSessionVariableReference(ISqlName node, IDecorable instance)
        {
            instance.GetDecoration<bool>(IsSessionVariableReference).Save(node, true);
        }
        public static bool GetDecorationIsSessionVariableReference(this ISqlName node, IDecorable instance)
        {
            return GetDecoration(node, instance, IsSessionVariableReference, false);
        }

        public static void SetDecorationLoopRecordFieldInSqlStatement(ISqlName node, IDecorable instance)
        {
            instance.GetDecoration<bool>(LoopRecordFieldInSqlStatement).Save(node, true);
        }
        public static bool GetDecorationLoopRecordFieldInSqlStatement(this ISqlName node, IDecorable instance)
        {
            return GetDecoration(node, instance, LoopRecordFieldInSqlStatement, false);
        }

        public static void SetDecorationUsesSessionVariable(ICompound node, IDecorable instance)
        {
            instance.GetDecoration<bool>(UsesSessionVariable).Save(node, true);
        }
        public static bool GetDecorationUsesSessionVariable(this ICompound node, IDecorable instance)
        {
            return GetDecoration(node, instance, UsesSessionVariable, false);
        }

        public static void AllowLabelsTransformation(this BQOptions node, IDecorable instance)
        {
            // The flag is saved on the options node itself. ShouldTransformLabels reads the same
            // key for whatever node it is called on, so it reports true only for a node saved this
            // way.
            instance.GetDecoration<bool>(TransformLabelsKey).Save(node, true);
        }

        public static bool ShouldTransformLabels(this ICompound node, IDecorable instance)
        {
            return GetDecoration(node, instance, TransformLabelsKey, default(bool));
        }

        public static void SetUnnestTableNames(this SqlSelectBody node, IDecorable instance, HashSet<string> tableNames)
        {
            // GetUnnestTableNames returns null for a select body with no saved set, so callers
            // need a null check before using the names.
            instance.GetDecoration<HashSet<string>>(UnnestTableNames).Save(node, tableNames);
        }

        public static void SetUnnestOffsetColumnsInformation(this SqlSelectBody node, IDecorable instance, Dictionary<string, string> offsetColumns)
        {
            // GetUnnestOffsetColumnsInformation likewise returns null when no map was saved for
            // the select body.
            instance.GetDecoration<Dictionary<string, string>>(UnnestOffsetInformation).Save(node, offsetColumns);
        }

        public static void SetSelectScope(this SqlSelect node, IDecorable instance, SelectScopeInfo scope)
        {
            instance.GetDecoration<SelectScopeInfo>(SelectScopeKey).Save(node, scope);
        }

        public static void SetUnnestTableAlias(this SqlCollectionDerivedTableFactor node, IDecorable instance, string tableAlias)
        {
            // The alias getter falls back to an empty string rather than null, which differs from
            // the set and map getters.
            instance.GetDecoration<string>(UnnestTableName).Save(node, tableAlias);
        }

        public static void SetInvalidUnnestOfArrayOfStructs(this SqlCollectionDerivedTableFactor node, IDecorable instance)
        {
            instance.GetDecoration<bool>(UnnestOfArrayOfStructs).Save(node, true);
        }

        public static Dictionary<string, string> GetUnnestOffsetColumnsInformation(this SqlSelectBody node, IDecorable instance)
        {
            return GetDecoration(node, instance, UnnestOffsetInformation, default(Dictionary<string, string>));
        }

        public static HashSet<string> GetUnnestTableNames(this SqlSelectBody node, IDecorable instance)
        {
            return GetDecoration(node, instance, UnnestTableNames, default(HashSet<string>));
        }

        public static string GetUnnestTableAlias(this SqlCollectionDerivedTableFactor node, IDecorable instance)
        {
            return GetDecoration(node, instance, UnnestTableName, string.Empty);
        }

        public static bool IsInvalidUnnestOfArrayOfStructs(this SqlCollectionDerivedTableFactor node, IDecorable instance)
        {
            return GetDecoration(node, instance, UnnestOfArrayOfStructs, false);
        }

        public static SelectScopeInfo GetSelectScope(this SqlSelect node, IDecorable instance)
        {
            // Returns default(SelectScopeInfo) when no scope was saved for this select or the
            // instance is null.
            return GetDecoration(node, instance, SelectScopeKey, default(SelectScopeInfo));
        }

        private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
        {
            // Only the getters tolerate a null instance, through this null-conditional call. The
            // setters call instance directly.
            var decoration = instance?.GetDecoration<T>(decorationKey);
            // A missing table and a missing entry for the node both give defaultValue, so a flag
            // that was never set reads exactly like false.
            return decoration != null && decoration.TryGetValue(node, out var value) ? value : defaultValue;
        }
    }
}
