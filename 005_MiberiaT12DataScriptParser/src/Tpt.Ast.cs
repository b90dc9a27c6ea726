/*
 * Builds typed abstract-syntax nodes for the TPT part of the script grammar from raw scanner
 * tokens and from child nodes the parser has already built. The grammar's semantic actions call
 * these Create methods bottom-up, so by the time a composite node is made, its children and
 * optional parts already exist. Keyword tokens go through ToKeyword with the Keyword value the
 * rule expects, punctuation through ToPunctuator or ToComma, and operators through ToOperator. The
 * three To…Keyword converters map an absent token to null and reject a present token of an
 * unexpected kind with an exception.
 */
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using SqlParser = Miberia.AnsiSql.Parser;
using System.Collections;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;

namespace Miberia.T12Data.Script.Parser {
    public partial class TdsParser :
        Zenletia.Common.Tools.Parser.BaseParser<TdsSource>,
        SnowFlake.Common.Script.Ast.IScriptParser { 

        #region Constant

        #region Tokens Map


        #endregion
        #endregion

        #region Complex CreateTpt Methods
        /// <summary>
        /// The second token goes through ToConsumerOrProducerKeyword rather than ToKeyword, so it
        /// must be a CONSUMER or PRODUCER token or null; any other kind throws.
        /// </summary>
        TdsTptDataConnector CreateTptDataConnector(Token dt, Token cp) {
            return new TdsTptDataConnector(
                ToKeyword(dt, global::Miberia.T12Data.Script.Ast.Keyword.Data),
                ToConsumerOrProducerKeyword(cp));
        }
        TdsTptFastloadInmod CreateTptFastloadInmod(Token fl, Token cp) {
            return new TdsTptFastloadInmod(
                ToKeyword(fl, global::Miberia.T12Data.Script.Ast.Keyword.FastLoad),
                ToKeyword(cp, global::Miberia.T12Data.Script.Ast.Keyword.Inmod));
        }
        
        TdsTptFastExportOutmod CreateTptFastexportOutmod(Token fl, Token cp) {
            return new TdsTptFastExportOutmod(
                ToKeyword(fl, global::Miberia.T12Data.Script.Ast.Keyword.FastExport),
                ToKeyword(cp, global::Miberia.T12Data.Script.Ast.Keyword.Outmod));
        }
        
        TdsTptOsCommand CreateTptOsCommand(Token os, Token cp) {
            return new TdsTptOsCommand(
                ToKeyword(os, global::Miberia.T12Data.Script.Ast.Keyword.Os),
                ToKeyword(cp, global::Miberia.T12Data.Script.Ast.Keyword.Command));
        }
        
        /// <summary>
        /// The last argument holds whichever of the two alternatives the grammar matched after the
        /// two keywords, either an output schema spec or a filter input/output pair. It is passed
        /// through unchanged.
        /// </summary>
        TdsTptMultiloadInmod CreateTptMultiloadInmod(
            Token ml, 
            Token cp,
            Choice<TdsTptOutputSchemaSpec,TdsTptFilterInputOutput> ch) {
            return new TdsTptMultiloadInmod(
                ToKeyword(ml, global::Miberia.T12Data.Script.Ast.Keyword.MultiLoad),
                ToKeyword(cp, global::Miberia.T12Data.Script.Ast.Keyword.Inmod),
                ch);
        }
        
        /// <summary>
        /// Pairs the OUTPUT keyword with a schema specification that was already built, usually by
        /// CreateTptSchemaSpecification.
        /// </summary>
        TdsTptOutputSchemaSpec CreateTptOutputSchemaSpec(Token op, TdsTptSchemaSpecification ch) {
            return new TdsTptOutputSchemaSpec(
                ToKeyword(op, global::Miberia.T12Data.Script.Ast.Keyword.Output),
                ch);
        }


        /// <summary>
        /// Two schema specifications are kept in separate slots, the first after the INPUT keyword
        /// and the second after the OUTPUT keyword. Swapping ch and ch2 would silently exchange the
        /// input and output schemas in the tree.
        /// </summary>
        TdsTptFilterInputOutput CreateTptFilterInputOutput(
            Token fl, 
            Token inp,
            TdsTptSchemaSpecification ch,
            Token outp,
            TdsTptSchemaSpecification ch2) {
            return new TdsTptFilterInputOutput(
                    ToKeyword(fl, global::Miberia.T12Data.Script.Ast.Keyword.Filter),
                    ToKeyword(inp, global::Miberia.T12Data.Script.Ast.Keyword.Input),
                    ch,
                    ToKeyword(outp, global::Miberia.T12Data.Script.Ast.Keyword.Output),
                    ch2);
        }

        TdsTptUpdateStandalone CreateTptUpdateStandalone(Token up, Token stn) {
            return new TdsTptUpdateStandalone(
                    ToKeyword(up, global::Miberia.T12Data.Script.Ast.Keyword.Update),
                    ToKeyword(stn, global::Miberia.T12Data.Script.Ast.Keyword.Standalone));
        }

        /// <summary>
        /// Unlike the fixed-keyword creators, the keyword here is chosen by token kind through
        /// ToStandardOperatorKeyword, so one rule can cover several standard operator names.
        /// </summary>
        TdsTptStandardOperatorTypes CreateTptStandardOperatorType(Token tk) {
            return new TdsTptStandardOperatorTypes(
                ToStandardOperatorKeyword(tk));
        }

        TdsTptDdl CreateTptDDL(Token tk) {
            return new TdsTptDdl(ToKeyword(tk, global::Miberia.T12Data.Script.Ast.Keyword.DDL));
        }

        /// <summary>
        /// The consumer/producer role comes from the token kind, and the schema specification
        /// describes the data that role handles.
        /// </summary>
        TdsTptProducerConsumerGenericOperator CreateTptConsumerProducer(Token tk, TdsTptSchemaSpecification sc) {
            return new TdsTptProducerConsumerGenericOperator(
                ToConsumerOrProducerKeyword(tk),
                sc);
        }

        TdsTptStandalone CreateTptStandalone(Token tk) {
            return new TdsTptStandalone(ToKeyword(tk, global::Miberia.T12Data.Script.Ast.Keyword.Standalone));
        }

        /// <summary>
        /// Holds the EXTERNAL and NAME keywords plus the literal that follows them.
        /// </summary>
        TdsTptExternalName CreateTptExternalName(Token tk, Token nm, TdsLiteralExpr lit) {
            return new TdsTptExternalName(ToKeyword(tk, global::Miberia.T12Data.Script.Ast.Keyword.External),
                ToKeyword(nm, global::Miberia.T12Data.Script.Ast.Keyword.Name),
                lit);
        }


        /// <summary>
        /// The schema is referred to by a single access node, not by a literal.
        /// </summary>
        TdsTptSchemaSpecification CreateTptSchemaSpecification(Token tk, TdsSingleAccess lit) {
            return new TdsTptSchemaSpecification(ToKeyword(tk, global::Miberia.T12Data.Script.Ast.Keyword.Schema),
                lit);
        }
        #endregion
        #region Tokens To Aux Tree Rule

        /// <summary>
        /// Looks up the token kind in operatorTypesMap to decide which operator type the keyword
        /// stands for. The token's own text is kept as written, and atom metadata is made from the
        /// token. A null token gives null, so optional grammar positions can pass through; a kind
        /// that is not in the map throws InvalidOperationException.
        /// </summary>
        TdsOperatorTypesKeyword ToStandardOperatorKeyword(Token tk) {
            if (tk is null) { return null; }

            if (operatorTypesMap.TryGetValue(tk.kind, out var operatorType)) { 
                return new TdsOperatorTypesKeyword(tk.val,operatorType, ref CreateAtomMetadata(tk));
            }

            // A present token whose kind has no mapping means the grammar and the map disagree, so
            // it fails here instead of building a keyword node with no type.
            throw new InvalidOperationException($"Unknown OperatorTypes with kind {tk.kind}.");
        }

        /// <summary>
        /// Picks Consumer or Producer from the token kind, keeping the original text and metadata
        /// from the token. Null in gives null out, and any other kind throws.
        /// </summary>
        TdsConsumerOrProducerKeyword ToConsumerOrProducerKeyword(Token tk) {
            if (tk is null) { return null; }

            if (tk.kind == Tokens._CONSUMER) {
                return new TdsConsumerOrProducerKeyword(tk.val, ConsumerOrProducer.Consumer, ref CreateAtomMetadata(tk));
            }

            if (tk.kind == Tokens._PRODUCER) {
                return new TdsConsumerOrProducerKeyword(tk.val, ConsumerOrProducer.Producer, ref CreateAtomMetadata(tk));
            }

            throw new InvalidOperationException($"Unknown ConsumerOrProducer with kind {tk.kind}.");
        }

        /// <summary>
        /// Same pattern as ToConsumerOrProducerKeyword: the ATTR and ATTRIBUTES spellings become
        /// one node type that records which spelling was used, null in gives null out, and other
        /// kinds throw.
        /// </summary>
        TdsAttrOrAttributesKeyword ToAttrOrAttributesKeyword(Token tk) {
            if (tk is null) { return null; }

            if (tk.kind == Tokens._ATTR) {
                return new TdsAttrOrAttributesKeyword(tk.val, AttrOrAttributes.Attr, ref CreateAtomMetadata(tk));
            }

            if (tk.kind == Tokens._ATTRIBUTES) {
                return new TdsAttrOrAttributesKeyword(tk.val, AttrOrAttributes.Attributes, ref CreateAtomMetadata(tk));
            }

            throw new InvalidOperationException($"Unknown AttrOrAttributes with kind {tk.kind}.");
        }

        /// <summary>
        /// DEFINE and SCHEMA are required keywords; au, desc and dmc are nodes for the optional
        /// ADJUST UNICODE, DESCRIPTION and DEFAULT clauses and are stored as given. elems carries
        /// either a parenthesized column list or a FROM TABLE/SELECT form. The closing token sm is
        /// kept as a punctuator.
        /// </summary>
        TdsTptDefineSchema CreateTptDefineSchema(
            Token def, Token sc, TdsSingleAccess sa, TdsTptAdjustUnicode au, TdsTptDescription desc,
            TdsTptDefaultMacrocharset dmc, Choice<TdsTptSchemaElementList,TdsTptFromTableOrSelect> elems, Token sm) {
            return new TdsTptDefineSchema(
                ToKeyword(def, global::Miberia.T12Data.Script.Ast.Keyword.Define),
                ToKeyword(sc, global::Miberia.T12Data.Script.Ast.Keyword.Schema),
                sa,
                au,
                desc,
                dmc,
                elems,
                ToPunctuator(sm));
        }
        /// <summary>
        /// ADJUST and UNICODE are stored as two separate keyword nodes.
        /// </summary>
        TdsTptAdjustUnicode CreateTptAdjustUnicode(Token ad, Token un) {
            return new TdsTptAdjustUnicode(
                ToKeyword(ad, global::Miberia.T12Data.Script.Ast.Keyword.Adjust),
                ToKeyword(un, global::Miberia.T12Data.Script.Ast.Keyword.Unicode));
        }

        /// <summary>
        /// Keeps the DESCRIPTION keyword with the literal expression that follows it.
        /// </summary>
        TdsTptDescription CreateTptDescription(Token desc, TdsLiteralExpr le) {
            return new TdsTptDescription(ToKeyword(desc, global::Miberia.T12Data.Script.Ast.Keyword.Description), le);
        }

        /// <summary>
        /// Pairs the DEFAULT keyword with a macro charset node built elsewhere.
        /// </summary>
        TdsTptDefaultMacrocharset CreateTptDefaultMacocharset(Token def, TdsCommonMacrocharset mc) {
            return new TdsTptDefaultMacrocharset(ToKeyword(def, global::Miberia.T12Data.Script.Ast.Keyword.Default), mc);
        }

        /// <summary>
        /// The item list is converted with ToSeq, and both parentheses are kept as punctuators
        /// around it.
        /// </summary>
        TdsTptSchemaElementList CreateTptSchemaElements(Token lpar, IList<TdsTptSchemaColumnSpecification> items, Token rpar ) {
            return new TdsTptSchemaElementList(
                ToPunctuator(lpar),
                items.ToSeq(),
                ToPunctuator(rpar));
        }

        /// <summary>
        /// Each column carries the comma token that comes before it, converted by ToComma. The
        /// column node also takes the name expression, the SQL data type, and two option nodes, one
        /// for the charset or deferred form and one for the metadata or using-extension form.
        /// </summary>
        TdsTptSchemaColumnSpecification CreateTptSchemaColumnSpecification(Token comma, TdsExpr sa, SqlDataType dt, TdsTptMacroCharsetOrDeffered dto, TdsTptMetadataOrUsingExtension clo) {
            return new TdsTptSchemaColumnSpecification(
                ToComma(comma),
                sa,
                dt,
                dto,
                clo);
        }

        /// <summary>
        /// The Choice records whether FROM was followed by the table form or the select form.
        /// </summary>
        TdsTptFromTableOrSelect CreateTptFromTableOrSelect(Token fr, Choice<TdsTptFromTable, TdsTptFromSelect > dt ) {
            return new TdsTptFromTableOrSelect(ToKeyword(fr, global::Miberia.T12Data.Script.Ast.Keyword.From), dt);
        }


        /// <summary>
        /// TABLE and DELIMITER keywords are stored with the literal that follows them.
        /// </summary>
        TdsTptFromTable CreateTptFromTable(Token tab, Token del, TdsLiteralExpr lit) {
            return new TdsTptFromTable(ToKeyword(tab, global::Miberia.T12Data.Script.Ast.Keyword.Table), ToKeyword(del, global::Miberia.T12Data.Script.Ast.Keyword.Delimiter), lit);
        }

        /// <summary>
        /// Unlike the table form, the part after the keywords is a top-level script element rather
        /// than a literal, so a nested statement can sit here.
        /// </summary>
        TdsTptFromSelect CreateTptFromSelect(Token sel, Token del, IScriptTopLevelElement lit) {
            return new TdsTptFromSelect(ToKeyword(sel, global::Miberia.T12Data.Script.Ast.Keyword.Select), ToKeyword(del, global::Miberia.T12Data.Script.Ast.Keyword.Delimiter), lit);
        }

        /// <summary>
        /// Represents OF OPERATOR followed by a single access node.
        /// </summary>
        TdsTptOfOperator CreateTptOfOperator(Token of, Token op, TdsSingleAccess sa) {
            return new TdsTptOfOperator(ToKeyword(of, global::Miberia.T12Data.Script.Ast.Keyword.Of), ToKeyword(op, global::Miberia.T12Data.Script.Ast.Keyword.Operator), sa);
        }

        /// <summary>
        /// The single access node is kept between its two parentheses.
        /// </summary>
        TdsTptMetadata CreateTptMetadataOption(Token mt, Token lpar, TdsSingleAccess sa, Token rpar) {
            return new TdsTptMetadata(ToKeyword(mt, global::Miberia.T12Data.Script.Ast.Keyword.Metadata),
                ToPunctuator(lpar),
                sa,
                ToPunctuator(rpar));
        }

        /// <summary>
        /// Same shape as the metadata option, but the value in the parentheses is a literal
        /// expression rather than a single access node.
        /// </summary>
        TdsTptUsingExtension CreateTptUsingextensionOption(Token mt, Token lpar, TdsLiteralExpr sa, Token rpar) {
            return new TdsTptUsingExtension(ToKeyword(mt, global::Miberia.T12Data.Script.Ast.Keyword.Metadata),
                ToPunctuator(lpar),
                sa,
                ToPunctuator(rpar));
        }

        /// <summary>
        /// Wraps the matched alternative, either a macro charset or an AS DEFERRED BY NAME clause,
        /// with nothing added.
        /// </summary>
        TdsTptMacroCharsetOrDeffered CreateTptMacroCharsetOrDeffered(Choice<TdsCommonMacrocharset,TdsTptAsDeferred > opt) {
            return new TdsTptMacroCharsetOrDeffered(opt);
        }

        /// <summary>
        /// All four words become separate keyword nodes, in source order.
        /// </summary>
        TdsTptAsDeferred CreateTptAsDeferred(Token @as, Token def, Token by, Token name) {
            return new TdsTptAsDeferred(ToKeyword(@as, global::Miberia.T12Data.Script.Ast.Keyword.As),
                ToKeyword(def, global::Miberia.T12Data.Script.Ast.Keyword.Deferred),
                ToKeyword(by, global::Miberia.T12Data.Script.Ast.Keyword.By),
                ToKeyword(name, global::Miberia.T12Data.Script.Ast.Keyword.Name));

        }
        /// <summary>
        /// Wraps either a metadata option or a using-extension option, matching the last parameter
        /// of CreateTptSchemaColumnSpecification.
        /// </summary>
        TdsTptMetadataOrUsingExtension CreateTptMetadataOrUsingExtension(Choice<TdsTptMetadata,TdsTptUsingExtension > opt) {
            return new TdsTptMetadataOrUsingExtension(opt);
        }

        #endregion
        #region CreateTptApplyStatement

        /// <summary>
        /// The target operators and their separating commas arrive as two lists and are both handed
        /// to ToCommaSeq, so the separators are kept with the items. The query specification and
        /// the closing punctuator follow.
        /// </summary>
        TdsTptApplyStatement CreateTptApplystatement(IList<TdsTptApplyToOperator> ce, IList<Token> commas, TdsTptApplyQuerySpec qs, Token sm) {
            return new TdsTptApplyStatement(
                ToCommaSeq(ce, commas),
                qs,
                ToPunctuator(sm));
        }

        /// <summary>
        /// Keeps the optional VIA OPERATOR clause, the SELECT…FROM OPERATOR specification, the
        /// WHERE keyword with its condition, and a UNION ALL tail.
        /// </summary>
        TdsTptApplyQuerySpec CreateTptApplyQuerySpecification(TdsTptViaOperator vo, TdsTptQuerySpecification stat, Token wh, TdsExpr qs, TdsTptUnionAll ua) {
            return new TdsTptApplyQuerySpec(vo, stat, ToKeyword(wh, global::Miberia.T12Data.Script.Ast.Keyword.Where), qs, ua);
        }

        /// <summary>
        /// The tail holds another apply query spec, which in turn can hold another UNION ALL, so a
        /// chain of unioned queries nests to the right. For three queries, the first spec's union
        /// holds the second spec, and that spec's union holds the third.
        /// </summary>
        TdsTptUnionAll CreateTptUnionAll(Token un, Token al, TdsTptApplyQuerySpec ua) {
            return new TdsTptUnionAll(ToKeyword(un, global::Miberia.T12Data.Script.Ast.Keyword.Union), ToKeyword(al, global::Miberia.T12Data.Script.Ast.Keyword.All), ua);
        }

        /// <summary>
        /// Stores VIA and OPERATOR keywords plus the operator specification that follows them.
        /// </summary>
        TdsTptViaOperator CreateTptViaOperator(Token un, Token al, TdsTptOperatorSpecification ua) {
            return new TdsTptViaOperator(ToKeyword(un, global::Miberia.T12Data.Script.Ast.Keyword.Via), ToKeyword(al, global::Miberia.T12Data.Script.Ast.Keyword.Operator), ua);
        }

        /// <summary>
        /// The Choice tells whether the select list was a single access node or an explicit column
        /// sequence. SELECT, FROM and OPERATOR become keywords, and the producer operator spec
        /// names the source.
        /// </summary>
        TdsTptQuerySpecification CreateTptQuerySpecification(Token un, Choice<TdsSingleAccess,TdsTptColumnSpecificationSequence> ch, Token al, Token op,TdsTptProducerOperatorSpec ua) {
            return new TdsTptQuerySpecification(ToKeyword(un,global::Miberia.T12Data.Script.Ast.Keyword.Select), ch, ToKeyword(al, global::Miberia.T12Data.Script.Ast.Keyword.From),ToKeyword(op,global::Miberia.T12Data.Script.Ast.Keyword.Operator), ua);
        }

        /// <summary>
        /// Like the apply targets, the columns and their commas are merged through ToCommaSeq.
        /// </summary>
        TdsTptColumnSpecificationSequence CreateTptColumnSpecificationSequence(IList<TdsTptColumnSpecification> ce, IList<Token> commas) {
            return new TdsTptColumnSpecificationSequence(ToCommaSeq(ce, commas));
        }

        /// <summary>
        /// Combines the value expression and its AS keyword with the expression that follows.
        /// </summary>
        TdsTptColumnSpecification CreateTptColumnSpecification(TdsTptValueExpressionAs un, TdsExpr op) {
            return new TdsTptColumnSpecification(un, op);
        }

        /// <summary>
        /// The AS token goes through ToKeyword, so a missing AS is handled there.
        /// </summary>
        TdsTptValueExpressionAs CreateTptValueExpressionAs(TdsTptValueExpression un, Token al) {
            return new TdsTptValueExpressionAs(un, ToKeyword(al,global::Miberia.T12Data.Script.Ast.Keyword.As));
        }

        /// <summary>
        /// Three parts come from the numeric rule: a signed string expression, a signed factor, and
        /// a further factor. They are stored without change.
        /// </summary>
        TdsTptNumericValueExpression CreateTptNumericValueExpression(TdsTptStringValueExprWithSign un, TdsTptFactorWithSign fw, TdsTptFactor fc2) {
            return new TdsTptNumericValueExpression(un, fw, fc2);
        }

        /// <summary>
        /// The sign or operator token is turned into an operator node by ToOperator, and the
        /// expression stays as given.
        /// </summary>
        TdsTptStringValueExprWithSign CreateTptStringValueExpressionWithSign(TdsTptStringValueExpression un, Token op) {
            return new TdsTptStringValueExprWithSign(un, ToOperator(op));
        }

        /// <summary>
        /// Same as the string version, but for a factor.
        /// </summary>
        TdsTptFactorWithSign CreateTptFactorWithSign(TdsTptFactor fc, Token op) {
            return new TdsTptFactorWithSign(fc, ToOperator(op));
        }

        /// <summary>
        /// Here the operator token comes first and the expression follows.
        /// </summary>
        TdsTptFactor CreateTptFactor(Token op, TdsExpr expr) {
            return new TdsTptFactor(ToOperator(op), expr);
        }

        /// <summary>
        /// The SQL data type from the ANSI SQL parser is wrapped in a new TdsDataType so it fits
        /// into the script tree, between NULL and the two parentheses.
        /// </summary>
        TdsTptNullDatatype CreateTptNullDataType(Token nl, Token lpar, SqlDataType dt, Token rpar) {
            return new TdsTptNullDatatype(
                ToKeyword(nl, global::Miberia.T12Data.Script.Ast.Keyword.Null),
                ToPunctuator(lpar),
                new TdsDataType(dt),
                ToPunctuator(rpar));
        }

        /// <summary>
        /// The concatenation node links to another string value expression, so the operators form a
        /// right-nested chain. For three operands, the first expression's concatenation holds the
        /// first operator and an expression for the second operand, and that expression's
        /// concatenation holds the second operator and the third operand.
        /// </summary>
        TdsTptStringValueExpression CreateTptStringValueExpression(TdsExpr nl, TdsTptStringValueExprConcatenation conc) {
            return new TdsTptStringValueExpression(nl, conc);
        }


        /// <summary>
        /// Holds one link of the chain: the operator from ToOperator and the expression on its
        /// right.
        /// </summary>
        TdsTptStringValueExprConcatenation CreateTptStringValueConcatenation(Token nl, TdsTptStringValueExpression expr) {
            return new TdsTptStringValueExprConcatenation(ToOperator(nl), expr);
        }

        /// <summary>
        /// Keeps both parentheses as punctuators so the source layout stays in the tree.
        /// </summary>
        TdsTptParenthesizedValueExpression CreateTptParenthesizedValueExpression(Token lpar, TdsTptValueExpression valueExpression, Token rpar) {
            return new TdsTptParenthesizedValueExpression(ToPunctuator(lpar), valueExpression, ToPunctuator(rpar));
        }

        /// <summary>
        /// The WHEN/THEN branches are turned into a sequence with ToSeq in the order they were
        /// parsed, and the ELSE branch node is kept as passed. END is mapped to the End_ keyword
        /// value.
        /// </summary>
        TdsTptCaseValueExpr CreateTptCaseValueExpr(Token cs, IList<TdsTptCaseWhenThen> whenThen, TdsTptCaseWhenElse whenElse, Token nd) {
            return new TdsTptCaseValueExpr(
                ToKeyword(cs, global::Miberia.T12Data.Script.Ast.Keyword.Case),
                whenThen.ToSeq(),
                whenElse,
                ToKeyword(nd,global::Miberia.T12Data.Script.Ast.Keyword.End_));
        }

        /// <summary>
        /// The branch result is either a value expression or a bare keyword, as recorded in the
        /// Choice.
        /// </summary>
        TdsTptCaseWhenThen CreateTptCaseWhenThen(Token tkWhen, TdsExpr expr, Token tkThen, Choice<TdsTptValueExpression,TdsKeyword> expr2) {
            return new TdsTptCaseWhenThen(
                ToKeyword(tkWhen,global::Miberia.T12Data.Script.Ast.Keyword.When),
                expr,
                ToKeyword(tkThen, global::Miberia.T12Data.Script.Ast.Keyword.Then),
                expr2);
        }

        /// <summary>
        /// The ELSE result uses the same value-or-keyword Choice as a THEN result.
        /// </summary>
        TdsTptCaseWhenElse CreateTptCaseWhenElse(Token el, Choice<TdsTptValueExpression,TdsKeyword> expr) {
            return new TdsTptCaseWhenElse(
                ToKeyword(el, global::Miberia.T12Data.Script.Ast.Keyword.Else), expr);
        }
        /// <summary>
        /// Covers CAST(NULL AS type): NULL and AS are keywords, the parentheses are punctuators,
        /// and the SQL data type is wrapped in TdsDataType as in CreateTptNullDataType.
        /// </summary>
        TdsTptCastNull CreateTptCastNull(Token cs, Token lpar, Token nl, Token @as, SqlDataType dt, Token rpar) {
            return new TdsTptCastNull(
                ToKeyword(cs, global::Miberia.T12Data.Script.Ast.Keyword.Cast),
                ToPunctuator(lpar),
                ToKeyword(nl, global::Miberia.T12Data.Script.Ast.Keyword.Null),
                ToKeyword(@as,global::Miberia.T12Data.Script.Ast.Keyword.As),
                new TdsDataType(dt),
                ToPunctuator(rpar));
        }
        #endregion
    }
}
