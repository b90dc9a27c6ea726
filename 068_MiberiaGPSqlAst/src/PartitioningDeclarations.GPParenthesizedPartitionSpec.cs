/*
 * Supplies construction, copying, rewriting, serialization and building for the parenthesized
 * partition spec node; its fields and slots are declared in the other part of the partial class.
 * The internal constructors first run MemberValidation, which throws on a null child, and then
 * forward to protected constructors that assign the fields. The error constructors leave every
 * child unset. The fields are readonly, so Copy and Replace both produce new nodes through GPEmit.
 * The Serializer and the Builder round-trip the node, and the Builder treats PartitionSpec as its
 * only editable child.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;


namespace Miberia.GP.Sql.Ast
{
	public partial class GPParenthesizedPartitionSpec : GPCompound
	{
		#region Constructors
		/// <summary>
		/// The check runs inside the this(...) initializer, so nothing is assigned before it
		/// passes. It either throws or returns true, so lpar is always the argument forwarded. The
		/// trailing 0 only selects the field-assigning overload that takes no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPParenthesizedPartitionSpec(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec partitionSpec, SqlPunctuator rpar)
		: this(MemberValidation(lpar, partitionSpec, rpar) ? lpar : null, partitionSpec, rpar, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec partitionSpec, SqlPunctuator rpar)
		{
			// Nulls are tested in field order, so only the first one is reported: with lpar and
			// rpar both null, the exception names "Lpar".
			string as_ = lpar == null? "Lpar" : partitionSpec == null? "PartitionSpec" : rpar == null? "Rpar" : null;
			if (as_ != null)
			{
				throw new System.ArgumentNullException(as_, "GPParenthesizedPartitionSpec must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the fields without validation. Serializer.CreateObject calls this overload
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPParenthesizedPartitionSpec(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec partitionSpec, SqlPunctuator rpar, int __filler)
		: base(0)		{
			Lpar = lpar;
			PartitionSpec = partitionSpec;
			Rpar = rpar;
		}
		/// <summary>
		/// Validates the same way as the first constructor, but also hands the source location to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPParenthesizedPartitionSpec(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec partitionSpec, SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lpar, partitionSpec, rpar) ? lpar : null, partitionSpec, rpar)
		{
		}
		[ExcludeFromCodeCoverage]
		protected GPParenthesizedPartitionSpec(ref LocationInfo locationInfo, SqlPunctuator lpar, GPPartitionOrSubpartitionSpec partitionSpec, SqlPunctuator rpar)
		: base(ref locationInfo, false)		{
			Lpar = lpar;
			PartitionSpec = partitionSpec;
			Rpar = rpar;
		}
		/// <summary>
		/// Error-node constructor: the children stay null, and the caller chooses the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPParenthesizedPartitionSpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Builds an error node from raw text. NodeFactory uses it when it has text instead of a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPParenthesizedPartitionSpec(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Location-only error node with isError forced to true. NodeFactory uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPParenthesizedPartitionSpec(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected GPParenthesizedPartitionSpec(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region Footprint

		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723828013102L;

		private static Factory<GPParenthesizedPartitionSpec, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<GPParenthesizedPartitionSpec, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public GPParenthesizedPartitionSpec Copy(GPPartitionOrSubpartitionSpec partitionSpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only PartitionSpec can be replaced, and a null argument keeps the current one. Both
			// punctuators are always carried over. TrackCopy then links the new node to this one
			// through the optional token source.
			var node = GPEmit.Instance.CreateParenthesizedPartitionSpec(
				lpar: this.Lpar, partitionSpec: partitionSpec ?? this.PartitionSpec, rpar: this.Rpar);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		#endregion


		#region Accept / Replace

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer in field order. A new node is emitted from
			// the results even when nothing was changed.
			var _lpar = ctx.Apply(Lpar);
			var _partitionSpec = ctx.Apply(PartitionSpec);
			var _rpar = ctx.Apply(Rpar);
			return GPEmit.Instance.CreateParenthesizedPartitionSpec(
				lpar: _lpar, partitionSpec: _partitionSpec, rpar: _rpar);
		}
		#endregion

		#region Nested types

		#region NodeFactory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPParenthesizedPartitionSpec, Builder>
		{
			protected override GPParenthesizedPartitionSpec CreateErrorNode(ref LocationInfo location)
			{
				return new GPParenthesizedPartitionSpec(ref location);
			}
			protected override GPParenthesizedPartitionSpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPParenthesizedPartitionSpec(text);
			}

			public override Builder CreateBuilder(GPParenthesizedPartitionSpec node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serializer
		/// <summary>
		/// WriteChildren and CreateObject must use the same order, because reading is positional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPParenthesizedPartitionSpec>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(GPParenthesizedPartitionSpec node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.PartitionSpec);
				ctx.Write(node.Rpar);
			}

			protected override GPParenthesizedPartitionSpec CreateObject(SerializerContext ctx)
			{
				var Lpar = (SqlPunctuator) ctx.Read();
				var PartitionSpec = (GPPartitionOrSubpartitionSpec) ctx.Read();
				var Rpar = (SqlPunctuator) ctx.Read();
				// Goes to the filler overload, which assigns the fields without MemberValidation.
				return new GPParenthesizedPartitionSpec(Lpar, PartitionSpec, Rpar, 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPParenthesizedPartitionSpec>
		{
			/// <summary>
			/// Holds either a stored spec or a nested builder for it. BuildImpl prefers the
			/// builder.
			/// </summary>
			Member<GPPartitionOrSubpartitionSpec> partitionSpec;

			/// <summary>
			/// Seeds the spec from the origin, so a builder made from an existing node starts with
			/// that node's spec.
			/// </summary>
			public Builder(GPParenthesizedPartitionSpec origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.partitionSpec.Value = origin.PartitionSpec;
				}
			}

			public override int TypeId => GPConstants.ParenthesizedPartitionSpec;

			public GPPartitionOrSubpartitionSpec PartitionSpec
			{
				get => partitionSpec.Value;
				// Null is rejected at assignment instead of at build time.
				set => partitionSpec.SetValue(value ?? throw new System.ArgumentNullException("value", $"PartitionSpec value can't be null."), this);
			}

			public TBuilder GetPartitionSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPPartitionOrSubpartitionSpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.partitionSpec);
			/// <summary>
			/// Convenience overload that uses GPPartitionOrSubpartitionSpec.Factory to obtain the
			/// nested spec builder.
			/// </summary>
			public GPPartitionOrSubpartitionSpec.Builder GetPartitionSpecBuilder()
				=> this.GetPartitionSpecBuilder(GPPartitionOrSubpartitionSpec.Factory);

			public void SetPartitionSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionOrSubpartitionSpec
				=> this.partitionSpec.SetBuilder(builder, this);

			/// <summary>
			/// The proxy reaches the member field by ref, so edits made through it change this
			/// builder.
			/// </summary>
			public MemberProxy<GPPartitionOrSubpartitionSpec> GetPartitionSpecSlot()
				=> this.CreateMemberProxy<Builder, GPPartitionOrSubpartitionSpec>(_ => ref _.partitionSpec);

			protected override GPParenthesizedPartitionSpec BuildImpl()
			{
				// With an origin, the result is a Copy of that origin. A nested spec builder, if
				// one is set, is built and wins over the stored value, and the copy is tracked
				// with CopyTrackerToken.
				if (Origin != null)
				{
					return this.Origin.Copy(
						partitionSpec: (this.partitionSpec.Builder as IBuilder<GPPartitionOrSubpartitionSpec>)?.Build() ?? this.partitionSpec.Value, trackerTokenSource: CopyTrackerToken);
				}
			    
				// Without an origin, only the spec and Comments are passed to GPEmit. An
				// ArgumentNullException raised there is converted through
				// GetMissingMemberException.
				try { return GPEmit.Instance.ParenthesizedPartitionSpec(partitionSpec: (this.partitionSpec.Builder as IBuilder<GPPartitionOrSubpartitionSpec>)?.Build() ?? this.partitionSpec.Value, comments: Comments); } catch (ArgumentNullException extex) { throw GetMissingMemberException(extex); }
			}
		}
		#endregion

		#endregion
	}
}
