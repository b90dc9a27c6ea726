/*
 * Models one table constraint definition as a syntax-tree node holding an optional constraint
 * name, a required table constraint and a sequence of constraint characteristics, all stored in
 * readonly fields. Instances come from the internal constructors, which null-check the two
 * required members, from NodeFactory for error nodes, from the Serializer, or from the nested
 * Builder. The Builder either copies an origin node or emits a new one through SqlEmit. GetSlot,
 * WriteChildren and CreateObject all handle the three children in the same order: name, table
 * constraint, characteristics.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.AnsiSql.AST
{
	public class SqlTableConstraintDefinition : SqlTableElement
	{
		/// <summary>
		/// Held as an Option, so a definition can have no constraint name; the two members below
		/// are the ones MemberValidation requires to be non-null.
		/// </summary>
		public readonly Option<SqlConstraintNameDefinition> ConstraintNameDefinition;
		public readonly SqlTableConstraint TableConstraint;
		public readonly Sequence<ISqlConstraintCharacteristics> ConstraintCharacteristics;
		
		
		public const string NodeName = @"TableConstraintDefinition";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723486501101L;
		
		/// <summary>
		/// Throws ArgumentNullException, naming the field, when a required member is null, and
		/// otherwise returns true. It returns a bool so constructors can call it inside their
		/// chained this(...) argument list, where no statements may run first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlTableConstraint tableConstraint, Sequence<ISqlConstraintCharacteristics> constraintCharacteristics)
		{
			if (tableConstraint is null)
			{
				throw new ArgumentNullException(nameof(TableConstraint), "SqlTableConstraintDefinition must not contain null members.");
			}
			if (constraintCharacteristics is null)
			{
				throw new ArgumentNullException(nameof(ConstraintCharacteristics), "SqlTableConstraintDefinition must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The ternary always yields constraintNameDefinition, because MemberValidation either
		/// returns true or throws. The trailing 0 only selects the overload that takes __filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableConstraintDefinition(Option<SqlConstraintNameDefinition> constraintNameDefinition, SqlTableConstraint tableConstraint, Sequence<ISqlConstraintCharacteristics> constraintCharacteristics) : this(MemberValidation(tableConstraint, constraintCharacteristics) ? constraintNameDefinition : default, tableConstraint, constraintCharacteristics, 0) { }

		/// <summary>
		/// Validates the same way as the constructor above, then chains to the location-aware
		/// constructor, which passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTableConstraintDefinition(Option<SqlConstraintNameDefinition> constraintNameDefinition, SqlTableConstraint tableConstraint, Sequence<ISqlConstraintCharacteristics> constraintCharacteristics, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableConstraint, constraintCharacteristics) ? constraintNameDefinition : default, tableConstraint, constraintCharacteristics) { }

		/// <summary>
		/// __filler only sets this signature apart from the others. This constructor does no null
		/// checks, and CreateObject calls it directly with deserialized children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTableConstraintDefinition(Option<SqlConstraintNameDefinition> constraintNameDefinition, SqlTableConstraint tableConstraint, Sequence<ISqlConstraintCharacteristics> constraintCharacteristics, int __filler) : base(0)
		{
			this.ConstraintNameDefinition = constraintNameDefinition;
			this.TableConstraint = tableConstraint;
			this.ConstraintCharacteristics = constraintCharacteristics;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlTableConstraintDefinition(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> constraintNameDefinition, SqlTableConstraint tableConstraint, Sequence<ISqlConstraintCharacteristics> constraintCharacteristics) : base(ref locationInfo, false)
		{
			this.ConstraintNameDefinition = constraintNameDefinition;
			this.TableConstraint = tableConstraint;
			this.ConstraintCharacteristics = constraintCharacteristics;
		}
		
		/// <summary>
		/// Sets no members, so all three fields keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTableConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Used by NodeFactory to build an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlTableConstraintDefinition(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Used by NodeFactory for error nodes at a location. It passes isError true, unlike the
		/// constructor above, which lets the caller choose.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlTableConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlTableConstraintDefinition(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Miberia.AnsiSql.AST.SqlConstants.TableConstraintDefinition;
			}
		}
		
		/// <summary>
		/// Maps child index 0 to the name, 1 to the table constraint and 2 to the characteristics,
		/// matching SlotCount. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return this.ConstraintNameDefinition.Fill(ref slot);
				case 1:
					return slot.Fill(this.TableConstraint);
				case 2:
					return this.ConstraintCharacteristics.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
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
		public static Factory<SqlTableConstraintDefinition, Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field. Later calls reuse the
				// same instance.
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// The name parameter is a nullable Option, so leaving it out keeps the current name, while
		/// passing an empty Option replaces it. For the other two members, null means keep the
		/// current value. The new node is then registered with TrackCopy under the given token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTableConstraintDefinition Copy(Option<SqlConstraintNameDefinition>? constraintNameDefinition = default, SqlTableConstraint tableConstraint = default, Sequence<ISqlConstraintCharacteristics> constraintCharacteristics = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = SqlEmit.Instance.CreateTableConstraintDefinition(constraintNameDefinition.HasValue ? constraintNameDefinition.Value : this.ConstraintNameDefinition,  tableConstraint ?? this.TableConstraint,  constraintCharacteristics ?? this.ConstraintCharacteristics);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>
		/// Rebuilds the node from each child after ctx.Apply has run on it. The children are passed
		/// in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateTableConstraintDefinition(
				ctx.Apply(this.ConstraintNameDefinition), 
				ctx.Apply(this.TableConstraint), 
				ctx.Apply(this.ConstraintCharacteristics));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlTableConstraintDefinition, Builder>
		{
			protected override SqlTableConstraintDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new SqlTableConstraintDefinition(ref location);
			}
		
			protected override SqlTableConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlTableConstraintDefinition(text);
			}
			
			public override Builder CreateBuilder(SqlTableConstraintDefinition node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Exported as ISerializerDelegate. The Key property identifies this node type in
		/// serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlTableConstraintDefinition>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
		
			/// <summary>
			/// This write order must match the read order in CreateObject, or deserialization would
			/// assign children to the wrong members.
			/// </summary>
			protected override void WriteChildren (SqlTableConstraintDefinition node, SerializerContext ctx)
			{
				node.ConstraintNameDefinition.Serialize(ctx);
				ctx.Write(node.TableConstraint);
				node.ConstraintCharacteristics.Serialize(ctx);
			}
		
			/// <summary>
			/// Reads the name, the table constraint and the characteristics in that order. It uses
			/// the filler constructor, so the children read here are not null-checked.
			/// </summary>
			protected override SqlTableConstraintDefinition CreateObject (SerializerContext ctx)
			{
				return new SqlTableConstraintDefinition(
					Option<SqlConstraintNameDefinition>.Read(ctx),
					(SqlTableConstraint)ctx.Read(),
					Sequence<ISqlConstraintCharacteristics>.Read(ctx),
					0);
			}
		}
		
		/// <summary>
		/// Accumulates edits to a node, either as plain values or as nested child builders, and
		/// produces the node in BuildImpl.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlTableConstraintDefinition>
		{
			private Member<SqlConstraintNameDefinition> constraintNameDefinition;
			private Member<SqlTableConstraint> tableConstraint;
			private Sequence<ISqlConstraintCharacteristics> constraintCharacteristics;
			private SequenceBuilder<ISqlConstraintCharacteristics> constraintCharacteristicsBuilder;
			
			/// <summary>
			/// With no origin the builder starts empty. With an origin, the name is copied only if
			/// present, so an absent name leaves that member unset.
			/// </summary>
			public Builder(SqlTableConstraintDefinition origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.ConstraintNameDefinition.HasValue)
						constraintNameDefinition.Value = origin.ConstraintNameDefinition.Value;
					tableConstraint.Value =  origin.TableConstraint;
					constraintCharacteristics =  origin.ConstraintCharacteristics;
				}
			}
		
			public override int TypeId
			{
				get
				{
					return Miberia.AnsiSql.AST.SqlConstants.TableConstraintDefinition;
				}
			}
			
			
			public SqlConstraintNameDefinition ConstraintNameDefinition
			{
				get
				{
					return constraintNameDefinition.Value;
				}
				set
				{
					constraintNameDefinition.SetValue(value, this);
				}
			}
			
			public TBuilder GetConstraintNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlConstraintNameDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref constraintNameDefinition);
			}
			
			public void SetConstraintNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlConstraintNameDefinition
			{
				constraintNameDefinition.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameDefinitionSlot() {
				return CreateMemberProxy(this, (b) => ref b.constraintNameDefinition);
			}
				
			public SqlTableConstraint TableConstraint
			{
				get
				{
					return tableConstraint.Value;
				}
				set
				{
					// Rejects null at once, because the node requires a table constraint.
					tableConstraint.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableConstraint value can't be null."), this);
				}
			}
			
			public TBuilder GetTableConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTableConstraint
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref tableConstraint);
			}
			
			public void SetTableConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlTableConstraint
			{
				tableConstraint.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlTableConstraint> GetTableConstraintSlot() {
				return CreateMemberProxy(this, (b) => ref b.tableConstraint);
			}
				
			/// <summary>
			/// Created on first access from the current sequence. Once it exists, BuildImpl uses
			/// its result instead of the plain field.
			/// </summary>
			public SequenceBuilder<ISqlConstraintCharacteristics> ConstraintCharacteristicsBuilder
			{
				get
				{
					return constraintCharacteristicsBuilder ??
							(constraintCharacteristicsBuilder = CreateSequenceBuilder(constraintCharacteristics));
				}
			}
		
			public Sequence<ISqlConstraintCharacteristics> ConstraintCharacteristics
			{
				get
				{
					return constraintCharacteristics;
				}
				set
				{
					// The builder is discarded so that a later BuildImpl uses this newly assigned
					// sequence rather than the stale builder's contents.
					constraintCharacteristics = value;
					SetModified();
					constraintCharacteristicsBuilder = null;
				}
			}
			
			/// <summary>
			/// Each member prefers its nested builder's result over its stored value. With an
			/// origin, the node is produced through Copy with the builder's CopyTrackerToken.
			/// Otherwise SqlEmit creates it from scratch, taking the table constraint as its first
			/// argument.
			/// </summary>
			protected override SqlTableConstraintDefinition BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
							Option.New(constraintNameDefinition.Builder?.Build() ?? constraintNameDefinition.Value), 
							tableConstraint.GetValue(), 
							constraintCharacteristicsBuilder?.Build() ?? constraintCharacteristics, 
							base.CopyTrackerToken
						);
						
				// A null required member raises ArgumentNullException. Here it is turned into the
				// exception that GetMissingMemberException builds, which reports the unset member.
				try
				{
					return SqlEmit.Instance.TableConstraintDefinition(tableConstraint.GetValue(), constraintNameDefinition.Builder?.Build() ?? constraintNameDefinition.Value, constraintCharacteristicsBuilder?.Build() ?? constraintCharacteristics);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
