/*
 * Provides factory methods that build syntax-tree nodes for RS dialect clauses such as ALTER
 * DATASHARE, partition changes, distribution, sort key, encoding, masking and row-level-security
 * settings. Each public method takes the variable parts of a clause and creates the fixed keyword
 * tokens itself. It turns null arguments into Option values, empty sequences or default sub-nodes,
 * and then hands everything to a matching internal Create method that only calls the node
 * constructor. ANSI keywords come from SqlEmit.Instance and RS-only keywords come from this
 * class's Instance, so the namespace of the Keyword enum decides which emitter builds a token.
 * Optional keywords driven by bool? arguments fall back to per-clause default flags on the
 * emitter.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using Miberia.Pg.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{

    public partial class RSEmit : Emit
    {

        /// <summary>
        /// These are fallback values for the bool? keyword switches of the public factories. When a
        /// caller passes null, the matching field decides whether the optional keyword is emitted.
        /// Nothing in this file assigns them, so unless another part of this partial class does,
        /// each keeps the bool default of false and an omitted switch leaves its keyword out.
        /// </summary>
        bool alterDataShareFunctionClauseAllDefaultValue;
        bool alterDataShareFunctionClauseInDefaultValue;
        bool alterDataShareFunctionClauseSchemaDefaultValue;
        bool alterDataShareTableClauseAllDefaultValue;
        bool alterDataShareTableClauseInDefaultValue;
        bool alterDataShareTableClauseSchemaDefaultValue;
        bool setIncludenewClauseSetDefaultValue;
        bool setIncludenewClauseEqualsDefaultValue;
        bool alterDiststyleDistkeyDefaultValue;
        bool alterSortkeyCompound_DefaultValue;
        bool copyFormatFormatDefaultValue;
        bool copyFormatAasDefaultValue;
        bool copyOptionAasDefaultValue;
        bool catalogSchemaAttributeNoDefaultValue;
        bool fromDatashareAttributeWithDefaultValue;
        bool fromDatashareAttributePermissionsDefaultValue;
        bool fromDatashareAttributeAccountDefaultValue;
        bool managedByClauseSetDefaultValue;
        bool managedByClauseEqualsDefaultValue;
        bool setPublicAccessibleClauseSetDefaultValue;
        bool setPublicAccessibleClauseEqualsDefaultValue;
        bool asSelectTableContentAasDefaultValue;
        bool accountPrivilegeToDefaultValue;
        bool namespacePrivilegeToDefaultValue;
        bool unpivotObjectClauseUnpivotDefaultValue;
        bool withRoleOptionWithDefaultValue;
        bool mergeStatementIntoDefaultValue;
        bool objectTransformFunctionKeepDefaultValue;
        bool objectTransformFunctionSetDefaultValue;
        bool statSemicolonDefaultValue;
        bool partitionByIncludeDefaultValue;
        bool unloadFormatFormatDefaultValue;
        bool unloadFormatAasDefaultValue;
        bool unloadOptionAsLiteralValueAasDefaultValue;
        /// <summary>
        /// This shared emitter is used by callers and by the factories for RS keyword tokens and
        /// nested defaults. The switch fallbacks are read from this, not from Instance, so an
        /// emitter obtained some other way consults its own fields.
        /// </summary>
        public static readonly RSEmit Instance = new RSEmit();

        [ExcludeFromCodeCoverage]
		public RSAlterDataShare AlterDataShare(SqlName name, RSAddOrRemoveKeyword? addOrRemove = null, Sequence<IRSDataShareClause, SqlComma>? clauses = null, Comments comments = default)
        {
            // Builds ALTER DATASHARE name, an optional ADD/REMOVE keyword and the comma-separated
            // clauses. A null clauses argument is replaced with Sequence.Empty, so the node built
            // here holds an empty sequence rather than null. Both keyword tokens receive the same
            // comments value.
            return CreateAlterDataShare(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.DataShare, comments),
                name,
                Option.New(addOrRemove),
                clauses is null ? Sequence<IRSDataShareClause, SqlComma>.Empty : clauses);
        }
        
        /// <summary>
        /// This is an internal constructor hop like every Create method in this file. It applies no
        /// defaults or null handling, so callers must pass already-resolved tokens, Options and
        /// sequences.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShare CreateAlterDataShare(SqlKeyword alter, RSKeyword dataShare, SqlName name, Option<RSAddOrRemoveKeyword> addOrRemove, Sequence<IRSDataShareClause, SqlComma> clauses)
        {
            return new RSAlterDataShare(alter, dataShare, name, addOrRemove, clauses);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterDataShareFunctionClause AlterDataShareFunctionClause(RSFunctionOrFunctionsKeyword functionOrFunctions, bool? all = null, bool? @in = null, bool? schema = null, Sequence<RSNameAndParameters, SqlComma>? nameAndParameters = null, Comments comments = default)
        {
            // Each bool? switch resolves the same way: a supplied value wins, otherwise the field
            // default is used, and true yields a keyword token while false yields an empty Option.
            // For example, AlterDataShareFunctionClause(f, all: true) gives ALL, while IN and
            // SCHEMA follow their fields. ALL is placed before the FUNCTION/FUNCTIONS keyword even
            // though functionOrFunctions is the first parameter.
            return CreateAlterDataShareFunctionClause(
                (all == null ? alterDataShareFunctionClauseAllDefaultValue : all.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty,
                functionOrFunctions,
                (@in == null ? alterDataShareFunctionClauseInDefaultValue : @in.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments) : Option<SqlKeyword>.Empty,
                (schema == null ? alterDataShareFunctionClauseSchemaDefaultValue : schema.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments) : Option<SqlKeyword>.Empty,
                nameAndParameters is null ? Sequence<RSNameAndParameters, SqlComma>.Empty : nameAndParameters);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShareFunctionClause CreateAlterDataShareFunctionClause(Option<SqlKeyword> all, RSFunctionOrFunctionsKeyword functionOrFunctions, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Sequence<RSNameAndParameters, SqlComma> nameAndParameters)
        {
            return new RSAlterDataShareFunctionClause(all, functionOrFunctions, @in, schema, nameAndParameters);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterDataShareSchemaClause AlterDataShareSchemaClause(SqlNameList? names = null, Comments comments = default)
        {
            // SCHEMA is emitted on every call, and the name list is optional and wrapped with
            // Option.New instead of being replaced by an empty sequence.
            return CreateAlterDataShareSchemaClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments),
                Option.New(names));
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShareSchemaClause CreateAlterDataShareSchemaClause(SqlKeyword schema, Option<SqlNameList> names)
        {
            return new RSAlterDataShareSchemaClause(schema, names);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterDataShareTableClause AlterDataShareTableClause(RSTableOrTablesKeyword table, bool? all = null, bool? @in = null, bool? schema = null, SqlNameList? names = null, Comments comments = default)
        {
            // Works like the function clause, with TABLE/TABLES in place of FUNCTION/FUNCTIONS and
            // three independent switches. Here the names list stays an Option, while the function
            // clause uses an empty sequence.
            return CreateAlterDataShareTableClause(
                (all == null ? alterDataShareTableClauseAllDefaultValue : all.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty,
                table,
                (@in == null ? alterDataShareTableClauseInDefaultValue : @in.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments) : Option<SqlKeyword>.Empty,
                (schema == null ? alterDataShareTableClauseSchemaDefaultValue : schema.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments) : Option<SqlKeyword>.Empty,
                Option.New(names));
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterDataShareTableClause CreateAlterDataShareTableClause(Option<SqlKeyword> all, RSTableOrTablesKeyword table, Option<SqlKeyword> @in, Option<SqlKeyword> schema, Option<SqlNameList> names)
        {
            return new RSAlterDataShareTableClause(all, table, @in, schema, names);
        }

        [ExcludeFromCodeCoverage]
		public RSSetIncludenewClause SetIncludenewClause(SqlLiteralExpr isAccesible, SqlName schemaName, bool? @set = null, bool? equals = null, Comments comments = default)
        {
            // Produces [SET] INCLUDENEW [=] value FOR SCHEMA name, where SET and = are optional
            // switches and FOR and SCHEMA are fixed. The = is built through SqlEmit.Operator as an
            // operator token, not as a keyword.
            return CreateSetIncludenewClause(
                (@set == null ? setIncludenewClauseSetDefaultValue : @set.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments) : Option<SqlKeyword>.Empty,
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Includenew, comments),
                (equals == null ? setIncludenewClauseEqualsDefaultValue : equals.Value) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty,
                isAccesible,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments),
                schemaName);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSSetIncludenewClause CreateSetIncludenewClause(Option<SqlKeyword> @set, RSKeyword includenew, Option<SqlOperator> equals, SqlLiteralExpr isAccesible, SqlKeyword @for, SqlKeyword schema, SqlName schemaName)
        {
            return new RSSetIncludenewClause(@set, includenew, equals, isAccesible, @for, schema, schemaName);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterAddPartition AlterAddPartition(SqlIfNotExists? ifNotExists = null, Sequence<RSPartitionLocation, SqlComma>? partitionLocationList = null, Comments comments = default)
        {
            // ADD is fixed, IF NOT EXISTS is optional, and a null partition list becomes an empty
            // sequence. So AlterAddPartition() with no arguments yields an ADD node with no
            // partitions.
            return CreateAlterAddPartition(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
                Option.New(ifNotExists),
                partitionLocationList is null ? Sequence<RSPartitionLocation, SqlComma>.Empty : partitionLocationList);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterAddPartition CreateAlterAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifNotExists, Sequence<RSPartitionLocation, SqlComma> partitionLocationList)
        {
            return new RSAlterAddPartition(add, ifNotExists, partitionLocationList);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterColumnEncode AlterColumnEncode(RSEncodeColumnAttribute? encodeValue = null)
        {
            // With no argument, the encoding is a fresh node from Instance.EncodeColumnAttribute()
            // with that factory's own defaults. This method takes no comments and adds no keywords
            // of its own.
            return CreateAlterColumnEncode(encodeValue ?? Instance.EncodeColumnAttribute());
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterColumnEncode CreateAlterColumnEncode(RSEncodeColumnAttribute encodeValue)
        {
            return new RSAlterColumnEncode(encodeValue);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterDistKey AlterDistKey(SqlName columnName, Comments comments = default)
        {
            // Emits ALTER DISTKEY column, and both keyword tokens share the comments argument.
            return CreateAlterDistKey(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Distkey, comments),
                columnName);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterDistKey CreateAlterDistKey(SqlKeyword alter, RSKeyword distkey, SqlName columnName)
        {
            return new RSAlterDistKey(alter, distkey, columnName);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterDiststyle AlterDiststyle(RSDistStyleOption distStyleValue, bool? distkey = null, SqlName? columnName = null, Comments comments = default)
        {
            // The DISTKEY switch controls only the keyword, and columnName is separately optional.
            // Nothing here ties one to the other, so a caller wanting the keyword followed by a
            // column must supply both.
            return CreateAlterDiststyle(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
                distStyleValue,
                (distkey == null ? alterDiststyleDistkeyDefaultValue : distkey.Value) ? Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Distkey, comments) : Option<RSKeyword>.Empty,
                Option.New(columnName));
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterDiststyle CreateAlterDiststyle(SqlKeyword alter, RSDistStyleOption distStyleValue, Option<RSKeyword> distkey, Option<SqlName> columnName)
        {
            return new RSAlterDiststyle(alter, distStyleValue, distkey, columnName);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterDropPartition AlterDropPartition(SqlParenthesizedExpr? partitionValue = null, Comments comments = default)
        {
            // A null partition value is replaced by an empty parenthesized expression from
            // SqlEmit, so the node has a parenthesized child even when none is given. The caller's
            // comments are not passed to that default.
            return CreateAlterDropPartition(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
                partitionValue ?? SqlEmit.Instance.ParenthesizedExpr());
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterDropPartition CreateAlterDropPartition(SqlKeyword drop, SqlKeyword partition, SqlParenthesizedExpr partitionValue)
        {
            return new RSAlterDropPartition(drop, partition, partitionValue);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterEncodeAuto AlterEncodeAuto(Comments comments = default)
        {
            // Emits three fixed tokens, ALTER ENCODE AUTO, with ENCODE and AUTO taken from the RS
            // keyword set and ALTER from the ANSI set.
            return CreateAlterEncodeAuto(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Encode, comments),
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Auto, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterEncodeAuto CreateAlterEncodeAuto(SqlKeyword alter, RSKeyword encode, RSKeyword auto)
        {
            return new RSAlterEncodeAuto(alter, encode, auto);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterMaskingForDatashares AlterMaskingForDatashares(OnOffKeyword onOffKeyword, RSForDataShares? forDataShares = null, Comments comments = default)
        {
            // MASKING comes from the RS keyword set and ON/OFF is built by SqlEmit.OnOffKeyword
            // from the enum value. When forDataShares is null, a default FOR DATASHARES node is
            // built through Instance.ForDataShares() without the caller's comments.
            return CreateAlterMaskingForDatashares(
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Masking, comments),
                SqlEmit.Instance.OnOffKeyword(onOffKeyword, comments),
                forDataShares ?? Instance.ForDataShares());
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterMaskingForDatashares CreateAlterMaskingForDatashares(RSKeyword masking, SqlOnOffKeyword onOffKeyword, RSForDataShares forDataShares)
        {
            return new RSAlterMaskingForDatashares(masking, onOffKeyword, forDataShares);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterPartitionSetLocation AlterPartitionSetLocation(RSAlterSetLocation setLocation, SqlParenthesizedExpr? expr = null, Comments comments = default)
        {
            // The SET LOCATION node is the first parameter but the last child, giving PARTITION
            // (expr) SET LOCATION. A null expr becomes an empty parenthesized expression.
            return CreateAlterPartitionSetLocation(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
                expr ?? SqlEmit.Instance.ParenthesizedExpr(),
                setLocation);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterPartitionSetLocation CreateAlterPartitionSetLocation(SqlKeyword partition, SqlParenthesizedExpr expr, RSAlterSetLocation setLocation)
        {
            return new RSAlterPartitionSetLocation(partition, expr, setLocation);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterRowLevelSecurity AlterRowLevelSecurity(OnOffKeyword onOff, PgRowLevelSecurity? rowLevelSecurity = null, RSConjunctionType? conjunctionType = null, RSForDataShares? forDataShares = null, Comments comments = default)
        {
            // Reuses the Pg dialect's row-level-security node and builds
            // PgEmit.Instance.RowLevelSecurity() when none is given. Conjunction type and FOR
            // DATASHARES are optional Options here, unlike in AlterMaskingForDatashares, which
            // fills FOR DATASHARES with a default node.
            return CreateAlterRowLevelSecurity(
                rowLevelSecurity ?? Pg.Sql.Ast.PgEmit.Instance.RowLevelSecurity(),
                SqlEmit.Instance.OnOffKeyword(onOff, comments),
                Option.New(conjunctionType),
                Option.New(forDataShares));
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterRowLevelSecurity CreateAlterRowLevelSecurity(PgRowLevelSecurity rowLevelSecurity, SqlOnOffKeyword onOff, Option<RSConjunctionType> conjunctionType, Option<RSForDataShares> forDataShares)
        {
            return new RSAlterRowLevelSecurity(rowLevelSecurity, onOff, conjunctionType, forDataShares);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterSetFileFormat AlterSetFileFormat(IRSDataFileFormat formatName, Comments comments = default)
        {
            // SET, FILE and FORMAT are all ANSI keyword tokens sharing one comments value, and the
            // format itself is any IRSDataFileFormat passed through unchanged.
            return CreateAlterSetFileFormat(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.File, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments),
                formatName);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterSetFileFormat CreateAlterSetFileFormat(SqlKeyword @set, SqlKeyword @file, SqlKeyword format, IRSDataFileFormat formatName)
        {
            return new RSAlterSetFileFormat(@set, @file, format, formatName);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterSetLocation AlterSetLocation(SqlLiteralExpr literalValue, Comments comments = default)
        {
            // Emits SET LOCATION followed by the literal. AlterPartitionSetLocation takes this
            // node as its trailing part.
            return CreateAlterSetLocation(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Location, comments),
                literalValue);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterSetLocation CreateAlterSetLocation(SqlKeyword @set, SqlKeyword location, SqlLiteralExpr literalValue)
        {
            return new RSAlterSetLocation(@set, location, literalValue);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterSetTableProperties AlterSetTableProperties(SqlParenthesizedExpr? expr = null, Comments comments = default)
        {
            // TABLE is an ANSI keyword while PROPERTIES comes from the RS set. A null expr becomes
            // an empty parenthesized expression, as in the other partition factories.
            return CreateAlterSetTableProperties(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Properties, comments),
                expr ?? SqlEmit.Instance.ParenthesizedExpr());
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterSetTableProperties CreateAlterSetTableProperties(SqlKeyword @set, SqlKeyword table, RSKeyword properties, SqlParenthesizedExpr expr)
        {
            return new RSAlterSetTableProperties(@set, table, properties, expr);
        }

        [ExcludeFromCodeCoverage]
		public RSAlterSortkey AlterSortkey(Choice<RSAutoNoneKeyword, SqlColumnNameList> value, bool? compound_ = null, Comments comments = default)
        {
            // The optional COMPOUND keyword sits between ALTER and SORTKEY. The value is either an
            // AUTO/NONE keyword or a column list, carried as a Choice and passed through
            // unchanged. With compound_ left null the field default decides, so AlterSortkey(v)
            // yields ALTER SORTKEY v while that field is false.
            return CreateAlterSortkey(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
                (compound_ == null ? alterSortkeyCompound_DefaultValue : compound_.Value) ? Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Compound_, comments) : Option<RSKeyword>.Empty,
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Sortkey, comments),
                value);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSAlterSortkey CreateAlterSortkey(SqlKeyword alter, Option<RSKeyword> compound_, RSKeyword sortkey, Choice<RSAutoNoneKeyword, SqlColumnNameList> value)
        {
            return new RSAlterSortkey(alter, compound_, sortkey, value);
        }

        [ExcludeFromCodeCoverage]
		public RSConjunctionType ConjunctionType(SqlAndOrKeyword andOrKeyword, Comments comments = default)
        {
            // CONJUNCTION is an RS keyword and TYPE is an ANSI one, while the AND/OR keyword
            // arrives already built and is not given the comments.
            return CreateConjunctionType(
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Conjunction, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments),
                andOrKeyword);
        }
        
        [ExcludeFromCodeCoverage]
        internal RSConjunctionType CreateConjunctionType(RSKeyword conjunction, SqlKeyword type, SqlAndOrKeyword andOrKeyword)
        {
            return new RSConjunctionType(conjunction, type, andOrKeyword);
        }

        [ExcludeFromCodeCoverage]
		public RSForDataShares ForDataShares(Comments comments = default)
        {
            // Builds FOR DATASHARES with no variable parts. AlterMaskingForDatashares calls this
            // for its default sub-node.
            return CreateForDataShares(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.DataShares, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal RSForDataShares CreateForDataShares(SqlKeyword @for, RSKeyword dataShares)
        {
            return new RSForDataShares(@for, dataShares);
        }
    }
}
