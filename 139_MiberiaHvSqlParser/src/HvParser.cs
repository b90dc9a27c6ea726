/*
 * Builds the Hv-dialect syntax tree nodes for the parser by extending SqlParser with one factory
 * method per construct. Each Create method takes raw Coco tokens plus child nodes that were
 * already built. It wraps each token as a typed atom through ToAtom, pairs element lists with
 * their separator tokens through ToCommaSeq, and passes everything to the matching node
 * constructor. Words that can have several spellings (as/by, defined/terminated, file formats,
 * procedure/proc) go through private helpers that look the token up in the shared mapper and
 * attach atom metadata. ToSqlTypeAlias overrides the base so Hv type aliases are tried before the
 * base ones.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using System;


namespace Miberia.Hv.Sql.Parser {
    public partial class HvParser : SqlParser {
        /// <summary>
        /// Every token of the clause is kept as its own atom, so the node records where BY, the
        /// parentheses, INTO and BUCKETS appeared. The nested sortedBy node and the numBuckets
        /// literal are passed through unchanged.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvClusteredBy CreateClusteredBy(Miberia.AnsiSql.AST.SqlClusterStart clusterStart, Token by, Token lpar, IList<Miberia.AnsiSql.AST.SqlExpr> elements, IList<Token> commas, Token rpar, Miberia.Hv.Sql.Ast.HvSortedBy sortedBy, Token into, Miberia.AnsiSql.AST.SqlLiteral numBuckets, Token buckets) {
            // The element list and the comma tokens between the elements go to ToCommaSeq
            // together, so separators stay attached to the sequence, for example three expressions
            // with two commas.
            return new Miberia.Hv.Sql.Ast.HvClusteredBy(clusterStart, ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(elements, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), sortedBy, ToAtom(into, Miberia.AnsiSql.AST.Keyword.Into), numBuckets, ToAtom(buckets, Miberia.Hv.Sql.Ast.Keyword.Buckets));
        }

        protected virtual Miberia.Hv.Sql.Ast.HvSortedBy CreateSortedBy(Token sorted, Token byToken, Token lparToken, IList<Miberia.AnsiSql.AST.SqlColumnNameElement> columns, IList<Token> commas, Token rparToken) {
            return new Miberia.Hv.Sql.Ast.HvSortedBy(ToAtom(sorted, Miberia.Hv.Sql.Ast.Keyword.Sorted), ToAtom(byToken, Miberia.AnsiSql.AST.Keyword.By), ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(columns, commas), ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The column list is already a built node. The ON values are paired with commas2. storedAs
        /// is the node produced by CreateStored and is forwarded as given.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvSkewedBy CreateSkewedBy(Token skewed, Token by, Miberia.AnsiSql.AST.SqlColumnNameList columnNameList, Token on, IList<Miberia.AnsiSql.AST.SqlExpr> expr, IList<Token> commas2, Miberia.Hv.Sql.Ast.HvStored storedAs) {
            return new Miberia.Hv.Sql.Ast.HvSkewedBy(ToAtom(skewed, Miberia.Hv.Sql.Ast.Keyword.Skewed), ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), columnNameList, ToAtom(on, Miberia.AnsiSql.AST.Keyword.On), ToCommaSeq(expr, commas2), storedAs);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvStored CreateStored(Token stored, Token asOrBy, Miberia.Hv.Sql.Ast.HvStoredOption storedOption) {
            // asOrBy goes through ToAsOrByKeyword rather than ToAtom with a fixed keyword, because
            // its keyword value is resolved by looking the token up.
            return new Miberia.Hv.Sql.Ast.HvStored(ToAtom(stored, Miberia.Hv.Sql.Ast.Keyword.Stored), ToAsOrByKeyword(asOrBy), storedOption);
        }

        /// <summary>
        /// Returns null for a null token, so an optional word that is absent gives a null keyword
        /// in the node. Otherwise the keyword value comes from the mapper, looked up under the
        /// HvAsByKeywords category, and the atom keeps the token's text.
        /// </summary>
        HvAsByKeyword ToAsOrByKeyword(Token AsOrBy) {
            if (AsOrBy != null) {
                // The enum type's name is the category key that GetKeyword uses for the lookup.
                var st = typeof(HvAsByKeywords).Name;
                // A default local struct is filled from the token by CreateAtomMetadata and handed
                // to the keyword constructor by reference.
                AtomMetadata metadata = default;
                return new HvAsByKeyword(AsOrBy.val, mapper.GetKeyword<HvAsByKeywords>(AsOrBy, st), ref CreateAtomMetadata(AsOrBy, ref metadata));
            }

            return null;
        }
        /// <summary>
        /// Uses the same null-guarded lookup pattern as ToAsOrByKeyword, keyed by the
        /// HvDefinedTerminatedKeywords type name.
        /// </summary>
        HvDefinedTerminatedKeyword ToDefinedTerminatedKeyword(Zenletia.Parsers.Coco.Token DefinedTerminated) {
            if (DefinedTerminated != null) {
                var st = typeof(HvDefinedTerminatedKeywords).Name;
                AtomMetadata metadata = default;
                return new HvDefinedTerminatedKeyword(DefinedTerminated.val, mapper.GetKeyword<HvDefinedTerminatedKeywords>(DefinedTerminated, st), ref CreateAtomMetadata(DefinedTerminated, ref metadata));
            }

            return null;
        }
        /// <summary>
        /// Uses the same null-guarded pattern. The mapper category and enum type here are
        /// HvStoredByKeywords, while the result is an HvStoredAsKeyword.
        /// </summary>
        HvStoredAsKeyword ToFileFormatKeyword(Token storedAsOption) {
            if (storedAsOption != null) {
                var st = typeof(HvStoredByKeywords).Name;
                AtomMetadata metadata = default;
                return new HvStoredAsKeyword(storedAsOption.val, mapper.GetKeyword<HvStoredByKeywords>(storedAsOption, st), ref CreateAtomMetadata(storedAsOption, ref metadata));
            }
            return null;
        }

        /// <summary>
        /// ROW and FORMAT become fixed keyword atoms. The format option node is built separately
        /// and passed through.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvRowFormat CreateRowFormat(Token row, Token format, Miberia.Hv.Sql.Ast.HvRowFormatOption rowFormatOption) {
            return new Miberia.Hv.Sql.Ast.HvRowFormat(ToAtom(row, Miberia.AnsiSql.AST.Keyword.Row), ToAtom(format, Miberia.AnsiSql.AST.Keyword.Format), rowFormatOption);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvRowFormatDelimited CreateRowFormatDemilited(Token delimited, IList<Miberia.Hv.Sql.Ast.HvRowFormatDelimitedOption> delimitedBody) {
            // The list of delimited options is turned into the node's sequence with ToSeq. No
            // separators are involved, unlike the comma-separated lists elsewhere.
            return new Miberia.Hv.Sql.Ast.HvRowFormatDelimited(ToAtom(delimited, Miberia.Hv.Sql.Ast.Keyword.Delimited), delimitedBody.ToSeq());
        }

        /// <summary>
        /// escaped is the node from CreateEscaped and is forwarded unchanged.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvDelimitedFields CreateDelimitedFields(Token fields, Miberia.Hv.Sql.Ast.HvDelimitedOptionBody body, Miberia.Hv.Sql.Ast.HvEscaped escaped) {
            return new Miberia.Hv.Sql.Ast.HvDelimitedFields(ToAtom(fields, Miberia.Hv.Sql.Ast.Keyword.Fields), body, escaped);
        }

        /// <summary>
        /// chaar is the literal expression that follows ESCAPED BY.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvEscaped CreateEscaped(Token escaped, Token by, Miberia.AnsiSql.AST.SqlLiteralExpr chaar) {
            return new Miberia.Hv.Sql.Ast.HvEscaped(ToAtom(escaped, Miberia.Hv.Sql.Ast.Keyword.Escaped), ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), chaar);
        }

        /// <summary>
        /// Builds a two-keyword clause, COLLECTION ITEMS, followed by the shared option body that
        /// CreateDelimitedOptionBody builds.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvDelimitedCollection CreateDelimitedCollection(Token collection, Token items, Miberia.Hv.Sql.Ast.HvDelimitedOptionBody body) {
            return new Miberia.Hv.Sql.Ast.HvDelimitedCollection(ToAtom(collection, Miberia.Hv.Sql.Ast.Keyword.Collection), ToAtom(items, Miberia.Hv.Sql.Ast.Keyword.Items), body);
        }

        /// <summary>
        /// MAP and KEYS are resolved from the AnsiSql keyword set, not the Hv one.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvDelimitedMapKeys CreateDelimitedMapKeys(Token map, Token keys, Miberia.Hv.Sql.Ast.HvDelimitedOptionBody body) {
            return new Miberia.Hv.Sql.Ast.HvDelimitedMapKeys(ToAtom(map, Miberia.AnsiSql.AST.Keyword.Map), ToAtom(keys, Miberia.AnsiSql.AST.Keyword.Keys), body);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvDelimitedLines CreateDelimitedLines(Token lines, Miberia.Hv.Sql.Ast.HvDelimitedOptionBody body) {
            return new Miberia.Hv.Sql.Ast.HvDelimitedLines(ToAtom(lines, Miberia.Hv.Sql.Ast.Keyword.Lines), body);
        }

        /// <summary>
        /// NULL maps to the AnsiSql Null keyword. body carries the defined/terminated wording and
        /// the literal.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvDelimitedNull CreateDelimitedNull(Token nuull, Miberia.Hv.Sql.Ast.HvDelimitedOptionBody body) {
            return new Miberia.Hv.Sql.Ast.HvDelimitedNull(ToAtom(nuull, Miberia.AnsiSql.AST.Keyword.Null), body);
        }

        /// <summary>
        /// Both leading words go through the lookup helpers instead of fixed keywords. Each helper
        /// returns null for a null token, so a body without AS or BY keeps a null in that slot.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvDelimitedOptionBody CreateDelimitedOptionBody(Token definedTerminated, Token asOrBy, Miberia.AnsiSql.AST.SqlLiteralExpr chaar) {
            return new Miberia.Hv.Sql.Ast.HvDelimitedOptionBody(ToDefinedTerminatedKeyword(definedTerminated), ToAsOrByKeyword(asOrBy), chaar);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvRowFormatSerde CreateRowFormatSerde(Token serde, Miberia.AnsiSql.AST.SqlLiteral name, Miberia.Hv.Sql.Ast.HvWithSerdeProperties withSerdeProperties) {
            return new Miberia.Hv.Sql.Ast.HvRowFormatSerde(ToAtom(serde, Miberia.Hv.Sql.Ast.Keyword.Serde), name, withSerdeProperties);
        }

        /// <summary>
        /// ToLiteral derives the literal from the token, and ToAtom then wraps that literal with
        /// the token itself.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlLiteral CreateRowFormatLiteral(Token token) {
            return ToAtom(token, ToLiteral(token));
        }

        /// <summary>
        /// The property list arrives as a parenthesized expression that is already parsed. Only
        /// WITH and SERDEPROPERTIES are wrapped here.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvWithSerdeProperties CreateWithSerdeProperties(Token with, Token serdeProperties, Miberia.AnsiSql.AST.SqlParenthesizedExpr properties) {
            return new Miberia.Hv.Sql.Ast.HvWithSerdeProperties(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(serdeProperties, Miberia.Hv.Sql.Ast.Keyword.Serdeproperties), properties);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvStoredAsFileType CreateStoredAsOption(Token storedAsOption) {
            // The file-format word is resolved through ToFileFormatKeyword. A null token therefore
            // yields a node that holds a null keyword.
            return new Miberia.Hv.Sql.Ast.HvStoredAsFileType(ToFileFormatKeyword(storedAsOption));
        }

        /// <summary>
        /// The input and output class names are literals that are already built. Only the
        /// INPUTFORMAT and OUTPUTFORMAT tokens are wrapped as keyword atoms.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvInputFormat CreateInputFormat(Token inputFormat, Miberia.AnsiSql.AST.SqlLiteral inputClassName, Token outputFormat, Miberia.AnsiSql.AST.SqlLiteral outputClassName) {
            return new Miberia.Hv.Sql.Ast.HvInputFormat(ToAtom(inputFormat, Miberia.Hv.Sql.Ast.Keyword.Inputformat), inputClassName, ToAtom(outputFormat, Miberia.Hv.Sql.Ast.Keyword.Outputformat), outputClassName);
        }

        /// <summary>
        /// No tokens are wrapped here. The class name and the optional serde properties node are
        /// forwarded as given.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvStoredByBody CreateStoredByBody(Miberia.AnsiSql.AST.SqlLiteral className, Miberia.Hv.Sql.Ast.HvWithSerdeProperties withSerdeProperties) {
            return new Miberia.Hv.Sql.Ast.HvStoredByBody(className, withSerdeProperties);
        }

        /// <summary>
        /// path is kept as a general expression, not a literal, so any expression the caller parsed
        /// is accepted.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvLocation CreateLocationTableOption(Token location, Miberia.AnsiSql.AST.SqlExpr path) {
            return new Miberia.Hv.Sql.Ast.HvLocation(ToAtom(location, Miberia.AnsiSql.AST.Keyword.Location), path);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvSetUnsetLocation CreateSetUnsetLocation(Token setunset, Token location, Miberia.AnsiSql.AST.SqlExpr path) {
            // The inherited ToSetUnsetKeyword resolves the leading token, so one method covers
            // both the SET and UNSET forms.
            return new Miberia.Hv.Sql.Ast.HvSetUnsetLocation(ToSetUnsetKeyword(setunset), ToAtom(location, Miberia.AnsiSql.AST.Keyword.Location), path);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvSetUnsetSerdeProperties CreateSetUnsetSerdeproperties(Token setunset, Token serdeproperties, Miberia.AnsiSql.AST.SqlParenthesizedExpr props) {
            // Uses the same SET/UNSET resolution as CreateSetUnsetLocation, applied to a
            // parenthesized property list.
            return new Miberia.Hv.Sql.Ast.HvSetUnsetSerdeProperties(ToSetUnsetKeyword(setunset), ToAtom(serdeproperties, Miberia.Hv.Sql.Ast.Keyword.Serdeproperties), props);
        }

        /// <summary>
        /// A null option list falls back to the base AnsiSql AS-subquery clause, so plain CREATE
        /// ... AS queries keep the base node type. An empty but non-null list still produces the Hv
        /// node.
        /// </summary>
        public virtual Miberia.AnsiSql.AST.SqlAsSubqueryClause CreateHvAsSubqueryClause(Miberia.AnsiSql.AST.SqlColumnNameList columnList, IList<Miberia.AnsiSql.AST.ISqlCreateTableOption> tableOptions, Token ass, Miberia.AnsiSql.AST.SqlSubQuery subQuery, Miberia.AnsiSql.AST.SqlDataFillingOption dataFilling) {
            if (tableOptions == null) {
                return CreateAsSubqueryClause(columnList, ass, subQuery, dataFilling);
            }
            // The AS token maps to the Aas keyword, which is also used for AS in
            // CreateLocalVariableDeclareSingleLine.
            return new HvAsSelectTableContent(columnList, tableOptions.ToSeq(), ToAtom(ass, Miberia.AnsiSql.AST.Keyword.Aas), subQuery, dataFilling);
        }

        /// <summary>
        /// The Hv alias table is tried first. A result of 0 is treated as "not an Hv alias", and
        /// the token is then handed to the base implementation.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk) {
            // The lookup uses the HvTypeAlias type name as its category, following the same
            // convention as the private keyword helpers.
            var hvTypeAlias = mapper.GetKeyword<HvTypeAlias>(tk, typeof(HvTypeAlias).Name);
            if (hvTypeAlias == 0) {
                return base.ToSqlTypeAlias(tk);
            }

            AtomMetadata metadata = default;
            // Only matched Hv aliases reach this point, and they become HvTypeAliasKeyword atoms
            // that carry the token text and metadata.
            return new HvTypeAliasKeyword(tk.val, hvTypeAlias, ref CreateAtomMetadata(tk, ref metadata));
        }

        /// <summary>
        /// The element type arrives wrapped in an HvDataTypeArray, the same bracketed list that MAP
        /// and UNIONTYPE use.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvArrayType CreateArrayType(Token arrayToken, Miberia.Hv.Sql.Ast.HvDataTypeArray type) {
            return new Miberia.Hv.Sql.Ast.HvArrayType(ToAtom(arrayToken, Miberia.AnsiSql.AST.Keyword.Array), type);
        }

        /// <summary>
        /// MAP carries its key and value types in one HvDataTypeArray rather than as two separate
        /// fields.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvMapType CreateMapType(Token mapToken, Miberia.Hv.Sql.Ast.HvDataTypeArray types) {
            return new Miberia.Hv.Sql.Ast.HvMapType(ToAtom(mapToken, Miberia.AnsiSql.AST.Keyword.Map), types);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvUniontypeType CreateUniontypeType(Token uniontypeToken, Miberia.Hv.Sql.Ast.HvDataTypeArray types) {
            return new Miberia.Hv.Sql.Ast.HvUniontypeType(ToAtom(uniontypeToken, Miberia.Hv.Sql.Ast.Keyword.Uniontype), types);
        }

        /// <summary>
        /// Ltype and Rtype are the opening and closing punctuators of the type list. The types
        /// between them are paired with their commas, so MAP with two types has one comma.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvDataTypeArray CreateDataTypeArray(Token ltype, IList<Miberia.AnsiSql.AST.SqlDataType> types, IList<Token> commas, Token rtype) {
            return new Miberia.Hv.Sql.Ast.HvDataTypeArray(ToAtom(ltype, Miberia.AnsiSql.AST.Punctuator.Ltype), ToCommaSeq(types, commas), ToAtom(rtype, Miberia.AnsiSql.AST.Punctuator.Rtype));
        }

        /// <summary>
        /// Returns null for a null token. Otherwise the PROCEDURE or PROC spelling is resolved
        /// through the mapper under the HvProcedureProcKeywords category.
        /// </summary>
        HvProcedureProcKeyword ToProcedureProcKeyword(Token procedureProc) {
            if(procedureProc == null) {
                return null;
            }

            var st = typeof(HvProcedureProcKeywords).Name;
            AtomMetadata metadata = default;

            return new HvProcedureProcKeyword(procedureProc.val, mapper.GetKeyword<HvProcedureProcKeywords>(procedureProc, st), ref CreateAtomMetadata(procedureProc, ref metadata));

        }

        /// <summary>
        /// orReplace is a node that is already built and is forwarded unchanged. The procedure word
        /// goes through the lookup helper.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvCreateProcedureStart CreateCreateProcedureStart(Token create, Miberia.AnsiSql.AST.SqlOrReplace orReplace, Token procedure) {
            return new Miberia.Hv.Sql.Ast.HvCreateProcedureStart(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), orReplace, ToProcedureProcKeyword(procedure));
        }

        /// <summary>
        /// This is the ALTER form and has no OR REPLACE slot, unlike the CREATE form.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvAlterProcedureStart CreateAlterProcedureStart(Token alter, Token procedure) {
            return new Miberia.Hv.Sql.Ast.HvAlterProcedureStart(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToProcedureProcKeyword(procedure));
        }

        /// <summary>
        /// REPLACE maps to the AnsiSql REPLACE keyword, and the procedure word is resolved the same
        /// way as in the CREATE and ALTER forms.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvReplaceProcedureStart CreateReplaceProcedureStart(Token replace, Token procedure) {
            return new Miberia.Hv.Sql.Ast.HvReplaceProcedureStart(ToAtom(replace, Miberia.AnsiSql.AST.Keyword.REPLACE), ToProcedureProcKeyword(procedure));
        }

        /// <summary>
        /// Both IN and OUT become atoms, giving the combined parameter mode.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvInAndOutParameterMode CreateInAndOutParameterMode(Token inToken, Token outToken) {
            return new Miberia.Hv.Sql.Ast.HvInAndOutParameterMode(ToAtom(inToken, Miberia.AnsiSql.AST.Keyword.In), ToAtom(outToken, Miberia.AnsiSql.AST.Keyword.Out));
        }

        /// <summary>
        /// Wraps only the IS token that opens the routine body.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvRoutineBodyStartIs CreateRoutineBodyStartIs(Token tkis) {
            return new Miberia.Hv.Sql.Ast.HvRoutineBodyStartIs(ToAtom(tkis, Miberia.AnsiSql.AST.Keyword.Is));
        }

        /// <summary>
        /// A routine body is built either from a statement here or from an expression in
        /// CreateRoutineBodyExpr.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvRoutineBodyStat CreateRoutineBodyStat(Miberia.AnsiSql.AST.ISqlStatement stat) {
            return new Miberia.Hv.Sql.Ast.HvRoutineBodyStat(stat);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvRoutineBodyExpr CreateRoutineBodyExpr(Miberia.AnsiSql.AST.SqlExpr expr) {
            return new Miberia.Hv.Sql.Ast.HvRoutineBodyExpr(expr);
        }

        /// <summary>
        /// The start options are turned into a sequence without separators.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvAlterFunctionStart CreateAlterFunctionStart(Token alter, Token function, IList<Miberia.AnsiSql.AST.SqlStartOption> options) {
            return new Miberia.Hv.Sql.Ast.HvAlterFunctionStart(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(function, Miberia.AnsiSql.AST.Keyword.Function), options.ToSeq());
        }

        protected virtual Miberia.Hv.Sql.Ast.HvReplaceFunctionStart CreateReplaceFunctionStart(Token replace, Token function, IList<Miberia.AnsiSql.AST.SqlStartOption> options) {
            return new Miberia.Hv.Sql.Ast.HvReplaceFunctionStart(ToAtom(replace, Miberia.AnsiSql.AST.Keyword.REPLACE), ToAtom(function, Miberia.AnsiSql.AST.Keyword.Function), options.ToSeq());
        }

        /// <summary>
        /// This multi-line declaration keeps an optional CONSTANT atom, the type, the not-null
        /// clause and the assignment, each passed in by the caller.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvLocalVariableDeclare CreateLocalVariableDeclare(Miberia.AnsiSql.AST.SqlNameList names, Token constant, Miberia.AnsiSql.AST.SqlTypeAttribute type, Miberia.AnsiSql.AST.SqlNotNullClause notnull, Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression localVariableAssignExpression) {
            return new Miberia.Hv.Sql.Ast.HvLocalVariableDeclare(names, ToAtom(constant, Miberia.AnsiSql.AST.Keyword.Constant), type, notnull, localVariableAssignExpression);
        }

        /// <summary>
        /// The single-line form has an AS atom in place of CONSTANT and has no not-null clause.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvLocalVariableDeclareSingleLine CreateLocalVariableDeclareSingleLine(Miberia.AnsiSql.AST.SqlNameList names, Token ass, Miberia.AnsiSql.AST.SqlTypeAttribute type, Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression localVariableAssignExpression) {
            return new Miberia.Hv.Sql.Ast.HvLocalVariableDeclareSingleLine(names, ToAtom(ass, Miberia.AnsiSql.AST.Keyword.Aas), type, localVariableAssignExpression);
        }

        protected virtual Miberia.Hv.Sql.Ast.HvSetStatement CreateSetStatement(Token set, IList<Miberia.Hv.Sql.Ast.HvSetItem> items, IList<Token> commas) {
            // Each set item is paired with its separating comma, so two items come with one comma.
            return new Miberia.Hv.Sql.Ast.HvSetStatement(ToAtom(set, Miberia.AnsiSql.AST.Keyword.Set), ToCommaSeq(items, commas));
        }

        protected virtual Miberia.Hv.Sql.Ast.HvLocalVariableSet CreateLocalVariableSet(Miberia.AnsiSql.AST.SqlName name, Token assi, Miberia.AnsiSql.AST.SqlExpr expression) {
            // The assignment token becomes an Operator.Assign atom, not a keyword, between the
            // variable name and its value expression.
            return new Miberia.Hv.Sql.Ast.HvLocalVariableSet(name, ToAtom(assi, Miberia.AnsiSql.AST.Operator.Assign), expression);
        }


    }
}
