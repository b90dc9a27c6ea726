using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// The compound node representing the &lt;plBulkCollectIntoClause> grammar category.
	/// </summary>
	public class OraPlBulkCollectIntoClause : SqlInto 
	{
		/// <summary>
		/// The bulk keyword of this compound node.
		/// </summary>
		[First]
		public readonly OraKeyword Bulk;

		/// <summary>
		/// The collect keyword of this compound node.
		/// </summary>
		[After("Bulk")]
		public readonly SqlKeyword Collect;

		/// <summary>
		/// The name of the node.
		/// </summary>
		public new const string NodeName = "PlBulkCollectIntoClause";

		/// <summary>
		/// The initialization token responsible for initializing static members in
		/// <see cref="OraLanguageServices"/> class.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Initializes static members of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>
		static OraPlBulkCollectIntoClause()
		{
			// Reading this static forces OraLanguageServices to run its static initialization
			// before any node of this type exists, so language-wide registrations are in place
			// first.
			InitToken = OraLanguageServices.InitToken;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>
		/// <param name="bulk">
		/// The <see cref="Miberia.Ora.Sql.Ast.OraKeyword"/> bulk of this compound node.
		/// </param>
		/// <param name="collect">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> collect of this compound node.
		/// </param>
		/// <param name="into">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> into of this compound node.
		/// </param>
		/// <param name="arguments">
		/// The arguments compound node of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraPlBulkCollectIntoClause(
			OraKeyword bulk, 
			SqlKeyword collect, 
			SqlKeyword into, 
			Sequence<SqlArgumentBase, SqlComma> arguments
		) : this( MemberValidation(bulk,collect,into,arguments) ? bulk : null, collect,into,arguments, 0) { }

		/// <summary>
		/// Checks for null children before a call to a constructor of this node.
		/// </summary>
		/// <param name="bulk">
		/// The <see cref="Miberia.Ora.Sql.Ast.OraKeyword"/> bulk of this compound node.
		/// </param>
		/// <param name="collect">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> collect of this compound node.
		/// </param>
		/// <param name="into">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> into of this compound node.
		/// </param>
		/// <param name="arguments">
		/// The arguments compound node of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			OraKeyword bulk, 
			SqlKeyword collect, 
			SqlKeyword into, 
			Sequence<SqlArgumentBase, SqlComma> arguments
		)
		{
			// Checks run in field order and only the first null is reported, so if Bulk and Into
			// are both null the exception names "Bulk".
			string nullMember = bulk == null ? "Bulk" : collect == null ? "Collect" : into == null ? "Into" : arguments == null ? "Arguments" : null;
			if ( nullMember != null )
			{
				// Throws rather than returning false, so the ternary in the calling constructor
				// never actually passes null on as bulk.
				throw new ArgumentNullException(nullMember, "OraPlBulkCollectIntoClause must not contain null members.");
			}
			// Always true when reached; the bool return only lets this check run inside a
			// constructor initializer, ahead of the base constructor call.
			return true;
		} // MemberValidation

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>
		/// <param name="bulk">
		/// The <see cref="Miberia.Ora.Sql.Ast.OraKeyword"/> bulk of this compound node.
		/// </param>
		/// <param name="collect">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> collect of this compound node.
		/// </param>
		/// <param name="into">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> into of this compound node.
		/// </param>
		/// <param name="arguments">
		/// The arguments compound node of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectIntoClause(
			OraKeyword bulk, 
			SqlKeyword collect, 
			SqlKeyword into, 
			Sequence<SqlArgumentBase, SqlComma> arguments, 
			int __filler
		) : base(into, arguments, 0)
		{
			// Discarding the token still touches the static field, which keeps the static
			// constructor from being skipped on this construction path.
			_ = InitToken;
			// Bulk and Collect are assigned here; Into and Arguments go to the SqlInto base, so
			// the slot and serialization order mixes fields from both levels.
			this.Bulk = bulk;
			this.Collect = collect;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>
		/// <param name="locationInfo">
		/// Represents location within a source file or document.
		/// The location information is attached to the node when it is
		/// constructed.
		/// </param>
		/// <param name="bulk">
		/// The <see cref="Miberia.Ora.Sql.Ast.OraKeyword"/> bulk of this compound node.
		/// </param>
		/// <param name="collect">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> collect of this compound node.
		/// </param>
		/// <param name="into">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> into of this compound node.
		/// </param>
		/// <param name="arguments">
		/// The arguments compound node of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraPlBulkCollectIntoClause(
			OraKeyword bulk, 
			SqlKeyword collect, 
			SqlKeyword into, 
			Sequence<SqlArgumentBase, SqlComma> arguments, 
			ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(bulk,collect,into,arguments) ? bulk : null, collect,into,arguments) {
		} // OraPlBulkCollectIntoClause

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>
		/// <param name="locationInfo">
		/// Represents location within a source file or document.
		/// The location information is attached to the node when it is
		/// constructed.
		/// </param>
		/// <param name="bulk">
		/// The <see cref="Miberia.Ora.Sql.Ast.OraKeyword"/> bulk of this compound node.
		/// </param>
		/// <param name="collect">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> collect of this compound node.
		/// </param>
		/// <param name="into">
		/// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> into of this compound node.
		/// </param>
		/// <param name="arguments">
		/// The arguments compound node of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectIntoClause(
			ref LocationInfo locationInfo, 
			OraKeyword bulk, 
			SqlKeyword collect, 
			SqlKeyword into, 
			Sequence<SqlArgumentBase, SqlComma> arguments
		) : base(ref locationInfo, into, arguments)
		{
			// Same static-initialization touch as in the other constructors; every constructor
			// needs it because any one of them can be the first to run.
			_ = InitToken;
			this.Bulk = bulk;
			this.Collect = collect;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>
		/// <remarks>
		/// This constructor is useful to create an error node before the other members.
		/// </remarks>
		/// <param name="locationInfo">
		/// Represents location within a source file or document.
		/// The location information is attached to the node when it is
		/// constructed.
		/// </param>
		/// <param name="isError">
		/// <c>true</c> meaning members of this node can't be <c>null</c>.<br/>
		/// <c>false</c> meaning members can be null, and error should not be reported.
		/// Normal code doesn't pass false value explicitly (it is used internally).
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectIntoClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// An error node built here leaves Bulk and Collect null, so code that reads them must
			// allow null on error nodes.
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class,
		/// reusing the given text node.
		/// </summary>
		/// <remarks>
		/// This constructor is used to initialize an instance that is
		/// serving as an error node, which will, in turn, require an associated
		/// text-node.
		/// </remarks>
		/// <param name="text">
		/// The PlainAtom sequence to use as text of this.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraPlBulkCollectIntoClause( Sequence<PlainAtom> text ) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>
		/// <remarks>
		/// This constructor is used to create a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class
		/// that serves as an error node.
		/// </remarks>
		/// <param name="locationInfo">
		/// Represents location within a source file or document.
		/// The location information is attached to the node when it is
		/// constructed.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraPlBulkCollectIntoClause( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class,
		/// reusing the given text node.
		/// </summary>
		/// <remarks>
		/// This constructor is called from the Reset implementation of the error handler in the
		/// <see cref="Miberia.Ora.Sql.Ast.OraLanguageServices"/> class.
		/// </remarks>
		/// <param name="node">
		/// The text node rooted by this node.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectIntoClause( PlainAtom node ) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.AstType"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.PlBulkCollectIntoClause;
			}
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.GetSlot"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Slot indices follow source order: 0 bulk, 1 collect, 2 into, 3 arguments. SlotCount,
			// WriteChildren and CreateObject all assume this same order.
			switch ( index )
			{
				case 0:
					return slot.Fill(this.Bulk);
				case 1:
					return slot.Fill(this.Collect);
				case 2:
					return slot.Fill(this.Into);
				case 3:
					// Arguments is a sequence, so it fills the slot itself instead of being stored
					// in it as a single child.
					return this.Arguments.Fill(ref slot);
				default:
					// Any index outside 0 to 3 is rejected, matching the SlotCount of 4.
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.SlotCount"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must stay equal to the number of cases in GetSlot; a mismatch either hides
				// children or makes traversal throw.
				return 4;
			}
		}

		/// <summary>
		/// Gets the factory to be used to create OraPlBulkCollectIntoClause nodes.
		/// </summary>

		[ExcludeFromCodeCoverage]
		public new static Factory<OraPlBulkCollectIntoClause, OraPlBulkCollectIntoClause.Builder> Factory
		{
			get
			{
				// Lazy creation without locking; two threads may each create a factory, and one of
				// them wins. The factories are stateless, so either works.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory;

		/// <summary>
		/// Functional form of the constructor <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause.OraPlBulkCollectIntoClause"/>.<br/>
		/// Creates a new instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
		/// </summary>

		[ExcludeFromCodeCoverage]
		public OraPlBulkCollectIntoClause Copy(Sequence<SqlArgumentBase, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only Arguments can be replaced; the keywords and Into are always taken from this
			// node. A null argument means keep the current list.
			var copy = OraEmit.Instance.CreatePlBulkCollectIntoClause(this.Bulk, this.Collect, this.Into, arguments ?? this.Arguments	);
			// Records the link from the original to the copy, using the caller's token source when
			// one is given.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The unique key of this node.
		/// </summary>
		private const long uniqueKey = 639276723780472430L;

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.Replace"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			// Every child goes through the replacer context, so rewrites inside keywords and
			// arguments are picked up before the node is rebuilt.
			return OraEmit.Instance.CreatePlBulkCollectIntoClause(
				ctx.Apply<OraKeyword>( this.Bulk ), 
				ctx.Apply<SqlKeyword>( this.Collect ), 
				ctx.Apply<SqlKeyword>( this.Into ), 
				ctx.Apply<SqlArgumentBase,SqlComma>( this.Arguments )
			);
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Node.Services"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return OraLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Concrete instance of <see cref="Zenletia.Common.AST.Factory"/> capable of
		/// creation of OraPlBulkCollectIntoClause nodes.
		/// </summary>

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlBulkCollectIntoClause, OraPlBulkCollectIntoClause.Builder>
		{
			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Factory.CreateErrorNode"/>.
			/// </summary>

			[ExcludeFromCodeCoverage]
			protected override OraPlBulkCollectIntoClause CreateErrorNode( ref LocationInfo location )
			{
				return new OraPlBulkCollectIntoClause(ref location);
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Factory.CreateErrorNode"/>.
			/// </summary>

			[ExcludeFromCodeCoverage]
			protected override OraPlBulkCollectIntoClause CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new OraPlBulkCollectIntoClause(text);
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Factory.CreateBuilder"/>.
			/// </summary>

			[ExcludeFromCodeCoverage]
			public override OraPlBulkCollectIntoClause.Builder CreateBuilder(OraPlBulkCollectIntoClause node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// A serializer for <see cref="OraPlBulkCollectIntoClause"/>, automatically gets
		/// recognized and invoked by an instance of
		/// <see cref="Zenletia.Common.Serialization.SerializerContext"/> via MEF.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraPlBulkCollectIntoClause>
		{
			/// <summary>
			/// Gets the serialization key for the <see cref="OraPlBulkCollectIntoClause"/>
			/// class.
			/// </summary>
			public override long Key
			{
				get
				{
					// This key identifies the node type in serialized data. Changing it would stop
					// previously written data from being read back as this type.
					return uniqueKey;
				}
			}

			/// <summary>
			/// Override of <see cref="Zenletia.Common.Serialization.SerializationDelegate(ISerializerDelegate)"/> that serializes
			/// the children of an instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
			/// </summary>
			/// <param name="node">
			/// The instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> that should
			/// be serialized. Guaranteed non-null.
			/// </param>
			/// <param name="ctx">
			/// Holds the state of the serialization process, including user-defined
			/// things such as symbol tables, scoping info, etc.
			/// </param>
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren( OraPlBulkCollectIntoClause node, SerializerContext ctx )
			{
				// The write order here must match the read order in CreateObject: Bulk, Collect,
				// Into, then Arguments.
				ctx.Write(node.Bulk);
				ctx.Write(node.Collect);
				ctx.Write(node.Into);
				node.Arguments.Serialize(ctx);
			}

			/// <summary>
			/// Override of
			/// <see cref="Zenletia.Common.Serialization.CreateObjectDelegate(SerializerContext)"/>
			/// that creates instances of
			/// <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
			/// </summary>
			/// <param name="ctx">
			/// Holds the state of the serialization process, including user-defined
			/// things such as symbol tables, scoping info, etc.
			/// </param>
			/// <returns>
			/// An instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause"/> class.
			/// </returns>
			[ExcludeFromCodeCoverage]
			protected override OraPlBulkCollectIntoClause CreateObject( SerializerContext ctx )
			{
				// C# evaluates arguments left to right, so the three Read calls consume Bulk,
				// Collect and Into in the order they were written. The filler overload skips null
				// validation.
				return new OraPlBulkCollectIntoClause((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlArgumentBase, SqlComma>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// A mutable builder for <see cref="OraPlBulkCollectIntoClause"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlBulkCollectIntoClause>
		{
			/// <summary>
			/// A field for keeping the value.
			/// <see cref="Arguments"/>
			/// </summary>
			private Sequence<SqlArgumentBase,SqlComma> arguments;

			/// <summary>
			/// A field for keeping track of whether a sequence builder was ever created
			/// for the <see cref="Arguments"/> property.
			/// </summary>
			private SequenceBuilder<SqlArgumentBase, SqlComma> argumentsBuilder;

			/// <summary>
			/// Builder class for OraPlBulkCollectIntoClause node.
			/// </summary>
			public Builder(OraPlBulkCollectIntoClause origin = null) : base(origin)
			{
				if ( origin != null )
				{
					// Only Arguments is copied into the builder; the keywords stay on the origin
					// and are reused by Copy in BuildImpl.
					this.arguments = origin.Arguments;
				}
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Builder.TypeId"/> and returns type id for
			/// <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause.AstType"/>.
			/// </summary>
			public override int TypeId
			{
				get
				{
					return OraConstants.PlBulkCollectIntoClause;
				}
			}

			/// <summary>
			/// Returns a sequence builder for the <see cref="Arguments"/> property.<br/>
			/// This property is used to incrementally build the <see cref="Arguments"/> property.
			/// </summary>
			public SequenceBuilder<SqlArgumentBase, SqlComma> ArgumentsBuilder
			{
				get
				{
					// The sequence builder is created lazily from the current arguments. After
					// that, its contents take priority over the arguments field in BuildImpl.
					return this.argumentsBuilder ?? (this.argumentsBuilder = base.CreateSequenceBuilder(this.arguments));
				}
			}

			/// <summary>
			/// Gets/sets the value of the <see cref="Arguments"/> property that
			/// represents the arguments compound node of this compound node.
			/// </summary>
			/// <value>The value must not be <c>null</c>.</value>
			public Sequence<SqlArgumentBase,SqlComma> Arguments
			{
				get
				{
					return this.arguments;
				}
				set
				{
					this.arguments = value;
					this.SetModified();
					// Setting Arguments directly drops any builder already handed out, so later
					// edits made through that stale builder are ignored.
					this.argumentsBuilder = null;
				}
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.CompoundBuilder{T}.BuildImpl()"/>.
			/// </summary>
			protected override OraPlBulkCollectIntoClause BuildImpl()
			{
				if ( this.Origin != null )
				{
					// When the builder came from an existing node, it rebuilds by copying that
					// node, so the origin's keywords and Into carry over unchanged.
					return this.Origin.Copy(
						this.argumentsBuilder?.Build() ?? this.arguments,
						this.CopyTrackerToken);
				}
				else
				{
					// We're not derived from an existing node so we go create a new one.
					try
					{
						// With no origin, only the arguments and comments are supplied; the
						// keywords must come from OraEmit.
						return OraEmit.Instance.PlBulkCollectIntoClause(
							this.argumentsBuilder?.Build() ?? this.arguments
							,
							this.Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						// Turns a null-member error into the builder's own missing-member
						// exception.
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
