/*
 * Factory methods that turn matched grammar tokens and already-built child nodes into Oracle SQL
 * syntax-tree nodes for JSON expressions and aggregates, the MODEL clause and CREATE PACKAGE
 * statements. Each method wraps raw tokens as atoms tagged with a fixed keyword, punctuator or
 * operator kind and passes child nodes through unchanged. Comma-separated lists are paired with
 * their separator tokens through ToCommaSeq. Package creation takes two calls:
 * CreateCreatePackageStart picks a body or specification start node from whether a BODY token is
 * present, and CreateOraCreatePackage later picks the matching package node by testing that start
 * node's runtime type. Two static helpers build bracket and IF/WHILE/FOR nesting tables.
 */
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;

namespace Miberia.Ora.Parser;

using Sql = Miberia.AnsiSql.AST;
using Keyword = Miberia.Ora.Sql.Ast.Keyword;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Builds a key:value JSON entry, with the colon token stored as a Colon punctuator atom
    /// between the two expressions.
    /// </summary>
    protected virtual OraExprColonExprRegularEntry CreateExprColonExprRegularEntry(SqlExpr expr1, Token colon, SqlExpr expr2)
    {
        return new OraExprColonExprRegularEntry(expr1, ToAtom(colon, Sql.Punctuator.Colon), expr2);
    }

    /// <summary>
    /// The leading token goes through ToWithOrWithoutKeyword instead of ToAtom with a fixed
    /// keyword, while UNIQUE and KEYS are always tagged with their fixed keywords.
    /// </summary>
    protected virtual OraJsonObjectWithUniqueKeysClause CreateJsonObjectWithUniqueKeysClause(Token with, Token unique, Token keys)
    {
        return new OraJsonObjectWithUniqueKeysClause(
            ToWithOrWithoutKeyword(with),
            ToAtom(unique, Sql.Keyword.Unique),
            ToAtom(keys, Sql.Keyword.Keys)
        );
    }

    /// <summary>
    /// Wraps an existing regular entry with FORMAT JSON atoms, so the entry node is kept as is and
    /// the clause sits beside it.
    /// </summary>
    protected virtual OraRegularEntryWithFormatClause CreateRegularEntryWithFormatClause(IOraRegularEntry regularEntry, Token format, Token json)
    {
        return new OraRegularEntryWithFormatClause(
            regularEntry,
            ToAtom(format, Sql.Keyword.Format),
            ToAtom(json, Sql.Keyword.Json)
        );
    }

    /// <summary>
    /// ToCommaSeq keeps both the entries and the comma tokens between them, so the sequence holds
    /// its separators as well as its items.
    /// </summary>
    protected virtual OraJsonObjectEntrySequence CreateJsonObjectEntrySequence(IList<ISqlJsonObjectEntry> items, IList<Token> commas)
    {
        return new OraJsonObjectEntrySequence(ToCommaSeq(items, commas));
    }

    /// <summary>
    /// Only the strict/lax token is checked for null here; when it is null the keyword passed on
    /// stays null, while the other optional parts are handed to the node as received.
    /// </summary>
    protected virtual OraIsJsonExpr CreateIsJsonExpr(SqlExpr left, Token isToken, Token notToken, Token jsonToken, OraFormatJson? formatJson, Token? strictLaxKeyword, OraJsonObjectWithUniqueKeysClause? withUniqueKeys)
    {
        OraStrictLaxKeyword? keyword = null;
        if(strictLaxKeyword != null)
        {
            // The enum type's name is passed to the mapper together with the token when it
            // resolves the keyword value.
            var name = typeof(StrictLaxKeyword).Name;
            // The keyword node is built from the token text, the mapped keyword and its metadata.
            var metadata = default(AtomMetadata);
            // The local metadata is passed by ref to CreateAtomMetadata, and the ref it returns is
            // passed straight into the constructor, so the local must stay in scope for this call.
            keyword = new OraStrictLaxKeyword(
                strictLaxKeyword.val,
                mapper.GetKeyword<StrictLaxKeyword>(strictLaxKeyword, name),
                ref CreateAtomMetadata(strictLaxKeyword, ref metadata));
        }

        return new OraIsJsonExpr(left, ToAtom(isToken, Sql.Keyword.Is), ToAtom(notToken, Sql.Keyword.Not), ToAtom(jsonToken, Sql.Keyword.Json), formatJson, keyword, withUniqueKeys);
    }

    /// <summary>
    /// FORMAT JSON and FORMAT OSON share the OraFormatJson node: here the JSON slot is filled and
    /// the OSON slot is Option.Empty.
    /// </summary>
    protected virtual OraFormatJson CreateFormatJson(Token format, Token json)
    {
        return new OraFormatJson(
            ToAtom(format, Sql.Keyword.Format),
            ToAtom(json, Sql.Keyword.Json),
            Option.Empty
        );
    }

    /// <summary>
    /// Mirror of CreateFormatJson: the JSON slot is Option.Empty and the OSON token fills the third
    /// slot, so each node built by these two methods has exactly one of the two set.
    /// </summary>
    protected virtual OraFormatJson CreateFormatOson(Token format, Token oson)
    {
        return new OraFormatJson(
            ToAtom(format, Sql.Keyword.Format),
            Option.Empty,
            ToAtom(oson, Keyword.Oson)
        );
    }

    /// <summary>
    /// The asterisk is stored with the Pointer punctuator kind.
    /// </summary>
    protected virtual OraJsonObjectAsteriskExpr CreateJsonObjectAsteriskExpr(Token asterisk)
    {
        return new OraJsonObjectAsteriskExpr(
            ToAtom(asterisk, Miberia.AnsiSql.AST.Punctuator.Pointer)
        );
    }

    protected virtual OraJsonArrayAggFunction CreateJsonArrayAggFunction(
        Token jsonArrayAgg,
        Token lpar,
        SqlExpr expr,
        Token format,
        Token json,
        SqlOrderBy? orderBy,
        OraJsonOnNullClause? onNullClause,
        OraJsonValueReturningClause? returningClause,
        Token strict,
        Token rpar
    )
    {
        // Atoms and child nodes are passed in source order, from the function name through FORMAT
        // JSON, ORDER BY, ON NULL, RETURNING and STRICT to the closing parenthesis.
        return new OraJsonArrayAggFunction(
            ToAtom(jsonArrayAgg, Keyword.Json_Arrayagg),
            ToAtom(lpar, Sql.Punctuator.Lpar),
            expr,
            ToAtom(format, Sql.Keyword.Format),
            ToAtom(json, Sql.Keyword.Json),
            orderBy,
            onNullClause,
            returningClause,
            ToAtom(strict, Sql.Keyword.Strict),
            ToAtom(rpar, Sql.Punctuator.Rpar)
        );
    }

    protected virtual OraJsonObjectAggFunction CreateJsonObjectAggFunction(
        Token jsonObjectAgg,
        Token lpar,
        OraRegularEntryWithFormatClause entry,
        OraJsonOnNullClause? onNullClause,
        OraJsonValueReturningClause? returningClause,
        Token strict,
        OraJsonObjectWithUniqueKeysClause? withUniqueKeysClause,
        Token rpar
    )
    {
        // The single entry already carries its own FORMAT JSON clause, so no format tokens are
        // taken here, unlike the array aggregate.
        return new OraJsonObjectAggFunction(
            ToAtom(jsonObjectAgg, Keyword.Json_Objectagg),
            ToAtom(lpar, Sql.Punctuator.Lpar),
            entry,
            onNullClause,
            returningClause,
            ToAtom(strict, Sql.Keyword.Strict),
            withUniqueKeysClause,
            ToAtom(rpar, Sql.Punctuator.Rpar)
        );
    }

    protected virtual OraModelClause CreateModelClause(Token tkoModel, OraCellReferenceOptions? cellReferenceOptions, OraReturnRowClause? returnRowClause, OraReferenceModel? referenceModel, OraMainModel mainModel)
    {
        // Cell reference options, return-row clause and reference model are nullable, while the
        // main model is always passed.
        return new OraModelClause(
            ToAtom(tkoModel, Keyword.Model),
            cellReferenceOptions,
            returnRowClause,
            referenceModel,
            mainModel
        );
    }

    protected virtual OraMainModel CreateMainModel(Token tkoMain, SqlName? name, OraModelColumnClauses modelColumnClauses, OraCellReferenceOptions? cellReferenceOptions, OraModelRulesClause? modelRulesClause)
    {
        // The model name may be null; column clauses are always passed, and rules and cell
        // reference options are nullable.
        return new OraMainModel(
            ToAtom(tkoMain, Keyword.Main),
            name,
            modelColumnClauses,
            cellReferenceOptions,
            modelRulesClause
        );
    }

    protected virtual OraPartitionByExpression CreatePartitionByExpression(Token tkoPartition, Token tkoBy, SqlExpr parenthesizedExpr)
    {
        return new OraPartitionByExpression(
            ToAtom(tkoPartition, Sql.Keyword.Partition),
            ToAtom(tkoBy, Sql.Keyword.By),
            parenthesizedExpr
        );
    }

    protected virtual OraModelColumnClauses CreateModelColumnClauses(OraPartitionByExpression? partitionByExpr, Token tkoDimension, Token tkoBy, SqlExpr parenthesizedExprDimensions, Token tkoMeasures, SqlExpr parenthesizedExprMeasures)
    {
        // Dimensions and measures arrive as single parenthesized expressions rather than lists,
        // and the partition part is an optional node built by CreatePartitionByExpression.
        return new OraModelColumnClauses(
            partitionByExpr,
            ToAtom(tkoDimension, Keyword.Dimension),
            ToAtom(tkoBy, Sql.Keyword.By),
            parenthesizedExprDimensions,
            ToAtom(tkoMeasures, Keyword.Measures),
            parenthesizedExprMeasures
        );
    }

    protected virtual OraModelRulesClause CreateModelRulesClause(OraModelRulesClauseRules? modelRulesClauseRules, Token lpar, IList<OraModelRulesElement> items, IList<Token> commas, Token rpar)
    {
        // The rules header built by CreateModelRulesClauseRules is nullable, and the rule elements
        // keep their comma separators through ToCommaSeq.
        return new OraModelRulesClause(
            modelRulesClauseRules,
            ToAtom(lpar, Sql.Punctuator.Lpar),
            ToCommaSeq(items, commas),
            ToAtom(rpar, Sql.Punctuator.Rpar)
        );
    }

    protected virtual OraModelRulesClauseRules CreateModelRulesClauseRules(Token tkRules, OraUpdateUpsertAll? updateUpsert, OraAutomaticSequentialOrder? automaticSequential, OraModelIterateClause? modelIterateClause)
    {
        return new OraModelRulesClauseRules(
            ToAtom(tkRules, Keyword.Rules),
            updateUpsert,
            automaticSequential,
            modelIterateClause
        );
    }

    protected virtual OraModelRulesElement CreateModelRulesElement(OraUpdateUpsertAll? updateUpsert, OraCellAssignment cellAssignment, SqlOrderBy? orderByClause, Token assign, SqlExpr expr)
    {
        // The assignment token is stored with the Assign operator kind, between the target cell
        // with its optional ORDER BY and the value expression.
        return new OraModelRulesElement(
            updateUpsert,
            cellAssignment,
            orderByClause,
            ToAtom(assign, Sql.Operator.Assign),
            expr
        );
    }

    protected virtual OraCellAssignment CreateCellAssignment(SqlName measureColumn, Token lbracket, IList<IOraCellAssignmentElement> items, IList<Token> commas, Token rbracket)
    {
        // Items are converted with ToSeq between the bracket atoms, so this node keeps its
        // elements but no separator tokens.
        return new OraCellAssignment(
            measureColumn,
            ToAtom(lbracket, Miberia.AnsiSql.AST.Punctuator.Lbracket),
            items.ToSeq(),
            ToAtom(rbracket, Miberia.AnsiSql.AST.Punctuator.Rbracket)
        );
    }

    protected virtual OraCellAssignmentElementExpr CreateCellAssignmentElementExpr(SqlExpr expr)
    {
        return new OraCellAssignmentElementExpr(expr);
    }


    protected virtual OraModelIterateClause CreateModelIterateClause(Token tkIterate, Token lpar, SqlExpr number, Token rpar, OraUntilCondition untilCondition)
    {
        // The iteration count is kept as a general expression between the parentheses, followed by
        // the UNTIL node built by CreateUntilCondition.
        return new OraModelIterateClause(
            ToAtom(tkIterate, Keyword.Iterate),
            ToAtom(lpar, Sql.Punctuator.Lpar),
            number,
            ToAtom(rpar, Sql.Punctuator.Rpar),
            untilCondition
        );
    }

    protected virtual OraUntilCondition CreateUntilCondition(Token tkUntil, Token lpar, SqlExpr condition, Token rpar)
    {
        return new OraUntilCondition(
            ToAtom(tkUntil, Sql.Keyword.Until),
            ToAtom(lpar, Sql.Punctuator.Lpar),
            condition,
            ToAtom(rpar, Sql.Punctuator.Rpar)
        );
    }

    protected virtual OraReturnRowClause CreateReturnRowClause(Token tkReturn, Token updatedAll, Token tkRows)
    {
        // The middle token goes through ToUpdatedAllKeyword, which returns null when it is absent.
        return new OraReturnRowClause(
            ToAtom(tkReturn, Sql.Keyword.Return),
            ToUpdatedAllKeyword(updatedAll),
            ToAtom(tkRows, Sql.Keyword.Rows)
        );
    }

    /// <summary>
    /// Returns null for a missing token so callers can pass an optional UPDATED/ALL token directly;
    /// otherwise builds the keyword node from the token text, the mapped enum value and metadata,
    /// in the same way as the strict/lax keyword.
    /// </summary>
    private OraUpdatedAllKeyword? ToUpdatedAllKeyword(Token token)
    {
        if(token == null)
        {
            return null;
        }

        var name = typeof(UpdatedAll).Name;
        var metadata = default(AtomMetadata);
        return new OraUpdatedAllKeyword(
            token.val,
            mapper.GetKeyword<UpdatedAll>(token, name),
            ref CreateAtomMetadata(token, ref metadata));
    }

    protected virtual IOraCreatePackageStart CreateCreatePackageStart
    (
        Token create,
        SqlOrReplace? replaceClause,
        Token editionable,
        Token package,
        Token body,
        SqlIfNotExists? ifNotExists,
        SqlName packageName,
        OraPlSharingClause? sharingClause
    )
    {
        // A present BODY token selects the body start node: CREATE PACKAGE BODY p yields
        // OraCreatePackageBodyStart with a Body atom, while CREATE PACKAGE p yields
        // OraCreatePackageStart with no body slot.
        if(body != null)
            return new OraCreatePackageBodyStart(
            ToAtom(create, Sql.Keyword.Create),
            replaceClause,
            ToOraNonEditionableKeyword(editionable),
            ToAtom(package, Keyword.Package),
            ToAtom(body, Keyword.Body),
            ifNotExists,
            packageName,
            sharingClause
        );
        else
            return new OraCreatePackageStart(
                ToAtom(create, Sql.Keyword.Create),
                replaceClause,
                ToOraNonEditionableKeyword(editionable),
                ToAtom(package, Keyword.Package),
                ifNotExists,
                packageName,
                sharingClause
            );
    }

    protected virtual OraCreatePackageBlockEnd CreateCreatePackageBlockEnd
    (
        OraPlInitializeSection initializeSection,
        Token end,
        SqlName packageName
    )
    {
        return new OraCreatePackageBlockEnd(
            initializeSection,
            ToAtom(end, Sql.Keyword.End_),
            packageName
        );
    }

    protected virtual OraCreatePackage CreateOraCreatePackage
    (
        IOraCreatePackageStart packageStart,
        IList<IOraPropertyClause> packageProperties,
        Token isAsKeyword,
        IList<ISqlDeclarationItem> packageContent,
        OraCreatePackageBlockEnd pacakgeBlockEnd
    )
    {
        // The choice made in CreateCreatePackageStart carries forward through the start node's
        // runtime type, so that start must be built first; both branches take the same arguments
        // and convert the property and content lists with ToSeq.
        if(packageStart is OraCreatePackageBodyStart)
            return new OraCreatePackageBody(
                packageStart,
                packageProperties.ToSeq(),
                ToOraIsAsKeyword(isAsKeyword),
                packageContent.ToSeq(),
                pacakgeBlockEnd
            );
        else
            return new OraCreatePackage(
                packageStart,
                packageProperties.ToSeq(),
                ToOraIsAsKeyword(isAsKeyword),
                packageContent.ToSeq(),
                pacakgeBlockEnd
            );
    }



    /// <summary>
    /// Nesting table: the three bracket pairs match single tokens, and each AddSequence call lists
    /// IF, WHILE or FOR followed by END and the token that closes that construct.
    /// </summary>
    static NestingPairs CreateOraWhileStatNesting()
    {
        var builder = new NestingPairs.Builder();

        builder.Add(Tokens._LPAR, Tokens._RPAR);
        builder.Add(Tokens._LBRACE, Tokens._RBRACE);
        builder.Add(Tokens._LBRACK, Tokens._RBRACK);

        builder.AddSequence(Tokens._IF_, Tokens._END_, Tokens._IF_);
        builder.AddSequence(Tokens._WHILE, Tokens._END_, Tokens._LOOP);
        builder.AddSequence(Tokens._FOR, Tokens._END_, Tokens._LOOP);

        // The builder itself is returned as the NestingPairs result.
        return builder;
    }

    /// <summary>
    /// Holds the same entries as the while-statement table, so a nesting rule changed in one must
    /// also be changed in the other for both tables to stay the same.
    /// </summary>
    static NestingPairs CreateOraForLoopStatNesting()
    {
        var builder = new NestingPairs.Builder();

        builder.Add(Tokens._LPAR, Tokens._RPAR);
        builder.Add(Tokens._LBRACE, Tokens._RBRACE);
        builder.Add(Tokens._LBRACK, Tokens._RBRACK);

        builder.AddSequence(Tokens._IF_, Tokens._END_, Tokens._IF_);
        builder.AddSequence(Tokens._WHILE, Tokens._END_, Tokens._LOOP);
        builder.AddSequence(Tokens._FOR, Tokens._END_, Tokens._LOOP);

        return builder;
    }
}
