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
        /// Builds "(BUCKET = n)". The equals part is already built by the caller and is passed
        /// through as it is.
        /// </summary>
        protected virtual TSqlBucketClause CreateBucketClause(Token lpar, Token bucketTk, TSqlEqualDefault equalExpr, Token rpar)
        {
            return new TSqlBucketClause
            (
                ToAtom(lpar, Punctuator.ParenthesisOpen)
                , ToAtom(bucketTk, Tsql.Keyword.BUCKET)
                , equalExpr
                , ToAtom(rpar, Punctuator.ParenthesisClose)
            );
        }

        protected virtual TSqlAlterPartitionFunction CreateAlterPartitionFunction(Token alter, Token partition, Token function, SqlName name, SqlArgumentList argumentList, TSqlRangeOptionStatement rangeOptionStatement)
        {
            return new TSqlAlterPartitionFunction
            (
                ToAtom(alter, Keyword.ALTER)
                , ToAtom(partition, Keyword.PARTITION)
                , ToAtom(function, Keyword.FUNCTION)
                , name
                , argumentList
                , rangeOptionStatement
            );
        }

        /// <summary>
        /// Builds ALTER PARTITION SCHEME name NEXT USED [filegroup]. The filegroup name is left
        /// null when it is omitted.
        /// </summary>
        protected virtual TSqlAlterPartitionScheme CreateAlterPartitionScheme(Token alter, Token partition, Token scheme, SqlName schemeName, Token next, Token used, SqlName fileGroupName)
        {
            return new TSqlAlterPartitionScheme
            (
                ToAtom(alter, Keyword.ALTER)
                , ToAtom(partition, Keyword.PARTITION)
                , ToAtom(scheme, Tsql.Keyword.SCHEME)
                , schemeName
                , ToAtom(next, Keyword.NEXT)
                , ToAtom(used, Tsql.Keyword.USED)
                , fileGroupName
            );
        }

        /// <summary>
        /// Builds CREATE PARTITION FUNCTION name (type) AS RANGE LEFT|RIGHT FOR VALUES (v1, v2,
        /// ...). Each keyword and bracket token is kept so the script can be written back exactly
        /// as it was read.
        /// </summary>
        protected virtual TSqlCreatePartitionFunction CreateCreatePartitionFunction(Token create, Token partition, Token function
            , SqlName name
            , Token lpar, SqlDataType parameterType, Token rpar
            , Token asTk, Token range, Token leftRight
            , Token forTk, Token values
            , Token lpar2, IList<SqlExpr> boundaryValues, IList<Token> commas, Token rpar2
        )
        {
            // The LEFT or RIGHT token goes through the outer-join keyword helper, because RANGE
            // LEFT and RANGE RIGHT use the same words as outer joins. The boundary values and
            // their commas are paired by ToCommaSeq, so commas should hold one item fewer than
            // boundaryValues.
            return new TSqlCreatePartitionFunction
            (
                ToAtom(create, Keyword.CREATE)
                , ToAtom(partition, Keyword.PARTITION)
                , ToAtom(function, Keyword.FUNCTION)
                , name
                , ToAtom(lpar, Punctuator.ParenthesisOpen), parameterType, ToAtom(rpar, Punctuator.ParenthesisClose)
                , ToAtom(asTk, Keyword.AS), ToAtom(range, Keyword.RANGE), ToOuterJoinTypeKeyword(leftRight)
                , ToAtom(forTk, Keyword.FOR), ToAtom(values, Keyword.VALUES)
                , ToAtom(lpar2, Punctuator.ParenthesisOpen), ToCommaSeq(boundaryValues, commas), ToAtom(rpar2, Punctuator.ParenthesisClose)
            );
        }

        protected virtual TSqlCreatePartitionScheme CreateCreatePartitionScheme(Token create, Token partition, Token scheme
            , SqlName name
            , Token asTk, Token partition2, SqlName functionName, Token all, Token to
            , Token lpar, IList<SqlName> fileGroups, IList<Token> commas, Token rpar
        )
        {
            // The second PARTITION token belongs to "AS PARTITION function", not to the statement
            // head. ALL is passed through whether or not it was written, so the single-filegroup
            // form and the list form build the same node shape.
            return new TSqlCreatePartitionScheme
            (
                ToAtom(create, Keyword.CREATE), ToAtom(partition, Keyword.PARTITION), ToAtom(scheme, Tsql.Keyword.SCHEME)
                , name
                , ToAtom(asTk, Keyword.AS), ToAtom(partition2, Keyword.PARTITION), functionName, ToAtom(all, Keyword.ALL), ToAtom(to, Keyword.TO)
                , ToAtom(lpar, Punctuator.ParenthesisOpen), ToCommaSeq(fileGroups, commas), ToAtom(rpar, Punctuator.ParenthesisClose)
            );
        }

        /// <summary>
        /// The schema content is any expression, such as a literal or a variable, and it is not
        /// checked here.
        /// </summary>
        protected virtual TSqlCreateXmlSchemaCollection CreateCreateXmlSchemaCollection(Token create, Token xml, Token schema, Token collection, SqlName name, Token asTk, SqlExpr content)
        {
            return new TSqlCreateXmlSchemaCollection
            (
                ToAtom(create, Keyword.CREATE)
                , ToAtom(xml, Keyword.XML)
                , ToAtom(schema, Keyword.SCHEMA)
                , ToAtom(collection, Tsql.Keyword.COLLECTION)
                , name
                , ToAtom(asTk, Keyword.AS)
                , content
            );
        }

        /// <summary>
        /// The owner name is kept only when AUTHORIZATION was present. Without that token the node
        /// gets no authorization part and ownerName is never read.
        /// </summary>
        protected virtual TSqlCreateAssembly CreateCreateAssembly(Token create, Token assembly, SqlName name, Token authorization, SqlName ownerName, Token from, IList<SqlExpr> sources, IList<Token> commas, TSqlAssemblyPermissionSet permissionSet)
        {
            TSqlAuthorizationName authorizationName = null;
            // A null authorization token means the clause was absent, so authorizationName stays
            // null.
            if (authorization != null)
            {
                authorizationName = CreateAuthorizationName(authorization, ownerName);
            }

            return new TSqlCreateAssembly
            (
                ToAtom(create, Keyword.CREATE), ToAtom(assembly, Tsql.Keyword.ASSEMBLY), name, authorizationName, ToAtom(from, Keyword.FROM), ToCommaSeq(sources, commas), permissionSet
            );
        }

        protected virtual TSqlAssemblyPermissionSet CreateAssemblyPermissionSet
        (
            Token with, Token permissionSet, Token equal, SqlName level
        )
        {
            return new TSqlAssemblyPermissionSet
            (
                ToAtom(with, Keyword.WITH), ToAtom(permissionSet, Tsql.Keyword.PERMISSION_SET), ToAtom(equal, Operator.Equal), level
            );
        }

        /// <summary>
        /// Every ALTER ASSEMBLY clause is optional; the ones that were not written arrive as null
        /// and are stored as they are.
        /// </summary>
        protected virtual TSqlAlterAssembly CreateAlterAssembly
        (
            Token alter, Token assembly, SqlName name, TSqlAlterAssemblyFrom from, TSqlAlterAssemblyWith with
            , TSqlAlterAssemblyDropFile dropFile, TSqlAlterAssemblyAddFile addFile
        )
        {
            return new TSqlAlterAssembly
            (
                ToAtom(alter, Keyword.ALTER), ToAtom(assembly, Tsql.Keyword.ASSEMBLY), name, from, with
                , dropFile, addFile
            );
        }

        protected virtual TSqlAlterAssemblyFrom CreateAlterAssemblyFrom(Token from, SqlExpr source)
        {
            return new TSqlAlterAssemblyFrom(ToAtom(from, Keyword.FROM), source);
        }

        /// <summary>
        /// ALTER ASSEMBLY WITH takes a list of options separated by commas, which may be permission
        /// set, visibility or unchecked data.
        /// </summary>
        protected virtual TSqlAlterAssemblyWith CreateAlterAssemblyWith(Token with, IList<ITSqlAssemblyOption> options, IList<Token> commas)
        {
            return new TSqlAlterAssemblyWith(ToAtom(with, Keyword.WITH), ToCommaSeq(options, commas));
        }

        protected virtual TSqlAssemblyPermissionSetOption CreateAssemblyPermissionSetOption(Token permissionSet, Token equal, SqlName level)
        {
            return new TSqlAssemblyPermissionSetOption(ToAtom(permissionSet, Tsql.Keyword.PERMISSION_SET), ToAtom(equal, Operator.Equal), level);
        }

        protected virtual TSqlAssemblyVisibilityOption CreateAssemblyVisibilityOption(Token visibility, Token equal, Token onOff)
        {
            // ON or OFF is turned into its own keyword node instead of a generic atom.
            return new TSqlAssemblyVisibilityOption(ToAtom(visibility, Tsql.Keyword.VISIBILITY), ToAtom(equal, Operator.Equal), CreateOnOffKeyword(onOff));
        }

        protected virtual TSqlAssemblyUncheckedDataOption CreateAssemblyUncheckedDataOption(Token uncheckedToken, Token data)
        {
            return new TSqlAssemblyUncheckedDataOption(ToAtom(uncheckedToken, Tsql.Keyword.UNCHECKED), ToAtom(data, Keyword.DATA));
        }

        protected virtual TSqlAlterAssemblyDropFile CreateAlterAssemblyDropFile(Token drop, Token file, Token all, IList<SqlExpr> fileNames, IList<Token> commas)
        {
            // DROP FILE ALL carries no file names, so a null list or null commas become empty
            // lists. The comma sequence is then always built from real lists, even when only the
            // ALL form was parsed.
            return new TSqlAlterAssemblyDropFile
            (
                ToAtom(drop, Keyword.DROP), ToAtom(file, Keyword.FILE), ToAtom(all, Keyword.ALL), ToCommaSeq(fileNames ?? new List<SqlExpr>(), commas ?? new List<Token>())
            );
        }

        protected virtual TSqlAlterAssemblyAddFile CreateAlterAssemblyAddFile(Token add, Token file, Token from, IList<TSqlAssemblyFile> files, IList<Token> commas)
        {
            return new TSqlAlterAssemblyAddFile
            (
                ToAtom(add, Keyword.ADD), ToAtom(file, Keyword.FILE), ToAtom(from, Keyword.FROM), ToCommaSeq(files, commas)
            );
        }

        protected virtual TSqlAssemblyFile CreateAssemblyFile(SqlExpr source, Token asToken, SqlExpr fileName)
        {
            return new TSqlAssemblyFile(source, ToAtom(asToken, Keyword.AS), fileName);
        }

        /// <summary>
        /// Each optional CREATE FULLTEXT CATALOG clause comes in as a prebuilt node. A clause that
        /// was not written arrives as null.
        /// </summary>
        protected virtual TSqlCreateFulltextCatalog CreateCreateFulltextCatalog
        (
            Token create, Token fulltext, Token catalog, SqlName name, TSqlFulltextCatalogFilegroup filegroup, TSqlFulltextCatalogPath path, TSqlFulltextCatalogAccentSensitivity accentSensitivity
            , TSqlFulltextCatalogAsDefault asDefault, TSqlAuthorizationName authorization
        )
        {
            return new TSqlCreateFulltextCatalog
            (
                ToAtom(create, Keyword.CREATE), ToAtom(fulltext, Tsql.Keyword.FULLTEXT), ToAtom(catalog, Keyword.CATALOG), name, filegroup, path, accentSensitivity
                , asDefault, authorization
            );
        }

        protected virtual TSqlFulltextCatalogFilegroup CreateFulltextCatalogFilegroup(Token on, Token filegroup, SqlName filegroupName)
        {
            return new TSqlFulltextCatalogFilegroup(ToAtom(on, Keyword.ON), ToAtom(filegroup, Tsql.Keyword.FILEGROUP), filegroupName);
        }

        protected virtual TSqlFulltextCatalogPath CreateFulltextCatalogPath(Token inTk, Token path, SqlExpr rootPath)
        {
            return new TSqlFulltextCatalogPath(ToAtom(inTk, Keyword.IN), ToAtom(path, Keyword.PATH), rootPath);
        }

        protected virtual TSqlFulltextCatalogAsDefault CreateFulltextCatalogAsDefault(Token asTk, Token defaultTk)
        {
            return new TSqlFulltextCatalogAsDefault(ToAtom(asTk, Keyword.AS), ToAtom(defaultTk, Keyword.DEFAULT));
        }

        /// <summary>
        /// Unlike the assembly visibility option, this receives an ON/OFF node that the caller has
        /// already built.
        /// </summary>
        protected virtual TSqlFulltextCatalogAccentSensitivity CreateFulltextCatalogAccentSensitivity(Token with, Token accentSensitivity, Token equal, SqlOnOffKeyword onOff)
        {
            return new TSqlFulltextCatalogAccentSensitivity(ToAtom(with, Keyword.WITH), ToAtom(accentSensitivity, Tsql.Keyword.ACCENT_SENSITIVITY), ToAtom(equal, Operator.Equal), onOff);
        }

        /// <summary>
        /// Builds ALTER SCHEMA name TRANSFER [entity ::] securable. The entity type is null when no
        /// class prefix was written.
        /// </summary>
        protected virtual TSqlAlterSchemaTransfer CreateAlterSchemaTransfer(Token alter, Token schema, SqlName schemaName, Token transfer, TSqlTransferEntityType entityType, SqlName securableName)
        {
            return new TSqlAlterSchemaTransfer
            (
                ToAtom(alter, Keyword.ALTER), ToAtom(schema, Keyword.SCHEMA), schemaName, ToAtom(transfer, Tsql.Keyword.TRANSFER), entityType, securableName
            );
        }

        /// <summary>
        /// For "XML SCHEMA COLLECTION ::" the entity token is absent, and the xml, schema and
        /// collection tokens carry the prefix instead.
        /// </summary>
        protected virtual TSqlTransferEntityType CreateTransferEntityType(Token entity, Token xml, Token schema, Token collection, Token scopeResolution)
        {
            // Both the OBJECT and TYPE slots are filled from the same entity token. TokenOfKind
            // picks which one the token matches, so the other slot stays empty and only one of the
            // two keywords ever appears in the node.
            return new TSqlTransferEntityType(ToAtom(TokenOfKind(entity, Tokens._OBJECT), Keyword.OBJECT), ToAtom(TokenOfKind(entity, Tokens._TYPE), Keyword.TYPE), ToAtom(xml, Keyword.XML), ToAtom(schema, Keyword.SCHEMA), ToAtom(collection, Tsql.Keyword.COLLECTION), ToAtom(scopeResolution, Tsql.Operator.ScopeResolution));
        }

        /// <summary>
        /// DROP DATABASE accepts several names separated by commas. The IF EXISTS part travels in
        /// an SqlIfNotExists node.
        /// </summary>
        protected virtual TSqlDropDatabase CreateDropDatabase(Token drop, Token database, SqlIfNotExists ifExists, IList<SqlName> databaseNames, IList<Token> commas)
        {
            return new TSqlDropDatabase(ToAtom(drop, Keyword.DROP), ToAtom(database, Keyword.DATABASE), ifExists, ToCommaSeq(databaseNames, commas));
        }

        /// <summary>
        /// IF EXISTS is optional here and is passed on unchanged.
        /// </summary>
        protected virtual TSqlDropType CreateDropType(Token drop, Token type, SqlIfNotExists ifExists, SqlName typeName)
        {
            return new TSqlDropType(ToAtom(drop, Keyword.DROP), ToAtom(type, Keyword.TYPE), ifExists, typeName);
        }

        protected virtual TSqlDropRoute CreateDropRoute(Token drop, Token route, SqlName routeName)
        {
            return new TSqlDropRoute(ToAtom(drop, Keyword.DROP), ToAtom(route, Tsql.Keyword.ROUTE), routeName);
        }

        protected virtual TSqlCreateIndexKind CreateXmlIndexKind(Token primary, Token xml)
        {
            // An XML index kind has no third keyword, so the last slot gets an empty option.
            // PRIMARY may be null when the index is a plain XML index.
            return new TSqlCreateIndexKind(ToAtom(primary, Keyword.PRIMARY), ToAtom(xml, Keyword.XML), default(Option<TSqlKeyword>));
        }

        #endregion
    }
}
