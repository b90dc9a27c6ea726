/*
 * An immutable clause node with three children: an enable/disable keyword State, and the keywords
 * Row and Movement. Internal constructors reject any null child, while the protected constructors
 * assign without checks. Copy and Replace rebuild the node through
 * OraEmit.CreateRowMovementClause. State is the only child that Copy and the Builder can change.
 * The Builder copies its origin with a new State, or asks OraEmit.RowMovementClause for a new node
 * from State and comments. The Serializer keeps a fixed write and read order of State, Row,
 * Movement.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
		public class OraRowMovementClause : OraClause
		{
			/// <summary>
			/// The only child that Copy and the Builder can replace; Row and Movement always come
			/// from the existing node.
			/// </summary>
			public readonly SqlEnableDisableKeyword State;
			public readonly SqlKeyword Row;
			public readonly OraKeyword Movement;

			public const string NodeName = "RowMovementClause";

			/// <summary>
			/// Created lazily by the Factory property and reused after that.
			/// </summary>
			private static OraRowMovementClause.NodeFactory factory;
			private const long uniqueKey = 639276723778430281L;

			/// <summary>
			/// The validation throws rather than returning false, so the ": null" branch never
			/// runs. The fields are set by the filler constructor.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			internal OraRowMovementClause(SqlEnableDisableKeyword state, SqlKeyword row, OraKeyword movement)
			: this(MemberValidation(state, row, movement) ? state : null, row, movement, 0)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlEnableDisableKeyword state, SqlKeyword row, OraKeyword movement)
			{
				string message = state == null ? "State" : (row == null ? "Row" : (movement == null ? "Movement" : null));
				if (message != null)
					throw new ArgumentNullException(message, "OraRowMovementClause must not contain null members.");
				return true;
			}

			/// <summary>
			/// The unchecked overload that the Serializer uses. The int is only there to give it a
			/// different signature.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowMovementClause(SqlEnableDisableKeyword state, SqlKeyword row, OraKeyword movement, int __filler)
			: base(0)
			{
				this.State = state;
				this.Row = row;
				this.Movement = movement;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			internal OraRowMovementClause(SqlEnableDisableKeyword state, SqlKeyword row, OraKeyword movement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(state, row, movement) ? state : null, row, movement)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowMovementClause(ref LocationInfo locationInfo, SqlEnableDisableKeyword state, SqlKeyword row, OraKeyword movement)
			: base(ref locationInfo, false)
			{
				this.State = state;
				this.Row = row;
				this.Movement = movement;
			}

			/// <summary>
			/// The error and raw-text constructors from here down leave all three children null.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowMovementClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected internal OraRowMovementClause(Sequence<PlainAtom> text)
			: base(text)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected internal OraRowMovementClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowMovementClause(PlainAtom node)
			: base(node)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int AstType
			{
				get
				{
					return OraConstants.RowMovementClause;
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				switch (index)
				{
					case 0:
						return slot.Fill((Atom)this.State);
					case 1:
						return slot.Fill((Atom)this.Row);
					case 2:
						return slot.Fill((Atom)this.Movement);
					default:
						throw new ArgumentException("Index out of bounds");
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int SlotCount
			{
				get
				{
					return 3;
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public static Factory<OraRowMovementClause, OraRowMovementClause.Builder> Factory
			{
				get
				{
					return (Factory<OraRowMovementClause, OraRowMovementClause.Builder>)OraRowMovementClause.factory ?? (OraRowMovementClause.factory = new OraRowMovementClause.NodeFactory());
				}
			}

			/// <summary>
			/// A null state keeps the current one. For example, Copy() returns the same three
			/// children, and Copy(k) swaps only State for k. TrackCopy links the new node to this
			/// one through the token source.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraRowMovementClause Copy(SqlEnableDisableKeyword state = null, ICopyTrackerTokenSource trackerTokenSource = null)
			{
				OraRowMovementClause oraRowMovementClause = OraEmit.Instance.CreateRowMovementClause(state == null ? this.State : state, this.Row, this.Movement);
            this.TrackCopy(oraRowMovementClause, trackerTokenSource);
				return oraRowMovementClause;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				// Each of the three children goes through the replacer context in slot order.
				return OraEmit.Instance.CreateRowMovementClause(ctx.Apply<SqlEnableDisableKeyword>(this.State), ctx.Apply<SqlKeyword>(this.Row), ctx.Apply<OraKeyword>(this.Movement));
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraRowMovementClause, OraRowMovementClause.Builder>
			{
				protected override OraRowMovementClause CreateErrorNode(ref LocationInfo location)
				{
					return new OraRowMovementClause(ref location);
				}

				protected override OraRowMovementClause CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraRowMovementClause(text);
				}

				public override OraRowMovementClause.Builder CreateBuilder(OraRowMovementClause node)
				{
					return new OraRowMovementClause.Builder(node);
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
			internal class Serializer : Compound.CompoundSerializer<OraRowMovementClause>
			{
				public override long Key
				{
					get
					{
						return OraRowMovementClause.uniqueKey;
					}
				}

				protected override void WriteChildren(OraRowMovementClause node, SerializerContext ctx)
				{
					// Write order State, Row, Movement must match the three Read calls in
					// CreateObject.
					ctx.Write<SqlEnableDisableKeyword>(node.State);
					ctx.Write<SqlKeyword>(node.Row);
					ctx.Write<OraKeyword>(node.Movement);
				}

				protected override OraRowMovementClause CreateObject(SerializerContext ctx)
				{
					// The unchecked filler constructor is used, so nulls read from the stream are
					// not rejected here.
					return new OraRowMovementClause((SqlEnableDisableKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<OraRowMovementClause>
			{
				/// <summary>
				/// Seeded from the origin's State, so a builder made from a node starts with that
				/// node's value.
				/// </summary>
				private SqlEnableDisableKeyword state;

				public Builder(OraRowMovementClause origin = null)
				: base(origin)
				{
					if (origin == null)
						return;
					this.state = origin.State;
				}

				public override int TypeId
				{
					get
					{
						return OraConstants.RowMovementClause;
					}
				}

				public SqlEnableDisableKeyword State
				{
					get
					{
						return this.state;
					}
					set
					{
						// Null is rejected only when there is no Origin. With an Origin, null is
						// allowed and Copy then keeps the origin's State.
						if ((object)this.Origin == null && (object)value == null)
							throw new ArgumentNullException("value", "State value can't be null.");
						this.state = value;
						this.SetModified();
					}
				}

				protected override OraRowMovementClause BuildImpl()
				{
					// With an Origin, the current state goes to Copy, where null means keep the
					// original.
					if ((object)this.Origin != null)
						return this.Origin.Copy(this.state, this.CopyTrackerToken);
					try
					{
						// Without an Origin, only State and comments reach OraEmit. A
						// null-argument failure is rethrown as the builder's missing-member
						// exception.
						return OraEmit.Instance.RowMovementClause(this.state, this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		
}
