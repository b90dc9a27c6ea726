/*
 * Models an Oracle SET TRANSACTION statement as an immutable syntax-tree node with two required
 * keyword children (Set, Transaction) and seven optional ones wrapped in Option. Nodes come from
 * validating internal constructors, from the nested Serializer, from Copy and Replace (both
 * through OraEmit.Instance), or from the nested Builder. The child order is the same everywhere:
 * constructor parameters, GetSlot indexes 0 to 8, WriteChildren and CreateObject. Copy and Builder
 * treat the keyword-only options as nullable booleans, where null keeps the current child, true
 * inserts the standard keyword and false removes it.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public class OraSetTransactionStatement : SqlTransactionControlLanguage, IOraAst, IAst, IVisitable<IAst>, ILocatable
	{

		public const string NodeName = "SetTransactionStatement";

		/// <summary>
		/// Returned as the nested Serializer's Key, so it stands for this node type in serialized
		/// output.
		/// </summary>
		private const long uniqueKey = 639276723780833812L;

		#region Children
		public readonly SqlKeyword Set;

		public readonly SqlKeyword Transaction;

		/// <summary>
		/// Each optional child is an Option that is empty when the clause is absent; none of them
		/// is null-checked by MemberValidation.
		/// </summary>
		public readonly Option<SqlTransactionMode> TransactionMode;

		/// <summary>
		/// Use, Rollback, Segment and Name carry only a keyword token, which is why Copy and
		/// Builder reduce them to presence flags and rebuild the token rather than keep the
		/// original one.
		/// </summary>
		public readonly Option<SqlKeyword> Use;

		public readonly Option<SqlKeyword> Rollback;

		public readonly Option<OraKeyword> Segment;

		public readonly Option<SqlName> RollbackSegmentName;

		public readonly Option<SqlKeyword> Name;

		public readonly Option<SqlLiteral> TransactionName;
		#endregion

		/// <summary>
		/// Set by the static constructor from OraLanguageServices.InitToken; every instance
		/// constructor reads it.
		/// </summary>
		private static readonly Nil InitToken;

		static OraSetTransactionStatement() 
		{
			// Reading OraLanguageServices.InitToken here forces that type to initialize before any
			// node of this type is created.
			InitToken = OraLanguageServices.InitToken;
		}
		
		#region Constructors
		
		/// <summary>
		/// Creates an OraSetTransactionStatement object.
		/// </summary>
		/// <param name="set">
		/// A node of type SqlKeyword.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="transaction">
		/// A node of type SqlKeyword.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="transactionMode">
		/// A node of type SqlTransactionMode.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="use">
		/// A node of type SqlKeyword.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="rollback">
		/// A node of type SqlKeyword.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="segment">
		/// A node of type OraKeyword.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="rollbackSegmentName">
		/// A node of type SqlName.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="name">
		/// A node of type SqlKeyword.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		/// <param name="transactionName">
		/// A node of type SqlLiteral.
		/// OraSetTransactionStatement must not contain nulls as members.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraSetTransactionStatement(SqlKeyword set, SqlKeyword transaction, Option<SqlTransactionMode> transactionMode, Option<SqlKeyword> use, Option<SqlKeyword> rollback, Option<OraKeyword> segment, Option<SqlName> rollbackSegmentName, Option<SqlKeyword> name, Option<SqlLiteral> transactionName)  : this(
					MemberValidation(set, transaction)? set : null, transaction, transactionMode, use, rollback, segment, rollbackSegmentName, name, transactionName, __filler: 0)
		{}
			
			
		/// <summary>
		/// Throws ArgumentNullException naming Set or Transaction when that required keyword is
		/// null, otherwise returns true. This lets it run inside a constructor initializer as the
		/// condition of "? set : null", before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set, SqlKeyword transaction)
		{
			// Set is checked first, so when both are null the exception names Set.
			var member = set == null? nameof(Set) : transaction == null? nameof(Transaction) : null;
			if(member != null)
				throw new ArgumentNullException(member, "OraSetTransactionStatement must not contain null members.");
					
			return true;
		}
			
			
			
		/// <summary>
		/// Only used to support filler arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSetTransactionStatement(SqlKeyword set, SqlKeyword transaction, Option<SqlTransactionMode> transactionMode, Option<SqlKeyword> use, Option<SqlKeyword> rollback, Option<OraKeyword> segment, Option<SqlName> rollbackSegmentName, Option<SqlKeyword> name, Option<SqlLiteral> transactionName, int __filler) : base(0)
				{
			// The int filler only gives this constructor a signature distinct from the internal
			// one. The Serializer calls it with 0, so deserialized nodes bypass MemberValidation.
			var initToken = InitToken; // Avoids 'unused' error  
			Set = set;
			Transaction = transaction;
			TransactionMode = transactionMode;
			Use = use;
			Rollback = rollback;
			Segment = segment;
			RollbackSegmentName = rollbackSegmentName;
			Name = name;
			TransactionName = transactionName;
		}


		/// <summary>
		/// Creates an OraSetTransactionStatement reference copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSetTransactionStatement(SqlKeyword set, SqlKeyword transaction, Option<SqlTransactionMode> transactionMode, Option<SqlKeyword> use, Option<SqlKeyword> rollback, Option<OraKeyword> segment, Option<SqlName> rollbackSegmentName, Option<SqlKeyword> name, Option<SqlLiteral> transactionName, ref LocationInfo locationInfo)  : this(ref locationInfo,
					MemberValidation(set, transaction)? set : null, transaction, transactionMode, use, rollback, segment, rollbackSegmentName, name, transactionName) { }

		/// <summary>
		/// Creates a OraSetTransactionStatement instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSetTransactionStatement(ref LocationInfo locationInfo, SqlKeyword set, SqlKeyword transaction, Option<SqlTransactionMode> transactionMode, Option<SqlKeyword> use, Option<SqlKeyword> rollback, Option<OraKeyword> segment, Option<SqlName> rollbackSegmentName, Option<SqlKeyword> name, Option<SqlLiteral> transactionName) : base(ref locationInfo, false)
				{
			// Passes isError false to the base, marking a normal node that carries source
			// location.
			var initToken = InitToken; // Avoids 'unused' error  
			Set = set;
			Transaction = transaction;
			TransactionMode = transactionMode;
			Use = use;
			Rollback = rollback;
			Segment = segment;
			RollbackSegmentName = rollbackSegmentName;
			Name = name;
			TransactionName = transactionName;
		}

		/// <summary>
		/// Lets subclasses choose the error flag explicitly, unlike the other location-only
		/// constructor, which always passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSetTransactionStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var initToken = InitToken; // Avoids 'unused' error  
		}

		/// <summary>
		/// Error node built from raw text. NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)
		/// uses it, and it leaves every child field unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSetTransactionStatement(Sequence<PlainAtom> text) : base(text)
		{
			var initToken = InitToken; // Avoids 'unused' error  
		}

		/// <summary>
		/// Error node at a location. NodeFactory.CreateErrorNode(ref LocationInfo) uses it, and it
		/// passes isError true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSetTransactionStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var initToken = InitToken; // Avoids 'unused' error  
		}

		[ExcludeFromCodeCoverage]
		protected OraSetTransactionStatement(PlainAtom node) : base(node)
		{
			var initToken = InitToken; // Avoids 'unused' error  
		}
		#endregion


		#region Expected{Type}

		/// <summary>
		/// Type id shared with Builder.TypeId, so a node and its builder report the same kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.SetTransactionStatement; } }
		#endregion

		#region Common Methods

			
		/// <summary>
		/// Exposes children by position. Indexes 0 and 1 fill the slot directly with the required
		/// keywords, and 2 to 8 delegate to Option.Fill so an absent clause is handled by Option.
		/// For example, index 6 fills from RollbackSegmentName. Any other index, including negative
		/// ones, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
					case 0 : return slot.Fill(Set);
					case 1 : return slot.Fill(Transaction);
					case 2 : return TransactionMode.Fill(ref slot);
					case 3 : return Use.Fill(ref slot);
					case 4 : return Rollback.Fill(ref slot);
					case 5 : return Segment.Fill(ref slot);
					case 6 : return RollbackSegmentName.Fill(ref slot);
					case 7 : return Name.Fill(ref slot);
					case 8 : return TransactionName.Fill(ref slot);
				default:
				    throw new ArgumentException("Index out of bounds");
				}
			}

		/// <summary>
		/// Must match the number of cases in GetSlot; adding a child means updating both.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 9; } }

		/// <summary>
		/// Supplies error nodes and builders for this type through the shared Factory base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSetTransactionStatement, Builder>
		{
			protected override OraSetTransactionStatement CreateErrorNode(ref LocationInfo location)
			{
				return new OraSetTransactionStatement(ref location);
			}
			protected override OraSetTransactionStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSetTransactionStatement(text);
			}
			/// <inheritdoc/>
			public override Builder CreateBuilder(OraSetTransactionStatement node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraSetTransactionStatement, Builder> Factory
		{
			// Created on first access and cached in the static field for later calls.
			get => factory ?? (factory = new NodeFactory());
		}
		static NodeFactory factory;
		#endregion

		#region Commutative/CopyOf Methods

		/// <summary>
		/// Exported as ISerializerDelegate so MEF composition can discover it alongside other
		/// serializers.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSetTransactionStatement>
		{
			public override long Key { get { return OraSetTransactionStatement.uniqueKey; } }

			/// <summary>
			/// Write order is the read order: CreateObject reads Set, Transaction, then the seven
			/// Options in this exact sequence, so reordering either side corrupts round-tripping.
			/// </summary>
			protected override void WriteChildren(OraSetTransactionStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.Transaction);
				node.TransactionMode.Serialize(ctx);
				node.Use.Serialize(ctx);
				node.Rollback.Serialize(ctx);
				node.Segment.Serialize(ctx);
				node.RollbackSegmentName.Serialize(ctx);
				node.Name.Serialize(ctx);
				node.TransactionName.Serialize(ctx);
			}
			protected override OraSetTransactionStatement CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, which keeps the ctx.Read calls aligned
				// with the write order. The trailing 0 selects the filler constructor.
				return new OraSetTransactionStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlTransactionMode>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<OraKeyword>.Read(ctx), Option<SqlName>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlLiteral>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		/// Each null argument keeps this node's current child. Option arguments replace the child
		/// wholesale. Bool arguments map true to the standard keyword and false to an empty Option.
		/// For example, Copy(use: false) returns a node with Use empty and every other child shared
		/// with this one. Set and Transaction are always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSetTransactionStatement Copy(Option<SqlTransactionMode>? transactionMode = null, bool? use = null, bool? rollback = null, bool? segment = null, Option<SqlName>? rollbackSegmentName = null, bool? name = null, Option<SqlLiteral>? transactionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = OraEmit.Instance.CreateSetTransactionStatement(
				set: Set,
				transaction: Transaction,
				transactionMode: transactionMode.HasValue? transactionMode.Value : TransactionMode,
				use: use.HasValue? (use.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Use : Option.Empty) : Use,
				rollback: rollback.HasValue? (rollback.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Rollback : Option.Empty) : Rollback,
				segment: segment.HasValue? (segment.Value? (Option<OraKeyword>)(OraKeyword)Keyword.Segment : Option.Empty) : Segment,
				rollbackSegmentName: rollbackSegmentName.HasValue? rollbackSegmentName.Value : RollbackSegmentName,
				name: name.HasValue? (name.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Name : Option.Empty) : Name,
				transactionName: transactionName.HasValue? transactionName.Value : TransactionName);
			// Links the new node to this one through the tracker token source before returning it.
			TrackCopy(res, trackerTokenSource);
			return res;
		}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with every child passed through the replacer context, in
			// constructor order, including the required keywords.
			return OraEmit.Instance.CreateSetTransactionStatement(
				ctx.Apply(Set),
				ctx.Apply(Transaction),
				ctx.Apply(TransactionMode),
				ctx.Apply(Use),
				ctx.Apply(Rollback),
				ctx.Apply(Segment),
				ctx.Apply(RollbackSegmentName),
				ctx.Apply(Name),
				ctx.Apply(TransactionName));
		}
		#endregion

		/// <summary>
		/// Ties the node to the Oracle language services instance, the same source the static
		/// InitToken comes from.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		#region Builder

		/// <summary>
		///   Provides easy editing capabilities for OraSetTransactionStatement objects.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraSetTransactionStatement>
		{
			
			#region Constructors
			/// <summary>
			/// With an origin, loads its optional children: keyword options become true when
			/// present and stay null when absent, and node children are copied as values. Set and
			/// Transaction are not held by the builder; they come from the origin or from OraEmit
			/// when built.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public Builder(OraSetTransactionStatement origin = null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.TransactionMode.HasValue)
					{
						transactionMode.Value = origin.TransactionMode.Value;
					}
					if(origin.Use.HasValue)
					{
						use = origin.Use.HasValue;
					}
					if(origin.Rollback.HasValue)
					{
						rollback = origin.Rollback.HasValue;
					}
					if(origin.Segment.HasValue)
					{
						segment = origin.Segment.HasValue;
					}
					if(origin.RollbackSegmentName.HasValue)
					{
						rollbackSegmentName.Value = origin.RollbackSegmentName.Value;
					}
					if(origin.Name.HasValue)
					{
						name = origin.Name.HasValue;
					}
					if(origin.TransactionName.HasValue)
					{
						transactionName = origin.TransactionName.Value;
					}
				}
			}
			#endregion
			
			#region Expected{Type}
			/// <summary>
			/// Matches the node's AstType.
			/// </summary>
			public override int TypeId { get { return OraConstants.SetTransactionStatement; } }
			#endregion

			#region Children
		
			#region  BuiltTransactionMode 
			/// <summary>
			/// Holds either a finished SqlTransactionMode or a nested builder for one. BuildImpl
			/// prefers the nested builder's Build result when one is set.
			/// </summary>
			private Member<SqlTransactionMode> transactionMode;
			
			[ExcludeFromCodeCoverage]
			public SqlTransactionMode TransactionMode
			{
				get { return transactionMode.Value; }
				set { transactionMode.SetValue(value, this); }
			}
			
			/// <summary>
			/// Obtains (or creates via the factory) a nested builder stored in the transactionMode
			/// member, so later edits go through that builder.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public TBuilder GetTransactionModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTransactionMode where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlTransactionMode, TNode, TBuilder>(factory, ref transactionMode);
			}
			
			[ExcludeFromCodeCoverage]
			public void SetTransactionModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTransactionMode
			{
				transactionMode.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Shared by all Builder instances and set on first GetTransactionModeSlot call; the
			/// lambda returns a ref to the field so the proxy can read and write it in place.
			/// </summary>
			static MemberAccessor<SqlTransactionMode , Builder> transactionModeAccessor;
			
			[ExcludeFromCodeCoverage]
			public new MemberProxy<SqlTransactionMode> GetTransactionModeSlot()
			{
				return CreateMemberProxy(this, transactionModeAccessor ??= (builder => ref builder.transactionMode));
			}
			#endregion
			#region  BuiltUse 
			/// <summary>
			/// Null means unspecified: BuildImpl passes it through, so Copy keeps the origin's Use
			/// unchanged.
			/// </summary>
			private bool? use;
			
			[ExcludeFromCodeCoverage]
			public new bool? Use
			{
				get { return use; }
				// Setting marks the builder modified, like every other setter here.
				set { use = value; SetModified(); }
			}
			#endregion
			#region  BuiltRollback 
			private bool? rollback;
			
			[ExcludeFromCodeCoverage]
			public new bool? Rollback
			{
				get { return rollback; }
				set { rollback = value; SetModified(); }
			}
			#endregion
			#region  BuiltSegment 
			private bool? segment;
			
			[ExcludeFromCodeCoverage]
			public new bool? Segment
			{
				get { return segment; }
				set { segment = value; SetModified(); }
			}
			#endregion
			#region  BuiltRollbackSegmentName 
			/// <summary>
			/// Same value-or-builder storage as transactionMode, used for the rollback segment
			/// name.
			/// </summary>
			private Member<SqlName> rollbackSegmentName;
			
			[ExcludeFromCodeCoverage]
			public SqlName RollbackSegmentName
			{
				get { return rollbackSegmentName.Value; }
				set { rollbackSegmentName.SetValue(value, this); }
			}
			
			[ExcludeFromCodeCoverage]
			public TBuilder GetRollbackSegmentNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref rollbackSegmentName);
			}
			
			[ExcludeFromCodeCoverage]
			public void SetRollbackSegmentNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				rollbackSegmentName.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Cached like transactionModeAccessor and shared across instances.
			/// </summary>
			static MemberAccessor<SqlName , Builder> rollbackSegmentNameAccessor;
			
			[ExcludeFromCodeCoverage]
			public new MemberProxy<SqlName> GetRollbackSegmentNameSlot()
			{
				return CreateMemberProxy(this, rollbackSegmentNameAccessor ??= (builder => ref builder.rollbackSegmentName));
			}
			#endregion
			#region  BuiltName 
			/// <summary>
			/// Same tri-state meaning as use, for the NAME keyword.
			/// </summary>
			private bool? name;
			
			[ExcludeFromCodeCoverage]
			public new bool? Name
			{
				get { return name; }
				set { name = value; SetModified(); }
			}
			#endregion
			#region  BuiltTransactionName 
			/// <summary>
			/// Held as a plain reference rather than a Member, so it cannot have a nested builder.
			/// </summary>
			private SqlLiteral transactionName;
			
			[ExcludeFromCodeCoverage]
			public new SqlLiteral TransactionName
			{
				get { return transactionName; }
				set { transactionName = value; SetModified(); }
			}
			#endregion
			#endregion


			#region Build Method
			/// <summary>
			/// Two paths: with an origin, rebuilds through Origin.Copy so unchanged children are
			/// shared and the copy is tracked with CopyTrackerToken. Without one, emits a fresh
			/// statement that also carries the builder's Comments.
			/// </summary>
			protected override OraSetTransactionStatement BuildImpl()
			{
				// Node members are wrapped in Option.New, so Copy always receives them and uses
				// the builder's current value, which the constructor loaded from the origin.
				if (Origin != null)
					return Origin.Copy(
						transactionMode: Option.New<SqlTransactionMode>(((IBuilder<SqlTransactionMode>)transactionMode.Builder)?.Build() ?? transactionMode.Value),
						use: use,
						rollback: rollback,
						segment: segment,
						rollbackSegmentName: Option.New<SqlName>(((IBuilder<SqlName>)rollbackSegmentName.Builder)?.Build() ?? rollbackSegmentName.Value),
						name: name,
						transactionName: (Option<SqlLiteral>)transactionName 
						,trackerTokenSource: CopyTrackerToken
						);

				// Without an origin, OraEmit.SetTransactionStatement builds the statement from the
				// builder's values, and a missing member surfaces as an ArgumentNullException.
				try
				{
					return OraEmit.Instance.SetTransactionStatement(
						transactionMode: ((IBuilder<SqlTransactionMode>)transactionMode.Builder)?.Build() ?? transactionMode.Value,
						use: use,
						rollback: rollback,
						segment: segment,
						rollbackSegmentName: ((IBuilder<SqlName>)rollbackSegmentName.Builder)?.Build() ?? rollbackSegmentName.Value,
						name: name,
						transactionName: transactionName
						, comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Turns that ArgumentNullException into the builder's missing-member exception
					// so the caller sees which member was not set.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
		#endregion


	}
}
