/*
 * Models a sharing clause node made of a hierarchy keyword, a hierarchy name and a nested
 * share-clause reference, stored as three read-only children in slots 0 to 2. The internal
 * constructors validate that no member is null before delegating to assigning constructors, while
 * NodeFactory builds childless error nodes from a location or raw text. New nodes are produced by
 * Copy, Replace and the Builder through OraEmit.Instance; neither Copy nor the Builder can change
 * the Hierarchy keyword, which is carried over from the original. Serializer writes children in
 * slot order and reconstructs them in that same order without validation.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraShareClause : OraCompound
    {
        #region AST members
        /// <summary>
        /// Slot 0. No Copy parameter or Builder property targets this member, so edits keep the
        /// original keyword.
        /// </summary>
        public readonly SqlKeyword Hierarchy;
        public readonly SqlName HierarchyRef;
        public readonly OraShareClauseRef ShareClauseRef;
        #endregion
        #region Constants
        public const string NodeName = "ShareClause";
        #endregion

        #region Constructors
        [ExcludeFromCodeCoverage]
        public static Factory<OraShareClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs in the constructor initializer and throws before any base
        /// construction on a null member; when it returns true the ternary forwards hierarchy
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraShareClause(SqlKeyword hierarchy, SqlName hierarchyRef, OraShareClauseRef shareClauseRef)
          : this(MemberValidation(hierarchy, hierarchyRef, shareClauseRef) ? hierarchy : null, hierarchyRef, shareClauseRef, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword hierarchy, SqlName hierarchyRef, OraShareClauseRef shareClauseRef)
        {
            string errorMessage;
            // The first null member in declaration order decides the parameter name, so with
            // hierarchyRef and shareClauseRef both null the exception names HierarchyRef.
            if (hierarchy == null)
                errorMessage = nameof(Hierarchy);
            else if (hierarchyRef == null)
                errorMessage = nameof(HierarchyRef);
            else if (shareClauseRef == null)
                errorMessage = nameof(ShareClauseRef);
            else
                return true;

            throw new ArgumentNullException(errorMessage, "OraShareClause must not contain null members.");
        }

        /// <summary>
        /// Assigning constructor with no null checks, reached after validation or directly from
        /// Serializer; the int argument only separates it from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClause(SqlKeyword hierarchy, SqlName hierarchyRef, OraShareClauseRef shareClauseRef, int __filler)
          : base(0)
        {

            this.Hierarchy = hierarchy;
            this.HierarchyRef = hierarchyRef;
            this.ShareClauseRef = shareClauseRef;
        }

        /// <summary>
        /// Validating overload that also keeps the source location; the node is created with its
        /// error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraShareClause(SqlKeyword hierarchy, SqlName hierarchyRef, OraShareClauseRef shareClauseRef, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(hierarchy, hierarchyRef, shareClauseRef) ? hierarchy : null, hierarchyRef, shareClauseRef)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraShareClause(ref LocationInfo locationInfo, SqlKeyword hierarchy, SqlName hierarchyRef, OraShareClauseRef shareClauseRef)
          : base(ref locationInfo, false)
        {
            
            this.Hierarchy = hierarchy;
            this.HierarchyRef = hierarchyRef;
            this.ShareClauseRef = shareClauseRef;
        }

        /// <summary>
        /// This and the following constructors leave all three members null; the location-only one
        /// sets the error flag to true and, with the text overload, backs NodeFactory's error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraShareClause(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraShareClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraShareClause(PlainAtom node)
          : base(node)
        {
        }
        #endregion
        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ShareClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices must agree with SlotCount and with the write order in Serializer; other
            // indices throw ArgumentException.
            return index switch
            {
                0 => slot.Fill(this.Hierarchy),
                1 => slot.Fill(this.HierarchyRef),
                2 => slot.Fill(this.ShareClauseRef),
            _ => throw new ArgumentException("Index out of bounds")
            };
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Copy
        /// <summary>
        /// Null arguments keep the existing members, so a member cannot be cleared this way.
        /// Hierarchy is always the current one. TrackCopy records the result as a copy of this node
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraShareClause Copy(
          SqlName hierarchyRef = null,
          OraShareClauseRef shareClauseRef = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            OraShareClause result = OraEmit.Instance.CreateShareClause(
                Hierarchy,
                hierarchyRef    ?? HierarchyRef,
                shareClauseRef  ?? ShareClauseRef
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Structural transformation
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and the clause is rebuilt from the
            // results in slot order.
            return OraEmit.Instance.CreateShareClause(ctx.Apply(Hierarchy), ctx.Apply(HierarchyRef), ctx.Apply(ShareClauseRef));
        }
        #endregion

        /// <summary>
        /// Supplies error nodes for the generic factory and builders for existing nodes; it is
        /// reached through the lazily created static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraShareClause, Builder>
        {
            protected override OraShareClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraShareClause(ref location);
            }

            protected override OraShareClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraShareClause(text);
            }

            public override Builder CreateBuilder(OraShareClause node)
            {
                return new Builder(node);
            }
        }

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraShareClause>
        {
            /// <summary>
            /// Key tags serialized data with this node type; WriteChildren and CreateObject must
            /// agree on the order Hierarchy, HierarchyRef, ShareClauseRef.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraShareClause node, SerializerContext ctx)
            {
                ctx.Write(node.Hierarchy);
                ctx.Write(node.HierarchyRef);
                ctx.Write(node.ShareClauseRef);
            }

            protected override OraShareClause CreateObject(SerializerContext ctx)
            {
                // Casts each read value to the expected child type in write order and uses the
                // filler constructor, so MemberValidation is not run on the restored members.
                return new OraShareClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (OraShareClauseRef)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723780096957L;
        #endregion

        #region Builder
        /// <summary>
        /// Editable form of the clause exposing only HierarchyRef and ShareClauseRef; each is held
        /// in a Member wrapper that can contain either a node or a nested builder obtained through
        /// the Get and Set builder methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraShareClause>
        {
            Member<SqlName> hierarchyRef;
            Member<OraShareClauseRef> shareClauseRef;

            /// <summary>
            /// Seeding from the origin lets unchanged members be reused; the origin itself is kept
            /// by the base class and decides in BuildImpl whether a copy or a fresh node is
            /// produced.
            /// </summary>
            public Builder(OraShareClause origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.hierarchyRef.Value = origin.HierarchyRef;
                    this.shareClauseRef.Value = origin.ShareClauseRef;
                }
            }
            public override int TypeId => OraConstants.ShareClause;
            public SqlName HierarchyRef
            {
                get => this.hierarchyRef.Value;
                set
                {
                    // Unlike the other node's keyword setter, null is refused here whether or not
                    // the builder has an origin.
                    if (value == null)
                        throw new ArgumentNullException(nameof(value), "HierarchyRef value can't be null.");
                    this.hierarchyRef.SetValue(value, this);
                }
            }
            public TBuilder GetHierarchyRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
              where TNode : SqlName
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.hierarchyRef);
            }
            public void SetHierarchyRefBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            {
                this.hierarchyRef.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the member through a ref-returning accessor, so writes made
            /// through it land in this builder's field rather than in a copy of the struct.
            /// </summary>
            public MemberProxy<SqlName> GetHierarchyRefSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.hierarchyRef);
            }
            public OraShareClauseRef ShareClauseRef
            {
                get => this.shareClauseRef.Value;
                set
                {
                    if (value == null)
                        throw new ArgumentNullException(nameof(value), "ShareClauseRef value can't be null.");
                    this.shareClauseRef.SetValue(value, this);
                }
            }
            public TBuilder GetShareClauseRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
              where TNode : OraShareClauseRef
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.shareClauseRef);
            }
            public void SetShareClauseRefBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : OraShareClauseRef
            {
                this.shareClauseRef.SetBuilder(builder, this);
            }
            public MemberProxy<OraShareClauseRef> GetShareClauseRefSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OraShareClauseRef>(this, (Builder builder) => ref builder.shareClauseRef);
            }

            /// <summary>
            /// With an origin the clause is copied, keeping its Hierarchy; otherwise only the two
            /// names and collected Comments go to the emitter, and an ArgumentNullException becomes
            /// a missing-member error through GetMissingMemberException.
            /// </summary>
            protected override OraShareClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(hierarchyRef.GetValue(), shareClauseRef.GetValue(), CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.ShareClause(hierarchyRef.GetValue(), shareClauseRef.GetValue(), Comments);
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
