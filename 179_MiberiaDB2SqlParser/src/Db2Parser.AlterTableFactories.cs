/*
 * Builds DB2 abstract syntax tree nodes for ALTER TABLE actions, column alterations, index options
 * and storage-size clauses from the tokens and sub-nodes the grammar has already matched. Each
 * fixed keyword token is paired with its expected keyword enum value through ToAtom, and
 * already-built child nodes (names, expressions, subqueries, clauses) are passed through unchanged
 * into the node constructor. Tokens that may be one of several words go through private helpers
 * that resolve the word with mapper.GetKeyword against a DB2 enum type. The public factories are
 * protected virtual so a derived parser can return different nodes, while those keyword helpers
 * are not overridable.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.AST;
using AnsiSql = Miberia.AnsiSql.AST;
using Db2 = Miberia.DB2.Sql.Ast;
using Tok = Miberia.AnsiSql.Parser.Tokens;
using Zenletia.Parsers.Coco;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// The third token is either PERCENT or a size unit, so its token kind picks the branch. It
        /// is read without a null check, so it must always be present.
        /// </summary>
        protected virtual Db2.Db2IncreaseSize CreateIncreaseSize(Token increasesize, AnsiSql.AST.SqlExpr size, Token sizekindOrPercent)
        {
            // INCREASESIZE 10 PERCENT takes this branch and builds a Percent atom; with a size
            // unit token instead of PERCENT, control falls through to CreateSizeKindKeyword below.
            if (sizekindOrPercent.kind == Tok._PERCENT)
            {
                return new Db2.Db2IncreaseSize(ToAtom(increasesize, Db2.Keyword.INCREASESIZE), size, ToAtom(sizekindOrPercent, AnsiSql.AST.Keyword.Percent));
            }

            return new Db2.Db2IncreaseSize(ToAtom(increasesize, Db2.Keyword.INCREASESIZE), size, CreateSizeKindKeyword(sizekindOrPercent));
        }

        /// <summary>
        /// Covers the MAXSIZE NONE form: there is no numeric value or unit, so the NONE atom takes
        /// the value slot and the unit slot gets Option.Empty.
        /// </summary>
        protected virtual Db2.Db2Maxsize CreateMaxSize(Token maxsize, Token none)
        {
            return new Db2.Db2Maxsize(ToAtom(maxsize, Db2.Keyword.MAXSIZE), ToAtom(none, AnsiSql.AST.Keyword.None), Option.Empty);
        }

        /// <summary>
        /// Covers the MAXSIZE form with a numeric value, where the unit token is resolved by
        /// CreateSizeKindKeyword just as in CreateIncreaseSize and CreateExtentSize.
        /// </summary>
        protected virtual Db2.Db2Maxsize CreateMaxSize(Token maxsize, AnsiSql.AST.SqlExpr literal, Token sizeKind)
        {
            return new Db2.Db2Maxsize(ToAtom(maxsize, Db2.Keyword.MAXSIZE), literal, CreateSizeKindKeyword(sizeKind));
        }

        protected virtual Db2.Db2ExtentSize CreateExtentSize(Token extentSize, AnsiSql.AST.SqlExpr expr, Token sizeKind)
        {
            return new Db2.Db2ExtentSize(ToAtom(extentSize, Db2.Keyword.EXTENTSIZE), expr, CreateSizeKindKeyword(sizeKind));
        }

        protected virtual Db2.Db2AlterTableAddDistributionClause CreateAlterTableAddDistributionClause(Token tkadd, Db2::Db2DistributionClauseOption distributionClause)
        {
            return new Db2.Db2AlterTableAddDistributionClause(ToAtom(tkadd, AnsiSql.AST.Keyword.Add), distributionClause);
        }

        protected virtual Db2.Db2AlterTableAddRestrict CreateAlterTableAddRestrict(Token tkadd, Token tkrestrict, Token tkon, Token tkdrop)
        {
            return new Db2.Db2AlterTableAddRestrict(ToAtom(tkadd, AnsiSql.AST.Keyword.Add), ToAtom(tkrestrict, AnsiSql.AST.Keyword.Restrict), ToAtom(tkon, AnsiSql.AST.Keyword.On), ToAtom(tkdrop, AnsiSql.AST.Keyword.Drop));
        }

        protected virtual Db2.Db2DataInitiallyDeferred CreateDataInitiallyDeferred(Token tkdata, Token tkinitially, Token tkdeferred)
        {
            return new Db2.Db2DataInitiallyDeferred(ToAtom(tkdata, AnsiSql.AST.Keyword.Data), ToAtom(tkinitially, AnsiSql.AST.Keyword.Initially), ToAtom(tkdeferred, AnsiSql.AST.Keyword.Deferred));
        }

        protected virtual Db2.Db2RefreshDeferredImmediate CreateRefreshDeferredImmediate(Token tkrefresh, Token tk)
        {
            return new Db2.Db2RefreshDeferredImmediate(ToAtom(tkrefresh, AnsiSql.AST.Keyword.Refresh), CreateDeferredImmediateKeywordAST(tk));
        }

        /// <summary>
        /// Turns the parsed list of refreshable-table options into a sequence with ToSeq, so the
        /// node does not take the grammar's mutable list.
        /// </summary>
        protected virtual Db2.Db2RefreshableTable CreateRefreshableTable(IList<Db2.Db2RefreshableTableOption> op)
        {
            return new Db2.Db2RefreshableTable(op.ToSeq());
        }

        /// <summary>
        /// The subquery and the refreshable-table node are built first by the grammar and are only
        /// placed after the ADD, MATERIALIZED and QUERY atoms here.
        /// </summary>
        protected virtual Db2.Db2AlterTableAddMaterialized CreateAlterTableAddMaterialized(Token tkadd, Token tkmaterialized, Token tkquery, AnsiSql.AST.SqlSubQuery subquery, Db2.Db2RefreshableTable refreshableTable)
        {
            return new Db2.Db2AlterTableAddMaterialized(ToAtom(tkadd, AnsiSql.AST.Keyword.Add), ToAtom(tkmaterialized, AnsiSql.AST.Keyword.Materialized), ToAtom(tkquery, AnsiSql.AST.Keyword.Query), subquery, refreshableTable);
        }

        /// <summary>
        /// Declared to return the base type Db2AlterTableAlterKeyword so the result can be passed
        /// as the keyword argument of CreateAlterTableAlterConstraint, as can
        /// CreateAlterTableAlterCheck.
        /// </summary>
        protected virtual Db2.Db2AlterTableAlterKeyword CreateAlterTableAlterForeignKey(Token tkforeign, Token tkkey)
        {
            return new Db2.Db2AlterTableAlterForeignKey(ToAtom(tkforeign, AnsiSql.AST.Keyword.Foreign), ToAtom(tkkey, AnsiSql.AST.Keyword.Key));
        }

        protected virtual Db2.Db2AlterTableAlterKeyword CreateAlterTableAlterCheck(Token tkcheck)
        {
            return new Db2.Db2AlterTableAlterCheck(ToAtom(tkcheck, AnsiSql.AST.Keyword.Check));
        }

        /// <summary>
        /// Joins the ALTER atom, the FOREIGN KEY or CHECK keyword node from the two factories
        /// above, the constraint name and the already-built constraint characteristics into one
        /// node.
        /// </summary>
        protected virtual Db2.Db2AlterTableAlterConstraint CreateAlterTableAlterConstraint(Token tkalter, Db2::Db2AlterTableAlterKeyword keyword, AnsiSql.AST.SqlName constraintName, AnsiSql.AST.ISqlConstraintCharacteristics constraintAlteration)
        {
            return new Db2.Db2AlterTableAlterConstraint(ToAtom(tkalter, AnsiSql.AST.Keyword.Alter), keyword, constraintName, constraintAlteration);
        }

        protected virtual Db2.Db2SecuredWithSecurity CreateSecuredWithSecurity(Token tksecured, Token tkwith, AnsiSql.AST.SqlName labelName)
        {
            return new Db2.Db2SecuredWithSecurity(ToAtom(tksecured, Db2.Keyword.SECURED), ToAtom(tkwith, AnsiSql.AST.Keyword.With), labelName);
        }

        protected virtual Db2.Db2CompressOff CreateCompressOff(Token tkcompress, Token tkoff)
        {
            return new Db2.Db2CompressOff(ToAtom(tkcompress, Db2.Keyword.COMPRESS), ToAtom(tkoff, AnsiSql.AST.Keyword.Off));
        }

        /// <summary>
        /// A null token yields null, so an absent optional keyword gives no node. Otherwise the
        /// token text, the enum value found by mapper.GetKeyword and atom metadata go into the
        /// keyword node.
        /// </summary>
        Db2.Db2AscDescRandomKeyword CreateAscDescRandomKeyword(Token tk)
        {
            if (tk == null) return null;

            // The enum type's name is passed to the mapper as the keyword description; renaming
            // the AscDescRandom type changes that string.
            var keyword = typeof(Db2.AscDescRandom).Name;
            // CreateAtomMetadata returns by reference, and the ref passes that reference straight
            // into the constructor.
            return new Db2.Db2AscDescRandomKeyword(tk.val, mapper.GetKeyword<Db2.AscDescRandom>(tk, keyword), ref this.CreateAtomMetadata(tk, true));
        }

        /// <summary>
        /// Uses Db2.Keyword.Not for NOT here, whereas CreateCluster uses AnsiSql.AST.Keyword.Not
        /// for the same word.
        /// </summary>
        protected virtual Db2::Db2Partitioned CreatePartitioned(Token not, Token partitioned)
        {
            return new Db2.Db2Partitioned(ToAtom(not, Db2.Keyword.Not), ToAtom(partitioned, Db2.Keyword.PARTITIONED));
        }

        protected virtual Db2.Db2InTablespace CreateInTablespace(Token @in, AnsiSql.AST.SqlName partitioned)
        {
            return new Db2.Db2InTablespace(ToAtom(@in, AnsiSql.AST.Keyword.In), partitioned);
        }

        protected virtual Db2.Db2SpecificationOnly CreateSpecificationOnly(Token tkspecification, Token tkonly)
        {
            return new Db2.Db2SpecificationOnly(ToAtom(tkspecification, AnsiSql.AST.Keyword.Specification), ToAtom(tkonly, AnsiSql.AST.Keyword.Only));
        }

        protected virtual Db2.Db2Cluster CreateCluster(Token tknot, Token cluster)
        {
            return new Db2.Db2Cluster(ToAtom(tknot, AnsiSql.AST.Keyword.Not), ToAtom(cluster, AnsiSql.AST.Keyword.Cluster));
        }

        /// <summary>
        /// The LEVEL2 token is mapped to Db2.Keyword.LEVELTWO, and the PCTFREE value node is built
        /// beforehand and passed through.
        /// </summary>
        protected virtual Db2.Db2IndexOptionPctfree CreateIndexOptionPctfree(Token level2, Db2.Db2Pctfree value)
        {
            return new Db2.Db2IndexOptionPctfree(ToAtom(level2, Db2.Keyword.LEVELTWO), value);
        }

        /// <summary>
        /// ToCommaSeq combines the constant expressions with their comma tokens, so the separators
        /// stay in the tree between the parenthesis atoms.
        /// </summary>
        protected virtual Db2::Db2ExtendUsing CreateExtendUsing(Token extend, Token @using, AnsiSql.AST.SqlName extName, Token lpar, IList<AnsiSql.AST.SqlExpr> constExprs, IList<Token> commas, Token rpar)
        {
            return new Db2.Db2ExtendUsing(ToAtom(extend, Db2.Keyword.EXTEND), ToAtom(@using, AnsiSql.AST.Keyword.Using), extName, ToAtom(lpar, AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(constExprs, commas), ToAtom(rpar, AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual Db2::Db2Minpctused CreateMinpctused(Token tkminpctused, AnsiSql.AST.SqlSignedNumericLiteral numericLiteral)
        {
            return new Db2.Db2Minpctused(ToAtom(tkminpctused, Db2.Keyword.MINPCTUSED), numericLiteral);
        }

        /// <summary>
        /// The first token may be ALLOW or DISALLOW, so it is resolved through
        /// CreateAllowDisallowKeywordAST rather than with a fixed keyword.
        /// </summary>
        protected virtual Db2::Db2ReverseScans CreateReverseScans(Token disallowAllow, Token tkreverse, Token tkscans)
        {
            return new Db2.Db2ReverseScans(CreateAllowDisallowKeywordAST(disallowAllow), ToAtom(tkreverse, AnsiSql.AST.Keyword.Reverse), ToAtom(tkscans, Db2.Keyword.SCANS));
        }

        /// <summary>
        /// The last token is SYMMETRIC, HIGH or LOW and is resolved by
        /// CreateSymmetricHighLowKeyword, which returns null when the token is null.
        /// </summary>
        protected virtual Db2::Db2PageSplit CreatePageSplit(Token tkpage, Token tksplit, Token symmetrichighlow)
        {
            return new Db2.Db2PageSplit(ToAtom(tkpage, Db2.Keyword.PAGE), ToAtom(tksplit, Db2.Keyword.SPLIT), CreateSymmetricHighLowKeyword(symmetrichighlow));
        }

        /// <summary>
        /// Same pattern as CreateAscDescRandomKeyword: null on a null token, else lookup against
        /// the SymmetricHighLow enum by its type name.
        /// </summary>
        Db2::Db2SymmetricHighLowKeyword CreateSymmetricHighLowKeyword(Token tk)
        {
            if (tk == null) return null;

            var keyword = typeof(Db2.SymmetricHighLow).Name;
            return new Db2.Db2SymmetricHighLowKeyword(tk.val, mapper.GetKeyword<Db2.SymmetricHighLow>(tk, keyword), ref this.CreateAtomMetadata(tk, true));
        }

        /// <summary>
        /// The node keeps source order: COLLECT, the DETAILED clause built by CreateDetailed, then
        /// STATISTICS.
        /// </summary>
        protected virtual Db2.Db2CollectStatistics CreateCollectStatistics(Token tkcollect, Db2::Db2Detailed detailedClause, Token tkstatistics)
        {
            return new Db2.Db2CollectStatistics(ToAtom(tkcollect, AnsiSql.AST.Keyword.Collect), detailedClause, ToAtom(tkstatistics, AnsiSql.AST.Keyword.Statistics));
        }

        /// <summary>
        /// The SAMPLED or UNSAMPLED token is resolved by CreateSampledUnsampledKeyword, which
        /// returns null when that token is null.
        /// </summary>
        protected virtual Db2.Db2Detailed CreateDetailed(Token tksampledunsampled, Token tkdetailed)
        {
            return new Db2.Db2Detailed(CreateSampledUnsampledKeyword(tksampledunsampled), ToAtom(tkdetailed, Db2.Keyword.DETAILED));
        }

        /// <summary>
        /// Null on a null token, else lookup against the SampledUnsampled enum by its type name.
        /// </summary>
        Db2::Db2SampledUnsampledKeyword CreateSampledUnsampledKeyword(Token tk)
        {
            if (tk == null) return null;

            var keyword = typeof(Db2.SampledUnsampled).Name;
            return new Db2.Db2SampledUnsampledKeyword(tk.val, mapper.GetKeyword<Db2.SampledUnsampled>(tk, keyword), ref this.CreateAtomMetadata(tk, true));
        }

        /// <summary>
        /// The INCLUDE or EXCLUDE keyword is already a node, so only the NULL and KEYS tokens are
        /// converted here.
        /// </summary>
        protected virtual Db2::Db2NullKeys CreateNullKeys(AnsiSql::SqlIncludeExcludeKeyword includeExclude, Token tknull, Token tkkeys)
        {
            return new Db2.Db2NullKeys(includeExclude, ToAtom(tknull, AnsiSql.AST.Keyword.Null), ToAtom(tkkeys, AnsiSql.AST.Keyword.Keys));
        }

        /// <summary>
        /// Wraps whichever alternative the grammar matched, COMPRESS OFF or the system-compress
        /// option, without looking at it.
        /// </summary>
        protected virtual Db2.Db2ColumnAlterationCompress CreateColumnAlterationCompress(Choice<Db2.Db2CompressOff, Db2.Db2ColumnOptionCompressSystem> value)
        {
            return new Db2.Db2ColumnAlterationCompress(value);
        }

        protected virtual Db2.Db2ColumnAlterationDropColumnSecurity CreateColumnAlterationDropColumnSecurity(Token tkdrop, Token tkcolumn, Token tksecurity)
        {
            return new Db2.Db2ColumnAlterationDropColumnSecurity(ToAtom(tkdrop, AnsiSql.AST.Keyword.Drop), ToAtom(tkcolumn, AnsiSql.AST.Keyword.Column), ToAtom(tksecurity, AnsiSql.AST.Keyword.Security));
        }

        protected virtual Db2.Db2ColumnAlterationDropGenerated CreateColumnAlterationDropGenerated(Token tkdrop, Token tkgenerated)
        {
            return new Db2.Db2ColumnAlterationDropGenerated(ToAtom(tkdrop, AnsiSql.AST.Keyword.Drop), ToAtom(tkgenerated, AnsiSql.AST.Keyword.Generated));
        }

        protected virtual Db2.Db2ColumnAlterationSecured CreateColumnAlterationSecured(Db2::Db2SecuredWithSecurity value)
        {
            return new Db2.Db2ColumnAlterationSecured(value);
        }

        protected virtual Db2.Db2ColumnAlterationSetDataType CreateColumnAlterationSetDataType(Token tkset, Token tkdata, Token tktype, AnsiSql.AST.SqlDataType type)
        {
            return new Db2.Db2ColumnAlterationSetDataType(ToAtom(tkset, AnsiSql.AST.Keyword.Set), ToAtom(tkdata, AnsiSql.AST.Keyword.Data), ToAtom(tktype, AnsiSql.AST.Keyword.Type), type);
        }

        /// <summary>
        /// The generated-expression clause is built beforehand and is placed after the SET and
        /// EXPRESSION atoms.
        /// </summary>
        protected virtual Db2.Db2ColumnAlterationSetExpression CreateColumnAlterationSetExpression(Token tkset, Token tkexpression, Db2::Db2AsGeneratedExpressionClause asGenerated)
        {
            return new Db2.Db2ColumnAlterationSetExpression(ToAtom(tkset, AnsiSql.AST.Keyword.Set), ToAtom(tkexpression, AnsiSql.AST.Keyword.Expression), asGenerated);
        }

        protected virtual Db2::Db2ColumnAlterationSetGeneratedClause CreateColumnAlterationSetGeneratedClause(Token tkset, AnsiSql::SqlGeneratedClause generatedClause)
        {
            return new Db2.Db2ColumnAlterationSetGeneratedClause(ToAtom(tkset, AnsiSql.AST.Keyword.Set), generatedClause);
        }

        protected virtual Db2.Db2ColumnAlterationSetHidden CreateColumnAlterationSetHidden(Token tkset, Db2::Db2ColumnOptionHidden hidden)
        {
            return new Db2.Db2ColumnAlterationSetHidden(ToAtom(tkset, AnsiSql.AST.Keyword.Set), hidden);
        }

        protected virtual Db2.Db2ColumnAlterationSetInline CreateColumnAlterationSetInline(Token tkset, Db2::Db2ColumnOptionInlineLength inline)
        {
            return new Db2.Db2ColumnAlterationSetInline(ToAtom(tkset, AnsiSql.AST.Keyword.Set), inline);
        }

        /// <summary>
        /// Null on a null token, else lookup against the ActivateDeactivate enum by its type name.
        /// </summary>
        Db2.Db2ActivateDeactivateKeyword CreateActivateDeactivateKeyword(Token token)
        {
            if (token == null) return null;

            var keyword = typeof(Db2.ActivateDeactivate).Name;
            return new Db2.Db2ActivateDeactivateKeyword(token.val, mapper.GetKeyword<Db2.ActivateDeactivate>(token, keyword), ref this.CreateAtomMetadata(token, true));
        }

        /// <summary>
        /// The first token is ACTIVATE or DEACTIVATE, and the second is ROW or COLUMN via
        /// CreateRowColumnKeywordAST; the two fixed words ACCESS and CONTROL follow.
        /// </summary>
        protected virtual Db2.Db2AlterTableAccessControl CreateAlterTableAccessControl(Token tk, Token tk2, Token tkaccess, Token tkcontrol)
        {
            return new Db2.Db2AlterTableAccessControl(
                CreateActivateDeactivateKeyword(tk),
                CreateRowColumnKeywordAST(tk2),
                ToAtom(tkaccess, AnsiSql.AST.Keyword.Access),
                ToAtom(tkcontrol, Db2.Keyword.CONTROL));
        }

        protected virtual Db2.Db2AlterTableDropPrimaryKey CreateAlterTableDropPrimaryKey(Token tkprimary, Token tkkey)
        {
            return new Db2.Db2AlterTableDropPrimaryKey(
                ToAtom(tkprimary, AnsiSql.AST.Keyword.Primary),
                ToAtom(tkkey, AnsiSql.AST.Keyword.Key));
        }

        /// <summary>
        /// Null on a null token, else lookup against the DropElementKeyword enum by its type name,
        /// giving the word that names which kind of element is dropped.
        /// </summary>
        Db2.Db2DropElementKeywordValue CreateDropElementKeywordValueAST(Token token)
        {
            if (token == null) return null;
            var keyword = typeof(Db2.DropElementKeyword).Name;
            return new Db2.Db2DropElementKeywordValue(token.val, mapper.GetKeyword<Db2.DropElementKeyword>(token, keyword), ref this.CreateAtomMetadata(token, true));
        }

        /// <summary>
        /// The leading token selects the element kind through CreateDropElementKeywordValueAST, and
        /// the constraint name follows it.
        /// </summary>
        protected virtual Db2.Db2AlterTableDropConstraintName CreateAlterTableDropConstraintName(Token tk, AnsiSql.AST.SqlName constraintName)
        {
            return new Db2.Db2AlterTableDropConstraintName(
                CreateDropElementKeywordValueAST(tk),
                constraintName);
        }

        /// <summary>
        /// Same three words as the tail of CreateAlterTableAddRestrict, without the ADD atom.
        /// </summary>
        protected virtual Db2.Db2AlterTableDropRestrict CreateAlterTableDropRestrict(Token tkrestrict, Token tkon, Token tkdrop)
        {
            return new Db2.Db2AlterTableDropRestrict(ToAtom(tkrestrict, AnsiSql.AST.Keyword.Restrict), ToAtom(tkon, AnsiSql.AST.Keyword.On), ToAtom(tkdrop, AnsiSql.AST.Keyword.Drop));
        }

        protected virtual Db2.Db2AlterTableDropDistribution CreateAlterTableDropDistribution(Token tkdistribution)
        {
            return new Db2.Db2AlterTableDropDistribution(ToAtom(tkdistribution, Db2.Keyword.DISTRIBUTION));
        }
    }
}
