/*
 * Builds Scala AST nodes from Coco tokens and child nodes, wrapping tokens into typed atoms,
 * optional parts into Option values and repeated parts into sequences. Also sets up the parser and
 * exposes the parse entry points. ParseSource scans every token through CommentsFilter and hands
 * them to Unit inside a timeout and log scope. On any exception it logs and falls back to a source
 * with a commented root. Each single-construct entry point calls Init with no file name before
 * scanning. The cursor helpers save RootIndex, look one token ahead and Reset back, so lookahead
 * consumes nothing unless a semicolon actually matched.
 */
#pragma warning disable 1591,0168,1573,1723

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Threading;

namespace Snowflake.SnowConvert.Scala.Parser
{
	using AST    = Zenletia.Common.AST;

	public partial class ScalaParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource>
	{
		/// <summary>
		/// The underscore token becomes an atom, the optional clause and bounds are wrapped with
		/// Option.New, and the view and context-bound lists become sequences.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclTypeParamUnderscore CreateTypeParamUnderscore(Zenletia.Parsers.Coco.Token und, Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typ, Snowflake.SnowConvert.Scala.AST.SclLowerType lw, Snowflake.SnowConvert.Scala.AST.SclUpperType up, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclViewType> vw, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclColonType> cls)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclTypeParamUnderscore(this.ToAtom(und, Snowflake.SnowConvert.Scala.AST.Punctuator.Colon), AST.Option.New(typ), AST.Option.New(lw), AST.Option.New(up), vw.ToSeq(), cls.ToSeq());
		}

