/*
 * Defines an immutable syntax-tree node for a clause made of three keywords: a return keyword, an
 * updated-all keyword and a rows keyword. The internal constructors check the members through
 * MemberValidation and then chain to protected constructors that store the fields, while the error
 * constructors build placeholder nodes from a location or from atom text. GetSlot, SlotCount and
 * the nested Serializer all visit the three children in the same fixed order. Copy and Replace
 * rebuild the node through OraEmit.Instance, and the nested Builder edits only UpdatedAll, either
 * copying an origin node or emitting a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraReturnRowClause : OraCompound
	{
		public readonly SqlKeyword Return;
		public readonly OraUpdatedAllKeyword UpdatedAll;
		public readonly SqlKeyword Rows;

		public const String NodeName = "ReturnRowClause";
		static NodeFactory factory;
		const long uniqueKey = 639276723780680589L;
		[ExcludeFromCodeCoverage]
		internal OraReturnRowClause(SqlKeyword @return, OraUpdatedAllKeyword updatedAll, SqlKeyword rows)
			: this(MemberValidation(@return, updatedAll, rows) ? @return : null, updatedAll, rows, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @return, OraUpdatedAllKeyword updatedAll, SqlKeyword rows)
		{
			string err;
			if(@return == null) {
				err = "Return";
			} else if(updatedAll == null) {
				err = "UpdatedAll";
			} else if(rows == null) {
				err = "Rows";
			} else {
				return true;
			}
			throw new ArgumentNullException(err, "OraReturnRowClause must not contain null members.");
		}
		/// <summary>
		/// The unused int only tells this overload apart from the validating internal one with the
		/// same three members, so callers reaching it skip the null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReturnRowClause(SqlKeyword @return, OraUpdatedAllKeyword updatedAll, SqlKeyword rows, int __filler)
			: base(0)
		{
			this.Return = @return;
			this.UpdatedAll = updatedAll;
			this.Rows = rows;
		}
		/// <summary>
		/// Same validation as the location-free overload, then stores the members together with the
		/// given location as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraReturnRowClause(SqlKeyword @return, OraUpdatedAllKeyword updatedAll, SqlKeyword rows, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@return, updatedAll, rows) ? @return : null, updatedAll, rows)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraReturnRowClause(ref LocationInfo locationInfo, SqlKeyword @return, OraUpdatedAllKeyword updatedAll, SqlKeyword rows)
			: base(ref locationInfo, false)
		{
			this.Return = @return;
			this.UpdatedAll = updatedAll;
			this.Rows = rows;
		}
		[ExcludeFromCodeCoverage]
		protected OraReturnRowClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraReturnRowClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Passes isError as true, which makes this the location-based error node that NodeFactory
		/// creates.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraReturnRowClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraReturnRowClause(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.ReturnRowClause;
			}
		}
		/// <summary>
		/// Index 0 is Return, 1 is UpdatedAll and 2 is Rows, matching SlotCount; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) {
				case 0:
					return slot.Fill(Return);
				case 1:
					return slot.Fill(UpdatedAll);
				case 2:
					return slot.Fill(Rows);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<OraReturnRowClause, OraReturnRowClause.Builder> Factory
		{
			get
			{
				// The factory is created on first access and the same instance is returned after
				// that.
				return factory ?? (factory = new NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraReturnRowClause>
		{
			public override long Key { get { return OraReturnRowClause.uniqueKey; } }
			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(OraReturnRowClause node, SerializerContext ctx)
			{
				ctx.Write(node.Return);
				ctx.Write(node.UpdatedAll);
				ctx.Write(node.Rows);
			}
			protected override OraReturnRowClause CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated filler constructor, so deserialized members are not
				// null-checked here.
				return new OraReturnRowClause((SqlKeyword)ctx.Read(), (OraUpdatedAllKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public OraReturnRowClause Copy(OraUpdatedAllKeyword updatedAll = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null updatedAll means "keep the current one", so Copy can never clear it; Return
			// and Rows are always carried over from this node.
			var node = OraEmit.Instance.CreateReturnRowClause ( this.Return, updatedAll == null ? this.UpdatedAll : updatedAll, this.Rows);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through ctx.Apply before a new node is emitted.
			return OraEmit.Instance.CreateReturnRowClause(ctx.Apply(Return), ctx.Apply(UpdatedAll), ctx.Apply(Rows));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraReturnRowClause, OraReturnRowClause.Builder>
		{
			protected override OraReturnRowClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraReturnRowClause(ref location);
			}
			protected override OraReturnRowClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraReturnRowClause(text);
			}
			public override OraReturnRowClause.Builder CreateBuilder(OraReturnRowClause node)
			{
				return new OraReturnRowClause.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraReturnRowClause>
		{
			/// <summary>
			/// UpdatedAll is the only member this builder tracks; Return and Rows come from the
			/// origin or from the emitter.
			/// </summary>
			OraUpdatedAllKeyword updatedAll;
			public Builder(OraReturnRowClause origin = null)
				: base(origin)
			{
				if(origin != null) {
					this.updatedAll = origin.UpdatedAll;
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.ReturnRowClause;
				}
			}
			public OraUpdatedAllKeyword UpdatedAll
			{
				get {
					return this.updatedAll;
				}
				set
				{
					// Null is accepted only when editing an origin, because Copy then falls back
					// to the origin's value; a builder with no origin rejects it.
					if(Origin == null && value == null) {
						throw new ArgumentNullException("value", "UpdatedAll value can't be null.");
					}
					
					this.updatedAll = value;
					this.SetModified();
				}
			}
			protected override OraReturnRowClause BuildImpl()
			{
				if(this.Origin != null) {
					// When there is an origin, the node is rebuilt by copying it with the current
					// updatedAll and the tracker token.
					return this.Origin.Copy ( this.updatedAll, this.CopyTrackerToken);
				}
				try {
					// Without an origin, the node is emitted from updatedAll and the collected
					// comments, and a null-member failure is converted by
					// GetMissingMemberException.
					return OraEmit.Instance.ReturnRowClause( updatedAll, this.Comments);
				} catch(ArgumentNullException exception) {
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
