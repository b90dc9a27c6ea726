/*
 * Models (USABLE | UNUSABLE) with optional ONLINE and optional invalidation clause as an ALTER
 * statement action node with three child slots. The keyword is required: the two internal
 * constructors call MemberValidation inside their constructor-chain arguments, so a null keyword
 * throws before any field is set. ONLINE and the invalidation clause are Options that may be
 * empty. Copy, Replace and the Serializer handle the children in slot order. The Builder can hold
 * the invalidation child either as a finished node or as a nested builder, and builds that nested
 * builder only when BuildImpl runs.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Compound node for <c>(USABLE | UNUSABLE) [ONLINE]( [INVALIDATION])?</c>
	/// </summary>
	public class OraAlterUsableUnusableOption : OraCompound, ISqlAlterStatementAction
	{
		/// <summary>
		/// Required USABLE or UNUSABLE keyword; it is the only member that is checked for null.
		/// </summary>
		public readonly OraUsableUnusableKeyword Keyword;
		/// <summary>
		/// Present only when ONLINE appears in the source.
		/// </summary>
		public readonly Option<OraKeyword> Online;
		/// <summary>
		/// Optional invalidation clause node; empty when the source has none.
		/// </summary>
		public readonly Option<OraDeferredImmediateInvalidation> Invalidation;

		public const string NodeName = "AlterUsableUnusableOption";

		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data, so it must
		/// stay fixed and distinct.
		/// </summary>
		private const long uniqueKey = 639276723778304733L;

		/// <summary>Constructs a new instance.</summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterUsableUnusableOption(OraUsableUnusableKeyword keyword, Option<OraKeyword> online, Option<OraDeferredImmediateInvalidation> invalidation)
			: this(MemberValidation(keyword) ? keyword : null, online, invalidation, 0)
		{
		}

		/// <summary>Validates not null of members.</summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(OraUsableUnusableKeyword keyword)
		{
			// Returns true or throws, so the "MemberValidation(keyword) ? keyword : null" in the
			// calling constructors always passes keyword on when it returns. A null keyword throws
			// ArgumentNullException naming "Keyword".
			var paramName = keyword == null ? "Keyword" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "OraAlterUsableUnusableOption must not contain null members.");
			return true;
		}

		/// <summary>Constructs a new instance.</summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterUsableUnusableOption(OraUsableUnusableKeyword keyword, Option<OraKeyword> online, Option<OraDeferredImmediateInvalidation> invalidation, Int32 __filler)
			: base(0)
		{
			this.Keyword = keyword;
			this.Online = online;
			this.Invalidation = invalidation;
		}

		/// <summary>Constructs a new instance.</summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterUsableUnusableOption(OraUsableUnusableKeyword keyword, Option<OraKeyword> online, Option<OraDeferredImmediateInvalidation> invalidation, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : null, online, invalidation)
		{
		}

		/// <summary>Constructs a new instance.</summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterUsableUnusableOption(ref LocationInfo locationInfo, OraUsableUnusableKeyword keyword, Option<OraKeyword> online, Option<OraDeferredImmediateInvalidation> invalidation)
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword;
			this.Online = online;
			this.Invalidation = invalidation;
		}

		/// <summary>Constructs a new error instance.</summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterUsableUnusableOption(ref LocationInfo locationInfo, Boolean isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>Constructs a new error instance.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterUsableUnusableOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>Constructs a new missing instance.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterUsableUnusableOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>Constructs a merge instance.</summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterUsableUnusableOption(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>Indexes the child node.</summary>
		/// <value>Number of total children nodes.</value>
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			// Three slots, matching GetSlot cases 0 to 2 and the Serializer's write and read
			// order.
			get { return 3; }
		}

		/// <summary>Gets the node child by its slot number.</summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Keyword);
				// The optional children fill the slot through their Option, which may be empty.
				case 1: return this.Online.Fill(ref slot);
				case 2: return this.Invalidation.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>Gets the AST type identification number for now.</summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get { return OraConstants.AlterUsableUnusableOption; }
		}

        /// <summary>Gets a factory that contains only <see cref="OraAlterUsableUnusableOption"/> compounds.</summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraAlterUsableUnusableOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>Constructs a copy of the node.</summary>
		[ExcludeFromCodeCoverage]
		public OraAlterUsableUnusableOption Copy(OraUsableUnusableKeyword keyword = null, Boolean? online = default, Option<OraDeferredImmediateInvalidation>? invalidation = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null keyword or online keeps the current child. online true makes a new ONLINE
			// keyword, and false drops it. For invalidation, null keeps the current clause, while
			// any Option passed in, including an empty one, replaces it.
			var copy = OraEmit.Instance.CreateAlterUsableUnusableOption(
                keyword == null ? Keyword : keyword,
				online == null ? this.Online : online.Value ? (Option<OraKeyword>)(OraKeyword)Miberia.Ora.Sql.Ast.Keyword.Online : Option.Empty,
				invalidation == null ? this.Invalidation : invalidation.Value
			);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>Constructs an equal node but with different children.</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is mapped through ctx.Apply in slot order and the node is rebuilt by the
			// emitter.
			return OraEmit.Instance.CreateAlterUsableUnusableOption(
				ctx.Apply(this.Keyword),
				ctx.Apply(this.Online),
				ctx.Apply(this.Invalidation)
			);
		}

		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterUsableUnusableOption, Builder>
		{
			protected override OraAlterUsableUnusableOption CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterUsableUnusableOption(ref location);
			}

			protected override OraAlterUsableUnusableOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterUsableUnusableOption(text);
			}

			public override Builder CreateBuilder(OraAlterUsableUnusableOption node)
			{
				return new Builder(node);
			}
        }
		
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterUsableUnusableOption>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// Writes the keyword, then ONLINE, then invalidation; CreateObject must read them back
			/// in the same order.
			/// </summary>
			protected override void WriteChildren(OraAlterUsableUnusableOption node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
				node.Online.Serialize(ctx);
				node.Invalidation.Serialize(ctx);
			}

			protected override OraAlterUsableUnusableOption CreateObject(SerializerContext ctx)
			{
				var _Keyword = ((OraUsableUnusableKeyword)ctx.Read());
				var _Online = Option<OraKeyword>.Read(ctx);
				var _Invalidation = Option<OraDeferredImmediateInvalidation>.Read(ctx);
				// Rebuilds through the overload without location info, and without the null check
				// on the keyword.
				return new OraAlterUsableUnusableOption(_Keyword, _Online, _Invalidation, 0);
			}
		}

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraAlterUsableUnusableOption>
        {
            public Builder(OraAlterUsableUnusableOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    // online is set to true only when the origin has ONLINE; otherwise it stays
                    // null so that Copy keeps the origin's value.
                    if (origin.Online.HasValue)this.online = origin.Online.HasValue;
                    // An existing invalidation clause is stored as the member's value, not as a
                    // nested builder.
                    if (origin.Invalidation.HasValue)this.invalidation.Value = origin.Invalidation.Value;
                }
            }

            public override Int32 TypeId
            {
                get { return OraConstants.AlterUsableUnusableOption; }
            }

            public new OraUsableUnusableKeyword Keyword
            {
                get { return keyword; }
                // A null keyword is rejected only when there is no origin; with an origin, null
                // means Copy keeps the origin's keyword.
                set{ if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");keyword = value; SetModified();}
            }
            public Boolean? Online
            {
                get { return online; }
                set { online = value; SetModified(); }
            }
            public OraDeferredImmediateInvalidation Invalidation
            {
                get { return invalidation.Value; }
                // Goes through the member holder because that holder can carry either a node or a
                // nested builder for this child.
                set { this.invalidation.SetValue(value, this); }
            }
            public TBuilder GetInvalidationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraDeferredImmediateInvalidation
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a builder of the requested type for the invalidation child,
                // working on the invalidation field by reference so the holder itself is updated.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraDeferredImmediateInvalidation, TNode, TBuilder>(factory, ref invalidation);
            }

            public void SetInvalidationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraDeferredImmediateInvalidation
            {
                this.invalidation.SetBuilder(builder, this);
            }

            public MemberProxy<OraDeferredImmediateInvalidation> GetInvalidationSlot()
            {
                // The lambda returns the field by ref, so the proxy reads and writes this
                // builder's own invalidation holder rather than a copy of it.
                return CreateMemberProxy<Builder, OraDeferredImmediateInvalidation>(this, owner => ref owner.invalidation);
            }

            protected override OraAlterUsableUnusableOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A nested invalidation builder, if any, is built first and wins over the
                    // stored value; the result is wrapped with Option.New before being passed to
                    // Copy.
                    return this.Origin.Copy(
                        keyword,
                        online,
                        (Option.New(this.invalidation.Builder?.Build() ?? this.invalidation.Value)),
                        base.CopyTrackerToken
                    );
                }
                try
                {
                    // Without an origin, a null keyword surfaces as an ArgumentNullException from
                    // the emitter, which is rethrown as the builder's missing-member exception.
                    return OraEmit.Instance.AlterUsableUnusableOption(
                        keyword,
                        online,
                        this.invalidation.Builder?.Build() ?? this.invalidation.Value,
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            private OraUsableUnusableKeyword keyword;
            private Boolean? online;
            /// <summary>
            /// The holder for the invalidation child, which stores either a node value or a nested
            /// builder.
            /// </summary>
            private BaseBuilder.Member<OraDeferredImmediateInvalidation> invalidation;
        }
    }
} // namespace Miberia.Ora.Sql.Ast
