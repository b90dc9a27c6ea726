/*
 * Builds syntax-tree nodes for dialect statements and clauses: error-table creation, XML
 * validation, dropping, showing and helping statistics, zones, normalize options, constraint and
 * function alterations, and table renames. Each method takes tokens and child nodes already
 * produced by the parser. It turns each token into an atom with ToAtom, tagged with the keyword or
 * punctuator that its grammar position implies, and passes everything in source order to one node
 * constructor. Small clause builders (zone root, sample id, for-query, using-modified,
 * values-sequenced, overlaps forms) produce children that callers hand to the larger builders. No
 * state is shared, and only four builders branch on a token's kind.
 */
#pragma warning disable CS0205

namespace Miberia.T12Data.Sql.Parser
{  
  using System.Collections;
  using System.Collections.Immutable;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using Zenletia.Parsers.Coco;
  using Zenletia.Common.AST;
  using ASTs = Miberia.AnsiSql.AST;
  using ParserAST = Miberia.AnsiSql.Parser;
  using ASTt = Miberia.T12Data.Sql.Ast;
  
  public partial class TdParser : ParserAST.SqlParser
  {
    #region ERRORTABLES
    /// <summary>
    /// Arguments follow the statement's written order: CREATE ERROR TABLE, the error-table name,
    /// FOR, the data-table name, then NO and RELEASE. Both names reach the node unchanged.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdCreateErrorTable CreateCreateErrorTable(
      Token ct,
      Token tke, Token tkt, ASTs.SqlName etn, 
      Token tkf, ASTs.SqlName dtn, 
      Token tkn, Token tkrls) {
      var result = new Miberia.T12Data.Sql.Ast.TdCreateErrorTable(
      ToAtom(ct, ASTs.Keyword.Create),
        ToAtom(tke, ASTs.Keyword.Error),
        ToAtom(tkt, ASTs.Keyword.Table),
        etn,
        ToAtom(tkf, ASTs.Keyword.For),
        dtn,
        ToAtom(tkn, ASTs.Keyword.No),
        ToAtom(tkrls, ASTt.Keyword.Release)
        );
      return result;
    }
    #endregion

    /// <summary>
    /// The third argument is the only branch here. A token of kind _SEQUENCE becomes a Sequence_
    /// atom, and every other kind is handed to CreateTdDocumentContentSequenceKeyword, so that
    /// helper sees each non-SEQUENCE token. The expressions, the namespace part and the element
    /// name pass through untouched.
    /// </summary>
    protected virtual ASTt.TdXmlValidate CreateXmlValidate(Token tkval, Token lpar, Token tk, ASTs.SqlExpr xmlExpr, Token tkacc, Token tkto, Token tkxmls, Token tkvalue, ASTs.SqlExpr xmlExpr2, ASTt.TdNamespaceOrNo non, Token tkele, ASTs.SqlExpr xmlvn, Token rpar) {
      var result = new Miberia.T12Data.Sql.Ast.TdXmlValidate(
        ToAtom(tkval, ASTt.Keyword.XmlValidate),
        ToAtom(lpar, ASTs.Punctuator.Lpar),
        tk.kind == Miberia.AnsiSql.Parser.Tokens._SEQUENCE ? ToAtom(tk, ASTs.Keyword.Sequence_) : CreateTdDocumentContentSequenceKeyword(tk),
        xmlExpr,
        ToAtom(tkacc, ASTt.Keyword.According),
        ToAtom(tkto, ASTs.Keyword.To),
        ToAtom(tkxmls, ASTt.Keyword.XmlSchema),
        ToAtom(tkvalue, ASTs.Keyword.Value),
        xmlExpr2,
        non,
        ToAtom(tkele, ASTs.Keyword.Element),
        xmlvn,
        ToAtom(rpar, ASTs.Punctuator.Rpar)
        );
      return result;
    }

