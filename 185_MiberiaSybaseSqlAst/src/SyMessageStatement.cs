/*
 * Represents a Sybase MESSAGE statement as an immutable syntax-tree node. It holds a keyword, a
 * comma-separated expression list and two optional parts, a client type and a destination.
 * Validating internal constructors require the keyword and the list, while either optional part
 * may be absent; protected constructors serve deserialization and error nodes. GetSlot, Replace,
 * Copy and the Serializer all handle the children in the order Message, Expressions, MessageType,
 * Destination. The nested Builder holds the expressions and both optional parts, each as a plain
 * value or through a child builder, and produces a node through Copy or SyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Sybase.Sql.Ast
{
	[GrammarElement("MESSAGE", true, false)]
	[Category("Statement")]
	public class SyMessageStatement : SqlStat,
		ISyAst
	{
		public readonly TSqlKeyword Message;
		public readonly Sequence<SqlExpr,SqlComma> Expressions;
		public readonly Option<SyMessageClientType> MessageType;
		public readonly Option<SyMessageDestination> Destination;
		public new const string NodeName = "MessageStatement";
		/// <summary>
		/// Every constructor reads this field through a discard. That read makes sure the class's
		/// static initialization, and with it the read of SyLanguageServices.InitToken, has run
		/// before any node exists.
		/// </summary>
		static readonly Nil InitToken = SyLanguageServices.InitToken;

		#region SyCompound Members


		/// <summary>
		/// Returns the same fixed category, "OTHER", for every instance.
		/// </summary>
		public string CodeUnitCategory
		{
		 get
		 {
		  return "OTHER";
		 }
		}

		public ElementKind GetElementKind()
		{
			return ElementKind.Message;
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Validates only Message and Expressions; MessageType and Destination are Option values
		/// and are passed through unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageStatement(TSqlKeyword message, Sequence<SqlExpr,SqlComma> expressions, Option<SyMessageClientType> messageType, Option<SyMessageDestination> destination)
			: this((MemberValidation(message, expressions)? message : null), expressions, messageType, destination, 0)
		{ }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TSqlKeyword message, Sequence<SqlExpr,SqlComma> expressions)
		{
			string name =
			 (message == null) ? "Message" :
			 (expressions == null) ? "Expressions" :
             null;
			if (name != null)
				throw new ArgumentNullException(name, "SyMessageStatement must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler parameter only separates this unvalidated overload from the internal one; the
		/// Serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyMessageStatement(TSqlKeyword message, Sequence<SqlExpr,SqlComma> expressions, Option<SyMessageClientType> messageType, Option<SyMessageDestination> destination, int __filler)
			: base(0)
		{
			_ = InitToken;
			Message = message;
			Expressions = expressions;
			MessageType = messageType;
			Destination = destination;
		}
		/// <summary>
		/// Runs the same validation, also records the source location and marks the node as not an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageStatement(TSqlKeyword message, Sequence<SqlExpr,SqlComma> expressions, Option<SyMessageClientType> messageType, Option<SyMessageDestination> destination, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(message, expressions)? message : null), expressions, messageType, destination)
		{ }
		[ExcludeFromCodeCoverage]
		protected SyMessageStatement(ref LocationInfo locationInfo, TSqlKeyword message, Sequence<SqlExpr,SqlComma> expressions, Option<SyMessageClientType> messageType, Option<SyMessageDestination> destination)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Message = message;
			Expressions = expressions;
			MessageType = messageType;
			Destination = destination;
		}


		/// <summary>
		/// Error-node constructor; reference members stay null and the Option members keep their
		/// default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyMessageStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SyMessageStatement(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal SyMessageStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ _ = InitToken; }


		[ExcludeFromCodeCoverage]
		protected SyMessageStatement(PlainAtom node) : base(node)
		{ _ = InitToken; }

		#endregion

		#region IAst Members

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SyConstants.MessageStatement; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		 switch (index)
		 {
			case 0: return slot.Fill(Message);
			case 1: return Expressions.Fill(ref slot);
			case 2: return MessageType.Fill(ref slot);
			case 3: return Destination.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
		 }
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
		 get { return 4; }
		}
		#endregion
		#region Factory
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SyMessageStatement, SyMessageStatement.Builder>
		{
			protected override SyMessageStatement CreateErrorNode(ref LocationInfo location)
			{
				return new SyMessageStatement(ref location);
			}
			protected override SyMessageStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyMessageStatement(text);
			}
			public override SyMessageStatement.Builder CreateBuilder(SyMessageStatement node)
			{
				return new SyMessageStatement.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		public new static Factory<SyMessageStatement, Builder> Factory
		{
			// Created on first access and cached in the static field declared below.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		public SyMessageStatement Copy(Sequence<SqlExpr,SqlComma> expressions = null, Option<SyMessageClientType>? messageType = null, Option<SyMessageDestination>? destination = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SyMessageStatement ret = SyEmit.Instance.CreateMessageStatement(Message, expressions ?? Expressions, messageType.HasValue ? messageType.Value : MessageType, destination.HasValue ? destination.Value : Destination);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		static NodeFactory factory;
		#endregion
		#region Write Members
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from the replacer's result for each of the four children, in slot
			// order.
			return SyEmit.Instance.CreateMessageStatement(
					ctx.Apply(Message), 
					ctx.Apply(Expressions), 
					ctx.Apply(MessageType), 
					ctx.Apply(Destination));
		}
		#endregion
		#region Serializer
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal new class Serializer : Compound.CompoundSerializer<SyMessageStatement>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes the keyword with ctx.Write and lets the sequence and options serialize
			/// themselves; CreateObject must read them back in this same order.
			/// </summary>
			protected override void WriteChildren(SyMessageStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Message);
				node.Expressions.Serialize(ctx);
				node.MessageType.Serialize(ctx);
				node.Destination.Serialize(ctx);
			}
			protected override SyMessageStatement CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation keeps the reads in write order; the filler
				// overload skips null validation.
				return new SyMessageStatement((TSqlKeyword)ctx.Read(), Sequence<SqlExpr,SqlComma>.Read(ctx), Option<SyMessageClientType>.Read(ctx), Option<SyMessageDestination>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// Identifies this node type to the serializer through Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723919723921L;
		#endregion

		#region Language Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SyLanguageServices.Instance; } }
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<SyMessageStatement>
		{
			/// <summary>
			/// Copies the expression list. Each optional part is set only when the origin's Option
			/// HasValue, so an absent part leaves its builder member unset.
			/// </summary>
			public Builder(SyMessageStatement origin = null) : base(origin) {
				if (origin != null) {
					expressions = origin.Expressions;
					if (origin.MessageType.HasValue)
						messageType.Value = origin.MessageType.Value;
					if (origin.Destination.HasValue)
						destination.Value = origin.Destination.Value;
				}
			}
		
			public override int TypeId { get { return SyConstants.MessageStatement; } }
		
			#region Builders
			public SequenceBuilder<SqlExpr,SqlComma> ExpressionsBuilder
			{
				// Created on first use from the current list; once it exists, BuildImpl builds
				// from it and ignores the plain list.
				get { return expressionsBuilder ?? (expressionsBuilder = CreateSequenceBuilder(expressions)); }
			}
			#endregion
			#region Properties
			public Sequence<SqlExpr,SqlComma> Expressions
			{
			 get { return expressions; }
			 // Replacing the list marks the builder modified and drops any sequence builder, so
			 // edits made through an earlier ExpressionsBuilder are lost.
			 set
			 {
				expressions = value;
				SetModified();
				expressionsBuilder = null;
			 }
			}
			public SyMessageClientType MessageType
			{
				get { return messageType.Value; }
				set { messageType.SetValue(value, this); }
			}
			public TBuilder GetMessageTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
						where TNode : SyMessageClientType
						where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref messageType);
			}

			public void SetMessageTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			 where TNode : SyMessageClientType
			{
				messageType.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy is bound to the messageType field by reference, so writes through it land
			/// in this builder's member.
			/// </summary>
			public MemberProxy<SyMessageClientType> GetMessageTypeSlot()
			{
				return CreateMemberProxy(this,
						obj => ref obj.messageType
						);
			}
			public SyMessageDestination Destination
			{
				get { return destination.Value; }
				set { destination.SetValue(value, this); }
			}
			public TBuilder GetDestinationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
						where TNode : SyMessageDestination
						where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref destination);
			}

			public void SetDestinationBuilder<TNode>(IAstBuilder<TNode> builder)
			 where TNode : SyMessageDestination
			{
				destination.SetBuilder(builder, this);
			}

			public MemberProxy<SyMessageDestination> GetDestinationSlot()
			{
				return CreateMemberProxy(this,
						obj => ref obj.destination
						);
			}
			#endregion

			/// <summary>
			/// For each member, the result of its child builder takes precedence over the stored
			/// value. With an origin, the two optional results are wrapped by Option.New and passed
			/// to Copy with the tracker token. Otherwise SyEmit.MessageStatement receives the plain
			/// values plus Comments, and an ArgumentNullException is rethrown as a missing-member
			/// exception.
			/// </summary>
			protected override SyMessageStatement BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(expressionsBuilder?.Build() ?? expressions, Option.New(messageType.Builder?.Build() ?? messageType.Value), Option.New(destination.Builder?.Build() ?? destination.Value), CopyTrackerToken);
				else
				{
					try
					{
						return SyEmit.Instance.MessageStatement(expressionsBuilder?.Build() ?? expressions, messageType.Builder?.Build() ?? messageType.Value, destination.Builder?.Build() ?? destination.Value, Comments);
					}
					catch(ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}

			/// <summary>
			/// Used only while expressionsBuilder is null; the Expressions setter keeps the two in
			/// step by clearing the builder.
			/// </summary>
			private Sequence<SqlExpr,SqlComma> expressions;
			private SequenceBuilder<SqlExpr,SqlComma> expressionsBuilder;
			/// <summary>
			/// Each holds either a plain value or a child builder for one optional part of the
			/// statement.
			/// </summary>
			private BaseBuilder.Member<SyMessageClientType> messageType;
			private BaseBuilder.Member<SyMessageDestination> destination;
		}
		#endregion
	}
}
