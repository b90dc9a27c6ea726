/*
 * Represents a DB2 ON ROLLBACK clause as an immutable syntax node with four keyword children (ON,
 * ROLLBACK, a delete/preserve keyword, ROWS), and supplies what the tree framework needs around
 * it: slot access, copying, replacement, serialization and a mutable builder. The internal
 * constructors null-check every child, then delegate to protected constructors that only store the
 * fields; the serializer calls a storing constructor directly. Slot indices, the serializer's
 * write order and its read order all list the children in the same sequence, so changing one means
 * changing the others. The builder exposes only the DeletePreserve child and rebuilds either by
 * copying an origin node or by calling Db2Emit.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using SS = SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2OnRollback : SqlCompound, IDb2Ast
	{
		#region Members

		public const string NodeName = "OnRollback";

		/// <summary>
		/// The children are readonly and set only by the two member-storing constructors; the
		/// error-node and text constructors leave all four null.
		/// </summary>
		public readonly SqlKeyword On;

		public readonly SqlKeyword Rollback;

		public readonly SqlDeletePreserveKeyword DeletePreserve;

		public readonly SqlKeyword Rows;

		/// <summary>
		/// Holding Db2LanguageServices.InitToken in a static field ties this class's static
		/// initialization to that class's, so the language services are initialized before any node
		/// is built.
		/// </summary>
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		#endregion

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal Db2OnRollback(SqlKeyword on, SqlKeyword rollback, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows) : this (MemberValidation(on, rollback, deletePreserve, rows)? on: null, rollback, deletePreserve, rows, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword on, SqlKeyword rollback, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows)
		{
			// Children are checked in declaration order and only the first null one is reported;
			// with rollback and rows both null, the exception names "Rollback".
			string badParam = 
				on == null ? "On" :
				rollback == null ? "Rollback" :
				deletePreserve == null ? "DeletePreserve" :
				rows == null ? "Rows" :
                null;
			if (badParam != null)
			{
				throw new ArgumentNullException(badParam, "Db2OnRollback must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2OnRollback(SqlKeyword on, SqlKeyword rollback, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows, Int32 __filler) : base(0) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
			this.On = on;
			this.Rollback = rollback;
			this.DeletePreserve = deletePreserve;
			this.Rows = rows;
		}

		[ExcludeFromCodeCoverage]
		internal Db2OnRollback(SqlKeyword on, SqlKeyword rollback, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(on, rollback, deletePreserve, rows)? on: null, rollback, deletePreserve, rows)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2OnRollback(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword rollback, SqlDeletePreserveKeyword deletePreserve, SqlKeyword rows) : base(ref locationInfo, false) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
			this.On = on;
			this.Rollback = rollback;
			this.DeletePreserve = deletePreserve;
			this.Rows = rows;
		}

		[ExcludeFromCodeCoverage]
		protected Db2OnRollback(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2OnRollback(Sequence<PlainAtom> text) : base(text) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2OnRollback(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}

		[ExcludeFromCodeCoverage]
		protected Db2OnRollback(PlainAtom node): base(node)
		{
			var n0 = InitToken; // to call the initialization of the containing class
		}
		#endregion

		#region Properties

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{	
				return Db2Constants.OnRollback;
			}
		}

		/// <summary>
		/// Indexes 0 to 3 map to ON, ROLLBACK, the delete/preserve keyword and ROWS, matching
		/// SlotCount; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: 
				{
					return slot.Fill(On);
				}
				case 1: 
				{
					return slot.Fill(Rollback);
				}
				case 2: 
				{
					return slot.Fill(DeletePreserve);
				}
				case 3: 
				{
					return slot.Fill(Rows);
				}
				default:
				{
					throw new ArgumentException("Index out of bounds");
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2OnRollback, Db2OnRollback.Builder>
		{
			protected override Db2OnRollback CreateErrorNode(ref LocationInfo location) 
			{
				return new Db2OnRollback(ref location);
			}

			protected override Db2OnRollback CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2OnRollback(text);
			}

			public override Db2OnRollback.Builder CreateBuilder(Db2OnRollback node)
			{
				return new Db2OnRollback.Builder(node);
			}
		}

		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2OnRollback, Db2OnRollback.Builder> Factory 
		{
			get
			{
				// The factory is created on first access and the same instance is returned
				// afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		#endregion

		#region Methods

		[ExcludeFromCodeCoverage]
		public Db2OnRollback Copy(SqlDeletePreserveKeyword deletePreserve = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = Db2Emit.Instance.CreateOnRollback(On, Rollback, deletePreserve ?? this.DeletePreserve, Rows);
			TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// A new node is built from the context's result for each of the four children, in slot
			// order.
			return Db2Emit.Instance.CreateOnRollback(ctx.Apply(this.On), ctx.Apply(this.Rollback), ctx.Apply(this.DeletePreserve), ctx.Apply(this.Rows));
		}
		#endregion

		#region Semantics

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}
		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2OnRollback>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(Db2OnRollback node, SerializerContext ctx)
			{
				ctx.Write(node.On);
				ctx.Write(node.Rollback);
				ctx.Write(node.DeletePreserve);
				ctx.Write(node.Rows);
			}

			protected override Db2OnRollback CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four reads consume values in the
				// order WriteChildren wrote them; the 0 selects the constructor that skips
				// validation.
				return new Db2OnRollback((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlDeletePreserveKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723740159358L;
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2OnRollback>
		{
			public Builder(Db2OnRollback origin = null) : base(origin)
			{
				// Seeding from the origin means an untouched builder rebuilds with the origin's
				// DeletePreserve.
				if (origin != null)
				{
					deletePreserve = origin.DeletePreserve;
				}
			}

			#region TypeId

			public override int TypeId
			{
				get
				{
					return Db2Constants.OnRollback;
				}
			}
			#endregion

			#region Members

			private SqlDeletePreserveKeyword deletePreserve;
			public SqlDeletePreserveKeyword DeletePreserve
			{
				get
				{
					return this.deletePreserve;
				}
				set
				{
					// Null is rejected only when there is no origin; with an origin, a null value
					// leads BuildImpl's Copy call to keep the origin's keyword.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "DeletePreserve value can't be null.");
					}
					this.deletePreserve = value;
					this.SetModified();
				}
			}
			#endregion

			#region InternalBuild

			protected override Db2OnRollback BuildImpl()
			{
				// With an origin the result is a copy carrying the current DeletePreserve;
				// otherwise Db2Emit builds a new node from it and the builder's comments, and any
				// ArgumentNullException is rethrown as the exception GetMissingMemberException
				// returns.
				if (Origin != null)
				{
					return Origin.Copy(deletePreserve: deletePreserve, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return Db2Emit.Instance.OnRollback(this.deletePreserve, this.Comments);
					}
					catch (ArgumentNullException argEx)
					{
						throw GetMissingMemberException(argEx);
					}
				}
			}
			#endregion
		}
		#endregion
	}
}