    /// <summary>
    /// The collect expressions and their separating commas are merged by ToCommaSeq into one
    /// comma-separated child. That child sits between the statistics part and ON.
    /// </summary>
    protected virtual ASTt.TdDropStatistics CreateDropStatistics(Token drop, ASTt.TdStatisticsStat statistics, IList<ASTt.TdCollectExpr> collectExpressions, IList<Token> commas, Token on, ASTt.TdTemporary onTemporary) {
      var result = new Miberia.T12Data.Sql.Ast.TdDropStatistics(
        ToAtom(drop, ASTs.Keyword.Drop),
        statistics,
        ToCommaSeq(collectExpressions, commas),
        ToAtom(on, ASTs.Keyword.On),
        onTemporary
        );
      return result;
    }

    /// <summary>
    /// Unlike CreateDropStatistics, this form takes a single collect expression, and it comes last,
    /// after ON and the table part.
    /// </summary>
    protected virtual ASTt.TdDropStatisticsIndexAtEnd CreateDropStatisticsIndexAtEnd(Token drop, ASTt.TdStatisticsStat statistics, Token on, ASTt.TdTemporary onTemporary, ASTt.TdCollectExpr collectExpression) {
      var result = new Miberia.T12Data.Sql.Ast.TdDropStatisticsIndexAtEnd(
      ToAtom(drop, ASTs.Keyword.Drop),
      statistics,
      ToAtom(on, ASTs.Keyword.On),
      onTemporary,
      collectExpression
      );
      return result;
    }

    /// <summary>
    /// Builds the same node type as CreateDropStatisticsIndexAtEnd but with default Option values
    /// for both ON and the collect expression. Consumers of TdDropStatisticsIndexAtEnd must
    /// therefore accept both as empty.
    /// </summary>
    protected virtual ASTt.TdDropStatisticsIndexAtEnd CreateDropStatisticsWithoutCollectExpr(Token drop, ASTt.TdStatisticsStat statistics, ASTt.TdTemporary onTemporary) {
      var result = new Miberia.T12Data.Sql.Ast.TdDropStatisticsIndexAtEnd(
      ToAtom(drop, ASTs.Keyword.Drop),
      statistics,
      default(Option<ASTs.SqlKeyword>),
      onTemporary,
      default(Option<ASTt.TdCollectExpr>)
      );
      return result;
    }

    /// <summary>
    /// The declared return type is the general SqlDataDefinitionLanguage, even though the object
    /// built is a TdCreateZone. The zone name is stored as given, while CreateAlterZone passes its
    /// name through ToReferencedName.
    /// </summary>
    protected virtual ASTs.SqlDataDefinitionLanguage CreateCreateZone(Token create, Token zone, ASTs.SqlName zoneName, ASTt.TdZoneRoot zoneRoot) {
      var result = new Miberia.T12Data.Sql.Ast.TdCreateZone(
      ToAtom(create, ASTs.Keyword.Create),
      ToAtom(zone, ASTs.Keyword.Zone),
      zoneName,
      zoneRoot
      );
      return result;
    }

    /// <summary>
    /// The ROOT clause node. CreateCreateZone and CreateAlterZoneAction both take it as their last
    /// argument.
    /// </summary>
    protected virtual ASTt.TdZoneRoot CreateZoneRoot(Token root, ASTs.SqlName zoneRootName) {
      var result = new Miberia.T12Data.Sql.Ast.TdZoneRoot(
      ToAtom(root, Miberia.T12Data.Sql.Ast.Keyword.Root),
      zoneRootName
      );
      return result;
    }

    /// <summary>
    /// The zone name goes through ToReferencedName before it is stored, unlike in CreateCreateZone
    /// and CreateDropZone.
    /// </summary>
    protected virtual ASTt.TdAlterZone CreateAlterZone(Token alter, Token zone, ASTs.SqlName zoneName, ASTt.TdAlterZoneAction alterZoneAction) {
      var result = new Miberia.T12Data.Sql.Ast.TdAlterZone(
      ToAtom(alter, ASTs.Keyword.Alter),
      ToAtom(zone, ASTs.Keyword.Zone),
      ToReferencedName(zoneName),
      alterZoneAction
      );
      return result;
    }

