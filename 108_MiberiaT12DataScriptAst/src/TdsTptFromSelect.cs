/*
 * Models an immutable node with a required Select keyword, an optional Delimited keyword and a
 * required top-level Statement, and supports building, copying, rewriting and serializing it. The
 * public constructors check the two required members through MemberValidation before the protected
 * constructors assign the fields. The error and text constructors produce nodes that have no
 * members. GetSlot and SlotCount expose the three children by index in the order Select,
 * Delimited, Statement, and the Serializer writes and reads them in that same order. The nested
 * Builder holds mutable Delimited and Statement values and produces a node through Copy on its
 * origin, or through TdsEmit when it has no origin.
 */
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessage("GeneratedCode", "", Justification="Generated code automatically suppresses analysis on this artifact.")]
namespace Miberia.T12Data.Script.Ast {

	/// <summary>
	/// All three members are readonly, so a change means a new node: Copy, Replace and the Builder
	/// each return one.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("GeneratedCode", "", Justification="Generated code automatically suppresses analysis on this artifact.")]
	public class TdsTptFromSelect : global::Miberia.T12Data.Script.Ast.TdsCompound, global::Miberia.T12Data.Script.Ast.ITptAst {

		/// <exclude/>
		private static global::Miberia.T12Data.Script.Ast.TdsTptFromSelect.NodeFactory factory;

		/// <summary>
		/// Required keyword that both validating constructors reject when null. Copy reuses it
		/// unchanged and takes no replacement for it.
		/// </summary>
		public readonly global::Miberia.T12Data.Script.Ast.TdsKeyword Select;

		/// <summary>
		/// Empty when the delimited keyword is absent. Copy and the Builder reduce this member to a
		/// present or absent flag.
		/// </summary>
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> Delimited;

		/// <summary>
		/// Required child that MemberValidation rejects when null, as does the Builder's Statement
		/// setter.
		/// </summary>
		public readonly global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement Statement;

