/*
 * Defines an AST node for a view specification that wraps a single HvTableProperties child,
 * together with its factory, serializer and builder. Internal constructors validate that the child
 * is not null. Protected constructors skip that check, and the error constructors leave the child
 * unset. The framework sees the child as slot 0 of a one-slot compound, and the serializer writes
 * and reads that one child in the same position. Copy, Replace and the builder create new nodes
 * through HvEmit.Instance. The builder can hold either a finished HvTableProperties or a nested
 * builder for it.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Table properties specification for a view
    /// </summary>
    public class HvViewTableProperties : SqlViewSpecification
    {
        /// <summary>
        /// Name string for this node kind; AstType reports the numeric kind.
        /// </summary>
        public const string NodeName = "ViewTableProperties";
        private static readonly Nil InitToken;
        /// <summary>
        /// A Hive supporter table properties specification
        /// </summary>
        public readonly HvTableProperties TableProperties;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723729577747;

        /// <summary>
        /// Table properties specification for a view
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvViewTableProperties(HvTableProperties tableProperties)
            : this(MemberValidation(tableProperties) ? tableProperties : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvTableProperties tableProperties)
        {
            // Produces the parameter name only for a null argument, so the thrown exception names
            // TableProperties; otherwise the method returns true, so the caller's ternary always
            // passes the original value on.
            var RoslynCA = tableProperties == null ? "TableProperties" : null;
            if (RoslynCA != null)
                throw new ArgumentNullException(RoslynCA, "HvViewTableProperties must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor for derived types, this constructor will not validate the values
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvViewTableProperties(HvTableProperties tableProperties, int __filler)
            : base(0)
        {
            // Reads and discards the static InitToken, which the static constructor copies from
            // HvLanguageServices.InitToken.
            _ = InitToken;
            TableProperties = tableProperties;
        }

        [ExcludeFromCodeCoverage]
        internal HvViewTableProperties(HvTableProperties tableProperties, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableProperties) ? tableProperties : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvViewTableProperties(ref LocationInfo locationInfo, HvTableProperties tableProperties)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            TableProperties = tableProperties;
        }

        /// <summary>
        /// The base gets the caller's isError flag, and TableProperties stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvViewTableProperties(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for raw text; TableProperties stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvViewTableProperties(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for a location, with isError true passed to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvViewTableProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvViewTableProperties(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Uses HvConstants.ViewTableProperties, the same id the Builder returns as TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.ViewTableProperties; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, in line with SlotCount of 1; an index such as 1 throws
            // ArgumentException.
            if (index == 0)
                return slot.Fill(TableProperties);
            else
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Creates the NodeFactory on first access and reuses the stored instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvViewTableProperties, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public HvViewTableProperties Copy(Sequence<ISqlDdlOption, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copies the child first, handing arguments, a comma-separated sequence of
            // ISqlDdlOption, and the tracker source to HvTableProperties.Copy, then records the
            // new node with the tracker.
            HvViewTableProperties newNode = HvEmit.Instance.CreateViewTableProperties(TableProperties.Copy(arguments, trackerTokenSource));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Creates a new node around the value the replacer context returns for the child; this
            // node is left unchanged.
            return HvEmit.Instance.CreateViewTableProperties(ctx.Apply(TableProperties));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;

        static HvViewTableProperties()
        {
            // Runs once before any instance is constructed, so each constructor reads an already
            // set token.
            InitToken = HvLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvViewTableProperties, Builder>
        {
            protected override HvViewTableProperties CreateErrorNode(ref LocationInfo location)
            {
                return new HvViewTableProperties(ref location);
            }

            protected override HvViewTableProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvViewTableProperties(text);
            }

            public override Builder CreateBuilder(HvViewTableProperties node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvViewTableProperties>
        {
            /// <summary>
            /// The serializer identifies itself by the class's fixed uniqueKey constant.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvViewTableProperties node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads one value back, so the two must stay
                // in step.
                ctx.Write(node.TableProperties);
            }

            protected override HvViewTableProperties CreateObject(SerializerContext ctx)
            {
                // Uses the constructor that skips validation, so a null from the stream is kept,
                // and an object that is not an HvTableProperties fails the cast.
                return new HvViewTableProperties((HvTableProperties)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvViewTableProperties>
        {
            private BaseBuilder.Member<HvTableProperties> tableProperties;
            private static BaseBuilder.MemberAccessor<HvTableProperties, Builder> tableProperties_accessor;

            public Builder(HvViewTableProperties origin = null) : base(origin)
            {
                // Without an origin, the builder starts with no table properties and no nested
                // builder.
                if (origin != null)
                {
                    tableProperties.Value = origin.TableProperties;
                }
            }

            public override int TypeId => HvConstants.ViewTableProperties;

            public HvTableProperties TableProperties
            {
                get => tableProperties.Value;
                // Null is refused at assignment, so the member is empty only if it was never set.
                set => tableProperties.SetValue(value ?? throw new ArgumentNullException("value", "TableProperties value can't be null."), this);
            }

            public TBuilder GetTablePropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvTableProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref tableProperties);

            /// <summary>
            /// Shortcut that gets or creates a nested builder for the member through
            /// HvTableProperties.Factory.
            /// </summary>
            public HvTableProperties.Builder GetTablePropertiesBuilder()
                => this.GetTablePropertiesBuilder<HvTableProperties, HvTableProperties.Builder>(HvTableProperties.Factory);

            public void SetTablePropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvTableProperties
                => tableProperties.SetBuilder(builder, this);

            /// <summary>
            /// Caches the accessor delegate in a static field the first time it is needed; the
            /// delegate returns a reference to the builder's tableProperties member, so the proxy
            /// edits that member in place.
            /// </summary>
            public MemberProxy<HvTableProperties> GetTablePropertiesSlot()
                => CreateMemberProxy<Builder, HvTableProperties>(this, tableProperties_accessor ?? (tableProperties_accessor = delegate (Builder builder) { return ref builder.tableProperties; }));

            protected override HvViewTableProperties BuildImpl()
            {
                try
                {
                    // An attached nested builder takes priority: its Build result is used, and the
                    // stored Value is used only when no builder is attached, for example after
                    // setting TableProperties directly.
                    return HvEmit.Instance.ViewTableProperties((tableProperties.Builder)?.Build() ?? tableProperties.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure during the build into the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
