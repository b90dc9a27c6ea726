/*
 * Represents a node holding an At punctuator followed by a Dblink name, with the constructors,
 * slot access, factory, copy, rewrite, serializer and builder that the tree framework uses. The
 * checked internal constructors reject null children and pass them to protected constructors that
 * only store them; the serializer and error paths use those protected constructors directly. Slot
 * indices and serializer order both run At, then Dblink. Only Dblink can be changed through Copy
 * and Builder, and Copy always carries At over from the current node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraArrobaDblink : OraCompound
	{
		public readonly SqlPunctuator At;

		public readonly SqlName Dblink;

		public const string NodeName = "ArrobaDblink";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723779954641L;

		[ExcludeFromCodeCoverage]
		internal OraArrobaDblink(SqlPunctuator at, SqlName dblink)
			: this((ValidateRequiredMembers(at, dblink) ? at : null), dblink, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool ValidateRequiredMembers(SqlPunctuator at, SqlName dblink)
		{
			// Names the first null member, checking At before Dblink; if both are null, the
			// exception names "At".
			string text = ((at != null) ? ((dblink != null) ? null : "Dblink") : "At");
			if (text != null)
			{
				throw new ArgumentNullException(text, "OraArrobaDblink must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this unchecked overload from the checked one; the
		/// serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraArrobaDblink(SqlPunctuator at, SqlName dblink, int __filler)
			: base(0)
		{
			At = at;
			Dblink = dblink;
		}

		/// <summary>
		/// Location-carrying form of the checked constructor: validation runs in the initializer,
		/// then the protected overload records the location as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraArrobaDblink(SqlPunctuator at, SqlName dblink, ref LocationInfo locationInfo)
			: this(ref locationInfo, ValidateRequiredMembers(at, dblink) ? at : null, dblink)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraArrobaDblink(ref LocationInfo locationInfo, SqlPunctuator at, SqlName dblink)
			: base(ref locationInfo, isError: false)
		{
			At = at;
			Dblink = dblink;
		}

		[ExcludeFromCodeCoverage]
		protected OraArrobaDblink(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraArrobaDblink(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node built from a location: isError is true and both children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraArrobaDblink(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraArrobaDblink(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ArrobaDblink;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is At and index 1 is Dblink, matching a SlotCount of 2; any other index
			// throws.
			if (index == 0)
			{
				return slot.Fill(At);
			}
			if (index == 1)
			{
				return slot.Fill(Dblink);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<OraArrobaDblink, Builder> Factory
		{
			get
			{
				// The factory is created on first access and cached in the static field for later
				// calls.
				object obj = factory;
				if (obj == null)
				{
					NodeFactory obj2 = new NodeFactory();
					factory = obj2;
					obj = obj2;
				}
				return (Factory<OraArrobaDblink, Builder>)obj;
			}
		}

		[ExcludeFromCodeCoverage]
		public OraArrobaDblink Copy(SqlName dblink = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null, which is the default, keeps the current Dblink, so Copy() duplicates
			// the node; At always comes from this node.
			OraArrobaDblink oraArrobaDblink = OraEmit.Instance.CreateArrobaDblink(At, dblink ?? Dblink);
			TrackCopy(oraArrobaDblink, trackerTokenSource);
			return oraArrobaDblink;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, a replacement applies ctx to At as well as Dblink.
			return OraEmit.Instance.CreateArrobaDblink(ctx.Apply(At), ctx.Apply(Dblink));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraArrobaDblink, Builder>
		{
			protected override OraArrobaDblink CreateErrorNode(ref LocationInfo location)
			{
				return new OraArrobaDblink(ref location);
			}

			protected override OraArrobaDblink CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraArrobaDblink(text);
			}

			public override Builder CreateBuilder(OraArrobaDblink node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraArrobaDblink>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraArrobaDblink node, SerializerContext ctx)
			{
				// The write order here fixes the read order in CreateObject.
				ctx.Write(node.At);
				ctx.Write(node.Dblink);
			}

			protected override OraArrobaDblink CreateObject(SerializerContext ctx)
			{
				// Reads come back in written order because arguments evaluate left to right; the
				// filler constructor skips the null check.
				return new OraArrobaDblink((SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraArrobaDblink>
		{
			/// <summary>
			/// The builder tracks only Dblink; with an origin, At comes from that origin through
			/// Copy.
			/// </summary>
			private Member<SqlName> dblink;

			public Builder(OraArrobaDblink origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					dblink.Value = origin.Dblink;
				}
			}

			public override int TypeId => OraConstants.ArrobaDblink;

			public SqlName Dblink
			{
				get
				{
					return dblink.Value;
				}
				set
				{
					// Null is rejected as soon as it is assigned, not at build time.
					dblink.SetValue(value ?? throw new ArgumentNullException("value", "Dblink value can't be null."), this);
				}
			}

			public TBuilder GetDblinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref dblink);
			}

			public void SetDblinkBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				dblink.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetDblinkSlot()
			{
				// The ref-returning lambda makes the proxy work on this builder's own field, not a
				// copy.
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.dblink);
			}

			protected override OraArrobaDblink BuildImpl()
			{
				// With an origin, the build copies it, keeping At and taking the builder's Dblink.
				if (base.Origin != null)
				{
					return base.Origin.Copy(dblink.GetValue(), base.CopyTrackerToken);
				}
				// Without an origin, OraEmit receives only the name and comments, and any
				// ArgumentNullException becomes the builder's missing-member exception.
				try
				{
					return OraEmit.Instance.ArrobaDblink(dblink.GetValue(), base.Comments);
				}
				catch (ArgumentNullException inner)
				{
					throw GetMissingMemberException(inner);
				}
			}
		}
	}
}
