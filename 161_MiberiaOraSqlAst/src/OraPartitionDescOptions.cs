/*
 * Defines an immutable syntax-tree node with one child: a choice between a subpartition sequence
 * and a hash-subpartition count. The internal constructors reject an empty choice. The protected
 * ones skip that check and serve deserialization and error nodes. The child is exposed as a single
 * slot, and Copy and Replace rebuild the node through OraEmit instead of changing it. A nested
 * Builder edits either a copy of an existing node or a brand new one. The Serializer writes the
 * choice and reads it back under a fixed key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public class OraPartitionDescOptions : OraCompound
	{
	
			/// <summary>
			/// The only child. The error constructors never assign it, so in error nodes it stays
			/// at its default.
			/// </summary>
			public readonly Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> RangePartitionDescOptions;
	

		public new const string NodeName = "PartitionDescOptions";


		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723778848289;

		/// <summary>
		/// Throws ArgumentNullException naming the member when the choice holds no value, and
		/// otherwise returns true. Returning a bool lets the check sit inside a
		/// constructor-chaining expression, where statements are not allowed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions)
		{
			if (rangePartitionDescOptions.Value == null){
				throw new System.ArgumentNullException("RangePartitionDescOptions", "OraPartitionDescOptions must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The conditional always yields the argument, because MemberValidation either returns true
		/// or throws. The trailing 0 selects the unvalidated overload that calls base(0).
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionDescOptions(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions) : this(MemberValidation(rangePartitionDescOptions) ? rangePartitionDescOptions : default, 0) { }

		/// <summary>
		/// Runs the same validation and then chains to the located constructor, which passes
		/// isError false to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionDescOptions(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rangePartitionDescOptions) ? rangePartitionDescOptions : default) { }

		/// <summary>
		/// The __filler int only makes this signature distinct from the validating internal
		/// constructor. Nothing here checks for an empty choice.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionDescOptions(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions,  int __filler)
			: base(0)
		{
			this.RangePartitionDescOptions = rangePartitionDescOptions;

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionDescOptions(ref LocationInfo locationInfo,  Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions) : base(ref locationInfo, false)
		{
			this.RangePartitionDescOptions = rangePartitionDescOptions;

		}

		/// <summary>
		/// Leaves the child at its default and takes isError from the caller.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionDescOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionDescOptions(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error-node constructor: isError is always true and the child is left unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionDescOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionDescOptions(PlainAtom node) : base(node)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get => OraConstants.PartitionDescOptions; }

		/// <summary>
		/// Index 0 is the only slot, matching SlotCount 1, and filling is delegated to the choice
		/// itself. Any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
			
				case 0: 
					return RangePartitionDescOptions.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get => 1; }

		/// <summary>
		/// Created on first access and cached in the static field for later reads.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraPartitionDescOptions,Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

		/// <summary>
		/// An argument with Kind 0, such as the default, means keep this node's child, while any
		/// other Kind replaces it. So Copy() rebuilds with RangePartitionDescOptions and Copy(x)
		/// with a non-zero x.Kind uses x. TrackCopy then records the copy against the optional
		/// token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraPartitionDescOptions Copy(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreatePartitionDescOptions( rangePartitionDescOptions.Kind != 0 ? rangePartitionDescOptions: this.RangePartitionDescOptions);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes the child through the replacer context and emits a fresh node, leaving this
			// one unchanged.
			return OraEmit.Instance.CreatePartitionDescOptions( ctx.Apply<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity>(this.RangePartitionDescOptions));
		}

		
		/// <summary>
		/// Produces error nodes from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPartitionDescOptions, Builder> 
		{
			protected override OraPartitionDescOptions CreateErrorNode(ref LocationInfo location)
			{
				return new OraPartitionDescOptions(ref location);
			}
			protected override OraPartitionDescOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPartitionDescOptions(text);
			}

			public override Builder CreateBuilder(OraPartitionDescOptions node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute makes this class discoverable as an ISerializerDelegate.
		/// WriteChildren and CreateObject must read and write the child in matching form.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPartitionDescOptions>
		{
			public override long Key { get => OraPartitionDescOptions.uniqueKey; }
		
			protected override void WriteChildren(OraPartitionDescOptions node, SerializerContext ctx)
			{
				node.RangePartitionDescOptions.Serialize(ctx);
			}

			protected override OraPartitionDescOptions CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so a deserialized choice is not rechecked for
				// an empty value.
				return new OraPartitionDescOptions(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity>.Read(ctx), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPartitionDescOptions>
		{
			/// <summary>
			/// Holds the plain value, while the nested choice builder below takes precedence at
			/// build time whenever it exists.
			/// </summary>
			private Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions;
			private ChoiceBuilder<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptionsBuilder;

			public Builder(OraPartitionDescOptions origin = null) : base(origin)
			{
				if (origin != null){
					this.rangePartitionDescOptions = origin.RangePartitionDescOptions;
				}
			}

			public override int TypeId => OraConstants.PartitionDescOptions;

			/// <summary>
			/// Created lazily from the current value, so edits made through it are applied only
			/// when BuildImpl builds it.
			/// </summary>
			public ChoiceBuilder<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> RangePartitionDescOptionsBuilder => rangePartitionDescOptionsBuilder ?? (rangePartitionDescOptionsBuilder = CreateChoiceBuilder<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity>(this.rangePartitionDescOptions));
			public Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> RangePartitionDescOptions
			{
				get {
					return this.rangePartitionDescOptions;
				}
				set {
					// Only a builder without an Origin rejects an empty value. With an Origin, the
					// value goes to Copy, which keeps the origin's child when Kind is 0.
					if (this.Origin == null && value.Value == null){
						throw new System.ArgumentNullException("value", "RangePartitionDescOptions value can't be null.");
					}
					this.rangePartitionDescOptions = value;
					this.SetModified();
					// Discarding the nested builder stops a stale nested build from overwriting
					// the value just set.
					this.rangePartitionDescOptionsBuilder = null;
				}
			}

			protected override OraPartitionDescOptions BuildImpl()
			{
				if (this.Origin != null){
					var origin = this.Origin;
					// The nested builder's result is also stored back into the field, so the
					// builder's value reflects what was built.
					return origin.Copy(rangePartitionDescOptionsBuilder != null ? this.rangePartitionDescOptions = rangePartitionDescOptionsBuilder.Build() : this.rangePartitionDescOptions, this.CopyTrackerToken);
				} else {
					try {
						var emit = OraEmit.Instance;
						// A new node is emitted here, and an ArgumentNullException from a missing
						// child becomes the builder's missing-member exception.
						return emit.PartitionDescOptions( rangePartitionDescOptionsBuilder != null ? this.rangePartitionDescOptions = rangePartitionDescOptionsBuilder.Build() : this.rangePartitionDescOptions);
					}	catch (ArgumentNullException e){
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
