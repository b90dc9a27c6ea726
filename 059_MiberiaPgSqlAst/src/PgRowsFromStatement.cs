/*
 * Models a ROWS FROM table factor, with an optional LATERAL keyword, ROWS, FROM, parentheses
 * around a table-valued function call, and the table-factor options held by the base class. The
 * internal constructors require every member except Lateral to be non-null, then chain to
 * protected constructors that store them. GetSlot exposes seven children in source order, and the
 * Serializer writes and reads the members in that same order. Copy, CopyTableFactor and Replace
 * produce new nodes through PgEmit. The Builder tracks only Lateral, the function call and the
 * options, and takes the remaining tokens from its origin or leaves them to PgEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// PG ROWS FROM table factor.
	/// </summary>
	public class PgRowsFromStatement : SqlTableFactor
	{
		/// <summary>
		/// The First and After attributes chain the members into source order, which GetSlot, the
		/// Serializer and Replace all follow.
		/// </summary>
		[Compound.First]
		public readonly Option<SqlKeyword> Lateral;
		[Compound.After("Lateral")]
		public readonly SqlKeyword Rows;
		[Compound.After("Rows")]
		public readonly SqlKeyword From;
		[Compound.After("From")]
		public readonly SqlPunctuator Lpar;
		[Compound.After("Lpar")]
		public readonly SqlTableValuedFunctionCall TableValuedFunctionCall;
		[Compound.After("TableValuedFunctionCall")]
		public readonly SqlPunctuator Rpar;
	   public const string NodeName = "RowsFromStatement";
		/// <summary>
		/// Filled by the static constructor from PgLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken;
		
		private static NodeFactory factory;

		private const long uniqueKey = 639276723732123984L;

		static PgRowsFromStatement()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		#region Constructors

		/// <summary>
		/// Lateral is not checked, because an empty Option is a valid way to say the keyword is
		/// absent. The first null in the listed order is the one named in the exception.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation( SqlKeyword rows, SqlKeyword from, SqlPunctuator lpar, SqlTableValuedFunctionCall tableValuedFunctionCall, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options )
		{
			string paramName = 
				rows == null ? "Rows" :
				from == null ? "From" :
				lpar == null ? "Lpar" :
				tableValuedFunctionCall == null ? "TableValuedFunctionCall" :
				rpar == null ? "Rpar" :
				options == null ? "Options" :
				 null;

			if ( paramName != null )
			{
				throw new ArgumentNullException( paramName, "PgRowsFromStatement must not contain null members." );
			}
			return true;
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so lateral is never swapped for default;
		/// the trailing 0 selects the storing overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgRowsFromStatement(Option<SqlKeyword> lateral, SqlKeyword rows, SqlKeyword from, SqlPunctuator lpar, SqlTableValuedFunctionCall tableValuedFunctionCall, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : this(MemberValidation(rows, from, lpar, tableValuedFunctionCall, rpar, options) ? lateral : default, rows, from, lpar, tableValuedFunctionCall, rpar, options, 0) { }

		/// <summary>
		/// Validates like the overload above, then passes the location to the base with the
		/// options.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgRowsFromStatement(Option<SqlKeyword> lateral, SqlKeyword rows, SqlKeyword from, SqlPunctuator lpar, SqlTableValuedFunctionCall tableValuedFunctionCall, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rows, from, lpar, tableValuedFunctionCall, rpar, options) ? lateral : default, rows, from, lpar, tableValuedFunctionCall, rpar, options) { }

		/// <summary>
		/// Hands the options to the base and stores the other members without checks; the
		/// Serializer relies on this overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowsFromStatement( Option<SqlKeyword> lateral, SqlKeyword rows, SqlKeyword from, SqlPunctuator lpar, SqlTableValuedFunctionCall tableValuedFunctionCall, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, int __filler )
		: base( options, 0 )
		{
			var t = InitToken;
			Lateral = lateral;
			Rows = rows;
			From = from;
			Lpar = lpar;
			TableValuedFunctionCall = tableValuedFunctionCall;
			Rpar = rpar;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowsFromStatement( ref LocationInfo locationInfo, Option<SqlKeyword> lateral, SqlKeyword rows, SqlKeyword from, SqlPunctuator lpar, SqlTableValuedFunctionCall tableValuedFunctionCall, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options )
		: base( ref locationInfo, options )
		{
			var t = InitToken;
			Lateral = lateral;
			Rows = rows;
			From = from;
			Lpar = lpar;
			TableValuedFunctionCall = tableValuedFunctionCall;
			Rpar = rpar;
		}

		/// <summary>
		/// Error-style constructors below store no members and leave them at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowsFromStatement( ref LocationInfo locationInfo, bool isError )
		: base( ref locationInfo, isError )
		{
			var t = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgRowsFromStatement( Sequence<PlainAtom> text )
		: base( text )
		{
			var t = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgRowsFromStatement( ref LocationInfo locationInfo )
		: base( ref locationInfo, true )
		{
			var t = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowsFromStatement( PlainAtom node )
		: base( node )
		{
			var t = InitToken;
		}

		#endregion Constructors

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get
			{
				return PgConstants.RowsFromStatement;
			}
		}

		#endregion Properties

		#region Methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Index 0 fills from the Option and index 6 from the options sequence, so either can
			// contribute an empty child. Indices 0 to 6 must match the SlotCount of 7.
			switch( index )
			{
				case 0:
					return Lateral.Fill( ref slot );
				case 1:
					return slot.Fill( Rows );
				case 2:
					return slot.Fill( From );
				case 3:
					return slot.Fill( Lpar );
				case 4:
					return slot.Fill( TableValuedFunctionCall );
				case 5:
					return slot.Fill( Rpar );
				case 6:
					return Options.Fill( ref slot );
				default:
					throw new ArgumentException( "Index out of bounds" );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 7;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgRowsFromStatement, PgRowsFromStatement.Builder> Factory
		{
			get
			{
				// The factory is created on first access and then reused.
				return factory ?? ( factory = new PgRowsFromStatement.NodeFactory() );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SqlTableFactor CopyTableFactor( Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource )
		{
			// Passing null for lateral and the function call keeps the current values, so only the
			// options change.
			return Copy(
				null,
				null,
				options,
				trackerTokenSource );
		}

		/// <summary>
		/// For lateral, null keeps the current keyword, true inserts Keyword.Lateral and false
		/// removes it. For example, Copy(false) on a node with LATERAL yields a node whose Lateral
		/// is Option.Empty. A null function call or null options keep the existing ones, and ROWS,
		/// FROM and the parentheses are always reused.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgRowsFromStatement Copy(
			bool? lateral = default,
			SqlTableValuedFunctionCall tableValuedFunctionCall = null,
			Sequence<ISqlTableFactorOption> options = null,
			ICopyTrackerTokenSource trackerTokenSource = null )
		{
			PgRowsFromStatement __result = PgEmit.Instance.CreateRowsFromStatement(
					lateral.HasValue ?
						lateral.Value ? ( Option<SqlKeyword> )( SqlKeyword ) AnsiSql.AST.Keyword.Lateral :
						Option.Empty :
						Lateral,
					Rows,
					From,
					Lpar,
					tableValuedFunctionCall ?? TableValuedFunctionCall,
					Rpar,
					options ?? Options );
			TrackCopy( __result, trackerTokenSource );
			return __result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			// Every member, including the optional Lateral and the options, passes through
			// ctx.Apply, so replacements reach all seven children.
			return PgEmit.Instance.CreateRowsFromStatement(
				ctx.Apply( Lateral ),
				ctx.Apply( Rows ),
				ctx.Apply( From ),
				ctx.Apply( Lpar ),
				ctx.Apply( TableValuedFunctionCall ),
				ctx.Apply( Rpar ),
				ctx.Apply( Options ) );
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				// Routes language-specific services for this node to the PG implementation.
				return PgLanguageServices.Instance;
			}
		}

		#endregion Methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgRowsFromStatement,PgRowsFromStatement.Builder>
		{
			protected override PgRowsFromStatement CreateErrorNode( ref LocationInfo location )
			{
				return new PgRowsFromStatement( ref location );
			}

			protected override PgRowsFromStatement CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new PgRowsFromStatement( text );
			}

			public override PgRowsFromStatement.Builder CreateBuilder(
				PgRowsFromStatement node )
			{
				return new PgRowsFromStatement.Builder( node );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgRowsFromStatement>
		{
			public override long Key
			{
				get
				{
					return PgRowsFromStatement.uniqueKey;
				}
			}

			protected override void WriteChildren( PgRowsFromStatement node, SerializerContext ctx )
			{
				// The Option and the options sequence serialize themselves, and CreateObject reads
				// them back with the matching Read methods at the same positions.
				node.Lateral.Serialize( ctx );
				ctx.Write( node.Rows );
				ctx.Write( node.From );
				ctx.Write( node.Lpar );
				ctx.Write( node.TableValuedFunctionCall );
				ctx.Write( node.Rpar );
				node.Options.Serialize( ctx );
			}

			protected override PgRowsFromStatement CreateObject( SerializerContext ctx )
			{
				// Uses the unchecked storing overload, so deserialized members skip the null
				// validation.
				return new PgRowsFromStatement(
					Option<SqlKeyword>.Read( ctx ),
					( SqlKeyword ) ctx.Read(),
					( SqlKeyword ) ctx.Read(),
					( SqlPunctuator ) ctx.Read(),
					( SqlTableValuedFunctionCall ) ctx.Read(),
					( SqlPunctuator ) ctx.Read(),
					Sequence<ISqlTableFactorOption>.Read( ctx ),
					0 );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgRowsFromStatement>
		{
			/// <summary>
			/// A null lateral means no choice has been made, and Copy then keeps the origin's
			/// keyword. The function call is held as a Member so it can hold either a node or a
			/// nested builder.
			/// </summary>
			private bool? lateral;
			private Member<SqlTableValuedFunctionCall> tableValuedFunctionCall;
			private Sequence<ISqlTableFactorOption> options;
			private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

			public Builder( PgRowsFromStatement origin = null )
				: base( origin )
			{
				if ( origin != null )
				{
					// Only a present keyword sets lateral, and it is set to true. An absent one
					// leaves lateral null, which Copy also treats as keeping the origin's empty
					// Option.
					if ( origin.Lateral.HasValue )
					{
						this.lateral = origin.Lateral.HasValue;
					}
					this.tableValuedFunctionCall.Value = origin.TableValuedFunctionCall;
					this.options = origin.Options;
				}
			}

			public override int TypeId
			{
				get
				{
					return PgConstants.RowsFromStatement;
				}
			}

			public bool? Lateral
			{
				get
				{
					return lateral;
				}
				set
				{
					lateral = value;
					SetModified();
				}
			}
			
			public SqlTableValuedFunctionCall TableValuedFunctionCall
			{
				get
				{
					return tableValuedFunctionCall.Value;
				}
				set
				{
					// Null is rejected here, so a builder's function call can only be cleared by
					// never setting it.
					tableValuedFunctionCall.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(TableValuedFunctionCall)} value can't be null."), this);
				}
			}

			public TBuilder GetTableValuedFunctionCallBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlTableValuedFunctionCall where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a child builder for the function call, created through the given
				// factory, so edits to it show up when this builder builds.
				return GetBuilder<SqlTableValuedFunctionCall, TNode, TBuilder>( factory, ref tableValuedFunctionCall );
			}

			public SqlTableValuedFunctionCall.Builder GetTableValuedFunctionCallBuilder()
			{
				return this.GetTableValuedFunctionCallBuilder<
					SqlTableValuedFunctionCall,
					SqlTableValuedFunctionCall.Builder
					>( SqlTableValuedFunctionCall.Factory );
			}

			public void SetTableValuedFunctionCallBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlTableValuedFunctionCall
			{
				tableValuedFunctionCall.SetBuilder( builder, this );
			}
			
			public MemberProxy<SqlTableValuedFunctionCall> GetTableValuedFunctionCallSlot()
			{
				// Exposes the function call member by reference so callers can read or replace it
				// through a proxy.
				return CreateMemberProxy<Builder, SqlTableValuedFunctionCall>( this, x => ref x.tableValuedFunctionCall );
			}
			
			public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
			{
				get
				{
					// The sequence builder is created lazily from the current options. Once it
					// exists, BuildImpl prefers its output over the options field.
					return optionsBuilder ?? (optionsBuilder = this.CreateSequenceBuilder( options ));
				}
			}

			public Sequence<ISqlTableFactorOption> Options
			{
				get
				{
					return options;
				}
				set
				{
					// Replacing the options discards any sequence builder, so an earlier
					// OptionsBuilder no longer affects the build.
					options = value;
					SetModified();
					optionsBuilder = null;
				}
			}

			protected override PgRowsFromStatement BuildImpl()
			{
				// With an origin, unchanged members pass null to Copy and keep the origin's
				// values, while changes made through the builder override them.
				if ( Origin != null )
				{
					return Origin.Copy(
						lateral,
						tableValuedFunctionCall.GetValue(),
						optionsBuilder?.Build() ?? options,
						this.CopyTrackerToken );
				}

				try
				{
					// Without an origin, PgEmit builds the node from the function call, lateral,
					// options and comments. A missing required member surfaces as an
					// ArgumentNullException and is rethrown as the builder's missing-member
					// exception.
					return PgEmit.Instance.RowsFromStatement(
						tableValuedFunctionCall.GetValue(),
						lateral,
						optionsBuilder?.Build() ?? options,
						this.Comments);
				}
				catch ( ArgumentNullException ex )
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
