/*
 * Represents a value node that holds an optional comma punctuator followed by a required index
 * hint child. It provides the same framework pieces as the hint nodes: slot access, copying,
 * replacement, serialization and a builder. The validating internal constructors reject a null
 * index hint, leave the comma unchecked, and then pass on to the storing constructors. In Copy and
 * in the builder, the comma is controlled by a nullable bool rather than a punctuator: null keeps
 * whatever the source has, true inserts the standard comma and false removes it. New nodes are
 * produced through TSqlEmit.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability",
                     "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "Class is necessary for product architecture.")]
    public class TSqlNoExpandValue : TSqlCompound
    {
        #region Constants
        public const string NodeName = "NoExpandValue";
        #endregion
        #region Members
        /// <summary>
        /// Empty when no comma is present. Copy can only set it to the standard comma punctuator or
        /// clear it.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        /// <summary>
        /// Required child. The validating constructors and the Builder.IndexHint setter reject
        /// null, and Copy's ?? means a null argument never replaces an existing value.
        /// </summary>
        public readonly TSqlIndexHint IndexHint;
        #endregion
        #region Private fields and constructors
        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Only the index hint is checked; the comma is an Option and may be empty. Returning true
        /// lets the check run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlIndexHint indexHint)
        {
            string error = indexHint == null ? "IndexHint" : null;
            if(error != null) throw new System.ArgumentNullException(error, "TSqlNoExpandValue must not contain null members."
                      );
            return true;
        }
        #endregion
        /// <summary>
        /// The default branch of the ternary is never reached, because MemberValidation throws
        /// instead of returning false. The trailing 0 selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlNoExpandValue(Option<SqlPunctuator> comma, TSqlIndexHint indexHint) : this(MemberValidation(indexHint) ? comma : default, indexHint, 0) { }

        /// <summary>
        /// Applies the same check as the constructor above, but keeps location data by forwarding
        /// to the location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlNoExpandValue(Option<SqlPunctuator> comma, TSqlIndexHint indexHint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(indexHint) ? comma : default, indexHint) { }

        /// <summary>
        /// Stores both children without checks; the filler int only distinguishes this overload.
        /// The serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandValue(Option<SqlPunctuator> comma, TSqlIndexHint indexHint, int __filler)
                : base(0)
        {
            Comma = comma;
            IndexHint = indexHint;
        }

        /// <summary>
        /// Passes isError as false, marking a valid node that carries location data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandValue(ref LocationInfo locationInfo, Option<SqlPunctuator> comma, TSqlIndexHint indexHint)
                : base(ref locationInfo, false)
        {
            Comma = comma;
            IndexHint = indexHint;
        }

        /// <summary>
        /// Leaves both children unset; the caller sets the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandValue(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory; children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlNoExpandValue(Sequence<PlainAtom> text)
                : base(text)
        {
        }

        /// <summary>
        /// Always flags an error and leaves both children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlNoExpandValue(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandValue(PlainAtom node)
                : base(node)
        {
        }

        #region Properties
        /// <summary>
        /// Matches Builder.TypeId so built nodes and their builder agree on the kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.NoExpandValue;
            }
        }
        #endregion
        #region Node implementation
        /// <summary>
        /// The comma is slot 0 and the index hint is slot 1, the same order the serializer writes
        /// them. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Comma.Fill(ref slot);
                case 1:
                    return slot.Fill(IndexHint);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlNoExpandValue, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        #region Copy and replace
        /// <summary>
        /// With comma set to null the existing Comma is kept, true yields the standard comma
        /// punctuator, and false yields an empty Option. For example, on a node that has a comma,
        /// Copy(comma: false) returns a node with the same index hint and no comma. A null
        /// indexHint keeps the current one, so this method cannot clear the required child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNoExpandValue Copy(bool? comma = null, TSqlIndexHint indexHint = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlNoExpandValue copy = TSqlEmit.Instance.CreateNoExpandValue(
                comma.HasValue
                    ? (comma.Value
                        ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma
                        : (Option<SqlPunctuator>)Option.Empty)
                    : Comma,
                indexHint ?? IndexHint);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to the comma Option and then to the index hint, in slot order, and
        /// builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateNoExpandValue(
                ctx.Apply<SqlPunctuator>(Comma),
                ctx.Apply<TSqlIndexHint>(IndexHint));
        }
        #endregion
        #region NodeFactory
        /// <summary>
        /// Error nodes come from the error constructors; builders are started from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlNoExpandValue, Builder>
        {
            protected override TSqlNoExpandValue CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlNoExpandValue(ref location);
            }

            protected override TSqlNoExpandValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlNoExpandValue(text);
            }

            public override Builder CreateBuilder(TSqlNoExpandValue node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Serializer for <c>Miberia.Transact.Sql.Ast.TSqlNoExpandValue</c> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlNoExpandValue>
        {
            /// <summary>
            /// Gets the unique key for the serializer subsystem.
            /// </summary>
            /// <remarks>
            /// Provides the unique key for this serializer.
            /// </remarks>
            public override long Key
            {
                get { return TSqlNoExpandValue.uniqueKey; }
            }

            /// <summary>
            /// Serializes the children of a <c>Miberia.Transact.Sql.Ast.TSqlNoExpandValue</c> instance using a
            /// specified stream.
            /// </summary>
            /// <param name="node"><c>Miberia.Transact.Sql.Ast.TSqlNoExpandValue</c> instance to be serialized.</param>
            /// <param name="ctx">Serializer context to use when serializing this class.</param>
            protected override void WriteChildren(TSqlNoExpandValue node, SerializerContext ctx)
            {
                // Comma first, then index hint; CreateObject reads them in this same order.
                node.Comma.Serialize(ctx);
                ctx.Write(node.IndexHint);
            }

            /// <summary>
            /// Reads an instance of <c>TSqlNoExpandValue</c> using a specified stream.
            /// </summary>
            /// <param name="ctx">Serializer context to use when deserializing the object.</param>
            /// <returns>An instance of <c>TSqlNoExpandValue</c>.</returns>
            protected override TSqlNoExpandValue CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so the index hint it reads is not checked
                // for null here.
                return new TSqlNoExpandValue(
                  Option<SqlPunctuator>.Read(ctx),
                  (TSqlIndexHint)ctx.Read()
                , 0);
            }
        }
        /// <summary>
        /// Backs Serializer.Key; it differs from the values declared by the other node classes
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723842328646;
        #endregion
        #region Builder
        /// <summary>
        /// Creates new or modified instances of the <c>Miberia.Transact.Sql.Ast.TSqlNoExpandValue</c> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlNoExpandValue>
        {
            #region Constructors
            /// <summary>
            /// An origin with a comma sets comma to true; one without leaves it null. Copy treats
            /// null as keeping the origin's empty comma, so both cases rebuild the same node unless
            /// the property is changed. The index hint is copied in as a plain value.
            /// </summary>
            public Builder(TSqlNoExpandValue origin = null)
                    : base(origin)
            {
                if(origin != null)
                {
                    if(origin.Comma.HasValue)
                    {
                        comma = new bool?(origin.Comma.HasValue);
                    }
                    indexHint.Value = origin.IndexHint;
                }
            }
            #endregion
            #region Overrides
            public override int TypeId
            {
                get { return TSqlConstants.NoExpandValue; }
            }
            #endregion

            #region Members
            /// <summary>
            /// Three states: null leaves the comma as in the origin, true adds a comma and false
            /// drops it.
            /// </summary>
            bool? comma;

            /// <summary>
            /// Holds either a plain index hint or a sub-builder for one; BuildImpl reads it through
            /// GetValue.
            /// </summary>
            BaseBuilder.Member<TSqlIndexHint> indexHint;
            #endregion
            #region Properties
            public bool? Comma
            {
                get { return comma; }
                // Every assignment, including null, marks the builder as modified.
                set
                {
                    this.comma = value;
                    this.SetModified();
                }
            }

            public TSqlIndexHint IndexHint
            {
                get { return indexHint.Value; }
                // Throws on null before storing, so the required child cannot be cleared through
                // this property.
                set { this.indexHint.SetValue(value ?? throw new System.ArgumentNullException("value", "IndexHint value can't be null."), this); }
            }
            #endregion
            #region SubBuilders
            /// <summary>
            /// Passes the field by reference so GetBuilder can update it in place, and returns the
            /// index hint sub-builder.
            /// </summary>
            public TBuilder GetIndexHintBuilder <TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TSqlIndexHint where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.indexHint);
            }

            public void SetIndexHintBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : TSqlIndexHint
            {
                this.indexHint.SetBuilder(builder, this);
            }
            #endregion
            #region Member proxies
            /// <summary>
            /// The ref-returning lambda gives the proxy access to the field itself, not a copy.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<TSqlIndexHint> GetIndexHintSlot()
            {
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TSqlIndexHint>(
                    this, builder => ref builder.indexHint);
            }
            #endregion

            #region Build method
            /// <summary>
            /// With an origin, the stored comma choice and index hint go to Origin.Copy, where null
            /// for either keeps the origin's own child. Without an origin,
            /// TSqlEmit.Instance.NoExpandValue receives the index hint, the comma choice and the
            /// comments. An ArgumentNullException from that call is rethrown as the framework's
            /// missing-member exception.
            /// </summary>
            protected override TSqlNoExpandValue BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                      comma: comma
                , indexHint: indexHint.GetValue()
                , trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.NoExpandValue(
                        indexHint.GetValue()
                        , comma
                        , this.Comments
                        );
                }
                catch (System.ArgumentNullException ane) { throw GetMissingMemberException(ane); }
            }
            #endregion
        }
        #endregion
    }
}
