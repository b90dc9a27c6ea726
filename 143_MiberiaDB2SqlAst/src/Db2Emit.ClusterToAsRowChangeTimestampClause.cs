/*
 * Builds DB2 SQL syntax-tree nodes for index and column clauses such as CLUSTER, PRIQTY, PARTITION
 * BY and the row change timestamp clause. Each public method creates the fixed keyword and
 * punctuator tokens of its clause, turns boolean flags into present or empty optional tokens, and
 * turns null lists into empty sequences. It then passes every token to a matching internal Create
 * method, which does nothing but call the node's constructor. ANSI keywords come from the shared
 * SqlEmit instance and DB2-only keywords from the shared Db2Emit instance. Each call hands its one
 * comments argument to every token it creates, and flags left null fall back to default-value
 * fields of this emitter.
 */
using System.Linq;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast {
  public partial class Db2Emit : Emit {
    
    /// <summary>
    /// Builds an optional NOT followed by CLUSTER; like every method in this class, its attribute
    /// keeps it out of code coverage. When not is null, the clusterNotDefaultValue field decides.
    /// True puts a NOT keyword in the option and false leaves it empty. So Cluster() with that
    /// field false gives CLUSTER alone, and Cluster(true) gives NOT CLUSTER whatever the field
    /// holds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Cluster Cluster(bool? not = null, Comments comments = null) {
      return this.CreateCluster(((not.HasValue ? not.Value : this.clusterNotDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cluster, comments));
    }
    
    /// <summary>
    /// Applies no defaults of its own: the option and keyword it receives go unchanged into the
    /// Db2Cluster constructor, so callers using it directly must build the tokens themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Cluster CreateCluster(Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword cluster) {
      return new Db2Cluster(not, cluster);
    }
    
    /// <summary>
    /// Creates COLLECT, then the optional detailed clause, then STATISTICS, all in constructor
    /// order; both keywords are ANSI tokens and share the comments argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2CollectStatistics CollectStatistics(Db2Detailed detailedClause = null, Comments comments = null) {
      // The detailed clause is wrapped by Option.New instead of being tested for null here, so how
      // an omitted clause is represented is left to Option.New; build the clause with Detailed
      // when it is wanted.
      return this.CreateCollectStatistics(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Collect, comments), Option.New<Db2Detailed>(detailedClause), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Statistics, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2CollectStatistics CreateCollectStatistics(Miberia.AnsiSql.AST.SqlKeyword collect, Option<Db2Detailed> detailedClause, Miberia.AnsiSql.AST.SqlKeyword statistics) {
      return new Db2CollectStatistics(collect, detailedClause, statistics);
    }
    
    /// <summary>
    /// COPY followed by a yes/no keyword that the caller builds, which is passed through as given.
    /// DeferYesNo, Define and EraseYesNo have the same shape but take their leading keyword from
    /// the DB2 keyword set instead of the ANSI one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2CopyYesNo CopyYesNo(Db2YesNoKeyword keyword, Comments comments = null) {
      return this.CreateCopyYesNo(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Copy_, comments), keyword);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2CopyYesNo CreateCopyYesNo(Miberia.AnsiSql.AST.SqlKeyword copy_, Db2YesNoKeyword keyword) {
      return new Db2CopyYesNo(copy_, keyword);
    }
    
    /// <summary>
    /// DEFER is created by Db2Emit.Instance, the shared instance, not by this. The keyword token
    /// therefore comes from that instance even when this method runs on a different Db2Emit, while
    /// the node itself is still made through this.CreateDeferYesNo.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2DeferYesNo DeferYesNo(Db2YesNoKeyword keyword, Comments comments = null) {
      return this.CreateDeferYesNo(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DEFER, comments), keyword);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2DeferYesNo CreateDeferYesNo(Db2Keyword dEFER, Db2YesNoKeyword keyword) {
      return new Db2DeferYesNo(dEFER, keyword);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Define Define(Db2YesNoKeyword keyword, Comments comments = null) {
      return this.CreateDefine(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DEFINE, comments), keyword);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Define CreateDefine(Db2Keyword dEFINE, Db2YesNoKeyword keyword) {
      return new Db2Define(dEFINE, keyword);
    }
    
    /// <summary>
    /// DETAILED with an optional sampled/unsampled keyword. The option is passed to the constructor
    /// ahead of the DETAILED token, and, as in CollectStatistics, a null argument goes to
    /// Option.New unchecked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Detailed Detailed(Db2SampledUnsampledKeyword sampledUnsampled = null, Comments comments = null) {
      return this.CreateDetailed(Option.New<Db2SampledUnsampledKeyword>(sampledUnsampled), Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DETAILED, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Detailed CreateDetailed(Option<Db2SampledUnsampledKeyword> sampledUnsampled, Db2Keyword dETAILED) {
      return new Db2Detailed(sampledUnsampled, dETAILED);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2EraseYesNo EraseYesNo(Db2YesNoKeyword keyword, Comments comments = null) {
      return this.CreateEraseYesNo(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ERASE, comments), keyword);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2EraseYesNo CreateEraseYesNo(Db2Keyword eRASE, Db2YesNoKeyword keyword) {
      return new Db2EraseYesNo(eRASE, keyword);
    }
    
    /// <summary>
    /// Builds EXTEND USING, the index extension name, an optional left parenthesis, the constant
    /// expression list and an optional right parenthesis, in that constructor order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2ExtendUsing ExtendUsing(Miberia.AnsiSql.AST.SqlName indexExtensionName, bool? lpar = null, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> constantExpressionList = null, bool? rpar = null, Comments comments = null) {
      // Each parenthesis has its own flag, falling back to extendUsingLparDefaultValue or
      // extendUsingRparDefaultValue, and neither depends on the other or on the list being empty.
      // A null list becomes Sequence.Empty, so ExtendUsing(name, lpar: true, rpar: true) yields a
      // node holding both parentheses around an empty list.
      return this.CreateExtendUsing(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.EXTEND, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), indexExtensionName, ((lpar.HasValue ? lpar.Value : this.extendUsingLparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty), (constantExpressionList is null ? Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty : constantExpressionList), ((rpar.HasValue ? rpar.Value : this.extendUsingRparDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2ExtendUsing CreateExtendUsing(Db2Keyword eXTEND, Miberia.AnsiSql.AST.SqlKeyword using_, Miberia.AnsiSql.AST.SqlName indexExtensionName, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> constantExpressionList, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar) {
      return new Db2ExtendUsing(eXTEND, using_, indexExtensionName, lpar, constantExpressionList, rpar);
    }
    
    /// <summary>
    /// FREEPAGE followed by the value, which is taken as any SqlExpr and passed through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2FreePage FreePage(Miberia.AnsiSql.AST.SqlExpr integerValue, Comments comments = null) {
      return this.CreateFreePage(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.FREEPAGE, comments), integerValue);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2FreePage CreateFreePage(Db2Keyword fREEPAGE, Miberia.AnsiSql.AST.SqlExpr integerValue) {
      return new Db2FreePage(fREEPAGE, integerValue);
    }
    
    /// <summary>
    /// GBPCACHE followed by the caller's changed/all keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Gbpcache Gbpcache(Db2ChangedAllKeyword keyword, Comments comments = null) {
      return this.CreateGbpcache(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.GBPCACHE, comments), keyword);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Gbpcache CreateGbpcache(Db2Keyword gBPCACHE, Db2ChangedAllKeyword keyword) {
      return new Db2Gbpcache(gBPCACHE, keyword);
    }
    
    /// <summary>
    /// Optional LEVELTWO keyword plus the PCTFREE node; when lEVELTWO is null,
    /// indexOptionPctfreeLEVELTWODefaultValue decides.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2IndexOptionPctfree IndexOptionPctfree(Db2Pctfree pctfree, bool? lEVELTWO = null, Comments comments = null) {
      // The parameter list puts pctfree first, but the node receives the LEVELTWO option first and
      // pctfree second.
      return this.CreateIndexOptionPctfree(((lEVELTWO.HasValue ? lEVELTWO.Value : this.indexOptionPctfreeLEVELTWODefaultValue) ? Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LEVELTWO, comments) : Option<Db2Keyword>.Empty), pctfree);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2IndexOptionPctfree CreateIndexOptionPctfree(Option<Db2Keyword> lEVELTWO, Db2Pctfree pctfree) {
      return new Db2IndexOptionPctfree(lEVELTWO, pctfree);
    }
    
    /// <summary>
    /// IN followed by the tablespace name; IN is an ANSI keyword token, while the clause belongs to
    /// the DB2 node set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2InTablespace InTablespace(Miberia.AnsiSql.AST.SqlName tablespaceName, Comments comments = null) {
      return this.CreateInTablespace(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments), tablespaceName);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2InTablespace CreateInTablespace(Miberia.AnsiSql.AST.SqlKeyword in_, Miberia.AnsiSql.AST.SqlName tablespaceName) {
      return new Db2InTablespace(in_, tablespaceName);
    }
    
    /// <summary>
    /// MINPCTUSED with a signed numeric literal, a narrower type than the SqlExpr taken by
    /// FreePage, Priqty, Secqty and PiecesizeInteger.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Minpctused Minpctused(Miberia.AnsiSql.AST.SqlSignedNumericLiteral value, Comments comments = null) {
      return this.CreateMinpctused(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MINPCTUSED, comments), value);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Minpctused CreateMinpctused(Db2Keyword mINPCTUSED, Miberia.AnsiSql.AST.SqlSignedNumericLiteral value) {
      return new Db2Minpctused(mINPCTUSED, value);
    }
    
    /// <summary>
    /// A node holding only the ANSI NONE keyword, so the comments argument reaches just that one
    /// token.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2NoneIndexOption NoneIndexOption(Comments comments = null) {
      return this.CreateNoneIndexOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.None, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2NoneIndexOption CreateNoneIndexOption(Miberia.AnsiSql.AST.SqlKeyword none) {
      return new Db2NoneIndexOption(none);
    }
    
    /// <summary>
    /// The caller's include/exclude keyword comes first, then NULL and KEYS built here. Only the
    /// two new keywords get this call's comments; the include/exclude token keeps whatever it was
    /// built with.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2NullKeys NullKeys(Miberia.AnsiSql.AST.SqlIncludeExcludeKeyword includeExcludeKeyword, Comments comments = null) {
      return this.CreateNullKeys(includeExcludeKeyword, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Keys, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2NullKeys CreateNullKeys(Miberia.AnsiSql.AST.SqlIncludeExcludeKeyword includeExcludeKeyword, Miberia.AnsiSql.AST.SqlKeyword null_, Miberia.AnsiSql.AST.SqlKeyword keys) {
      return new Db2NullKeys(includeExcludeKeyword, null_, keys);
    }
    
    /// <summary>
    /// Same NOT handling as Cluster, with paddedNotDefaultValue as the fallback; NOT is the ANSI
    /// keyword and PADDED the DB2 one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Padded Padded(bool? not = null, Comments comments = null) {
      return this.CreatePadded(((not.HasValue ? not.Value : this.paddedNotDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty), Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PADDED, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Padded CreatePadded(Option<Miberia.AnsiSql.AST.SqlKeyword> not, Db2Keyword pADDED) {
      return new Db2Padded(not, pADDED);
    }
    
    /// <summary>
    /// PAGE and SPLIT are two separate DB2 keyword tokens, both given the comments, followed by the
    /// caller's symmetric/high/low keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2PageSplit PageSplit(Db2SymmetricHighLowKeyword symmetricHighLow, Comments comments = null) {
      return this.CreatePageSplit(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PAGE, comments), Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SPLIT, comments), symmetricHighLow);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2PageSplit CreatePageSplit(Db2Keyword pAGE, Db2Keyword sPLIT, Db2SymmetricHighLowKeyword symmetricHighLow) {
      return new Db2PageSplit(pAGE, sPLIT, symmetricHighLow);
    }
    
    /// <summary>
    /// PARTITION, the integer value, an optional boundary spec and the element options.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2PartitionByIndexElement PartitionByIndexElement(Miberia.AnsiSql.AST.SqlExpr integerValue, Db2BoundarySpec value = null, Sequence<IDb2PartitionByIndexElementOption> options = null, Comments comments = null) {
      // The boundary spec goes through Option.New, while a null options sequence is replaced with
      // Sequence.Empty here, so the node never holds a null options list.
      return this.CreatePartitionByIndexElement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), integerValue, Option.New<Db2BoundarySpec>(value), (options is null ? Sequence<IDb2PartitionByIndexElementOption>.Empty : options));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2PartitionByIndexElement CreatePartitionByIndexElement(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlExpr integerValue, Option<Db2BoundarySpec> value, Sequence<IDb2PartitionByIndexElementOption> options) {
      return new Db2PartitionByIndexElement(partition, integerValue, value, options);
    }
    
    /// <summary>
    /// PARTITION BY, an optional RANGE, and then a parenthesized, comma-separated element list.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2PartitionByIndexOption PartitionByIndexOption(bool? range = null, Sequence<Db2PartitionByIndexElement, Miberia.AnsiSql.AST.SqlComma> elements = null, Comments comments = null) {
      // Unlike ExtendUsing, both parentheses are always created. So PartitionByIndexOption() with
      // no arguments yields PARTITION BY around an empty element list, with RANGE added only when
      // partitionByIndexOptionRangeDefaultValue is true.
      return this.CreatePartitionByIndexOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), ((range.HasValue ? range.Value : this.partitionByIndexOptionRangeDefaultValue) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Range, comments) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (elements is null ? Sequence<Db2PartitionByIndexElement, Miberia.AnsiSql.AST.SqlComma>.Empty : elements), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2PartitionByIndexOption CreatePartitionByIndexOption(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, Option<Miberia.AnsiSql.AST.SqlKeyword> range, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Db2PartitionByIndexElement, Miberia.AnsiSql.AST.SqlComma> elements, Miberia.AnsiSql.AST.SqlPunctuator rpar) {
      return new Db2PartitionByIndexOption(partition, by, range, lpar, elements, rpar);
    }
    
    /// <summary>
    /// Unlike Cluster and Padded, the NOT here comes from the DB2 keyword set, so the option holds
    /// a Db2Keyword; partitionedNotDefaultValue applies when not is null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Partitioned Partitioned(bool? not = null, Comments comments = null) {
      return this.CreatePartitioned(((not.HasValue ? not.Value : this.partitionedNotDefaultValue) ? Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.Not, comments) : Option<Db2Keyword>.Empty), Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PARTITIONED, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Partitioned CreatePartitioned(Option<Db2Keyword> not, Db2Keyword pARTITIONED) {
      return new Db2Partitioned(not, pARTITIONED);
    }
    
    /// <summary>
    /// PIECESIZE, then the integer value expression, then the size kind keyword, passed to the node
    /// in that order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2PiecesizeInteger PiecesizeInteger(Miberia.AnsiSql.AST.SqlExpr integerValue, Db2SizeKindKeyword sizeKind, Comments comments = null) {
      return this.CreatePiecesizeInteger(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PIECESIZE, comments), integerValue, sizeKind);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2PiecesizeInteger CreatePiecesizeInteger(Db2Keyword pIECESIZE, Miberia.AnsiSql.AST.SqlExpr integerValue, Db2SizeKindKeyword sizeKind) {
      return new Db2PiecesizeInteger(pIECESIZE, integerValue, sizeKind);
    }
    
    /// <summary>
    /// PRIQTY and its value expression; Secqty is built the same way with SECQTY.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Priqty Priqty(Miberia.AnsiSql.AST.SqlExpr integerValue, Comments comments = null) {
      return this.CreatePriqty(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PRIQTY, comments), integerValue);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Priqty CreatePriqty(Db2Keyword pRIQTY, Miberia.AnsiSql.AST.SqlExpr integerValue) {
      return new Db2Priqty(pRIQTY, integerValue);
    }
    
    /// <summary>
    /// A node holding only the DB2 RANDOM keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2RandomOption RandomOption(Comments comments = null) {
      return this.CreateRandomOption(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.RANDOM, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2RandomOption CreateRandomOption(Db2Keyword rANDOM) {
      return new Db2RandomOption(rANDOM);
    }
    
    /// <summary>
    /// The caller's allow/disallow keyword leads, followed by REVERSE from the ANSI set and SCANS
    /// from the DB2 set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2ReverseScans ReverseScans(Db2AllowDisallowKeyword allowDisallow, Comments comments = null) {
      return this.CreateReverseScans(allowDisallow, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Reverse, comments), Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SCANS, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2ReverseScans CreateReverseScans(Db2AllowDisallowKeyword allowDisallow, Miberia.AnsiSql.AST.SqlKeyword reverse, Db2Keyword sCANS) {
      return new Db2ReverseScans(allowDisallow, reverse, sCANS);
    }
    
    /// <summary>
    /// SECQTY and its value expression, passed through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2Secqty Secqty(Miberia.AnsiSql.AST.SqlExpr integerValue, Comments comments = null) {
      return this.CreateSecqty(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SECQTY, comments), integerValue);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2Secqty CreateSecqty(Db2Keyword sECQTY, Miberia.AnsiSql.AST.SqlExpr integerValue) {
      return new Db2Secqty(sECQTY, integerValue);
    }
    
    /// <summary>
    /// SPECIFICATION and ONLY as two ANSI keywords; comments is the only argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2SpecificationOnly SpecificationOnly(Comments comments = null) {
      return this.CreateSpecificationOnly(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Specification, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2SpecificationOnly CreateSpecificationOnly(Miberia.AnsiSql.AST.SqlKeyword specification, Miberia.AnsiSql.AST.SqlKeyword only) {
      return new Db2SpecificationOnly(specification, only);
    }
    
    /// <summary>
    /// USING followed by a value node the caller builds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2UsingSpecification UsingSpecification(Db2UsingSpecificationValue value, Comments comments = null) {
      return this.CreateUsingSpecification(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), value);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2UsingSpecification CreateUsingSpecification(Miberia.AnsiSql.AST.SqlKeyword using_, Db2UsingSpecificationValue value) {
      return new Db2UsingSpecification(using_, value);
    }
    
    /// <summary>
    /// Only STOGROUP leads this node; no USING token is created by this method. The name and
    /// element list follow it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2UsingStogroup UsingStogroup(Miberia.AnsiSql.AST.SqlName stogroupName, Sequence<Db2UsingStogroupElement> elements = null, Comments comments = null) {
      // A null element list becomes Sequence.Empty, so the node always holds a sequence.
      return this.CreateUsingStogroup(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.STOGROUP, comments), stogroupName, (elements is null ? Sequence<Db2UsingStogroupElement>.Empty : elements));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2UsingStogroup CreateUsingStogroup(Db2Keyword sTOGROUP, Miberia.AnsiSql.AST.SqlName stogroupName, Sequence<Db2UsingStogroupElement> elements) {
      return new Db2UsingStogroup(sTOGROUP, stogroupName, elements);
    }
    
    /// <summary>
    /// VCAT followed by the catalog name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2VcatCatalogName VcatCatalogName(Miberia.AnsiSql.AST.SqlName catalogName, Comments comments = null) {
      return this.CreateVcatCatalogName(Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.VCAT, comments), catalogName);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2VcatCatalogName CreateVcatCatalogName(Db2Keyword vCAT, Miberia.AnsiSql.AST.SqlName catalogName) {
      return new Db2VcatCatalogName(vCAT, catalogName);
    }
    
    /// <summary>
    /// AS followed by a parenthesized expression. AS is the ANSI keyword whose enum member is
    /// spelled Aas.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2AsGeneratedExpressionClause AsGeneratedExpressionClause(Miberia.AnsiSql.AST.SqlParenthesizedExpr expr = null, Comments comments = null) {
      // When expr is null, a ParenthesizedExpr is built from a default sequence and default
      // comments. The caller's comments then reach only the AS keyword, never the substituted
      // parentheses.
      return this.CreateAsGeneratedExpressionClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), (expr is not null ? expr : Miberia.AnsiSql.AST.SqlEmit.Instance.ParenthesizedExpr(default(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>), default(Comments))));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2AsGeneratedExpressionClause CreateAsGeneratedExpressionClause(Miberia.AnsiSql.AST.SqlKeyword as_, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr) {
      return new Db2AsGeneratedExpressionClause(as_, expr);
    }
    
    /// <summary>
    /// Builds the fixed clause FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP, which has no
    /// variable parts.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public Db2AsRowChangeTimestampClause AsRowChangeTimestampClause(Comments comments = null) {
      // ROW is created twice as two distinct tokens, one for each position. Every token, including
      // CHANGE, the only DB2 keyword, receives the same comments argument.
      return this.CreateAsRowChangeTimestampClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Each, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CHANGE, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Timestamp, comments));
    }
    
    /// <summary>
    /// The argument order follows the keyword order; row2 is the second ROW, the one between AS and
    /// CHANGE.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal Db2AsRowChangeTimestampClause CreateAsRowChangeTimestampClause(Miberia.AnsiSql.AST.SqlKeyword for_, Miberia.AnsiSql.AST.SqlKeyword each, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword update, Miberia.AnsiSql.AST.SqlKeyword as_, Miberia.AnsiSql.AST.SqlKeyword row2, Db2Keyword cHANGE, Miberia.AnsiSql.AST.SqlKeyword timestamp) {
      return new Db2AsRowChangeTimestampClause(for_, each, row, on, update, as_, row2, cHANGE, timestamp);
    }
  }
}
