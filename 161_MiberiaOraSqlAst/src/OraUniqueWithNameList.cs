/*
 * Represents a UNIQUE keyword followed by a parenthesized name list as a syntax node with four
 * readonly children: the keyword, the left parenthesis, the name list and the right parenthesis.
 * Nodes come from the internal constructors, which null-check every member first, or from Builder.
 * Builder edits only the name list and produces a new node through Copy or the emitter. GetSlot
 * and SlotCount expose the children in source order for generic tree walks. Replace rebuilds the
 * node from transformed children, and the nested Serializer writes and reads the same four
 * children in that order.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using System.CodeDom;
    using Zenletia.Common.Tools;

    public class OraUniqueWithNameList : OraCompound
    {
        /// <summary>
        /// The four children are in source order; GetSlot slots 0 to 3 and the Serializer use this
        /// same order.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Unique;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly Miberia.AnsiSql.AST.SqlNameList NameList;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        public new const string NodeName = "UniqueWithNameList";

        /// <summary>
        /// The check runs inside the constructor-initializer argument, so a null member throws
        /// before the base constructor or any field assignment runs. MemberValidation either throws
        /// or returns true, so the conditional always passes unique through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraUniqueWithNameList(
            Miberia.AnsiSql.AST.SqlKeyword unique,
            Miberia.AnsiSql.AST.SqlPunctuator lpar,
            Miberia.AnsiSql.AST.SqlNameList nameList,
            Miberia.AnsiSql.AST.SqlPunctuator rpar
        )
            : this(
                MemberValidation(unique, lpar, nameList, rpar) ? unique : null,
                lpar,
                nameList,
                rpar,
                0
            )
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword unique,
            Miberia.AnsiSql.AST.SqlPunctuator lpar,
            Miberia.AnsiSql.AST.SqlNameList nameList,
            Miberia.AnsiSql.AST.SqlPunctuator rpar
        )
        {
            // Picks the first null member in source order, so if both lpar and rpar are null the
            // exception names only Lpar.
            string p = unique == null
                ? "Unique"
                : lpar == null
                    ? "Lpar"
                    : nameList == null
                        ? "NameList"
                        : rpar == null
                            ? "Rpar"
                            : null;
            if (p != null)
            {
                throw new ArgumentNullException(
                    p,
                    $"{typeof(OraUniqueWithNameList).Name} must not contain null members."
                );
            }

            return true;
        }

        /// <summary>
        /// Assigns the members without checking them. The int parameter only sets this overload
        /// apart from the validating one with the same four node types. The Serializer's
        /// CreateObject calls this constructor directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUniqueWithNameList(
            Miberia.AnsiSql.AST.SqlKeyword unique,
            Miberia.AnsiSql.AST.SqlPunctuator lpar,
            Miberia.AnsiSql.AST.SqlNameList nameList,
            Miberia.AnsiSql.AST.SqlPunctuator rpar,
            int __filler
        )
            : base(0)
        {
            this.Unique = unique;
            this.Lpar = lpar;
            this.NameList = nameList;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Uses the same validate-first pattern as the four-argument overload, but the node carries
        /// the given source location and is marked as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraUniqueWithNameList(
            Miberia.AnsiSql.AST.SqlKeyword unique,
            Miberia.AnsiSql.AST.SqlPunctuator lpar,
            Miberia.AnsiSql.AST.SqlNameList nameList,
            Miberia.AnsiSql.AST.SqlPunctuator rpar,
            ref Zenletia.Common.AST.LocationInfo locationInfo
        )
            : this(
                ref locationInfo,
                MemberValidation(unique, lpar, nameList, rpar) ? unique : null,
                lpar,
                nameList,
                rpar
            )
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUniqueWithNameList(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword unique,
            Miberia.AnsiSql.AST.SqlPunctuator lpar,
            Miberia.AnsiSql.AST.SqlNameList nameList,
            Miberia.AnsiSql.AST.SqlPunctuator rpar
        )
            : base(ref locationInfo, false)
        {
            this.Unique = unique;
            this.Lpar = lpar;
            this.NameList = nameList;
            this.Rpar = rpar;
        }

        /// <summary>
        /// The error-node constructors below leave all four members unassigned (null), so code that
        /// reads Unique, Lpar, NameList or Rpar must allow for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUniqueWithNameList(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// NodeFactory uses this overload for its text-based error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraUniqueWithNameList(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Shorthand for the location-based error node, passing isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraUniqueWithNameList(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUniqueWithNameList(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Returns the same identifier as Builder.TypeId, so the node and its builder
                // report the same kind.
                return OraConstants.UniqueWithNameList;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Zenletia.Common.AST.Slot slot
        )
        {
            // Maps each index to a child in source order: 0 is the keyword, 1 the opening
            // parenthesis, 2 the name list (filled as a compound) and 3 the closing parenthesis.
            // Any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.Atom)this.Unique);
                case 1:
                    return slot.Fill((Zenletia.Common.AST.Atom)this.Lpar);
                case 2:
                    return slot.Fill((Zenletia.Common.AST.ICompound)this.NameList);
                case 3:
                    return slot.Fill((Zenletia.Common.AST.Atom)this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases in GetSlot.
                return 4;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraUniqueWithNameList, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraUniqueWithNameList Copy(
            Miberia.AnsiSql.AST.SqlNameList nameList = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Only the name list can be swapped; the keyword and both parentheses are reused from
            // this node. A null argument keeps the current name list.
            OraUniqueWithNameList node = OraEmit.Instance.CreateUniqueWithNameList(
                Unique,
                Lpar,
                nameList ?? NameList,
                Rpar
            );
            // Records the new node as a copy of this one, passing the optional token source along.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the emitter builds a new node, so
            // this node is left unchanged.
            return OraEmit.Instance.CreateUniqueWithNameList(
                ctx.Apply(this.Unique),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.NameList),
                ctx.Apply(this.Rpar)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraUniqueWithNameList, Builder>
        {
            /// <summary>
            /// Error nodes use the location or text constructors, and builders wrap an existing
            /// node as their origin.
            /// </summary>
            protected override OraUniqueWithNameList CreateErrorNode(
                ref LocationInfo location
            )
            {
                return new OraUniqueWithNameList(ref location);
            }

            protected override OraUniqueWithNameList CreateErrorNode(
                Sequence<PlainAtom> text
            )
            {
                return new OraUniqueWithNameList(text);
            }

            public override Builder CreateBuilder(OraUniqueWithNameList node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Zenletia.Common.AST.Compound.CompoundSerializer<OraUniqueWithNameList>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
                OraUniqueWithNameList node,
                Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                // This write order defines the stream format, and CreateObject must read the
                // children back in exactly this order.
                ctx.Write(node.Unique);
                ctx.Write(node.Lpar);
                ctx.Write(node.NameList);
                ctx.Write(node.Rpar);
            }

            protected override OraUniqueWithNameList CreateObject(
                Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                // Reads the four children back in write order through the non-validating
                // constructor, so a null read from the stream is not rejected here.
                return new OraUniqueWithNameList(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlNameList)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Filled lazily by the Factory property.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778295273L; // ——[ DO NOT DELETE OR MODIFY THIS LINE ]——

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraUniqueWithNameList>
        {
            /// <summary>
            /// The name list is the only editable member. It holds either a plain value or a nested
            /// builder, and BuildImpl prefers the builder's result when one is set.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlNameList> nameList;

            public Builder(OraUniqueWithNameList origin = null)
                : base(origin)
            {
                // When there is an origin, its name list is preloaded so the getter shows the
                // existing value.
                if (origin != null)
                {
                    this.nameList.Value = origin.NameList;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.UniqueWithNameList;
                }
            }

            public Miberia.AnsiSql.AST.SqlNameList NameList
            {
                get
                {
                    return this.nameList.Value;
                }

                set
                {
                    // A null is rejected here, at assignment time, rather than during the build.
                    this.nameList.SetValue(
value ?? throw new ArgumentNullException(nameof(value), "NameList value can't be null."),
this);
                }
            }

            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a name-list builder created through the given factory, tied to the
                // nameList member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlNameList, TNode, TBuilder>(factory, ref this.nameList);
            }

            public Miberia.AnsiSql.AST.SqlNameList.Builder GetNameListBuilder()
            {
                return GetNameListBuilder(SqlNameList.Factory);
            }

            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlNameList
            {
                this.nameList.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlNameList>)builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlNameList> GetNameListSlot()
            {
                // The static lambda returns the field by reference, so the proxy works on this
                // builder's own nameList storage.
                return CreateMemberProxy(this, static b => ref b.nameList);
            }

            protected override OraUniqueWithNameList BuildImpl()
            {
                // When there is an origin, the result is a copy that keeps the origin's keyword
                // and parentheses and takes the edited name list. A nested builder's result takes
                // precedence over the plain value.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.nameList.Builder?.Build() ?? this.nameList.Value,
                        this.CopyTrackerToken
                    );
                }

                try
                {
                    // Without an origin, only the name list and the comments are passed to the
                    // emitter. A missing name list surfaces as ArgumentNullException, which is
                    // turned into the builder's missing-member error.
                    return OraEmit.Instance.UniqueWithNameList(
                        this.nameList.Builder?.Build() ?? this.nameList.Value,
                        this.Comments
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
