#pragma warning disable 660, 661

namespace Miberia.SnowFlake.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Text;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;


	/// <summary>
	/// Represents the SfCreateIcebergTableStart node and provides services for creating modified copies of the node.
	/// </summary>
	/// <remarks>
	/// This type is the base for all concrete <see cref="ISyntaxNode">nodes</see> that are used by the <see cref="SfLanguageServices">SnowFlake</see>.
	/// </remarks>
	public class SfCreateIcebergTableStart : SqlCreateTableStart
	{
		public const string NodeName = "CreateIcebergTableStart";

		private static readonly Nil InitToken;

		/// <summary>
		/// This is the serializer key for this node type. It must stay distinct from the keys of
		/// other serializers and unchanged, or data written earlier will no longer map back to this
		/// class.
		/// </summary>
		private const long uniqueKey = 639276724022987110L;

		/// <summary>
		/// Identifies the kind of <see cref="Compound"/> that the current <see cref="AST.Compound"/> represents.
		/// </summary>
		/// <value>
		/// <placeholder>The <see cref="AST.Compound"/> kind that the current <see cref="AST.Compound"/> represents.</placeholder>
		/// </value>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.CreateIcebergTableStart; } }

		/// <summary>
		/// Gets the <c>$iceberg</c> token.
		/// </summary>
		[After( "TableScope" )]
		public readonly SfKeyword Iceberg;

		/// <summary>
		/// Gets the number of slots that the current <see cref="AST.Compound"/> instance has.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }

		/// <summary>
		/// Gets the slot at the specified index.
		/// </summary>
		/// <param name="index">
		/// <placeholder>The zero-based index of the slot to get.</placeholder>
		/// </param>
		/// <returns>
		/// <placeholder>The requested slot.</placeholder>
		/// </returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Slot indices follow the source order of the clause. Iceberg sits at index 3, between
			// TableScope and Table, matching its After("TableScope") placement. SlotCount must
			// stay at 6 to match these cases.
			switch( index )
			{
				// Required keywords fill the slot directly. Optional members go through
				// Option.Fill, which handles the absent case.
				case 0: return slot.Fill( Create );
				case 1: return OrReplace.Fill( ref slot );
				case 2: return TableScope.Fill( ref slot );
				case 3: return slot.Fill( Iceberg );
				case 4: return slot.Fill( Table );
				case 5: return IfNotExists.Fill( ref slot );
				// Any index outside 0 to 5 throws instead of returning an empty slot.
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}

		/// <summary>
		/// Gets factory instance that allows for the creation of <see cref="SfCreateIcebergTableStart"/> nodes.
		/// </summary>
		/// <value>
		/// <placeholder>An instance of the <see cref="Factory{TNode, TBuilder}"/> class that generates concrete <see cref="ISyntaxNode"/> objects of type <see cref="SfCreateIcebergTableStart"/>.</placeholder>
		/// </value>
		[ExcludeFromCodeCoverage]
		public static Factory<SfCreateIcebergTableStart, SfCreateIcebergTableStart.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// This is created lazily without locking. Concurrent first access can build more than one
		/// NodeFactory, and the last assignment is kept.
		/// </summary>
		private static NodeFactory factory;

		static SfCreateIcebergTableStart()
		{
			// The language services token is copied once per type, here in the static constructor.
			InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfCreateIcebergTableStart, SfCreateIcebergTableStart.Builder>
		{
			/// <summary>
			/// Creates an error node using the given location information.
			/// </summary>
			/// <param name="location">
			/// <placeholder>Location.</placeholder>
			/// </param>
			/// <returns>
			/// <placeholder>An new instance of the <see cref="SfCreateIcebergTableStart"/> class.</placeholder>
			/// </returns>
			protected override SfCreateIcebergTableStart CreateErrorNode( ref LocationInfo location )
			{
				// Error nodes built from a location use the constructor that passes isError as
				// true, so the required members are left unset rather than validated.
				return new SfCreateIcebergTableStart( ref location );
			}

			/// <summary>
			/// Creates an error node that contains the given serialized text.
			/// </summary>
			/// <param name="text">
			/// <placeholder>Text.</placeholder>
			/// </param>
			/// <returns>
			/// <placeholder>An new instance of the <see cref="SfCreateIcebergTableStart"/> class.</placeholder>
			/// </returns>
			protected override SfCreateIcebergTableStart CreateErrorNode( Sequence<PlainAtom> text )
			{
				// This error node keeps the raw text instead of structured members.
				return new SfCreateIcebergTableStart( text );
			}

			/// <summary>
			/// Creates a builder, based on the given node, that can serve as an intermediate mutable object that represents <see cref="SfCreateIcebergTableStart"/>.
			/// </summary>
			/// <param name="node">
			/// <placeholder>The node that will back the given builder.</placeholder>
			/// </param>
			/// <returns>
			/// <placeholder>A <see cref="Builder"/> instance.</placeholder>
			/// </returns>
			public override SfCreateIcebergTableStart.Builder CreateBuilder( SfCreateIcebergTableStart node )
			{
				return new Builder( node );
			}
		}

		/// <summary>
		/// Represents a serializer capable of serializing/deserializing <see cref="SfCreateIcebergTableStart"/> objects.
		/// </summary>
		[Export( typeof( ISerializerDelegate ) )]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SfCreateIcebergTableStart>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren( SfCreateIcebergTableStart node, SerializerContext ctx )
			{
				ctx.Write<SqlKeyword>( node.Create );
				node.OrReplace.Serialize( ctx );
				node.TableScope.Serialize( ctx );
				ctx.Write<SfKeyword>( node.Iceberg );
				ctx.Write<SqlKeyword>( node.Table );
				node.IfNotExists.Serialize( ctx );
			}
			protected override SfCreateIcebergTableStart CreateObject( SerializerContext ctx )
			{
				// The reads must follow the same order as the slots in GetSlot: Create, OrReplace,
				// TableScope, Iceberg, Table, IfNotExists. Reordering either side would misassign
				// members in serialized data. The trailing 0 selects the protected constructor, so
				// deserialization does not run MemberValidation.
				return new SfCreateIcebergTableStart
				(
					( SqlKeyword )ctx.Read(),
					Option<SqlOrReplace>.Read( ctx ),
					Option<SqlTableScope>.Read( ctx ),
					( SfKeyword )ctx.Read(),
					( SqlKeyword )ctx.Read(),
					Option<SqlIfNotExists>.Read( ctx ),
					0 );
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfCreateIcebergTableStart( SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SfKeyword iceberg, SqlKeyword table, Option<SqlIfNotExists> ifNotExists
		) : this( MemberValidation( create, iceberg, table ) ? create : null, orReplace, tableScope, iceberg, table, ifNotExists, 0 )
		{
		}

		/// <summary>
		/// Validates the required keywords for the public-facing constructors. The protected
		/// constructors that take a trailing filler argument skip this check, and the serializer
		/// relies on that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation( SqlKeyword create, SfKeyword iceberg, SqlKeyword table )
		{
			// Arguments are checked in slot order, so when several required keywords are null the
			// exception names the first of Create, Iceberg and Table, in that order. The check
			// returns true only so it can run inside a constructor initializer, before the base
			// constructor sees the arguments.
			string argumentName = create == null ? "Create" : iceberg == null ? "Iceberg" : table == null ? "Table" :    null;
			if( argumentName != null ) throw new ArgumentNullException( argumentName, "SfCreateIcebergTableStart must not contain null members." );
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfCreateIcebergTableStart( SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SfKeyword iceberg, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, int __filler
		) : base( create, orReplace, tableScope, table, ifNotExists, 0 )
		{
			// Reading InitToken ties every constructor to this type's static constructor, so
			// SfLanguageServices.InitToken has been read before any instance exists.
			_ = InitToken;
			this.Iceberg = iceberg;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfCreateIcebergTableStart( SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SfKeyword iceberg, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo
		) : this( ref locationInfo, MemberValidation( create, iceberg, table ) ? create : null, orReplace, tableScope, iceberg, table, ifNotExists )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfCreateIcebergTableStart( ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SfKeyword iceberg, SqlKeyword table, Option<SqlIfNotExists> ifNotExists
		) : base( ref locationInfo, create, orReplace, tableScope, table, ifNotExists )
		{
			_ = InitToken;
			this.Iceberg = iceberg;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class, without reporting its missing node members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfCreateIcebergTableStart( ref LocationInfo locationInfo, bool isError
		) : base( ref locationInfo, isError )
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfCreateIcebergTableStart( Sequence<PlainAtom> text
		) : base( text )
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfCreateIcebergTableStart( ref LocationInfo locationInfo
		) : base( ref locationInfo, true )
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SfCreateIcebergTableStart"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfCreateIcebergTableStart( PlainAtom node
		) : base( node )
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override SqlCreateTableStart CopyCreateTableStart( Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// Both base-class copy hooks route to Copy, so copying through a SqlCreateTableStart
			// or SqlCreateTableStartBase reference still yields an SfCreateIcebergTableStart that
			// keeps its Iceberg keyword.
			return Copy( orReplace, tableScope, ifNotExists, trackerTokenSource );
		}
		[ExcludeFromCodeCoverage]
		protected override SqlCreateTableStartBase CopyCreateTableStartBase( Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// Same routing as the hook above, for the outer base type.
			return Copy( orReplace, tableScope, ifNotExists, trackerTokenSource );
		}
		[ExcludeFromCodeCoverage]
		public SfCreateIcebergTableStart Copy( Option<SqlOrReplace>? orReplace = default( Option<SqlOrReplace>? ), Option<SqlTableScope>? tableScope = default( Option<SqlTableScope>? ), Option<SqlIfNotExists>? ifNotExists = default( Option<SqlIfNotExists>? ), ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// A parameter without a value keeps the current member. Create, Iceberg and Table are
			// never replaced by Copy and are always carried over from this node. For example,
			// Copy() with no arguments yields a new node with identical members, still passed to
			// TrackCopy.
			SfCreateIcebergTableStart result = SfEmit.Instance.CreateCreateIcebergTableStart( Create, orReplace.HasValue ? orReplace.Value : OrReplace, tableScope.HasValue ? tableScope.Value : TableScope, Iceberg, Table, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists );
			TrackCopy( result, trackerTokenSource );
			return result;
		}

		/// <summary>
		/// Creates a modified copy of the current <see cref="AST.Compound"/> instance by
		/// replacing its members, where necessary, with specified replacement values.
		/// </summary>
		/// <param name="ctx">
		/// <placeholder>A replacer context holding details about the replacement operation.</placeholder>
		/// </param>
		/// <returns>
		/// <placeholder>A modified copy of the current <see cref="AST.Compound"/> instance.</placeholder>
		/// </returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			// Unlike Copy, Replace passes every member through the context, including the required
			// keywords, so a replacement may swap Create, Iceberg or Table as well.
			return
			(
				SfEmit.Instance.CreateCreateIcebergTableStart
				(
					ctx.Apply<SqlKeyword>( Create ),
					ctx.Apply<SqlOrReplace>( OrReplace ),
					ctx.Apply<SqlTableScope>( TableScope ),
					ctx.Apply<SfKeyword>( Iceberg ),
					ctx.Apply<SqlKeyword>( Table ),
					ctx.Apply<SqlIfNotExists>( IfNotExists )
				)
			);
		}

		/// <summary>
		/// Gets a value that determines the <see cref="AST.LanguageServices">language services</see>
		/// that govern the language that the current <see cref="AST.Compound"/> belongs to.
		/// </summary>
		/// <value>
		/// <placeholder>A <see cref="AST.LanguageServices"/> instance that is associated with the current <see cref="AST.Compound"/>.</placeholder>
		/// </value>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

		/// <summary>
		/// Represents an intermediate mutable class that eventually builds <see cref="SfCreateIcebergTableStart"/> instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCreateIcebergTableStart>
		{
			private Member<SqlOrReplace> orReplace;
			private Member<SqlTableScope> tableScope;
			private Member<SqlIfNotExists> ifNotExists;

			public Builder( SfCreateIcebergTableStart origin = null ) : base( origin )
			{
				if( origin != null )
				{
					if( origin.OrReplace.HasValue ) orReplace.Value = origin.OrReplace.Value;
					if( origin.TableScope.HasValue ) tableScope.Value = origin.TableScope.Value;
					if( origin.IfNotExists.HasValue ) ifNotExists.Value = origin.IfNotExists.Value;
				}
			}

			/// <summary>
			/// Gets a value that identifies what kind of AST node this instance represents.
			/// </summary>
			/// <value>
			/// <placeholder>The <see cref="AST.Compound"/> kind that this builder represents.</placeholder>
			/// </value>
			public override int TypeId { get { return SfConstants.CreateIcebergTableStart; } }

			/// <summary>
			/// Represents the slot corresponding to the member <c>OrReplace</c>.
			/// </summary>
			public SqlOrReplace OrReplace
			{
				get { return this.orReplace.Value; }
				// SetValue receives the builder, so the member can notify its owning builder when
				// the value changes.
				set { this.orReplace.SetValue( value, this ); }
			}

			/// <summary>
			/// Returns a <see cref="BaseBuilder"/> corresponding to the value in the <c>OrReplace</c> member.
			/// </summary>
			/// <remarks>
			/// If the current value is <c>null</c>, the given factory is called to obtain a new builder which will act against the member's value.
			/// </remarks>
			/// <param name="factory">
			/// <placeholder>The factory that can create the requested builder.</placeholder>
			/// </param>
			public TBuilder GetOrReplaceBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
				where TNode : SqlOrReplace
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlOrReplace, TNode, TBuilder>( factory, ref this.orReplace );
			}

			/// <summary>
			/// Associates a specific <see cref="BaseBuilder"/> instance to the <c>OrReplace</c> member.
			/// </summary>
			/// <param name="builder">
			/// <placeholder>The builder to associate with the member.</placeholder>
			/// </param>
			public void SetOrReplaceBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlOrReplace
			{
				// Associating a builder replaces whatever value or builder the member held before.
				// BuildImpl then uses BuilderOrValue to take the builder's result.
				this.orReplace.SetBuilder( builder, this );
			}

			public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
			{
				// The static lambda returns a reference to the builder's field, so the proxy reads
				// and writes the builder's own storage without capturing state.
				return CreateMemberProxy( this, static builder => ref builder.orReplace );
			}

			/// <summary>
			/// Represents the slot corresponding to the member <c>TableScope</c>.
			/// </summary>
			public SqlTableScope TableScope
			{
				get { return this.tableScope.Value; }
				set { this.tableScope.SetValue( value, this ); }
			}

			/// <summary>
			/// Returns a <see cref="BaseBuilder"/> corresponding to the value in the <c>TableScope</c> member.
			/// </summary>
			/// <remarks>
			/// If the current value is <c>null</c>, the given factory is called to obtain a new builder which will act against the member's value.
			/// </remarks>
			/// <param name="factory">
			/// <placeholder>The factory that can create the requested builder.</placeholder>
			/// </param>
			public TBuilder GetTableScopeBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
				where TNode : SqlTableScope
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlTableScope, TNode, TBuilder>( factory, ref this.tableScope );
			}

			/// <summary>
			/// Associates a specific <see cref="BaseBuilder"/> instance to the <c>TableScope</c> member.
			/// </summary>
			/// <param name="builder">
			/// <placeholder>The builder to associate with the member.</placeholder>
			/// </param>
			public void SetTableScopeBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlTableScope
			{
				this.tableScope.SetBuilder( builder, this );
			}

			public MemberProxy<SqlTableScope> GetTableScopeSlot()
			{
				// This is the same ref-returning accessor, for the TableScope member.
				return CreateMemberProxy( this, static builder => ref builder.tableScope );
			}

			/// <summary>
			/// Represents the slot corresponding to the member <c>IfNotExists</c>.
			/// </summary>
			public SqlIfNotExists IfNotExists
			{
				get { return this.ifNotExists.Value; }
				set { this.ifNotExists.SetValue( value, this ); }
			}

			/// <summary>
			/// Returns a <see cref="BaseBuilder"/> corresponding to the value in the <c>IfNotExists</c> member.
			/// </summary>
			/// <remarks>
			/// If the current value is <c>null</c>, the given factory is called to obtain a new builder which will act against the member's value.
			/// </remarks>
			/// <param name="factory">
			/// <placeholder>The factory that can create the requested builder.</placeholder>
			/// </param>
			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlIfNotExists, TNode, TBuilder>( factory, ref this.ifNotExists );
			}

			/// <summary>
			/// Associates a specific <see cref="BaseBuilder"/> instance to the <c>IfNotExists</c> member.
			/// </summary>
			/// <param name="builder">
			/// <placeholder>The builder to associate with the member.</placeholder>
			/// </param>
			public void SetIfNotExistsBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlIfNotExists
			{
				this.ifNotExists.SetBuilder( builder, this );
			}

			public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
			{
				// This is the same ref-returning accessor, for the IfNotExists member.
				return CreateMemberProxy( this, static builder => ref builder.ifNotExists );
			}

			/// <summary>
			/// Two paths exist here. A builder made from an existing node copies that node, keeping
			/// its Create, Iceberg and Table keywords and attaching the copy tracker token. A fresh
			/// builder has the emitter produce those keywords itself from the optional members and
			/// the comments.
			/// </summary>
			protected override SfCreateIcebergTableStart BuildImpl()
			{
				if( this.Origin != null )
				{
					// Each member is wrapped in Option.New so Copy treats it as supplied. An
					// absent member therefore clears the value on the copy instead of keeping the
					// origin's.
					return this.Origin.Copy
					(
						Option.New( this.orReplace.GetValue() ),
						Option.New( this.tableScope.GetValue() ),
						Option.New( this.ifNotExists.GetValue() ),
						CopyTrackerToken );
				}
				try
				{
					return
					(
						SfEmit.Instance.CreateIcebergTableStart
					(
						this.orReplace.GetValue(),
						this.tableScope.GetValue(),
						this.ifNotExists.GetValue(),
						Comments )

					);
				}
				catch( ArgumentNullException x )
				{
					// A null required value surfaces as the builder's missing-member exception
					// rather than a bare ArgumentNullException.
					throw GetMissingMemberException( x );
				}
			}
		}
	}
}
