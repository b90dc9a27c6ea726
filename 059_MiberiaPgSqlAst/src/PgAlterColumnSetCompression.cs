/*
 * Models the ALTER COLUMN ... SET COMPRESSION action as a syntax-tree node with two readonly
 * children: a SET keyword and a compression clause. Regular constructors reject null children,
 * error-node constructors leave both children null, and the serializer rebuilds a node from the
 * two children it wrote. GetSlot and SlotCount expose the children by index. Copy and Replace
 * build new nodes through PgEmit, and the nested Builder edits only the compression child before
 * building.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using static PgConstants;
    
	/// <summary> 
	/// Node for PostgreSQL ALTER COLUMN ... SET COMPRESSION. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PgAlterColumnSetCompression : SqlAlterColumnAction, IPgAst
	{
		public readonly SqlKeyword Set;
		public readonly PgColumnCompression Compression;
		public const string NodeName = "AlterColumnSetCompression";
		/// <summary>
		/// Every constructor reads this field through GC.KeepAlive, so this class's static
		/// initializer, and with it the read of PgLanguageServices.InitToken, has run before any
		/// node exists.
		/// </summary>
		private static readonly Nil InitToken = PgLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723731434342L;
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null child throws before
		/// the chained constructor runs. It only ever returns true, so the ternary always passes
		/// set through unchanged.
		/// </summary>
		internal PgAlterColumnSetCompression(SqlKeyword set, PgColumnCompression compression) :
			this(MemberValidation(set, compression) ? set : null, compression, 0) { }
		private static bool MemberValidation(SqlKeyword set, PgColumnCompression compression)
		{
			// Set is checked first, so when both children are null the exception names "Set".
			string param = set == null ? "Set" : compression == null ? "Compression" : null;
			if (param != null)
			{
				throw new ArgumentNullException(param, "PgAlterColumnSetCompression must not contain null members.");
			}

			return true;
		}
		/// <summary>
		/// The unused int exists only to select this overload, which skips validation; the
		/// serializer calls it directly.
		/// </summary>
		protected PgAlterColumnSetCompression(SqlKeyword set, PgColumnCompression compression, int __filler) :
			base(0)
		{
			GC.KeepAlive(InitToken);
			Set = set;
			Compression = compression;
		}
		internal PgAlterColumnSetCompression(SqlKeyword set, PgColumnCompression compression, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(set, compression) ? set : null, compression) { }
		protected PgAlterColumnSetCompression(ref LocationInfo locationInfo, SqlKeyword set, PgColumnCompression compression) :
			base(ref locationInfo, false)
		{
			GC.KeepAlive(InitToken);
			Set = set;
			Compression = compression;
		}
		/// <summary>
		/// This constructor and the two that pass true to base leave Set and Compression null, so
		/// code reading an error node must allow for null children.
		/// </summary>
		protected PgAlterColumnSetCompression(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			GC.KeepAlive(InitToken);
		}
		protected internal PgAlterColumnSetCompression(Sequence<PlainAtom> text) : base(text)
		{
			GC.KeepAlive(InitToken);
		}
		protected internal PgAlterColumnSetCompression(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
			GC.KeepAlive(InitToken);
		}
		protected PgAlterColumnSetCompression(PlainAtom node) : base(node)
		{
			GC.KeepAlive(InitToken);
		}
        
		protected override int AstType { get { return PgConstants.AlterColumnSetCompression; } }

		/// <summary>
		/// Index 0 is Set and index 1 is Compression, matching SlotCount of 2; any other index
		/// throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Set);
			else if (index == 1)
				return slot.Fill(Compression);
			else throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount { get { return 2; } }

		public static Factory<PgAlterColumnSetCompression, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        
		/// <summary>
		/// Only the compression child can be replaced, and Set is always taken from this node.
		/// Passing null keeps the current Compression, so a copy can never clear it.
		/// </summary>
		public PgAlterColumnSetCompression Copy(PgColumnCompression compression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PgEmit.Instance.CreateAlterColumnSetCompression(Set, compression ?? Compression);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context before a new node is emitted, so the
			// result reflects any replacements the context applies.
			return PgEmit.Instance.CreateAlterColumnSetCompression(ctx.Apply<SqlKeyword>(Set), ctx.Apply<PgColumnCompression>(Compression));
		}

		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		private class NodeFactory : Factory<PgAlterColumnSetCompression, Builder>
		{
			protected override PgAlterColumnSetCompression CreateErrorNode(ref LocationInfo location)
			{
				return new PgAlterColumnSetCompression(ref location);
			}

			protected override PgAlterColumnSetCompression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAlterColumnSetCompression(text);
			}

			public override Builder CreateBuilder(PgAlterColumnSetCompression node)
			{
				return new Builder(node);
			}
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgAlterColumnSetCompression>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Set is written before Compression, and CreateObject must read them back in that same
			/// order.
			/// </summary>
			protected override void WriteChildren(PgAlterColumnSetCompression node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Set);
				ctx.Write<PgColumnCompression>(node.Compression);
			}

			protected override PgAlterColumnSetCompression CreateObject(SerializerContext ctx)
			{
				// This uses the filler constructor, so deserialized children bypass null
				// validation.
				return new PgAlterColumnSetCompression((SqlKeyword)ctx.Read(), (PgColumnCompression)ctx.Read(), 0);
			}
		}

		public class Builder : CompoundBuilder<PgAlterColumnSetCompression>
		{
			/// <summary>
			/// The builder tracks only compression. When there is no origin, the SET keyword is
			/// left to PgEmit.
			/// </summary>
			private Member<PgColumnCompression> compression;

			public Builder(PgAlterColumnSetCompression origin = null) : base(origin) 
			{
				if (!ReferenceEquals(origin, null))
				{
					compression.Value = origin.Compression;
				}
			}

			public override int TypeId { get { return PgConstants.AlterColumnSetCompression; } }

			public PgColumnCompression Compression
			{
				get { return compression.Value; }
				// A null value throws here rather than being stored.
				set { compression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Compression value can't be null."), this); }
			}

			public TBuilder GetCompressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PgColumnCompression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PgColumnCompression, TNode, TBuilder>(factory, ref compression);
			}

			public void SetCompressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgColumnCompression
			{
				compression.SetBuilder(builder, this);
			}

			public MemberProxy<PgColumnCompression> GetCompressionSlot()
			{
                // The proxy reaches the compression member by reference, so writes through it
                // change this builder's member.
                return CreateMemberProxy(this, b => ref b.compression);
            }

			protected override PgAlterColumnSetCompression BuildImpl()
			{
				// With an origin, the result is a Copy that keeps the origin's Set keyword. The
				// origin's tracker token is passed so the copy is recorded.
				if (!ReferenceEquals(Origin, null))
				{
					return Origin.Copy(compression.GetValue(), CopyTrackerToken);
				}

				try
				{
					// An ArgumentNullException from the emit call is rethrown as the exception
					// from GetMissingMemberException.
					return PgEmit.Instance.AlterColumnSetCompression(compression.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
