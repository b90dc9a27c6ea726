/*
 * Builds Oracle-specific AST nodes from tokens and from subtrees the grammar has already built.
 * The nodes cover LOB storage clauses, XMLType virtual columns, PL/SQL procedure calls, Java and
 * SQL translation profile object types, and system-privilege grant phrases. Each token is passed
 * to ToAtom together with the keyword, punctuator or operator it stands for, while names,
 * expressions and subnodes go into the node unchanged. Where the grammar allows one of two
 * alternatives, a null check picks which argument fills a Choice. Each method builds one node from
 * its arguments alone, and being virtual, a derived parser can override it.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Exactly one of clob and binaryXml fills the storage choice. A non-null clob token wins
		/// and becomes a Clob keyword atom; otherwise binaryXml is used, even if it is null. The
		/// explicit cast to Choice lets both conditional branches convert to the same type.
		/// </summary>
		protected virtual OraFileWithClobOrBinaryAndLobParameter
			CreateFileWithClobOrBinaryAndLobParameter(
				Token secureBasicFileKeyword, Token clob,
				OraBinaryXml binaryXml, OraLobSegnameOrLobParameters
				lobSegnameOrLobParameters)
		{
			return new OraFileWithClobOrBinaryAndLobParameter(
				ToSecureBasicFileKeyword(secureBasicFileKeyword),
				clob != null ? (Choice<SqlKeyword, OraBinaryXml>)ToAtom(clob,
					Keyword.Clob) : binaryXml,
				lobSegnameOrLobParameters);
		}
		
		/// <summary>
		/// The object-relational clause takes priority: if objRel is non-null it fills the choice
		/// and fileClobLobClause is ignored, otherwise fileClobLobClause is used as given.
		/// </summary>
		protected virtual OraStoreAsObjectOrFile
			CreateStoreAsObjectOrFile(
				Token store, Token aas, OraObjectRelational objRel,
				OraFileWithClobOrBinaryAndLobParameter fileClobLobClause)
		{
			return new OraStoreAsObjectOrFile(
				ToAtom(store, OraKeyword.Store),
				ToAtom(aas, Keyword.Aas),
				objRel != null ? (Choice<OraObjectRelational,
				OraFileWithClobOrBinaryAndLobParameter>)objRel :
				fileClobLobClause);
		}
		
		/// <summary>
		/// Only the AS keyword and the two parentheses are wrapped as atoms; the column name and
		/// expression are stored as the caller built them.
		/// </summary>
		protected virtual OraColumnAsExpr CreateColumnAsExpression(
			SqlName colName, Token aas, Token lpar, SqlExpr expr, Token rpar)
		{
			return new OraColumnAsExpr(colName, ToAtom(aas, Keyword.Aas),
				ToAtom(lpar, Punctuator.Lpar), expr, ToAtom(rpar,
					Punctuator.Rpar));
		}
		
		/// <summary>
		/// Builds the VIRTUAL COLUMNS ( ... ) node for XMLType columns; the items are
		/// OraColumnAsExpr nodes made by CreateColumnAsExpression.
		/// </summary>
		protected virtual OraXMLTypeVirtualColumns
			CreateXMLTypeVirtualColumns(
				Token virt, Token cols, Token lpar,
				IList<OraColumnAsExpr> colExpr, IList<Token> commas, Token rpar)
		{
			// ToCommaSeq combines the column expressions and the separating comma tokens into one
			// sequence, so the two lists must come from the same parsed list.
			return new OraXMLTypeVirtualColumns(
				ToAtom(virt, OraKeyword.Virtual), ToAtom(cols, Keyword.Columns),
				ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(colExpr, commas),
				ToAtom(rpar, Punctuator.Rpar));
		}
		
		/// <summary>
		/// Prefers the numeric URL element when it is non-null; otherwise elemName is wrapped, so
		/// if both are null the choice holds a null name. Both branches are cast to the same Choice
		/// type so the conditional compiles.
		/// </summary>
		protected virtual OraXMLSchemaSpecElementItem CreateElementOrUrl(
			OraXmlSchemaURLNumeralElement xmlNumElem, SqlName elemName)
		{
			return new OraXMLSchemaSpecElementItem(xmlNumElem != null
				? (Choice<SqlName, OraXmlSchemaURLNumeralElement>)xmlNumElem
				: (Choice<SqlName, OraXmlSchemaURLNumeralElement>)elemName);
		}
		
		/// <summary>
		/// Builds a procedure-call node, returning the more specific DBMS_SQL.PARSE node when the
		/// callee name matches.
		/// </summary>
		protected virtual OraPlProcedureCall CreateProcedureCall(
			SqlName pn, SqlArgumentList al, IList<OraPlNestedCall> nestedCalls)
		{
			// The name is compared in NameFormat.Name form ignoring case, so "dbms_sql.parse" also
			// matches. A null name skips this check and falls through to the plain call node.
			if (pn != null && pn.GetName(NameFormat.Name).Equals(
				"DBMS_SQL.PARSE", StringComparison.OrdinalIgnoreCase))
			{
				// The specialised node is returned in place of the plain one, with the same name,
				// arguments and nested calls.
				return new OraPlDbmsSqlParseCall(pn, al, nestedCalls.ToSeq());
			}
			return new OraPlProcedureCall(pn, al, nestedCalls.ToSeq());
		}

		/// <summary>
		/// Pairs the dot token, as the Dot operator, with the call that follows it;
		/// CreateProcedureCall receives a list of these nodes as its nestedCalls.
		/// </summary>
		public virtual OraPlNestedCall CreateNestedProcedureCall(
			Token dot, OraPlProcedureCall procedureCall)
		{
			return new OraPlNestedCall(
				ToAtom(dot, Miberia.AnsiSql.AST.Operator.Dot), procedureCall);
		}

		/// <summary>
		/// JAVA comes from the Oracle keyword set and RESOURCE from the ANSI set, which is why two
		/// keyword enums are mixed here.
		/// </summary>
		public virtual OraJavaResourceObject CreateJavaResourceObject(
			Token java, Token resource)
		{
			return new OraJavaResourceObject(
				ToAtom(java, OraKeyword.Java), ToAtom(resource, Keyword.Resource));
		}

		/// <summary>
		/// Same shape as CreateJavaResourceObject, with SOURCE as the second keyword.
		/// </summary>
		public virtual OraJavaSourceObject CreateJavaSourceObject(
			Token java, Token source)
		{
			return new OraJavaSourceObject(
				ToAtom(java, OraKeyword.Java), ToAtom(source, Keyword.Source));
		}

		/// <summary>
		/// All three words of SQL TRANSLATION PROFILE come from the ANSI keyword set.
		/// </summary>
		public virtual OraSqlTranslationProfileObject
			CreateSqlTranslationProfileObject(Token sql, Token translation,
				Token profile)
		{
			return new OraSqlTranslationProfileObject(ToAtom(sql, Keyword.Sql),
				ToAtom(translation, Keyword.Translation),
				ToAtom(profile, Keyword.Profile));
		}
		
		/// <summary>
		/// The object-type token is converted by ToObjectNameKeyword, the same helper
		/// CreateOraObjectName uses, so both nodes classify object types the same way.
		/// </summary>
		public virtual OraObjectPrivilege CreateObjectPrivilege(Token objectType)
		{
			return new OraObjectPrivilege(ToObjectNameKeyword(objectType));
		}
		
		/// <summary>
		/// Combines the converted object-type keyword with the object's name.
		/// </summary>
		protected virtual OraObjectName CreateOraObjectName(
			Token objectType, SqlName objectName)
		{
			return new OraObjectName(ToObjectNameKeyword(objectType),
				objectName);
		}
		
		/// <summary>
		/// The grant-phrase factories from here on take one token per word of the privilege and
		/// wrap each as an atom of its keyword. Words specific to Oracle, such as ADMINISTER and
		/// TUNING, come from OraKeyword; the rest come from the ANSI Keyword set.
		/// </summary>
		protected virtual OraAdministerSqlTuningSetGrant
			CreateAdministerSqlTuningSetGrant(
				Token administer, Token any, Token sql, Token tuning,
				Token set)
		{
			return new OraAdministerSqlTuningSetGrant(
				ToAtom(administer, OraKeyword.Administer),
				ToAtom(any, Keyword.Any), ToAtom(sql, Keyword.Sql),
				ToAtom(tuning, OraKeyword.Tuning), ToAtom(set, Keyword.Set));
		}
		
		/// <summary>
		/// The CREATE, ALTER and DROP variants of each privilege family differ only in the verb
		/// token and the node type.
		/// </summary>
		protected virtual OraCreateSqlProfileGrant CreateSqlProfileGrant(
			Token create, Token any, Token sql, Token profile)
		{
			return new OraCreateSqlProfileGrant(
				ToAtom(create, Keyword.Create), ToAtom(any, Keyword.Any),
				ToAtom(sql, Keyword.Sql), ToAtom(profile, Keyword.Profile));
		}
		
		protected virtual OraAlterSqlProfileGrant CreateAlterSqlProfileGrant(
			Token alter, Token any, Token sql, Token profile)
		{
			return new OraAlterSqlProfileGrant(
				ToAtom(alter, Keyword.Alter), ToAtom(any, Keyword.Any),
				ToAtom(sql, Keyword.Sql), ToAtom(profile, Keyword.Profile));
		}
		
		protected virtual OraDropSqlProfileGrant CreateDropSqlProfileGrant(
			Token drop, Token any, Token sql, Token profile)
		{
			return new OraDropSqlProfileGrant(
				ToAtom(drop, Keyword.Drop), ToAtom(any, Keyword.Any),
				ToAtom(sql, Keyword.Sql), ToAtom(profile, Keyword.Profile));
		}
		
		/// <summary>
		/// The parameter is named object_ because object is a reserved C# word; it becomes the
		/// Object keyword atom.
		/// </summary>
		protected virtual OraAdministerSqlManagementObjectGrant
			CreateAdministerSqlManagementObjectGrant(Token administer,
				Token sql, Token management, Token object_)
		{
			return new OraAdministerSqlManagementObjectGrant(
				ToAtom(administer, OraKeyword.Administer), ToAtom(sql,
					Keyword.Sql), ToAtom(management, OraKeyword.Management),
					ToAtom(object_, Keyword.Object));
		}
		
		/// <summary>
		/// ANALYTIC is an Oracle keyword, while VIEW is taken from the ANSI set.
		/// </summary>
		protected virtual OraCreateAnalyticViewGrant CreateAnalyticViewGrant(
			Token create, Token any, Token analytic, Token view)
		{
			return new OraCreateAnalyticViewGrant(
				ToAtom(create, Keyword.Create), ToAtom(any, Keyword.Any),
				ToAtom(analytic, OraKeyword.Analytic), ToAtom(view, Keyword.View));
		}
		
		protected virtual OraAlterAnalyticViewGrant CreateAlterAnalyticViewGrant(
			Token alter, Token any, Token analytic, Token view)
		{
			return new OraAlterAnalyticViewGrant(
				ToAtom(alter, Keyword.Alter), ToAtom(any, Keyword.Any),
				ToAtom(analytic, OraKeyword.Analytic), ToAtom(view, Keyword.View));
		}
		
		protected virtual OraDropAnalyticViewGrant CreateDropAnalyticViewGrant(
			Token drop, Token any, Token analytic, Token view)
		{
			return new OraDropAnalyticViewGrant(
				ToAtom(drop, Keyword.Drop), ToAtom(any, Keyword.Any),
				ToAtom(analytic, OraKeyword.Analytic), ToAtom(view, Keyword.View));
		}

		/// <summary>
		/// ATTRIBUTE comes from the ANSI set and DIMENSION from the Oracle set.
		/// </summary>
		protected virtual OraCreateAttributeDimensionGrant
			CreateAttributeDimensionGrant(Token create, Token any,
				Token attribute, Token dimension)
		{
			return new OraCreateAttributeDimensionGrant(
				ToAtom(create, Keyword.Create), ToAtom(any, Keyword.Any),
				ToAtom(attribute, Keyword.Attribute),
				ToAtom(dimension, OraKeyword.Dimension));
		}

		protected virtual OraAlterAttributeDimensionGrant
			CreateAlterAttributeDimensionGrant(Token alter, Token any,
				Token attribute, Token dimension)
		{
			return new OraAlterAttributeDimensionGrant(
				ToAtom(alter, Keyword.Alter), ToAtom(any, Keyword.Any),
				ToAtom(attribute, Keyword.Attribute),
				ToAtom(dimension, OraKeyword.Dimension));
		}

		protected virtual OraDropAttributeDimensionGrant
			CreateDropAttributeDimensionGrant(Token drop, Token any,
				Token attribute, Token dimension)
		{
			return new OraDropAttributeDimensionGrant(
				ToAtom(drop, Keyword.Drop), ToAtom(any, Keyword.Any),
				ToAtom(attribute, Keyword.Attribute),
				ToAtom(dimension, OraKeyword.Dimension));
		}
		
		/// <summary>
		/// Cluster privileges are three-word phrases, with no trailing object word after CLUSTER.
		/// </summary>
		protected virtual OraCreateClusterGrant CreateClusterGrant(
			Token create, Token any, Token cluster)
		{
			return new OraCreateClusterGrant(ToAtom(create, Keyword.Create),
				ToAtom(any, Keyword.Any), ToAtom(cluster, Keyword.Cluster));
		}
		
		protected virtual OraAlterClusterGrant CreateAlterClusterGrant(
			Token alter, Token any, Token cluster)
		{
			return new OraAlterClusterGrant(
				ToAtom(alter, Keyword.Alter), ToAtom(any, Keyword.Any),
				ToAtom(cluster, Keyword.Cluster));
		}
		
		protected virtual OraDropClusterGrant CreateDropClusterGrant(
			Token drop, Token any, Token cluster)
		{
			return new OraDropClusterGrant(
				ToAtom(drop, Keyword.Drop), ToAtom(any, Keyword.Any),
				ToAtom(cluster, Keyword.Cluster));
		}
		
		/// <summary>
		/// CONTEXT comes from the Oracle keyword set, unlike ANY and the verb.
		/// </summary>
		protected virtual OraCreateAnyContextGrant CreateAnyContextGrant(
			Token create, Token any, Token context)
		{
			return new OraCreateAnyContextGrant(ToAtom(create, Keyword.Create),
				ToAtom(any, Keyword.Any), ToAtom(context, OraKeyword.Context));
		}
		
		protected virtual OraDropAnyContextGrant CreateDropAnyContextGrant(
			Token drop, Token any, Token context)
		{
			return new OraDropAnyContextGrant(
				ToAtom(drop, Keyword.Drop), ToAtom(any, Keyword.Any),
				ToAtom(context, OraKeyword.Context));
		}
		
		/// <summary>
		/// EXEMPT and REDACTION are Oracle keywords, while POLICY comes from the ANSI set.
		/// </summary>
		protected virtual OraExemptRedactionPolicyGrant
			CreateExemptRedactionPolicyGrant(Token exempt, Token redaction,
				Token policy)
		{
			return new OraExemptRedactionPolicyGrant(
				ToAtom(exempt, OraKeyword.Exempt), ToAtom(redaction,
					OraKeyword.Redaction), ToAtom(policy, Keyword.Policy));
		}
		
		/// <summary>
		/// Two-word grants: the verb and its target only, with no ANY token.
		/// </summary>
		protected virtual OraAlterDatabaseGrant CreateAlterDatabaseGrant(
			Token alter, Token database)
		{
			return new OraAlterDatabaseGrant(
				ToAtom(alter, Keyword.Alter), ToAtom(database, Keyword.Database));
		}
		
		protected virtual OraAlterSystemGrant CreateAlterSystemGrant(
			Token alter, Token system)
		{
			return new OraAlterSystemGrant(
				ToAtom(alter, Keyword.Alter), ToAtom(system, Keyword.System));
		}
		
		/// <summary>
		/// AUDIT is taken from the Oracle keyword set, while SYSTEM is shared with
		/// CreateAlterSystemGrant.
		/// </summary>
		protected virtual OraAuditSystemGrant CreateAuditSystemGrant(
			Token audit, Token system)
		{
			return new OraAuditSystemGrant(ToAtom(audit, OraKeyword.Audit),
				ToAtom(system, Keyword.System));
		}
		
		/// <summary>
		/// Database-link grants take a PUBLIC token in the place where other families take ANY. The
		/// parameter is named public_ because public is a reserved C# word.
		/// </summary>
		protected virtual OraCreateDatabaseLinkGrant CreateDatabaseLinkGrant(
			Token create, Token public_, Token database, Token link)
		{
			return new OraCreateDatabaseLinkGrant(ToAtom(create, Keyword.Create),
				ToAtom(public_, Keyword.Public), ToAtom(database,
					Keyword.Database), ToAtom(link, OraKeyword.Link));
		}
		
		protected virtual OraAlterDatabaseLinkGrant CreateAlterDatabaseLinkGrant(
			Token alter, Token public_, Token database, Token link)
		{
			return new OraAlterDatabaseLinkGrant(ToAtom(alter, Keyword.Alter),
				ToAtom(public_, Keyword.Public), ToAtom(database,
					Keyword.Database), ToAtom(link, OraKeyword.Link));
		}
		
		protected virtual OraDropDatabaseLinkGrant CreateDropDatabaseLinkGrant(
			Token drop, Token public_, Token database, Token link)
		{
			return new OraDropDatabaseLinkGrant(ToAtom(drop, Keyword.Drop),
				ToAtom(public_, Keyword.Public), ToAtom(database,
					Keyword.Database), ToAtom(link, OraKeyword.Link));
		}
		
		/// <summary>
		/// All three words of DEBUG CONNECT SESSION come from the ANSI keyword set.
		/// </summary>
		protected virtual OraDebugConnectSessionGrant
			CreateDebugConnectSessionGrant(Token debug, Token connect,
				Token session)
		{
			return new OraDebugConnectSessionGrant(
				ToAtom(debug, Keyword.Debug), ToAtom(connect, Keyword.Connect),
				ToAtom(session, Keyword.Session));
		}
	}
}
