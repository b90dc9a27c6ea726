namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    
    public partial class OraEmit : Emit
    {
        
        /// <summary>
        /// Represents the AdministerSqlManagementObjectGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAdministerSqlManagementObjectGrant AdministerSqlManagementObjectGrant(Comments comments = default)
        {
            // Each keyword comes from the emitter that owns it. ADMINISTER and MANAGEMENT are
            // Oracle keywords from Instance, while SQL and OBJECT come from SqlEmit.Instance. The
            // node's parameter types (OraKeyword and SqlKeyword) enforce this split at compile
            // time. The same `comments` value is handed to every keyword, so any attached comment
            // appears on each token instead of only the first.
            return CreateAdministerSqlManagementObjectGrant(
                Instance.Keyword(Ast.Keyword.Administer, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sql, comments), 
                Instance.Keyword(Ast.Keyword.Management, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AdministerSqlManagementObjectGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAdministerSqlManagementObjectGrant CreateAdministerSqlManagementObjectGrant(OraKeyword administer, SqlKeyword sql, OraKeyword management, SqlKeyword object_)
        {
            // This is a plain pass-through to the node constructor. It is kept internal so that
            // outside code builds nodes through the public factory methods, which supply the
            // keywords in clause order.
            return new OraAdministerSqlManagementObjectGrant(administer, sql, management, object_);
        }
        
        /// <summary>
        /// Represents the AdministerSqlTuningSetGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAdministerSqlTuningSetGrant AdministerSqlTuningSetGrant(bool? any = default, Comments comments = default)
        {
            // A null `any` falls back to the instance field
            // administerSqlTuningSetGrantAnyDefaultValue, so a caller can force ANY on or off per
            // call while the default stays configurable per emitter. When the result is false the
            // slot gets Option<SqlKeyword>.Empty, so the node has no ANY keyword at all rather
            // than a blank one. Passing true yields ADMINISTER ANY SQL TUNING SET; false yields
            // ADMINISTER SQL TUNING SET. The argument order must match the parameter order of
            // CreateAdministerSqlTuningSetGrant, because every slot except `any` is a keyword of
            // the same kind and a swap would still compile.
            return CreateAdministerSqlTuningSetGrant(
                Instance.Keyword(Ast.Keyword.Administer, comments), 
                (any ?? this.administerSqlTuningSetGrantAnyDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments) : Option<SqlKeyword>.Empty, 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sql, comments), 
                Instance.Keyword(Ast.Keyword.Tuning, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AdministerSqlTuningSetGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAdministerSqlTuningSetGrant CreateAdministerSqlTuningSetGrant(OraKeyword administer, Option<SqlKeyword> any, SqlKeyword sql, OraKeyword tuning, SqlKeyword set)
        {
            // Here `any` stays an Option, so callers inside the assembly can build the node with
            // or without ANY directly, skipping the boolean default lookup done by the public
            // factory.
            return new OraAdministerSqlTuningSetGrant(administer, any, sql, tuning, set);
        }
        
        /// <summary>
        /// Represents the AlterAnalyticViewGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAnalyticViewGrant AlterAnalyticViewGrant(Comments comments = default)
        {
            // ANALYTIC is an Oracle keyword, while ALTER, ANY and VIEW come from the ANSI emitter.
            // The order follows the clause text ALTER ANY ANALYTIC VIEW.
            return CreateAlterAnalyticViewGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                Instance.Keyword(Ast.Keyword.Analytic, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAnalyticViewGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAnalyticViewGrant CreateAlterAnalyticViewGrant(SqlKeyword alter, SqlKeyword any, OraKeyword analytic, SqlKeyword view)
        {
            return new OraAlterAnalyticViewGrant(alter, any, analytic, view);
        }
        
        /// <summary>
        /// Represents the AlterAnyIndexGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAnyIndexGrant AlterAnyIndexGrant(Comments comments = default)
        {
            // This clause has three fixed keywords and no optional part, so every call produces
            // ALTER ANY INDEX. The same `comments` value is attached to each keyword.
            return CreateAlterAnyIndexGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAnyIndexGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAnyIndexGrant CreateAlterAnyIndexGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword index)
        {
            return new OraAlterAnyIndexGrant(alter, any, index);
        }
        
        /// <summary>
        /// Represents the AlterAnyProcedureGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAnyProcedureGrant AlterAnyProcedureGrant(Comments comments = default)
        {
            return CreateAlterAnyProcedureGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAnyProcedureGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAnyProcedureGrant CreateAlterAnyProcedureGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword procedure)
        {
            return new OraAlterAnyProcedureGrant(alter, any, procedure);
        }
        
        /// <summary>
        /// Represents the AlterAnyRoleGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAnyRoleGrant AlterAnyRoleGrant(Comments comments = default)
        {
            return CreateAlterAnyRoleGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Role, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAnyRoleGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAnyRoleGrant CreateAlterAnyRoleGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword role)
        {
            return new OraAlterAnyRoleGrant(alter, any, role);
        }
        
        /// <summary>
        /// Represents the AlterAnyTableGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAnyTableGrant AlterAnyTableGrant(Comments comments = default)
        {
            return CreateAlterAnyTableGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAnyTableGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAnyTableGrant CreateAlterAnyTableGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword table)
        {
            return new OraAlterAnyTableGrant(alter, any, table);
        }
        
        /// <summary>
        /// Represents the AlterAnyTriggerGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAnyTriggerGrant AlterAnyTriggerGrant(Comments comments = default)
        {
            return CreateAlterAnyTriggerGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAnyTriggerGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAnyTriggerGrant CreateAlterAnyTriggerGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword trigger)
        {
            return new OraAlterAnyTriggerGrant(alter, any, trigger);
        }
        
        /// <summary>
        /// Represents the AlterAnyTypeGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAnyTypeGrant AlterAnyTypeGrant(Comments comments = default)
        {
            return CreateAlterAnyTypeGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAnyTypeGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAnyTypeGrant CreateAlterAnyTypeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword type)
        {
            return new OraAlterAnyTypeGrant(alter, any, type);
        }
        
        /// <summary>
        /// Represents the AlterAttributeDimensionGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterAttributeDimensionGrant AlterAttributeDimensionGrant(Comments comments = default)
        {
            // ATTRIBUTE comes from the ANSI emitter and DIMENSION from the Oracle one. The clause
            // reads ALTER ANY ATTRIBUTE DIMENSION, and none of its parts are optional.
            return CreateAlterAttributeDimensionGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attribute, comments), 
                Instance.Keyword(Ast.Keyword.Dimension, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterAttributeDimensionGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterAttributeDimensionGrant CreateAlterAttributeDimensionGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension)
        {
            return new OraAlterAttributeDimensionGrant(alter, any, attribute, dimension);
        }
        
        /// <summary>
        /// Represents the AlterClusterGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterClusterGrant AlterClusterGrant(Comments comments = default)
        {
            return CreateAlterClusterGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cluster, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterClusterGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterClusterGrant CreateAlterClusterGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cluster)
        {
            return new OraAlterClusterGrant(alter, any, cluster);
        }
        
        /// <summary>
        /// Represents the AlterCubeGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterCubeGrant AlterCubeGrant(bool? dimension = default, Comments comments = default)
        {
            // DIMENSION is the only optional part here and it comes last. A null `dimension` takes
            // alterCubeGrantDimensionDefaultValue, and false leaves Option<OraKeyword>.Empty. The
            // result is ALTER ANY CUBE with or without a trailing DIMENSION. ANY is always present
            // in this clause, unlike the tuning-set grant where ANY is the flag. The fourth slot
            // takes an Oracle keyword while the first three take ANSI keywords, so the emitter
            // that creates each one cannot be swapped.
            return CreateAlterCubeGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cube, comments), 
                (dimension ?? this.alterCubeGrantDimensionDefaultValue) ? Instance.Keyword(Ast.Keyword.Dimension, comments) : Option<OraKeyword>.Empty);
        }
        
        /// <summary>
        /// Creates an instance of the AlterCubeGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterCubeGrant CreateAlterCubeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
        {
            // `dimension` is an Option, so internal callers must pass Option<OraKeyword>.Empty
            // rather than null when the keyword is not present.
            return new OraAlterCubeGrant(alter, any, cube, dimension);
        }
        
        /// <summary>
        /// Represents the AlterDatabaseGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterDatabaseGrant AlterDatabaseGrant(Comments comments = default)
        {
            // This clause has only two keywords, ALTER DATABASE, with no ANY. The constructor
            // takes just those two.
            return CreateAlterDatabaseGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterDatabaseGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterDatabaseGrant CreateAlterDatabaseGrant(SqlKeyword alter, SqlKeyword database)
        {
            return new OraAlterDatabaseGrant(alter, database);
        }
        
        /// <summary>
        /// Represents the AlterDatabaseLinkGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterDatabaseLinkGrant AlterDatabaseLinkGrant(bool? public_ = default, Comments comments = default)
        {
            // PUBLIC sits between ALTER and DATABASE, so the optional slot is the second argument
            // and not the last. A null `public_` uses alterDatabaseLinkGrantPublicDefaultValue;
            // false gives Option<SqlKeyword>.Empty, producing ALTER DATABASE LINK, and true
            // produces ALTER PUBLIC DATABASE LINK. There is no ANY keyword in this clause.
            return CreateAlterDatabaseLinkGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                (public_ ?? this.alterDatabaseLinkGrantPublicDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Public, comments) : Option<SqlKeyword>.Empty, 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), 
                Instance.Keyword(Ast.Keyword.Link, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterDatabaseLinkGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterDatabaseLinkGrant CreateAlterDatabaseLinkGrant(SqlKeyword alter, Option<SqlKeyword> public_, SqlKeyword database, OraKeyword link)
        {
            // `public_` carries a trailing underscore because "public" is a C# reserved word. The
            // node keeps PUBLIC as an Option in second position, matching its place in the clause
            // text.
            return new OraAlterDatabaseLinkGrant(alter, public_, database, link);
        }
        
        /// <summary>
        /// Represents the AlterDimensionGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterDimensionGrant AlterDimensionGrant(Comments comments = default)
        {
            // DIMENSION here is the Oracle keyword and is always present, in contrast to the
            // optional DIMENSION in the cube grant.
            return CreateAlterDimensionGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                Instance.Keyword(Ast.Keyword.Dimension, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterDimensionGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterDimensionGrant CreateAlterDimensionGrant(SqlKeyword alter, SqlKeyword any, OraKeyword dimension)
        {
            return new OraAlterDimensionGrant(alter, any, dimension);
        }
        
        /// <summary>
        /// Represents the AlterHierarchyGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterHierarchyGrant AlterHierarchyGrant(Comments comments = default)
        {
            return CreateAlterHierarchyGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hierarchy, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterHierarchyGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterHierarchyGrant CreateAlterHierarchyGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword hierarchy)
        {
            return new OraAlterHierarchyGrant(alter, any, hierarchy);
        }
        
        /// <summary>
        /// Represents the AlterIndexTypeGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterIndexTypeGrant AlterIndexTypeGrant(Comments comments = default)
        {
            // INDEXTYPE is a single Oracle keyword (Keyword.Indextype), not INDEX followed by
            // TYPE. The resulting clause has three tokens: ALTER ANY INDEXTYPE.
            return CreateAlterIndexTypeGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                Instance.Keyword(Ast.Keyword.Indextype, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterIndexTypeGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterIndexTypeGrant CreateAlterIndexTypeGrant(SqlKeyword alter, SqlKeyword any, OraKeyword indextype)
        {
            return new OraAlterIndexTypeGrant(alter, any, indextype);
        }
        
        /// <summary>
        /// Represents the AlterLibraryGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterLibraryGrant AlterLibraryGrant(Comments comments = default)
        {
            return CreateAlterLibraryGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                Instance.Keyword(Ast.Keyword.Library, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterLibraryGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterLibraryGrant CreateAlterLibraryGrant(SqlKeyword alter, SqlKeyword any, OraKeyword library)
        {
            return new OraAlterLibraryGrant(alter, any, library);
        }
        
        /// <summary>
        /// Represents the AlterLockdownProfileGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterLockdownProfileGrant AlterLockdownProfileGrant(Comments comments = default)
        {
            // This clause has no ANY. LOCKDOWN comes from the Oracle emitter and sits between two
            // ANSI keywords, giving ALTER LOCKDOWN PROFILE.
            return CreateAlterLockdownProfileGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                Instance.Keyword(Ast.Keyword.Lockdown, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterLockdownProfileGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterLockdownProfileGrant CreateAlterLockdownProfileGrant(SqlKeyword alter, OraKeyword lockdown, SqlKeyword profile)
        {
            return new OraAlterLockdownProfileGrant(alter, lockdown, profile);
        }
        
        /// <summary>
        /// Represents the AlterMaterializedViewGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterMaterializedViewGrant AlterMaterializedViewGrant(Comments comments = default)
        {
            // All four keywords come from the ANSI emitter, giving ALTER ANY MATERIALIZED VIEW.
            return CreateAlterMaterializedViewGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterMaterializedViewGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterMaterializedViewGrant CreateAlterMaterializedViewGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword materialized, SqlKeyword view)
        {
            return new OraAlterMaterializedViewGrant(alter, any, materialized, view);
        }
        
        /// <summary>
        /// Represents the AlterMiningModelGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterMiningModelGrant AlterMiningModelGrant(Comments comments = default)
        {
            // MINING and MODEL are both Oracle keywords, giving ALTER ANY MINING MODEL.
            return CreateAlterMiningModelGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                Instance.Keyword(Ast.Keyword.Mining, comments), 
                Instance.Keyword(Ast.Keyword.Model, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterMiningModelGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterMiningModelGrant CreateAlterMiningModelGrant(SqlKeyword alter, SqlKeyword any, OraKeyword mining, OraKeyword model)
        {
            return new OraAlterMiningModelGrant(alter, any, mining, model);
        }
        
        /// <summary>
        /// Represents the AlterOperatorGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterOperatorGrant AlterOperatorGrant(Comments comments = default)
        {
            return CreateAlterOperatorGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                Instance.Keyword(Ast.Keyword.Operator, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterOperatorGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterOperatorGrant CreateAlterOperatorGrant(SqlKeyword alter, SqlKeyword any, OraKeyword operator_)
        {
            // `operator_` carries a trailing underscore because "operator" is a C# reserved word.
            return new OraAlterOperatorGrant(alter, any, operator_);
        }
        
        /// <summary>
        /// Represents the AlterOutlineGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterOutlineGrant AlterOutlineGrant(Comments comments = default)
        {
            return CreateAlterOutlineGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                Instance.Keyword(Ast.Keyword.Outline, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterOutlineGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterOutlineGrant CreateAlterOutlineGrant(SqlKeyword alter, SqlKeyword any, OraKeyword outline)
        {
            return new OraAlterOutlineGrant(alter, any, outline);
        }
        
        /// <summary>
        /// Represents the AlterProfileGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterProfileGrant AlterProfileGrant(Comments comments = default)
        {
            // The clause is ALTER PROFILE with no ANY. It differs from the lockdown-profile grant
            // only by having no LOCKDOWN keyword.
            return CreateAlterProfileGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterProfileGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterProfileGrant CreateAlterProfileGrant(SqlKeyword alter, SqlKeyword profile)
        {
            return new OraAlterProfileGrant(alter, profile);
        }
        
        /// <summary>
        /// Represents the AlterResourceCostGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterResourceCostGrant AlterResourceCostGrant(Comments comments = default)
        {
            // The clause is ALTER RESOURCE COST, with no ANY. Both trailing words come from the
            // ANSI emitter.
            return CreateAlterResourceCostGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Resource, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cost, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterResourceCostGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterResourceCostGrant CreateAlterResourceCostGrant(SqlKeyword alter, SqlKeyword resource, SqlKeyword cost)
        {
            return new OraAlterResourceCostGrant(alter, resource, cost);
        }
        
        /// <summary>
        /// Represents the AlterRollbackSegmentGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterRollbackSegmentGrant AlterRollbackSegmentGrant(Comments comments = default)
        {
            // The clause is ALTER ROLLBACK SEGMENT, with no ANY. ROLLBACK is ANSI and SEGMENT is
            // Oracle.
            return CreateAlterRollbackSegmentGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rollback, comments), 
                Instance.Keyword(Ast.Keyword.Segment, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterRollbackSegmentGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterRollbackSegmentGrant CreateAlterRollbackSegmentGrant(SqlKeyword alter, SqlKeyword rollback, OraKeyword segment)
        {
            return new OraAlterRollbackSegmentGrant(alter, rollback, segment);
        }
        
        /// <summary>
        /// Represents the AlterSequenceGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterSequenceGrant AlterSequenceGrant(Comments comments = default)
        {
            return CreateAlterSequenceGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sequence_, comments));
        }
        
        /// <summary>
        /// Creates an instance of the AlterSequenceGrant class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterSequenceGrant CreateAlterSequenceGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sequence_)
        {
            // The parameter name `sequence_` has a trailing underscore, but the node still takes
            // it in the third position, after ANY.
            return new OraAlterSequenceGrant(alter, any, sequence_);
        }
        
        /// <summary>
        /// Represents the AlterSessionGrant for static usage (e.g.
        /// inside switch statements) without creating an instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterSessionGrant AlterSessionGrant(Comments comments = default)
        {
            // The clause is ALTER SESSION, with two keywords and no ANY, both from the ANSI
            // emitter.
            return CreateAlterSessionGrant(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Session, comments));
        }
    }
}
