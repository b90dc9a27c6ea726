/*
 * Holds an edition option as an immutable syntax-tree node: an edition keyword stored by the
 * OraEvaluationEditionOption base and a name stored here. It has validating constructors, two
 * child slots, a serializer, a cached factory and a builder. The keyword goes to the base
 * constructor while Name is set locally, and the slots, serializer and Replace all use the order
 * keyword then name. Copying keeps the keyword and may swap the name, and the base's
 * edition-option copy hook routes to that same Copy. The builder edits only the name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraNamedEdition : OraEvaluationEditionOption
    {
        /// <summary>
        /// Name child in slot 1; the keyword in slot 0 is the base's Edition.
        /// </summary>
        public readonly SqlName Name;

        public const string NodeName = "NamedEdition";

        /// <summary>
        /// Returned by the Serializer as its Key, identifying this node type among the exported
        /// serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723780224144L;

        /// <summary>
        /// Validation runs in the initializer, so a null keyword or name throws before any base
        /// constructor executes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNamedEdition(OraKeyword edition, SqlName name)
            :
            this(MemberValidation(edition, name) ? edition : null, name, 0)
        {
        }

        /// <summary>
        /// Checks Edition before Name, so if both are null the exception names Edition. It returns
        /// true only so it fits in a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword edition, SqlName name)
        {
            var test = 
                edition is null ? nameof(Edition) :
                name is null ? nameof(Name) :
                null ;
            if (test != null)
            {
                throw new ArgumentNullException(test, "OraNamedEdition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor used after validation and by the Serializer; the keyword is handed
        /// to the base and only Name is stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNamedEdition(OraKeyword edition, SqlName name, int __filler)
            : base(edition, 0)
        {
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal OraNamedEdition(OraKeyword edition, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(edition, name) ? edition : null, name)
        {
        }

        /// <summary>
        /// Location-aware form that also passes the keyword to the base and stores Name locally.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNamedEdition(ref LocationInfo locationInfo, OraKeyword edition, SqlName name)
            : base(ref locationInfo, edition)
        {
            Name = name;
        }
    
        /// <summary>
        /// This constructor and the error constructors below leave Name null and pass no keyword to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNamedEdition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraNamedEdition(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal OraNamedEdition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNamedEdition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.NamedEdition;

        /// <summary>
        /// Slot 0 is the base's Edition and slot 1 is Name; this must match SlotCount and the
        /// Serializer's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Edition),
                1 => slot.Fill(Name),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraNamedEdition, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraNamedEdition, Builder>
        {
            protected override OraNamedEdition CreateErrorNode(ref LocationInfo location)
            {
                return new OraNamedEdition(ref location);
            }

            protected override OraNamedEdition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNamedEdition(text);
            }

            public override Builder CreateBuilder(OraNamedEdition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Lets code holding the base edition-option type copy this node; the name is unchanged and
        /// only the tracker source is forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraEvaluationEditionOption CopyEvaluationEditionOption(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Keeps the keyword and uses the given name, or the current one when null is passed, so
        /// the name cannot be cleared. It hides the base Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraNamedEdition Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateNamedEdition(Edition, name ?? Name);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from both children after the replacer context has processed them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateNamedEdition(
                ctx.Apply(Edition),
                ctx.Apply(Name)
                );
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : OraCompound.CompoundSerializer<OraNamedEdition>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the keyword then the name. CreateObject reads them back in that order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraNamedEdition node, SerializerContext ctx)
            {
                ctx.Write(node.Edition);
                ctx.Write(node.Name);
            }

            protected override OraNamedEdition CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so stored null children are not rejected here.
                return new OraNamedEdition(
                    (OraKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable counterpart whose only editable child is the name; the keyword comes from an
        /// origin through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraNamedEdition>
        {
            private BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// Seeds the member from the origin, so Name reads the existing child before any set.
            /// </summary>
            public Builder(OraNamedEdition origin = null) : base (origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId =>
                OraConstants.NamedEdition;

            public SqlName Name
            {
                get { return name.Value; }
                set 
                { 
                    // Rejects null, so the name can be replaced but not cleared through this
                    // property.
                    var val = value ?? 
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    name.SetValue(val, this);
                }
            }

            /// <summary>
            /// Returns a child builder for Name, obtained through factory and kept in the name
            /// member, so it can be edited before Build.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // Wraps a by-ref accessor to the name member for use through a MemberProxy.
                return CreateMemberProxy(this, builder => ref builder.name);
            }

            protected override OraNamedEdition BuildImpl()
            {
                // With an origin, the result is a copy keeping its keyword; if GetValue yields
                // null, Copy keeps the origin's name.
                if (Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        CopyTrackerToken
                        );
                }
                try
                {
                    // Without an origin, only the name and the builder's comments are passed to
                    // OraEmit.NamedEdition.
                    return OraEmit.Instance.NamedEdition(
                        name.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // ArgumentNullException from a missing name is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
