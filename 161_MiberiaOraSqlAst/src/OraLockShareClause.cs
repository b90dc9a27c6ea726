/*
 * Represents the SHARE form of an Oracle lock-mode clause as an immutable syntax node. It has a
 * required SHARE keyword and two optional parts, a lock-mode keyword and an EXCLUSIVE keyword. The
 * internal constructors check the required member before chaining to protected ones, while the
 * serializer and the error-node paths use constructors that skip that check. Generic tree walks
 * reach the children through GetSlot and SlotCount. Edits go through Copy, Replace or the nested
 * Builder, each of which emits a new node through OraEmit rather than changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public class OraLockShareClause : OraCompound, IOraLockModeClause
	{
		public readonly OraKeyword Share;

		public readonly Option<OraLockModeKeyword> LockModeKeyword;

		/// <summary>
		/// Empty when there is no EXCLUSIVE keyword; Copy and the Builder handle it as a yes/no
		/// flag rather than keeping the token itself.
		/// </summary>
		public readonly Option<OraKeyword> Exclusive;

		/// <summary>
		/// Validating entry point: MemberValidation runs inside the chained call, so a null share
		/// throws ArgumentNullException before the base constructor runs; the trailing 0 only
		/// selects the non-validating overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal OraLockShareClause(OraKeyword share, Option<OraLockModeKeyword> lockModeKeyword, Option<OraKeyword> exclusive): this(
			MemberValidation(share) ? share : null, lockModeKeyword, exclusive, 0)
			{
			}

		/// <summary>
		/// Throws ArgumentNullException naming "Share" when it is null and otherwise returns true,
		/// so it can sit inside a conditional expression in a constructor initializer.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private static bool MemberValidation(OraKeyword share)
		{
			System.String name =
				(share == null) ? "Share" :
				null;
			if (name != null)
			{
				throw new global::System.ArgumentNullException(name, "OraLockShareClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Non-validating constructor selected by the dummy int; the serializer calls it directly,
		/// so deserialized nodes are not re-checked.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockShareClause(OraKeyword share, Option<OraLockModeKeyword> lockModeKeyword, Option<OraKeyword> exclusive, int __filler):
			base(0)
		{
			this.Share = share;
			this.LockModeKeyword = lockModeKeyword;
			this.Exclusive = exclusive;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		internal OraLockShareClause(OraKeyword share, Option<OraLockModeKeyword> lockModeKeyword, Option<OraKeyword> exclusive, ref LocationInfo locationInfo):
			this(ref locationInfo,
			MemberValidation(share) ? share : null, lockModeKeyword, exclusive)
			{
			}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockShareClause(ref LocationInfo locationInfo, OraKeyword share, Option<OraLockModeKeyword> lockModeKeyword, Option<OraKeyword> exclusive):
			base(ref locationInfo, isError: false)
		{
			this.Share = share;
			this.LockModeKeyword = lockModeKeyword;
			this.Exclusive = exclusive;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockShareClause(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal OraLockShareClause(Sequence<PlainAtom> text): base(text) {}

		/// <summary>
		/// Error-node constructors leave all three members unset; NodeFactory uses the location and
		/// text forms to build error nodes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal OraLockShareClause(ref LocationInfo locationInfo):
			base(ref locationInfo, isError: true)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected OraLockShareClause(PlainAtom node): base(node) {}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int AstType
		{
			get { return OraConstants.LockShareClause; }
		}

		/// <summary>
		/// Children are numbered 0 Share, 1 LockModeKeyword, 2 Exclusive, and an Option fills its
		/// slot through its own Fill; any other index throws, so this must stay in step with
		/// SlotCount.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Share);
				case 1: return LockModeKeyword.Fill(ref slot);
				case 2: return Exclusive.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private class NodeFactory : Factory<OraLockShareClause, OraLockShareClause.Builder>
		{
			protected override OraLockShareClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraLockShareClause(ref location);
			}
			protected override OraLockShareClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLockShareClause(text);
			}
			public override OraLockShareClause.Builder CreateBuilder(OraLockShareClause node)
			{
				return new OraLockShareClause.Builder(node);
			}
		}

		private static NodeFactory factory;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public static Factory<OraLockShareClause, OraLockShareClause.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Exported to MEF as an ISerializerDelegate so it can be found by contract; Key tags this
		/// node type in serialized data.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLockShareClause>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes Share and then each Option in field order; CreateObject reads them back
			/// positionally, so both sides must keep the same order.
			/// </summary>
			protected override void WriteChildren(OraLockShareClause node, SerializerContext ctx)
			{
				ctx.Write(node.Share);
				node.LockModeKeyword.Serialize(ctx);
				node.Exclusive.Serialize(ctx);
			}

			protected override OraLockShareClause CreateObject(SerializerContext ctx)
			{
				return new OraLockShareClause((OraKeyword)ctx.Read(),
					Option<OraLockModeKeyword>.Read(ctx),
					Option<OraKeyword>.Read(ctx), 0);
			}
		}

		public const string NodeName = "LockShareClause";
		private const long uniqueKey = 639276723780202467L;

		/// <summary>
		/// A null argument keeps the current value. For exclusive, true gives a new
		/// Keyword.Exclusive token and false gives an empty Option, so Copy(exclusive: false) on a
		/// clause with EXCLUSIVE drops it. Share is always reused.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public OraLockShareClause Copy(Option<OraLockModeKeyword>? lockModeKeyword = null, bool? exclusive = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraLockShareClause copy = OraEmit.Instance.CreateLockShareClause(this.Share, lockModeKeyword != null ? lockModeKeyword.Value : this.LockModeKeyword, exclusive != null ? (exclusive.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Exclusive : Option.Empty) : this.Exclusive);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLockShareClause(ctx.Apply(this.Share), ctx.Apply(this.LockModeKeyword), ctx.Apply(this.Exclusive));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public class Builder : CompoundBuilder<OraLockShareClause>
		{
			/// <summary>
			/// From an origin, exclusive becomes true only when the origin has the keyword and
			/// otherwise stays null, which makes a later Copy keep the origin's value.
			/// </summary>
			public Builder(OraLockShareClause origin = null): base(origin)
			{
				if (origin != null)
				{
					if (origin.LockModeKeyword.HasValue)
					{
						this.lockModeKeyword = origin.LockModeKeyword.Value;
					}
					if (origin.Exclusive.HasValue)
					{
						this.exclusive = (origin.Exclusive.HasValue);
					}
				}
			}

			public override int TypeId
			{
				get { return OraConstants.LockShareClause; }
			}

			public OraLockModeKeyword LockModeKeyword {
				get { return this.lockModeKeyword; }
				set
				{
					this.lockModeKeyword = value;
					this.SetModified();
				}
			}
			private OraLockModeKeyword lockModeKeyword;

			public bool? Exclusive {
				get { return this.exclusive; }
				set
				{
					this.exclusive = value;
					this.SetModified();
				}
			}
			private bool? exclusive;

			/// <summary>
			/// With an origin, the fields flow through Copy. Without one, a fresh clause is emitted
			/// from the builder fields and comments, and a null argument there is rethrown as the
			/// builder's missing-member exception.
			/// </summary>
			protected override OraLockShareClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.lockModeKeyword, this.exclusive, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.LockShareClause(this.lockModeKeyword, this.exclusive, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

	}
}
