	/*
	 * Recursive-descent rules for parts of a SQL grammar: dynamic variable references, labeled
	 * statements, BEGIN…END compound statements, OUTPUT clauses, ALTER routine and ALTER SEQUENCE
	 * statements, RESTRICT, and index elements with their options. Each rule allocates a cursor
	 * over its input fragment and records the cursor's root index. It then tries each sub-rule by
	 * calling Save, passing the sub-rule a new fragment from CreateFragment, and calling Rollback
	 * on a failed result or Sync and Commit on success. A rule that succeeds calls SyncParent and
	 * builds its node through a Create method; a rule that fails calls Reset with the recorded
	 * root index and returns null. Optional parts sit inside an extra Save, so a Restore can drop
	 * them and put their variable back to its earlier value.
	 */
	using System;
	using Zenletia.Common.Tools.Parser;
	using Miberia.AnsiSql.AST;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using Zenletia.Matchine.Runtime.Collections;
	using System.Collections.Generic;
	using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
	using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
	using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

	namespace Miberia.AnsiSql.Parser
	{
		public  partial class SqlParser : BaseParser<SqlSource>, ISqlParser
		{
			/// <summary>
			/// Accepts exactly what DynamicSqlVarRef accepts and wraps the result in a type node; p
			/// stays 0 when the cursor cannot be allocated, and any failure ends in Reset(p) and
			/// null.
			/// </summary>
			protected virtual SqlDynamicSqlVarRefType DynamicSqlVarRefType(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int p;
				SqlDynamicSqlVarRef alt;

				p = default(int);

				if (s.MλAlloc(ref b))
				{
					p = b.c.RootIndex;
					
					b.c.Save();
					alt  =  DynamicSqlVarRef(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(alt)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						b.c.SyncParent();
						return  CreateDynamicSqlVarRefType(alt);
					}
				}
				b.c.Reset(p);

				return null;
			}
			
			/// <summary>
			/// Same single-alternative shape as DynamicSqlVarRefType, so the same tokens give a
			/// name node instead; the node kind is decided only by which of the two methods the
			/// caller invokes.
			/// </summary>
			protected virtual SqlDynamicSqlVarRefName DynamicSqlVarRefName(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int p;
				SqlDynamicSqlVarRef alt;

				p = default(int);

				if (s.MλAlloc(ref b))
				{
					p = b.c.RootIndex;
					
					b.c.Save();
					alt  =  DynamicSqlVarRef(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(alt)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						b.c.SyncParent();
						return  CreateDynamicSqlVarRefName(alt);
					}
				}
				b.c.Reset(p);

				return null;
			}
			
			/// <summary>
			/// Both parts are required: a BeginLabel followed by a statement parsed with
			/// SemicolonFollow. If the statement fails, the label already committed is not
			/// returned, because control falls through to Reset(p) and null.
			/// </summary>
			protected virtual SqlBaseLabeledStat LabeledStat(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int p;
				SqlBaseLabel label;
				ISqlStatement statement;

				p = default(int);

				if (s.MλAlloc(ref b))
				{
					p = b.c.RootIndex;
					
					b.c.Save();
					label  =  BeginLabel(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(label)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						b.c.Save();
						statement  =  LanguageStatement(b.c.CreateFragment(),SemicolonFollow);
						if(AnyTypeFail.MλIsFail(statement)) 
						{ 
							b.c.Rollback();
						}
						else
						{
							b.c.Sync();
							b.c.Commit();
							b.c.SyncParent();
							return  CreateLabeledStat(label,statement);
						}
					}
				}
				b.c.Reset(p);

				return null;
			}
			
			/// <summary>
			/// Parses BEGIN, zero or more statements, an optional exception handler section, a
			/// required END and an optional end name. The handler is the one point that can be
			/// undone later: if END does not follow it, the handler is dropped and END is tried
			/// again from before it.
			/// </summary>
			protected virtual SqlCompoundStat CompoundStat(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int g;
				Token tkBegin = null;
				ISqlStatement statement;
				IList<ISqlStatement> statements = null;
				int count;
				SqlExceptionHandlerSection section;
				SqlExceptionHandlerSection handler = null;
				Token tkEnd = null;
				SqlName name;
				SqlName endName = null;
				Token next = null;
				SqlName savedName = endName;
				SqlExceptionHandlerSection savedHandler = handler;
				// handlerDropped records that the handler is already absent, either because it
				// failed to parse or because it was undone once; a later END failure then ends the
				// rule.
				bool handlerDropped = false;
				bool keepName = false;

				g = default(int);

				if (!s.MλAlloc(ref b))
				{
					b.c.Restore();
					b.c.SyncParent();
					return  CreateCompoundStat(tkBegin,statements,handler,tkEnd,endName);
				}

				g = b.c.RootIndex;

				if (!b.c.MoveNext())
				{
					b.c.Reset(g);
					return null;
				}
				// The first token must be BEGIN; an empty input or any other token resets to g and
				// returns null.
				if (b.c.Value is null || !b.c.Value.MλMatch(Tokens._BEGIN, this, default(RObjectType)))
				{
					MλFailed(b.c.Value);
					b.c.Reset(g);
					return null;
				}

				MλMatched(b.c.Value);
				tkBegin = b.c.Value;
				
				// statements stays null until the first statement is bound, so count starts at 0
				// and is refreshed after each AddBinding; after three successful LanguageStatement
				// calls SetLength receives 3.
				count = statements == null ? 0 : statements.Count;
				while (true)
				{
					b.c.Save();
					// The loop stops at the first statement that fails, which is rolled back
					// before the handler section is tried.
					statement = LanguageStatement(b.c.CreateFragment(), SemicolonFollow);
					if(AnyTypeFail.MλIsFail(statement))
					{
						b.c.Rollback();
						break;
					}

					b.c.Sync();
					b.c.Commit();
					RuntimeOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
					count = statements == null ? 0 : statements.Count;
				}
				RuntimeOps.SetLength(statements, count);

				// Two Saves bracket the optional handler: the inner one is undone by Rollback on
				// failure, the outer one by Restore, which also puts handler back to its earlier
				// null value.
				b.c.Save();
				savedHandler = handler;
				b.c.Save();
				section = ExceptionHandlerSection(b.c.CreateFragment());
				if(AnyTypeFail.MλIsFail(section))
				{
					b.c.Rollback();
					handlerDropped = true;
					b.c.Restore();
					handler = savedHandler;
				}
				else
				{
					b.c.Sync();
					b.c.Commit();
					handler = section;
				}

				// Trace: with a handler parsed but no END after it, the first pass sets
				// handlerDropped, restores to before the handler and loops; the second pass either
				// matches END or, since handlerDropped is now set, rolls back, resets to g and
				// returns null. Without a handler, handlerDropped is already true, so one failed
				// END is final.
				while (true)
				{
					if (b.c.MoveNext())
					{
						if (!(b.c.Value is null) && b.c.Value.MλMatch(Tokens._END_, this, default(RObjectType)))
						{
							MλMatched(b.c.Value);
							tkEnd = b.c.Value;
							break;
						}
						MλFailed(b.c.Value);
					}
					if (handlerDropped)
					{
						b.c.Rollback();
						b.c.Reset(g);
						return null;
					}
					handlerDropped = true;
					b.c.Restore();
					handler = savedHandler;
				}

				// An optional name after END is kept as the block's end name when no colon follows
				// it. A name followed by a colon is a label for the next statement, so it is
				// restored to the stream.
				b.c.Save();
				savedName = endName;
				b.c.Save();
				name = Name(b.c.CreateFragment());
				if(AnyTypeFail.MλIsFail(name))
				{
					b.c.Rollback();
				}
				else
				{
					b.c.Sync();
					b.c.Commit();
					endName = name;
					// GetRelativeItem places the token at relative offset 1 into next; when it
					// returns false, the else branch applies.
					if (RuntimeOps.GetRelativeItem(ref b.c, 1, ref next))
					{
						if (next is null || !next.MλMatch(Tokens._COLON, this, default(RObjectType)))
						{
							MλFailed(next);
							keepName = true;
						}
						else
						{
							MλMatched(next);
						}
					}
					else
					{
						// No token follows the name, so it is the END label.
						keepName = true;
					}
				}
				if (!keepName)
				{
					b.c.Restore();
					endName = savedName;
				}

				b.c.SyncParent();
				return  CreateCompoundStat(tkBegin,statements,handler,tkEnd,endName);
			}
			
			/// <summary>
			/// Ordered alternatives: a qualified asterisk is tried first, and only if it fails is
			/// the input parsed as an expression with an optional AS clause. Either result is
			/// returned as SqlExpr without wrapping, so the asterisk wins whenever both could
			/// match.
			/// </summary>
			protected virtual SqlExpr OutputClauseExpression(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int p;
				SqlQualifiedAsterisk asterisk;
				SqlExpr expr;

				p = default(int);

				if (s.MλAlloc(ref b))
				{
					p = b.c.RootIndex;
					
					b.c.Save();
					asterisk  =  QualifiedAsterisk(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(asterisk)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						b.c.SyncParent();
						return asterisk;
					}
				}
				b.c.Reset(p);

				// The second alternative allocates again from the same fragment s after Reset(p),
				// rather than continuing from the failed asterisk attempt.
				if (s.MλAlloc(ref b))
				{
					p = b.c.RootIndex;
					
					b.c.Save();
					expr  =  ExpressionWithOptionalAsClause(b.c.CreateFragment(),false);
					if(AnyTypeFail.MλIsFail(expr)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						b.c.SyncParent();
						return expr;
					}
				}
				b.c.Reset(p);

				return null;
			}
			
			/// <summary>
			/// Parses OUTPUT, a comma-separated list of at least one output expression, and an
			/// optional INTO target with an optional column name list.
			/// </summary>
			protected virtual SqlOutputClause OutputClause(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int g;
				Token tkOutput = null;
				IList<SqlExpr> expressions = null;
				IList<Token> commas = null;
				Token tkInto = null;
				SqlExpr expr;
				SqlExpr target = null;
				SqlColumnNameList list;
				SqlColumnNameList columns = null;
				SqlColumnNameList savedColumns = columns;
				SqlExpr savedTarget;
				Token savedInto;
				Fragment<Token> fragment;
				bool intoMatched = false;

				g = default(int);

				if (!s.MλAlloc(ref b))
				{
					b.c.Restore();
					b.c.Restore();
					b.c.SyncParent();
					return  CreateOutputClause(tkOutput,expressions,commas,tkInto,target,columns);
				}

				g = b.c.RootIndex;

				if (!b.c.MoveNext())
				{
					b.c.Reset(g);
					return null;
				}
				if (b.c.Value is null || !b.c.Value.MλMatch(Tokens._OUTPUT, this, default(RObjectType)))
				{
					MλFailed(b.c.Value);
					b.c.Reset(g);
					return null;
				}

				MλMatched(b.c.Value);
				tkOutput = b.c.Value;
				
				b.c.Save();
				fragment = b.c.CreateFragment();
				// Seq fills expressions and commas, with a minimum of 1 and a maximum of
				// int.MaxValue items; if no output expression parses after OUTPUT, it rolls back,
				// resets to g and returns null, so the expression list is mandatory.
				if(NullableFail.MλIsFail(Seq<SqlExpr, SqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, SqlParser>((parser, part) => parser.OutputClauseExpression(in part)), Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
				{
					b.c.Rollback();
					b.c.Reset(g);
					return null;
				}

				b.c.Sync();
				b.c.Commit();
				// The whole INTO part is optional and is undone by Restore when no token follows,
				// when the next token is not INTO, or when INTO is not followed by an expression.
				b.c.Save();
				if (!b.c.MoveNext())
				{
					b.c.Restore();
				}
				else
				{
					savedTarget = target;
					savedInto = tkInto;
					if (!(b.c.Value is null) && b.c.Value.MλMatch(Tokens._INTO, this, default(RObjectType)))
					{
						MλMatched(b.c.Value);
						tkInto = b.c.Value;
						
						b.c.Save();
						// If the target expression fails, intoMatched stays false, so the later
						// Restore also clears tkInto even though the INTO token itself matched.
						expr = Expression(b.c.CreateFragment());
						if(AnyTypeFail.MλIsFail(expr))
						{
							b.c.Rollback();
						}
						else
						{
							b.c.Sync();
							b.c.Commit();
							target = expr;
							b.c.Save();
							// The column list is optional within INTO: its failure restores
							// columns to the saved value, but the INTO part still counts as
							// matched.
							savedColumns = columns;
							b.c.Save();
							list = ColumnNameList(b.c.CreateFragment());
							if(AnyTypeFail.MλIsFail(list))
							{
								b.c.Rollback();
								b.c.Restore();
								columns = savedColumns;
							}
							else
							{
								b.c.Sync();
								b.c.Commit();
								columns = list;
							}
							intoMatched = true;
						}
					}
					else
					{
						MλFailed(b.c.Value);
					}
					if (!intoMatched)
					{
						b.c.Restore();
						target = savedTarget;
						tkInto = savedInto;
					}
				}

				b.c.SyncParent();
				return  CreateOutputClause(tkOutput,expressions,commas,tkInto,target,columns);
			}
			
			/// <summary>
			/// The ALTER token is consumed by the caller and passed in as tkalter. A designator
			/// must be followed by at least one characteristic; with none, anyCharacteristic stays
			/// false and the rule resets to g and returns null even though the designator parsed.
			/// </summary>
			protected virtual SqlAlterRoutineStatement AlterRoutineStatement(Token tkalter, in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int g;
				SqlRoutineDesignator designator;
				ISqlRoutineCharacteristic characteristic;
				IList<ISqlRoutineCharacteristic> characteristics = null;
				int count;
				bool anyCharacteristic = false;

				g = default(int);

				if (s.MλAlloc(ref b))
				{
					g = b.c.RootIndex;
					
					b.c.Save();
					designator  =  RoutineDesignator(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(designator)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						
						count = characteristics == null ? 0 : characteristics.Count;
						while (true)
						{
							b.c.Save();
							characteristic = RoutineCharacteristics(b.c.CreateFragment());
							if(AnyTypeFail.MλIsFail(characteristic))
							{
								b.c.Rollback();
								break;
							}

							b.c.Sync();
							b.c.Commit();
							RuntimeOps.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref characteristics, characteristic);
							anyCharacteristic = true;
							count = characteristics == null ? 0 : characteristics.Count;
						}
						if(anyCharacteristic)
						{
							RuntimeOps.SetLength(characteristics, count);
							b.c.SyncParent();
							return  CreateAlterRoutineStatement(tkalter,designator,characteristics);
						}
					}
				}
				b.c.Reset(g);

				return null;
			}
			
			/// <summary>
			/// Parses SEQUENCE, an optional IF NOT EXISTS, a name and zero or more generator
			/// options, with the ALTER token passed in from the caller as tkalter.
			/// </summary>
			protected virtual SqlAlterSequenceStatement AlterSequenceStatement(Token tkalter, in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int g;
				Token tkSequence = null;
				SqlIfNotExists option;
				SqlIfNotExists ifNotExists = null;
				SqlName name;
				ISqlCommonSequenceGeneratorOption generatorOption;
				IList<ISqlCommonSequenceGeneratorOption> generatorOptions = null;
				int count;
				SqlIfNotExists savedIfNotExists = ifNotExists;
				bool optionDropped = false;

				g = default(int);

				if (!s.MλAlloc(ref b))
				{
					optionDropped = true;
					b.c.Restore();
					ifNotExists = savedIfNotExists;
				}
				else
				{
					g = b.c.RootIndex;

					if (!b.c.MoveNext())
					{
						b.c.Reset(g);
						return null;
					}
					if (b.c.Value is null || !b.c.Value.MλMatch(Tokens._SEQUENCE, this, default(RObjectType)))
					{
						MλFailed(b.c.Value);
						b.c.Reset(g);
						return null;
					}

					MλMatched(b.c.Value);
					tkSequence = b.c.Value;
					
					b.c.Save();
					savedIfNotExists = ifNotExists;
					b.c.Save();
					option = IfNotExists(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(option))
					{
						b.c.Rollback();
						optionDropped = true;
						b.c.Restore();
						ifNotExists = savedIfNotExists;
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						ifNotExists = option;
					}
				}

				// The loop runs at most twice. Trace: if IfNotExists parsed but Name then fails,
				// optionDropped is false, so the option is restored away, ifNotExists goes back to
				// null and Name is tried again from before it; a second failure, or a first
				// failure when the option never parsed, rolls back, resets to g and returns null.
				while (true)
				{
					b.c.Save();
					name = Name(b.c.CreateFragment());
					if(!AnyTypeFail.MλIsFail(name)) 
					{
						b.c.Sync();
						b.c.Commit();
						
						// Generator options may be absent; the first failing option is rolled back
						// and ends the list, and generatorOptions stays null when none matched.
						count = generatorOptions == null ? 0 : generatorOptions.Count;
						while (true)
						{
							b.c.Save();
							generatorOption = CommonSequenceGeneratorOption(b.c.CreateFragment());
							if(AnyTypeFail.MλIsFail(generatorOption))
							{
								b.c.Rollback();
								break;
							}

							b.c.Sync();
							b.c.Commit();
							RuntimeOps.AddBinding<ISqlCommonSequenceGeneratorOption, ISqlCommonSequenceGeneratorOption>(ref generatorOptions, generatorOption);
							count = generatorOptions == null ? 0 : generatorOptions.Count;
						}
						RuntimeOps.SetLength(generatorOptions, count);
						b.c.SyncParent();
						return  CreateAlterSequenceStatement(tkalter,tkSequence,ifNotExists,name,generatorOptions);
					}

					b.c.Rollback();
					if (optionDropped)
					{
						b.c.Rollback();
						b.c.Reset(g);
						return null;
					}
					optionDropped = true;
					b.c.Restore();
					ifNotExists = savedIfNotExists;
				}
			}
			
			/// <summary>
			/// Matches the single RESTRICT token; an empty input or any other token resets to p and
			/// returns null.
			/// </summary>
			protected virtual SqlRestrictOption RestrictOption(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int p;
				Token tkRestrict;

				p = default(int);
				
				if (s.MλAlloc(ref b))
				{
					p = b.c.RootIndex;
					
					if (b.c.MoveNext())
					{
						if (b.c.Value is null || !b.c.Value.MλMatch(Tokens._RESTRICT, this, default(RObjectType)))
						{
							MλFailed(b.c.Value);
						}
						else
						{

							MλMatched(b.c.Value);
							tkRestrict = b.c.Value;
							b.c.SyncParent();
							return CreateRestrictOption(tkRestrict);
						}
					}
				}
				b.c.Reset(p);
				return null;
			}
			
			/// <summary>
			/// Accepts only what AscDescDirection accepts and returns that node directly as the
			/// option interface, without wrapping.
			/// </summary>
			protected virtual ISqlIndexElementOption IndexElementOption(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int p;
				SqlAscDescDirection direction;

				p = default(int);

				if (s.MλAlloc(ref b))
				{
					p = b.c.RootIndex;
					
					b.c.Save();
					direction  =  AscDescDirection(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(direction)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						b.c.SyncParent();
						return direction;
					}
				}
				b.c.Reset(p);

				return null;
			}
			
			/// <summary>
			/// A qualified name expression followed by any number of options. A name with one
			/// option gives count 1. A bare name leaves options null with count 0, and it still
			/// succeeds.
			/// </summary>
			protected virtual SqlIndexElement IndexElement(in Fragment<Token> s)
			{
				CursorForFragment<Token> b = default(CursorForFragment<Token>);
				int g;
				SqlExpr expr;
				ISqlIndexElementOption option;
				IList<ISqlIndexElementOption> options = null;
				int count;

				g = default(int);

				if (s.MλAlloc(ref b))
				{
					g = b.c.RootIndex;

					b.c.Save();
					expr = QualifiedNameExpr(b.c.CreateFragment());
					if(AnyTypeFail.MλIsFail(expr)) 
					{ 
						b.c.Rollback();
					}
					else
					{
						b.c.Sync();
						b.c.Commit();
						
						count = options == null ? 0 : options.Count;
						while (true)
						{
							b.c.Save();
							option = IndexElementOption(b.c.CreateFragment());
							if(AnyTypeFail.MλIsFail(option))
							{
								b.c.Rollback();
								break;
							}

							b.c.Sync();
							b.c.Commit();
							RuntimeOps.AddBinding<ISqlIndexElementOption, ISqlIndexElementOption>(ref options, option);
							count = options == null ? 0 : options.Count;
						}
						RuntimeOps.SetLength(options, count);
						b.c.SyncParent();
						return  CreateIndexElement(expr,options);
					}
				}
				b.c.Reset(g);
				return null;
			}
		
		}
	}
