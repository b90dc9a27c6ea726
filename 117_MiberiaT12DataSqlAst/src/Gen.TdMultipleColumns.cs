using System;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// The main AST node representing a <c>MultipleColumns</c> node of the <c>Td</c> dialect.
    /// </summary>
    public class TdMultipleColumns : TdCompound
    {
        /// <summary>
        /// Gets the value of the <c>Lpar</c> member.
        /// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        /// <summary>
        /// Gets the value of the <c>ColumnNames</c> element list.
        /// </summary>
		public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> ColumnNames;

        /// <summary>
        /// Gets the value of the <c>Rpar</c> member.
        /// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;


        /// <summary>
        /// The name of this node.
        /// </summary>
        public const string NodeName = "MultipleColumns";

        /// <summary>
        /// The <see cref="global::Zenletia.Common.AST.Factory{T,U}"/> instance for <see cref="TdMultipleColumns"/> nodes.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<TdMultipleColumns, Builder> Factory
		{
			// The factory is created on first access and then reused by every later caller of this
			// property.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key. It must stay distinct from the keys of the other
        /// exported serializer delegates, so that this node type can be matched when data is read
        /// back.
        /// </summary>
        private const long uniqueKey = 639276723624137533L;
        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns"/> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdMultipleColumns(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> columnNames, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this(MemberValidation(lpar, columnNames, rpar) ? lpar : null, columnNames, rpar, 0)
		{
		}

        /// <summary>
        ///  ensures integrity of this node during construction.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> columnNames, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Members are checked in declaration order, Lpar, then ColumnNames, then Rpar. Only
			// the first null one is named in the exception. For example, if both Lpar and Rpar are
			// null, the parameter name reported is "Lpar".
			string missingMemberName = lpar == null ? nameof(Lpar) : columnNames == null ? nameof(ColumnNames) : rpar == null ? nameof(Rpar) : null;
			if (missingMemberName != null) {
				// Construction stops here, before any field is assigned. A partially filled node
				// is never produced through the validating constructors.
				throw new ArgumentNullException(missingMemberName, $"{nameof(TdMultipleColumns)} must not contain null members.");
			}
			// Always true when reached. The caller's ternary therefore always passes lpar through
			// and never substitutes null.
			return true;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns" /> class, including filler to avoid collision with constructors generated from the grammar.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumns(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> columnNames, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
            : base(0)
        {
			// Fields are assigned without any check. Callers of this filler constructor, such as
			// the deserializer, must supply non-null members themselves.
			Lpar = lpar;
			ColumnNames = columnNames;
			Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns"/> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdMultipleColumns(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> columnNames, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, columnNames, rpar) ? lpar : null, columnNames, rpar) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns" /> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumns(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> columnNames, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
			// No check happens here either. Validation runs only in the internal constructor that
			// chains to this one.
			Lpar = lpar;
			ColumnNames = columnNames;
			Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns" /> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumns(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns"/> class, representing an error.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdMultipleColumns(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns" /> class representing an error node.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdMultipleColumns(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdMultipleColumns" /> class.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdMultipleColumns(global::Zenletia.Common.AST.PlainAtom node)
            : base(node) { }


        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.MultipleColumns; } }

        /// <summary>
        ///  gets slot at <paramref name="index"/>.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			// Slot order 0, 1, 2 is Lpar, ColumnNames, Rpar, which is source order. It matches
			// SlotCount 3 and the order written by the serializer.
			switch (index) {
				case 0:
					return slot.Fill(Lpar);
				case 1:
					return this.ColumnNames.Fill(ref slot);
				case 2:
					return slot.Fill(Rpar);
				default:
					// Any index outside 0 to 2 throws. Callers must stay below SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }


        /// <summary>
        ///  creates a copy of this node by overriding individual members with new values.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdMultipleColumns Copy(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.AnsiSql.AST.SqlComma> columnNames = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null columnNames means "keep the current list", so null can never be used to clear
			// the list. Lpar and Rpar are always carried over unchanged, which means Copy cannot
			// replace the parentheses.
			var copy = TdEmit.Instance.CreateMultipleColumns(Lpar, columnNames ?? ColumnNames, Rpar);
			// The copy is registered against this node. When trackerTokenSource is null, it is
			// passed to TrackCopy as null.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// All three members go through the replacer, in slot order. The new node is built
			// through TdEmit, so any null result from ctx.Apply goes through that factory rather
			// than the filler constructor.
			return TdEmit.Instance.CreateMultipleColumns(ctx.Apply(Lpar), ctx.Apply(ColumnNames), ctx.Apply(Rpar));
		}

        /// <summary>
        /// Represents the <see cref="global::Zenletia.Common.AST.Factory{TAst,TBuilder}" /> for <see cref="TdMultipleColumns"/> AST node.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<TdMultipleColumns, Builder>
        {
            /// <inheritdoc />
            protected override TdMultipleColumns CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new TdMultipleColumns(ref location);
            }

            /// <inheritdoc />
            protected override TdMultipleColumns CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdMultipleColumns(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(TdMultipleColumns node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Represents the <see cref="global::Zenletia.Common.Serialization.ISerializerDelegate" /> for <see cref="TdMultipleColumns"/> AST node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TdMultipleColumns>
        {
            /// <inheritdoc />
            public override long Key { get { return uniqueKey; } }

            /// <inheritdoc />
            protected override void WriteChildren(TdMultipleColumns node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
				// The write order Lpar, ColumnNames, Rpar must match the read order in
				// CreateObject. Reordering either side would read members into the wrong
				// positions.
				ctx.Write(node.Lpar);
				global::Zenletia.Common.AST.SequenceExt.Serialize(node.ColumnNames, ctx);
				ctx.Write(node.Rpar);
            }

            /// <inheritdoc />
            protected override TdMultipleColumns CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads happen in the same order the
                // members were written. The filler constructor is used, so no null check runs on
                // deserialized members.
                return new TdMultipleColumns((global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents the <see cref="global::Zenletia.Common.AST.IBuilder{TNode}" /> for <see cref="TdMultipleColumns"/> AST node.
        /// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TdMultipleColumns>
        {
			private global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnNames;

			private global::Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnNamesBuilder;

            /// <summary>
            /// Initializes a new instance of the <see cref="TdMultipleColumns.Builder"/> class.
            /// </summary>
            public Builder(TdMultipleColumns origin = null) : base(origin)
            {
                // A builder with no origin starts with columnNames null. BuildImpl then relies on
                // TdEmit to reject or fill the missing list.
                if (origin is null) return;
				this.columnNames = origin.ColumnNames;
            }

            /// <inheritdoc />
            public override int TypeId { get { return TdConstants.MultipleColumns; } }
			/// <summary>
			/// The sequence builder is created lazily, seeded from the current columnNames. Once it
			/// exists, its output takes precedence over columnNames in BuildImpl.
			/// </summary>
			public global::Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ColumnNamesBuilder { get { return columnNamesBuilder ?? (columnNamesBuilder = this.CreateSequenceBuilder(columnNames)); } }

            ///<summary>
            /// Gets or sets the member <c>ColumnNames</c> of the <c>MultipleColumns</c> node. 
            ///</summary>
			public global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ColumnNames
            {
                get { return columnNames; }
                set
				{
					// Assigning a list discards any sequence builder made earlier. Otherwise its
					// stale contents would override the new value at build time.
					this.columnNames = value;
					// The builder is marked modified even when the same value is assigned again.
					this.SetModified();
					this.columnNamesBuilder = null;
                }

            }

            /// <inheritdoc />
			protected override TdMultipleColumns BuildImpl()
            {
                // With an origin, the node is rebuilt by Copy, so the origin's Lpar and Rpar are
                // kept and only the column list can differ. The builder's CopyTrackerToken links
                // the result to the origin.
                if (this.Origin is not null) return Origin.Copy(this.columnNamesBuilder?.Build() ?? this.columnNames, this.CopyTrackerToken);
                try
                {
                    // This path is used only without an origin. It is the only place where the
                    // builder's Comments are passed on.
                    return TdEmit.Instance.MultipleColumns(this.columnNamesBuilder?.Build() ?? this.columnNames, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from node creation is turned into the builder's
                    // missing-member exception. Other exception types propagate as they are.
                    throw this.GetMissingMemberException(e);
                }
            }
        }    
    }
}
