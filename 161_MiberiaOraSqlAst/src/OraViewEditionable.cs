/*
 * Models a view's EDITIONABLE clause as an immutable syntax-tree node. It holds a required
 * Editionable keyword and an optional Editioning keyword. The internal constructors check the
 * required keyword, then chain to protected constructors that only assign fields; the serializer
 * also calls those protected constructors when reading a node back. Copy and Replace rebuild nodes
 * through OraEmit.Instance. Builder records only whether Editioning is present and either copies
 * its origin or emits a fresh node.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Miberia.Ora.Sql.Ast;

	using Zenletia.Common.AST;

	public class OraViewEditionable : OraCompound
	{
		/// <summary>
		/// Required member: the internal constructors throw ArgumentNullException when it is null.
		/// </summary>
		public readonly OraKeyword Editionable;
		/// <summary>
		/// Optional member. Copy and Builder rebuild it from a bool, so only its presence matters
		/// to them, never which keyword instance it holds.
		/// </summary>
		public readonly Option<OraKeyword> Editioning;

		/// <summary>
		/// MemberValidation runs before chaining and throws on a null keyword, so the ternary's
		/// null branch is never taken.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal OraViewEditionable(OraKeyword editionable, Option<OraKeyword> editioning) : this(MemberValidation(editionable) ? editionable : null, editioning, 0)
		{
		}
		/// <summary>
		/// Picks the name of the first null required member, here only Editionable, and throws with
		/// it as the parameter name. Otherwise it returns true; it never returns false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private static bool MemberValidation(OraKeyword editionable)
		{
			string failureMemberName = 
				editionable == null ? "Editionable" :
				default(string);
			if (failureMemberName != null)
			{
				throw new System.ArgumentNullException(failureMemberName, "OraViewEditionable must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Assigns without any check. The unused int only gives this overload a signature distinct
		/// from the validating internal one, and Serializer.CreateObject calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewEditionable(OraKeyword editionable, Option<OraKeyword> editioning, int __filler)
			: base(0)
		{
			this.Editionable = editionable;
			this.Editioning = editioning;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal OraViewEditionable(OraKeyword editionable, Option<OraKeyword> editioning, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(editionable) ? editionable : null, editioning)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewEditionable(ref LocationInfo locationInfo, OraKeyword editionable, Option<OraKeyword> editioning)
			: base(ref locationInfo, isError: false)
		{
			this.Editionable = editionable;
			this.Editioning = editioning;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewEditionable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{   
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal OraViewEditionable(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error node at a source location: isError is fixed to true and both members keep their
		/// default values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal OraViewEditionable(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewEditionable(PlainAtom node)
			: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
			=> OraConstants.ViewEditionable;
		/// <summary>
		/// Slot 0 is Editionable and slot 1 is Editioning, matching SlotCount of 2; any other index
		/// throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Editionable);
			} else if (index == 1)
			{
				return this.Editioning.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		public const string NodeName = "ViewEditionable";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<OraViewEditionable, OraViewEditionable.Builder>
		{
			protected override OraViewEditionable CreateErrorNode(ref LocationInfo location)
			{
				return new OraViewEditionable(ref location);
			}

			protected override OraViewEditionable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraViewEditionable(text);
			}

			public override OraViewEditionable.Builder CreateBuilder(OraViewEditionable node)
			{
				return new OraViewEditionable.Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraViewEditionable, OraViewEditionable.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Editionable always comes from this node. For editioning, null keeps the current
		/// Editioning, true puts in Keyword.Editioning and false clears it to Option.Empty. For
		/// example, Copy(false) on a node with EDITIONING gives a node with Editionable only. The
		/// result is recorded through TrackCopy with the given token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraViewEditionable Copy(bool? editioning = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraViewEditionable result = OraEmit.Instance.CreateViewEditionable(this.Editionable, editioning.HasValue ? (editioning.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Editioning : (Option<OraKeyword>)Option.Empty) : this.Editioning);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Passes each member through the replacer context and emits a new node from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateViewEditionable(ctx.Apply((OraKeyword)this.Editionable), ctx.Apply(this.Editioning));
		}
		const long uniqueKey = 639276723779100680L;
		/// <summary>
		/// Exported as ISerializerDelegate so MEF composition can discover it. WriteChildren writes
		/// Editionable and then Editioning, and CreateObject reads them back in that order, so the
		/// two methods must change together.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraViewEditionable>
		{
			public override long Key
			{
				get
				{
					return OraViewEditionable.uniqueKey;
				}
			}
			protected override void WriteChildren(OraViewEditionable node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Editionable);
				node.Editioning.Serialize(ctx);
			}
			protected override OraViewEditionable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraViewEditionable((OraKeyword)ctx.Read(), Option<OraKeyword>.Read(ctx), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<OraViewEditionable>
		{
			/// <summary>
			/// Null means no choice has been recorded. The constructor only ever sets it to true,
			/// and only when the origin has Editioning.
			/// </summary>
			private bool? editioning;
			public Builder(OraViewEditionable origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Editioning.HasValue)
					{
						this.editioning = origin.Editioning.HasValue;
					}
				}
			}
			
			public override int TypeId
			{
				get
				{
					return OraConstants.ViewEditionable;
				}
			}

			public bool? Editioning
			{
				get
				{
					return this.editioning;
				}
				set
				{
					this.editioning = value;
					this.SetModified();
				}
			}
			
			/// <summary>
			/// With an origin, the node is copied, so a null editioning keeps the origin's
			/// Editioning, and Editionable always comes from the origin. Without an origin, a new
			/// node is emitted from editioning and the collected comments, and an
			/// ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override OraViewEditionable BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.editioning, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.ViewEditionable(this.editioning, this.Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
			}
		}		
	}
}
