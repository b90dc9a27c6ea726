/*
 * Represents a SAFE_CAST expression as an immutable syntax node with six children: the keyword,
 * the opening parenthesis, the operand, the AS keyword, the target type and the closing
 * parenthesis. The public constructors check that no child is null, then delegate to protected
 * constructors that only assign fields. The error and text constructors build nodes with no
 * children. GetSlot, SlotCount, the Serializer and Replace all walk the children in the same fixed
 * order, so changing one of them means changing the others. Changes go through Copy or the nested
 * Builder, which expose only the operand and the target and leave the tokens to BQEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
namespace Miberia.BQ.Sql.Ast
{
	
	
	public class BQSafeCast: Miberia.AnsiSql.AST.SqlCast, IBQAst
	{
		/// <summary>
		/// Runs MemberValidation inside the constructor-chaining argument, so the check happens
		/// before the protected constructor assigns anything. MemberValidation either throws or
		/// returns true, so safe_Cast is always passed through unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal BQSafeCast(BQKeyword safe_Cast, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlCastOperand castOperand, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlCastTarget target, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this(MemberValidation(safe_Cast, lpar, castOperand, aas, target, rpar) ? safe_Cast : null, lpar, castOperand, aas, target, rpar, 0)
		{ }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private static bool MemberValidation(BQKeyword safe_Cast, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlCastOperand castOperand, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlCastTarget target, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Reports only the first null child in slot order; for example, if both lpar and
			// target are null, the exception names Lpar.
			var nullArgumentName =
			  safe_Cast == null ? nameof(Safe_Cast)
			: lpar == null ? nameof(Lpar)
			: castOperand == null ? nameof(CastOperand)
			: aas == null ? nameof(Aas)
			: target == null ? nameof(Target)
			: rpar == null ? nameof(Rpar)
			: null;
			
			if (nullArgumentName != null) throw new ArgumentNullException(nullArgumentName, $"{nameof(BQSafeCast)} must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The unused __filler argument only separates this overload from the internal validating
		/// constructor that takes the same six children. Calls through it skip MemberValidation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected BQSafeCast(BQKeyword safe_Cast, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlCastOperand castOperand, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlCastTarget target, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// Reads the static InitToken so the static initializer, which reads
			// BQLanguageServices.InitToken, has run by the time this instance is built.
			_ = InitToken;
			Safe_Cast = safe_Cast;
			Lpar = lpar;
			CastOperand = castOperand;
			Aas = aas;
			Target = target;
			Rpar = rpar;
		}
		
		/// <summary>
		/// Performs the same null check as the plain validating constructor, but the node also
		/// records its source location and is marked as not being an error.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal BQSafeCast(BQKeyword safe_Cast, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlCastOperand castOperand, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlCastTarget target, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(safe_Cast, lpar, castOperand, aas, target, rpar) ? safe_Cast : null, lpar, castOperand, aas, target, rpar)
		{ }
		
		/// <summary>
		/// Builds an error node from raw text for NodeFactory; all six child fields stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal BQSafeCast(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected BQSafeCast(ref LocationInfo locationInfo, BQKeyword safe_Cast, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlCastOperand castOperand, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlCastTarget target, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			Safe_Cast = safe_Cast;
			Lpar = lpar;
			CastOperand = castOperand;
			Aas = aas;
			Target = target;
			Rpar = rpar;
		}
		
		/// <summary>
		/// Marks the node as an error and leaves every child null; NodeFactory.CreateErrorNode uses
		/// it for location-based error nodes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal BQSafeCast(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ _ = InitToken; }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected BQSafeCast(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected BQSafeCast(PlainAtom node)
			: base(node)
		{ _ = InitToken; }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType { get { return BQConstants.SafeCast; } }
		
		/// <summary>
		/// Maps child index 0 to 5 onto the fields in source order; any other index throws, so
		/// callers must stay below SlotCount.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Safe_Cast);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(CastOperand);
				case 3: return slot.Fill(Aas);
				case 4: return slot.Fill(Target);
				case 5: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int SlotCount { get { return 6; } }
		
		
        /// <summary>
        /// Supplies error nodes and builders for this node type; the static Factory property
        /// creates one instance lazily on first access.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	    private class NodeFactory : Factory<BQSafeCast, Builder>
		{
		    protected override BQSafeCast CreateErrorNode(ref LocationInfo location) { return new BQSafeCast(ref location); }
            protected override BQSafeCast CreateErrorNode(Sequence<PlainAtom> text) { return new BQSafeCast(text); }
            public override Builder CreateBuilder(BQSafeCast node) { return new Builder(node); }
        }
        
		/// <summary>An <see cref="Factory{TNode, TBuilder}"/> for the <see cref="BQSafeCast"/> node.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<BQSafeCast, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
		/// <summary>Calls <see cref="BQEmit.CreateSafeCast"/> to create a new <see cref="BQSafeCast"/> based on the current one.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public BQSafeCast Copy(Miberia.AnsiSql.AST.SqlCastOperand castOperand = null, Miberia.AnsiSql.AST.SqlCastTarget target = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current operand or target, and all four tokens are reused
			// as they are, so only the two expressions can differ in the copy.
			var copy = BQEmit.Instance.CreateSafeCast(Safe_Cast, Lpar, castOperand ?? CastOperand, Aas, target ?? Target, Rpar);
			// Links the copy to this node through the optional tracker token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; its Key is the uniqueKey constant.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQSafeCast>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(BQSafeCast node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, which is also the
				// slot order.
				ctx.Write(node.Safe_Cast);
				ctx.Write(node.Lpar);
				ctx.Write(node.CastOperand);
				ctx.Write(node.Aas);
				ctx.Write(node.Target);
				ctx.Write(node.Rpar);
			}
            protected override BQSafeCast CreateObject(SerializerContext ctx)
            {
                // Reads the six children back in write order and passes them to the filler-taking
                // constructor, so the values are assigned without MemberValidation.
                return new BQSafeCast((BQKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.AnsiSql.AST.SqlCastOperand)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlCastTarget)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}
		
		/// <summary>Provides a <see cref="Builder"/> for <see cref="BQSafeCast"/>.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public class Builder: CompoundBuilder<BQSafeCast>
		{
			/// <summary>
			/// Only the operand and the target are editable. The keyword and punctuation come from
			/// BQEmit, or from the origin node when one is given.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlCastOperand> castOperand;
			private Member<Miberia.AnsiSql.AST.SqlCastTarget> target;
			
			/// <summary>
			/// With an origin, the builder starts from that node's operand and target, and
			/// BuildImpl later copies the origin instead of emitting a new node.
			/// </summary>
			public Builder(BQSafeCast origin = null): base(origin)
			{
				if (origin != null)
				{
					castOperand.Value = origin.CastOperand;
					target.Value = origin.Target;
				}
			}
			
			public override int TypeId { get { return BQConstants.SafeCast;} }
			
			public Miberia.AnsiSql.AST.SqlCastOperand CastOperand
			{
				get { return castOperand.Value; }
				// Rejects null, so a member once set cannot be cleared through this setter.
				set { castOperand.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CastOperand value can't be null."), this); }
			}
			
			/// <summary>
			/// Returns a child builder tied to the castOperand member through the given factory, so
			/// the operand can be edited in place; SetCastOperandBuilder attaches an existing
			/// builder instead.
			/// </summary>
			public TBuilder GetCastOperandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlCastOperand where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref castOperand);
			}
			
			public Miberia.AnsiSql.AST.SqlCastOperand.Builder GetCastOperandBuilder()
				=> GetCastOperandBuilder(Miberia.AnsiSql.AST.SqlCastOperand.Factory);
			
			public void SetCastOperandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlCastOperand
			{
				castOperand.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Exposes the castOperand member by reference through a proxy.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlCastOperand> GetCastOperandSlot() { return CreateMemberProxy(this, x => ref x.castOperand); }
			
			public Miberia.AnsiSql.AST.SqlCastTarget Target
			{
				get { return target.Value; }
				// Follows the same null rule as CastOperand.
				set { target.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Target value can't be null."), this); }
			}
			
			public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlCastTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref target);
			}
			
			public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlCastTarget
			{
				target.SetBuilder(builder, this);
			}
			
			public MemberProxy<Miberia.AnsiSql.AST.SqlCastTarget> GetTargetSlot() { return CreateMemberProxy(this, x => ref x.target); }
			
			
			protected override BQSafeCast BuildImpl()
			{
				// With an origin, copies it and passes the builder's CopyTrackerToken, so the
				// result is tracked against the origin.
				if (Origin != null) return Origin.Copy(castOperand.GetValue(), target.GetValue(), CopyTrackerToken);
				try
				{
					// Without an origin, BQEmit creates the tokens and attaches the builder's
					// comments. An operand or target that was never set makes this throw
					// ArgumentNullException.
					return BQEmit.Instance.SafeCast(castOperand.GetValue(), target.GetValue(), Comments);
				}
				catch (ArgumentNullException x)
				{
					// Converts that ArgumentNullException into the builder's missing-member
					// exception.
					throw GetMissingMemberException(x);
				}
			}
		}
		
		/// <summary>
		/// Applies the replacer context to every child, tokens included, and builds a new node from
		/// the results through CreateSafeCast.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override Compound Replace(ReplacerContext ctx) => BQEmit.Instance.CreateSafeCast(ctx.Apply(Safe_Cast), ctx.Apply(Lpar), ctx.Apply(CastOperand), ctx.Apply(Aas), ctx.Apply(Target), ctx.Apply(Rpar));
		
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override LanguageServices Services { get { return BQLanguageServices.Instance; } }
		/// <summary>
		/// Holds the children in slot order. Each is null on error nodes and set on nodes built
		/// through the validating constructors.
		/// </summary>
		public readonly BQKeyword Safe_Cast;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Miberia.AnsiSql.AST.SqlCastOperand CastOperand;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
		public readonly Miberia.AnsiSql.AST.SqlCastTarget Target;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		public const string NodeName = "SafeCast";
		protected override Miberia.AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Primary;
		static readonly Nil InitToken = BQLanguageServices.InitToken;
		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723729989000L;
	}
}
