/*
 * Defines an AST node for a routine body whose single child is an SqlStat, together with its
 * validating and error constructors, slot access, cached factory, serializer, builder, and copy
 * and replace operations. The internal constructors reject a null child, while the protected ones,
 * which the serializer uses, store the child as given. A static constructor reads
 * VtLanguageServices.InitToken, so that class is initialized before the first node of this type
 * exists. The node reports VtLanguageServices.Instance as its Services.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using static System.String;
    using Miberia.Vt.Sql.Ast;

    /// <summary>
    /// VtRoutineBodyCompoundStat
    /// </summary>
    public partial class VtRoutineBodyCompoundStat : SqlRoutineBodyOptions
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "RoutineBodyCompoundStat";
        /// <summary>
        /// The CompoundStat
        /// </summary>
        public readonly SqlStat CompoundStat;
        /// <summary>
        /// Holds the value copied from VtLanguageServices.InitToken; constructors read it but never
        /// use the result.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Reading InitToken here ensures VtLanguageServices is initialized before any instance of
        /// this class is constructed.
        /// </summary>
        static VtRoutineBodyCompoundStat()
        {
            InitToken = VtLanguageServices.InitToken;
        }
		#region Constructors
		/// <summary>
		/// MemberValidation runs in the constructor initializer and either returns true or throws.
		/// This means a null statement fails with ArgumentNullException named "CompoundStat" before
		/// the base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtRoutineBodyCompoundStat(SqlStat compoundStat)
            : this(MemberValidation(compoundStat) ? compoundStat : null, 0)
        {
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlStat compoundStat)
        {
            var invalidMember = compoundStat is null ? "CompoundStat" : null;
            if (invalidMember != null)
                throw new ArgumentNullException(invalidMember, "VtRoutineBodyCompoundStat must not contain null members.");
            return true;
        }

		/// <summary>
		/// Stores the child without validation. The int parameter only selects this overload and
		/// its value is never read.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtRoutineBodyCompoundStat(SqlStat compoundStat, int __filler)
            : base(0)
        {
            // The discarded read has no effect on the node's state.
            _ = InitToken;
            CompoundStat = compoundStat;
        }
		/// <summary>
		/// Same check as the plain internal overload, with a source location added. The protected
		/// target passes false as the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal VtRoutineBodyCompoundStat(SqlStat compoundStat, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(compoundStat) ? compoundStat : null)
        {
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtRoutineBodyCompoundStat(ref LocationInfo locationInfo, SqlStat compoundStat)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            CompoundStat = compoundStat;
        }
		/// <summary>
		/// Passes the caller's error flag to the base and leaves CompoundStat null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtRoutineBodyCompoundStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
		/// <summary>
		/// Used by the factory for error nodes made from raw text; CompoundStat stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtRoutineBodyCompoundStat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
		/// <summary>
		/// Always creates an error node; CompoundStat stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtRoutineBodyCompoundStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtRoutineBodyCompoundStat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Queries
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.RoutineBodyCompoundStat;
		/// <summary>
		/// Only index 0, the statement, is valid and any other index throws. This must stay
		/// consistent with SlotCount being 1.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(CompoundStat);
            }
            throw new ArgumentException("Index out of bounds");
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
		/// <summary>
		/// Links nodes of this type to the Vt language services rather than any default the base
		/// class provides.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;
		#endregion

        #region Factory
		/// <summary>
		/// Created on first access and then reused from the static field below.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<VtRoutineBodyCompoundStat, VtRoutineBodyCompoundStat.Builder> Factory => factory ??= new NodeFactory();
        private static NodeFactory factory;
		/// <summary>
		/// Gives generic code a way to create error nodes and builders for this type without naming
		/// the constructors.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtRoutineBodyCompoundStat, VtRoutineBodyCompoundStat.Builder>
        {
            protected override VtRoutineBodyCompoundStat CreateErrorNode(ref LocationInfo location)
            {
                return new VtRoutineBodyCompoundStat(ref location);
            }

            protected override VtRoutineBodyCompoundStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtRoutineBodyCompoundStat(text);
            }

            public override VtRoutineBodyCompoundStat.Builder CreateBuilder(VtRoutineBodyCompoundStat node)
            {
                return new VtRoutineBodyCompoundStat.Builder(node);
            }
        }
		#endregion

        #region Serialization
		/// <summary>
		/// The MEF Export attribute publishes this class under the ISerializerDelegate contract.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtRoutineBodyCompoundStat>
        {
            /// <summary>
            /// Returned as Key; the value differs from the one used by the serializer for
            /// VtProjectionsList.
            /// </summary>
            const long uniqueKey = 639276723730801805L;

            public override long Key => uniqueKey;

            /// <summary>
            /// Writes only the statement; CreateObject reads back exactly one child.
            /// </summary>
            protected override void WriteChildren(VtRoutineBodyCompoundStat node, SerializerContext ctx)
            {
                ctx.Write(node.CompoundStat);
            }

            protected override VtRoutineBodyCompoundStat CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler overload, so a null read back is stored as is.
                return new VtRoutineBodyCompoundStat((SqlStat)ctx.Read(), 0);
            }
        }
		#endregion

        #region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtRoutineBodyCompoundStat>
        {
            /// <summary>
            /// The builder's only member; it holds either a plain statement or a child builder.
            /// </summary>
            private Member<SqlStat> compoundStat;

            /// <summary>
            /// When an origin is given, the builder starts from that node's statement, so building
            /// without edits reproduces it.
            /// </summary>
            public Builder(VtRoutineBodyCompoundStat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    compoundStat.Value = origin.CompoundStat;
                }
            }
            public override int TypeId => VtConstants.RoutineBodyCompoundStat;
            public SqlStat CompoundStat
            {
                get { return compoundStat.Value; }
                // Null is rejected at assignment rather than later at Build.
                set { compoundStat.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CompoundStat value can't be null."), this); }
            }
            /// <summary>
            /// The caller supplies the factory, so any SqlStat subtype and its builder can be used
            /// for the child.
            /// </summary>
            public TBuilder GetCompoundStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlStat
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref compoundStat);
            public void SetCompoundStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlStat
                => compoundStat.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's own member.
            /// </summary>
            public MemberProxy<SqlStat> GetCompoundStatSlot()
                => CreateMemberProxy(this, static (VtRoutineBodyCompoundStat.Builder builder) => ref builder.compoundStat);

            /// <summary>
            /// Reads the child through compoundStat.GetValue() in both branches. With an origin,
            /// the node is copied through Copy with the builder's tracker token. Without one,
            /// VtEmit creates the node from the statement alone, and any ArgumentNullException is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override VtRoutineBodyCompoundStat BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(compoundStat.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.RoutineBodyCompoundStat(compoundStat.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
		#endregion

        #region Copying
		/// <summary>
		/// A null argument means "keep the current statement", so Copy cannot clear it. TrackCopy
		/// receives the new node and the optional token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public VtRoutineBodyCompoundStat Copy(
            SqlStat compoundStat = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = VtEmit.Instance.CreateRoutineBodyCompoundStat(compoundStat ?? CompoundStat);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
		/// <summary>
		/// Applies the replacer to the single child and builds a new node from the result.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateRoutineBodyCompoundStat(ctx.Apply(CompoundStat));
        }
        #endregion
    }
}
