/*
 * Models the Oracle PARENT clause, a PARENT keyword followed by a qualified name, as an immutable
 * node that can act as a create-table option, a create-table property or a DDL option. The
 * internal constructors check both members and forward to protected constructors that assign them.
 * Every instance constructor reads the static InitToken, which the static constructor takes from
 * OraLanguageServices. GetSlot exposes the keyword and the name by index, Copy and Replace build
 * new nodes through OraEmit, and the serializer writes and reads both children in slot order. The
 * nested Builder edits only the name, either as a direct value or through a child builder or slot
 * proxy that is resolved when the node is built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using System;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>Represents the ORACLE <c>tableParent</c> compound.</summary>
    /// <remarks>Grammar: <c>PARENT qualifiedName</c></remarks>
    public class OraTableParent : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IOraAst
    {
        /// <summary>Gets the keyword <c>PARENT</c>.</summary>
        public readonly OraKeyword Parent;
        /// <summary>Gets the qualified name.</summary>
        public readonly SqlName ParentName;

        /// <summary>The name of this node type.</summary>
        public const string NodeName = "TableParent";

        /// <summary>
        /// MemberValidation throws on a null member and otherwise returns true, so parent always
        /// passes through unchanged.
        /// </summary>
        internal OraTableParent(OraKeyword parent, SqlName parentName)
            : this(MemberValidation(parent, parentName) ? parent : null, parentName, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword parent, SqlName parentName)
        {
            // Checks Parent before ParentName, so when both are null the exception names only
            // "Parent".
            string missing =
                    parent == null ? "Parent" :
                    parentName == null ? "ParentName" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "OraTableParent must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation. The int parameter only separates this overload
        /// from the validating constructor, and it is the overload the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableParent(OraKeyword parent, SqlName parentName, int __filler)
            : base(0)
        {
            // Discards the value; the read exists only to touch the static field, as in every
            // other instance constructor.
            _ = InitToken;
            Parent = parent;
            ParentName = parentName;
        }

        /// <summary>
        /// Validates like the first constructor, but also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableParent(OraKeyword parent, SqlName parentName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(parent, parentName) ? parent : null, parentName) { }

        [ExcludeFromCodeCoverage]
        protected OraTableParent(ref LocationInfo locationInfo, OraKeyword parent, SqlName parentName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Parent = parent;
            ParentName = parentName;
        }

        /// <summary>
        /// Used for error nodes; Parent and ParentName stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableParent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <internaltoBeRevised="never" />
        [ExcludeFromCodeCoverage]
        protected internal OraTableParent(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <internaltoBeRevised="never" />
        [ExcludeFromCodeCoverage]
        protected internal OraTableParent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a plain atom and leaves both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableParent(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TableParent;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the PARENT keyword and index 1 is the name. Any other index throws, which
            // matches SlotCount of 2.
            if (index == 0)
                return slot.Fill(Parent);
            if (index == 1)
                return slot.Fill(ParentName);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory<OraTableParent, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraTableParent, Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Supplies error nodes for a source location or a run of plain atoms, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTableParent, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override OraTableParent CreateErrorNode(ref LocationInfo location)
            {
                return new OraTableParent(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override OraTableParent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTableParent(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(OraTableParent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key identifies this node type among
        /// serializer delegates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTableParent>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraTableParent node, SerializerContext ctx)
            {
                // Must use the same order as the reads in CreateObject: keyword first, then name.
                ctx.Write(node.Parent);
                ctx.Write(node.ParentName);
            }

            protected override OraTableParent CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation reads the keyword and then the name. The
                // filler overload bypasses MemberValidation, and a child of the wrong type fails
                // at its cast.
                return new OraTableParent((OraKeyword)ctx.Read()!, (SqlName)ctx.Read()!, 0);
            }
        }

        private const long uniqueKey = 639276723778692416;

        /// <summary>Creates a node equal to this with the given members substituted.</summary>
        /// <returns>The replacement node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTableParent Copy(SqlName parentName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the name can be substituted. A null parentName keeps the current one, and the
            // PARENT keyword is always reused.
            OraTableParent replacement = OraEmit.Instance.CreateTableParent(this.Parent, parentName != null ? parentName : this.ParentName);
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs both children through the replacer context in slot order and builds a new node
            // from the results.
            return OraEmit.Instance.CreateTableParent(ctx.Apply(this.Parent), ctx.Apply(this.ParentName));
        }

        /// <summary>
        /// Reports the Oracle language services for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Every instance constructor reads this field and throws the value away. Its static
        /// constructor copies it from OraLanguageServices.InitToken, so creating the first node of
        /// this type also reaches into OraLanguageServices.
        /// </summary>
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        static OraTableParent()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>Enables creation of type <see cref="OraTableParent"/></summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTableParent>
        {
            /// <summary>
            /// Holds the name either as a direct value, set with SetValue, or as a child builder,
            /// set with SetBuilder; BuildImpl reads it through GetValue.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> parentName;
            /// <summary>
            /// Seeds the member by writing Value directly rather than through the property setter.
            /// A builder that is never edited therefore passes the origin's own name to Copy.
            /// </summary>
            public Builder(OraTableParent origin = null)
                :
                base(origin)
            {
                if (origin != null)
                {
                    this.parentName.Value = origin.ParentName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.TableParent;
                }
            }

            /// <summary>Gets or sets the qualified name.</summary>
            public SqlName ParentName
            {
                get { return this.parentName.Value; }
                set
                {
                    // Null is rejected in every case, even when an origin exists. The builder
                    // passes itself so the member is linked to this builder.
                    this.parentName.SetValue(
                        value != null ? value : throw new ArgumentNullException("value", "ParentName value can't be null."), this);
                }
            }

            /// <summary>Gets a builder for the value of the ParentName property.</summary>
            /// <typeparam name="TNode">A node type supporting the interface IBuilderFactory.</typeparam>
            /// <typeparam name="TBuilder">The associated builder type.</typeparam>
            /// <param name="factory">The factory supporting building values of type TNode.</param>
            /// <returns>A builder compatible with property ParentName.</returns>
            public TBuilder GetParentNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference so the base class can update the member in place
                // while handing back a builder for the name.
                return this.GetBuilder(factory, ref this.parentName);
            }

            /// <summary>Sets a builder for the value of the ParentName property.</summary>
            /// <typeparam name="TNode">A node type compatible with type SqlName.</typeparam>
            /// <param name="builder">The builder that will provide the value of the ParentName property.</param>
            public void SetParentNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Attaches a child builder whose result supplies the name when this builder is
                // built.
                this.parentName.SetBuilder(builder, this);
            }

            /// <summary>Gets a proxy object that represents the member ParentName. The value of the member can be updated after this builder has been set as the parent of other builder.</summary>
            /// <returns>A proxy object for the member ParentName.</returns>
            public MemberProxy<SqlName> GetParentNameSlot()
            {
                // The static lambda returns a ref to the field of whichever builder it is given,
                // so the proxy can update the member later without capturing this instance.
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.parentName);
            }

            protected override OraTableParent BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the resolved name goes to Copy, which falls back to the
                    // origin's name if it is null.
                    return this.Origin.Copy(this.parentName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the factory builds the node from the name and the
                    // builder's comments, supplying the PARENT keyword itself.
                    return OraEmit.Instance.TableParent(this.parentName.GetValue(), this.Comments);
                }
                catch (ArgumentNullException error)
                {
                    // Turns a null-argument failure from the factory into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(error);
                }
            }
        }
    }
}
