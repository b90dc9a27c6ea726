using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// This node represents the portion, 'min'
	/// of an 'OraStorageClause' node
	/// </summary>
	public class OraLobRetentionMin : OraCompound
	{
		/// <summary>
		/// child 'Min' of 'OraLobRetentionMin' node.
		/// </summary>
		public readonly SqlKeyword Min;
		/// <summary>
		/// child 'Integer' of 'OraLobRetentionMin' node.
		/// </summary>
		public readonly SqlLiteral Integer;
		/// <summary>
		/// name of the nodes of this type
		/// <summary>
		public new const string NodeName = "LobRetentionMin";
		
		/// <summary>
		/// Validation runs inside the argument list so that a null member throws before any base
		/// constructor runs; a true result passes min through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLobRetentionMin(SqlKeyword min, SqlLiteral integer):this(MemberValidation(min, integer)?min:null, integer,0)
		{}
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation (SqlKeyword min, SqlLiteral integer)
		{
			// Min is checked first, so when both members are null the exception names Min.
			string errorMember =  (min is null) ? nameof(Min) : (integer is null) ? nameof(Integer) : null;
			if(!(errorMember is null))
			{
				throw new ArgumentNullException(errorMember,"OraLobRetentionMin must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only tells this overload apart from the validating internal
		/// one, and the serializer reaches it to rebuild nodes without checking for nulls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLobRetentionMin(SqlKeyword min, SqlLiteral integer, int __filler):base(0)
		{
			this.Min = min;
			this.Integer = integer;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraLobRetentionMin(SqlKeyword min, SqlLiteral integer, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(min, integer)?min:null, integer)
		{}

		/// <summary>
		/// Passing false to the base marks this as a normal node; the error-node constructors below
		/// pass true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLobRetentionMin(ref LocationInfo locationInfo, SqlKeyword min, SqlLiteral integer):base(ref locationInfo, false)
		{

			this.Min = min;
			this.Integer = integer;
		}

		[ExcludeFromCodeCoverage]
		protected OraLobRetentionMin(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLobRetentionMin(Sequence<PlainAtom> text):base(text){}
		
		[ExcludeFromCodeCoverage]
		protected internal OraLobRetentionMin(ref LocationInfo locationInfo):base(ref locationInfo, true){}
		
		[ExcludeFromCodeCoverage]
		protected OraLobRetentionMin(PlainAtom node) : base(node) { }
		
		
		/// <summary>
		/// Gets the id of this Ast node type. For construct <see cref="OraLobRetentionMin"/>, the
		/// value is <see cref="OraConstants.LobRetentionMin" />
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.LobRetentionMin; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order has to match the order the serializer writes the children in, Min at
			// index 0 and Integer at index 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Min);
				case 1:
					return slot.Fill(Integer);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// Class holding the fuctionality of creating AST instances representing the construct
		/// OraLobRetentionMin by using a number of already created components.
		/// </summary>

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraLobRetentionMin, OraLobRetentionMin.Builder> Factory
		{
			// The factory is created lazily without a lock, so two threads may each create one,
			// and the last one written wins.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null integer keeps the current Integer, which means a copy can never clear it. Min is
		/// always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLobRetentionMin Copy(SqlLiteral integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateLobRetentionMin(Min, integer is null ? Integer : integer);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLobRetentionMin(ctx.Apply<SqlKeyword>(Min), ctx.Apply<SqlLiteral>(Integer));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraLobRetentionMin, OraLobRetentionMin.Builder>
		{
			protected override OraLobRetentionMin CreateErrorNode(ref LocationInfo location)
			{
				return new OraLobRetentionMin(ref location);
			}

			protected override OraLobRetentionMin CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLobRetentionMin(text);
			}

			public override OraLobRetentionMin.Builder CreateBuilder(OraLobRetentionMin node)
			{
				return new OraLobRetentionMin.Builder(node);
			}
		}

		/// <summary>
		/// This key identifies the node type in serialized data, so changing it stops earlier
		/// serialized trees from reading back.
		/// </summary>
		const long uniqueKey = 639276723778599052L;

		/// <summary>
		/// Class holding the serialization logic for the construct <see cref="OraLobRetentionMin"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLobRetentionMin>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraLobRetentionMin node, SerializerContext ctx)
			{
				ctx.Write(node.Min);
				ctx.Write(node.Integer);
			}

			protected override OraLobRetentionMin CreateObject(SerializerContext ctx)
			{
				// The reads must follow the write order in WriteChildren. C# evaluates arguments
				// left to right, so Min is read first and Integer second.
				return new OraLobRetentionMin((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Class used to create an immutable instance of # <see cref="OraLobRetentionMin"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLobRetentionMin>
		{
			private SqlLiteral integer;
			
			public Builder(OraLobRetentionMin origin = null):base(origin)
			{
				if(origin!=null)
				{
					integer = origin.Integer;
				}
			}
			
					
			/// <summary>Gets the type identifier <see cref="OraConstants.LobRetentionMin"/>.</summary>
			/// <value>
			/// Returns <see cref="OraConstants.LobRetentionMin"/>
			/// </value>
			public override int TypeId
			{
				get { return OraConstants.LobRetentionMin; }
			}
			
			/// <summary>Child member 'Integer' of 'OraLobRetentionMin'.</summary>
			/// <value>
			/// <para> Value.Kind is one of the following: </para>
			/// <item><description>Value.Kind cannot be Undefined.</description></item>
			/// <item><description><see cref="SqlLiteral"/></description></item>
			/// </value>
			public SqlLiteral Integer
			{
				get
				{
					return this.integer;
				}
				set
				{
					// The null check applies only to a fresh builder; a builder made from an
					// existing node accepts null, which Copy then takes as "keep the original".
					if(Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "Integer value can't be null.");
					}
					this.integer = value;
					SetModified();
				}
			}
			
			protected override OraLobRetentionMin BuildImpl()
			{
				if (Origin!=null)
				{
					// With an origin the node is rebuilt by copying, so the original's Min keyword
					// and location are kept and the change is tracked.
					return Origin.Copy(integer,CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.LobRetentionMin(integer, Comments);
				}
				catch(ArgumentNullException ae)
				{
					// A null member from the emitter is turned into the builder's missing-member
					// error instead of a raw ArgumentNullException.
					throw GetMissingMemberException(ae);
				}
			}
		}
	}
}
