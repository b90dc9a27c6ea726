/*
 * Represents a table hint node made of a required keyword child and an optional trailing value
 * child. It provides what the shared AST framework needs: slot access by index, copying, child
 * replacement, serialization and a mutable builder. The internal constructors check that the
 * keyword is non-null and then pass on to protected constructors that only store the fields. The
 * serializer and the error-node factory call the storing or error constructors directly, so they
 * skip that check. Copy, Replace and the builder's BuildImpl all create new nodes through
 * TSqlEmit.Instance, and the readonly fields are never changed after construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability",
                     "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "Class is necessary for product architecture.")]
    public class TSqlNoExpandHint : TSqlTableHint
    {
        #region Constants
        /// <summary>
        /// Hides the base class's NodeName of "TableHint" with the name of this concrete kind.
        /// </summary>
        public const string NodeName = "NoExpandHint";
        #endregion
        #region Members
        /// <summary>
        /// Required child; the validating constructors reject null, but the error-node constructors
        /// leave it null and the serializer stores whatever it reads.
        /// </summary>
        public readonly TSqlKeyword Noexpand;
        /// <summary>
        /// An empty Option means the hint has no trailing value. Copy, GetSlot and serialization
        /// each go through the Option's own methods rather than reading the value directly.
        /// </summary>
        public readonly Option<TSqlNoExpandValue> NoExpandValue;
        #endregion
        #region Private fields and constructors
        /// <summary>
        /// Created on first access to the Factory property and reused for every later access.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Validating entry point: MemberValidation throws on a null keyword before any field is
        /// set. Because it otherwise returns true, the ternary always passes noexpand through
        /// unchanged. The trailing 0 only selects the protected storing overload.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CsharpOrdering",
                         "SA1202:ElementsMustBeOrderedByAccess",
                         Justification = "Contract class must be after members.")]
        [ExcludeFromCodeCoverage]
        internal TSqlNoExpandHint(TSqlKeyword noexpand, Option<TSqlNoExpandValue> noExpandValue)
          : this(
            MemberValidation(noexpand)? noexpand : null,
              noExpandValue
            , 0)
        {
        }

        /// <summary>
        /// Returns true or throws an ArgumentNullException whose parameter name is "Noexpand".
        /// Returning a bool lets it run inside a constructor initializer. The optional value is not
        /// checked, since it may legitimately be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword noexpand)
        {
            string error = noexpand == null ? "Noexpand" : null;
            if(error != null) throw new System.ArgumentNullException(error, "TSqlNoExpandHint must not contain null members."
                      );
            return true;
        }
        #endregion
        /// <summary>
        /// Stores both children without checks. The int argument exists only to separate this
        /// overload from the validating one with the same first two parameters. Both the validating
        /// constructor and the serializer use it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandHint(TSqlKeyword noexpand, Option<TSqlNoExpandValue> noExpandValue, int __filler)
                : base(0)
        {
            Noexpand = noexpand;
            NoExpandValue = noExpandValue;
        }

        /// <summary>
        /// Applies the same null check as the plain validating constructor, but keeps source
        /// location data by forwarding to the location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlNoExpandHint(TSqlKeyword noexpand, Option<TSqlNoExpandValue> noExpandValue, ref LocationInfo locationInfo)
          : this(
              ref locationInfo, MemberValidation(noexpand)? noexpand : null
,
              noExpandValue)
        {
        }

        /// <summary>
        /// Passes isError as false to the base, marking a well-formed node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandHint(ref LocationInfo locationInfo, TSqlKeyword noexpand, Option<TSqlNoExpandValue> noExpandValue)
                : base(ref locationInfo, false)
        {
            Noexpand = noexpand;
            NoExpandValue = noExpandValue;
        }

        /// <summary>
        /// Leaves both children unset; the caller decides whether the node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandHint(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory.CreateErrorNode; both children
        /// stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlNoExpandHint(Sequence<PlainAtom> text)
                : base(text)
        {
        }

        /// <summary>
        /// Always passes isError as true and leaves both children unset; NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlNoExpandHint(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Builds the node from a single atom through the base constructor; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoExpandHint(PlainAtom node)
                : base(node)
        {
        }

        #region Properties
        /// <summary>
        /// Returns the same type id as Builder.TypeId, so a builder and the nodes it produces
        /// report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.NoExpandHint;
            }
        }
        #endregion
        #region Node implementation
        /// <summary>
        /// Index 0 is the keyword and index 1 the optional value, the same order the serializer
        /// writes them. Any index outside 0..1 throws. The returned int is whatever the fill call
        /// reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Noexpand);
                case 1:
                    return NoExpandValue.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases GetSlot handles, so callers walking indices
        /// 0..SlotCount-1 never reach the throwing default.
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
        public static Factory<TSqlNoExpandHint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        #region Copy and replace
        /// <summary>
        /// Passing null (the default) keeps the current value, while any supplied Option replaces
        /// it, even an empty one. For example, passing an empty Option returns a copy with no
        /// trailing value. The keyword is always carried over. The copy is registered through
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNoExpandHint Copy(Option<TSqlNoExpandValue>? noExpandValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlNoExpandHint copy = TSqlEmit.Instance.CreateNoExpandHint(
                Noexpand,
                noExpandValue.HasValue ? noExpandValue.Value : NoExpandValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each child through the context, keyword first, and builds a new node from the
        /// results; this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateNoExpandHint(
                ctx.Apply<TSqlKeyword>(Noexpand),
                ctx.Apply<TSqlNoExpandValue>(NoExpandValue));
        }
        #endregion
        #region NodeFactory
        /// <summary>
        /// Supplies error nodes and builders to the shared Factory machinery. Error nodes come from
        /// the error constructors, so their children are unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlNoExpandHint, Builder>
        {
            protected override TSqlNoExpandHint CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlNoExpandHint(ref location);
            }

            protected override TSqlNoExpandHint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlNoExpandHint(text);
            }

            public override Builder CreateBuilder(TSqlNoExpandHint node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Serializer for <c>Miberia.Transact.Sql.Ast.TSqlNoExpandHint</c> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlNoExpandHint>
        {
            /// <summary>
            /// Gets the unique key for the serializer subsystem.
            /// </summary>
            /// <remarks>
            /// Provides the unique key for this serializer.
            /// </remarks>
            public override long Key
            {
                get { return TSqlNoExpandHint.uniqueKey; }
            }

            /// <summary>
            /// Serializes the children of a <c>Miberia.Transact.Sql.Ast.TSqlNoExpandHint</c> instance using a
            /// specified stream.
            /// </summary>
            /// <param name="node"><c>Miberia.Transact.Sql.Ast.TSqlNoExpandHint</c> instance to be serialized.</param>
            /// <param name="ctx">Serializer context to use when serializing this class.</param>
            protected override void WriteChildren(TSqlNoExpandHint node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: keyword first, then the
                // optional value.
                ctx.Write(node.Noexpand);
                node.NoExpandValue.Serialize(ctx);
            }

            /// <summary>
            /// Reads an instance of <c>TSqlNoExpandHint</c> using a specified stream.
            /// </summary>
            /// <param name="ctx">Serializer context to use when deserializing the object.</param>
            /// <returns>An instance of <c>TSqlNoExpandHint</c>.</returns>
            protected override TSqlNoExpandHint CreateObject(SerializerContext ctx)
            {
                // Uses the storing constructor with the filler argument, so deserialized data is
                // not re-checked for a null keyword.
                return new TSqlNoExpandHint(
                  (TSqlKeyword)ctx.Read(),
                  Option<TSqlNoExpandValue>.Read(ctx)
                , 0);
            }
        }
        /// <summary>
        /// Backs Serializer.Key; each node class in these files declares its own distinct value.
        /// </summary>
        private const long uniqueKey = 639276723842327202;
        #endregion
        #region Builder
        /// <summary>
        /// Creates new or modified instances of the <c>Miberia.Transact.Sql.Ast.TSqlNoExpandHint</c> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlNoExpandHint>
        {
            #region Constructors
            /// <summary>
            /// When started from an existing node, it copies that node's value only if the Option
            /// holds one, so the member stays unset for a node without a value. The keyword has no
            /// field in the builder at all.
            /// </summary>
            public Builder(TSqlNoExpandHint origin = null)
                    : base(origin)
            {
                if(origin != null)
                {
                    if(origin.NoExpandValue.HasValue)
                    {
                        noExpandValue.Value = origin.NoExpandValue.Value;
                    }
                }
            }
            #endregion
            #region Overrides
            public override int TypeId
            {
                get { return TSqlConstants.NoExpandHint; }
            }
            #endregion

            #region Members
            /// <summary>
            /// Holds either a plain value or a sub-builder; BuildImpl prefers the sub-builder's
            /// output when one is set.
            /// </summary>
            BaseBuilder.Member<TSqlNoExpandValue> noExpandValue;
            #endregion
            #region Properties
            public TSqlNoExpandValue NoExpandValue
            {
                get { return noExpandValue.Value; }
                set { noExpandValue.SetValue(value, this); }
            }
            #endregion
            #region SubBuilders
            /// <summary>
            /// Passes the field by reference so GetBuilder can update it in place, and returns the
            /// resulting sub-builder for the value slot.
            /// </summary>
            public TBuilder GetNoExpandValueBuilder <TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TSqlNoExpandValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.noExpandValue);
            }

            public void SetNoExpandValueBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : TSqlNoExpandValue
            {
                this.noExpandValue.SetBuilder(builder, this);
            }
            #endregion
            #region Member proxies
            /// <summary>
            /// The ref-returning lambda lets the proxy reach the field itself rather than a copy of
            /// it.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<TSqlNoExpandValue> GetNoExpandValueSlot()
            {
                return global::Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TSqlNoExpandValue>(
                    this, builder => ref builder.noExpandValue);
            }
            #endregion

            #region Build method
            /// <summary>
            /// With an origin, this returns a copy whose value is the sub-builder's output if one
            /// exists, else the stored value, wrapped with Option.New; the keyword comes from the
            /// origin. Without an origin, the node is created through
            /// TSqlEmit.Instance.NoExpandHint from the value and the builder's comments. An
            /// ArgumentNullException from that call is rethrown as the framework's missing-member
            /// exception.
            /// </summary>
            protected override TSqlNoExpandHint BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                      noExpandValue: Option.New(noExpandValue.Builder?.Build() ?? noExpandValue.Value)
              , trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.NoExpandHint(
                        noExpandValue.Builder?.Build() ?? noExpandValue.Value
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
