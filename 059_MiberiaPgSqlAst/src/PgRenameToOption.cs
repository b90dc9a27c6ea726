/*
 * Defines the syntax-tree node for a rename clause: two keywords followed by the new name, all
 * three required. Public constructors check all three for null in declaration order and report the
 * first one missing. Slots, Replace and the serializer all handle the children in the order
 * Rename, To, NewName. Copy and Builder allow only NewName to change; the two keywords are carried
 * over from the existing node or left to the emitter.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgRenameToOption
		: SqlCompound
		, ISqlRoutineCharacteristic
		, IPgAst
		, ISqlAlterStatementAction
	{
		/// <summary>
		/// The first keyword child, in slot 0. It is null on error nodes.
		/// </summary>
		public readonly SqlKeyword Rename;
		public readonly SqlKeyword To;
		public readonly SqlName NewName;
		public const string NodeName = "RenameToOption";
		static readonly Nil InitToken;
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		internal PgRenameToOption(SqlKeyword rename, SqlKeyword to, SqlName newName)
			: this(MemberValidation(rename, to, newName) ? rename : null
			, to, newName
			, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword rename, SqlKeyword to, SqlName newName)
		{
			// Checks run in declaration order, so if both rename and newName are null the
			// exception names "Rename".
			string __memberNullName =
				  rename == null  ? "Rename"
				: to == null  ? "To"
				: newName == null  ? "NewName"
				: null;
			if (__memberNullName != null)
				throw new ArgumentNullException(__memberNullName, "PgRenameToOption must not contain null members.");
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgRenameToOption(SqlKeyword rename, SqlKeyword to, SqlName newName
			, int __filler)
			 : base(0)
		{
			_ = InitToken;
			this.Rename = rename;
			this.To = to;
			this.NewName = newName;
		}
		
		[ExcludeFromCodeCoverage]
		internal PgRenameToOption(SqlKeyword rename, SqlKeyword to, SqlName newName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(rename, to, newName) ? rename : null
			, to, newName)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PgRenameToOption(ref LocationInfo locationInfo, SqlKeyword rename, SqlKeyword to, SqlName newName)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Rename = rename;
			this.To = to;
			this.NewName = newName;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgRenameToOption(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PgRenameToOption(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PgRenameToOption(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{
		    _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgRenameToOption(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.RenameToOption; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order 0, 1, 2 matches field order and serializer order, and SlotCount must stay
			// 3 to match.
			switch (index)
			{
				case 0: return slot.Fill(Rename);
				case 1: return slot.Fill(To);
				case 2: return slot.Fill(NewName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgRenameToOption, PgRenameToOption.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public PgRenameToOption Copy(
			      SqlName newName = null
			, ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// The keywords are reused as they are. A null newName keeps the current name, so null
			// cannot be used to clear it.
			var copy = PgEmit.Instance.CreateRenameToOption(
				Rename,
				To,
				newName ?? this.NewName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the three children is passed through the context and the node is rebuilt
			// from the results in slot order.
			return PgEmit.Instance.CreateRenameToOption(
				ctx.Apply(Rename),
				ctx.Apply(To),
				ctx.Apply(NewName));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		static PgRenameToOption()
		{
			InitToken = PgLanguageServices.InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgRenameToOption, PgRenameToOption.Builder>
		{
			/// <summary>
			/// Produces an error node with its location set and all three children null.
			/// </summary>
			protected override PgRenameToOption CreateErrorNode(ref LocationInfo location) { return new PgRenameToOption(ref location); }
			protected override PgRenameToOption CreateErrorNode(Sequence<PlainAtom> text) { return new PgRenameToOption(text); }
			public override PgRenameToOption.Builder CreateBuilder(PgRenameToOption node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgRenameToOption>
		{
			public Builder(PgRenameToOption origin = null)
			    : base(origin)
			{
				if (origin != null)
				{
					// Only NewName is copied from the origin. The keywords are not held in the
					// builder and come back through Origin.Copy in BuildImpl.
					this.newName.Value = origin.NewName;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.RenameToOption; }
			}

			public SqlName NewName
			{
				get { return newName.Value; }
				// Assigning null throws at once with the parameter name "value".
				set { this.newName.SetValue(value ?? throw new ArgumentNullException("value", "NewName value can't be null."), this); }
			}
			
			public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref newName);
			}
			
			public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				newName.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetNewNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, (builder) => ref builder.newName);
			}

			private Member<SqlName> newName;

			protected override PgRenameToOption BuildImpl()
			{
				// With an origin, the build copies it, keeping its Rename and To keywords, and
				// passes the builder's copy-tracker token.
				if (Origin != null)
				    return Origin.Copy(this.newName.GetValue(), CopyTrackerToken);
				try
				{
					// Without an origin, only the new name and the builder's comments are given,
					// so any keywords come from the emitter. An unset name surfaces as a
					// missing-member error.
					return PgEmit.Instance.RenameToOption(this.newName.GetValue(), Comments);
				}
				catch (ArgumentNullException nullEx)
				{
					throw GetMissingMemberException(nullEx);
				}
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgRenameToOption>		
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PgRenameToOption node, SerializerContext ctx)
			{
				ctx.Write(node.Rename);
				ctx.Write(node.To);
				ctx.Write(node.NewName);
			}

			protected override PgRenameToOption CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them, then uses the filler
				// constructor, which performs no null validation.
				return new PgRenameToOption((SqlKeyword)ctx.Read()
				, (SqlKeyword)ctx.Read()
				, (SqlName)ctx.Read()
				, 0);
			}			
		}

		/// <summary>
		/// Returned as Key, which identifies this serializer for the node type.
		/// </summary>
		private const long uniqueKey = 639276723731504172L;
	}
}
