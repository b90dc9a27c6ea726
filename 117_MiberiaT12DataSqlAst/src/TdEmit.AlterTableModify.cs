/*
 * Builds the node for MODIFY followed by a run of optional keywords, an optional index-or-name
 * node, an optionally parenthesised comma list of names and an optional partitioning node. The
 * public method turns each nullable flag into a keyword or punctuator option and each nullable
 * node into an option. The internal factory then constructs the node in clause order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterTableModify::
    //    MODIFY NO? NOT? UNIQUE? PRIMARY? AMP? INDEX? IdentOrNotNamed? LPAR Name@ RPAR? AlterPartitioning?;
    //AlterPartitioning:TdNode:
    //    RANGE_N EQ NULL IN Name COMMA NULL ',' Expr#;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterTableModify AlterTableModify(bool? no = default, bool? not = default, bool? unique = default, bool? primary = default, bool? aMP = default, bool? index = default, TdIdentOrNotNamed indexOrNotNamed = default, bool? lpar = default, Sequence<SqlName, SqlComma> sequenceIdents = default, bool? rpar = default, TdAlterPartitioning alterPartitioning = default, Comments comments = default)
        {
            // Every nullable flag is resolved the same way: null takes the matching default field,
            // then true emits the token and false leaves the slot empty. For example, no: true and
            // index: true with the rest null gives MODIFY NO INDEX, plus whatever the default
            // fields add. AMP is made by this class's Instance as a TdKeyword, while the other
            // keywords come from SqlEmit. The parentheses have independent flags, so LPAR and RPAR
            // each appear only when their own flag resolves true. A null sequenceIdents becomes
            // Sequence.Empty.
            return CreateAlterTableModify(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Modify,comments),
                (no == null ? alterTableModifyNoDefaultValue : no.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No,comments)
                 : Option<SqlKeyword>.Empty,
                (not == null ? alterTableModifyNotDefaultValue : not.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not,comments)
                 : Option<SqlKeyword>.Empty,
                (unique == null ? alterTableModifyUniqueDefaultValue : unique.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique,comments)
                 : Option<SqlKeyword>.Empty,
                (primary == null ? alterTableModifyPrimaryDefaultValue : primary.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary,comments)
                 : Option<SqlKeyword>.Empty,
                (aMP == null ? alterTableModifyAMPDefaultValue : aMP.Value)
                 ? Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.AMP,comments)
                 : Option<TdKeyword>.Empty,
                (index == null ? alterTableModifyIndexDefaultValue : index.Value)
                 ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index,comments)
                 : Option<SqlKeyword>.Empty,
                 Option.New(indexOrNotNamed),
                (lpar == null ? alterTableModifyLparDefaultValue : lpar.Value)
                 ? SqlEmit.Instance.Punctuator(Punctuator.Lpar,comments)
                 : Option<SqlPunctuator>.Empty,
                 sequenceIdents is null ? Sequence<SqlName, SqlComma>.Empty : sequenceIdents,
                (rpar == null ? alterTableModifyRparDefaultValue : rpar.Value)
                 ? SqlEmit.Instance.Punctuator(Punctuator.Rpar,comments)
                 : Option<SqlPunctuator>.Empty,
                 Option.New(alterPartitioning)
            );
        }
        /// <summary>
        /// Takes the resolved tokens in clause order and passes them unchanged to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterTableModify CreateAlterTableModify(SqlKeyword modify, Option<SqlKeyword> no, Option<SqlKeyword> not, Option<SqlKeyword> unique, Option<SqlKeyword> primary, Option<TdKeyword> aMP, Option<SqlKeyword> index, Option<TdIdentOrNotNamed> indexOrNotNamed, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> sequenceIdents, Option<SqlPunctuator> rpar, Option<TdAlterPartitioning> alterPartitioning)
        {
            return new TdAlterTableModify(modify,no,not,unique,primary,aMP,index,indexOrNotNamed,lpar,sequenceIdents,rpar,alterPartitioning);
        }
    }
}
