/*
 * Defines a syntax tree node for a start option that holds a single keyword. Nodes come from
 * validating internal constructors, from error constructors that the nested factory uses, or from
 * a serialized stream, where the nested serializer writes and reads the keyword as the only child.
 * Copy and Replace both create nodes through SfEmit.Instance, and the builder either copies an
 * origin node or asks SfEmit for a fresh one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
#pragma warning disable CS0162
	/// <summary>
	/// The node's only child slot is the Force keyword, and GetSlot, SlotCount, the serializer and
	/// Replace all agree on that one child.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SfForce : SqlStartOption
	{
		public readonly SqlKeyword Force;
		public const string NodeName = "Force";
		/// <summary>
		/// MemberValidation runs before the chained constructor, so a null keyword throws
		/// ArgumentNullException and no node is built; on success the keyword passes unchanged to
		/// the unvalidated constructor.
		/// </summary>
		internal SfForce(SqlKeyword force) : this(MemberValidation(force) ? force : null, 0) { }
		static bool MemberValidation(SqlKeyword force)
		{
			var name = force == null ? NodeName : null;
			if(name != null) throw new System.ArgumentNullException(name, "SfForce must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int argument only tells this unvalidated overload apart from the validating one; the
		/// serializer calls it directly, so a keyword read from a stream skips the null check.
		/// </summary>
		protected SfForce(SqlKeyword force, int __filler) : base(0) { var initToken = InitToken; 
			Force = force; 
		}

		internal SfForce(SqlKeyword force, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(force) ? force : null) { }
		protected SfForce(ref LocationInfo locationInfo, SqlKeyword force) : base(ref locationInfo, false) { var initToken = InitToken; 
			Force = force; 
		}
		/// <summary>
		/// The isError flag lets a derived type choose whether a located node counts as an error;
		/// the single-argument location overload below always passes true.
		/// </summary>
		protected SfForce(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { var initToken = InitToken; }

		protected internal SfForce(Sequence<PlainAtom> text) : base(text) { var initToken = InitToken; }
		protected internal SfForce(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var initToken = InitToken; }
		protected SfForce(PlainAtom node) : base(node) { var initToken = InitToken; }
		protected override int AstType => SfConstants.Force;

		/// <summary>
		/// Index 0 yields Force, and any other index, for example 1, throws ArgumentException,
		/// which matches the SlotCount of 1.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) 
		{
			if(index == 0) return slot.Fill(Force);
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 1;


		static NodeFactory factory;
		const long uniqueKey = 639276724022775993L;
		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		public static AST.Factory<SfForce, Builder> Factory => factory ?? (factory = new NodeFactory());
		class NodeFactory : AST.Factory<SfForce, Builder>
		{
			protected override SfForce CreateErrorNode(ref LocationInfo location) { return new SfForce(ref location); }
			protected override SfForce CreateErrorNode(Sequence<PlainAtom> text) { return new SfForce(text); }
			public override Builder CreateBuilder(SfForce node) { return new Builder(node); }
		}

		/// <summary>
		/// Builds a new node around the same keyword and records it as a copy of this one through
		/// the optional tracker source.
		/// </summary>
		public SfForce Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = SfEmit.Instance.CreateForce(Force);
			TrackCopy(replacement, trackerTokenSource); 
			return replacement;
		}

		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
		{
			return SfEmit.Instance.CreateForce(
				ctx.Apply(Force)
			);
		}

		public override Zenletia.Common.AST.LanguageServices Services => Miberia.SnowFlake.Sql.Ast.SfLanguageServices.Instance;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfForce>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfForce node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Force);
			}

			protected override SfForce CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SfForce((SqlKeyword)ctx.Read(), 0);
			}
		}

		static SfForce()
		{
			InitToken = SfLanguageServices.InitToken;
		}
		static readonly Zenletia.Common.Nil InitToken;
		
		[ExcludeFromCodeCoverage]
		public class Builder : AST.CompoundBuilder<SfForce>
		{
			public Builder(SfForce origin = null) : base(origin) 
			{
			}
			public override int TypeId => SfConstants.Force;


		        protected override SfForce BuildImpl() 
			{
				// With an origin, the builder just returns a tracked copy of it; otherwise it
				// emits a new node from the collected comments, and a missing-argument failure is
				// rethrown as the builder's missing-member exception.
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.Force( Comments);
				} catch(System.ArgumentNullException x) { throw GetMissingMemberException(x); }
			}
		}
	}
#pragma warning restore CS0162
}
