/*
 * Represents a clone statement used as a table source in a FROM clause, as a syntax-tree node with
 * one child, CloneStatement. Nodes come from three places: internal constructors that reject a
 * null child, protected error-node constructors reached through the static Factory, and the
 * Serializer, which rebuilds through an unvalidated constructor. Generic tree walks see the child
 * as slot 0 only. Copy and Replace never change this node; they build a new one through
 * SfEmit.Instance. The nested Builder keeps the child in a Member field and produces the node in
 * BuildImpl.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


// Wrapper for CloneStatement inside FROM clause: "FROM <clone_statement>"
// @OctopusAddonFile

#region Generator Metadata
//@OctopusGeneratedFile @OctopusGeneratorId(SfCloneTableSource.cs) @OctopusGeneratorVersion(1.0) <Metadata>
//</Metadata>
#endregion Generator Metadata

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfCloneTableSource
        : SqlTableContentsSource // @OctopusSqlContext(Engine.FromClause)
    {
        /// <summary>
        /// Set once by a constructor; the error-node constructors leave it null.
        /// </summary>
        public readonly SfCloneStatement CloneStatement;

        public new const string NodeName = "CloneTableSource";

        private static readonly Nil InitToken;

        /// <summary>
        /// Runs once, before the first instance or static member is used, so
        /// SfLanguageServices.InitToken is read and its type initialized before any node of this
        /// type is built.
        /// </summary>
        static SfCloneTableSource()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation throws before the protected constructor runs, and since it only ever
        /// returns true, the ternary always forwards cloneStatement unchanged.
        /// </summary>
        internal SfCloneTableSource(SfCloneStatement cloneStatement)
            : this(MemberValidation(cloneStatement) ? cloneStatement : default, default(int))
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming CloneStatement when the argument is null; otherwise
        /// returns true, which lets the call sit inside a constructor initializer.
        /// </summary>
        private static bool MemberValidation(SfCloneStatement cloneStatement)
        {
            var memberName = null == cloneStatement ? nameof(CloneStatement) : default;
            if (null != memberName)
                throw new ArgumentNullException(memberName, "SfCloneTableSource must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the internal one;
        /// the Serializer calls it directly.
        /// </summary>
        protected SfCloneTableSource(SfCloneStatement cloneStatement, int __filler)
            : base(default(int))
        {
            // Dependency dummy use to force calling of linked method
            var token = InitToken;

            this.CloneStatement = cloneStatement;
        }

        /// <summary>
        /// Same validation as the other internal constructor, plus a source location; the swapped
        /// argument order selects the protected overload below.
        /// </summary>
        internal SfCloneTableSource(SfCloneStatement cloneStatement, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cloneStatement) ? cloneStatement : default)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, so this builds a normal node that carries a
        /// location.
        /// </summary>
        protected SfCloneTableSource(ref LocationInfo locationInfo, SfCloneStatement cloneStatement)
            : base(ref locationInfo, default(bool))
        {
            // Dependency dummy use to force calling of linked method
            var token = InitToken;

            this.CloneStatement = cloneStatement;
        }

        protected SfCloneTableSource(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Dependency dummy use to force calling of linked method
            var token = InitToken;
        }

        /// <summary>
        /// Error node built from raw text, with CloneStatement left null; NodeFactory uses it.
        /// </summary>
        protected internal SfCloneTableSource(Sequence<PlainAtom> text)
            : base(text)
        {
            // Dependency dummy use to force calling of linked method
            var token = InitToken;
        }


        /// <summary>
        /// Error node for a location only: it passes true as the error flag and leaves
        /// CloneStatement null. NodeFactory.CreateErrorNode uses it.
        /// </summary>
        protected internal SfCloneTableSource(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Dependency dummy use to force calling of linked method
            var token = InitToken;
        }

        protected SfCloneTableSource(PlainAtom node) : base(node)
        {
            // Dependency dummy use to force calling of linked method
            var token = InitToken;
        }

        protected override int AstType => SfConstants.CloneTableSource;

        /// <summary>
        /// Index 0 yields CloneStatement, and any other index, for example 1, throws
        /// ArgumentException, in line with SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(CloneStatement);

            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 1;

        private static NodeFactory factory;
        /// <summary>
        /// Created on first read and cached in the static field, so later reads return the same
        /// NodeFactory.
        /// </summary>
        public static new Factory<SfCloneTableSource, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<SfCloneTableSource, SfCloneTableSource.Builder>
        {
            protected override SfCloneTableSource CreateErrorNode(ref LocationInfo location)
            {
                return new SfCloneTableSource(ref location);
            }

            protected override SfCloneTableSource CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCloneTableSource(text);
            }

            public override SfCloneTableSource.Builder CreateBuilder(SfCloneTableSource node)
            {
                return new SfCloneTableSource.Builder(node);
            }
        }

        /// <summary>
        /// Every argument goes to CloneStatement.Copy, and SfEmit.Instance wraps the resulting
        /// statement in a new table source. The copy is then registered with TrackCopy using the
        /// same tracker source.
        /// </summary>
        public SfCloneTableSource Copy(
                SqlName sourceName = default,
                System.Nullable<Option<SfAtBeforeTimeTravel>> atBeforeTimeTravel = default,
                ICopyTrackerTokenSource trackerTokenSource = default)
        {
            SfCloneTableSource retnode =
                SfEmit.Instance.CreateCloneTableSource(
                        this.CloneStatement.Copy(
                            sourceName: sourceName, atBeforeTimeTravel: atBeforeTimeTravel, trackerTokenSource: trackerTokenSource));
            TrackCopy(retnode, trackerTokenSource);
            return retnode;
        }

        /// <summary>
        /// Applies the replacer to the single child and wraps the result in a new node.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCloneTableSource(
                ctx.Apply(this.CloneStatement));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfCloneTableSource>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfCloneTableSource node, SerializerContext ctx)
            {
                // Writes only the child, so CreateObject reads it back in one matching step.
                ctx.Write<SfCloneStatement>(node.CloneStatement);
            }

            protected override SfCloneTableSource CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so MemberValidation is not run on deserialized
                // input.
                return new SfCloneTableSource((SfCloneStatement)ctx.Read(), default(int));
            }
        }
        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724022816061L;

        public override LanguageServices Services => SfLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCloneTableSource>
        {
            /// <summary>
            /// With an origin, the child is copied straight into the Member field, so the setter's
            /// null check and its SetValue call with this builder are skipped.
            /// </summary>
            public Builder(SfCloneTableSource origin = default)
                : base(origin)
            {
                if (null != origin)
                {
                    this.cloneStatement.Value = origin.CloneStatement; // Not calling setter on purpose

                }
            }

            public override int TypeId => SfConstants.CloneTableSource;

            public SfCloneStatement CloneStatement
            {
                get { return this.cloneStatement.Value; }
                set
                {
                    // Null is rejected here; without an origin, the member stays unset until this
                    // setter or SetCloneStatementBuilder is used.
                    this.cloneStatement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CloneStatement value can't be null."), this);
                }
            }
            public TBuilder GetCloneStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfCloneStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SfCloneStatement, TNode, TBuilder>(factory, ref this.cloneStatement);
            }

            public void SetCloneStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfCloneStatement
            {
                this.cloneStatement.SetBuilder(builder, this);
            }

            public MemberProxy<SfCloneStatement> GetCloneStatementSlot()
            {
                // The lambda returns the member by reference, so the proxy can read and write
                // cloneStatement on this builder.
                return CreateMemberProxy<Builder, SfCloneStatement>(this, options => ref options.cloneStatement);
            }


            /// <summary>
            /// Always creates a fresh node from the current member value, even when the builder was
            /// made from an origin.
            /// </summary>
            protected override SfCloneTableSource BuildImpl()
            {
                try
                {
                    return SfEmit.Instance.
                        CloneTableSource(
                                
                                this.cloneStatement.GetValue()
                    );
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while building is rethrown as the exception
                    // that GetMissingMemberException produces from it.
                    throw this.GetMissingMemberException(ex);
                }
            }

            Member<SfCloneStatement> cloneStatement;
        } // End Builder
    }
}
