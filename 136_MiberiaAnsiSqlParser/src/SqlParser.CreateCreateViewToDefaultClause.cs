/*
 * Factory methods that turn scanner tokens and already-built subtrees into AST nodes for CREATE
 * VIEW, data type sizes, parenthesized and nested queries, set operations, USING, WHERE, DESCRIBE,
 * column constraints, sequence generator options, IN predicates and DEFAULT clauses. Most wrap
 * each raw token with ToAtom, tagging it with the Keyword or Punctuator it stands for, and turn
 * lists into sequences through ToSeq, or through ToCommaSeq when the separating comma tokens must
 * be kept. Some delegate to sibling factories, such as CreateViewWithLevel,
 * CreateTempOrTemporaryKeyword and CreateNotKeyword. All but CreateDescribe are protected virtual,
 * so a subclass can override them to build other nodes.
 */
#pragma warning disable 219, 162

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco; 

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;


namespace Miberia.AnsiSql.Parser {
	using AST;


	public partial class SqlParser : BaseParser< AST.SqlSource>, ISqlParser {
/// <summary>
/// Assembles the whole view statement from its parts, turning the specification and option lists
/// into sequences and tagging the AS token as Keyword.Aas.
/// </summary>
protected virtual SqlCreateView CreateCreateView(AST.SqlViewStart vs, AST.SqlName name, IList<AST.ISqlViewSpecification> vspec, Zenletia.Parsers.Coco.Token AS, AST.SqlViewQuery sl, IList<AST.ISqlViewOption> options ) { 
       return new SqlCreateView(vs, name, vspec.ToSeq(), ToAtom( AS, Keyword.Aas ), sl, options.ToSeq()  ) ;
   }

/// <summary>
/// Wraps any query expression as the view's body, returning it through the base SqlViewQuery type.
/// </summary>
protected virtual SqlViewQuery CreateViewQuery(ISqlQuery qe) {
       return new SqlViewQueryExpression(qe);
   }

/// <summary>
/// The CREATE and VIEW tokens become keyword atoms; start options between them, such as OR REPLACE,
/// RECURSIVE or TEMPORARY, are kept in order as a sequence.
/// </summary>
protected virtual SqlCreateViewStart CreateCreateViewStart(Zenletia.Parsers.Coco.Token tkc, IList<SqlStartOption> startItem, Zenletia.Parsers.Coco.Token tkv, AST.SqlIfNotExists ifNotExists ) {
    return new SqlCreateViewStart(ToAtom(tkc, Keyword.Create), startItem.ToSeq(), ToAtom(tkv, Keyword.View), ifNotExists) ;
}

protected virtual SqlOrReplace CreateOrReplace(Zenletia.Parsers.Coco.Token or , Zenletia.Parsers.Coco.Token replace ) {
	return new SqlOrReplace(ToAtom( or  , Keyword.Or), ToAtom( replace , Keyword.REPLACE)) ;
}

/// <summary>
/// The RECURSIVE token is wrapped alone, so the node keeps its source position.
/// </summary>
protected virtual SqlRecursive CreateRecursive( Zenletia.Parsers.Coco.Token rc ) {
    return new SqlRecursive(ToAtom(rc, Keyword.Recursive)) ;
}


/// <summary>
/// Whether the source spelled TEMP or TEMPORARY is settled by CreateTempOrTemporaryKeyword, not
/// here.
/// </summary>
protected virtual SqlTemporaryStartOption CreateTemporaryStartOption( Zenletia.Parsers.Coco.Token temp)  {
    return new SqlTemporaryStartOption(CreateTempOrTemporaryKeyword(temp) );
}

/// <summary>
/// The level token goes through CreateViewWithLevel, which yields null when no LOCAL or CASCADED
/// was written, so the node then carries no level.
/// </summary>
protected virtual SqlViewWith CreateViewWith( Zenletia.Parsers.Coco.Token with  , Zenletia.Parsers.Coco.Token level , Zenletia.Parsers.Coco.Token check , Zenletia.Parsers.Coco.Token option) {
    return new SqlViewWith(ToAtom(with, Keyword.With), CreateViewWithLevel( level) , ToAtom(check, Keyword.Check), ToAtom(option, Keyword.Option_) ) ;
}

protected virtual SqlViewWithLevel CreateViewWithLevel( Zenletia.Parsers.Coco.Token tk) {
  
    // An absent level token is normal for a plain WITH CHECK OPTION and maps to null.
    if(tk == null) 
        return null;
    
    // Token kind 297 maps to Local and kind 67 to Cascaded; any other kind throws
    // InvalidOperationException with the token text, so only those two kinds may reach this
    // method.
    WithLevelClause wl = (tk.kind == 297)? WithLevelClause.Local : 
        ((tk.kind == 67)? WithLevelClause.Cascaded : throw new InvalidOperationException("Invalid Token " + tk.val) ) ;
    
    return wl;
}


protected virtual SqlLiteralPrecision CreateLiteralPrecisionArgument(SqlLiteral precision) {
	return new AST.SqlLiteralPrecision(precision) ;
} 

protected virtual SqlMaxArgument CreateMaxPrecisionArgument(Zenletia.Parsers.Coco.Token max) {
	return new AST.SqlMaxArgument(ToAtom( max   , Keyword.Max)) ;
}

/// <summary>
/// Precision and scale are already-built arguments, either a literal or MAX, so one node covers
/// forms like (10, 2) or (MAX) together with an optional length unit.
/// </summary>
protected virtual SqlDataTypeSize CreateDataTypeSize( Zenletia.Parsers.Coco.Token lpar , SqlDataTypeSizeArgument precision , Zenletia.Parsers.Coco.Token comma, SqlDataTypeSizeArgument scale, SqlLengthUnitBase lengthUnit, Zenletia.Parsers.Coco.Token rpar ) {
	return new SqlDataTypeSize(ToAtom( lpar , Punctuator.Lpar), precision, ToAtom( comma , Punctuator.Comma), scale, lengthUnit , ToAtom( rpar  , Punctuator.Rpar)) ;
}

/// <summary>
/// ToCommaSeq pairs each expression with its comma; for (a, b, c) it gets three expressions and two
/// comma tokens.
/// </summary>
protected virtual SqlParenthesizedExpr CreateParenthesizedExpr( Zenletia.Parsers.Coco.Token lpar , IList< SqlExpr> expr , IList< Zenletia.Parsers.Coco.Token> c , Zenletia.Parsers.Coco.Token rpar ) {
	return new SqlParenthesizedExpr(ToAtom( lpar , Punctuator.Lpar) , ToCommaSeq( expr , c ) , ToAtom( rpar , Punctuator.Rpar)); 
}

/// <summary>
/// ORDER BY, OFFSET and FETCH FIRST inside the parentheses stay attached to the inner query, not to
/// any enclosing set operation.
/// </summary>
protected virtual SqlSetQuery CreateNestedQuery( Zenletia.Parsers.Coco.Token lpar , ISqlQuery select , SqlOrderBy or , SqlResultOffsetClause ro , SqlFetchFirstClause fft , Zenletia.Parsers.Coco.Token rpar ) {
 	return new SqlNestedQuery(ToAtom( lpar , Punctuator.Lpar)
                , select
                , or
                , ro
                , fft
                , ToAtom( rpar , Punctuator.Rpar)); 
}

/// <summary>
/// Pairs each operator with the operand after it; for A UNION B EXCEPT C, left is A, op is [UNION,
/// EXCEPT] and right is [B, C], giving parts (UNION, B) and (EXCEPT, C). The loop runs op.Count
/// times, so right must hold at least that many items, and the trailing ORDER BY, offset and fetch
/// apply to the whole operation.
/// </summary>
protected virtual SqlSetOperation CreateSetOperatorQuery( ISqlSetQuery left , IList< SqlSetOperator> op , SqlOrderBy obc , SqlResultOffsetClause rs, SqlFetchFirstClause ft , IList< ISqlSetQuery> right ) {
 	var rightElement =new SequenceBuilder< ISqlQuery > () ; 
	for (int i = 0, c = op.Count; i < c; i++) {
		rightElement.Add(new SqlSetOperationPart(op[i], right[i])) ;
	}
	
	return new SqlSetOperation(left 
        , rightElement.Build()
        , obc 
        , rs
        , ft ); 
}

/// <summary>
/// The four set operator factories differ only in the keyword tag and node type; the quantifier q
/// is passed through unchanged.
/// </summary>
protected virtual SqlSetOperator CreateIntersectOperator(  Zenletia.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlIntersect( ToAtom( tk, Keyword.Intersect), q ) ; 
}
protected virtual SqlSetOperator CreateUnionOperator(  Zenletia.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlUnion( ToAtom( tk, Keyword.Union), q ) ; 
}
protected virtual SqlSetOperator CreateExceptOperator(  Zenletia.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlExcept( ToAtom( tk, Keyword.Except), q ) ; 
}
/// <summary>
/// MINUS is tagged Keyword.MinusSet and built as SqlMinusSet.
/// </summary>
protected virtual SqlSetOperator CreateMinusOperator(  Zenletia.Parsers.Coco.Token tk , SqlSetQuantifier q ) {
 	return new SqlMinusSet( ToAtom( tk, Keyword.MinusSet), q ) ; 
}

/// <summary>
/// The USING keyword and both parentheses become atoms, and the items are paired with their commas
/// as in CreateParenthesizedExpr.
/// </summary>
protected virtual SqlUsing CreateUsing(  Zenletia.Parsers.Coco.Token tk , Zenletia.Parsers.Coco.Token lpar ,  IList< ISqlUsingItem> expr , IList< Zenletia.Parsers.Coco.Token> commas , Zenletia.Parsers.Coco.Token rpar  ) {
	return new SqlUsing(   ToAtom( tk , Keyword.Using), 
                        ToAtom(lpar, Punctuator.Lpar),
                        ToCommaSeq( expr , commas ) ,
                       ToAtom(rpar, Punctuator.Rpar) ); 
}

protected virtual SqlUsingItem CreateUsingItem( SqlExpr expr ) {
	return new SqlUsingItem(   expr ); 
}

protected virtual SqlWhereClause CreateWhereClause( Zenletia.Parsers.Coco.Token tkwh , SqlExpr expr  ) {
	return new SqlWhereClause(ToAtom( tkwh , Keyword.Where), expr) ; 
}


