/*
 * Represents the FILLFACTOR index option as an immutable syntax-tree node with one required child,
 * Fillfactor, of type TSqlFillFactor. Validated construction throws on a null child. The
 * location-only and text constructors yield error nodes without a child. Readers reach the child
 * as slot 0, and Copy and Replace produce new nodes through TSqlEmit. The exported Serializer
 * round-trips the one child, and the nested Builder gathers it and hands it to TSqlEmit in
 * BuildImpl.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;

namespace Miberia.Transact.Sql.Ast
{
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Class = Miberia.Transact.Sql.Ast;

public class TSqlIndexOptionFillfactor : TSqlIndexOption
{
    #region Slots

        /// <summary>
        /// The validating constructors set this and throw if it is null; the error-node
        /// constructors leave it null.
        /// </summary>
        public readonly TSqlFillFactor Fillfactor; // (required)

    #endregion

    public const string NodeName = "IndexOptionFillfactor";

    /// <summary>
    /// The nested Serializer reports this as its Key; it differs from the key of
    /// TSqlIndexOptionDataCompression.
    /// </summary>
    private const long uniqueKey = 639276723842177237L;

    #region Constructors

        /// <summary>
        /// MemberValidation returns true or throws, so fillfactor always passes through unchanged.
        /// The 0 routes the call to the protected int overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionFillfactor(TSqlFillFactor fillfactor)
            : this(MemberValidation(fillfactor) ? fillfactor : null, 0)
        {
        }

        /// <summary>
        /// For a null fillfactor the chain produces "Fillfactor", which becomes the ParamName of
        /// the thrown ArgumentNullException. The bool result allows the call inside a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlFillFactor fillfactor)
        {
            string missingMember = null
                ?? (fillfactor == null ? "Fillfactor" : null)
                ;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "TSqlIndexOptionFillfactor must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the child without validation. The int parameter only makes the signature
        /// distinct, and the Serializer relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionFillfactor(TSqlFillFactor fillfactor, int __filler)
            : base(0)
        {
            Fillfactor = fillfactor;
        }

        /// <summary>
        /// Checks the child, then swaps the argument order to select the protected overload, which
        /// passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexOptionFillfactor(TSqlFillFactor fillfactor, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fillfactor) ? fillfactor : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionFillfactor(ref LocationInfo locationInfo, TSqlFillFactor fillfactor)
            : base(ref locationInfo, false)
        {
            Fillfactor = fillfactor;
        }

        /// <summary>
        /// Lets a subclass set the error flag directly; Fillfactor stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionFillfactor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text for NodeFactory; Fillfactor stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionFillfactor(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a bare location: passes true to the base, and NodeFactory calls it from
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexOptionFillfactor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlIndexOptionFillfactor(PlainAtom node) : base(node)
        {
        }

    #endregion

    #region CompoundBase overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns this same constant.
                return TSqlConstants.IndexOptionFillfactor;
            }
        }

            /// <summary>
            /// Slot 0 is the only valid index, matching SlotCount of 1. Every other index throws
            /// ArgumentException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                if (index == 0)
                {
                    return slot.Fill(Fillfactor);
                }
                else
                {
                    throw new ArgumentException("Index out of bounds");
                }
            }
            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get
                {
                    return 1;
                }
            }

    #endregion

    #region Factory

        /// <summary>
        /// Filled on the first read of Factory and returned from then on.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlIndexOptionFillfactor, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

    #endregion

    #region Deep copy

        /// <summary>
        /// Passes fillfactorValue and the tracker source to Fillfactor.Copy, wraps the copied child
        /// in a new node through TSqlEmit, and registers the copy with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexOptionFillfactor Copy(SqlExpr fillfactorValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateIndexOptionFillfactor(Fillfactor.Copy(fillfactorValue, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    #endregion

    #region Replacer

        /// <summary>
        /// The context transforms the only child, and a new node is emitted around the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateIndexOptionFillfactor(ctx.Apply<TSqlFillFactor>(Fillfactor));
        }

    #endregion

    #region Nested classes

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexOptionFillfactor, Builder>
        {
            protected override TSqlIndexOptionFillfactor CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlIndexOptionFillfactor(ref location);
            }

            protected override TSqlIndexOptionFillfactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIndexOptionFillfactor(text);
            }

            public override Builder CreateBuilder(TSqlIndexOptionFillfactor node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MEF export as ISerializerDelegate. The single child is written in WriteChildren and read
        /// back in CreateObject in the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlIndexOptionFillfactor>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlIndexOptionFillfactor node, SerializerContext ctx)
            {
                ctx.Write<TSqlFillFactor>(node.Fillfactor);
            }

            protected override TSqlIndexOptionFillfactor CreateObject(SerializerContext ctx)
            {
                // Skips validation by calling the int overload with the child just read.
                return new TSqlIndexOptionFillfactor((TSqlFillFactor)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder that holds the child in a Member until BuildImpl emits the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlIndexOptionFillfactor>
        {
            #region Members

                private Member<TSqlFillFactor> fillfactor;

            #endregion

            /// <summary>
            /// Seeds the member from origin when one is given, so an unchanged build reproduces it.
            /// </summary>
            public Builder(TSqlIndexOptionFillfactor origin = null) : base(origin)
            {
                if (origin != null)
                {
                    fillfactor.Value = origin.Fillfactor;
                }
            }

            public override int TypeId { get { return TSqlConstants.IndexOptionFillfactor; } }

            #region Properties

                public TSqlFillFactor Fillfactor
                {
                    get { return fillfactor.Value; }
                    // Throws ArgumentNullException for null instead of storing it.
                    set { fillfactor.SetValue(value ?? throw new ArgumentNullException("value", "Fillfactor value can't be null."), this); }
                }
                /// <summary>
                /// Passes the member by ref so the child builder is attached to this builder's
                /// field.
                /// </summary>
                public TBuilder GetFillfactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlFillFactor where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return GetBuilder(factory, ref fillfactor);
                }
                public void SetFillfactorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlFillFactor
                {
                    fillfactor.SetBuilder(builder, this);
                }

                /// <summary>
                /// The lambda returns a reference to the fillfactor field, so the proxy reads and
                /// writes the builder's own member.
                /// </summary>
                public MemberProxy<TSqlFillFactor> GetFillfactorSlot() { return CreateMemberProxy(this, (it) => ref it.fillfactor); }

            #endregion

            #region BuildImpl

                /// <summary>
                /// An ArgumentNullException from the emit call is turned into the builder's
                /// missing-member exception.
                /// </summary>
                protected override TSqlIndexOptionFillfactor BuildImpl()
                {
                    try
                    {
                        return TSqlEmit.Instance.IndexOptionFillfactor
                        (
                            fillfactor.GetValue()
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }

            #endregion
        }

    #endregion

}
}
