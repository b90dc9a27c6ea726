/*
 * Wraps a single keyword as an SfGlobalOrLocal node whose only child is the inherited Keyword. The
 * validating constructors reject a null keyword, the protected ones just pass it to the base, and
 * the only slot is index 0. Copying goes through SfEmit.Instance.CreateLocal. CopyGlobalOrLocal
 * lets code that holds the base type copy the node without knowing its concrete class.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfLocal : SfGlobalOrLocal
	{
		public const string NodeName = "Local";
		/// <summary>
		/// This is an alias for the inherited Keyword and adds no state of its own.
		/// </summary>
		public Miberia.AnsiSql.AST.SqlKeyword Local { get { return this.Keyword; } }

		/// <summary>
		/// MemberValidation throws ArgumentNullException naming "Keyword" when keyword is null,
		/// before any base constructor runs. Otherwise the keyword passes through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfLocal(Miberia.AnsiSql.AST.SqlKeyword keyword)
			: this((MemberValidation(keyword)) ? keyword : null, /*token for overloading*/0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword keyword)
		{
			var paramName = (keyword == null) ? "Keyword" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SfLocal must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Passes the keyword to the base without a check. The serializer uses this constructor,
		/// and the int only selects this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfLocal(Miberia.AnsiSql.AST.SqlKeyword keyword, int __filler) :
			base(keyword, 0)
#line 1 "Canvas/Added/Miberia.SnowFlake/SnowFlake.Core.AST/Generated/SfLocal.Custom.cs"

#line default
#line hidden
		{
#line 1 "Canvas/Added/Miberia.SnowFlake/SnowFlake.Core.AST/Generated/SfLocal.Custom.cs"

#line default
#line hidden
		}

		[ExcludeFromCodeCoverage]
		internal SfLocal(Miberia.AnsiSql.AST.SqlKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : null) {}

		[ExcludeFromCodeCoverage]
		protected SfLocal(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword keyword)
			: base(ref locationInfo, keyword)
		{
		}

		/// <summary>
		/// Passes no keyword to the base. The located overload below uses it with isError true to
		/// make error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfLocal(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfLocal(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfLocal(ref LocationInfo locationInfo)
			: this(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfLocal(PlainAtom node)
			: base(node)
#line 1 "Canvas/Added/Miberia.SnowFlake/SnowFlake.Core.AST/Generated/SfLocal.Custom.cs"

#line default
#line hidden
		{
#line 1 "Canvas/Added/Miberia.SnowFlake/SnowFlake.Core.AST/Generated/SfLocal.Custom.cs"

#line default
#line hidden
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.Local; } }

		/// <summary>
		/// Only index 0 exists, matching SlotCount of 1, and any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.Keyword);
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<SfLocal, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfLocal, Builder>
		{
			protected override SfLocal CreateErrorNode(ref LocationInfo location) { return new SfLocal(ref location); }
			protected override SfLocal CreateErrorNode(Sequence<PlainAtom> text) { return new SfLocal(text); }

			public override Builder CreateBuilder(SfLocal node) { return new Builder(node); }
		}

		/// <summary>
		/// Lets base-typed code copy the node by forwarding to Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SfGlobalOrLocal CopyGlobalOrLocal(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource); }

		/// <summary>
		/// No child can be swapped, so the copy reuses the same Keyword, and TrackCopy links it to
		/// this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfLocal Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var nnode = SfEmit.Instance.CreateLocal(
				this.Keyword);
			this.TrackCopy(nnode, trackerTokenSource);
			return nnode;
		}

		/// <summary>
		/// Applies the replacer to the keyword alone and rebuilds through the emitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return SfEmit.Instance.CreateLocal(ctx.Apply(this.Keyword)); }
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfLocal>
		{
			/// <summary>
			/// This is the Key reported for this node type. WriteChildren and CreateObject write
			/// and read the one keyword in the same position.
			/// </summary>
			internal const long uniqueKey = 639276724023039827L;
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SfLocal node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override SfLocal CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SfLocal((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read()), /*token for overloading*/0);
			}
		}

		private static  NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SfLocal>
		{

			/// <summary>
			/// This builder tracks no members, so its result comes entirely from Origin or from the
			/// emitter.
			/// </summary>
			public Builder(SfLocal origin = null) : base(origin) { }
			public override int TypeId { get { return SfConstants.Local; } }

			/// <summary>
			/// With an Origin, returns its copy using the builder's copy tracker token. Otherwise
			/// SfEmit.Instance.Local receives only Comments, and an ArgumentNullException from it
			/// becomes the missing-member exception.
			/// </summary>
			protected override SfLocal BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(CopyTrackerToken);
				}

				try {
					return SfEmit.Instance.Local(
						Comments
						);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
