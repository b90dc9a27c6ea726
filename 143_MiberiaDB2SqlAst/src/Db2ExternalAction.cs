/*
 * Defines an immutable node for an optional NO keyword followed by the EXTERNAL and ACTION
 * keywords, usable as a routine characteristic and a DDL option. No is held as an Option and is
 * never validated, while External and Action must be non-null in the internal constructors. Copy
 * and Replace create new nodes through Db2Emit.Instance.CreateExternalAction. The Builder reduces
 * No to a nullable bool that Copy interprets. The Serializer writes No through Option
 * serialization before the two keywords and reads them back in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2ExternalAction: SqlCompound,
	ISqlRoutineCharacteristic,
	ISqlDdlOption,
	IDb2Ast
	{
		/// <summary>
		/// An empty Option is valid; when present, it gives the NO form.
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> No;
		public readonly Miberia.AnsiSql.AST.SqlKeyword External;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Action;
		public const string NodeName = "ExternalAction";
		private static readonly Zenletia.Common.Nil InitToken;
		private const long uniqueKey = 639276723740714059L;
		#region Boilerplate Code

		/// <summary>
		/// No is not checked, because an empty Option is allowed; with both keywords null the
		/// exception names External.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Miberia.AnsiSql.AST.SqlKeyword external,
			Miberia.AnsiSql.AST.SqlKeyword action)
		{
			var argument = external is null ? "External"
				: action is null ? "Action"
				: null;
			if (argument != null) {
				throw new System.ArgumentNullException(
					argument,
					"Db2ExternalAction must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Validation runs in the chained argument before the base constructor; it throws or
		/// returns true, so no always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ExternalAction(Option<Miberia.AnsiSql.AST.SqlKeyword> no, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword action) : this(MemberValidation(external, action) ? no : default, external, action, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2ExternalAction(Option<Miberia.AnsiSql.AST.SqlKeyword> no, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword action, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(external, action) ? no : default, external, action) { }

		/// <summary>
		/// Unchecked overload used by Serializer.CreateObject; the int only separates the
		/// signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ExternalAction(
			Option<Miberia.AnsiSql.AST.SqlKeyword> no,
			Miberia.AnsiSql.AST.SqlKeyword external,
			Miberia.AnsiSql.AST.SqlKeyword action,
			int __filler)
			: base(0)
		{
			_ = InitToken;
			this.No = no;
			this.External = external;
			this.Action = action;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ExternalAction(
			ref LocationInfo locationInfo,
			Option<Miberia.AnsiSql.AST.SqlKeyword> no,
			Miberia.AnsiSql.AST.SqlKeyword external,
			Miberia.AnsiSql.AST.SqlKeyword action)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.No = no;
			this.External = external;
			this.Action = action;
        }

		[ExcludeFromCodeCoverage]
		protected Db2ExternalAction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ExternalAction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ExternalAction(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ExternalAction(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.ExternalAction;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Index 0 is always No, even when it is empty, so External and Action keep indexes
				// 1 and 2.
				case 0: return this.No.Fill(ref slot);
				case 1: return slot.Fill(this.External);
				case 2: return slot.Fill(this.Action);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2ExternalAction,Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory factory;

		/// <summary>
		/// null keeps this.No, true sets Keyword.No, and false empties it; for example, Copy(false)
		/// on a node with NO gives a node without NO. External and Action are reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ExternalAction Copy(
			bool? no = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateExternalAction(
				no.HasValue
					? (no.Value
						? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.No
						: Option.Empty)
					: this.No,
				this.External,
				this.Action);
			TrackCopy(node,trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateExternalAction(
				ctx.Apply(this.No),
				ctx.Apply(this.External),
				ctx.Apply(this.Action));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		static Db2ExternalAction()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<Db2ExternalAction,Builder>
		{
			protected override Db2ExternalAction CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ExternalAction(ref location);
			}
			protected override Db2ExternalAction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ExternalAction(text);
			}
			public override Builder CreateBuilder(Db2ExternalAction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2ExternalAction>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(
				Db2ExternalAction node,
				SerializerContext ctx)
			{
				// No goes first through its own Option serialization, and CreateObject mirrors
				// this with Option.Read.
				node.No.Serialize(ctx);
				ctx.Write(node.External);
				ctx.Write(node.Action);
			}

			protected override Db2ExternalAction CreateObject(SerializerContext ctx)
			{
				var no = Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx);
				var external = (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
				var action = (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
				return new Db2ExternalAction(
					no,
					external,
					action,
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<Db2ExternalAction>
		{
			/// <summary>
			/// null means leave No unchanged when copying an origin; true or false force it on or
			/// off.
			/// </summary>
			System.Nullable<bool> no;
			

			#region Constructor
			
			public Builder(Db2ExternalAction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Set only when origin has NO, which makes no true; an origin without NO
					// leaves no null, and Copy then keeps the origin's empty No.
					if (origin.No.HasValue)
					{
						this.no = origin.No.HasValue;
					}
				}
			}

			#endregion
			#region Properties

			public override int TypeId => Db2Constants.ExternalAction;    

			public System.Nullable<bool> No
			{
				get { return this.no; }
				set
				{
					this.no = value;
					// Unlike the field write in the constructor, this setter marks the builder as
					// modified.
					SetModified();
				}
			}

			#endregion

			/// <summary>
			/// With an origin, Copy applies no as described there; otherwise a new node is emitted
			/// from no and Comments, and an ArgumentNullException is rethrown as
			/// GetMissingMemberException's result.
			/// </summary>
			protected override Db2ExternalAction BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						no,
						this.CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.ExternalAction(
						no,
						this.Comments);
				}
				catch (System.ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
