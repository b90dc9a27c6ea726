/*
 * Represents an assignment of a value expression to a named SQL variable as an immutable syntax
 * node with two children, Name and AssignmentExpr. The validating constructors throw
 * ArgumentNullException for a null child, while the serializer and error paths use constructors
 * that skip that check. The children keep the fixed order Name then AssignmentExpr in GetSlot, the
 * serializer and the constructors, and that order must stay the same in all of them. The nested
 * Builder collects members, then either copies an origin node through Copy or creates a fresh node
 * through HvEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Assignment statement.
    /// </summary>
    public class HvAssignmentStat : SqlStat, IHvAst, ISqlVariableAssignment
    {
        /// <summary>
        /// Reading HvLanguageServices.InitToken here runs that type's static initialization, if it
        /// has not run yet, before any member of this class is used.
        /// </summary>
        static HvAssignmentStat() => InitToken = HvLanguageServices.InitToken;

        /// <summary>
        /// Holds the token taken from HvLanguageServices; the constructors read it only so that the
        /// static setup above has happened.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// The node's AST type.
        /// </summary>
        /// <value>The node's AST type.</value>
        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.AssignmentStat;

        /// <summary>
        /// Gets the assigned variable's name.
        /// </summary>
        /// <returns>An enumerable collection of SqlName.</returns>

        public IEnumerable<ISqlName> GetAssignedVariableNames()
        {
            // Always yields exactly one element, the Name child, so callers see a single assigned
            // variable per statement.
            yield return Name;
        }
        /// <summary>
        /// Gets the assigned values that assigned by this variable assignment.
        /// </summary>
        /// <returns>An enumerable collection of SqlExpr.</returns>

        public IEnumerable<SqlExpr> GetAssignedValues()
        {
            // Yields one element only when the assignment expression's Value is a SqlExpr; for any
            // other value, or null, the sequence is empty, so callers must handle getting no
            // values.
            if (AssignmentExpr.Value is SqlExpr expr)
                yield return expr;
        }

        /// <summary>
        /// Validating constructor: MemberValidation throws before the chained constructor runs, so
        /// no node with a null Name or AssignmentExpr is created this way; on success the original
        /// name is passed through unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal HvAssignmentStat(SqlName name, SqlLocalVariableAssignExpression assignmentExpr)
            : this(MemberValidation(name, assignmentExpr) ? name : null, assignmentExpr, 0) { }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlLocalVariableAssignExpression assignmentExpr)
        {
            // Name is checked first, so when both arguments are null the exception names Name, not
            // AssignmentExpr.
            var memberName = name == null ? nameof(HvAssignmentStat.Name) :
                            assignmentExpr == null ? nameof(HvAssignmentStat.AssignmentExpr) :
                            null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, $"{nameof(HvAssignmentStat)} must not contain null members.");
            // The true result only lets the call sit inside a constructor's conditional
            // expression; any failure has already thrown.
            return true;
        }

        /// <summary>
        /// Non-validating constructor used by the serializer; the unused int only gives it a
        /// signature distinct from the validating one, and base(0) gives the node no location.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvAssignmentStat(SqlName name, SqlLocalVariableAssignExpression assignmentExpr, int __filler)
            : base(0)
        {
            _ = InitToken;
            Name = name;
            AssignmentExpr = assignmentExpr;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node also records the given source
        /// location.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal HvAssignmentStat(SqlName name, SqlLocalVariableAssignExpression assignmentExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, assignmentExpr) ? name : null, assignmentExpr) { }

        /// <summary>
        /// Stores the children without checking them; the validating constructor above is the
        /// normal way in.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvAssignmentStat(ref LocationInfo locationInfo, SqlName name, SqlLocalVariableAssignExpression assignmentExpr)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Name = name;
            AssignmentExpr = assignmentExpr;
        }

        /// <summary>
        /// Error-path constructors build a node with no children set; the flag tells the base
        /// whether the node is an error.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvAssignmentStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) => _ = InitToken;

        /// <summary>
        /// Builds an error node from raw source text; Name and AssignmentExpr stay null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal HvAssignmentStat(Sequence<PlainAtom> text) : base(text) => _ = InitToken;

        /// <summary>
        /// Builds an error node at a location, always passing true for the error flag.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal HvAssignmentStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) => _ = InitToken;

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected HvAssignmentStat(PlainAtom node) : base(node) => _ = InitToken;

        /// <summary>
        /// Maps a child index to a child: 0 is Name and 1 is AssignmentExpr; any other index,
        /// including a negative one, throws, and SlotCount must stay in step with these cases.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Name);
            if (index == 1)
                return slot.Fill(AssignmentExpr);
            throw new System.ArgumentException("Index out of bounds");
        }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance from the factory
        /// field afterwards.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Factory instantiation can't be done inline because it is instantiated by Compound class constructor.")]
        [ExcludeFromCodeCoverage]
        public static new Factory<HvAssignmentStat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means keep this node's child, so Copy cannot set a child to null; for
        /// example, Copy(newName) keeps the current AssignmentExpr. The new node is registered
        /// through TrackCopy with the given token source.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Minor Code Smell", "S1210:\"Equals\" and the comparison operators should be overridden when implementing \"IComparable\"", Justification = "IEquatable<T> provide us with a better an simple implementation")]
        [ExcludeFromCodeCoverage]
        public HvAssignmentStat Copy(SqlName name = null, SqlLocalVariableAssignExpression assignmentExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            HvAssignmentStat hvAssignmentStat = HvEmit.Instance.CreateAssignmentStat(name ?? Name, assignmentExpr ?? AssignmentExpr);
            TrackCopy(hvAssignmentStat, trackerTokenSource);
            return hvAssignmentStat;
        }

        /// <summary>
        /// Rebuilds the node from the results of applying the replacer context to each child, in
        /// slot order.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateAssignmentStat(ctx.Apply(Name), ctx.Apply(AssignmentExpr));
        }

        /// <summary>
        /// Every instance returns the shared HvLanguageServices instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Services can't be initialized in static property.")]
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;

        /// <summary>
        /// Supplies error nodes and builders for this node type; its error nodes come from the
        /// error-path constructors and so carry no children.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvAssignmentStat, Builder>
        {
            protected override HvAssignmentStat CreateErrorNode(ref LocationInfo location) => new HvAssignmentStat(ref location);

            protected override HvAssignmentStat CreateErrorNode(Sequence<PlainAtom> text) => new HvAssignmentStat(text);

            public override Builder CreateBuilder(HvAssignmentStat node) => new Builder(node);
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
        internal class Serializer : CompoundSerializer<HvAssignmentStat>
        {
            /// <summary>
            /// Returns the fixed uniqueKey constant declared with this node's fields.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order, or the casts fail or the children are swapped.
            /// </summary>
            protected override void WriteChildren(HvAssignmentStat node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.AssignmentExpr);
            }

            protected override HvAssignmentStat CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a stream holding null children still
                // yields a node rather than an exception.
                return new HvAssignmentStat(
                    (SqlName)ctx.Read(),
                    (SqlLocalVariableAssignExpression)ctx.Read(),
                    0);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "This class is instantiated via reflection.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvAssignmentStat>
        {
            /// <summary>
            /// Each member holds either a plain value or a nested builder for its child until
            /// BuildImpl runs.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlLocalVariableAssignExpression> assignmentExpr;


            /// <summary>
            /// Seeding from the origin lets a caller change one child and rebuild while the other
            /// child keeps its original value.
            /// </summary>
            public Builder(HvAssignmentStat origin = null) : base(origin)
            {
                // Originals are copied during build
                if (origin != null)
                {
                    name.Value = origin.Name;
                    assignmentExpr.Value = origin.AssignmentExpr;
                }
            }

            public override int TypeId => HvConstants.AssignmentStat;

            /// <summary>
            /// Setting null throws at once, so a missing child is caught when it is assigned rather
            /// than at build time.
            /// </summary>
            public SqlName Name { get => name.Value; set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            /// <summary>
            /// Creates a nested builder for the Name child with the given factory and keeps it in
            /// the name member, so BuildImpl picks up its result.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);

            /// <summary>
            /// Puts the given builder into the name member; its built node becomes the Name at
            /// build time.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the name member through the ref returned by the static lambda, so
            /// reads and writes go to this builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.name);

            /// <summary>
            /// Like Name, a null AssignmentExpr is rejected as soon as it is set.
            /// </summary>
            public SqlLocalVariableAssignExpression AssignmentExpr { get => assignmentExpr.Value; set => assignmentExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AssignmentExpr value can't be null."), this); }
            /// <summary>
            /// Works like GetNameBuilder, keeping the nested builder in the assignmentExpr member.
            /// </summary>
            public TBuilder GetAssignmentExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLocalVariableAssignExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref assignmentExpr);

            /// <summary>
            /// Puts the given builder into the assignmentExpr member, to be built when this builder
            /// builds.
            /// </summary>
            public void SetAssignmentExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocalVariableAssignExpression => assignmentExpr.SetBuilder(builder, this);

            /// <summary>
            /// Proxy over the assignmentExpr field, reached by ref like the name slot.
            /// </summary>
            public MemberProxy<SqlLocalVariableAssignExpression> GetAssignmentExprSlot()
                => CreateMemberProxy(this, static (Builder builder) => ref builder.assignmentExpr);


            [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "This is a compiler internal class")]
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            protected override HvAssignmentStat BuildImpl()
            {
                // With an origin, the members' current values go through Copy; a null value there
                // falls back to the origin's child, so an unset member keeps the original.
                if (Origin != null)
                    return Origin.Copy(name.GetValue(), assignmentExpr.GetValue(), CopyTrackerToken);
                // Without an origin both members must be present; the ArgumentNullException from a
                // missing one is turned into the exception from GetMissingMemberException.
                try
                {
                    return HvEmit.Instance.AssignmentStat(name.GetValue(), assignmentExpr.GetValue());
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
        public const string NodeName = "AssignmentStat";
        /// <summary>
        /// Cached factory, null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Fixed key returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723729523507L;

        /// <summary>
        /// Both children are readonly and set only in constructors, so a changed node is always a
        /// new instance made through Copy, Replace or the Builder.
        /// </summary>
        public readonly SqlName Name;
        public readonly SqlLocalVariableAssignExpression AssignmentExpr;
    }
}
