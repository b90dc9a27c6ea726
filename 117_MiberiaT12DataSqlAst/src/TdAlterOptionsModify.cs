/*
 * Represents the MODIFY form of an ALTER TABLE option as an immutable syntax-tree node. It holds a
 * required MODIFY keyword and check-constraint definition, plus an optional CONSTRAINT keyword and
 * name. The internal constructors validate the required members and then chain to protected
 * constructors that only assign fields. The serializer and error constructors bypass that
 * validation. Copy, Replace and the Builder all produce new nodes through TdEmit, while GetSlot
 * and the serializer expose the four children in one fixed order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdAlterOptionsModify: TdAlterTableAlterOptions
	{
		/// <summary>
		/// Required by the validating constructors; Copy and Replace carry it over, and the Builder
		/// has no setter for it.
		/// </summary>
		public readonly SqlKeyword Modify;

		/// <summary>
		/// Copy and the Builder treat this as a flag: true maps to the shared Keyword.Constraint
		/// and false to an empty option.
		/// </summary>
		public readonly Option< SqlKeyword > Constraint;

		public readonly Option< SqlName > Name;

		public readonly SqlCheckConstraintDefinition CheckNode;

		/// <summary>
		/// Declared with new, so it hides the base type's NodeName rather than overriding it.
		/// </summary>
		public new const string NodeName = "AlterOptionsModify";

		/// <summary>
		/// Created on the first read of the Factory property and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the serializer's Key, which pairs this type with its CompoundSerializer.
		/// </summary>
		private const long uniqueKey = 639276723623403470L;

		#region Construction
		
		/// <summary>
		/// A constructor initializer cannot hold statements, so validation runs inside the argument
		/// expression. MemberValidation either throws or returns true, so the ternary always passes
		/// modify through. The trailing 0 selects the non-validating protected overload.
		/// </summary>
		internal TdAlterOptionsModify(SqlKeyword modify, Option<SqlKeyword> constraint, Option<SqlName> name, SqlCheckConstraintDefinition checkNode):
			this((MemberValidation(modify, checkNode)) ? modify : null, constraint, name, checkNode, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword modify, SqlCheckConstraintDefinition checkNode)
		{
			// Modify is checked first, so if both Modify and CheckNode are null the exception
			// names Modify.
			var missingMemberName = modify == null? nameof(Modify) : checkNode == null? nameof(CheckNode) : null;

			if(missingMemberName != null)
			{
				throw new System.ArgumentNullException(missingMemberName, "TdAlterOptionsModify must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this overload a signature distinct from the internal
		/// validating one; fields are stored without any null check.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAlterOptionsModify(SqlKeyword modify, Option<SqlKeyword> constraint, Option<SqlName> name, SqlCheckConstraintDefinition checkNode, int __filler)
			 : base(0)
		{
			this.Modify = modify;
			this.Constraint = constraint;
			this.Name = name;
			this.CheckNode = checkNode;
		}

		/// <summary>
		/// Same validation as the plain internal constructor, but it also forwards source location
		/// to the base, which receives false as its error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAlterOptionsModify(SqlKeyword modify, Option<SqlKeyword> constraint, Option<SqlName> name, SqlCheckConstraintDefinition checkNode, ref LocationInfo locationInfo):
			this(ref locationInfo, (MemberValidation(modify, checkNode)) ? modify : null, constraint, name, checkNode)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAlterOptionsModify(ref LocationInfo locationInfo, SqlKeyword modify, Option<SqlKeyword> constraint, Option<SqlName> name, SqlCheckConstraintDefinition checkNode)
			 : base(ref locationInfo, false)
		{
			this.Modify = modify;
			this.Constraint = constraint;
			this.Name = name;
			this.CheckNode = checkNode;
		}

		/// <summary>
		/// Leaves all four members at their defaults; it is used only with an explicit error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAlterOptionsModify(ref LocationInfo locationInfo, bool isError)
			 : base(ref locationInfo, isError)
		{
		}

		#endregion

		#region Error constructors
		
		/// <summary>
		/// Builds an error node from raw text, leaving every member unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdAlterOptionsModify(Sequence<PlainAtom> text):
			base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdAlterOptionsModify(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAlterOptionsModify(PlainAtom node):
			base(node)
		{
		}

		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.AlterOptionsModify; } }

		/// <summary>
		/// Slot indexes 0 to 3 follow the same order as SlotCount, Replace and the serializer.
		/// Optional members fill through Option.Fill, and any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.Modify);
				case 1: return this.Constraint.Fill(ref slot);
				case 2: return this.Name.Fill(ref slot);
				case 3: return slot.Fill(this.CheckNode);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdAlterOptionsModify, TdAlterOptionsModify.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current value, and Modify is always kept. For example,
		/// Copy(constraint: false) returns a node with an empty Constraint and the same Name and
		/// CheckNode. Passing an empty Option for name clears Name.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterOptionsModify Copy(bool? constraint = null, Option<SqlName>? name = null, SqlCheckConstraintDefinition checkNode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateAlterOptionsModify(
				Modify,
				constraint == null? Constraint : constraint.Value? global::Miberia.AnsiSql.AST.Keyword.Constraint: Option.Empty,
				name == null? Name : name.Value,
				checkNode ?? CheckNode
				);

			// Records the link from this node to the copy using the optional tracker token source.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through the replacer context, and the results are re-emitted in
			// slot order.
			return TdEmit.Instance.CreateAlterOptionsModify(	ctx.Apply(Modify),
					ctx.Apply(Constraint),
					ctx.Apply(Name),
					ctx.Apply(CheckNode)
					);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAlterOptionsModify, TdAlterOptionsModify.Builder>
		{
			protected override TdAlterOptionsModify CreateErrorNode(ref LocationInfo location)
			{
				return new TdAlterOptionsModify(ref location);
			}

			protected override TdAlterOptionsModify CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAlterOptionsModify(text);
			}

			/// <summary>
			/// Seeds the builder from an existing node, so later edits start from that node's
			/// values.
			/// </summary>
			public override TdAlterOptionsModify.Builder CreateBuilder(TdAlterOptionsModify node) { return new TdAlterOptionsModify.Builder(node); }
		}

		#region Serialization

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAlterOptionsModify>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Must write in exactly the order CreateObject reads: Modify, Constraint, Name, then
			/// CheckNode.
			/// </summary>
			protected override void WriteChildren(TdAlterOptionsModify node, SerializerContext ctx)
			{
				ctx.Write(node.Modify);
				node.Constraint.Serialize(ctx);
				node.Name.Serialize(ctx);
				ctx.Write(node.CheckNode);
			}

			protected override TdAlterOptionsModify CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes skip the null validation.
				return new TdAlterOptionsModify(
					(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read( ctx ),
					Option<SqlName>.Read( ctx ),
					(SqlCheckConstraintDefinition)ctx.Read(),
					0);
			}
		}

		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder< TdAlterOptionsModify >
		{
			/// <summary>
			/// Three states: null means the origin's value is kept, true adds CONSTRAINT, and false
			/// removes it.
			/// </summary>
			private bool? constraint;

			private Member<SqlName> name;

			private Member<SqlCheckConstraintDefinition> checkNode;

			public Builder(TdAlterOptionsModify origin = null)
				: base(origin)
			{
				if(origin !=null)
				{
					// Set only when the origin has the keyword; otherwise it stays null, which
					// Copy treats as keep unchanged.
					if(origin.Constraint.HasValue)
					{
						constraint = origin.Constraint.HasValue;
					}

					if(origin.Name.HasValue)
					{
						name.Value = origin.Name.Value;
					}

					// Copied unconditionally, because CheckNode is a required member.
					checkNode.Value = origin.CheckNode;
				}
			}

			public override int TypeId { get { return TdConstants.AlterOptionsModify; } }

			public bool? Constraint { get {	return this.constraint; }
				set { this.constraint = value; SetModified(); }
			}

			/// <summary>
			/// Gets/Sets the Name property of type <see cref="SqlName"/>.
			/// </summary>
			public SqlName Name { get { return this.name.Value; }
				set { this.name.SetValue(value, this); }
			}

			/// <summary>
			/// Gets or creates a <see cref="IBuilder"/> for the <see cref="Name"/> property.
			/// </summary>
			/// <param name="factory">The factory used to create the builder.</param>
			/// <returns>The current instance of the <see cref="IBuilder"/> associated with the property.</returns>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName 
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.name);
			}

			/// <summary>
			/// Sets the <see cref="Name"/> property builder.
			/// </summary>
			/// <param name="builder">The builder to set.</param>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a <see cref="MemberProxy{SqlName}"/> for the <see cref="Name"/> slot.
			/// </summary>
			public MemberProxy< SqlName > GetNameSlot()
			{
				return CreateMemberProxy<TdAlterOptionsModify.Builder, SqlName>(this, builder => ref builder.name);
			}

			/// <summary>
			/// Gets/Sets the CheckNode property of type <see cref="SqlCheckConstraintDefinition"/>.
			/// </summary>
			public SqlCheckConstraintDefinition CheckNode { get { return this.checkNode.Value; }
				// Null is rejected here, not deferred until Build.
				set { this.checkNode.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), nameof(CheckNode) + " value can't be null."), this); }
			}

			/// <summary>
			/// Gets or creates a <see cref="IBuilder"/> for the <see cref="CheckNode"/> property.
			/// </summary>
			/// <param name="factory">The factory used to create the builder.</param>
			/// <returns>The current instance of the <see cref="IBuilder"/> associated with the property.</returns>
			public TBuilder GetCheckNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlCheckConstraintDefinition 
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.checkNode);
			}

			/// <summary>
			/// Sets the <see cref="CheckNode"/> property builder.
			/// </summary>
			/// <param name="builder">The builder to set.</param>
			public void SetCheckNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlCheckConstraintDefinition
			{
				this.checkNode.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets a <see cref="MemberProxy{SqlCheckConstraintDefinition}"/> for the <see cref="CheckNode"/> slot.
			/// </summary>
			public MemberProxy< SqlCheckConstraintDefinition > GetCheckNodeSlot()
			{
				return CreateMemberProxy<TdAlterOptionsModify.Builder, SqlCheckConstraintDefinition>(this, builder => ref builder.checkNode);
			}

			/// <summary>
			/// A nested builder, when one is set, takes precedence over the stored value for both
			/// Name and CheckNode.
			/// </summary>
			protected override TdAlterOptionsModify BuildImpl()
			{
				// When there is an origin, the node is built by copying it, so Modify and any
				// unset constraint flag come from the origin.
				if(Origin != null)
				{
					return Origin.Copy(
						this.constraint,
						Option.New<SqlName>( this.name.Builder != null? this.name.Builder.Build() : this.name.Value ),
						this.checkNode.Builder != null? this.checkNode.Builder.Build() : this.checkNode.Value,
						this.CopyTrackerToken
					);
				}

				// Without an origin, a null required member surfaces as ArgumentNullException from
				// TdEmit, and GetMissingMemberException converts it into the builder's
				// missing-member error.
				try
				{
				return TdEmit.Instance.AlterOptionsModify(
					this.constraint,
					this.name.Builder != null? this.name.Builder.Build() : this.name.Value,
					this.checkNode.Builder != null? this.checkNode.Builder.Build() : this.checkNode.Value,
					Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
