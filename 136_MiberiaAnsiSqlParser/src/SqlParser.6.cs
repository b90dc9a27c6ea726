#pragma warning disable 219, 162

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using Artinsoft.Matchine.Runtime;
using Artinsoft.Parsers.Coco; 

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;


namespace Miberia.AnsiSql.Parser {
	using AST;


	public partial class SqlParser : BaseParser< AST.SqlSource>, ISqlParser {
/// <summary>
/// Builds the CREATE VIEW node. The column specifications and options are copied into sequences,
/// and the AS token becomes a keyword atom.
/// </summary>
protected virtual SqlCreateView CreateCreateView(AST.SqlViewStart vs, AST.SqlName name, IList<AST.ISqlViewSpecification> vspec, Artinsoft.Parsers.Coco.Token AS, AST.SqlViewQuery sl, IList<AST.ISqlViewOption> options ) { 
       return new SqlCreateView(vs, name, vspec.ToSeq(), ToAtom( AS, Keyword.AS ), sl, options.ToSeq()  ) ;
   }

protected virtual SqlViewQuery CreateViewQuery(ISqlQuery qe) {
       return new SqlViewQueryExpression(qe);
   }

/// <summary>
/// The start options, such as OR REPLACE, RECURSIVE or TEMPORARY, sit between CREATE and VIEW and
/// keep their source order.
/// </summary>
protected virtual SqlCreateViewStart CreateCreateViewStart(Artinsoft.Parsers.Coco.Token tkc, IList<SqlStartOption> startItem, Artinsoft.Parsers.Coco.Token tkv, AST.SqlIfNotExists ifNotExists ) {
    return new SqlCreateViewStart(ToAtom(tkc, Keyword.CREATE), startItem.ToSeq(), ToAtom(tkv, Keyword.VIEW), ifNotExists) ;
}

protected virtual SqlOrReplace CreateOrReplace(Artinsoft.Parsers.Coco.Token or , Artinsoft.Parsers.Coco.Token replace ) {
	return new SqlOrReplace(ToAtom( or  , Keyword.OR), ToAtom( replace , Keyword.REPLACE)) ;
}

protected virtual SqlRecursive CreateRecursive( Artinsoft.Parsers.Coco.Token rc ) {
    return new SqlRecursive(ToAtom(rc, Keyword.RECURSIVE)) ;
}


protected virtual SqlTemporaryStartOption CreateTemporaryStartOption( Artinsoft.Parsers.Coco.Token temp)  {
    return new SqlTemporaryStartOption(CreateTempOrTemporaryKeyword(temp) );
}

protected virtual SqlViewWith CreateViewWith( Artinsoft.Parsers.Coco.Token with  , Artinsoft.Parsers.Coco.Token level , Artinsoft.Parsers.Coco.Token check , Artinsoft.Parsers.Coco.Token option) {
    return new SqlViewWith(ToAtom(with, Keyword.WITH), CreateViewWithLevel( level) , ToAtom(check, Keyword.CHECK), ToAtom(option, Keyword.OPTION) ) ;
}

protected virtual SqlViewWithLevel CreateViewWithLevel( Artinsoft.Parsers.Coco.Token tk) {
  
    // A null token means the view's WITH clause had no level, so the level part of the node is
    // null.
    if(tk == null) 
        return null;
    
    // Kind 297 maps to LOCAL and kind 67 maps to CASCADED. Any other token kind throws, so a new
    // level keyword in the grammar needs a branch here too.
    WithLevelClause wl = (tk.kind == 297)? WithLevelClause.LOCAL : 
        ((tk.kind == 67)? WithLevelClause.CASCADED : throw new InvalidOperationException("Invalid Token " + tk.val) ) ;
    
    return wl;
}


protected virtual SqlLiteralPrecision CreateLiteralPrecisionArgument(SqlLiteral precision) {
	return new AST.SqlLiteralPrecision(precision) ;
} 

protected virtual SqlMaxArgument CreateMaxPrecisionArgument(Artinsoft.Parsers.Coco.Token max) {
	return new AST.SqlMaxArgument(ToAtom( max   , Keyword.MAX)) ;
}

/// <summary>
/// Precision and scale are size arguments. Each can be a literal or MAX, built by the two factories
/// above.
/// </summary>
protected virtual SqlDataTypeSize CreateDataTypeSize( Artinsoft.Parsers.Coco.Token lpar , SqlDataTypeSizeArgument precision , Artinsoft.Parsers.Coco.Token comma, SqlDataTypeSizeArgument scale, SqlLengthUnitBase lengthUnit, Artinsoft.Parsers.Coco.Token rpar ) {
	return new SqlDataTypeSize(ToAtom( lpar , Punctuator.LPAR), precision, ToAtom( comma , Punctuator.COMMA), scale, lengthUnit , ToAtom( rpar  , Punctuator.RPAR)) ;
}

protected virtual SqlParenthesizedExpr CreateParenthesizedExpr( Artinsoft.Parsers.Coco.Token lpar , IList< SqlExpr> expr , IList< Artinsoft.Parsers.Coco.Token> c , Artinsoft.Parsers.Coco.Token rpar ) {
	// ToCommaSeq joins the expressions with the comma tokens that separated them, so the commas
	// stay in the tree.
	return new SqlParenthesizedExpr(ToAtom( lpar , Punctuator.LPAR) , ToCommaSeq( expr , c ) , ToAtom( rpar , Punctuator.RPAR)); 
}

/// <summary>
/// A parenthesized query can carry its own ORDER BY, OFFSET and FETCH FIRST inside the parentheses,
/// apart from those of any enclosing set operation.
/// </summary>
protected virtual SqlSetQuery CreateNestedQuery( Artinsoft.Parsers.Coco.Token lpar , ISqlQuery select , SqlOrderBy or , SqlResultOffsetClause ro , SqlFetchFirstClause fft , Artinsoft.Parsers.Coco.Token rpar ) {
 	return new SqlNestedQuery(ToAtom( lpar , Punctuator.LPAR)
                , select
                , or
                , ro
                , fft
                , ToAtom( rpar , Punctuator.RPAR)); 
}

protected virtual SqlSetOperation CreateSetOperatorQuery( ISqlSetQuery left , IList< SqlSetOperator> op , SqlOrderBy obc , SqlResultOffsetClause rs, SqlFetchFirstClause ft , IList< ISqlSetQuery> right ) {
 	var rightElement =new SequenceBuilder< ISqlQuery > () ; 
	// Pairs each operator with the operand that follows it, so right must hold at least op.Count
	// entries, and extra right entries are ignored. For example, A UNION B EXCEPT C arrives as
	// left A, op [UNION, EXCEPT] and right [B, C], which builds two parts. An empty op list gives
	// an empty sequence.
	for (int i = 0, c = op.Count; i < c; i++) {
		rightElement.Add(new SqlSetOperationPart(op[i], right[i])) ;
	}
	
	// ORDER BY, OFFSET and FETCH FIRST are attached to the whole set operation, not to its last
	// operand.
	return new SqlSetOperation(left 
        , rightElement.Build()
        , obc 
        , rs
        , ft ); 
}

protected virtual SqlSetOperator CreateIntersectOperator(  Artinsoft.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlIntersect( ToAtom( tk, Keyword.INTERSECT), q ) ; 
}
protected virtual SqlSetOperator CreateUnionOperator(  Artinsoft.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlUnion( ToAtom( tk, Keyword.UNION), q ) ; 
}
protected virtual SqlSetOperator CreateExceptOperator(  Artinsoft.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlExcept( ToAtom( tk, Keyword.EXCEPT), q ) ; 
}
protected virtual SqlSetOperator CreateMinusOperator(  Artinsoft.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlMinusSet( ToAtom( tk, Keyword.MINUS), q ) ; 
}

/// <summary>
/// The USING column list keeps its parentheses and commas so the source layout can be rebuilt.
/// </summary>
protected virtual SqlUsing CreateUsing(  Artinsoft.Parsers.Coco.Token tk , Artinsoft.Parsers.Coco.Token lpar ,  IList< ISqlUsingItem> expr , IList< Artinsoft.Parsers.Coco.Token> commas , Artinsoft.Parsers.Coco.Token rpar  ) {
	return new SqlUsing(   ToAtom( tk , Keyword.USING), 
                        ToAtom(lpar, Punctuator.LPAR),
                        ToCommaSeq( expr , commas ) ,
                       ToAtom(rpar, Punctuator.RPAR) ); 
}

protected virtual SqlUsingItem CreateUsingItem( SqlExpr expr ) {
	return new SqlUsingItem(   expr ); 
}

protected virtual SqlWhereClause CreateWhereClause( Artinsoft.Parsers.Coco.Token tkwh , SqlExpr expr  ) {
	return new SqlWhereClause(ToAtom( tkwh , Keyword.WHERE), expr) ; 
}


