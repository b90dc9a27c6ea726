/*
 * Represents the SET part of an ALTER SESSION command as an immutable syntax-tree node with two
 * children: a SET keyword and one set-clause option. The internal constructors check both children
 * for null and then chain to protected constructors that store them. The error constructors build
 * a node from a location or from raw text and leave the children unset. GetSlot, Copy, Replace and
 * the nested Serializer all visit the children in the same order, Set then SetOption. The nested
 * Builder edits only SetOption and produces a node either by copying an origin node or by calling
 * OraEmit.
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
    /// <summary>
    /// Derives from OraAlterSessionOption, so a node of this type can fill the SessionOption child
    /// of OraAlterSessionStatement.
    /// </summary>
    public class OraAlterSessionSetClause : OraAlterSessionOption
    {
        #region Fields
        /// <summary>
        /// Neither Copy nor the Builder can change this keyword, so every copy carries over the
        /// existing one.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly OraAlterSessionSetClauseOption SetOption;
        public const string NodeName = "AlterSessionSetClause";
        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723778196836L;
        #endregion
        #region Constructors
        /// <summary>
        /// Validation runs inside the constructor initializer. MemberValidation throws before the
        /// chain continues if a child is null, and on success the conditional passes set through
        /// unchanged, so this path never stores a null member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionSetClause(SqlKeyword set, OraAlterSessionSetClauseOption setOption)
            : this(MemberValidation(set, setOption) ? set : null, setOption, 0)
        {
        }
        /// <summary>
        /// Checks Set before SetOption and names only the first null one, so when both are null the
        /// exception names Set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword set, OraAlterSessionSetClauseOption setOption)
        {
            var parameter = 
                (set == null) ? "Set" :
                (setOption == null) ? "SetOption" :
                null;
            if (parameter != null)
            {
                throw new ArgumentNullException(parameter, "OraAlterSessionSetClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores both children without checking them. The int parameter is never read and only
        /// tells this overload apart from the validating one. The Serializer uses this constructor
        /// to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClause(SqlKeyword set, OraAlterSessionSetClauseOption setOption, int __filler)
            : base(0)
        {
            Set = set;
            SetOption = setOption;
        }
        /// <summary>
        /// Applies the same null check as the constructor above, and also records the source
        /// location, which is passed by reference and forwarded to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionSetClause(SqlKeyword set, OraAlterSessionSetClauseOption setOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, setOption) ? set : null, setOption)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClause(ref LocationInfo locationInfo, SqlKeyword set, OraAlterSessionSetClauseOption setOption) : base(ref locationInfo, false)
        {
            Set = set;
            SetOption = setOption;
        }
        /// <summary>
        /// None of the constructors from here on assign Set or SetOption, so code that reads these
        /// fields on an error node must allow null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSessionSetClause(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Always marks the node as an error by passing true to the base. The factory uses this
        /// overload for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSessionSetClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClause(PlainAtom node) : base(node) { }
        #endregion

        #region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterSessionSetClause; } }
        #endregion
        #region Slots
        /// <summary>
        /// Index 0 yields Set and index 1 yields SetOption. Any other index throws, which matches a
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Set);
            }
            if (index == 1)
            {
                return slot.Fill(SetOption);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion
        #region Factory

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        static OraAlterSessionSetClause.NodeFactory factory;

        /// <summary>
        /// Gives the shared Factory base its error nodes, built from a location or from text, and a
        /// Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterSessionSetClause, OraAlterSessionSetClause.Builder>
        {
            protected override OraAlterSessionSetClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterSessionSetClause(ref location);
            }

            protected override OraAlterSessionSetClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterSessionSetClause(text);
            }

            public override OraAlterSessionSetClause.Builder CreateBuilder(OraAlterSessionSetClause node)
            {
                return new OraAlterSessionSetClause.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterSessionSetClause, OraAlterSessionSetClause.Builder> Factory
        {
            get { return (factory ?? (factory = new OraAlterSessionSetClause.NodeFactory())); }
        }
        #endregion

        /// <summary>
        /// Copies this node changing the indicated members.
        /// </summary>
        /// <param name="setOption">New value for SetOption or the same value if null</param>
        /// <param name="trackerTokenSource">Optional copy tracker token source.</param>
        /// <returns>The new copy</returns>
        [ExcludeFromCodeCoverage]
        public OraAlterSessionSetClause Copy(OraAlterSessionSetClauseOption setOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Set is reused from this node, and a null argument keeps the current SetOption, so
            // Copy can replace the option but cannot clear it.
            var result = OraEmit.Instance.CreateAlterSessionSetClause(
                this.Set,
                setOption ?? this.SetOption
                );
            // Links the new node to this one, through the token source if one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the replacer context has been applied to it,
            // in slot order.
            return OraEmit.Instance.CreateAlterSessionSetClause(
                    ctx.Apply(this.Set),
                    ctx.Apply(this.SetOption)
                    );
        }
        #endregion
        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can find
        /// it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraAlterSessionSetClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraAlterSessionSetClause node, SerializerContext ctx)
            {
                // Writes Set first and SetOption second; CreateObject reads them back in this same
                // order.
                ctx.Write(node.Set);
                ctx.Write(node.SetOption);
            }

            /// <summary>
            /// Reads must happen in the same order as WriteChildren writes them. The non-validating
            /// constructor is used, so children read from the stream are stored without a null
            /// check.
            /// </summary>
            protected override OraAlterSessionSetClause CreateObject(SerializerContext ctx)
            {
                return new OraAlterSessionSetClause(
                    (SqlKeyword)ctx.Read(),
                    (OraAlterSessionSetClauseOption)ctx.Read(),
                    0
                    );
            }
        }
        #endregion
        #region Builder

        /// <summary>
        /// A builder for the corresponding node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<OraAlterSessionSetClause>
        {
            #region Members
            /// <summary>
            /// Holds only the option; the builder keeps no Set keyword of its own.
            /// </summary>
            private BaseBuilder.Member<OraAlterSessionSetClauseOption> setOption;
            #endregion
            #region Constructor
            /// <summary>
            /// Create an instance of the corresponding builder type to build the indicated type of node.
            /// If origin is not specified or is null, a new builder will be created.
            /// </summary>
            /// <param name="origin">Optional node to be builded.</param>
            public Builder(OraAlterSessionSetClause origin = null)
                : base(origin)
            {
                // With a null origin, setOption stays unset until it is assigned through SetOption
                // or a nested builder.
                if (origin != null)
                {
                    this.setOption.Value = origin.SetOption;
                }
            }
            #endregion
            #region AstType
            public override int TypeId { get { return OraConstants.AlterSessionSetClause; } }
            #endregion
            #region Properties

            public OraAlterSessionSetClauseOption SetOption
            {
                get { return this.setOption.Value; }
                // Rejects null as soon as it is assigned, naming the property in the message, and
                // passes this builder along with the value to SetValue.
                set { this.setOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.SetOption)} value can't be null."), this); }
            }
            #endregion
            #region Nested builders
            /// <summary>
            /// Gets a nested builder for the option through the given factory, passing the
            /// setOption member by reference.
            /// </summary>
            public TBuilder GetSetOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraAlterSessionSetClauseOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref setOption);
            }

            /// <summary>
            /// Attaches an existing builder as the source of the SetOption value.
            /// </summary>
            public void SetSetOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraAlterSessionSetClauseOption
            {
                setOption.SetBuilder(builder, this);
            }
            #endregion
            #region Node proxies

            public MemberProxy<OraAlterSessionSetClauseOption> GetSetOptionSlot()
            {
                // The ref-returning lambda lets the proxy reach the builder's own setOption member
                // rather than a copy of it.
                return CreateMemberProxy<OraAlterSessionSetClause.Builder, OraAlterSessionSetClauseOption>(this, _ => ref (_.setOption));
            }

            #endregion
            #region Build
            /// <summary>
            /// Implementation method for the final build step.
            /// </summary>
            /// <returns>The node corresponding to this builder.</returns>
            protected override OraAlterSessionSetClause BuildImpl()
            {
                // With an origin, the result is that node's Copy, built with the current option
                // and the builder's copy-tracker token; Set is kept from the origin.
                if (Origin != null)
                    return base.Origin.Copy(
                        this.setOption.GetValue(),
                        this.CopyTrackerToken
                        );
                try
                {
                    // Without an origin, the node is made from the option and the builder's
                    // collected comments. Any ArgumentNullException from this call is rethrown as
                    // the builder's missing-member exception.
                    return OraEmit.Instance.AlterSessionSetClause(
                        this.setOption.GetValue(),
                        base.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
