/*
 * Models a COPY WITH option node whose only child is a WITH keyword. The internal constructors
 * require the keyword to be non-null. It is exposed through one slot, written and read back by the
 * nested Serializer, and reproduced by Copy and Replace through PgEmit. The Builder has no
 * editable members: it either copies its origin or asks PgEmit for a node carrying only the
 * builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Pg.Sql.Ast
{
	public class PgCopyWithOption : PgCompound, IPgCopyOption, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
	{
		/// <summary>
		/// Left unassigned by the error-node constructors.
		/// </summary>
		public readonly SqlKeyword With;

		public const string NodeName = "CopyWithOption";

		[ExcludeFromCodeCoverage]
		internal PgCopyWithOption(SqlKeyword @with)
			: this(
			MemberValidation(@with) ? @with : null,
			0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @with)
		{
			string what =
				@with  == null ? "With" :
				null;

			if (what != null)
			{
				throw new ArgumentNullException(what, "PgCopyWithOption must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithOption(SqlKeyword @with, int __filler)
			: base(0)
		{
			this.With = @with;
			}

		[ExcludeFromCodeCoverage]
		internal PgCopyWithOption(SqlKeyword @with, ref LocationInfo locationInfo)
			: this(
			ref locationInfo,
			MemberValidation(@with) ? @with : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithOption(ref LocationInfo locationInfo, SqlKeyword @with)
			: base(ref locationInfo, false)
		{
			this.With = @with;
			}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgCopyWithOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithOption(PlainAtom node)
			: base(node)
		{
		}

        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
               return PgConstants.CopyWithOption;
			}
		}

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching SlotCount 1; any other index throws.
			if (index == 0) return slot.Fill(With);
			
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			get { return 1; }
		}

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCopyWithOption, Builder>
		{
			protected override PgCopyWithOption CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyWithOption(ref location);
			}

			protected override PgCopyWithOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyWithOption(text);
			}

			public override Builder CreateBuilder(PgCopyWithOption node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgCopyWithOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PgCopyWithOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copy takes no member arguments, so the copy is emitted from the same With keyword
			// and passed to TrackCopy with the token source.
			PgCopyWithOption copy = PgEmit.Instance.CreateCopyWithOption(With);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateCopyWithOption(ctx.Apply(With));
		}

        private const long uniqueKey = 639276723731641251L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgCopyWithOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(PgCopyWithOption node, SerializerContext ctx)
			{
				// The single child written here is read back in CreateObject through the
				// non-validating constructor.
				ctx.Write(node.With);
			}

			protected override PgCopyWithOption CreateObject(SerializerContext ctx)
			{
				return new PgCopyWithOption((SqlKeyword)ctx.Read(), 0);
			}

			
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCopyWithOption>
		{
			public Builder(PgCopyWithOption origin = null)
				: base(origin)
			{
			}

			public override int TypeId	
			{
				get { return PgConstants.CopyWithOption; }
			}



			[ExcludeFromCodeCoverage]
			protected override PgCopyWithOption BuildImpl()
			{
				// With an origin the build is a Copy of it that carries the copy tracker token.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}

				try
				{
					// With no origin only the comments are passed on, and an ArgumentNullException
					// from PgEmit becomes the builder's missing-member exception.
					return PgEmit.Instance.CopyWithOption(this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
	
	
}
