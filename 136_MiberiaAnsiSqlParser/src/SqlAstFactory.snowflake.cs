/*
 * Factory hooks the parser calls as it recognizes grammar rules, turning raw tokens and
 * already-built child nodes into AST nodes for DROP statements, CREATE, DECLARE and external table
 * headers and bodies, set functions, quantifiers and comparison operators. Tokens become atoms
 * through ToAtom, each paired with the keyword, punctuator or operator it is expected to be. Lists
 * of names are mapped through ToReferencedName and joined with their separating comma tokens by
 * ToCommaSeq, while option lists become sequences through ToSeq. Comparison building runs in two
 * stages: the quantifier token is converted first, then the presence of a second operator token
 * picks the two-token or the single-token builder. Most methods are virtual, so a derived parser
 * can override how a single node is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;

namespace Miberia.AnsiSql.Parser {
	
    public partial class SqlParser {
        /// <summary>
        /// Each table name is turned into a referenced-name node before ToCommaSeq pairs the names
        /// with the comma tokens captured between them, so "DROP TABLE a, b" arrives as two names
        /// and one comma. The IF clause node is passed through unchanged, and the option list
        /// becomes a sequence even when it is empty.
        /// </summary>
        protected virtual AST.SqlDropTableStatement CreateDropTableStatement(Token drop, Token table, AST.SqlIfNotExists ifNotExists, IList<AST.SqlName> tableNames, IList<Token> commas, IList<AST.ISqlDropTableOption> options) {
            var result=new AST.SqlDropTableStatement(
                ToAtom(drop,AST.Keyword.Drop),
                ToAtom(table,AST.Keyword.Table),
                ifNotExists,
                ToCommaSeq(tableNames.Select(ToReferencedName).ToList(),commas),
                options.ToSeq());
                
            return result;
        }
      
        /// <summary>
        /// Builds a DROP SYNONYM node from exactly one name, with no IF clause, name list or drop
        /// behavior, unlike the other DROP factories here.
        /// </summary>
        protected virtual AST.SqlDropSynonym CreateDropSynonym(Token drop,Token synonymToken,  AST.SqlName synonymName) {
            var result=new AST.SqlDropSynonym(
                ToAtom(drop,AST.Keyword.Drop),
                ToAtom(synonymToken,AST.Keyword.Synonym),
                ToReferencedName(synonymName));
                
            return result;
        }
        /// <summary>
        /// Has the same shape as the DROP VIEW factory, but the second atom is tagged with the
        /// Sequence_ keyword. The drop behavior node is passed through as given.
        /// </summary>
        protected virtual AST.SqlDropSequenceStatement CreateDropSequenceStatement(Token drop, Token sequence, AST.SqlIfNotExists ifExists, IList<AST.SqlName> sequenceNames, IList<Token> commas,  AST.SqlDropBehavior dropBehavior) {
			var r=new AST.SqlDropSequenceStatement(
				ToAtom(drop,AST.Keyword.Drop),
				ToAtom(sequence,AST.Keyword.Sequence_),
				ifExists,
				ToCommaSeq(sequenceNames.Select(ToReferencedName).ToList(),commas),
				dropBehavior);
			return r;
		}

        /// <summary>
        /// Names go through ToReferencedName before being joined with their commas, as in the DROP
        /// TABLE factory.
        /// </summary>
        protected virtual AST.SqlDropViewStatement CreateDropViewStatement(Token drop, Token view, AST.SqlIfNotExists ifExists, IList<AST.SqlName> viewNames, IList<Token> commas,  AST.SqlDropBehavior dropBehavior) {
			var r=new AST.SqlDropViewStatement(
				ToAtom(drop,AST.Keyword.Drop),
				ToAtom(view,AST.Keyword.View),
				ifExists,
				ToCommaSeq(viewNames.Select(ToReferencedName).ToList(),commas),
				dropBehavior);
			return r;
		}

		/// <summary>
		/// Builds a VALUES table factor in a FROM clause: the row expressions are joined with the
		/// comma tokens between them, and any trailing table-factor options become a sequence.
		/// </summary>
		protected virtual AST.SqlFromValues CreateFromValuesFactor(Token values, IList<AST.SqlExpr> exprs, IList<Token> commas, IList<AST.ISqlTableFactorOption> options) {
			var r =new AST.SqlFromValues(ToAtom(values,AST.Keyword.Values),ToCommaSeq(exprs,commas),options.ToSeq());
			return r;
		}

        /// <summary>
        /// Keeps three separate keyword atoms for DROP, MATERIALIZED and VIEW, so each one carries
        /// its own token metadata.
        /// </summary>
        protected virtual AST.SqlDropMaterializedView CreateDropMaterializedView(Token drop, Token materialized, Token view, AST.SqlIfNotExists ifExists, IList<AST.SqlName> viewNames, IList<Token> commas, IList<AST.ISqlDropMaterializedViewOption> dropOptions) {
			var r=new AST.SqlDropMaterializedView(
				ToAtom(drop,AST.Keyword.Drop),
				ToAtom(materialized,AST.Keyword.Materialized),
				ToAtom(view,AST.Keyword.View),
				ifExists,
				ToCommaSeq(viewNames.Select(ToReferencedName).ToList(),commas),
				dropOptions.ToSeq());
			return r;
		}

#region CREATE TABLE

		/// <summary>
		/// Assembles a full CREATE TABLE from a header that was built earlier by one of the start
		/// factories below. The contents source is wrapped with Option.New, while the property and
		/// option lists become sequences.
		/// </summary>
		protected virtual AST.SqlCreateTable CreateCreateTable(AST.ISqlCreateTableStart tb, AST.SqlName tn, IList<AST.ISqlCreateTableProperty> propertiesOptions, AST.ISqlTableContentsSource tcs, IList<AST.ISqlCreateTableOption> cto) {
			var r=new AST.SqlCreateTable(tb,tn,propertiesOptions.ToSeq(),Option.New(tcs),cto.ToSeq());
			return r;
		}

		/// <summary>
		/// Builds the CREATE ... TABLE header: the OR REPLACE, scope and IF NOT EXISTS nodes are
		/// stored alongside the keyword atoms.
		/// </summary>
		protected virtual AST.ISqlCreateTableStart CreateCreateTableStart(Token create, AST.SqlOrReplace orReplace, AST.SqlTableScope tableScope, Token table, AST.SqlIfNotExists ifNotExists) {
			var r=new AST.SqlCreateTableStart(
				ToAtom(create,AST.Keyword.Create),
				orReplace,
				tableScope,
				ToAtom(table,AST.Keyword.Table),
				ifNotExists);
			
			return r;
		}
		/// <summary>
		/// Builds a DECLARE TABLE header with the same parts as the CREATE header. Because it
		/// returns the same interface, CreateCreateTable accepts either kind of header.
		/// </summary>
		protected virtual AST.ISqlCreateTableStart CreateDeclareTableStart(Token declare, AST.SqlOrReplace orReplace, AST.SqlTableScope tableScope, Token table, AST.SqlIfNotExists ifNotExists) {
			var r=new AST.SqlDeclareTableStart(
				ToAtom(declare,AST.Keyword.Declare),
				orReplace,
				tableScope,
				ToAtom(table,AST.Keyword.Table),
				ifNotExists);
			
			return r;
		}

		/// <summary>
		/// Builds the header of an external table. The EXTERNAL atom sits between OR REPLACE and
		/// the table scope, matching the order of the parameters.
		/// </summary>
		protected virtual AST.SqlCreateExternalTableStart CreateExternalTableStart(Token create, AST.SqlOrReplace orReplace, Token external, AST.SqlTableScope tableScope, Token table, AST.SqlIfNotExists ifNotExists) {
			var r=new AST.SqlCreateExternalTableStart(
				ToAtom(create,AST.Keyword.Create),
				orReplace,
				ToAtom(external,AST.Keyword.External),
				tableScope,
				ToAtom(table,AST.Keyword.Table),
				ifNotExists);
			
			return r;
		}

		/// <summary>
		/// Takes any ISqlCreateTableStart as its header, not only the external start type.
		/// Otherwise it wraps the contents source and lists in the same way as CreateCreateTable.
		/// </summary>
		protected virtual AST.SqlCreateExternalTable CreateExternalTable(AST.ISqlCreateTableStart externalStart, AST.SqlName name, IList<AST.ISqlCreateTableProperty> propertiesOptions, AST.ISqlTableContentsSource contentsSource, IList<AST.ISqlCreateTableOption> tableOptions) {
			var r=new AST.SqlCreateExternalTable(
				externalStart,
				name,
				propertiesOptions.ToSeq(),
				Option.New(contentsSource),
				tableOptions.ToSeq());
			
			return r;
		}

#endregion

#region FUNCTIONS

        /// <summary>
        /// The function keyword is converted by ToComputationLOperationKeyword instead of ToAtom
        /// with a fixed keyword, so the node's keyword comes from the token itself. The result is
        /// built as the Ansi subtype and returned as the base set-function type.
        /// </summary>
        protected virtual AST.SqlGeneralSetFunction CreateGeneralSetFunction(Token tkfunction,Token lpar, AST.SqlSetQuantifier sq, AST.SqlExpr ve, Token rpar) {
            var rs = new AST.SqlGeneralSetFunctionAnsi(
                ToComputationLOperationKeyword(tkfunction),
                ToAtom(lpar, AST.Punctuator.Lpar),
                sq,
                ve,
                ToAtom(rpar, AST.Punctuator.Rpar));
            return rs;
        }

        /// <summary>
        /// Wraps the DISTINCT token as a set-quantifier node that CreateGeneralSetFunction receives
        /// as its sq argument.
        /// </summary>
        protected virtual AST.SqlSetQuantifierDistinct CreateSetQuantifierDistinct(Token tk) {
            var r = new AST.SqlSetQuantifierDistinct(ToAtom(tk, AST.Keyword.Distinct));
            return r;
        }

        protected virtual AST.SqlSetQuantifierAll CreateSetQuantifierAll(Token tk) {
            var r = new AST.SqlSetQuantifierAll(ToAtom(tk, AST.Keyword.All));
            return r;
        }
#endregion

        #region Quantifiers

        /// <summary>
        /// Converts a parser Token into an AST Quantified node.
        /// </summary>
        /// <param name="tk">node.</param>
        /// <returns>the quantified comparison parameter.</returns>
        protected virtual AST.SqlQuantifierAlias ToQuantified(Token tk) {
            // A null token yields null, so callers can pass an absent quantifier straight through,
            // as CreateComparisonOperation does with qu.
            if (tk == null) {
                return null;
            }

            AST.Quantifier value;
            switch (tk.kind) {
                case Tokens.ALL:
                    value = AST.Quantifier.All;
                    break;
                case Tokens.SOME:
                    value = AST.Quantifier.Some;
                    break;
                case Tokens.ANY_:
                    value = AST.Quantifier.Any;
                    break;
                default:
                        // Any token kind other than ALL, SOME or ANY_ throws, and the message
                        // includes the token's text.
                        throw new InvalidOperationException("Unknown quantifier: " + tk.val);
            }

            // The node keeps the token's original text next to the enum value, so the source
            // spelling survives; the atom metadata comes from the base parser by reference.
            return new AST.SqlQuantifierAlias(tk.val, value, ref base.CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Converts a parser Token into an AST MatchOption node.
        /// </summary>
        /// <param name="tk">node.</param>
        /// <returns>the match option.</returns>
        protected virtual AST.SqlMatchAlias ToMatchOption(Token tk) {
            // A missing MATCH option token gives a null node instead of an exception.
            if (tk == null) {
                return null;
            }

            AST.MatchOption value;
            switch (tk.kind) {
                case Tokens.SIMPLE:
                    value = AST.MatchOption.Simple;
                    break;
                case Tokens.FULL:
                    value = AST.MatchOption.Full;
                    break;
                case Tokens.PARTIAL:
                    value = AST.MatchOption.Partial;
                    break;
                default:
                    // SIMPLE, FULL and PARTIAL are the only accepted kinds; any other kind throws
                    // with the token's text.
                    throw new InvalidOperationException("Unknown match option: " + tk.val);
            }

            return new AST.SqlMatchAlias(tk.val, value, ref base.CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Converts a parser Token into an AST LNORMAL node.
        /// </summary>
        /// <param name="tk">node.</param>
        /// <returns>the LNormal comparison parameter.</returns>
        protected virtual AST.SqlNormalForm ToNormalForm(Token tk) {
			// A missing normal-form token yields null; otherwise it must be one of the four kinds
			// NFC, NFD, NFKC or NFKD, or the method throws.
			if (tk == null) {
				return null;
            }

            AST.NormalizedForm value;
            switch (tk?.kind) {
                case Tokens.NFC: value = AST.NormalizedForm.NFC; break;
                case Tokens.NFD: value = AST.NormalizedForm.NFD; break;
                case Tokens.NFKC: value = AST.NormalizedForm.NFKC; break;
                case Tokens.NFKD: value = AST.NormalizedForm.NFKD; break;
                default:
                    throw new InvalidOperationException("Unknown normal form: " + tk.val);
			}
			return new AST.SqlNormalForm(tk.val, value, ref base.CreateAtomMetadata(tk));
		}

		/// <summary>
		/// Converts a parser Token into an AST by query node.
		/// </summary>
		/// <param name="tk">node.</param>
		/// <returns>the by query keyword.</returns>
		protected virtual AST.SqlByQueryKeyword ToByQueryKeyword(Token tk) {
			// A missing token yields null; otherwise ARRAY, LATERAL, MULTISET and TABLE are the
			// only kinds that map to an enum value, and any other kind throws.
			if (tk == null) {
				return null;
            }

            AST.ByQueryKeywordEnum value;
			switch (tk?.kind) {
                case Tokens.ARRAY: value = AST.ByQueryKeywordEnum.Array; break;
                case Tokens.LATERAL: value = AST.ByQueryKeywordEnum.Lateral; break;
				case Tokens.MULTISET: value = AST.ByQueryKeywordEnum.Multiset; break;
				case Tokens.TABLE: value = AST.ByQueryKeywordEnum.Table; break;
				default:
					throw new InvalidOperationException("Unknown normal form: " + tk.val);
			}
			return new AST.SqlByQueryKeyword(tk.val, value, ref base.CreateAtomMetadata(tk));
		}
#endregion
#region Operation

        /// <summary>
        /// Example: "a = ANY (q)" arrives with op as EQ, op2 null and qu as ANY, which yields an
        /// SqlEql node with quantifier Any. "a ! = b" arrives with op2 set, so it goes to the
        /// legacy builder.
        /// </summary>
        protected virtual AST.SqlExpr CreateComparisonOperation(AST.SqlExpr l, Token op, Token op2, Token qu, AST.SqlExpr r) {
            var quantified = this.ToQuantified(qu);

            // A null second token means the operator was lexed as a single token.
            if (op2 == null) {
                return this.CreateNormalComparisonOperation(l, op, quantified, r);
            }

            return this.CreateLegacyComparisonOperation(l, op, op2, quantified, r);
        }

        protected virtual AST.SqlExpr CreateLegacyComparisonOperation(
            AST.SqlExpr l,
            Token co,
            Token co2,
            AST.SqlQuantifierAlias quant,  // tANY, tALL, tSOME or null
            AST.SqlExpr r
        ) {
            // Recognizes four split pairs: "!" then "=", "<" then ">", "<" then "=", and ">" then
            // "=". Each node keeps both atoms, so the source form of the pair is preserved.
            switch (co.kind) {
                case Tokens.EXCLAMATIONMARK:
                    if (co2.kind == Tokens.EQ) {
                        return new AST.SqlLegacyNotEq(
                            l, ToAtom(co, AST.Operator.NotEq),
                            ToAtom(co2, AST.Operator.Equal), quant, r);
                    }
                    break;
                case Tokens.LT:
                    // < >
                    if (co2.kind == Tokens.GT) {
                        return new AST.SqlLegacyDifferent(
                            l, ToAtom(co, AST.Operator.LessThan),
                            ToAtom(co2, AST.Operator.GreaterThan), quant, r);
                    }
                    // < =
                    if (co2.kind == Tokens.EQ) {
                        return new AST.SqlLegacyLtEq(
                            l, ToAtom(co, AST.Operator.LessThan),
                            ToAtom(co2, AST.Operator.Equal), quant, r);
                    }
                    break;
                // > =
                case Tokens.GT:
                    if (co2.kind == Tokens.EQ) {
                        return new AST.SqlLegacyGtEq(
                            l, ToAtom(co, AST.Operator.GreaterThan),
                            ToAtom(co2, AST.Operator.Equal), quant, r);
                    }
                    break;
            }

            // Any other pair, including a recognized first token followed by an unexpected second
            // one, returns null to the caller.
            return null;
        }

        protected virtual AST.SqlComparisonOperation CreateNormalComparisonOperation(
            AST.SqlExpr l,
            Token co,
            AST.SqlQuantifierAlias quant,  // tANY, tALL, tSOME or null
            AST.SqlExpr r
        ) {
            // Maps each single-token operator to its own node type. GTEQ and LTEQ are combined
            // tokens, unlike the split pairs handled by the legacy builder, and DIF and NOTEQ
            // produce two different node types.
            switch (co.kind) {
                case Tokens.EQ:
                    return new AST.SqlEql(l, ToAtom(co, AST.Operator.Equal), quant, r);
                case Tokens.GT:
                    return new AST.SqlGt(l, ToAtom(co, AST.Operator.GreaterThan), quant, r);
                case Tokens.GTEQ:
                    return new AST.SqlGtEq(l, ToAtom(co, AST.Operator.GtEquals), quant, r);
                case Tokens.LT:
                    return new AST.SqlLt(l, ToAtom(co, AST.Operator.LessThan), quant, r);
                case Tokens.LTEQ:
                    return new AST.SqlLtEq(l, ToAtom(co, AST.Operator.LtEquals), quant, r);
                case Tokens.DIF:
                    return new AST.SqlDifferent(l, ToAtom(co, AST.Operator.Different), quant, r);
                case Tokens.NOTEQ:
                    return new AST.SqlNotEq(l, ToAtom(co, AST.Operator.NotEq), quant, r);
            };

            // Any other operator kind returns null instead of throwing.
            return null;
        }
#endregion
#region Extensions

        /// <summary>
        /// Wraps the table elements and their separating commas between the parenthesis atoms.
        /// </summary>
        public virtual AST.SqlTableElementList CreateSqlTableElementList(Token lp,IList<AST.ISqlTableElement> tableElements, IList<Token> comma, Token rp) {
			var r = new AST.SqlTableElementList(ToAtom(lp, AST.Punctuator.Lpar), ToCommaSeq(tableElements, comma), ToAtom(rp, AST.Punctuator.Rpar));
            return r;
        }

        public virtual AST.SqlSubQuery CreateSubQuery(Token lp, AST.ISqlQuery qe, Token rp) {
            var r =new AST.SqlSubQuery(ToAtom(lp, AST.Punctuator.Lpar), qe, ToAtom(rp, AST.Punctuator.Rpar));
            return r;
        }
        
        /// <summary>
        /// The AS token is tagged with the Aas keyword. The column list and data-filling option are
        /// stored as given.
        /// </summary>
        public virtual AST.SqlAsSubqueryClause CreateAsSubqueryClause(AST.SqlColumnNameList columnNameList, Token asToken, AST.SqlSubQuery subQuery, AST.SqlDataFillingOption dataFillingOption) {
			var r = new AST.SqlAsSubqueryClause(columnNameList, ToAtom(asToken,AST.Keyword.Aas), subQuery, dataFillingOption);
            return r;
		}

		/// <summary>
		/// Converts the WITH, NO and DATA tokens into keyword atoms in that order.
		/// </summary>
		public virtual AST.SqlWithOrWithoutData CreateWithOrWithoutData(Token with, Token no, Token data) {
			var r = new AST.SqlWithOrWithoutData(ToAtom(with,AST.Keyword.With),ToAtom(no,AST.Keyword.No),ToAtom(data, AST.Keyword.Data));
			return r;
		}
		
        /// <summary>
        /// Builds ON COMMIT from two keyword atoms plus a commit action node made by
        /// CreatePreserveAction or CreateDeleteAction.
        /// </summary>
        protected virtual AST.SqlCreateTableOnCommit CreateOnCommit(Token on, Token cm, AST.ISqlCommitAction ca) {
            var result=new AST.SqlCreateTableOnCommit(
                    ToAtom(on, AST.Keyword.On)
                    , ToAtom(cm, AST.Keyword.Commit)
                    , ca);
            return result;
        }

		/// <summary>
		/// The cluster start node is built separately, for example by CreateClusterOption's caller.
		/// The BY keyword and the parenthesized, comma-joined expression list are added here.
		/// </summary>
		protected virtual AST.SqlClusterBy CreateClusterBy(AST.SqlClusterStart clusterStart,Token by,Token lpar, IList<AST.SqlExpr> elements,IList<Token> commas,Token rpar) {
			AST.SqlClusterBy result=new AST.SqlClusterBy(
				clusterStart,
				ToAtom(by, AST.Keyword.By),
				ToAtom(lpar, AST.Punctuator.Lpar),
				ToCommaSeq(elements,commas),
				ToAtom(rpar, AST.Punctuator.Rpar));
			return result;
		}
		protected virtual AST.SqlCluster CreateClusterOption(Token cluster) {
			AST.SqlCluster result=new AST.SqlCluster(
                ToAtom(cluster, AST.Keyword.Cluster));
            return result;
        }

        /// <summary>
        /// Unlike most factories here, this method is not virtual, so derived parsers cannot
        /// override it; it pairs PRESERVE with ROWS.
        /// </summary>
        protected AST.ISqlCommitAction CreatePreserveAction(Token tk, Token rs) {
            var result= new AST.SqlPreserveCommitAction(ToAtom(tk,AST.Keyword.Preserve),
                ToAtom(rs,AST.Keyword.Rows));

            return result;

        }
        /// <summary>
        /// Pairs DELETE with ROWS as a commit action and, like CreatePreserveAction, is not
        /// virtual.
        /// </summary>
        protected AST.ISqlCommitAction CreateDeleteAction(Token tk, Token rs) {
            var result= new AST.SqlDeleteCommitAction(ToAtom(tk,AST.Keyword.Delete),
                ToAtom(rs,AST.Keyword.Rows));

            return result;

        }

        #endregion
	}
}
