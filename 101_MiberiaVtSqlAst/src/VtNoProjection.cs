/*
 * Defines a syntax tree node holding two keyword children, No and Projection, which can be used as
 * a create-table option, a create-table property or a DDL option through the interfaces it
 * implements. It follows the same constructor pattern as the other nodes: the internal
 * constructors check both keywords for null and chain to protected ones that store them. The
 * filler-int constructor, which the serializer uses, skips that check. The builder has no member
 * setters, so a built node either copies its origin or comes from VtEmit with only comments.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	public class VtNoProjection : Miberia.AnsiSql.AST.SqlCompound, Miberia.AnsiSql.AST.ISqlCreateTableOption, Miberia.AnsiSql.AST.ISqlCreateTableProperty, Miberia.AnsiSql.AST.ISqlDdlOption
	{
		public readonly SqlKeyword No;
		public readonly VtKeyword Projection;

		public const string NodeName = "NoProjection";

		private static readonly Nil InitToken = VtLanguageServices.InitToken;
		
		internal VtNoProjection(SqlKeyword no, VtKeyword projection) : this(MemberValidation(no, projection) ? no : null, projection, 0)
		{
		}

		private static bool MemberValidation(SqlKeyword no, VtKeyword projection)
		{
			// No is checked first. For example, if both are null, the exception names "No".
			var nullName = no is not null ? projection is not null ? null : "Projection" : "No";
			if (nullName is not null) throw new ArgumentNullException(nullName, "VtNoProjection must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// This constructor stores the keywords without validation and is the one
		/// Serializer.CreateObject calls.
		/// </summary>
		protected VtNoProjection(SqlKeyword no, VtKeyword projection, int __filler) : base(0)
		{
			_ = InitToken;
			No = no;
			Projection = projection;
		}
		
		internal VtNoProjection(SqlKeyword no, VtKeyword projection, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(no, projection) ? no : null, projection)
		{
		}
		
		protected VtNoProjection(ref LocationInfo locationInfo, SqlKeyword no, VtKeyword projection) : base(ref locationInfo, false)
		{
			_ = InitToken;
			No = no;
			Projection = projection;
		}
		
		/// <summary>
		/// The error-node constructors leave No and Projection unassigned, so both are null.
		/// </summary>
		protected VtNoProjection(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		protected internal VtNoProjection(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		protected internal VtNoProjection(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		protected VtNoProjection(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		protected override int AstType => VtConstants.NoProjection;

		
		/// <summary>
		/// Slot 0 is No and slot 1 is Projection, matching SlotCount. Any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			   	case 0 : return slot.Fill(this.No);
			   	case 1 : return slot.Fill(this.Projection);
				default: throw new ArgumentException("Index out of bounds");
			} 
		}
		
		protected override int SlotCount => 2;

		public static Factory<VtNoProjection, VtNoProjection.Builder> Factory => factory ??= new NodeFactory();
		
		private class NodeFactory : Factory<VtNoProjection, Builder>
		{
			protected override VtNoProjection CreateErrorNode(ref LocationInfo location)
			{
				return new VtNoProjection(ref location);
			}

			protected override VtNoProjection CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtNoProjection(text);
			}

			public override Builder CreateBuilder(VtNoProjection node)
			{
				return new Builder(node);
			}
		}
		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtNoProjection>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(VtNoProjection node, SerializerContext ctx)
			{
				ctx.Write(node.No);
				ctx.Write(node.Projection);
			}

			protected override VtNoProjection CreateObject(SerializerContext ctx)
			{
				return new VtNoProjection((SqlKeyword)ctx.Read(), (VtKeyword)ctx.Read(), 0) ;
			}
		}
		
		private const Int64 uniqueKey = 639276723730615412L;
		
		private static NodeFactory factory;

		/// <summary>
		/// Copy takes no member parameters, so it always reuses both keywords and only records
		/// tracking.
		/// </summary>
		public VtNoProjection Copy(
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = VtEmit.Instance.CreateNoProjection(
			   	this.No,
			   	this.Projection);
			   	
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Both keywords go through the replacer context, so a replacement can change them even
		/// though Copy cannot.
		/// </summary>
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return VtEmit.Instance.CreateNoProjection(
				ctx.Apply<SqlKeyword>(this.No),
				ctx.Apply<VtKeyword>(this.Projection));
		}

		public override LanguageServices Services => VtLanguageServices.Instance;

		/// <summary>
		/// The builder holds no members, so the keywords come from the origin or from VtEmit.
		/// </summary>
		public class Builder : CompoundBuilder<VtNoProjection>
        {

			public Builder(VtNoProjection origin = null)
                : base(origin)
			{
			}

            public override int TypeId => VtConstants.NoProjection;
			
			protected override VtNoProjection BuildImpl()
			{
				if (Origin is not null)
				{
                    return Origin.Copy(CopyTrackerToken);
				}
				// Without an origin, an ArgumentNullException from VtEmit is rethrown as the
				// builder's missing-member exception.
				try
				{
					return VtEmit.Instance.NoProjection(
					   	Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
        }
	}
}
