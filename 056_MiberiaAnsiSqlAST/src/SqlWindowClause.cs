/*
 * Represents a WINDOW clause of a SELECT body as a syntax-tree node: the WINDOW keyword followed
 * by a comma-separated list of window definitions. The internal constructors check both members
 * for null and then chain to protected constructors that assign the fields; the error-node
 * constructors leave both members unset. GetSlot and SlotCount expose the two children in a fixed
 * order. Copy, Replace and the nested Builder all create new nodes through SqlEmit. The Serializer
 * writes the keyword and then the list, reads them back in that order, and reports uniqueKey as
 * its Key.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode.Attributes;

using ArgumentNullException = System.ArgumentNullException;

#nullable enable

namespace Miberia.AnsiSql.AST
{
	[GrammarElement("WINDOW", true), Category("Query", true)]
	public class SqlWindowClause : SqlSelectBodyClause
	{
		public readonly SqlKeyword Window;
		public readonly Sequence<SqlWindowDefinition, SqlComma> WindowDefinitionList;
		public const string NodeName = "WindowClause";
		private static NodeFactory factory;

		private const long uniqueKey = unchecked((long)639276723486605973L);

		[ExcludeFromCodeCoverage]
		internal SqlWindowClause(SqlKeyword window, Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList)
			: this(MemberValidation(window, windowDefinitionList) ? window : default, windowDefinitionList, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword window, Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList)
		{
			// Window is checked first, so when both members are null only "Window" is named in the
			// exception.
			string value_ = (object)window == null ? "Window" : (object)windowDefinitionList == null ? "WindowDefinitionList" : null;
			if (value_ != null)
			{
				throw new ArgumentNullException(value_, "SqlWindowClause must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowClause(SqlKeyword window, Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList, int __filler)
			: base(0)
		{
			Window = window;
			WindowDefinitionList = windowDefinitionList;
		}

		[ExcludeFromCodeCoverage]
		internal SqlWindowClause(SqlKeyword window, Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(window, windowDefinitionList) ? window : default, windowDefinitionList)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowClause(ref LocationInfo locationInfo, SqlKeyword window, Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList)
			: base(ref locationInfo, isError: false)
		{
			Window = window;
			WindowDefinitionList = windowDefinitionList;
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlWindowClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Creates an error node: isError is true and both Window and WindowDefinitionList stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlWindowClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlWindowClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.WindowClause;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the keyword and index 1 the definition list, which fills the slot through
			// its own Fill. Any other index throws, so this must stay in step with SlotCount.
			if (index == 0)
			{
				return slot.Fill(Window);
			}

			if (index == 1)
			{
				return WindowDefinitionList.Fill(ref slot);
			}

			throw new global::System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlWindowClause, Builder> Factory
		{
			// The factory is created on first access and the same instance is returned afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public SqlWindowClause Copy(Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Only the list can be swapped. Passing null keeps the current list, and the Window
			// keyword is always carried over from this node.
			SqlWindowClause __nc0 = SqlEmit.Instance.CreateWindowClause(Window, windowDefinitionList ?? WindowDefinitionList);
			TrackCopy(__nc0, trackerTokenSource);
			return __nc0;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context, and the results build a new node
			// rather than changing this one.
			return SqlEmit.Instance.CreateWindowClause(ctx.Apply(Window), ctx.Apply<SqlWindowDefinition, SqlComma>(WindowDefinitionList));
		}

		/// <summary>
		/// An object that can be used to create nodes of this kind in a fresh context
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlWindowClause, SqlWindowClause.Builder>
		{
			protected override SqlWindowClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWindowClause(ref location);
			}

			protected override SqlWindowClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWindowClause(text);
			}

			public override Builder CreateBuilder(SqlWindowClause node)
			{
				return new SqlWindowClause.Builder(node);
			}
		}

		/// <summary>
		/// An object that supports de-serialization of nodes of this kind.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlWindowClause>
		{
			public override long Key
			{
				get { return SqlWindowClause.uniqueKey; }
			}

			protected override void WriteChildren(SqlWindowClause node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject: keyword first, then
				// the sequence.
				ctx.Write(node.Window);
				Zenletia.Common.AST.SequenceExt.Serialize(node.WindowDefinitionList, ctx);
			}

			protected override SqlWindowClause CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized members are not checked for null.
				return new SqlWindowClause((SqlKeyword)ctx.Read(), Sequence<SqlWindowDefinition, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlWindowClause>
		{
			private Sequence<SqlWindowDefinition, SqlComma> windowDefinitionList;
			private SequenceBuilder<SqlWindowDefinition, SqlComma> windowDefinitionListBuilder;

			public Builder(SqlWindowClause origin = default)
				 : base(origin)
			{
				// With no origin, the list stays null until it is set or filled through
				// WindowDefinitionListBuilder.
				if ((object)origin != null)
				{
					windowDefinitionList = origin.WindowDefinitionList;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.WindowClause;
				}
			}

			public SequenceBuilder<SqlWindowDefinition, SqlComma> WindowDefinitionListBuilder
			{
				// The sequence builder is created lazily from the current list. Once it exists,
				// its Build result takes precedence over windowDefinitionList in BuildImpl.
				get { return windowDefinitionListBuilder ?? (windowDefinitionListBuilder = CreateSequenceBuilder<SqlWindowDefinition, SqlComma>(windowDefinitionList)); }
			}

			public Sequence<SqlWindowDefinition, SqlComma> WindowDefinitionList
			{
				get { return windowDefinitionList; }

				set
				{
					windowDefinitionList = value;
					SetModified();
					// Dropping the pending sequence builder makes sure the value just assigned is
					// what BuildImpl uses.
					windowDefinitionListBuilder = null;
				}
			}

			protected override SqlWindowClause BuildImpl()
			{
				// When an origin exists, the node is rebuilt through Copy, which keeps the
				// origin's keyword. Otherwise SqlEmit creates a new clause that includes the
				// builder's Comments.
				if ((object)Origin != null)
				{
					return (SqlWindowClause)Origin.Copy(((Zenletia.Common.AST.BaseBuilder<Sequence<SqlWindowDefinition, SqlComma>>)windowDefinitionListBuilder)?.Build() ?? windowDefinitionList, CopyTrackerToken);
				}

				try
				{
					return (SqlWindowClause)SqlEmit.Instance.WindowClause(((Zenletia.Common.AST.BaseBuilder<Sequence<SqlWindowDefinition, SqlComma>>)windowDefinitionListBuilder)?.Build() ?? windowDefinitionList, Comments);
				}
				catch (ArgumentNullException __ne)
				{
					// A null member reported by SqlEmit is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(__ne);
				}
			}
		}
	}
}
