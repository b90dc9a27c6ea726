/*
 * Defines the abstract-syntax node for a GROUP element, which has three required literal
 * attributes (NAME, ORDER, TYPE) and two optional ones (DESCRIPTION, EXPRESSION). ReadFrom parses
 * the element from XML and WriteTo writes it back. The constructors, slots, Copy and Replace let
 * the tree framework visit and rebuild the node. The nested Serializer stores the same five
 * members in a fixed order, and the nested Builder edits members one at a time before producing a
 * new node through Copy or the emitter.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using ast = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcGroup : InfPcCompound
	{
		public readonly InfPcLiteral Name;

		public readonly Option<InfPcLiteral> Description;

		public readonly InfPcLiteral Order;

		public readonly InfPcLiteral Type;

		public readonly Option<InfPcLiteral> Expression;

		public const string NodeName = "Group";

		private static NodeFactory factory;

		/// <summary>
		/// Identifies this node type to the Serializer through its Key property.
		/// </summary>
		private const long uniqueKey = 639276723730766127L;

		/// <summary>
		/// Returns after the reader has moved past the whole element, whether it was empty or had
		/// children.
		/// </summary>
		public static InfPcGroup ReadFrom(XmlReader reader)
		{
			InfPcLiteral name = null;
			InfPcLiteral description = null;
			InfPcLiteral order = null;
			InfPcLiteral type = null;
			InfPcLiteral expression = null;
			// Each attribute is turned into a literal before its name is checked, and any
			// attribute outside the five known ones stops parsing with an exception.
			for ( int i = 0 ; i < reader.AttributeCount ; i++ ) {
				reader.MoveToAttribute(i);
				InfPcLiteral opt = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch ( reader.Name ) {
					case "NAME":
						name= opt;
						break;
					case "DESCRIPTION":
						description= opt;
						break;
					case "ORDER":
						order= opt;
						break;
					case "TYPE":
						type= opt;
						break;
					case "EXPRESSION":
						expression= opt;
						break;
					default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// The optional attributes stay null here, and they are wrapped as empty options below.
			if ( name == null ) throw new InvalidOperationException("Required attribute NAME not found");
			if ( order == null ) throw new InvalidOperationException("Required attribute ORDER not found");
			if ( type == null ) throw new InvalidOperationException("Required attribute TYPE not found");
			// Returns from the attribute list to the element so that IsEmptyElement and Read act
			// on the element itself.
			reader.MoveToElement();
			// Child nodes are read and thrown away one by one until the closing tag, so content
			// nested inside a group is not kept.
			if ( ! reader.IsEmptyElement ) {
				reader.Read();
				while ( reader.NodeType != XmlNodeType.EndElement ) reader.Skip();
				reader.ReadEndElement();
			} else reader.Read();
			Option<InfPcLiteral> descriptionVal = (description != null ? (Option<InfPcLiteral>)(description) : Option<InfPcLiteral>.Empty);
			Option<InfPcLiteral> expressionVal = (expression != null ? (Option<InfPcLiteral>)(expression) : Option<InfPcLiteral>.Empty);
			// The emitter's Group takes its arguments as name, order, type, description,
			// expression, which is not the field order.
			return InfPcEmit.Instance.Group(name, order, type, (InfPcLiteral)descriptionVal, (InfPcLiteral)expressionVal);
		}

		/// <summary>
		/// Writes required attributes first and optional ones only when present, with no child
		/// content, which matches what ReadFrom accepts apart from the element name "GROUP".
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("GROUP");
			writer.WriteAttributeString("NAME", Name.Value.AsString());
			writer.WriteAttributeString("ORDER", Order.Value.AsString());
			writer.WriteAttributeString("TYPE", Type.Value.AsString());
			Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
			Expression.IfSome(expr => writer.WriteAttributeString("EXPRESSION", expr.Value.AsString()));
			writer.WriteEndElement();
		}

		/// <summary>
		/// A constructor initializer cannot contain statements, so MemberValidation runs inside the
		/// argument expression: it either throws or returns true, which passes name through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcGroup(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral order, InfPcLiteral type, Option<InfPcLiteral> expression)
			: this(MemberValidation(name, order , type)?name:null, description, order , type, expression, 0)
		{}

		/// <summary>
		/// Reports only the first null in the order Name, Order, Type. For example, with name set
		/// but order and type null, the exception's parameter name is "Order".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral name, InfPcLiteral order, InfPcLiteral type)
		{
			var paramName = name == null?
				"Name":order == null?
				"Order":type == null?
				"Type" : null;
			if(paramName != null)
				throw new ArgumentNullException(paramName, "InfPcGroup must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int parameter gives this constructor a signature distinct from the internal
		/// five-argument one. It assigns members without null checks and is the one the Serializer
		/// calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcGroup(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral order, InfPcLiteral type, Option<InfPcLiteral> expression, int __filler)
			: base(0)
		{
			Name = name;
			Description = description;
			Order = order;
			Type = type;
			Expression = expression;
		}

		[ExcludeFromCodeCoverage]
		internal InfPcGroup(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral order, InfPcLiteral type, Option<InfPcLiteral> expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name, order , type) ? name : null , description, order , type, expression)
		{}

		[ExcludeFromCodeCoverage]
		protected InfPcGroup(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral order, InfPcLiteral type, Option<InfPcLiteral> expression)
			: base(ref locationInfo ,false)
		{
			Name = name;
			Description = description;
			Order = order;
			Type = type;
			Expression = expression;
		}

		/// <summary>
		/// The error-node constructors below carry only location or raw text and leave all five
		/// member fields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcGroup(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal InfPcGroup(Sequence<PlainAtom> text)
			: base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal InfPcGroup(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected InfPcGroup(PlainAtom node)
			: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return InfPcConstants.Group;
			}
		}

		/// <summary>
		/// Slot indexes 0 to 4 follow field declaration order, and the optional members fill their
		/// slot through their Option. SlotCount must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Name);
				case 1:
					return Description.Fill(ref slot);
				case 2:
					return slot.Fill(Order);
				case 3:
					return slot.Fill(Type);
				case 4:
					return Expression.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<InfPcGroup, Builder> Factory {
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps the current member. The Option parameters are nullable so a caller
		/// can pass an explicit empty option to clear a member: Copy(order: x) keeps the other four
		/// members, while Copy(description: Option&lt;InfPcLiteral&gt;.Empty) drops the
		/// description.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcGroup Copy(
			InfPcLiteral name = null,
			Option<InfPcLiteral>? description = null,
			InfPcLiteral order = null,
			InfPcLiteral type = null,
			Option<InfPcLiteral>? expression = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = InfPcEmit.Instance.CreateGroup(
				name: name ?? Name,
				description: description == null ? Description : description.Value,
				order: order ?? Order,
				type: type ?? Type,
				expression: expression == null ? Expression : expression.Value)
				;
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Rebuilds the node from each member after the replacer context has been applied to it,
		/// and keeps the same member order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateGroup(
				name: ctx.Apply(Name),
				description: ctx.Apply(Description),
				order: ctx.Apply(Order),
				type: ctx.Apply(Type),
				expression: ctx.Apply(Expression))
			;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcGroup, Builder>
		{
			protected override InfPcGroup CreateErrorNode(ref LocationInfo location)
				=> new InfPcGroup(ref location);

			protected override InfPcGroup CreateErrorNode(Sequence<PlainAtom> text)
				=> new InfPcGroup(text);

			public override Builder CreateBuilder(InfPcGroup node)
				=> new Builder(node);
		}

		/// <summary>
		/// The Export attribute makes this serializer discoverable as an ISerializerDelegate
		/// through composition.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<InfPcGroup>
		{
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order Name, Description, Order, Type, Expression must match the read order
			/// in CreateObject, or members would be restored into the wrong fields.
			/// </summary>
			protected override void WriteChildren(InfPcGroup node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				node.Description.Serialize(ctx);
				ctx.Write(node.Order);
				ctx.Write(node.Type);
				node.Expression.Serialize(ctx);
			}

			/// <summary>
			/// Uses the unchecked constructor, so required members read back as null are not
			/// rejected here.
			/// </summary>
			protected override InfPcGroup CreateObject(SerializerContext ctx)
			{
				return new InfPcGroup(
					(InfPcLiteral)ctx.Read(),
					Option<InfPcLiteral>.Read(ctx),
					(InfPcLiteral)ctx.Read(),
					(InfPcLiteral)ctx.Read(),
					Option<InfPcLiteral>.Read(ctx),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcGroup>
		{
			private ast::BaseBuilder.Member<InfPcLiteral> name;
			private ast::BaseBuilder.Member<InfPcLiteral> description;
			private ast::BaseBuilder.Member<InfPcLiteral> order;
			private ast::BaseBuilder.Member<InfPcLiteral> type;
			private ast::BaseBuilder.Member<InfPcLiteral> expression;

			/// <summary>
			/// Optional members are copied from the origin only when present, so their builder
			/// members stay unset otherwise.
			/// </summary>
			public Builder(InfPcGroup origin = null): base(origin)
			{
				if ( origin != null ) {
					this.name.Value = origin.Name;
					if (origin.Description.HasValue) description.Value = origin.Description.Value;
					this.order.Value = origin.Order;
					this.type.Value = origin.Type;
					if (origin.Expression.HasValue) expression.Value = origin.Expression.Value;
				}
			}

			public override int TypeId {
				get { return InfPcConstants.Group; }
			}

			/// <summary>
			/// Required members reject null in their setters, while Description and Expression
			/// accept null.
			/// </summary>
			public InfPcLiteral Name {
				get { return name.Value; }
				set {
					name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a child builder for the member, created through the given factory, so the
			/// member can be edited in place.
			/// </summary>
			public TBuilder GetNameBuilder<TNode,TBuilder>(ast::IBuilderFactory<TNode,TBuilder> factory)
			 where TNode : InfPcLiteral
			 where TBuilder : ast::BaseBuilder, ast::IAstBuilder<TNode>
			{
				return ((ast::BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(ast::IAstBuilder<TNode> builder)
			 where TNode : InfPcLiteral
			{
				name.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches the builder's member field by reference, so changes through it
			/// update this builder.
			/// </summary>
			public ast::MemberProxy<InfPcLiteral> GetNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.name);
			}

			public InfPcLiteral Description {
				get { return description.Value; }
				set {
					description.SetValue(value, this);
				}
			}

			public TBuilder GetDescriptionBuilder<TNode,TBuilder>(ast::IBuilderFactory<TNode,TBuilder> factory)
			 where TNode : InfPcLiteral
			 where TBuilder : ast::BaseBuilder, ast::IAstBuilder<TNode>
			{
				return ((ast::BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref description);
			}

			public void SetDescriptionBuilder<TNode>(ast::IAstBuilder<TNode> builder)
			 where TNode : InfPcLiteral
			{
				description.SetBuilder(builder, this);
			}

			public ast::MemberProxy<InfPcLiteral> GetDescriptionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.description);
			}

			public InfPcLiteral Order {
				get { return order.Value; }
				set {
					order.SetValue(value ?? throw new ArgumentNullException("value", "Order value can't be null."), this);
				}
			}

			public TBuilder GetOrderBuilder<TNode,TBuilder>(ast::IBuilderFactory<TNode,TBuilder> factory)
			 where TNode : InfPcLiteral
			 where TBuilder : ast::BaseBuilder, ast::IAstBuilder<TNode>
			{
				return ((ast::BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref order);
			}

			public void SetOrderBuilder<TNode>(ast::IAstBuilder<TNode> builder)
			 where TNode : InfPcLiteral
			{
				order.SetBuilder(builder, this);
			}

			public ast::MemberProxy<InfPcLiteral> GetOrderSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.order);
			}

			public InfPcLiteral Type {
				get { return type.Value; }
				set {
					type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this);
				}
			}

			public TBuilder GetTypeBuilder<TNode,TBuilder>(ast::IBuilderFactory<TNode,TBuilder> factory)
			 where TNode : InfPcLiteral
			 where TBuilder : ast::BaseBuilder, ast::IAstBuilder<TNode>
			{
				return ((ast::BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref type);
			}

			public void SetTypeBuilder<TNode>(ast::IAstBuilder<TNode> builder)
			 where TNode : InfPcLiteral
			{
				type.SetBuilder(builder, this);
			}

			public ast::MemberProxy<InfPcLiteral> GetTypeSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.type);
			}

			public InfPcLiteral Expression {
				get { return expression.Value; }
				set {
					expression.SetValue(value   , this);
				}
			}

			public TBuilder GetExpressionBuilder<TNode,TBuilder>(ast::IBuilderFactory<TNode,TBuilder> factory)
			 where TNode : InfPcLiteral
			 where TBuilder : ast::BaseBuilder, ast::IAstBuilder<TNode>
			{
				return ((ast::BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(ast::IAstBuilder<TNode> builder)
			 where TNode : InfPcLiteral
			{
				expression.SetBuilder(builder, this);
			}

			public ast::MemberProxy<InfPcLiteral> GetExpressionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.expression);
			}

			/// <summary>
			/// With an origin, the new node is produced through Copy with the builder's current
			/// values and the copy-tracking token. Without an origin, the emitter validates the
			/// members, and a missing required one is reported as a missing-member error instead of
			/// a bare ArgumentNullException.
			/// </summary>
			protected override InfPcGroup BuildImpl()
			{
				if ( this.Origin != null ) {
					return Origin.Copy(
						name: name.GetValue(),
						description: Option.New(description.GetValue()),
						order: order.GetValue(),
						type: type.GetValue(),
						expression: Option.New(expression.GetValue()),
						trackerTokenSource : CopyTrackerToken
					);
				}
				try {
					return InfPcEmit.Instance.Group(
						name: name.GetValue(),
						order: order.GetValue(),
						type: type.GetValue(),
						description: description.GetValue(),
						expression: expression.GetValue()
					);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
