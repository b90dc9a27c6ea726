/*
 * Factory methods for the DB2 parser that turn scanned tokens and already-built subtrees into AST
 * nodes for tablespace, distribution, compression, range-partitioning, error-state and other DB2
 * clauses. Keywords that can take one of several values go through small helpers. A helper returns
 * null for a null token. Otherwise it looks up the enum member with mapper.GetKeyword<T>, using
 * the enum type's name as the identifier, and attaches atom metadata built from the token. Fixed
 * keywords and punctuation go through ToAtom, and item lists with their separating commas become
 * comma sequences through ToCommaSeq. Larger nodes are assembled from the results of smaller
 * factories, so callers build the inner parts first.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Ast = Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// Returns null when no token was matched, so an absent keyword leaves a null slot in the
        /// enclosing node. The token's text is kept as written, and the mapper supplies the
        /// Ast.IndexLong member it stands for.
        /// </summary>
        Ast.Db2IndexLongKeyword CreateIndexLongKeywordAST(Token token)
        {
            if (token == null)
                return null;
            // typeof(...).Name gives the simple type name, here "IndexLong", which the mapper
            // receives as the identifier for this lookup.
            string ident = typeof(Ast.IndexLong).Name;
            // md is only the out target of CreateAtomMetadata. Its result is passed by ref into
            // the node constructor, and md is not read afterwards.
            AtomMetadata md;
            return new Ast.Db2IndexLongKeyword(token.val,
                            mapper.GetKeyword<Ast.IndexLong>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// Only the first token goes through the keyword mapper, so it can hold any Ast.IndexLong
        /// member; the other tokens become fixed-keyword atoms. names and commas are combined in
        /// order into one comma sequence.
        /// </summary>
        protected virtual Ast.Db2TablespaceClause CreateTablespaceClause(Token tk, Token tkin, IList<Ast.Db2TablespaceDefinition> names, IList<Token> commas, Token tkno, Token tkcycle)
        {
            return new Ast.Db2TablespaceClause(CreateIndexLongKeywordAST(tk),
                                                ToAtom(tkin, Keyword.Index),
                                                ToCommaSeq(names, commas),
                                                ToAtom(tkno, Keyword.No),
                                                ToAtom(tkcycle, Keyword.Cycle));
        }

        /// <summary>
        /// Pairs the database option built by CreateTablespaceDatabaseOption with the tablespace
        /// name; both are stored as passed.
        /// </summary>
        Ast.Db2TablespaceDefinition CreateTablespaceDefinition(Ast.Db2TablespaceDatabaseOption databaseOption, SqlName tablespaceName)
        {
            return new Ast.Db2TablespaceDefinition(databaseOption, tablespaceName);
        }

        Ast.Db2TablespaceDatabaseOption CreateTablespaceDatabaseOption(Token databaseToken, SqlName databaseName)
        {
            // The database token becomes a fixed DATABASE atom placed ahead of the database name.
            return new Ast.Db2TablespaceDatabaseOption(ToAtom(databaseToken, Keyword.Database), databaseName);
        }

        /// <summary>
        /// The declared return type is the wider option type, so an override may return another
        /// kind of distribution option. This version always builds a Db2DistributionClause.
        /// </summary>
        protected virtual Ast.Db2DistributionClauseOption CreateDistributionClause(Ast.Db2Distribution distribution, Ast.Db2DistributionClauseValue distributionValue) { return new Ast.Db2DistributionClause(distribution, distributionValue); }
        protected virtual Ast.Db2Replicated CreateReplicated(Token replicatedToken) { return new Ast.Db2Replicated(ToAtom(replicatedToken, Ast.Keyword.REPLICATED)); }
        /// <summary>
        /// DISTRIBUTE is a fixed atom, while the following word is resolved through the Ast.ByOn
        /// mapping by CreateByOnKeywordAST.
        /// </summary>
        protected virtual Ast.Db2DistributeByOn CreateDistributeByOn(Token distributeToken, Token byOrOnToken) { return new Ast.Db2DistributeByOn(ToAtom(distributeToken, Ast.Keyword.DISTRIBUTE), CreateByOnKeywordAST(byOrOnToken)); }
        protected virtual Ast.Db2PartitioningKey CreatePartitioningKey(Token partitioningToken, Token keyToken) { return new Ast.Db2PartitioningKey(ToAtom(partitioningToken, Ast.Keyword.PARTITIONING), ToAtom(keyToken, Keyword.Key)); }

        /// <summary>
        /// Same lookup pattern as the other keyword helpers, keyed on the Ast.ByOn type name; a
        /// null token yields null.
        /// </summary>
        Ast.Db2ByOnKeyword CreateByOnKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.ByOn).Name;
            AtomMetadata md;
            return new Ast.Db2ByOnKeyword(token.val,
                            mapper.GetKeyword<Ast.ByOn>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// Keyed on the Ast.ReplicationRandom type name; used by CreateDistributionClauseKeyword.
        /// </summary>
        Ast.Db2ReplicationRandomKeyword CreateReplicationRandomKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.ReplicationRandom).Name;
            AtomMetadata md;
            return new Ast.Db2ReplicationRandomKeyword(token.val,
                            mapper.GetKeyword<Ast.ReplicationRandom>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// If tk is null, the wrapper node is still built but holds a null keyword.
        /// </summary>
        protected virtual Ast.Db2DistributionClauseKeyword CreateDistributionClauseKeyword(Token tk) { return new Ast.Db2DistributionClauseKeyword(CreateReplicationRandomKeywordAST(tk)); }
        /// <summary>
        /// Builds the column-based distribution form: a fixed HASH atom, the column list as passed,
        /// then fixed USING and HASHING atoms.
        /// </summary>
        protected virtual Ast.Db2DistributionClauseColumnName CreateDistributionClauseColumnName(Token tkhash, SqlColumnNameList columnNameList, Token tkusing, Token tkhashing) { return new Ast.Db2DistributionClauseColumnName(ToAtom(tkhash, Keyword.Hash), columnNameList, ToAtom(tkusing, Keyword.Using), ToAtom(tkhashing, Ast.Keyword.HASHING)); }

        /// <summary>
        /// Keyed on the Ast.UserGroupRole type name, with null returned for a missing token like
        /// the other helpers.
        /// </summary>
        Ast.Db2UserGroupRoleKeyword CreateUserGroupRoleKeyword(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.UserGroupRole).Name;
            AtomMetadata md;
            return new Ast.Db2UserGroupRoleKeyword(token.val,
                            mapper.GetKeyword<Ast.UserGroupRole>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// Keyed on the Ast.YesNo type name; CreateCompressClause uses it for its second token.
        /// </summary>
        Ast.Db2YesNoKeyword CreateYesNoKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.YesNo).Name;
            AtomMetadata md;
            return new Ast.Db2YesNoKeyword(token.val,
                            mapper.GetKeyword<Ast.YesNo>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// Keyed on the Ast.StaticAdaptive type name; CreateCompressClause uses it for its third
        /// token.
        /// </summary>
        Ast.Db2StaticAdaptiveKeyword CreateStaticAdaptiveKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.StaticAdaptive).Name;
            AtomMetadata md;
            return new Ast.Db2StaticAdaptiveKeyword(token.val,
                            mapper.GetKeyword<Ast.StaticAdaptive>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// COMPRESS is fixed. Either of the other two tokens may be null, and each helper then
        /// returns null without a mapper lookup, so the clause keeps only the parts that were
        /// present.
        /// </summary>
        protected virtual Ast.Db2CompressClause CreateCompressClause(Token tkcompress, Token tkyesno, Token tkadaptivestatic) { return new Ast.Db2CompressClause(ToAtom(tkcompress, Ast.Keyword.COMPRESS), CreateYesNoKeywordAST(tkyesno), CreateStaticAdaptiveKeywordAST(tkadaptivestatic)); }

        /// <summary>
        /// Keyed on the Ast.MinvalueMaxvalue type name, whose node is one arm of the Choice taken
        /// by CreateStartingEndingClauseElement.
        /// </summary>
        Ast.Db2MinValueMaxValueKeyword CreateMinValueMaxValueKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.MinvalueMaxvalue).Name;
            AtomMetadata md;
            return new Ast.Db2MinValueMaxValueKeyword(token.val,
                            mapper.GetKeyword<Ast.MinvalueMaxvalue>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// value holds exactly one of a mapped keyword node or a literal expression, and the
        /// element wraps it unchanged.
        /// </summary>
        protected virtual Ast.Db2StartingEndingClauseElement CreateStartingEndingClauseElement(Choice<Ast.Db2MinValueMaxValueKeyword, SqlLiteralExpr> value) { return new Ast.Db2StartingEndingClauseElement(value); }

        /// <summary>
        /// Keyed on the Ast.InclusiveExclusive type name; used for the trailing keyword of a
        /// starting or ending option list.
        /// </summary>
        Ast.Db2InclusiveExclusiveKeyword CreateInclusiveExclusiveKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.InclusiveExclusive).Name;
            AtomMetadata md;
            return new Ast.Db2InclusiveExclusiveKeyword(token.val,
                            mapper.GetKeyword<Ast.InclusiveExclusive>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// STARTING and FROM are both fixed atoms; CreateEndingAt below builds the matching ENDING
        /// AT pair.
        /// </summary>
        protected virtual Ast.Db2StartingClause CreateStartingClause(Token startingToken, Token fromToken) { return new Ast.Db2StartingClause(ToAtom(startingToken, Ast.Keyword.STARTING), ToAtom(fromToken, Keyword.From)); }
        protected virtual Ast.Db2EndingAt CreateEndingAt(Token endingToken, Token atToken) { return new Ast.Db2EndingAt(ToAtom(endingToken, Ast.Keyword.ENDING), ToAtom(atToken, Keyword.At)); }
        
        /// <summary>
        /// The parentheses become Lpar and Rpar atoms around the comma sequence of elements. The
        /// hash-space subtree is stored as passed, and a null inclusive/exclusive token leaves that
        /// slot null.
        /// </summary>
        protected virtual Ast.Db2StartingEndingOptions CreateStartingEndingOptions(Token leftParentheses, IList<Ast.Db2StartingEndingClauseElement> elements, IList<Token> commas, Token rightParentheses, Ast.Db2PartitionHashSpace hashSpace, Token inclusiveExclusiveToken)
        { 
            return new Ast.Db2StartingEndingOptions(ToAtom(leftParentheses, Punctuator.Lpar),
                                                    ToCommaSeq(elements, commas),
                                                    ToAtom(rightParentheses, Punctuator.Rpar),
                                                    hashSpace, CreateInclusiveExclusiveKeywordAST(inclusiveExclusiveToken));
        }

        protected virtual Ast.Db2Values CreateValues(Token valuesToken) { return new Ast.Db2Values(ToAtom(valuesToken, Keyword.Values)); }
        /// <summary>
        /// The four parts are stored unchanged: the starting clause with its options, then the
        /// ending clause with its options.
        /// </summary>
        protected virtual Ast.Db2BoundarySpec CreateBoundarySpec(Ast.Db2StartingClause startingClause, Ast.Db2StartingEndingOptions startingOptions, Ast.Db2EndingClause endingClause, Ast.Db2StartingEndingOptions endingOptions) { return new Ast.Db2BoundarySpec(startingClause, startingOptions, endingClause, endingOptions); }

        /// <summary>
        /// Holds two parenthesized lists. The first pairs partitionExpr with commas, and the second
        /// pairs partitionElement with commas2. Each list must be given its own commas, because
        /// ToCommaSeq is called once per list.
        /// </summary>
        protected virtual Ast.Db2RangePartitionSpec CreateRangePartitionSpec
                                                        (
                                                            Token tklpar,
                                                            IList<SqlOrderDirection> partitionExpr, IList<Token> commas,
                                                            Token tkrpar,
                                                            Token tklpar2, IList<Ast.Db2PartitionElement> partitionElement, IList<Token> commas2,
                                                            Token tkrpar2
                                                        )
        {
            return new Ast.Db2RangePartitionSpec(ToAtom(tklpar, Punctuator.Lpar), ToCommaSeq(partitionExpr, commas), ToAtom(tkrpar, Punctuator.Rpar),
                                                 ToAtom(tklpar2, Punctuator.Lpar), ToCommaSeq(partitionElement, commas2), ToAtom(tkrpar2, Punctuator.Rpar));
        }

        protected virtual Ast.Db2PartitioningClause CreatePartitioningClause
                                                    (
                                                        Token partitionToken, Token byToken, Token rangeToken,
                                                        Ast.Db2RangePartitionSpec rangePartitionSpec
                                                    )
        {
            // The PARTITION token is resolved through the Ast.Partition mapping, while BY and
            // RANGE are fixed atoms; the range spec comes in fully built.
            return new Ast.Db2PartitioningClause(CreatePartitionKeywordAST(partitionToken), ToAtom(byToken, Keyword.By), ToAtom(rangeToken, Keyword.Range), rangePartitionSpec);
        }

        protected virtual Ast.Db2PartitionElement CreatePartitionElement(Token partitionToken, SqlExpr partitionNameOrNumber, Ast.Db2BoundarySpec boundarySpec, Ast.Db2PartitionProperty partitionProperty)
        {
            // The partition keyword is mapped the same way as in CreatePartitioningClause. The
            // name or number may be any SqlExpr, and the boundary spec and property are stored as
            // passed.
            return new Ast.Db2PartitionElement(CreatePartitionKeywordAST(partitionToken), partitionNameOrNumber, boundarySpec, partitionProperty);
        }

        /// <summary>
        /// The declared result is the base property type, so the property slot of a partition
        /// element can hold other property kinds. This version converts the tablespace clause list
        /// to a sequence with ToSeq.
        /// </summary>
        protected virtual Ast.Db2PartitionProperty CreatePartitionTablespace(IList<Ast.Db2TablespaceClause> tablespaceOptions)
        {
            return new Ast.Db2PartitionTablespace(tablespaceOptions.ToSeq());
        }

        /// <summary>
        /// Builds EVERY ( constant label ). The duration label comes already built, for example by
        /// CreateDurationLabelKeywordAST.
        /// </summary>
        protected virtual Ast.Db2PartitionRangeWidth CreatePartitionRangeWidth(Token everyToken, Token leftParentheses, SqlLiteralExpr constant, Ast.Db2DurationLabel durationLabel, Token rightParentheses)
        {
            return new Ast.Db2PartitionRangeWidth(ToAtom(everyToken, Keyword.Every), ToAtom(leftParentheses, Punctuator.Lpar), constant, durationLabel, ToAtom(rightParentheses, Punctuator.Rpar));
        }

        /// <summary>
        /// Tries the DB2-specific alias mapping first. A result equal to the enum's default value
        /// is treated as no DB2 alias, and the base parser then resolves the token. Unlike the
        /// keyword helpers, tk is not checked for null here.
        /// </summary>
        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            Ast.Db2TypeAlias alias = mapper.GetKeyword<Ast.Db2TypeAlias>(tk, typeof(Ast.Db2TypeAlias).Name);
            if(alias == default(Ast.Db2TypeAlias))
                return base.ToSqlTypeAlias(tk);

            AtomMetadata md;
            return new Ast.Db2TypeAliasKeyword(tk.val, alias, ref CreateAtomMetadata(tk, out md));
        }

        protected virtual SqlErrorStateCondition CreateErrorStateWithEscapeCondition
                                                    (
                                                        Token tksqlstate, Token option, SqlExpr name,
                                                        Token tkescape, SqlExpr escape
                                                    )
        {
            // The DB2 node is used when either the ESCAPE token or the escape expression is
            // present. A condition with neither falls through to the base factory, so plain
            // SQLSTATE conditions keep the base node type.
            if(tkescape != null || escape != null)
                return new Ast.Db2ErrorStateWithEscapeCondition(ToAtom(tksqlstate, Keyword.SqlState), ToErrorStateOptionsKeyword(option), name, ToAtom(tkescape, Keyword.Escape), escape);

            return base.CreateErrorStateCondition(tksqlstate, option, name);
        }

        protected virtual SqlErrorStateCondition CreateErrorStateWithParenthesizedCondition
                                                    (
                                                        Token tksqlstate, Token option, SqlExpr name,
                                                        SqlParenthesizedExpr parenthesizedExpr
                                                    )
        {
            // A parenthesized expression selects the DB2 node. Without one, the base condition is
            // built from the same SQLSTATE token, option and name.
            if(parenthesizedExpr != null)
                return new Ast.Db2ErrorStateWithParenthesizedCondition(ToAtom(tksqlstate, Keyword.SqlState), ToErrorStateOptionsKeyword(option), name, parenthesizedExpr);

            return base.CreateErrorStateCondition(tksqlstate, option, name);
        }

        /// <summary>
        /// Keyed on the Ast.Partition type name and shared by CreatePartitioningClause and
        /// CreatePartitionElement.
        /// </summary>
        Ast.Db2PartitionKeyword CreatePartitionKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.Partition).Name;
            AtomMetadata md;
            return new Ast.Db2PartitionKeyword(token.val,
                            mapper.GetKeyword<Ast.Partition>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// Keyed on the Ast.Codeunits type name; CreateLengthUnit wraps its result.
        /// </summary>
        Ast.Db2CodeunitsKeyword CreateCodeunitsKeywordKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.Codeunits).Name;
            AtomMetadata md;
            return new Ast.Db2CodeunitsKeyword(token.val,
                            mapper.GetKeyword<Ast.Codeunits>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        /// <summary>
        /// A null token produces a length unit that holds a null keyword, not a null unit.
        /// </summary>
        protected virtual SqlLengthUnitBase CreateLengthUnit(Token tk) { return new Ast.Db2LengthUnit(CreateCodeunitsKeywordKeywordAST(tk)); }

        /// <summary>
        /// Unlike the other helpers, the mapped node is itself the Db2DurationLabel, with no
        /// wrapper, which is the type CreatePartitionRangeWidth expects.
        /// </summary>
        Ast.Db2DurationLabel CreateDurationLabelKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.DurationLabel).Name;
            AtomMetadata md;
            return new Ast.Db2DurationLabel(token.val,
                            mapper.GetKeyword<Ast.DurationLabel>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }

        protected virtual Ast.Db2ValueCompression CreateValueCompression(Token tkvalue, Token tkcompress) { return new Ast.Db2ValueCompression(ToAtom(tkvalue, Keyword.Value), ToAtom(tkcompress, Keyword.Compression)); }
        protected virtual Ast.Db2WithRestrictOnDrop CreateWithRestrictOnDrop(Token tkwith, Token tkrestrict, Token tkon, Token tkdrop) { return new Ast.Db2WithRestrictOnDrop(ToAtom(tkwith, Keyword.With), ToAtom(tkrestrict, Keyword.Restrict), ToAtom(tkon, Keyword.On), ToAtom(tkdrop, Keyword.Drop)); }
        /// <summary>
        /// NOT, LOGGED and INITIALLY are fixed atoms, and the ON ROLLBACK part comes in already
        /// built by CreateOnRollback.
        /// </summary>
        protected virtual Ast.Db2NotLoggedInitially CreateNotLoggedInitially(Token tknot, Token tklogged, Token tkinitially, Ast.Db2OnRollback onRollback) { return new Ast.Db2NotLoggedInitially(ToAtom(tknot, Keyword.Not), ToAtom(tklogged, Ast.Keyword.LOGGED), ToAtom(tkinitially, Keyword.Initially), onRollback); }

        protected virtual Ast.Db2OnRollback CreateOnRollback(Token tkOn, Token tkRollback, Token tkDeletePreserve, Token tkRows) 
        { 
                // The delete/preserve token is mapped by the inherited ToDeletePreserveKeyword.
                // ON, ROLLBACK and ROWS are fixed atoms.
                return new Ast.Db2OnRollback(ToAtom(tkOn, Keyword.On), ToAtom(tkRollback, Keyword.Rollback), ToDeletePreserveKeyword(tkDeletePreserve), ToAtom(tkRows, Keyword.Rows));
        }

        /// <summary>
        /// Keyed on the Ast.CcsiClauseKeywordValue type name; returns null for a missing token like
        /// the other keyword helpers.
        /// </summary>
        Ast.Db2CcsiClauseKeywordValue CreateAsciiUnicodeKeywordAST(Token token)
        {
            if (token == null)
                return null;
            string ident = typeof(Ast.CcsiClauseKeywordValue).Name;
            AtomMetadata md;
            return new Ast.Db2CcsiClauseKeywordValue(token.val,
                            mapper.GetKeyword<Ast.CcsiClauseKeywordValue>(token, ident),
                            ref CreateAtomMetadata(token, out md));
        }
    }
}
