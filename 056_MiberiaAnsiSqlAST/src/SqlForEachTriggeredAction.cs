/*
 * Represents a FOR EACH clause of a trigger as a syntax tree node with the FOR and EACH keywords
 * and a row-or-statement keyword node. The constructors validate all three children, except the
 * filler form used by Serializer. GetSlot and the serializer share the order For, Each,
 * RowOrStatement. Copy and the Builder work with the RowStatementKeyword enum rather than a
 * keyword node, and make a new keyword node from that value through SqlEmit.Instance.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

	using Zenletia.Common.Serialization;

	using System;

	using System.ComponentModel.Composition;


	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Class with the properties of a For Each Triggered Action ASTs
	/// </summary>
	public class SqlForEachTriggeredAction : SqlCompound
	{
		public readonly SqlKeyword For;
		
		public readonly SqlKeyword Each;
		
		/// <summary>
		/// Keyword node whose Kind the Builder reads back as a RowStatementKeyword value.
		/// </summary>
		public readonly SqlRowStatementKeyword RowOrStatement;
		
		///<summary>
		/// Unique key of serialization
		///</summary>
		private const long uniqueKey = 639276723486511593L;
		
		public const string NodeName = "ForEachTriggeredAction";

		/// <summary>
		/// Validation runs before chaining, so a null child throws before the base constructor
		/// runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlForEachTriggeredAction(SqlKeyword @for, SqlKeyword each, SqlRowStatementKeyword rowOrStatement): this(MemberValidation(@for, each, rowOrStatement)? @for: null, each, rowOrStatement, default)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @for, SqlKeyword each, SqlRowStatementKeyword rowOrStatement)
		{
			// Reports the first null in the order For, Each, RowOrStatement; for example, if each
			// and rowOrStatement are both null, "Each" is reported.
			var missingMemberName = @for is null? "For": each is null? "Each": rowOrStatement is null? "RowOrStatement": null;
			if (missingMemberName != null) throw new System.ArgumentNullException(missingMemberName, "SqlForEachTriggeredAction must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Skips validation and passes 0 to the base with no location; it is used by the
		/// serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlForEachTriggeredAction(SqlKeyword @for, SqlKeyword each, SqlRowStatementKeyword rowOrStatement, int __filler) : base(0)
		{
			this.For = @for;
			this.Each = each;
			this.RowOrStatement = rowOrStatement;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlForEachTriggeredAction(SqlKeyword @for, SqlKeyword each, SqlRowStatementKeyword rowOrStatement, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(@for, each, rowOrStatement)? @for: null, each, rowOrStatement)
		{
		}
		
		/// <summary>
		/// Passes false for the error flag, so the node is a normal node with location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlForEachTriggeredAction(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword @for, SqlKeyword each, SqlRowStatementKeyword rowOrStatement) : base(ref locationInfo, false)
		{
			this.For = @for;
			this.Each = each;
			this.RowOrStatement = rowOrStatement;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlForEachTriggeredAction(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlForEachTriggeredAction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error node from a location; the error flag is true and the keywords stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlForEachTriggeredAction(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlForEachTriggeredAction(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ForEachTriggeredAction; } }


		/// <summary>
		/// Indexes 0 to 2 map to For, Each and RowOrStatement; anything else throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.For);
				case 1:
					return slot.Fill(this.Each);
				case 2:
					return slot.Fill(this.RowOrStatement);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlForEachTriggeredAction, SqlForEachTriggeredAction.Builder>
		{
			protected override SqlForEachTriggeredAction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlForEachTriggeredAction(ref location);
			}

			protected override SqlForEachTriggeredAction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlForEachTriggeredAction(text);
			}

			public override SqlForEachTriggeredAction.Builder CreateBuilder(SqlForEachTriggeredAction node)
			{
				return new SqlForEachTriggeredAction.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlForEachTriggeredAction, SqlForEachTriggeredAction.Builder> Factory
		{
			get
			{
				return SqlForEachTriggeredAction.factory ?? (SqlForEachTriggeredAction.factory = new SqlForEachTriggeredAction.NodeFactory());
			}
		}

		private static NodeFactory factory;
		
		/// <summary>
		/// A null value keeps the existing keyword node; any value makes a new node through
		/// SqlEmit.Instance.RowStatementKeyword. For and Each are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlForEachTriggeredAction Copy(RowStatementKeyword? rowOrStatement = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var result = SqlEmit.Instance.CreateForEachTriggeredAction(
			For,
			Each,
			(rowOrStatement == null) ? RowOrStatement : SqlEmit.Instance.RowStatementKeyword(rowOrStatement.Value)
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// All three children go through the replacer context before the node is rebuilt.
			return SqlEmit.Instance.CreateForEachTriggeredAction(ctx.Apply(this.For), ctx.Apply(this.Each), ctx.Apply(this.RowOrStatement));
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlForEachTriggeredAction>
		{
			///<inheritdoc/>
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			///<inheritdoc/>
			protected override void WriteChildren(SqlForEachTriggeredAction node, SerializerContext ctx)
			{
				// Writes are read back in the same order in CreateObject.
				ctx.Write(node.For);
				ctx.Write(node.Each);
				ctx.Write(node.RowOrStatement);
			}

			///<inheritdoc/>
			protected override SqlForEachTriggeredAction CreateObject(SerializerContext ctx)
			{
				return new SqlForEachTriggeredAction(
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlRowStatementKeyword)ctx.Read(),
				0
				);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlForEachTriggeredAction>
		{
			/// <summary>
			/// Holds the enum value, not a node; without an origin it stays at the enum's default
			/// value.
			/// </summary>
			private RowStatementKeyword rowOrStatement;

			///<inheritdoc/>
			public Builder(SqlForEachTriggeredAction origin = default): base(origin)
			{
				// Both checks are needed because error nodes leave RowOrStatement null, and then
				// the default value is kept.
				if (!(origin is null) && !(origin.RowOrStatement is null))
				{
					rowOrStatement = (RowStatementKeyword) origin.RowOrStatement.Kind;
				}
			}

			///<inheritdoc/>
			public override int TypeId => SqlConstants.ForEachTriggeredAction;
			
			/// <summary>
			/// Gets or sets the value of <see cref="SqlForEachTriggeredAction.RowOrStatement"/>
			/// </summary>
			public RowStatementKeyword RowOrStatement
			{
				get
				{
					return this.rowOrStatement;
				}
				set
				{
					this.rowOrStatement = value;
					SetModified();
				}
			}

			///<inheritdoc/>
			protected override SqlForEachTriggeredAction BuildImpl()
			{
				if (!(Origin is null))
				{
					// The field is not nullable, so Copy always receives a value and always
					// creates a new keyword node, even when the value is unchanged.
					return Origin.Copy(this.rowOrStatement, CopyTrackerToken);
				}
				try
				{
					// Without an origin only the enum value and Comments are passed, so SqlEmit
					// supplies the FOR and EACH keywords.
					return SqlEmit.Instance.ForEachTriggeredAction(
					this.rowOrStatement,
					Comments
					);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
