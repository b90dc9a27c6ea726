using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// This is the syntactic AST node for T-SQL DatabaseFileSpec Use this class to manipulate the
	/// DatabaseFileSpec node in a T-SQL tree. Inherits syntactic info from
	/// <see cref="TSqlCompound" />
	/// </summary>
	/// <remarks>
	/// <p>
	/// This class is capable of creating instances of itself in error state, and defines a <see
	/// cref="Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec.Builder" /> utility to modify syntax
	/// trees bottom-up. This class hierarchy is defined over immutable values, subsequently
	/// unchanged sub-trees can keep their reference when a tree is rewritten.
	/// </p>
	/// 
	/// <p>
	/// A copy of a node, with some members replaced, is made by calling <see
	/// cref="Miberia.Transact.Sql.Ast.TSqlDatabaseFileSpec.Copy" />.
	/// </p>
	/// </remarks>
	public class TSqlDatabaseFileSpec : TSqlCompound
	{
		#region nodes
		public readonly SqlPunctuator Lpar;
		public readonly SqlKeyword Name;
		public readonly SqlOperator Equal;
		public readonly SqlExpr LogicalFileName;
		public readonly SqlPunctuator Comma;
		public readonly TSqlKeyword Filename;
		public readonly SqlOperator Equal2;
		public readonly SqlExpr OsFileName;
		public readonly SqlPunctuator Rpar;
		#endregion

		public const string NodeName = "DatabaseFileSpec";

		private static NodeFactory factory;

		/// <summary>
		/// This value is repeated literally in Serializer.Key. The two must stay equal, because the
		/// key identifies this node type to the serializer, and changing it would stop data written
		/// under the old key from matching this type.
		/// </summary>
		private const long uniqueKey = 639311283872016320L;

		/// <summary>Construye una instancia del nodo sintáctico de T-SQL que corresponde a la
		/// definición de DatabaseFileSpec.</summary> <param name="lpar">Nodo hijo debe cumplir con
		/// patrón: Lpar</param> <param name="name">Nodo hijo debe cumplir con patrón: Name</param>
		/// <param name="equal">Nodo hijo debe cumplir con patrón: Equal</param> <param
		/// name="logicalFileName">Nodo hijo debe cumplir con patrón:
		/// LogicalFileName</param> <param name="comma">Nodo hijo debe cumplir con patrón:
		/// Comma</param> <param name="filename">Nodo hijo debe cumplir con patrón:
		/// Filename</param> <param name="equal2">Nodo hijo debe cumplir con patrón:
		/// Equal2</param> <param name="osFileName">Nodo hijo debe cumplir con patrón:
		/// OsFileName</param> <param name="rpar">Nodo hijo debe cumplir con patrón: Rpar</param>
		[ExcludeFromCodeCoverage]
		internal TSqlDatabaseFileSpec(SqlPunctuator lpar, SqlKeyword name, SqlOperator equal, SqlExpr logicalFileName, SqlPunctuator comma, TSqlKeyword filename, SqlOperator equal2, SqlExpr osFileName, SqlPunctuator rpar)
			: this((MemberValidation(lpar, name, equal, logicalFileName, comma, filename, equal2, osFileName, rpar) ? lpar : default(SqlPunctuator)), name, equal, logicalFileName, comma, filename, equal2, osFileName, rpar, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlKeyword name, SqlOperator equal, SqlExpr logicalFileName, SqlPunctuator comma, TSqlKeyword filename, SqlOperator equal2, SqlExpr osFileName, SqlPunctuator rpar)
		{
			// The members are checked in field order and only the first null one is named, so with
			// both Name and Comma null the exception's ParamName is "Name". Both validating
			// constructors call this inside their this(...) argument list, so the check runs
			// before any base constructor does.
			var nullface = (object)lpar == null ? "Lpar" : (object)name == null ? "Name" : (object)equal == null ? "Equal" : (object)logicalFileName == null ? "LogicalFileName" : (object)comma == null ? "Comma" : (object)filename == null ? "Filename" : (object)equal2 == null ? "Equal2" : (object)osFileName == null ? "OsFileName" : (object)rpar == null ? "Rpar" : null;
			
			if (nullface != null)
				throw new ArgumentNullException(nullface, "TSqlDatabaseFileSpec must not contain null members.");

			// This always returns true when it returns at all, so the ternary in the callers
			// always passes lpar through; its only job is to run the null check as an expression.
			return true;
		}					

		/// <summary>Use it to construct a new node definition instance. Accepts the values of every
		/// node</summary> <param name="lpar">SqlPunctuator node</param> <param
		/// name="name">SqlKeyword node</param> <param name="equal">SqlOperator node</param>
		/// <param name="logicalFileName">SqlExpr node</param> <param
		/// name="comma">SqlPunctuator node</param> <param name="filename">TSqlKeyword node</param>
		/// <param name="equal2">SqlOperator node</param> <param name="osFileName">SqlExpr
		/// node</param> <param name="rpar">SqlPunctuator node</param>
		[ExcludeFromCodeCoverage]
		protected TSqlDatabaseFileSpec(SqlPunctuator lpar, SqlKeyword name, SqlOperator equal, SqlExpr logicalFileName, SqlPunctuator comma, TSqlKeyword filename, SqlOperator equal2, SqlExpr osFileName, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// This constructor assigns the members without checking them, and it is the one the
			// deserializer uses. Any null check for restored nodes therefore has to happen
			// elsewhere.
			this.Lpar = lpar;
			this.Name = name;
			this.Equal = equal;
			this.LogicalFileName = logicalFileName;
			this.Comma = comma;
			this.Filename = filename;
			this.Equal2 = equal2;
			this.OsFileName = osFileName;
			this.Rpar = rpar;
		}

		/// <summary>This constructs a node in normal state.</summary> <param name="locationInfo">A
		/// mutable <see cref="Zenletia.Common.AST.LocationInfo" /> instance that will be passed
		/// over to the base constructor.</param> <param name="lpar">Nodo sintáctico hijo de
		/// T-SQL</param> <param name="name">Nodo sintáctico hijo de T-SQL</param> <param
		/// name="equal">Nodo sintáctico hijo de T-SQL</param> <param name="logicalFileName">Nodo
		/// sintáctico hijo de T-SQL</param> <param name="comma">Nodo sintáctico hijo de
		/// T-SQL</param> <param name="filename">Nodo sintáctico hijo de T-SQL</param> <param
		/// name="equal2">Nodo sintáctico hijo de T-SQL</param> <param name="osFileName">Nodo
		/// sintáctico hijo de T-SQL</param> <param name="rpar">Nodo sintáctico hijo de
		/// T-SQL</param>
		[ExcludeFromCodeCoverage]
		internal TSqlDatabaseFileSpec(SqlPunctuator lpar, SqlKeyword name, SqlOperator equal, SqlExpr logicalFileName, SqlPunctuator comma, TSqlKeyword filename, SqlOperator equal2, SqlExpr osFileName, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, name, equal, logicalFileName, comma, filename, equal2, osFileName, rpar) ? lpar : default(SqlPunctuator), name, equal, logicalFileName, comma, filename, equal2, osFileName, rpar)
		{ }

		/// <summary>This constructs a node in normal state.</summary> <param name="locationInfo">A mutable <see cref="Zenletia.Common.AST.LocationInfo" /> instance that will be passed over to the base constructor.</param> <param name="lpar">Nodo sintáctico hijo de T-SQL</param> <param name="name">Nodo sintáctico hijo de T-SQL</param> <param name="equal">Nodo sintáctico hijo de T-SQL</param> <param name="logicalFileName">Nodo sintáctico hijo de T-SQL</param> <param name="comma">Nodo sintáctico hijo de T-SQL</param> <param name="filename">Nodo sintáctico hijo de T-SQL</param> <param name="equal2">Nodo sintáctico hijo de T-SQL</param> <param name="osFileName">Nodo sintáctico hijo de T-SQL</param> <param name="rpar">Nodo sintáctico hijo de T-SQL</param>
		[ExcludeFromCodeCoverage]
		protected TSqlDatabaseFileSpec(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlKeyword name, SqlOperator equal, SqlExpr logicalFileName, SqlPunctuator comma, TSqlKeyword filename, SqlOperator equal2, SqlExpr osFileName, SqlPunctuator rpar)
			: base(ref locationInfo, isError: false)
		{
			// Callers reach this constructor only after MemberValidation has run in the internal
			// overload. The protected entry point itself does no check, so derived types must
			// validate their own arguments.
			this.Lpar = lpar;
			this.Name = name;
			this.Equal = equal;
			this.LogicalFileName = logicalFileName;
			this.Comma = comma;
			this.Filename = filename;
			this.Equal2 = equal2;
			this.OsFileName = osFileName;
			this.Rpar = rpar;
		}

		/// <summary>This constructs a node in either error or normal state. The state is defined by
		/// the isError parameter</summary> <param name="locationInfo">A mutable
		/// <see cref="Zenletia.Common.AST.LocationInfo" /> instance that will be passed over to
		/// the base constructor.</param> <param name="isError">True if this node will be
		/// constructed in an error state, false otherwise.</param>
		[ExcludeFromCodeCoverage]
		protected TSqlDatabaseFileSpec(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>This constructor makes an error node out of the given sequence of
		/// tokens.</summary> <param name="text">The sequence of tokens and nodes that cold not be
		/// fitted in this node type.</param>
		[ExcludeFromCodeCoverage]
		protected internal TSqlDatabaseFileSpec(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>Error node constructor.</summary> <param name="locationInfo">A
		/// LocationInfo</param>
		[ExcludeFromCodeCoverage]
		protected internal TSqlDatabaseFileSpec(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		/// <summary>This constructor is used only internally to build nodes from the builder</summary>
		[ExcludeFromCodeCoverage]
		protected TSqlDatabaseFileSpec(PlainAtom node)
			: base(node)
		{ }

		#region implemented abstract members of Compound

		/// <summary>
		/// Defines the specific node type in the TSqlConstants object
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// This must match TSqlConstants.DatabaseFileSpec as returned by Builder.TypeId, so
			// that a node and its builder report the same type.
			get { return TSqlConstants.DatabaseFileSpec; }
		}

		/// <summary>Defines how to get the member in the given index</summary> <param
		/// name="index">Number of the member to get</param> <param name="slot">A struct obtained
		/// from the aggregated method <see
		/// cref="Zenletia.Common.AST.Compound.GetSlot(Int32)" />, with the wanted
		/// member</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 8 follow the field declaration order, which is also the written token
			// order: ( NAME = expr , FILENAME = expr ). Any index outside that range throws,
			// including negatives.
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(Name);
				case 2: return slot.Fill(Equal);
				case 3: return slot.Fill(LogicalFileName);
				case 4: return slot.Fill(Comma);
				case 5: return slot.Fill(Filename);
				case 6: return slot.Fill(Equal2);
				case 7: return slot.Fill(OsFileName);
				case 8: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>Gets the number of members in this compound object</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// This must equal the number of cases in GetSlot. A larger value makes slot
			// enumeration hit the exception, and a smaller one hides the trailing members.
			get { return 9; }
		}
		/// <summary>Gets a static instance of the node factory.</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlDatabaseFileSpec, Builder> Factory
		{
			// The factory is created on first access and then reused; the check is not guarded by
			// a lock.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>Copies this node</summary> <param
		/// name="logicalFileName">Replacement for LogicalFileName, or null to keep it.</param>
		/// <param name="osFileName">Replacement for OsFileName, or null to keep it.</param>
		/// <param name="trackerTokenSource">A
		/// <see cref="Zenletia.Common.Tools.ICopyTrackerTokenSource" /> instance used to track
		/// the copying operation.</param>
		[ExcludeFromCodeCoverage]
		public TSqlDatabaseFileSpec Copy(
			SqlExpr logicalFileName = default(SqlExpr),
			SqlExpr osFileName = default(SqlExpr),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child, so Copy can replace LogicalFileName or
			// OsFileName but never clear them. The punctuation and keyword tokens are passed on as
			// the same references, which keeps their text and trivia.
			var copy = TSqlEmit.Instance.CreateDatabaseFileSpec(Lpar, Name, Equal, logicalFileName ?? LogicalFileName, Comma, Filename, Equal2, osFileName ?? OsFileName, Rpar);

			((Compound)this).TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>A node replacement method</summary> <param name="ctx">A
		/// <see cref="Zenletia.Common.Tools.ReplacerContext" /> with references to nodes in this
		/// structure to be replaced with the wanted values</param>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, tokens included, goes through ctx.Apply, so a replacement may swap any
			// of the nine members, not only the two expressions that Copy allows.
			return
				TSqlEmit.Instance.CreateDatabaseFileSpec(ctx.Apply(Lpar), ctx.Apply(Name), ctx.Apply(Equal), ctx.Apply(LogicalFileName), ctx.Apply(Comma), ctx.Apply(Filename), ctx.Apply(Equal2), ctx.Apply(OsFileName), ctx.Apply(Rpar));
		}

		#endregion

		/// <summary>A factory class specific for TSqlDatabaseFileSpec</summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlDatabaseFileSpec, Builder>
		{
			/// <summary>Used when an invalid token sequence invokes an error state construction of
			/// this node</summary> <param name="location">A <see
			/// cref="Zenletia.Common.AST.LocationInfo" /> with information on where the error
			/// state node was found</param>
			[ExcludeFromCodeCoverage]
			protected override TSqlDatabaseFileSpec CreateErrorNode(ref LocationInfo location)
			{ 
				// Error nodes built here leave all nine members null. Code that walks slots or
				// calls Copy should check the error state first.
				return new TSqlDatabaseFileSpec(ref location);
			}

			/// <summary>Used to create an error node with the given token sequence</summary>
			/// <param name="text">The token sequence that could not be matched with this node
			/// pattern</param>
			[ExcludeFromCodeCoverage]
			protected override TSqlDatabaseFileSpec CreateErrorNode(Sequence<PlainAtom> text)
			{ 
				// The unmatched token sequence is kept by the base, and the typed members stay
				// null.
				return new TSqlDatabaseFileSpec(text);
			}

			/// <summary>Creates a builder instance for this node</summary> <param
			/// name="node">(Optional) <see cref="TSqlDatabaseFileSpec" /> node from where to copy
			/// values to the builder instance</param>
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(TSqlDatabaseFileSpec node)
			{ 
				return new Builder(node);
			}
		}

		/// <summary>Defines the way this node is serialized</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlDatabaseFileSpec>
		{
			/// <summary>Obtain an identifying value sum that is unique for the type of node that
			/// this serializer instance can handle</summary>
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get
				{
					// This must stay equal to uniqueKey above and differ from every other
					// serializer's key, since the key is what picks this serializer out among the
					// exported delegates.
					return 639311283872016320L;
				}
			}

			/// <summary>Writes the values of this node's children</summary> <param
			/// name="ctx">SerializerContext</param>
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(TSqlDatabaseFileSpec node, SerializerContext ctx)
			{
				// This order must match the reads in CreateObject, and it follows the slot indices
				// in GetSlot. Adding, removing or moving a member means changing all three places
				// together.
				ctx.Write(node.Lpar);
				ctx.Write(node.Name);
				ctx.Write(node.Equal);
				ctx.Write(node.LogicalFileName);
				ctx.Write(node.Comma);
				ctx.Write(node.Filename);
				ctx.Write(node.Equal2);
				ctx.Write(node.OsFileName);
				ctx.Write(node.Rpar);
			}

			/// <summary>Defines how to compose a node of this type</summary>
			[ExcludeFromCodeCoverage]
			protected override TSqlDatabaseFileSpec CreateObject(SerializerContext ctx)
			{
				// The reads must follow exactly the order of WriteChildren. A mismatch makes a
				// cast throw InvalidCastException, or, where two neighbours share a type such as
				// Lpar and Comma, silently swaps them. This constructor does no null check and
				// passes 0 to the base, so a restored node gets no LocationInfo from here.
				return new TSqlDatabaseFileSpec((SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>Defines an instance that can be mutated to build TSqlDatabaseFileSpec
		/// nodes.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlDatabaseFileSpec>
		{
			/// <summary>Creates an instance of this builder from another node or initializing
			/// its values to defaults</summary> <param name="origin">(Optional) <see
			/// cref="TSqlDatabaseFileSpec" /> node from which to extract values to initialize
			/// the builder instance</param>
			public Builder(TSqlDatabaseFileSpec origin = null)
				: base(origin)
			{
				if (origin == null)
					return;
				else
				{
					// Only the two expressions are loaded here, because the other members are
					// fixed tokens that BuildImpl takes from Origin through Copy.
					logicalFileName.Value = origin.LogicalFileName;
					osFileName.Value = origin.OsFileName;
				}
			}

			/// <summary>Defines the specific node type in the TSqlConstants object</summary>
			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				// This must match AstType on the node.
				get { return TSqlConstants.DatabaseFileSpec; }
			}

			Member<SqlExpr> logicalFileName;

			/// <summary>Gets or sets the LogicalFileName</summary>
			[ExcludeFromCodeCoverage]
			public SqlExpr LogicalFileName
			{
				get { return this.logicalFileName.Value; }
				// Null is rejected at once so that a missing member shows up at assignment time,
				// not at build time. Clearing a member means building without an origin and
				// leaving it unset.
				set { logicalFileName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(LogicalFileName)} value can't be null."), this); }
			}

			/// <summary>Gets the LogicalFileName node builder for an indirect
			/// construction.</summary> <typeparam name="TNode">A specific node
			/// type</typeparam> <typeparam name="TBuilder">A specific node
			/// builder</typeparam> <param name="factory">Indicates the factory used to obtain the
			/// builder.</param>
			[ExcludeFromCodeCoverage]
			public TBuilder GetLogicalFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by reference so that the returned builder stays attached to
				// this slot, and its result becomes LogicalFileName when this builder is built.
				return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref logicalFileName);
			}

			/// <summary>Sets the LogicalFileName builder for an indirect
			/// construction.</summary> <typeparam name="TNode">A specific node type</typeparam>
			/// <param name="builder">An specific node builder</param>
			[ExcludeFromCodeCoverage]
			public void SetLogicalFileNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				logicalFileName.SetBuilder(builder, this);
			}

			/// <summary>Gets a proxy to the LogicalFileName member.</summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetLogicalFileNameSlot()
			{
				// The lambda returns a reference to the field, so writes through the proxy change
				// this builder's member directly.
				return CreateMemberProxy(this, (builder) => ref builder.logicalFileName);
			}

			Member<SqlExpr> osFileName;

			/// <summary>Gets or sets the OsFileName</summary>
			[ExcludeFromCodeCoverage]
			public SqlExpr OsFileName
			{
				get { return this.osFileName.Value; }
				// The same null rule as LogicalFileName applies here.
				set { osFileName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OsFileName)} value can't be null."), this); }
			}

			/// <summary>Gets the OsFileName node builder for an indirect
			/// construction.</summary> <typeparam name="TNode">A specific node
			/// type</typeparam> <typeparam name="TBuilder">A specific node
			/// builder</typeparam> <param name="factory">Indicates the factory used to obtain the
			/// builder.</param>
			[ExcludeFromCodeCoverage]
			public TBuilder GetOsFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The same slot binding as GetLogicalFileNameBuilder applies, here for OsFileName.
				return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref osFileName);
			}

			/// <summary>Sets the OsFileName builder for an indirect
			/// construction.</summary> <typeparam name="TNode">A specific node type</typeparam>
			/// <param name="builder">An specific node builder</param>
			[ExcludeFromCodeCoverage]
			public void SetOsFileNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				osFileName.SetBuilder(builder, this);
			}

			/// <summary>Gets a proxy to the OsFileName member.</summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetOsFileNameSlot()
			{
				// As with GetLogicalFileNameSlot, the proxy refers to the field itself and not to
				// a copy of its value.
				return CreateMemberProxy(this, (builder) => ref builder.osFileName);
			}


			/// <summary>Builds an instance of TSqlDatabaseFileSpec from this builder
			/// state.</summary>
			[ExcludeFromCodeCoverage]
			protected override TSqlDatabaseFileSpec BuildImpl()
			{
				// A builder made from an existing node copies that node, so Lpar, Name, Comma and
				// the other tokens come from the origin, and only the two expressions can differ.
				// The copy is also recorded with the builder's tracker token.
				if (Origin != null)
					return Origin.Copy(logicalFileName.GetValue(), osFileName.GetValue(), CopyTrackerToken);

				// Without an origin, the node is emitted from the two expressions plus the
				// builder's Comments, and no original tokens are carried over.
				try
				{
					return TSqlEmit.Instance.DatabaseFileSpec(logicalFileName.GetValue(), osFileName.GetValue(), Comments);
				}
				catch (ArgumentNullException arg)
				{
					// A member that was never set reaches the emitter as null. The
					// ArgumentNullException is then turned into the builder's missing-member
					// exception, so the caller sees which member was not set instead of a bare
					// null argument.
					throw GetMissingMemberException(arg);
				}
			}
		}
	}
}