		/// <exclude/>
		public const string NodeName = "TptFromSelect";

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal TdsTptFromSelect (
			global::Miberia.T12Data.Script.Ast.TdsKeyword select,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement)
			: this (MemberValidation(select, statement) ? select : null, delimited, statement, 0)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private static bool MemberValidation (
			global::Miberia.T12Data.Script.Ast.TdsKeyword select,
			global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement)
		{
			// Select is checked before Statement, so when both are null the exception names
			// Select.
			var nullMemberName =
				(select == null) ? "Select"
				: (statement == null) ? "Statement"
				: null;
			if (nullMemberName != null)
				throw new global::System.ArgumentNullException(nullMemberName, "TdsTptFromSelect must not contain null members.");
			// Returning true lets the call sit inside a constructor initializer, where the ternary
			// passes select through unchanged whenever the check has not thrown.
			return true;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromSelect (
			global::Miberia.T12Data.Script.Ast.TdsKeyword select,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement,
			int __filler)
			: base (0)
			{
			// No null checks happen here. This overload is reached after MemberValidation, or
			// directly from the Serializer, and the filler argument only selects the overload.
			Select = select;
			Delimited = delimited;
			Statement = statement;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		internal TdsTptFromSelect (
			global::Miberia.T12Data.Script.Ast.TdsKeyword select,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement,
			ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: this (ref locationInfo, MemberValidation(select, statement) ? select : null, delimited, statement)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromSelect (
			ref global::Zenletia.Common.AST.LocationInfo locationInfo,
			global::Miberia.T12Data.Script.Ast.TdsKeyword select,
			global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword> delimited,
			global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement)
			: base (ref locationInfo, false)
			{
			// The base receives isError false, so this is a normal node with a source location.
			// The location-only constructor passes true instead and builds an error node.
			Select = select;
			Delimited = delimited;
			Statement = statement;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromSelect (ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base (ref locationInfo, isError)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal TdsTptFromSelect (
			global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			: base (text)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected internal TdsTptFromSelect (ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: base (ref locationInfo, true)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected TdsTptFromSelect (global::Zenletia.Common.AST.PlainAtom node)
			: base (node)
			{
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int AstType
		{
			// The Builder's TypeId returns the same constant as this type code.
			get { return global::Miberia.T12Data.Script.Ast.TdsConstants.TptFromSelect; }
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int GetSlot (int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			// The index order must agree with SlotCount: 0 is Select, 1 is Delimited and 2 is
			// Statement, and any other index throws ArgumentException.
			switch (index)
			{
			case (0): return slot.Fill(this.Select);
			// Delimited is an Option, so it fills the slot through its own Fill rather than
			// through slot.Fill.
			case (1): return this.Delimited.Fill(ref slot);
			case (2): return slot.Fill(this.Statement);
			default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int SlotCount
		{
			// This count must match the cases handled in GetSlot, which makes indices 0 to 2 the
			// valid range.
			get { return 3; }
		}

		/// <summary>Represents the specific node factory for this AST class.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public static global::Zenletia.Common.AST.Factory<global::Miberia.T12Data.Script.Ast.TdsTptFromSelect, global::Miberia.T12Data.Script.Ast.TdsTptFromSelect.Builder> Factory
		{
			get
			{
				// The factory is created on first access and cached in the static field, with no
				// lock around the check.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.T12Data.Script.Ast.TdsTptFromSelect, global::Miberia.T12Data.Script.Ast.TdsTptFromSelect.Builder>
		{
			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromSelect CreateErrorNode (
				ref global::Zenletia.Common.AST.LocationInfo location)
			{
				// Builds an error node from a location alone, through the constructor that passes
				// isError true.
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromSelect(ref location);
			}

			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromSelect CreateErrorNode (
				global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				// Builds an error node that carries raw text atoms instead of parsed members.
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromSelect(text);
			}

			/// <exclude/>
			public override global::Miberia.T12Data.Script.Ast.TdsTptFromSelect.Builder CreateBuilder (
				global::Miberia.T12Data.Script.Ast.TdsTptFromSelect node)
			{
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromSelect.Builder(node);
			}
		}

		/// <summary>
		/// Serializer.Key returns this value to identify this node type's serializer. The
		/// TptFromTable serializer returns a different value.
		/// </summary>
		private const long uniqueKey = 639276723739201293;

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.T12Data.Script.Ast.TdsTptFromSelect>
		{
			/// <exclude/>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <exclude/>
			protected override void WriteChildren (
				global::Miberia.T12Data.Script.Ast.TdsTptFromSelect node,
				global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject: Select first, then
				// the Delimited option through its own Serialize, then Statement.
				ctx.Write(node.Select);
				node.Delimited.Serialize(ctx);
				ctx.Write(node.Statement);
			}

			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromSelect CreateObject (
				global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the filler overload, so the members read back are assigned without passing
				// through MemberValidation.
				return new global::Miberia.T12Data.Script.Ast.TdsTptFromSelect(
							(global::Miberia.T12Data.Script.Ast.TdsKeyword)ctx.Read(),
							global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword>.Read(ctx),
							(global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement)ctx.Read(),
							0);
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public class Builder
			: global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.T12Data.Script.Ast.TdsTptFromSelect>
		{
			/// <summary>
			/// Null means unspecified, true means present and false means absent. BuildImpl hands
			/// this flag to Copy or TdsEmit instead of a keyword node.
			/// </summary>
			private bool? delimited;

			/// <summary>
			/// Holds either a statement value or a child builder set through SetStatementBuilder.
			/// </summary>
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement> statement;

			/// <summary>
			/// Without an origin, both members start unset, and BuildImpl leaves the Select keyword
			/// to the emit call.
			/// </summary>
			public Builder (global::Miberia.T12Data.Script.Ast.TdsTptFromSelect origin = null)
				: base (origin)
			{
				if (origin != null)
				{
					// Only a present keyword is recorded, as true. An absent one leaves the flag
					// null, which Copy treats as keeping the origin's empty value, so the result
					// is the same either way.
					if (origin.Delimited.HasValue) this.delimited = origin.Delimited.HasValue;
					// Assigns Value directly, bypassing the Statement setter and its null check.
					this.statement.Value = origin.Statement;
				}
			}

			public override int TypeId
			{
				get { return global::Miberia.T12Data.Script.Ast.TdsConstants.TptFromSelect; }
			}

			/// <exclude/>
			public bool? Delimited
			{
				get
				{
					return delimited;
				}
				set
				{
					delimited = value;
					// Marks the builder as changed after every assignment, including an assignment
					// of null.
					SetModified();
				}
			}

			/// <exclude/>
			public global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement Statement
			{
				get { return statement.Value; }
				// Null is rejected with ArgumentNullException before SetValue is reached.
				set { statement.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Statement value can't be null."), this); }
			}

			/// <exclude/>
			public TBuilder GetStatementBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Passes the statement member by ref, so the base helper reads and updates this
				// builder's field itself.
				return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement, TNode, TBuilder>(factory, ref statement);
			}

			/// <exclude/>
			public void SetStatementBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : class, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement
			{
				statement.SetBuilder((global::Zenletia.Common.AST.IAstBuilder<global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement>)builder, this);
			}

			/// <exclude/>
			public global::Zenletia.Common.AST.MemberProxy<global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement> GetStatementSlot()
			{
				// The lambda returns a ref to the field, so the proxy works on this builder's
				// statement member rather than on a copy of it.
				return CreateMemberProxy<Builder, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement>(this, builder => ref builder.statement);
			}

			/// <exclude/>
			protected override global::Miberia.T12Data.Script.Ast.TdsTptFromSelect BuildImpl()
			{
				// With an origin, building is a copy: Select always comes from the origin, and a
				// null flag or statement keeps the origin's value. For example, an untouched
				// builder over a node with the keyword has delimited true, so Copy recreates the
				// keyword.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						delimited,
						statement.GetValue(),
						CopyTrackerToken);
				}
				// A build without an origin passes the statement, the flag and the builder's
				// Comments to TdsEmit.
				try
				{
					return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.TptFromSelect(
						statement.GetValue(),
						delimited,
						Comments);
				}
				catch (global::System.ArgumentNullException error)
				{
					// An ArgumentNullException from the emit call is rethrown as the exception
					// that GetMissingMemberException produces.
					throw GetMissingMemberException(error);
				}
			}
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		public TdsTptFromSelect Copy(
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("", "IDE0060", Justification="Generated code automatically suppresses analysis on this artifact.")] bool? delimited = null,
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("", "IDE0060", Justification="Generated code automatically suppresses analysis on this artifact.")] global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement = null,
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("", "IDE0060", Justification="Generated code automatically suppresses analysis on this artifact.")] global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The delimited argument maps three ways: null keeps this.Delimited, true creates an
			// Option holding Keyword.Delimited and false gives Option.Empty. For example,
			// Copy(false) on a node that has the keyword yields an otherwise equal node without
			// it. Select is never replaced.
			var copy = global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptFromSelect(
				this.Select,
				delimited == null ? this.Delimited : (delimited == true ? (global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword>)(global::Miberia.T12Data.Script.Ast.TdsKeyword)global::Miberia.T12Data.Script.Ast.Keyword.Delimited : (global::Zenletia.Common.AST.Option<global::Miberia.T12Data.Script.Ast.TdsKeyword>)global::Zenletia.Common.AST.Option.Empty),
				statement ?? this.Statement);
			// Registers the copy with the given tracker token source, which defaults to null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <exclude/>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child, including the Delimited option, passes through the context, and a new
			// node is created from the results.
			return global::Miberia.T12Data.Script.Ast.TdsEmit.Instance.CreateTptFromSelect(
				ctx.Apply(this.Select),
				ctx.Apply(this.Delimited),
				ctx.Apply(this.Statement));
		}
	}
}