   private SqlDescribe CreateDescribe(   Artinsoft.Parsers.Coco.Token describe  , SqlName name0, Artinsoft.Parsers.Coco.Token into, SqlName name1   ) {
       return new SqlDescribe( ToAtom( describe, Keyword.DESCRIBE), name0, ToAtom( into, Keyword.INTO), name1 ); 
   }

protected virtual SqlNullColumnConstraint CreateNullColumnConstraint( SqlConstraintNameDefinition constraintNameDefinition , Artinsoft.Parsers.Coco.Token  not , Artinsoft.Parsers.Coco.Token nullToken) {
       return new SqlNullColumnConstraint(constraintNameDefinition , CreateNotKeyword(not), ToAtom( nullToken , Keyword.NULL)) ;
   }

/// <summary>
/// The options are kept in source order as one sequence, and no check is made here for repeated or
/// conflicting options.
/// </summary>
protected virtual SqlSequenceGeneratorDefinition CreateSequenceGeneratorDefinition( Artinsoft.Parsers.Coco.Token cr , SqlStartOption startOption , Artinsoft.Parsers.Coco.Token sequ , SqlIfNotExists ifNotExists , SqlName sqn , IList<ISqlCommonSequenceGeneratorOption> csgo )
{
   return new SqlSequenceGeneratorDefinition(ToAtom( cr , Keyword.CREATE), startOption , ToAtom( sequ , Keyword.SEQUENCE), ifNotExists, sqn, csgo.ToSeq()) ;
}

protected virtual SqlGeneratedClause CreateGeneratedClause( Artinsoft.Parsers.Coco.Token tkg, SqlAlwaysOrDefault alwaysOrDefault, SqlGeneratedClauseValue value )
{
   return new SqlGeneratedClause(ToAtom(tkg, Keyword.GENERATED), alwaysOrDefault , value) ;
}

protected virtual SqlAlwaysOrDefault CreateAlwaysOrDefault( Artinsoft.Parsers.Coco.Token tkalw , SqlByDefault bd )
{
	// A present ALWAYS token wins. Otherwise the BY DEFAULT node is used as given, even when it is
	// null.
	return new SqlAlwaysOrDefault( (tkalw!=null)? (Choice<SqlKeyword, SqlByDefault>) ToAtom( tkalw , Keyword.ALWAYS):  bd)  ;
}

protected virtual SqlCommonSequenceGeneratorOptions CreateCommonSequenceGeneratorOptions( Artinsoft.Parsers.Coco.Token lpar , IList< ISqlCommonSequenceGeneratorOption> csgo , Artinsoft.Parsers.Coco.Token rpar )
{
    return new SqlCommonSequenceGeneratorOptions(ToAtom( lpar , Punctuator.LPAR),  csgo.ToSeq(), ToAtom( rpar , Punctuator.RPAR)) ;
}

protected virtual SqlSequenceGeneratorIncrementByOption CreateSequenceGeneratorIncrementByOption( Artinsoft.Parsers.Coco.Token tkinc , Artinsoft.Parsers.Coco.Token tkby , SqlSequenceGeneratorIncrement sgi)
{
     return new SqlSequenceGeneratorIncrementByOption(ToAtom(tkinc, Keyword.INCREMENT), ToAtom(tkby, Keyword.BY), sgi) ;
}

protected virtual SqlSequenceGeneratorIncrement CreateSequenceGeneratorIncrement( SqlSignedNumericLiteral intValue  )
{
     return new SqlSequenceGeneratorIncrement(intValue) ;
}

protected virtual SqlMaxValueSequence CreateMaxValueSequence( Artinsoft.Parsers.Coco.Token tkmav , SqlSequenceGeneratorMaxValue sgmv)
{
    return new SqlMaxValueSequence(ToAtom(tkmav, Keyword.MAXVALUE), sgmv) ;
} 

protected virtual SqlSequenceGeneratorMaxValue CreateSequenceGeneratorMaxValue( SqlSignedNumericLiteral intValue  )
{
     return new SqlSequenceGeneratorMaxValue(intValue) ;
}

protected virtual SqlNoMaxValue CreateNoMaxValue( Artinsoft.Parsers.Coco.Token tkno , Artinsoft.Parsers.Coco.Token tkmav)
{
    return new SqlNoMaxValue(ToAtom(tkno, Keyword.NO), ToAtom(tkmav, Keyword.MAXVALUE)) ;      
}

/// <summary>
/// The one-word spelling gets its own node type, separate from the two-word NO MAXVALUE, so the
/// tree keeps which spelling the source used.
/// </summary>
protected virtual SqlNoMaxValueNoSpaces CreateNoMaxValueNoSpaces( Artinsoft.Parsers.Coco.Token noMaxvalueToken  )
{
    return new SqlNoMaxValueNoSpaces(ToAtom(noMaxvalueToken, Keyword.NOMAXVALUE)) ;      
}


protected virtual SqlMinValueSequence CreateMinValueSequence( Artinsoft.Parsers.Coco.Token tkminv , SqlSequenceGeneratorMinValue sgmv)
{
    return new SqlMinValueSequence(ToAtom(tkminv, Keyword.MINVALUE), sgmv) ;
} 

protected virtual SqlSequenceGeneratorMinValue CreateSequenceGeneratorMinValue( SqlSignedNumericLiteral intValue  )
{
     return new SqlSequenceGeneratorMinValue(intValue) ;
}

protected virtual SqlNoMinValue CreateNoMinValue( Artinsoft.Parsers.Coco.Token tkno , Artinsoft.Parsers.Coco.Token tkmiv)
{
    return new SqlNoMinValue(ToAtom(tkno, Keyword.NO), ToAtom(tkmiv, Keyword.MINVALUE)) ;      
}

/// <summary>
/// The one-word NOMINVALUE is kept apart from NO MINVALUE for the same reason.
/// </summary>
protected virtual SqlNoMinValueNoSpaces CreateNoMinValueNoSpaces( Artinsoft.Parsers.Coco.Token noMinvalueToken  )
{
    return new SqlNoMinValueNoSpaces(ToAtom(noMinvalueToken, Keyword.NOMINVALUE)) ;      
}

/// <summary>
/// The cache size is kept as a signed numeric literal, with no range check here.
/// </summary>
protected virtual SqlCache CreateCacheClause(  Artinsoft.Parsers.Coco.Token cacheToken , SqlSignedNumericLiteral integerConstant)
{
    return new SqlCache(ToAtom(cacheToken,Keyword.CACHE), integerConstant) ;
}

protected virtual SqlNoCache CreateNoCache(  Artinsoft.Parsers.Coco.Token noToken , Artinsoft.Parsers.Coco.Token cacheToken)
{
    return new SqlNoCache( ToAtom(noToken,Keyword.NO), ToAtom(cacheToken, Keyword.CACHE) ) ;
}


/// <summary>
/// The one-word NOCACHE is kept apart from NO CACHE.
/// </summary>
protected virtual SqlNoCacheNoSpaces CreateNoCacheNoSpaces( Artinsoft.Parsers.Coco.Token noCacheToken)
{
    return new SqlNoCacheNoSpaces(
        ToAtom(noCacheToken, Keyword.NOCACHE)
    ); 
}


/// <summary>
/// Both tokens go straight to ToAtom, so NO is expected here, unlike the ORDER variant below.
/// </summary>
protected virtual SqlCycle CreateNoCycleClause(   Artinsoft.Parsers.Coco.Token tkno ,  Artinsoft.Parsers.Coco.Token tkcycle  )
{
    return new SqlCycle( ToAtom( tkno, Keyword.NO),  ToAtom(tkcycle, Keyword.CYCLE) ) ;
}

/// <summary>
/// The one-word NOCYCLE is kept apart from the NO CYCLE node.
/// </summary>
protected virtual SqlNoCycleNoSpaces CreateNoCycleNoSpaces( Artinsoft.Parsers.Coco.Token noCycleToken)
{
    return new SqlNoCycleNoSpaces(
        ToAtom(noCycleToken, Keyword.NOCYCLE)
    ); 
}

protected virtual SqlOrder CreateNoOrderClause(  Artinsoft.Parsers.Coco.Token noToken, Artinsoft.Parsers.Coco.Token orderToken   )
{
    // NO is optional here and becomes Option.Empty when absent. The same node therefore covers
    // both ORDER and NO ORDER.
    return new SqlOrder(( noToken!=null)? ToAtom( noToken , Keyword.NO): Option.Empty,  ToAtom(orderToken, Keyword.ORDER) ) ;
}

/// <summary>
/// The one-word NOORDER is kept apart from the NO ORDER node.
/// </summary>
protected virtual SqlNoOrderNoSpaces CreateNoOrderNoSpaces( Artinsoft.Parsers.Coco.Token noOrderToken)
{
    return new SqlNoOrderNoSpaces(
        ToAtom(noOrderToken, Keyword.NOORDER)
    ); 
}


protected virtual SqlSequenceGeneratorStartWithOption CreateSequenceGeneratorStartWithOption( Artinsoft.Parsers.Coco.Token tkstart , Artinsoft.Parsers.Coco.Token tkwith , SqlSequenceGeneratorStartValue sgsv)
{
    return new SqlSequenceGeneratorStartWithOption(ToAtom(tkstart, Keyword.START), ToAtom(tkwith, Keyword.WITH), sgsv) ; 
}

protected virtual SqlSequenceGeneratorStartValue CreateSequenceGeneratorStartValue( SqlSignedNumericLiteral intValue  )
{
    return new SqlSequenceGeneratorStartValue(intValue) ;
}

protected virtual SqlByDefault CreateByDefault( Artinsoft.Parsers.Coco.Token tkby , Artinsoft.Parsers.Coco.Token tkdef)
{
    return new SqlByDefault(ToAtom(tkby, Keyword.BY), ToAtom(tkdef, Keyword.DEFAULT)) ;
}

protected virtual SqlCheckColumnConstraint CreateCheckColumnConstraint( SqlConstraintNameDefinition constraintNameDefinition , Artinsoft.Parsers.Coco.Token check , SqlCheckBody checkBody )
{
    return new SqlCheckColumnConstraint(constraintNameDefinition, ToAtom(check, Keyword.CHECK), checkBody) ; 
}

protected virtual SqlCheckBody CreateCheckBody( Artinsoft.Parsers.Coco.Token lpar , SqlExpr exp , Artinsoft.Parsers.Coco.Token rpar )
{
     return new SqlCheckBody(ToAtom( lpar , Punctuator.LPAR), exp, ToAtom( rpar, Punctuator.RPAR)) ;
}


protected virtual SqlRowValuePredicandName CreateRowValuePredicandName(SqlName name)
{
     return new SqlRowValuePredicandName(name) ;
}

/// <summary>
/// The NOT token is optional and is handed to CreateNotKeyword. The right side can be a value list
/// or another expression.
/// </summary>
protected virtual SqlInPredicate CreateInPredicate( SqlExpr predicand , Artinsoft.Parsers.Coco.Token notKeyword , Artinsoft.Parsers.Coco.Token  inKeyword , SqlExpr predVal )
{
     return new SqlInPredicate(predicand , CreateNotKeyword(notKeyword),  ToAtom( inKeyword  , Keyword.IN), predVal) ;
}

/// <summary>
/// Each value is kept together with the comma that follows it, through ToCommaSeq.
/// </summary>
protected virtual SqlInValueList CreateSqlInValueList( Artinsoft.Parsers.Coco.Token lpar , IList<SqlRowValueExpression> exps , IList<Artinsoft.Parsers.Coco.Token> commas,  Artinsoft.Parsers.Coco.Token rpar )
{
     return new SqlInValueList(ToAtom(lpar , Punctuator.LPAR), ToCommaSeq(exps, commas), ToAtom(rpar , Punctuator.RPAR)) ;
}


protected virtual SqlRowValueExpressionLiteral CreateRowValueExpressionLiteral(SqlLiteralExpr literal) {
	return new SqlRowValueExpressionLiteral(literal); 
}

protected virtual SqlDefaultClause CreateDefaultClause( Artinsoft.Parsers.Coco.Token dflt, SqlDefaultOption opt)
{
     return new SqlDefaultClause(  ToAtom( dflt, Keyword.DEFAULT)  , opt) ;
}

	}
}
