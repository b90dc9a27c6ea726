/*
 * Represents an execute body that holds a double-dollar-sign body plus a sequence of execute
 * options, which the base SqlExecuteBody stores. Its construction follows the same pattern as the
 * other node types: internal constructors reject a null body or a null options sequence, protected
 * constructors store them, and error constructors store nothing. GetSlot exposes the body first
 * and the options second, and the Serializer uses that same order. The nested Builder holds the
 * body either as a value or as a child builder, and holds the options either as a plain sequence
 * or as a lazily created sequence builder; the builders take precedence when the node is built.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfExecuteDollarSignBody : SqlExecuteBody, ISfAst
	{
		#region Constants and Fields

		/// <summary>
		/// Null only in error nodes, because their constructors never assign it.
		/// </summary>
		public readonly SfDoubleDollarSignBody DollarSignBody;

		public const string NodeName = "ExecuteDollarSignBody";

		private static readonly Nil InitToken;

		/// <summary>
		/// Returned as the Serializer's Key to identify the serializer for this node type.
		/// </summary>
		private const long uniqueKey = 639276724023020381L;

		#endregion

		#region Constructors and Factories

		static SfExecuteDollarSignBody()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation runs first and throws on a null member; an empty options sequence
		/// passes, because only null is checked. The trailing 0 selects the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfExecuteDollarSignBody(SfDoubleDollarSignBody dollarSignBody, Sequence<SqlExecuteBodyOption> executeOptions)
			: this(MemberValidation(dollarSignBody, executeOptions) ? dollarSignBody : default, executeOptions, 0)
		{
		}

		/// <summary>
		/// Checks the body before the options, so when both are null the exception names
		/// "DollarSignBody".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfDoubleDollarSignBody dollarSignBody, Sequence<SqlExecuteBodyOption> executeOptions)
		{
			var parameter =
					dollarSignBody == null ? "DollarSignBody" :
					executeOptions == null ? "ExecuteOptions" :
					default;

			if (parameter != null)
			{
				throw new ArgumentNullException(parameter, $"SfExecuteDollarSignBody must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated storing overload; the options go to the base constructor, and the body is
		/// kept here. Serializer.CreateObject uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfExecuteDollarSignBody(SfDoubleDollarSignBody dollarSignBody, Sequence<SqlExecuteBodyOption> executeOptions, int __filler)
			: base(executeOptions, 0)
		{
			_ = InitToken;
			this.DollarSignBody = dollarSignBody;
		}

		/// <summary>
		/// Validates like the overload above, then keeps source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfExecuteDollarSignBody(SfDoubleDollarSignBody dollarSignBody, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo)
			 : this(ref locationInfo, MemberValidation(dollarSignBody, executeOptions) ? dollarSignBody : default, executeOptions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfExecuteDollarSignBody(ref LocationInfo locationInfo, SfDoubleDollarSignBody dollarSignBody, Sequence<SqlExecuteBodyOption> executeOptions)
			: base(ref locationInfo, executeOptions)
		{
			_ = InitToken;
			this.DollarSignBody = dollarSignBody;
		}

		/// <summary>
		/// Error node with no body and no options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfExecuteDollarSignBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfExecuteDollarSignBody(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfExecuteDollarSignBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfExecuteDollarSignBody(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region AST Implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.ExecuteDollarSignBody;

		/// <summary>
		/// Slot 1 is filled from the whole options sequence through its own Fill, not from a single
		/// child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.DollarSignBody);
				case 1: return ExecuteOptions.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion

		#region ICopyable Implementation

		[ExcludeFromCodeCoverage]
		public static Factory<SfExecuteDollarSignBody, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfExecuteDollarSignBody, Builder>
		{
			protected override SfExecuteDollarSignBody CreateErrorNode(ref LocationInfo location)
			{
				return new SfExecuteDollarSignBody(ref location);
			}
			protected override SfExecuteDollarSignBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfExecuteDollarSignBody(text);
			}
			public override Builder CreateBuilder(SfExecuteDollarSignBody node) { return new Builder(node); }
		}

		/// <summary>
		/// Implements the SqlExecuteBody copy hook: passing null for the body makes Copy keep the
		/// current body while it replaces the options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, executeOptions, trackerTokenSource);
		}

		/// <summary>
		/// Null arguments keep the current values, so neither member can be cleared by copying.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfExecuteDollarSignBody Copy(SfDoubleDollarSignBody dollarSignBody = null, Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = SfEmit.Instance.CreateExecuteDollarSignBody(dollarSignBody ?? this.DollarSignBody, executeOptions ?? this.ExecuteOptions);
			this.TrackCopy ( newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Passes the body and the options through ctx and creates a new node through SfEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateExecuteDollarSignBody(ctx.Apply<SfDoubleDollarSignBody>(this.DollarSignBody), ctx.Apply<SqlExecuteBodyOption>(this.ExecuteOptions));
		}

		#endregion

		/// <summary>
		/// The body is written as one child, and the options through the sequence's own Serialize.
		/// CreateObject reads them back in that order with Sequence.Read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfExecuteDollarSignBody>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfExecuteDollarSignBody node, SerializerContext ctx)
			{
				ctx.Write(node.DollarSignBody);
				node.ExecuteOptions.Serialize(ctx);
			}

			protected override SfExecuteDollarSignBody CreateObject(SerializerContext ctx)
			{
				return new SfExecuteDollarSignBody((SfDoubleDollarSignBody)ctx.Read(), Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
			}
		}

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfExecuteDollarSignBody>
		{
			#region Constructors and Factories

			/// <summary>
			/// Assigns the origin's options straight to the field rather than through the setter,
			/// so the builder does not start out modified and no sequence builder exists yet.
			/// </summary>
			public Builder(SfExecuteDollarSignBody origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.dollarSignBody.Value = origin.DollarSignBody;
					this.executeOptions = origin.ExecuteOptions;
				}
			}

			#endregion

			public override int TypeId => SfConstants.ExecuteDollarSignBody;

			#region Slot 'DollarSignBody'

			private Member<SfDoubleDollarSignBody> dollarSignBody;

			public SfDoubleDollarSignBody DollarSignBody
			{
				get { return this.dollarSignBody.Value; }
				set
				{
					this.dollarSignBody.SetValue(value ?? throw new ArgumentNullException("value", "DollarSignBody value can't be null."), this);
				}
			}

			public TBuilder GetDollarSignBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfDoubleDollarSignBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SfDoubleDollarSignBody, TNode, TBuilder>(factory, ref this.dollarSignBody);
			}

			/// <summary>
			/// Shortcut that uses SfDoubleDollarSignBody.Factory to get a builder for the body.
			/// </summary>
			public SfDoubleDollarSignBody.Builder GetDollarSignBodyBuilder()
			{
				return GetDollarSignBodyBuilder<SfDoubleDollarSignBody, SfDoubleDollarSignBody.Builder>(SfDoubleDollarSignBody.Factory);
			}

			public void SetDollarSignBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfDoubleDollarSignBody
			{
				this.dollarSignBody.SetBuilder(builder, this);
			}

			public MemberProxy<SfDoubleDollarSignBody> GetDollarSignBodySlot()
			{
				return CreateMemberProxy<Builder, SfDoubleDollarSignBody>(this, it => ref it.dollarSignBody);
			}

			#endregion

			#region Slot 'ExecuteOptions'

			private Sequence<SqlExecuteBodyOption> executeOptions;

			private SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;
			/// <summary>
			/// Created on first access from the current executeOptions and then cached. Once it
			/// exists, BuildImpl uses its Build() result instead of the field.
			/// </summary>
			public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder
			{
				get { return executeOptionsBuilder ?? (executeOptionsBuilder = CreateSequenceBuilder(this.executeOptions)); }
			}

			public Sequence<SqlExecuteBodyOption> ExecuteOptions
			{
				get { return this.executeOptions; }
				// Dropping the cached sequence builder is needed: otherwise BuildImpl would keep
				// using that builder's older contents and ignore the value just set.
				set
				{
					this.executeOptions = value;
					this.SetModified();
					this.executeOptionsBuilder = null;
				}
			}

			#endregion

			#region Building

			/// <summary>
			/// Each member prefers a pending builder's output over its stored value. For example,
			/// after GetDollarSignBodyBuilder() is called, the body comes from that builder's
			/// Build() even if nothing was changed. An ArgumentNullException raised while creating
			/// a new node becomes the builder's missing-member exception.
			/// </summary>
			protected override SfExecuteDollarSignBody BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.dollarSignBody.Builder?.Build() ?? dollarSignBody.Value, this.executeOptionsBuilder?.Build() ?? executeOptions, this.CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.ExecuteDollarSignBody(this.dollarSignBody.Builder?.Build() ?? dollarSignBody.Value, this.executeOptionsBuilder?.Build() ?? executeOptions);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}

			#endregion
		}

		#endregion
	}
}
