/*
 * Defines the syntax-tree node for a Snowflake resultset declaration. It holds a required name and
 * `resultset` keyword, plus an optional declaration mode and an optional set query. The node can
 * serve as a declaration item, a top-level SQL statement and a top-level script element.
 * Construction goes through validating constructors, while `Copy` and `Replace` rebuild nodes via
 * `SfEmit`. The nested `Builder` collects members either as values or as child builders and
 * produces a node in `BuildImpl`. The nested `Serializer` writes the four children in slot order
 * and reads them back in that same order.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using AnsiSqlAst = Miberia.AnsiSql.AST;
using SqlScriptAst = SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast;
///<summary>
/// <para>Represents syntax defined in rule `resultsetDecaration`.</para>
/// <para>
/// <list type="bullet">
///<item> <description>Name (<see cref="AnsiSqlAst.SqlName"/>)</description></item>
///<item> <description>Resultset (<see cref="SfKeyword"/>)</description></item>
///<item> <description>Mode (optional sub-rule)</description></item>
///	<item><description><see cref="SfVariableDeclarationMode"/></description></item>
///<item> <description>As (optional <see cref="AnsiSqlAst.SqlSetQuery"/>)</description></item>
///</list>
/// </para>
///</summary>
public class SfResultsetDeclaration : AnsiSqlAst.SqlCompound, AnsiSqlAst.ISqlDeclarationItem, AnsiSqlAst.ISqlTopLevelStatement, SqlScriptAst.IScriptTopLevelElement {
	public readonly AnsiSqlAst.SqlName Name;
	public readonly SfKeyword Resultset;
	public readonly Option<SfVariableDeclarationMode> Mode;
	/// <summary>
	/// Set from the optional set query that follows the mode.
	/// </summary>
	public readonly Option<AnsiSqlAst.SqlSetQuery> Query;
	private static readonly Nil InitToken;
	static SfResultsetDeclaration() {
		InitToken = SfLanguageServices.InitToken;
	}

	#region Constants
	public const string NodeName = "ResultsetDeclaration";
	#endregion
	#region Constructors
	/// <summary>
	/// Checks the required members in order, so when both are null the exception names "Name"
	/// first; it returns true only so it can be used inside constructor-chain arguments.
	/// </summary>
	private static bool MemberValidation( AnsiSqlAst.SqlName name,
		SfKeyword resultset )
	{
		var message = name == null ? "Name"
		: resultset == null ? "Resultset"
		: null;
		if ( message != null ) {
			throw new System.ArgumentNullException( message, "SfResultsetDeclaration must not contain null members." );
		}

		return true;
	}

	/// <summary>
	/// Validates `name` and `resultset` before forwarding to the unchecked overload; `mode` and
	/// `query` are options and are not checked.
	/// </summary>
	internal SfResultsetDeclaration( AnsiSqlAst.SqlName name, SfKeyword resultset, Option<SfVariableDeclarationMode> mode, Option<AnsiSqlAst.SqlSetQuery> query )
		: this( MemberValidation( name, resultset ) ? name : null, resultset, mode, query, 0 ) {
	}

	/// <summary>
	/// `__filler` separates this unchecked overload from the validating one; the serializer calls
	/// it directly, so deserialized nodes skip null validation.
	/// </summary>
	protected SfResultsetDeclaration( AnsiSqlAst.SqlName name, SfKeyword resultset, Option<SfVariableDeclarationMode> mode, Option<AnsiSqlAst.SqlSetQuery> query, int  __filler )
		: base( 0 ) {
		_ = InitToken;
		this.Name = name;
		this.Resultset = resultset;
		this.Mode = mode;
		this.Query = query;
	}

	internal SfResultsetDeclaration( AnsiSqlAst.SqlName name, SfKeyword resultset, Option<SfVariableDeclarationMode> mode, Option<AnsiSqlAst.SqlSetQuery> query, ref LocationInfo locationInfo )
		: this( ref locationInfo, MemberValidation( name, resultset ) ? name : null, resultset, mode, query ) {
	}

	protected SfResultsetDeclaration( ref LocationInfo locationInfo, AnsiSqlAst.SqlName name, SfKeyword resultset, Option<SfVariableDeclarationMode> mode, Option<AnsiSqlAst.SqlSetQuery> query )
		: base( ref locationInfo, false ) {
		_ = InitToken;
		this.Name = name;
		this.Resultset = resultset;
		this.Mode = mode;
		this.Query = query;
	}

	/// <summary>
	/// Error-node constructors leave every member field unset, so consumers of error nodes cannot
	/// rely on `Name` or `Resultset` being non-null.
	/// </summary>
	protected SfResultsetDeclaration( ref LocationInfo locationInfo, bool isError )
		: base( ref locationInfo, isError ) {
		_ = InitToken;
	}

	protected internal SfResultsetDeclaration( Sequence<PlainAtom> text )
		: base( text ) {
		_ = InitToken;
	}

	protected internal SfResultsetDeclaration( ref LocationInfo locationInfo )
		: base( ref locationInfo, true ) {
		_ = InitToken;
	}

	protected SfResultsetDeclaration( PlainAtom node )
		: base( node ) {
		_ = InitToken;
	}
	#endregion
	#region Internals
	protected override int AstType {
		get {
			return SfConstants.ResultsetDeclaration;
		}
	}

	/// <summary>
	/// Slot order is name, keyword, mode, query. It must agree with `SlotCount` (4) and with the
	/// serializer's write order, and the two optional slots are filled through their options.
	/// </summary>
	protected override int GetSlot( int index, ref Slot slot )
	{
		switch ( index ) {
			case 0: return slot.Fill( (ICompound)this.Name );
			case 1: return slot.Fill( (Atom)this.Resultset );
			case 2: return this.Mode.Fill( ref slot );
			case 3: return this.Query.Fill( ref slot );
			default: throw new System.ArgumentException( "Index out of bounds" );
		}
	}

	protected override int SlotCount {
		get { 
			return 4;
		}
	}

	public override LanguageServices Services {
		get {
			return SfLanguageServices.Instance;
		}
	}

	private static NodeFactory factory;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<SfResultsetDeclaration, Builder> Factory {
		get { return factory ?? ( factory = new NodeFactory() ); }
	}

	private class NodeFactory : Factory<SfResultsetDeclaration, Builder> {
		protected override SfResultsetDeclaration CreateErrorNode(
			ref LocationInfo location ) {
			return new SfResultsetDeclaration( ref location );
		}

		protected override SfResultsetDeclaration CreateErrorNode( Sequence<PlainAtom> text ) {
			return new SfResultsetDeclaration( text );
		}

		public override Builder CreateBuilder( SfResultsetDeclaration node ) {
			return new Builder( node );
		}
	}

	#region Serialization

	/// <summary>
	/// Identifies this node type's serializer; it must stay the same across writes and reads for
	/// stored data to load.
	/// </summary>
	private const long uniqueKey = 639276724023066811L; 

	[Export( typeof( ISerializerDelegate ) )]
	internal class Serializer : Compound.CompoundSerializer<SfResultsetDeclaration> {
		public override long Key {
			get { return uniqueKey; }
		}

		/// <summary>
		/// Writes name, keyword, mode and query in that order; `CreateObject` reads them back in
		/// exactly this order and casts each read to the expected type.
		/// </summary>
		protected override void WriteChildren( SfResultsetDeclaration node, SerializerContext ctx )
		{
			ctx.Write( node.Name );
			ctx.Write( node.Resultset );
			node.Mode.Serialize( ctx );
			node.Query.Serialize( ctx );
		}

		protected override SfResultsetDeclaration CreateObject( SerializerContext ctx )
		{
			return new SfResultsetDeclaration(
				(AnsiSqlAst.SqlName)ctx.Read(),
				(SfKeyword)ctx.Read(),
				Option<SfVariableDeclarationMode>.Read( ctx ),
				Option<AnsiSqlAst.SqlSetQuery>.Read( ctx ),
				0 );
		}
	}

	#endregion
	#endregion
	#region Variations
	/// <summary>
	/// Each null argument keeps the current value: for example, `Copy(query: Option.New(q))` keeps
	/// `Name`, `Resultset` and `Mode` and swaps only the query. For `mode` and `query`, an empty
	/// option clears the member rather than keeping it. The `Resultset` keyword cannot be changed
	/// here, and the tracker source links the copy to this node.
	/// </summary>
	public SfResultsetDeclaration Copy(
		AnsiSqlAst.SqlName name = null,
		Option<SfVariableDeclarationMode>? mode = null,
		Option<AnsiSqlAst.SqlSetQuery>? query = null,
		ICopyTrackerTokenSource trackerTokenSource = null )
	{
		var result = SfEmit.Instance.CreateResultsetDeclaration( 
			name ?? this.Name,
			this.Resultset,
			mode.HasValue ? mode.Value : this.Mode,
			query.HasValue ? query.Value : this.Query );
		this.TrackCopy( result, trackerTokenSource );
		return result;
	}
	#endregion
	#region Replacer
	/// <summary>
	/// Applies the replacer to each of the four children, including the keyword, and rebuilds
	/// through `SfEmit` so the result is created like any new node.
	/// </summary>
	protected override Compound Replace( ReplacerContext ctx )
	{
		return SfEmit.Instance.CreateResultsetDeclaration( 
			ctx.Apply( this.Name ),
			ctx.Apply( this.Resultset ),
			ctx.Apply( this.Mode ),
			ctx.Apply( this.Query ) );
	}
	#endregion
	public class Builder : CompoundBuilder<SfResultsetDeclaration> {
		#region Constructors
		/// <summary>
		/// Copies `Name` unconditionally because it is required, but copies mode and query only
		/// when present, so absent options stay empty in the builder.
		/// </summary>
		public Builder( SfResultsetDeclaration origin = null )
			: base( origin ) {
			if ( origin != null ) {
			this.name.Value = origin.Name;
				if ( origin.Mode.HasValue ) {
					this.mode.Value = origin.Mode.Value;
				}
				if ( origin.Query.HasValue ) {
					this.query.Value = origin.Query.Value;
				}
			}
		}
		#endregion
		#region TypeId
		public override int TypeId {
			get { return SfConstants.ResultsetDeclaration; }
		}
		#endregion
		#region Members
		private Member<AnsiSqlAst.SqlName> name;
		public AnsiSqlAst.SqlName Name {
			get { return this.name.Value; }
			set {
				// Rejects null at assignment time, so the required name can't be cleared through
				// this setter.
				this.name.SetValue( value ?? throw new System.ArgumentNullException( "value", "Name value can't be null." ), this );
			}
		}
		/// <summary>
		/// Returns a child builder for the name through `GetBuilder` on the `name` member.
		/// `BuildImpl` prefers that builder's result over a stored value when one is set.
		/// </summary>
		public TBuilder GetNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
			where TNode : AnsiSqlAst.SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder( factory, ref this.name );
		}
		public void SetNameBuilder<TNode>( IAstBuilder<TNode> builder )
			where TNode : AnsiSqlAst.SqlName
		{
			this.name.SetBuilder( (IAstBuilder<AnsiSqlAst.SqlName>)builder, this );
		}
		public MemberProxy<AnsiSqlAst.SqlName> GetNameSlot() => BaseBuilder.CreateMemberProxy( this, builder => ref builder.name );
		/// <summary>
		/// Optional member, so its setter accepts null, unlike `Name`.
		/// </summary>
		private Member<SfVariableDeclarationMode> mode;
		public SfVariableDeclarationMode Mode {
			get { return this.mode.Value; }
			set {
				this.mode.SetValue( value, this );
			}
		}
		public TBuilder GetModeBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
			where TNode : SfVariableDeclarationMode
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder( factory, ref this.mode );
		}
		public void SetModeBuilder<TNode>( IAstBuilder<TNode> builder )
			where TNode : SfVariableDeclarationMode
		{
			this.mode.SetBuilder( (IAstBuilder<SfVariableDeclarationMode>)builder, this );
		}
		public MemberProxy<SfVariableDeclarationMode> GetModeSlot() => BaseBuilder.CreateMemberProxy( this, builder => ref builder.mode );
		/// <summary>
		/// Holds the optional query; `BuildImpl` builds its child builder when one was set,
		/// otherwise falls back to this stored value.
		/// </summary>
		private Member<AnsiSqlAst.SqlSetQuery> query;
		public AnsiSqlAst.SqlSetQuery Query {
			get { return this.query.Value; }
			set {
				this.query.SetValue( value, this );
			}
		}
		public TBuilder GetQueryBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
			where TNode : AnsiSqlAst.SqlSetQuery
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder( factory, ref this.query );
		}
		public void SetQueryBuilder<TNode>( IAstBuilder<TNode> builder )
			where TNode : AnsiSqlAst.SqlSetQuery
		{
			this.query.SetBuilder( (IAstBuilder<AnsiSqlAst.SqlSetQuery>)builder, this );
		}
		public MemberProxy<AnsiSqlAst.SqlSetQuery> GetQuerySlot() => BaseBuilder.CreateMemberProxy( this, builder => ref builder.query );
		#endregion
		/// <summary>
		/// With an origin, `Copy` receives every member, so mode and query are always replaced by
		/// the builder's current state, while the keyword comes from the origin. Without an origin,
		/// `SfEmit.ResultsetDeclaration` gets name, mode, query and comments, and the keyword is
		/// not passed. Any `ArgumentNullException` from that path is turned into the builder's
		/// missing-member exception.
		/// </summary>
		protected override SfResultsetDeclaration BuildImpl()
		{
			if ( this.Origin != null ) {
				return this.Origin.Copy(
                	name: this.name.GetValue(),
                	mode: Option.New( (this.mode.Builder as IBuilder<SfVariableDeclarationMode>)?.Build() ?? this.mode.Value ),
                	query: Option.New( (this.query.Builder as IBuilder<AnsiSqlAst.SqlSetQuery>)?.Build() ?? this.query.Value ),
                	trackerTokenSource: this.CopyTrackerToken );
			} else {
				try {
					return SfEmit.Instance.ResultsetDeclaration( 
						this.name.GetValue(),
						(this.mode.Builder as IBuilder<SfVariableDeclarationMode>)?.Build() ?? this.mode.Value,
						(this.query.Builder as IBuilder<AnsiSqlAst.SqlSetQuery>)?.Build() ?? this.query.Value,
						this.Comments );
				} catch ( System.ArgumentNullException x ) {
					throw this.GetMissingMemberException( x );
				}
			}
		}
	}
}
