/*
 * Builds Snowflake-dialect syntax tree nodes from tokens and sub-nodes that the parser has already
 * built. Each method wraps its keyword, operator and punctuator tokens into atoms tagged with the
 * expected ANSI or Snowflake keyword via ToAtom. It turns incoming lists into sequences and passes
 * everything in source order to the matching node constructor. The methods keep no state of their
 * own. Several return an ANSI base type, so Snowflake nodes stand wherever the inherited SqlParser
 * expects the generic node.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using SfKeyword = Miberia.SnowFlake.Sql.Ast.Keyword;

namespace Miberia.SnowFlake.Parser;

public partial class SfParser : SqlParser
{
	/// <summary>
	/// Builds the Snowflake CREATE SEQUENCE node but returns it as the ANSI base type. The option
	/// list is converted with ToSeq, and the comment clause is passed through unchanged.
	/// </summary>
	SqlSequenceGeneratorDefinition CreateSequenceGeneratorDefinition
		(Token createToken,
         SqlStartOption startOption,
         Token sequenceToken,
         SqlIfNotExists ifNotExists,
         SqlName name,
         Token withToken,
         IList<ISqlCommonSequenceGeneratorOption> sequenceGeneratorOptions,
         SfCommentClause CommentClause)
   {
			var create = ToAtom(createToken, Keyword.Create);
			var sequence = ToAtom(sequenceToken, Keyword.Sequence_);
			var with = ToAtom(withToken, Keyword.With);

			return new SfCreateSequence(
				create,
				startOption,
				sequence,
				ifNotExists,
				name,
				with,
				sequenceGeneratorOptions.ToSeq(),
				CommentClause);
   }


		/// <summary>
		/// Shapes the START WITH option from the START and WITH keyword tokens, an assignment
		/// operator token and the start value. The assign token is wrapped with the ANSI Assign
		/// operator, not a keyword.
		/// </summary>
		SqlSequenceGeneratorStartWithOption CreateSequenceGeneratorStartWithOption(
			Token startToken,
			Token withToken,
			Token assignToken,
			SqlSequenceGeneratorStartValue sequenceGeneratorStartValue)
		{
			var start = ToAtom(startToken, Keyword.Startt);
			var with = ToAtom(withToken, Keyword.With);
			var assign = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);

			return new SfSequenceGeneratorStartWithOption(
				start,
				with,
				assign,
				sequenceGeneratorStartValue);
		}
	

		/// <summary>
		/// Mirrors the START WITH builder for INCREMENT BY, pairing the two keyword atoms and an
		/// Assign operator atom with the increment value.
		/// </summary>
		SqlSequenceGeneratorIncrementByOption CreateSequenceGeneratorIncrementByOption(
			Token incrementToken,
			Token byToken,
			Token assignToken,
			SqlSequenceGeneratorIncrement sequenceGeneratorIncrement)
		{
			var increment = ToAtom(incrementToken, Keyword.Increment);
			var by = ToAtom(byToken, Keyword.By);
			var assign = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);

			return new SfSequenceGeneratorIncrementByOption(
				increment,
				by,
				assign,
				sequenceGeneratorIncrement);
		}

		/// <summary>
		/// Turns the GEOGRAPHY-style token into a simple data type through its type alias, passing
		/// null as the second argument.
		/// </summary>
		SqlDataType CreateGeospatialType(Token geographyToken)
		{
			return CreateSimpleDataType(ToSqlTypeAlias(geographyToken), null);
		}


		/// <summary>
		/// Follows the same path as CreateGeospatialType, so geometry and geography types differ
		/// only by the token text carried in the alias.
		/// </summary>
		SqlDataType CreateGeometryType(Token geometryToken)
		{
			return CreateSimpleDataType(ToSqlTypeAlias(geometryToken), null);
		}

		/// <summary>
		/// Treats the result-set token as the name of a user-defined type, not a built-in simple
		/// type.
		/// </summary>
		SqlDataType CreateResultsetType(Token resultsetToken)
		{
			return CreateUserDefinedType(CreateSimpleName(resultsetToken));
		}

		/// <summary>
		/// Handled like CreateResultsetType: the token becomes a simple name wrapped as a
		/// user-defined type.
		/// </summary>
		SqlDataType CreateExceptionType(Token exceptionToken)
		{
			return CreateUserDefinedType(CreateSimpleName(exceptionToken));
		}
	

		/// <summary>
		/// The time-travel clause stays an Option, so a clone without AT or BEFORE reaches the node
		/// as an empty option.
		/// </summary>
		SfCloneStatement CreateCloneStatement(
			Token cloneToken,
			SqlName sourceName,
			Option<SfAtBeforeTimeTravel> atBeforeTimeTravel)
		{
			var clone = ToAtom(cloneToken, Keyword.Clone);
			return new SfCloneStatement(clone, sourceName, atBeforeTimeTravel);
		}
	

		/// <summary>
		/// Shares its token layout with CreateCreateSchema below; only the object keyword and the
		/// name node type differ.
		/// </summary>
		SfCreateStandardDatabase CreateStandardDatabase(
			Token createToken,
			SqlOrReplace orReplace,
			Token transientToken,
			Token databaseToken,
			SqlIfNotExists ifNotExists,
			SqlName databaseName,
			IList<ISqlDdlOption> configurationElements)
		{
			var create = ToAtom(createToken, Keyword.Create);
			// The transient token is tagged with the Snowflake keyword set, while CREATE and
			// DATABASE use the ANSI set.
			var trans = ToAtom(transientToken, SfKeyword.Transient);
			var database = ToAtom(databaseToken, Keyword.Database);

			return new SfCreateStandardDatabase(
				create,
				orReplace,
				trans,
				database,
				ifNotExists,
				databaseName,
				configurationElements.ToSeq());
		}

		SfCreateSchema CreateCreateSchema(
			Token createToken,
			SqlOrReplace orReplace,
			Token transientToken,
			Token schemaToken,
			SqlIfNotExists ifNotExists,
			SqlSchemaNameClause schemaName,
			IList<ISqlDdlOption> configurationElements)
		{
			var create = ToAtom(createToken, Keyword.Create);
			var trans = ToAtom(transientToken, SfKeyword.Transient);
			var schema = ToAtom(schemaToken, Keyword.Schema);

			return new SfCreateSchema(
				create,
				orReplace,
				trans,
				schema,
				ifNotExists,
				schemaName,
				configurationElements.ToSeq());
		}

		/// <summary>
		/// Assembles the WITH MANAGED ACCESS schema clause; MANAGED comes from the Snowflake
		/// keyword set and the other two come from the ANSI set.
		/// </summary>
		SfWithManagedAccess CreateWithManagedAccess(
			Token withToken,
			Token managedToken,
			Token accessToken)
		{
			var with = ToAtom(withToken, Keyword.With);
			var manage = ToAtom(managedToken, SfKeyword.Managed);
			var access = ToAtom(accessToken, Keyword.Access);

			return new SfWithManagedAccess(
				with,
				manage,
				access);
		}
	

		/// <summary>
		/// The stream source, source name and time-travel clause go into the node in the order they
		/// appear after ON, followed by the table options as a sequence.
		/// </summary>
		SfCreateStream CreateCreateStream(
			Token createToken,
			SqlOrReplace orReplace,
			Token streamToken,
			SqlIfNotExists ifNotExists,
			SqlName name,
			SfCopyGrants copyGrants,
			Token onToken,
			SfCreateStreamSource streamSource,
			SqlName sourceName,
			SfAtBeforeTimeTravel atBeforeTimeTravel,
			IList<ISqlCreateTableOption> configurationElements)
		{
			var create = ToAtom(createToken, Keyword.Create);
			var stream = ToAtom(streamToken, SfKeyword.Stream);
			var on = ToAtom(onToken, Keyword.On);

			return new SfCreateStream(
				create,
				orReplace,
				stream,
				ifNotExists,
				name,
				copyGrants,
				on,
				streamSource,
				sourceName,
				atBeforeTimeTravel,
				configurationElements.ToSeq());
		}
	

		/// <summary>
		/// The temporary atom is built after the stage atom, but the constructor still receives it
		/// before STAGE, matching the statement's word order.
		/// </summary>
		SfCreateStage CreateCreateStage(
			Token createToken,
			SqlOrReplace orReplace,
			Token temporary,
			Token stageToken,
			SqlIfNotExists ifNotExists,
			SqlName name,
			IList<ISfStageOption> configurationElements)
		{
			var create = ToAtom(createToken, Keyword.Create);
			var stage = ToAtom(stageToken, SfKeyword.Stage);
			var temp = ToAtom(temporary, Keyword.Temporary);

			return new SfCreateStage(
				create,
				orReplace,
				temp,
				stage,
				ifNotExists,
				name,
				configurationElements.ToSeq());
		}
	

		/// <summary>
		/// Options arrive as name and expression pairs and go straight into a sequence, with no
		/// check for duplicates.
		/// </summary>
		SfCreateStorageIntegration CreateCreateStorageIntegration(
			Token createToken,
			Token storageToken,
			Token integrationToken,
			SqlIfNotExists ifNotExists,
			SqlName name,
			IList<SqlNameExprValue> options)
		{
			var create = ToAtom(createToken, Keyword.Create);
			var st = ToAtom(storageToken, SfKeyword.Storage);
			var intes = ToAtom(integrationToken, SfKeyword.Integration);


			return new SfCreateStorageIntegration(create,
				st,
				intes,
				ifNotExists,
				name,
				options.ToSeq());
		}
	

		/// <summary>
		/// Marks a stream whose source is an external table, keeping both the EXTERNAL and TABLE
		/// atoms.
		/// </summary>
		SfCreateStreamSource CreateCreateStreamSourceTable(Token externalToken, Token tableToken)
		{
			var ext = ToAtom(externalToken, Keyword.External);
			var tbl = ToAtom(tableToken, Keyword.Table);

			return new SfCreateStreamSourceTable(ext, tbl);
		}

		/// <summary>
		/// The stage variant of a stream source carries only the single STAGE atom.
		/// </summary>
		SfCreateStreamSource CreateCreateStreamSourceStage(Token stageToken)
		{
			return new SfCreateStreamSourceStage(ToAtom(stageToken, SfKeyword.Stage));
		}

		/// <summary>
		/// The policy body, holding the signature and mask expression, is built separately by
		/// CreateSfMaskingPolicyBody and attached after the AS atom.
		/// </summary>
		SfCreateMaskingPolicy CreateSfCreateMaskingPolicy(
			Token createToken,
			SqlOrReplace orReplace,
			Token maskingToken,
			Token policyToken,
			SqlIfNotExists ifNotExists,
			SqlName name,
			Token aasToken,
			SfMaskingPolicyBody body)
		{
			var create = ToAtom(createToken, Keyword.Create);
			var masking = ToAtom(maskingToken, SfKeyword.Masking);
			var policy = ToAtom(policyToken, Keyword.Policy);
			var aas = ToAtom(aasToken, Keyword.Aas);

			return new SfCreateMaskingPolicy
				(create,
				orReplace,
				masking,
				policy,
				ifNotExists,
				name,
				aas,
				body);
		}
	

		/// <summary>
		/// ToCommaSeq pairs the argument declarations with the separating comma tokens; for two
		/// arguments, that means two items and one comma.
		/// </summary>
		SfMaskingPolicyBody CreateSfMaskingPolicyBody(Token lpar,
			IList<SfNameDataType> nameDataTypes,
			IList<Token> commas,
			Token rpar,
			Token returnsToken,
			SqlDataType argTypeToMask,
			Token arrow,
			SqlExpr exprOnArgName,
			SfCommentClause comment)
		{
			var returns = ToAtom(returnsToken, Keyword.Returns);
			// The arrow between the return type and the mask expression is wrapped as the ANSI
			// Deference operator.
			var ar = ToAtom(arrow, global::Miberia.AnsiSql.AST.Operator.Deference);

			return new SfMaskingPolicyBody(
				ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar),
				ToCommaSeq(nameDataTypes, commas),
				ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar),
				returns,
				argTypeToMask,
				ar,
				exprOnArgName,
				comment);

		}

		/// <summary>
		/// Pairs one argument name with its data type for the masking policy signature.
		/// </summary>
		SfNameDataType CreateSfNameDataType(SqlName argName, SqlDataType argType)
		{
			return new SfNameDataType(argName, argType);
		}

		/// <summary>
		/// Builds the SET MASKING POLICY column clause; the using clause is passed through as
		/// given.
		/// </summary>
		SfSetMaskingPolicy CreateSfSetMaskingPolicy(Token set, Token masking, Token policy, SqlName policyName, SqlUsing usingClause)
		{
			var @set_ = ToAtom(set, Keyword.Set);
			var masking_ = ToAtom(masking, SfKeyword.Masking);
			var policy_ = ToAtom(policy, Keyword.Policy);

			return new SfSetMaskingPolicy(@set_, masking_, policy_, policyName, usingClause);
		}

	/// <summary>
	/// Extends the base table start with READ ONLY and HYBRID variants by folding them into the
	/// single table scope slot the base method accepts.
	/// </summary>
	ISqlCreateTableStart CreateCreateTableStart(
		Token create,
		SqlOrReplace orReplace,
		SqlTableScope tableScope,
		SfReadOnlyTableType readOnly,
		SfHybridTableType hybrid,
		Token table,
		SqlIfNotExists ifNotExists)
	{
		// The right-associative ?? forwards the first non-null value among scope, read-only and
		// hybrid. With only hybrid set, hybrid is passed; with none set, null is passed.
		return base.CreateCreateTableStart(create,
			orReplace,
            tableScope ?? (SqlTableScope)readOnly ?? hybrid,
			table, ifNotExists);
	}
	/// <summary>
	/// Read-only tables carry both the READ and ONLY atoms, so they can be used as a table scope
	/// above.
	/// </summary>
	SfReadOnlyTableType CreateReadOnlyTableType(Token read, Token only)
	{
		var r = ToAtom(read, Keyword.Read);
		var o = ToAtom(only, Keyword.Only);
		return new SfReadOnlyTableType(r, o);
	}
	/// <summary>
	/// Hybrid tables carry one Snowflake HYBRID atom.
	/// </summary>
	SfHybridTableType CreateHybridTableType(Token hybrid)
	{
		return new SfHybridTableType(ToAtom(hybrid, SfKeyword.Hybrid));
	}

	/// <summary>
	/// Unlike the other builders, this one turns each missing optional part into Option.Empty
	/// before constructing the node.
	/// </summary>
	ISqlCreateTableStart CreateCreateIcebergTableStart(
		Token create,
		SqlOrReplace orReplace,
		SqlTableScope tableScope,
		Token iceberg,
		Token table,
		SqlIfNotExists ifNotExists)
	{
		// When no OR REPLACE was parsed, orReplace is null and becomes an empty option; otherwise
		// the node is converted to a filled option.
		var or = orReplace ?? (Option<SqlOrReplace>)Option.Empty;
		var tbl = tableScope ?? (Option<SqlTableScope>)Option.Empty;
		var inx = ifNotExists ?? (Option<SqlIfNotExists>)Option.Empty;

		return new SfCreateIcebergTableStart(
			ToAtom(create, Keyword.Create),
			or,
			tbl,
			ToAtom(iceberg, SfKeyword.Iceberg),
			ToAtom(table, Keyword.Table),
			inx);
	}

	/// <summary>
	/// Wraps the template query with its USING and TEMPLATE keyword atoms and its parentheses as
	/// punctuator atoms.
	/// </summary>
	SfUsingTemplateTableSource CreateUsingTemplateSource(
		Token usingToken,
		Token template,
		Token lpar,
		ISqlQuery query,
		Token rpar)
	{
		var using_ = ToAtom(usingToken, Keyword.Using);
		var template_ = ToAtom(template, Keyword.Template);
		var lPar = ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar);
		var rPar = ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar);

		return new SfUsingTemplateTableSource(
			using_,
			template_,
			lPar,
			query, rPar);
	}

	/// <summary>
	/// Represents ADD SEARCH OPTIMIZATION, where only OPTIMIZATION comes from the Snowflake keyword
	/// set.
	/// </summary>
	SfSearchOptimizationClause CreateSearchOptimizationClause(
		Token add, Token search, Token optimization)
	{
		var add_ = ToAtom(add, Keyword.Add);
		var search_ = ToAtom(search, Keyword.Search);
		var optimization_ = ToAtom(optimization, SfKeyword.Optimization);

		return new SfSearchOptimizationClause(add_, search_, optimization_);
	}

	/// <summary>
	/// Builds the WITH ROW ACCESS POLICY clause from five keyword atoms plus the policy name and
	/// the column list that follows ON.
	/// </summary>
	SfRowAccessPolicy CreateWithRowAccessPolicy(
		Token with, Token row, Token access, Token policy, SqlName policyName, Token on, SqlColumnNameList columnNames)
	{
		var with_ = ToAtom(with, Keyword.With);
		var row_ = ToAtom(row, Keyword.Row);
		var access_ = ToAtom(access, Keyword.Access);
		var policy_ = ToAtom(policy, Keyword.Policy);
		var on_ = ToAtom(on, Keyword.On);

		return new SfRowAccessPolicy(with_, row_, access_, policy_, policyName, on_, columnNames);
	}

	}
