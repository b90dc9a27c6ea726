/*
 * Represents a REFRESH statement as an immutable syntax node with three children: the REFRESH
 * keyword, a required Name and an optional partition clause held in an Option. The validating
 * constructors throw ArgumentNullException when the keyword or Name is null, while the serializer
 * and error paths build nodes without that check. The children keep the order keyword, Name,
 * partition clause in GetSlot, the serializer and the constructors. The Builder exposes only Name
 * and the partition clause; the keyword comes from the origin node through Copy, and with no
 * origin HvEmit.Refresh is called without one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Marks the node with its category and as the REFRESH grammar element, through the attributes'
    /// arguments.
    /// </summary>
    [Category("Statement", true, false)]
    [GrammarElement("REFRESH", true, false)]
    public class HvRefresh : HvCompound, ISqlQuery, ISqlDml, ISqlTopLevelStatement, IScriptTopLevelElement, ISqlReturnValue
    {
        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.Refresh;

        /// <summary>
        /// Validation runs before the chained constructor; partitionClause is not checked, since an
        /// Option may legitimately hold no clause.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal HvRefresh(SqlKeyword refresh, SqlName name, Option<HvPartitionClause> partitionClause)
          : this(MemberValidation(refresh, name) ? refresh : null, name, partitionClause, 0) { }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword refresh, SqlName name)
        {
            // The keyword is checked before Name, so when both are null the exception names
            // Refresh.
            var memberName = refresh == null ? nameof(Refresh) :
                            name == null ? nameof(Name) :
                            null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, $"{nameof(HvRefresh)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor used by the serializer; the int only separates its signature
        /// from the validating one, and base(0) gives the node no location.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvRefresh(SqlKeyword refresh, SqlName name, Option<HvPartitionClause> partitionClause, int __filler)
          : base(0)
        {
            Refresh = refresh;
            Name = name;
            PartitionClause = partitionClause;
        }

        /// <summary>
        /// Validates like the first constructor and also records the source location.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal HvRefresh(SqlKeyword refresh, SqlName name, Option<HvPartitionClause> partitionClause, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(refresh, name) ? refresh : null, name, partitionClause) { }

        /// <summary>
        /// Stores all three children without checking them.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvRefresh(ref LocationInfo locationInfo, SqlKeyword refresh, SqlName name, Option<HvPartitionClause> partitionClause)
          : base(ref locationInfo, false)
        {
            Refresh = refresh;
            Name = name;
            PartitionClause = partitionClause;
        }

        /// <summary>
        /// Error-path constructors set no children, so the two reference children stay null and the
        /// Option field keeps its default value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvRefresh(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw source text.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal HvRefresh(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location, always passing true for the error flag.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal HvRefresh(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvRefresh(PlainAtom node) : base(node) { }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword, 1 is Name and 2 is the partition clause; any other index
            // throws, and SlotCount of 3 must match these cases.
            switch (index)
            {
                case 0:
                    return slot.Fill(Refresh);
                case 1:
                    return slot.Fill(Name);
                case 2:
                    // The Option fills the slot itself, which covers the case where no partition
                    // clause is present.
                    return PartitionClause.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance afterwards.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Factory instantiation can't be done inline because it is instantiated by Compound class constructor.")]
        [ExcludeFromCodeCoverage]
        public static new Factory<HvRefresh, Builder> Factory => factory ?? (factory = new NodeFactory());

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Minor Code Smell", "S1210:\"Equals\" and the comparison operators should be overridden when implementing \"IComparable\"", Justification = "IEquatable<T> provide us with a better an simple implementation")]
        [ExcludeFromCodeCoverage]
        public HvRefresh Copy(SqlName name = null, Option<HvPartitionClause>? partitionClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always taken from this node, because Copy has no parameter for it. A
            // null name keeps the current Name, and a null partitionClause keeps the current
            // Option; passing any Option, even one holding no clause, replaces it.
            HvRefresh hvRefresh = HvEmit.Instance.CreateRefresh(Refresh, name ?? Name, partitionClause ?? PartitionClause);
            TrackCopy(hvRefresh, trackerTokenSource);
            return hvRefresh;
        }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to all three children, including the keyword and the
            // Option, and builds a new node from the results.
            return HvEmit.Instance.CreateRefresh(ctx.Apply(Refresh), ctx.Apply(Name), ctx.Apply(PartitionClause));
        }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvRefresh, Builder>
        {
            /// <summary>
            /// Error nodes from this factory carry no children.
            /// </summary>
            protected override HvRefresh CreateErrorNode(ref LocationInfo location) => new HvRefresh(ref location);

            protected override HvRefresh CreateErrorNode(Sequence<PlainAtom> text) => new HvRefresh(text);

            /// <summary>
            /// The builder starts from the given node's Name and partition clause.
            /// </summary>
            public override Builder CreateBuilder(HvRefresh node) => new Builder(node);
        }

        /// <remarks>
        /// WARNING: EDITING THIS REGION IS FORBIDDEN IF YOU ARE NOT VERY SURE ABOUT WHAT
        /// YOU ARE DOING. EDITING THIS REGION CAN CAUSE UNDEFINED BEHAVIOR.
        /// </remarks>
        #region FORBIDDEN EDIT REGION

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class is instantiated via reflection.")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvRefresh>
        {
            /// <summary>
            /// Returns the fixed uniqueKey constant declared with this node's fields.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvRefresh node, SerializerContext ctx)
            {
                ctx.Write(node.Refresh);
                ctx.Write(node.Name);
                // The keyword and Name are written first, then the Option writes itself; this must
                // match the Option<HvPartitionClause>.Read call in CreateObject.
                node.PartitionClause.Serialize(ctx);
            }

            protected override HvRefresh CreateObject(SerializerContext ctx)
            {
                // Reads back in the same order as WriteChildren and uses the non-validating
                // constructor.
                return new HvRefresh(
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<HvPartitionClause>.Read(ctx),
                    0);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class is instantiated via reflection.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvRefresh>
        {
            /// <summary>
            /// There is no member for the keyword, so it cannot be changed through this builder.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<HvPartitionClause> partitionClause;
            

            public Builder(HvRefresh origin = null) : base(origin)
            {
                // Originals are copied during build
                if (origin != null)
                {
                    name.Value = origin.Name;
                    // The clause is copied only when the origin has one, so the member stays empty
                    // for an origin without a partition clause.
                    if (origin.PartitionClause.HasValue)
                        partitionClause.Value = origin.PartitionClause.Value;
                }
            }

            public override int TypeId => HvConstants.Refresh;

            /// <summary>
            /// Setting a null Name throws at once.
            /// </summary>
            public SqlName Name { get => name.Value; set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetNameSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.name);

            /// <summary>
            /// Unlike Name, null is accepted here and means no partition clause.
            /// </summary>
            public HvPartitionClause PartitionClause { get => partitionClause.Value; set => partitionClause.SetValue(value, this); }
            public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvPartitionClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref partitionClause);
            /// <summary>
            /// Shortcut that uses HvPartitionClause.Factory to create the nested partition clause
            /// builder.
            /// </summary>
            public HvPartitionClause.Builder GetPartitionClauseBuilder()
                => GetPartitionClauseBuilder<HvPartitionClause, HvPartitionClause.Builder>(HvPartitionClause.Factory);

            /// <summary>
            /// Puts the given builder into the partitionClause member, to be built when this
            /// builder builds.
            /// </summary>
            public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause => partitionClause.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the partitionClause field by ref, so writes go to this builder.
            /// </summary>
            public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.partitionClause);


            [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            protected override HvRefresh BuildImpl()
            {
                // When the member holds a nested builder, its Build result is used in place of the
                // plain value. The clause is wrapped with Option.New and always passed explicitly,
                // so Copy never falls back to the origin's clause here, while a null Name still
                // falls back to the origin's Name.
                if (Origin != null)
                    return Origin.Copy(name.GetValue(), Option.New(partitionClause.Builder?.Build() ?? partitionClause.Value), CopyTrackerToken);
                try
                {
                    // Without an origin, HvEmit.Refresh receives the Name, the clause (which may
                    // be null) and this builder's Comments; a missing Name shows up as an
                    // ArgumentNullException and is turned into a missing-member exception.
                    return HvEmit.Instance.Refresh(name.GetValue(), partitionClause.Builder?.Build() ?? partitionClause.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Name of the AST node.
        /// </summary>
        public const string NodeName = "Refresh";
        /// <summary>
        /// Cached factory, null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Fixed key returned by Serializer.Key.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Factory instantiation can't be done inline because it is instantiated by Compound class constructor.")]
        private const long uniqueKey = 639276723729522321L;

        /// <summary>
        /// The keyword and Name are required children, while PartitionClause may hold no clause;
        /// all three are set only in constructors.
        /// </summary>
        public readonly SqlKeyword Refresh;
        public readonly SqlName Name;
        public readonly Option<HvPartitionClause> PartitionClause;
    }
}
