/*
 * Defines syntax-tree nodes for an identity-column alteration, with an abstract base and two
 * concrete forms. The first form holds a set-identity generation clause plus a sequence of
 * identity options, and the second holds only an option sequence. Each concrete node is created
 * through internal constructors that reject null members, exposes its children through indexed
 * slots, and can be copied or rebuilt with replaced children via SqlEmit.Instance. A lazily
 * created static factory produces error nodes and builders, and a MEF-exported serializer writes
 * and reads the children in a fixed order. A mutable Builder collects members and produces either
 * a copy of its origin node or a fresh node.
 */
namespace Miberia.AnsiSql.AST
{


    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    /// <summary>
    ///  Represents a fragment of SQL code.
    /// </summary>
    public abstract class SqlAlterIdentityColumnSpecification : SqlAlterColumnAction
    {
        /// <summary>
        /// Name of this node for debugging purposes.
        /// </summary>
        public new const string NodeName = "AlterIdentityColumnSpecification";

        #region Constructors

        /// <summary>
        /// The int parameter only tells this overload apart from the others; its value is ignored
        /// and 0 is passed on to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnSpecification(int __filler)
			: base(0)
        {
        }

		/// <summary>
		/// Passes the caller's error flag through, so derived classes can build either valid or
		/// error nodes at a known location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds a node from a sequence of raw atoms; the concrete factories use this path for
        /// error nodes made from text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnSpecification(
            Sequence<PlainAtom> text)
            : base(text) { }

