/*
 * Defines an immutable syntax-tree node for a producer operator name: a required single-access
 * name followed by optional left and right parentheses. Only the name is null-checked; the
 * parentheses are Option values that are empty when absent. Copy and the Builder describe each
 * parenthesis as a bool?: null keeps the current state, true inserts a fresh punctuator and false
 * makes it empty. The serializer writes the name and then each option in the order CreateObject
 * reads them back. The builder patches an origin node through Copy or creates a new node through
 * TdsEmit, carrying its Comments only on the second path.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using static Zenletia.Common.AST.Comments;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <html>
	///
	/// <p><b>Production rule:</b></p>
	/// <p>ProducerOperatorName → SingleAccess [ Lpar Rpar ] </p>
	///</html>
	[ExcludeFromCodeCoverage]
	public class TdsTptProducerOperatorName : TdsCompound, ITptAst
	{
		// properties
		public readonly TdsSingleAccess ProducerOperatorName;
		/// <summary>
		/// Empty when the source has no opening parenthesis; Rpar below is the same for the closing
		/// one.
		/// </summary>
		public readonly Option<TdsPunctuator> Lpar;
		public readonly Option<TdsPunctuator> Rpar;

		/// <summary>
		/// Node name
		/// </summary>
		public const string NodeName = "TptProducerOperatorName";

		#region Collective Functionality
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739249077L;

		/// <summary>
		/// Only the name goes through MemberValidation; lpar and rpar are passed through unchecked.
		/// </summary>
		internal TdsTptProducerOperatorName(TdsSingleAccess producerOperatorName, Option<TdsPunctuator> lpar, Option<TdsPunctuator> rpar)
			: this(MemberValidation(producerOperatorName) ? producerOperatorName : default(TdsSingleAccess), lpar, rpar, 0)
		{
		}
		/// <summary>
		/// Returns true or throws, so the ternary in the callers always yields the argument itself.
		/// </summary>
		private static bool MemberValidation(TdsSingleAccess producerOperatorName)
		{
			var nullOffender = (producerOperatorName == null)? "ProducerOperatorName" : null;
			if (nullOffender != null)
			{
				throw new ArgumentNullException(nullOffender, "TdsTptProducerOperatorName must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without checks; Serializer.CreateObject uses this overload through the 0 filler.
		/// </summary>
		protected TdsTptProducerOperatorName(TdsSingleAccess producerOperatorName, Option<TdsPunctuator> lpar, Option<TdsPunctuator> rpar, int __filler)
			: base(0)
		{
			ProducerOperatorName = producerOperatorName;
			Lpar = lpar;
			Rpar = rpar;
		}

		internal TdsTptProducerOperatorName(TdsSingleAccess producerOperatorName, Option<TdsPunctuator> lpar, Option<TdsPunctuator> rpar, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(producerOperatorName) ? producerOperatorName : default(TdsSingleAccess), lpar, rpar)
		{
		}

		/// <summary>
		/// Passes false as isError, marking a regular node that carries a source location.
		/// </summary>
		protected TdsTptProducerOperatorName(ref LocationInfo locationInfo, TdsSingleAccess producerOperatorName, Option<TdsPunctuator> lpar, Option<TdsPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			ProducerOperatorName = producerOperatorName;
			Lpar = lpar;
			Rpar = rpar;
		}

		protected TdsTptProducerOperatorName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; all three fields keep their default values.
		/// </summary>
		protected internal TdsTptProducerOperatorName(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes true as isError; NodeFactory uses this for location-only error nodes.
		/// </summary>
		protected internal TdsTptProducerOperatorName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		protected TdsTptProducerOperatorName(PlainAtom node)
			: base(node)
		{
		}

		protected override int AstType { get { return TdsConstants.TptProducerOperatorName; } }

		/// <summary>
		/// Slots follow the production order (name, Lpar, Rpar), matching SlotCount 3. The options
		/// fill the slot themselves through Fill.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(ProducerOperatorName);
			case 1: return Lpar.Fill(ref slot);
			case 2: return Rpar.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 3; } }

		public static Factory<TdsTptProducerOperatorName, TdsTptProducerOperatorName.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		/// <summary>
		/// Example: Copy(lpar: false) gives an empty Lpar and keeps the name and Rpar. Copy(rpar:
		/// true) puts a new Punctuator.Rpar in place even if one already existed. A null name keeps
		/// the current name.
		/// </summary>
		public TdsTptProducerOperatorName Copy(
			TdsSingleAccess producerOperatorName = null,
			bool? lpar = null,
			bool? rpar = null,
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			TdsTptProducerOperatorName copy = global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptProducerOperatorName(
				producerOperatorName ?? this.ProducerOperatorName,
				lpar.HasValue ? (lpar.Value ? (global::Zenletia.Common.AST.Option<TdsPunctuator>)(TdsPunctuator)Punctuator.Lpar : (global::Zenletia.Common.AST.Option<TdsPunctuator>)global::Zenletia.Common.AST.Option.Empty) : this.Lpar,
				rpar.HasValue ? (rpar.Value ? (global::Zenletia.Common.AST.Option<TdsPunctuator>)(TdsPunctuator)Punctuator.Rpar : (global::Zenletia.Common.AST.Option<TdsPunctuator>)global::Zenletia.Common.AST.Option.Empty) : this.Rpar
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Maps the name and both options through ctx.Apply and rebuilds the node; TrackCopy is not
		/// called.
		/// </summary>
		protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptProducerOperatorName(
				ctx.Apply<TdsSingleAccess>(this.ProducerOperatorName),
				ctx.Apply<TdsPunctuator>(this.Lpar),
				ctx.Apply<TdsPunctuator>(this.Rpar)
			);
		}

		private class NodeFactory : Factory<TdsTptProducerOperatorName, TdsTptProducerOperatorName.Builder>
		{
			protected override TdsTptProducerOperatorName CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptProducerOperatorName(ref location);
			}
			protected override TdsTptProducerOperatorName CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				return new TdsTptProducerOperatorName(text);
			}

			public override TdsTptProducerOperatorName.Builder CreateBuilder(TdsTptProducerOperatorName node)
			{
				return new TdsTptProducerOperatorName.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptProducerOperatorName>
		{
			public override long Key { get { return TdsTptProducerOperatorName.uniqueKey; } }
			/// <summary>
			/// Serialized order is name, Lpar, Rpar; CreateObject reads in the same order.
			/// </summary>
			protected override void WriteChildren(TdsTptProducerOperatorName node, SerializerContext ctx)
			{
				ctx.Write<TdsSingleAccess>(node.ProducerOperatorName);
				node.Lpar.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}
			protected override TdsTptProducerOperatorName CreateObject(SerializerContext ctx)
			{
				// Reads the name, then the two options, and builds the node without validation
				// through the 0 overload.
				return new TdsTptProducerOperatorName(
					(TdsSingleAccess)ctx.Read(),
					Option<TdsPunctuator>.Read(ctx),
					Option<TdsPunctuator>.Read(ctx),
					0);
			}
		}

		#endregion Collective Functionality

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptProducerOperatorName>
		{
			private BaseBuilder.Member<TdsSingleAccess> producerOperatorName;
			/// <summary>
			/// Null means "unset": keep the origin's parenthesis when building from an origin, or
			/// pass null to TdsEmit when building a new node.
			/// </summary>
			private bool? lpar;
			private bool? rpar;

			public Builder(TdsTptProducerOperatorName origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					producerOperatorName.Value = origin.ProducerOperatorName;
					// The flags are set only when the origin has the parenthesis, so they become
					// true or stay null. A present parenthesis therefore reaches Copy as true and
					// is rebuilt as a new Punctuator.Lpar.
					if (origin.Lpar.HasValue) { lpar = origin.Lpar.HasValue; }
					if (origin.Rpar.HasValue) { rpar = origin.Rpar.HasValue; }
				}
			}

			public override int TypeId { get { return TdsConstants.TptProducerOperatorName; } }

			public TdsSingleAccess ProducerOperatorName
			{
				get
				{
					return producerOperatorName.Value;
				}
				set
				{
					// Null is rejected even when an Origin exists, unlike the parenthesis flags.
					producerOperatorName.SetValue(value ?? throw new ArgumentNullException("value", "ProducerOperatorName value can't be null."), this);
				}
			}
			public TBuilder GetProducerOperatorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref this.producerOperatorName);
			}
			public void SetProducerOperatorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess
			{
				producerOperatorName.SetBuilder(builder, this);
			}
			public MemberProxy<TdsSingleAccess> GetProducerOperatorNameSlot()
			{
				// The static ref lambda gives the proxy direct access to the producerOperatorName
				// member.
				return CreateMemberProxy(this, static builder => ref builder.producerOperatorName);
			}
			public bool? Lpar
			{
				get
				{
					return lpar;
				}
				// Any value, including null, is stored, and the builder is marked modified.
				set
				{
					lpar = value;
					SetModified();
				}
			}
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

			/// <summary>
			/// With an Origin, the flags and any unset name go through Copy and keep its
			/// null-means-keep rule. Otherwise TdsEmit receives the raw flags plus this builder's
			/// Comments.
			/// </summary>
			protected override TdsTptProducerOperatorName BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						this.producerOperatorName.GetValue(),
						this.lpar,
						this.rpar,
						this.CopyTrackerToken
					);
				}

				try
				{
					return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.TptProducerOperatorName(
						this.producerOperatorName.GetValue(),
						this.lpar,
						this.rpar,
						this.Comments
					);
				}
				catch (ArgumentNullException e)
				{
					// A null member reaching TdsEmit is reported as the builder's missing-member
					// exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion Builder
	}
}
