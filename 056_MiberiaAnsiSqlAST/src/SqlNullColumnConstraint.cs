/*
 * Models a column constraint that reads as NULL or NOT NULL. Which one depends only on whether the
 * optional Not keyword is present; the required Null keyword and the inherited optional name
 * definition complete the node. The three children (name definition, Not, Null) keep one fixed
 * order, which GetSlot, the serializer, Replace and Copy all follow. Nodes come from three routes:
 * the internal constructors, which validate; the serializer, which rebuilds through the
 * unvalidated protected constructor; or the nested Builder, which either copies an origin node or
 * emits a fresh one through SqlEmit.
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
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// SqlNullColumnConstraint node type.
	/// </summary>
	[CategoryAttribute("DDL Content")]
	public class SqlNullColumnConstraint : SqlColumnConstraint, IDynamicGrammarElement {

		/// <summary>
		/// Present for NOT NULL and empty for plain NULL; the grammar element and the constraint
		/// type below both turn on this one check.
		/// </summary>
		[Compound.After("NameDefinition")]
		public readonly Option<SqlNotKeywordBase> Not;
		/// <summary>
		/// Required keyword; MemberValidation rejects null here on the internal construction paths.
		/// </summary>
		public readonly SqlKeyword Null;

		public const string NodeName = "NullColumnConstraint";

		static NodeFactory factory;

		/// <summary>
		/// Returned by the nested Serializer's Key property to tie serialized data to this node
		/// type.
		/// </summary>
		const long uniqueKey = 639276723485378642L;
		/// <summary>
		/// Example: a constraint without Not yields "NULL COLUMN", and one with Not yields "NOT
		/// NULL COLUMN"; elementsContext is not consulted.
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
		{
			if(!Not.HasValue)
			{
				return "NULL COLUMN";
			}
			return "NOT NULL COLUMN";
		}

		/// <summary>
		/// Uses the same test as GetGrammarElement: no Not gives SqlConstraintType.Null, a present
		/// Not gives NotNull.
		/// </summary>
		public override SqlConstraintType GetConstraintType()
		{
			if (!Not.HasValue)
			{
				return SqlConstraintType.Null;
			}
			return SqlConstraintType.NotNull;
		}

		/// <summary>
		/// Either throws ArgumentNullException naming the Null member or returns true, so it can
		/// sit in a conditional inside a constructor initializer and run before the base
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword @null)
		{
			string nullNodeName = null == @null ? "Null" : null;
			if (null != nullNodeName) {
				throw new ArgumentNullException(nullNodeName, "SqlNullColumnConstraint must not contain null members."); 
			}
			return true;
		}

		/// <summary>
		/// Because MemberValidation never returns false, the default branch is never taken and
		/// nameDefinition passes through unchanged; the conditional only forces the check to run
		/// first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNullColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, Option<SqlNotKeywordBase> @not, SqlKeyword @null) : this(MemberValidation(@null) ? nameDefinition : default, @not, @null, 0) { }

		/// <summary>
		/// Same check as above, but keeps the caller's source location by chaining to the
		/// LocationInfo constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNullColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, Option<SqlNotKeywordBase> @not, SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null) ? nameDefinition : default, @not, @null) { }

		/// <summary>
		/// Unvalidated constructor; the int parameter only separates this overload from the
		/// internal one with the same leading parameters, and the base receives a literal 0 rather
		/// than __filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNullColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, Option<SqlNotKeywordBase> @not, SqlKeyword @null, int __filler)
			:
			base(nameDefinition, 0)
		{
			Not = @not;
			Null = @null;
		}

		[ExcludeFromCodeCoverage]
		protected SqlNullColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, Option<SqlNotKeywordBase> @not, SqlKeyword @null)
			:
			base(ref locationInfo, nameDefinition)
		{
			Not = @not;
			Null = @null;
		}

		/// <summary>
		/// The error and text constructors below assign no children, so Not stays at its default
		/// and Null stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNullColumnConstraint(ref LocationInfo locationInfo, bool isError)
			:
			base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal SqlNullColumnConstraint(Sequence<PlainAtom> text)
			:
			base(text)
		{ }

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode for a location; it always marks the node as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlNullColumnConstraint(ref LocationInfo locationInfo)
			:
			base(ref locationInfo, isError: true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlNullColumnConstraint(PlainAtom node)
			:
		 	base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return  SqlConstants.NullColumnConstraint;
			}
		}

		/// <summary>
		/// Index 0 is the name definition, 1 the Not option and 2 the Null keyword; any other index
		/// throws, so SlotCount must stay at 3 in step with these cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return NameDefinition.Fill(ref slot);
				case 1: return Not.Fill(ref slot);
				case 2: return slot.Fill(Null);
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

		/// <summary>
		/// The factory is created on first access and kept in the static field for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlNullColumnConstraint, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlNullColumnConstraint, Builder>
		{
			protected override SqlNullColumnConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new SqlNullColumnConstraint(ref location);
			}

			protected override SqlNullColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlNullColumnConstraint(text);
			}

			public override SqlNullColumnConstraint.Builder CreateBuilder(SqlNullColumnConstraint node)
			{
				return new SqlNullColumnConstraint.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlNullColumnConstraint> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order (name definition, Not, Null) must match the read order in
			/// CreateObject, since values are read back by position.
			/// </summary>
			protected override void WriteChildren(SqlNullColumnConstraint node, SerializerContext ctx)
			{
				node.NameDefinition.Serialize(ctx);
				node.Not.Serialize(ctx);
				ctx.Write(node.Null);
			}

			/// <summary>
			/// Goes through the filler constructor, so no MemberValidation runs on deserialized
			/// data.
			/// </summary>
			protected override SqlNullColumnConstraint CreateObject(SerializerContext ctx)
			{
				return new SqlNullColumnConstraint(
					Option<SqlConstraintNameDefinition>.Read(ctx),
					Option<SqlNotKeywordBase>.Read(ctx),
					(SqlKeyword)ctx.Read (),
					0);
			}
		}

		/// <summary>
		/// Passes null for not, so a copy made through the base-class hook keeps this node's Not
		/// option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
			=> this.Copy(nameDefinition, null, trackerTokenSource);

		/// <summary>
		/// A null argument keeps the current value; to drop Not, pass an Option without a value
		/// rather than null. The Null keyword is always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlNullColumnConstraint Copy(
			Option<SqlConstraintNameDefinition>? nameDefinition = null
			,
			Option<SqlNotKeywordBase>? not = null
			,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = SqlEmit.Instance.CreateNullColumnConstraint(
				(nameDefinition ?? this.NameDefinition)
				,
				(not ?? this.Not)
				,
				this.Null
			);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}
		/// <summary>
		/// Emits a new node with the replacer applied to every child, including the Null keyword
		/// that Copy never changes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			SqlEmit.Instance.CreateNullColumnConstraint(
				ctx.Apply(this.NameDefinition)
				,
				ctx.Apply(this.Not)
				,
				ctx.Apply(this.Null)
			);

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlNullColumnConstraint>
		{
			BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
			BaseBuilder.Member<SqlNotKeywordBase> not;
			/// <summary>
			/// Seeds only the members the origin actually has; an origin without Not leaves the not
			/// member unset.
			/// </summary>
			public Builder(SqlNullColumnConstraint origin = null)
				: base(origin)
			{
				if (null != origin)
				{
					if (origin.NameDefinition.HasValue)
					{
						this.nameDefinition.Value = origin.NameDefinition.Value;
					}
					if (origin.Not.HasValue)
					{
						this.not.Value = origin.Not.Value;
					}
				}

			}


			public override int TypeId
            {
                get { return SqlConstants.NullColumnConstraint; }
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
			public SqlNotKeywordBase Not { get => this.not.Value; set => this.not.SetValue(value, this); }
			public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNotKeywordBase
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.not);
			public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlNotKeywordBase
				=> this.not.SetBuilder(builder, this);
			public MemberProxy<SqlNotKeywordBase> GetNotSlot() =>
				CreateMemberProxy<Builder, SqlNotKeywordBase>(this, static builder => ref builder.not);
			/// <summary>
			/// Builds a SqlNullColumnConstraint.
			/// </summary>
			protected override SqlNullColumnConstraint BuildImpl()
			{
				// With an origin, both builder members are wrapped as options and passed to Copy,
				// so they always replace the origin's. For each member a child builder's Build
				// result wins over the stored value, and the origin's Null keyword is kept.
				if (null != Origin) {
					return Origin.Copy(
						nameDefinition: Option.New<SqlConstraintNameDefinition>((nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? nameDefinition.Value)
						,
						not: Option.New<SqlNotKeywordBase>((not.Builder as IBuilder<SqlNotKeywordBase>)?.Build() ?? not.Value)
						,
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				// Without an origin, SqlEmit makes the node from the members and the builder's
				// comments; an ArgumentNullException from a missing member becomes the builder's
				// missing-member exception.
				try {
					return SqlEmit.Instance.NullColumnConstraint(
						(nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? nameDefinition.Value
						,
						(not.Builder as IBuilder<SqlNotKeywordBase>)?.Build() ?? not.Value
						,
						this.Comments
					);
				} catch (ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
