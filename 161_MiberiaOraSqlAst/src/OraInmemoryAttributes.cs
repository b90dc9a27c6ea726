/*
 * Models an INMEMORY attribute clause in an Oracle SQL syntax tree: a required keyword plus an
 * optional options child. Internal constructors check that the keyword is not null, then chain to
 * protected constructors that only assign fields; the serializer, error paths and partial factory
 * call those protected constructors directly. Children are reached through two indexed slots, and
 * copying or replacing rebuilds the node through OraEmit. The nested Builder holds only the
 * options member and, when built, either copies its origin node with new options or asks OraEmit
 * for a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;

namespace Miberia.Ora.Sql.Ast
{
	public class OraInmemoryAttributes : OraCompound
	{
		#region Member(s)

		public readonly OraKeyword Inmemory;
		public readonly Option<OraInmemoryAttributesOptions> InmemoryAttributesOptions;

		#endregion

		#region Constructor(s)

		/// <summary>
		/// The ternary runs MemberValidation inside the initializer, so a null keyword throws
		/// before any node exists; the trailing 0 only selects the unchecked overload.
		/// </summary>
		internal OraInmemoryAttributes(OraKeyword inmemory, Option<OraInmemoryAttributesOptions> inmemoryAttributesOptions)
			: this(MemberValidation(inmemory) ? inmemory : null, inmemoryAttributesOptions, 0)
		{ }

		/// <summary>
		/// Returns a bool so it can sit inside a constructor-initializer expression; it either
		/// returns true or throws.
		/// </summary>
		private static bool MemberValidation(OraKeyword inmemory)
		{
			if (inmemory == null) throw new ArgumentNullException(nameof(Inmemory), "OraInmemoryAttributes must not contain null members.");

			return true;
		}

		#endregion

		#region Constructor(s) for Partial Factory

		/// <summary>
		/// This constructor can be used by the partial factory to create a node with the provided members.
		/// </summary>
		/// <remarks>
		/// WARNING! This constructor is unsafe and can create a node which does not comply with
		/// OpenToolkit object model. DO NOT USE THIS UNLESS YOU KNOW WHAT YOU ARE DOING!
		/// </remarks>
		protected OraInmemoryAttributes(OraKeyword inmemory, Option<OraInmemoryAttributesOptions> inmemoryAttributesOptions, int __filler) : base(default(int))
		{
			// Nothing is checked here, so a node built this way can hold a null keyword.
			this.Inmemory = inmemory;
			this.InmemoryAttributesOptions = inmemoryAttributesOptions;
		}
		
		#endregion

		
		#region Constructor(s) with LocationInfo

		/// <summary>
		/// Passing the ref location first selects the protected overload below, after the same null
		/// check on the keyword.
		/// </summary>
		internal OraInmemoryAttributes(OraKeyword inmemory, Option<OraInmemoryAttributesOptions> inmemoryAttributesOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(inmemory) ? inmemory : null, inmemoryAttributesOptions)
		{
		}

		/// <summary>
		/// Passes false so the base does not mark this node as an error.
		/// </summary>
		protected OraInmemoryAttributes(ref LocationInfo locationInfo, OraKeyword inmemory, Option<OraInmemoryAttributesOptions> inmemoryAttributesOptions)
			: base(ref locationInfo, false)
		{
			this.Inmemory = inmemory;
			this.InmemoryAttributesOptions = inmemoryAttributesOptions;
		}

		/// <summary>
		/// Both members keep their default values, which leaves the keyword null.
		/// </summary>
		protected OraInmemoryAttributes(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		#endregion

		

		#region Constructor(s) for Error Node

		protected internal OraInmemoryAttributes(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Error node that carries only a location; true flags it as an error.
		/// </summary>
		protected internal OraInmemoryAttributes(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }
		protected OraInmemoryAttributes(PlainAtom node) : base(node)
		{ }

		#endregion

		#region Properties

		protected override int AstType => OraConstants.InmemoryAttributes;

		#endregion

		#region Children

		/// <summary>
		/// Slot 0 is the keyword and slot 1 the optional options, which Option fills itself when
		/// absent. This must agree with SlotCount, since any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Inmemory);
				case 1:
					return InmemoryAttributesOptions.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount => 2;

		#endregion

		#region Factory(ies)

		/// <summary>
		/// Created on first access and then reused from the static field.
		/// </summary>
		public static Factory<OraInmemoryAttributes, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		private class NodeFactory : Factory<OraInmemoryAttributes, Builder>
		{
			protected override OraInmemoryAttributes CreateErrorNode(ref LocationInfo location)
			{
				return new OraInmemoryAttributes(ref location);
			}

			protected override OraInmemoryAttributes CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraInmemoryAttributes(text);
			}

			public override Builder CreateBuilder(OraInmemoryAttributes node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Identifier / Type Name(s)

		/// <summary>
		/// The uniquely qualified name of the node.
		/// </summary>
		public const string NodeName = "InmemoryAttributes";

		#endregion

		#region Serializer

		/// <summary>
		/// The MEF export lets composition discover this serializer as an ISerializerDelegate.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraInmemoryAttributes>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraInmemoryAttributes node, SerializerContext ctx)
			{
				// The write order (keyword, then options) must match the read order in
				// CreateObject.
				ctx.Write(node.Inmemory);
				node.InmemoryAttributesOptions.Serialize(ctx);
			}

			protected override OraInmemoryAttributes CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked overload, so the keyword is taken as read without a null
				// check.
				return new OraInmemoryAttributes(
					(OraKeyword)ctx.Read(),
					Option<OraInmemoryAttributesOptions>.Read(ctx),
					0
				);
			}
		}

		private const long uniqueKey = 639276723778722652;

		#endregion

		#region Copy

		/// <summary>
		/// A null argument keeps the current options, while any supplied Option value replaces
		/// them; the keyword is always carried over. Example: Copy() yields a node with the same
		/// keyword and options, recorded through TrackCopy.
		/// </summary>
		public OraInmemoryAttributes Copy(Option<OraInmemoryAttributesOptions>? inmemoryAttributesOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraInmemoryAttributes other = OraEmit.Instance.CreateInmemoryAttributes(
				Inmemory,
				inmemoryAttributesOptions ?? InmemoryAttributesOptions
			);
			TrackCopy(other, trackerTokenSource);
			return other;
		}

		#endregion

		#region ReplaceChildren

		/// <summary>
		/// Each child goes through ctx.Apply, so replacements inside either child are reflected in
		/// the new node.
		/// </summary>
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateInmemoryAttributes(
				ctx.Apply(Inmemory),
				ctx.Apply(InmemoryAttributesOptions)
			);
		}

		#endregion

		#region Builder

		public class Builder : CompoundBuilder<OraInmemoryAttributes>
		{
			private Member<OraInmemoryAttributesOptions> inmemoryAttributesOptions;

			#region Constructors

			/// <summary>
			/// Only the options are preloaded from the origin, and only when present; the keyword
			/// stays on the origin.
			/// </summary>
			public Builder(OraInmemoryAttributes origin = null)
				: base(origin)
			{
				if (origin != null) {
					if (origin.InmemoryAttributesOptions.HasValue) {
						inmemoryAttributesOptions.Value = origin.InmemoryAttributesOptions.Value;
					}
				}
			}

			#endregion

			#region Properties

			public override int TypeId => OraConstants.InmemoryAttributes;

			public OraInmemoryAttributesOptions InmemoryAttributesOptions {
				get => inmemoryAttributesOptions.Value;
				set => inmemoryAttributesOptions.SetValue(value, this);
			}

			#endregion

			#region Children methods

			public TBuilder GetInmemoryAttributesOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraInmemoryAttributesOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref inmemoryAttributesOptions);
			}

			public void SetInmemoryAttributesOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraInmemoryAttributesOptions
			{
				inmemoryAttributesOptions.SetBuilder(builder, this);
			}

			public MemberProxy<OraInmemoryAttributesOptions> GetInmemoryAttributesOptionsSlot()
			{
				// The ref accessor lets the proxy read and write this builder's own field rather
				// than a copy of it.
				return CreateMemberProxy(this, (builder => ref builder.inmemoryAttributesOptions));
			}
			#endregion

			#region BuildImpl

			protected override OraInmemoryAttributes BuildImpl() {
				if (Origin != null) {
					// A pending child builder takes precedence over a stored value. The result is
					// wrapped with Option.New and copied with this builder's tracker token.
					return Origin.Copy(Option.New(inmemoryAttributesOptions.Builder?.Build() ?? inmemoryAttributesOptions.Value), CopyTrackerToken);
				}

				try {
					return OraEmit.Instance.InmemoryAttributes(
						(inmemoryAttributesOptions.Builder?.Build() ?? inmemoryAttributesOptions.Value),
						Comments
					);
				}
				catch (ArgumentNullException e) {
					// The ArgumentNullException is turned into a missing-member exception for the
					// caller.
					throw GetMissingMemberException(e);
				}
			}

			#endregion
		}

		#endregion
	}
}
