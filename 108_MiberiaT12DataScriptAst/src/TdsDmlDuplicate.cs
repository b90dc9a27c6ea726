/*
 * Models a node made of a required keyword and an optional TdsInsertUpdateKeyword child held in an
 * Option. Only the keyword is validated, so an empty Option is accepted by every constructor path.
 * The Serializer writes the keyword and then lets the Option serialize itself, and reading mirrors
 * that order. Copy, and therefore the Builder, can change only the optional child; the keyword is
 * carried over from the existing node. The Builder keeps the optional child as a plain reference,
 * filled from the origin only when the origin's Option has a value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsDmlDuplicate : TdsCompound
	{
		
		public readonly TdsKeyword Duplicate;
		
		
		/// <summary>
		/// May be empty. GetSlot, Replace and the Serializer all go through the Option rather than
		/// its content.
		/// </summary>
		public readonly Option<TdsInsertUpdateKeyword> InsertUpdate;
		
		

		public const string NodeName = "DmlDuplicate";
		
		private static NodeFactory factory;
		private const long uniqueKey = 639276723738871346L;

		/// <summary>
		/// MemberValidation either returns true or throws, so duplicate always passes through
		/// unchanged. The 0 selects the non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsDmlDuplicate(TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate)
			: this(MemberValidation(duplicate) ? duplicate : null, insertUpdate, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword duplicate)
		{
			// Only the keyword can be reported missing. An empty InsertUpdate is valid.
			string nullArgumentName =
				(duplicate == null)
					? "Duplicate"

				: null;
			if (nullArgumentName != null) throw new ArgumentNullException(nullArgumentName, "TdsDmlDuplicate must not contain null members.");
			return true;
		}

		/// <summary>
		/// No checks are made here, and the Serializer rebuilds stored nodes through this overload.
		/// The int parameter only distinguishes it from the validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsDmlDuplicate(TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate, int __filler)
			: base(0)
		{
			Duplicate = duplicate;
			InsertUpdate = insertUpdate;

		}

		
		[ExcludeFromCodeCoverage]
		internal TdsDmlDuplicate(TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(duplicate) ? duplicate : null, insertUpdate) { }

		[ExcludeFromCodeCoverage]
		protected TdsDmlDuplicate(ref LocationInfo locationInfo, TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate)
			: base(ref locationInfo, false) 
		{
			Duplicate = duplicate;
			InsertUpdate = insertUpdate;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsDmlDuplicate(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsDmlDuplicate(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error node at a location: isError is true, and both children keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsDmlDuplicate(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsDmlDuplicate(PlainAtom node)
			: base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.DmlDuplicate; }
		}

		/// <summary>
		/// Slot 1 is filled by the Option itself, so its content depends on whether a keyword is
		/// present, while SlotCount stays 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Duplicate);
				case 1: return InsertUpdate.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdsDmlDuplicate, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsDmlDuplicate, Builder>
		{
			protected override TdsDmlDuplicate CreateErrorNode(ref LocationInfo location) { return new TdsDmlDuplicate(ref location); }
			protected override TdsDmlDuplicate CreateErrorNode(Sequence<PlainAtom> text) { return new TdsDmlDuplicate(text); }
			public override Builder CreateBuilder(TdsDmlDuplicate node) { return new Builder(node); }
		}
		
		/// <summary>
		/// A null argument keeps the current child, and any supplied Option replaces it, even an
		/// empty one. For example, Copy() keeps InsertUpdate, and the keyword is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsDmlDuplicate Copy(
			Option<TdsInsertUpdateKeyword>? insertUpdate = null, 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsDmlDuplicate tdsDmlDuplicate = TdsEmit.Instance.CreateDmlDuplicate(
				duplicate:Duplicate, 
				insertUpdate:insertUpdate ?? this.InsertUpdate);
			TrackCopy(tdsDmlDuplicate, trackerTokenSource);
			return tdsDmlDuplicate;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateDmlDuplicate(
				duplicate:ctx.Apply<TdsKeyword>(this.Duplicate),
				insertUpdate:ctx.Apply<TdsInsertUpdateKeyword>(this.InsertUpdate));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsDmlDuplicate>
		{
			public override long Key { get { return TdsDmlDuplicate.uniqueKey; } }
			/// <summary>
			/// Writes the keyword first and then the Option. CreateObject reads in that same order.
			/// </summary>
			protected override void WriteChildren(TdsDmlDuplicate node, SerializerContext ctx)
			{
				ctx.Write(node.Duplicate);
				node.InsertUpdate.Serialize(ctx);
			}
			protected override TdsDmlDuplicate CreateObject(SerializerContext ctx)
			{
				return new TdsDmlDuplicate(duplicate:(TdsKeyword)ctx.Read(), insertUpdate:Option<TdsInsertUpdateKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsDmlDuplicate>
		{
			/// <summary>
			/// Stays null when there is no origin, or when the origin's Option was empty and
			/// nothing has been assigned since.
			/// </summary>
			private TdsInsertUpdateKeyword insertUpdate;

			public Builder(
				TdsDmlDuplicate origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.InsertUpdate.HasValue)
					{
						this.insertUpdate = origin.InsertUpdate.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.DmlDuplicate;
				}
			}
			
			
			public TdsInsertUpdateKeyword InsertUpdate
			{
				get
				{
					return this.insertUpdate;
				}
				// There is no null check, since the child is optional.
				set
				{
					this.insertUpdate = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, the stored reference goes to Copy, which keeps the origin's keyword.
			/// Without an origin, the emitter receives it together with Comments, and an
			/// ArgumentNullException is turned into the builder's missing-member exception.
			/// </summary>
			protected override TdsDmlDuplicate BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						insertUpdate:this.insertUpdate, 
						trackerTokenSource:CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.DmlDuplicate(
						insertUpdate:this.insertUpdate, 
						comments:Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
