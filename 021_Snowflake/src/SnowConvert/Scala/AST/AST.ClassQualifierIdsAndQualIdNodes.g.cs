using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SScl = Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
	public class SclClassQualifier : SclCompound
	{
		public new const string NodeName = "ClassQualifier";
		private static Factory191 factory;
		const long uniqueKey = 637665411269906205L;
	
		public override string GetName()
		{
			return "["+ Id.Text + "]";
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal SclClassQualifier(SScl.SclPunctuator lbracket, SScl.SclIdent id, SScl.SclPunctuator rbracket)
			: this(MemberValidation(lbracket, id, rbracket) ? lbracket : default(SScl.SclPunctuator), id, rbracket, 0) { }
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SScl.SclPunctuator lbracket, SScl.SclIdent id, SScl.SclPunctuator rbracket)
		{
			string invalidMember = null;
			if (lbracket == null) invalidMember = "Lbracket";
			else if (id == null) invalidMember = "Id";
			else if (rbracket == null) invalidMember = "Rbracket";
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, "SclClassQualifier must not contain null members.");
			return true;
		}		
		
		[ExcludeFromCodeCoverage]
		protected SclClassQualifier(SScl.SclPunctuator lbracket, SScl.SclIdent id, SScl.SclPunctuator rbracket, int __filler)
			: base(0)
		{
			Lbracket = lbracket;
			Id = id;
			Rbracket = rbracket;
		}
		
		[ExcludeFromCodeCoverage]
		internal SclClassQualifier(SScl.SclPunctuator lbracket, SScl.SclIdent id, SScl.SclPunctuator rbracket, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lbracket, id, rbracket) ? lbracket : default(SScl.SclPunctuator), id, rbracket) { }
		
		[ExcludeFromCodeCoverage]
		protected SclClassQualifier(ref LocationInfo locationInfo, SScl.SclPunctuator lbracket, SScl.SclIdent id, SScl.SclPunctuator rbracket)
			: base(ref locationInfo, false)
		{
			Lbracket = lbracket;
			Id = id;
			Rbracket = rbracket;
		}
		
		[ExcludeFromCodeCoverage]
		protected SclClassQualifier(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal SclClassQualifier(Sequence<PlainAtom> text)
			: base(text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal SclClassQualifier(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected SclClassQualifier(PlainAtom node)
			: base(node) { }

		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SclConstants.ClassQualifier; } }

		#region Child Nodes
		public readonly SScl.SclPunctuator Lbracket;
		public readonly SScl.SclIdent Id;
		public readonly SScl.SclPunctuator Rbracket;
		#endregion
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lbracket);
				case 1: return slot.Fill(Id);
				case 2: return slot.Fill(Rbracket);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		#region Factories
		[ExcludeFromCodeCoverage]
		public static new Factory<SclClassQualifier, Builder> Factory
		{
			get { return factory == null ? (factory = new Factory191()) : factory; }
		}

		[ExcludeFromCodeCoverage]
		private class Factory191 : Factory<SclClassQualifier, Builder>
		{

			protected override SclClassQualifier CreateErrorNode(ref LocationInfo location)
			{
				return new SclClassQualifier(ref location);
			}

			protected override SclClassQualifier CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclClassQualifier(text);
			}

			public override Builder CreateBuilder(SclClassQualifier node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclClassQualifier>
		{
		
			public override long Key { get { return SclClassQualifier.uniqueKey; } }

			protected override void WriteChildren(SclClassQualifier node, SerializerContext ctx)
			{
				ctx.Write(node.Lbracket);
				ctx.Write(node.Id);
				ctx.Write(node.Rbracket);
			}
			
			protected override SclClassQualifier CreateObject(SerializerContext ctx)
			{
				return new SclClassQualifier((SScl.SclPunctuator)ctx.Read(), (SScl.SclIdent)ctx.Read(), (SScl.SclPunctuator)ctx.Read(), 0);
			}
		}
		#endregion
		#region Copy
		[ExcludeFromCodeCoverage]
		public SclClassQualifier Copy(SScl.SclIdent id = default(SScl.SclIdent), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SclEmit.Instance.CreateClassQualifier(Lbracket, id ?? Id, Rbracket);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateClassQualifier(ctx.Apply<SScl.SclPunctuator>(Lbracket), ctx.Apply<SScl.SclIdent>(Id), ctx.Apply<SScl.SclPunctuator>(Rbracket));
		}
		#endregion
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SclClassQualifier>
		{
			public Builder(SclClassQualifier origin = null) : base(origin)
			{
				if(origin != null)
				{
					id = origin.Id;
				}
			}
			
		#region Builders properties
			public override int TypeId { get { return SclConstants.ClassQualifier; } }
				
			SScl.SclIdent id;
			public SScl.SclIdent Id
			{ 
				get { return id; }
				set
				{
					if(Origin==null && (value==default(SScl.SclIdent)))
						throw new ArgumentNullException("value", "Id value can't be null.");
					id = value;
					SetModified();
				}
			}
			
		#endregion	
			
			protected override SclClassQualifier BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(id, CopyTrackerToken);
				}
				else
				{
					try
					{
						return SclEmit.Instance.ClassQualifier(id, Comments);
					}
					catch(ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}

	public class SclIds : SclCompound
	{
		public new const string NodeName = "Ids";
		private static Factory192 factory;
		const long uniqueKey = 637648912718457610L;
	
		public string[] GetNames()
		{
			return Ids.Select((id) => id.Text).ToArray();
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal SclIds(Sequence<SScl.SclIdent, SScl.SclComma> ids)
			: this(MemberValidation(ids) ? ids : default(Sequence<SScl.SclIdent, SScl.SclComma>), 0) { }
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SScl.SclIdent, SScl.SclComma> ids)
		{
			string invalidMember = null;
			if (ids == null) invalidMember = NodeName;
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, "SclIds must not contain null members.");
			return true;
		}		
		
		[ExcludeFromCodeCoverage]
		protected SclIds(Sequence<SScl.SclIdent, SScl.SclComma> ids, int __filler)
			: base(0)
		{
			Ids = ids;
		}
		
		[ExcludeFromCodeCoverage]
		internal SclIds(Sequence<SScl.SclIdent, SScl.SclComma> ids, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(ids) ? ids : default(Sequence<SScl.SclIdent, SScl.SclComma>)) { }
		
		[ExcludeFromCodeCoverage]
		protected SclIds(ref LocationInfo locationInfo, Sequence<SScl.SclIdent, SScl.SclComma> ids)
			: base(ref locationInfo, false)
		{
			Ids = ids;
		}
		
		[ExcludeFromCodeCoverage]
		protected SclIds(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal SclIds(Sequence<PlainAtom> text)
			: base(text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal SclIds(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected SclIds(PlainAtom node)
			: base(node) { }

		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SclConstants.Ids; } }

		#region Child Nodes
		public readonly Sequence<SScl.SclIdent, SScl.SclComma> Ids;
		#endregion
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Ids.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#region Factories
		[ExcludeFromCodeCoverage]
		public static new Factory<SclIds, Builder> Factory
		{
			get { return factory == null ? (factory = new Factory192()) : factory; }
		}

		[ExcludeFromCodeCoverage]
		private class Factory192 : Factory<SclIds, Builder>
		{

			protected override SclIds CreateErrorNode(ref LocationInfo location)
			{
				return new SclIds(ref location);
			}

			protected override SclIds CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclIds(text);
			}

			public override Builder CreateBuilder(SclIds node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclIds>
		{
		
			public override long Key { get { return SclIds.uniqueKey; } }

			protected override void WriteChildren(SclIds node, SerializerContext ctx)
			{
				SequenceExt.Serialize(node.Ids, ctx);
			}
			
			protected override SclIds CreateObject(SerializerContext ctx)
			{
				return new SclIds(Sequence<SScl.SclIdent, SScl.SclComma>.Read(ctx), 0);
			}
		}
		#endregion
		#region Copy
		[ExcludeFromCodeCoverage]
		public SclIds Copy(Sequence<SScl.SclIdent, SScl.SclComma> ids = default(Sequence<SScl.SclIdent, SScl.SclComma>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SclEmit.Instance.CreateIds(ids ?? Ids);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateIds(ctx.Apply<SScl.SclIdent, SScl.SclComma>(Ids));
		}
		#endregion
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SclIds>
		{
			public Builder(SclIds origin = null) : base(origin)
			{
				if(origin != null)
				{
					ids = origin.Ids;
				}
			}
			
		#region Builders properties
			public override int TypeId { get { return SclConstants.Ids; } }
				
			Sequence<SScl.SclIdent, SScl.SclComma> ids;
			SequenceBuilder<SScl.SclIdent, SScl.SclComma> idsBuilder;
			public SequenceBuilder<SScl.SclIdent, SScl.SclComma> IdsBuilder
			{ 
				get { return idsBuilder ?? (idsBuilder = CreateSequenceBuilder(ids)); }
			}
			public Sequence<SScl.SclIdent, SScl.SclComma> Ids
			{ 
				get { return ids; }
				set
				{
					ids = value;
					SetModified();
					idsBuilder = null;
				}
			}
			
		#endregion	
			
			protected override SclIds BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(idsBuilder?.Build() ?? ids, CopyTrackerToken);
				}
				else
				{
					try
					{
						return SclEmit.Instance.Ids(idsBuilder?.Build() ?? ids);
					}
					catch(ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}

	public class SclQualId : SclCompound
	{
		public new const string NodeName = "QualId";
		private static Factory193 factory;
		const long uniqueKey = 637614508204955906L;
	
		public override string GetName()
		{
			return string.Join(".", Ids.Select((id) => id.Text));
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal SclQualId(Sequence<SScl.SclIdent, SScl.SclDot> ids)
			: this(MemberValidation(ids) ? ids : default(Sequence<SScl.SclIdent, SScl.SclDot>), 0) { }
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SScl.SclIdent, SScl.SclDot> ids)
		{
			string invalidMember = null;
			if (ids == null) invalidMember = "Ids";
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, "SclQualId must not contain null members.");
			return true;
		}		
		
		[ExcludeFromCodeCoverage]
		protected SclQualId(Sequence<SScl.SclIdent, SScl.SclDot> ids, int __filler)
			: base(0)
		{
			Ids = ids;
		}
		
		[ExcludeFromCodeCoverage]
		internal SclQualId(Sequence<SScl.SclIdent, SScl.SclDot> ids, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(ids) ? ids : default(Sequence<SScl.SclIdent, SScl.SclDot>)) { }
		
		[ExcludeFromCodeCoverage]
		protected SclQualId(ref LocationInfo locationInfo, Sequence<SScl.SclIdent, SScl.SclDot> ids)
			: base(ref locationInfo, false)
		{
			Ids = ids;
		}
		
		[ExcludeFromCodeCoverage]
		protected SclQualId(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal SclQualId(Sequence<PlainAtom> text)
			: base(text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal SclQualId(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected SclQualId(PlainAtom node)
			: base(node) { }

		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SclConstants.QualId; } }

		#region Child Nodes
		public readonly Sequence<SScl.SclIdent, SScl.SclDot> Ids;
		#endregion
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Ids.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#region Factories
		[ExcludeFromCodeCoverage]
		public static new Factory<SclQualId, Builder> Factory
		{
			get { return factory == null ? (factory = new Factory193()) : factory; }
		}

		[ExcludeFromCodeCoverage]
		private class Factory193 : Factory<SclQualId, Builder>
		{

			protected override SclQualId CreateErrorNode(ref LocationInfo location)
			{
				return new SclQualId(ref location);
			}

			protected override SclQualId CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclQualId(text);
			}

			public override Builder CreateBuilder(SclQualId node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclQualId>
		{
		
			public override long Key { get { return SclQualId.uniqueKey; } }

			protected override void WriteChildren(SclQualId node, SerializerContext ctx)
			{
				SequenceExt.Serialize(node.Ids, ctx);
			}
			
			protected override SclQualId CreateObject(SerializerContext ctx)
			{
				return new SclQualId(Sequence<SScl.SclIdent, SScl.SclDot>.Read(ctx), 0);
			}
		}
		#endregion
		#region Copy
		[ExcludeFromCodeCoverage]
		public SclQualId Copy(Sequence<SScl.SclIdent, SScl.SclDot> ids = default(Sequence<SScl.SclIdent, SScl.SclDot>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SclEmit.Instance.CreateQualId(ids ?? Ids);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateQualId(ctx.Apply<SScl.SclIdent, SScl.SclDot>(Ids));
		}
		#endregion
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SclQualId>
		{
			public Builder(SclQualId origin = null) : base(origin)
			{
				if(origin != null)
				{
					ids = origin.Ids;
				}
			}
			
		#region Builders properties
			public override int TypeId { get { return SclConstants.QualId; } }
				
			Sequence<SScl.SclIdent, SScl.SclDot> ids;
			SequenceBuilder<SScl.SclIdent, SScl.SclDot> idsBuilder;
			public SequenceBuilder<SScl.SclIdent, SScl.SclDot> IdsBuilder
			{ 
				get { return idsBuilder ?? (idsBuilder = CreateSequenceBuilder(ids)); }
			}
			public Sequence<SScl.SclIdent, SScl.SclDot> Ids
			{ 
				get { return ids; }
				set
				{
					ids = value;
					SetModified();
					idsBuilder = null;
				}
			}
			
		#endregion	
			
			protected override SclQualId BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(idsBuilder?.Build() ?? ids, CopyTrackerToken);
				}
				else
				{
					try
					{
						return SclEmit.Instance.QualId(idsBuilder?.Build() ?? ids);
					}
					catch(ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
