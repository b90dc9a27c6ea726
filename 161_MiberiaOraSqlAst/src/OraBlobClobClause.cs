using Zenletia.Common.AST;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics;

namespace Miberia.Ora.Sql.Ast
{
	[DebuggerNonUserCodeAttribute]
	[GeneratedCode("Miberia.Common.AST.Generator", "1.0.0.0")]
	public class OraBlobClobClause
		: Miberia.Ora.Sql.Ast.OraCompound,
			Miberia.Ora.Sql.Ast.IOraLobfileAttr
	{
 		public readonly Miberia.Ora.Sql.Ast.OraBlobClobKeyword BlobOrClob;

		public const string NodeName = "BlobClobClause";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static NodeFactory factory;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private const System.Int64 uniqueKey = 639276723778510475;

		[DebuggerNonUserCodeAttribute]
		internal OraBlobClobClause(Miberia.Ora.Sql.Ast.OraBlobClobKeyword blobOrClob)
		: this(MemberValidation(blobOrClob) ? blobOrClob : null, 0) { }

		[DebuggerNonUserCodeAttribute]
		private static bool MemberValidation(Miberia.Ora.Sql.Ast.OraBlobClobKeyword blobOrClob)
		{
			var memberNullName = blobOrClob == null ? "BlobOrClob" : null;
			if (memberNullName != null)
			{
				throw new ArgumentNullException(memberNullName, $"OraBlobClobClause must not contain null members.");
			}
			return true;
		}

		[DebuggerNonUserCodeAttribute]
		protected OraBlobClobClause(Miberia.Ora.Sql.Ast.OraBlobClobKeyword blobOrClob, int __filler) 
			:base(0)
		{
			BlobOrClob = blobOrClob;
		}

		[DebuggerNonUserCodeAttribute]
		internal OraBlobClobClause(Miberia.Ora.Sql.Ast.OraBlobClobKeyword blobOrClob, ref LocationInfo locationInfo)
		: this (ref locationInfo, MemberValidation(blobOrClob) ? blobOrClob : null) { }

		[DebuggerNonUserCodeAttribute]
		protected OraBlobClobClause(ref LocationInfo locationInfo, Miberia.Ora.Sql.Ast.OraBlobClobKeyword blobOrClob)
			:base(ref locationInfo,
				false)
		{
			BlobOrClob = blobOrClob;
		}

		[DebuggerNonUserCodeAttribute]
		protected OraBlobClobClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[DebuggerNonUserCodeAttribute]
		protected internal OraBlobClobClause(Sequence<PlainAtom> text)
			: base (text) { }

		[DebuggerNonUserCodeAttribute]
		protected internal OraBlobClobClause(ref LocationInfo locationInfo)
			: base (ref locationInfo, true) { }

		[DebuggerNonUserCodeAttribute]
		protected OraBlobClobClause(PlainAtom node)
			: base(node) { }

		[DebuggerNonUserCodeAttribute]
		protected override int AstType { get => OraConstants.BlobClobClause; }

		[DebuggerNonUserCodeAttribute]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(BlobOrClob);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[DebuggerNonUserCodeAttribute]
		protected override int SlotCount { get => 1; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Factory<OraBlobClobClause, Builder> Factory
		{
			get => factory ?? (factory = new NodeFactory());
		}

		public Miberia.Ora.Sql.Ast.OraBlobClobClause Copy(
			Miberia.Ora.Sql.Ast.OraBlobClobKeyword blobOrClob = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var result = OraEmit.Instance.CreateBlobClobClause(blobOrClob == null ? BlobOrClob : blobOrClob);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateBlobClobClause(
				ctx.Apply(BlobOrClob));
		}

		private class NodeFactory : Factory<OraBlobClobClause, Builder>
		{
			protected override OraBlobClobClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraBlobClobClause(ref location);
			}

			protected override OraBlobClobClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraBlobClobClause(text);
			}

			public override Builder CreateBuilder(OraBlobClobClause node)
			{
				return new Builder(node);
			}
		}

		[GeneratedCode("Miberia.Common.AST.Generator", "1.0.0.0")]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Compound.CompoundSerializer<OraBlobClobClause>
		{
			public override long Key { get => OraBlobClobClause.uniqueKey; }

			protected override void WriteChildren(OraBlobClobClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				 ctx.Write<Miberia.Ora.Sql.Ast.OraBlobClobKeyword>(node.BlobOrClob); 
			}

			protected override OraBlobClobClause CreateObject(
				Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraBlobClobClause((Miberia.Ora.Sql.Ast.OraBlobClobKeyword)ctx.Read(), 0);
			}
		}

		[GeneratedCode("Miberia.Common.AST.Generator", "1.0.0.0")]
		public class Builder
			: CompoundBuilder<OraBlobClobClause>
		{
			#region members and construction
			private Miberia.Ora.Sql.Ast.OraBlobClobKeyword blobOrClob;

			public Builder(OraBlobClobClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					blobOrClob = origin.BlobOrClob;
				}
			}

			public override int TypeId => OraConstants.BlobClobClause;
			#endregion

			#region properties
			public Miberia.Ora.Sql.Ast.OraBlobClobKeyword BlobOrClob
			{
				get => blobOrClob;
				set
				{
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), $"BlobOrClob value can't be null.");
					}
					blobOrClob = value;
					SetModified();
				}
			}

			#endregion
			protected override OraBlobClobClause BuildImpl()
			{
				var origin = Origin;
				if (origin != null)
				{
					return origin.Copy(
						blobOrClob: blobOrClob,
						trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.BlobClobClause(
						blobOrClob: blobOrClob);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
