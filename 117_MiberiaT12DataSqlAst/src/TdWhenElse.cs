/*
 * Defines the syntax-tree node for a `WHEN condition THEN list [WHEN ...]* [ELSE list] END`
 * construct and the machinery around it. Instances come from constructors that either null-check
 * the members or take error/text input, from a lazily created factory, or from the nested Builder,
 * which collects edits and then emits a new node through TdEmit. Eight children are exposed by
 * index through GetSlot, written in the same order by the Serializer and rebuilt by Replace. Every
 * constructor reads InitToken, tying node creation to TdLanguageServices initialization.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
	[SuppressMessage("Usage", "CA2211:Los campos no constantes visibles no deberian existir")]
	public class TdWhenElse : SqlCompound, IT12DataAst
	{
		public readonly SqlKeyword When;

		public readonly SqlExpr Condition;

		public readonly SqlKeyword Then;

		public readonly Sequence<SqlExpr, SqlComma> ThenList;

		public readonly Sequence<TdSampleWhen> AdditionalWhen;

		public readonly Option<SqlKeyword> Else;

		public readonly Sequence<SqlExpr, SqlComma> ElseList;

		public readonly SqlKeyword End_;

		public const string NodeName = "WhenElse";

        /// <summary>
        /// Holds no data of its own; it exists so constructors have a static field to read, which
        /// makes the static constructor below run.
        /// </summary>
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
		internal TdWhenElse(SqlKeyword @when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList, Sequence<TdSampleWhen> additionalWhen, Option<SqlKeyword> @else, Sequence<SqlExpr, SqlComma> elseList, SqlKeyword end_) : this(MemberValidation(when,condition,then,thenList,additionalWhen,elseList,end_) ? @when : null, condition, then, thenList, additionalWhen, @else, elseList, end_, 0)
		{
		}

		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList, Sequence<TdSampleWhen> additionalWhen, Sequence<SqlExpr, SqlComma> elseList, SqlKeyword end_)
        {
            // Members are checked in declaration order, so the first null wins: if both when and
            // condition are null, the exception names When. Else is not checked because an empty
            // Option is a legal value.
            var memberName = !(when is object)
                ? nameof(When)
                : !(condition is object)
                    ? nameof(Condition)
                    : !(then is object)
                        ? nameof(Then)
                        : !(thenList is object)
                            ? nameof(ThenList)
                            : !(additionalWhen is object)
                                ? nameof(AdditionalWhen)
                                : !(elseList is object)
                                    ? nameof(ElseList)
                                    : !(end_ is object)
                                        ? nameof(End_)
                                        : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, $"{nameof(TdWhenElse)} must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdWhenElse(SqlKeyword @when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList, Sequence<TdSampleWhen> additionalWhen, Option<SqlKeyword> @else, Sequence<SqlExpr, SqlComma> elseList, SqlKeyword end_, int __filler) : base(0)
		{
            // Needed to force static constructor on TdLanguageServices
            _ = InitToken;
            
			When = @when;
			Condition = condition;
			Then = then;
			ThenList = thenList;
			AdditionalWhen = additionalWhen;
			Else = @else;
			ElseList = elseList;
			End_ = end_;
		}

		[ExcludeFromCodeCoverage]
		internal TdWhenElse(SqlKeyword @when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList, Sequence<TdSampleWhen> additionalWhen, Option<SqlKeyword> @else, Sequence<SqlExpr, SqlComma> elseList, SqlKeyword end_, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(when,condition,then,thenList,additionalWhen,elseList,end_) ? @when : null, condition, then, thenList, additionalWhen, @else, elseList, end_)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdWhenElse(ref LocationInfo locationInfo, SqlKeyword @when, SqlExpr condition, SqlKeyword then, Sequence<SqlExpr, SqlComma> thenList, Sequence<TdSampleWhen> additionalWhen, Option<SqlKeyword> @else, Sequence<SqlExpr, SqlComma> elseList, SqlKeyword end_) : base(ref locationInfo, isError: false)
		{
            // Needed to force static constructor on TdLanguageServices
            _ = InitToken;
            
			When = @when;
			Condition = condition;
			Then = then;
			ThenList = thenList;
			AdditionalWhen = additionalWhen;
			Else = @else;
			ElseList = elseList;
			End_ = end_;
		}

		[ExcludeFromCodeCoverage]
		protected TdWhenElse(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
            // Needed to force static constructor on TdLanguageServices
            _ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected internal TdWhenElse(Sequence<PlainAtom> text) : base(text)
		{
            // Needed to force static constructor on TdLanguageServices
            _ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected internal TdWhenElse(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
            // Needed to force static constructor on TdLanguageServices
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdWhenElse(PlainAtom node) : base(node)
		{
            // Needed to force static constructor on TdLanguageServices
            _ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.WhenElse;

		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 7 match SlotCount and follow source order; the Serializer and Replace
			// use the same order, so a new member must be added to all three.
			switch (index)
			{
				case 0:
				{
					return slot.Fill(When);
				}
				case 1:
				{
					return slot.Fill(Condition);
				}
				case 2:
				{
					return slot.Fill(Then);
				}
				case 3:
				{
					return ThenList.Fill(ref slot);
				}
				case 4:
				{
					return AdditionalWhen.Fill(ref slot);
				}
				case 5:
				{
					// Else is optional, so this slot may be empty when no ELSE keyword was
					// written.
					return Else.Fill(ref slot);
				}
				case 6:
				{
					return ElseList.Fill(ref slot);
				}
				case 7:
				{
					return slot.Fill(End_);
				}
				default:
				{
					throw new ArgumentException("Index out of bounds");
				}
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 8;

        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdWhenElse, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override TdWhenElse CreateErrorNode(ref LocationInfo location)
			{
				return new TdWhenElse(ref location);
			}

			[ExcludeFromCodeCoverage]
			protected override TdWhenElse CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdWhenElse(text);
			}

			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(TdWhenElse node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		private const long uniqueKey = 639276723624341461L;

		[ExcludeFromCodeCoverage]
		public static Factory<TdWhenElse, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Exported for composition as a serializer delegate; Key identifies this node type in the
        /// serialized stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdWhenElse>
		{
			[ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(TdWhenElse node, SerializerContext ctx)
			{
				// Children are written in slot order, and CreateObject must read them back in
				// exactly this order.
				ctx.Write(node.When);
				ctx.Write(node.Condition);
				ctx.Write(node.Then);
				node.ThenList.Serialize(ctx);
				node.AdditionalWhen.Serialize(ctx);
				node.Else.Serialize(ctx);
				node.ElseList.Serialize(ctx);
				ctx.Write(node.End_);
			}

			[ExcludeFromCodeCoverage]
			protected override TdWhenElse CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so MemberValidation is not run on deserialized
				// members.
				return new TdWhenElse((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), Sequence<TdSampleWhen>.Read(ctx), Option<SqlKeyword>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlKeyword)ctx.Read(),0);
			}
		}

		[ExcludeFromCodeCoverage]
		public TdWhenElse Copy(SqlExpr condition = null, Sequence<SqlExpr, SqlComma> thenList = null, Sequence<TdSampleWhen> additionalWhen = null, bool? @else = default(bool?), Sequence<SqlExpr, SqlComma> elseList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// When, Then and End_ are always reused from this node. For @else, true inserts a
			// fresh ELSE keyword, false drops it, and null keeps the existing Option. Example:
			// Copy(@else: false) on a node with ELSE gives the same WHEN/THEN parts with an empty
			// Else, while ElseList is still carried over unless replaced.
			TdWhenElse newNode = TdEmit.Instance.CreateWhenElse(When, condition ?? Condition, Then, thenList ?? ThenList, additionalWhen ?? AdditionalWhen, @else.HasValue ? (@else.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Else : Option.Empty) : Else, elseList ?? ElseList, End_);
			// Records the copy relation, using the caller's token source when one is supplied.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer and the node is rebuilt from the results,
			// so a replacement anywhere below yields a new node of this type.
			return TdEmit.Instance.CreateWhenElse(ctx.Apply(When), ctx.Apply(Condition), ctx.Apply(Then), ctx.Apply(ThenList), ctx.Apply(AdditionalWhen), ctx.Apply(Else), ctx.Apply(ElseList), ctx.Apply(End_));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		static TdWhenElse()
		{
			InitToken = TdLanguageServices.InitToken;
		}

        [SuppressMessage("Usage", "CA2211:Los campos no constantes visibles no deberian existir")]
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdWhenElse>
		{
			/// <summary>
			/// Holds either a finished expression or a nested builder for the condition.
			/// </summary>
			private Member<SqlExpr> condition;

			/// <summary>
			/// Each list is kept both as a plain sequence and as an optional lazy builder; when the
			/// builder exists, BuildImpl uses its result instead of the plain field.
			/// </summary>
			private Sequence<SqlExpr, SqlComma> thenList;

			private SequenceBuilder<SqlExpr, SqlComma> thenListBuilder;

			private Sequence<TdSampleWhen> additionalWhen;

			private SequenceBuilder<TdSampleWhen> additionalWhenBuilder;

			private bool? @else;

			private Sequence<SqlExpr, SqlComma> elseList;

			private SequenceBuilder<SqlExpr, SqlComma> elseListBuilder;

			[ExcludeFromCodeCoverage]
			public Builder(TdWhenElse origin = null) : base(origin)
			{
				if (object.ReferenceEquals(origin, null))
				{
					return;
				}
				condition.Value = origin.Condition;
				thenList = origin.ThenList;
				additionalWhen = origin.AdditionalWhen;
				// @else is only set when the origin has an ELSE, so for a node without one it
				// stays null, meaning keep the origin's value.
				if (origin.Else.HasValue)
				{
					@else = origin.Else.HasValue;
				}
				elseList = origin.ElseList;
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId => TdConstants.WhenElse;

			[ExcludeFromCodeCoverage]
			public SqlExpr Condition
			{
				get
				{
					return condition.Value;
				}
				set
				{
					// Null is rejected here; clearing the condition is not possible through this
					// property.
					condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);
				}
			}

			[ExcludeFromCodeCoverage]
			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref condition);
			}

			[ExcludeFromCodeCoverage]
			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				condition.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetConditionSlot()
			{
				// Returns a proxy that reads and writes the condition member by reference on this
				// builder.
				return CreateMemberProxy(this, (Builder builder) => ref builder.condition);
			}

			[ExcludeFromCodeCoverage]
			public SequenceBuilder<SqlExpr, SqlComma> ThenListBuilder => thenListBuilder ?? (thenListBuilder = CreateSequenceBuilder(thenList));

			[ExcludeFromCodeCoverage]
			public Sequence<SqlExpr, SqlComma> ThenList
			{
				get
				{
					return thenList;
				}
				set
				{
					// Discarding the builder makes the assigned sequence authoritative; otherwise
					// edits made through an older builder would override it on build.
					thenList = value;
					SetModified();
					thenListBuilder = null;
				}
			}

			[ExcludeFromCodeCoverage]
			public SequenceBuilder<TdSampleWhen> AdditionalWhenBuilder => additionalWhenBuilder ?? (additionalWhenBuilder = CreateSequenceBuilder(additionalWhen));

			[ExcludeFromCodeCoverage]
			public Sequence<TdSampleWhen> AdditionalWhen
			{
				get
				{
					return additionalWhen;
				}
				set
				{
					additionalWhen = value;
					SetModified();
					additionalWhenBuilder = null;
				}
			}

			[ExcludeFromCodeCoverage]
			public bool? Else
			{
				get
				{
					return @else;
				}
				set
				{
					// true adds ELSE, false removes it, null leaves it as in the origin.
					@else = value;
					SetModified();
				}
			}

			[ExcludeFromCodeCoverage]
			public SequenceBuilder<SqlExpr, SqlComma> ElseListBuilder => elseListBuilder ?? (elseListBuilder = CreateSequenceBuilder(elseList));

			[ExcludeFromCodeCoverage]
			public Sequence<SqlExpr, SqlComma> ElseList
			{
				get
				{
					return elseList;
				}
				set
				{
					elseList = value;
					SetModified();
					elseListBuilder = null;
				}
			}

            [ExcludeFromCodeCoverage]
			protected override TdWhenElse BuildImpl()
			{
				// Without an origin, every member must come from this builder, and any gap
				// surfaces as ArgumentNullException from TdEmit.
				if (object.ReferenceEquals(base.Origin, null))
				{
					try
					{
						return TdEmit.Instance.WhenElse(condition.GetValue(), thenListBuilder?.Build() ?? thenList, additionalWhenBuilder?.Build() ?? additionalWhen, @else, elseListBuilder?.Build() ?? elseList, base.Comments);
					}
					catch (ArgumentNullException e)
					{
						// Rewraps the null-argument failure, for example a Condition that was
						// never set, through GetMissingMemberException.
						throw GetMissingMemberException(e);
					}
				}
				// With an origin, the result is a Copy of it, so untouched keywords and the copy
				// tracker token carry over.
				return base.Origin.Copy(condition.GetValue(), thenListBuilder?.Build() ?? thenList, additionalWhenBuilder?.Build() ?? additionalWhen, @else, elseListBuilder?.Build() ?? elseList, base.CopyTrackerToken);
			}
		}
    }
}
