using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.SequenceExt;
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using Ansi = Miberia.AnsiSql.AST;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Each grant factory wraps each token as a keyword atom in source order. The methods are
		/// virtual so that a derived parser can substitute its own node types.
		/// </summary>
		protected virtual OraCreateTypeGrant CreateAnyTypeGrant(Token create, Token any, Token type)
		{
			return new OraCreateTypeGrant(ToAtom(create, Ansi.Keyword.CREATE), ToAtom(any, Ansi.Keyword.ANY),
				ToAtom(type, Ansi.Keyword.TYPE));
		}

		protected virtual OraAlterAnyTypeGrant CreateAlterTypeGrant(Token alter, Token any, Token type)
		{
			return new OraAlterAnyTypeGrant(ToAtom(alter, Ansi.Keyword.ALTER), ToAtom(any, Ansi.Keyword.ANY),
				ToAtom(type, Ansi.Keyword.TYPE));
		}

		protected virtual OraExecuteAnyTypeGrant CreateExecuteTypeGrant(Token execute, Token any, Token type)
		{
			return new OraExecuteAnyTypeGrant(ToAtom(execute, Ansi.Keyword.EXECUTE), ToAtom(any, Ansi.Keyword.ANY),
				ToAtom(type, Ansi.Keyword.TYPE));
		}

		protected virtual OraUnderAnyTypeGrant CreateUnderTypeGrant(Token under, Token any, Token type)
		{
			return new OraUnderAnyTypeGrant(ToAtom(under, Ansi.Keyword.UNDER), ToAtom(any, Ansi.Keyword.ANY),
				ToAtom(type, Ansi.Keyword.TYPE));
		}

		protected virtual OraAlterUserGrant CreateAlterUserGrant(Token alter, Token user)
		{
			return new OraAlterUserGrant(ToAtom(alter, Ansi.Keyword.ALTER), ToAtom(user, Ansi.Keyword.USER));
		}

		protected virtual OraCreateAnyViewGrant CreateAnyViewGrant(Token create, Token any, Token view)
		{
			return new OraCreateAnyViewGrant(ToAtom(create, Ansi.Keyword.CREATE), ToAtom(any, Ansi.Keyword.ANY), ToAtom(view, Ansi.Keyword.VIEW));
		}

		protected virtual OraDropAnyViewGrant CreateDropAnyViewGrant(Token drop, Token any, Token view)
		{
			return new OraDropAnyViewGrant(ToAtom(drop, Ansi.Keyword.DROP), ToAtom(any, Ansi.Keyword.ANY), ToAtom(view, Ansi.Keyword.VIEW));
		}

		protected virtual OraUnderAnyViewGrant CreateUnderAnyViewGrant(Token under, Token any,Token view)
		{
			return new OraUnderAnyViewGrant(ToAtom(under, Ansi.Keyword.UNDER), ToAtom(any, Ansi.Keyword.ANY), ToAtom(view, Ansi.Keyword.VIEW));
		}

		protected virtual OraMergeViewGrant CreateMergeViewGrant(Token merge, Token any, Token view)
		{
			return new OraMergeViewGrant(ToAtom(merge, Ansi.Keyword.MERGE), ToAtom(any, Ansi.Keyword.ANY), ToAtom(view, Ansi.Keyword.VIEW));
		}

		protected virtual OraAnalyzeAnyGrant CreateAnalyzeAnyGrant(Token analyze, Token any)
		{
			return new OraAnalyzeAnyGrant(ToAtom(analyze, Ansi.Keyword.ANALYZE), ToAtom(any, Ansi.Keyword.ANY));
		}

		protected virtual OraAuditAnyGrant CreateAuditAnyGrant(Token audit, Token any)
		{
			// AUDIT, BECOME, CHANGE, NOTIFICATION and similar words come from the Oracle keyword
			// set, and the shared words come from the ANSI set. Keep each word in the set where it
			// is defined.
			return new OraAuditAnyGrant(ToAtom(audit, Ora.Sql.Ast.Keyword.AUDIT), ToAtom(any, Ansi.Keyword.ANY));
		}

		protected virtual OraBecomeUserGrant CreateBecomeUserGrant(Token become , Token user)
		{
			return new OraBecomeUserGrant(ToAtom(become, Ora.Sql.Ast.Keyword.BECOME), ToAtom(user, Ansi.Keyword.USER));
		}

		protected virtual OraChangeNotificationGrant CreateChangeNotificationGrant(Token change, Token notification)
		{
			return new OraChangeNotificationGrant(ToAtom(change, Ora.Sql.Ast.Keyword.CHANGE), ToAtom(notification, Ora.Sql.Ast.Keyword.NOTIFICATION));
		}

		protected virtual OraCommentAnyTableGrant CreateCommentAnyTableGrant(Token comment, Token any , Token table)
		{
			return new OraCommentAnyTableGrant(ToAtom(comment, Ansi.Keyword.COMMENT), ToAtom(any, Ansi.Keyword.ANY), ToAtom(table, Ansi.Keyword.TABLE));
		}

		protected virtual OraExemptAccessPolicyGrant CreateExemptAccessPolicyGrant(Token exempt, Token access, Token policy)
		{
			return new OraExemptAccessPolicyGrant(ToAtom(exempt, Ora.Sql.Ast.Keyword.EXEMPT), ToAtom(access, Ansi.Keyword.ACCESS), ToAtom(policy, Ansi.Keyword.POLICY));
		}

		protected virtual OraForceTransactionGrant CreateForceTransactionGrant(Token force ,Token any , Token transaction)
		{
			return new OraForceTransactionGrant(ToAtom(force, Ansi.Keyword.FORCE), ToAtom(any,Ansi.Keyword.ANY), ToAtom(transaction, Ansi.Keyword.TRANSACTION));
		}

		protected virtual OraGrantAnyPrivilegeGrant CreatePrivilegeGrant(Token grant, Token any, Token object_, Token privilege)
		{
			// The node keeps all four words of GRANT ANY OBJECT PRIVILEGE in source order.
			return new OraGrantAnyPrivilegeGrant(ToAtom(grant, Ansi.Keyword.GRANT), ToAtom(any, Ansi.Keyword.ANY), ToAtom(object_, Ansi.Keyword.OBJECT), ToAtom(privilege, Ora.Sql.Ast.Keyword.PRIVILEGE));
		}

		protected virtual OraInheritPrivilegesGrant CreateInheritPrivilegesGrant(Token inherit, Token any, Token privileges)
		{
			return new OraInheritPrivilegesGrant(ToAtom(inherit, Ora.Sql.Ast.Keyword.INHERIT), ToAtom(any, Ansi.Keyword.ANY), ToAtom(privileges, Ansi.Keyword.PRIVILEGES));
		}

		protected virtual OraKeepDatetimeGrant CreateKeepDateTimeGrant(Token keep, Token date, Token time)
		{
			// The privilege keeps DATE and TIME as separate atoms rather than one combined
			// keyword.
			return new OraKeepDatetimeGrant(ToAtom(keep, Ansi.Keyword.KEEP), ToAtom(date, Ansi.Keyword.DATE), ToAtom(time, Ansi.Keyword.TIME));
		}

		protected virtual OraKeepSysguidGrant CreateKeepSysguidGrant(Token keep, Token sysguid)
		{
			return new OraKeepSysguidGrant(ToAtom(keep, Ansi.Keyword.KEEP), ToAtom(sysguid, Ora.Sql.Ast.Keyword.SYSGUID));
	}

		protected virtual OraKeepSequenceGrant CreateKeepSequenceGrant(Token keep, Token sequence)
		{
			return new OraKeepSequenceGrant(ToAtom(keep, Ansi.Keyword.KEEP), ToAtom(sequence, Ansi.Keyword.SEQUENCE));
		}

		protected virtual OraPurgeDbaRecyclebinGrant CreatePurgeDbaRecyclebinGrant(Token purge, Token dbaRecyclebin)
		{
			return new OraPurgeDbaRecyclebinGrant(ToAtom(purge, Ansi.Keyword.PURGE), ToAtom(dbaRecyclebin, Ora.Sql.Ast.Keyword.DBA_RECYCLEBIN));
		}

		protected virtual OraSelectAnyDictionaryGrant CreateSelectDictionaryGrant(Token select,Token any,Token dictionary )
		{
			return new OraSelectAnyDictionaryGrant(ToAtom(select, Ansi.Keyword.SELECT), ToAtom(any, Ansi.Keyword.ANY),ToAtom(dictionary, Ora.Sql.Ast.Keyword.DICTIONARY));
		}

		protected virtual OraSelectAnyTransactionGrant CreateSelectTransactionGrant(Token select, Token any, Token transaction)
		{
			return new OraSelectAnyTransactionGrant(ToAtom(select, Ansi.Keyword.SELECT), ToAtom(any, Ansi.Keyword.ANY), ToAtom(transaction, Ansi.Keyword.TRANSACTION));
		}

		protected virtual OraPrivilegeAction CreatePrivilegeAction(Token privilege)
		{
			// Every system-privilege word passes through one keyword mapper here, unlike the fixed
			// multi-word grants above.
			return new OraPrivilegeAction(ToPrivilegeKeyword(privilege));
		}

		protected virtual OraContainerOption CreateContainerOption(Token container, Token eq, Token allCurrent)
		{
			// The value after '=' is mapped by its own keyword helper rather than ToAtom, since
			// either ALL or CURRENT may appear there.
			return new OraContainerOption(ToAtom(container, Ora.Sql.Ast.Keyword.CONTAINER),ToAtom(eq, Ansi.Operator.EQL),toAllCurrentKeyword(allCurrent));
		}

		protected virtual OraForceOption CreateForceOption(Token force)
		{
			return new OraForceOption(ToAtom(force,Ansi.Keyword.FORCE));
		}

		protected virtual OraCascadeConstraintsOption CreateCascadeConstraintsOption(Token cascade, Token constraints)
		{
			return new OraCascadeConstraintsOption(ToAtom(cascade, Ansi.Keyword.CASCADE), ToAtom(constraints, Ansi.Keyword.CONSTRAINTS));
		}

		protected virtual OraPlExpressionTarget CreatePlExpressionTarget(SqlExpr index)
		{
			return new OraPlExpressionTarget(index);
		}

		protected virtual OraAsOfFlashback CreateOraAsOfFlashback(Token asToken, Token of, Token scnOrTimestamp , SqlExpr expr)
		{
			// The SCN-or-TIMESTAMP word is mapped to an enum-backed keyword so that both variants
			// share one flashback node type.
			return new OraAsOfFlashback(ToAtom(asToken,Ansi.Keyword.AS),ToAtom(of,Ansi.Keyword.OF),ToScnOrTimestampKeyword(scnOrTimestamp), expr);
		}

		protected virtual OraScnOrTimestampKeyword ToScnOrTimestampKeyword(Token token)
		{
			// A null token gives a null keyword rather than an exception, which lets callers pass
			// through an absent optional SCN or TIMESTAMP word.
			if (token != null)
			{
				var typeName = typeof(ScnTimestamp).Name;
				AtomMetadata m;
				// The keyword enum's type name goes to the mapper with the token, so a token that
				// maps to no ScnTimestamp member can be reported against that type. The node keeps
				// the raw token text next to the mapped keyword, so the original spelling is kept
				// for output.
				return new OraScnOrTimestampKeyword(token.val, mapper.GetKeyword<ScnTimestamp>(token, typeName), ref CreateAtomMetadata(token, out m));
			}
			return null;
		}

		protected virtual OraQStringLiteralExpr CreateQstirngLiteralExpr(Token qstring)
		{
			// q-quoted literals are tagged Verbatim because their body is taken without escape
			// processing.
			return new OraQStringLiteralExpr(ToQString(qstring, LiteralKind.Verbatim));
		}

		protected virtual OraUStringLiteralExpr CreateUStringLiteralExpr(Token ustring)
		{
			// U-prefixed literals are tagged NCharString so that later stages treat them as
			// national character data.
			return new OraUStringLiteralExpr(ToUString(ustring, LiteralKind.NCharString));
		}

		protected virtual OraQStringLiteral ToQString(Token tk, LiteralKind kind)
		{
			// Null in gives null out, so callers need no check of their own when the literal token
			// is optional.
			if (tk == null)
				return null;

			AtomMetadata m;
			// The token text is stored as read, quote delimiters included, and the kind tag tells
			// later stages how to read it.
			return new OraQStringLiteral(tk.val, kind, ref CreateAtomMetadata(tk, out m));
		}


		protected virtual OraUStringLiteral ToUString(Token tk, LiteralKind kind)
		{
			if (tk == null)
				return null;

			AtomMetadata m;
			// As with the q-quoted form, the raw token text and its kind are kept together in one
			// literal node.
			return new OraUStringLiteral(tk.val, kind, ref CreateAtomMetadata(tk, out m));
		}

		protected virtual OraPlProcedureDefinition CreatePlProcedureDefinition(OraPlRoutineHeading procedureHeading, IList<IOraPropertyClause> propertyClause, OraPlRoutineBody routineBody)
		{
			return new OraPlProcedureDefinition(procedureHeading, ToSeq(propertyClause), routineBody);
		}

		protected virtual OraPlProcedureDeclaration CreatePlProcedureDeclaration(OraPlRoutineHeading ph, IList<IOraPropertyClause> propertyClause)
		{
			// A bare declaration has no body, so the body slot is filled with Option.Empty instead
			// of null.
			return new OraPlProcedureDeclaration(ph, ToSeq(propertyClause), Option.Empty);
		}

		protected virtual OraPlRoutineHeading CreatePlProcedureHeading(Token tkp, SqlName pn , SqlParameterList paramL)
		{
			return new OraPlRoutineHeading(ToProcedureOrFunctionKeyword(tkp), pn, paramL);
		}

		protected virtual OraPlRecordTypeDefinition CreatePlRecordTypeDefinition(Token tkt, SqlName rt, Token tkis, Token tkrecord,
			Token tklpar, IList<OraPlFieldDefinition> fd, IList<Token> commas, Token tkrpar)
		{
			// Fields and their separating commas are merged by ToCommaSeq, so the commas list is
			// expected to hold one entry fewer than the fields.
			return new OraPlRecordTypeDefinition(ToAtom(tkt, Ora.Sql.Ast.Keyword.TYPE), rt, ToAtom(tkis, Ansi.Keyword.IS),
				ToAtom(tkrecord, Ora.Sql.Ast.Keyword.RECORD), ToAtom(tklpar, Ansi.Punctuator.LPAR),
				ToCommaSeq(fd, commas), ToAtom(tkrpar, Ansi.Punctuator.RPAR));
		}

		/// <summary>
		/// Despite its name, this overload builds a field definition with no NOT NULL clause, which
		/// is passed as Option.Empty. The one below takes an explicit clause.
		/// </summary>
		protected virtual OraPlFieldDefinition CreatePlRecordTypeDefinition(SqlName name, SqlTypeAttribute dataType, OraPlDefaultExprAssign defaultExpr)
		{
			return new OraPlFieldDefinition(name, dataType, Option.Empty, defaultExpr);
		}

		protected virtual OraPlFieldDefinition CreatePlFieldDefinition(SqlName sqlName, SqlTypeAttribute dataType, SqlNotNullClause notNull, OraPlDefaultExprAssign defaultExpression)
		{
			return new OraPlFieldDefinition(sqlName, dataType, notNull, defaultExpression);
		}

		private OraRowTypeTypeKeyword ToRowTypeTypeKeyword(Token token)
		{
			// A null token yields null, so an omitted row-type keyword stays absent in the tree.
			if (token != null)
			{
				var typeName = typeof(RowTypeType).Name;
				AtomMetadata m;
				// Same pattern as the SCN/TIMESTAMP keyword: the raw text is kept, and the enum
				// value comes from the mapper under the RowTypeType name.
				return new OraRowTypeTypeKeyword(token.val,mapper.GetKeyword<RowTypeType>(token, typeName), ref CreateAtomMetadata(token, out m));
			}
			return null;
		}

		protected virtual OraPlDataTypeAttributeRef CreatePlDataTypeAttributeRef(Token tkref, SqlDataType dt)
		{
			return new OraPlDataTypeAttributeRef(ToAtom(tkref,Ansi.Keyword.REF), dt);
		}

		protected virtual OraPlDataTypeAttributeRef CreatePlDataTypeAttributeRef(SqlDataType dt)
		{
			// REF is optional: without the token the attribute carries Option.Empty, so both
			// overloads produce the same node type.
			return new OraPlDataTypeAttributeRef(Option.Empty, dt);
		}

		protected virtual OraPlCollectionTypeDefinition CreatePlCollectionTypeDefinition(Token tkt, SqlName tn,
			Token tkis, OraCreateTypeArrayOrTableDefinition arrayOrTableDefinition , OraPlAssociateArrayIndexByClause oraPlAssociateArrayIndexByClause)
		{
			return new OraPlCollectionTypeDefinition(ToAtom(tkt, Ora.Sql.Ast.Keyword.TYPE), tn, ToAtom(tkis, Ansi.Keyword.IS), arrayOrTableDefinition, oraPlAssociateArrayIndexByClause);
		}
	}
}
