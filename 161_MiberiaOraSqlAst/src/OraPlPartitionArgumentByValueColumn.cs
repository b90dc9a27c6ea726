/*
 * Represents the value-column form of a partition argument as an immutable syntax node. The node
 * holds a keyword, an opening parenthesis, a column expression and a closing parenthesis. The
 * internal constructors reject any null member, while error nodes come from the nested factory.
 * GetSlot and SlotCount expose the four children by position for generic traversal, and the
 * serializer writes and reads them in that same order. Copy and Replace rebuild the node through
 * OraEmit, and the nested Builder lets only the column change before building.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.Ora.Sql.Ast;

using Sql = Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// OraPlPartitionArgumentByValueColumn → Value Lpar SqlExpr Rpar
	/// </summary>
	public class OraPlPartitionArgumentByValueColumn : OraPlPartitionArgumentByValue
	{
		public readonly Sql::SqlKeyword Value;
		public readonly Sql::SqlPunctuator Lpar;
		public readonly Sql::SqlExpr Column;
		public readonly Sql::SqlPunctuator Rpar;
		public const string NodeName = "PlPartitionArgumentByValueColumn";
		/// <summary>
		/// Returned as the Key of the nested serializer, tying serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723780551630L;

		#region AST Factory
		/// <summary>
		/// Created lazily by the Factory property on first access and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlPartitionArgumentByValueColumn, Builder>
		{
			protected override OraPlPartitionArgumentByValueColumn CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlPartitionArgumentByValueColumn(ref location);
			}
			
			protected override OraPlPartitionArgumentByValueColumn CreateErrorNode(Sequence<PlainAtom> list)
			{
				return new OraPlPartitionArgumentByValueColumn(list);
			}
			
			public override Builder CreateBuilder(OraPlPartitionArgumentByValueColumn value)
			{
				return new Builder(value);
			}
		}



		/// <summary>
		/// Return a reference to the true AST node factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlPartitionArgumentByValueColumn, Builder> Factory
		{
			get
			{
				if (factory == null)
				{
					factory = new NodeFactory();
				}
				return factory;
			}
		}
		#endregion

		/// <summary>
		/// Validation runs inside the constructor initializer. MemberValidation either throws or
		/// returns true, so the conditional always passes value through unchanged and never
		/// substitutes null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentByValueColumn
(Sql::SqlKeyword value, Sql::SqlPunctuator lpar, Sql::SqlExpr column, Sql::SqlPunctuator rpar) : this(MemberValidation(value, lpar, column, rpar) ? value : null, lpar, column, rpar, 0)
		{
		}

		/// <summary>
		/// Checks members in declaration order and throws ArgumentNullException naming the first
		/// null one; for example, a null lpar together with a null rpar reports Lpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Sql::SqlKeyword value, Sql::SqlPunctuator lpar, Sql::SqlExpr column, Sql::SqlPunctuator rpar)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(Value), $"{nameof(OraPlPartitionArgumentByValueColumn)} must not contain null members.");
			if (lpar == null)
				throw new ArgumentNullException(nameof(Lpar), $"{nameof(OraPlPartitionArgumentByValueColumn)} must not contain null members.");
			if (column == null)
				throw new ArgumentNullException(nameof(Column), $"{nameof(OraPlPartitionArgumentByValueColumn)} must not contain null members.");
			if (rpar == null)
				throw new ArgumentNullException(nameof(Rpar), $"{nameof(OraPlPartitionArgumentByValueColumn)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns members without validation, and the serializer's CreateObject uses this path, so
		/// deserialized nodes are not null-checked. The unused int only distinguishes this
		/// signature from the validating internal constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Needed for controlled construction")]
		protected OraPlPartitionArgumentByValueColumn(Sql::SqlKeyword value, Sql::SqlPunctuator lpar, Sql::SqlExpr column, Sql::SqlPunctuator rpar, int __filler) // Non public discriminator
			:
			base(0)
		{
			this.Value = value;
			this.Lpar = lpar;
			this.Column = column;
			this.Rpar = rpar;
		}
		
		/// <summary>
		/// Applies the same validation as the four-argument constructor, but records the given
		/// source location and marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentByValueColumn(Sql::SqlKeyword value, Sql::SqlPunctuator lpar, Sql::SqlExpr column, Sql::SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(value, lpar, column, rpar) ? value : null, lpar, column, rpar)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPlPartitionArgumentByValueColumn(ref LocationInfo locationInfo, Sql::SqlKeyword value, Sql::SqlPunctuator lpar, Sql::SqlExpr column, Sql::SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Value = value;
			this.Lpar = lpar;
			this.Column = column;
			this.Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPlPartitionArgumentByValueColumn(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory uses this error-node constructor and the one below it; neither assigns the
		/// four members, so they stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlPartitionArgumentByValueColumn(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlPartitionArgumentByValueColumn(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPartitionArgumentByValueColumn(PlainAtom node) : base(node)
		{
		}

		/// <summary>
		/// Returns the type of the AST Node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.PlPartitionArgumentByValueColumn;
			}
		}

		/// <summary>
		/// Slot positions follow the grammar order Value, Lpar, Column, Rpar. Any index outside 0
		/// to 3 throws, and SlotCount must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				return slot.Fill(this.Value);
				case 1:
				return slot.Fill(this.Lpar);
				case 2:
				return slot.Fill(this.Column);
				case 3:
				return slot.Fill(this.Rpar);
				default:
				throw new ArgumentException("Index out of bounds");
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

		/// <summary>
		/// Creates a copy of this node, replacing the given members.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public OraPlPartitionArgumentByValueColumn Copy(Sql::SqlExpr column = default(Sql::SqlExpr), ICopyTrackerTokenSource trackerTokenSource = null)
        {
			// A null column keeps the current one, so Copy cannot clear the column, and the
			// keyword and parentheses always come from this node. TrackCopy then links the clone
			// to this node through the optional token source.
			var clone = OraEmit.Instance.CreatePlPartitionArgumentByValueColumn(this.Value, this.Lpar, (column ?? this.Column), this.Rpar);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }
	
		/// <summary>
		/// Applies the replacer context to each of the four members in slot order and emits a fresh
		/// node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlPartitionArgumentByValueColumn(ctx.Apply(this.Value), ctx.Apply(this.Lpar), ctx.Apply(this.Column), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlPartitionArgumentByValueColumn>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject; changing one without the
			/// other shifts every member on deserialization.
			/// </summary>
			protected override void WriteChildren(OraPlPartitionArgumentByValueColumn node, SerializerContext ctx)
			{
				ctx.Write(node.Value);
				ctx.Write(node.Lpar);
				ctx.Write(node.Column);
				ctx.Write(node.Rpar);
			}

			protected override OraPlPartitionArgumentByValueColumn CreateObject(SerializerContext ctx)
			{
				return new OraPlPartitionArgumentByValueColumn((Sql::SqlKeyword)ctx.Read(), (Sql::SqlPunctuator)ctx.Read(), (Sql::SqlExpr)ctx.Read(), (Sql::SqlPunctuator)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlPartitionArgumentByValueColumn>
		{
			/// <summary>
			/// Seeds the builder from an existing node by copying only its column, the single
			/// member the builder can edit.
			/// </summary>
			public Builder(OraPlPartitionArgumentByValueColumn origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.column.Value = origin.Column;
				}
			}

			public override int TypeId => OraConstants.PlPartitionArgumentByValueColumn;

			#region Builder members
			private BaseBuilder.Member<Sql::SqlExpr> column;
			public Sql::SqlExpr Column
			{
				get
				{
					return this.column.Value;
				}
				set
				{
					// Rejects null at once, so a missing column surfaces at assignment rather than
					// at build time.
					this.column.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Column value can't be null."), this);
				}
			}
			public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Sql::SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.column);
			}
			public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Sql::SqlExpr
			{
				this.column.SetBuilder(builder, this);
			}
			public MemberProxy<Sql::SqlExpr> GetColumnSlot()
			{
				return CreateMemberProxy<OraPlPartitionArgumentByValueColumn.Builder, Sql::SqlExpr>(this, (Builder builder) => ref builder.column);
			}
			#endregion

			/// <summary>
			/// With an origin, builds by copying it with the builder's column and keeps the
			/// origin's keyword and parentheses. Without one, only the column and the collected
			/// comments go to OraEmit. An ArgumentNullException from that call is rethrown as the
			/// builder's missing-member exception.
			/// </summary>
			protected override OraPlPartitionArgumentByValueColumn BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.column.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.PlPartitionArgumentByValueColumn(this.column.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
