/*
 * Holds a tree node made of a required name and an optional argument list, and exposes them as two
 * ordered child slots. The validating constructors reject a null name. The serializer writes the
 * name and the argument option, then reads them back in that order through the unchecked filler
 * constructor. Copy and Replace build new nodes through PgEmit and leave this one as it is. The
 * Builder keeps each member as either a value or a nested builder, then either copies its origin
 * with the resolved members or asks PgEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#region 'PgOpClass' Node System

namespace Miberia.Pg.Sql.Ast
{
    #region Node Definition
    public partial class PgOpClass
        : PgCompound, ISqlIndexElementOption
    {
        public const string NodeName = "OpClass";

        public readonly SqlName Name;
        public readonly Option<SqlArgumentList> Arguments;

        /// <summary>
        /// MemberValidation runs first, so a null name throws ArgumentNullException before any
        /// field is set; Arguments may be an empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgOpClass(SqlName name, Option<SqlArgumentList> arguments)
            : this(MemberValidation(name) ? name : default, arguments, default) { }

        /// <summary>
        /// Only Name is checked, because Arguments is an Option and cannot itself be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name)
        {
            var argName = default(string);
            if (name == null) { argName = "Name"; }
            if (argName != null) throw new ArgumentNullException(argName, "PgOpClass must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the validating one; the members are
        /// stored unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgOpClass(SqlName name, Option<SqlArgumentList> arguments, int __filler)
            : base(0)
        {
            Name = name;
            Arguments = arguments;
        }

        /// <summary>
        /// Validating variant that also passes the source location to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgOpClass(SqlName name, Option<SqlArgumentList> arguments, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : default, arguments) { }

        [ExcludeFromCodeCoverage]
        protected PgOpClass(ref LocationInfo locationInfo, SqlName name, Option<SqlArgumentList> arguments)
            : base(ref locationInfo, false)
        {
            Name = name;
            Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        protected PgOpClass(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PgOpClass(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This and the text-based constructor serve NodeFactory for error nodes; Name and
        /// Arguments stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgOpClass(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgOpClass(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.OpClass;
            }
        }

        /// <summary>
        /// Index 0 is Name and 1 is Arguments, matching SlotCount 2 and the serializer's order; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) { return slot.Fill(Name); }
            if (index == 1) { return Arguments.Fill(ref slot); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Makes error nodes from a location or raw text, and builders over existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgOpClass, Builder>
        {
            protected override PgOpClass CreateErrorNode(ref LocationInfo location)
            {
                return new PgOpClass(ref location);
            }

            protected override PgOpClass CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgOpClass(text);
            }

            public override Builder CreateBuilder(PgOpClass node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgOpClass, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
    }
    #endregion

    #region Serialization
    partial class PgOpClass
    {
        private const long uniqueKey = 639_276_723_731_708_503L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<PgOpClass>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PgOpClass node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Arguments.Serialize(ctx);
            }

            /// <summary>
            /// Reads Name and then the Arguments option, in the order WriteChildren wrote them. The
            /// trailing default picks the int-filler constructor, so the read name is not
            /// null-checked.
            /// </summary>
            protected override PgOpClass CreateObject(SerializerContext ctx)
            {
                return new PgOpClass(
                    (SqlName)ctx.Read(),
                    Option<SqlArgumentList>
                        .Read(ctx),
                    default);
            }
        }
    }
    #endregion

    #region Operations
    partial class PgOpClass
    {
        [ExcludeFromCodeCoverage]
        public PgOpClass Copy(SqlName name = null, Option<SqlArgumentList>? arguments = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null name keeps this node's Name, and a null outer arguments keeps its Arguments.
            // Any supplied Option, even an empty one, replaces Arguments, so passing an empty
            // Option drops the argument list.
            var ret = PgEmit.Instance.CreateOpClass(
            name != null ? name : this.Name,
            arguments.HasValue ? arguments.Value : this.Arguments
            );
            // Registers the new node against the optional tracker source.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
    }
    #endregion

    #region Replacing
    partial class PgOpClass
    {
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes Name and Arguments through the replacer context in slot order and builds a
            // new node from the results.
            return PgEmit.Instance.CreateOpClass(
            ctx.Apply(Name),
            ctx.Apply(Arguments)
            );
        }
    }
    #endregion

    #region Builder
    partial class PgOpClass
    {
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PgOpClass>
        {
            /// <summary>
            /// Each member holds either a direct value or a nested builder; for arguments,
            /// BuildImpl prefers the builder's result over the stored value.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlArgumentList> arguments;

            public Builder(PgOpClass origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Name is copied without a check, while Arguments is copied only when the
                    // origin has them, otherwise the member stays empty.
                    name.Value = origin.Name;
                    if (origin.Arguments.HasValue) { arguments.Value = origin.Arguments.Value; }
                }
            }

            public override int TypeId { get { return PgConstants.OpClass; } }

            public SqlName Name
            {
                get { return name.Value; }
                // Rejects null so that a name set through this property is never null; the
                // Arguments setter below accepts null.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member is passed by reference, so the nested builder obtained through the
                // factory is kept in this builder's own name field.
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's own member and not a copy.
                return CreateMemberProxy(this, (Builder builder) => ref builder.name);
            }

            public SqlArgumentList Arguments
            {
                get { return arguments.Value; }
                set { arguments.SetValue(value, this); }
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref arguments);
            }

            /// <summary>
            /// Shortcut that uses SqlArgumentList's own factory.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentsBuilder()
            {
                return GetArgumentsBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                arguments.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentsSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.arguments);
            }

            protected override PgOpClass BuildImpl()
            {
                if (Origin != null)
                {
                    // The resolved argument list is always wrapped by Option.New, so Copy takes
                    // the builder's Arguments in place of the origin's, even when none was set.
                    return Origin.Copy(
                    name.GetValue(),
                    Option.New(arguments.Builder?.Build() ?? arguments.Value),
                    CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // The same member resolution feeds PgEmit here. Any ArgumentNullException
                        // raised during the call is rethrown through GetMissingMemberException.
                        return PgEmit.Instance.OpClass(
                        name.GetValue(),
                        arguments.Builder?.Build() ?? arguments.Value
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
    #endregion

}
#endregion
