/*
 * Builds Oracle AST nodes from tokens and sub-nodes that the parser has already matched. Most of
 * these factories cover system-privilege grant phrases such as ALTER ANY TYPE or SELECT ANY
 * DICTIONARY. Others build statement options, AS OF flashback clauses, q-string and u-string
 * literals, and PL/SQL procedure, record and collection declarations. Each fixed word is turned
 * into an atom by ToAtom with a keyword constant. Words that can take one of several values are
 * resolved through the shared mapper, and CreateAtomMetadata supplies their metadata. Nearly every
 * factory is protected virtual, so a subclass can return its own node types.
 */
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
		/// The keyword given to each token depends only on which factory the grammar calls, so this
		/// one must be reached only after CREATE ANY TYPE has been matched. The atoms go to the
		/// node in source order.
		/// </summary>
		protected virtual OraCreateTypeGrant CreateAnyTypeGrant(Token create, Token any, Token type)
		{
			return new OraCreateTypeGrant(ToAtom(create, Ansi.Keyword.Create), ToAtom(any, Ansi.Keyword.Any),
				ToAtom(type, Ansi.Keyword.Type));
		}

		/// <summary>
		/// Although named CreateAlterTypeGrant, this builds an ALTER ANY TYPE node, and the ANY
		/// token is required.
		/// </summary>
		protected virtual OraAlterAnyTypeGrant CreateAlterTypeGrant(Token alter, Token any, Token type)
		{
			return new OraAlterAnyTypeGrant(ToAtom(alter, Ansi.Keyword.Alter), ToAtom(any, Ansi.Keyword.Any),
				ToAtom(type, Ansi.Keyword.Type));
		}

		protected virtual OraExecuteAnyTypeGrant CreateExecuteTypeGrant(Token execute, Token any, Token type)
		{
			return new OraExecuteAnyTypeGrant(ToAtom(execute, Ansi.Keyword.Execute), ToAtom(any, Ansi.Keyword.Any),
				ToAtom(type, Ansi.Keyword.Type));
		}

		protected virtual OraUnderAnyTypeGrant CreateUnderTypeGrant(Token under, Token any, Token type)
		{
			return new OraUnderAnyTypeGrant(ToAtom(under, Ansi.Keyword.Under), ToAtom(any, Ansi.Keyword.Any),
				ToAtom(type, Ansi.Keyword.Type));
		}

		/// <summary>
		/// This is a two-word privilege with no ANY, so it has no ANY slot, unlike the type and
		/// view grants above.
		/// </summary>
		protected virtual OraAlterUserGrant CreateAlterUserGrant(Token alter, Token user)
		{
			return new OraAlterUserGrant(ToAtom(alter, Ansi.Keyword.Alter), ToAtom(user, Ansi.Keyword.User));
		}

		protected virtual OraCreateAnyViewGrant CreateAnyViewGrant(Token create, Token any, Token view)
		{
			return new OraCreateAnyViewGrant(ToAtom(create, Ansi.Keyword.Create), ToAtom(any, Ansi.Keyword.Any), ToAtom(view, Ansi.Keyword.View));
		}

		protected virtual OraDropAnyViewGrant CreateDropAnyViewGrant(Token drop, Token any, Token view)
		{
			return new OraDropAnyViewGrant(ToAtom(drop, Ansi.Keyword.Drop), ToAtom(any, Ansi.Keyword.Any), ToAtom(view, Ansi.Keyword.View));
		}

		protected virtual OraUnderAnyViewGrant CreateUnderAnyViewGrant(Token under, Token any,Token view)
		{
			return new OraUnderAnyViewGrant(ToAtom(under, Ansi.Keyword.Under), ToAtom(any, Ansi.Keyword.Any), ToAtom(view, Ansi.Keyword.View));
		}

		protected virtual OraMergeViewGrant CreateMergeViewGrant(Token merge, Token any, Token view)
		{
			return new OraMergeViewGrant(ToAtom(merge, Ansi.Keyword.Merge), ToAtom(any, Ansi.Keyword.Any), ToAtom(view, Ansi.Keyword.View));
		}

		protected virtual OraAnalyzeAnyGrant CreateAnalyzeAnyGrant(Token analyze, Token any)
		{
			return new OraAnalyzeAnyGrant(ToAtom(analyze, Ansi.Keyword.Analyze), ToAtom(any, Ansi.Keyword.Any));
		}

		protected virtual OraAuditAnyGrant CreateAuditAnyGrant(Token audit, Token any)
		{
			// AUDIT comes from the Oracle keyword set, while ANY comes from the ANSI set. Each
			// word uses whichever enum defines it.
			return new OraAuditAnyGrant(ToAtom(audit, Ora.Sql.Ast.Keyword.Audit), ToAtom(any, Ansi.Keyword.Any));
		}

		protected virtual OraBecomeUserGrant CreateBecomeUserGrant(Token become , Token user)
		{
			return new OraBecomeUserGrant(ToAtom(become, Ora.Sql.Ast.Keyword.Become), ToAtom(user, Ansi.Keyword.User));
		}

		protected virtual OraChangeNotificationGrant CreateChangeNotificationGrant(Token change, Token notification)
		{
			// Both words of CHANGE NOTIFICATION come from the Oracle keyword set, and there is no
			// ANY.
			return new OraChangeNotificationGrant(ToAtom(change, Ora.Sql.Ast.Keyword.Change), ToAtom(notification, Ora.Sql.Ast.Keyword.Notification));
		}

		protected virtual OraCommentAnyTableGrant CreateCommentAnyTableGrant(Token comment, Token any , Token table)
		{
			return new OraCommentAnyTableGrant(ToAtom(comment, Ansi.Keyword.Comment), ToAtom(any, Ansi.Keyword.Any), ToAtom(table, Ansi.Keyword.Table));
		}

		protected virtual OraExemptAccessPolicyGrant CreateExemptAccessPolicyGrant(Token exempt, Token access, Token policy)
		{
			// EXEMPT comes from the Oracle set, while ACCESS and POLICY are ANSI keywords.
			return new OraExemptAccessPolicyGrant(ToAtom(exempt, Ora.Sql.Ast.Keyword.Exempt), ToAtom(access, Ansi.Keyword.Access), ToAtom(policy, Ansi.Keyword.Policy));
		}

		protected virtual OraForceTransactionGrant CreateForceTransactionGrant(Token force ,Token any , Token transaction)
		{
			return new OraForceTransactionGrant(ToAtom(force, Ansi.Keyword.Force), ToAtom(any,Ansi.Keyword.Any), ToAtom(transaction, Ansi.Keyword.Transaction));
		}

		protected virtual OraGrantAnyPrivilegeGrant CreatePrivilegeGrant(Token grant, Token any, Token object_, Token privilege)
		{
			// This is the only grant that takes four tokens: GRANT ANY OBJECT PRIVILEGE. The
			// parameter object_ avoids the C# keyword object.
			return new OraGrantAnyPrivilegeGrant(ToAtom(grant, Ansi.Keyword.Grant), ToAtom(any, Ansi.Keyword.Any), ToAtom(object_, Ansi.Keyword.Object), ToAtom(privilege, Ora.Sql.Ast.Keyword.Privilege));
		}

		protected virtual OraInheritPrivilegesGrant CreateInheritPrivilegesGrant(Token inherit, Token any, Token privileges)
		{
			return new OraInheritPrivilegesGrant(ToAtom(inherit, Ora.Sql.Ast.Keyword.Inherit), ToAtom(any, Ansi.Keyword.Any), ToAtom(privileges, Ansi.Keyword.Privileges));
		}

		protected virtual OraKeepDatetimeGrant CreateKeepDateTimeGrant(Token keep, Token date, Token time)
		{
			// KEEP DATE TIME arrives as three tokens, so DATE and TIME stay separate atoms rather
			// than one word.
			return new OraKeepDatetimeGrant(ToAtom(keep, Ansi.Keyword.Keep), ToAtom(date, Ansi.Keyword.Date), ToAtom(time, Ansi.Keyword.Time));
		}

		protected virtual OraKeepSysguidGrant CreateKeepSysguidGrant(Token keep, Token sysguid)
		{
			// SYSGUID is mapped to an Oracle keyword, while KEEP is shared with the other KEEP
			// grants.
			return new OraKeepSysguidGrant(ToAtom(keep, Ansi.Keyword.Keep), ToAtom(sysguid, Ora.Sql.Ast.Keyword.Sysguid));
	}

		protected virtual OraKeepSequenceGrant CreateKeepSequenceGrant(Token keep, Token sequence)
		{
			// The ANSI member Sequence_ is the keyword constant used for SEQUENCE here.
			return new OraKeepSequenceGrant(ToAtom(keep, Ansi.Keyword.Keep), ToAtom(sequence, Ansi.Keyword.Sequence_));
		}

		protected virtual OraPurgeDbaRecyclebinGrant CreatePurgeDbaRecyclebinGrant(Token purge, Token dbaRecyclebin)
		{
			// DBA_RECYCLEBIN is a single token that maps to one Oracle keyword, Dba_Recyclebin.
			return new OraPurgeDbaRecyclebinGrant(ToAtom(purge, Ansi.Keyword.Purge), ToAtom(dbaRecyclebin, Ora.Sql.Ast.Keyword.Dba_Recyclebin));
		}

		protected virtual OraSelectAnyDictionaryGrant CreateSelectDictionaryGrant(Token select,Token any,Token dictionary )
		{
			return new OraSelectAnyDictionaryGrant(ToAtom(select, Ansi.Keyword.Select), ToAtom(any, Ansi.Keyword.Any),ToAtom(dictionary, Ora.Sql.Ast.Keyword.Dictionary));
		}

		protected virtual OraSelectAnyTransactionGrant CreateSelectTransactionGrant(Token select, Token any, Token transaction)
		{
			return new OraSelectAnyTransactionGrant(ToAtom(select, Ansi.Keyword.Select), ToAtom(any, Ansi.Keyword.Any), ToAtom(transaction, Ansi.Keyword.Transaction));
		}

		protected virtual OraPrivilegeAction CreatePrivilegeAction(Token privilege)
		{
			// Unlike the grant factories, this does not use a fixed keyword. ToPrivilegeKeyword
			// resolves the keyword from the token, so one method serves several privilege words.
			return new OraPrivilegeAction(ToPrivilegeKeyword(privilege));
		}

		protected virtual OraContainerOption CreateContainerOption(Token container, Token eq, Token allCurrent)
		{
			// This covers CONTAINER = ALL or CURRENT. The '=' token becomes an operator atom
			// rather than a keyword, and toAllCurrentKeyword decides between ALL and CURRENT.
			return new OraContainerOption(ToAtom(container, Ora.Sql.Ast.Keyword.Container),ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal),toAllCurrentKeyword(allCurrent));
		}

		protected virtual OraForceOption CreateForceOption(Token force)
		{
			return new OraForceOption(ToAtom(force,Ansi.Keyword.Force));
		}

		protected virtual OraCascadeConstraintsOption CreateCascadeConstraintsOption(Token cascade, Token constraints)
		{
			return new OraCascadeConstraintsOption(ToAtom(cascade, Ansi.Keyword.Cascade), ToAtom(constraints, Ansi.Keyword.Constraints));
		}

		protected virtual OraPlExpressionTarget CreatePlExpressionTarget(SqlExpr index)
		{
			// No tokens are involved here. The index expression parsed elsewhere becomes the
			// assignment target unchanged.
			return new OraPlExpressionTarget(index);
		}

		protected virtual OraAsOfFlashback CreateOraAsOfFlashback(Token asToken, Token of, Token scnOrTimestamp , SqlExpr expr)
		{
			// Ansi.Keyword.Aas is the constant given to the AS token. The SCN or TIMESTAMP word
			// goes through ToScnOrTimestampKeyword instead of ToAtom because it can take either
			// value.
			return new OraAsOfFlashback(ToAtom(asToken,Ansi.Keyword.Aas),ToAtom(of,Ansi.Keyword.Of),ToScnOrTimestampKeyword(scnOrTimestamp), expr);
		}

		protected virtual OraScnOrTimestampKeyword ToScnOrTimestampKeyword(Token token)
		{
			// A missing token yields null rather than a keyword node, so callers may pass null for
			// an absent word.
			if (token != null)
			{
				// The enum's type name is passed with the token, so mapper.GetKeyword knows which
				// keyword family to look the token up in.
				var typeName = typeof(ScnTimestamp).Name;
				AtomMetadata m;
				// The node keeps the token's raw text in val next to the mapped enum value. The
				// local m receives the metadata that CreateAtomMetadata hands on by ref.
				return new OraScnOrTimestampKeyword(token.val, mapper.GetKeyword<ScnTimestamp>(token, typeName), ref CreateAtomMetadata(token, out m));
			}
			return null;
		}

		protected virtual OraQStringLiteralExpr CreateQstirngLiteralExpr(Token qstring)
		{
			// The q-string is wrapped first as a literal of kind QStringLiteral, then as an
			// expression.
			return new OraQStringLiteralExpr(ToQString(qstring, Miberia.Ora.Sql.Ast.LiteralKind.QStringLiteral));
		}

		protected virtual OraUStringLiteralExpr CreateUStringLiteralExpr(Token ustring)
		{
			return new OraUStringLiteralExpr(ToUString(ustring, Miberia.Ora.Sql.Ast.LiteralKind.UStringLiteral));
		}

		protected virtual OraQStringLiteral ToQString(Token tk, Miberia.Ora.Sql.Ast.LiteralKind kind)
		{
			// A null token gives a null literal, and CreateQstirngLiteralExpr passes that null
			// into its expression node.
			if (tk == null)
				return null;

			AtomMetadata m;
			// The whole token text is stored as it is, with kind telling q-strings apart from
			// other literals.
			return new OraQStringLiteral(tk.val, kind, ref CreateAtomMetadata(tk, out m));
		}


		protected virtual OraUStringLiteral ToUString(Token tk, Miberia.Ora.Sql.Ast.LiteralKind kind)
		{
			if (tk == null)
				return null;

			AtomMetadata m;
			// This mirrors ToQString for u-strings: a null token gives null, and otherwise the raw
			// text is stored with its kind.
			return new OraUStringLiteral(tk.val, kind, ref CreateAtomMetadata(tk, out m));
		}

		protected virtual OraPlProcedureDefinition CreatePlProcedureDefinition(OraPlRoutineHeading procedureHeading, IList<IOraPropertyClause> propertyClause, OraPlRoutineBody routineBody)
		{
			// The parser's list of property clauses becomes a sequence before it is stored with
			// the heading and body.
			return new OraPlProcedureDefinition(procedureHeading, SequenceExt.ToSeq(propertyClause), routineBody);
		}

		protected virtual OraPlProcedureDeclaration CreatePlProcedureDeclaration(OraPlRoutineHeading ph, IList<IOraPropertyClause> propertyClause)
		{
			// A declaration has no body, so Option.Empty fills the body slot that the definition
			// above fills with routineBody.
			return new OraPlProcedureDeclaration(ph, SequenceExt.ToSeq(propertyClause), Option.Empty);
		}

		protected virtual OraPlRoutineHeading CreatePlProcedureHeading(Token tkp, SqlName pn , SqlParameterList paramL)
		{
			// Procedures and functions share one heading type, and ToProcedureOrFunctionKeyword
			// records which one it is.
			return new OraPlRoutineHeading(ToProcedureOrFunctionKeyword(tkp), pn, paramL);
		}

		protected virtual OraPlRecordTypeDefinition CreatePlRecordTypeDefinition(Token tkt, SqlName rt, Token tkis, Token tkrecord,
			Token tklpar, IList<OraPlFieldDefinition> fd, IList<Token> commas, Token tkrpar)
		{
			// ToCommaSeq joins the field definitions with their separating commas. For example, (a
			// NUMBER, b DATE) gives two fields and one comma token.
			return new OraPlRecordTypeDefinition(ToAtom(tkt, Ora.Sql.Ast.Keyword.Type), rt, ToAtom(tkis, Ansi.Keyword.Is),
				ToAtom(tkrecord, Ora.Sql.Ast.Keyword.Record), ToAtom(tklpar, Ansi.Punctuator.Lpar),
				ToCommaSeq(fd, commas), ToAtom(tkrpar, Ansi.Punctuator.Rpar));
		}

		protected virtual OraPlFieldDefinition CreatePlRecordTypeDefinition(SqlName name, SqlTypeAttribute dataType, OraPlDefaultExprAssign defaultExpr)
		{
			// Despite its name, this builds a single field definition. Its NOT NULL slot is always
			// Option.Empty, unlike CreatePlFieldDefinition below.
			return new OraPlFieldDefinition(name, dataType, Option.Empty, defaultExpr);
		}

		protected virtual OraPlFieldDefinition CreatePlFieldDefinition(SqlName sqlName, SqlTypeAttribute dataType, SqlNotNullClause notNull, OraPlDefaultExprAssign defaultExpression)
		{
			// The notNull clause and default expression are passed on as given.
			return new OraPlFieldDefinition(sqlName, dataType, notNull, defaultExpression);
		}

		private OraRowTypeTypeKeyword ToRowTypeTypeKeyword(Token token)
		{
			// This method is private, so subclasses cannot override it. It resolves RowTypeType
			// words through the mapper the same way ToScnOrTimestampKeyword does, and returns null
			// when the token is missing.
			if (token != null)
			{
				var typeName = typeof(RowTypeType).Name;
				AtomMetadata m;
				return new OraRowTypeTypeKeyword(token.val,mapper.GetKeyword<RowTypeType>(token, typeName), ref CreateAtomMetadata(token, out m));
			}
			return null;
		}

		protected virtual OraPlDataTypeAttributeRef CreatePlDataTypeAttributeRef(Token tkref, SqlDataType dt)
		{
			// REF is optional, so there are two overloads. This one wraps the REF token.
			return new OraPlDataTypeAttributeRef(ToAtom(tkref,Ansi.Keyword.Ref), dt);
		}

		protected virtual OraPlDataTypeAttributeRef CreatePlDataTypeAttributeRef(SqlDataType dt)
		{
			// This overload is for types written without REF, and Option.Empty fills the REF slot.
			return new OraPlDataTypeAttributeRef(Option.Empty, dt);
		}

		protected virtual OraPlCollectionTypeDefinition CreatePlCollectionTypeDefinition(Token tkt, SqlName tn,
			Token tkis, OraCreateTypeArrayOrTableDefinition arrayOrTableDefinition , OraPlAssociateArrayIndexByClause oraPlAssociateArrayIndexByClause)
		{
			// The array or table body and the INDEX BY clause are passed on unchanged from their
			// own factories.
			return new OraPlCollectionTypeDefinition(ToAtom(tkt, Ora.Sql.Ast.Keyword.Type), tn, ToAtom(tkis, Ansi.Keyword.Is), arrayOrTableDefinition, oraPlAssociateArrayIndexByClause);
		}
	}
}
