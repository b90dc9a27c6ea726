/*
 * Builds the SQL syntax tree nodes for date and timestamp types, COMMIT, CONNECT and DISCONNECT,
 * cursor declaration, FETCH and OPEN, DELETE, EXECUTE and statement names, from tokens and child
 * nodes the parser has already built. Keyword and punctuator tokens become atoms through ToAtom
 * with the expected Keyword or Punctuator value. Optional children are wrapped with Option.New, so
 * a null argument becomes an absent part. Keywords that have two spellings (WORK/TRANSACTION,
 * FROM/IN, EXEC/EXECUTE, GLOBAL/LOCAL) are built directly with CreateAtomMetadata, and their kind
 * comes from the mapper or from a switch on the token kind. Every factory is virtual, so a derived
 * parser can replace how nodes are built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		protected virtual SqlDate CreateDate(Token dt)
		{
			return new SqlDate(this.ToAtom(dt, Keyword.Date));
		}

		/// <summary>
		/// The precision and the WITH/WITHOUT TIME ZONE part are optional, so a plain TIMESTAMP
		/// passes null for both and gets two absent options.
		/// </summary>
		protected virtual SqlTimestamp CreateTimestamp(Token tsp, SqlDataTypeSize ip, SqlWithWithoutTimeZone wtz)
		{
			return new SqlTimestamp(this.ToAtom(tsp, Keyword.Timestamp),
				Option.New(ip), Option.New(wtz));
		}

		/// <summary>
		/// wkTs may be null when the statement has no WORK or TRANSACTION keyword, and andNoChain
		/// may be null when there is no AND CHAIN clause; both then become absent options.
		/// </summary>
		protected virtual SqlTransactionControlLanguage CreateCommit(Token commit, Token wkTs, SqlAndNoChain andNoChain)
		{
			return new SqlCommit(this.ToAtom(commit, Keyword.Commit), Option.New(this.ToWorkTransactionKeyword(wkTs)),
				Option.New(andNoChain));
		}

		/// <summary>
		/// A null token yields null, which Option.New in CreateCommit turns into an absent WORK
		/// or TRANSACTION keyword. The keyword kind comes from the mapper, keyed by the token and
		/// the WorkTransaction atom name, instead of a fixed Keyword value.
		/// </summary>
		protected virtual SqlWorkTransactionKeyword ToWorkTransactionKeyword(Token tk)
		{
			if (tk == null)
				return null;
			// A default local supplies the ref argument that CreateAtomMetadata requires, and the
			// ref it returns goes straight into the keyword constructor.
			AtomMetadata metadata = default;
			return new SqlWorkTransactionKeyword(tk.val, mapper.GetKeyword<WorkTransaction>(tk, nameof(WorkTransaction)), ref this.CreateAtomMetadata(tk, ref metadata, false));
		}

		protected virtual SqlAndNoChain CreateAndNoChain(Token and, Token no, Token chain)
		{
			// Only NO is optional here. AND and CHAIN are always required, so AND CHAIN and AND NO
			// CHAIN produce the same node shape apart from the NO option.
			return new SqlAndNoChain(this.ToAtom(and, Keyword.And), Option.New<SqlKeyword>(this.ToAtom(no, Keyword.No)), this.ToAtom(chain, Keyword.Chain));
		}

		SqlConnectToAlias CreateConnectToAlias(Token tkAs, SqlExpr expr)
		{
			// The alias clause pairs the Keyword.Aas atom with the alias expression.
			return new SqlConnectToAlias(this.ToAtom(tkAs, Keyword.Aas), expr);
		}
		SqlConnectToUser CreateConnectToUser(Token tkUser, SqlExpr expr)
		{
			return new SqlConnectToUser(this.ToAtom(tkUser, Keyword.User), expr);
		}

		/// <summary>
		/// Builds the TO DEFAULT form of a connection target. The overload below builds the server
		/// form.
		/// </summary>
		protected virtual SqlToConnectionTarget CreateToConnectionTarget(Token tkTo, Token tkDefault)
		{
			return new SqlToConnectionTarget(this.ToAtom(tkTo, Keyword.To),
				this.ToAtom(tkDefault, Keyword.Default));
		}

		protected virtual SqlToConnectionTarget CreateToConnectionTarget(Token tkTo, SqlName name,
			SqlConnectToAlias alias, SqlConnectToUser connectToUser)
		{
			// The alias and the USER clause are optional parts of the server target, so CONNECT TO
			// srv keeps only the name.
			SqlConnectToServer toServer = new SqlConnectToServer(name, Option.New(alias),
				Option.New<SqlConnectToUser>(connectToUser));

			return new SqlToConnectionTarget(this.ToAtom(tkTo, Keyword.To), toServer);
		}

		/// <summary>
		/// Both the target and the USING clause are optional here, so a null in either becomes an
		/// absent option.
		/// </summary>
		protected virtual ISqlTopLevelStatement CreateConnect(Token tkConnect, SqlToConnectionTarget toConnectionTarget,
			SqlUsing usingClause)
		{
			return new SqlConnect(this.ToAtom(tkConnect, Keyword.Connect),
				Option.New(toConnectionTarget),
				Option.New(usingClause));
		}

		protected virtual SqlCurrentOf CreateCurrentOf(Token tkCurrent, Token tkOf, SqlExpr expr)
		{
			return new SqlCurrentOf(
				this.ToAtom(tkCurrent, Keyword.Current),
				this.ToAtom(tkOf, Keyword.Of),
				expr);
		}

		protected virtual SqlNewExpr CreateNewExpr(Token tkNew, SqlName name, SqlArgumentList args)
		{
			return new SqlNewExpr(
				this.ToAtom(tkNew, Keyword.New),
				name,
				args);
		}

		protected virtual SqlDefaultKeywordExpr CreateDefaultKeywordExpr(Token tkDefault)
		{
			return new SqlDefaultKeywordExpr(
				this.ToAtom(tkDefault, Keyword.Default));
		}

		protected virtual SqlTreatExpr CreateTreatExpr(Token tkTreat, Token lpar, SqlExpr expr,
			Token aas, SqlName name, Token rpar)
		{
			// The parentheses of TREAT(expr AS type) are stored as the Lbracket and Rbracket
			// punctuators, next to the TREAT and AS keywords.
			return new SqlTreatExpr(this.ToAtom(tkTreat, Keyword.Treat),
				this.ToAtom(lpar, Punctuator.Lbracket),
				expr,
				this.ToAtom(aas, Keyword.Aas),
				name,
				this.ToAtom(rpar, Punctuator.Rbracket));
		}

		protected virtual ISqlTopLevelStatement CreateCursorDeclare(Token declare, SqlName name,
			SqlCursorProperties cursorProperties, Token forToken, SqlCursorSetQueryOrName cursorSetQueryOrName,
			SqlUpdatabilityClause updatabilityClause)
		{
			// DECLARE, the cursor name and FOR are required. The cursor properties, the
			// query-or-name and the updatability clause may each be null, which makes them absent.
			return new SqlCursorDeclare(
				this.ToAtom(declare, Keyword.Declare),
				name,
				Option.New(cursorProperties),
				this.ToAtom(forToken, Keyword.For),
				Option.New(cursorSetQueryOrName),
				Option.New(updatabilityClause));
		}

		protected virtual SqlCursorSetQueryOrName CreateCursorSetQueryOrName(ISqlQuery select)
		{
			// The caller must pass a SqlQuery instance. Any other ISqlQuery implementation makes
			// this cast throw InvalidCastException.
			return new SqlCursorSetQueryOrName((SqlQuery)select);
		}
		protected virtual SqlCursorSetQueryOrName CreateCursorSetQueryOrName(SqlQuery select)
		{
			return new SqlCursorSetQueryOrName(select);
		}
		protected virtual SqlCursorSetQueryOrName CreateCursorSetQueryOrName(SqlName name)
		{
			return new SqlCursorSetQueryOrName(name);
		}

		protected virtual SqlCursorProperties CreateCursorProperties(SqlCursorSensitivity cursorSensitivity,
			SqlCursorScrollability cursorScrollability, Token cursor, IList<SqlCursorOption> cursorOptions)
		{
			// Sensitivity and scrollability are optional, CURSOR is required, and the option list
			// is turned into a sequence.
			return new SqlCursorProperties(Option.New(cursorSensitivity), Option.New(cursorScrollability),
				ToAtom(cursor, Keyword.Cursor), cursorOptions.ToSeq());
		}

		protected virtual SqlCursorSensitivity CreateSensitiveCursor(Token tk)
		{
			return new SqlSensitiveCursor(ToAtom(tk, Keyword.Sensitive));
		}
		protected virtual SqlCursorSensitivity CreateInsensitiveCursor(Token tk)
		{
			return new SqlInsensitiveCursor(ToAtom(tk, Keyword.Insensitive));
		}
		protected virtual SqlCursorSensitivity CreateAsensitiveCursor(Token tk)
		{
			return new SqlAsensitiveCursor(ToAtom(tk, Keyword.Asensitive));
		}

		protected virtual SqlCursorScrollability CreateCursorScroll(Token no, Token scroll)
		{
			// NO is optional, so SCROLL gives an absent NO and NO SCROLL gives a present one.
			return new SqlCursorScrollability(Option.New(ToAtom(no, Keyword.No)),
				ToAtom(scroll, Keyword.Scroll));
		}

		protected virtual SqlCursorHoldability CreateWithHold(Token wh, Token hd)
		{
			// Each holdability or returnability pair differs only in the leading WITH or WITHOUT
			// atom and the node type.
			return new SqlWithHold(this.ToAtom(wh, Keyword.With), this.ToAtom(hd, Keyword.Hold));
		}
		protected virtual SqlCursorHoldability CreateWithoutHold(Token wh, Token hd)
		{
			return new SqlWithoutHold(this.ToAtom(wh, Keyword.Without), this.ToAtom(hd, Keyword.Hold));
		}
		protected virtual SqlCursorReturnability CreateWithReturn(Token wh, Token rt)
		{
			return new SqlWithReturn(this.ToAtom(wh, Keyword.With), this.ToAtom(rt, Keyword.Return));
		}
		protected virtual SqlCursorReturnability CreateWithoutReturn(Token wh, Token rt)
		{
			return new SqlWithoutReturn(this.ToAtom(wh, Keyword.Without), this.ToAtom(rt, Keyword.Return));
		}

		protected virtual SqlFetchReference CreateFetchReference(SqlReference reference, SqlSimpleValueSpecification valueSpec)
		{
			// The value after ABSOLUTE or RELATIVE is optional.
			return new SqlFetchReference(reference, Option.New(valueSpec));
		}

		protected virtual SqlReference CreateReference(Token refenreceTk)
		{
			// The choice depends only on the token kind. ABSOLUTE and RELATIVE build reference
			// nodes, and any other kind returns null, so a NEXT token here yields null.
			switch (refenreceTk.kind)
			{

				case Tokens.ABSOLUTE:
					return new SqlAbsoluteReference(ToAtom(refenreceTk, Keyword.Absolute));
				case Tokens.RELATIVE:
					return new SqlRelativeReference(ToAtom(refenreceTk, Keyword.Relative));
				default:
					return null;
			}
		}

		protected virtual SqlFetchOrientation CreateFetchOrientation(Token tk)
		{
			// Each of the five orientations gets its own node type. A token of any other kind
			// returns null instead of throwing.
			switch (tk.kind)
			{
				
				case Tokens.NEXT:
					return new SqlFetchNext(ToAtom(tk, Keyword.Next));
				case Tokens.PRIOR:
					return new SqlFetchPrior(ToAtom(tk, Keyword.Prior));
				case Tokens.FIRST:
					return new SqlFetchFirst(ToAtom(tk, Keyword.First));
				case Tokens.LAST:
					return new SqlFetchLast(ToAtom(tk, Keyword.Last));
				case Tokens.ALL:
					return new SqlFetchAll(ToAtom(tk, Keyword.All));
				default:
					return null;
			}
		}

		protected virtual SqlSimpleValueSpecificationName CreateSimpleValueSpecificationName(SqlName name)
		{
			return new SqlSimpleValueSpecificationName(name);
		}

		protected virtual SqlSimpleValueSpecificationLiteral CreateSimpleValueSpecificationLiteral(SqlLiteralExpr lit)
		{
			return new SqlSimpleValueSpecificationLiteral(lit);
		}

		protected virtual SqlCursorFetchOrientation CreateCursorFetchOrientation(Token fetchOrientation,
			SqlFetchOrientation reference, Token tkFrom)
		{
			// The atom name is passed to the mapper together with the token, so that the mapper
			// can decide between FROM and IN.
			string atomName = nameof(FromOrInKeyword);

			SqlFromOrInKeyword fromIn = null;
			AtomMetadata metadata = default;
			// The FROM or IN keyword is optional, and fromIn stays null when it is missing.
			if (tkFrom != null)
			{
				fromIn = new SqlFromOrInKeyword(tkFrom.val, mapper.GetKeyword<FromOrInKeyword>(tkFrom, atomName), ref this.CreateAtomMetadata(tkFrom, ref metadata, false));
			}

			// A token orientation takes priority. For FETCH NEXT FROM c the NEXT token is given,
			// so the reference argument is ignored.
			if (fetchOrientation != null)
				return new SqlCursorFetchOrientation(CreateFetchOrientation(fetchOrientation),
					Option.New(fromIn));

			// Without an orientation token, the already built reference (for example ABSOLUTE 5)
			// is used. A null reference becomes absent.
			return new SqlCursorFetchOrientation(Option.New(reference),
				Option.New(fromIn));
		}

		protected virtual ISqlTopLevelStatement CreateFetchStatement(Token fetch, SqlCursorFetchOrientation cursorFetchOrientation,
			SqlFetchTarget fetchTarget, SqlFetchStatementAction fetchStatementAction)
		{
			// The fetch target is the only child that is passed without Option.New.
			return new SqlFetchStatement(this.ToAtom(fetch, Keyword.Fetch),
				Option.New(cursorFetchOrientation),
				fetchTarget,
				Option.New(fetchStatementAction));
		}

		protected virtual SqlFetchTarget CreateFetchName(SqlName cursorName)
		{
			return new SqlFetchName(cursorName);
		}

		protected virtual ISqlTopLevelStatement CreateOpenStatement(Token tkOpen, SqlName name, SqlUsing @using)
		{
			// The cursor name is wrapped through the overridable ToReferencedName, and the USING
			// clause is optional.
			return new SqlOpenStatement(ToAtom(tkOpen, Keyword.Open), ToReferencedName(name), Option.New(@using));
		}

		protected virtual SqlDelete CreateDelete(Token delete, SqlFromClause fromClause, SqlWhereClause whereClause, SqlUsing usingClause)
		{
			// FROM, WHERE and USING may each be null, which leaves that clause absent.
			return new SqlDeleteStatement(this.ToAtom(delete, Keyword.Delete)
				, Option.New(fromClause)
				, Option.New(whereClause)
				, Option.New(usingClause));
		}

		protected virtual SqlDimsExpr CreateDimsExpr(Token lb, SqlExpr expr, Token rb)
		{
			return new SqlDimsExpr(this.ToAtom(lb, Punctuator.Lbracket), expr, this.ToAtom(rb, Punctuator.Rbracket));
		}

		protected virtual SqlDisconnectObject CreateDisconnectObject(SqlExpr disconnectObject, Token tkAllCurrent)
		{
			// An expression takes priority. Otherwise tkAllCurrent must be non-null: kind ALL
			// gives the All keyword, and any other kind is treated as CURRENT. For DISCONNECT ALL,
			// disconnectObject is null and the token kind is ALL.
			return new SqlDisconnectObject(
				disconnectObject != null
					? (Choice<SqlExpr, SqlKeyword>)disconnectObject
					: tkAllCurrent.kind == Tokens.ALL
						? (Choice<SqlExpr, SqlKeyword>)ToAtom(tkAllCurrent, Keyword.All)
						: (Choice<SqlExpr, SqlKeyword>)ToAtom(tkAllCurrent, Keyword.Current));
		}

		protected virtual ISqlTopLevelStatement CreateDisconnect(Token disconnect, SqlDisconnectObject disconnectObject, SqlUsing usingClause)
		{
			// Both the disconnect object and the USING clause are optional.
			return new SqlDisconnect(this.ToAtom(disconnect, Keyword.Disconnect),
				Option.New(disconnectObject),
				Option.New(usingClause));
		}

		protected virtual SqlExecute CreateExecute(SqlExecuteStart executeStart, SqlExecuteBody executeBody)
		{
			return new SqlExecute(executeStart, executeBody);
		}
		protected virtual SqlExecuteBodyUsing CreateExecuteBodyUsing(SqlUsing usingClause)
		{
			return new SqlExecuteBodyUsing(usingClause);
		}
		protected virtual SqlExecuteBodyInto CreateExecuteBodyInto(SqlInto into)
		{
			return new SqlExecuteBodyInto(into);
		}
		protected virtual SqlExecuteBodyDescriptor CreateExecuteBodyDescriptor(SqlDescriptor descriptor)
		{
			return new SqlExecuteBodyDescriptor(descriptor);
		}
		protected virtual SqlExecuteBodyArgumentList CreateExecuteBodyArgumentList(SqlArgumentList argumentList)
		{
			return new SqlExecuteBodyArgumentList(argumentList);
		}
		protected virtual SqlExecuteBodyExpr CreateExecuteBodyExpr(SqlExpr expr, IList<SqlExecuteBodyOption> executeOption)
		{
			// Execute options are converted to a sequence. The expression body and the name body
			// differ only in their first child.
			return new SqlExecuteBodyExpr(expr, executeOption.ToSeq());
		}
		protected virtual SqlExecuteBodyName CreateExecuteBodyName(SqlName name, IList<SqlExecuteBodyOption> executeOption)
		{
			// The name must also implement ISqlDynamicSqlExpr, or the cast throws
			// InvalidCastException.
			return new SqlExecuteBodyName((ISqlDynamicSqlExpr)name, executeOption.ToSeq());
		}

		protected virtual SqlExecuteStart CreateExecuteStart(Token ex)
		{
			// The plain form and the IMMEDIATE form share ToExecuteExecKeyword, so the EXEC and
			// EXECUTE spellings are accepted in both.
			return new SqlExecuteStart(this.ToExecuteExecKeyword(ex));
		}
		protected virtual SqlExecuteImmediate CreateExecuteImmediate(Token ex, Token im)
		{
			return new SqlExecuteImmediate(this.ToExecuteExecKeyword(ex), this.ToAtom(im, Keyword.Immediate));
		}

		protected virtual SqlName ToReferencedName(SqlName name)
		{
			return new SqlReferencedName(name);

		}

		protected virtual SqlExecuteExecKeyword ToExecuteExecKeyword(Token tk)
		{
			AtomMetadata metadata = default;
			// A null token yields null rather than a keyword node.
			if (tk == null) return null;
			ExecuteExecKeyword kw;

			// The ExecuteExecKeyword value records which spelling was used, while tk.val keeps the
			// source text.
			switch (tk.kind)
			{
				case Tokens.EXEC:
					{
						kw = ExecuteExecKeyword.Exec;
						break;
					}
				case Tokens.EXECUTE:
					{
						kw = ExecuteExecKeyword.Execute;
						break;
					}
				default:
					// Any token kind other than EXEC or EXECUTE throws, and the message includes
					// the token text.
					throw new System.InvalidOperationException("Invalid Token: " + tk.val);
			}

			return new SqlExecuteExecKeyword(tk.val, kw, ref this.CreateAtomMetadata(tk, ref metadata, false));
		}
		protected virtual SqlStatementName CreateStatementName(SqlExpr name)
		{
			return new SqlStatementName(name);
		}
		protected virtual SqlStatementName CreateStatementNameExt(SqlExtendedStatementName name)
		{
			return new SqlStatementName(name);
		}
		protected virtual SqlExtendedStatementName CreateExtendedStatementName(SqlScopeOptionKeyword tk, SqlSimpleValueSpecification st)
		{
			// The GLOBAL/LOCAL scope is optional, and a null keyword from ToScopeOptionKey becomes
			// absent.
			return new SqlExtendedStatementName(Option.New(tk), st);
		}

		protected virtual SqlScopeOptionKeyword ToScopeOptionKey(Token tk)
		{
			if (tk == null) return null;
			ScopeOption kw;

			// Unlike ToWorkTransactionKeyword, the kind is chosen by a switch on the token kind
			// and not by the mapper. GLOBAL and LOCAL are the only accepted kinds, and any other
			// kind throws.
			switch (tk.kind)
			{
				case Tokens.GLOBAL:
					{
						kw = ScopeOption.Global;
						break;
					}
				case Tokens.LOCAL:
					{
						kw = ScopeOption.Local;
						break;
					}
				default:
					throw new System.InvalidOperationException("Invalid Token: " + tk.val);
			}

			// The metadata local is declared only after validation, because it is needed only when
			// a node is built.
			AtomMetadata metadata = default;
			return new SqlScopeOptionKeyword(tk.val, kw, ref this.CreateAtomMetadata(tk, ref metadata, false));
		}
	}
}
