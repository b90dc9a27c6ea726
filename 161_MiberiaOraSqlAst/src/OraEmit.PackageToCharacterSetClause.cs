using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
		#region CreatePackage

		/// <summary>
		/// Creates a new structural CreatePackage instance for Oracle.
		/// </summary>
		/// <param name="packageStart">
		/// Mandatory package start clause. Required parameter.
		/// </param>
		/// <param name="isAsKeyword">
		/// Mandatory IS/AS keyword. Required parameter.
		/// </param>
		/// <param name="packageProperties">
		/// Optional package properties. Default value is null.
		/// </param>
		/// <param name="packageContent">
		/// Optional package content. Default value is null.
		/// </param>
		/// <param name="packageBlockEnd">
		/// Optional package block end. Default value is null.
		/// </param>
		/// <returns>Oracle CreatePackage instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraCreatePackage CreatePackage(
			IOraCreatePackageStart packageStart
			, OraIsAsKeyword isAsKeyword
			, Sequence<IOraPropertyClause> packageProperties = null
			, Sequence<ISqlDeclarationItem> packageContent = null
			, OraCreatePackageBlockEnd packageBlockEnd = null
		)
		{
			var packageStart_ = packageStart;
			var packageProperties_ = packageProperties is null
				? Sequence<IOraPropertyClause>.Empty
				: packageProperties;
			var isAsKeyword_ = isAsKeyword;
			var packageContent_ = packageContent is null
				? Sequence<ISqlDeclarationItem>.Empty
				: packageContent;
			var packageBlockEnd_ = packageBlockEnd;
			if (packageBlockEnd is null)
			{
				packageBlockEnd_ = Instance.CreatePackageBlockEnd();
			}
			return CreateCreatePackage(
				packageStart_
				, packageProperties_
				, isAsKeyword_
				, packageContent_
				, packageBlockEnd_
			);
		}

		/// <summary>
		/// Creates a new structural CreatePackage instance for Oracle.
		/// </summary>
		/// <param name="packageStart">
		/// Mandatory package start clause. Required parameter.
		/// </param>
		/// <param name="packageProperties">
		/// Mandatory package properties. Required parameter.
		/// </param>
		/// <param name="isAsKeyword">
		/// Mandatory IS/AS keyword. Required parameter.
		/// </param>
		/// <param name="packageContent">
		/// Mandatory package content. Required parameter.
		/// </param>
		/// <param name="packageBlockEnd">
		/// Mandatory package block end. Required parameter.
		/// </param>
		/// <returns>Oracle CreatePackage instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraCreatePackage CreateCreatePackage(
			IOraCreatePackageStart packageStart
			, Sequence<IOraPropertyClause> packageProperties
			, OraIsAsKeyword isAsKeyword
			, Sequence<ISqlDeclarationItem> packageContent
			, OraCreatePackageBlockEnd packageBlockEnd
		)
		{
			return new OraCreatePackage(
				packageStart
				, packageProperties
				, isAsKeyword
				, packageContent
				, packageBlockEnd
			);
		}
        #endregion

		#region CreatePackageBody

		/// <summary>
		/// Creates a new structural CreatePackageBody instance for Oracle.
		/// </summary>
		/// <param name="packageStart">
		/// Mandatory package start clause. Required parameter.
		/// </param>
		/// <param name="isAsKeyword">
		/// Mandatory IS/AS keyword. Required parameter.
		/// </param>
		/// <param name="packageProperties">
		/// Optional package properties. Default value is null.
		/// </param>
		/// <param name="packageContent">
		/// Optional package content. Default value is null.
		/// </param>
		/// <param name="packageBlockEnd">
		/// Optional package block end. Default value is null.
		/// </param>
		/// <returns>Oracle CreatePackageBody instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraCreatePackageBody CreatePackageBody(
			IOraCreatePackageStart packageStart
			, OraIsAsKeyword isAsKeyword
			, Sequence<IOraPropertyClause> packageProperties = null
			, Sequence<ISqlDeclarationItem> packageContent = null
			, OraCreatePackageBlockEnd packageBlockEnd = null
		)
		{
			var packageStart_ = packageStart;
			var packageProperties_ = packageProperties is null
				? Sequence<IOraPropertyClause>.Empty
				: packageProperties;
			var isAsKeyword_ = isAsKeyword;
			var packageContent_ = packageContent is null
				? Sequence<ISqlDeclarationItem>.Empty
				: packageContent;
			var packageBlockEnd_ = packageBlockEnd;
			if (packageBlockEnd is null)
			{
				packageBlockEnd_ = Instance.CreatePackageBlockEnd();
			}
			return CreateCreatePackageBody(
				packageStart_
				, packageProperties_
				, isAsKeyword_
				, packageContent_
				, packageBlockEnd_
			);
		}

		/// <summary>
		/// Creates a new structural CreatePackageBody instance for Oracle.
		/// </summary>
		/// <param name="packageStart">
		/// Mandatory package start clause. Required parameter.
		/// </param>
		/// <param name="packageProperties">
		/// Mandatory package properties. Required parameter.
		/// </param>
		/// <param name="isAsKeyword">
		/// Mandatory IS/AS keyword. Required parameter.
		/// </param>
		/// <param name="packageContent">
		/// Mandatory package content. Required parameter.
		/// </param>
		/// <param name="packageBlockEnd">
		/// Mandatory package block end. Required parameter.
		/// </param>
		/// <returns>Oracle CreatePackageBody instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraCreatePackageBody CreateCreatePackageBody(
			IOraCreatePackageStart packageStart
			, Sequence<IOraPropertyClause> packageProperties
			, OraIsAsKeyword isAsKeyword
			, Sequence<ISqlDeclarationItem> packageContent
			, OraCreatePackageBlockEnd packageBlockEnd
		)
		{
			return new OraCreatePackageBody(
				packageStart
				, packageProperties
				, isAsKeyword
				, packageContent
				, packageBlockEnd
			);
		}
        #endregion

		#region CreatePackageBlockEnd

		/// <summary>
		/// Creates a new structural CreatePackageBlockEnd instance for Oracle.
		/// </summary>
		/// <param name="initializeSection">
		/// Optional initialize section. Default value is null.
		/// </param>
		/// <param name="packageName">
		/// Optional package name. Default value is null.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle CreatePackageBlockEnd instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraCreatePackageBlockEnd CreatePackageBlockEnd(
			OraPlInitializeSection initializeSection = null
			, SqlName packageName = null
			, Comments comments = default(Comments)
		)
		{
			return CreateCreatePackageBlockEnd(
				Option.New(initializeSection)
				, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments)
				, Option.New(packageName)
			);
		}

		/// <summary>
		/// Creates a new structural CreatePackageBlockEnd instance for Oracle.
		/// </summary>
		/// <param name="initializeSection">
		/// Optional initialize section. Required parameter.
		/// </param>
		/// <param name="end_">
		/// Mandatory end keyword. Required parameter.
		/// </param>
		/// <param name="packageName">
		/// Optional package name. Required parameter.
		/// </param>
		/// <returns>Oracle CreatePackageBlockEnd instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraCreatePackageBlockEnd CreateCreatePackageBlockEnd(
			Option<OraPlInitializeSection> initializeSection
			, SqlKeyword end_
			, Option<SqlName> packageName
		)
		{
			return new OraCreatePackageBlockEnd(
				initializeSection
				, end_
				, packageName
			);
		}
        #endregion

		#region PlRoutineHeading

		/// <summary>
		/// Creates a new structural PlRoutineHeading instance for Oracle.
		/// </summary>
		/// <param name="procedureOrFunction">
		/// Mandatory PROCEDURE/FUNCTION keyword. Required parameter.
		/// </param>
		/// <param name="name">
		/// Mandatory routine name. Required parameter.
		/// </param>
		/// <param name="parametersList">
		/// Optional parameters list. Default value is null.
		/// </param>
		/// <returns>Oracle PlRoutineHeading instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraPlRoutineHeading PlRoutineHeading(
			OraProcedureOrFunctionKeyword procedureOrFunction
			, SqlName name
			, SqlParameterList parametersList = null
		)
		{
			return CreatePlRoutineHeading(
				procedureOrFunction
				, name
				, Option.New(parametersList)
			);
		}

		/// <summary>
		/// Creates a new structural PlRoutineHeading instance for Oracle.
		/// </summary>
		/// <param name="procedureOrFunction">
		/// Mandatory PROCEDURE/FUNCTION keyword. Required parameter.
		/// </param>
		/// <param name="name">
		/// Mandatory routine name. Required parameter.
		/// </param>
		/// <param name="parametersList">
		/// Optional parameters list. Required parameter.
		/// </param>
		/// <returns>Oracle PlRoutineHeading instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraPlRoutineHeading CreatePlRoutineHeading(
			OraProcedureOrFunctionKeyword procedureOrFunction
			, SqlName name
			, Option<SqlParameterList> parametersList
		)
		{
			return new OraPlRoutineHeading(
				procedureOrFunction
				, name
				, parametersList
			);
		}
        #endregion

		#region CreatePackageBodyStart

		/// <summary>
		/// Creates a new structural CreatePackageBodyStart instance for Oracle.
		/// </summary>
		/// <param name="name">
		/// Mandatory package body name. Required parameter.
		/// </param>
		/// <param name="orReplace">
		/// Optional OR REPLACE clause. Default value is null.
		/// </param>
		/// <param name="editionableKeyword">
		/// Optional EDITIONABLE/NONEDITIONABLE keyword. Default value is null.
		/// </param>
		/// <param name="ifNotExists">
		/// Optional IF NOT EXISTS clause. Default value is null.
		/// </param>
		/// <param name="sharingClause">
		/// Optional sharing clause. Default value is null.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle CreatePackageBodyStart instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraCreatePackageBodyStart CreatePackageBodyStart(
			SqlName name
			, SqlOrReplace orReplace = null
			, OraNonEditionableKeyword editionableKeyword = null
			, SqlIfNotExists ifNotExists = null
			, OraPlSharingClause sharingClause = null
			, Comments comments = default(Comments)
		)
		{
			return CreateCreatePackageBodyStart(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments)
				, Option.New(orReplace)
				, Option.New(editionableKeyword)
				, Instance.Keyword(Ast.Keyword.Package, comments)
				, Instance.Keyword(Ast.Keyword.Body, comments)
				, Option.New(ifNotExists)
				, name
				, Option.New(sharingClause)
			);
		}

		/// <summary>
		/// Creates a new structural CreatePackageBodyStart instance for Oracle.
		/// </summary>
		/// <param name="create">
		/// Mandatory CREATE keyword. Required parameter.
		/// </param>
		/// <param name="orReplace">
		/// Optional OR REPLACE clause. Required parameter.
		/// </param>
		/// <param name="editionableKeyword">
		/// Optional EDITIONABLE/NONEDITIONABLE keyword. Required parameter.
		/// </param>
		/// <param name="package">
		/// Mandatory PACKAGE keyword. Required parameter.
		/// </param>
		/// <param name="body">
		/// Mandatory BODY keyword. Required parameter.
		/// </param>
		/// <param name="ifNotExists">
		/// Optional IF NOT EXISTS clause. Required parameter.
		/// </param>
		/// <param name="name">
		/// Mandatory package body name. Required parameter.
		/// </param>
		/// <param name="sharingClause">
		/// Optional sharing clause. Required parameter.
		/// </param>
		/// <returns>Oracle CreatePackageBodyStart instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraCreatePackageBodyStart CreateCreatePackageBodyStart(
			SqlKeyword create
			, Option<SqlOrReplace> orReplace
			, Option<OraNonEditionableKeyword> editionableKeyword
			, OraKeyword package
			, OraKeyword body
			, Option<SqlIfNotExists> ifNotExists
			, SqlName name
			, Option<OraPlSharingClause> sharingClause
		)
		{
			return new OraCreatePackageBodyStart(
				create
				, orReplace
				, editionableKeyword
				, package
				, body
				, ifNotExists
				, name
				, sharingClause
			);
		}
        #endregion

		#region CreatePackageStart

		/// <summary>
		/// Creates a new structural CreatePackageStart instance for Oracle.
		/// </summary>
		/// <param name="name">
		/// Mandatory package name. Required parameter.
		/// </param>
		/// <param name="orReplace">
		/// Optional OR REPLACE clause. Default value is null.
		/// </param>
		/// <param name="editionableKeyword">
		/// Optional EDITIONABLE/NONEDITIONABLE keyword. Default value is null.
		/// </param>
		/// <param name="ifNotExists">
		/// Optional IF NOT EXISTS clause. Default value is null.
		/// </param>
		/// <param name="sharingClause">
		/// Optional sharing clause. Default value is null.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle CreatePackageStart instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraCreatePackageStart CreatePackageStart(
			SqlName name
			, SqlOrReplace orReplace = null
			, OraNonEditionableKeyword editionableKeyword = null
			, SqlIfNotExists ifNotExists = null
			, OraPlSharingClause sharingClause = null
			, Comments comments = default(Comments)
		)
		{
			return CreateCreatePackageStart(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments)
				, Option.New(orReplace)
				, Option.New(editionableKeyword)
				, Instance.Keyword(Ast.Keyword.Package, comments)
				, Option.New(ifNotExists)
				, name
				, Option.New(sharingClause)
			);
		}

		/// <summary>
		/// Creates a new structural CreatePackageStart instance for Oracle.
		/// </summary>
		/// <param name="create">
		/// Mandatory CREATE keyword. Required parameter.
		/// </param>
		/// <param name="orReplace">
		/// Optional OR REPLACE clause. Required parameter.
		/// </param>
		/// <param name="editionableKeyword">
		/// Optional EDITIONABLE/NONEDITIONABLE keyword. Required parameter.
		/// </param>
		/// <param name="package">
		/// Mandatory PACKAGE keyword. Required parameter.
		/// </param>
		/// <param name="ifNotExists">
		/// Optional IF NOT EXISTS clause. Required parameter.
		/// </param>
		/// <param name="name">
		/// Mandatory package name. Required parameter.
		/// </param>
		/// <param name="sharingClause">
		/// Optional sharing clause. Required parameter.
		/// </param>
		/// <returns>Oracle CreatePackageStart instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraCreatePackageStart CreateCreatePackageStart(
			SqlKeyword create
			, Option<SqlOrReplace> orReplace
			, Option<OraNonEditionableKeyword> editionableKeyword
			, OraKeyword package
			, Option<SqlIfNotExists> ifNotExists
			, SqlName name
			, Option<OraPlSharingClause> sharingClause
		)
		{
			return new OraCreatePackageStart(
				create
				, orReplace
				, editionableKeyword
				, package
				, ifNotExists
				, name
				, sharingClause
			);
		}
        #endregion

		#region CharactersetLanguageTerritory

		/// <summary>
		/// Creates a new structural CharactersetLanguageTerritory instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle CharactersetLanguageTerritory instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraCharactersetLanguageTerritory CharactersetLanguageTerritory(
			OraCharactersetLanguageTerritoryKeyword keyword
			, Choice<SqlName, SqlLiteralExpr> value
		) => CreateCharactersetLanguageTerritory(
			keyword
			, value
		);

		/// <summary>
		/// Creates a new structural CharactersetLanguageTerritory instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle CharactersetLanguageTerritory instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraCharactersetLanguageTerritory CreateCharactersetLanguageTerritory(
			OraCharactersetLanguageTerritoryKeyword keyword
			, Choice<SqlName, SqlLiteralExpr> value
		) => new OraCharactersetLanguageTerritory
		(
			keyword
			, value
		);
        #endregion

		#region DnfsSkipDateCache

		/// <summary>
		/// Creates a new structural DnfsSkipDateCache instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle DnfsSkipDateCache instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraDnfsSkipDateCache DnfsSkipDateCache(
			OraDnfsSkipDateCacheKeyword keyword
			, SqlLiteral value
		) => CreateDnfsSkipDateCache(
			keyword
			, value
		);

		/// <summary>
		/// Creates a new structural DnfsSkipDateCache instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle DnfsSkipDateCache instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraDnfsSkipDateCache CreateDnfsSkipDateCache(
			OraDnfsSkipDateCacheKeyword keyword
			, SqlLiteral value
		) => new OraDnfsSkipDateCache
		(
			keyword
			, value
		);
        #endregion

		#region DnfsSkipDateCacheReadsize

		/// <summary>
		/// Creates a new structural DnfsSkipDateCacheReadsize instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <param name="equal">
		/// Optional flag for the equal operator. Default value is null.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle DnfsSkipDateCacheReadsize instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraDnfsSkipDateCacheReadsize DnfsSkipDateCacheReadsize(
			OraDnfsSkipDateCacheReadsizeKeyword keyword
			, SqlLiteral value
			, Boolean? equal = null
			, Comments comments = default(Comments)
		) => CreateDnfsSkipDateCacheReadsize(
			keyword
			, (!equal.HasValue ? dnfsSkipDateCacheReadsizeEqualDefaultValue : equal.Value)?
				SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments):
				Option<SqlOperator>.Empty
			, value
		);

		/// <summary>
		/// Creates a new structural DnfsSkipDateCacheReadsize instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="equal">
		/// Mandatory equal operator. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle DnfsSkipDateCacheReadsize instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraDnfsSkipDateCacheReadsize CreateDnfsSkipDateCacheReadsize(
			OraDnfsSkipDateCacheReadsizeKeyword keyword
			, Option<SqlOperator> equal
			, SqlLiteral value
		) => new OraDnfsSkipDateCacheReadsize
		(
			keyword
			, equal
			, value
		);
        #endregion

		#region EtOutputFiles

		/// <summary>
		/// Creates a new structural EtOutputFiles instance for Oracle.
		/// </summary>
		/// <param name="fileOption">
		/// Mandatory file option. Required parameter.
		/// </param>
		/// <returns>Oracle EtOutputFiles instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraEtOutputFiles EtOutputFiles(
			Choice<OraNoBadDiscardLogfileKeyword, OraEtOutputFilesOption> fileOption
		) => CreateEtOutputFiles(
			fileOption
		);

		/// <summary>
		/// Creates a new structural EtOutputFiles instance for Oracle.
		/// </summary>
		/// <param name="fileOption">
		/// Mandatory file option. Required parameter.
		/// </param>
		/// <returns>Oracle EtOutputFiles instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraEtOutputFiles CreateEtOutputFiles(
			Choice<OraNoBadDiscardLogfileKeyword, OraEtOutputFilesOption> fileOption
		) => new OraEtOutputFiles
		(
			fileOption
		);
        #endregion

		#region EtOutputFilesOption

		/// <summary>
		/// Creates a new structural EtOutputFilesOption instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="directory">
		/// Optional directory. Default value is null.
		/// </param>
		/// <param name="fileName">
		/// Optional file name. Default value is null.
		/// </param>
		/// <returns>Oracle EtOutputFilesOption instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraEtOutputFilesOption EtOutputFilesOption(
			OraBadDiscardLogfileKeyword keyword
			, OraNameColon directory = null
			, SqlExpr fileName = null
		) => CreateEtOutputFilesOption(
			keyword
			, Option.New(directory)
			, Option.New(fileName)
		);

		/// <summary>
		/// Creates a new structural EtOutputFilesOption instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="directory">
		/// Optional directory. Required parameter.
		/// </param>
		/// <param name="fileName">
		/// Optional file name. Required parameter.
		/// </param>
		/// <returns>Oracle EtOutputFilesOption instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraEtOutputFilesOption CreateEtOutputFilesOption(
			OraBadDiscardLogfileKeyword keyword
			, Option<OraNameColon> directory
			, Option<SqlExpr> fileName
		) => new OraEtOutputFilesOption
		(
			keyword
			, directory
			, fileName
		);
        #endregion

		#region EtOutputFilesSequence

		/// <summary>
		/// Creates a new structural EtOutputFilesSequence instance for Oracle.
		/// </summary>
		/// <param name="outputFilesOptions">
		/// Optional output files options. Default value is null.
		/// </param>
		/// <returns>Oracle EtOutputFilesSequence instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraEtOutputFilesSequence EtOutputFilesSequence(
			Sequence<OraEtOutputFiles> outputFilesOptions = null
		) => CreateEtOutputFilesSequence
		(
			outputFilesOptions is null ? Sequence<OraEtOutputFiles>.Empty : outputFilesOptions
		);

		/// <summary>
		/// Creates a new structural EtOutputFilesSequence instance for Oracle.
		/// </summary>
		/// <param name="outputFilesOptions">
		/// Optional output files options. Required parameter.
		/// </param>
		/// <returns>Oracle EtOutputFilesSequence instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraEtOutputFilesSequence CreateEtOutputFilesSequence
		(
			Sequence<OraEtOutputFiles> outputFilesOptions
		)
		{
			if (outputFilesOptions.IsEmpty)
			{
				var location = new LocationInfo();
				return new OraEtOutputFilesSequence(
					outputFilesOptions
					, ref location
				);
			}
			return new OraEtOutputFilesSequence(
				outputFilesOptions
			);
		}
        #endregion

		#region NameColon

		/// <summary>
		/// Creates a new structural NameColon instance for Oracle.
		/// </summary>
		/// <param name="name">
		/// Mandatory name. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle NameColon instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraNameColon NameColon(
			Choice<SqlName, SqlLiteralExpr> name
			, Comments comments = default(Comments)
		) => CreateNameColon(
			name
			, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments)
		);

		/// <summary>
		/// Creates a new structural NameColon instance for Oracle.
		/// </summary>
		/// <param name="name">
		/// Mandatory name. Required parameter.
		/// </param>
		/// <param name="colon">
		/// Mandatory colon punctuator. Required parameter.
		/// </param>
		/// <returns>Oracle NameColon instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraNameColon CreateNameColon(
			Choice<SqlName, SqlLiteralExpr> name
			, SqlPunctuator colon
		) => new OraNameColon
		(
			name
			, colon
		);
        #endregion

		#region RecordSpecAllFiles

		/// <summary>
		/// Creates a new structural RecordSpecAllFiles instance for Oracle.
		/// </summary>
		/// <param name="ignore">
		/// Optional flag for the IGNORE keyword. Default value is null.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecAllFiles instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecAllFiles RecordSpecAllFiles(
			Boolean? ignore = null
			, Comments comments = default(Comments)
		) => CreateRecordSpecAllFiles(
			SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments)
			, Instance.Keyword(Ast.Keyword.Files, comments)
			, (!ignore.HasValue ? recordSpecAllFilesIgnoreDefaultValue : ignore.Value)?
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ignore, comments):
				Option<SqlKeyword>.Empty
		);

		/// <summary>
		/// Creates a new structural RecordSpecAllFiles instance for Oracle.
		/// </summary>
		/// <param name="all">
		/// Mandatory all keyword. Required parameter.
		/// </param>
		/// <param name="files">
		/// Mandatory files keyword. Required parameter.
		/// </param>
		/// <param name="ignore">
		/// Mandatory ignore. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecAllFiles instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecAllFiles CreateRecordSpecAllFiles(
			SqlKeyword all
			, OraKeyword files
			, Option<SqlKeyword> ignore
		) => new OraRecordSpecAllFiles
		(
			all
			, files
			, ignore
		);
        #endregion

		#region RecordSpecByteorder

		/// <summary>
		/// Creates a new structural RecordSpecByteorder instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecByteorder instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecByteorder RecordSpecByteorder(
			OraCheckNocheckKeyword keyword
			, Comments comments = default(Comments)
		) => CreateRecordSpecByteorder(
			Instance.Keyword(Ast.Keyword.Byteordermark, comments)
			, keyword
		);

		/// <summary>
		/// Creates a new structural RecordSpecByteorder instance for Oracle.
		/// </summary>
		/// <param name="byteordermark">
		/// Mandatory byteordermark keyword. Required parameter.
		/// </param>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecByteorder instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecByteorder CreateRecordSpecByteorder(
			OraKeyword byteordermark
			, OraCheckNocheckKeyword keyword
		) => new OraRecordSpecByteorder
		(
			byteordermark
			, keyword
		);
        #endregion

		#region RecordSpecCredential

		/// <summary>
		/// Creates a new structural RecordSpecCredential instance for Oracle.
		/// </summary>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecCredential instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecCredential RecordSpecCredential(
			Choice<SqlName, SqlLiteralExpr> value
			, Comments comments = default(Comments)
		) => CreateRecordSpecCredential(
			Instance.Keyword(Ast.Keyword.Credential, comments)
			, value
		);

		/// <summary>
		/// Creates a new structural RecordSpecCredential instance for Oracle.
		/// </summary>
		/// <param name="credential">
		/// Mandatory credential keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecCredential instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecCredential CreateRecordSpecCredential(
			OraKeyword credential
			, Choice<SqlName, SqlLiteralExpr> value
		) => new OraRecordSpecCredential
		(
			credential
			, value
		);
        #endregion

		#region RecordSpecDataIs

		/// <summary>
		/// Creates a new structural RecordSpecDataIs instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecDataIs instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecDataIs RecordSpecDataIs(
			OraLittleBigKeyword keyword
			, Comments comments = default(Comments)
		) => CreateRecordSpecDataIs(
			SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments)
			, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments)
			, keyword
			, Instance.Keyword(Ast.Keyword.Endian, comments)
		);

		/// <summary>
		/// Creates a new structural RecordSpecDataIs instance for Oracle.
		/// </summary>
		/// <param name="data">
		/// Mandatory data keyword. Required parameter.
		/// </param>
		/// <param name="is">
		/// Mandatory is keyword. Required parameter.
		/// </param>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="endian">
		/// Mandatory endian keyword. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecDataIs instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecDataIs CreateRecordSpecDataIs(
			SqlKeyword data
			, SqlKeyword @is
			, OraLittleBigKeyword keyword
			, OraKeyword endian
		) => new OraRecordSpecDataIs
		(
			data
			, @is
			, keyword
			, endian
		);
        #endregion

		#region RecordSpecDNFSDisableDirectory

		/// <summary>
		/// Creates a new structural RecordSpecDNFSDisableDirectory instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecDNFSDisableDirectory instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecDNFSDisableDirectory RecordSpecDNFSDisableDirectory(
			OraDNFSDisableDirectoryKeyword keyword
		) => CreateRecordSpecDNFSDisableDirectory(
			keyword
		);

		/// <summary>
		/// Creates a new structural RecordSpecDNFSDisableDirectory instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecDNFSDisableDirectory instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecDNFSDisableDirectory CreateRecordSpecDNFSDisableDirectory(
			OraDNFSDisableDirectoryKeyword keyword
		) => new OraRecordSpecDNFSDisableDirectory
		(
			keyword
		);
        #endregion

		#region RecordSpecFieldNames

		/// <summary>
		/// Creates a new structural RecordSpecFieldNames instance for Oracle.
		/// </summary>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecFieldNames instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecFieldNames RecordSpecFieldNames(
			Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value
			, Comments comments = default(Comments)
		) => CreateRecordSpecFieldNames(
			Instance.Keyword(Ast.Keyword.Field_Names, comments)
			, value
		);

		/// <summary>
		/// Creates a new structural RecordSpecFieldNames instance for Oracle.
		/// </summary>
		/// <param name="field_Names">
		/// Mandatory field_Names keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecFieldNames instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecFieldNames CreateRecordSpecFieldNames(
			OraKeyword field_Names
			, Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value
		) => new OraRecordSpecFieldNames
		(
			field_Names
			, value
		);
        #endregion

		#region RecordSpecFirstFile

		/// <summary>
		/// Creates a new structural RecordSpecFirstFile instance for Oracle.
		/// </summary>
		/// <param name="ignore">
		/// Optional flag for the IGNORE keyword. Default value is null.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecFirstFile instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecFirstFile RecordSpecFirstFile(
			Boolean? ignore = null
			, Comments comments = default(Comments)
		) => CreateRecordSpecFirstFile(
			SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.First, comments)
			, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.File, comments)
			, (!ignore.HasValue ? recordSpecFirstFileIgnoreDefaultValue : ignore.Value)?
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ignore, comments):
				Option<SqlKeyword>.Empty
		);

		/// <summary>
		/// Creates a new structural RecordSpecFirstFile instance for Oracle.
		/// </summary>
		/// <param name="first">
		/// Mandatory first keyword. Required parameter.
		/// </param>
		/// <param name="file">
		/// Mandatory file keyword. Required parameter.
		/// </param>
		/// <param name="ignore">
		/// Mandatory ignore. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecFirstFile instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecFirstFile CreateRecordSpecFirstFile(
			SqlKeyword first
			, SqlKeyword file
			, Option<SqlKeyword> ignore
		) => new OraRecordSpecFirstFile
		(
			first
			, file
			, ignore
		);
        #endregion

		#region RecordSpecIoOptions

		/// <summary>
		/// Creates a new structural RecordSpecIoOptions instance for Oracle.
		/// </summary>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecIoOptions instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecIoOptions RecordSpecIoOptions(
			OraDirectNodirectIOKeyword value
			, Comments comments = default(Comments)
		) => CreateRecordSpecIoOptions(
			Instance.Keyword(Ast.Keyword.IO_Options, comments)
			, value
		);

		/// <summary>
		/// Creates a new structural RecordSpecIoOptions instance for Oracle.
		/// </summary>
		/// <param name="iO_Options">
		/// Mandatory iO_Options keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecIoOptions instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecIoOptions CreateRecordSpecIoOptions(
			OraKeyword iO_Options
			, OraDirectNodirectIOKeyword value
		) => new OraRecordSpecIoOptions
		(
			iO_Options
			, value
		);
        #endregion

		#region RecordSpecLoadWhen

		/// <summary>
		/// Creates a new structural RecordSpecLoadWhen instance for Oracle.
		/// </summary>
		/// <param name="condition">
		/// Mandatory condition. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecLoadWhen instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecLoadWhen RecordSpecLoadWhen(
			SqlExpr condition
			, Comments comments = default(Comments)
		) => CreateRecordSpecLoadWhen(
			Instance.Keyword(Ast.Keyword.Load, comments)
			, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments)
			, condition
		);

		/// <summary>
		/// Creates a new structural RecordSpecLoadWhen instance for Oracle.
		/// </summary>
		/// <param name="load">
		/// Mandatory load keyword. Required parameter.
		/// </param>
		/// <param name="when">
		/// Mandatory when keyword. Required parameter.
		/// </param>
		/// <param name="condition">
		/// Mandatory condition. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecLoadWhen instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecLoadWhen CreateRecordSpecLoadWhen(
			OraKeyword load
			, SqlKeyword when
			, SqlExpr condition
		) => new OraRecordSpecLoadWhen
		(
			load
			, when
			, condition
		);
        #endregion

		#region RecordSpecOption

		/// <summary>
		/// Creates a new structural RecordSpecOption instance for Oracle.
		/// </summary>
		/// <param name="items">
		/// Optional items. Default value is null.
		/// </param>
		/// <returns>Oracle RecordSpecOption instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecOption RecordSpecOption(
			Sequence<OraRecordSpecItem> items = null
		) => CreateRecordSpecOption
		(
			items is null ? Sequence<OraRecordSpecItem>.Empty : items
		);

		/// <summary>
		/// Creates a new structural RecordSpecOption instance for Oracle.
		/// </summary>
		/// <param name="items">
		/// Optional items. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecOption instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecOption CreateRecordSpecOption
		(
			Sequence<OraRecordSpecItem> items
		)
		{
			if (items.IsEmpty)
			{
				var location = new LocationInfo();
				return new OraRecordSpecOption(
					items
					, ref location
				);
			}
			return new OraRecordSpecOption(
				items
			);
		}
        #endregion

		#region RecordSpecPreprocessor

		/// <summary>
		/// Creates a new structural RecordSpecPreprocessor instance for Oracle.
		/// </summary>
		/// <param name="name">
		/// Mandatory name. Required parameter.
		/// </param>
		/// <param name="directory">
		/// Optional directory. Default value is null.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecPreprocessor instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecPreprocessor RecordSpecPreprocessor(
			SqlLiteral name
			, OraNameColon directory = null
			, Comments comments = default(Comments)
		) => CreateRecordSpecPreprocessor(
			Instance.Keyword(Ast.Keyword.Preprocessor, comments)
			, Option.New(directory)
			, name
		);

		/// <summary>
		/// Creates a new structural RecordSpecPreprocessor instance for Oracle.
		/// </summary>
		/// <param name="preprocessor">
		/// Mandatory preprocessor keyword. Required parameter.
		/// </param>
		/// <param name="directory">
		/// Optional directory. Required parameter.
		/// </param>
		/// <param name="name">
		/// Mandatory name. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecPreprocessor instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecPreprocessor CreateRecordSpecPreprocessor(
			OraKeyword preprocessor
			, Option<OraNameColon> directory
			, SqlLiteral name
		) => new OraRecordSpecPreprocessor
		(
			preprocessor
			, directory
			, name
		);
        #endregion

		#region RecordSpecStringSize

		/// <summary>
		/// Creates a new structural RecordSpecStringSize instance for Oracle.
		/// </summary>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecordSpecStringSize instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecStringSize RecordSpecStringSize(
			OraBytesCharactersKeyword value
			, Comments comments = default(Comments)
		) => CreateRecordSpecStringSize(
			SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.String, comments)
			, Instance.Keyword(Ast.Keyword.Sizes, comments)
			, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Are, comments)
			, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments)
			, value
		);

		/// <summary>
		/// Creates a new structural RecordSpecStringSize instance for Oracle.
		/// </summary>
		/// <param name="string">
		/// Mandatory string keyword. Required parameter.
		/// </param>
		/// <param name="sizes">
		/// Mandatory sizes keyword. Required parameter.
		/// </param>
		/// <param name="are">
		/// Mandatory are keyword. Required parameter.
		/// </param>
		/// <param name="in">
		/// Mandatory in keyword. Required parameter.
		/// </param>
		/// <param name="value">
		/// Mandatory value. Required parameter.
		/// </param>
		/// <returns>Oracle RecordSpecStringSize instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecStringSize CreateRecordSpecStringSize(
			SqlKeyword @string
			, OraKeyword sizes
			, SqlKeyword are
			, SqlKeyword @in
			, OraBytesCharactersKeyword value
		) => new OraRecordSpecStringSize
		(
			@string
			, sizes
			, are
			, @in
			, value
		);
        #endregion

		#region RecoredSpecByteorder

		/// <summary>
		/// Creates a new structural RecoredSpecByteorder instance for Oracle.
		/// </summary>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle RecoredSpecByteorder instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraRecoredSpecByteorder RecoredSpecByteorder(
			OraCheckNocheckKeyword keyword
			, Comments comments = default(Comments)
		) => CreateRecoredSpecByteorder(
			Instance.Keyword(Ast.Keyword.Byteordermark, comments)
			, keyword
		);

		/// <summary>
		/// Creates a new structural RecoredSpecByteorder instance for Oracle.
		/// </summary>
		/// <param name="byteordermark">
		/// Mandatory byteordermark keyword. Required parameter.
		/// </param>
		/// <param name="keyword">
		/// Mandatory keyword. Required parameter.
		/// </param>
		/// <returns>Oracle RecoredSpecByteorder instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraRecoredSpecByteorder CreateRecoredSpecByteorder(
			OraKeyword byteordermark
			, OraCheckNocheckKeyword keyword
		) => new OraRecoredSpecByteorder
		(
			byteordermark
			, keyword
		);
        #endregion

		#region BlobClobClause

		/// <summary>
		/// Creates a new structural BlobClobClause instance for Oracle.
		/// </summary>
		/// <param name="blobOrClob">
		/// Mandatory blobOrClob. Required parameter.
		/// </param>
		/// <returns>Oracle BlobClobClause instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraBlobClobClause BlobClobClause(
			OraBlobClobKeyword blobOrClob
		) => CreateBlobClobClause(
			blobOrClob
		);

		/// <summary>
		/// Creates a new structural BlobClobClause instance for Oracle.
		/// </summary>
		/// <param name="blobOrClob">
		/// Mandatory blobOrClob. Required parameter.
		/// </param>
		/// <returns>Oracle BlobClobClause instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraBlobClobClause CreateBlobClobClause(
			OraBlobClobKeyword blobOrClob
		) => new OraBlobClobClause
		(
			blobOrClob
		);
        #endregion

		#region CharacterSetClause

		/// <summary>
		/// Creates a new structural CharacterSetClause instance for Oracle.
		/// </summary>
		/// <param name="characterSetClause">
		/// Mandatory characterSetClause. Required parameter.
		/// </param>
		/// <param name="comments">
		/// Optional comments. Default value is none.
		/// </param>
		/// <returns>Oracle CharacterSetClause instance.</returns>
		[ExcludeFromCodeCoverage]
		public OraCharacterSetClause CharacterSetClause(
			SqlCharacterSet characterSetClause
			, Comments comments = default(Comments)
		) => CreateCharacterSetClause(
			Instance.Keyword(Ast.Keyword.Characterset, comments)
			, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments)
			, characterSetClause
		);

		/// <summary>
		/// Creates a new structural CharacterSetClause instance for Oracle.
		/// </summary>
		/// <param name="characterset">
		/// Mandatory characterset. Required parameter.
		/// </param>
		/// <param name="equal">
		/// Mandatory equal. Required parameter.
		/// </param>
		/// <param name="characterSetClause">
		/// Mandatory characterSetClause. Required parameter.
		/// </param>
		/// <returns>Oracle CharacterSetClause instance.</returns>
		[ExcludeFromCodeCoverage]
		internal OraCharacterSetClause CreateCharacterSetClause(
			OraKeyword characterset
			, SqlOperator equal
			, SqlCharacterSet characterSetClause
		) => new OraCharacterSetClause
		(
			characterset
			, equal
			, characterSetClause
		);
        #endregion
    }
}
