/*
 * Represents a column constraint node in the ANSI SQL syntax tree, whose only child is an optional
 * constraint name definition. New nodes come from SqlEmit, reached directly or through Copy,
 * through Replace during tree rewriting, or through the nested Builder. The Serializer writes and
 * reads that one child under a fixed type key. GetConstraintType and CopyColumnConstraint are
 * virtual, so derived constraint kinds can report their own type and copy their own members.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	[ExcludeFromCodeCoverage]
	public class SqlColumnConstraint : SqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
	{
		/// <summary>
		/// Empty when the constraint has no name. The field is readonly, so any change goes through
		/// Copy or the Builder and yields a new node.
		/// </summary>
		public readonly Option<SqlConstraintNameDefinition> NameDefinition;
		public const string NodeName = "ColumnConstraint";
		static NodeFactory factory;
		
		/// <summary>
		/// Fixed key that the Serializer reports to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723485268768L;
		
		/// <summary>
		/// Always reports the highest OptionPriority for this constraint among column definition
		/// options.
		/// </summary>
		public OptionPriority GetOutputPriority()
		{
			return OptionPriority.Highest;
		}

		/// <summary>
		/// Base column constraints report Default; derived constraint kinds can override this.
		/// </summary>
		public virtual SqlConstraintType GetConstraintType() { return SqlConstraintType.Default; }

		/// <summary>
		/// Public entry point that routes to the virtual CopyColumnConstraint, so a derived node's
		/// override is the one that runs.
		/// </summary>
		public SqlColumnConstraint Copy(
			Option<SqlConstraintNameDefinition>? nameDefinition = default(Option<SqlConstraintNameDefinition>?),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			return CopyColumnConstraint(
				nameDefinition: nameDefinition,
				trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// When no nameDefinition is passed, this node's value is kept; a supplied Option replaces
		/// it. The new node comes from SqlEmit and is handed to TrackCopy with the token source
		/// before it is returned.
		/// </summary>
		protected virtual SqlColumnConstraint CopyColumnConstraint(
			Option<SqlConstraintNameDefinition>? nameDefinition,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			var result = SqlEmit.Instance.CreateColumnConstraint(nameDefinition: (nameDefinition.HasValue ? nameDefinition.Value : this.NameDefinition));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// This node has no required members to check, so it returns true and the constructors
		/// below pass nameDefinition through unchanged.
		/// </summary>
		static bool MemberValidation()
		{
			string missingMember = null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "SqlColumnConstraint must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Validation runs inside the chained argument, because a constructor initializer cannot
		/// run statements before it delegates.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition) : this(MemberValidation() ? nameDefinition : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal SqlColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? nameDefinition : default) { }

		/// <summary>
		/// The __filler argument only makes this signature distinct from the validating overloads.
		/// The Serializer calls it to build nodes without running MemberValidation.
		/// </summary>
		protected SqlColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, int __filler)
			: base(0)
		{
			this.NameDefinition = nameDefinition;
		}

		protected SqlColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition)
			: base(ref locationInfo, false)
		{
			this.NameDefinition = nameDefinition;
		}


		/// <summary>
		/// Error-node constructors leave NameDefinition at its default value.
		/// </summary>
		protected SqlColumnConstraint(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <summary>
		/// NodeFactory uses this and the location overload below to build error nodes from raw text
		/// or from a location.
		/// </summary>
		protected internal SqlColumnConstraint(Sequence<PlainAtom> text) : base(text) { }

		protected internal SqlColumnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SqlColumnConstraint(PlainAtom node) : base(node) { }

		protected override int AstType => SqlConstants.ColumnConstraint;

		/// <summary>
		/// Slot 0 is filled by the Option itself, so an absent name is handled inside Fill. Any
		/// other index throws, which matches SlotCount 1.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return (NameDefinition.Fill(ref slot));
			}
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 1;

		

		/// <summary>
		/// Created on first access and cached in the static field.
		/// </summary>
		public static Factory<SqlColumnConstraint, Builder> Factory => factory ?? (factory = new NodeFactory());

		
		/// <summary>
		/// Rebuilds the node from ctx.Apply over the name definition, so the replacer can
		/// substitute that child.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateColumnConstraint(
				nameDefinition: ctx.Apply(this.NameDefinition));
		}

		/// <summary>
		/// Supplies error nodes and Builders to the shared Factory base.
		/// </summary>
		private class NodeFactory : Factory<SqlColumnConstraint, Builder>
		{
			protected override SqlColumnConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new SqlColumnConstraint(ref location);
			}
			
			protected override SqlColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlColumnConstraint(text);
			}

			public override Builder CreateBuilder(SqlColumnConstraint node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as a serializer delegate, so it can be discovered at runtime.
		/// </summary>
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlColumnConstraint>
		{
			public override long Key
			{
				get { return SqlColumnConstraint.uniqueKey; }
			}

			/// <summary>
			/// Writes the single child; CreateObject must read it back in the same order.
			/// </summary>
			protected override void WriteChildren(SqlColumnConstraint node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.NameDefinition.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized nodes skip MemberValidation.
			/// </summary>
			protected override SqlColumnConstraint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlColumnConstraint(
					nameDefinition: Option<SqlConstraintNameDefinition>.Read(ctx),
					__filler: 0);
			}
		}

		/// <summary>
		/// Mutable editor that starts from an existing node's values and produces a new node in
		/// BuildImpl.
		/// </summary>
		public class Builder : CompoundBuilder<SqlColumnConstraint>
		{
			private BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
			
			public Builder(SqlColumnConstraint origin = null)
				: base(origin)
			{
				// Only a present name definition is loaded; an absent one leaves the member unset.
				if (origin != null)
				{
					if (origin.NameDefinition.HasValue)
					{
						nameDefinition.Value = origin.NameDefinition.Value;
					}
				}
			}

			public override int TypeId => SqlConstants.ColumnConstraint;

			public SqlConstraintNameDefinition NameDefinition
			{
				get => nameDefinition.Value;
				set => nameDefinition.SetValue(value, this);
			}

			public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlConstraintNameDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref nameDefinition);
			}
			
			public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlConstraintNameDefinition
			{
				nameDefinition.SetBuilder(builder, this);
			}

			public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
			{
				return CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, x => ref x.nameDefinition);
			}

			/// <summary>
			/// With an origin, the result is a Copy of that origin, so its derived type and copy
			/// tracking carry over. A pending child builder takes precedence over the stored value.
			/// Without an origin, a fresh node is built, and any ArgumentNullException from SqlEmit
			/// is rethrown through GetMissingMemberException.
			/// </summary>
			protected override SqlColumnConstraint BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						nameDefinition:Zenletia.Common.AST.Option.New<SqlConstraintNameDefinition>(nameDefinition.Builder?.Build() ?? nameDefinition.Value),
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.ColumnConstraint(
							nameDefinition:nameDefinition.Builder?.Build() ?? nameDefinition.Value);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}

			}
		}
	}
}
