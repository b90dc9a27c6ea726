/*
 * Models one parsed clause as an immutable syntax-tree node: a required keyword token followed by
 * an optional trailing keyword. The internal constructors reject a null keyword and then chain to
 * protected constructors that only assign fields. Other protected constructors build error nodes
 * from a location or from raw text for the nested factory. GetSlot and SlotCount expose the two
 * children by index, the nested serializer writes and reads them in that same order, and Copy and
 * Replace rebuild the node through OraEmit. The nested Builder keeps an editable copy of the
 * optional member only.
 */
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCDeclarationIndicatorClause : OraCompound
    {
        /// <summary>
        /// Required child that fills slot 0; the internal constructors throw ArgumentNullException
        /// when it is null.
        /// </summary>
        public readonly SqlKeyword Indicator;
        /// <summary>
        /// Optional child that fills slot 1, and the only member that Copy and the Builder let a
        /// caller change.
        /// </summary>
        public readonly Option<OraTdoStructKeyword> TdoOrStruct;

        public const string NodeName = "PlCDeclarationIndicatorClause";

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationIndicatorClause(SqlKeyword indicator, Option<OraTdoStructKeyword> tdoOrStruct)
            : this(MemberValidation(indicator)
                        ? indicator
                        : default , tdoOrStruct, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, because C# evaluates the chained constructor's
        /// arguments before any constructor body, so the check has to sit in an argument
        /// expression. It either throws or returns true, so the conditional at its call sites
        /// always passes the argument through and its default branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword indicator)
        {
            var nullMember =
                                    indicator == null ? "Indicator" :null;
            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "OraPlCDeclarationIndicatorClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checking. The unused int parameter only gives this constructor a
        /// signature distinct from the internal two-argument one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationIndicatorClause(SqlKeyword indicator, Option<OraTdoStructKeyword> tdoOrStruct, int __filler)
            : base(0)
        {
            Indicator = indicator;
            TdoOrStruct = tdoOrStruct;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationIndicatorClause(SqlKeyword indicator, Option<OraTdoStructKeyword> tdoOrStruct, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(indicator)
                        ? indicator
                        : default, tdoOrStruct)
        {
        }

        /// <summary>
        /// Location-carrying counterpart of the assigning constructor; it passes isError false to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationIndicatorClause(ref LocationInfo locationInfo, SqlKeyword indicator, Option<OraTdoStructKeyword> tdoOrStruct)
            : base(ref locationInfo, false)
        {
            Indicator = indicator;
            TdoOrStruct = tdoOrStruct;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationIndicatorClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationIndicatorClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError true and leaves both fields unset, and the
        /// factory's CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationIndicatorClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationIndicatorClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlCDeclarationIndicatorClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The cast to uint folds negative indexes into the upper-bound test: -1 becomes
            // 4294967295, which exceeds 1 and throws, so only 0 and 1 reach the lookups below.
            if ((uint)index > 1U) throw new ArgumentException("Index out of bounds");
            if (index == 0) return slot.Fill(Indicator);
            // The optional child fills the slot through its own Fill method rather than through
            // slot.Fill.
            if (index == 1) return TdoOrStruct.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the indexes GetSlot accepts, which are 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlCDeclarationIndicatorClause, OraPlCDeclarationIndicatorClause.Builder>
        {
            protected override OraPlCDeclarationIndicatorClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCDeclarationIndicatorClause(ref location);
            }

            protected override OraPlCDeclarationIndicatorClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCDeclarationIndicatorClause(text);
            }

            public override OraPlCDeclarationIndicatorClause.Builder CreateBuilder(OraPlCDeclarationIndicatorClause node)
            {
                return new OraPlCDeclarationIndicatorClause.Builder(node);
            }
        }

        /// <summary>
        /// Built on the first read of Factory and cached here for later reads.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCDeclarationIndicatorClause, OraPlCDeclarationIndicatorClause.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The Export attribute makes this class discoverable as an ISerializerDelegate through MEF
        /// composition; Key returns the uniqueKey constant below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCDeclarationIndicatorClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraPlCDeclarationIndicatorClause node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Indicator);
                node.TdoOrStruct.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them, keyword first and optional
            /// member second, so changing one order without the other misreads stored data. The
            /// node comes from the constructor that does no null check.
            /// </summary>
            protected override OraPlCDeclarationIndicatorClause CreateObject(SerializerContext ctx)
            {
                return new OraPlCDeclarationIndicatorClause((SqlKeyword)ctx.Read(), Option<OraTdoStructKeyword>.Read(ctx), 0);
            }
        }
        const long uniqueKey = 639276723780303962;

        /// <summary>
        /// A null tdoOrStruct argument, which is the default, keeps the current optional member,
        /// and the Indicator keyword is always reused. TrackCopy then links the new node with the
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationIndicatorClause Copy(Option<OraTdoStructKeyword>? tdoOrStruct = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreatePlCDeclarationIndicatorClause(Indicator, tdoOrStruct.HasValue ? tdoOrStruct.Value : TdoOrStruct);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Passes each child through the replacer context and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlCDeclarationIndicatorClause(ctx.Apply(Indicator), ctx.Apply(TdoOrStruct));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCDeclarationIndicatorClause>
        {
            OraTdoStructKeyword tdoOrStruct;

            /// <summary>
            /// Copies the optional member from the origin only when it is present; otherwise the
            /// field stays null.
            /// </summary>
            public Builder(OraPlCDeclarationIndicatorClause origin = null)
                : base(origin)
            {
                if (origin != null) {
                    if (origin.TdoOrStruct.HasValue)
                        tdoOrStruct = origin.TdoOrStruct.Value;
                }
            }

            public override int TypeId { get { return OraConstants.PlCDeclarationIndicatorClause; } }

            public OraTdoStructKeyword TdoOrStruct
            {
                get { return tdoOrStruct; }
                set { this.tdoOrStruct = value; SetModified(); }
            }

            protected override OraPlCDeclarationIndicatorClause BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so the origin's keyword
                // carries over and only the optional member comes from this builder, wrapped in an
                // Option by the cast.
                if (Origin != null)
                {
                    return Origin.Copy((Option<OraTdoStructKeyword>)tdoOrStruct, CopyTrackerToken);
                }
	            try {
		            return OraEmit.Instance.PlCDeclarationIndicatorClause(tdoOrStruct, Comments);
	            } catch (ArgumentNullException e) {
		            // An ArgumentNullException raised while the node is created is converted by
		            // GetMissingMemberException and rethrown.
		            throw GetMissingMemberException(e);
	            }
            }
        }
    }
}
