/*
 * Represents one syntax-tree node with five required parts, the keywords Across, Ancestor, At and
 * Level plus the name LevelRef, and an optional OraPositionFrom. The internal constructors reject
 * null parts, while the protected constructors used by deserialization and subclasses store
 * whatever they are given. GetSlot exposes the six parts by index, and Copy and Replace rebuild
 * the node through OraEmit. The nested Serializer writes and reads the parts in one fixed order.
 * The Builder lets callers change only LevelRef and PositionFrom before building a node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAcrossAncestor : OraCompound
	{
		public readonly OraKeyword Across;
		public readonly OraKeyword Ancestor;
		public readonly SqlKeyword At;
		public readonly SqlKeyword Level;
		public readonly SqlName LevelRef;
		public readonly Option<OraPositionFrom> PositionFrom;

		public const string NodeName = "AcrossAncestor";

		
		/// <summary>
		/// MemberValidation runs inside the argument list, so the null check happens before any
		/// field is set; it either throws or returns true, so across is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAcrossAncestor(OraKeyword across, OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef, Option<OraPositionFrom> positionFrom)
			: this(MemberValidation(across, ancestor, at, level, levelRef) ? across : default, ancestor, at, level, levelRef, positionFrom, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword across, OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef)
		{
			// Checks in field order and reports only the first null, so with both At and LevelRef
			// null the exception names At. PositionFrom is not checked, so an empty option is
			// accepted.
			string outArgName = across is null ? nameof(Across) : ancestor is null ? nameof(Ancestor) : at is null ? nameof(At) : level is null ? nameof(Level) : levelRef is null ? nameof(LevelRef) : default;
			if (outArgName != null)
			{
				throw new ArgumentNullException(outArgName, "OraAcrossAncestor must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this unchecked constructor from the checked
		/// internal one with the same other parameters; the Serializer reaches it by passing
		/// default(int).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAcrossAncestor(OraKeyword across, OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef, Option<OraPositionFrom> positionFrom, int __filler)
			: base(0)
		{
			Across = across;
			Ancestor = ancestor;
			At = at;
			Level = level;
			LevelRef = levelRef;
			PositionFrom = positionFrom;

		}
		[ExcludeFromCodeCoverage]
		internal OraAcrossAncestor(OraKeyword across, OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef, Option<OraPositionFrom> positionFrom, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(across, ancestor, at, level, levelRef) ? across : default,
				ancestor,
				at,
				level,
				levelRef,
				positionFrom)
		{
		}

		/// <summary>
		/// Passes false as the error flag, since this overload receives every part.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAcrossAncestor(ref LocationInfo locationInfo, OraKeyword across, OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef, Option<OraPositionFrom> positionFrom)
			: base(ref locationInfo, default)
		{
			Across = across;
			Ancestor = ancestor;
			At = at;
			Level = level;
			LevelRef = levelRef;
			PositionFrom = positionFrom;

		}

		[ExcludeFromCodeCoverage]
		protected OraAcrossAncestor(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAcrossAncestor(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds a node marked as an error at the given location with every part left null;
		/// NodeFactory uses it for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAcrossAncestor(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAcrossAncestor(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.AcrossAncestor; }
		}

		/// <summary>
		/// Index order 0 to 5 follows the field order and must stay in step with SlotCount. The
		/// optional PositionFrom fills the slot itself, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Across);
				case 1:
					return slot.Fill(Ancestor);
				case 2:
					return slot.Fill(At);
				case 3:
					return slot.Fill(Level);
				case 4:
					return slot.Fill(LevelRef);
				case 5:
					return PositionFrom.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 6; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraAcrossAncestor, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only LevelRef and PositionFrom can be swapped, and the four keywords are reused. A null
		/// levelRef keeps the current one. For positionFrom, omitting the argument keeps the
		/// current option, while any supplied option replaces it, even an empty one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAcrossAncestor Copy(SqlName levelRef = default(SqlName), Option<OraPositionFrom>? positionFrom = default(Option<OraPositionFrom>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var node = OraEmit.Instance.CreateAcrossAncestor(Across, Ancestor, At, Level, levelRef ?? LevelRef, positionFrom.HasValue ? positionFrom.Value : PositionFrom);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Every part, keywords included, passes through the context before a new node is created,
		/// so unlike Copy this can change all six.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		 => OraEmit.Instance.CreateAcrossAncestor(ctx.Apply(Across), ctx.Apply(Ancestor), ctx.Apply(At), ctx.Apply(Level), ctx.Apply(LevelRef), ctx.Apply(PositionFrom));

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723780056683L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAcrossAncestor, Builder>
		{
			protected override OraAcrossAncestor CreateErrorNode(ref LocationInfo location)
			{
				return new OraAcrossAncestor(ref location);
			}

			protected override OraAcrossAncestor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAcrossAncestor(text);
			}

			public override Builder CreateBuilder(OraAcrossAncestor node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAcrossAncestor>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraAcrossAncestor node, SerializerContext ctx)
			{
				ctx.Write(node.Across);
				ctx.Write(node.Ancestor);
				ctx.Write(node.At);
				ctx.Write(node.Level);
				ctx.Write(node.LevelRef);
				node.PositionFrom.Serialize(ctx);
			}

			protected override OraAcrossAncestor CreateObject(SerializerContext ctx)
			{
				// Reads in the exact order WriteChildren writes, which is also the constructor's
				// parameter order; default(int) selects the unchecked constructor.
				return new OraAcrossAncestor((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<OraPositionFrom>.Read(ctx), default(int));
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAcrossAncestor>
		{
			/// <summary>
			/// The builder keeps only these two parts; the keywords come from the origin node, or
			/// from OraEmit when building without one.
			/// </summary>
			private BaseBuilder.Member<SqlName> levelRef;
			private BaseBuilder.Member<OraPositionFrom> positionFrom;

			public Builder(OraAcrossAncestor origin = default)
				: base(origin)
			{
				if (origin != null)
				{
					levelRef.Value = origin.LevelRef;
					// An empty option on the origin leaves positionFrom unset.
					if (origin.PositionFrom.HasValue)
					{
						positionFrom.Value = origin.PositionFrom.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return OraConstants.AcrossAncestor; }
			}

			public SqlName LevelRef
			{
				get { return levelRef.Value; }
				// Null is refused at once here, unlike PositionFrom, whose setter accepts null.
				set { levelRef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LevelRef value can't be null."), this); }
			}

			public TBuilder GetLevelRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref levelRef);

			public void SetLevelRefBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
				=> levelRef.SetBuilder(builder, this);

			public MemberProxy<SqlName> GetLevelRefSlot()
				=> CreateMemberProxy(this, b => ref b.levelRef);

			public OraPositionFrom PositionFrom
			{
				get { return positionFrom.Value; }
				set { positionFrom.SetValue(value, this); }
			}

			public TBuilder GetPositionFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPositionFrom
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref positionFrom);

			public void SetPositionFromBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPositionFrom
				=> positionFrom.SetBuilder(builder, this);

			public MemberProxy<OraPositionFrom> GetPositionFromSlot()
				=> CreateMemberProxy(this, b => ref b.positionFrom);


			protected override OraAcrossAncestor BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin the result is a copy. positionFrom.GetValue() is tried first,
					// and when it yields null the PositionFrom property is used before the value
					// is wrapped in a new option.
					return Origin.Copy(levelRef: LevelRef, positionFrom: Option.New(positionFrom.GetValue() ?? PositionFrom), CopyTrackerToken);
				}
				// Any ArgumentNullException raised while creating the node is replaced by the
				// exception GetMissingMemberException builds from it.
				try
				{
					return OraEmit.Instance.AcrossAncestor(LevelRef, positionFrom.GetValue() ?? PositionFrom, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
