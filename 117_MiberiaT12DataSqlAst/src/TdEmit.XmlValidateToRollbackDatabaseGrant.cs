namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
    using SqlKeywordKind = Miberia.AnsiSql.AST.Keyword;
    using SqlPunctuatorKind = Miberia.AnsiSql.AST.Punctuator;

    public partial class TdEmit : Emit
    {
        /// <summary><para>Emit an 'XmlValidate' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdXmlValidate XmlValidate(Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword, SqlExpr xmlValueExpr, SqlExpr xmlValueExpr2, TdNamespaceOrNo namespaceValue = null, bool? element = null, SqlExpr xmlValidName = null, Comments comments = default)
        {
            // The tokens are built in the order they appear in the output: XMLVALIDATE, "(", the
            // content keyword, the first expression, ACCORDING TO XMLSCHEMA USING, the second
            // expression, the optional parts, then ")". CreateXmlValidate takes them positionally,
            // so reordering these arguments reorders the output. The same comments value is passed
            // to every token built here, not only to the first one.
            return this.CreateXmlValidate(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.XmlValidate, comments),
                SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Lpar, comments),
                keyword,
                xmlValueExpr,
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.According, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.To, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.XmlSchema, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Using, comments),
                xmlValueExpr2,
                Option.New(namespaceValue),
                element ?? this.xmlValidateElementDefaultValue ? SqlEmit.Instance.Keyword(SqlKeywordKind.Element, comments) : Option<SqlKeyword>.Empty,
                Option.New(xmlValidName),
                SqlEmit.Instance.Punctuator(SqlPunctuatorKind.Rpar, comments));
        }

        /// <summary><para>Factory method for creating a 'XmlValidate' instance.</para></summary>
        /// <param name="xmlValidate"><para>Assigning to the 'XmlValidate' property.</para></param>
        /// <param name="lpar"><para>Assigning to the 'LPar' property.</para></param>
        /// <param name="keyword"><para>Assigning to the 'Keyword' property.</para></param>
        /// <param name="xmlValueExpr"><para>Assigning to the 'XmlValueExpr' property.</para></param>
        /// <param name="according"><para>Assigning to the 'According' property.</para></param>
        /// <param name="to"><para>Assigning to the 'To' property.</para></param>
        /// <param name="xmlSchema"><para>Assigning to the 'XmlSchema' property.</para></param>
        /// <param name="value"><para>Assigning to the 'Value' property.</para></param>
        /// <param name="xmlValueExpr2"><para>Assigning to the 'XmlValueExpr2' property.</para></param>
        /// <param name="namespaceValue"><para>Assigning to the 'NamespaceValue' property.</para></param>
        /// <param name="element"><para>Assigning to the 'Element' property.</para></param>
        /// <param name="xmlValidName"><para>Assigning to the 'XmlValidName' property.</para></param>
        /// <param name="rpar"><para>Assigning to the 'RPar' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdXmlValidate CreateXmlValidate(TdKeyword xmlValidate, SqlPunctuator lpar, Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword, SqlExpr xmlValueExpr, TdKeyword according, SqlKeyword to, TdKeyword xmlSchema, SqlKeyword value, SqlExpr xmlValueExpr2, Option<TdNamespaceOrNo> namespaceValue, Option<SqlKeyword> element, Option<SqlExpr> xmlValidName, SqlPunctuator rpar)
        {
            // This only forwards its arguments to the node constructor, with no checks of its own.
            // The argument order here must match the TdXmlValidate constructor exactly, because
            // several neighbouring parameters share a type (SqlExpr, SqlKeyword, TdKeyword).
            // Swapping two of them would still compile.
            return new TdXmlValidate(xmlValidate, lpar, keyword, xmlValueExpr, according, to, xmlSchema, value, xmlValueExpr2, namespaceValue, element, xmlValidName, rpar);
        }

        /// <summary><para>Emit an 'AbortSession' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdAbortSession AbortSession(Comments comments = default)
        {
            // ABORT is a dialect keyword and SESSION an ANSI keyword, so the two come from
            // different factories. Both receive the same comments.
            return this.CreateAbortSession(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Abort, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Session, comments));
        }

        /// <summary><para>Factory method for creating a 'AbortSession' instance.</para></summary>
        /// <param name="abort"><para>Assigning to the 'Abort' property.</para></param>
        /// <param name="session"><para>Assigning to the 'Session' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdAbortSession CreateAbortSession(TdKeyword abort, SqlKeyword session)
        {
            // This passes through to the node constructor, so the keyword order is fixed by the
            // parameter order.
            return new TdAbortSession(abort, session);
        }

        /// <summary><para>Emit an 'CheckpointGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCheckpointGrant CheckpointGrant(Comments comments = default)
        {
            // CHECKPOINT is a single dialect keyword. The node holds only this token.
            return this.CreateCheckpointGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Checkpoint, comments));
        }

        /// <summary><para>Factory method for creating a 'CheckpointGrant' instance.</para></summary>
        /// <param name="checkpoint"><para>Assigning to the 'Checkpoint' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCheckpointGrant CreateCheckpointGrant(TdKeyword checkpoint)
        {
            return new TdCheckpointGrant(checkpoint);
        }

        /// <summary><para>Emit an 'ConnectThrough' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdConnectThrough ConnectThrough(Comments comments = default)
        {
            // CONNECT comes from the ANSI set and THROUGH from the dialect set, which matches the
            // SqlKeyword then TdKeyword parameter types of CreateConnectThrough.
            return this.CreateConnectThrough(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Connect, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Through, comments));
        }

        /// <summary><para>Factory method for creating a 'ConnectThrough' instance.</para></summary>
        /// <param name="connect"><para>Assigning to the 'Connect' property.</para></param>
        /// <param name="through"><para>Assigning to the 'Through' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdConnectThrough CreateConnectThrough(SqlKeyword connect, TdKeyword through)
        {
            return new TdConnectThrough(connect, through);
        }

        /// <summary><para>Emit an 'ConstraintAssignment' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdConstraintAssignment ConstraintAssignment(Comments comments = default)
        {
            // CONSTRAINT is taken from the ANSI set and ASSIGNMENT from the dialect set. That
            // order and those types are required by CreateConstraintAssignment.
            return this.CreateConstraintAssignment(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Constraint, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Assignment, comments));
        }

        /// <summary><para>Factory method for creating a 'ConstraintAssignment' instance.</para></summary>
        /// <param name="constraint"><para>Assigning to the 'Constraint' property.</para></param>
        /// <param name="assignment"><para>Assigning to the 'Assignment' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdConstraintAssignment CreateConstraintAssignment(SqlKeyword constraint, TdKeyword assignment)
        {
            return new TdConstraintAssignment(constraint, assignment);
        }

        /// <summary><para>Emit an 'ConstraintDefinition' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdConstraintDefinition ConstraintDefinition(Comments comments = default)
        {
            // Both CONSTRAINT and DEFINITION come from the ANSI set, so both parameters are
            // SqlKeyword.
            return this.CreateConstraintDefinition(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Constraint, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Definition, comments));
        }

        /// <summary><para>Factory method for creating a 'ConstraintDefinition' instance.</para></summary>
        /// <param name="constraint"><para>Assigning to the 'Constraint' property.</para></param>
        /// <param name="definition"><para>Assigning to the 'Definition' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdConstraintDefinition CreateConstraintDefinition(SqlKeyword constraint, SqlKeyword definition)
        {
            return new TdConstraintDefinition(constraint, definition);
        }

        /// <summary><para>Emit an 'CreateDatabaseGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateDatabaseGrant CreateDatabaseGrant(Comments comments = default)
        {
            // CREATE DATABASE uses only ANSI keywords.
            return this.CreateCreateDatabaseGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Database, comments));
        }

        /// <summary><para>Factory method for creating a 'CreateDatabaseGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="database"><para>Assigning to the 'Database' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatabaseGrant CreateCreateDatabaseGrant(SqlKeyword create, SqlKeyword database)
        {
            return new TdCreateDatabaseGrant(create, database);
        }

        /// <summary><para>Emit an 'CreateDatasetSchemaGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateDatasetSchemaGrant CreateDatasetSchemaGrant(Comments comments = default)
        {
            // DATASET exists only in the dialect set, so it is built through Instance, while
            // CREATE and SCHEMA use the ANSI set. The middle parameter of
            // CreateCreateDatasetSchemaGrant is TdKeyword for this reason.
            return this.CreateCreateDatasetSchemaGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Dataset, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Schema, comments));
        }

        /// <summary><para>Factory method for creating a 'CreateDatasetSchemaGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="dataset"><para>Assigning to the 'Dataset' property.</para></param>
        /// <param name="schema"><para>Assigning to the 'Schema' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatasetSchemaGrant CreateCreateDatasetSchemaGrant(SqlKeyword create, TdKeyword dataset, SqlKeyword schema)
        {
            return new TdCreateDatasetSchemaGrant(create, dataset, schema);
        }

        /// <summary><para>Emit an 'CreateGlopGrant' node.</para></summary>
        /// <param name="set"><para>Null means the default.</para></param>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateGlopGrant CreateGlopGrant(bool? set = null, Comments comments = default)
        {
            // When set is null, the instance field createGlopGrantSetDefaultValue decides. SET is
            // emitted when the result is true, and the Set property is left empty otherwise. The
            // parentheses around the ?? are needed; without them the conditional would not test
            // the combined value.
            return this.CreateCreateGlopGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Glop, comments),
                (set ?? this.createGlopGrantSetDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Set, comments) : Option<SqlKeyword>.Empty);
        }

        /// <summary><para>Factory method for creating a 'CreateGlopGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="glop"><para>Assigning to the 'Glop' property.</para></param>
        /// <param name="set"><para>Assigning to the 'Set' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateGlopGrant CreateCreateGlopGrant(SqlKeyword create, TdKeyword glop, Option<SqlKeyword> set)
        {
            // set is already an Option here. The public method is what turns the nullable flag and
            // its default into present or empty.
            return new TdCreateGlopGrant(create, glop, set);
        }

        /// <summary><para>Emit an 'CreateMacroGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateMacroGrant CreateMacroGrant(Comments comments = default)
        {
            // MACRO exists only in the dialect set; CREATE comes from the ANSI set.
            return this.CreateCreateMacroGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Macro, comments));
        }

        /// <summary><para>Factory method for creating a 'CreateMacroGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="macro"><para>Assigning to the 'Macro' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateMacroGrant CreateCreateMacroGrant(SqlKeyword create, TdKeyword macro)
        {
            return new TdCreateMacroGrant(create, macro);
        }

        /// <summary><para>Emit an 'CreateMapGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateMapGrant CreateMapGrant(Comments comments = default)
        {
            // CREATE MAP uses only ANSI keywords.
            return this.CreateCreateMapGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Map, comments));
        }

        /// <summary><para>Factory method for creating a 'CreateMapGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="map"><para>Assigning to the 'Map' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateMapGrant CreateCreateMapGrant(SqlKeyword create, SqlKeyword map)
        {
            return new TdCreateMapGrant(create, map);
        }

        /// <summary><para>Emit an 'CreateOwnerProcedureGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateOwnerProcedureGrant CreateOwnerProcedureGrant(Comments comments = default)
        {
            // All three keywords, CREATE OWNER PROCEDURE, come from the ANSI set and are passed in
            // output order.
            return this.CreateCreateOwnerProcedureGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Owner, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Procedure, comments));
        }

        /// <summary><para>Factory method for creating a 'CreateOwnerProcedureGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="owner"><para>Assigning to the 'Owner' property.</para></param>
        /// <param name="procedure"><para>Assigning to the 'Procedure' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateOwnerProcedureGrant CreateCreateOwnerProcedureGrant(SqlKeyword create, SqlKeyword owner, SqlKeyword procedure)
        {
            return new TdCreateOwnerProcedureGrant(create, owner, procedure);
        }

        /// <summary><para>Emit an 'CreateServerGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateServerGrant CreateServerGrant(Comments comments = default)
        {
            // CREATE SERVER uses only ANSI keywords.
            return this.CreateCreateServerGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Server, comments));
        }

        /// <summary><para>Factory method for creating a 'CreateServerGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="server"><para>Assigning to the 'Server' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateServerGrant CreateCreateServerGrant(SqlKeyword create, SqlKeyword server)
        {
            return new TdCreateServerGrant(create, server);
        }

        /// <summary><para>Emit an 'CreateZoneGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdCreateZoneGrant CreateZoneGrant(Comments comments = default)
        {
            // CREATE ZONE uses only ANSI keywords.
            return this.CreateCreateZoneGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Create, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Zone, comments));
        }

        /// <summary><para>Factory method for creating a 'CreateZoneGrant' instance.</para></summary>
        /// <param name="create"><para>Assigning to the 'Create' property.</para></param>
        /// <param name="zone"><para>Assigning to the 'Zone' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdCreateZoneGrant CreateCreateZoneGrant(SqlKeyword create, SqlKeyword zone)
        {
            return new TdCreateZoneGrant(create, zone);
        }

        /// <summary><para>Emit an 'DatabaseGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDatabaseGrant DatabaseGrant(Comments comments = default)
        {
            // This builds the single DATABASE keyword. The factory it calls has the same name as
            // the public CreateDatabaseGrant method but takes a SqlKeyword, so the overloads are
            // chosen by argument type.
            return this.CreateDatabaseGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Database, comments));
        }

        /// <summary><para>Factory method for creating a 'DatabaseGrant' instance.</para></summary>
        /// <param name="database"><para>Assigning to the 'Database' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDatabaseGrant CreateDatabaseGrant(SqlKeyword database)
        {
            // This is the internal overload that builds the DATABASE node, unlike the public
            // CreateDatabaseGrant that produces the CREATE DATABASE node.
            return new TdDatabaseGrant(database);
        }

        /// <summary><para>Emit an 'DropDatabaseGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDropDatabaseGrant DropDatabaseGrant(Comments comments = default)
        {
            // DROP DATABASE uses only ANSI keywords.
            return this.CreateDropDatabaseGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Drop, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Database, comments));
        }

        /// <summary><para>Factory method for creating a 'DropDatabaseGrant' instance.</para></summary>
        /// <param name="drop"><para>Assigning to the 'Drop' property.</para></param>
        /// <param name="database"><para>Assigning to the 'Database' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDropDatabaseGrant CreateDropDatabaseGrant(SqlKeyword drop, SqlKeyword database)
        {
            return new TdDropDatabaseGrant(drop, database);
        }

        /// <summary><para>Emit an 'DropDatasetSchemaGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDropDatasetSchemaGrant DropDatasetSchemaGrant(Comments comments = default)
        {
            // DATASET comes from the dialect set and is placed between the ANSI keywords DROP and
            // SCHEMA, matching CreateDropDatasetSchemaGrant.
            return this.CreateDropDatasetSchemaGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Drop, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Dataset, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Schema, comments));
        }

        /// <summary><para>Factory method for creating a 'DropDatasetSchemaGrant' instance.</para></summary>
        /// <param name="drop"><para>Assigning to the 'Drop' property.</para></param>
        /// <param name="dataset"><para>Assigning to the 'Dataset' property.</para></param>
        /// <param name="schema"><para>Assigning to the 'Schema' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDropDatasetSchemaGrant CreateDropDatasetSchemaGrant(SqlKeyword drop, TdKeyword dataset, SqlKeyword schema)
        {
            return new TdDropDatasetSchemaGrant(drop, dataset, schema);
        }

        /// <summary><para>Emit an 'DropGlopGrant' node.</para></summary>
        /// <param name="set"><para>Null means the default.</para></param>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDropGlopGrant DropGlopGrant(bool? set = null, Comments comments = default)
        {
            // This mirrors CreateGlopGrant, but a null set falls back to its own field,
            // dropGlopGrantSetDefaultValue. The two grants can therefore default differently.
            return this.CreateDropGlopGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Drop, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Glop, comments),
                (set ?? this.dropGlopGrantSetDefaultValue) ? SqlEmit.Instance.Keyword(SqlKeywordKind.Set, comments) : Option<SqlKeyword>.Empty);
        }

        /// <summary><para>Factory method for creating a 'DropGlopGrant' instance.</para></summary>
        /// <param name="drop"><para>Assigning to the 'Drop' property.</para></param>
        /// <param name="glop"><para>Assigning to the 'Glop' property.</para></param>
        /// <param name="set"><para>Assigning to the 'Set' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDropGlopGrant CreateDropGlopGrant(SqlKeyword drop, TdKeyword glop, Option<SqlKeyword> set)
        {
            return new TdDropGlopGrant(drop, glop, set);
        }

        /// <summary><para>Emit an 'DropMacroGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDropMacroGrant DropMacroGrant(Comments comments = default)
        {
            // MACRO is a dialect keyword; DROP is an ANSI keyword.
            return this.CreateDropMacroGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Drop, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Macro, comments));
        }

        /// <summary><para>Factory method for creating a 'DropMacroGrant' instance.</para></summary>
        /// <param name="drop"><para>Assigning to the 'Drop' property.</para></param>
        /// <param name="macro"><para>Assigning to the 'Macro' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDropMacroGrant CreateDropMacroGrant(SqlKeyword drop, TdKeyword macro)
        {
            return new TdDropMacroGrant(drop, macro);
        }

        /// <summary><para>Emit an 'DropMapGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDropMapGrant DropMapGrant(Comments comments = default)
        {
            // DROP MAP uses only ANSI keywords.
            return this.CreateDropMapGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Drop, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Map, comments));
        }

        /// <summary><para>Factory method for creating a 'DropMapGrant' instance.</para></summary>
        /// <param name="drop"><para>Assigning to the 'Drop' property.</para></param>
        /// <param name="map"><para>Assigning to the 'Map' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDropMapGrant CreateDropMapGrant(SqlKeyword drop, SqlKeyword map)
        {
            return new TdDropMapGrant(drop, map);
        }

        /// <summary><para>Emit an 'DropServerGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDropServerGrant DropServerGrant(Comments comments = default)
        {
            // DROP SERVER uses only ANSI keywords.
            return this.CreateDropServerGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Drop, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Server, comments));
        }

        /// <summary><para>Factory method for creating a 'DropServerGrant' instance.</para></summary>
        /// <param name="drop"><para>Assigning to the 'Drop' property.</para></param>
        /// <param name="server"><para>Assigning to the 'Server' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDropServerGrant CreateDropServerGrant(SqlKeyword drop, SqlKeyword server)
        {
            return new TdDropServerGrant(drop, server);
        }

        /// <summary><para>Emit an 'DropZoneGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDropZoneGrant DropZoneGrant(Comments comments = default)
        {
            // DROP ZONE uses only ANSI keywords.
            return this.CreateDropZoneGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Drop, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Zone, comments));
        }

        /// <summary><para>Factory method for creating a 'DropZoneGrant' instance.</para></summary>
        /// <param name="drop"><para>Assigning to the 'Drop' property.</para></param>
        /// <param name="zone"><para>Assigning to the 'Zone' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDropZoneGrant CreateDropZoneGrant(SqlKeyword drop, SqlKeyword zone)
        {
            return new TdDropZoneGrant(drop, zone);
        }

        /// <summary><para>Emit an 'DumpGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdDumpGrant DumpGrant(Comments comments = default)
        {
            // DUMP is a single dialect keyword.
            return this.CreateDumpGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Dump, comments));
        }

        /// <summary><para>Factory method for creating a 'DumpGrant' instance.</para></summary>
        /// <param name="dump"><para>Assigning to the 'Dump' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdDumpGrant CreateDumpGrant(TdKeyword dump)
        {
            return new TdDumpGrant(dump);
        }

        /// <summary><para>Emit an 'GlopMemberGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdGlopMemberGrant GlopMemberGrant(Comments comments = default)
        {
            // GLOP comes from the dialect set and MEMBER from the ANSI set, in that order.
            return this.CreateGlopMemberGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Glop, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Member, comments));
        }

        /// <summary><para>Factory method for creating a 'GlopMemberGrant' instance.</para></summary>
        /// <param name="glop"><para>Assigning to the 'Glop' property.</para></param>
        /// <param name="member"><para>Assigning to the 'Member' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdGlopMemberGrant CreateGlopMemberGrant(TdKeyword glop, SqlKeyword member)
        {
            return new TdGlopMemberGrant(glop, member);
        }

        /// <summary><para>Emit an 'MacroGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdMacroGrant MacroGrant(Comments comments = default)
        {
            // MACRO alone is a dialect keyword. The same keyword kind also appears as the second
            // token of CreateMacroGrant and DropMacroGrant.
            return this.CreateMacroGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Macro, comments));
        }

        /// <summary><para>Factory method for creating a 'MacroGrant' instance.</para></summary>
        /// <param name="macro"><para>Assigning to the 'Macro' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdMacroGrant CreateMacroGrant(TdKeyword macro)
        {
            return new TdMacroGrant(macro);
        }

        /// <summary><para>Emit an 'MonitorResourceGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdMonitorResourceGrant MonitorResourceGrant(Comments comments = default)
        {
            // MONITOR is a dialect keyword and RESOURCE an ANSI keyword.
            return this.CreateMonitorResourceGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Monitor, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Resource, comments));
        }

        /// <summary><para>Factory method for creating a 'MonitorResourceGrant' instance.</para></summary>
        /// <param name="monitor"><para>Assigning to the 'Monitor' property.</para></param>
        /// <param name="resource"><para>Assigning to the 'Resource' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdMonitorResourceGrant CreateMonitorResourceGrant(TdKeyword monitor, SqlKeyword resource)
        {
            return new TdMonitorResourceGrant(monitor, resource);
        }

        /// <summary><para>Emit an 'MonitorSessionGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdMonitorSessionGrant MonitorSessionGrant(Comments comments = default)
        {
            // MONITOR SESSION reuses the ANSI SESSION keyword that AbortSession also uses.
            return this.CreateMonitorSessionGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Monitor, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Session, comments));
        }

        /// <summary><para>Factory method for creating a 'MonitorSessionGrant' instance.</para></summary>
        /// <param name="monitor"><para>Assigning to the 'Monitor' property.</para></param>
        /// <param name="session"><para>Assigning to the 'Session' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdMonitorSessionGrant CreateMonitorSessionGrant(TdKeyword monitor, SqlKeyword session)
        {
            return new TdMonitorSessionGrant(monitor, session);
        }

        /// <summary><para>Emit an 'OverrideDeleteGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdOverrideDeleteGrant OverrideDeleteGrant(Comments comments = default)
        {
            // OVERRIDE is a dialect keyword and DELETE an ANSI keyword.
            return this.CreateOverrideDeleteGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Override, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Delete, comments));
        }

        /// <summary><para>Factory method for creating a 'OverrideDeleteGrant' instance.</para></summary>
        /// <param name="override"><para>Assigning to the 'Override' property.</para></param>
        /// <param name="delete"><para>Assigning to the 'Delete' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdOverrideDeleteGrant CreateOverrideDeleteGrant(TdKeyword @override, SqlKeyword delete)
        {
            // The parameter is written @override because override is a C# keyword.
            return new TdOverrideDeleteGrant(@override, delete);
        }

        /// <summary><para>Emit an 'OverrideDumpGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdOverrideDumpGrant OverrideDumpGrant(Comments comments = default)
        {
            // Both OVERRIDE and DUMP are dialect keywords, so both parameters of
            // CreateOverrideDumpGrant are TdKeyword.
            return this.CreateOverrideDumpGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Override, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Dump, comments));
        }

        /// <summary><para>Factory method for creating a 'OverrideDumpGrant' instance.</para></summary>
        /// <param name="override"><para>Assigning to the 'Override' property.</para></param>
        /// <param name="dump"><para>Assigning to the 'Dump' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdOverrideDumpGrant CreateOverrideDumpGrant(TdKeyword @override, TdKeyword dump)
        {
            return new TdOverrideDumpGrant(@override, dump);
        }

        /// <summary><para>Emit an 'OverrideInsertGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdOverrideInsertGrant OverrideInsertGrant(Comments comments = default)
        {
            // OVERRIDE is a dialect keyword and INSERT an ANSI keyword.
            return this.CreateOverrideInsertGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Override, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Insert, comments));
        }

        /// <summary><para>Factory method for creating a 'OverrideInsertGrant' instance.</para></summary>
        /// <param name="override"><para>Assigning to the 'Override' property.</para></param>
        /// <param name="insert"><para>Assigning to the 'Insert' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdOverrideInsertGrant CreateOverrideInsertGrant(TdKeyword @override, SqlKeyword insert)
        {
            return new TdOverrideInsertGrant(@override, insert);
        }

        /// <summary><para>Emit an 'OverrideRestoreGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdOverrideRestoreGrant OverrideRestoreGrant(Comments comments = default)
        {
            // Both OVERRIDE and RESTORE are dialect keywords.
            return this.CreateOverrideRestoreGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Override, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Restore, comments));
        }

        /// <summary><para>Factory method for creating a 'OverrideRestoreGrant' instance.</para></summary>
        /// <param name="override"><para>Assigning to the 'Override' property.</para></param>
        /// <param name="restore"><para>Assigning to the 'Restore' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdOverrideRestoreGrant CreateOverrideRestoreGrant(TdKeyword @override, TdKeyword restore)
        {
            return new TdOverrideRestoreGrant(@override, restore);
        }

        /// <summary><para>Emit an 'OverrideSelectGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdOverrideSelectGrant OverrideSelectGrant(Comments comments = default)
        {
            // OVERRIDE is a dialect keyword and SELECT an ANSI keyword.
            return this.CreateOverrideSelectGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Override, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Select, comments));
        }

        /// <summary><para>Factory method for creating a 'OverrideSelectGrant' instance.</para></summary>
        /// <param name="override"><para>Assigning to the 'Override' property.</para></param>
        /// <param name="select"><para>Assigning to the 'Select' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdOverrideSelectGrant CreateOverrideSelectGrant(TdKeyword @override, SqlKeyword select)
        {
            return new TdOverrideSelectGrant(@override, select);
        }

        /// <summary><para>Emit an 'OverrideUpdateGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdOverrideUpdateGrant OverrideUpdateGrant(Comments comments = default)
        {
            // OVERRIDE is a dialect keyword and UPDATE an ANSI keyword.
            return this.CreateOverrideUpdateGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Override, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Update, comments));
        }

        /// <summary><para>Factory method for creating a 'OverrideUpdateGrant' instance.</para></summary>
        /// <param name="override"><para>Assigning to the 'Override' property.</para></param>
        /// <param name="update"><para>Assigning to the 'Update' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdOverrideUpdateGrant CreateOverrideUpdateGrant(TdKeyword @override, SqlKeyword update)
        {
            return new TdOverrideUpdateGrant(@override, update);
        }

        /// <summary><para>Emit an 'RestoreGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdRestoreGrant RestoreGrant(Comments comments = default)
        {
            // RESTORE is a single dialect keyword.
            return this.CreateRestoreGrant(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Restore, comments));
        }

        /// <summary><para>Factory method for creating a 'RestoreGrant' instance.</para></summary>
        /// <param name="restore"><para>Assigning to the 'Restore' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdRestoreGrant CreateRestoreGrant(TdKeyword restore)
        {
            return new TdRestoreGrant(restore);
        }

        /// <summary><para>Emit an 'RollbackDatabaseGrant' node.</para></summary>
        /// <param name="comments"><para>Leading comments.</para></param>
        [ExcludeFromCodeCoverage]
        public TdRollbackDatabaseGrant RollbackDatabaseGrant(Comments comments = default)
        {
            // ROLLBACK DATABASE uses only ANSI keywords.
            return this.CreateRollbackDatabaseGrant(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Rollback, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Database, comments));
        }

        /// <summary><para>Factory method for creating a 'RollbackDatabaseGrant' instance.</para></summary>
        /// <param name="rollback"><para>Assigning to the 'Rollback' property.</para></param>
        /// <param name="database"><para>Assigning to the 'Database' property.</para></param>
        [ExcludeFromCodeCoverage]
        internal TdRollbackDatabaseGrant CreateRollbackDatabaseGrant(SqlKeyword rollback, SqlKeyword database)
        {
            return new TdRollbackDatabaseGrant(rollback, database);
        }
    }
}
