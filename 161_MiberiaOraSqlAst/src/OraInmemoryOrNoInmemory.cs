/*
 * Supplies the factory, builder, serializer, slot access, copying and rewriting for
 * OraInmemoryOrNoInmemory, a node with a single Choice child that holds either an
 * OraInmemoryAttributes or an OraNoInmemory. The builder keeps the Choice value and, when one has
 * been requested, a ChoiceBuilder for it. At build time a ChoiceBuilder takes precedence, and its
 * result is written back to the value field. With an origin the builder copies that node with the
 * chosen value; otherwise it asks OraEmit for a new one. The Choice serializes and reads itself,
 * and in GetSlot it fills the single slot.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using SnowFlake.Common.Script.Ast;
using PlainAtom = Zenletia.Common.AST.PlainAtom;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// ast node tag for <c>OraInmemoryOrNoInmemory</c> kind.
	/// </summary>
	public partial class OraInmemoryOrNoInmemory : OraCompound
	{
		/// <summary>
		/// the node kind label.
		/// </summary>
		public const string NodeName = "InmemoryOrNoInmemory";
		/// <summary>
		/// field storage, for the <see cref="InmemoryOrNoInmemory" /> property.
		/// </summary>
		public readonly Choice<OraInmemoryAttributes,OraNoInmemory> InmemoryOrNoInmemory;

		#region st: NodeFactory implementation
		/// <summary>
		/// get the <see cref="OraInmemoryOrNoInmemory"/> factory instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraInmemoryOrNoInmemory, OraInmemoryOrNoInmemory.Builder> Factory
		{
			// The NodeFactory is made on first access and reused afterward.
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraInmemoryOrNoInmemory, OraInmemoryOrNoInmemory.Builder>
		{
			protected override OraInmemoryOrNoInmemory CreateErrorNode(ref LocationInfo location)
			{
				return new OraInmemoryOrNoInmemory(ref location);
			}

			protected override OraInmemoryOrNoInmemory CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraInmemoryOrNoInmemory(text);
			}

			public override OraInmemoryOrNoInmemory.Builder CreateBuilder(OraInmemoryOrNoInmemory node)
			{
				return new OraInmemoryOrNoInmemory.Builder(node);
			}
		}
	
		#endregion st: NodeFactory implementation
		#region st: NodeSerializer implementation
		/// <summary>
		/// A builder class for <see cref="OraInmemoryOrNoInmemory"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraInmemoryOrNoInmemory>
		{
			/// <summary>
			/// backing store for <see cref="InmemoryOrNoInmemory"/> property.
			/// </summary>
			private Choice<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemory;
			/// <summary>
			/// the backing store for <see cref="InmemoryOrNoInmemoryBuilder"/> property.
			/// </summary>
			private ChoiceBuilder<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemoryBuilder;

			public Builder(OraInmemoryOrNoInmemory origin = null)
			: base(origin)
			{
				// Only the Choice is copied from the origin. The ChoiceBuilder stays null until
				// InmemoryOrNoInmemoryBuilder is read.
				if (origin != null)
				{
					inmemoryOrNoInmemory = origin.InmemoryOrNoInmemory;
				}
			}
		
			public override int TypeId { get { return OraConstants.InmemoryOrNoInmemory; } }
			public ChoiceBuilder<OraInmemoryAttributes,OraNoInmemory> InmemoryOrNoInmemoryBuilder
			{
				// The ChoiceBuilder is created lazily from the current value, so later edits go
				// through it until the property setter is used.
				get // ChoiceBuilder
					{ return inmemoryOrNoInmemoryBuilder ?? (inmemoryOrNoInmemoryBuilder = CreateChoiceBuilder<OraInmemoryAttributes,OraNoInmemory> (inmemoryOrNoInmemory)); }
			}

			public Choice<OraInmemoryAttributes,OraNoInmemory> InmemoryOrNoInmemory
			{
				get { return inmemoryOrNoInmemory; }
				set
				{
					// The null check applies only to builders without an origin; with an origin, a
					// Choice whose Value is null is accepted here.
					if (Origin == null && value.Value == null)
						throw new System.ArgumentNullException("value", "InmemoryOrNoInmemory value can't be null.");
					inmemoryOrNoInmemory = value;
					SetModified();
					// Dropping the ChoiceBuilder makes BuildImpl use the value just set instead of
					// a builder made from the older value.
					inmemoryOrNoInmemoryBuilder = null;
				}
			}
			
			protected override OraInmemoryOrNoInmemory BuildImpl()
			{
				if (Origin != null)
				{
					// It's already created.
					var x =	Origin;
					// If a ChoiceBuilder exists, its Build result is stored in
					// inmemoryOrNoInmemory before use, so the field then matches what the node
					// received.
					return x.Copy(inmemoryOrNoInmemoryBuilder == null ? inmemoryOrNoInmemory : inmemoryOrNoInmemory = inmemoryOrNoInmemoryBuilder.Build()
					, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.InmemoryOrNoInmemory(inmemoryOrNoInmemoryBuilder == null ? inmemoryOrNoInmemory : inmemoryOrNoInmemory = inmemoryOrNoInmemoryBuilder.Build()
					);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from the emitter is rethrown as the exception that
					// GetMissingMemberException builds.
					throw GetMissingMemberException(ex);
				}
			}
			
		}
		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraInmemoryOrNoInmemory>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraInmemoryOrNoInmemory node, SerializerContext ctx)
			{
				node.InmemoryOrNoInmemory.Serialize(ctx);
			}
			
			protected override OraInmemoryOrNoInmemory CreateObject(SerializerContext ctx)
			{
				// Choice.Read must consume exactly what Choice.Serialize wrote in WriteChildren.
				// The filler constructor then stores the result without the null check.
				return new OraInmemoryOrNoInmemory(
					Choice<OraInmemoryAttributes,OraNoInmemory>.Read(ctx)
					, 0);
			}
		}
		
		#endregion st: NodeSerializer implementation
		#region rt | cs | st: NodeConstructor implementation
		/// <summary>
		/// field storage for the <see cref="Factory" /> property.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778751991L;
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.InmemoryOrNoInmemory; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					// The Choice fills the slot itself, and the int it returns is passed through.
					return InmemoryOrNoInmemory.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
	
		#endregion rt | cs | st: NodeConstructor implementation
		#region rt | cs | st: Copy, Replace, GetSlot implementation
		/// <summary>
		/// Create a copy of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInmemoryOrNoInmemory Copy(
		Choice<OraInmemoryAttributes,OraNoInmemory> inmemoryOrNoInmemory = default(Choice<OraInmemoryAttributes,OraNoInmemory>)
		, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateInmemoryOrNoInmemory(
				inmemoryOrNoInmemory.Kind == default(Choice<OraInmemoryAttributes,OraNoInmemory>).Kind ? InmemoryOrNoInmemory : inmemoryOrNoInmemory
				);

			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply rewrites the Choice before a new node is built from the result.
			return OraEmit.Instance.CreateInmemoryOrNoInmemory(
				ctx.Apply(InmemoryOrNoInmemory)
				);
		}
	
		#endregion rt | cs | st: Copy, Replace, GetSlot implementation
	}
}
