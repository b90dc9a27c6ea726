/*
 * An immutable syntax-tree node for a T-SQL SEND statement. It holds the SEND, ON and CONVERSATION
 * keywords, optional parentheses around comma-separated argument expressions, optional MESSAGE and
 * TYPE keywords with a name, and an optional parenthesized expression. The internal constructors
 * check the required members and then hand off to protected constructors that only assign fields.
 * Error constructors leave every member unset. Traversal, serialization and Replace all walk the
 * same ten children in one fixed order. Copy, Replace and the nested Builder never change a node;
 * they produce new nodes through TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast
{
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
	using SnowFlake.Common.Script.Ast;
	
	[GrammarElement("SEND", true, false), Category("DML", true, false)]
	public class TSqlSendStatement : SqlStat, ITSqlAst
	{
		/// <summary>
		/// Send, On and Conversation are required: the internal constructors reject null for them,
		/// and Copy always carries them over unchanged.
		/// </summary>
		public readonly TSqlKeyword Send;
		public readonly TSqlKeyword On;
		public readonly TSqlKeyword Conversation;
		/// <summary>
		/// Lpar and Rpar are optional and independent, so a node may have arguments with no
		/// parentheses. Arguments itself is required and is checked for null.
		/// </summary>
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<SqlExpr, SqlComma> Arguments;
		public readonly Option<SqlPunctuator> Rpar;
		/// <summary>
		/// Message, Type and Name are each optional on their own; nothing here ties Name to the
		/// presence of the keywords.
		/// </summary>
		public readonly Option<TSqlKeyword> Message;
		public readonly Option<TSqlKeyword> Type;
		public readonly Option<SqlName> Name;
		public readonly Option<SqlParenthesizedExpr> Expression;

		
		public const string NodeName = "SendStatement";
		/// <summary>
		/// Every constructor reads this field and discards the value. The read makes sure this
		/// class's static initializer, and with it the TSqlLanguageServices.InitToken access, has
		/// run before any node exists.
		/// </summary>
		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

		/// <summary>
		/// MemberValidation runs inside the argument list, so it throws before the base constructor
		/// runs. It returns true or throws, so the ternary always passes send through. The __filler
		/// argument only selects the protected overload, whose parameter list is otherwise
		/// identical.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlSendStatement(TSqlKeyword send, TSqlKeyword on, TSqlKeyword conversation, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> arguments, Option<SqlPunctuator> rpar, Option<TSqlKeyword> message, Option<TSqlKeyword> type, Option<SqlName> name, Option<SqlParenthesizedExpr> expression) : this(MemberValidation(send, on, conversation, arguments) ? send : null, on, conversation, lpar, arguments, rpar, message, type, name, expression, __filler: 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword send, TSqlKeyword on, TSqlKeyword conversation, Sequence<SqlExpr, SqlComma> arguments)
		{
			// Checks run in the order Send, On, Conversation, Arguments, and only the first null
			// is reported. For example, with On and Arguments both null, the exception names "On".
			string text = (send == null) ? "Send" : ((on == null) ? "On" : ((conversation == null) ? "Conversation" : ((arguments == null) ? "Arguments" : null)));
			if (text != null)
			{
				throw new ArgumentNullException(text, "TSqlSendStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns fields without any null checks. The serializer's CreateObject uses this
		/// overload, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSendStatement(TSqlKeyword send, TSqlKeyword on, TSqlKeyword conversation, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> arguments, Option<SqlPunctuator> rpar, Option<TSqlKeyword> message, Option<TSqlKeyword> type, Option<SqlName> name, Option<SqlParenthesizedExpr> expression, int __filler) : base(0)
		{
			_ = InitToken;
			Send = send;
			On = on;
			Conversation = conversation;
			Lpar = lpar;
			Arguments = arguments;
			Rpar = rpar;
			Message = message;
			Type = type;
			Name = name;
			Expression = expression;
		}

		/// <summary>
		/// Validates like the overload above, then forwards to the protected constructor that takes
		/// locationInfo first; that parameter position is what tells the two apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlSendStatement(TSqlKeyword send, TSqlKeyword on, TSqlKeyword conversation, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> arguments, Option<SqlPunctuator> rpar, Option<TSqlKeyword> message, Option<TSqlKeyword> type, Option<SqlName> name, Option<SqlParenthesizedExpr> expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(send, on, conversation, arguments) ? send : null, on, conversation, lpar, arguments, rpar, message, type, name, expression)
		{
		}

		/// <summary>
		/// Passes isError as false, marking this as a normal node with source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSendStatement(ref LocationInfo locationInfo, TSqlKeyword send, TSqlKeyword on, TSqlKeyword conversation, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> arguments, Option<SqlPunctuator> rpar, Option<TSqlKeyword> message, Option<TSqlKeyword> type, Option<SqlName> name, Option<SqlParenthesizedExpr> expression) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Send = send;
			On = on;
			Conversation = conversation;
			Lpar = lpar;
			Arguments = arguments;
			Rpar = rpar;
			Message = message;
			Type = type;
			Name = name;
			Expression = expression;
		}

		/// <summary>
		/// Leaves every member null or default. The caller decides through isError whether the node
		/// counts as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSendStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds a node from raw text only. NodeFactory uses this overload for error nodes made
		/// from unparsed atoms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlSendStatement(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always passes isError as true, and all ten members stay unset. NodeFactory uses it for
		/// error nodes that carry only a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlSendStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSendStatement(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.SendStatement;
			}
		}

		/// <summary>
		/// Slots 0 to 9 follow the same order as SlotCount, WriteChildren, Replace and the
		/// constructors. Adding or reordering a member means changing all of them together.
		/// Required members fill the slot directly, while optional members and the sequence fill it
		/// through their own Fill. Any other index, including a negative one, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(Send);
			case 1:
				return slot.Fill(On);
			case 2:
				return slot.Fill(Conversation);
			case 3:
				return Lpar.Fill(ref slot);
			case 4:
				return Arguments.Fill(ref slot);
			case 5:
				return Rpar.Fill(ref slot);
			case 6:
				return Message.Fill(ref slot);
			case 7:
				return Type.Fill(ref slot);
			case 8:
				return Name.Fill(ref slot);
			case 9:
				return Expression.Fill(ref slot);
			default:
				{
					throw new ArgumentException("Index out of bounds");
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 10;
			}
		}

		

		/// <summary>
		/// Supplies the generic machinery with error nodes and with builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlSendStatement, Builder>
		{
			protected override TSqlSendStatement CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlSendStatement(ref location);
			}

			protected override TSqlSendStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlSendStatement(text);
			}

			public override Builder CreateBuilder(TSqlSendStatement node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlSendStatement, Builder> Factory
		{
			get
			{
				// The factory is created on first access and reused afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Each null argument keeps the current member. For lpar, rpar, message and type, true
		/// inserts a fresh token and false removes it. For example, Copy(lpar: false) drops the
		/// opening parenthesis but keeps Rpar. For name and expression, Option.Empty removes the
		/// member. The new node is then registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlSendStatement Copy(bool? lpar = default(bool?), Sequence<SqlExpr, SqlComma> arguments = null, bool? rpar = default(bool?), bool? message = default(bool?), bool? type = default(bool?), Option<SqlName>? name = default(Option<SqlName>?), Option<SqlParenthesizedExpr>? expression = default(Option<SqlParenthesizedExpr>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlSendStatement newNode = TSqlEmit.Instance.CreateSendStatement(Send, On, Conversation, lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar, arguments ?? Arguments, rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar, message.HasValue ? (message.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Message : Option.Empty) : Message, type.HasValue ? (type.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Type : Option.Empty) : Type, name ?? Name, expression ?? Expression);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to every child in slot order and rebuilds through
			// CreateSendStatement, so the required-member rules of that factory method apply.
			return TSqlEmit.Instance.CreateSendStatement(ctx.Apply(Send), ctx.Apply(On), ctx.Apply(Conversation), ctx.Apply(Lpar), ctx.Apply(Arguments), ctx.Apply(Rpar), ctx.Apply(Message), ctx.Apply(Type), ctx.Apply(Name), ctx.Apply(Expression));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TSqlLanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlSendStatement>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject exactly, or
			/// deserialization will pair values with the wrong members.
			/// </summary>
			protected override void WriteChildren(TSqlSendStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Send);
				ctx.Write(node.On);
				ctx.Write(node.Conversation);
				node.Lpar.Serialize(ctx);
				node.Arguments.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.Message.Serialize(ctx);
				node.Type.Serialize(ctx);
				node.Name.Serialize(ctx);
				node.Expression.Serialize(ctx);
			}

			protected override TSqlSendStatement CreateObject(SerializerContext ctx)
			{
				// Uses the __filler constructor, so the null checks in MemberValidation are not
				// applied to deserialized input.
				return new TSqlSendStatement((TSqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TSqlKeyword>.Read(ctx), Option<TSqlKeyword>.Read(ctx), Option<SqlName>.Read(ctx), Option<SqlParenthesizedExpr>.Read(ctx), __filler: 0);
			}
		}
	
		private const long uniqueKey = 639276723842567214L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlSendStatement>
		{
			/// <summary>
			/// For each optional token, presence becomes true and absence leaves null. Copy treats
			/// null as keep, and the origin's member was empty anyway, so both yield the same
			/// result. Arguments are copied as-is, and Name and Expression are seeded into their
			/// member slots.
			/// </summary>
			public Builder(TSqlSendStatement origin = null) : base(origin)
			{
				if (!(origin is null))
				{
					if (origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					arguments = origin.Arguments;
					if (origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
					if (origin.Message.HasValue)
					{
						message = origin.Message.HasValue;
					}
					if (origin.Type.HasValue)
					{
						type = origin.Type.HasValue;
					}
					if (origin.Name.HasValue)
					{
						name.Value = origin.Name.Value;
					}
					if (origin.Expression.HasValue)
					{
						expression.Value = origin.Expression.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return TSqlConstants.SendStatement;
				}
			}

			private bool? lpar;
			public bool? Lpar
			{
				get
				{
					return lpar;
				}
				set
				{
					lpar = value;
					SetModified();
				}
			}


			private Sequence<SqlExpr, SqlComma> arguments;
			private SequenceBuilder<SqlExpr, SqlComma> argumentsBuilder;
			/// <summary>
			/// The sequence builder is created from arguments on first request. Once it exists,
			/// BuildImpl prefers its output over the arguments field.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> ArgumentsBuilder
			{
				get
				{
					return argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments));
				}
			}

			public Sequence<SqlExpr, SqlComma> Arguments
			{
				get
				{
					return arguments;
				}
				set
				{
					arguments = value;
					SetModified();
					// Discarding the builder makes sure a stale sequence builder cannot override a
					// value set directly.
					argumentsBuilder = null;
				}
			}

			private bool? rpar;
			public bool? Rpar
			{
				get
				{
					return rpar;
				}
				set
				{
					rpar = value;
					SetModified();
				}
			}

			private bool? message;
			public bool? Message
			{
				get
				{
					return message;
				}
				set
				{
					message = value;
					SetModified();
				}
			}

			private bool? type;
			public bool? Type
			{
				get
				{
					return type;
				}
				set
				{
					type = value;
					SetModified();
				}
			}

			/// <summary>
			/// Holds either a plain value or a child builder. BuildImpl prefers the child builder's
			/// output when one has been set.
			/// </summary>
			private BaseBuilder.Member<SqlName> name;
			public SqlName Name
			{
				get
				{
					return name.Value;
				}
				set
				{
					name.SetValue(value, this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName 
			{
				name.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.name);
			}

			private BaseBuilder.Member<SqlParenthesizedExpr> expression;
			public SqlParenthesizedExpr Expression
			{
				get
				{
					return expression.Value;
				}
				set
				{
					expression.SetValue(value, this);
				}
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref expression);
			}

			public SqlParenthesizedExpr.Builder GetExpressionBuilder()
			{
				return GetExpressionBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr 
			{
				expression.SetBuilder((IAstBuilder<SqlParenthesizedExpr>)builder, this);
			}

			public MemberProxy<SqlParenthesizedExpr> GetExpressionSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.expression);
			}

			/// <summary>
			/// With an origin, the node is built through Copy, so Send, On and Conversation come
			/// from the origin. Name and Expression are always passed wrapped, which means the
			/// builder's current values replace the origin's. Without an origin, the node is built
			/// from scratch together with the collected Comments.
			/// </summary>
			protected override TSqlSendStatement BuildImpl()
			{
				if (!(Origin is null))
				{
					return Origin.Copy(lpar, argumentsBuilder?.Build() ?? arguments, rpar, message, type, Option.New(name.Builder?.Build() ?? name.Value), Option.New(expression.Builder?.Build() ?? expression.Value), CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.SendStatement(lpar, argumentsBuilder?.Build() ?? arguments, rpar, message, type, name.Builder?.Build() ?? name.Value, expression.Builder?.Build() ?? expression.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					// A missing required member reported as ArgumentNullException, such as
					// Arguments never being set, is rethrown as the builder's missing-member
					// exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
