/*
 * Builds Transact-SQL syntax tree nodes for partition functions and schemes, XML schema
 * collections, assemblies, full-text catalogs, schema transfers, several DROP statements and the
 * XML index kind. Each factory receives raw tokens and sub-nodes that are already built. It turns
 * every token into an atom tagged with a fixed keyword, punctuator or operator, and passes the
 * parts in source order to the node's constructor. Item lists are joined with their separating
 * comma tokens through ToCommaSeq. Some factories build the clauses that others take as arguments,
 * such as the ALTER ASSEMBLY pieces and the full-text catalog options. The Keyword alias refers to
 * the ANSI keyword set, so keywords that exist only in T-SQL are written with the fully qualified
 * Transact keyword type.
 */
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Tsql = Miberia.Transact.Sql.Ast;


namespace Miberia.Transact.Parser
{
    public partial class TSqlParser
        : SqlParser
    {

        #region Extensions

        /// <summary>
        /// Builds the parenthesised BUCKET_COUNT clause. The equals sign and the count are not
        /// tokens here but arrive already wrapped in the TSqlEqualDefault node, so only the
        /// parentheses and the keyword become atoms.
        /// </summary>
        protected virtual TSqlBucketClause CreateBucketClause(Token lpar, Token bucketTk, TSqlEqualDefault equalExpr, Token rpar)
        {
            return new TSqlBucketClause
            (
                ToAtom(lpar, Punctuator.Lpar)
                , ToAtom(bucketTk, Miberia.Transact.Sql.Ast.Keyword.Bucket_Count)
                , equalExpr
                , ToAtom(rpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// The range option statement is built elsewhere and passed through unchanged. This method
        /// only supplies the ALTER PARTITION FUNCTION keywords around the name and argument list.
        /// </summary>
        protected virtual TSqlAlterPartitionFunction CreateAlterPartitionFunction(Token alter, Token partition, Token function, SqlName name, SqlArgumentList argumentList, TSqlRangeOptionStatement rangeOptionStatement)
        {
            return new TSqlAlterPartitionFunction
            (
                ToAtom(alter, Keyword.Alter)
                , ToAtom(partition, Keyword.Partition)
                , ToAtom(function, Keyword.Function)
                , name
                , argumentList
                , rangeOptionStatement
            );
        }

        /// <summary>
        /// Covers the ALTER PARTITION SCHEME ... NEXT USED form. Its only payload is the scheme
        /// name and the filegroup name that follow the keyword atoms.
        /// </summary>
        protected virtual TSqlAlterPartitionScheme CreateAlterPartitionScheme(Token alter, Token partition, Token scheme, SqlName schemeName, Token next, Token used, SqlName fileGroupName)
        {
            return new TSqlAlterPartitionScheme
            (
                ToAtom(alter, Keyword.Alter)
                , ToAtom(partition, Keyword.Partition)
                , ToAtom(scheme, Miberia.Transact.Sql.Ast.Keyword.Scheme)
                , schemeName
                , ToAtom(next, Keyword.Next)
                , ToAtom(used, Miberia.Transact.Sql.Ast.Keyword.Used)
                , fileGroupName
            );
        }

        /// <summary>
        /// The statement contains two separate parenthesised groups. lpar/rpar enclose the single
        /// parameter type, and lpar2/rpar2 enclose the boundary values and their commas. Passing
        /// these in the wrong pairs would attach the parentheses to the wrong group in the tree.
        /// </summary>
        protected virtual TSqlCreatePartitionFunction CreateCreatePartitionFunction(Token create, Token partition, Token function
            , SqlName name
            , Token lpar, SqlDataType parameterType, Token rpar
            , Token asTk, Token range, Token leftRight
            , Token forTk, Token values
            , Token lpar2, IList<SqlExpr> boundaryValues, IList<Token> commas, Token rpar2
        )
        {
            return new TSqlCreatePartitionFunction
            (
                ToAtom(create, Keyword.Create)
                , ToAtom(partition, Keyword.Partition)
                , ToAtom(function, Keyword.Function)
                , name
                , ToAtom(lpar, Punctuator.Lpar), parameterType, ToAtom(rpar, Punctuator.Rpar)
                , ToAtom(asTk, Keyword.Aas), ToAtom(range, Keyword.Range), ToOuterJoinTypeKeyword(leftRight)
                , ToAtom(forTk, Keyword.For), ToAtom(values, Keyword.Values)
                , ToAtom(lpar2, Punctuator.Lpar), ToCommaSeq(boundaryValues, commas), ToAtom(rpar2, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// The PARTITION keyword appears twice: once after CREATE and again before the function
        /// name. The two tokens are kept apart so that each atom keeps its own source token. The
        /// filegroup names are paired with their commas inside the final parentheses.
        /// </summary>
        protected virtual TSqlCreatePartitionScheme CreateCreatePartitionScheme(Token create, Token partition, Token scheme
            , SqlName name
            , Token asTk, Token partition2, SqlName functionName, Token all, Token to
            , Token lpar, IList<SqlName> fileGroups, IList<Token> commas, Token rpar
        )
        {
            return new TSqlCreatePartitionScheme
            (
                ToAtom(create, Keyword.Create), ToAtom(partition, Keyword.Partition), ToAtom(scheme, Miberia.Transact.Sql.Ast.Keyword.Scheme)
                , name
                , ToAtom(asTk, Keyword.Aas), ToAtom(partition2, Keyword.Partition), functionName, ToAtom(all, Keyword.All), ToAtom(to, Keyword.To)
                , ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(fileGroups, commas), ToAtom(rpar, Punctuator.Rpar)
            );
        }

        /// <summary>
        /// The schema content is a whole expression after AS and is stored as given. Only the four
        /// leading keywords and AS become atoms.
        /// </summary>
        protected virtual TSqlCreateXmlSchemaCollection CreateCreateXmlSchemaCollection(Token create, Token xml, Token schema, Token collection, SqlName name, Token asTk, SqlExpr content)
        {
            return new TSqlCreateXmlSchemaCollection
            (
                ToAtom(create, Keyword.Create)
                , ToAtom(xml, Keyword.Xml)
                , ToAtom(schema, Keyword.Schema)
                , ToAtom(collection, Miberia.Transact.Sql.Ast.Keyword.Collection)
                , name
                , ToAtom(asTk, Keyword.Aas)
                , content
            );
        }

        /// <summary>
        /// The AUTHORIZATION clause is optional. A name node is built from the keyword and owner
        /// name only when the authorization token is present; otherwise the constructor receives
        /// null for that slot. The permission set node comes from CreateAssemblyPermissionSet or is
        /// passed in as the caller supplies it.
        /// </summary>
        protected virtual TSqlCreateAssembly CreateCreateAssembly(Token create, Token assembly, SqlName name, Token authorization, SqlName ownerName, Token from, IList<SqlExpr> sources, IList<Token> commas, TSqlAssemblyPermissionSet permissionSet)
        {
            TSqlAuthorizationName authorizationName = null;
            if (authorization != null)
            {
                authorizationName = CreateAuthorizationName(authorization, ownerName);
            }

            return new TSqlCreateAssembly
            (
                ToAtom(create, Keyword.Create), ToAtom(assembly, Miberia.Transact.Sql.Ast.Keyword.Assembly), name, authorizationName, ToAtom(from, Keyword.From), ToCommaSeq(sources, commas), permissionSet
            );
        }

        /// <summary>
        /// This form starts with a WITH atom and is used by CREATE ASSEMBLY. The level is a name
        /// rather than a keyword atom, so it stays as the parsed SqlName.
        /// </summary>
        protected virtual TSqlAssemblyPermissionSet CreateAssemblyPermissionSet
        (
            Token with, Token permissionSet, Token equal, SqlName level
        )
        {
            return new TSqlAssemblyPermissionSet
            (
                ToAtom(with, Keyword.With), ToAtom(permissionSet, Miberia.Transact.Sql.Ast.Keyword.Permission_Set), ToAtom(equal, Operator.Equal), level
            );
        }

        /// <summary>
        /// The FROM, WITH, DROP FILE and ADD FILE clauses arrive fully built from the factories
        /// below. This method only adds the ALTER ASSEMBLY keywords and the assembly name.
        /// </summary>
        protected virtual TSqlAlterAssembly CreateAlterAssembly
        (
            Token alter, Token assembly, SqlName name, TSqlAlterAssemblyFrom from, TSqlAlterAssemblyWith with
            , TSqlAlterAssemblyDropFile dropFile, TSqlAlterAssemblyAddFile addFile
        )
        {
            return new TSqlAlterAssembly
            (
                ToAtom(alter, Keyword.Alter), ToAtom(assembly, Miberia.Transact.Sql.Ast.Keyword.Assembly), name, from, with
                , dropFile, addFile
            );
        }

        protected virtual TSqlAlterAssemblyFrom CreateAlterAssemblyFrom(Token from, SqlExpr source)
        {
            return new TSqlAlterAssemblyFrom(ToAtom(from, Keyword.From), source);
        }

        /// <summary>
        /// Keeps one WITH atom for the whole option list. The options are any ITSqlAssemblyOption
        /// nodes, such as those made by the three option factories that follow, and are joined with
        /// their commas.
        /// </summary>
        protected virtual TSqlAlterAssemblyWith CreateAlterAssemblyWith(Token with, IList<ITSqlAssemblyOption> options, IList<Token> commas)
        {
            return new TSqlAlterAssemblyWith(ToAtom(with, Keyword.With), ToCommaSeq(options, commas));
        }

        /// <summary>
        /// Unlike CreateAssemblyPermissionSet, this carries no WITH atom, because in ALTER ASSEMBLY
        /// the WITH keyword is held once by CreateAlterAssemblyWith.
        /// </summary>
        protected virtual TSqlAssemblyPermissionSetOption CreateAssemblyPermissionSetOption(Token permissionSet, Token equal, SqlName level)
        {
            return new TSqlAssemblyPermissionSetOption(ToAtom(permissionSet, Miberia.Transact.Sql.Ast.Keyword.Permission_Set), ToAtom(equal, Operator.Equal), level);
        }

        protected virtual TSqlAssemblyVisibilityOption CreateAssemblyVisibilityOption(Token visibility, Token equal, Token onOff)
        {
            // The ON or OFF token is turned into its keyword node here through CreateOnOffKeyword.
            // This differs from the accent-sensitivity option below, which receives an on/off node
            // already built.
            return new TSqlAssemblyVisibilityOption(ToAtom(visibility, Miberia.Transact.Sql.Ast.Keyword.Visibility), ToAtom(equal, Operator.Equal), CreateOnOffKeyword(onOff));
        }

        protected virtual TSqlAssemblyUncheckedDataOption CreateAssemblyUncheckedDataOption(Token uncheckedToken, Token data)
        {
            return new TSqlAssemblyUncheckedDataOption(ToAtom(uncheckedToken, Miberia.Transact.Sql.Ast.Keyword.Unchecked), ToAtom(data, Keyword.Data));
        }

        /// <summary>
        /// When the statement uses the ALL form, the file-name list and comma list can be null.
        /// Each one is replaced by an empty list before ToCommaSeq, so ToCommaSeq is never called
        /// with a null list. For example, DROP FILE ALL reaches ToCommaSeq with zero names and zero
        /// commas.
        /// </summary>
        protected virtual TSqlAlterAssemblyDropFile CreateAlterAssemblyDropFile(Token drop, Token file, Token all, IList<SqlExpr> fileNames, IList<Token> commas)
        {
            return new TSqlAlterAssemblyDropFile
            (
                ToAtom(drop, Keyword.Drop), ToAtom(file, Keyword.File), ToAtom(all, Keyword.All), ToCommaSeq(fileNames ?? new List<SqlExpr>(), commas ?? new List<Token>())
            );
        }

        protected virtual TSqlAlterAssemblyAddFile CreateAlterAssemblyAddFile(Token add, Token file, Token from, IList<TSqlAssemblyFile> files, IList<Token> commas)
        {
            return new TSqlAlterAssemblyAddFile
            (
                ToAtom(add, Keyword.Add), ToAtom(file, Keyword.File), ToAtom(from, Keyword.From), ToCommaSeq(files, commas)
            );
        }

        /// <summary>
        /// Describes one file in an ADD FILE list: a source expression, optionally followed by AS
        /// and a file name.
        /// </summary>
        protected virtual TSqlAssemblyFile CreateAssemblyFile(SqlExpr source, Token asToken, SqlExpr fileName)
        {
            return new TSqlAssemblyFile(source, ToAtom(asToken, Keyword.Aas), fileName);
        }

        /// <summary>
        /// Every optional catalog clause (filegroup, path, accent sensitivity, AS DEFAULT,
        /// authorization) arrives as a node built by its own factory. Each is forwarded in source
        /// order after the CREATE FULLTEXT CATALOG atoms.
        /// </summary>
        protected virtual TSqlCreateFulltextCatalog CreateCreateFulltextCatalog
        (
            Token create, Token fulltext, Token catalog, SqlName name, TSqlFulltextCatalogFilegroup filegroup, TSqlFulltextCatalogPath path, TSqlFulltextCatalogAccentSensitivity accentSensitivity
            , TSqlFulltextCatalogAsDefault asDefault, TSqlAuthorizationName authorization
        )
        {
            return new TSqlCreateFulltextCatalog
            (
                ToAtom(create, Keyword.Create), ToAtom(fulltext, Miberia.Transact.Sql.Ast.Keyword.Fulltext), ToAtom(catalog, Keyword.Catalog), name, filegroup, path, accentSensitivity
                , asDefault, authorization
            );
        }

        protected virtual TSqlFulltextCatalogFilegroup CreateFulltextCatalogFilegroup(Token on, Token filegroup, SqlName filegroupName)
        {
            return new TSqlFulltextCatalogFilegroup(ToAtom(on, Keyword.On), ToAtom(filegroup, Miberia.Transact.Sql.Ast.Keyword.Filegroup), filegroupName);
        }

        protected virtual TSqlFulltextCatalogPath CreateFulltextCatalogPath(Token inTk, Token path, SqlExpr rootPath)
        {
            return new TSqlFulltextCatalogPath(ToAtom(inTk, Keyword.In), ToAtom(path, Keyword.Path), rootPath);
        }

        protected virtual TSqlFulltextCatalogAsDefault CreateFulltextCatalogAsDefault(Token asTk, Token defaultTk)
        {
            return new TSqlFulltextCatalogAsDefault(ToAtom(asTk, Keyword.Aas), ToAtom(defaultTk, Keyword.Default));
        }

        protected virtual TSqlFulltextCatalogAccentSensitivity CreateFulltextCatalogAccentSensitivity(Token with, Token accentSensitivity, Token equal, SqlOnOffKeyword onOff)
        {
            return new TSqlFulltextCatalogAccentSensitivity(ToAtom(with, Keyword.With), ToAtom(accentSensitivity, Miberia.Transact.Sql.Ast.Keyword.Accent_Sensitivity), ToAtom(equal, Operator.Equal), onOff);
        }

        /// <summary>
        /// The entity type node, made by CreateTransferEntityType, sits between TRANSFER and the
        /// securable name.
        /// </summary>
        protected virtual TSqlAlterSchemaTransfer CreateAlterSchemaTransfer(Token alter, Token schema, SqlName schemaName, Token transfer, TSqlTransferEntityType entityType, SqlName securableName)
        {
            return new TSqlAlterSchemaTransfer
            (
                ToAtom(alter, Keyword.Alter), ToAtom(schema, Keyword.Schema), schemaName, ToAtom(transfer, Miberia.Transact.Sql.Ast.Keyword.Transfer), entityType, securableName
            );
        }

        /// <summary>
        /// The single entity token is passed through TokenOfKind twice, once with the OBJECT token
        /// kind and once with the TYPE kind. Each result becomes the atom for its matching keyword
        /// slot. The XML SCHEMA COLLECTION tokens and the scope-resolution operator are wrapped
        /// separately.
        /// </summary>
        protected virtual TSqlTransferEntityType CreateTransferEntityType(Token entity, Token xml, Token schema, Token collection, Token scopeResolution)
        {
            return new TSqlTransferEntityType(ToAtom(TokenOfKind(entity, Tokens._OBJECT), Keyword.Object), ToAtom(TokenOfKind(entity, Tokens._TYPE), Keyword.Type), ToAtom(xml, Keyword.Xml), ToAtom(schema, Keyword.Schema), ToAtom(collection, Miberia.Transact.Sql.Ast.Keyword.Collection), ToAtom(scopeResolution, Tsql.Operator.ScopeResolution));
        }

        /// <summary>
        /// IF EXISTS is carried by an SqlIfNotExists node that is passed in as is. Several database
        /// names can be dropped at once, joined with their commas.
        /// </summary>
        protected virtual TSqlDropDatabase CreateDropDatabase(Token drop, Token database, SqlIfNotExists ifExists, IList<SqlName> databaseNames, IList<Token> commas)
        {
            return new TSqlDropDatabase(ToAtom(drop, Keyword.Drop), ToAtom(database, Keyword.Database), ifExists, ToCommaSeq(databaseNames, commas));
        }

        /// <summary>
        /// Accepts a single type name, unlike the database form above, which takes a list.
        /// </summary>
        protected virtual TSqlDropType CreateDropType(Token drop, Token type, SqlIfNotExists ifExists, SqlName typeName)
        {
            return new TSqlDropType(ToAtom(drop, Keyword.Drop), ToAtom(type, Keyword.Type), ifExists, typeName);
        }

        protected virtual TSqlDropRoute CreateDropRoute(Token drop, Token route, SqlName routeName)
        {
            return new TSqlDropRoute(ToAtom(drop, Keyword.Drop), ToAtom(route, Miberia.Transact.Sql.Ast.Keyword.Route), routeName);
        }

        protected virtual TSqlCreateIndexKind CreateXmlIndexKind(Token primary, Token xml)
        {
            // The third keyword slot receives the default value of Option<TSqlKeyword>, so only
            // the PRIMARY and XML atoms come from tokens.
            return new TSqlCreateIndexKind(ToAtom(primary, Keyword.Primary), ToAtom(xml, Keyword.Xml), default(Option<TSqlKeyword>));
        }

        #endregion
    }
}
