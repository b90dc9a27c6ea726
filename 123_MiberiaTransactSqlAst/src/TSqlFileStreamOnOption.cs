/*
 * Models a create-table option node that holds a single TSqlFileStreamOn child, along with the
 * machinery around it: constructors that validate, slot access for walking the tree, copy and
 * replace operations that rebuild through TSqlEmit.Instance, a factory created on first use for
 * error nodes and builders, a serializer, and a mutable Builder. The internal constructors reject
 * a null child. The protected constructor that takes an extra int skips that check, and the
 * serializer uses it. The Builder keeps the child in a Member slot and passes it to
 * TSqlEmit.Instance.FileStreamOnOption when built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node with exactly one child. It can be used wherever an ISqlCreateTableOption is accepted.
    /// </summary>
    public class TSqlFileStreamOnOption : SqlCompound,
        ISqlCreateTableOption,
        ITSqlAst
    {
        #region Pre-defined node builders.

        /// <summary>
        /// The only child, exposed as slot 0. Error-node constructors leave it null.
        /// </summary>
        public readonly TSqlFileStreamOn FileStreamOn;

        public const string NodeName = "FileStreamOnOption";

        #region Class build infraestructure definition.

        /// <summary>
        /// Copied from TSqlLanguageServices during static initialization. Each constructor reads it
        /// so that initialization has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Validates first and then delegates. MemberValidation either returns true or throws, so
        /// the null branch of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFileStreamOnOption(TSqlFileStreamOn fileStreamOn)
            : this(MemberValidation(fileStreamOn) ? fileStreamOn : null, 0)
        {
        }

        /// <summary>
        /// Returns true when every member is present. Otherwise it throws ArgumentNullException,
        /// naming the first null member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlFileStreamOn fileStreamOn)
        {
            const string errorMessageTemplate = "TSqlFileStreamOnOption must not contain null members.";

            // Holds the name of the first null member, or null when none is missing.
            var nullMemberName =
                fileStreamOn is null ? "FileStreamOn" :
                null;

            // The throw is an expression inside the switch arm, so this can be used inside
            // constructor initializers.
            return nullMemberName switch
            {
                not null => throw new ArgumentNullException(nullMemberName, errorMessageTemplate),
                null => true,
            };
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. No null check
        /// happens here, so callers such as the serializer must supply a valid child themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFileStreamOnOption(TSqlFileStreamOn fileStreamOn, int __filler)
            : base(0)
        {
            // Touches the static field so the class's static initializers run.
            _ = InitToken;
            this.FileStreamOn = fileStreamOn;
        }
        /// <summary>
        /// Same validation as the location-free constructor, but it records source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFileStreamOnOption(TSqlFileStreamOn fileStreamOn, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fileStreamOn) ? fileStreamOn : null)
        {
        }

        /// <summary>
        /// Parameter order is reversed compared with the internal overload so the two signatures
        /// stay distinct. The false argument marks this as a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFileStreamOnOption(ref LocationInfo locationInfo, TSqlFileStreamOn fileStreamOn)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.FileStreamOn = fileStreamOn;
        }

        /// <summary>
        /// Lets derived types choose whether the node is flagged as an error. The child is left
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFileStreamOnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlFileStreamOnOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from a location alone: passes true for the error flag and leaves
        /// FileStreamOn null. NodeFactory.CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFileStreamOnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlFileStreamOnOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #endregion

        #region Methods of Compound

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.FileStreamOnOption;

        /// <summary>
        /// Maps slot 0 to FileStreamOn for traversal. Any other index throws ArgumentException,
        /// which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(FileStreamOn),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion

        #region ISql Interface

        /// <summary>
        /// Creates the NodeFactory on first access and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlFileStreamOnOption, Builder> Factory =>
            (factory ??= new NodeFactory());


        /// <summary>
        /// Copies the child through its own Copy, forwarding filestreamValue and the tracker, then
        /// wraps the copy in a new option node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFileStreamOnOption Copy(SqlExpr filestreamValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateFileStreamOnOption(FileStreamOn.Copy(filestreamValue, trackerTokenSource));
            // Records the new node against the tracker so the copy can be associated with its
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region IReplacing interface.

        /// <summary>
        /// Rebuilds the node with its single child passed through ctx.Apply, so any replacement
        /// made inside FileStreamOn ends up in the new parent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateFileStreamOnOption(
                ctx.Apply(FileStreamOn)
            );
        }

        #endregion

        #region Custom code: services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion

        #region Node builder factory subclass

        /// <summary>
        /// Supplies the base Factory with ways to make error nodes, from a location or from raw
        /// text, and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlFileStreamOnOption, Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which sets the error flag to true.
            /// </summary>
            protected override TSqlFileStreamOnOption CreateErrorNode(ref LocationInfo location) =>
                new TSqlFileStreamOnOption(ref location);
            protected override TSqlFileStreamOnOption CreateErrorNode(Sequence<PlainAtom> text) =>
                new TSqlFileStreamOnOption(text);
            public override Builder CreateBuilder(TSqlFileStreamOnOption node)
            => new Builder(node);
        }


        #endregion

        #region Node Serializer class

        /// <summary>
        /// Identifies this node type in the serialized stream. It must stay unique among exported
        /// serializers and unchanged, or existing data will not map back to this class.
        /// </summary>
        private const long uniqueKey = 639276723842202117;

        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlFileStreamOnOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the child. CreateObject must read children back in the same order.
            /// </summary>
            protected override void WriteChildren(TSqlFileStreamOnOption node, SerializerContext ctx)
            {
                ctx.Write(node.FileStreamOn);
            }

            /// <summary>
            /// Reads the child back and uses the non-validating constructor.
            /// </summary>
            protected override TSqlFileStreamOnOption CreateObject(SerializerContext ctx)
            {
                return new TSqlFileStreamOnOption((TSqlFileStreamOn)ctx.Read(), 0);
            }
        }

        #endregion

        #region Node Builder class.

        /// <summary>
        /// Mutable counterpart of the node. Its one member can be set directly, through a nested
        /// builder, or through a slot proxy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlFileStreamOnOption>
        {
            /// <summary>
            /// Shared by every Builder instance and created on first use by GetFileStreamOnSlot.
            /// Its lambda returns a reference to each builder's own field.
            /// </summary>
            private static MemberAccessor<TSqlFileStreamOn, Builder> fileStreamOnAccessor;

            Member<TSqlFileStreamOn> fileStreamOn;

            /// <summary>
            /// With an origin, the member starts as that node's child. Without one, the member
            /// stays unset until assigned.
            /// </summary>
            public Builder(TSqlFileStreamOnOption origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.fileStreamOn.Value = origin.FileStreamOn;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => TSqlConstants.FileStreamOnOption;

            [ExcludeFromCodeCoverage]
            public TSqlFileStreamOn FileStreamOn
            {
                get { return fileStreamOn.Value; }
                // Null is rejected immediately, so an unset member can only come from never
                // assigning it.
                set
                {
                    fileStreamOn.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FileStreamOn value can't be null."), this);
                }
            }

            /// <summary>
            /// The member is passed by reference so GetBuilder can read and update this builder's
            /// own slot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetFileStreamOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlFileStreamOn
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.fileStreamOn);
            }

            [ExcludeFromCodeCoverage]
            public void SetFileStreamOnBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlFileStreamOn
            {
                this.fileStreamOn.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that reads and writes the fileStreamOn field in place through the
            /// shared accessor.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlFileStreamOn> GetFileStreamOnSlot()
            {
                return CreateMemberProxy<Builder, TSqlFileStreamOn>(this, fileStreamOnAccessor ??= new MemberAccessor<TSqlFileStreamOn, Builder>(b => ref b.fileStreamOn));
            }

            protected override TSqlFileStreamOnOption BuildImpl()
            {
                // An ArgumentNullException from reading the member or from the emitter is rethrown
                // as whatever GetMissingMemberException produces. The origin is ignored here, so a
                // new node is always emitted.
                try
                {
                    return TSqlEmit.Instance.FileStreamOnOption(fileStreamOn.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