		/// <summary>
		/// A location with no members always yields an error node, since isError is fixed to true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification(
            ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnSpecification(PlainAtom node)
            : base(node) { }
        #endregion
    }

    /// <summary>
    ///  [1]	 AlterColumnAction	 →	 AlterIdentityColumnSpecification	 
    /// </summary>
    public class SqlAlterIdentityColumnSpecification1 : SqlAlterIdentityColumnSpecification
    {
        /// <summary>
        /// Child at slot 0; the validating constructors never leave it null.
        /// </summary>
        public readonly SqlSetIdentityColumnGenerationClause SetIdentity;
        /// <summary>
        /// Child at slot 1, filled through the sequence's own Fill rather than slot.Fill.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> ColumnOption;

        /// <summary>
        /// Name of this node for debugging purposes.
        /// </summary>
        public new const string NodeName = "AlterIdentityColumnSpecification1";

        #region Constructors

		/// <summary>
		/// Validation runs inside the constructor-initializer argument because C# allows no
		/// statements before chaining to this(...). MemberValidation either throws or returns true,
		/// so the ternary always passes setIdentity through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterIdentityColumnSpecification1(
			SqlSetIdentityColumnGenerationClause setIdentity,
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> columnOption) :
			this(MemberValidation(
				setIdentity: setIdentity,
				columnOption: columnOption) ? setIdentity : null,
				columnOption,
				0) { }

		/// <summary>
		/// Checks members in declaration order and reports only the first null one; for example, if
		/// both are null the exception names SetIdentity.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			SqlSetIdentityColumnGenerationClause setIdentity,
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> columnOption)
		{
			string failedMember =
				setIdentity == null ? "SetIdentity"
				: columnOption == null ? "ColumnOption"
				: null;
			if (failedMember != null)
			{
				throw new ArgumentNullException(
					failedMember, "SqlAlterIdentityColumnSpecification1 must not contain null members.");
			}
			// The true result exists only so the call can sit inside an expression in a
			// constructor initializer.
			return true;
		}

		/// <summary>
		/// Unvalidated path that assigns members as given, including null; the deserializer uses it
		/// with 0 as the filler.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification1(
			SqlSetIdentityColumnGenerationClause setIdentity,
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> columnOption,
			int __filler)
			: base(0)
		{
			SetIdentity = setIdentity;
			ColumnOption = columnOption;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but also attaches a source location
		/// and marks the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterIdentityColumnSpecification1(
			SqlSetIdentityColumnGenerationClause setIdentity,
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> columnOption,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(
					setIdentity: setIdentity,
					columnOption: columnOption) ? setIdentity : null,
				columnOption) { }

		/// <summary>
		/// Chains to the base with isError false; the members are expected to have been checked by
		/// the calling constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification1(
			ref LocationInfo locationInfo,
			SqlSetIdentityColumnGenerationClause setIdentity,
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> columnOption)
			: base(ref locationInfo, isError: false)
		{
			SetIdentity = setIdentity;
			ColumnOption = columnOption;
		}

		/// <summary>
		/// Leaves both members null; only the location and the error flag reach the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification1(
			ref LocationInfo locationInfo,
			bool isError)
			: base(ref locationInfo, isError)
		{
		}

        /// <summary>
        /// Error node built from raw text; both members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAlterIdentityColumnSpecification1(
            Sequence<PlainAtom> text)
            : base(text) { }

		/// <summary>
		/// Error node at a location; both members stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlAlterIdentityColumnSpecification1(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) { }

        /// <summary>
        /// Builds from a single atom via the base; both members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnSpecification1(PlainAtom node)
            : base(node) { }
        #endregion

        #region Properties

		/// <summary>
		/// Identifies this concrete form to code that switches on node type; the Builder's TypeId
		/// returns the same constant.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.AlterIdentityColumnSpecification1; } }

		#endregion

        #region ICompound Members

		/// <summary>
		/// Maps child positions to slots: index 0 fills the clause directly, and index 1 lets the
		/// option sequence fill the slot itself. Any other index, including a negative one, throws
		/// ArgumentException. The return value is whatever the fill call returns.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SetIdentity);
                case 1: return ColumnOption.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

		/// <summary>
		/// Must agree with the cases in GetSlot; the valid indexes are 0 and 1.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		#endregion

        #region Factory

        /// <summary>
        /// Cached factory shared by all nodes of this type; it stays null until Factory is first
        /// read.
        /// </summary>
        static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlAlterIdentityColumnSpecification1, Builder> Factory
        {
            get
            {
                // Creates the factory on first access and returns the same instance afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

		/// <summary>
		/// A null argument means keep the current child, so Copy cannot clear a member. For
		/// example, Copy(columnOption: opts) keeps this node's SetIdentity and replaces only the
		/// options. The new node is registered through TrackCopy against the optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlAlterIdentityColumnSpecification1 Copy(
			SqlSetIdentityColumnGenerationClause setIdentity = null,
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> columnOption = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlAlterIdentityColumnSpecification1 copy = SqlEmit.Instance.CreateAlterIdentityColumnSpecification1(
				    setIdentity ?? SetIdentity, 
columnOption ?? ColumnOption);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with each child passed through the replacer context, first the clause
		/// and then the option sequence. Unlike Copy, this path does no copy tracking.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateAlterIdentityColumnSpecification1(
				    ctx.Apply<SqlSetIdentityColumnGenerationClause>(SetIdentity), 
ctx.Apply<SqlAlterIdentityColumnOption>(ColumnOption));
		}

		/// <summary>
		/// Supplies error nodes and builders for the generic Factory base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlAlterIdentityColumnSpecification1, Builder>
        {
			protected override SqlAlterIdentityColumnSpecification1 CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAlterIdentityColumnSpecification1(ref location);
			}

			protected override SqlAlterIdentityColumnSpecification1 CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAlterIdentityColumnSpecification1(text);
			}

			public override Builder CreateBuilder(SqlAlterIdentityColumnSpecification1 node)
			{
				return new Builder(node);
			}
        }

		#endregion

		#region Serialization

		/// <summary>
		/// Key reported by the serializer for this node type; the second form in this file uses a
		/// different value, and the two must stay distinct.
		/// </summary>
		const long uniqueKey = 639276723485086336L;

		/// <summary>
		/// Exported as ISerializerDelegate so a composition container can find it without explicit
		/// registration.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlAlterIdentityColumnSpecification1>
        {
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the clause first and then the option sequence; CreateObject must read them
			/// back in exactly this order.
			/// </summary>
			protected override void WriteChildren(
				SqlAlterIdentityColumnSpecification1 node,
				SerializerContext ctx)
            {
				ctx.Write<SqlSetIdentityColumnGenerationClause>(node.SetIdentity);
				node.ColumnOption.Serialize(ctx);
			}

			/// <summary>
			/// Reads the children in write order and uses the filler constructor, so no null
			/// validation happens while deserializing.
			/// </summary>
			protected override SqlAlterIdentityColumnSpecification1 CreateObject(SerializerContext ctx)
            {
				return new SqlAlterIdentityColumnSpecification1(
				(SqlSetIdentityColumnGenerationClause)ctx.Read(),
				Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption>.Read(ctx),
				0);
			}
		}

		#endregion

        #region Builder

		/// <summary>
		/// Mutable collector for the two members; Build returns either a copy of the origin node or
		/// a brand-new node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlAlterIdentityColumnSpecification1>
        {
			/// <summary>
			/// Holds either a plain value or a nested builder for the clause, through the
			/// BaseBuilder member helper.
			/// </summary>
			BaseBuilder.Member<SqlSetIdentityColumnGenerationClause> setIdentity;
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> columnOption;
			/// <summary>
			/// Created on demand from columnOption; while it exists, its Build result takes
			/// priority over columnOption in BuildImpl.
			/// </summary>
			Zenletia.Common.AST.SequenceBuilder<SqlAlterIdentityColumnOption> columnOptionBuilder;

			/// <summary>
			/// With an origin, starts from that node's members so unchanged ones carry over;
			/// without one, both members start empty.
			/// </summary>
			public Builder(SqlAlterIdentityColumnSpecification1 origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					setIdentity.Value = origin.SetIdentity;
					this.columnOption = origin.ColumnOption;
				}
			}

			public override int TypeId { get { return SqlConstants.AlterIdentityColumnSpecification1; } }

			/// <summary>
			/// The setter rejects null and hands the value to SetValue with this builder passed
			/// along.
			/// </summary>
			public SqlSetIdentityColumnGenerationClause SetIdentity
            {
				get
                {
					return this.setIdentity.Value;
                }
				set
                {
					this.setIdentity.SetValue(value ?? throw new ArgumentNullException(
						"value", "SetIdentity value can't be null."), this);
				}
			}

			/// <summary>
			/// Obtains a nested builder for the clause from the given factory, stored through a ref
			/// to the setIdentity member.
			/// </summary>
			public 
				TBuilder GetSetIdentityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : SqlSetIdentityColumnGenerationClause
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref setIdentity);
			}

			/// <summary>
			/// Convenience overload that uses the clause type's own factory.
			/// </summary>
			public SqlSetIdentityColumnGenerationClause.Builder GetSetIdentityBuilder()
			{
				return GetSetIdentityBuilder(SqlSetIdentityColumnGenerationClause.Factory);
			}

			/// <summary>
			/// Attaches an externally made builder as the source of the clause.
			/// </summary>
			public void SetSetIdentityBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSetIdentityColumnGenerationClause
			{
				this.setIdentity.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy bound to the setIdentity field through a ref-returning lambda,
			/// letting the proxy reach this builder's field.
			/// </summary>
			public MemberProxy<SqlSetIdentityColumnGenerationClause> GetSetIdentitySlot()
			{
				return CreateMemberProxy(this,
				   (SqlAlterIdentityColumnSpecification1.Builder builder) => ref builder.setIdentity);
			}
			public Zenletia.Common.AST.SequenceBuilder<SqlAlterIdentityColumnOption> ColumnOptionBuilder
			{
				get {
					// Lazily wraps the current sequence; once created, edits made through it win
					// over columnOption in BuildImpl.
					return columnOptionBuilder ?? (columnOptionBuilder = CreateSequenceBuilder<SqlAlterIdentityColumnOption>(columnOption)); 
				}
			}
			public Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> ColumnOption
			{
				get { return columnOption; }
				// Assigning a sequence discards any sequence builder, so a later Build uses the
				// assigned sequence rather than edits made through an earlier ColumnOptionBuilder.
				set { columnOption = value; SetModified(); columnOptionBuilder = null; }
			}

			/// <summary>
			/// For the options, prefers the sequence builder's output and falls back to the stored
			/// sequence.
			/// </summary>
			protected override SqlAlterIdentityColumnSpecification1 BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, Copy's null fallback keeps the origin's value for any member
					// still null here.
					return Origin.Copy(
						setIdentity.GetValue(), (columnOptionBuilder)?.Build() ?? columnOption,
						CopyTrackerToken);
				}

				// Without an origin, a missing member surfaces from SqlEmit as
				// ArgumentNullException. That exception is handed to GetMissingMemberException,
				// and its result is thrown instead.
				try
				{
					return SqlEmit.Instance.AlterIdentityColumnSpecification1(
							setIdentity.GetValue(), (columnOptionBuilder)?.Build() ?? columnOption);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

        #endregion
    }

    /// <summary>
    ///  [2]	 AlterColumnAction	 →	 AlterIdentityColumnSpecification	 
    /// </summary>
    public class SqlAlterIdentityColumnSpecification2 : SqlAlterIdentityColumnSpecification
    {
        /// <summary>
        /// The only child, at slot 0; the validating constructors keep it non-null.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> AlterIdentity;

        /// <summary>
        /// Name of this node for debugging purposes.
        /// </summary>
        public new const string NodeName = "AlterIdentityColumnSpecification2";

        #region Constructors

		/// <summary>
		/// Uses the same initializer-expression validation as the first form: it throws on a null
		/// sequence and otherwise passes it on.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterIdentityColumnSpecification2(
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> alterIdentity) :
			this(MemberValidation(
				alterIdentity: alterIdentity) ? alterIdentity : null,
				0) { }

		/// <summary>
		/// There is a single member to check, so a failure always names AlterIdentity.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> alterIdentity)
		{
			string failedMember =
				alterIdentity == null ? "AlterIdentity"
				: null;
			if (failedMember != null)
			{
				throw new ArgumentNullException(
					failedMember, "SqlAlterIdentityColumnSpecification2 must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Used by deserialization; stores the sequence without checking it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification2(
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> alterIdentity,
			int __filler)
			: base(0)
		{
			AlterIdentity = alterIdentity;
		}

		/// <summary>
		/// Validated constructor that also records the source location and marks the node as not an
		/// error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterIdentityColumnSpecification2(
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> alterIdentity,
			ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(
					alterIdentity: alterIdentity) ? alterIdentity : null) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification2(
			ref LocationInfo locationInfo,
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> alterIdentity)
			: base(ref locationInfo, isError: false)
		{
			AlterIdentity = alterIdentity;
		}

		/// <summary>
		/// Error-capable constructor that leaves AlterIdentity null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterIdentityColumnSpecification2(
			ref LocationInfo locationInfo,
			bool isError)
			: base(ref locationInfo, isError)
		{
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAlterIdentityColumnSpecification2(
            Sequence<PlainAtom> text)
            : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlAlterIdentityColumnSpecification2(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnSpecification2(PlainAtom node)
            : base(node) { }
        #endregion

        #region Properties

		/// <summary>
		/// Same role as in the first form, but with this form's own type constant.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.AlterIdentityColumnSpecification2; } }

		#endregion

        #region ICompound Members

		/// <summary>
		/// Only index 0 is valid, and the sequence fills the slot itself; any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return AlterIdentity.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

		/// <summary>
		/// One slot, matching the single case in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#endregion

        #region Factory

        static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlAlterIdentityColumnSpecification2, Builder> Factory
        {
            get
            {
                // Created once on first access; each concrete class keeps its own cached factory.
                return factory ?? (factory = new NodeFactory());
            }
        }

		/// <summary>
		/// A null argument keeps the current sequence; for example, Copy() with no arguments yields
		/// a new node built from the same sequence, registered through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlAlterIdentityColumnSpecification2 Copy(
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> alterIdentity = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlAlterIdentityColumnSpecification2 copy = SqlEmit.Instance.CreateAlterIdentityColumnSpecification2(
				    alterIdentity ?? AlterIdentity);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to the sequence and creates a fresh node, with no copy
		/// tracking.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateAlterIdentityColumnSpecification2(
				    ctx.Apply<SqlAlterIdentityColumnOption>(AlterIdentity));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlAlterIdentityColumnSpecification2, Builder>
        {
			protected override SqlAlterIdentityColumnSpecification2 CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAlterIdentityColumnSpecification2(ref location);
			}

			protected override SqlAlterIdentityColumnSpecification2 CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAlterIdentityColumnSpecification2(text);
			}

			public override Builder CreateBuilder(SqlAlterIdentityColumnSpecification2 node)
			{
				return new Builder(node);
			}
        }

		#endregion

		#region Serialization

		/// <summary>
		/// Serializer key for this form; it must differ from the first form's key.
		/// </summary>
		const long uniqueKey = 639276723485087942L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlAlterIdentityColumnSpecification2>
        {
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes only the sequence; CreateObject reads it back with Sequence.Read.
			/// </summary>
			protected override void WriteChildren(
				SqlAlterIdentityColumnSpecification2 node,
				SerializerContext ctx)
            {
				node.AlterIdentity.Serialize(ctx);
			}

			protected override SqlAlterIdentityColumnSpecification2 CreateObject(SerializerContext ctx)
            {
				return new SqlAlterIdentityColumnSpecification2(
				Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption>.Read(ctx),
				0);
			}
		}

		#endregion

        #region Builder

		/// <summary>
		/// Builder holding just the option sequence, either directly or through a lazily created
		/// sequence builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlAlterIdentityColumnSpecification2>
        {
			Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> alterIdentity;
			Zenletia.Common.AST.SequenceBuilder<SqlAlterIdentityColumnOption> alterIdentityBuilder;

			public Builder(SqlAlterIdentityColumnSpecification2 origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.alterIdentity = origin.AlterIdentity;
				}
			}

			public override int TypeId { get { return SqlConstants.AlterIdentityColumnSpecification2; } }

			public Zenletia.Common.AST.SequenceBuilder<SqlAlterIdentityColumnOption> AlterIdentityBuilder
			{
				get {
					// Built from whatever alterIdentity holds at first access.
					return alterIdentityBuilder ?? (alterIdentityBuilder = CreateSequenceBuilder<SqlAlterIdentityColumnOption>(alterIdentity)); 
				}
			}
			public Zenletia.Common.AST.Sequence<SqlAlterIdentityColumnOption> AlterIdentity
			{
				get { return alterIdentity; }
				// Resetting the cached builder makes the assigned sequence the one BuildImpl uses.
				set { alterIdentity = value; SetModified(); alterIdentityBuilder = null; }
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's sequence when both the builder output and
			/// alterIdentity are null. Without an origin, a null sequence makes SqlEmit throw, and
			/// that exception is rethrown as a missing-member exception.
			/// </summary>
			protected override SqlAlterIdentityColumnSpecification2 BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						(alterIdentityBuilder)?.Build() ?? alterIdentity,
						CopyTrackerToken);
				}

				try
				{
					return SqlEmit.Instance.AlterIdentityColumnSpecification2(
							(alterIdentityBuilder)?.Build() ?? alterIdentity);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

        #endregion
    }
}
