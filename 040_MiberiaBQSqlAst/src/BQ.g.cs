namespace Miberia.BQ.Sql.Ast {
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.IO;
    using Zenletia.Common.AST;
    using Miberia.BQ.Sql.Ast;
    using Miberia.AnsiSql.AST;
    
    public class BQEmit :
      Zenletia.Common.AST.Emit{
        private bool addTableElementColumnDefaultValue;
        private bool addTableElementLparDefaultValue;
        private bool addTableElementRparDefaultValue;
        private bool alterColumnDefinitionColumnDefaultValue;
        private bool collateLparDefaultValue;
        private bool collateRparDefaultValue;
        private bool setLocalVariableLparDefaultValue;
        private bool setLocalVariableRparDefaultValue;
        private bool systemVariableNameDotDefaultValue;
        private bool structBodyColonDefaultValue;
        private bool predicateNotDefaultValue;
        [ExcludeFromCodeCoverage()]
        private BQEmit()
        {
            SeparatorFactory<SqlComma>.NewSeparator = () =>Miberia.AnsiSql.AST.SqlEmit.Instance.Comma();
        }
        public static readonly BQEmit Instance = new BQEmit();
        /// <summary>Constructs instances of BQAddOrDropReplica.</summary>
        /// <param name="keyword">
        /// Required. Value for <see cref="BQAddOrDropReplica.Keyword"/>.
        /// </param>
        /// <param name="replicaName">
        /// Required. Value for <see cref="BQAddOrDropReplica.ReplicaName"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAddOrDropReplica AddOrDropReplica(BQAddOrDropKeyword keyword, SqlName replicaName, BQOptions options = null, Comments comments = default(Comments))
        {
            return CreateAddOrDropReplica(keyword, this.Keyword(Miberia.BQ.Sql.Ast.Keyword.Replica, comments), replicaName, Option.New(options));
        }
        /// <summary>Constructs new instances of BQAddOrDropReplica using subnode values.</summary>
        /// <param name="keyword">
        /// Required. Value for <see cref="BQAddOrDropReplica.Keyword"/>.
        /// </param>
        /// <param name="replicaName">
        /// Required. Value for <see cref="BQAddOrDropReplica.ReplicaName"/>.
        /// </param>
        /// <param name="replica">
        /// Required. Value for <see cref="BQAddOrDropReplica.Replica"/>.
        /// </param>
        /// <param name="options">
        /// Required. Value for <see cref="BQAddOrDropReplica.Options"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAddOrDropReplica CreateAddOrDropReplica(BQAddOrDropKeyword keyword, BQKeyword replica, SqlName replicaName, Option<BQOptions> options)
        {
            return new BQAddOrDropReplica(keyword, replica, replicaName, options);
        }
        /// <summary>Constructs instances of BQAlterSchema.</summary>
        /// <param name="schemaName">
        /// Required. Value for <see cref="BQAlterSchema.SchemaName"/>.
        /// </param>
        /// <param name="action">
        /// Required. Value for <see cref="BQAlterSchema.Action"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterSchema AlterSchema(SqlName schemaName, IBQAlterSchemaAction action, SqlIfNotExists ifExists = null, Comments comments = default(Comments))
        {
            return CreateAlterSchema(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments), Option.New(ifExists), schemaName, action);
        }
        /// <summary>Constructs new instances of BQAlterSchema using subnode values.</summary>
        /// <param name="alter">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterSchema.Alter"/>.
        /// </param>
        /// <param name="schema">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterSchema.Schema"/>.
        /// </param>
        /// <param name="schemaName">
        /// Required. Value for <see cref="BQAlterSchema.SchemaName"/>.
        /// </param>
        /// <param name="action">
        /// Required. Value for <see cref="BQAlterSchema.Action"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterSchema CreateAlterSchema(SqlKeyword alter, SqlKeyword schema, Option<SqlIfNotExists> ifExists, SqlName schemaName, IBQAlterSchemaAction action)
        {
            return new BQAlterSchema(alter, schema, ifExists, schemaName, action);
        }
        /// <summary>Constructs instances of BQSetAlterSchema.</summary>
        /// <param name="property">
        /// Required. Value for <see cref="BQSetAlterSchema.Property"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQSetAlterSchema SetAlterSchema(Choice<BQDefaultCollate, BQOptions> property, Comments comments = default(Comments))
        {
            return CreateSetAlterSchema(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), property);
        }
        /// <summary>Constructs new instances of BQSetAlterSchema using subnode values.</summary>
        /// <param name="set">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSetAlterSchema.Set"/>.
        /// </param>
        /// <param name="property">
        /// Required. Value for <see cref="BQSetAlterSchema.Property"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQSetAlterSchema CreateSetAlterSchema(SqlKeyword set, Choice<BQDefaultCollate, BQOptions> property)
        {
            return new BQSetAlterSchema(set, property);
        }
        /// <summary>Constructs instances of BQAddTableElement.</summary>
        /// <param name="elements">
        /// Required. Value for <see cref="BQAddTableElement.Elements"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAddTableElement AddTableElement(bool? column = null, SqlIfNotExists ifNotExists = null, bool? lpar = null, Sequence<SqlAddColumnElement, SqlComma> elements = null, bool? rpar = null, Comments comments = default(Comments))
        {
            return CreateAddTableElement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), (column ?? addTableElementColumnDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty, Option.New(ifNotExists), (lpar ?? addTableElementLparDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, elements ?? Sequence<SqlAddColumnElement, SqlComma>.Empty, (rpar ?? addTableElementRparDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }
        /// <summary>Constructs new instances of BQAddTableElement using subnode values.</summary>
        /// <param name="add">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAddTableElement.Add"/>.
        /// </param>
        /// <param name="column">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAddTableElement.Column"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAddTableElement.Lpar"/>.
        /// </param>
        /// <param name="elements">
        /// Required. Value for <see cref="BQAddTableElement.Elements"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAddTableElement.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAddTableElement CreateAddTableElement(SqlKeyword add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifNotExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
        {
            return new BQAddTableElement(add, column, ifNotExists, lpar, elements, rpar);
        }
        /// <summary>Constructs instances of BQAlterTableDropColumn.</summary>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQAlterTableDropColumn.ColumnName"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterTableDropColumn AlterTableDropColumn(SqlName columnName, SqlIfNotExists ifNotExists = null, Comments comments = default(Comments))
        {
            return CreateAlterTableDropColumn(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments), Option.New(ifNotExists), columnName);
        }
        /// <summary>Constructs new instances of BQAlterTableDropColumn using subnode values.</summary>
        /// <param name="drop">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableDropColumn.Drop"/>.
        /// </param>
        /// <param name="column">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableDropColumn.Column"/>.
        /// </param>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQAlterTableDropColumn.ColumnName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterTableDropColumn CreateAlterTableDropColumn(SqlKeyword drop, SqlKeyword column, Option<SqlIfNotExists> ifNotExists, SqlName columnName)
        {
            return new BQAlterTableDropColumn(drop, column, ifNotExists, columnName);
        }
        /// <summary>Constructs instances of BQAlterTableDropConstraint.</summary>
        /// <param name="constraintName">
        /// Required. Value for <see cref="BQAlterTableDropConstraint.ConstraintName"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterTableDropConstraint AlterTableDropConstraint(SqlName constraintName, SqlIfNotExists ifNotExists = null, Comments comments = default(Comments))
        {
            return CreateAlterTableDropConstraint(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments), Option.New(ifNotExists), constraintName);
        }
        /// <summary>Constructs new instances of BQAlterTableDropConstraint using subnode values.</summary>
        /// <param name="drop">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableDropConstraint.Drop"/>.
        /// </param>
        /// <param name="constraint">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableDropConstraint.Constraint"/>.
        /// </param>
        /// <param name="constraintName">
        /// Required. Value for <see cref="BQAlterTableDropConstraint.ConstraintName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterTableDropConstraint CreateAlterTableDropConstraint(SqlKeyword drop, SqlKeyword constraint, Option<SqlIfNotExists> ifNotExists, SqlName constraintName)
        {
            return new BQAlterTableDropConstraint(drop, constraint, ifNotExists, constraintName);
        }
        /// <summary>Constructs instances of BQAlterTableDropPrimaryKey.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterTableDropPrimaryKey AlterTableDropPrimaryKey(SqlIfNotExists ifNotExists = null, Comments comments = default(Comments))
        {
            return CreateAlterTableDropPrimaryKey(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments), Option.New(ifNotExists));
        }
        /// <summary>Constructs new instances of BQAlterTableDropPrimaryKey using subnode values.</summary>
        /// <param name="drop">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableDropPrimaryKey.Drop"/>.
        /// </param>
        /// <param name="primary">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableDropPrimaryKey.Primary"/>.
        /// </param>
        /// <param name="key">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableDropPrimaryKey.Key"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterTableDropPrimaryKey CreateAlterTableDropPrimaryKey(SqlKeyword drop, SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifNotExists)
        {
            return new BQAlterTableDropPrimaryKey(drop, primary, key, ifNotExists);
        }
        /// <summary>Constructs instances of BQAlterTableSetDefaultCollate.</summary>
        /// <param name="defaultCollate">
        /// Required. Value for <see cref="BQAlterTableSetDefaultCollate.DefaultCollate"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterTableSetDefaultCollate AlterTableSetDefaultCollate(BQDefaultCollate defaultCollate = null, Comments comments = default(Comments))
        {
            return CreateAlterTableSetDefaultCollate(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), defaultCollate ?? this.DefaultCollate());
        }
        /// <summary>Constructs new instances of BQAlterTableSetDefaultCollate using subnode values.</summary>
        /// <param name="set">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableSetDefaultCollate.Set"/>.
        /// </param>
        /// <param name="defaultCollate">
        /// This method creates its own instance of BQDefaultCollate using its custom
        /// <see cref="BQEmit"/> factory method using its default values. Use
        /// <see cref="DefaultCollate"/> for a version that hides
        /// this complexity.
        /// Required. Value for <see cref="BQAlterTableSetDefaultCollate.DefaultCollate"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterTableSetDefaultCollate CreateAlterTableSetDefaultCollate(SqlKeyword set, BQDefaultCollate defaultCollate)
        {
            return new BQAlterTableSetDefaultCollate(set, defaultCollate);
        }
        /// <summary>Constructs instances of BQAlterTableSetOptions.</summary>
        /// <param name="setOptions">
        /// Required. Value for <see cref="BQAlterTableSetOptions.SetOptions"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterTableSetOptions AlterTableSetOptions(BQSetOptions setOptions = null)
        {
            return CreateAlterTableSetOptions(setOptions ?? this.SetOptions());
        }
        /// <summary>
        /// Constructs new instances of BQAlterTableSetOptions using subnode values.
        /// </summary>
        /// <param name="setOptions">
        /// This method creates its own instance of BQSetOptions using its custom
        /// <see cref="BQEmit"/> factory method using its default values. Use
        /// <see cref="SetOptions"/> for a version that hides
        /// this complexity.
        /// Required. Value for <see cref="BQAlterTableSetOptions.SetOptions"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterTableSetOptions CreateAlterTableSetOptions(BQSetOptions setOptions)
        {
            return new BQAlterTableSetOptions(setOptions);
        }
        /// <summary>Constructs instances of BQAlterTableStatement.</summary>
        /// <param name="tableName">
        /// Required. Value for <see cref="BQAlterTableStatement.TableName"/>.
        /// </param>
        /// <param name="alterTableAction">
        /// Required. Value for <see cref="BQAlterTableStatement.AlterTableAction"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterTableStatement AlterTableStatement(SqlIfNotExists ifExists = null, Sequence<SqlName, SqlComma> tableName = null, Sequence<SqlAlterTableAction, SqlComma> alterTableAction = null, Comments comments = default(Comments))
        {
            return CreateAlterTableStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), Option.New(ifExists), tableName ?? Sequence<SqlName, SqlComma>.Empty, alterTableAction ?? Sequence<SqlAlterTableAction, SqlComma>.Empty);
        }
        /// <summary>Constructs new instances of BQAlterTableStatement using subnode values.</summary>
        /// <param name="alter">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableStatement.Alter"/>.
        /// </param>
        /// <param name="table">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterTableStatement.Table"/>.
        /// </param>
        /// <param name="tableName">
        /// Required. Value for <see cref="BQAlterTableStatement.TableName"/>.
        /// </param>
        /// <param name="alterTableAction">
        /// Required. Value for <see cref="BQAlterTableStatement.AlterTableAction"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterTableStatement CreateAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction)
        {
            return new BQAlterTableStatement(alter, table, ifExists, tableName, alterTableAction);
        }
        /// <summary>Constructs instances of BQAlterColumnDefinition.</summary>
        /// <param name="alterModify">
        /// Required. Value for <see cref="BQAlterColumnDefinition.AlterModify"/>.
        /// </param>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQAlterColumnDefinition.ColumnName"/>.
        /// </param>
        /// <param name="alterColumnAction">
        /// Required. Value for <see cref="BQAlterColumnDefinition.AlterColumnAction"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterColumnDefinition AlterColumnDefinition(SqlAlterModifyKeyword alterModify, SqlName columnName, SqlAlterColumnAction alterColumnAction, bool? column = null, SqlIfNotExists ifExists = null, Comments comments = default(Comments))
        {
            return CreateAlterColumnDefinition(alterModify, (column ?? alterColumnDefinitionColumnDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty, Option.New(ifExists), columnName, alterColumnAction);
        }
        /// <summary>Constructs new instances of BQAlterColumnDefinition using subnode values.</summary>
        /// <param name="alterModify">
        /// Required. Value for <see cref="BQAlterColumnDefinition.AlterModify"/>.
        /// </param>
        /// <param name="column">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterColumnDefinition.Column"/>.
        /// </param>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQAlterColumnDefinition.ColumnName"/>.
        /// </param>
        /// <param name="alterColumnAction">
        /// Required. Value for <see cref="BQAlterColumnDefinition.AlterColumnAction"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterColumnDefinition CreateAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, SqlName columnName, SqlAlterColumnAction alterColumnAction)
        {
            return new BQAlterColumnDefinition(alterModify, column, ifExists, columnName, alterColumnAction);
        }
        /// <summary>Constructs instances of BQAlterColumnSetOptions.</summary>
        /// <param name="setOptions">
        /// Required. Value for <see cref="BQAlterColumnSetOptions.SetOptions"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterColumnSetOptions AlterColumnSetOptions(BQSetOptions setOptions = null)
        {
            return CreateAlterColumnSetOptions(setOptions ?? this.SetOptions());
        }
        /// <summary>Constructs new instances of BQAlterColumnSetOptions using subnode values.</summary>
        /// <param name="setOptions">
        /// This method creates its own instance of BQSetOptions using its custom
        /// <see cref="BQEmit"/> factory method using its default values. Use
        /// <see cref="SetOptions"/> for a version that hides
        /// this complexity.
        /// Required. Value for <see cref="BQAlterColumnSetOptions.SetOptions"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterColumnSetOptions CreateAlterColumnSetOptions(BQSetOptions setOptions)
        {
            return new BQAlterColumnSetOptions(setOptions);
        }
        /// <summary>Constructs instances of BQAlterRename.</summary>
        [ExcludeFromCodeCoverage()]
        public BQAlterRename AlterRename(SqlAlterRenameElementKeyword column = null, SqlIfNotExists ifExists = null, SqlName sourceColumnName = null, Sequence<SqlName, SqlComma> targetColumnName = null, Comments comments = default(Comments))
        {
            return CreateAlterRename(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments), Option.New(column), Option.New(ifExists), Option.New(sourceColumnName), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), targetColumnName ?? Sequence<SqlName, SqlComma>.Empty);
        }
        /// <summary>Constructs new instances of BQAlterRename using subnode values.</summary>
        /// <param name="rename">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterRename.Rename"/>.
        /// </param>
        /// <param name="to">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterRename.To"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterRename CreateAlterRename(SqlKeyword rename, Option<SqlAlterRenameElementKeyword> column, Option<SqlIfNotExists> ifExists, Option<SqlName> sourceColumnName, SqlKeyword to, Sequence<SqlName, SqlComma> targetColumnName)
        {
            return new BQAlterRename(rename, column, ifExists, sourceColumnName, to, targetColumnName);
        }
        /// <summary>Constructs instances of BQSetOptions.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQSetOptions SetOptions(BQOptions options = null, Comments comments = default(Comments))
        {
            return CreateSetOptions(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), options ?? this.Options());
        }
        /// <summary>Constructs new instances of BQSetOptions using subnode values.</summary>
        /// <param name="set">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSetOptions.Set"/>.
        /// </param>
        /// <param name="options">
        /// This method creates its own instance of BQOptions using its custom
        /// <see cref="BQEmit"/> factory method using its default values. Use
        /// <see cref="Options"/> for a version that hides
        /// this complexity.
        /// Required. Value for <see cref="BQSetOptions.Options"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQSetOptions CreateSetOptions(SqlKeyword set, BQOptions options)
        {
            return new BQSetOptions(set, options);
        }
        /// <summary>Constructs instances of BQCastWithFormat.</summary>
        /// <param name="castOperand">
        /// Required. Value for <see cref="BQCastWithFormat.CastOperand"/>.
        /// </param>
        /// <param name="target">
        /// Required. Value for <see cref="BQCastWithFormat.Target"/>.
        /// </param>
        /// <param name="formatString">
        /// Required. Value for <see cref="BQCastWithFormat.FormatString"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQCastWithFormat CastWithFormat(SqlCastOperand castOperand, SqlCastTarget target, SqlLiteralExpr formatString, Comments comments = default(Comments))
        {
            return CreateCastWithFormat(Keyword(Miberia.BQ.Sql.Ast.Keyword.Cast, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), castOperand, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), target, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments), formatString, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>Constructs new instances of BQCastWithFormat using subnode values.</summary>
        /// <param name="cast">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQCastWithFormat.Cast"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCastWithFormat.Lpar"/>.
        /// </param>
        /// <param name="castOperand">
        /// Required. Value for <see cref="BQCastWithFormat.CastOperand"/>.
        /// </param>
        /// <param name="aas">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCastWithFormat.Aas"/>.
        /// </param>
        /// <param name="target">
        /// Required. Value for <see cref="BQCastWithFormat.Target"/>.
        /// </param>
        /// <param name="format">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCastWithFormat.Format"/>.
        /// </param>
        /// <param name="formatString">
        /// Required. Value for <see cref="BQCastWithFormat.FormatString"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCastWithFormat.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQCastWithFormat CreateCastWithFormat(BQKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlKeyword format, SqlLiteralExpr formatString, SqlPunctuator rpar)
        {
            return new BQCastWithFormat(cast, lpar, castOperand, aas, target, format, formatString, rpar);
        }
        /// <summary>Constructs instances of BQCollate.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQCollate Collate(bool? lpar = null, Sequence<SqlLiteralExpr, SqlComma> literal = null, bool? rpar = null, Comments comments = default(Comments))
        {
            return CreateCollate(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Collate, comments), (lpar ?? collateLparDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, literal ?? Sequence<SqlLiteralExpr, SqlComma>.Empty, (rpar ?? collateRparDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }
        /// <summary>Constructs new instances of BQCollate using subnode values.</summary>
        /// <param name="collate">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCollate.Collate"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCollate.Lpar"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCollate.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQCollate CreateCollate(SqlKeyword collate, Option<SqlPunctuator> lpar, Sequence<SqlLiteralExpr, SqlComma> literal, Option<SqlPunctuator> rpar)
        {
            return new BQCollate(collate, lpar, literal, rpar);
        }
        /// <summary>Constructs instances of BQColumnDefinitionList.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQColumnDefinitionList ColumnDefinitionList(Sequence<SqlColumnDefinition, SqlComma> columnsDefinition = null, Comments comments = default(Comments))
        {
            return CreateColumnDefinitionList(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columnsDefinition ?? Sequence<SqlColumnDefinition, SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>Constructs new instances of BQColumnDefinitionList using subnode values.</summary>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQColumnDefinitionList.Lpar"/>.
        /// </param>
        /// <param name="columnsDefinition">
        /// Required. Value for <see cref="BQColumnDefinitionList.ColumnsDefinition"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQColumnDefinitionList.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQColumnDefinitionList CreateColumnDefinitionList(SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columnsDefinition, SqlPunctuator rpar)
        {
            return new BQColumnDefinitionList(lpar, columnsDefinition, rpar);
        }
        /// <summary>Constructs instances of BQConstraintNameDefinition.</summary>
        /// <param name="name">
        /// Required. Value for <see cref="BQConstraintNameDefinition.Name"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQConstraintNameDefinition ConstraintNameDefinition(SqlName name, SqlIfNotExists ifExists = null, Comments comments = default(Comments))
        {
            return CreateConstraintNameDefinition(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments), Option.New(ifExists), name);
        }
        /// <summary>Constructs new instances of BQConstraintNameDefinition using subnode values.</summary>
        /// <param name="constraint">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQConstraintNameDefinition.Constraint"/>.
        /// </param>
        /// <param name="name">
        /// Required. Value for <see cref="BQConstraintNameDefinition.Name"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQConstraintNameDefinition CreateConstraintNameDefinition(SqlKeyword constraint, Option<SqlIfNotExists> ifExists, SqlName name)
        {
            return new BQConstraintNameDefinition(constraint, ifExists, name);
        }
        /// <summary>Constructs instances of BQDefaultCollate.</summary>
        /// <param name="collate">
        /// Required. Value for <see cref="BQDefaultCollate.Collate"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQDefaultCollate DefaultCollate(BQCollate collate = null, Comments comments = default(Comments))
        {
            return CreateDefaultCollate(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), collate ?? this.Collate());
        }
        /// <summary>Constructs new instances of BQDefaultCollate using subnode values.</summary>
        /// <param name="default">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDefaultCollate.Default"/>.
        /// </param>
        /// <param name="collate">
        /// This method creates its own instance of BQCollate using its custom <see cref="BQEmit"/>
        /// factory method using its default values. Use <see cref="Collate"/>
        /// for a version that hides this complexity.
        /// Required. Value for <see cref="BQDefaultCollate.Collate"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQDefaultCollate CreateDefaultCollate(SqlKeyword @default, BQCollate collate)
        {
            return new BQDefaultCollate(@default, collate);
        }
        /// <summary>Constructs instances of BQExceptionCondition.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQExceptionCondition ExceptionCondition(Comments comments = default(Comments))
        {
            return CreateExceptionCondition(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Error, comments));
        }
        /// <summary>Constructs new instances of BQExceptionCondition using subnode values.</summary>
        /// <param name="error">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQExceptionCondition.Error"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQExceptionCondition CreateExceptionCondition(SqlKeyword error)
        {
            return new BQExceptionCondition(error);
        }
        /// <summary>Constructs instances of BQOptions.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQOptions Options(Sequence<ISqlDdlOption, SqlComma> optionsList = null, Comments comments = default(Comments))
        {
            return CreateOptions(Keyword(Miberia.BQ.Sql.Ast.Keyword.Options, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), optionsList ?? Sequence<ISqlDdlOption, SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>Constructs an error node of BQOptions, standing for an OPTIONS clause that is missing.</summary>
        /// <remarks>Added: the builders of BQAlterViewSetOption and the CREATE VIEW statements call it.</remarks>
        [ExcludeFromCodeCoverage()]
        public BQOptions ErrorOptions()
        {
            LocationInfo location = default(LocationInfo);
            return BQOptions.Factory.NewErrorNode(ref location);
        }
        /// <summary>Constructs new instances of BQOptions using subnode values.</summary>
        /// <param name="options">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQOptions.Options"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQOptions.Lpar"/>.
        /// </param>
        /// <param name="optionsList">
        /// Required. Value for <see cref="BQOptions.OptionsList"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQOptions.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQOptions CreateOptions(BQKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
        {
            return new BQOptions(options, lpar, optionsList, rpar);
        }
        /// <summary>Constructs instances of BQPythonLanguage.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPythonLanguage PythonLanguage(Comments comments = default(Comments))
        {
            return CreatePythonLanguage(Keyword(Miberia.BQ.Sql.Ast.Keyword.Python, comments));
        }
        /// <summary>Constructs new instances of BQPythonLanguage using subnode values.</summary>
        /// <param name="python">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQPythonLanguage.Python"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPythonLanguage CreatePythonLanguage(BQKeyword python)
        {
            return new BQPythonLanguage(python);
        }
        /// <summary>Constructs instances of BQSafeCast.</summary>
        /// <param name="castOperand">
        /// Required. Value for <see cref="BQSafeCast.CastOperand"/>.
        /// </param>
        /// <param name="target">
        /// Required. Value for <see cref="BQSafeCast.Target"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQSafeCast SafeCast(SqlCastOperand castOperand, SqlCastTarget target, Comments comments = default(Comments))
        {
            return CreateSafeCast(Keyword(Miberia.BQ.Sql.Ast.Keyword.Safe_Cast, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), castOperand, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), target, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>Constructs new instances of BQSafeCast using subnode values.</summary>
        /// <param name="safe_Cast">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQSafeCast.Safe_Cast"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSafeCast.Lpar"/>.
        /// </param>
        /// <param name="castOperand">
        /// Required. Value for <see cref="BQSafeCast.CastOperand"/>.
        /// </param>
        /// <param name="aas">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSafeCast.Aas"/>.
        /// </param>
        /// <param name="target">
        /// Required. Value for <see cref="BQSafeCast.Target"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSafeCast.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQSafeCast CreateSafeCast(BQKeyword safe_Cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, SqlPunctuator rpar)
        {
            return new BQSafeCast(safe_Cast, lpar, castOperand, aas, target, rpar);
        }
        /// <summary>Constructs instances of BQSetLocalVariable.</summary>
        /// <param name="variableName">
        /// Required. Value for <see cref="BQSetLocalVariable.VariableName"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQSetLocalVariable SetLocalVariable(bool? lpar = null, Sequence<SqlName, SqlComma> variableName = null, bool? rpar = null, SqlLocalVariableAssignExpression assignExpression = null, Comments comments = default(Comments))
        {
            return CreateSetLocalVariable(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), (lpar ?? setLocalVariableLparDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, variableName ?? Sequence<SqlName, SqlComma>.Empty, (rpar ?? setLocalVariableRparDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, Option.New(assignExpression));
        }
        /// <summary>Constructs new instances of BQSetLocalVariable using subnode values.</summary>
        /// <param name="set">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSetLocalVariable.Set"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSetLocalVariable.Lpar"/>.
        /// </param>
        /// <param name="variableName">
        /// Required. Value for <see cref="BQSetLocalVariable.VariableName"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSetLocalVariable.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQSetLocalVariable CreateSetLocalVariable(SqlKeyword set, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> variableName, Option<SqlPunctuator> rpar, Option<SqlLocalVariableAssignExpression> assignExpression)
        {
            return new BQSetLocalVariable(set, lpar, variableName, rpar, assignExpression);
        }
        /// <summary>Constructs instances of BQSpecificLanguage.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQSpecificLanguage SpecificLanguage(Comments comments = default(Comments))
        {
            return CreateSpecificLanguage(Keyword(Miberia.BQ.Sql.Ast.Keyword.Js, comments));
        }
        /// <summary>Constructs new instances of BQSpecificLanguage using subnode values.</summary>
        /// <param name="js">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQSpecificLanguage.Js"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQSpecificLanguage CreateSpecificLanguage(BQKeyword js)
        {
            return new BQSpecificLanguage(js);
        }
        /// <summary>Constructs instances of BQStat.</summary>
        /// <param name="stat">
        /// Required. Value for <see cref="BQStat.Stat"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQStat Stat(ISqlStatement stat, Comments comments = default(Comments))
        {
            return CreateStat(stat, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments));
        }
        /// <summary>Constructs new instances of BQStat using subnode values.</summary>
        /// <param name="stat">
        /// Required. Value for <see cref="BQStat.Stat"/>.
        /// </param>
        /// <param name="semicolon">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQStat.Semicolon"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQStat CreateStat(ISqlStatement stat, SqlPunctuator semicolon)
        {
            return new BQStat(stat, semicolon);
        }
        /// <summary>Constructs instances of BQSystemVariableName.</summary>
        /// <param name="name">
        /// Required. Value for <see cref="BQSystemVariableName.Name"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQSystemVariableName SystemVariableName(SqlIdent name, bool? dot = null, SqlName right = null, Comments comments = default(Comments))
        {
            return CreateSystemVariableName(name, (dot ?? systemVariableNameDotDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, Option.New(right));
        }
        /// <summary>Constructs new instances of BQSystemVariableName using subnode values.</summary>
        /// <param name="name">
        /// Required. Value for <see cref="BQSystemVariableName.Name"/>.
        /// </param>
        /// <param name="dot">
        /// This method creates its own instance of SqlOperator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQSystemVariableName.Dot"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQSystemVariableName CreateSystemVariableName(SqlIdent name, Option<SqlOperator> dot, Option<SqlName> right)
        {
            return new BQSystemVariableName(name, dot, right);
        }
        /// <summary>Constructs instances of BQAggregateParameterDeclaration.</summary>
        /// <param name="columnType">
        /// Required. Value for <see cref="BQAggregateParameterDeclaration.ColumnType"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAggregateParameterDeclaration AggregateParameterDeclaration(SqlDataType columnType, SqlBaseParameterMode parameterMode = null, SqlName name = null, Comments comments = default(Comments))
        {
            return CreateAggregateParameterDeclaration(Option.New(parameterMode), Option.New(name), columnType, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments), Keyword(Miberia.BQ.Sql.Ast.Keyword.Aggregate, comments));
        }
        /// <summary>
        /// Constructs new instances of BQAggregateParameterDeclaration using subnode values.
        /// </summary>
        /// <param name="not">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAggregateParameterDeclaration.Not"/>.
        /// </param>
        /// <param name="aggregate">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQAggregateParameterDeclaration.Aggregate"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAggregateParameterDeclaration CreateAggregateParameterDeclaration(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, SqlKeyword not, BQKeyword aggregate)
        {
            return new BQAggregateParameterDeclaration(parameterMode, name, columnType, not, aggregate);
        }
        /// <summary>Constructs instances of BQAggregateStartOption.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAggregateStartOption AggregateStartOption(Comments comments = default(Comments))
        {
            return CreateAggregateStartOption(Keyword(Miberia.BQ.Sql.Ast.Keyword.Aggregate, comments));
        }
        /// <summary>Constructs new instances of BQAggregateStartOption using subnode values.</summary>
        /// <param name="aggregate">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQAggregateStartOption.Aggregate"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAggregateStartOption CreateAggregateStartOption(BQKeyword aggregate)
        {
            return new BQAggregateStartOption(aggregate);
        }
        /// <summary>Constructs instances of BQConnectionClause.</summary>
        /// <param name="path">
        /// Required. Value for <see cref="BQConnectionClause.Path"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQConnectionClause ConnectionClause(SqlName path, Comments comments = default(Comments))
        {
            return CreateConnectionClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Connection, comments), path);
        }
        /// <summary>Constructs new instances of BQConnectionClause using subnode values.</summary>
        /// <param name="with">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQConnectionClause.With"/>.
        /// </param>
        /// <param name="connection">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQConnectionClause.Connection"/>.
        /// </param>
        /// <param name="path">
        /// Required. Value for <see cref="BQConnectionClause.Path"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQConnectionClause CreateConnectionClause(SqlKeyword @with, SqlKeyword connection, SqlName path)
        {
            return new BQConnectionClause(@with, connection, path);
        }
        /// <summary>Constructs instances of BQCreateFunction.</summary>
        /// <param name="functionStart">
        /// Required. Value for <see cref="BQCreateFunction.FunctionStart"/>.
        /// </param>
        /// <param name="schemaQualifiedRoutineName">
        /// Required. Value for <see cref="BQCreateFunction.SchemaQualifiedRoutineName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        public BQCreateFunction CreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, SqlParameterList parameterList = null, SqlReturnsClause returnsClause = null, Sequence<ISqlRoutineCharacteristic> specs = null, SqlDispatchClause dispathClause = null, SqlRoutineBody body = null, Sequence<ISqlRoutineCharacteristic> options = null)
        {
            return CreateCreateFunction(functionStart, schemaQualifiedRoutineName, Option.New(parameterList), Option.New(returnsClause), specs ?? Sequence<ISqlRoutineCharacteristic>.Empty, Option.New(dispathClause), Option.New(body), options ?? Sequence<ISqlRoutineCharacteristic>.Empty);
        }
        /// <summary>Constructs new instances of BQCreateFunction using subnode values.</summary>
        /// <param name="functionStart">
        /// Required. Value for <see cref="BQCreateFunction.FunctionStart"/>.
        /// </param>
        /// <param name="schemaQualifiedRoutineName">
        /// Required. Value for <see cref="BQCreateFunction.SchemaQualifiedRoutineName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQCreateFunction CreateCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, Sequence<ISqlRoutineCharacteristic> options)
        {
            return new BQCreateFunction(functionStart, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body, options);
        }
        /// <summary>Constructs instances of BQRemoteFunction.</summary>
        /// <param name="path">
        /// Required. Value for <see cref="BQRemoteFunction.Path"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRemoteFunction RemoteFunction(SqlName path, Comments comments = default(Comments))
        {
            return CreateRemoteFunction(Keyword(Miberia.BQ.Sql.Ast.Keyword.Remote, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Connection, comments), path);
        }
        /// <summary>Constructs new instances of BQRemoteFunction using subnode values.</summary>
        /// <param name="remote">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQRemoteFunction.Remote"/>.
        /// </param>
        /// <param name="with">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQRemoteFunction.With"/>.
        /// </param>
        /// <param name="connection">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQRemoteFunction.Connection"/>.
        /// </param>
        /// <param name="path">
        /// Required. Value for <see cref="BQRemoteFunction.Path"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQRemoteFunction CreateRemoteFunction(BQKeyword remote, SqlKeyword with, SqlKeyword connection, SqlName path)
        {
            return new BQRemoteFunction(remote, with, connection, path);
        }
        /// <summary>Constructs instances of BQReturnsTable.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQReturnsTable ReturnsTable(Sequence<SqlColumnDefinition, SqlComma> columnDeclaration = null, Comments comments = default(Comments))
        {
            return CreateReturnsTable(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Ltype, comments), columnDeclaration ?? Sequence<SqlColumnDefinition, SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rtype, comments));
        }
        /// <summary>Constructs new instances of BQReturnsTable using subnode values.</summary>
        /// <param name="table">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQReturnsTable.Table"/>.
        /// </param>
        /// <param name="ltype">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQReturnsTable.Ltype"/>.
        /// </param>
        /// <param name="columnDeclaration">
        /// Required. Value for <see cref="BQReturnsTable.ColumnDeclaration"/>.
        /// </param>
        /// <param name="rtype">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQReturnsTable.Rtype"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQReturnsTable CreateReturnsTable(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
        {
            return new BQReturnsTable(table, ltype, columnDeclaration, rtype);
        }
        /// <summary>Constructs instances of BQRoutineBodyExpr.</summary>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRoutineBodyExpr RoutineBodyExpr(Sequence<SqlExpr> expr = null)
        {
            return CreateRoutineBodyExpr(expr ?? Sequence<SqlExpr>.Empty);
        }
        /// <summary>Constructs new instances of BQRoutineBodyExpr using subnode values.</summary>
        /// <param name="expr">
        /// Required. Value for <see cref="BQRoutineBodyExpr.Expr"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQRoutineBodyExpr CreateRoutineBodyExpr(Sequence<SqlExpr> expr)
        {
            if(expr.IsEmpty)
            {
                LocationInfo location = default(LocationInfo);
                return new BQRoutineBodyExpr(expr, ref location);
            }
            else return new BQRoutineBodyExpr(expr);
        }
        /// <summary>Constructs instances of BQTableStartOption.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTableStartOption TableStartOption(Comments comments = default(Comments))
        {
            return CreateTableStartOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }
        /// <summary>Constructs new instances of BQTableStartOption using subnode values.</summary>
        /// <param name="table">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTableStartOption.Table"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQTableStartOption CreateTableStartOption(SqlKeyword table)
        {
            return new BQTableStartOption(table);
        }
        /// <summary>Constructs instances of BQMaterializedViewClusterBy.</summary>
        /// <param name="materializedViewClusterBy">
        /// Required. Value for <see cref="BQMaterializedViewClusterBy.MaterializedViewClusterBy"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        public BQMaterializedViewClusterBy MaterializedViewClusterBy(SqlClusterBy materializedViewClusterBy)
        {
            return CreateMaterializedViewClusterBy(materializedViewClusterBy);
        }
        /// <summary>Constructs new instances of BQMaterializedViewClusterBy using subnode values.</summary>
        /// <param name="materializedViewClusterBy">
        /// Required. Value for <see cref="BQMaterializedViewClusterBy.MaterializedViewClusterBy"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQMaterializedViewClusterBy CreateMaterializedViewClusterBy(SqlClusterBy materializedViewClusterBy)
        {
            return new BQMaterializedViewClusterBy(materializedViewClusterBy);
        }
        /// <summary>Constructs instances of BQMaterializedViewPartitionBy.</summary>
        /// <param name="materializedViewPartitionBy">
        /// Required. Value for <see cref="BQMaterializedViewPartitionBy.MaterializedViewPartitionBy"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        public BQMaterializedViewPartitionBy MaterializedViewPartitionBy(BQPartitionBy materializedViewPartitionBy)
        {
            return CreateMaterializedViewPartitionBy(materializedViewPartitionBy);
        }
        /// <summary>Constructs new instances of BQMaterializedViewPartitionBy using subnode values.</summary>
        /// <param name="materializedViewPartitionBy">
        /// Required. Value for <see cref="BQMaterializedViewPartitionBy.MaterializedViewPartitionBy"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQMaterializedViewPartitionBy CreateMaterializedViewPartitionBy(BQPartitionBy materializedViewPartitionBy)
        {
            return new BQMaterializedViewPartitionBy(materializedViewPartitionBy);
        }
        /// <summary>Constructs instances of BQSnapshotTableScope.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQSnapshotTableScope SnapshotTableScope(Comments comments = default(Comments))
        {
            return CreateSnapshotTableScope(Keyword(Miberia.BQ.Sql.Ast.Keyword.Snapshot, comments));
        }
        /// <summary>Constructs new instances of BQSnapshotTableScope using subnode values.</summary>
        /// <param name="snapshot">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQSnapshotTableScope.Snapshot"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQSnapshotTableScope CreateSnapshotTableScope(BQKeyword snapshot)
        {
            return new BQSnapshotTableScope(snapshot);
        }
        /// <summary>Constructs instances of BQTableCloneClause.</summary>
        /// <param name="sourceTable">
        /// Required. Value for <see cref="BQTableCloneClause.SourceTable"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTableCloneClause TableCloneClause(SqlName sourceTable, SqlForKeywordTime forSystemTime = null, Comments comments = default(Comments))
        {
            return CreateTableCloneClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Clone, comments), sourceTable, Option.New(forSystemTime));
        }
        /// <summary>Constructs new instances of BQTableCloneClause using subnode values.</summary>
        /// <param name="clone">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTableCloneClause.Clone"/>.
        /// </param>
        /// <param name="sourceTable">
        /// Required. Value for <see cref="BQTableCloneClause.SourceTable"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQTableCloneClause CreateTableCloneClause(SqlKeyword clone, SqlName sourceTable, Option<SqlForKeywordTime> forSystemTime)
        {
            return new BQTableCloneClause(clone, sourceTable, forSystemTime);
        }
        /// <summary>Constructs instances of BQTableCopyClause.</summary>
        /// <param name="sourceTable">
        /// Required. Value for <see cref="BQTableCopyClause.SourceTable"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTableCopyClause TableCopyClause(SqlName sourceTable, Comments comments = default(Comments))
        {
            return CreateTableCopyClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Copy_, comments), sourceTable);
        }
        /// <summary>Constructs new instances of BQTableCopyClause using subnode values.</summary>
        /// <param name="copy_">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTableCopyClause.Copy_"/>.
        /// </param>
        /// <param name="sourceTable">
        /// Required. Value for <see cref="BQTableCopyClause.SourceTable"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQTableCopyClause CreateTableCopyClause(SqlKeyword copy_, SqlName sourceTable)
        {
            return new BQTableCopyClause(copy_, sourceTable);
        }
        /// <summary>Constructs instances of BQWithConnectionTableOption.</summary>
        /// <param name="name">
        /// Required. Value for <see cref="BQWithConnectionTableOption.Name"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQWithConnectionTableOption WithConnectionTableOption(SqlName name, Comments comments = default(Comments))
        {
            return CreateWithConnectionTableOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Connection, comments), name);
        }
        /// <summary>Constructs new instances of BQWithConnectionTableOption using subnode values.</summary>
        /// <param name="with">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithConnectionTableOption.With"/>.
        /// </param>
        /// <param name="connection">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithConnectionTableOption.Connection"/>.
        /// </param>
        /// <param name="name">
        /// Required. Value for <see cref="BQWithConnectionTableOption.Name"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQWithConnectionTableOption CreateWithConnectionTableOption(SqlKeyword with, SqlKeyword connection, SqlName name)
        {
            return new BQWithConnectionTableOption(with, connection, name);
        }
        /// <summary>Constructs instances of BQWithPartitionColumnsTableOption.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQWithPartitionColumnsTableOption WithPartitionColumnsTableOption(BQColumnDefinitionList columnsDefinition = null, Comments comments = default(Comments))
        {
            return CreateWithPartitionColumnsTableOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments), Option.New(columnsDefinition));
        }
        /// <summary>
        /// Constructs new instances of BQWithPartitionColumnsTableOption using subnode values.
        /// </summary>
        /// <param name="with">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithPartitionColumnsTableOption.With"/>.
        /// </param>
        /// <param name="partition">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithPartitionColumnsTableOption.Partition"/>.
        /// </param>
        /// <param name="columns">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithPartitionColumnsTableOption.Columns"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQWithPartitionColumnsTableOption CreateWithPartitionColumnsTableOption(SqlKeyword with, SqlKeyword partition, SqlKeyword columns, Option<BQColumnDefinitionList> columnsDefinition)
        {
            return new BQWithPartitionColumnsTableOption(with, partition, columns, columnsDefinition);
        }
        /// <summary>Constructs instances of BQDatePartition.</summary>
        /// <param name="datePartitionBody">
        /// Required. Value for <see cref="BQDatePartition.DatePartitionBody"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQDatePartition DatePartition(BQPartitionBody datePartitionBody, Comments comments = default(Comments))
        {
            return CreateDatePartition(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Date, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), datePartitionBody, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>Constructs new instances of BQDatePartition using subnode values.</summary>
        /// <param name="date">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDatePartition.Date"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDatePartition.Lpar"/>.
        /// </param>
        /// <param name="datePartitionBody">
        /// Required. Value for <see cref="BQDatePartition.DatePartitionBody"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDatePartition.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQDatePartition CreateDatePartition(SqlKeyword date, SqlPunctuator lpar, BQPartitionBody datePartitionBody, SqlPunctuator rpar)
        {
            return new BQDatePartition(date, lpar, datePartitionBody, rpar);
        }
        /// <summary>Constructs instances of BQPartitionBy.</summary>
        /// <param name="partitionExpression">
        /// Required. Value for <see cref="BQPartitionBy.PartitionExpression"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPartitionBy PartitionBy(IBQPartitionExpr partitionExpression, Comments comments = default(Comments))
        {
            return CreatePartitionBy(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), partitionExpression);
        }
        /// <summary>Constructs new instances of BQPartitionBy using subnode values.</summary>
        /// <param name="partition">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPartitionBy.Partition"/>.
        /// </param>
        /// <param name="by">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPartitionBy.By"/>.
        /// </param>
        /// <param name="partitionExpression">
        /// Required. Value for <see cref="BQPartitionBy.PartitionExpression"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPartitionBy CreatePartitionBy(SqlKeyword partition, SqlKeyword by, IBQPartitionExpr partitionExpression)
        {
            return new BQPartitionBy(partition, by, partitionExpression);
        }
        /// <summary>Constructs instances of BQPartitionColumn.</summary>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQPartitionColumn.ColumnName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        public BQPartitionColumn PartitionColumn(SqlName columnName)
        {
            return CreatePartitionColumn(columnName);
        }
        /// <summary>Constructs new instances of BQPartitionColumn using subnode values.</summary>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQPartitionColumn.ColumnName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPartitionColumn CreatePartitionColumn(SqlName columnName)
        {
            return new BQPartitionColumn(columnName);
        }
        /// <summary>Constructs instances of BQPartitionDate.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPartitionDate PartitionDate(Comments comments = default(Comments))
        {
            return CreatePartitionDate(Keyword(Miberia.BQ.Sql.Ast.Keyword.Partitiondate, comments));
        }
        /// <summary>Constructs new instances of BQPartitionDate using subnode values.</summary>
        /// <param name="partitiondate">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQPartitionDate.Partitiondate"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPartitionDate CreatePartitionDate(BQKeyword partitiondate)
        {
            return new BQPartitionDate(partitiondate);
        }
        /// <summary>Constructs instances of BQPartitionTime.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPartitionTime PartitionTime(Comments comments = default(Comments))
        {
            return CreatePartitionTime(Keyword(Miberia.BQ.Sql.Ast.Keyword.Partitiontime, comments));
        }
        /// <summary>Constructs new instances of BQPartitionTime using subnode values.</summary>
        /// <param name="partitiontime">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQPartitionTime.Partitiontime"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPartitionTime CreatePartitionTime(BQKeyword partitiontime)
        {
            return new BQPartitionTime(partitiontime);
        }
        /// <summary>Constructs instances of BQRangeBucketPartition.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRangeBucketPartition RangeBucketPartition(SqlParenthesizedExpr expr = null, Comments comments = default(Comments))
        {
            return CreateRangeBucketPartition(Keyword(Miberia.BQ.Sql.Ast.Keyword.Rangebucket, comments), expr ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ParenthesizedExpr());
        }
        /// <summary>Constructs new instances of BQRangeBucketPartition using subnode values.</summary>
        /// <param name="rangebucket">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQRangeBucketPartition.Rangebucket"/>.
        /// </param>
        /// <param name="expr">
        /// Required. Value for <see cref="BQRangeBucketPartition.Expr"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQRangeBucketPartition CreateRangeBucketPartition(BQKeyword rangebucket, SqlParenthesizedExpr expr)
        {
            return new BQRangeBucketPartition(rangebucket, expr);
        }
        /// <summary>Constructs instances of BQTruncPartition.</summary>
        /// <param name="columnOrPartitionTime">
        /// Required. Value for <see cref="BQTruncPartition.ColumnOrPartitionTime"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTruncPartition TruncPartition(BQTruncOptionKeyword truncKeyword, BQPartitionBody columnOrPartitionTime, BQTimeKeyword timeKeyword, Comments comments = default(Comments))
        {
            return CreateTruncPartition(truncKeyword, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columnOrPartitionTime, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), timeKeyword, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>Constructs new instances of BQTruncPartition using subnode values.</summary>
        /// <param name="truncKeyword">
        /// Required. Value for <see cref="BQTruncPartition.TruncKeyword"/>.
        /// </param>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTruncPartition.Lpar"/>.
        /// </param>
        /// <param name="columnOrPartitionTime">
        /// Required. Value for <see cref="BQTruncPartition.ColumnOrPartitionTime"/>.
        /// </param>
        /// <param name="comma">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTruncPartition.Comma"/>.
        /// </param>
        /// <param name="timeKeyword">
        /// Required. Value for <see cref="BQTruncPartition.TimeKeyword"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTruncPartition.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQTruncPartition CreateTruncPartition(BQTruncOptionKeyword truncKeyword, SqlPunctuator lpar, BQPartitionBody columnOrPartitionTime, SqlPunctuator comma, BQTimeKeyword timeKeyword, SqlPunctuator rpar)
        {
            return new BQTruncPartition(truncKeyword, lpar, columnOrPartitionTime, comma, timeKeyword, rpar);
        }
        /// <summary>Constructs instances of BQAnyType.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAnyType AnyType(Comments comments = default(Comments))
        {
            return CreateAnyType(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Any, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments));
        }
        /// <summary>Constructs new instances of BQAnyType using subnode values.</summary>
        /// <param name="any">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAnyType.Any"/>.
        /// </param>
        /// <param name="type">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAnyType.Type"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAnyType CreateAnyType(SqlKeyword any, SqlKeyword type)
        {
            return new BQAnyType(any, type);
        }
        /// <summary>Constructs instances of BQRangeType.</summary>
        /// <param name="dataType">
        /// Required. Value for <see cref="BQRangeType.DataType"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRangeType RangeType(SqlDateTimeType dataType, Comments comments = default(Comments))
        {
            return CreateRangeType(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Range, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Ltype, comments), dataType, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rtype, comments));
        }
        /// <summary>Constructs new instances of BQRangeType using subnode values.</summary>
        /// <param name="range">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQRangeType.Range"/>.
        /// </param>
        /// <param name="ltype">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQRangeType.Ltype"/>.
        /// </param>
        /// <param name="dataType">
        /// Required. Value for <see cref="BQRangeType.DataType"/>.
        /// </param>
        /// <param name="rtype">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQRangeType.Rtype"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQRangeType CreateRangeType(SqlKeyword range, SqlPunctuator ltype, SqlDateTimeType dataType, SqlPunctuator rtype)
        {
            return new BQRangeType(range, ltype, dataType, rtype);
        }
        /// <summary>Constructs instances of BQTableType.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTableType TableType(Sequence<SqlColumnDefinition, SqlComma> columnDeclaration = null, Comments comments = default(Comments))
        {
            return CreateTableType(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Ltype, comments), columnDeclaration ?? Sequence<SqlColumnDefinition, SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rtype, comments));
        }
        /// <summary>Constructs new instances of BQTableType using subnode values.</summary>
        /// <param name="table">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTableType.Table"/>.
        /// </param>
        /// <param name="ltype">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTableType.Ltype"/>.
        /// </param>
        /// <param name="columnDeclaration">
        /// Required. Value for <see cref="BQTableType.ColumnDeclaration"/>.
        /// </param>
        /// <param name="rtype">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQTableType.Rtype"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQTableType CreateTableType(SqlKeyword table, SqlPunctuator ltype, Sequence<SqlColumnDefinition, SqlComma> columnDeclaration, SqlPunctuator rtype)
        {
            return new BQTableType(table, ltype, columnDeclaration, rtype);
        }
        /// <summary>Constructs instances of BQDropTableFunction.</summary>
        /// <param name="functionName">
        /// Required. Value for <see cref="BQDropTableFunction.FunctionName"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQDropTableFunction DropTableFunction(SqlName functionName, SqlIfNotExists ifExists = null, Comments comments = default(Comments))
        {
            return CreateDropTableFunction(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments), Option.New(ifExists), functionName);
        }
        /// <summary>Constructs new instances of BQDropTableFunction using subnode values.</summary>
        /// <param name="drop">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDropTableFunction.Drop"/>.
        /// </param>
        /// <param name="table">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDropTableFunction.Table"/>.
        /// </param>
        /// <param name="function">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDropTableFunction.Function"/>.
        /// </param>
        /// <param name="functionName">
        /// Required. Value for <see cref="BQDropTableFunction.FunctionName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQDropTableFunction CreateDropTableFunction(SqlKeyword drop, SqlKeyword table, SqlKeyword function, Option<SqlIfNotExists> ifExists, SqlName functionName)
        {
            return new BQDropTableFunction(drop, table, function, ifExists, functionName);
        }
        /// <summary>Constructs instances of BQArrayLiteralExpr.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQArrayLiteralExpr ArrayLiteralExpr(SqlArrayType arrayDefinition = null, Sequence<SqlExpr, SqlComma> expressions = null, Comments comments = default(Comments))
        {
            return CreateArrayLiteralExpr(Option.New(arrayDefinition), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbracket, comments), expressions ?? Sequence<SqlExpr, SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbracket, comments));
        }
        /// <summary>Constructs new instances of BQArrayLiteralExpr using subnode values.</summary>
        /// <param name="lbracket">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQArrayLiteralExpr.Lbracket"/>.
        /// </param>
        /// <param name="expressions">
        /// Required. Value for <see cref="BQArrayLiteralExpr.Expressions"/>.
        /// </param>
        /// <param name="rbracket">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQArrayLiteralExpr.Rbracket"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQArrayLiteralExpr CreateArrayLiteralExpr(Option<SqlArrayType> arrayDefinition, SqlPunctuator lbracket, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rbracket)
        {
            return new BQArrayLiteralExpr(arrayDefinition, lbracket, expressions, rbracket);
        }
        /// <summary>Constructs instances of BQBitStringLiteralExpr.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQBitStringLiteralExpr.LiteralValue"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQBitStringLiteralExpr BitStringLiteralExpr(BQBitStringLiteral literalValue)
        {
            return CreateBitStringLiteralExpr(literalValue);
        }
        /// <summary>Constructs new instances of BQBitStringLiteralExpr using subnode values.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQBitStringLiteralExpr.LiteralValue"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQBitStringLiteralExpr CreateBitStringLiteralExpr(BQBitStringLiteral literalValue)
        {
            return new BQBitStringLiteralExpr(literalValue);
        }
        /// <summary>Constructs instances of BQBytesLiteralExpr.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQBytesLiteralExpr.LiteralValue"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQBytesLiteralExpr BytesLiteralExpr(BQBytesLiteral literalValue)
        {
            return CreateBytesLiteralExpr(literalValue);
        }
        /// <summary>Constructs new instances of BQBytesLiteralExpr using subnode values.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQBytesLiteralExpr.LiteralValue"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQBytesLiteralExpr CreateBytesLiteralExpr(BQBytesLiteral literalValue)
        {
            return new BQBytesLiteralExpr(literalValue);
        }
        /// <summary>Constructs instances of BQCollateExpr.</summary>
        /// <param name="collate">
        /// Required. Value for <see cref="BQCollateExpr.Collate"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQCollateExpr CollateExpr(BQCollate collate = null)
        {
            return CreateCollateExpr(collate ?? this.Collate());
        }
        /// <summary>Constructs new instances of BQCollateExpr using subnode values.</summary>
        /// <param name="collate">
        /// This method creates its own instance of BQCollate using its custom <see cref="BQEmit"/>
        /// factory method using its default values. Use <see cref="Collate"/>
        /// for a version that hides this complexity.
        /// Required. Value for <see cref="BQCollateExpr.Collate"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQCollateExpr CreateCollateExpr(BQCollate collate)
        {
            return new BQCollateExpr(collate);
        }
        /// <summary>Constructs instances of BQDatetimeLiteral.</summary>
        /// <param name="literal">
        /// Required. Value for <see cref="BQDatetimeLiteral.Literal"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQDatetimeLiteral DatetimeLiteral(SqlLiteral literal, Comments comments = default(Comments))
        {
            return CreateDatetimeLiteral(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Datetime, comments), literal);
        }
        /// <summary>Constructs new instances of BQDatetimeLiteral using subnode values.</summary>
        /// <param name="datetime">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQDatetimeLiteral.Datetime"/>.
        /// </param>
        /// <param name="literal">
        /// Required. Value for <see cref="BQDatetimeLiteral.Literal"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQDatetimeLiteral CreateDatetimeLiteral(SqlKeyword datetime, SqlLiteral literal)
        {
            return new BQDatetimeLiteral(datetime, literal);
        }
        /// <summary>Constructs instances of BQIntervalExpr.</summary>
        /// <param name="expr">
        /// This property must satisfy the following constraint(s):
        /// • This node can represent a <see cref="SqlSignedNumericLiteral"/>
        /// or a kind of <see cref="SqlStringLiteral"/>. Please assign one
        /// of these types in your instance.
        /// Required. Value for <see cref="BQIntervalExpr.Expr"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQIntervalExpr IntervalExpr(SqlExpr expr, SqlSign sign = null, Comments comments = default(Comments))
        {
            return CreateIntervalExpr(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Interval, comments), Option.New(sign), expr);
        }
        /// <summary>Constructs new instances of BQIntervalExpr using subnode values.</summary>
        /// <param name="interval">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQIntervalExpr.Interval"/>.
        /// </param>
        /// <param name="expr">
        /// This property must satisfy the following constraint(s):
        /// • This node can represent a <see cref="SqlSignedNumericLiteral"/>
        /// or a kind of <see cref="SqlStringLiteral"/>. Please assign one
        /// of these types in your instance.
        /// Required. Value for <see cref="BQIntervalExpr.Expr"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQIntervalExpr CreateIntervalExpr(SqlKeyword interval, Option<SqlSign> sign, SqlExpr expr)
        {
            return new BQIntervalExpr(interval, sign, expr);
        }
        /// <summary>Constructs instances of BQLiteralDataTypeExpression.</summary>
        /// <param name="dataType">
        /// Required. Value for <see cref="BQLiteralDataTypeExpression.DataType"/>.
        /// </param>
        /// <param name="literal">
        /// Required. Value for <see cref="BQLiteralDataTypeExpression.Literal"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQLiteralDataTypeExpression LiteralDataTypeExpression(SqlTypeAliasKeywordBase dataType, SqlLiteral literal)
        {
            return CreateLiteralDataTypeExpression(dataType, literal);
        }
        /// <summary>Constructs new instances of BQLiteralDataTypeExpression using subnode values.</summary>
        /// <param name="dataType">
        /// Required. Value for <see cref="BQLiteralDataTypeExpression.DataType"/>.
        /// </param>
        /// <param name="literal">
        /// Required. Value for <see cref="BQLiteralDataTypeExpression.Literal"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQLiteralDataTypeExpression CreateLiteralDataTypeExpression(SqlTypeAliasKeywordBase dataType, SqlLiteral literal)
        {
            return new BQLiteralDataTypeExpression(dataType, literal);
        }
        /// <summary>Constructs instances of BQMultipleQuotesLiteralExpr.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQMultipleQuotesLiteralExpr.LiteralValue"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQMultipleQuotesLiteralExpr MultipleQuotesLiteralExpr(BQMultipleQuotesLiteral literalValue)
        {
            return CreateMultipleQuotesLiteralExpr(literalValue);
        }
        /// <summary>Constructs new instances of BQMultipleQuotesLiteralExpr using subnode values.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQMultipleQuotesLiteralExpr.LiteralValue"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQMultipleQuotesLiteralExpr CreateMultipleQuotesLiteralExpr(BQMultipleQuotesLiteral literalValue)
        {
            return new BQMultipleQuotesLiteralExpr(literalValue);
        }
        /// <summary>Constructs instances of BQNamedParameter.</summary>
        /// <param name="name">
        /// Required. Value for <see cref="BQNamedParameter.Name"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQNamedParameter NamedParameter(SqlIdent name, Comments comments = default(Comments))
        {
            return CreateNamedParameter(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.At, comments), name);
        }
        /// <summary>Constructs new instances of BQNamedParameter using subnode values.</summary>
        /// <param name="at">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQNamedParameter.At"/>.
        /// </param>
        /// <param name="name">
        /// Required. Value for <see cref="BQNamedParameter.Name"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQNamedParameter CreateNamedParameter(SqlPunctuator at, SqlIdent name)
        {
            return new BQNamedParameter(at, name);
        }
        /// <summary>Constructs instances of BQRawBytesLiteralExpr.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQRawBytesLiteralExpr.LiteralValue"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRawBytesLiteralExpr RawBytesLiteralExpr(BQRawBytesLiteral literalValue)
        {
            return CreateRawBytesLiteralExpr(literalValue);
        }
        /// <summary>Constructs new instances of BQRawBytesLiteralExpr using subnode values.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQRawBytesLiteralExpr.LiteralValue"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQRawBytesLiteralExpr CreateRawBytesLiteralExpr(BQRawBytesLiteral literalValue)
        {
            return new BQRawBytesLiteralExpr(literalValue);
        }
        /// <summary>Constructs instances of BQRawStringLiteralExpr.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQRawStringLiteralExpr.LiteralValue"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRawStringLiteralExpr RawStringLiteralExpr(BQRawStringLiteral literalValue)
        {
            return CreateRawStringLiteralExpr(literalValue);
        }
        /// <summary>Constructs new instances of BQRawStringLiteralExpr using subnode values.</summary>
        /// <param name="literalValue">
        /// Required. Value for <see cref="BQRawStringLiteralExpr.LiteralValue"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQRawStringLiteralExpr CreateRawStringLiteralExpr(BQRawStringLiteral literalValue)
        {
            return new BQRawStringLiteralExpr(literalValue);
        }
        /// <summary>Constructs instances of BQExceptReplaceNameExpr.</summary>
        /// <param name="exceptReplace">
        /// Required. Value for <see cref="BQExceptReplaceNameExpr.ExceptReplace"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQExceptReplaceNameExpr ExceptReplaceNameExpr(BQExceptReplaceKeyword exceptReplace)
        {
            return CreateExceptReplaceNameExpr(exceptReplace);
        }
        /// <summary>Constructs new instances of BQExceptReplaceNameExpr using subnode values.</summary>
        /// <param name="exceptReplace">
        /// Required. Value for <see cref="BQExceptReplaceNameExpr.ExceptReplace"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQExceptReplaceNameExpr CreateExceptReplaceNameExpr(BQExceptReplaceKeyword exceptReplace)
        {
            return new BQExceptReplaceNameExpr(exceptReplace);
        }
        /// <summary>Constructs instances of BQExceptReplaceOperator.</summary>
        /// <param name="qualifiedExpr">
        /// Required. Value for <see cref="BQExceptReplaceOperator.QualifiedExpr"/>.
        /// </param>
        /// <param name="exceptReplaceFunction">
        /// Required. Value for <see cref="BQExceptReplaceOperator.ExceptReplaceFunction"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQExceptReplaceOperator ExceptReplaceOperator(SqlExpr qualifiedExpr, SqlFunctionExpr exceptReplaceFunction)
        {
            return CreateExceptReplaceOperator(qualifiedExpr, exceptReplaceFunction);
        }
        /// <summary>Constructs new instances of BQExceptReplaceOperator using subnode values.</summary>
        /// <param name="qualifiedExpr">
        /// Required. Value for <see cref="BQExceptReplaceOperator.QualifiedExpr"/>.
        /// </param>
        /// <param name="exceptReplaceFunction">
        /// Required. Value for <see cref="BQExceptReplaceOperator.ExceptReplaceFunction"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQExceptReplaceOperator CreateExceptReplaceOperator(SqlExpr qualifiedExpr, SqlFunctionExpr exceptReplaceFunction)
        {
            return new BQExceptReplaceOperator(qualifiedExpr, exceptReplaceFunction);
        }
        /// <summary>Constructs instances of BQPercent.</summary>
        /// <param name="number">
        /// Required. Value for <see cref="BQPercent.Number"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPercent Percent(SqlSignedNumericLiteral number, Comments comments = default(Comments))
        {
            return CreatePercent(number, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Percent, comments));
        }
        /// <summary>Constructs new instances of BQPercent using subnode values.</summary>
        /// <param name="number">
        /// Required. Value for <see cref="BQPercent.Number"/>.
        /// </param>
        /// <param name="percent">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPercent.Percent"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPercent CreatePercent(SqlSignedNumericLiteral number, SqlKeyword percent)
        {
            return new BQPercent(number, percent);
        }
        /// <summary>Constructs instances of BQStructBody.</summary>
        /// <param name="dataType">
        /// Required. Value for <see cref="BQStructBody.DataType"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQStructBody StructBody(SqlDataType dataType, SqlName fieldName = null, bool? colon = null, SqlNotNullClause notNull = null, BQOptions options = null, SqlCommentClause comment = null, Comments comments = default(Comments))
        {
            return CreateStructBody(Option.New(fieldName), (colon ?? structBodyColonDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments) : Option<SqlPunctuator>.Empty, dataType, Option.New(notNull), Option.New(options), Option.New(comment));
        }
        /// <summary>Constructs new instances of BQStructBody using subnode values.</summary>
        /// <param name="fieldName">
        /// Required. Value for <see cref="BQStructBody.FieldName"/>.
        /// </param>
        /// <param name="colon">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQStructBody.Colon"/>.
        /// </param>
        /// <param name="dataType">
        /// Required. Value for <see cref="BQStructBody.DataType"/>.
        /// </param>
        /// <param name="notNull">
        /// Required. Value for <see cref="BQStructBody.NotNull"/>.
        /// </param>
        /// <param name="options">
        /// Required. Value for <see cref="BQStructBody.Options"/>.
        /// </param>
        /// <param name="comment">
        /// Required. Value for <see cref="BQStructBody.Comment"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQStructBody CreateStructBody(Option<SqlName> fieldName, Option<SqlPunctuator> colon, SqlDataType dataType, Option<SqlNotNullClause> notNull, Option<BQOptions> options, Option<SqlCommentClause> comment)
        {
            return new BQStructBody(fieldName, colon, dataType, notNull, options, comment);
        }
        /// <summary>Constructs instances of BQHavingMaxMin.</summary>
        /// <param name="maxOrMin">
        /// Required. Value for <see cref="BQHavingMaxMin.MaxOrMin"/>.
        /// </param>
        /// <param name="expr">
        /// Required. Value for <see cref="BQHavingMaxMin.Expr"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQHavingMaxMin HavingMaxMin(BQMaxMinKeyword maxOrMin, SqlExpr expr, Comments comments = default(Comments))
        {
            return CreateHavingMaxMin(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Having, comments), maxOrMin, expr);
        }
        /// <summary>Constructs new instances of BQHavingMaxMin using subnode values.</summary>
        /// <param name="having">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQHavingMaxMin.Having"/>.
        /// </param>
        /// <param name="maxOrMin">
        /// Required. Value for <see cref="BQHavingMaxMin.MaxOrMin"/>.
        /// </param>
        /// <param name="expr">
        /// Required. Value for <see cref="BQHavingMaxMin.Expr"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQHavingMaxMin CreateHavingMaxMin(SqlKeyword having, BQMaxMinKeyword maxOrMin, SqlExpr expr)
        {
            return new BQHavingMaxMin(having, maxOrMin, expr);
        }
        /// <summary>Constructs instances of BQWithOffset.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQWithOffset WithOffset(SqlAsCorrelationName aas = null, Comments comments = default(Comments))
        {
            return CreateWithOffset(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Offset, comments), Option.New(aas));
        }
        /// <summary>Constructs new instances of BQWithOffset using subnode values.</summary>
        /// <param name="with">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithOffset.With"/>.
        /// </param>
        /// <param name="offset">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithOffset.Offset"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQWithOffset CreateWithOffset(SqlKeyword with, SqlKeyword offset, Option<SqlAsCorrelationName> aas)
        {
            return new BQWithOffset(with, offset, aas);
        }
        /// <summary>Constructs instances of BQMergeInsertRowBody.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQMergeInsertRowBody MergeInsertRowBody(Comments comments = default(Comments))
        {
            return CreateMergeInsertRowBody(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments));
        }
        /// <summary>Constructs new instances of BQMergeInsertRowBody using subnode values.</summary>
        /// <param name="row">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQMergeInsertRowBody.Row"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQMergeInsertRowBody CreateMergeInsertRowBody(SqlKeyword row)
        {
            return new BQMergeInsertRowBody(row);
        }
        /// <summary>Constructs instances of BQLogicalXor.</summary>
        /// <param name="left">
        /// Required. Value for <see cref="BQLogicalXor.Left"/>.
        /// </param>
        /// <param name="right">
        /// Required. Value for <see cref="BQLogicalXor.Right"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQLogicalXor LogicalXor(SqlExpr left, SqlExpr right, Comments comments = default(Comments))
        {
            return CreateLogicalXor(left, Operator(Miberia.BQ.Sql.Ast.Operator.LogicalXor, comments), right);
        }
        /// <summary>Constructs new instances of BQLogicalXor using subnode values.</summary>
        /// <param name="left">
        /// Required. Value for <see cref="BQLogicalXor.Left"/>.
        /// </param>
        /// <param name="logicalXor">
        /// This method creates its own instance of BQOperator using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQLogicalXor.LogicalXor"/>.
        /// </param>
        /// <param name="right">
        /// Required. Value for <see cref="BQLogicalXor.Right"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQLogicalXor CreateLogicalXor(SqlExpr left, BQOperator logicalXor, SqlExpr right)
        {
            return new BQLogicalXor(left, logicalXor, right);
        }
        /// <summary>Constructs instances of BQPivotingFor.</summary>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQPivotingFor.ColumnName"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPivotingFor PivotingFor(SqlName columnName, Comments comments = default(Comments))
        {
            return CreatePivotingFor(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), columnName);
        }
        /// <summary>Constructs new instances of BQPivotingFor using subnode values.</summary>
        /// <param name="for">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPivotingFor.For"/>.
        /// </param>
        /// <param name="columnName">
        /// Required. Value for <see cref="BQPivotingFor.ColumnName"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPivotingFor CreatePivotingFor(SqlKeyword @for, SqlName columnName)
        {
            return new BQPivotingFor(@for, columnName);
        }
        /// <summary>Constructs instances of BQPivotingIn.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPivotingIn PivotingIn(SqlParenthesizedExpr columnsWithAlias = null, Comments comments = default(Comments))
        {
            return CreatePivotingIn(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments), columnsWithAlias ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ParenthesizedExpr());
        }
        /// <summary>Constructs new instances of BQPivotingIn using subnode values.</summary>
        /// <param name="in">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPivotingIn.In"/>.
        /// </param>
        /// <param name="columnsWithAlias">
        /// This method creates its own instance of SqlParenthesizedExpr using Miberia.AnsiSql's
        /// custom Emit factory method using its default values.
        /// Required. Value for <see cref="BQPivotingIn.ColumnsWithAlias"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPivotingIn CreatePivotingIn(SqlKeyword @in, SqlParenthesizedExpr columnsWithAlias)
        {
            return new BQPivotingIn(@in, columnsWithAlias);
        }
        /// <summary>Constructs instances of BQPivotUnpivotClause.</summary>
        /// <param name="pivotUnpivot">
        /// Required. Value for <see cref="BQPivotUnpivotClause.PivotUnpivot"/>.
        /// </param>
        /// <param name="for">
        /// Required. Value for <see cref="BQPivotUnpivotClause.For"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPivotUnpivotClause PivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, BQPivotingFor @for, SqlIncludeExcludeNulls exclusionClause = null, Sequence<SqlExpr, SqlComma> aggregateFunctionList = null, BQPivotingIn @in = null, SqlAsCorrelationName alias = null, Comments comments = default(Comments))
        {
            return CreatePivotUnpivotClause(pivotUnpivot, Option.New(exclusionClause), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), aggregateFunctionList ?? Sequence<SqlExpr, SqlComma>.Empty, @for, @in ?? this.PivotingIn(), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New(alias));
        }
        /// <summary>Constructs new instances of BQPivotUnpivotClause using subnode values.</summary>
        /// <param name="lpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPivotUnpivotClause.Lpar"/>.
        /// </param>
        /// <param name="in">
        /// This method creates its own instance of BQPivotingIn using its custom <see cref="BQEmit"/>
        /// factory method using its default values. Use <see cref="PivotingIn"/>
        /// for a version that hides this complexity.
        /// Required. Value for <see cref="BQPivotUnpivotClause.In"/>.
        /// </param>
        /// <param name="rpar">
        /// This method creates its own instance of SqlPunctuator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPivotUnpivotClause.Rpar"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPivotUnpivotClause CreatePivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> exclusionClause, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateFunctionList, BQPivotingFor @for, BQPivotingIn @in, SqlPunctuator rpar, Option<SqlAsCorrelationName> alias)
        {
            return new BQPivotUnpivotClause(pivotUnpivot, exclusionClause, lpar, aggregateFunctionList, @for, @in, rpar, alias);
        }
        /// <summary>Constructs instances of BQPivotUnpivotTableReference.</summary>
        /// <param name="tableReference">
        /// Required. Value for <see cref="BQPivotUnpivotTableReference.TableReference"/>.
        /// </param>
        /// <param name="pivotUnpivotClause">
        /// Required. Value for <see cref="BQPivotUnpivotTableReference.PivotUnpivotClause"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        public BQPivotUnpivotTableReference PivotUnpivotTableReference(SqlTableReference tableReference, BQPivotUnpivotClause pivotUnpivotClause)
        {
            return CreatePivotUnpivotTableReference(tableReference, pivotUnpivotClause);
        }
        /// <summary>Constructs new instances of BQPivotUnpivotTableReference using subnode values.</summary>
        /// <param name="tableReference">
        /// Required. Value for <see cref="BQPivotUnpivotTableReference.TableReference"/>.
        /// </param>
        /// <param name="pivotUnpivotClause">
        /// Required. Value for <see cref="BQPivotUnpivotTableReference.PivotUnpivotClause"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPivotUnpivotTableReference CreatePivotUnpivotTableReference(SqlTableReference tableReference, BQPivotUnpivotClause pivotUnpivotClause)
        {
            return new BQPivotUnpivotTableReference(tableReference, pivotUnpivotClause);
        }
        /// <summary>Constructs instances of BQLikeQuantified.</summary>
        /// <param name="left">
        /// Required. Value for <see cref="BQLikeQuantified.Left"/>.
        /// </param>
        /// <param name="alias">
        /// Required. Value for <see cref="BQLikeQuantified.Alias"/>.
        /// </param>
        /// <param name="right">
        /// Required. Value for <see cref="BQLikeQuantified.Right"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQLikeQuantified LikeQuantified(SqlExpr left, SqlQuantifierAlias alias, SqlExpr right, SqlNotKeywordBase not = null, SqlEscapeSpecifier escapeSpecifier = null, Comments comments = default(Comments))
        {
            return CreateLikeQuantified(left, Option.New(not), Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Like, comments), alias, right, Option.New(escapeSpecifier));
        }
        /// <summary>Constructs new instances of BQLikeQuantified using subnode values.</summary>
        /// <param name="left">
        /// Required. Value for <see cref="BQLikeQuantified.Left"/>.
        /// </param>
        /// <param name="not">
        /// Required. Value for <see cref="BQLikeQuantified.Not"/>.
        /// </param>
        /// <param name="like">
        /// This method creates its own instance of SqlOperator using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQLikeQuantified.Like"/>.
        /// </param>
        /// <param name="alias">
        /// Required. Value for <see cref="BQLikeQuantified.Alias"/>.
        /// </param>
        /// <param name="right">
        /// Required. Value for <see cref="BQLikeQuantified.Right"/>.
        /// </param>
        /// <param name="escapeSpecifier">
        /// Required. Value for <see cref="BQLikeQuantified.EscapeSpecifier"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQLikeQuantified CreateLikeQuantified(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator like, SqlQuantifierAlias alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier)
        {
            return new BQLikeQuantified(left, not, like, alias, right, escapeSpecifier);
        }
        /// <summary>Constructs instances of BQPredicate.</summary>
        /// <param name="predicative">
        /// Required. Value for <see cref="BQPredicate.Predicative"/>.
        /// </param>
        /// <param name="predicate">
        /// Required. Value for <see cref="BQPredicate.Predicate"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPredicate Predicate(SqlExpr predicative, BQPredicateKeyword predicate, bool? not = null, Comments comments = default(Comments))
        {
            return CreatePredicate(predicative, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments), (not ?? predicateNotDefaultValue)? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, predicate);
        }
        /// <summary>Constructs new instances of BQPredicate using subnode values.</summary>
        /// <param name="predicative">
        /// Required. Value for <see cref="BQPredicate.Predicative"/>.
        /// </param>
        /// <param name="is">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPredicate.Is"/>.
        /// </param>
        /// <param name="not">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQPredicate.Not"/>.
        /// </param>
        /// <param name="predicate">
        /// Required. Value for <see cref="BQPredicate.Predicate"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQPredicate CreatePredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlKeyword> not, BQPredicateKeyword predicate)
        {
            return new BQPredicate(predicative, @is, not, predicate);
        }
        /// <summary>Constructs instances of BQCreateProcedureStart.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQCreateProcedureStart CreateProcedureStart(Sequence<SqlStartOption> startOptions = null, SqlIfNotExists ifNotExists = null, Comments comments = default(Comments))
        {
            return CreateCreateProcedureStart(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), startOptions ?? Sequence<SqlStartOption>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments), Option.New(ifNotExists));
        }
        /// <summary>Constructs new instances of BQCreateProcedureStart using subnode values.</summary>
        /// <param name="create">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCreateProcedureStart.Create"/>.
        /// </param>
        /// <param name="startOptions">
        /// Required. Value for <see cref="BQCreateProcedureStart.StartOptions"/>.
        /// </param>
        /// <param name="procedure">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQCreateProcedureStart.Procedure"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQCreateProcedureStart CreateCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, Option<SqlIfNotExists> ifNotExists)
        {
            return new BQCreateProcedureStart(create, startOptions, procedure, ifNotExists);
        }
        /// <summary>Constructs instances of BQRoutineBody.</summary>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRoutineBody RoutineBody(SqlCompoundStat routineBody = null)
        {
            return CreateRoutineBody(routineBody ?? Miberia.AnsiSql.AST.SqlEmit.Instance.CompoundStat());
        }
        /// <summary>Constructs new instances of BQRoutineBody using subnode values.</summary>
        /// <param name="routineBody">
        /// Required. Value for <see cref="BQRoutineBody.RoutineBody"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQRoutineBody CreateRoutineBody(SqlCompoundStat routineBody)
        {
            return new BQRoutineBody(routineBody);
        }
        /// <summary>Constructs instances of BQAsStructValue.</summary>
        /// <param name="structValue">
        /// Required. Value for <see cref="BQAsStructValue.StructValue"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAsStructValue AsStructValue(BQStructValueKeyword structValue, Comments comments = default(Comments))
        {
            return CreateAsStructValue(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), structValue);
        }
        /// <summary>Constructs new instances of BQAsStructValue using subnode values.</summary>
        /// <param name="aas">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAsStructValue.Aas"/>.
        /// </param>
        /// <param name="structValue">
        /// Required. Value for <see cref="BQAsStructValue.StructValue"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAsStructValue CreateAsStructValue(SqlKeyword aas, BQStructValueKeyword structValue)
        {
            return new BQAsStructValue(aas, structValue);
        }
        /// <summary>Constructs instances of BQWithDifferentialPrivacyClause.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQWithDifferentialPrivacyClause WithDifferentialPrivacyClause(BQOptions optionsList = null, Comments comments = default(Comments))
        {
            return CreateWithDifferentialPrivacyClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Keyword(Miberia.BQ.Sql.Ast.Keyword.DifferentialPrivacy, comments), optionsList ?? this.Options());
        }
        /// <summary>Constructs new instances of BQWithDifferentialPrivacyClause using subnode values.</summary>
        /// <param name="with">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQWithDifferentialPrivacyClause.With"/>.
        /// </param>
        /// <param name="differentialPrivacy">
        /// This method creates its own instance of BQKeyword using its custom <see cref="BQEmit"/>
        /// factory method.
        /// Required. Value for <see cref="BQWithDifferentialPrivacyClause.DifferentialPrivacy"/>.
        /// </param>
        /// <param name="optionsList">
        /// This method creates its own instance of BQOptions using its custom <see cref="BQEmit"/>
        /// factory method using its default values. Use <see cref="Options"/>
        /// for a version that hides this complexity.
        /// Required. Value for <see cref="BQWithDifferentialPrivacyClause.OptionsList"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQWithDifferentialPrivacyClause CreateWithDifferentialPrivacyClause(SqlKeyword with, BQKeyword differentialPrivacy, BQOptions optionsList)
        {
            return new BQWithDifferentialPrivacyClause(with, differentialPrivacy, optionsList);
        }
        /// <summary>Constructs instances of BQAlterMaterializedViewStatement.</summary>
        /// <param name="viewName">
        /// Required. Value for <see cref="BQAlterMaterializedViewStatement.ViewName"/>.
        /// </param>
        /// <param name="alterViewOption">
        /// Required. Value for <see cref="BQAlterMaterializedViewStatement.AlterViewOption"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterMaterializedViewStatement AlterMaterializedViewStatement(SqlName viewName, ISqlAlterViewOption alterViewOption, SqlIfNotExists ifExists = null, Comments comments = default(Comments))
        {
            return CreateAlterMaterializedViewStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments), Option.New(ifExists), viewName, alterViewOption);
        }
        /// <summary>
        /// Constructs new instances of BQAlterMaterializedViewStatement using subnode values.
        /// </summary>
        /// <param name="alter">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterMaterializedViewStatement.Alter"/>.
        /// </param>
        /// <param name="materialized">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterMaterializedViewStatement.Materialized"/>.
        /// </param>
        /// <param name="view">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterMaterializedViewStatement.View"/>.
        /// </param>
        /// <param name="viewName">
        /// Required. Value for <see cref="BQAlterMaterializedViewStatement.ViewName"/>.
        /// </param>
        /// <param name="alterViewOption">
        /// Required. Value for <see cref="BQAlterMaterializedViewStatement.AlterViewOption"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterMaterializedViewStatement CreateAlterMaterializedViewStatement(SqlKeyword alter, SqlKeyword materialized, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName viewName, ISqlAlterViewOption alterViewOption)
        {
            return new BQAlterMaterializedViewStatement(alter, materialized, view, ifExists, viewName, alterViewOption);
        }
        /// <summary>Constructs instances of BQAlterViewSetOption.</summary>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAlterViewSetOption AlterViewSetOption(BQOptions options = null, Comments comments = default(Comments))
        {
            return CreateAlterViewSetOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), options ?? this.Options());
        }
        /// <summary>Constructs new instances of BQAlterViewSetOption using subnode values.</summary>
        /// <param name="set">
        /// This method creates its own instance of SqlKeyword using Miberia.AnsiSql's
        /// custom Emit factory method.
        /// Required. Value for <see cref="BQAlterViewSetOption.Set"/>.
        /// </param>
        /// <param name="options">
        /// This method creates its own instance of BQOptions using its custom <see cref="BQEmit"/>
        /// factory method using its default values. Use <see cref="Options"/>
        /// for a version that hides this complexity.
        /// Required. Value for <see cref="BQAlterViewSetOption.Options"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQAlterViewSetOption CreateAlterViewSetOption(SqlKeyword set, BQOptions options)
        {
            return new BQAlterViewSetOption(set, options);
        }
        /// <summary>Constructs instances of BQNameOption.</summary>
        /// <param name="name">
        /// Required. Value for <see cref="BQNameOption.Name"/>.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQNameOption NameOption(SqlName name, BQOptions viewOptions = null)
        {
            return CreateNameOption(name, viewOptions ?? this.Options());
        }
        /// <summary>Constructs new instances of BQNameOption using subnode values.</summary>
        /// <param name="name">
        /// Required. Value for <see cref="BQNameOption.Name"/>.
        /// </param>
        /// <param name="viewOptions">
        /// This method creates its own instance of BQOptions using its custom <see cref="BQEmit"/>
        /// factory method using its default values. Use <see cref="Options"/>
        /// for a version that hides this complexity.
        /// Required. Value for <see cref="BQNameOption.ViewOptions"/>.
        /// </param>
        [ExcludeFromCodeCoverage()]
        internal BQNameOption CreateNameOption(SqlName name, BQOptions viewOptions)
        {
            return new BQNameOption(name, viewOptions);
        }
        /// <summary>
        /// Builds an instance of <see cref="Comments" /> for use when constructing nodes
        /// factory methods.
        /// </summary>
        /// <returns>A new instance with the provided comments.</returns>
        [ExcludeFromCodeCoverage()]
        public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
        {
            return new Comments().Add(above, left, right, below);
        }
        /// <summary>
        /// Builds an instance of <see cref="Comments" /> for use when constructing nodes
        /// factory methods.
        /// </summary>
        /// <returns>A new instance with the provided comments.</returns>
        [ExcludeFromCodeCoverage()]
        public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
        {
            return new Comments().Add(atomText, above, left, right, below);
        }
        /// <summary>Constructs instances of BQAddOrDropKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQAddOrDropKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQAddOrDropKeyword AddOrDropKeyword(BQAddOrDrop kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQAddOrDropKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQBitStringLiteral.</summary>
        /// <param name="value">
        /// Required. Value for <see cref="BQBitStringLiteral.Value"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQBitStringLiteral BitStringLiteral(BQLiteralValue value, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQBitStringLiteral(value, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQBytesLiteral.</summary>
        /// <param name="value">
        /// Required. Value for <see cref="BQBytesLiteral.Value"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQBytesLiteral BytesLiteral(BQLiteralValue value, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQBytesLiteral(value, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQExceptReplaceKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQExceptReplaceKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQExceptReplaceKeyword ExceptReplaceKeyword(BQExceptReplace kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQExceptReplaceKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQKeyword Keyword(Keyword kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQMaxMinKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQMaxMinKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQMaxMinKeyword MaxMinKeyword(BQMaxMin kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQMaxMinKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQMultipleQuotesLiteral.</summary>
        /// <param name="value">
        /// Required. Value for <see cref="BQMultipleQuotesLiteral.Value"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQMultipleQuotesLiteral MultipleQuotesLiteral(BQLiteralValue value, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQMultipleQuotesLiteral(value, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQOperator.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQOperator.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQOperator Operator(Operator kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQOperator(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQPredicateKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQPredicateKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPredicateKeyword PredicateKeyword(BQPredicates kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQPredicateKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQPunctuator.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQPunctuator.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQPunctuator Punctuator(Punctuator kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQPunctuator(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQRawBytesLiteral.</summary>
        /// <param name="value">
        /// Required. Value for <see cref="BQRawBytesLiteral.Value"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRawBytesLiteral RawBytesLiteral(BQLiteralValue value, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQRawBytesLiteral(value, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQRawStringLiteral.</summary>
        /// <param name="value">
        /// Required. Value for <see cref="BQRawStringLiteral.Value"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQRawStringLiteral RawStringLiteral(BQLiteralValue value, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQRawStringLiteral(value, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQStructValueKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQStructValueKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQStructValueKeyword StructValueKeyword(BQStructValue kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQStructValueKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQTimeKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQTimeKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTimeKeyword TimeKeyword(BQTimeKeywords kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQTimeKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQTruncOptionKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQTruncOptionKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTruncOptionKeyword TruncOptionKeyword(BQTruncOptionKeywords kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQTruncOptionKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
        /// <summary>Constructs instances of BQTypeAliasKeyword.</summary>
        /// <param name="kind">
        /// Required. Value for <see cref="BQTypeAliasKeyword.Kind"/>.
        /// </param>
        /// <param name="comments">
        /// Forms part of the tree's leading comments.
        /// </param>
        /// <returns>
        /// The new node.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public BQTypeAliasKeyword TypeAliasKeyword(BQTypeAlias kind, Comments comments = default(Comments))
        {
            EmitMetadata additionalEmitInfo = default(EmitMetadata);
            return new BQTypeAliasKeyword(kind, ref CreateEmitMetadata(BQLanguageServices.Instance, comments, ref additionalEmitInfo));
        }
    }
}
