/*
 * Syntax-tree node for a fast-load DEFINE statement with three children: a required keyword, an
 * optional field-name sequence and an optional define-assign part. Public constructors check that
 * the keyword is present, while the filler constructor used by the serializer sets the fields
 * without checking. GetSlot exposes the children by index in the order keyword, field names,
 * assign, and the serializer writes and reads them in that same order. The nested Builder changes
 * a node: with an origin it produces the result through Copy, and without one it creates a new
 * node through TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	[Category("Fast Load", true, false)]
	[GrammarElement("DEFINE", true, false)]
	public class TdsFLDefineStatement : TdsStat, IFLoadAst, IScriptStat
	{
		/// <summary>
		/// Required child, because the checking constructors throw when it is null.
		/// </summary>
		public readonly TdsFLDefineKeyword DefineKeyword;
		/// <summary>
		/// Optional children; an empty Option means that part is not in the statement.
		/// </summary>
		public readonly Option<TdsFLFieldNameSequence> FieldNameSequence;
		public readonly Option<TdsFLDefineAssign> DefineAssign;
		public const string NodeName = "FLDefineStatement";

		/// <summary>
		/// Runs MemberValidation inside the this(...) call, so a null keyword throws before any
		/// field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLDefineStatement(TdsFLDefineKeyword defineKeyword, Option<TdsFLFieldNameSequence> fieldNameSequence, Option<TdsFLDefineAssign> defineAssign) : this((MemberValidation(defineKeyword))? defineKeyword: null, fieldNameSequence, defineAssign, 0 /*filler*/){}

		/// <summary>
		/// Returns true so it can serve as the condition of the constructor ternaries; the null
		/// branch of those ternaries is never reached because a null keyword throws here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsFLDefineKeyword defineKeyword)
		{
			string paramName = (defineKeyword == null)? "DefineKeyword":null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "TdsFLDefineStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the public one; it assigns the
		/// fields without checking for null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLDefineStatement(TdsFLDefineKeyword defineKeyword, Option<TdsFLFieldNameSequence> fieldNameSequence, Option<TdsFLDefineAssign> defineAssign, int __filler) : base(0)
		{
			this.DefineKeyword = defineKeyword;
			this.FieldNameSequence = fieldNameSequence;
			this.DefineAssign = defineAssign;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLDefineStatement(TdsFLDefineKeyword defineKeyword, Option<TdsFLFieldNameSequence> fieldNameSequence, Option<TdsFLDefineAssign> defineAssign, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(defineKeyword)?defineKeyword:null, fieldNameSequence, defineAssign) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLDefineStatement(ref LocationInfo locationInfo, TdsFLDefineKeyword defineKeyword, Option<TdsFLFieldNameSequence> fieldNameSequence, Option<TdsFLDefineAssign> defineAssign) : base(ref locationInfo,/*isError*/false)
		{
			this.DefineKeyword = defineKeyword;
			this.FieldNameSequence = fieldNameSequence;
			this.DefineAssign = defineAssign;
		}

		/// <summary>
		/// Error-node constructor: the fields stay unset and the base class receives the given
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLDefineStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLDefineStatement(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLDefineStatement(ref LocationInfo locationInfo) : base(ref locationInfo ,true) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLDefineStatement(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLDefineStatement; } }

		/// <summary>
		/// Slot 0 is the keyword, slot 1 the field-name sequence and slot 2 the define-assign part;
		/// this order has to agree with SlotCount being 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.DefineKeyword);
				case 1: return this.FieldNameSequence.Fill(ref slot);
				case 2: return this.DefineAssign.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3;}}
		/// <summary>
		/// Serializer key for this node type; it must differ from the keys of the other
		/// serializers.
		/// </summary>
		private const long uniqueKey = 639276723738923902L;


		/// <summary>
		/// Gives generic tree code a way to make error nodes from a location or from raw text, and
		/// builders that start from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLDefineStatement, Builder>
		{
			protected override TdsFLDefineStatement CreateErrorNode(ref LocationInfo location) { return new TdsFLDefineStatement(ref location); }
			protected override TdsFLDefineStatement CreateErrorNode(Sequence<PlainAtom> text) { return new TdsFLDefineStatement(text); }
			public override Builder CreateBuilder(TdsFLDefineStatement node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLDefineStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory());}}
		private static NodeFactory factory;

		/// <summary>
		/// Any argument left at its default keeps this node's current value: a null keyword, or a
		/// null nullable Option, falls back through ??. Passing an Option with no value replaces
		/// the child with nothing, whereas passing null keeps it. The copy is then recorded through
		/// TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsFLDefineStatement Copy(TdsFLDefineKeyword defineKeyword = default(TdsFLDefineKeyword), Option<TdsFLFieldNameSequence>? fieldNameSequence = default(Option<TdsFLFieldNameSequence>?), Option<TdsFLDefineAssign>? defineAssign = default(Option<TdsFLDefineAssign>?), ICopyTrackerTokenSource trackerTokenSource = null) 
        {
			var copyResult = TdsEmit.Instance.CreateFLDefineStatement(defineKeyword ?? this.DefineKeyword, (fieldNameSequence ?? this.FieldNameSequence), (defineAssign ?? this.DefineAssign));
			TrackCopy(copyResult, trackerTokenSource);
			return copyResult;
		}

		/// <summary>
		/// Rebuilds the node from the results of the replacer context applied to each child,
		/// keeping them in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected  override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateFLDefineStatement(ctx.Apply(this.DefineKeyword), ctx.Apply(this.FieldNameSequence), ctx.Apply(this.DefineAssign));
		}

		/// <summary>
		/// WriteChildren and CreateObject must handle the children in the same order (keyword, then
		/// field names, then assign), because each read consumes the next value written.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLDefineStatement>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdsFLDefineStatement node, SerializerContext ctx)
			{
				ctx.Write(node.DefineKeyword);
				node.FieldNameSequence.Serialize(ctx);
				node.DefineAssign.Serialize(ctx);
			}

			protected override TdsFLDefineStatement CreateObject(SerializerContext ctx)
			{
				TdsFLDefineKeyword defineKeyword = (TdsFLDefineKeyword)ctx.Read();
				Option<TdsFLFieldNameSequence> fieldNameSequence = Option<TdsFLFieldNameSequence>.Read(ctx);
				Option<TdsFLDefineAssign> defineAssign = Option<TdsFLDefineAssign>.Read(ctx);
				// Uses the filler constructor, so a deserialized node is not checked for a null
				// keyword.
				return new TdsFLDefineStatement(defineKeyword, fieldNameSequence, defineAssign, 0);
			}
		}

		/// <summary>
		/// Mutable helper for a changed TdsFLDefineStatement; an optional child can be held either
		/// as a finished value or as a child builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLDefineStatement>
		{
            protected override TdsFLDefineStatement BuildImpl()
			{
				// With an origin, any pending child builder is built first and wins over the
				// stored value; the keyword may be null here because Copy then keeps the origin's
				// keyword.
				if (Origin != null) return Origin.Copy(this.defineKeyword, (fieldNameSequence.Builder?.Build() ?? fieldNameSequence.Value), (defineAssign.Builder?.Build() ?? defineAssign.Value), base.CopyTrackerToken);
				try
				{
					// Without an origin, a missing keyword makes TdsEmit throw
					// ArgumentNullException, which is turned into the base class's missing-member
					// exception.
					return TdsEmit.Instance.FLDefineStatement(this.defineKeyword, (fieldNameSequence.Builder?.Build() ?? fieldNameSequence.Value), (defineAssign.Builder?.Build() ?? defineAssign.Value));
				}
				catch (ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}

			private TdsFLDefineKeyword defineKeyword;
			private Member<TdsFLFieldNameSequence> fieldNameSequence;
			private Member<TdsFLDefineAssign> defineAssign;
			private static MemberAccessor<TdsFLFieldNameSequence, Builder> fieldNameSequenceAccessor;
			private static MemberAccessor<TdsFLDefineAssign, Builder> defineAssignAccessor;

			/// <summary>
			/// Copies only the optional children that are present, so an absent Option in the
			/// origin leaves the builder member empty.
			/// </summary>
			public Builder(TdsFLDefineStatement origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.defineKeyword = origin.DefineKeyword;
					if (origin.FieldNameSequence.HasValue)
					{
						this.fieldNameSequence.Value = origin.FieldNameSequence.Value;
					}
					if (origin.DefineAssign.HasValue)
					{
						this.defineAssign.Value = origin.DefineAssign.Value;
					}
				}
			}
			public override int TypeId { get { return TdsConstants.FLDefineStatement; } }
			public TdsFLDefineKeyword DefineKeyword
			{
				get { return this.defineKeyword; }
				set
				{
					// Null is rejected only when there is no origin; with an origin, null means
					// "keep the origin's keyword", as Copy shows.
					if (this.Origin == null && value == null) throw new ArgumentNullException("value", "DefineKeyword value can't be null.");
					this.defineKeyword = value;
					SetModified();
				}
			}

			public TdsFLFieldNameSequence FieldNameSequence
			{
				get { return this.fieldNameSequence.Value; }
				set { this.fieldNameSequence.SetValue(value, this); }
			}
            /// <summary>
            /// Gets or creates the child builder held in the fieldNameSequence member through the
            /// base GetBuilder, so its Build result later takes priority in BuildImpl.
            /// </summary>
            public TBuilder GetFieldNameSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : TdsFLFieldNameSequence

			{
				return GetBuilder<TdsFLFieldNameSequence, TNode, TBuilder>(factory, ref this.fieldNameSequence);
			}

			public TdsFLFieldNameSequence.Builder GetFieldNameSequenceBuilder()
            {
				return GetFieldNameSequenceBuilder<TdsFLFieldNameSequence, TdsFLFieldNameSequence.Builder>(TdsFLFieldNameSequence.Factory);
            }

            public void SetFieldNameSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFLFieldNameSequence
			{
                this.fieldNameSequence.SetBuilder(builder, this);
			}
            public MemberProxy<TdsFLFieldNameSequence> GetFieldNameSequenceSlot()
            {
                // The accessor lambda returns a reference to the builder's field and is stored in
                // a static field after its first use, so every builder shares it.
                return CreateMemberProxy(this, fieldNameSequenceAccessor ?? (fieldNameSequenceAccessor = b => ref b.fieldNameSequence));
            }
			public TdsFLDefineAssign DefineAssign
			{
				get { return this.defineAssign.Value; }
				set { this.defineAssign.SetValue(value, this); }
			}
            public TBuilder GetDefineAssignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : TdsFLDefineAssign

			{
				// Works like the field-name sequence builder accessor, but for the define-assign
				// member.
				return GetBuilder<TdsFLDefineAssign, TNode, TBuilder>(factory, ref this.defineAssign);
			}

            public void SetDefineAssignBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFLDefineAssign
			{
                this.defineAssign.SetBuilder(builder, this);
			}
            public MemberProxy<TdsFLDefineAssign> GetDefineAssignSlot()
            {
                return CreateMemberProxy(this, defineAssignAccessor ?? (defineAssignAccessor = b => ref b.defineAssign));
            }
		}
	}
}
