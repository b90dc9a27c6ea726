/*
 * Holds the four child nodes of a change-table arguments clause (a keyword, a table name, a comma
 * and a last-sync-version expression) as one immutable compound node. The same member order is
 * followed everywhere: slot indexes 0 to 3, serializer write and read order, and the order of
 * arguments in Replace. New nodes come from TSqlEmit, from the nested Serializer, or from Builder.
 * Builder exposes only the table name and the version expression; the keyword and comma are reused
 * by Copy from an existing node or produced by the emitter. Error nodes are made through the
 * lazily created static NodeFactory.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlChangeTableChangesArguments : TSqlCompound
	{
		public readonly TSqlKeyword Changes;
		public readonly SqlName TableName;
		public readonly SqlPunctuator Comma;
		public readonly SqlExpr LastSyncVersion;
		public const string NodeName = "ChangeTableChangesArguments";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Key of the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639287572652303253L;

		/// <summary>
		/// Running MemberValidation inside the constructor initializer makes the null checks happen
		/// before the base constructor runs. The call either throws or returns true, so changes is
		/// passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlChangeTableChangesArguments(TSqlKeyword changes, SqlName tableName, SqlPunctuator comma, SqlExpr lastSyncVersion)
			: this(MemberValidation(changes, tableName, comma, lastSyncVersion) ? changes : null, tableName, comma, lastSyncVersion, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword changes, SqlName tableName, SqlPunctuator comma, SqlExpr lastSyncVersion)
		{
			// The checks run in member order and report only the first null. For example, if both
			// tableName and comma are null, the exception names "TableName".
			string nullParameterName = changes == null ? "Changes" : tableName == null ? "TableName" : comma == null ? "Comma" : lastSyncVersion == null ? "LastSyncVersion" : null;
			if(nullParameterName != null)
			{
				throw new System.ArgumentNullException(nullParameterName, "TSqlChangeTableChangesArguments must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only keeps this signature apart from the validating
		/// constructor. This path skips the null checks, and Serializer.CreateObject uses it with
		/// 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTableChangesArguments(TSqlKeyword changes, SqlName tableName, SqlPunctuator comma, SqlExpr lastSyncVersion, int __filler)
			: base(0)
		{
			this.Changes = changes;
			this.TableName = tableName;
			this.Comma = comma;
			this.LastSyncVersion = lastSyncVersion;
		}

		/// <summary>
		/// This is the validating counterpart that also records source location, and it forwards to
		/// the non-validating constructor below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlChangeTableChangesArguments(TSqlKeyword changes, SqlName tableName, SqlPunctuator comma, SqlExpr lastSyncVersion, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(changes, tableName, comma, lastSyncVersion) ? changes : null, tableName, comma, lastSyncVersion)
		{
		}

		/// <summary>
		/// Passing false marks the node as a normal node rather than an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTableChangesArguments(
			ref LocationInfo locationInfo,
			TSqlKeyword changes,
			SqlName tableName,
			SqlPunctuator comma,
			SqlExpr lastSyncVersion)
			: base(ref locationInfo, false)
		{
			this.Changes = changes;
			this.TableName = tableName;
			this.Comma = comma;
			this.LastSyncVersion = lastSyncVersion;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlChangeTableChangesArguments(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory uses this to build an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlChangeTableChangesArguments(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory uses this to build an error node at a location, passing isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlChangeTableChangesArguments(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlChangeTableChangesArguments(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.ChangeTableChangesArguments; }
		}

		/// <summary>
		/// Indexes 0 to 3 follow declaration order, and any other index throws. SlotCount must stay
		/// equal to the number of cases handled here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.Changes);
				case 1: return slot.Fill(this.TableName);
				case 2: return slot.Fill(this.Comma);
				case 3: return slot.Fill(this.LastSyncVersion);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlChangeTableChangesArguments, TSqlChangeTableChangesArguments.Builder>
		{

			protected override TSqlChangeTableChangesArguments CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlChangeTableChangesArguments(ref location);
			}

			protected override TSqlChangeTableChangesArguments CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlChangeTableChangesArguments(text);
			}

			public override TSqlChangeTableChangesArguments.Builder CreateBuilder(TSqlChangeTableChangesArguments node)
			{
				return new TSqlChangeTableChangesArguments.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlChangeTableChangesArguments, TSqlChangeTableChangesArguments.Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current member, so Copy cannot clear a member. Changes and
		/// Comma are always taken from this node, and TrackCopy links the result to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlChangeTableChangesArguments Copy(SqlName tableName = null, SqlExpr lastSyncVersion = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var _result = TSqlEmit.Instance.CreateChangeTableChangesArguments(this.Changes, tableName ?? this.TableName, this.Comma, lastSyncVersion ?? this.LastSyncVersion);
			this.TrackCopy(_result, trackerTokenSource);
			return _result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through ctx in slot order, and the node is rebuilt with the
			// emitter's validating factory method.
			return TSqlEmit.Instance.CreateChangeTableChangesArguments(
				ctx.Apply(this.Changes),
				ctx.Apply(this.TableName),
				ctx.Apply(this.Comma),
				ctx.Apply(this.LastSyncVersion)
			);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlChangeTableChangesArguments>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// CreateObject reads the children back in this exact order and casts each one, so both
			/// methods must be reordered together.
			/// </summary>
			protected override void WriteChildren(TSqlChangeTableChangesArguments node, SerializerContext ctx)
			{
				ctx.Write(node.Changes);
				ctx.Write(node.TableName);
				ctx.Write(node.Comma);
				ctx.Write(node.LastSyncVersion);
			}

			protected override TSqlChangeTableChangesArguments CreateObject(SerializerContext ctx)
			{
				return new TSqlChangeTableChangesArguments(((TSqlKeyword)ctx.Read()), ((SqlName)ctx.Read()), ((SqlPunctuator)ctx.Read()), ((SqlExpr)ctx.Read()), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlChangeTableChangesArguments>
		{
			private BaseBuilder.Member<SqlName> tableName;
			private BaseBuilder.Member<SqlExpr> lastSyncVersion;
			/// <summary>
			/// Only TableName and LastSyncVersion are copied from the origin. The keyword and comma
			/// are reached later through Origin.Copy.
			/// </summary>
			public Builder(TSqlChangeTableChangesArguments origin = null)
				: base(origin)
			{
				if(!(origin is null))
				{
					this.tableName.Value = origin.TableName;
					this.lastSyncVersion.Value = origin.LastSyncVersion;
				}
			}
			public override int TypeId
			{
				get { return TSqlConstants.ChangeTableChangesArguments; }
			}

			public SqlName TableName
			{
				get
				{
					return this.tableName.Value;
				}
				set
				{
					// Null is rejected here, so the member can be left unset but not set to null
					// explicitly.
					this.tableName.SetValue((value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null.")), this);
				}
			}
			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.tableName);
			}

			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.tableName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetTableNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.tableName);
			}
			public SqlExpr LastSyncVersion
			{
				get
				{
					return this.lastSyncVersion.Value;
				}
				set
				{
					this.lastSyncVersion.SetValue((value ?? throw new ArgumentNullException(nameof(value), "LastSyncVersion value can't be null.")), this);
				}
			}
			public TBuilder GetLastSyncVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.lastSyncVersion);
			}

			public void SetLastSyncVersionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.lastSyncVersion.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetLastSyncVersionSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.lastSyncVersion);
			}
			/// <summary>
			/// When an origin exists, the result is a copy of it, and Copy falls back to the
			/// origin's member wherever GetValue yields null. When there is no origin, the emitter
			/// supplies the rest and attaches the builder's comments.
			/// </summary>
			protected override TSqlChangeTableChangesArguments BuildImpl()
			{
				if((this.Origin != null))
				{
					return Origin.Copy(this.tableName.GetValue(), this.lastSyncVersion.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.ChangeTableChangesArguments(this.tableName.GetValue(), this.lastSyncVersion.GetValue(), comments: this.Comments);
				}
				catch(ArgumentNullException _e)
				{
					// A null member reported by the emitter is rethrown as a missing-member
					// exception for this builder.
					throw GetMissingMemberException(_e);
				}
			}
		}
	}
}
