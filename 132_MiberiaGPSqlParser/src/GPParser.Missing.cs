/*
 * Builds syntax-tree nodes for Greenplum-style SQL from tokens and already-built child nodes:
 * partition and subpartition specifications, cursor properties, EXECUTE ON options, DESCRIBE
 * functions and ALTER TABLE partition actions. Each method wraps its raw tokens as atoms tagged
 * with a fixed keyword or punctuator through ToAtom. Comma-separated lists arrive as an element
 * list plus a separate comma-token list, and ToCommaSeq combines them; lists without commas go
 * through ToSeq. Keywords that can take more than one spelling are resolved through the shared
 * mapper against a keyword enum. Every factory is virtual except those keyword helpers, so a
 * derived parser can substitute its own node types.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.GP.Sql.Ast;
using Miberia.GP.Sql.KeywordMapping;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : Miberia.Pg.Sql.Parser.PgParser
    {
        /// <summary>
        /// Builds the SUBPARTITION TEMPLATE ( spec ) node; the spec is an already-built list of
        /// partition elements that sits between the parenthesis atoms.
        /// </summary>
        protected virtual GPSubpartitionTemplate CreateSubpartitionTemplate(Token subpartitionToken, Token templateToken, Token lparToken, GPPartitionOrSubpartitionSpec templateSpec, Token rparToken)
        {
            return new GPSubpartitionTemplate(
                 this.ToAtom(subpartitionToken, Miberia.GP.Sql.Ast.Keyword.Subpartition, false),
                 this.ToAtom(templateToken, Miberia.AnsiSql.AST.Keyword.Template),
                 this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                 templateSpec,
                 this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }
        /// <summary>
        /// Wraps a parenthesized, comma-separated list of partition elements, each of which may
        /// carry its own nested subpartition list. The element list and the comma list are passed
        /// separately and merged by ToCommaSeq.
        /// </summary>
        protected virtual GPChainedPartitionSpec CreateChainedPartitionSpec(Token lparToken, IList<GPPartitionElementWithSubpartitionSpec> partitionElements, IList<Token> commas, Token rparToken)
        {
            return new GPChainedPartitionSpec(
                this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                this.ToCommaSeq(partitionElements, commas),
                this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }
        /// <summary>
        /// Pairs one partition element with its nested chained spec, so partitions can be nested to
        /// any depth through GPChainedPartitionSpec and this node.
        /// </summary>
        protected virtual GPPartitionElementWithSubpartitionSpec CreatePartitionElementWithSubpartitionSpec(GPPartitionElement subpartitionElement, GPChainedPartitionSpec subpartitionElements)
        {
            return new GPPartitionElementWithSubpartitionSpec(
                subpartitionElement,
                subpartitionElements
                );
        }

        /// <summary>
        /// Builds SUBPARTITION BY with a list, range or hash keyword and a single column name in
        /// parentheses. The keyword node is passed through as built, not mapped from a token here.
        /// </summary>
        protected virtual GPSubpartitionBy CreateSubpartitionBy(Token subpartitionToken, Token byToken, PgRangeOrListOrHashKeyword listOrRangeOrHash, Token lparToken, SqlName column, Token rparToken)
        {
            return new GPSubpartitionBy(
                this.ToAtom(subpartitionToken, Miberia.GP.Sql.Ast.Keyword.Subpartition, false),
                this.ToAtom(byToken, Miberia.AnsiSql.AST.Keyword.By),
                listOrRangeOrHash,
                this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                column,
                this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Same shape as the chained spec, but the parenthesized comma sequence holds subpartition
        /// elements instead of partition elements.
        /// </summary>
        protected virtual GPSubpartitionElements CreateSubpartitionElements(Token lparToken, IList<GPSubpartitionElement> subpartitionElement, IList<Token> commas, Token rparToken)
        {
            return new GPSubpartitionElements(
                this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                this.ToCommaSeq(subpartitionElement, commas),
                this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }

        /// <summary>
        /// A subpartition element is a partition-or-subpartition spec followed by an optional body.
        /// That body can itself contain a further spec and body, which is how nested subpartition
        /// levels are represented.
        /// </summary>
        protected virtual GPSubpartitionElement CreateSubpartitionElement(GPPartitionOrSubpartitionSpec subpartitionElement, GPSubpartitionElementBody optionSubpartition)
        {
            return new GPSubpartitionElement(
                subpartitionElement,
                optionSubpartition
                );
        }
        /// <summary>
        /// The body repeats the element's spec-plus-body pair inside parentheses, giving the
        /// recursive structure used by CreateSubpartitionElement.
        /// </summary>
        protected virtual GPSubpartitionElementBody CreateSubpartitionElementBody(Token lparToken, GPPartitionOrSubpartitionSpec subpartitionElement, GPSubpartitionElementBody optionSubpartition, Token rparToken)
        {
            return new GPSubpartitionElementBody(
           this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                subpartitionElement,
                optionSubpartition,
                this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Holds only a comma sequence of partition elements, with no enclosing parentheses;
        /// callers such as CreateSubpartitionTemplate supply those.
        /// </summary>
        protected virtual GPPartitionOrSubpartitionSpec CreatePartitionOrSubpartitionSpec(IList<GPPartitionElement> partitionElements, IList<Token> commas)
        {
            return new GPPartitionOrSubpartitionSpec(
                this.ToCommaSeq(partitionElements, commas));
        }

        /// <summary>
        /// Joins one partition element body with the clauses that may follow it (WITH, TABLESPACE,
        /// column storage), kept in their given order as a sequence.
        /// </summary>
        protected virtual GPPartitionElement CreatePartitionElement(GPPartitionElementBody partitionElement, IList<GPAfterPartitionElement> afterPartitionElement)
        {
            return new GPPartitionElement(
                partitionElement,
                afterPartitionElement.ToSeq()
                );
        }

        /// <summary>
        /// The leading keyword is resolved from the token rather than fixed, so the same node
        /// covers both the PARTITION and the SUBPARTITION spelling before the name.
        /// </summary>
        protected virtual GPPartitionName CreatePartitionName(Token partitionOrSubpartition, SqlName name)
        {
            return new GPPartitionName(
                CreatePartitionOrSubpartitionKeyword(partitionOrSubpartition),
                name
                );
        }

        /// <summary>
        /// Builds the DEFAULT PARTITION/SUBPARTITION name element; the name node already holds its
        /// PARTITION or SUBPARTITION keyword.
        /// </summary>
        protected virtual GPDefaultPartitionElement CreateDefaultPartitionElement(Token defaultToken, GPPartitionName partitionName)
        {
            return new GPDefaultPartitionElement(
                this.ToAtom(defaultToken, Miberia.AnsiSql.AST.Keyword.Default),
                partitionName
                );
        }

        /// <summary>
        /// Despite sharing its name with the overload above, this overload builds a VALUES element:
        /// a partition name, VALUES, and a parenthesized comma list of value expressions.
        /// </summary>
        protected virtual GPValuesPartitionElement CreateSubpartitionElement(GPPartitionName partitionName, Token valuesToken, Token lparToken, IList<SqlExpr> listValues, IList<Token> commas, Token rparToken)
        {
            return new GPValuesPartitionElement(
                partitionName,
                this.ToAtom(valuesToken, Miberia.AnsiSql.AST.Keyword.Values),
                this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                 this.ToCommaSeq(listValues, commas),
                this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Range element beginning with START: start bound, end bound and EVERY step are stored as
        /// separate child nodes alongside the partition name.
        /// </summary>
        protected virtual GPStartPartitionElement CreateStartPartitionElement(GPPartitionName partitionName, GPStartOrEndPartitionElement startElement, GPStartOrEndPartitionElement endElement, GPEveryPartitionElement everyElement)
        {
            return new GPStartPartitionElement(
                partitionName,
                startElement,
                endElement,
                everyElement
                );
        }
        /// <summary>
        /// Overload with no start bound; it returns a GPEndPartitionElement holding only the end
        /// bound and the EVERY step.
        /// </summary>
        protected virtual GPEndPartitionElement CreateStartPartitionElement(GPPartitionName partitionName, GPStartOrEndPartitionElement endElement, GPEveryPartitionElement everyElement)
        {
            return new GPEndPartitionElement(
                partitionName,
                endElement,
                everyElement
                );
        }
        /// <summary>
        /// Resolves a START/END token into a keyword atom. It returns null for a missing token, so
        /// a caller can pass through an absent keyword without a check.
        /// </summary>
        GPStartOrEndKeyword CreateStartOrEndKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            // The enum's type name is passed to the mapper together with the token so the lookup
            // runs against that keyword set.
            string type_name = typeof(GPStartOrEndKeywords).Name;
            AtomMetadata atomMetadata;
            // The atom keeps the token's source text plus the mapped enum value. The metadata is
            // built from the token into the local and passed by reference into the constructor.
            return new GPStartOrEndKeyword(tk.val, mapper.GetKeyword<GPStartOrEndKeywords>(tk, type_name), ref CreateAtomMetadata(tk, out atomMetadata));
        }
        /// <summary>
        /// Same pattern as CreateStartOrEndKeyword, but for INCLUSIVE/EXCLUSIVE. A null token gives
        /// null, so a bound without that qualifier keeps a null keyword.
        /// </summary>
        GPExclusiveOrInclusiveKeyword CreateExclusiveOrInclusiveKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            string type_name = typeof(GPExclusiveOrInclusiveKeywords).Name;
            AtomMetadata atomMetadata;
            return new GPExclusiveOrInclusiveKeyword(tk.val, mapper.GetKeyword<GPExclusiveOrInclusiveKeywords>(tk, type_name), ref CreateAtomMetadata(tk, out atomMetadata));
        }
        /// <summary>
        /// Builds a START or END bound of the form keyword ( value ) with an optional qualifier.
        /// The data type and value expression stay as separate children, and the trailing
        /// INCLUSIVE/EXCLUSIVE is resolved through the mapper.
        /// </summary>
        protected virtual GPStartOrEndPartitionElement CreateStartOrEndElement(Token startOrEnd, Token lparToken, SqlDataType dataType, SqlExpr values, Token rparToken, Token exclusiveOrInclusive)
        {
            return new GPStartOrEndPartitionElement(
                CreateStartOrEndKeyword(startOrEnd),
            this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                dataType,
                values,
                 this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar),
                 CreateExclusiveOrInclusiveKeyword(exclusiveOrInclusive)
                );
        }
        /// <summary>
        /// Maps the option token after EXECUTE ON to a GPExecuteOptionKeywords value; a null token
        /// yields null.
        /// </summary>
        GPExecuteOptionKeyword CreateExecuteOnKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            // Unlike the typeof(...).Name form used above, the type name is a string literal here,
            // so renaming the enum will not update it.
            string type_name = "GPExecuteOptionKeywords";
            AtomMetadata atomMetadata;
            return new GPExecuteOptionKeyword(tk.val, mapper.GetKeyword<GPExecuteOptionKeywords>(tk, type_name), ref CreateAtomMetadata(tk, out atomMetadata));
        }
        /// <summary>
        /// Same null-tolerant mapping pattern, for READABLE/WRITABLE tokens, with the enum name
        /// again given as a literal string.
        /// </summary>
        GPReadableWritableKeyword CreateReadableWritableKeyword(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            string type_name = "GPReadableWritableKeywords";
            AtomMetadata atomMetadata;
            return new GPReadableWritableKeyword(tk.val, mapper.GetKeyword<GPReadableWritableKeywords>(tk, type_name), ref CreateAtomMetadata(tk, out atomMetadata));
        }

        /// <summary>
        /// Builds the EVERY ( value ) step of a range partition. It has the same shape as a
        /// start/end bound but takes no inclusive or exclusive qualifier.
        /// </summary>
        protected virtual GPEveryPartitionElement CreateEveryPartitionElement(Token everyToken, Token lparToken, SqlDataType dataType, SqlExpr values, Token rparToken)
        {
            return new GPEveryPartitionElement(
                this.ToAtom(everyToken, Miberia.AnsiSql.AST.Keyword.Every),
            this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar),
                dataType,
                values,
                 this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }

        /// <summary>
        /// These three after-element wrappers let a WITH clause, a column storage list and a
        /// tablespace each serve as a GPAfterPartitionElement in CreatePartitionElement's sequence.
        /// </summary>
        protected virtual GPAfterPartitionElementWith CreateAfterPartitionWith(PgWithClause with)
        {
            return new GPAfterPartitionElementWith(with);
        }
        protected virtual GPAfterPartitionElementColumn CreateAfterPartitionColumn(IList<GPAfterPartitionColumnBody> columns)
        {
            return new GPAfterPartitionElementColumn(columns.ToSeq());
        }
        /// <summary>
        /// Each column entry keeps its leading comma as its own atom, so the column list is a plain
        /// sequence rather than a comma sequence.
        /// </summary>
        protected virtual GPAfterPartitionColumnBody CreateAfterPartitionColumnBody(Token comma, GPColumnReferenceStorageDirective columnReference)
        {
            return new GPAfterPartitionColumnBody(
                this.ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma),
                columnReference
                );
        }

        protected virtual GPAfterPartitionElementTableSpace CreateAfterPartitionTableSpace(PgTableSpace tableSpace)
        {
            return new GPAfterPartitionElementTableSpace(tableSpace);
        }

        /// <summary>
        /// Builds the two-keyword PARALLEL RETRIEVE node used as an extra cursor property.
        /// </summary>
        protected virtual GPParallelRetrieve CreateParallelRetrieve(Token parallel, Token retrieve)
        {
            return new GPParallelRetrieve(
                this.ToAtom(parallel, Miberia.AnsiSql.AST.Keyword.Parallel),
                this.ToAtom(retrieve, Miberia.AnsiSql.AST.Keyword.Retrieve)
                );
        }
        /// <summary>
        /// Overrides the base cursor-property factory to return the GP subtype, adding the PARALLEL
        /// RETRIEVE part while keeping the SqlCursorProperties return type.
        /// </summary>
        protected virtual SqlCursorProperties CreateCursorProperties(Token binary, SqlCursorSensitivity cursorSensitivity, SqlCursorScrollability cursorScrollability, Token cursor, IList<SqlCursorOption> options, GPParallelRetrieve parallelRetrieve)
        {
            // Argument order differs from parameter order: parallelRetrieve goes in after
            // scrollability and before the CURSOR atom.
            return new GPCursorProperties(
                this.ToAtom(binary,Miberia.AnsiSql.AST.Keyword.Binary),
                cursorSensitivity,
                cursorScrollability,
                parallelRetrieve,
                this.ToAtom(cursor, Miberia.AnsiSql.AST.Keyword.Cursor),
                options.ToSeq()
                );
        }

        /// <summary>
        /// EXECUTE and ON are fixed keywords; the third token is the variable option, mapped
        /// through CreateExecuteOnKeyword.
        /// </summary>
        protected virtual GPExecuteOnOptions CreateExecuteOnOptions(Token tkexecute, Token tkon, Token executeOptions)
        {
            return new  GPExecuteOnOptions(
                this.ToAtom(tkexecute, Miberia.AnsiSql.AST.Keyword.Execute),
                this.ToAtom(tkon, Miberia.AnsiSql.AST.Keyword.On),
                CreateExecuteOnKeyword(executeOptions)
                );
        }

        /// <summary>
        /// The ALL SEGMENTS form uses separate fixed atoms for all four words instead of the
        /// mapper, with SEGMENTS taken from the GP keyword set.
        /// </summary>
        protected virtual GPExecuteOnAllSegments CreateExecuteOnAllSegments(Token tkexecute, Token tkon, Token tkall, Token tksegments)
        {
            return new GPExecuteOnAllSegments(
                this.ToAtom(tkexecute, Miberia.AnsiSql.AST.Keyword.Execute),
                this.ToAtom(tkon, Miberia.AnsiSql.AST.Keyword.On),
                this.ToAtom(tkall, Miberia.AnsiSql.AST.Keyword.All),
                this.ToAtom(tksegments, Miberia.GP.Sql.Ast.Keyword.Segments)
                );
        }

        /// <summary>
        /// Builds DESCRIBE = function-name, storing the equals sign as an operator atom.
        /// </summary>
        protected virtual GPDescribeFunction CreateDescribeFunction(Token tkdescribe, Token tkequal, SqlName describeFunctionName)
        {
            return new GPDescribeFunction(
                this.ToAtom(tkdescribe, Miberia.AnsiSql.AST.Keyword.Describe),
                this.ToAtom(tkequal, Miberia.AnsiSql.AST.Operator.Equal),
                describeFunctionName
                );
        }

        /// <summary>
        /// WITH ( describe, ... ) list: the describe entries and their commas go through ToCommaSeq
        /// inside the parentheses.
        /// </summary>
        protected virtual GPWithDescribeFunctionClause CreateWithDescribeFunctionClause(Token tkwith, Token tklpar, IList<GPDescribeFunction> describeFunction, IList<Token> commas, Token tkrpar)
        {
            return new GPWithDescribeFunctionClause(
                this.ToAtom(tkwith, Miberia.AnsiSql.AST.Keyword.With),
                this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                this.ToCommaSeq(describeFunction, commas),
                this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }
        /// <summary>
        /// Builds SET with a WITH clause and a distribution child, both passed in already built.
        /// </summary>
        protected virtual GPAlterTableSetWith CreateAlterTableSetWith(Token tkSet, PgWithClause with, GPDistributed distributed)
        {
            return new GPAlterTableSetWith(
                this.ToAtom(tkSet,Miberia.AnsiSql.AST.Keyword.Set),
                with,
                distributed
                );
        }

        /// <summary>
        /// Builds a FOR followed by a parenthesized expression, one of the two forms a partition
        /// selector can take.
        /// </summary>
        protected virtual GPForExpr CreateForExpr(Token tkfor, SqlParenthesizedExpr expr)
        {
            return new GPForExpr(
                this.ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For),
                expr
                );
        }

        /// <summary>
        /// A partition selector is either a FOR (expr) node or a plain name; the Choice carries
        /// whichever alternative was given.
        /// </summary>
        protected virtual GPAlterPartitionChoiceValue CreateAlterPartitionChoiceValue(Choice<GPForExpr, SqlName> v)
        {
            return new GPAlterPartitionChoiceValue(
                v);
        }

        /// <summary>
        /// ALTER PARTITION takes a sequence of selectors, which allows a chain such as naming a
        /// partition and then one of its subpartitions.
        /// </summary>
        protected virtual GPAlterPartition CreateAlterPartition(Token tkalter, Token tkpartition, IList<GPAlterPartitionChoiceValue> values)
        {
            return new GPAlterPartition(
                this.ToAtom(tkalter, Miberia.AnsiSql.AST.Keyword.Alter),
                this.ToAtom(tkpartition,Miberia.AnsiSql.AST.Keyword.Partition),
                values.ToSeq());
        }

        /// <summary>
        /// The DEFAULT form uses three fixed atoms and carries no selector.
        /// </summary>
        protected virtual GPAlterDefaultPartition CreateAlterDefaultPartition(Token tkalter, Token tkdefault, Token tkpartition)
        {
            return new GPAlterDefaultPartition(
                this.ToAtom(tkalter, Miberia.AnsiSql.AST.Keyword.Alter),
                this.ToAtom(tkdefault, Miberia.AnsiSql.AST.Keyword.Default),
                this.ToAtom(tkpartition, Miberia.AnsiSql.AST.Keyword.Partition)
                );
        }

        /// <summary>
        /// Pairs the ALTER PARTITION prefix with the action applied to the selected partition.
        /// </summary>
        protected virtual GPAlterTableAlterPartition CreateAlterTableAlterPartition(GPAlterPartition alterPartition, GPPartitionAction partitionAction)
        {
            return new GPAlterTableAlterPartition(alterPartition, partitionAction);
        }

        /// <summary>
        /// Maps a WITH or WITHOUT token to its keyword enum; returns null when the token is
        /// missing.
        /// </summary>
        GPWithWithoutKeyword CreateWithWithoutKeywordAST(Token tk)
        {
            if (tk == null)
            {
                return null;
            }
            string type_name = typeof(WithWithoutKeyword).Name;
            AtomMetadata atomMetadata;
            return new GPWithWithoutKeyword(tk.val, mapper.GetKeyword<WithWithoutKeyword>(tk, type_name), ref CreateAtomMetadata(tk, out atomMetadata));
        }

        /// <summary>
        /// Combines the mapped WITH/WITHOUT keyword with a VALIDATION atom taken from the GP
        /// keyword set.
        /// </summary>
        protected virtual GPWithWithoutValidation CreateWithWithoutValidation(Token tk, Token tkvalidation)
        {
            return new GPWithWithoutValidation(
                CreateWithWithoutKeywordAST(tk),
                ToAtom(tkvalidation, Miberia.GP.Sql.Ast.Keyword.Validation, false)
                );
        }

        /// <summary>
        /// EXCHANGE [DEFAULT] PARTITION selector WITH TABLE name, with an optional validation node.
        /// The EXCHANGE atom comes from the GP keyword set and the rest from the ANSI set.
        /// </summary>
        protected virtual GPExchangePartition CreateExchangePartition(Token tkexchange, Token tkdefault, Token tkpartition, GPAlterPartitionChoiceValue value, Token tkwith, Token tktable, SqlName tableName, GPWithWithoutValidation withWithout)
        {
            return new GPExchangePartition(
                ToAtom(tkexchange, Miberia.GP.Sql.Ast.Keyword.Exchange, false),
                this.ToAtom(tkdefault, Miberia.AnsiSql.AST.Keyword.Default),
                this.ToAtom(tkpartition, Miberia.AnsiSql.AST.Keyword.Partition),
                value,
                this.ToAtom(tkwith, Miberia.AnsiSql.AST.Keyword.With),
                this.ToAtom(tktable, Miberia.AnsiSql.AST.Keyword.Table),
                tableName,
                withWithout);
        }
        /// <summary>
        /// TRUNCATE [DEFAULT] PARTITION followed by a selector, using the same selector node as the
        /// exchange action.
        /// </summary>
        protected virtual GPTruncatePartition CreateTruncatePartition(Token tktruncate, Token tkdefault, Token tkpartition, GPAlterPartitionChoiceValue value)
        {
            return new GPTruncatePartition(
                this.ToAtom(tktruncate, Miberia.AnsiSql.AST.Keyword.Truncate),
                this.ToAtom(tkdefault, Miberia.AnsiSql.AST.Keyword.Default),
                this.ToAtom(tkpartition, Miberia.AnsiSql.AST.Keyword.Partition),
                value
                );
        }

    }
}