		/// <summary>
		/// Same shape as CreateTypeParamUnderscore, but the parameter is named by an identifier
		/// node instead of an underscore token.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclTypeParamId CreateTypeParamId(Snowflake.SnowConvert.Scala.AST.SclIdent id, Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typ, Snowflake.SnowConvert.Scala.AST.SclLowerType lw, Snowflake.SnowConvert.Scala.AST.SclUpperType up, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclViewType> vw, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclColonType> cls)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclTypeParamId(id, AST.Option.New(typ), AST.Option.New(lw), AST.Option.New(up), vw.ToSeq(), cls.ToSeq());
		}

		private Snowflake.SnowConvert.Scala.AST.SclViewType CreateViewType(Zenletia.Parsers.Coco.Token vw, Snowflake.SnowConvert.Scala.AST.SclType typ)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclViewType(this.ToAtom(vw, Snowflake.SnowConvert.Scala.AST.Operator.ViewType), typ);
		}

		/// <summary>
		/// The colon type is optional and is wrapped with Option.New; the arrow token is always
		/// turned into a RightArrow atom.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclSelfTypeId CreateSelfTypeId(Snowflake.SnowConvert.Scala.AST.SclIdent id, Snowflake.SnowConvert.Scala.AST.SclColonType colonType, Zenletia.Parsers.Coco.Token rightArrow)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclSelfTypeId(id, AST.Option.New(colonType), this.ToAtom(rightArrow, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow));
		}

		/// <summary>
		/// Plain parameter clauses become a sequence, while the implicit clause is optional and may
		/// be absent.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclClassParamClauses CreateClassParamClauses(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclClassParamClause> cls, Snowflake.SnowConvert.Scala.AST.SclImplicitClassParams imp)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclClassParamClauses(cls.ToSeq(), AST.Option.New(imp));
		}

		private Snowflake.SnowConvert.Scala.AST.SclClassParamClause CreateClassParamClause(Zenletia.Parsers.Coco.Token lp, Snowflake.SnowConvert.Scala.AST.SclClassParams cls, Zenletia.Parsers.Coco.Token rp)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclClassParamClause(this.ToAtom(lp, Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar), AST.Option.New(cls), this.ToAtom(rp, Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar));
		}

		private Snowflake.SnowConvert.Scala.AST.SclImplicitClassParams CreateImplicitClassParams(Zenletia.Parsers.Coco.Token lp, Zenletia.Parsers.Coco.Token imp, Snowflake.SnowConvert.Scala.AST.SclClassParams cls, Zenletia.Parsers.Coco.Token rp)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclImplicitClassParams(this.ToAtom(lp, Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar), this.ToAtom(imp, Snowflake.SnowConvert.Scala.AST.Keyword.Implicit), cls, this.ToAtom(rp, Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar));
		}

		/// <summary>
		/// Decides whether the last comma had no parameter after it. If commas are given and there
		/// are as many commas as parameters, a newline token is required. For example, params [a,
		/// b] with commas [",", ","] take this branch and return null unless nl is present. Params
		/// [a, b] with commas [","] skip it and build a plain comma sequence with no newline atom.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclClassParams CreateClassParams(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclClassParam> cls, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> cms, Zenletia.Parsers.Coco.Token nl)
		{
			if((cms != null) && (cls.Count == cms.Count)){
				if(nl != null)
				{
					return new Snowflake.SnowConvert.Scala.AST.SclClassParams(this.ToCommaSeq(cls, cms), AST.Option.New(this.ToAtom(nl, Snowflake.SnowConvert.Scala.AST.Punctuator.NewLineParse)));
				}
				// A trailing comma without a following newline yields no node at all.
				return null;
			}
			// Also reached when cms is null; ToCommaSeq then receives a null separator list.
			return new Snowflake.SnowConvert.Scala.AST.SclClassParams(this.ToCommaSeq(cls, cms), AST.Option.Empty);
		}

		/// <summary>
		/// ToValOrVar maps the optional val/var token. The default value is optional, but the colon
		/// and parameter type are always taken as given.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclClassParam CreateClassParam(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annt, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclModifier> mods, Zenletia.Parsers.Coco.Token va, Snowflake.SnowConvert.Scala.AST.SclIdent id, Zenletia.Parsers.Coco.Token cl, Snowflake.SnowConvert.Scala.AST.SclParamType ptyp, Snowflake.SnowConvert.Scala.AST.SclAssignExpr asgn)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclClassParam(annt.ToSeq(), mods.ToSeq(), ToValOrVar(va), id, this.ToAtom(cl, Snowflake.SnowConvert.Scala.AST.Punctuator.Colon), ptyp, AST.Option.New(asgn));
		}

		/// <summary>
		/// ToCommaSeq pairs each type parameter with the comma tokens between them, giving the
		/// bracketed clause its element list.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclFunTypeParamClause CreateFunTypeParamClause(Zenletia.Parsers.Coco.Token lb, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclTypeParam> types, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rb)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclFunTypeParamClause(this.ToAtom(lb, Snowflake.SnowConvert.Scala.AST.Punctuator.Lbracket), this.ToCommaSeq(types, commas), this.ToAtom(rb, Snowflake.SnowConvert.Scala.AST.Punctuator.Rbracket));
		}

		private Snowflake.SnowConvert.Scala.AST.SclExistentialDclType CreateSclExistentialDclType(Zenletia.Parsers.Coco.Token type, Snowflake.SnowConvert.Scala.AST.SclTypeDcl typeDcl)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclExistentialDclType(this.ToAtom(type, Snowflake.SnowConvert.Scala.AST.Keyword.Type), typeDcl);
		}

		private Snowflake.SnowConvert.Scala.AST.SclExistentialDclVal CreateSclExistentialDclVal(Zenletia.Parsers.Coco.Token val, Snowflake.SnowConvert.Scala.AST.SclValDcl valDcl)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclExistentialDclVal(this.ToAtom(val, Snowflake.SnowConvert.Scala.AST.Keyword.Val), valDcl);
		}

		/// <summary>
		/// The declarations inside the braces are separated by semicolons or newlines, which ToSemi
		/// turns into separator atoms.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclExistentialClause CreateExistentialClause(Zenletia.Parsers.Coco.Token forsome, Zenletia.Parsers.Coco.Token lb, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclExistentialDcl> sclExistentialDcls, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> semis, Zenletia.Parsers.Coco.Token rb)
		{
			// ToKeywordSeq pairs each declaration with its separator token, using ToSemi to build
			// each separator.
			var c = this.ToKeywordSeq(sclExistentialDcls, semis, ToSemi);
			return new Snowflake.SnowConvert.Scala.AST.SclExistentialClause(this.ToAtom(forsome, Snowflake.SnowConvert.Scala.AST.Keyword.ForSome), this.ToAtom(lb, Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace), c, this.ToAtom(rb, Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace));
		}

		private Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes CreateTypeFunctionArgTypes(Snowflake.SnowConvert.Scala.AST.SclFunctionArgTypes functArgTypes, Zenletia.Parsers.Coco.Token rightArrow, Snowflake.SnowConvert.Scala.AST.SclType type)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclTypeFunctionArgTypes(functArgTypes, this.ToAtom(rightArrow, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow), type);
		}

		private Snowflake.SnowConvert.Scala.AST.SclFunctionArgTypesInfixType CreateFunctionArgTypesInfixType(Snowflake.SnowConvert.Scala.AST.SclInfixType infType)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclFunctionArgTypesInfixType(infType);
		}

		/// <summary>
		/// The parameter types inside the parentheses are joined with their commas into one comma
		/// sequence.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclFunctionArgTypesParamTypes CreateFunctionArgTypesParamTypes(Zenletia.Parsers.Coco.Token lp, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclParamType> parmsType, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas, Zenletia.Parsers.Coco.Token rp)
		{

			return new Snowflake.SnowConvert.Scala.AST.SclFunctionArgTypesParamTypes(this.ToAtom(lp, Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar), this.ToCommaSeq(parmsType, commas), this.ToAtom(rp, Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar));
		}

		/// <summary>
		/// The annotated types are joined by their `with` tokens through ToWith, and the trailing
		/// refinement is optional.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclCompoundTypeAnnotType CreateCompoundTypeAnnotType(System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclAnnotType> annotTypes, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> withs, Snowflake.SnowConvert.Scala.AST.SclRefinement refinement)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclCompoundTypeAnnotType(this.ToKeywordSeq(annotTypes, withs, ToWith), AST.Option.New(refinement));
		}

		private Snowflake.SnowConvert.Scala.AST.SclCompoundTypeRefinement CreateCompoundTypeRefinement(Snowflake.SnowConvert.Scala.AST.SclRefinement refinement)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclCompoundTypeRefinement(refinement);
		}

		private Snowflake.SnowConvert.Scala.AST.SclRefineStatDcl CreateRefineStatDcl(Snowflake.SnowConvert.Scala.AST.SclDcl sclDcl)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclRefineStatDcl(sclDcl);
		}

		private Snowflake.SnowConvert.Scala.AST.SclRefineStatType CreateRefineStatType(Zenletia.Parsers.Coco.Token tk, Snowflake.SnowConvert.Scala.AST.SclTypeDef typeDef)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclRefineStatType(this.ToAtom(tk, Snowflake.SnowConvert.Scala.AST.Keyword.Type), typeDef);
		}

		/// <summary>
		/// Refinement statements are paired with their semicolon or newline separators, in the same
		/// way as the existing-clause declarations.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclRefinement CreateRefinement(Zenletia.Parsers.Coco.Token lb, System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclRefineStat> refineStats, System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> semis, Zenletia.Parsers.Coco.Token rb)
		{
			var c = this.ToKeywordSeq(refineStats, semis, ToSemi);
			return new Snowflake.SnowConvert.Scala.AST.SclRefinement(this.ToAtom(lb, Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace), c, this.ToAtom(rb, Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace));
		}

		/// <summary>
		/// Uses the dedicated ToLparAtom and ToRparAtom helpers for the parentheses, rather than
		/// ToAtom with a punctuator.
		/// </summary>
		private Snowflake.SnowConvert.Scala.AST.SclImplicitParams CreateImplicitParams(Zenletia.Parsers.Coco.Token lp, Zenletia.Parsers.Coco.Token imp, Snowflake.SnowConvert.Scala.AST.SclParams parms, Zenletia.Parsers.Coco.Token rp)
		{
			return new Snowflake.SnowConvert.Scala.AST.SclImplicitParams(this.ToLparAtom(lp), this.ToAtom(imp, Snowflake.SnowConvert.Scala.AST.Keyword.Implicit), parms, this.ToRparAtom(rp));
		}
		/// <summary>
		/// Every setting is optional. With null parameters, Timeout is its default, the file system
		/// is a new real FileSystem, and Logger and the error customization stay null.
		/// </summary>
		public ScalaParser(IScalaParserParams scalaParserParams = null):
			base(1)
		{
			Timeout = scalaParserParams?.Timeout ?? default;
			FileSystem = scalaParserParams?.FileSystem ?? new FileSystem();
			Logger = scalaParserParams?.Logger;
			this.parsingErrorCustomization = scalaParserParams?.ParsingErrorCustomization;
		}

		private IFileSystem FileSystem { get; }

		private ILogger Logger { get; }

		/// <summary>
		/// The base messages are always built first and then passed to the customization delegate,
		/// if there is one. If the delegate is missing or returns null, the base messages are used
		/// unchanged.
		/// </summary>
		protected override ImmutableArray<string> GetErrorMessage(
			int code,
			string exprKind,
			int line,
			int col,
			Token start)
		{
			var errorMessages = base.GetErrorMessage(code, exprKind, line, col, start);
			return parsingErrorCustomization?.Invoke(errorMessages) ?? errorMessages;
		}

		/// <summary>
		/// Supplies this grammar's own Scanner over the buffer to the base parser.
		/// </summary>
		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
		{
			return new Scanner(buffer);
		}

		protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
		{
			// The filter is built around this parser instance, not the scanner argument; the token
			// helpers below cast it back to CommentsFilter to create EOL tokens.
			return new CommentsFilter(this);
		}

		/// <summary>
		/// Called by ParseSource with the Unit result, or with null after a failure. A null unit is
		/// replaced by a commented root, and metadata is built from the null unit.
		/// </summary>
		protected virtual Snowflake.SnowConvert.Scala.AST.SclSource CreateSource(Snowflake.SnowConvert.Scala.AST.SclUnit unit)
		{
			if(unit == null)
			{
				var cmtRoot = CreateCommentedRoot();
				return new Snowflake.SnowConvert.Scala.AST.SclSource(CreateSourceMetadata(null), cmtRoot);
			}
			return new Snowflake.SnowConvert.Scala.AST.SclSource(CreateSourceMetadata(unit), unit);
		}

		/// <summary>
		/// Public variant for an already built compound root. When it is null, the commented root
		/// is used both for the metadata and as the tree.
		/// </summary>
		public Snowflake.SnowConvert.Scala.AST.SclSource CreateSource(Snowflake.SnowConvert.Scala.AST.SclCompound root)
		{
			if(root == null)
			{
				var cmtRoot = CreateCommentedRoot();
				return new Snowflake.SnowConvert.Scala.AST.SclSource(CreateSourceMetadata(cmtRoot), cmtRoot);
			}
			return new Snowflake.SnowConvert.Scala.AST.SclSource(CreateSourceMetadata(root), root);
		}

		/// <summary>
		/// The order matters: the log scope opens and the timeout starts before scanning. The
		/// finally block resets the timeout and closes the scope on success and failure alike.
		/// </summary>
		protected override Snowflake.SnowConvert.Scala.AST.SclSource ParseSource()
		{
			try {
				Logger?.OpenLogScope($"START Parsing the file '{Filename}'", Filename);
				InitializeTimeout();
				// ScanAll reads the whole token stream through the comments filter before Unit
				// starts matching.
				return CreateSource(Unit(CommentsFilter.ScanAll()));
			}
			catch (Exception exception){
				// Every exception is swallowed here after logging, so callers always receive an
				// SclSource rather than an exception.
				LogParserException(exception);
				return CreateSource(null);
			}
			finally {
				ResetTimeout();
				Logger?.CloseLogScope($"FINISH Parsing the file '{Filename}'", Filename);
			}
		}

		/// <summary>
		/// Parses one construct from a bare buffer. Init runs with a null file name and the
		/// caller's cancellation token, then the complete token list is handed to the private
		/// overload of the same name. The entry points below follow the same two steps.
		/// </summary>
		public Snowflake.SnowConvert.Scala.AST.SclBindings ParseBindings(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			return ParseBindings(CommentsFilter.ScanAll());
		}

		public Snowflake.SnowConvert.Scala.AST.SclExpr ParseExpression(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			return ParseExpression(CommentsFilter.ScanAll());
		}

		public Snowflake.SnowConvert.Scala.AST.SclParamClauses ParseValueParameters(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			return ParseValueParameters(CommentsFilter.ScanAll());
		}

		public Snowflake.SnowConvert.Scala.AST.SclType ParseType(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			return ParseType(CommentsFilter.ScanAll());
		}

		public Snowflake.SnowConvert.Scala.AST.SclDcl ParseDcl(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			return ParseDcl(CommentsFilter.ScanAll());
		}

		public Snowflake.SnowConvert.Scala.AST.SclDef ParseDef(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			return ParseDef(CommentsFilter.ScanAll());
		}

		public Snowflake.SnowConvert.Scala.AST.SclStableId ParseStableId(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
		{
			Init(null, code, cancellationToken);
			return ParseStableId(CommentsFilter.ScanAll());
		}

		/// <summary>
		/// Tokens of kind 1 count as identifiers directly; any other token must pass the
		/// keyword-as-identifier check.
		/// </summary>
		protected override bool IsIdent(Zenletia.Parsers.Coco.Token tk)
		{
			if(tk.kind == 1) return true;
			if(IsKeywordAsIdent(tk)) return true;
			return false;
		}

		/// <summary>
		/// The listed symbols and `this` are always accepted as identifiers. Any other token is
		/// considered only if its kind lies between 8 and 47 inclusive. It must also match a
		/// KeywordExt value ignoring case, but not with exact case. For example, if Values held
		/// "type", the value "Type" would return true and "type" would return false.
		/// </summary>
		private bool IsKeywordAsIdent(Zenletia.Parsers.Coco.Token tk)
		{
			switch(tk.val)
			{
				case """!""" :
				case """+""" :
				case """-""" :
				case """>""" :
				case """_""" :
				case """~""" :
				case """this""" :
				     return true;
				default:
				{
					if(tk.kind < 8) return false;
					if(tk.kind > 47) return false;
					// An exact-case keyword stays a keyword and is never accepted as an
					// identifier.
					if(Snowflake.SnowConvert.Scala.AST.KeywordExt.Values.Contains(tk.val, StringComparer.Ordinal))
					{
						return false;
					}
					return Snowflake.SnowConvert.Scala.AST.KeywordExt.Values.Contains(tk.val, StringComparer.OrdinalIgnoreCase);
				}
			}
		}

		/// <summary>
		/// Writes a structured error whose template fills in the file name, a separator literal and
		/// the composed message, along with the exception itself.
		/// </summary>
		private void LogParserException(Exception exception)
		{
			var message = CreateExceptionLogMessage(exception);
			Logger?.LogError(exception, "{FileName}{Separator}{Message}", Filename, "₡", message);
		}

		/// <summary>
		/// When the exception carries the current token under CurrentTokenKey, the first line
		/// reports its line, column and value. Otherwise only the file name is given. The exception
		/// message is always appended as a second line.
		/// </summary>
		private string CreateExceptionLogMessage(Exception exception)
		{
			var exceptionDetail = new StringBuilder();
			if(exception.Data.Contains(CurrentTokenKey))
			{
				// The `as` cast yields null when the stored value is not a Token, and the
				// placeholder strings below cover that case.
				var errorCurrentToken = exception.Data[CurrentTokenKey] as Zenletia.Parsers.Coco.Token;
				var errorLine = errorCurrentToken?.line.ToString() ?? "NoErrorLine";
				var errorCol = errorCurrentToken?.col.ToString() ?? "NoErrorColumn";
				var errorToken = errorCurrentToken?.val ?? "NoErrorToken";

				exceptionDetail.AppendLine($"An error occured parsing the file '{Filename}' at line '{errorLine}' and column '{errorCol}' when trying to parse '{errorToken}'");
			}
			else
			{
				exceptionDetail.AppendLine($"An error occured parsing the file '{Filename}'");
			}
			exceptionDetail.AppendLine($"Error detail: {exception.Message}");
			return exceptionDetail.ToString();
		}

		private Snowflake.SnowConvert.Scala.AST.SclSemi Semi(ref Zenletia.Matchine.Runtime.Collections.Cursor<Token> cursor, ExpectedTokenSetup expectedToken = null)
		{
			var index = cursor.RootIndex;
			// NOTE: the marker can be negative, in such case, it means there were no more tokens to match
			if(index >= 0)
			{
				var previousToken = cursor.Current;
				if(cursor.MoveNext())
				{
					var tk = cursor.Current;
					AST.AtomMetadata metadata;
					if(tk.kind == 66)
					{
						MλMatched(tk);
						return new Snowflake.SnowConvert.Scala.AST.SclSemi(Snowflake.SnowConvert.Scala.AST.Semi.Semicolon, ref CreateAtomMetadata(tk, out metadata));
					}
					// Rewinds so the non-semicolon token stays available to the caller's next
					// match.
					cursor.Reset(index);
					if((previousToken != null) && ((tk.line - previousToken.line) > 0))
					{
						MλFailed(tk);
						return new Snowflake.SnowConvert.Scala.AST.SclSemi(Snowflake.SnowConvert.Scala.AST.Semi.NewLine, ref CreateAtomMetadata(tk, out metadata));
					}
					// Same line and not a semicolon: only when an expected token is supplied does
					// EXPECT consume it and report it as a Semicolon. Otherwise the method falls
					// through to null.
					if(expectedToken != null)
					{
						tk = EXPECT(ref cursor, expectedToken);
						return new Snowflake.SnowConvert.Scala.AST.SclSemi(Snowflake.SnowConvert.Scala.AST.Semi.Semicolon, ref CreateAtomMetadata(tk, out metadata));
					}
				}
				// NOTE: if we reached here it means there were no more tokens so infer a new line
				else
				{
					// The stream is exhausted, so the end of input acts as a line break and an
					// emitted NewLine separator is returned.
					return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.Semi(Snowflake.SnowConvert.Scala.AST.Semi.NewLine);
				}
			}
			return null;
		}

		/// <summary>
		/// Token-returning form of Semi. The newline case yields a synthetic EOL token built from
		/// the previous token. There is no expected-token fallback, and running out of tokens gives
		/// null instead of an inferred newline.
		/// </summary>
		private Token SemiAsToken(ref Zenletia.Matchine.Runtime.Collections.Cursor<Token> cursor)
		{
			var index = cursor.RootIndex;
			// NOTE: the marker can be negative, in such case, it means there were no more tokens to match
			if(index >= 0)
			{
				var previousToken = cursor.Current;
				if(cursor.MoveNext())
				{
					Token tk = cursor.Current;
					if(tk.kind == 66)
					{
						MλMatched(tk);
						return tk;
					}
					cursor.Reset(index);
					if((previousToken != null) && ((tk.line - previousToken.line) > 0))
					{
						MλFailed(tk);
						return ((CommentsFilter)base.CommentsFilter).CreateEol(previousToken);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Pure lookahead: the cursor is restored to its saved index, so the peeked token is left
		/// unconsumed. The method returns false with nextToken set to null when nothing follows.
		/// </summary>
		private static bool PeekNextToken(ref Zenletia.Matchine.Runtime.Collections.Cursor<Token> cursor, out Token nextToken)
		{
			nextToken = null;
			var index = cursor.RootIndex;
			// NOTE: the marker can be negative, in such case, it means there were no more tokens to match
			if(index >= 0 && cursor.MoveNext())
			{
				var tk = cursor.Current;
				cursor.Reset(index);
				nextToken = tk;
				return true;
			}
			return false;
		}

		/// <summary>
		/// False both when no token follows and when the next token has a different kind.
		/// </summary>
		private static bool NextTokenIsOfKind(ref Zenletia.Matchine.Runtime.Collections.Cursor<Token> cursor, int kind)
		{
			Token nextToken;
			return PeekNextToken(ref cursor, out nextToken) && nextToken.kind == kind;
		}

		/// <summary>
		/// Never consumes a token. It returns an EOL token only when the next token starts on a
		/// later line than the current one, and null in every other case.
		/// </summary>
		private Zenletia.Parsers.Coco.Token NewLineAsToken(ref Zenletia.Matchine.Runtime.Collections.Cursor<Token> cursor)
		{
			var index = cursor.RootIndex;
			// NOTE: the marker can be negative, in such case, it means there were no more tokens to match
			if(index >= 0)
			{
				var previousToken = cursor.Current;
				if(cursor.MoveNext())
				{
					var tk = cursor.Current;
					cursor.Reset(index);
					if((previousToken != null) && ((tk.line - previousToken.line) > 0))
					{
						MλFailed(tk);
						return ((CommentsFilter)base.CommentsFilter).CreateEol(previousToken);
					}
				}
			}
			return null;
		}

		private IList<Token> NewLineSeqAsToken(ref Zenletia.Matchine.Runtime.Collections.Cursor<Token> cursor)
		{
			var tokens = new List<Token>();
			var index = cursor.RootIndex;
			if(index >= 0)
			{
				var previousToken = cursor.Current;
				if(cursor.MoveNext())
				{
					var tk = cursor.Current;
					cursor.Reset(index);
					if (previousToken != null)
					{
						var lineDiff = tk.line - previousToken.line;
						// The repeated null check is already implied by the enclosing test; only
						// lineDiff decides here.
						if((previousToken != null) && (lineDiff > 0))
						{
							MλFailed(tk);
							var eol = ((CommentsFilter)base.CommentsFilter).CreateEol(previousToken);
							for (var i = 0; i < lineDiff; i++)
							{
								tokens.Add(eol);
							}
							return tokens;
						}
					}
				}
			}
			return tokens;
		}
	}
}
