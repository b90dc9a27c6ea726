/*
 * Models a grant as an immutable syntax-tree compound holding the keywords Alter, Any and Cube,
 * plus an optional Dimension keyword. New nodes come from the validating internal constructors,
 * from Copy and Replace through OraEmit, from the nested Builder, or from the Serializer, which
 * writes and reads the four children in one fixed order. GetSlot and SlotCount expose the same
 * four children by index for generic tree walking. Error nodes carry only a location or raw text,
 * and the lazily created NodeFactory builds them.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAlterCubeGrant: OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Any;
		public readonly SqlKeyword Cube;
		public readonly Option<OraKeyword> Dimension;
		public const string NodeName = "AlterCubeGrant";

		/// <summary>
		/// A constructor initializer cannot run statements, so validation runs as an expression:
		/// MemberValidation either throws or returns true, and alter is then passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterCubeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
			:this(MemberValidation(alter, any, cube) ? alter : null,any,cube,dimension,0)
		{}

		/// <summary>
		/// Checks the members in the order Alter, Any, Cube and names only the first null one in
		/// the exception; if Alter and Cube are both null, the message names "Alter". Dimension is
		/// an Option and is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword cube)
		{
			var missingMemberName =
				alter==null ? "Alter":
				any==null ? "Any":
				cube==null ? "Cube": null;

			if(missingMemberName != null)
				throw new System.ArgumentNullException(missingMemberName, "OraAlterCubeGrant must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter is unused and only tells this overload apart from the validating one;
		/// the Serializer calls it, so nodes it rebuilds skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterCubeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension,int __filler)
			: base(0)
		{
			this.Alter=alter;
			this.Any=any;
			this.Cube=cube;
			this.Dimension=dimension;
		}

		[ExcludeFromCodeCoverage]
		internal OraAlterCubeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, ref LocationInfo locationInfo)
			:this(ref locationInfo,MemberValidation(alter, any, cube) ? alter : null,any,cube,dimension) {}

		/// <summary>
		/// Located counterpart of the filler constructor; the false passed to the base marks the
		/// node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterCubeGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
			: base(ref locationInfo, false)
		{
			this.Alter=alter;
			this.Any=any;
			this.Cube=cube;
			this.Dimension=dimension;
		}

		/// <summary>
		/// Error-node constructors keep only a location or raw text and leave all four children
		/// unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterCubeGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterCubeGrant(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterCubeGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraAlterCubeGrant(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get { return OraConstants.AlterCubeGrant; }
		}

		/// <summary>
		/// Slots follow field order, 0 Alter, 1 Any, 2 Cube, 3 Dimension, and must stay in step
		/// with SlotCount. Dimension fills its slot through its own Option.Fill, and any index
		/// outside 0 to 3 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
				   return slot.Fill(this.Alter);
				case 1:
				   return slot.Fill(this.Any);
				case 2:
				   return slot.Fill(this.Cube);
				case 3:
				   return this.Dimension.Fill(ref slot);
				default:
				   throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraAlterCubeGrant, Builder>
		{
			protected override OraAlterCubeGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterCubeGrant(ref location);
			}
			protected override OraAlterCubeGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterCubeGrant(text);
			}
			public override Builder CreateBuilder(OraAlterCubeGrant node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on first access to Factory and then reused.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterCubeGrant, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterCubeGrant>
		{
			public override Int64 Key
			{
				get { return 639276723779140870L; }
			}

			/// <summary>
			/// CreateObject reads the children back in this order, because C# evaluates its
			/// constructor arguments left to right, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraAlterCubeGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.Cube);
				node.Dimension.Serialize(ctx);
			}

			protected override OraAlterCubeGrant CreateObject(SerializerContext ctx)
			{
				return new OraAlterCubeGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),Option<OraKeyword>.Read(ctx),0);
			}
		}

		/// <summary>
		/// A null dimension keeps this node's Dimension, true sets Keyword.Dimension and false
		/// clears it; for example, Copy(false) on a node with Dimension present yields one without
		/// it, while Alter, Any and Cube carry over as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterCubeGrant Copy(Nullable<Boolean> dimension = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateAlterCubeGrant(this.Alter,this.Any,this.Cube,dimension.HasValue ? dimension.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Dimension : (Option<OraKeyword>)Option.Empty : this.Dimension);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraAlterCubeGrant>
		{
			/// <summary>
			/// Only a present Dimension sets the flag to true; an absent one leaves it null, which
			/// BuildImpl passes to Copy so the origin's empty Dimension is kept.
			/// </summary>
			public Builder(OraAlterCubeGrant origin = null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.Dimension.HasValue)
						this.dimension = origin.Dimension.HasValue;
				}
			}

			public override Int32 TypeId { get { return OraConstants.AlterCubeGrant; } }
			#region Dimension
			private Nullable<Boolean> dimension;
			public Nullable<Boolean> Dimension
			{
				get { return this.dimension; }
				// SetModified records the change so the builder knows its state differs from the
				// origin.
				set
				{
					this.dimension = value;
					this.SetModified();
				}
			}
			#endregion

			/// <summary>
			/// With an origin, the node is copied and the Dimension flag is applied; without one,
			/// OraEmit builds a fresh node with the builder's comments, and any
			/// ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override OraAlterCubeGrant BuildImpl()
			{
				if(this.Origin != null)
					return this.Origin.Copy(this.dimension,this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.AlterCubeGrant(this.dimension,this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}

		}

		/// <summary>
		/// Each child, including the optional Dimension, passes through ctx.Apply before OraEmit
		/// creates the replacement node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateAlterCubeGrant(ctx.Apply(Alter),ctx.Apply(Any),ctx.Apply(Cube),ctx.Apply(Dimension));
		}
	}
}
