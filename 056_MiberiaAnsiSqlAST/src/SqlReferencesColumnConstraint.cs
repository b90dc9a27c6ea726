/*
 * Models a column constraint that carries a references specification and always reports itself as
 * a foreign-key constraint. Besides the inherited optional name definition, the specification is
 * its only child, and it is required. Nodes are made through validated internal constructors, an
 * unvalidated constructor used by the serializer, or a Builder that either copies an origin or
 * emits a new node through SqlEmit. The slots, the serializer and Replace all visit the name
 * definition before the specification.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// SqlReferencesColumnConstraint node type.
	/// </summary>
	[CategoryAttribute("DDL Content")]
	[GrammarElementAttribute("REFERENCES COLUMN")]
	public class SqlReferencesColumnConstraint : SqlColumnConstraint {
		/// <summary>
		/// Required child; both MemberValidation and the Builder's setter refuse null.
		/// </summary>
		public readonly SqlReferencesSpecification ReferencesSpecification;

		public const string NodeName = "ReferencesColumnConstraint";

		static NodeFactory factory;

		/// <summary>
		/// Key that the nested Serializer reports to tie serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723485380518L;
		/// <summary>
		/// Fixed result: every instance reports ForeignKey, whatever the specification contains.
		/// </summary>
		public override SqlConstraintType GetConstraintType()
		{
			return SqlConstraintType.ForeignKey;
		}

		/// <summary>
		/// Throws ArgumentNullException naming ReferencesSpecification or returns true, which lets
		/// the constructors below run the check inside their initializer before the base
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlReferencesSpecification referencesSpecification)
		{
			string referencesSpecificationNodeName = null == referencesSpecification ? "ReferencesSpecification" : null;
			if (null != referencesSpecificationNodeName) {
				throw new ArgumentNullException(referencesSpecificationNodeName, "SqlReferencesColumnConstraint must not contain null members."); 
			}
			return true;
		}

		/// <summary>
		/// Because MemberValidation can't return false, nameDefinition always passes through; the
		/// conditional exists only to force the check first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlReferencesColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlReferencesSpecification referencesSpecification) : this(MemberValidation(referencesSpecification) ? nameDefinition : default, referencesSpecification, 0) { }

		[ExcludeFromCodeCoverage]
		internal SqlReferencesColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlReferencesSpecification referencesSpecification, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(referencesSpecification) ? nameDefinition : default, referencesSpecification) { }

		/// <summary>
		/// Skips validation; the int only distinguishes this overload and is not forwarded, since
		/// the base gets a literal 0. The serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlReferencesColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlReferencesSpecification referencesSpecification, int __filler)
			:
			base(nameDefinition, 0)
		{
			this.ReferencesSpecification = referencesSpecification;
		}

		[ExcludeFromCodeCoverage]
		protected SqlReferencesColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, SqlReferencesSpecification referencesSpecification)
			:
			base(ref locationInfo, nameDefinition)
		{
			this.ReferencesSpecification = referencesSpecification;
		}

		[ExcludeFromCodeCoverage]
		protected SqlReferencesColumnConstraint(ref LocationInfo locationInfo, bool isError)
			:
			base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal SqlReferencesColumnConstraint(Sequence<PlainAtom> text)
			:
			base(text)
		{ }

		/// <summary>
		/// Error-node constructor used by NodeFactory; ReferencesSpecification stays null on this
		/// and the other error and text constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlReferencesColumnConstraint(ref LocationInfo locationInfo)
			:
			base(ref locationInfo, isError: true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlReferencesColumnConstraint(PlainAtom node)
			:
		 	base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return  SqlConstants.ReferencesColumnConstraint;
			}
		}

		/// <summary>
		/// Slot 0 is the optional name definition and slot 1 the specification; any other index
		/// throws, so SlotCount must stay at 2 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return NameDefinition.Fill(ref slot);
				case 1: return slot.Fill(ReferencesSpecification);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// NodeFactory instance created on first access and kept in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlReferencesColumnConstraint, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlReferencesColumnConstraint, Builder>
		{
			protected override SqlReferencesColumnConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new SqlReferencesColumnConstraint(ref location);
			}

			protected override SqlReferencesColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlReferencesColumnConstraint(text);
			}

			public override SqlReferencesColumnConstraint.Builder CreateBuilder(SqlReferencesColumnConstraint node)
			{
				return new SqlReferencesColumnConstraint.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlReferencesColumnConstraint> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			/// <summary>
			/// The specification is written after the name definition, and CreateObject reads them
			/// back in that same order.
			/// </summary>
			protected override void WriteChildren(SqlReferencesColumnConstraint node, SerializerContext ctx)
			{
				node.NameDefinition.Serialize(ctx);
				ctx.Write(node.ReferencesSpecification);
			}

			/// <summary>
			/// Rebuilds through the filler constructor, so no MemberValidation runs on deserialized
			/// data.
			/// </summary>
			protected override SqlReferencesColumnConstraint CreateObject(SerializerContext ctx)
			{
				return new SqlReferencesColumnConstraint(
					Option<SqlConstraintNameDefinition>.Read(ctx),
					(SqlReferencesSpecification)ctx.Read (),
					0);
			}
		}

		/// <summary>
		/// The base hook supplies only a name definition; passing null for the specification keeps
		/// this node's one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
			=> this.Copy(nameDefinition, null, trackerTokenSource);

		/// <summary>
		/// A null argument keeps the current value, so the specification can be swapped but not
		/// removed through Copy. Example: Copy(trackerTokenSource: t) yields a node with the same
		/// name definition and specification, tracked against t.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReferencesColumnConstraint Copy(
			Option<SqlConstraintNameDefinition>? nameDefinition = null
			,
			SqlReferencesSpecification referencesSpecification = null
			,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = SqlEmit.Instance.CreateReferencesColumnConstraint(
				(nameDefinition ?? this.NameDefinition)
				,
				referencesSpecification ?? this.ReferencesSpecification
			);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}
		/// <summary>
		/// Emits a fresh node from the replacer's result for each of the two children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			SqlEmit.Instance.CreateReferencesColumnConstraint(
				ctx.Apply(this.NameDefinition)
				,
				ctx.Apply(this.ReferencesSpecification)
			);

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlReferencesColumnConstraint>
		{
			BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
			BaseBuilder.Member<SqlReferencesSpecification> referencesSpecification;
			/// <summary>
			/// The name definition is copied only when the origin has one, but the origin's
			/// specification is copied in every case.
			/// </summary>
			public Builder(SqlReferencesColumnConstraint origin = null)
				: base(origin)
			{
				if (null != origin) {
					if (origin.NameDefinition.HasValue) {
						this.nameDefinition.Value = origin.NameDefinition.Value;
					}

					this.referencesSpecification.Value = origin.ReferencesSpecification;
				}

			}


			public override int TypeId
            {
                get { return SqlConstants.ReferencesColumnConstraint; }
            }

            public SqlConstraintNameDefinition NameDefinition { get => this.nameDefinition.Value; set => this.nameDefinition.SetValue(value, this); }
			public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlConstraintNameDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.nameDefinition);
			public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlConstraintNameDefinition
				=> this.nameDefinition.SetBuilder(builder, this);
			public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot() =>
				CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, static builder => ref builder.nameDefinition);
			/// <summary>
			/// Setting null throws ArgumentNullException at once rather than at build time.
			/// </summary>
			public SqlReferencesSpecification ReferencesSpecification { get => this.referencesSpecification.Value; set => this.referencesSpecification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReferencesSpecification value can't be null."), this); }
			public TBuilder GetReferencesSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlReferencesSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.referencesSpecification);
			/// <summary>
			/// Shortcut that uses the specification's own Factory, so callers need not supply one.
			/// </summary>
			public SqlReferencesSpecification.Builder GetReferencesSpecificationBuilder() =>
				this.GetReferencesSpecificationBuilder(SqlReferencesSpecification.Factory);
			public void SetReferencesSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlReferencesSpecification
				=> this.referencesSpecification.SetBuilder(builder, this);
			public MemberProxy<SqlReferencesSpecification> GetReferencesSpecificationSlot() =>
				CreateMemberProxy<Builder, SqlReferencesSpecification>(this, static builder => ref builder.referencesSpecification);
			/// <summary>
			/// Builds a SqlReferencesColumnConstraint.
			/// </summary>
			protected override SqlReferencesColumnConstraint BuildImpl()
			{
				// With an origin, the builder's name definition replaces the origin's, with a
				// child builder's Build result taking precedence over the stored value. The
				// specification comes from GetValue on its member rather than from that
				// builder-or-value fallback.
				if (null != Origin) {
					return Origin.Copy(
						nameDefinition: Option.New<SqlConstraintNameDefinition>((nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? nameDefinition.Value)
						,
						referencesSpecification: referencesSpecification.GetValue()
						,
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				// SqlEmit.ReferencesColumnConstraint takes the specification first and the name
				// definition second, the reverse of the constructors. An ArgumentNullException
				// from an unset required member becomes the builder's missing-member exception.
				try {
					return SqlEmit.Instance.ReferencesColumnConstraint(
						referencesSpecification.GetValue()
						,
						(nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? nameDefinition.Value
					);
				} catch (ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
