/*
 * Defines a syntax-tree node with four keyword members, with its factory, serializer and builder.
 * The validating constructors reject any null member, checking in declaration order, while the
 * filler overload used by deserialization skips the check. Only Keyword can be varied afterwards:
 * Copy and the Builder change it alone and carry Data, Is and Endian over from the origin. Replace
 * applies a replacer to each member and emits a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraRecordSpecDataIs : OraRecordSpecItem
	{
		public readonly SqlKeyword Data;
		public readonly SqlKeyword Is;
		public readonly OraLittleBigKeyword Keyword;
		public readonly OraKeyword Endian;
		public const string NodeName = "RecordSpecDataIs";

		static NodeFactory factory;
		/// <summary>
		/// Serializer.Key exposes this value to identify the node type's serialized form, so it
		/// must not change or collide with another key.
		/// </summary>
		const long uniqueKey = 639276723778497962L;

		/// <summary>
		/// MemberValidation is evaluated within the initializer, so a null member throws before
		/// delegation reaches the field assignments.
		/// </summary>
		internal OraRecordSpecDataIs( 
			SqlKeyword data,
			SqlKeyword @is,
			OraLittleBigKeyword keyword,
			OraKeyword endian ) 
			: this( MemberValidation(data, @is, keyword, endian) ? data : null, @is, keyword, endian, 0)
		{
		}

		private static bool MemberValidation(
			SqlKeyword data,
			SqlKeyword @is,
			OraLittleBigKeyword keyword,
			OraKeyword endian)
		{
			// The first null member in the order Data, Is, Keyword, Endian is the one named. For
			// example, with data and endian both null, the exception names "Data".
			string parameterName = (data == null ? "Data" : (@is == null ? "Is" : (keyword == null ? "Keyword" : (endian == null ? "Endian" : null))));
			if (parameterName != null)
			{
				throw new System.ArgumentNullException(parameterName, "OraRecordSpecDataIs must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The filler int distinguishes this overload and bypasses validation.
		/// Serializer.CreateObject uses it.
		/// </summary>
		protected OraRecordSpecDataIs(
			SqlKeyword data,
			SqlKeyword @is,
			OraLittleBigKeyword keyword,
			OraKeyword endian, int __filler) : 
				base(0)
		{
			this.Data = data;
			this.Is = @is;
			this.Keyword = keyword;
			this.Endian = endian;
		}

		internal OraRecordSpecDataIs(
			SqlKeyword data,
			SqlKeyword @is,
			OraLittleBigKeyword keyword,
			OraKeyword endian, 
			ref LocationInfo locationInfo ) 
			: this( ref locationInfo, MemberValidation(data, @is, keyword, endian) ? data : null, @is, keyword, endian)
		{
		}

		protected OraRecordSpecDataIs(
			ref LocationInfo locationInfo,
			SqlKeyword data,
			SqlKeyword @is,
			OraLittleBigKeyword keyword,
			OraKeyword endian) 
			: base(ref locationInfo, false)
		{
			this.Data = data;
			this.Is = @is;
			this.Keyword = keyword;
			this.Endian = endian;
		}

		/// <summary>
		/// Error-node constructors here and below set none of the four members, so each may be
		/// null.
		/// </summary>
		protected OraRecordSpecDataIs(
			ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}

		protected internal OraRecordSpecDataIs(
			Sequence<PlainAtom> text) 
			: base(text)
		{
		}

		protected internal OraRecordSpecDataIs(
			ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
		}

		protected OraRecordSpecDataIs(PlainAtom node) : base(node) 
		{
		}
		#region Compound members
		protected override int AstType
		{
			get
			{
				return OraConstants.RecordSpecDataIs;
			}
		}

		/// <summary>
		/// Slots 0 to 3 map to Data, Is, Keyword and Endian. That count has to match SlotCount.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch(index)
			{
				case 0: return slot.Fill(Data); case 1: return slot.Fill(Is); case 2: return slot.Fill(Keyword); case 3: return slot.Fill(Endian);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		public new static Factory<OraRecordSpecDataIs, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());  
			}
		}

		/// <summary>
		/// Only the Keyword can be replaced, and null keeps the existing one. The other three
		/// members always come from this node.
		/// </summary>
		public OraRecordSpecDataIs Copy(
			OraLittleBigKeyword keyword = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraRecordSpecDataIs copy = OraEmit.Instance.CreateRecordSpecDataIs(
				this.Data,
				this.Is,
				keyword == null ? this.Keyword : keyword,
				this.Endian);

			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRecordSpecDataIs(
				ctx.Apply<SqlKeyword>(this.Data),
				ctx.Apply<SqlKeyword>(this.Is),
				ctx.Apply<OraLittleBigKeyword>(this.Keyword),
				ctx.Apply<OraKeyword>(this.Endian));
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRecordSpecDataIs, Builder>
		{
			protected override OraRecordSpecDataIs CreateErrorNode(ref LocationInfo location)
			{
				return new OraRecordSpecDataIs(ref location);
			}

			protected override OraRecordSpecDataIs CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRecordSpecDataIs(text);
			}

			public override Builder CreateBuilder(OraRecordSpecDataIs node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRecordSpecDataIs>
		{
			public override long Key { get {return OraRecordSpecDataIs.uniqueKey;} }

			/// <summary>
			/// The write order Data, Is, Keyword, Endian must match the four casts in CreateObject.
			/// Swapping either side would make a read cast fail or put members in the wrong fields.
			/// </summary>
			protected override void WriteChildren(OraRecordSpecDataIs node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Data);
				ctx.Write<SqlKeyword>(node.Is);
				ctx.Write<OraLittleBigKeyword>(node.Keyword);
				ctx.Write<OraKeyword>(node.Endian);
			}

			protected override OraRecordSpecDataIs CreateObject(SerializerContext ctx)
			{
				return new OraRecordSpecDataIs(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(OraLittleBigKeyword)ctx.Read(),
					(OraKeyword)ctx.Read(),
					0);
			}

		}

		/// <summary>
		/// Builder class for <see cref="OraRecordSpecDataIs"/> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRecordSpecDataIs>
		{
			/// <summary>
			/// Only the Keyword member is held, so the builder cannot set Data, Is or Endian.
			/// </summary>
			OraLittleBigKeyword keyword;

			public Builder(OraRecordSpecDataIs origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.keyword = origin.Keyword;
				}
			}

			public override int TypeId 
			{
				get
				{
					return OraConstants.RecordSpecDataIs;
				}
			}

			public OraLittleBigKeyword Keyword
			{
				get 
				{
					return keyword;
				}
				set 
				{
					// Null is rejected only for a builder without an origin. With an origin, a
					// null keyword later makes Copy keep the origin's keyword.
					if(this.Origin == null && value == null)
					{
						throw new System.ArgumentNullException("value", "Keyword value can't be null.");
					}
					this.keyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is copied, replacing only Keyword. Without one, the emitter
			/// gets just the keyword and Comments, and an ArgumentNullException is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override OraRecordSpecDataIs BuildImpl()
			{
				if(Origin != null)
				{
					OraRecordSpecDataIs origin = this.Origin;
					return origin.Copy(
						this.keyword,
						this.CopyTrackerToken);
				}
				else
				{
					try
					{
						OraEmit emitter = OraEmit.Instance;
						return emitter.RecordSpecDataIs(
							 this.keyword,
							 Comments);
					}
					catch(System.ArgumentNullException nae)
					{
						throw this.GetMissingMemberException(nae);
					}
				}
			}
		}

	}

}
