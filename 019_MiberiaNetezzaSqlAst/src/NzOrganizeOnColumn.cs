/*
 * NzOrganizeOnColumn is the syntax node for an organize-on clause given as a list of column names,
 * with that list as its single child. The internal constructors check for a null list by calling
 * MemberValidation inside the this(...) argument, so the check runs before any base constructor.
 * The protected constructors skip that check and serve the serializer, error recovery and raw-text
 * nodes. The Builder holds the list either as a value or as a nested builder and produces the node
 * through NzEmit.Instance.OrganizeOnColumn. Copy and Replace rebuild through
 * NzEmit.Instance.CreateOrganizeOnColumn.
 */
namespace Miberia.Netezza.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
 

    /// <summary>
    /// Represents a NzOrganizeOnColumn.
    /// </summary>
    /// <remarks>
    /// <para>Grammar rule:</para>
    /// <code>
    /// NzOrganizeOnColumn = columnName:SqlColumnNameList ;
    /// </code>
    /// </remarks>
    public class NzOrganizeOnColumn : NzCompound, INzOrganizeOnType
    {
        #region Constructors

        /// <summary>
        /// MemberValidation either returns true or throws, so columnName passes through unchanged.
        /// The trailing 0 only selects the unvalidated overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzOrganizeOnColumn(global::Miberia.AnsiSql.AST.SqlColumnNameList columnName) :
            this(MemberValidation(columnName) ? columnName : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlColumnNameList columnName)
        {
            // A null list yields the parameter name "ColumnName" on the ArgumentNullException,
            // which Builder.BuildImpl catches and hands to GetMissingMemberException.
            string missingMember = 
                columnName == null ? "ColumnName" 
                : null;
            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, "NzOrganizeOnColumn must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument only tells this signature apart from the validating one. The
        /// serializer calls this overload directly with the value it reads, with no null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnColumn(global::Miberia.AnsiSql.AST.SqlColumnNameList columnName, int __filler) :
            base(0)
        {
			
            this.ColumnName = columnName;
        }

        /// <summary>
        /// This is the validating entry point for nodes that carry source location information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzOrganizeOnColumn(global::Miberia.AnsiSql.AST.SqlColumnNameList columnName, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(columnName) ? columnName : null)
        {
        }

        /// <summary>
        /// Passing false to the base marks this as a normal, non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnColumn(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlColumnNameList columnName) :
            base(ref locationInfo, false)
        {

            this.ColumnName = columnName;
        }

        /// <summary>
        /// This lets derived types choose whether the located node is an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnColumn (ref LocationInfo locationInfo, bool isError) :
            base (ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw atoms instead of a parsed column list; ColumnName stays
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal NzOrganizeOnColumn(Sequence<PlainAtom> text) :
            base (text)
        {
        }

        /// <summary>
        /// Builds an error node, flagged true, that has only a location; ColumnName stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal NzOrganizeOnColumn(ref LocationInfo locationInfo) :
            base (ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzOrganizeOnColumn(PlainAtom node) : base(node)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// This readonly field is set only in constructors, so a node never changes afterwards.
        /// Changes are made through Builder, Copy or Replace, which all produce a new node.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlColumnNameList ColumnName;

        public const string NodeName = "OrganizeOnColumn";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return NzConstants.OrganizeOnColumn; }
        }
	
        #endregion

        #region Children

        /// <summary>
        /// The node exposes exactly one child slot. Index 0 maps to ColumnName and any other index
        /// throws, so this method must stay in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(ColumnName);
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 1; }
        }
	
        #endregion

        #region Factory

        /// <summary>
        /// The generic Factory uses this class to make error nodes and to open a Builder on an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<NzOrganizeOnColumn, Builder>
        {
            protected override NzOrganizeOnColumn CreateErrorNode(ref LocationInfo location)
            {
                return new NzOrganizeOnColumn(ref location);
            }

            protected override NzOrganizeOnColumn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzOrganizeOnColumn(text);
            }

            public override Builder CreateBuilder(NzOrganizeOnColumn node)
            {
                return new Builder(node);
            }
        }

        #endregion
        
        #region Factory Method

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<NzOrganizeOnColumn, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }  }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public NzOrganizeOnColumn Copy(Sequence<SqlName, SqlComma> columnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The column list is copied through SqlColumnNameList.Copy, which receives the
            // optional columnNames and the tracker. TrackCopy then records the new node against
            // this one when a tracker source is given.
            var copy = NzEmit.Instance.CreateOrganizeOnColumn(this.ColumnName.Copy(columnNames, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply is applied to the single child, and a new node is emitted around the
            // result.
            return NzEmit.Instance.CreateOrganizeOnColumn(ctx.Apply(ColumnName));
        }
        #endregion

		#region Serialization
        private const long uniqueKey = 639276723820755478L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<NzOrganizeOnColumn>
        {
            public override long Key
            {
                get { return NzOrganizeOnColumn.uniqueKey ; }
            }

            protected override void WriteChildren(NzOrganizeOnColumn node, SerializerContext ctx)
            {
            	// One child is written, and CreateObject reads exactly one back, so the two must
            	// stay in the same shape.
            	ctx.Write(node.ColumnName);
            }

            protected override NzOrganizeOnColumn CreateObject(SerializerContext ctx)
            {
                // The value read is cast to SqlColumnNameList; an object of another type there
                // throws InvalidCastException.
                return new NzOrganizeOnColumn((global::Miberia.AnsiSql.AST.SqlColumnNameList)ctx.Read(), 0);
            }

        }
        #endregion
        
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<NzOrganizeOnColumn>
        {
			public Builder(NzOrganizeOnColumn origin = null) : base(origin)
			{
                // When the builder starts from an existing node, it is seeded with that node's
                // list, so building unchanged reproduces the same column list.
                if (origin != null)
                {
                	columnName.Value = origin.ColumnName;
				}
			}
			
			public override int TypeId => NzConstants.OrganizeOnColumn;
			
			private Member<Miberia.AnsiSql.AST.SqlColumnNameList> columnName;
			public Miberia.AnsiSql.AST.SqlColumnNameList ColumnName
			{
				get => columnName.Value;
				[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
				set => columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
			}
			/// <summary>
			/// GetBuilder works on the columnName member by reference, so the nested builder it
			/// returns is stored in that member and later used by BuildImpl.
			/// </summary>
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlColumnNameList where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref columnName);
			public Miberia.AnsiSql.AST.SqlColumnNameList.Builder GetColumnNameBuilder() => GetBuilder(Miberia.AnsiSql.AST.SqlColumnNameList.Factory, ref columnName);
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public void SetColumnNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlColumnNameList => columnName.SetBuilder(builder, this);
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlColumnNameList> GetColumnNameSlot() => CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlColumnNameList>(this, b => ref b.columnName);
		
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            override protected NzOrganizeOnColumn BuildImpl()
			{
				try {
					// A nested builder, when present, takes priority over a plain value. If
					// neither is set, the null fails validation and the ArgumentNullException is
					// turned into a missing-member error.
					return NzEmit.Instance.OrganizeOnColumn(this.columnName.Builder?.Build() ?? this.columnName.Value);
				} catch (System.ArgumentNullException ex) {
                	throw GetMissingMemberException(ex);
				}
			}
        }
        #endregion
    }
}