   /// <summary>
   /// Unlike its siblings this factory is private, so a subclass cannot override it; it keeps the
   /// INTO token and the second name beside the first.
   /// </summary>
   private SqlDescribe CreateDescribe(   Zenletia.Parsers.Coco.Token describe  , SqlName name0, Zenletia.Parsers.Coco.Token into, SqlName name1   ) {
       return new SqlDescribe( ToAtom( describe, Keyword.Describe), name0, ToAtom( into, Keyword.Into), name1 ); 
   }

/// <summary>
/// The optional NOT token is handed to CreateNotKeyword, so NULL and NOT NULL share one node type.
/// </summary>
protected virtual SqlNullColumnConstraint CreateNullColumnConstraint( SqlConstraintNameDefinition constraintNameDefinition , Zenletia.Parsers.Coco.Token  not , Zenletia.Parsers.Coco.Token nullToken) {
       return new SqlNullColumnConstraint(constraintNameDefinition , CreateNotKeyword(not), ToAtom( nullToken , Keyword.Null)) ;
   }

/// <summary>
/// The CREATE and SEQUENCE tokens surround an optional start option and IF NOT EXISTS part, and the
/// generator options are kept in source order.
/// </summary>
protected virtual SqlSequenceGeneratorDefinition CreateSequenceGeneratorDefinition( Zenletia.Parsers.Coco.Token cr , SqlStartOption startOption , Zenletia.Parsers.Coco.Token sequ , SqlIfNotExists ifNotExists , SqlName sqn , IList<ISqlCommonSequenceGeneratorOption> csgo )
{
   return new SqlSequenceGeneratorDefinition(ToAtom( cr , Keyword.Create), startOption , ToAtom( sequ , Keyword.Sequence_), ifNotExists, sqn, csgo.ToSeq()) ;
}

protected virtual SqlGeneratedClause CreateGeneratedClause( Zenletia.Parsers.Coco.Token tkg, SqlAlwaysOrDefault alwaysOrDefault, SqlGeneratedClauseValue value )
{
   return new SqlGeneratedClause(ToAtom(tkg, Keyword.Generated), alwaysOrDefault , value) ;
}

protected virtual SqlAlwaysOrDefault CreateAlwaysOrDefault( Zenletia.Parsers.Coco.Token tkalw , SqlByDefault bd )
{
	// When an ALWAYS token is present it fills the keyword side of the Choice, otherwise the BY
	// DEFAULT node is used; the cast gives both branches of the conditional the same Choice type.
	return new SqlAlwaysOrDefault( (tkalw!=null)? (Choice<SqlKeyword, SqlByDefault>) ToAtom( tkalw , Keyword.Always):  bd)  ;
}

/// <summary>
/// The parenthesized option list keeps both parenthesis tokens so the node mirrors the written
/// text.
/// </summary>
protected virtual SqlCommonSequenceGeneratorOptions CreateCommonSequenceGeneratorOptions( Zenletia.Parsers.Coco.Token lpar , IList< ISqlCommonSequenceGeneratorOption> csgo , Zenletia.Parsers.Coco.Token rpar )
{
    return new SqlCommonSequenceGeneratorOptions(ToAtom( lpar , Punctuator.Lpar),  csgo.ToSeq(), ToAtom( rpar , Punctuator.Rpar)) ;
}

/// <summary>
/// INCREMENT and BY become separate atoms, while the signed amount arrives already wrapped by
/// CreateSequenceGeneratorIncrement.
/// </summary>
protected virtual SqlSequenceGeneratorIncrementByOption CreateSequenceGeneratorIncrementByOption( Zenletia.Parsers.Coco.Token tkinc , Zenletia.Parsers.Coco.Token tkby , SqlSequenceGeneratorIncrement sgi)
{
     return new SqlSequenceGeneratorIncrementByOption(ToAtom(tkinc, Keyword.Increment), ToAtom(tkby, Keyword.By), sgi) ;
}

protected virtual SqlSequenceGeneratorIncrement CreateSequenceGeneratorIncrement( SqlSignedNumericLiteral intValue  )
{
     return new SqlSequenceGeneratorIncrement(intValue) ;
}

protected virtual SqlMaxValueSequence CreateMaxValueSequence( Zenletia.Parsers.Coco.Token tkmav , SqlSequenceGeneratorMaxValue sgmv)
{
    return new SqlMaxValueSequence(ToAtom(tkmav, Keyword.Maxvalue), sgmv) ;
} 

protected virtual SqlSequenceGeneratorMaxValue CreateSequenceGeneratorMaxValue( SqlSignedNumericLiteral intValue  )
{
     return new SqlSequenceGeneratorMaxValue(intValue) ;
}

protected virtual SqlNoMaxValue CreateNoMaxValue( Zenletia.Parsers.Coco.Token tkno , Zenletia.Parsers.Coco.Token tkmav)
{
    return new SqlNoMaxValue(ToAtom(tkno, Keyword.No), ToAtom(tkmav, Keyword.Maxvalue)) ;      
}

/// <summary>
/// The one-token NOMAXVALUE spelling gets its own node type, apart from the two-token NO MAXVALUE
/// form built by CreateNoMaxValue.
/// </summary>
protected virtual SqlNoMaxValueNoSpaces CreateNoMaxValueNoSpaces( Zenletia.Parsers.Coco.Token noMaxvalueToken  )
{
    return new SqlNoMaxValueNoSpaces(ToAtom(noMaxvalueToken, Keyword.NoMaxValue)) ;      
}


protected virtual SqlMinValueSequence CreateMinValueSequence( Zenletia.Parsers.Coco.Token tkminv , SqlSequenceGeneratorMinValue sgmv)
{
    return new SqlMinValueSequence(ToAtom(tkminv, Keyword.Minvalue), sgmv) ;
} 

protected virtual SqlSequenceGeneratorMinValue CreateSequenceGeneratorMinValue( SqlSignedNumericLiteral intValue  )
{
     return new SqlSequenceGeneratorMinValue(intValue) ;
}

protected virtual SqlNoMinValue CreateNoMinValue( Zenletia.Parsers.Coco.Token tkno , Zenletia.Parsers.Coco.Token tkmiv)
{
    return new SqlNoMinValue(ToAtom(tkno, Keyword.No), ToAtom(tkmiv, Keyword.Minvalue)) ;      
}

/// <summary>
/// As with NOMAXVALUE, the one-word NOMINVALUE spelling has a node type separate from NO MINVALUE.
/// </summary>
protected virtual SqlNoMinValueNoSpaces CreateNoMinValueNoSpaces( Zenletia.Parsers.Coco.Token noMinvalueToken  )
{
    return new SqlNoMinValueNoSpaces(ToAtom(noMinvalueToken, Keyword.NoMinValue)) ;      
}

/// <summary>
/// The cache size is kept as a signed numeric literal node, not as a number.
/// </summary>
protected virtual SqlCache CreateCacheClause(  Zenletia.Parsers.Coco.Token cacheToken , SqlSignedNumericLiteral integerConstant)
{
    return new SqlCache(ToAtom(cacheToken,Keyword.Cache), integerConstant) ;
}

protected virtual SqlNoCache CreateNoCache(  Zenletia.Parsers.Coco.Token noToken , Zenletia.Parsers.Coco.Token cacheToken)
{
    return new SqlNoCache( ToAtom(noToken,Keyword.No), ToAtom(cacheToken, Keyword.Cache) ) ;
}


protected virtual SqlNoCacheNoSpaces CreateNoCacheNoSpaces( Zenletia.Parsers.Coco.Token noCacheToken)
{
    return new SqlNoCacheNoSpaces(
        ToAtom(noCacheToken, Keyword.NoCache)
    ); 
}


/// <summary>
/// Both the NO and CYCLE tokens become atoms in one SqlCycle node.
/// </summary>
protected virtual SqlCycle CreateNoCycleClause(   Zenletia.Parsers.Coco.Token tkno ,  Zenletia.Parsers.Coco.Token tkcycle  )
{
    return new SqlCycle( ToAtom( tkno, Keyword.No),  ToAtom(tkcycle, Keyword.Cycle) ) ;
}

protected virtual SqlNoCycleNoSpaces CreateNoCycleNoSpaces( Zenletia.Parsers.Coco.Token noCycleToken)
{
    return new SqlNoCycleNoSpaces(
        ToAtom(noCycleToken, Keyword.NoCycle)
    ); 
}

/// <summary>
/// A null noToken becomes Option.Empty, so plain ORDER and NO ORDER share SqlOrder; for NO ORDER
/// both atoms are filled.
/// </summary>
protected virtual SqlOrder CreateNoOrderClause(  Zenletia.Parsers.Coco.Token noToken, Zenletia.Parsers.Coco.Token orderToken   )
{
    return new SqlOrder(( noToken!=null)? ToAtom( noToken , Keyword.No): Option.Empty,  ToAtom(orderToken, Keyword.Order) ) ;
}

protected virtual SqlNoOrderNoSpaces CreateNoOrderNoSpaces( Zenletia.Parsers.Coco.Token noOrderToken)
{
    return new SqlNoOrderNoSpaces(
        ToAtom(noOrderToken, Keyword.NoOrder)
    ); 
}


/// <summary>
/// START is tagged Keyword.Startt and WITH Keyword.With, with the start value built by
/// CreateSequenceGeneratorStartValue.
/// </summary>
protected virtual SqlSequenceGeneratorStartWithOption CreateSequenceGeneratorStartWithOption( Zenletia.Parsers.Coco.Token tkstart , Zenletia.Parsers.Coco.Token tkwith , SqlSequenceGeneratorStartValue sgsv)
{
    return new SqlSequenceGeneratorStartWithOption(ToAtom(tkstart, Keyword.Startt), ToAtom(tkwith, Keyword.With), sgsv) ; 
}

protected virtual SqlSequenceGeneratorStartValue CreateSequenceGeneratorStartValue( SqlSignedNumericLiteral intValue  )
{
    return new SqlSequenceGeneratorStartValue(intValue) ;
}

/// <summary>
/// BY DEFAULT is built here so CreateAlwaysOrDefault can choose between it and an ALWAYS keyword.
/// </summary>
protected virtual SqlByDefault CreateByDefault( Zenletia.Parsers.Coco.Token tkby , Zenletia.Parsers.Coco.Token tkdef)
{
    return new SqlByDefault(ToAtom(tkby, Keyword.By), ToAtom(tkdef, Keyword.Default)) ;
}

protected virtual SqlCheckColumnConstraint CreateCheckColumnConstraint( SqlConstraintNameDefinition constraintNameDefinition , Zenletia.Parsers.Coco.Token check , SqlCheckBody checkBody )
{
    return new SqlCheckColumnConstraint(constraintNameDefinition, ToAtom(check, Keyword.Check), checkBody) ; 
}

/// <summary>
/// The check condition is kept with both parenthesis tokens around it.
/// </summary>
protected virtual SqlCheckBody CreateCheckBody( Zenletia.Parsers.Coco.Token lpar , SqlExpr exp , Zenletia.Parsers.Coco.Token rpar )
{
     return new SqlCheckBody(ToAtom( lpar , Punctuator.Lpar), exp, ToAtom( rpar, Punctuator.Rpar)) ;
}


protected virtual SqlRowValuePredicandName CreateRowValuePredicandName(SqlName name)
{
     return new SqlRowValuePredicandName(name) ;
}

/// <summary>
/// The optional NOT goes through CreateNotKeyword as in CreateNullColumnConstraint, so IN and NOT
/// IN produce the same node type.
/// </summary>
protected virtual SqlInPredicate CreateInPredicate( SqlExpr predicand , Zenletia.Parsers.Coco.Token notKeyword , Zenletia.Parsers.Coco.Token  inKeyword , SqlExpr predVal )
{
     return new SqlInPredicate(predicand , CreateNotKeyword(notKeyword),  ToAtom( inKeyword  , Keyword.In), predVal) ;
}

/// <summary>
/// For IN (1, 2) ToCommaSeq receives two row value expressions and one comma token.
/// </summary>
protected virtual SqlInValueList CreateSqlInValueList( Zenletia.Parsers.Coco.Token lpar , IList<SqlRowValueExpression> exps , IList<Zenletia.Parsers.Coco.Token> commas,  Zenletia.Parsers.Coco.Token rpar )
{
     return new SqlInValueList(ToAtom(lpar , Punctuator.Lpar), ToCommaSeq(exps, commas), ToAtom(rpar , Punctuator.Rpar)) ;
}


protected virtual SqlRowValueExpressionLiteral CreateRowValueExpressionLiteral(SqlLiteralExpr literal) {
	return new SqlRowValueExpressionLiteral(literal); 
}

/// <summary>
/// The DEFAULT token becomes a keyword atom, and the default option is passed through unchanged.
/// </summary>
protected virtual SqlDefaultClause CreateDefaultClause( Zenletia.Parsers.Coco.Token dflt, SqlDefaultOption opt)
{
     return new SqlDefaultClause(  ToAtom( dflt, Keyword.Default)  , opt) ;
}

	}
}
