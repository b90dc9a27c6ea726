/*
 * Represents the update action of a MERGE statement as a syntax-tree node with three children: an
 * Upd keyword, a Set keyword and a comma-separated list of set expressions. The internal
 * constructors check every child for null before chaining to protected constructors that store
 * them, and other protected constructors build the error nodes handed out by NodeFactory. GetSlot
 * and SlotCount expose the children by position, the Serializer writes and reads them in that same
 * order, and the Builder collects a new set list and turns it into a node.
 */
namespace Miberia.T12Data.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

	public class TdMergeUpdStatement : SqlMergeQuerySpecification
	{
		/// <summary>
		/// Upd keyword
		/// </summary>
		public readonly TdKeyword Upd;
		public readonly SqlKeyword Set;
		public readonly Sequence<SqlExpr, SqlComma> SetClauseList;




		#region Node constructors
		private static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// The null check runs inside the argument expression, so it throws before the storing
		/// constructor is entered; since MemberValidation only ever returns true, the ternary
		/// always passes upd through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdMergeUpdStatement(TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList) : this ((MemberValidation(upd,	@set,	 setClauseList))? upd:null,	@set,	 setClauseList,0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList)
		{
			// The children are tested in the order Upd, Set, SetClauseList, and only the first
			// null one is named: with both Set and SetClauseList null, the exception names "Set".
			string missingField = 

			    !(upd is object)?"Upd":
			    !(@set is object)?"Set":
			    !(setClauseList is object)?"SetClauseList":
			    (string)null;

			if(missingField != null) throw new System.ArgumentNullException(missingField, "TdMergeUpdStatement must not contain null members.");
			
			return true;
		}
		/// <summary>
		/// Stores the children without any check; the trailing int only gives this constructor a
		/// signature distinct from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdMergeUpdStatement(TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList,int __filler) : base(0)
		{
		    _ = InitToken;
			this.Upd = upd;
			this.Set = @set;
			this.SetClauseList = setClauseList;
		}

		[ExcludeFromCodeCoverage]
		internal TdMergeUpdStatement(TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList,ref LocationInfo locationInfo) : this (ref locationInfo, (MemberValidation(upd,	@set,	 setClauseList))? upd:null,	@set,	 setClauseList)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdMergeUpdStatement(ref LocationInfo locationInfo,TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList) : base(ref locationInfo, false)
		{
		    _ = InitToken;
			this.Upd = upd;
			this.Set = @set;
			this.SetClauseList = setClauseList;
		}
		[ExcludeFromCodeCoverage]
		protected TdMergeUpdStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdMergeUpdStatement(Sequence<PlainAtom> text) : base(text)
		{
		    _ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TdMergeUpdStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		    _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdMergeUpdStatement(PlainAtom node) : base(node)
		{
		    _ = InitToken;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.MergeUpdStatement;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Positions follow field order: 0 is Upd, 1 is Set, 2 is the set list; any other
			// index, including 3 (the SlotCount), throws.
			switch(index)
			{
				case 0: return slot.Fill(this.Upd);
				case 1: return slot.Fill(this.Set);
				case 2: return this.SetClauseList.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}


		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdMergeUpdStatement, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdMergeUpdStatement, Builder>
		{
			protected override TdMergeUpdStatement CreateErrorNode(ref LocationInfo location)
			{
				return new TdMergeUpdStatement(ref location);
			}

			protected override TdMergeUpdStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdMergeUpdStatement(text);
			}

			public override Builder CreateBuilder(TdMergeUpdStatement node)
			{
				return new Builder(node);
			}
		}

		#region Custom code

		/// <summary>
		/// An omitted or null setClauseList keeps the current list, Upd and Set are always reused,
		/// and the new node is recorded against the optional tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdMergeUpdStatement Copy(Sequence<SqlExpr, SqlComma> setClauseList = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var created = TdEmit.Instance.CreateMergeUpdStatement(this.Upd, this.Set, setClauseList ?? this.SetClauseList);
			TrackCopy(created, trackerTokenSource);
			return created;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateMergeUpdStatement(ctx.Apply(this.Upd), ctx.Apply(this.Set), ctx.Apply(this.SetClauseList));
		}

		#endregion

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
		public const string NodeName = "MergeUpdStatement";
		/// <summary>
		/// Reports the merge action by casting the dialect value TdMergeAction.Upd to MergeAction.
		/// </summary>
		public override MergeAction Type { get => (MergeAction)TdMergeAction.Upd; }

		#region Serializer
		private const long uniqueKey = 639276723624132278L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdMergeUpdStatement>
		{
			public override long Key
			{
				get
				{
					return TdMergeUpdStatement.uniqueKey;
				}
			}

			protected override void WriteChildren(TdMergeUpdStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Upd);
				ctx.Write(node.Set);
				node.SetClauseList.Serialize(ctx);
			}

			protected override TdMergeUpdStatement CreateObject(SerializerContext ctx)
			{
				// Reads in the order WriteChildren wrote and calls the storing constructor
				// directly, so MemberValidation does not run on deserialized children.
				return new TdMergeUpdStatement((TdKeyword)ctx.Read(),	(SqlKeyword)ctx.Read(),	Sequence<SqlExpr, SqlComma>.Read(ctx),0);
			}
		}

		#endregion
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdMergeUpdStatement>
		{
			public override int TypeId
			{
				get
				{
					return TdConstants.MergeUpdStatement;
				}
			}

			/// <summary>
			/// Holds either a whole list or, once SetClauseListBuilder is read, an editable builder
			/// seeded from that list; BuildImpl prefers the builder's output.
			/// </summary>
			private Sequence<SqlExpr, SqlComma> setClauseList;
			private SequenceBuilder<SqlExpr, SqlComma> setClauseListBuilder;

			public Builder(TdMergeUpdStatement origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.setClauseList = origin.SetClauseList;
				}
			}

			public SequenceBuilder<SqlExpr, SqlComma> SetClauseListBuilder
			{
				get
				{
					return setClauseListBuilder ?? (setClauseListBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(setClauseList));
				}
			}
			public Sequence<SqlExpr, SqlComma> SetClauseList
			{
				get
				{
					return setClauseList;
				}
				set
				{
					// Dropping the builder lets the assigned list take effect; otherwise a builder
					// created earlier would still win in BuildImpl.
					this.setClauseList = value;
					SetModified();
					setClauseListBuilder = null;
				}
			}

			protected override TdMergeUpdStatement BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(setClauseListBuilder?.Build() ?? setClauseList,
					CopyTrackerToken);
				}

				try
				{
					// Without an origin, TdEmit supplies the keywords and attaches the collected
					// comments; an ArgumentNullException from it becomes the builder's
					// missing-member error.
					return TdEmit.Instance.MergeUpdStatement(
						setClauseListBuilder?.Build() ?? setClauseList,
						Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}

			}
		}
	}
}
