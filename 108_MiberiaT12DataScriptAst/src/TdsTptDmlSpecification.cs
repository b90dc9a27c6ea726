/*
 * Models a syntax-tree node with one required child: a three-way choice among
 * TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName and TdsTptExecuteStatement, held in
 * Statement. The internal constructors reject a choice whose Value is null; the protected
 * int-filler constructor stores it unchecked and serves deserialization. Copy, Replace and the
 * Builder all create new nodes through TdsEmit.Instance, since the field is readonly. Copy treats
 * a choice with Kind 0 as absent, and the Builder depends on that when it copies from an origin.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	[ExcludeFromCodeCoverage]
	public class TdsTptDmlSpecification : TdsCompound, ITptAst
	{
		/// <summary>
		/// The only child, exposed as slot 0; exactly one of the three alternatives is held at a
		/// time.
		/// </summary>
		public readonly Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> Statement;
		public const string NodeName = "TptDmlSpecification";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723739185621;
		/// <summary>
		/// Returns true only so it can sit in a constructor initializer's conditional; a null Value
		/// throws ArgumentNullException naming Statement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement)
		{
			string argName = ((statement.Value == null) ? "Statement" : null);
			if (argName != null)
			{
				throw new ArgumentNullException(argName, "TdsTptDmlSpecification must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The choice is checked while the chained arguments are evaluated, before the base
		/// constructor runs; the conditional always forwards the original choice.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlSpecification(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement) : this(MemberValidation(statement) ? statement : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTptDmlSpecification(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statement) ? statement : default) { }

		/// <summary>
		/// The int only selects this unchecked overload, which the Serializer's CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecification(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement, int __filler)
				: base(0)
		{
			Statement = statement;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecification(ref LocationInfo locationInfo, Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement)
				: base(ref locationInfo, isError: false)
		{
			Statement = statement;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecification(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlSpecification(Sequence<PlainAtom> text)
				: base(text)
		{
		}
		/// <summary>
		/// Error node with no child assigned, so Statement keeps its default value; NodeFactory
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlSpecification(ref LocationInfo locationInfo)
				: base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlSpecification(PlainAtom node)
				: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDmlSpecification;
		/// <summary>
		/// Index 0 lets the choice fill the slot with whichever alternative it holds; any other
		/// index throws, matching SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return Statement.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDmlSpecification, Builder> Factory => factory ?? (factory = new NodeFactory());
		/// <summary>
		/// A passed choice whose Kind is 0 is treated as absent, so this node's Statement is kept.
		/// For example, calling Copy() with no arguments rebuilds an equal node and records it
		/// through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDmlSpecification Copy(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement = default(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptDmlSpecification tdsTptDmlSpecification = TdsEmit.Instance.CreateTptDmlSpecification((statement.Kind == 0) ? Statement : statement);
			TrackCopy(tdsTptDmlSpecification, trackerTokenSource);
			return tdsTptDmlSpecification;
		}
		/// <summary>
		/// Passes the choice through the replacer context and builds a new node from the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptDmlSpecification(ctx.Apply(Statement));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDmlSpecification, Builder>
		{
			protected override TdsTptDmlSpecification CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDmlSpecification(ref location);
			}
			protected override TdsTptDmlSpecification CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDmlSpecification(text);
			}
			public override Builder CreateBuilder(TdsTptDmlSpecification node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptDmlSpecification>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdsTptDmlSpecification node, SerializerContext ctx)
			{
				node.Statement.Serialize(ctx);
			}
			/// <summary>
			/// Reads the choice back in the same single-child layout that WriteChildren writes,
			/// without re-validating it.
			/// </summary>
			protected override TdsTptDmlSpecification CreateObject(SerializerContext ctx)
			{
				return new TdsTptDmlSpecification(Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptDmlSpecification>
		{
			private Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement;
			private ChoiceBuilder<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statementBuilder;
			/// <summary>
			/// With an origin, the builder starts from the origin's choice, so an unchanged build
			/// reproduces it.
			/// </summary>
			public Builder(TdsTptDmlSpecification origin = null)
					: base(origin)
			{
				if (origin != null)
				{
					statement = origin.Statement;
				}
			}
			public override int TypeId => TdsConstants.TptDmlSpecification;
			/// <summary>
			/// Created lazily from the current choice; once present, BuildImpl builds it and
			/// prefers its result.
			/// </summary>
			public ChoiceBuilder<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> StatementBuilder => statementBuilder ?? (statementBuilder = CreateChoiceBuilder(statement));
			public Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> Statement
			{
				get
				{
					return statement;
				}
				set
				{
					// Null content is refused only when there is no origin; with an origin, the
					// value is handed to Copy at build time.
					if (base.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "Statement value can't be null.");
					}
					statement = value;
					SetModified();
					// Clearing the sub-builder stops a stale one from overriding the value just
					// set.
					statementBuilder = null;
				}
			}
			protected override TdsTptDmlSpecification BuildImpl()
			{
				if (base.Origin != null)
				{
					TdsTptDmlSpecification origin = base.Origin;
					// A built sub-builder result is stored back into the field before the origin
					// is copied with it and the builder's tracker token.
					Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement = ((statementBuilder == null) ? this.statement : (this.statement = statementBuilder.Build()));
					return origin.Copy(statement, base.CopyTrackerToken);
				}
				try
				{
					TdsEmit instance = TdsEmit.Instance;
					// Without an origin, the choice goes to TdsEmit; an ArgumentNullException from
					// there is turned into a missing-member error by GetMissingMemberException.
					Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement> statement2 = ((statementBuilder == null) ? this.statement : (this.statement = statementBuilder.Build()));
					return instance.TptDmlSpecification(statement2);
				}
				catch (ArgumentNullException innerException)
				{
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
