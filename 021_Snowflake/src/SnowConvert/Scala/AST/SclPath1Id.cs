/*
 * Path1 node made of a single identifier, whose text is the node's name. The internal constructors
 * reject a null Id. A filler constructor serves deserialization, and error constructors serve the
 * factory. Id is readonly, so Copy, Replace and the Builder always create new nodes through
 * SclEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	[ExcludeFromCodeCoverage]
	public class SclPath1Id : SclPath1
	{
		[FirstAttribute]
		public readonly SclIdent Id;

		internal SclPath1Id(SclIdent id)
#pragma warning disable IDE0009
			: this(MemberValidation(id) ? id : null, default(int))
#pragma warning restore
		{
		}
		private static bool MemberValidation(SclIdent id)
		{
			// Throws ArgumentNullException naming Id when it is null. Otherwise it returns true,
			// so the caller's ternary passes id through unchanged.
			var nullObject = id == null ? "Id" : null;
			if(nullObject != null)
			{
				throw new ArgumentNullException(nullObject, "SclPath1Id must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation; Serializer.CreateObject uses this overload.
		/// </summary>
		protected SclPath1Id(SclIdent id, int __filler) : base(default(int))
		{
			this.Id = id;
		}
		internal SclPath1Id(SclIdent id, ref LocationInfo locationInfo)
#pragma warning disable IDE0009
			: this(ref locationInfo, MemberValidation(id) ? id : null)
#pragma warning restore
		{
		}
		protected SclPath1Id(ref LocationInfo locationInfo, SclIdent id) : base(ref locationInfo, false)
		{
			this.Id = id;
		}
		/// <summary>
		/// This constructor and the three after it leave Id null. The factory creates error nodes
		/// through the location and text forms.
		/// </summary>
		protected SclPath1Id(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		protected internal SclPath1Id(Sequence<PlainAtom> text) : base(text)
		{
		}
		protected internal SclPath1Id(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected SclPath1Id(PlainAtom node) : base(node)
		{
		}
		protected override int AstType
		{
			get { return SclConstants.Path1Id; }
		}
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.Id);
			}
			throw new ArgumentException("Index out of bounds");
		}
		protected override int SlotCount
		{
			get { return 1; }
		}
		/// <summary>
		/// Overrides the base default of null with the identifier's text.
		/// </summary>
		public override string GetName()
		{
			return this.Id.Text;
		}
		private static Factory<SclPath1Id, Builder> factory;
		public static Factory<SclPath1Id, Builder> Factory
		{
			// Created on first access and then cached in the static field.
			get { return factory ?? (factory = new Factory187()); }
		}
		private class Factory187 : Factory<SclPath1Id, Builder>
		{
			protected override SclPath1Id CreateErrorNode(ref LocationInfo location)
			{
				return new SclPath1Id(ref location);
			}
			protected override SclPath1Id CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclPath1Id(text);
			}
			public override Builder CreateBuilder(SclPath1Id node)
			{
				return new Builder(node);

			}
		}
		public SclPath1Id Copy(SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null keeps the current Id. TrackCopy links the new node to this one through
			// the token source.
			var result = SclEmit.Instance.CreatePath1Id(id == null ? this.Id : id);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreatePath1Id((SclIdent)ctx.Apply(this.Id));
		}

		private const long uniqueKey = 637655700950185470L;

		public const string NodeName = "Path1Id";

		/// <summary>
		/// Exported through MEF. It writes and reads the single Id child and rebuilds the node
		/// through the unvalidated constructor.
		/// </summary>
		[ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclPath1Id>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(SclPath1Id node, SerializerContext ctx)
			{
				ctx.Write(node.Id);
			}
			protected override SclPath1Id CreateObject(SerializerContext ctx)
			{
				return new SclPath1Id((SclIdent)ctx.Read(), default(int));
			}
		}
		public class Builder : CompoundBuilder<SclPath1Id>
		{
			public Builder(SclPath1Id origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.id = origin.Id;
				}
			}
			public override int TypeId
			{
				get { return SclConstants.Path1Id; }
			}
			private SclIdent id;
			public SclIdent Id
			{
				get { return this.id; }
				set { 
					// Null is refused only on a fresh builder. With an Origin, null makes Copy
					// keep the origin's Id.
					if(Origin == null && value == null) { throw new ArgumentNullException("value", "Id value can't be null."); }
					this.id = value; 
					SetModified();
				}
			}
			/// <summary>
			/// With an Origin the result is a tracked copy. Otherwise the node comes from
			/// SclEmit.Path1Id, and any ArgumentNullException is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SclPath1Id BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(id, CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.Path1Id(id);
				}
#pragma warning disable 168
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
#pragma warning restore
			}
		}
	}
}
