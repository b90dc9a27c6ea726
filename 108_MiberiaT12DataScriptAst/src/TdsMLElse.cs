/*
 * Statement node for an else branch: a required Else command and optional Statements held in an
 * Option. The internal constructors check only Else for null, so Statements may be empty. Slots,
 * serialization and Replace use the order Else then Statements, and the Option serializes and
 * fills its own slot. The builder keeps each child either as a value or as a nested builder,
 * building the nested one first when it exists, then copies the origin or asks TdsEmit for a new
 * node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
	public class TdsMLElse: TdsStat, IMLoadAst
	{
		#region Constructors

		[ExcludeFromCodeCoverage]
		internal TdsMLElse(TdsMLElseCommand @else, Option<TdsMLStatementSequence> statements)
		: this((MemberValidation(@else) ? @else : default), statements, 0) { }
    
        /// <summary>
        /// Only Else is checked, because an empty Option for Statements is valid; a null Else is
        /// the one case that throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsMLElseCommand @else)
        {
            string? memberName = 
                @else == null ? "Else" :
                default;
            
            if (memberName != default)
            {
                throw new ArgumentNullException(
                          memberName,
                          "TdsMLElse must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unchecked assignment used by deserialization; __filler only picks this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TdsMLElse(TdsMLElseCommand @else, Option<TdsMLStatementSequence> statements, int __filler)
		:base(0)
        {
            this.Else = @else;
            this.Statements = statements;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsMLElse(TdsMLElseCommand @else, Option<TdsMLStatementSequence> statements, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(@else) ? @else : default), statements)
		{ }

        /// <summary>
        /// Builds a non-error node at the given location and assigns the children as given, leaving
        /// validation to the internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLElse(ref LocationInfo locationInfo, TdsMLElseCommand @else, Option<TdsMLStatementSequence> statements)
		:base(ref locationInfo, false)
        {
            this.Else = @else;
            this.Statements = statements;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsMLElse(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLElse(Sequence<PlainAtom> text)
        : base(text)
        { }
        
        /// <summary>
        /// Error node from a location: Else stays null, and Statements keeps the default value of
        /// its type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLElse(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
        { }
        
        [ExcludeFromCodeCoverage]
        protected TdsMLElse(PlainAtom node)
        : base(node)
        { }

		#endregion

		#region Children definitions
		
		public readonly TdsMLElseCommand Else;
		public readonly Option<TdsMLStatementSequence> Statements;
		
		#endregion

		#region Node definition and members
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MLElse;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Else);
			// The Option fills slot 1 itself instead of going through slot.Fill, so an absent
			// sequence is handled by Option.
			if (index == 1) return Statements.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		public const string NodeName = "MLElse";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723738966138L;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLElse, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLElse, Builder>
		{
			protected override TdsMLElse CreateErrorNode(ref LocationInfo location)
				=> new TdsMLElse(ref location);

			protected override TdsMLElse CreateErrorNode(Sequence<PlainAtom> text)
				=> new TdsMLElse(text);

			public override Builder CreateBuilder(TdsMLElse node)
				=> new Builder(node);
		}

		#region Copy
        
        [ExcludeFromCodeCoverage]
        public TdsMLElse Copy(
            TdsMLElseCommand @else = default,
            Option<TdsMLStatementSequence>? statements = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
			var n = TdsEmit.Instance.CreateMLElse(@else ?? Else, statements ?? Statements);
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdsEmit.Instance.CreateMLElse(
                  ctx.Apply(Else),
                  ctx.Apply(Statements));
        
		#endregion

		#region Serializer
		
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLElse>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The Option writes Statements itself, so CreateObject must read it with Option.Read
			/// after the Else node.
			/// </summary>
			protected override void WriteChildren(TdsMLElse node, SerializerContext ctx)
			{
				ctx.Write(node.Else);
				node.Statements.Serialize(ctx);
			}

			protected override TdsMLElse CreateObject(SerializerContext ctx)
				=> new TdsMLElse
				   ((TdsMLElseCommand)ctx.Read(),
				    Option<TdsMLStatementSequence>.Read(ctx),
				     0);
		}

		#endregion

		#region Expose BuilderFactory

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLElse>
        {
            /// <summary>
            /// Each Member holds either a finished child or a nested builder for it, and BuildImpl
            /// prefers the builder's result.
            /// </summary>
            private Member<TdsMLElseCommand> @else;
            private Member<TdsMLStatementSequence> statements;

            public Builder(TdsMLElse? origin = null)
            : base(origin)
            {
                if (origin is not null)
                {
                    this.@else.Value = origin.Else;
                    // Statements is copied only when the origin has one; otherwise the member
                    // stays unset.
                    if (origin.Statements.HasValue){this.statements.Value = origin.Statements.Value;}
                }
            }

			public override int TypeId => TdsConstants.MLElse;

            public TdsMLElseCommand Else
            {
                get => this.@else.Value;
                // Rejects null for Else in every case, unlike the Statements setter, which accepts
                // null.
                set => this.@else.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Else value can't be null."), this);
            }
			public TBuilder GetElseBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsMLElseCommand where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.@else);
			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLElseCommand => this.@else.SetBuilder(builder, this);
			/// <summary>
			/// The static lambda returns a reference to the field, so the proxy reads and writes
			/// this builder's Else member directly.
			/// </summary>
			public MemberProxy<TdsMLElseCommand> GetElseSlot() => CreateMemberProxy<TdsMLElse.Builder, TdsMLElseCommand>(this, static builder => ref builder.@else);

            public TdsMLStatementSequence Statements
            {
                get => this.statements.Value;
                set => this.statements.SetValue(value, this);
            }
			public TBuilder GetStatementsBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsMLStatementSequence where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.statements);
			/// <summary>
			/// Shortcut that uses TdsMLStatementSequence.Factory; new hides an inherited member
			/// with the same signature.
			/// </summary>
			public new TdsMLStatementSequence.Builder GetStatementsBuilder() => this.GetStatementsBuilder(TdsMLStatementSequence.Factory);
			public void SetStatementsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLStatementSequence => this.statements.SetBuilder(builder, this);
			public MemberProxy<TdsMLStatementSequence> GetStatementsSlot() => CreateMemberProxy<TdsMLElse.Builder, TdsMLStatementSequence>(this, static builder => ref builder.statements);

            /// <summary>
            /// With an origin, each child comes from its nested builder if one is set, otherwise
            /// from its stored value, and Statements is wrapped with Option.New before Copy.
            /// Without an origin, TdsEmit.MLElse receives the same values, and an
            /// ArgumentNullException for a missing member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdsMLElse BuildImpl()
            {
                if (this.Origin is not null) 
                    return this.Origin.Copy(
                        @else: this.@else.Builder?.Build() ?? this.@else.Value,
                        statements: Option.New(this.statements.Builder?.Build() ?? this.statements.Value),
                        trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.MLElse(
                            @else: this.@else.Builder?.Build() ?? this.@else.Value,
                            statements: this.statements.Builder?.Build() ?? this.statements.Value);
                }
                catch (ArgumentNullException exception)
                {
                   throw GetMissingMemberException(exception);
                }
            }
        }
		#endregion

		#endregion
	}
}
