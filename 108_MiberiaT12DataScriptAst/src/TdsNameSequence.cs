/*
 * Holds a comma-separated sequence of single accesses as a syntax node with one slot. The internal
 * constructors reject a null sequence through MemberValidation before storing it, while the error
 * constructors leave it unset. The nested Serializer writes and reads the sequence through its own
 * Serialize and Read methods. The nested Builder lets the sequence be replaced outright or edited
 * through a lazily created SequenceBuilder, then builds either a copy of its origin or a fresh
 * node through TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsNameSequence : TdsCompound, ITptAst
	{
		public readonly Sequence<TdsSingleAccess, TdsComma> NameSequence;
		
		public const string NodeName = "NameSequence";

		private const long uniqueKey = 639276723739095686L;

		/// <summary>
		/// The conditional always passes nameSequence on, since MemberValidation either returns
		/// true or throws before the field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsNameSequence(Sequence<TdsSingleAccess, TdsComma> nameSequence) : this (MemberValidation(nameSequence) ? nameSequence : default, 0) {}
	
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<TdsSingleAccess, TdsComma> nameSequence)
		{
			// A null sequence is reported under NodeName, which is "NameSequence".
			string String=nameSequence == null
			 ? NodeName : null;

			if (String != null)
				throw new System.ArgumentNullException(String, "TdsNameSequence must not contain null members.");

			return true;
		}
		
		/// <summary>
		/// The int only distinguishes this overload; Serializer.CreateObject uses it and so
		/// bypasses MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsNameSequence(Sequence<TdsSingleAccess, TdsComma> nameSequence, int __filler) : base(0)
		{
			NameSequence = nameSequence;
		}
		
		[ExcludeFromCodeCoverage]
		internal TdsNameSequence(Sequence<TdsSingleAccess, TdsComma> nameSequence, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(nameSequence) ? nameSequence : default) {}
		
		[ExcludeFromCodeCoverage]
		protected TdsNameSequence(ref LocationInfo locationInfo, Sequence<TdsSingleAccess, TdsComma> nameSequence) : base(ref locationInfo, false)
		{
			NameSequence = nameSequence;
		}

		[ExcludeFromCodeCoverage]
		protected TdsNameSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsNameSequence(Sequence<PlainAtom> text): base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsNameSequence(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsNameSequence(PlainAtom node) : base(node) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.NameSequence; } }

		/// <summary>
		/// Filling slot 0 is delegated to the sequence itself; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return NameSequence.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsNameSequence, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument, including the default, keeps the current NameSequence. The copy is
		/// created by TdsEmit and then registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsNameSequence Copy(Sequence<TdsSingleAccess, TdsComma> nameSequence = default(Sequence<TdsSingleAccess, TdsComma>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsNameSequence node = TdsEmit.Instance.CreateNameSequence(nameSequence ?? NameSequence);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateNameSequence(ctx.Apply(NameSequence));
		}

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsNameSequence, Builder>
		{
			protected override TdsNameSequence CreateErrorNode(ref LocationInfo location)
			{
				return new TdsNameSequence(ref location);
			}

			protected override TdsNameSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsNameSequence(text);
			}
			
			public override Builder CreateBuilder(TdsNameSequence node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serialization
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsNameSequence>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The sequence serializes itself, and CreateObject reads it back with the matching
			/// Sequence Read.
			/// </summary>
			protected override void WriteChildren(TdsNameSequence node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.NameSequence.Serialize(ctx);
			}

			protected override TdsNameSequence CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdsNameSequence(Sequence<TdsSingleAccess, TdsComma>.Read(ctx), 0);
			}
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsNameSequence>
		{
			/// <summary>
			/// nameSequence holds the value that was set or taken from the origin.
			/// nameSequenceBuilder, once created from it, takes precedence at build time.
			/// </summary>
			private Sequence<TdsSingleAccess, TdsComma> nameSequence;
			private SequenceBuilder<TdsSingleAccess, TdsComma> nameSequenceBuilder;
			public override int TypeId { get { return TdsConstants.NameSequence; } }

            public Builder(TdsNameSequence origin = null) : base(origin)
            {
				if (origin != null)
				{
					this.nameSequence = origin.NameSequence;
				}
            }
			public SequenceBuilder<TdsSingleAccess, TdsComma> NameSequenceBuilder {  get { return nameSequenceBuilder ?? (nameSequenceBuilder = CreateSequenceBuilder(nameSequence)); } }
			public Sequence<TdsSingleAccess, TdsComma> NameSequence { 
				get
				{
					return nameSequence;
				}
				// No null check is made here. Clearing the builder stops an earlier edit from
				// overriding the new value.
				set
				{
					nameSequence = value;
					SetModified();
					nameSequenceBuilder = null;
				}
			}
			
			/// <summary>
			/// The builder's Build result is used when the builder exists, otherwise the stored
			/// sequence, and the field itself is not updated. With an origin, a null result falls
			/// back to the origin's sequence through Copy. Without one, any ArgumentNullException
			/// from the emitter is rethrown through GetMissingMemberException.
			/// </summary>
			protected override TdsNameSequence BuildImpl()
			{
				if (Origin != null) 
				{
				    TdsNameSequence node = Origin;
					return node.Copy(
						nameSequenceBuilder?.Build() ?? nameSequence,
						CopyTrackerToken);
				}

				try
				{
				return TdsEmit.Instance.NameSequence(
						nameSequenceBuilder?.Build() ?? nameSequence);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
