/*
 * Represents the FORCE NULL option of a PostgreSQL COPY statement as an immutable syntax-tree node
 * that holds a keyword and a list of column names. The public constructors run MemberValidation
 * before storing either child, so a normal node never has a null member. Error nodes built from a
 * location or from raw text carry no children at all. A lazily created NodeFactory makes error
 * nodes and builders, and the nested Serializer writes and reads the two children in a fixed
 * order. Copy, Replace and the Builder all produce new nodes through PgEmit instead of changing an
 * existing one.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    
    /// <summary>
    /// PostgreSQL node for FORCE NULL option in COPY statements
    /// Syntax: FORCE NULL column1, column2, ...
    /// </summary>
    public class PgCopyWithForceNull : PgCompound, IPgCopyWithOption
    {
        /// <summary>
        /// Slot 0 of the node; it is set once in a constructor, and Copy reuses it unchanged.
        /// </summary>
        public readonly PgKeyword /*'Force_null'*/ Force_null;
        /// <summary>
        /// Slot 1; Copy, Replace and the Builder can substitute a different list.
        /// </summary>
        public readonly SqlColumnNameList /*'ColumnList'*/ ColumnList;

        #region Node Naming

        public const string NodeName = "CopyWithForceNull";

        #endregion Node Naming

        #region Node Factory

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:Elements should be documented", Justification = "Factory class.")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCopyWithForceNull, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads build childless nodes, one from a source location and
            /// one from raw text.
            /// </summary>
            protected override PgCopyWithForceNull CreateErrorNode(ref LocationInfo location)
            {
                return new PgCopyWithForceNull(ref location);
            }

            protected override PgCopyWithForceNull CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCopyWithForceNull(text);
            }

            public override Builder CreateBuilder(PgCopyWithForceNull node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Stays null until the Factory property is first read; from then on it holds the
        /// NodeFactory returned by every later read.
        /// </summary>
        private static NodeFactory factory = null;

        #endregion Node Factory

        #region Constructors

        /// <summary>
        /// Calls MemberValidation inside the argument list, so a null child throws before the base
        /// constructor runs. MemberValidation either returns true or throws, so the conditional
        /// always passes force_null through, and the trailing 0 selects the overload that stores
        /// the children.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:Elements should be documented", Justification = "Constructor.")]
        [ExcludeFromCodeCoverage]
        internal PgCopyWithForceNull(PgKeyword /*'Force_null'*/ force_null, SqlColumnNameList /*'ColumnList'*/ columnList)
            : this(MemberValidation(force_null, columnList) ? force_null : null, columnList, 0)
        {
        }

        /// <summary>
        /// Reports the first null member, checking Force_null before ColumnList; with both null the
        /// exception names Force_null. Returning true lets callers embed the check in a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword /*'Force_null'*/ force_null, SqlColumnNameList /*'ColumnList'*/ columnList)
        {
            var argName = force_null == null ? "Force_null" : columnList == null ? "ColumnList" : null;
            if (argName != null) throw new ArgumentNullException(argName, "PgCopyWithForceNull must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the two-argument one. It stores
        /// the children without validation, and the Serializer rebuilds nodes this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceNull(PgKeyword /*'Force_null'*/ force_null, SqlColumnNameList /*'ColumnList'*/ columnList, int __filler)
            : base(0)
        {
            Force_null = force_null;
            ColumnList = columnList;
        }

        /// <summary>
        /// Validates the same way as the two-argument constructor, but also records the source
        /// location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithForceNull(PgKeyword /*'Force_null'*/ force_null, SqlColumnNameList /*'ColumnList'*/ columnList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(force_null, columnList) ? force_null : null, columnList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceNull(
            ref LocationInfo locationInfo,
            PgKeyword /*'Force_null'*/ force_null,
            SqlColumnNameList /*'ColumnList'*/ columnList)
            : base(ref locationInfo, false)
        {
            Force_null = force_null;
            ColumnList = columnList;
        }

        /// <summary>
        /// Stores no children, so both fields stay null whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceNull(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithForceNull(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node for a location: it passes true as the error flag and leaves both
        /// children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCopyWithForceNull(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyWithForceNull(PlainAtom node)
            : base(node)
        {
        }

        #endregion Constructors

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.CopyWithForceNull; } }

        /// <summary>
        /// Maps index 0 to the keyword and index 1 to the column list, in line with a SlotCount of
        /// 2; any other index, negatives included, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Force_null);
                case 1: return slot.Fill(ColumnList);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgCopyWithForceNull, Builder> Factory
        {
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }

        #endregion Properties

        #region Serialization

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Serializer class.")]
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgCopyWithForceNull>
        {
            /// <summary>
            /// Identifies this serializer's records; the Export attribute registers the class with
            /// MEF as an ISerializerDelegate.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the keyword, then the column list; CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgCopyWithForceNull node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Force_null);
                ctx.Write<SqlColumnNameList>(node.ColumnList);
            }

            /// <summary>
            /// Goes through the filler overload, so deserialized children are stored without the
            /// null check.
            /// </summary>
            protected override PgCopyWithForceNull CreateObject(SerializerContext ctx)
            {
                return new PgCopyWithForceNull(
                    (PgKeyword /*'Force_null'*/)ctx.Read(),
                    (SqlColumnNameList /*'ColumnList'*/)ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276723731613419L;

        #endregion Serialization

        #region Copy and Replace
        
        /// <summary>
        /// Passing null for columnList keeps the current list, so calling Copy() with no arguments
        /// gives a node with the same two children. The result is then passed to TrackCopy along
        /// with the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithForceNull Copy(SqlColumnNameList /*'ColumnList'*/ columnList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateCopyWithForceNull(Force_null, columnList ?? ColumnList);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs each child through the replacer context and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCopyWithForceNull(ctx.Apply<PgKeyword>(Force_null), ctx.Apply<SqlColumnNameList>(ColumnList));
        }

        #endregion CopyAndReplace

        #region Builder

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:Elements should be documented", Justification = "Builder class.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCopyWithForceNull>
        {
            /// <summary>
            /// Holds either a finished column list or a child builder for one; BuildImpl prefers
            /// the child builder when there is one.
            /// </summary>
            private Member<SqlColumnNameList > columnList;

            /// <summary>
            /// With an origin, the builder starts from the origin's column list; without one, the
            /// list stays unset until it is assigned.
            /// </summary>
            public Builder(PgCopyWithForceNull origin = null)
                : base(origin)
            {
                if (origin == null) return;
                this.columnList.Value = origin.ColumnList;
            }

            public override int TypeId { get { return PgConstants.CopyWithForceNull; } }

            public SqlColumnNameList ColumnList
            {
                get { return columnList.Value; }
                set
                {
                    // Rejects null at assignment, so a missing list is reported here and not at
                    // build time.
                    this.columnList.SetValue(value ?? throw new ArgumentNullException("value", "ColumnList value can't be null."), this);
                }
            }

            #region ColumnList Builder Member

            /// <summary>
            /// Hands the columnList field to GetBuilder with the supplied factory, so later edits
            /// can go through the returned child builder.
            /// </summary>
            public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnList);
            }

            public SqlColumnNameList.Builder GetColumnListBuilder()
            {
                return GetColumnListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
            }

            public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlColumnNameList
            {
                this.columnList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlColumnNameList> GetColumnListSlot()
            {
                // Exposes the columnList field by reference through a proxy, so callers can read
                // or replace it without the typed accessors.
                return CreateMemberProxy(this, b => ref b.columnList);
            }

            #endregion ColumnList Builder Member

            /// <summary>
            /// With an origin, copies it, passing the child builder's result if a child builder
            /// exists and the stored value otherwise, plus the tracker token. Without an origin,
            /// emits a new node from the list and the comments, and turns an ArgumentNullException
            /// into the exception that GetMissingMemberException returns.
            /// </summary>
            protected override PgCopyWithForceNull BuildImpl()
            {
                if (Origin != null) return Origin.Copy(columnList.Builder?.Build() ?? columnList.Value, CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.CopyWithForceNull(
                        columnList.Builder?.Build() ?? columnList.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}
