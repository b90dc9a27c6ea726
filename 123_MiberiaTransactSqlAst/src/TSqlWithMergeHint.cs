/*
 * Defines an immutable node for WITH, a left parenthesis, a merge hint and a right parenthesis,
 * plus its factory, serializer and builder. The internal constructors reject a null in any of the
 * four members before storing them, while the error constructors leave all four null. GetSlot
 * exposes the members as slots 0 to 3 in source order, and the Serializer writes and reads them in
 * that same order. The Builder can edit only the merge hint. It holds the hint as a finished value
 * or as a nested builder and resolves it at build time, keeping the keyword and parentheses from
 * the origin when one exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Creates an immutable WithMergeHint node to be added to a <see cref="IAST"/> tree.
	/// </summary>
	/// <remarks>
	/// This class requires a string constructor call to provide the following members that constitute the node:
	/// <list type="table">
	/// <item>
	/// <term><c><paramref name="with"/></c</term>
	/// <description><c><see cref="Miberia.AnsiSql.AST.SqlKeyword"/></c> — This member must not be <c>null</c>.</description>
	/// </item>
	/// <item>
	/// <term><c><paramref name="lpar"/></c</term>
	/// <description><c><see cref="Miberia.AnsiSql.AST.SqlPunctuator"/></c> — This member must not be <c>null</c>.</description>
	/// </item>
	/// <item>
	/// <term><c><paramref name="mergeHint"/></c</term>
	/// <description><c><see cref="TSqlMergeHint"/></c></description>
	/// </item>
	/// <item>
	/// <term><c><paramref name="rpar"/></c</term>
	/// <description><c><see cref="Miberia.AnsiSql.AST.SqlPunctuator"/></c> — This member must not be <c>null</c>.</description>
	/// </item>
	/// </list>
	/// </remarks>
	public class TSqlWithMergeHint
		: TSqlCompound
	{
		public readonly SqlKeyword With;
		public readonly SqlPunctuator Lpar;
		public readonly TSqlMergeHint MergeHint;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "WithMergeHint";

		/// <remarks>
		/// This constructor should not be invoked directly. It is needed by the <see cref="Factory"/> interface.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal TSqlWithMergeHint(SqlKeyword with, SqlPunctuator lpar, TSqlMergeHint mergeHint, SqlPunctuator rpar)
			: this(MemberValidation(with, lpar, mergeHint, rpar) ? with : null, lpar, mergeHint, rpar, 0)
		{
		}

		/// <summary>
		/// Checks in source order (With, Lpar, MergeHint, Rpar) and names only the first null it
		/// finds; for example, with lpar and rpar both null, the exception's parameter name is
		/// "Lpar". It returns true otherwise, so the calling ternary always passes with.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword with, SqlPunctuator lpar, TSqlMergeHint mergeHint, SqlPunctuator rpar)
		{
			string memberWithNullValue = null;
			if (with == null) memberWithNullValue = "With";
			else if (lpar == null) memberWithNullValue = "Lpar";
			else if (mergeHint == null) memberWithNullValue = "MergeHint";
			else if (rpar == null) memberWithNullValue = "Rpar";
			if (memberWithNullValue != null)
			throw new ArgumentNullException(memberWithNullValue, "TSqlWithMergeHint must not contain null members.");

			return true;
		}

		/// <summary>
		/// Do not use.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithMergeHint(SqlKeyword with, SqlPunctuator lpar, TSqlMergeHint mergeHint, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// Stores all four members unchecked; CreateObject deserializes through this
			// constructor, so read nodes skip MemberValidation.
			this.With = with;
			this.Lpar = lpar;
			this.MergeHint = mergeHint;
			this.Rpar = rpar;
		}

		/// <remarks>
		/// This constructor should not be invoked directly. It is needed by the <see cref="Factory"/> interface.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		internal TSqlWithMergeHint(SqlKeyword with, SqlPunctuator lpar, TSqlMergeHint mergeHint, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, lpar, mergeHint, rpar) ? with : null, lpar, mergeHint, rpar) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithMergeHint(ref LocationInfo locationInfo, SqlKeyword with, SqlPunctuator lpar, TSqlMergeHint mergeHint, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.With = with;
			this.Lpar = lpar;
			this.MergeHint = mergeHint;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Hands isError to the base and assigns no members, leaving all four null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlWithMergeHint(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlWithMergeHint(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node for a source location; all four members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlWithMergeHint(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithMergeHint(PlainAtom node)
			:base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.WithMergeHint; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 3 follow the token order WITH ( hint ); SlotCount returns 4 to match,
			// and index 4 or higher throws.
			return
				index == 0? slot.Fill(this.With): 
				index == 1? slot.Fill(this.Lpar): 
				index == 2? slot.Fill(this.MergeHint): 
				index == 3? slot.Fill(this.Rpar): 
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{
			get	{ return 4; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TSqlWithMergeHint, Builder>
		{
			protected override TSqlWithMergeHint CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlWithMergeHint(ref location);
			}

			protected override TSqlWithMergeHint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlWithMergeHint(text);
			}

			public override Builder CreateBuilder(TSqlWithMergeHint node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlWithMergeHint, Builder> Factory 
		{
			get	{ return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<TSqlWithMergeHint>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the members in slot order; CreateObject casts each ctx.Read result to the
			/// type at that position, so reordering either side breaks round-tripping.
			/// </summary>
			protected override void WriteChildren(TSqlWithMergeHint node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Lpar);
				ctx.Write(node.MergeHint);
				ctx.Write(node.Rpar);
			}

			protected override TSqlWithMergeHint CreateObject(SerializerContext ctx)
			{
				return new TSqlWithMergeHint((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (TSqlMergeHint)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<TSqlWithMergeHint>
		{
			public Builder(TSqlWithMergeHint origin = null)
				:base(origin)
			{
				// Only the merge hint is taken from the origin; the keyword and both parentheses
				// stay on Origin and are reused by Copy.
				if (origin != null)
				{
					this.mergeHint.Value = origin.MergeHint;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.WithMergeHint; }
			}

			public TSqlMergeHint MergeHint
			{
				get { return this.mergeHint.Value; }
				// Rejects null at assignment time and passes this builder along to SetValue.
				set { this.mergeHint.SetValue(value ?? throw new ArgumentNullException("value", "MergeHint value can't be null."), this); }
			}

			/// <summary>
			/// Gets a builder for the hint from the given factory, passing the mergeHint member by
			/// reference so GetBuilder can read and update it.
			/// </summary>
			public TBuilder GetMergeHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlMergeHint
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.mergeHint);
			}

			/// <summary>
			/// Uses TSqlMergeHint's own factory as the default.
			/// </summary>
			public TSqlMergeHint.Builder GetMergeHintBuilder()
			{
				return GetMergeHintBuilder(TSqlMergeHint.Factory);
			}

			/// <summary>
			/// Makes an external builder the source of the hint; BuildImpl then builds from it
			/// instead of the stored value.
			/// </summary>
			public void SetMergeHintBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlMergeHint
			{
				this.mergeHint.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlMergeHint> GetMergeHintSlot()
			{
				// The ref-returning lambda lets the proxy act on this builder's mergeHint field
				// itself rather than on a copy of it.
				return CreateMemberProxy(this, b => ref b.mergeHint);
			}

			protected override TSqlWithMergeHint BuildImpl()
			{
				if (Origin != null)
				{
					// A nested builder, when present, wins over the stored value; if both are
					// null, Copy falls back to the origin's MergeHint.
					return Origin.Copy(this.mergeHint.Builder?.Build() ?? this.mergeHint.Value, CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, the hint and Comments go to TSqlEmit, and an
						// ArgumentNullException from it is rewrapped by GetMissingMemberException.
						return TSqlEmit.Instance.WithMergeHint(this.mergeHint.Builder?.Build() ?? this.mergeHint.Value, Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
			/// <summary>
			/// Holds either a finished TSqlMergeHint value or a builder for one.
			/// </summary>
			BaseBuilder.Member<TSqlMergeHint> mergeHint;
		}

		#region Misc
		[ExcludeFromCodeCoverage]
		public TSqlWithMergeHint Copy(TSqlMergeHint mergeHint = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null for mergeHint keeps the current hint; With, Lpar and Rpar are always
			// reused from this node.
			var copy = TSqlEmit.Instance.CreateWithMergeHint(this.With, this.Lpar, (mergeHint ?? this.MergeHint), this.Rpar);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs each of the four members through the replacer context in slot order, then
			// creates a new node from the results.
			return TSqlEmit.Instance.CreateWithMergeHint(
				ctx.Apply(this.With),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.MergeHint),
				ctx.Apply(this.Rpar));
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723842627965;
		#endregion
	}
}
