/*
 * Defines the syntax-tree node for a Snowflake `raise` statement, made of a required keyword and
 * an optional name. Instances are built through validating constructors, rebuilt by `Copy` and
 * `Replace` via `SfEmit`, and edited through the nested `Builder`. They are also written and read
 * back by the nested `Serializer`, which writes children in a fixed order and reads them back in
 * that same order. `GetSlot` and `SlotCount` expose the two children by position for generic
 * traversal, with the keyword at slot 0 and the name at slot 1.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using AnsiSqlAst = Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;
///<summary>
/// <para>Represents syntax defined in rule `raise`.</para>
/// <para>
/// <list type="bullet">
///<item> <description>Raise (<see cref="SfKeyword"/>)</description></item>
///<item> <description>Name (optional <see cref="AnsiSqlAst.SqlName"/>)</description></item>
///</list>
/// </para>
///</summary>
public class SfRaise : AnsiSqlAst.SqlStat, ISfAst {
	public readonly SfKeyword Raise;
	public readonly Option<AnsiSqlAst.SqlName> Name;
	private static readonly Nil InitToken;
	/// <summary>
	/// Reading `SfLanguageServices.InitToken` forces that type's static initializer to run before
	/// any `SfRaise` is created.
	/// </summary>
	static SfRaise() {
		InitToken = SfLanguageServices.InitToken;
	}

	#region Constants
	public const string NodeName = "Raise";
	#endregion
	#region Constructors
	/// <summary>
	/// Either throws or returns true, so it can sit inside a constructor-chain expression and
	/// reject a null keyword before the base constructor runs; the optional name is not checked
	/// because `Option` carries its own absence.
	/// </summary>
	private static bool MemberValidation( SfKeyword raise )
	{
		var message = raise == null ? NodeName
		: null;
		if ( message != null ) {
			throw new System.ArgumentNullException( message, "SfRaise must not contain null members." );
		}

		return true;
	}

	/// <summary>
	/// The checked entry point: validation runs in the argument list, then the call forwards to the
	/// unchecked overload.
	/// </summary>
	internal SfRaise( SfKeyword raise, Option<AnsiSqlAst.SqlName> name )
		: this( MemberValidation( raise ) ? raise : null, name, 0 ) {
	}

	/// <summary>
	/// The unused `__filler` argument only tells this unchecked overload apart from the validating
	/// one with the same member types; deserialization calls it directly.
	/// </summary>
	protected SfRaise( SfKeyword raise, Option<AnsiSqlAst.SqlName> name, int  __filler )
		: base( 0 ) {
		_ = InitToken;
		this.Raise = raise;
		this.Name = name;
	}

	internal SfRaise( SfKeyword raise, Option<AnsiSqlAst.SqlName> name, ref LocationInfo locationInfo )
		: this( ref locationInfo, MemberValidation( raise ) ? raise : null, name ) {
	}

	protected SfRaise( ref LocationInfo locationInfo, SfKeyword raise, Option<AnsiSqlAst.SqlName> name )
		: base( ref locationInfo, false ) {
		_ = InitToken;
		this.Raise = raise;
		this.Name = name;
	}

	/// <summary>
	/// Error-node constructors leave `Raise` and `Name` unset, so code reading an error node must
	/// not assume the keyword is non-null.
	/// </summary>
	protected SfRaise( ref LocationInfo locationInfo, bool isError )
		: base( ref locationInfo, isError ) {
		_ = InitToken;
	}

	protected internal SfRaise( Sequence<PlainAtom> text )
		: base( text ) {
		_ = InitToken;
	}

	protected internal SfRaise( ref LocationInfo locationInfo )
		: base( ref locationInfo, true ) {
		_ = InitToken;
	}

	protected SfRaise( PlainAtom node )
		: base( node ) {
		_ = InitToken;
	}
	#endregion
	#region Internals
	protected override int AstType {
		get {
			return SfConstants.Raise;
		}
	}

	/// <summary>
	/// Indices must agree with `SlotCount`; index 1 delegates to the option, which fills the slot
	/// only as far as the name is present.
	/// </summary>
	protected override int GetSlot( int index, ref Slot slot )
	{
		switch ( index ) {
			case 0: return slot.Fill( (Atom)this.Raise );
			case 1: return this.Name.Fill( ref slot );
			default: throw new System.ArgumentException( "Index out of bounds" );
		}
	}

	protected override int SlotCount {
		get { 
			return 2;
		}
	}

	public override LanguageServices Services {
		get {
			return SfLanguageServices.Instance;
		}
	}

	/// <summary>
	/// Created on first access to `Factory` and then reused.
	/// </summary>
	private static NodeFactory factory;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<SfRaise, Builder> Factory {
		get { return factory ?? ( factory = new NodeFactory() ); }
	}

	private class NodeFactory : Factory<SfRaise, Builder> {
		protected override SfRaise CreateErrorNode(
			ref LocationInfo location ) {
			return new SfRaise( ref location );
		}

		protected override SfRaise CreateErrorNode( Sequence<PlainAtom> text ) {
			return new SfRaise( text );
		}

		public override Builder CreateBuilder( SfRaise node ) {
			return new Builder( node );
		}
	}

	#region Serialization

	private const long uniqueKey = 639276724023065103L; 

	[Export( typeof( ISerializerDelegate ) )]
	internal class Serializer : Compound.CompoundSerializer<SfRaise> {
		public override long Key {
			get { return uniqueKey; }
		}

		/// <summary>
		/// The write order (keyword, then name) must match the read order in `CreateObject`, or
		/// deserialized members land in the wrong fields.
		/// </summary>
		protected override void WriteChildren( SfRaise node, SerializerContext ctx )
		{
			ctx.Write( node.Raise );
			node.Name.Serialize( ctx );
		}

		protected override SfRaise CreateObject( SerializerContext ctx )
		{
			return new SfRaise(
				(SfKeyword)ctx.Read(),
				Option<AnsiSqlAst.SqlName>.Read( ctx ),
				0 );
		}
	}

	#endregion
	#endregion
	#region Variations
	/// <summary>
	/// A null `name` keeps the current name, while passing an empty option clears it; the keyword
	/// is always carried over unchanged.
	/// </summary>
	public SfRaise Copy(
		Option<AnsiSqlAst.SqlName>? name = null,
		ICopyTrackerTokenSource trackerTokenSource = null )
	{
		var result = SfEmit.Instance.CreateRaise( 
			this.Raise,
			name.HasValue ? name.Value : this.Name );
		this.TrackCopy( result, trackerTokenSource );
		return result;
	}
	#endregion
	#region Replacer
	protected override Compound Replace( ReplacerContext ctx )
	{
		return SfEmit.Instance.CreateRaise( 
			ctx.Apply( this.Raise ),
			ctx.Apply( this.Name ) );
	}
	#endregion
	public class Builder : CompoundBuilder<SfRaise> {
		#region Constructors
		/// <summary>
		/// Seeds the builder's `name` member only when the origin has one, so a builder over a
		/// name-less node starts empty.
		/// </summary>
		public Builder( SfRaise origin = null )
			: base( origin ) {
			if ( origin != null ) {
				if ( origin.Name.HasValue ) {
					this.name.Value = origin.Name.Value;
				}
			}
		}
		#endregion
		#region TypeId
		public override int TypeId {
			get { return SfConstants.Raise; }
		}
		#endregion
		#region Members
		private Member<AnsiSqlAst.SqlName> name;
		public AnsiSqlAst.SqlName Name {
			get { return this.name.Value; }
			set {
				this.name.SetValue( value, this );
			}
		}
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
		#endregion
		/// <summary>
		/// With an origin, the result goes through `Copy` with a built or stored name. Without one,
		/// it goes through `SfEmit.Raise` along with the builder's comments, and the keyword is not
		/// taken from the builder. A missing-member `ArgumentNullException` is rethrown as the
		/// builder's own missing-member exception.
		/// </summary>
		protected override SfRaise BuildImpl()
		{
			if ( this.Origin != null ) {
				return this.Origin.Copy(
                	Option.New( (this.name.Builder as IBuilder<AnsiSqlAst.SqlName>)?.Build() ?? this.name.Value ),
                	this.CopyTrackerToken );
			} else {
				try {
					return SfEmit.Instance.Raise( 
						(this.name.Builder as IBuilder<AnsiSqlAst.SqlName>)?.Build() ?? this.name.Value,
						this.Comments );
				} catch ( System.ArgumentNullException x ) {
					throw this.GetMissingMemberException( x );
				}
			}
		}
	}
}
