/*
 * Models the update branch of a MERGE statement as a three-child syntax-tree node: an Upd keyword,
 * a Set keyword and the comma-separated set expressions. Nodes come from validating internal
 * constructors, from unchecked protected ones used by deserialization, or from error constructors
 * that leave the children null. Slot access, serialization and Copy all treat the children in the
 * fixed order Upd, Set, list, and the Builder rebuilds a node after its set list is replaced or
 * edited.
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
		public readonly TdKeyword Upd;
		public readonly SqlKeyword Set;
		public readonly Sequence<SqlExpr, SqlComma> SetClauseList;

		/// <summary>
		/// Each constructor reads this field, so TdLanguageServices.InitToken has been fetched
		/// before the node's fields are assigned.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;




		[ExcludeFromCodeCoverage]
		internal TdMergeUpdStatement(TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList) : this ((MemberValidation(upd,	@set,	 setClauseList))? upd:null,	@set,	 setClauseList,0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList)
		{
			string missingField = 

			    !(upd is object)?"Upd":
			    !(@set is object)?"Set":
			    !(setClauseList is object)?"SetClauseList":
                null;

			if(missingField != null) throw new System.ArgumentNullException(missingField, "TdMergeUpdStatement must not contain null members.");
			
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TdMergeUpdStatement(TdKeyword upd,	SqlKeyword @set,	Sequence<SqlExpr, SqlComma> setClauseList,int __filler) : base(0)
		{
		    _ = InitToken;
			this.Upd = upd;
			this.Set = @set;
			this.SetClauseList = setClauseList;
		}

		/// <summary>
		/// Applies the same null check as the three-argument form, then stores the children
		/// together with the given source location on a node not flagged as an error.
		/// </summary>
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
		/// <summary>
		/// Error-node constructor used by NodeFactory; the base receives isError true, and Upd, Set
		/// and SetClauseList stay null.
		/// </summary>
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
			// Index 2 lets the sequence fill the slot itself, while the two keywords are filled
			// directly.
			switch(index)
			{
				case 0: return slot.Fill(Upd);
				case 1: return slot.Fill(Set);
				case 2: return SetClauseList.Fill(ref slot);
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


		/// <summary>
		/// Created on the first read of Factory and reused by every later read.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdMergeUpdStatement, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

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
		/// <summary>
		/// Passing null keeps this node's list; TdEmit creates the new node and TrackCopy links it
		/// to the caller's token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdMergeUpdStatement Copy(Sequence<SqlExpr, SqlComma> setClauseList = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var created = TdEmit.Instance.CreateMergeUpdStatement(this.Upd, this.Set, setClauseList ?? this.SetClauseList);
			TrackCopy(created, trackerTokenSource);
			return created;
		}
		/// <summary>
		/// All three children go through the replacer context, and a new node is built from
		/// whatever it returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateMergeUpdStatement(ctx.Apply(this.Upd), ctx.Apply(this.Set), ctx.Apply(this.SetClauseList));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
		public const string NodeName = "MergeUpdStatement";
		/// <summary>
		/// The merge action is reported as MergeAction.UPDATE.
		/// </summary>
		public override MergeAction Type { get => MergeAction.UPDATE; }



		#region Serializer
		/// <summary>
		/// Key under which this node's serializer is found, so the reader matches the writer.
		/// </summary>
		private const long uniqueKey = 639276723624132278L;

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

			/// <summary>
			/// The keywords are written through the context, while the sequence writes itself;
			/// CreateObject reads them back in this order.
			/// </summary>
			protected override void WriteChildren(TdMergeUpdStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Upd);
				ctx.Write(node.Set);
				node.SetClauseList.Serialize(ctx);
			}

			protected override TdMergeUpdStatement CreateObject(SerializerContext ctx)
			{
				return new TdMergeUpdStatement((TdKeyword)ctx.Read(),	(SqlKeyword)ctx.Read(),	Sequence<SqlExpr, SqlComma>.Read(ctx),0);
			}
		}

		#endregion
		public class Builder : CompoundBuilder<TdMergeUpdStatement>
		{
			public override int TypeId
			{
				get
				{
					return TdConstants.MergeUpdStatement;
				}
			}

			private Sequence<SqlExpr, SqlComma> setClauseList;
			private SequenceBuilder<SqlExpr, SqlComma> setClauseListBuilder;

			/// <summary>
			/// A builder made from an existing node starts from that node's set list; without one,
			/// the list stays null until assigned.
			/// </summary>
			public Builder(TdMergeUpdStatement origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.setClauseList = origin.SetClauseList;
				}
			}

			/// <summary>
			/// The sequence builder is created lazily from the current list, and once it exists its
			/// output replaces setClauseList when building.
			/// </summary>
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
					this.setClauseList = value;
					SetModified();
					setClauseListBuilder = null;
				}
			}

			protected override TdMergeUpdStatement BuildImpl()
			{
				// When editing an existing node, only the set list may change, and Copy keeps its
				// Upd and Set keywords.
				if(Origin != null)
				{
					return Origin.Copy(setClauseListBuilder?.Build() ?? setClauseList,
					CopyTrackerToken);
				}

				try
				{
					// A null set list makes TdEmit throw ArgumentNullException, which the catch
					// below turns into the builder's missing-member exception.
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
