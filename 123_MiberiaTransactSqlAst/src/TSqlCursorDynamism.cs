/*
 * Represents the dynamism option of a T-SQL cursor as an immutable node with four optional keyword
 * children: Static, Keyset, Dynamic and Fast_Forward. Each child is an Option that is either empty
 * or holds its keyword token, and the constructors assign whatever combination they are given. The
 * Builder stores each child as a nullable flag, which BuildImpl passes to Copy when an origin
 * exists and to the emitter otherwise. GetSlot, the Serializer and Replace all visit the children
 * in the same fixed order, 0 to 3.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Serialization = Zenletia.Common.Serialization;

#pragma warning disable CS1591

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlCursorDynamism : Miberia.AnsiSql.AST.SqlCursorOption, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// An absent keyword is stored as an empty Option rather than as null.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Static;
        public readonly Zenletia.Common.AST.Option<TSqlKeyword> Keyset;
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Dynamic;
        public readonly Zenletia.Common.AST.Option<TSqlKeyword> Fast_Forward;

        public const string NodeName = "CursorDynamism";

        #region Node Implementation

        /** Constructors */
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            // This type has no required members, so missingMember is always null. The method
            // therefore always returns true and never throws.
            string missingMember = default(String);
            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, $"{nameof(TSqlCursorDynamism)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// The validation always passes, so this constructor just forwards the four options to the
        /// overload with the filler argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCursorDynamism(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @static, Zenletia.Common.AST.Option<TSqlKeyword> keyset, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @dynamic, Zenletia.Common.AST.Option<TSqlKeyword> fast_Forward) : this(MemberValidation() ? @static : default, keyset, @dynamic, fast_Forward, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlCursorDynamism(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @static, Zenletia.Common.AST.Option<TSqlKeyword> keyset, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @dynamic, Zenletia.Common.AST.Option<TSqlKeyword> fast_Forward, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? @static : default, keyset, @dynamic, fast_Forward) { }

        /// <summary>
        /// The unused int only separates this overload from the internal one. The Serializer's
        /// CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDynamism(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @static, Zenletia.Common.AST.Option<TSqlKeyword> keyset, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @dynamic, Zenletia.Common.AST.Option<TSqlKeyword> fast_Forward, int __filler)
        : base(0)
        {
            _ = InitToken;
            
            Static = @static;
            Keyset = keyset;
            Dynamic = @dynamic;
            Fast_Forward = fast_Forward;
        }
        /// <summary>
        /// Builds a non-error node that carries a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDynamism(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @static, Zenletia.Common.AST.Option<TSqlKeyword> keyset, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> @dynamic, Zenletia.Common.AST.Option<TSqlKeyword> fast_Forward)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            
            Static = @static;
            Keyset = keyset;
            Dynamic = @dynamic;
            Fast_Forward = fast_Forward;
        }
        /// <summary>
        /// Builds an error node with all four options left at their default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDynamism(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlCursorDynamism(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
            
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlCursorDynamism(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = InitToken;
            
        }
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDynamism(Zenletia.Common.AST.PlainAtom node)
        : base(node)
        {
            _ = InitToken;
            
        }

        /** Properties */
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.CursorDynamism; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Each Option fills its own slot. Any index outside 0 to 3 throws
                // ArgumentException.
                case 0: return Static.Fill(ref slot);
                case 1: return Keyset.Fill(ref slot);
                case 2: return Dynamic.Fill(ref slot);
                case 3: return Fast_Forward.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Equals the number of cases in GetSlot.
            get { return 4; }
        }

        /** AST operations */
        static TSqlCursorDynamism()
        {
            InitToken = TSqlLanguageServices.InitToken; // Loads language
        }

        private static readonly Zenletia.Common.Nil InitToken;

        // Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory
        : Factory<TSqlCursorDynamism, Builder>
        {
            protected override TSqlCursorDynamism CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCursorDynamism(ref location);
            }
            protected override TSqlCursorDynamism CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlCursorDynamism(text);
            }
            public override Builder CreateBuilder(TSqlCursorDynamism node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCursorDynamism, Builder> Factory
        {
            // The NodeFactory is created on first access and cached in `factory`.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        // Copy
        [ExcludeFromCodeCoverage]
        public TSqlCursorDynamism
        Copy
        (
            bool? @static = default(bool?)
            , bool? keyset = default(bool?)
            , bool? @dynamic = default(bool?)
            , bool? fast_Forward = default(bool?)
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Each nullable flag has three outcomes: null keeps the current option, true puts a
            // fresh keyword taken from Keyword, and false gives Option.Empty. For example,
            // Copy(@static: false, keyset: true) on a node with only Static set yields a node
            // where Static is empty, Keyset is new, and Dynamic and Fast_Forward are unchanged.
            TSqlCursorDynamism copy = TSqlEmit.Instance.CreateCursorDynamism(@static.HasValue ? @static.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Static) : Zenletia.Common.AST.Option.Empty : Static, keyset.HasValue ? keyset.Value ? (Zenletia.Common.AST.Option<TSqlKeyword>)(TSqlKeyword)(Keyword.Keyset) : Zenletia.Common.AST.Option.Empty : Keyset, @dynamic.HasValue ? @dynamic.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Dynamic) : Zenletia.Common.AST.Option.Empty : Dynamic, fast_Forward.HasValue ? fast_Forward.Value ? (Zenletia.Common.AST.Option<TSqlKeyword>)(TSqlKeyword)(Keyword.Fast_Forward) : Zenletia.Common.AST.Option.Empty : Fast_Forward);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        // Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes every option, in slot order, through the replacer context and rebuilds the
            // node through the emitter.
            return TSqlEmit.Instance.CreateCursorDynamism(ctx.Apply(Static), ctx.Apply(Keyset), ctx.Apply(Dynamic), ctx.Apply(Fast_Forward));
        }

        // Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        // Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<TSqlCursorDynamism>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlCursorDynamism node, Serialization.SerializerContext ctx)
            {
                // Each option serialises itself, including its empty state. The order must match
                // the reads in CreateObject.
                node.Static.Serialize(ctx);
                node.Keyset.Serialize(ctx);
                node.Dynamic.Serialize(ctx);
                node.Fast_Forward.Serialize(ctx);
            }
            protected override TSqlCursorDynamism CreateObject(Serialization.SerializerContext ctx)
            {
                // Reads the four options back in the order they were written.
                return new TSqlCursorDynamism
                (
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    Zenletia.Common.AST.Option<TSqlKeyword>.Read(ctx),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    Zenletia.Common.AST.Option<TSqlKeyword>.Read(ctx),
                    0
                );
            }
        }

        private const long uniqueKey = 639276723842254058L;

        #endregion

        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCursorDynamism>
        {                                                                                       
            /// <summary>
            /// Null means the option was not specified. How it is treated depends on whether
            /// BuildImpl copies an origin or calls the emitter.
            /// </summary>
            private bool? @static;
            private bool? keyset;
            private bool? @dynamic;
            private bool? fast_Forward;

            /// <summary>
            /// Only the options present in the origin are set, and only to true; absent ones stay
            /// null. For example, an origin with only Keyset gives keyset = true and the other
            /// three null. Building then puts a fresh Keyword.Keyset token in place of the origin's
            /// own token.
            /// </summary>
            public Builder(TSqlCursorDynamism origin = default(TSqlCursorDynamism))
            : base(origin)
            {
                if (origin != default(TSqlCursorDynamism))
                {
                    if (origin.Static.HasValue)
                        this.@static = origin.Static.HasValue;
                    if (origin.Keyset.HasValue)
                        this.keyset = origin.Keyset.HasValue;
                    if (origin.Dynamic.HasValue)
                        this.@dynamic = origin.Dynamic.HasValue;
                    if (origin.Fast_Forward.HasValue)
                        this.fast_Forward = origin.Fast_Forward.HasValue;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CursorDynamism;
                }
            }

            public bool? Static                                                             /// <summary>Gets or sets a flag indicating that <see cref="TSqlCursorDynamism.Static"/> should be set when building a <see cref="TSqlCursorDynamism"/> object.</summary>
            {
                get
                {
                    return @static;
                }
                set
                {
                    @static = value;
                    // Marks the builder as modified after any assignment, including one that sets
                    // the flag back to null.
                    this.SetModified();
                }
            }

            public bool? Keyset                                                             /// <summary>Gets or sets a flag indicating that <see cref="TSqlCursorDynamism.Keyset"/> should be set when building a <see cref="TSqlCursorDynamism"/> object.</summary>
            {
                get
                {
                    return keyset;
                }
                set
                {
                    keyset = value;
                    this.SetModified();
                }
            }

            public bool? Dynamic                                                             /// <summary>Gets or sets a flag indicating that <see cref="TSqlCursorDynamism.Dynamic"/> should be set when building a <see cref="TSqlCursorDynamism"/> object.</summary>
            {
                get
                {
                    return @dynamic;
                }
                set
                {
                    @dynamic = value;
                    this.SetModified();
                }
            }

            public bool? Fast_Forward                                                             /// <summary>Gets or sets a flag indicating that <see cref="TSqlCursorDynamism.Fast_Forward"/> should be set when building a <see cref="TSqlCursorDynamism"/> object.</summary>
            {
                get
                {
                    return fast_Forward;
                }
                set
                {
                    fast_Forward = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, each flag goes to Copy under the null, true and false rules
            /// described there. Without one, the flags and Comments go to the emitter. Any
            /// ArgumentNullException is turned into a missing-member exception.
            /// </summary>
            protected override TSqlCursorDynamism BuildImpl()
            {
                if (Origin != default(TSqlCursorDynamism))
                    return Origin.Copy(@static, keyset, @dynamic, fast_Forward, CopyTrackerToken);

                try
                {
                    return TSqlEmit.Instance.CursorDynamism(@static, keyset, @dynamic, fast_Forward, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
