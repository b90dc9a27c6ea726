// Added: the first commit uses this node class (Db2Emit.CreateCompoundStat, Db2Constants.CompoundStat, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// BEGIN [[NOT] ATOMIC] statements [exception handlers] END [label]: the compound statement with its ATOMIC option.
	/// </summary>
	public class Db2CompoundStat : SqlCompoundStat, IDb2Ast
	{
		public readonly Option<Db2AtomicOption> AtomicOption;

		public new const string NodeName = "CompoundStat";

		/// <summary>
		/// Copying Db2LanguageServices.InitToken into a static field means that the first use of
		/// this class reads that field, so Db2LanguageServices is initialised before any
		/// Db2CompoundStat node is built.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node type in serialized data, so changing it makes previously serialized
		/// compound statements unreadable.
		/// </summary>
		private const long uniqueKey = 639276723799143031L;

		/// <summary>
		/// Validating constructor: MemberValidation either throws or returns true, so the ternary
		/// passes begin through unchanged. It exists only to run the check before the base
		/// constructor. The three Option members are never checked, so a statement without ATOMIC,
		/// handlers or label is accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CompoundStat(SqlKeyword begin, Option<Db2AtomicOption> atomicOption, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName)
			: this(MemberValidation(begin, statements, end_) ? begin : null, atomicOption, statements, exception, end_, endLabelName, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword begin, Sequence<ISqlStatement> statements, SqlKeyword end_)
		{
			// For example, if both begin and end_ are null, the exception's parameter name is
			// "Begin" and End_ is not reported.
			string missing =
				begin == null ? "Begin" :
				statements == null ? "Statements" :
				end_ == null ? "End_" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2CompoundStat must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated path shared by the validating constructor and by deserialization; the 0
		/// selects the base class's matching filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CompoundStat(SqlKeyword begin, Option<Db2AtomicOption> atomicOption, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName, int __filler)
			: base(begin, statements, exception, end_, endLabelName, 0)
		{
			// Touching the static field here makes sure the class's static initialisation has run
			// before the node is used.
			_ = InitToken;
			AtomicOption = atomicOption;
		}

		/// <summary>
		/// Same validation as the constructor above, but the node keeps the given source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CompoundStat(SqlKeyword begin, Option<Db2AtomicOption> atomicOption, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(begin, statements, end_) ? begin : null, atomicOption, statements, exception, end_, endLabelName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CompoundStat(ref LocationInfo locationInfo, SqlKeyword begin, Option<Db2AtomicOption> atomicOption, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName)
			: base(ref locationInfo, begin, statements, exception, end_, endLabelName)
		{
			_ = InitToken;
			AtomicOption = atomicOption;
		}

		/// <summary>
		/// Flag-driven base constructor; AtomicOption is not assigned here, so it keeps its
		/// default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CompoundStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2CompoundStat(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node: isError is true and no members are set. NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CompoundStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2CompoundStat(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.CompoundStat;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Slots follow source order: BEGIN, the ATOMIC option, the statements, the exception
		/// handlers, END and the label. AtomicOption sits at index 1, between the base class's
		/// Begin and Statements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 6.
			switch (index)
			{
				case 0:
					return slot.Fill(Begin);
				case 1:
					return AtomicOption.Fill(ref slot);
				case 2:
					return Statements.Fill(ref slot);
				case 3:
					return Exception.Fill(ref slot);
				case 4:
					return slot.Fill(End_);
				case 5:
					return EndLabelName.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		/// <summary>
		/// Unsynchronised lazy creation, so a race can create more than one NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<Db2CompoundStat, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2CompoundStat Copy(Option<Db2AtomicOption>? atomicOption = null, Sequence<ISqlStatement> statements = null, Option<SqlExceptionHandlerSection>? exception = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null Nullable argument keeps the current member. Any non-null Option replaces the
			// member, even if it holds nothing, so Copy can clear AtomicOption, Exception or
			// EndLabelName. Statements use ?? instead, so they can only be replaced, never
			// cleared. Begin and End_ are always reused.
			var copy = Db2Emit.Instance.CreateCompoundStat(Begin, atomicOption.HasValue ? atomicOption.Value : AtomicOption, statements ?? Statements, exception.HasValue ? exception.Value : Exception, End_, endLabelName.HasValue ? endLabelName.Value : EndLabelName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, including the fixed BEGIN and END keywords, is passed through the
			// replacer before the node is rebuilt.
			return Db2Emit.Instance.CreateCompoundStat(ctx.Apply(Begin), ctx.Apply(AtomicOption), ctx.Apply(Statements), ctx.Apply(Exception), ctx.Apply(End_), ctx.Apply(EndLabelName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2CompoundStat, Builder>
		{
			protected override Db2CompoundStat CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CompoundStat(ref location);
			}

			protected override Db2CompoundStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CompoundStat(text);
			}

			public override Builder CreateBuilder(Db2CompoundStat node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<Db2CompoundStat>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2CompoundStat node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Begin);
				// The write order is the serialized layout: keyword, option, statements, handlers,
				// keyword, label.
				node.AtomicOption.Serialize(ctx);
				node.Statements.Serialize(ctx);
				node.Exception.Serialize(ctx);
				ctx.Write(node.End_);
				node.EndLabelName.Serialize(ctx);
			}

			/// <summary>
			/// Reads mirror WriteChildren one for one. Reordering either side breaks existing data.
			/// </summary>
			protected override Db2CompoundStat CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2CompoundStat((SqlKeyword)ctx.Read(), Option<Db2AtomicOption>.Read(ctx), Sequence<ISqlStatement>.Read(ctx), Option<SqlExceptionHandlerSection>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2CompoundStat>
		{
			/// <summary>
			/// The optional members are held as Member fields. The constructor fills them from the
			/// origin only when the origin's Option has a value, so an absent member stays unset.
			/// </summary>
			private Member<Db2AtomicOption> atomicOption;
			private Sequence<ISqlStatement> statements;
			private Member<SqlExceptionHandlerSection> exception;
			private Member<SqlName> endLabelName;

			public Builder(Db2CompoundStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.AtomicOption.HasValue)
					{
						atomicOption.Value = origin.AtomicOption.Value;
					}
					// Statements has no Member wrapper and is copied from the origin as is.
					statements = origin.Statements;
					if (origin.Exception.HasValue)
					{
						exception.Value = origin.Exception.Value;
					}
					if (origin.EndLabelName.HasValue)
					{
						endLabelName.Value = origin.EndLabelName.Value;
					}
				}
			}

			public override int TypeId => Db2Constants.CompoundStat;

			public Db2AtomicOption AtomicOption
			{
				get => atomicOption.Value;
				set => atomicOption.SetValue(value, this);
			}

			public TBuilder GetAtomicOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2AtomicOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref atomicOption);
			}

			public void SetAtomicOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2AtomicOption
			{
				atomicOption.SetBuilder(builder, this);
			}

			public MemberProxy<Db2AtomicOption> GetAtomicOptionSlot()
			{
				// The lambda returns a reference to the builder's own field, so the proxy reads
				// and writes that field in place rather than a copy of it.
				return CreateMemberProxy(this, builder => ref builder.atomicOption);
			}

			public Sequence<ISqlStatement> Statements
			{
				get => statements;
				set
				{
					// Unlike the other setters, this one has no null check. With an origin, a null
					// value falls back to the origin's statements through Copy's ?? rule.
					statements = value;
					SetModified();
				}
			}

			public SqlExceptionHandlerSection Exception
			{
				get => exception.Value;
				set => exception.SetValue(value, this);
			}

			public TBuilder GetExceptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExceptionHandlerSection
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref exception);
			}

			public void SetExceptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExceptionHandlerSection
			{
				exception.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExceptionHandlerSection> GetExceptionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.exception);
			}

			public SqlName EndLabelName
			{
				get => endLabelName.Value;
				set => endLabelName.SetValue(value, this);
			}

			public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref endLabelName);
			}

			public void SetEndLabelNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				endLabelName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetEndLabelNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.endLabelName);
			}

			protected override Db2CompoundStat BuildImpl()
			{
				if (Origin != null)
				{
					// Each optional member is wrapped in Option.New and then converted to a
					// non-null Nullable. Because of that, Copy's keep-current rule never applies,
					// and the builder's fields, seeded from the origin in the constructor, decide
					// every optional member.
					return Origin.Copy(Option.New(atomicOption.GetValue()), statements, Option.New(exception.GetValue()), Option.New(endLabelName.GetValue()), CopyTrackerToken);
				}
				try
				{
					// Begin and End_ are not passed, so the BEGIN and END keywords come from the
					// emitter and not from this builder.
					return Db2Emit.Instance.CompoundStat(atomicOption.GetValue(), statements, exception.GetValue(), endLabelName.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// A null required member surfaces from the emitter as ArgumentNullException
					// and is rethrown as the builder's missing-member error.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