    protected virtual ASTt.TdAlterZoneAction CreateAlterZoneAction(Token alterAction, ASTt.TdZoneRoot zoneRoot) {
      // The map is rebuilt on every call and covers only ADD and DROP. For any other kind, for
      // example a _REPLACE token, the action slot receives null while the node is still built with
      // the zone root.
      var alterTokensMap = new Dictionary<int, ASTs.AlterActionKeyword>() {
        { ParserAST.Tokens._ADD, ASTs.AlterActionKeyword.Add },
        { ParserAST.Tokens._DROP, ASTs.AlterActionKeyword.Drop },
      };
      var result = new Miberia.T12Data.Sql.Ast.TdAlterZoneAction(
      alterTokensMap.ContainsKey(alterAction.kind) ? ToAtom(alterAction, alterTokensMap[alterAction.kind]) : null,
      zoneRoot
      );
      return result;
    }

    /// <summary>
    /// DROP ZONE stores the zone name as given, with no ToReferencedName step.
    /// </summary>
    protected virtual ASTt.TdDropZone CreateDropZone(Token drop, Token zone, ASTs.SqlName zoneName) {
      var result = new Miberia.T12Data.Sql.Ast.TdDropZone(
      ToAtom(drop, ASTs.Keyword.Drop),
      ToAtom(zone, ASTs.Keyword.Zone),
      zoneName
      );
      return result;
    }
    /// <summary>
    /// Clause nodes (XML option, statistics part, values-sequence, collect expression, table part)
    /// are passed through as received. Only SHOW, SUMMARY, CURRENT and ON are turned into atoms
    /// here.
    /// </summary>
    protected virtual ASTt.TdShowStatistics CreatShowStatistics(Token show, ASTt.TdInXmlOption inXml, Token summary, Token current, ASTt.TdStatisticsStat statistics, ASTt.TdValuesSequence valuesSequence, ASTt.TdCollectExpr collectExpression, Token on, ASTt.TdTemporary onTemporary) {
      var result = new Miberia.T12Data.Sql.Ast.TdShowStatistics(
      ToAtom(show, ASTs.Keyword.Show),
      inXml,
      ToAtom(summary, ASTt.Keyword.Summary),
      ToAtom(current, ASTs.Keyword.Current),
      statistics,
      valuesSequence,
      collectExpression,
      ToAtom(on, ASTs.Keyword.On),
      onTemporary
      );
      return result;
    }
    /// <summary>
    /// Compared with CreatShowStatistics, this form has no SUMMARY or CURRENT atoms. After the
    /// table part it adds FROM, an id, and the clause nodes built by CreateForQuery, CreateSampleId
    /// and CreateUsingModified.
    /// </summary>
    protected virtual ASTt.TdShowStatisticsQCD CreatShowStatisticsQCD(Token show, ASTt.TdInXmlOption inXml, ASTt.TdStatisticsStat statistics, ASTt.TdValuesSequence valuesSequence, ASTt.TdCollectExpr collectExpression, Token on, ASTt.TdTemporary onTemporary, Token tkfrom, ASTs.SqlName id, ASTt.TdForQuery forQuery, ASTt.TdSampleId sampleId, ASTt.TdUsingModified usingModified) {
      var result = new Miberia.T12Data.Sql.Ast.TdShowStatisticsQCD(
      ToAtom(show, ASTs.Keyword.Show),
      inXml,
      statistics,
      valuesSequence,
      collectExpression,
      ToAtom(on, ASTs.Keyword.On),
      onTemporary,
      ToAtom(tkfrom, ASTs.Keyword.From),
      id,
      forQuery,
      sampleId,
      usingModified
      );
      return result;
    }
    /// <summary>
    /// SAMPLEID clause pairing the keyword with an id name, used by the QCD show and help builders.
    /// </summary>
    protected virtual ASTt.TdSampleId CreateSampleId(Token sampleId, ASTs.SqlName id) {
      var result = new Miberia.T12Data.Sql.Ast.TdSampleId(
      ToAtom(sampleId, Miberia.T12Data.Sql.Ast.Keyword.SampleId),
      id
      );
      return result;
    }
    /// <summary>
    /// FOR QUERY clause with its id name, passed into the QCD show and help builders.
    /// </summary>
    protected virtual ASTt.TdForQuery CreateForQuery(Token f, Token query, ASTs.SqlName id) {
      var result = new Miberia.T12Data.Sql.Ast.TdForQuery(
      ToAtom(f, ASTs.Keyword.For),
      ToAtom(query, ASTs.Keyword.Query),
      id
      );
      return result;
    }
    /// <summary>
    /// USING MODIFIED clause: two keyword atoms and no child nodes.
    /// </summary>
    protected virtual ASTt.TdUsingModified CreateUsingModified(Token us, Token modified) {
      var result = new Miberia.T12Data.Sql.Ast.TdUsingModified(
      ToAtom(us, ASTs.Keyword.Using),
      ToAtom(modified, Miberia.T12Data.Sql.Ast.Keyword.Modified)
      );
      return result;
    }
    /// <summary>
    /// VALUES SEQUENCED option, passed to CreatShowStatistics and CreatShowStatisticsQCD as their
    /// values-sequence argument.
    /// </summary>
    protected virtual ASTt.TdValuesSequence CreateValuesSequence(Token values, Token sequenced) {
      var result = new Miberia.T12Data.Sql.Ast.TdValuesSequence(
        ToAtom(values, ASTs.Keyword.Values),
        ToAtom(sequenced, Miberia.T12Data.Sql.Ast.Keyword.Sequenced)
      );
      return result;
    }
    /// <summary>
    /// NORMALIZE, an optional-looking ALL BUT part, ON, a name, and an overlaps node. Only the two
    /// keyword tokens become atoms here; the rest pass through.
    /// </summary>
    protected virtual ASTt.TdNormalizeOption CreateNormalizeOption(Token tknor, ASTt.TdNormalizeAllBut nab, Token tkon, ASTs.SqlName nc, ASTt.TdOnOverlapsValues oovs) {
      var normalizeOption =  new Miberia.T12Data.Sql.Ast.TdNormalizeOption(
        ToAtom(tknor, ASTs.Keyword.Normalize),
        nab,
        ToAtom(tkon, ASTs.Keyword.On),
        nc,
        oovs
      );
      return normalizeOption;
    }
    /// <summary>
    /// ALL BUT keywords followed by the argument list they apply to.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdNormalizeAllBut CreateNormalizeAllBut(Token tkall, Token tkbut, ASTs.SqlArgumentList agl) {
      var normalizeAllBut = new Miberia.T12Data.Sql.Ast.TdNormalizeAllBut(
        ToAtom(tkall, ASTs.Keyword.All),
        ToAtom(tkbut, ASTt.Keyword.But),
        agl
      );
      return normalizeAllBut;
    }

    /// <summary>
    /// Plain ON OVERLAPS with no MEETS part.
    /// </summary>
    protected virtual ASTt.TdOnOverlaps CreateTdOnOverlaps(Token tkon, Token tkov) {
      var result = new Miberia.T12Data.Sql.Ast.TdOnOverlaps(
        ToAtom(tkon, ASTs.Keyword.On ),
        ToAtom(tkov, ASTs.Keyword.Overlaps)
      );
      return result;
    }
    /// <summary>
    /// MEETS is tagged from the dialect's Operator set, not from a keyword set. The MEETS OR
    /// OVERLAPS order gets its own node type, separate from the reverse order built below.
    /// </summary>
    protected virtual ASTt.TdOnMeetsOrOverlaps CreateTdOnMeetsOrOverlaps(Token tkon, Token tkm, Token tkor, Token tkov) {
      var result = new Miberia.T12Data.Sql.Ast.TdOnMeetsOrOverlaps(
        ToAtom(tkon, ASTs.Keyword.On ),
        ToAtom(tkm, ASTt.Operator.Meets),
        ToAtom(tkor, ASTs.Keyword.Or),
        ToAtom(tkov, ASTs.Keyword.Overlaps)
      );
      return result;
    }
    /// <summary>
    /// Mirror of CreateTdOnMeetsOrOverlaps with OVERLAPS first. Keeping a distinct node type
    /// preserves which order was written.
    /// </summary>
    protected virtual ASTt.TdOnOverlapsOrMeets CreateTdOnOverlapsOnMeets(Token tkon, Token tkov, Token tkor, Token tkm) {
      var result = new Miberia.T12Data.Sql.Ast.TdOnOverlapsOrMeets(
        ToAtom(tkon, ASTs.Keyword.On ),
        ToAtom(tkov, ASTs.Keyword.Overlaps),
        ToAtom(tkor, ASTs.Keyword.Or),
        ToAtom(tkm, ASTt.Operator.Meets)
      );
      return result;
    }

    /// <summary>
    /// The constraint name goes through ToReferencedName. The AS token is tagged Keyword.Aas before
    /// the alter option child.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdAlterConstraint CreateAlterConstraint(Token alter, Token constraint, ASTs.SqlName tableName, Token aas, ASTt.TdAlterOption alterOption) {
      var result = new Miberia.T12Data.Sql.Ast.TdAlterConstraint(
        ToAtom(alter, ASTs.Keyword.Alter),
        ToAtom(constraint, ASTs.Keyword.Constraint),
        ToReferencedName(tableName),
        ToAtom(aas, ASTs.Keyword.Aas),
        alterOption
      );
      return result;
    }

    #region alterValues
    /// <summary>
    /// The expressions and their commas are combined by ToCommaSeq inside the parenthesis atoms.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdAlterValues CreateAlterValues(Token values, Token lpar, IList<ASTt.TdAlterValuesExpression> valuesExpression, IList<Token> commas, Token rpar) {
      var result = new Miberia.T12Data.Sql.Ast.TdAlterValues(
        ToAtom(values, ASTs.Keyword.Values),
        ToAtom(lpar, ASTs.Punctuator.Lpar),
        ToCommaSeq(valuesExpression, commas),
        ToAtom(rpar, ASTs.Punctuator.Rpar)
      );
      return result;
    }

    /// <summary>
    /// A single name-colon-value entry. Both sides are expressions and are stored as given.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdAlterValuesExpression CreateAlterValuesExpression(ASTs.SqlExpr name, Token colon, ASTs.SqlExpr value) {
      var result = new Miberia.T12Data.Sql.Ast.TdAlterValuesExpression(
          name,
          ToAtom(colon, ASTs.Punctuator.Colon),
          value
      );
      return result;
    }
    #endregion
    #region alterFunction
    /// <summary>
    /// A drop action names no table, so the last slot is Option.Empty. The action keyword comes
    /// from CreateFunctionActionsKeyword, which may return null.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdAlterFunctionAction CreateAlterFunctionDrop(Token function, Token drop, ASTt.TdFunctionValuesKeyword functionValues) {
      var actionKeyword = CreateFunctionActionsKeyword(drop);
      var result = new Miberia.T12Data.Sql.Ast.TdAlterFunctionAction(
        ToAtom(function, ASTs.Keyword.Function),
        actionKeyword,
        functionValues,
        Option.Empty
      );
      return result;
    }

    /// <summary>
    /// Used for ADD and REPLACE, which carry a table name. The action token is still mapped by
    /// CreateFunctionActionsKeyword, so a token of another kind yields a null action.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdAlterFunctionAction CreateAlterFunctionAddAndReplace(Token function, Token functionActions, ASTt.TdFunctionValuesKeyword functionValues, ASTs.SqlName tableName) {
      var actionKeyword = CreateFunctionActionsKeyword(functionActions);
      var result = new Miberia.T12Data.Sql.Ast.TdAlterFunctionAction(
        ToAtom(function, ASTs.Keyword.Function),
        actionKeyword,
        functionValues,
        tableName
      );
      return result;
    }

    /// <summary>
    /// Private and non-virtual, so subclasses cannot change the mapping. The map is rebuilt on each
    /// call and knows ADD, REPLACE and DROP.
    /// </summary>
    private Miberia.T12Data.Sql.Ast.TdFunctionActionsKeyword CreateFunctionActionsKeyword(Token functionActions) {
      var tokenMap = new Dictionary<int, ASTt.FunctionActions>() {
        { ParserAST.Tokens._ADD, ASTt.FunctionActions.Add },
        { ParserAST.Tokens._REPLACE, ASTt.FunctionActions.Replace },
        { ParserAST.Tokens._DROP, ASTt.FunctionActions.Drop },
      };
      // Any other kind returns null before ToAtom is reached, and callers store that null as the
      // action keyword.
      if (!tokenMap.ContainsKey(functionActions.kind)) {
        return null;
      }
      return ToAtom(functionActions, tokenMap[functionActions.kind]);
    }
    #endregion
    /// <summary>
    /// Only a token of kind _TO_ produces a TO node. Every other kind, not just AS, is wrapped as
    /// an AS node tagged Keyword.Aas. The old name goes through ToReferencedName, and the new name
    /// is stored as given.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdRenameTable CreateRenameTable(Token r, Token tkt, ASTs.SqlName on, Token tk, ASTs.SqlName nn) {
      var result = new Miberia.T12Data.Sql.Ast.TdRenameTable(
        ToAtom(r, ASTs.Keyword.Rename),
        ToAtom(tkt, ASTs.Keyword.Table),
        ToReferencedName(on),
        tk.kind == ParserAST.Tokens._TO_ ? CreateRenameToKeyword(tk) : CreateRenameAsKeyword(tk),
        nn
      );
      return result;
    }
    protected virtual ASTt.TdRenameAsTo CreateRenameAsKeyword(Token tk) {
      var result = new Miberia.T12Data.Sql.Ast.TdRenameAsKeyword(
        ToAtom(tk, ASTs.Keyword.Aas)
      );
      return result;
    }
    protected virtual ASTt.TdRenameAsTo CreateRenameToKeyword(Token tk) {
      var result = new Miberia.T12Data.Sql.Ast.TdRenameToKeyword(
        ToAtom(tk, ASTs.Keyword.To)
      );
      return result;
    }
    /// <summary>
    /// Takes the same FROM id, for-query, sample-id and using-modified tail as
    /// CreatShowStatisticsQCD, but begins with HELP CURRENT STATISTICS ON and a name.
    /// </summary>
    protected virtual ASTt.TdHelpStatisticsQcd CreateHelpStatisticsQcd(Token help, Token current, Token statistics, Token on, ASTs.SqlName name, Token tkFrom, ASTs.SqlName id, ASTt.TdForQuery forQuery, ASTt.TdSampleId sampleId, ASTt.TdUsingModified usingModified) {
      var result = new Miberia.T12Data.Sql.Ast.TdHelpStatisticsQcd(
        ToAtom(help, ASTt.Keyword.Help),
        ToAtom(current, ASTs.Keyword.Current),
        ToAtom(statistics, ASTt.Keyword.Statistics),
        ToAtom(on, ASTs.Keyword.On),
        name,
        ToAtom(tkFrom, ASTs.Keyword.From),
        id,
        forQuery,
        sampleId,
        usingModified);
      return result;
    }
    
  }
}
