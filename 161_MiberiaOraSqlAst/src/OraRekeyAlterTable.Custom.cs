/*
 * Holds an OraKeyword at slot 0 and an OraEncryptionSpec at slot 1 as a two-child syntax-tree node
 * under OraAlterTableProperties. The validating constructors reject a null in either child, and
 * the error constructors leave both unset. Copy and Replace rebuild the node through
 * OraEmit.Instance, and the Serializer stores the children in slot order. The Builder edits only
 * the encryption spec, and when it has an origin node it takes the keyword from there.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraRekeyAlterTable : OraAlterTableProperties
	{
		/// <summary>
		/// The member constructors set both fields together, and the error-node constructors leave
		/// both null.
		/// </summary>
		public readonly OraKeyword Rekey;
		public readonly OraEncryptionSpec EncryptionSpec;
		public const string NodeName = "RekeyAlterTable";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778286332L;

		[ExcludeFromCodeCoverage]
		internal OraRekeyAlterTable(OraKeyword rekey, OraEncryptionSpec encryptionSpec) : this(MemberValidation(rekey, encryptionSpec) ? rekey : null, encryptionSpec, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword rekey, OraEncryptionSpec encryptionSpec)
		{
			// Rekey is checked first, so when both arguments are null the exception names Rekey.
			string missingMember = rekey is null ? "Rekey" : encryptionSpec is null ? "EncryptionSpec" : null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraRekeyAlterTable must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int only separates this unvalidated overload from the validating one. The
		/// serializer uses it to rebuild a node without running MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRekeyAlterTable(OraKeyword rekey, OraEncryptionSpec encryptionSpec, int __filler) : base(0)
		{
			Rekey = rekey;
			EncryptionSpec = encryptionSpec;
		}

		[ExcludeFromCodeCoverage]
		internal OraRekeyAlterTable(OraKeyword rekey, OraEncryptionSpec encryptionSpec, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rekey, encryptionSpec) ? rekey : null, encryptionSpec)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRekeyAlterTable(ref LocationInfo locationInfo, OraKeyword rekey, OraEncryptionSpec encryptionSpec) : base(ref locationInfo, false)
		{
			Rekey = rekey;
			EncryptionSpec = encryptionSpec;
		}

		[ExcludeFromCodeCoverage]
		protected OraRekeyAlterTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRekeyAlterTable(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRekeyAlterTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRekeyAlterTable(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.RekeyAlterTable; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Rekey is filled as an atom and EncryptionSpec as a compound. Any index other than 0
			// or 1 throws.
			if (index == 0)
			{
				return slot.Fill((Atom)Rekey);
			}
			if (index == 1)
			{
				return slot.Fill((ICompound)EncryptionSpec);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraRekeyAlterTable, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraRekeyAlterTable Copy(OraEncryptionSpec encryptionSpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rekey always comes from this node. A null encryptionSpec keeps the current spec, so
			// Copy() with no arguments reproduces both children.
			OraRekeyAlterTable copy = OraEmit.Instance.CreateRekeyAlterTable(Rekey, encryptionSpec ?? EncryptionSpec);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through the replacer context, whereas Copy can only swap the
			// spec.
			return OraEmit.Instance.CreateRekeyAlterTable(ctx.Apply<OraKeyword>(Rekey), ctx.Apply<OraEncryptionSpec>(EncryptionSpec));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRekeyAlterTable, Builder>
		{
			protected override OraRekeyAlterTable CreateErrorNode(ref LocationInfo location)
			{
				return new OraRekeyAlterTable(ref location);
			}

			protected override OraRekeyAlterTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRekeyAlterTable(text);
			}

			public override Builder CreateBuilder(OraRekeyAlterTable node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraRekeyAlterTable>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraRekeyAlterTable node, SerializerContext ctx)
			{
				// The keyword is written before the spec. CreateObject relies on this order,
				// because C# evaluates its two ctx.Read() arguments left to right.
				ctx.Write<OraKeyword>(node.Rekey);
				ctx.Write<OraEncryptionSpec>(node.EncryptionSpec);
			}

			protected override OraRekeyAlterTable CreateObject(SerializerContext ctx)
			{
				return new OraRekeyAlterTable((OraKeyword)ctx.Read(), (OraEncryptionSpec)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRekeyAlterTable>
		{
			/// <summary>
			/// Only the spec is held here; the builder has no Rekey member.
			/// </summary>
			private BaseBuilder.Member<OraEncryptionSpec> encryptionSpec;

			public Builder(OraRekeyAlterTable origin = null) : base(origin)
			{
				if (origin is not null)
				{
					// The spec is seeded from the origin, so building with no changes reproduces
					// the origin's spec.
					encryptionSpec.Value = origin.EncryptionSpec;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.RekeyAlterTable; }
			}

			public OraEncryptionSpec EncryptionSpec
			{
				get { return encryptionSpec.Value; }
				set { encryptionSpec.SetValue(value ?? throw new ArgumentNullException("value", "EncryptionSpec value can't be null."), this); }
			}

			public TBuilder GetEncryptionSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraEncryptionSpec
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraEncryptionSpec, TNode, TBuilder>(factory, ref encryptionSpec);
			}

			public void SetEncryptionSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraEncryptionSpec
			{
				encryptionSpec.SetBuilder((IAstBuilder<OraEncryptionSpec>)builder, this);
			}

			public MemberProxy<OraEncryptionSpec> GetEncryptionSpecSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, OraEncryptionSpec>(this, new BaseBuilder.MemberAccessor<OraEncryptionSpec, Builder>(builder => ref builder.encryptionSpec));
			}

			protected override OraRekeyAlterTable BuildImpl()
			{
				// With an origin, Copy swaps only the spec and keeps the origin's Rekey. If there
				// is neither a sub-builder nor a value, builtSpec is null and Copy falls back to
				// the origin's spec.
				if (Origin is not null)
				{
					// When no sub-builder is attached the null-conditional yields null and the
					// stored value is used. An attached sub-builder's result wins over the value.
					OraEncryptionSpec builtSpec = ((IBuilder<OraEncryptionSpec>)encryptionSpec.Builder)?.Build() ?? encryptionSpec.Value;
					return Origin.Copy(builtSpec, CopyTrackerToken);
				}
				try
				{
					OraEncryptionSpec builtSpec = ((IBuilder<OraEncryptionSpec>)encryptionSpec.Builder)?.Build() ?? encryptionSpec.Value;
					// Without an origin, the node is emitted from the spec and the builder's
					// Comments, and no keyword is passed.
					return OraEmit.Instance.RekeyAlterTable(builtSpec, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// This applies only to the no-origin path, since the origin branch above sits
					// outside the try.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
