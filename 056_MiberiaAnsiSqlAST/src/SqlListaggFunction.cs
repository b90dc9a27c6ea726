/*
 * Models one LISTAGG call as an immutable syntax-tree node with nine children in a fixed order:
 * keyword, opening parenthesis, optional set quantifier, required value expression, optional
 * comma, optional separator, optional overflow clause, closing parenthesis and optional WITHIN
 * GROUP part. Internal constructors check the four required children, then pass everything to
 * protected constructors that only store it. GetSlot, Replace, the nested Serializer and Copy all
 * walk the children in that same order, so adding or moving a child means changing each of them
 * and SlotCount together. The nested Builder holds the five editable children and produces a node
 * by copying an origin node or through SqlEmit.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents the SQL LISTAGG function node in the Abstract Syntax Tree (AST).
    /// </summary>
	public class SqlListaggFunction : SqlExpr
	{
		/// <summary>
		/// Required keyword token in slot 0. The internal constructors reject null here. Copy and
		/// the origin path of the Builder never take a new value for it; they always reuse the
		/// existing token.
		/// </summary>
		public readonly SqlKeyword Listagg ;
		/// <summary>
		/// Required opening parenthesis in slot 1. Like Listagg, it is checked for null on internal
		/// construction and passed through unchanged by Copy.
		/// </summary>
		public readonly SqlPunctuator Lpar ;
		/// <summary>
		/// Optional set quantifier in slot 2. An empty Option means the node has no quantifier
		/// child; GetSlot, Serialize and Replace go through the Option rather than touching a raw
		/// value.
		/// </summary>
		public readonly Option<SqlSetQuantifier> AllOrDistinct ;
		/// <summary>
		/// Required value being aggregated, in slot 3. Apart from the three tokens, it is the only
		/// child MemberValidation checks, and the Builder setter for it refuses null as well.
		/// </summary>
		public readonly SqlExpr CharacterValueExpression ;
		/// <summary>
		/// Optional comma token in slot 4. Copy and the Builder expose it only as a nullable bool
		/// rather than a token, and nothing in this class checks it against ListaggSeparator.
		/// </summary>
		public readonly Option<SqlComma> Comma ;
		/// <summary>
		/// Optional separator expression in slot 5; the Builder lets it be set to null, unlike
		/// CharacterValueExpression.
		/// </summary>
		public readonly Option<SqlExpr> ListaggSeparator ;
		/// <summary>
		/// Optional overflow clause in slot 6, editable through the Builder either as a value or as
		/// a child builder.
		/// </summary>
		public readonly Option<SqlListaggOverflowClause> ListaggOverflowClause ;
		/// <summary>
		/// Required closing parenthesis in slot 7. It is checked by MemberValidation and reused
		/// unchanged by Copy.
		/// </summary>
		public readonly SqlPunctuator Rpar ;
		/// <summary>
		/// Optional WITHIN GROUP part in slot 8, the last child in every walk over the node.
		/// </summary>
		public readonly Option<SqlWithinGroup> WithinGroupSpecification ;
		public const string NodeName = "ListaggFunction" ;

		/// <summary>
		/// Fixed at Unary for every instance, whatever its children hold.
		/// </summary>
		protected internal override Precedence Precedence
		{
			get { return Precedence.Unary ; }
		}

		/// <summary>
		/// Location-free internal constructor. A constructor initializer cannot hold statements, so
		/// MemberValidation is placed inside a conditional expression. Because it either throws or
		/// returns true, listagg reaches the storing constructor unchanged. The trailing 0 selects
		/// the protected overload through its __filler parameter.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		 [ExcludeFromCodeCoverage] 		internal SqlListaggFunction(  Miberia.AnsiSql.AST.SqlKeyword listagg, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> allOrDistinct, Miberia.AnsiSql.AST.SqlExpr characterValueExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlComma> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> listaggSeparator, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlListaggOverflowClause> listaggOverflowClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithinGroup> withinGroupSpecification )
			: this( MemberValidation(  listagg , lpar , characterValueExpression , rpar )   ? listagg   : null , lpar , allOrDistinct , characterValueExpression , comma , listaggSeparator , listaggOverflowClause , rpar , withinGroupSpecification , 0 ) 
		{ }

		 /// <summary>
		 /// Checks the four required children in the order Listagg, Lpar, CharacterValueExpression,
		 /// Rpar. It throws ArgumentNullException naming only the first null one: if both Lpar and
		 /// Rpar are null, the exception names "Lpar". The optional children are not examined at
		 /// all.
		 /// </summary>
		 [ExcludeFromCodeCoverage] 		private static bool MemberValidation( Miberia.AnsiSql.AST.SqlKeyword listagg, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr characterValueExpression, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		
      {   
          // The chained conditionals leave name null only when all four required values are
          // present; otherwise name holds the first missing member's name.
          var name =   
                 (listagg == null )? "Listagg" : 
                 (lpar == null )? "Lpar" : 
                 (characterValueExpression == null )? "CharacterValueExpression" : 
                 (rpar == null )? "Rpar" : 
                  null  ;
          if (name != null)
          {
              // The exception's parameter name is the member name chosen above, not the
              // constructor parameter name, so a missing characterValueExpression is reported as
              // "CharacterValueExpression".
              throw new  ArgumentNullException(name, "SqlListaggFunction must not contain null members.");
          }
          // False is never returned; the true result exists only so the caller's conditional can
          // pass listagg through.
          return true;
      }
		

		/// <summary>
		/// Storing constructor behind the location-free internal one, and the one
		/// Serializer.CreateObject calls directly. It copies all nine values into fields without
		/// any null check. The unused int __filler makes its parameter list differ from the
		/// internal constructor's, which has the same nine parameter types; two constructors with
		/// identical parameter lists cannot coexist. The base is given the argument 0 instead of a
		/// location.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "Private fields naming convention violated.")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Private static field defined at bottom of class.")]
		 [ExcludeFromCodeCoverage] 		protected SqlListaggFunction( Miberia.AnsiSql.AST.SqlKeyword listagg, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> allOrDistinct, Miberia.AnsiSql.AST.SqlExpr characterValueExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlComma> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> listaggSeparator, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlListaggOverflowClause> listaggOverflowClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithinGroup> withinGroupSpecification, int __filler )
			: base( 0 )
		{
			// Fields are assigned in the same slot order GetSlot uses. The order has no effect
			// here, but keeping it makes the matching walks easy to compare.
			this.Listagg = listagg ;
			this.Lpar = lpar ;
			this.AllOrDistinct = allOrDistinct ;
			this.CharacterValueExpression = characterValueExpression ;
			this.Comma = comma ;
			this.ListaggSeparator = listaggSeparator ;
			this.ListaggOverflowClause = listaggOverflowClause ;
			this.Rpar = rpar ;
			this.WithinGroupSpecification = withinGroupSpecification ;
		}

		/// <summary>
		/// Same validation trick as the location-free internal constructor, with the source
		/// location taken by reference and forwarded. MemberValidation runs before the storing
		/// constructor body executes, so a node with a missing required child is never created.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		 [ExcludeFromCodeCoverage] 		internal SqlListaggFunction( 
              Miberia.AnsiSql.AST.SqlKeyword listagg, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> allOrDistinct, Miberia.AnsiSql.AST.SqlExpr characterValueExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlComma> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> listaggSeparator, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlListaggOverflowClause> listaggOverflowClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithinGroup> withinGroupSpecification
            ,  ref Zenletia.Common.AST.LocationInfo locationInfo )
			: this( ref locationInfo , MemberValidation(  listagg , lpar , characterValueExpression , rpar )   ? listagg   : null , lpar , allOrDistinct , characterValueExpression , comma , listaggSeparator , listaggOverflowClause , rpar , withinGroupSpecification ) 
		{ }

		/// <summary>
		/// Storing constructor for nodes with a location. It passes false as the base's isError
		/// flag and performs no null checks. Putting the location first keeps its signature apart
		/// from the internal overload, whose location comes last, so no filler parameter is needed.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "Private fields naming convention violated.")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Private static field defined at bottom of class.")]
		 [ExcludeFromCodeCoverage] 		protected SqlListaggFunction( 
              ref Zenletia.Common.AST.LocationInfo locationInfo
            ,  Miberia.AnsiSql.AST.SqlKeyword listagg, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> allOrDistinct, Miberia.AnsiSql.AST.SqlExpr characterValueExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlComma> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> listaggSeparator, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlListaggOverflowClause> listaggOverflowClause, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithinGroup> withinGroupSpecification )
			: base( ref locationInfo, false )
		{
			this.Listagg = listagg ;
			this.Lpar = lpar ;
			this.AllOrDistinct = allOrDistinct ;
			this.CharacterValueExpression = characterValueExpression ;
			this.Comma = comma ;
			this.ListaggSeparator = listaggSeparator ;
			this.ListaggOverflowClause = listaggOverflowClause ;
			this.Rpar = rpar ;
			this.WithinGroupSpecification = withinGroupSpecification ;
		}

		/// <summary>
		/// Lets a derived type pick the isError flag itself. No child field is assigned here.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		 [ExcludeFromCodeCoverage] 		protected SqlListaggFunction( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError )
			: base( ref locationInfo, isError )
		{ }

		/// <summary>
		/// Builds the node from raw text without assigning any child field. NodeFactory's text
		/// overload of CreateErrorNode calls this constructor.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		 [ExcludeFromCodeCoverage] 		protected internal SqlListaggFunction( Sequence<Zenletia.Common.AST.PlainAtom> text )
			: base( text )
		{ }

		/// <summary>
		/// Error node at a given location: it passes true as isError and assigns no child field.
		/// NodeFactory's location overload of CreateErrorNode calls this constructor.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		 [ExcludeFromCodeCoverage] 		protected internal SqlListaggFunction( ref Zenletia.Common.AST.LocationInfo locationInfo )
			: base( ref locationInfo, true )
		{ }

		/// <summary>
		/// Builds the base from a single PlainAtom; no child field is assigned.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		 [ExcludeFromCodeCoverage] 		protected SqlListaggFunction( Zenletia.Common.AST.PlainAtom node )
			: base( node )
		{ }

		/// <summary>
		/// Shares SqlConstants.ListaggFunction with Builder.TypeId, so a node and its builder
		/// report the same type id.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		 [ExcludeFromCodeCoverage] 		protected override int AstType
 {
 get { return SqlConstants.ListaggFunction ; }
 }

		/// <summary>
		/// Maps a child index to its slot. Required children (0, 1, 3, 7) are passed straight to
		/// slot.Fill. Optional ones (2, 4, 5, 6, 8) fill the slot through their Option. The result
		/// is whatever Fill returns. Any index outside 0 to 8, such as 9 or -1, throws
		/// ArgumentException.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312:VariableNamesMustBeginWithLowerCaseLetter", Justification = "Local variable naming convention violated.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Exception raised in invalid cases only.")]
		 [ExcludeFromCodeCoverage] 		protected override int GetSlot( int index, ref Slot slot )
		{
			switch ( index )
			{
				case 0 : return slot.Fill( this.Listagg ) ;
				case 1 : return slot.Fill( this.Lpar ) ;
				case 2 : return this.AllOrDistinct.Fill( ref slot ) ;
				case 3 : return slot.Fill( this.CharacterValueExpression ) ;
				case 4 : return this.Comma.Fill( ref slot ) ;
				case 5 : return this.ListaggSeparator.Fill( ref slot ) ;
				case 6 : return this.ListaggOverflowClause.Fill( ref slot ) ;
				case 7 : return slot.Fill( this.Rpar ) ;
				case 8 : return this.WithinGroupSpecification.Fill( ref slot ) ;
				default : throw new ArgumentException( "Index out of bounds" ) ;
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot: indexes 0 through 8 give 9. A caller looping
		/// up to SlotCount would hit the throwing default if the two ever disagreed.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1312:VariableNamesMustBeginWithLowerCaseLetter", Justification = "Local variable naming convention violated.")]
		 [ExcludeFromCodeCoverage] 		protected override int SlotCount
		{
			get { return 9 ; }
		}

		 /// <summary>
		 /// Creates one NodeFactory on the first read, stores it in factory, and returns that
		 /// stored instance on every later read.
		 /// </summary>
		 [ExcludeFromCodeCoverage] 		public static Factory<SqlListaggFunction, Builder> Factory
		{
			get { return factory ?? ( factory = new NodeFactory() ) ; }
		}
		/// <summary>
		/// Cache behind Factory; it stays null until Factory is first read.
		/// </summary>
		private static NodeFactory factory ;

		/// <summary>
		/// Returns a new node built by SqlEmit, leaving this one untouched. A null argument keeps
		/// the current child. A Nullable&lt;Option&lt;T&gt;&gt; tells "leave alone" (null) apart
		/// from an explicit Option, which may be empty to drop the child. characterValueExpression
		/// uses plain null for "keep", so the required child can be replaced but never cleared.
		/// Listagg, Lpar and Rpar are always taken from this node.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1027:UseTabsCorrectly", Justification = "Padding tokens are ignored for convenience formatting.")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1119:StatementMustNotUseUnnecessaryParenthesis", Justification = "Unnecessary parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Ignore for convinience")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Ignore for convinience")]
		 [ExcludeFromCodeCoverage] 		 public SqlListaggFunction Copy(
			 System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier>> allOrDistinct = null, 
			 Miberia.AnsiSql.AST.SqlExpr characterValueExpression = null, 
			 System.Nullable<bool> comma = null, 
			 System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>> listaggSeparator = null, 
			 System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlListaggOverflowClause>> listaggOverflowClause = null, 
			 System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWithinGroup>> withinGroupSpecification = null 
, Zenletia.Common.Tools.ICopyTrackerTokenSource    trackerTokenSource   = null )
		{
			// A true comma keeps the existing token and its comments when there is one, and
			// otherwise produces a fresh token. Null also preserves the original token.
			SqlListaggFunction result = SqlEmit.Instance.CreateListaggFunction(this.Listagg , this.Lpar , allOrDistinct.HasValue? allOrDistinct.Value : this.AllOrDistinct , characterValueExpression ?? this.CharacterValueExpression , comma.HasValue? (comma.Value? (this.Comma.HasValue? this.Comma : (Option<SqlComma>) SqlEmit.Instance.Comma(default(Zenletia.Common.AST.Comments))) : (Option<SqlComma>)Option.Empty) : this.Comma , listaggSeparator.HasValue? listaggSeparator.Value : this.ListaggSeparator , listaggOverflowClause.HasValue? listaggOverflowClause.Value : this.ListaggOverflowClause , this.Rpar , withinGroupSpecification.HasValue? withinGroupSpecification.Value : this.WithinGroupSpecification  );
			// The new node and the optional tracker source, null by default, are handed to
			// TrackCopy before the node is returned.
			TrackCopy( result, trackerTokenSource );
			return result;
			   
		}
 
		 /// <summary>
		 /// Passes all nine children, tokens included, through ctx.Apply in slot order, then builds
		 /// a fresh node from the results with CreateListaggFunction. Unlike Copy, Replace can also
		 /// swap the keyword and the parentheses.
		 /// </summary>
		 [ExcludeFromCodeCoverage] 		protected override Compound Replace( ReplacerContext ctx )
		{
			return SqlEmit.Instance.CreateListaggFunction(ctx.Apply( this.Listagg ), ctx.Apply( this.Lpar ), ctx.Apply( this.AllOrDistinct ), ctx.Apply( this.CharacterValueExpression ), ctx.Apply( this.Comma ), ctx.Apply( this.ListaggSeparator ), ctx.Apply( this.ListaggOverflowClause ), ctx.Apply( this.Rpar ), ctx.Apply( this.WithinGroupSpecification ) );  
		}

		#region SERIALIZATION

		/// <summary>
		/// The Node Factory.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Access to static Factory property.")]
		 [ExcludeFromCodeCoverage] 		private class NodeFactory : Factory<SqlListaggFunction, Builder>
		{
			/// <summary>
			/// Location-based error node; it goes through the constructor that passes true as
			/// isError.
			/// </summary>
			protected override SqlListaggFunction CreateErrorNode( ref LocationInfo location ) { return new SqlListaggFunction(ref location); }

			/// <summary>
			/// Text-based error node; it goes through the constructor that wraps a Sequence of
			/// PlainAtom.
			/// </summary>
			protected override SqlListaggFunction CreateErrorNode( Sequence<PlainAtom> text ) { return new SqlListaggFunction(text); }

			/// <summary>
			/// Gives a Builder seeded from the node, so its editable children start with the node's
			/// values.
			/// </summary>
			public override Builder CreateBuilder( SqlListaggFunction node ) { return new Builder(node); }
		}

		/// <summary>
		/// Key the nested Serializer reports for this node type; it is returned as is by
		/// Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723485993945;

		/// <summary>
		/// Node (de-)Serializer
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Reciprocity with ISerializerDelegate.")]
		[Export( typeof( ISerializerDelegate ) )]
		 [ExcludeFromCodeCoverage] 		internal class Serializer : Compound.CompoundSerializer<SqlListaggFunction>
		{
			/// <summary>
			/// Returns uniqueKey unchanged, so every Serializer instance reports the same key.
			/// </summary>
			public override long Key { get { return SqlListaggFunction.uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order. Required children use ctx.Write; optional ones
			/// write themselves through their Option. CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren( SqlListaggFunction node, SerializerContext ctx )
			{
				ctx.Write( node.Listagg ) ;
				ctx.Write( node.Lpar ) ;
				// Each Option writes its own value, so an absent quantifier is still written in
				// its position and keeps the order below aligned.
				node.AllOrDistinct.Serialize( ctx );
				ctx.Write( node.CharacterValueExpression ) ;
				node.Comma.Serialize( ctx );
				node.ListaggSeparator.Serialize( ctx );
				node.ListaggOverflowClause.Serialize( ctx );
				ctx.Write( node.Rpar ) ;
				node.WithinGroupSpecification.Serialize( ctx );
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them. The value passed as an
			/// explicit reference cast throws InvalidCastException if the stored child has another
			/// type. The trailing 0 selects the storing constructor, so MemberValidation does not
			/// run on deserialized nodes.
			/// </summary>
			protected override SqlListaggFunction CreateObject( SerializerContext ctx )
			{
				return new SqlListaggFunction
				( 
					 (SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), Option<SqlSetQuantifier>.Read( ctx ), (SqlExpr) ctx.Read(), Option<SqlComma>.Read( ctx ), Option<SqlExpr>.Read( ctx ), Option<SqlListaggOverflowClause>.Read( ctx ), (SqlPunctuator) ctx.Read(), Option<SqlWithinGroup>.Read( ctx ) , 0 
				);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node for the five editable children; the keyword and the
		/// parentheses have no setters here. Each child can hold a plain value or a child builder,
		/// and BuildImpl uses the child builder's Build result first when one is set.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1027:UseTabsCorrectly", Justification = "Padding tokens are ignored for convenience formatting.")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1119:StatementMustNotUseUnnecessaryParenthesis", Justification = "Unnecessary parenthesis are ignored for convenience formatting")]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Naming violated to be consistent with the parameter name.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated node must be coupled with builder.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Access to static Builder property.")]
		 [ExcludeFromCodeCoverage] 		public class Builder : CompoundBuilder<SqlListaggFunction>
		{
			/// <summary>
			/// These Member fields are assigned through .Value in the constructor without ever
			/// being created. That works only because Member is a value type, so the ref arguments
			/// and ref-returning lambdas below are needed to reach the builder's own field rather
			/// than a copy.
			/// </summary>
			private BaseBuilder.Member<SqlSetQuantifier> allOrDistinct;
			private BaseBuilder.Member<SqlExpr> characterValueExpression;
			/// <summary>
			/// Tri-state comma request. Null leaves the choice to Copy or the emitter, true asks
			/// for a comma, and false asks for none; it is passed on unchanged in both BuildImpl
			/// paths.
			/// </summary>
			private System.Nullable<bool> comma;
			private BaseBuilder.Member<SqlExpr> listaggSeparator;
			private BaseBuilder.Member<SqlListaggOverflowClause> listaggOverflowClause;
			private BaseBuilder.Member<SqlWithinGroup> withinGroupSpecification;
            /// <summary>
            /// Builder Constructor.
            /// </summary>
            public Builder( SqlListaggFunction origin = null ) : base( origin )
			{
				// With an origin node, each optional child is copied only when present, so absent
				// children leave their Member at its default.
				if ( object.ReferenceEquals( origin, null ) == false )
				{
					if (origin.AllOrDistinct.HasValue)
					{
						allOrDistinct.Value = origin.AllOrDistinct.Value;
					}

					// Copied without a check because a constructed origin always has this required
					// child.
					characterValueExpression.Value = origin.CharacterValueExpression;

					if (origin.Comma.HasValue)
					{
						// Inside this branch HasValue is always true, so comma becomes true. For
						// an origin without a comma, comma stays null and Copy later keeps the
						// origin's empty Option.
						comma = new System.Nullable<bool>(origin.Comma.HasValue);
					}

					if (origin.ListaggSeparator.HasValue)
					{
						listaggSeparator.Value = origin.ListaggSeparator.Value;
					}

					if (origin.ListaggOverflowClause.HasValue)
					{
						listaggOverflowClause.Value = origin.ListaggOverflowClause.Value;
					}

					if (origin.WithinGroupSpecification.HasValue)
					{
						withinGroupSpecification.Value = origin.WithinGroupSpecification.Value;
					}
				}
			}

			 /// <summary>
			 /// Matches the node's AstType, as both read SqlConstants.ListaggFunction.
			 /// </summary>
			 [ExcludeFromCodeCoverage] 			public override int TypeId
			{
				get { return SqlConstants.ListaggFunction ; }
			}

			 /// <summary>
			 /// The getter returns only the stored value; a child builder set through
			 /// SetAllOrDistinctBuilder is not consulted until BuildImpl.
			 /// </summary>
			 [ExcludeFromCodeCoverage] 			public SqlSetQuantifier AllOrDistinct
			{
				get { return this.allOrDistinct.Value; }
				set { this.allOrDistinct.SetValue(value, this); }
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1311:StaticReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Anonymous type member")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1012:AbstractTypesShouldNotHaveConstructors", Justification = "Non-abstract class.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1802:UseLiteralsWhereAppropriate", Justification = "Field in closure.")]
				 [ExcludeFromCodeCoverage] 				public TBuilder GetAllOrDistinctBuilder< TNode, TBuilder > ( IBuilderFactory < TNode, TBuilder > factory )
					where TNode : SqlSetQuantifier
					where TBuilder : BaseBuilder, IAstBuilder < TNode >
			{
				// Passes the field by reference so GetBuilder acts on the builder's own Member
				// value.
				return GetBuilder< SqlSetQuantifier, TNode, TBuilder >( factory, ref allOrDistinct ) ;
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Setting field by reference.")]
				 [ExcludeFromCodeCoverage] 				public void SetAllOrDistinctBuilder < TNode > ( IAstBuilder < TNode > builder ) where TNode : SqlSetQuantifier
			{
				// Stores a child builder in the Member; BuildImpl later calls its Build and
				// prefers that result over the stored value.
				this.allOrDistinct.SetBuilder(builder, this);
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Significant acronim")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Member accessors need to navigate internals.")]
				 [ExcludeFromCodeCoverage] 				public MemberProxy < SqlSetQuantifier > GetAllOrDistinctSlot( )
			{
				// The lambda returns a reference to the field, so the proxy reads and writes the
				// builder's Member in place.
				return BaseBuilder.CreateMemberProxy< Builder, SqlSetQuantifier >( this, ( (builder) => { return ref builder.allOrDistinct ; } ) );
			}

			 [ExcludeFromCodeCoverage] 			public SqlExpr CharacterValueExpression
			{
				get { return this.characterValueExpression.Value; }
				set
				{
					// Null is refused because the node requires this child. The throw happens
					// before SetValue, so the earlier value stays in place.
					if ( value == null )
						throw new ArgumentNullException( "value", "CharacterValueExpression value can't be null." );
					this.characterValueExpression.SetValue(value, this);
				}
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1311:StaticReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Anonymous type member")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1012:AbstractTypesShouldNotHaveConstructors", Justification = "Non-abstract class.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1802:UseLiteralsWhereAppropriate", Justification = "Field in closure.")]
				 [ExcludeFromCodeCoverage] 				public TBuilder GetCharacterValueExpressionBuilder< TNode, TBuilder > ( IBuilderFactory < TNode, TBuilder > factory )
					where TNode : SqlExpr
					where TBuilder : BaseBuilder, IAstBuilder < TNode >
			{
				// Same by-reference pattern as for the quantifier, here for the required
				// expression.
				return GetBuilder< SqlExpr, TNode, TBuilder >( factory, ref characterValueExpression ) ;
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Setting field by reference.")]
				 [ExcludeFromCodeCoverage] 				public void SetCharacterValueExpressionBuilder < TNode > ( IAstBuilder < TNode > builder ) where TNode : SqlExpr
			{
				// A child builder set here takes effect only when BuildImpl runs; it then replaces
				// the stored value.
				this.characterValueExpression.SetBuilder(builder, this);
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Significant acronim")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Member accessors need to navigate internals.")]
				 [ExcludeFromCodeCoverage] 				public MemberProxy < SqlExpr > GetCharacterValueExpressionSlot( )
			{
				// Ref-returning lambda, as for the other slots, so the proxy works on this
				// builder's field.
				return BaseBuilder.CreateMemberProxy< Builder, SqlExpr >( this, ( (builder) => { return ref builder.characterValueExpression ; } ) );
			}

			 /// <summary>
			 /// Unlike the Member-backed properties, this is a plain field, so the setter has to
			 /// call SetModified itself to record the change.
			 /// </summary>
			 [ExcludeFromCodeCoverage] 			public System.Nullable<bool> Comma
			{
				get { return this.comma; }
				set
				{
					this.comma = value;
					base.SetModified();
				}
			}

			 /// <summary>
			 /// No null check here, unlike CharacterValueExpression, because the separator is
			 /// optional.
			 /// </summary>
			 [ExcludeFromCodeCoverage] 			public SqlExpr ListaggSeparator
			{
				get { return this.listaggSeparator.Value; }
				set { this.listaggSeparator.SetValue(value, this); }
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1311:StaticReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Anonymous type member")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1012:AbstractTypesShouldNotHaveConstructors", Justification = "Non-abstract class.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1802:UseLiteralsWhereAppropriate", Justification = "Field in closure.")]
				 [ExcludeFromCodeCoverage] 				public TBuilder GetListaggSeparatorBuilder< TNode, TBuilder > ( IBuilderFactory < TNode, TBuilder > factory )
					where TNode : SqlExpr
					where TBuilder : BaseBuilder, IAstBuilder < TNode >
			{
				// By-reference call, as for the other members, so the builder's own separator
				// Member is used.
				return GetBuilder< SqlExpr, TNode, TBuilder >( factory, ref listaggSeparator ) ;
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Setting field by reference.")]
				 [ExcludeFromCodeCoverage] 				public void SetListaggSeparatorBuilder < TNode > ( IAstBuilder < TNode > builder ) where TNode : SqlExpr
			{
				// Stored child builder overrides ListaggSeparator's value in BuildImpl.
				this.listaggSeparator.SetBuilder(builder, this);
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Significant acronim")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Member accessors need to navigate internals.")]
				 [ExcludeFromCodeCoverage] 				public MemberProxy < SqlExpr > GetListaggSeparatorSlot( )
			{
				// Proxy over the separator field, reached through a ref-returning lambda.
				return BaseBuilder.CreateMemberProxy< Builder, SqlExpr >( this, ( (builder) => { return ref builder.listaggSeparator ; } ) );
			}

			 /// <summary>
			 /// Getter returns only the stored value, not the result of a pending child builder.
			 /// </summary>
			 [ExcludeFromCodeCoverage] 			public SqlListaggOverflowClause ListaggOverflowClause
			{
				get { return this.listaggOverflowClause.Value; }
				set { this.listaggOverflowClause.SetValue(value, this); }
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1311:StaticReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Anonymous type member")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1012:AbstractTypesShouldNotHaveConstructors", Justification = "Non-abstract class.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1802:UseLiteralsWhereAppropriate", Justification = "Field in closure.")]
				 [ExcludeFromCodeCoverage] 				public TBuilder GetListaggOverflowClauseBuilder< TNode, TBuilder > ( IBuilderFactory < TNode, TBuilder > factory )
					where TNode : SqlListaggOverflowClause
					where TBuilder : BaseBuilder, IAstBuilder < TNode >
			{
				// By-reference call on the overflow clause Member.
				return GetBuilder< SqlListaggOverflowClause, TNode, TBuilder >( factory, ref listaggOverflowClause ) ;
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
				 [ExcludeFromCodeCoverage] 				public SqlListaggOverflowClause.Builder GetListaggOverflowClauseBuilder()
				{
				    // Shortcut that supplies SqlListaggOverflowClause.Factory and its Builder type
				    // to the generic overload.
				    return GetListaggOverflowClauseBuilder<SqlListaggOverflowClause, SqlListaggOverflowClause.Builder>( SqlListaggOverflowClause.Factory ) ;
				}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Setting field by reference.")]
				 [ExcludeFromCodeCoverage] 				public void SetListaggOverflowClauseBuilder < TNode > ( IAstBuilder < TNode > builder ) where TNode : SqlListaggOverflowClause
			{
				// Child builder stored here wins over the plain value when BuildImpl runs.
				this.listaggOverflowClause.SetBuilder(builder, this);
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Significant acronim")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Member accessors need to navigate internals.")]
				 [ExcludeFromCodeCoverage] 				public MemberProxy < SqlListaggOverflowClause > GetListaggOverflowClauseSlot( )
			{
				// Proxy over the overflow clause field, reached by reference.
				return BaseBuilder.CreateMemberProxy< Builder, SqlListaggOverflowClause >( this, ( (builder) => { return ref builder.listaggOverflowClause ; } ) );
			}

			 /// <summary>
			 /// Getter returns only the stored value.
			 /// </summary>
			 [ExcludeFromCodeCoverage] 			public SqlWithinGroup WithinGroupSpecification
			{
				get { return this.withinGroupSpecification.Value; }
				set { this.withinGroupSpecification.SetValue(value, this); }
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1311:StaticReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Anonymous type member")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1012:AbstractTypesShouldNotHaveConstructors", Justification = "Non-abstract class.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1802:UseLiteralsWhereAppropriate", Justification = "Field in closure.")]
				 [ExcludeFromCodeCoverage] 				public TBuilder GetWithinGroupSpecificationBuilder< TNode, TBuilder > ( IBuilderFactory < TNode, TBuilder > factory )
					where TNode : SqlWithinGroup
					where TBuilder : BaseBuilder, IAstBuilder < TNode >
			{
				// By-reference call on the WITHIN GROUP Member.
				return GetBuilder< SqlWithinGroup, TNode, TBuilder >( factory, ref withinGroupSpecification ) ;
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
				 [ExcludeFromCodeCoverage] 				public SqlWithinGroup.Builder GetWithinGroupSpecificationBuilder()
				{
				    // Shortcut that supplies SqlWithinGroup.Factory and its Builder type to the
				    // generic overload.
				    return GetWithinGroupSpecificationBuilder<SqlWithinGroup, SqlWithinGroup.Builder>( SqlWithinGroup.Factory ) ;
				}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Setting field by reference.")]
				 [ExcludeFromCodeCoverage] 				public void SetWithinGroupSpecificationBuilder < TNode > ( IAstBuilder < TNode > builder ) where TNode : SqlWithinGroup
			{
				// Child builder stored here replaces the plain value in BuildImpl.
				this.withinGroupSpecification.SetBuilder(builder, this);
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Significant acronim")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Member accessors need to navigate internals.")]
				 [ExcludeFromCodeCoverage] 				public MemberProxy < SqlWithinGroup > GetWithinGroupSpecificationSlot( )
			{
				// Proxy over the WITHIN GROUP field, reached by reference.
				return BaseBuilder.CreateMemberProxy< Builder, SqlWithinGroup >( this, ( (builder) => { return ref builder.withinGroupSpecification ; } ) );
			}

			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "spaces are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1008:SymbolsMustBeSpacedCorrectly", Justification = "All block parenthesis are ignored for convenience formatting")]
			[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1304:NonPrivateReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Anonymous fields can not be upper case.")]
			 [ExcludeFromCodeCoverage] 			protected override SqlListaggFunction BuildImpl()
			{
				// With an origin, the result comes from Origin.Copy, so the origin's keyword and
				// parentheses are kept.
				if (object.ReferenceEquals( this.Origin, null) == false)
				{
					// Every optional child is wrapped in a non-null Nullable, so Copy always takes
					// the builder's view of it instead of the origin's. That view is the child
					// builder's Build result when one is set, otherwise the stored value. Comma is
					// passed raw, so null keeps the origin's comma. CopyTrackerToken becomes the
					// tracker source.
					return Origin.Copy(new System.Nullable<Option<SqlSetQuantifier>>(Option.New<SqlSetQuantifier>(((IBuilder<SqlSetQuantifier>)this.allOrDistinct.Builder)?.Build() ?? allOrDistinct.Value)), this.characterValueExpression.GetValue(), this.comma, new System.Nullable<Option<SqlExpr>>(Option.New<SqlExpr>(((IBuilder<SqlExpr>)this.listaggSeparator.Builder)?.Build() ?? listaggSeparator.Value)), new System.Nullable<Option<SqlListaggOverflowClause>>(Option.New<SqlListaggOverflowClause>(((IBuilder<SqlListaggOverflowClause>)this.listaggOverflowClause.Builder)?.Build() ?? listaggOverflowClause.Value)), new System.Nullable<Option<SqlWithinGroup>>(Option.New<SqlWithinGroup>(((IBuilder<SqlWithinGroup>)this.withinGroupSpecification.Builder)?.Build() ?? withinGroupSpecification.Value)), this.CopyTrackerToken);
				}
				// Without an origin, the node is emitted fresh. Only this path catches
				// ArgumentNullException and rethrows the exception GetMissingMemberException makes
				// from it.
				try
				{
					// The emitter gets the value expression first, then each optional child (again
					// preferring a child builder's result), the comma flag and the builder's
					// Comments; no tokens are passed to it.
					return SqlEmit.Instance.ListaggFunction(this.characterValueExpression.GetValue(), ((IBuilder<SqlSetQuantifier>)this.allOrDistinct.Builder)?.Build() ?? allOrDistinct.Value, this.comma, ((IBuilder<SqlExpr>)this.listaggSeparator.Builder)?.Build() ?? listaggSeparator.Value, ((IBuilder<SqlListaggOverflowClause>)this.listaggOverflowClause.Builder)?.Build() ?? listaggOverflowClause.Value, ((IBuilder<SqlWithinGroup>)this.withinGroupSpecification.Builder)?.Build() ?? withinGroupSpecification.Value, base.Comments);
				}
				catch ( ArgumentNullException err )
				{ throw GetMissingMemberException( err ); }
				  
			}
		}
		#endregion
	}
}
