/*
 * Wraps a single child that is either an OraArrobaDblink or an OraPartitionExtensionClause, held
 * in a Choice, as an immutable syntax node with slot, factory, copy, rewrite, serializer and
 * builder support. The Choice fills the one slot, serializes itself and reads itself back, so this
 * class never branches on which alternative is present. Copy treats a Choice whose Kind is the
 * default as a request to keep the current one. The builder keeps both a plain Choice value and an
 * optional ChoiceBuilder; at build time, an existing ChoiceBuilder takes precedence over the
 * stored value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraArrobaDblinkOrPartition : OraCompound
	{
		public readonly Choice<OraArrobaDblink, OraPartitionExtensionClause> ArrobaDblinkOrPartition;

		public const string NodeName = "ArrobaDblinkOrPartition";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723779956696L;

		[ExcludeFromCodeCoverage]
		private static bool ValidateRequiredMembers(Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition)
		{
			// A Choice has no single member name, so NodeName serves as the exception's parameter
			// name; any Choice whose Value is null fails.
			string text = ((arrobaDblinkOrPartition.Value == null) ? NodeName : null);
			if (text != null)
			{
				throw new ArgumentNullException(text, "OraArrobaDblinkOrPartition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Both internal constructors hand the choice as given to the protected constructors that
		/// store it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraArrobaDblinkOrPartition(Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition) : this(arrobaDblinkOrPartition, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraArrobaDblinkOrPartition(Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition, ref LocationInfo locationInfo) : this(ref locationInfo, arrobaDblinkOrPartition) { }

		/// <summary>
		/// The int parameter only gives this overload a distinct signature; the serializer calls it
		/// with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraArrobaDblinkOrPartition(Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition, int __filler)
			: base(0)
		{
			ArrobaDblinkOrPartition = arrobaDblinkOrPartition;
		}

		[ExcludeFromCodeCoverage]
		protected OraArrobaDblinkOrPartition(ref LocationInfo locationInfo, Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition)
			: base(ref locationInfo, isError: false)
		{
			ArrobaDblinkOrPartition = arrobaDblinkOrPartition;
		}

		[ExcludeFromCodeCoverage]
		protected OraArrobaDblinkOrPartition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraArrobaDblinkOrPartition(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node built from a location: isError is true and the choice field keeps its default
		/// value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraArrobaDblinkOrPartition(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraArrobaDblinkOrPartition(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ArrobaDblinkOrPartition;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The Choice fills the slot itself, so the slot receives whichever alternative it
			// holds.
			if (index == 0)
			{
				return ArrobaDblinkOrPartition.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OraArrobaDblinkOrPartition, Builder> Factory
		{
			get
			{
				// The factory is created on first access and cached in the static field for later
				// calls.
				object obj = factory;
				if (obj == null)
				{
					NodeFactory obj2 = new NodeFactory();
					factory = obj2;
					obj = obj2;
				}
				return (Factory<OraArrobaDblinkOrPartition, Builder>)obj;
			}
		}

		[ExcludeFromCodeCoverage]
		public OraArrobaDblinkOrPartition Copy(Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition = default(Choice<OraArrobaDblink, OraPartitionExtensionClause>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The parameter defaults to default(Choice), whose Kind is the default, so Copy()
			// reuses the current choice; an argument with any other Kind replaces it, whichever
			// alternative it holds.
			OraArrobaDblinkOrPartition oraArrobaDblinkOrPartition = OraEmit.Instance.CreateArrobaDblinkOrPartition((arrobaDblinkOrPartition.Kind == default) ? ArrobaDblinkOrPartition : arrobaDblinkOrPartition);
			TrackCopy(oraArrobaDblinkOrPartition, trackerTokenSource);
			return oraArrobaDblinkOrPartition;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The generic arguments let ctx rewrite whichever of the two alternatives the Choice
			// currently holds.
			return OraEmit.Instance.CreateArrobaDblinkOrPartition(ctx.Apply<OraArrobaDblink, OraPartitionExtensionClause>(ArrobaDblinkOrPartition));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraArrobaDblinkOrPartition, Builder>
		{
			protected override OraArrobaDblinkOrPartition CreateErrorNode(ref LocationInfo location)
			{
				return new OraArrobaDblinkOrPartition(ref location);
			}

			protected override OraArrobaDblinkOrPartition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraArrobaDblinkOrPartition(text);
			}

			public override Builder CreateBuilder(OraArrobaDblinkOrPartition node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraArrobaDblinkOrPartition>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraArrobaDblinkOrPartition node, SerializerContext ctx)
			{
				// The Choice writes itself, and CreateObject reads it back with the matching
				// Choice.Read.
				node.ArrobaDblinkOrPartition.Serialize(ctx);
			}

			protected override OraArrobaDblinkOrPartition CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so the choice that is read is stored without any
				// check.
				return new OraArrobaDblinkOrPartition(Choice<OraArrobaDblink, OraPartitionExtensionClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraArrobaDblinkOrPartition>
		{
			/// <summary>
			/// Plain value of the child; BuildImpl may overwrite it with the result of the
			/// ChoiceBuilder.
			/// </summary>
			private Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition;

			/// <summary>
			/// Created lazily by ArrobaDblinkOrPartitionBuilder and cleared whenever the property
			/// setter runs.
			/// </summary>
			private ChoiceBuilder<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartitionBuilder;

			public Builder(OraArrobaDblinkOrPartition origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					arrobaDblinkOrPartition = origin.ArrobaDblinkOrPartition;
				}
			}

			public override int TypeId => OraConstants.ArrobaDblinkOrPartition;

			/// <summary>
			/// First access creates a ChoiceBuilder seeded with the current choice; later accesses
			/// return the same instance until the setter clears it.
			/// </summary>
			public ChoiceBuilder<OraArrobaDblink, OraPartitionExtensionClause> ArrobaDblinkOrPartitionBuilder => arrobaDblinkOrPartitionBuilder ?? (arrobaDblinkOrPartitionBuilder = CreateChoiceBuilder<OraArrobaDblink, OraPartitionExtensionClause>(arrobaDblinkOrPartition));

			public Choice<OraArrobaDblink, OraPartitionExtensionClause> ArrobaDblinkOrPartition
			{
				get
				{
					return arrobaDblinkOrPartition;
				}
				set
				{
					// An empty choice is rejected only when the builder has no origin; with an
					// origin it is stored and later handed to Copy, which keeps the origin's
					// choice when the Kind is the default.
					if (base.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "ArrobaDblinkOrPartition value can't be null.");
					}
					arrobaDblinkOrPartition = value;
					SetModified();
					// Dropping the ChoiceBuilder stops a stale one from overriding the value just
					// set when BuildImpl runs.
					arrobaDblinkOrPartitionBuilder = null;
				}
			}

			protected override OraArrobaDblinkOrPartition BuildImpl()
			{
				if (base.Origin != null)
				{
					OraArrobaDblinkOrPartition origin = base.Origin;
					Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition;
					// A pending ChoiceBuilder is built and its result written back to the field,
					// so the property reflects what was built; otherwise the stored choice is
					// used.
					if (arrobaDblinkOrPartitionBuilder != null)
					{
						arrobaDblinkOrPartition = (this.arrobaDblinkOrPartition = arrobaDblinkOrPartitionBuilder.Build());
					}
					else
					{
						arrobaDblinkOrPartition = this.arrobaDblinkOrPartition;
					}
					// origin.Copy falls back to the origin's choice when this choice's Kind is the
					// default.
					return origin.Copy(arrobaDblinkOrPartition, base.CopyTrackerToken);
				}
				// Without an origin the same selection runs and OraEmit creates the node; any
				// ArgumentNullException raised inside the try becomes the builder's missing-member
				// exception.
				try
				{
					Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition;
					if (arrobaDblinkOrPartitionBuilder != null)
					{
						arrobaDblinkOrPartition = (this.arrobaDblinkOrPartition = arrobaDblinkOrPartitionBuilder.Build());
					}
					else
					{
						arrobaDblinkOrPartition = this.arrobaDblinkOrPartition;
					}
					return OraEmit.Instance.ArrobaDblinkOrPartition(arrobaDblinkOrPartition);
				}
				catch (ArgumentNullException inner)
				{
					throw GetMissingMemberException(inner);
				}
			}
		}
	}
}
