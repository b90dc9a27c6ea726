/*
 * Represents a Python del statement as a syntax-tree node with two children, the del keyword and
 * its targets. The internal constructors require both to be non-null. Copy and Replace both
 * rebuild through PyEmit. The serializer writes the keyword and then the targets, and reads them
 * back in that order into the unchecked filler constructor. The nested Builder tracks only the
 * targets, either as a plain value or as a child builder; BuildImpl prefers the child builder's
 * output, then either copies the origin or asks PyEmit for a new node. NodeFactory supplies error
 * nodes and builders to the shared factory code.
 */
using System;
using Diagnostics = global::System.Diagnostics;
using Composition = global::System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
	public class PyDelStat : Miberia.Python.AST.PySmallStat
	{
		/// <summary>
		/// Fills slot 0. Copy always reuses this keyword, and the Builder offers no way to change
		/// it.
		/// </summary>
		readonly public Miberia.Python.AST.PyKeyword Del;
		/// <summary>
		/// Fills slot 1; this is the only member a Builder can change.
		/// </summary>
		readonly public Miberia.Python.AST.PyDelTargets Targets;


		public const string NodeName = "DelStat";

		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 637781902781003551L;


		#region Constructors
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyDelStat(Miberia.Python.AST.PyKeyword del, Miberia.Python.AST.PyDelTargets targets) : this(MemberValidation(del, targets) ? del : null, targets, 0) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Miberia.Python.AST.PyKeyword del, Miberia.Python.AST.PyDelTargets targets)
		{
			// Del is checked first, so when both members are null the exception names "Del".
			string paramName = del == null ? "Del" : (targets == null ? "Targets" : null );
			if (paramName != null) throw new global::System.ArgumentNullException(paramName, "PyDelStat must not contain null members.");

			return true;
		}


		/// <summary>
		/// Stores both members without checks. The int only selects this overload, which the
		/// serializer uses.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyDelStat(Miberia.Python.AST.PyKeyword del, Miberia.Python.AST.PyDelTargets targets, int __filler) : base(0)
		{
			Del = del;
			Targets = targets;
		}


		/// <summary>
		/// Validating counterpart that also records locationInfo, with the error flag passed as
		/// false.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyDelStat(Miberia.Python.AST.PyKeyword del, Miberia.Python.AST.PyDelTargets targets, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(del, targets) ? del : null, targets) { }
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyDelStat(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Python.AST.PyKeyword del, Miberia.Python.AST.PyDelTargets targets) : base(ref locationInfo, false)
		{

			Del = del;
			Targets = targets;
		}


		/// <summary>
		/// Lets a subclass set the error flag itself; both members stay null.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyDelStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}


		/// <summary>
		/// Error node built from unparsed text; NodeFactory creates it.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyDelStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}


		/// <summary>
		/// Error node at a location: the error flag is set and both members stay null.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyDelStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyDelStat(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}


		#endregion Constructors


		#region Properties

		/// <summary>
		/// Must return the same constant as Builder.TypeId.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Miberia.Python.AST.PyConstants.DelStat; }
		}

		#endregion Properties


		#region Methods


		/// <summary>
		/// Slots follow field order, with 0 for Del and 1 for Targets, which agrees with SlotCount
		/// of 2. Any other index throws.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(Del);
			else if (index == 1) return slot.Fill(Targets);
			else throw new global::System.ArgumentException("Index out of bounds");
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}


		#endregion Methods

		#region Factory

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyDelStat, Builder> Factory
		{
			get
			{
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}
		#endregion
		#region Copiers

		/// <summary>
		/// A null targets argument keeps this node's Targets, so Copy cannot clear it. For example,
		/// Copy() rebuilds with the same keyword and targets, while Copy(t) swaps in t and keeps
		/// the keyword. TrackCopy then records the new node with the tracker source.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyDelStat Copy(Miberia.Python.AST.PyDelTargets targets = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Miberia.Python.AST.PyEmit.Instance.CreateDelStat(this.Del, targets ?? this.Targets);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Runs each member through the replacer context separately before building the new node.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => Miberia.Python.AST.PyEmit.Instance.CreateDelStat(ctx.Apply<Miberia.Python.AST.PyKeyword>(this.Del), ctx.Apply<Miberia.Python.AST.PyDelTargets>(this.Targets));


		#endregion Copiers

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PyDelStat, Builder>
		{
			#region Protected Methods

			protected override PyDelStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyDelStat(ref location) ;
			}

			#endregion Protected Methods

			#region Internal Methods

			protected override PyDelStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyDelStat(text);
			}


			public override Builder CreateBuilder(PyDelStat node)
			{
				return node == null ? new Builder() : new Builder(node);
			}

			#endregion Internal Methods
		}

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Python.AST.PyDelStat>
		{

			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes children in slot order; CreateObject must read them in exactly this order.
			/// </summary>
			protected override void WriteChildren(Miberia.Python.AST.PyDelStat node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Del);
				ctx.Write(node.Targets);
			}


			protected override Miberia.Python.AST.PyDelStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields the keyword and
				// the second yields the targets, matching WriteChildren.
				var node = new Miberia.Python.AST.PyDelStat((Miberia.Python.AST.PyKeyword)ctx.Read(), (Miberia.Python.AST.PyDelTargets)ctx.Read(), 0);
				return node;
			}
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.Python.AST.PyDelStat>
		{
			/// <summary>
			/// Holds either a plain Targets value or a child builder. BuildImpl uses the child
			/// builder's output whenever one is set.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.Python.AST.PyDelTargets> targets;
			public Builder(PyDelStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from the origin, so an unchanged builder rebuilds with the
					// same targets.
					targets.Value = origin.Targets;
				}
			}
			public override int TypeId { get { return Miberia.Python.AST.PyConstants.DelStat; } }

			public Miberia.Python.AST.PyDelTargets Targets
			{
				get
				{
					return targets.Value;
				}
				set
				{
					// Rejects null. The value goes through SetValue with this builder, so the
					// builder is notified of the change.
					targets.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Targets value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets a builder for the Targets node. If the node is not built, the value will be
			/// taken for it origin. If the origin is null, the default node specified for the
			/// slot will be built.
			/// </summary>
			/// <remarks>
			/// When calling this method to get a node builder, the same builder instance is
			/// returned in future calls until a value for Targets has been specifically
			/// set. If a Targets value is set, that value will be returned.
			/// </remarks>
			public TBuilder GetTargetsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Python.AST.PyDelTargets where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.Python.AST.PyDelTargets, TNode, TBuilder>(factory, ref targets); }

			/// <summary>
			/// Shortcut that passes PyDelTargets.Factory to the generic overload to get or create
			/// the child builder.
			/// </summary>
			public Miberia.Python.AST.PyDelTargets.Builder GetTargetsBuilder() { return this.GetTargetsBuilder<Miberia.Python.AST.PyDelTargets, Miberia.Python.AST.PyDelTargets.Builder>(Miberia.Python.AST.PyDelTargets.Factory); }

			/// <summary>
			/// Sets a builder for Targets node.
			/// </summary>
			/// <remarks>
			/// Setting a node builder discards any value set explicitly for Targets
			/// slot, making the slot value to be taken from the node builder
			/// instead.
			/// </remarks>
			public void SetTargetsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.Python.AST.PyDelTargets { targets.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.Python.AST.PyDelTargets>)builder, this); }

			/// <summary>
			/// Gets a MemberProxy to manipulate directly the Targets builder as if it where a simple property.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.Python.AST.PyDelTargets> GetTargetsSlot() { return CreateMemberProxy<Builder, Miberia.Python.AST.PyDelTargets>(this, static (Builder builder) => ref builder.targets); }

			/// <summary>
			/// Resolves the targets as the child builder's result when a child builder exists, and
			/// otherwise as the stored value. For example, a builder made from an unedited node has
			/// no child builder, so it rebuilds with origin.Targets. Once GetTargetsBuilder has
			/// been called, that child's Build output is used instead.
			/// </summary>
			protected override PyDelStat BuildImpl()
			{
				// Copy takes the del keyword from the origin, so only the targets can differ from
				// it.
				if (Origin != null) return Origin.Copy(targets.Builder?.Build() ?? targets.Value, this.CopyTrackerToken);

				try
				{
					// Without an origin, only the resolved targets and the comments are passed to
					// PyEmit.
					return Miberia.Python.AST.PyEmit.Instance.DelStat(targets.Builder?.Build() ?? targets.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Reports a null-argument failure from PyEmit as the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}


		}
	}
}
