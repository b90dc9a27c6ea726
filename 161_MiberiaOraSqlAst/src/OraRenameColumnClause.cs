/*
 * Holds a parsed rename-column clause as an immutable node with five children, in this order: the
 * keyword nodes Rename and Column, the old name, the keyword To and the new name. The internal
 * constructors reject null children before the protected constructors assign the fields. The error
 * constructors build a node without children. GetSlot and SlotCount expose the children by index,
 * and Replace and Copy rebuild the node through OraEmit. The Serializer writes and reads the five
 * children in one fixed order. The Builder lets callers change only the two names, then either
 * copies its origin node or asks OraEmit for a new clause.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	
	/// <summary>
	/// Identifies a OraRenameColumnClause node.
	/// </summary>
	public class OraRenameColumnClause : OraColumnClauses
	{
		/// <summary>
		/// Each child is set once in a constructor; a validated node has all five non-null, while
		/// error nodes leave them null.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Rename;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Column;
		public readonly Miberia.AnsiSql.AST.SqlName OldName;
		public readonly Miberia.AnsiSql.AST.SqlKeyword To;
		public readonly Miberia.AnsiSql.AST.SqlName NewName;

		/// <summary>
		/// Represents the node name.
		/// </summary>
		public const string NodeName = "RenameColumnClause";

		/// <summary>
		/// Returned as the Serializer's Key, so it ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723778287794L;
		
		/// <summary>
		/// Runs MemberValidation inside the chained call, so the check happens before any field is
		/// assigned; the method returns true or throws, so rename always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRenameColumnClause(Miberia.AnsiSql.AST.SqlKeyword rename, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName oldName, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName newName)
			: this(MemberValidation(rename, column, oldName, to, newName) ? rename : null, column, oldName, to, newName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword rename, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName oldName, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName newName)
		{
			// Reports only the first null child in declaration order: if Column and NewName are
			// both null, the exception names Column.
			var emptyMemberName = 
				rename is null ? nameof(Rename) :
				column is null ? nameof(Column) :
				oldName is null ? nameof(OldName) :
				to is null ? nameof(To) :
				newName is null ? nameof(NewName) :
				null;
			if (emptyMemberName != null)
			{
				throw new System.ArgumentNullException(emptyMemberName, nameof(OraRenameColumnClause) + " must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler argument only tells this overload apart from the validating one; it
		/// does no null check and is what the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRenameColumnClause(Miberia.AnsiSql.AST.SqlKeyword rename, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName oldName, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName newName, int __filler)
			: base(0)
		{
			Rename = rename;
			Column = column;
			OldName = oldName;
			To = to;
			NewName = newName;
		}

		[ExcludeFromCodeCoverage]
		internal OraRenameColumnClause(Miberia.AnsiSql.AST.SqlKeyword rename, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName oldName, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName newName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(rename, column, oldName, to, newName) ? rename : null, column, oldName, to, newName)
		{
		}

		/// <summary>
		/// Passing false to the base constructor marks this located node as not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRenameColumnClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword rename, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName oldName, Miberia.AnsiSql.AST.SqlKeyword to, Miberia.AnsiSql.AST.SqlName newName)
			: base(ref locationInfo, false)
		{
			Rename = rename;
			Column = column;
			OldName = oldName;
			To = to;
			NewName = newName;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraRenameColumnClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraRenameColumnClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Builds an error node at a location with no children; NodeFactory uses it when parsing
		/// fails.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRenameColumnClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraRenameColumnClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.RenameColumnClause; } }

		/// <summary>
		/// Index 0 to 4 follows the child order, so index 2 is OldName; any other index throws, and
		/// SlotCount must stay 5 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0 : return slot.Fill(Rename);
				case 1 : return slot.Fill(Column);
				case 2 : return slot.Fill(OldName);
				case 3 : return slot.Fill(To);
				case 4 : return slot.Fill(NewName);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		/// <summary>
		/// Created on first read of Factory and then reused.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraRenameColumnClause, OraRenameColumnClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRenameColumnClause, OraRenameColumnClause.Builder>
		{
			protected override OraRenameColumnClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraRenameColumnClause(ref location);
			}

			protected override OraRenameColumnClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRenameColumnClause(text);
			}

			public override OraRenameColumnClause.Builder CreateBuilder(OraRenameColumnClause node)
			{
				return new OraRenameColumnClause.Builder(node);
			}
		}

		/// <summary>
		/// Only the two names can be replaced; a null argument keeps the current name, so Copy can
		/// never clear one. The keywords are always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRenameColumnClause Copy(Miberia.AnsiSql.AST.SqlName oldName = null, Miberia.AnsiSql.AST.SqlName newName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var oraRenameColumnClause_copy = OraEmit.Instance.CreateRenameColumnClause(Rename, Column, oldName ?? OldName, To, newName ?? NewName);
			// Lets the optional token source record that the new node came from this one.
			TrackCopy(oraRenameColumnClause_copy, trackerTokenSource);
			return oraRenameColumnClause_copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every child through the replacer context in slot order and rebuilds the node
			// from the results.
			return OraEmit.Instance.CreateRenameColumnClause(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Rename), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Column), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(OldName), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(To), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(NewName));
		}

		/// <summary>
		/// The Export attribute lets MEF discover this class as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRenameColumnClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraRenameColumnClause node, SerializerContext ctx)
			{
				ctx.Write(node.Rename);
				ctx.Write(node.Column);
				ctx.Write(node.OldName);
				ctx.Write(node.To);
				ctx.Write(node.NewName);
			}

			protected override OraRenameColumnClause CreateObject(SerializerContext ctx)
			{
				// The five reads must match the order of WriteChildren, since each value is cast
				// to the type expected at that position.
				return new OraRenameColumnClause((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRenameColumnClause>
		{
			/// <summary>
			/// Copies only the two names from origin; the keyword children are reached later
			/// through Origin.Copy.
			/// </summary>
			public Builder(OraRenameColumnClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.oldName.Value = origin.OldName;
					this.newName.Value = origin.NewName;
				}
			}
			public override int TypeId { get { return OraConstants.RenameColumnClause; } }

			Member<Miberia.AnsiSql.AST.SqlName> oldName;

			public Miberia.AnsiSql.AST.SqlName OldName
			{
				get { return this.oldName.Value; }
				// Rejects null at once, so a name cannot be cleared through this property.
				set { this.oldName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(OldName)} value can't be null."), this); }
			}

			/// <summary>
			/// Returns a nested builder for the old name from the given factory, tied to the
			/// oldName member.
			/// </summary>
			public TBuilder GetOldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref oldName);
			}

			public void SetOldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.oldName.SetBuilder(builder, this);
			}
						
			/// <summary>
			/// Exposes the oldName member by reference through a proxy, so callers can read or
			/// replace it in place.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetOldNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.oldName);
			}

			Member<Miberia.AnsiSql.AST.SqlName> newName;

			public Miberia.AnsiSql.AST.SqlName NewName
			{
				get { return this.newName.Value; }
				set { this.newName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(NewName)} value can't be null."), this); }
			}

			public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref newName);
			}

			public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.newName.SetBuilder(builder, this);
			}
						
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNewNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.newName);
			}

			/// <summary>
			/// With an origin, builds a copy that keeps the origin's keywords; without one, OraEmit
			/// builds the whole clause from the two names and the collected Comments.
			/// </summary>
			protected override OraRenameColumnClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.oldName.GetValue(), this.newName.GetValue(), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.RenameColumnClause(this.oldName.GetValue(), this.newName.GetValue(), Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// A null name reaching OraEmit is rethrown as the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
