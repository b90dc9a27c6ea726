/*
 * Builds syntax tree nodes for a slice of the SQL grammar: MERGE insert bodies, OVERRIDING, FOR
 * READ ONLY / UPDATE OF, GET DIAGNOSTICS, DECLARE statements, table factors, joins and APPLY
 * clauses. Each factory takes the raw Coco tokens and child nodes already produced by the grammar
 * actions and wraps each token with ToAtom, tagged with the keyword or punctuator it is expected
 * to be. The To...Keyword helpers share one pattern: a null token means the optional word was
 * absent and yields null, a known token kind maps to an enum member, and any other kind throws
 * InvalidOperationException. Most factories are virtual, so a subclass can change how a node is
 * built without touching the grammar.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;

namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser : BaseParser<SqlSource>,  ISqlParser
	{
        /// <summary>
        /// Wraps VALUES, the parentheses and the expression list of a MERGE insert; expr1 and
        /// commas go together to ToCommaSeq, so for three values the grammar passes three
        /// expressions and the two commas between them.
        /// </summary>
        protected virtual SqlMergeInsertValuesBody CreateMergeInsertValuesBody(Token tkvalues, Token lpar, IList<SqlExpr> expr1, IList<Token> commas, Token rpar)
        {
            return new SqlMergeInsertValuesBody(
                    ToAtom(tkvalues, Keyword.Values),
                    ToAtom(lpar, Punctuator.Lpar),
                    ToCommaSeq(expr1, commas),
                    ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlMergeInsertDefaultValuesBody CreateMergeInsertDefaultValuesBody(SqlInsertValuesDefaultValues defaultValues)
        {
            return new SqlMergeInsertDefaultValuesBody(defaultValues);
        }
        /// <summary>
        /// tk is the USER or SYSTEM word between OVERRIDING and VALUE; it is converted through
        /// ToUserSystemKeyword, so a null tk produces a clause with a null middle part.
        /// </summary>
        protected virtual SqlOverrideClause CreateOverrideClause(Token tkov, Token tk, Token tkv)
        {
            return new SqlOverrideClause(
                ToAtom(tkov, Keyword.Overriding),
                ToUserSystemKeyword(tk),
                ToAtom(tkv, Keyword.Value)
                );
        }
        /// <summary>
        /// Returns null for a missing token, so callers can pass an optional token straight
        /// through; any token kind other than USER or SYSTEM throws.
        /// </summary>
        protected virtual SqlUserSystemKeyword ToUserSystemKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            UserSystemKeyword kind;

            // The switch runs on the token kind, not its text, so the spelling or case of the
            // source word does not affect the mapping.
            switch (tk.kind)
            {

                case (Tokens.USER):
                    kind = UserSystemKeyword.User;
                    break;
                case (Tokens.SYSTEM):
                    kind = UserSystemKeyword.System;
                    break;
                default:
                    // Reaching here means the grammar handed over a token this helper cannot
                    // classify; the message includes the token text.
                    throw new InvalidOperationException("Invalid Token " + tk.val);
            }

            // The metadata starts as a default struct and is filled by CreateAtomMetadata through
            // the ref parameter; its ref result is passed on to the node constructor.
            AtomMetadata metadata = default(AtomMetadata);
            return new SqlUserSystemKeyword(tk.val,
                                 kind,
                                 ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual SqlWithoutOverlapSpecification CreateWithoutOverlapSpecification(Token tkw, Token tko)
        {
            return new SqlWithoutOverlapSpecification(
                ToAtom(tkw, Keyword.Without),
                ToAtom(tko, Keyword.Overlaps)
                );
        }

        protected virtual SqlSetFunction CreateSetFunction(Token tkset, SqlArgumentList argl)
        {
            return new SqlSetFunction(ToAtom(tkset, Keyword.Sets),argl);
        }
        /// <summary>
        /// The grammar supplies either READ ONLY or UPDATE OF, and one of ro and u is expected to
        /// be null.
        /// </summary>
        protected virtual SqlUpdatabilityClause CreateUpdatabilityClause(Token tkfor, SqlReadOnly ro, SqlUpdateOfColumnName u)
        {
            // ro wins when it is non-null; otherwise u is used as it is, so if both are null the
            // choice holds a null UPDATE OF branch.
            return new SqlUpdatabilityClause(
                    ToAtom(tkfor, Keyword.For),
                    ro != null ? (Choice<SqlReadOnly, SqlUpdateOfColumnName>)ro : u
                    );
        }
        protected virtual SqlReadOnly CreateReadOnly(Token tkread, Token tkonly)
        {
            return new SqlReadOnly(
                    ToAtom(tkread, Keyword.Read),
                    ToAtom(tkonly, Keyword.Only)
                    );
        }
        /// <summary>
        /// lcn holds the column names after UPDATE OF and c the commas between them; both go to
        /// ToCommaSeq.
        /// </summary>
        protected virtual SqlUpdateOfColumnName CreateUpdateOfColumnName(
            Token tkupdate,
            Token tkof,
            IList<SqlName> lcn,
            IList<Token> c)
        {
            return new SqlUpdateOfColumnName(
                ToAtom(tkupdate,Keyword.Update),
                ToAtom(tkof, Keyword.Of),
                ToCommaSeq(lcn, c)
                );
        }

        /// <summary>
        /// nm and item are passed through unchanged; only the CONDITION word is turned into an
        /// atom.
        /// </summary>
        protected SqlConditionInformation CreateConditionInformation(Token tk, SqlSimpleValueSpecification nm, SqlInformationItem item )
        {
            return new SqlConditionInformation(ToAtom(tk, Keyword.Condition), nm, item);
        }

        /// <summary>
        /// tkcurrent is wrapped with Keyword.Current like the other tokens and then placed between
        /// GET and DIAGNOSTICS.
        /// </summary>
        protected SqlGetDiagnosticsStatement CreateGetDiagnosticsStatement(Token gt, Token tkcurrent,Token dg, IList<SqlDiagnosticsInformation> items, IList<Token> commas)
        {
            return new SqlGetDiagnosticsStatement(ToAtom(gt, Keyword.Get),
                                                   ToAtom(tkcurrent,Keyword.Current),
                                                   ToAtom(dg, Keyword.Diagnostics),
                                                   ToCommaSeq(items, commas));
        }

        /// <summary>
        /// A dynamic parameter is just the question-mark punctuator, so the node holds one atom and
        /// no name or position.
        /// </summary>
        protected SqlDynamicParameterSpecification CreateDynamicParameterSpecification(Token tk)
        {
            return new SqlDynamicParameterSpecification(ToAtom(tk, Punctuator.QuestionMark));
        }

        protected SqlMaterializedOption CreateMaterializedOption(Token tk)
        {
            return new SqlMaterializedOption(ToAtom(tk, Keyword.Materialized));
        }

        /// <summary>
        /// Maps DEPTH or BREADTH to DepthBreadthKeyword, following the same null, map or throw
        /// pattern as ToUserSystemKeyword.
        /// </summary>
        protected virtual SqlDepthBreadthKeyword ToDepthBreadthKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            DepthBreadthKeyword kind;

            // tk cannot be null at this point because of the check above, so the switch always
            // sees a real token kind.
            switch (tk?.kind)
            {
                case (Tokens.DEPTH):
                    kind = DepthBreadthKeyword.Depth;
                    break;
                case (Tokens.BREADTH):
                    kind = DepthBreadthKeyword.Breadth;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + tk.val);
            }

            AtomMetadata metadata = default(AtomMetadata);
            return new SqlDepthBreadthKeyword(tk.val,
                                 kind,
                                 ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Example: a token of kind Tokens.FINAL with text FINAL becomes SqlResultOption("FINAL",
        /// ResultOption.Final, metadata); kind Tokens.NEW gives ResultOption.New, and any other
        /// kind throws.
        /// </summary>
        protected virtual SqlResultOption ToResultOption(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            ResultOption kind;

            switch (tk.kind)
            {

                case (Tokens.OLD):
                    kind = ResultOption.Old;
                    break;
                case (Tokens.NEW):
                    kind = ResultOption.New;
                    break;
                case (Tokens.FINAL):
                    kind = ResultOption.Final;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + tk.val);
            }

            AtomMetadata metadata = default(AtomMetadata);
            return new SqlResultOption(tk.val,
                                 kind,
                                 ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// ASYMMETRIC or SYMMETRIC is optional after BETWEEN, which is why a null token is accepted
        /// and returns null.
        /// </summary>
        protected virtual SqlAsymmetricSymmetricKeyword ToAsymmetricSymmetricKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            AsymmetricSymmetricKeyword kind;

            switch (tk.kind)
            {

                case (Tokens.ASYMMETRIC):
                    kind = AsymmetricSymmetricKeyword.Asymmetric;
                    break;
                case (Tokens.SYMMETRIC):
                    kind = AsymmetricSymmetricKeyword.Symmetric;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + tk.val);
            }

            AtomMetadata metadata = default(AtomMetadata);
            return new SqlAsymmetricSymmetricKeyword(tk.val,
                                 kind,
                                 ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Only BUSINESS_TIME and SYSTEM_TIME token kinds are accepted; both map to
        /// SystemBusinessTimeKeyword members of matching name.
        /// </summary>
        protected virtual SqlSystemBusinessTimeKeyword ToSystemBusinessTimeKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            SystemBusinessTimeKeyword kind;

            switch (tk.kind)
            {

                case (Tokens.BUSINESS_TIME):
                    kind = SystemBusinessTimeKeyword.Business_Time;
                    break;
                case (Tokens.SYSTEM_TIME):
                    kind = SystemBusinessTimeKeyword.System_Time;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + tk.val);
            }

            AtomMetadata metadata = default(AtomMetadata);
            return new SqlSystemBusinessTimeKeyword(tk.val,
                                 kind,
                                 ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// tk is the OLD, NEW or FINAL word and goes through ToResultOption, so an unexpected kind
        /// throws while the delta table is being built.
        /// </summary>
        protected virtual SqlDataChangeDeltaTable CreateDataChangeDeltaTable(Token tk, Token tb, Token lpar, SqlDataChangeStatement st, Token rpar )
        {
            return new SqlDataChangeDeltaTable(
                    ToResultOption(tk),
                    ToAtom(tb,Keyword.Table),
                    ToAtom(lpar,Punctuator.Lpar),
                    st,
                    ToAtom(rpar, Punctuator.Rpar)
                    );
        }

        /// <summary>
        /// st and tk are converted with their keyword helpers, so a missing ASYMMETRIC/SYMMETRIC
        /// gives a null part, while a null period name gives null through
        /// ToSystemBusinessTimeKeyword.
        /// </summary>
        protected virtual SqlForKeywordPeriodBetween CreateForKeywordPeriodBetween(Token fr, Token st, Token bt, Token tk, SqlExpr expr1)
        {
            return new SqlForKeywordPeriodBetween(
                ToAtom(fr,Keyword.For),
                ToSystemBusinessTimeKeyword(st),
                ToAtom(bt, Keyword.Between),
                ToAsymmetricSymmetricKeyword(tk),
                expr1
                );
        }

		/// <summary>
		/// Used when the statement begins with an explicit DECLARE token.
		/// </summary>
		protected virtual SqlDeclareStatement CreateDeclareStatement( Token declare,SqlDeclareStatementBody value )
		{
			return new SqlDeclareStatement(
						ToAtom( declare,Keyword.Declare ),
						value
					  );
		}

        /// <summary>
        /// Overload for a declaration body that has no DECLARE word; Option.Empty fills the keyword
        /// slot.
        /// </summary>
        protected virtual SqlDeclareStatement CreateDeclareStatement(SqlDeclareStatementBody value)
        {
            return new SqlDeclareStatement(
                        Option.Empty,
                        value
                      );
        }

        /// <summary>
        /// Turns the list of items, each already paired with its semicolon, into a sequence without
        /// adding separators.
        /// </summary>
        protected virtual SqlDeclareStatementBody CreateDeclarationItemList( IList<SqlDeclarationItemWithSemiColon> items )
		{
			return new SqlDeclarationItemList(
						 items.ToSeq()
					  );
		}
	
		/// <summary>
		/// The cast requires item to also implement ISqlTopLevelStatement; any other declaration
		/// item causes an InvalidCastException here.
		/// </summary>
		protected virtual SqlDeclarationItemWithSemiColon CreateDeclarationItemWithSemiColon( ISqlDeclarationItem item,Token scolon )
		{
			return new SqlDeclarationItemWithSemiColon(
						(ISqlTopLevelStatement)item,
						ToAtom( scolon,Punctuator.Semicolon )
					  );
		}
	
		/// <summary>
		/// Comma-separated form of a declaration body, the alternative to the semicolon-terminated
		/// list above.
		/// </summary>
		protected virtual SqlDeclareStatementBody CreateDeclarationItemCommaList( IList<ISqlDeclarationItem> items, IList<Token> commas )
		{
			return new SqlDeclarationItemCommaList(
						ToCommaSeq(items,commas)
					  );
		}
	
		/// <summary>
		/// names, type and the optional assignment are stored as given, so a declaration without an
		/// initial value can pass a null assignment.
		/// </summary>
		protected virtual SqlLocalVariableDeclare CreateLocalVariableDeclare( SqlNameList names,SqlTypeAttribute type, SqlLocalVariableAssignExpression localVariableAssignExpression )
		{
			return new SqlLocalVariableDeclare(
						names,
						type,
                        localVariableAssignExpression
					  );
		}

     
        /// <summary>
        /// assigment is the DEFAULT or = form built by CreateAssignDefault or CreateAssignEqual,
        /// and value is the expression that follows it.
        /// </summary>
        protected virtual SqlLocalVariableAssignExpression CreateLocalVariableAssignExpression(ISqlColumnDefinitionOption assigment, ISqlVariableValue value)
        {
            return new SqlLocalVariableAssignExpression(
               assigment,
               value
             );
        }

        /// <summary>
        /// Wraps the DEFAULT keyword used as the assignment form in a variable declaration.
        /// </summary>
        protected virtual SqlAssignDefault CreateAssignDefault(Token tkdefault)
        {
            return new SqlAssignDefault(
               ToAtom(tkdefault, Keyword.Default)
             );
        }

        /// <summary>
        /// The = token is not wrapped with ToAtom but classified through CreateAssignOperatorAST,
        /// so a null token gives a SqlAssignEqual holding null.
        /// </summary>
        protected virtual SqlAssignEqual CreateAssignEqual(Token tkequal)
        {
            return new SqlAssignEqual(
               CreateAssignOperatorAST(tkequal)
             );
        }

        /// <summary>
        /// Unlike the switch-based helpers, the operator kind comes from mapper.GetKeyword, looked
        /// up under the name of the AssignOperators enum type.
        /// </summary>
        protected virtual SqlAssignOperator CreateAssignOperatorAST(Token token)
        {
            if (token == null)
            {
                return null;
            }
            // The path is the simple type name, so renaming the AssignOperators enum changes the
            // key passed to the mapper.
            var path = typeof(AssignOperators).Name;
            AtomMetadata metadata = default(AtomMetadata);
            return new SqlAssignOperator(token.val,
                                 mapper.GetKeyword<AssignOperators>(token, path),
                                 ref CreateAtomMetadata(token, ref metadata, false));
        }

        /// <summary>
        /// Pairs the NOT and NULL keywords into one clause node.
        /// </summary>
        protected virtual SqlNotNullClause CreateNotNullClause(Token not,Token nill)
		{
			return new SqlNotNullClause(
						ToAtom( not,Keyword.Not ),
						ToAtom( nill,Keyword.Null )
					  );
		}
	
		/// <summary>
		/// The LATERAL token is wrapped first; the derived table and its options, such as a
		/// correlation name, are kept as they are.
		/// </summary>
		protected virtual SqlLateralTableFactor CreateLateralTableFactor( Token lateralToken,ISqlDerivedTableItem derivedTable,
										  IList<ISqlTableFactorOption> options )
		{
			return new SqlLateralTableFactor(
						ToAtom( lateralToken,Keyword.Lateral ),
						 derivedTable,
						 options.ToSeq()
					  );
		}

        /// <summary>
        /// Same shape as the lateral factor without the LATERAL word; options become a sequence in
        /// the order the grammar collected them.
        /// </summary>
        protected virtual SqlDerivedTableFactor CreateDerivedTableFactor(ISqlDerivedTableItem derivedTable,
                                          IList<ISqlTableFactorOption> options)
        {
            return new SqlDerivedTableFactor(
                        derivedTable,
                        options.ToSeq()
                      );
        }

        /// <summary>
        /// Wraps an OLD/NEW/FINAL TABLE(...) delta table as a table factor with its trailing
        /// options.
        /// </summary>
        protected virtual SqlDataChangeFactor CreateDataChangeFactor(SqlDataChangeDeltaTable dataChange, IList<ISqlTableFactorOption> options)
        {
            return new SqlDataChangeFactor(
                        dataChange,
                         options.ToSeq()
                      );
        }


        protected virtual SqlCollectionDerivedTableFactor CreateCollectionDerivedTableFactor(SqlUnnestFunction unnest, IList<ISqlTableFactorOption> options)
        {
            return new SqlCollectionDerivedTableFactor(
                        unnest,
                        options.ToSeq()
                      );
        }

        /// <summary>
        /// pe holds the parenthesized argument after TABLE; the TABLE token itself becomes a
        /// keyword atom.
        /// </summary>
        protected virtual SqlTableFunctionFactor CreateTableFunctionFactor(Token tktable, SqlParenthesizedExpr pe, IList<ISqlTableFactorOption> options)
        {
            return new SqlTableFunctionFactor(
                        ToAtom(tktable, Keyword.Table),
                        pe,
                        options.ToSeq()
                      );
        }

        /// <summary>
        /// Distinguishes ONLY from OUTER for table specs of the form ONLY(name) or OUTER(name); a
        /// null token returns null.
        /// </summary>
        protected virtual SqlOnlyOuterKeyword ToOnlyOuterKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            OnlyOuterKeyword kind;

            switch (tk.kind)
            {

                case (Tokens.ONLY):
                    kind = OnlyOuterKeyword.Only;
                    break;
                case (Tokens.OUTER):
                    kind = OnlyOuterKeyword.Outer;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + tk.val);
            }

            AtomMetadata metadata = default(AtomMetadata);
            return new SqlOnlyOuterKeyword(tk.val,
                                 kind,
                                 ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// The ONLY/OUTER word is classified first, so an unexpected token kind throws before the
        /// parentheses are wrapped.
        /// </summary>
        protected virtual SqlOnlyOuterSpec CreateOnlyOuterSpec(Token tk, Token lpar, SqlName name, Token rpar)
        {
            return new SqlOnlyOuterSpec(
                        ToOnlyOuterKeyword(tk),
                        ToAtom(lpar,Punctuator.Lpar),
                        name, 
                        ToAtom(rpar, Punctuator.Rpar));
        }

        protected virtual SqlOnlyOuterSpecFactor CreateOnlyOuterSpecFactor(SqlOnlyOuterSpec os, IList<ISqlTableFactorOption> options)
        {
            return new SqlOnlyOuterSpecFactor(
                        os, 
                         options.ToSeq()
                      );
        }

        /// <summary>
        /// tr and commas are the comma-separated table references after FROM.
        /// </summary>
        protected virtual SqlFromClause CreateFrom(Token tkfrom, IList<SqlFromElement> tr, IList<Token> commas)
		{
			return new SqlFromClause(
						ToAtom(tkfrom, Keyword.From),
						ToCommaSeq(tr,commas)
					  );
		}
		  
		/// <summary>
		/// The optional correlation name becomes the single table factor option when present.
		/// </summary>
		protected virtual SqlParenthesizedJoinedTable CreateParenthesizedJoinedTable(Token lpar, SqlTableReference tr, Token rpar, SqlAsCorrelationName asCorrelationName )
		{
			// An absent correlation name yields an empty option sequence rather than null.
			var tft = (asCorrelationName == null) ? Sequence.Create<ISqlTableFactorOption>() : Sequence.Create<ISqlTableFactorOption>(asCorrelationName);
			return new SqlParenthesizedJoinedTable(
						ToAtom(lpar,Punctuator.Lpar),
						tr,
						ToAtom(rpar,Punctuator.Rpar),
						tft
					  );
		}

        /// <summary>
        /// Builds the parenthesized column list used by a join, such as USING (a, b).
        /// </summary>
        protected virtual SqlJoinColumnReferenceList CreateJoinColumnReferenceList(
            Token tklpar,
            IList<SqlName> cr,
            IList<Token> commas,
            Token tkrpar)
        {
            return new SqlJoinColumnReferenceList(
              ToAtom(tklpar, Punctuator.Lpar),
              ToCommaSeq(cr, commas),
              ToAtom(tkrpar, Punctuator.Rpar)
              );
        }

        /// <summary>
        /// PARTITION BY followed by a join column list; jcr is kept as built by
        /// CreateJoinColumnReferenceList.
        /// </summary>
        protected virtual SqlPartitionedJoinTable CreatePartitionedJoinTable(
            Token tkpartition,
            Token tkby,
            SqlJoinColumnReferenceList jcr)
        {
            return new SqlPartitionedJoinTable(
              ToAtom(tkpartition, Keyword.Partition),
              ToAtom(tkby, Keyword.By),
              jcr);
        }

        /// <summary>
        /// tr is the left-hand table and j the join element that follows it.
        /// </summary>
        protected virtual SqlJoinedTable CreateJoinedTable(SqlTableReference tr, SqlJoinElement j)
        {
            return new SqlJoinedTable(tr, j);
        }

		
		/// <summary>
		/// CROSS JOIN has no condition, so only the two keywords and the right-hand table are
		/// stored.
		/// </summary>
		protected virtual SqlCrossJoin CreateCrossJoin( Token tkcross, Token tkjoin,SqlTableReference tf )
		{
			return new SqlCrossJoin(
						ToAtom(tkcross,Keyword.Cross),
						ToAtom(tkjoin,Keyword.Join),
						tf
					  );
		}
		
		protected virtual SqlInner CreateInner( Token tk )
		{
			return new SqlInner(
						ToAtom(tk,Keyword.Inner)
					  );
		}
		
		/// <summary>
		/// Maps LEFT, RIGHT or FULL to OuterJoinType; a null token returns null.
		/// </summary>
		protected virtual SqlOuterJoinTypeKeyword ToOuterJoinTypeKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            OuterJoinType kind;

            switch (tk.kind)
            {

                case (Tokens.LEFT):
                    kind = OuterJoinType.Left;
                    break;
                case (Tokens.RIGHT):
                    kind = OuterJoinType.Right;
                    break;
                case (Tokens.FULL):
                    kind = OuterJoinType.Full;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + tk.val);
            }

            AtomMetadata metadata = default(AtomMetadata);
            return new SqlOuterJoinTypeKeyword(tk.val,
                                 kind,
                                 ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// tk is already a keyword node from ToOuterJoinTypeKeyword; only the OUTER token is
        /// wrapped here.
        /// </summary>
        protected virtual SqlJoinTypeOuter CreateJoinTypeOuter( SqlOuterJoinTypeKeyword tk, Token tkouter )
		{
			return new SqlJoinTypeOuter(
						tk,
						ToAtom(tkouter,Keyword.Outer)
					  );
		}

        /// <summary>
        /// The CROSS or OUTER word goes through ToCrossOrOuterKeyword, so CROSS APPLY and OUTER
        /// APPLY are both built here; expr is passed through unchanged.
        /// </summary>
        protected virtual SqlCrossOuterApplyClause CreateOuterApplyClause(Token tk, Token apply, SqlTableReference tableFactor, SqlExpr expr)
        {
            return new SqlCrossOuterApplyClause(
                        ToCrossOrOuterKeyword(tk),
                        ToAtom(apply,Keyword.Apply),
                        tableFactor,
                        expr
                      );
        }
	}
}
