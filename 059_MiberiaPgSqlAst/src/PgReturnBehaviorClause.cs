/*
 * Models a single Pg keyword, held in Stable, as an immutable syntax tree node among routine
 * characteristics. The internal constructors reject a null keyword, and the serializer writes and
 * reads that one child. Copy and the replacer visitor rebuild the node through PgEmit.Instance,
 * and GetSlot exposes the keyword as the only slot. The Builder has no member setters: it copies
 * an origin unchanged or asks PgEmit for a clause from the builder's comments alone.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
	public class PgReturnBehaviorClause : SqlCompound, ISqlRoutineCharacteristic, ISqlOrderSensitiveOption
	{
		/// <summary>
		/// The only child; the checked constructors require it to be non-null.
		/// </summary>
		public readonly PgKeyword Stable;
		public const string NodeName = "ReturnBehaviorClause";

		#region - node support -

		/// <summary>
		/// Each constructor reads this field, which makes the class's static initializer run and,
		/// through it, PgLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken = Miberia.Pg.Sql.Ast.PgLanguageServices.InitToken;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgReturnBehaviorClause(PgKeyword stable)
			: this(MemberValidation(stable) ? stable : null, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgKeyword stable)
		{
			if (stable == null) throw new ArgumentNullException("Stable", "PgReturnBehaviorClause must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgReturnBehaviorClause(PgKeyword stable, int __filler)
			: base(0)
		{
			var unused = InitToken; // necesary for intialization
			this.Stable = stable;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgReturnBehaviorClause(PgKeyword stable, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stable) ? stable : null)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgReturnBehaviorClause(ref LocationInfo locationInfo, PgKeyword stable)
			: base(ref locationInfo, false)
		{
			var unused = InitToken; // necesary for intialization
			this.Stable = stable;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgReturnBehaviorClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgReturnBehaviorClause(Sequence<PlainAtom> text) : base(text)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgReturnBehaviorClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		// clone constructor
		protected PgReturnBehaviorClause(PlainAtom node)
			: base(node)
		{
			var unused = InitToken; // necesary for intialization
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.ReturnBehaviorClause;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Stable);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		#endregion

		#region - factory -
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgReturnBehaviorClause, Builder>
		{
			protected override PgReturnBehaviorClause CreateErrorNode(ref LocationInfo location)
			{
				return new PgReturnBehaviorClause(ref location);
			}

			protected override PgReturnBehaviorClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgReturnBehaviorClause(text);
			}
			public override Builder CreateBuilder(PgReturnBehaviorClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created lazily by the Factory property on first access and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returns a factory instance specialized to create <see cref="Miberia.Pg.Sql.Ast.PgReturnBehaviorClause"/> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgReturnBehaviorClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		#endregion

		#region - serializer -

		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PgReturnBehaviorClause>
		{
			/// <summary>
			/// The fixed value this serializer reports through Key.
			/// </summary>
			const long uniqueKey = 639276723731689679L;

			public override long Key => uniqueKey;

			protected override void WriteChildren(PgReturnBehaviorClause node, SerializerContext ctx)
			{
				// The keyword is the only child written, and CreateObject reads exactly one value
				// back.
				ctx.Write(node.Stable);
			}

			protected override PgReturnBehaviorClause CreateObject(SerializerContext ctx)
			{
				return new PgReturnBehaviorClause(
					(PgKeyword)ctx.Read(),
					0);
			}
		}

		#endregion

		#region - copy -

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgReturnBehaviorClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PgReturnBehaviorClause copy = PgEmit.Instance.CreateReturnBehaviorClause(this.Stable);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion

		#region - visitor -

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the keyword and rebuilds the node through PgEmit, so
			// a replaced keyword reaches the new instance.
			return PgEmit.Instance.CreateReturnBehaviorClause(
				ctx.Apply(this.Stable));
		}

		#endregion

		#region - services -
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgReturnBehaviorClause>
		{
			/// <summary>
			/// No member state is kept; the builder passes the origin to its base and nothing else.
			/// </summary>
			public Builder(PgReturnBehaviorClause origin = null) : base(origin)
			{
			}

			public override int TypeId => PgConstants.ReturnBehaviorClause;

			protected override PgReturnBehaviorClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						 trackerTokenSource: this.CopyTrackerToken);
				}
				try
				{
					return PgEmit.Instance.ReturnBehaviorClause(
						comments: this.Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
