/*
 * Defines the DB2 form of an UPDATE target name, which extends the ANSI node with an optional
 * period clause. The node has three child slots in a fixed order (target name, period clause,
 * correlation name), and slot access, serialization and the builder all follow that order. Public
 * creation goes through Db2Emit, the static Factory, or a Builder that either copies an origin
 * node or emits a new one. Copy and Replace produce new nodes rather than changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using CodeAST = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public partial class Db2UpdateTargetName : SqlUpdateTargetName, IDb2Ast
	{
		/// <summary>
		/// Optional clause held as child slot 1 and written second by the serializer; the
		/// error-node and text constructors leave it at its default.
		/// </summary>
		public readonly Option< Db2ForPeriodClause > PeriodClause;
		public new const string NodeName = "UpdateTargetName";

		/// <summary>
		/// Set once by the static constructor from Db2LanguageServices.InitToken. Each instance
		/// constructor either reads and discards it or chains to one that does.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// The ternary only lets MemberValidation run inside the constructor initializer, so a null
		/// name throws ArgumentNullException before the base constructor runs. The trailing 0
		/// selects the protected overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2UpdateTargetName( SqlName nameTarget, Option< Db2ForPeriodClause > periodClause, Option< SqlAsCorrelationName > asCorrelationName ) : this( MemberValidation( nameTarget ) ? nameTarget : null, periodClause, asCorrelationName, 0 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( SqlName nameTarget )
		{
			// A non-null argName means a required member is missing and names it in the exception;
			// only the target name is checked, since the other two members are optional.
			string argName = nameTarget == null ? "NameTarget" : null;
			if ( argName != null )
				throw new ArgumentNullException( argName, "Db2UpdateTargetName must not contain null members." );
			return true;
		}

		/// <summary>
		/// The unused int parameter gives this overload a signature distinct from the validating
		/// internal one. The Serializer calls it directly, so deserialized nodes skip the null
		/// check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2UpdateTargetName( SqlName nameTarget, Option< Db2ForPeriodClause > periodClause, Option< SqlAsCorrelationName > asCorrelationName, int __filler ) : base( nameTarget, asCorrelationName, 0 )
		{
			_ = InitToken; PeriodClause = periodClause;
		}

		/// <summary>
		/// Same validation as the first constructor, but it keeps source location info through the
		/// ref parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2UpdateTargetName( SqlName nameTarget, Option< Db2ForPeriodClause > periodClause, Option< SqlAsCorrelationName > asCorrelationName, ref LocationInfo locationInfo )
			: this( ref locationInfo, MemberValidation( nameTarget ) ? nameTarget : null, periodClause, asCorrelationName )
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2UpdateTargetName( ref LocationInfo locationInfo, SqlName nameTarget, Option< Db2ForPeriodClause > periodClause, Option< SqlAsCorrelationName > asCorrelationName ) : base( ref locationInfo, nameTarget, asCorrelationName )
		{
			_ = InitToken; PeriodClause = periodClause;
		}

		/// <summary>
		/// Error-node constructor: only the base state is set, and PeriodClause stays at its
		/// default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2UpdateTargetName( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2UpdateTargetName( Sequence< PlainAtom > text ) : base( text )
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes isError true to the base constructor; NodeFactory.CreateErrorNode uses it for
		/// location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2UpdateTargetName( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2UpdateTargetName( PlainAtom node ) : base( node )
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.UpdateTargetName; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Index 0 is the required name; indexes 1 and 2 delegate to Option.Fill, which handles
			// an absent value. This must agree with SlotCount and with the serializer order.
			switch ( index )
			{
				case 0: return slot.Fill( NameTarget );
				case 1: return PeriodClause.Fill( ref slot );
				case 2:
					var asCorrelationName = AsCorrelationName;
					return asCorrelationName.Fill( ref slot );
				// Any index outside 0 through 2 throws instead of returning an empty slot.
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Returned as the Serializer's Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723740826726L;

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static new Factory< Db2UpdateTargetName, Builder > Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? ( factory = new NodeFactory() ); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory< Db2UpdateTargetName, Builder >
		{
			protected override Db2UpdateTargetName CreateErrorNode( ref LocationInfo location )
			{
				return new Db2UpdateTargetName( ref location );
			}

			protected override Db2UpdateTargetName CreateErrorNode( Sequence< PlainAtom > text )
			{
				return new Db2UpdateTargetName( text );
			}

			public override Builder CreateBuilder( Db2UpdateTargetName node )
			{
				return new Builder( node );
			}
		}

		///<summary> Compound Serializer </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CodeAST.Compound.CompoundSerializer< Db2UpdateTargetName >
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2UpdateTargetName node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				ctx.Write(node.NameTarget);
				// The optional members write themselves through Option.Serialize, so their
				// presence is recorded along with their value.
				node.PeriodClause.Serialize(ctx);
				node.AsCorrelationName.Serialize(ctx);
			}

			protected override Db2UpdateTargetName CreateObject( Zenletia.Common.Serialization.SerializerContext ctx )
			{
				// Reads the members in the same order WriteChildren wrote them. Reordering either
				// method would misread the stream.
				return new Db2UpdateTargetName( (SqlName) ctx.Read(), Option< Db2ForPeriodClause >.Read( ctx ), Option< SqlAsCorrelationName >.Read( ctx ), 0 );
			}
		}

		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		public new partial class Builder : CompoundBuilder< Db2UpdateTargetName >
		{
			public Builder(Db2UpdateTargetName origin = null) : base(origin)
			{
				// Starting from an origin copies its name, and the optional members only when
				// present, so absent members stay unset in the builder.
				if (origin != null)
				{
					nameTarget.Value = origin.NameTarget;
					if (origin.PeriodClause.HasValue) periodClause.Value = origin.PeriodClause.Value;
					if (origin.AsCorrelationName.HasValue) asCorrelationName.Value = origin.AsCorrelationName.Value;
				}
			}

			private Member< SqlName > nameTarget;
			private Member< Db2ForPeriodClause > periodClause;
			private Member< SqlAsCorrelationName > asCorrelationName;

			public override int TypeId { get { return Db2Constants.UpdateTargetName; } }

			public new SqlName NameTarget
			{
				get { return nameTarget.Value; }
				// Only the name is rejected when null; the PeriodClause and AsCorrelationName
				// setters accept null.
				set { nameTarget.SetValue( value ?? throw new ArgumentNullException("value", "NameTarget value can't be null."), this ); }
			}

			public TBuilder GetNameTargetBuilder< TNode, TBuilder >( IBuilderFactory< TNode , TBuilder > factory ) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder< TNode >
			{
				return ((BaseBuilder.IBaseBuilder) this).GetBuilder< SqlName, TNode, TBuilder >( factory, ref nameTarget );
			}

			public void SetNameTargetBuilder< TNode >( IAstBuilder< TNode > builder ) where TNode : SqlName
			{
				nameTarget.SetBuilder( (IAstBuilder< SqlName >) builder, this );
			}

			public MemberProxy< SqlName > GetNameTargetSlot()
			{
				// The proxy reaches the field by a static ref accessor, so it reads and writes the
				// builder's member in place.
				return CreateMemberProxy( this, static ( builder ) => ref builder.nameTarget );
			}

			public new Db2ForPeriodClause PeriodClause
			{
				get { return periodClause.Value; }
				set { periodClause.SetValue( value, this ); }
			}

			public TBuilder GetPeriodClauseBuilder< TNode, TBuilder >( IBuilderFactory< TNode , TBuilder > factory ) where TNode : Db2ForPeriodClause where TBuilder : BaseBuilder, IAstBuilder< TNode >
			{
				return ((BaseBuilder.IBaseBuilder) this).GetBuilder< Db2ForPeriodClause, TNode, TBuilder >( factory, ref periodClause );
			}

			public void SetPeriodClauseBuilder< TNode >( IAstBuilder< TNode > builder ) where TNode : Db2ForPeriodClause
			{
				periodClause.SetBuilder( (IAstBuilder< Db2ForPeriodClause >) builder, this );
			}

			public MemberProxy< Db2ForPeriodClause > GetPeriodClauseSlot()
			{
				return CreateMemberProxy( this, static ( builder ) => ref builder.periodClause );
			}

			public new SqlAsCorrelationName AsCorrelationName
			{
				get { return asCorrelationName.Value; }
				set { asCorrelationName.SetValue( value, this ); }
			}

			public TBuilder GetAsCorrelationNameBuilder< TNode, TBuilder >( IBuilderFactory< TNode , TBuilder > factory ) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder< TNode >
			{
				return ((BaseBuilder.IBaseBuilder) this).GetBuilder< SqlAsCorrelationName, TNode, TBuilder >( factory, ref asCorrelationName );
			}

			public void SetAsCorrelationNameBuilder< TNode >( IAstBuilder< TNode > builder ) where TNode : SqlAsCorrelationName
			{
				asCorrelationName.SetBuilder( (IAstBuilder< SqlAsCorrelationName >) builder, this );
			}

			public MemberProxy< SqlAsCorrelationName > GetAsCorrelationNameSlot()
			{
				return CreateMemberProxy( this, static ( builder ) => ref builder.asCorrelationName );
			}

			protected override Db2UpdateTargetName BuildImpl()
			{
				// With an origin, the result is a copy of it. Each optional member uses its nested
				// builder's output if one is set, otherwise its stored value, wrapped with
				// Option.New. The copy tracker token is passed along.
				if ( Origin != null ) return Origin.Copy( nameTarget.GetValue(), Option.New( ((IBuilder< Db2ForPeriodClause >) periodClause.Builder)?.Build() ?? periodClause.Value ), Option.New( ((IBuilder< SqlAsCorrelationName >) asCorrelationName.Builder)?.Build() ?? asCorrelationName.Value ), CopyTrackerToken );

				try
				{
					// Without an origin, the node is emitted fresh. A null required name raises
					// ArgumentNullException, which is turned into a missing-member exception.
					return Db2Emit.Instance.UpdateTargetName( nameTarget.GetValue(), ((IBuilder< Db2ForPeriodClause >) periodClause.Builder)?.Build() ?? periodClause.Value, ((IBuilder< SqlAsCorrelationName >) asCorrelationName.Builder)?.Build() ?? asCorrelationName.Value );
				}
				catch (ArgumentNullException exn)
				{
					throw GetMissingMemberException( exn );
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override SqlUpdateTarget CopyUpdateTarget( Option< SqlAsCorrelationName >? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource ) => Copy( asCorrelationName: asCorrelationName, trackerTokenSource: trackerTokenSource );

		[ExcludeFromCodeCoverage]
		public new Db2UpdateTargetName Copy( SqlName nameTarget = null, Option< Db2ForPeriodClause >? periodClause = null, Option< SqlAsCorrelationName >? asCorrelationName = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// A null argument means the value is kept. Because the optional members are nullable
			// Options, passing an explicit empty Option clears a member: Copy(periodClause:
			// emptyOption) yields a node with no period clause, while Copy() keeps the current
			// one.
			var node = Db2Emit.Instance.CreateUpdateTargetName( nameTarget ?? NameTarget, periodClause.HasValue ? periodClause.Value : PeriodClause, asCorrelationName.HasValue ? asCorrelationName.Value : AsCorrelationName );
			// Records the new node as a copy of this one for the given token source.
			TrackCopy( node, trackerTokenSource );
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace( ReplacerContext ctx ) => Db2Emit.Instance.CreateUpdateTargetName( ctx.Apply( NameTarget ), ctx.Apply( PeriodClause ), ctx.Apply( AsCorrelationName ) );

		static Db2UpdateTargetName()
		{
			// The only assignment of InitToken; every instance constructor reads it.
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}
