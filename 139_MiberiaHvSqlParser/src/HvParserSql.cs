/*
 * Factory methods for a partial Hive-dialect parser class that turn grammar tokens and
 * already-built child nodes into Hive AST nodes. Most fixed words are wrapped by ToAtom with a set
 * ANSI or Hive keyword, punctuator or operator. Words that can take several spellings are resolved
 * through mapper.GetKeyword, keyed by an enum name, together with metadata from
 * CreateAtomMetadata. Lists and their separating commas are paired by ToCommaSeq. The overrides
 * send the `!` operator and tokens of kind _HVNAMEREPLACEMENT to Hive nodes and pass every other
 * input to the base SqlParser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using SqlKeyword = Miberia.AnsiSql.AST.Keyword;
using HvKeyword = Miberia.Hv.Sql.Ast.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using HvOperator = Miberia.Hv.Sql.Ast.Operator;

namespace Miberia.Hv.Sql.Parser
{
	public partial class HvParser : SqlParser
	{
		/// <summary>
		/// Builds the parenthesised multi-variable assignment: both parenthesis pairs become
		/// Lpar/Rpar atoms, the assignment token is stored as Operator.Equals, and the value list
		/// is joined with its commas by ToCommaSeq. The name list is passed through unchanged.
		/// </summary>
		protected virtual HvLocalVariableSetParen 
		CreateLocalVariableSetParen(Token lpar, SqlNameList names, Token rpar, Token assi, Token lpar2, IList<SqlExpr> items, IList<Token> commas, Token rpar2)
		{
            return new HvLocalVariableSetParen(
						ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), 
						names,
                        ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), 
                        ToAtom(assi, Operator.Equals), 
	                    ToAtom(lpar2, Miberia.AnsiSql.AST.Punctuator.Lpar), 
						ToCommaSeq(items, commas),
                        ToAtom(rpar2, Miberia.AnsiSql.AST.Punctuator.Rpar)
						);
		}

        protected virtual HvAssignmentStat
        CreateAssignmentStat(SqlName name, SqlLocalVariableAssignExpression expr)
        {
            return new HvAssignmentStat(name, expr);
        }

		/// <summary>
		/// The pr argument carries either the PROCEDURE form or the RESULT SET form, built by the
		/// two factories below. The cursor name and the locator name are stored as given.
		/// </summary>
		protected virtual HvAllocateCursor 
		CreateAllocateCursorDB2(Token allocate, SqlName cursorname, Token cursor, Token _for, HvAllocateCursorProcedureOrResult pr, SqlName locatername)
		{
			return new HvAllocateCursor(
				ToAtom(allocate, Ast.Keyword.Allocate),
                cursorname,
				ToAtom(cursor, Ast.Keyword.Cursor),
				ToAtom(_for, Ast.Keyword.For),
				pr,
				locatername
				);
		}

		protected virtual HvAllocateCursorProcedure 
		CreateAllocateCursorProcedure(Token procedure)
		{
			return new HvAllocateCursorProcedure(ToAtom(procedure, Ast.Keyword.Procedure));
		}

		/// <summary>
		/// RESULT SET arrives as two separate tokens, and each is mapped to its own Hive keyword
		/// atom.
		/// </summary>
		protected virtual HvAllocateCursorResult 
		CreateAllocateCursorResult(Token result, Token set)
		{
			return new HvAllocateCursorResult(ToAtom(result, Ast.Keyword.Result), ToAtom(set, Ast.Keyword.Set));
		}

        /// <summary>
        /// The AS/IS token goes through ToAsOrIsKeyword, because either word may appear there and a
        /// single fixed keyword would not fit both. Option.Empty fills the final constructor slot.
        /// </summary>
        protected virtual ISqlTopLevelStatement
        CreateCursorDeclare(Token tkDeclare, SqlName name, SqlCursorProperties cp, Token tkFor, Token asoris, SqlCursorSetQueryOrName setQueryOrName, SqlExpr expr)
        {
            return new Miberia.Hv.Sql.Ast.HvCursorDeclare(ToAtom(tkDeclare, Miberia.AnsiSql.AST.Keyword.Declare), name, cp, ToAtom(tkFor, Miberia.AnsiSql.AST.Keyword.For), ToAsOrIsKeyword(asoris), setQueryOrName, expr, Option.Empty);
        }

	    /// <summary>
	    /// Unlike the declare above, the cursor name here goes through ToReferencedName. The
	    /// optional FOR part is an HvQueryOrExpression built by CreateCursorQuery or
	    /// CreateCursorExpression.
	    /// </summary>
	    protected virtual ISqlTopLevelStatement
	    CreateOpenStatement(Token tkOpen, SqlName name, Token tkf, HvQueryOrExpression queryorexpr)
	    {
	        return new HvOpenStatement(ToAtom(tkOpen, Miberia.AnsiSql.AST.Keyword.Open), ToReferencedName(name), ToAtom(tkf, Ast.Keyword.For), queryorexpr, Option.Empty);
	    }
	    protected virtual HvQuery
	    CreateCursorQuery(ISqlQuery query)
	    {
	        return new HvQuery(query);
	    }

	    protected virtual HvExpression
	    CreateCursorExpression(SqlExpr expr)
	    {
	        return new HvExpression(expr);
	    }

        /// <summary>
        /// Only a token of kind _EXCLAMATIONMARK becomes the Hive NotSymbol node. Any other unary
        /// operator, such as a leading minus, gets the base parser's handling.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlExpr
        ToUnaryOperation(Token op, SqlExpr expr)
        {
            if (op.kind == Miberia.AnsiSql.Parser.Tokens._EXCLAMATIONMARK)
            {
                return new Ast.HvNotSymbolOperator(ToAtom(op, Ast.Operator.NotSymbol), expr);
            }
            return base.ToUnaryOperation(op, expr);
        }

		protected virtual Ast.HvTypeAttributeAccess
		CreateTypeAttributeAccess(SqlName name, Token perc, Token rowTypeType)
		{
			return new Ast.HvTypeAttributeAccess(
				name, 
				ToAtom(perc, Miberia.AnsiSql.AST.Punctuator.Percent),
				ToRowTypeTypeKeyword(rowTypeType)
				);
		}

		/// <summary>
		/// Returns null when the suffix token is absent, so the attribute node can be built without
		/// it. Otherwise the token text, the enum value looked up by the enum's type name, and the
		/// metadata produced from a fresh AtomMetadata make up the keyword atom.
		/// </summary>
		private Ast.HvRowTypeTypeKeyword 
		ToRowTypeTypeKeyword(Token rowTypeType)
		{
			if (rowTypeType == null) return null;
            string hvEnum = typeof(HvRowTypeTypeKeywords).Name;
			AtomMetadata metadata = new AtomMetadata();
			return new HvRowTypeTypeKeyword(
				rowTypeType.val,
				mapper.GetKeyword<HvRowTypeTypeKeywords>(rowTypeType, hvEnum),
				ref CreateAtomMetadata(rowTypeType, ref metadata, false));
		}

		/// <summary>
		/// The name, the percent sign and the attribute word are kept in source order. The
		/// attribute word is resolved by ToCursorAttributeKeyword below, which returns null when
		/// there is no attribute token.
		/// </summary>
		protected virtual Ast.HvCursorNameAttribute
		CreateCursorNameAttribute(SqlName name, Token perc, Token attribute)
		{
			return new Ast.HvCursorNameAttribute(
				name, 
				ToAtom(perc, Miberia.AnsiSql.AST.Punctuator.Percent),
				ToCursorAttributeKeyword(attribute)
				);
		}

		/// <summary>
		/// Follows the same lookup pattern as ToRowTypeTypeKeyword, but resolves against
		/// HvCursorAttributeKeywords.
		/// </summary>
		private Ast.HvCursorAttributeKeyword
		ToCursorAttributeKeyword(Token attribute)
		{
			if(attribute == null)return null;
			string hvEnum = typeof(HvCursorAttributeKeywords).Name;
			AtomMetadata metadata = new AtomMetadata();
			return new HvCursorAttributeKeyword(
				attribute.val, 
				mapper.GetKeyword<HvCursorAttributeKeywords>(attribute, hvEnum),
				ref CreateAtomMetadata(attribute, ref metadata, false)
				);
		}

        protected virtual Ast.HvUseDatabase CreateUseDatabase(Token tkuse, SqlName name)
        {
            return new Ast.HvUseDatabase(ToAtom(tkuse, Miberia.AnsiSql.AST.Keyword.Use), name);
        }

		/// <summary>
		/// The FOR, ALL and COLUMNS tokens each get a fixed ANSI keyword, and the name list is
		/// stored alongside them.
		/// </summary>
		protected virtual Ast.HvForClause CreateForClause(Token tkfor, Token tkall, Token tkcolumns, SqlNameList nameList)
		{
			return new Ast.HvForClause(
				ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For), 
				ToAtom(tkall, Miberia.AnsiSql.AST.Keyword.All), 
				ToAtom(tkcolumns, Miberia.AnsiSql.AST.Keyword.Columns), 
				nameList
			);
		}

		/// <summary>
		/// Wraps the FOR clause produced by CreateForClause under the COMPUTE and STATISTICS
		/// keywords.
		/// </summary>
		protected virtual Ast.HvComputeStatistics CreateComputeStatistics(Token tkcompute,Token tkstatistics,Ast.HvForClause forClause)
		{
			return new Ast.HvComputeStatistics
				(
					ToAtom(tkcompute, Miberia.AnsiSql.AST.Keyword.Compute), 
					ToAtom(tkstatistics, Miberia.AnsiSql.AST.Keyword.Statistics), 
					forClause
				);
		}

		/// <summary>
		/// COMPUTE uses the ANSI keyword, while STATS uses the Hive keyword set. The table-sample
		/// clause and the column list are stored as given.
		/// </summary>
		protected virtual Ast.HvComputeStats CreateComputeStats(Token tkcompute, Token tkstats, SqlName name, SqlColumnNameList columnNameList, SqlTableSampleClause tableSampleClause)
		{
			return new Ast.HvComputeStats
				(
					ToAtom(tkcompute, Miberia.AnsiSql.AST.Keyword.Compute), 
					ToAtom(tkstats, Ast.Keyword.Stats), 
					name, 
					columnNameList, 
					tableSampleClause
				);
		}

		/// <summary>
		/// Combines the table name, an optional partition clause and the compute-statistics node
		/// from CreateComputeStatistics into one ANALYZE TABLE node.
		/// </summary>
		protected virtual Ast.HvAnalyzeTable CreateAnalyzeTable(Token tkanalyze, Token tktable, SqlName name, Ast.HvPartitionClause partitionClause, Ast.HvComputeStatistics computeStatistics)
		{
            return new Ast.HvAnalyzeTable(ToAtom(tkanalyze, Miberia.AnsiSql.AST.Keyword.Analyze),
                                      ToAtom(tktable, Miberia.AnsiSql.AST.Keyword.Table),
                                      name, partitionClause, computeStatistics);
		}

		protected virtual HvRefresh CreateRefresh(Token tkRefresh, SqlName name, HvPartitionClause partitionClause)
		{
			return new HvRefresh(ToAtom(tkRefresh, Miberia.AnsiSql.AST.Keyword.Refresh),
				name, partitionClause);
		}

		protected virtual HvInvalidateMetadata CreateInvalidateMetadata(Token tkinvalidate, Token tkmetadata, SqlName name)
		{
			return new HvInvalidateMetadata(ToAtom(tkinvalidate, Ast.Keyword.Invalidate),
				ToAtom(tkmetadata, Ast.Keyword.Metadata),
				name);
		}

		protected virtual HvShowPartitions CreateShowPartitions(Token tkshow, Token tkpartitions, SqlName name,
			Ast.HvPartitionClause partitionClause, SqlWhereClause whereClause, SqlOrderBy orderBy,
			SqlLimitClause limitClause)
		{
			return new HvShowPartitions(ToAtom(tkshow, Miberia.AnsiSql.AST.Keyword.Show),
				ToAtom(tkpartitions, Miberia.AnsiSql.AST.Keyword.Partition), 
				name, 
				partitionClause, 
				whereClause, 
				orderBy,
				limitClause);
		}

		/// <summary>
		/// The expression and name come first, and then the AS clauses are joined with their commas
		/// by ToCommaSeq.
		/// </summary>
		protected virtual HvLateralView CreateLateralView(Token tklateral, Token tkview, SqlExpr expr, SqlName name, IList<SqlAsClause> asClauses, IList<Token> commas)
		{
			return new HvLateralView(ToAtom(tklateral, Miberia.AnsiSql.AST.Keyword.Lateral), 
				ToAtom(tkview, Miberia.AnsiSql.AST.Keyword.View),
				expr,
				name,
				ToCommaSeq(asClauses, commas)
				);
		}

		/// <summary>
		/// Returns null for an absent token. Otherwise it resolves the word against
		/// HvDbSchemaConnectorKeywords, using the same mapper and metadata steps as the other
		/// keyword converters.
		/// </summary>
		private HvDbSchemaConnectorKeyword 
		ToDatabaseSchemaKeyword(Token keyword)
		{
			if (keyword == null) return null;
            string hvEnum = typeof(HvDbSchemaConnectorKeywords).Name;
			AtomMetadata metadata = new AtomMetadata();
			return new HvDbSchemaConnectorKeyword(
				keyword.val,
				mapper.GetKeyword<HvDbSchemaConnectorKeywords>(keyword, hvEnum),
				ref CreateAtomMetadata(keyword, ref metadata, false));
		}

		/// <summary>
		/// Same pattern as the method above, resolved against HvExtendedFormattedKeywords. Null in
		/// gives null out.
		/// </summary>
		private HvExtendedFormattedKeyword
		ToExtendedFormattedKeyword(Token keyword)
		{
			if(keyword == null) return null;
			string hvEnum = typeof(HvExtendedFormattedKeywords).Name;
			AtomMetadata metadata = new AtomMetadata();
			return new HvExtendedFormattedKeyword(
				keyword.val, 
				mapper.GetKeyword<HvExtendedFormattedKeywords>(keyword, hvEnum), 
				ref CreateAtomMetadata(keyword, ref metadata, false));
		}

		/// <summary>
		/// The middle keyword is converted by ToDatabaseSchemaKeyword rather than ToAtom, because
		/// it is looked up in an enum instead of being fixed.
		/// </summary>
		protected virtual HvDescribeDatabase
		CreateDescribeDatabase(Token tkDescribe, Token keyword, Token tkExtended, SqlName name)
		{
			return new HvDescribeDatabase(
				ToAtom(tkDescribe, Miberia.AnsiSql.AST.Keyword.Describe),
				ToDatabaseSchemaKeyword(keyword),
				ToAtom(tkExtended, Ast.Keyword.Extended),
				name
				);
		}

		/// <summary>
		/// The optional modifier is resolved by ToExtendedFormattedKeyword, and the partition
		/// clause and column name are stored as given.
		/// </summary>
		protected virtual HvDescribeTable
		CreateDescribeTable(Token tkDescribe, Token keyword, SqlName tableName, HvPartitionClause partitionClause, SqlName columnName)
		{
			return new HvDescribeTable(
				ToAtom(tkDescribe, Miberia.AnsiSql.AST.Keyword.Describe),
				ToExtendedFormattedKeyword(keyword), 
				tableName, 
				partitionClause, 
				columnName
				);
		}

		/// <summary>
		/// Stores the parts in token order: a leading sign, the DoubleX keyword, a colon, a second
		/// sign giving the boolean status, and then the flag name.
		/// </summary>
		protected virtual HvJvmBooleanFlag
		CreateJvmBooleanFlag(SqlSign sign, Token doubleX, Token colon, SqlSign booleanStatus, SqlName flagName)
		{
			return new HvJvmBooleanFlag(
				sign,
				ToAtom(doubleX, Ast.Keyword.DoubleX),
				ToAtom(colon, Miberia.AnsiSql.AST.Punctuator.Colon),
				booleanStatus,
				flagName
				);
		}

		protected virtual HvJvmCustomFlag CreateJvmCustomFlag(SqlSign sign, SqlName name)
		{
			return new HvJvmCustomFlag(sign, name);
		}

		/// <summary>
		/// Converts the parsed flag list to the sequence type the node stores, keeping the order of
		/// the elements.
		/// </summary>
		protected virtual HvJvmFlagListExpr
		CreateJvmFlagListExpr(IList<IHvJvmFlag> elements)
		{
			return new HvJvmFlagListExpr(elements.ToSeq());
		}

		protected virtual HvIgnoreProtection
		CreateIgnoreProtection(Token tkIgnore, Token tkProtection)
		{
			return new HvIgnoreProtection(
				ToAtom(tkIgnore, Miberia.AnsiSql.AST.Keyword.Ignore),
				ToAtom(tkProtection, Ast.Keyword.Protection)
				);
		}

		/// <summary>
		/// The partition clauses are joined with their commas by ToCommaSeq. The IGNORE PROTECTION
		/// node comes prebuilt from CreateIgnoreProtection, and PURGE becomes an ANSI keyword atom.
		/// </summary>
		protected virtual HvDropPartition
		CreateDropPartition(Token tkDrop, SqlIfNotExists ifNotExists, IList<HvPartitionClause> values, IList<Token> commas0, HvIgnoreProtection ignoreProtection, Token tkPurge)
		{
			return new HvDropPartition(
				ToAtom(tkDrop, Miberia.AnsiSql.AST.Keyword.Drop),
				ifNotExists,
				ToCommaSeq(values, commas0),
				ignoreProtection,
				ToAtom(tkPurge, Miberia.AnsiSql.AST.Keyword.Purge)
				);
		}
		
		/// <summary>
		/// Unlike the other keyword converters, this method has no null guard, so the caller must
		/// pass a token. The enum name is a string literal that has to match the
		/// HvRecordReaderOrWriter type name.
		/// </summary>
		protected HvRecordReaderOrWriterKeyword CreateRecordReaderOrWriterKeyword(Token keyword)
		{
			AtomMetadata metadata = new AtomMetadata(); 
			return new HvRecordReaderOrWriterKeyword(
				keyword.val,
				mapper.GetKeyword<HvRecordReaderOrWriter>(keyword, "HvRecordReaderOrWriter"), 
				ref CreateAtomMetadata(keyword, ref metadata, false));
		}

		protected HvRecordReaderWriterClass CreateRecordReaderWriterClass(HvRecordReaderOrWriterKeyword readerOrWriterKeyword, SqlLiteral className)
		{
			return new HvRecordReaderWriterClass(readerOrWriterKeyword, className);
		}

		protected HvGlobalStartOption CreateGlobalStartOption(Token globalKeyword)
		{
			return new HvGlobalStartOption(ToAtom(globalKeyword, Miberia.AnsiSql.AST.Keyword.Global));
		}

        /// <summary>
        /// Tokens of kind _HVNAMEREPLACEMENT become name-replacement nodes. Every other name token
        /// goes to the base parser.
        /// </summary>
        protected override SqlName CreateAstName(Token name)
        {
            if (!name.kind.Equals(Tokens._HVNAMEREPLACEMENT))
            {
                return base.CreateAstName(name);
            }
            return CreateNameReplacement(name);
        }

        /// <summary>
        /// Applies the same rule as CreateAstName, but for names used as expressions, so a
        /// replacement token gives a replacement expression node.
        /// </summary>
        protected override SqlExprName CreateAstNameExpr(Token name)
        {
            if (!name.kind.Equals(Tokens._HVNAMEREPLACEMENT))
            {
                return base.CreateAstNameExpr(name);
            }
            return CreateNameReplacementExpr(name);
        }

		/// <summary>
		/// The enum name is written as a string literal here rather than read from typeof, so it
		/// has to be kept equal to the HvSetUnsetKeywords type name by hand.
		/// </summary>
		protected virtual HvSetUnsetKeyword ToSetUnsetKeyword(Token keyword)
		{
			if (keyword == null) return null;
            string hvEnum = "HvSetUnsetKeywords";
			AtomMetadata metadata = new AtomMetadata();
			return new HvSetUnsetKeyword(
				keyword.val,
				mapper.GetKeyword<HvSetUnsetKeywords>(keyword, hvEnum),
				ref CreateAtomMetadata(keyword, ref metadata, false));
		}

		protected virtual HvSetTableProperties
		CreateSetTableProperties(HvSetUnsetKeyword setUnsetKeyword, HvTableProperties tableProperties)
		{
			return new HvSetTableProperties(setUnsetKeyword, tableProperties);
		}

		/// <summary>
		/// Each token becomes its own keyword atom, and the file path expression is stored as
		/// parsed. The target table name goes through ToReferencedName.
		/// </summary>
		protected virtual Ast.HvLoadData
		CreateLoadData(Token load, Token data, Token local, Token inpath, SqlExpr filePath, Token overwrite, Token into, Token table, SqlName tableName)
		{
			return new HvLoadData(
				ToAtom(load, Ast.Keyword.Load),
				ToAtom(data, Miberia.AnsiSql.AST.Keyword.Data),
				ToAtom(local, Miberia.AnsiSql.AST.Keyword.Local),
				ToAtom(inpath, Ast.Keyword.Inpath),
				filePath,
				ToAtom(overwrite, Miberia.AnsiSql.AST.Keyword.Overwrite),
				ToAtom(into, Miberia.AnsiSql.AST.Keyword.Into),
				ToAtom(table, Miberia.AnsiSql.AST.Keyword.Table),
				ToReferencedName(tableName)
				);
		}

        /// <summary>
        /// Binary builders that keep the left and right operands and store the operator token as a
        /// fixed Hive operator atom, here Div.
        /// </summary>
        protected SqlExpr CreateIntegerDivision(SqlExpr left, Token oper, SqlExpr right) { return new HvDivExpr(left, this.ToAtom(oper, Ast.Operator.Div), right); }
        protected SqlExpr CreateBitwiseExpr(SqlExpr left, Token oper, SqlExpr right) { return new HvBitwiseExpr(left, this.ToAtom(oper, Ast.Operator.Caret), right); }
        protected SqlExpr CreateDoubleEqualExpr(SqlExpr left, Token oper, SqlExpr right) { return new HvDoubleEqlExpr(left, this.ToAtom(oper, Ast.Operator.DoubleEqual), right); }
        /// <summary>
        /// The `=` token gets the Hive HvEqualExpr node with the ANSI Equals operator.
        /// </summary>
        protected SqlExpr CreateHvEquals(SqlExpr left, Token oper, SqlExpr right) { return new HvEqualExpr(left, this.ToAtom(oper, Ast.Operator.Equals), right); }
        // Added: the two builders HvParser.MultiplicativeExpression (HvParser.StartOptionAndLoadData.cs) calls but the first
        // commit does not hold; REGEXP builds its Hive node, and % the remainder node the base parser
        // builds for it.
        protected SqlExpr CreateRegexpExpr(SqlExpr left, Token oper, SqlExpr right) { return new HvRegexp(left, this.ToAtom(oper, Ast.Operator.Regexp), right); }
        /// <summary>
        /// The original % token is passed on unchanged to the base CreateMultiplicativeExpr.
        /// </summary>
        protected SqlExpr CreateRemainderExpr(SqlExpr left, Token oper, SqlExpr right) { return CreateMultiplicativeExpr(left, oper, right); }
	}
}
