/*
 * Models a PL/SQL result-cache clause as an immutable syntax-tree node with a required keyword and
 * an optional relies-on part. The internal constructors check the keyword for null before storing
 * it, while the protected and error-node constructors store or skip members without any check.
 * GetSlot and SlotCount expose the two children by index, and the serializer writes and reads them
 * in that same order. Copy and Replace rebuild the node through OraEmit. The nested Builder keeps
 * only the optional member; it either copies an origin node or asks OraEmit for a fresh node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraPlResultCacheClause : OraPlPropertyClause
    {
        public readonly OraKeyword Result_cache;
        public readonly Zenletia.Common.AST.Option<OraPlResultReliesOn> ReliesOn;

        public const string NodeName = "PlResultCacheClause";

        private static OraPlResultCacheClause.NodeFactory factory;

        private const long uniqueKey = 639276723780464276L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any base constructor.
        /// It returns true or throws, so the conditional only ever passes result_cache through
        /// unchanged.
        /// </summary>
        internal OraPlResultCacheClause(OraKeyword result_cache, Zenletia.Common.AST.Option<OraPlResultReliesOn> reliesOn)
            : this(MemberValidation(result_cache) ? result_cache : null, reliesOn, 0)
        {
        }

        /// <summary>
        /// Only the keyword is checked. ReliesOn is an Option, so its absence is a legal state and
        /// not a null member.
        /// </summary>
        private static bool MemberValidation(OraKeyword result_cache)
        {
            string paramName = result_cache == null ? "Result_cache" : null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "OraPlResultCacheClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler argument only keeps this signature apart from the internal overload.
        /// No validation happens here, so the serializer's CreateObject can rebuild a node from
        /// stored children.
        /// </summary>
        protected OraPlResultCacheClause(OraKeyword result_cache, Zenletia.Common.AST.Option<OraPlResultReliesOn> reliesOn, int __filler)
            : base(0)
        {
            Result_cache = result_cache;
            ReliesOn = reliesOn;
        }

        internal OraPlResultCacheClause(OraKeyword result_cache, Zenletia.Common.AST.Option<OraPlResultReliesOn> reliesOn, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(result_cache) ? result_cache : null, reliesOn)
        {
        }

        /// <summary>
        /// This overload attaches source location and marks the node as not an error. It stores the
        /// members without checking them; the internal overload above does the check.
        /// </summary>
        protected OraPlResultCacheClause(ref LocationInfo locationInfo, OraKeyword result_cache, Zenletia.Common.AST.Option<OraPlResultReliesOn> reliesOn)
            : base(ref locationInfo, isError: false)
        {
            Result_cache = result_cache;
            ReliesOn = reliesOn;
        }

        protected OraPlResultCacheClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal OraPlResultCacheClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode. It passes isError true and leaves both members at
        /// their defaults.
        /// </summary>
        protected internal OraPlResultCacheClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected OraPlResultCacheClause(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return OraConstants.PlResultCacheClause;
            }
        }

        /// <summary>
        /// Index 0 is the keyword and index 1 is ReliesOn. SlotCount returns 2 to match, and any
        /// other index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Result_cache);
                // The optional member fills the slot through its Option wrapper rather than
                // through slot.Fill.
                case 1: return this.ReliesOn.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        public static Zenletia.Common.AST.Factory<OraPlResultCacheClause, OraPlResultCacheClause.Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return factory ?? (factory = new OraPlResultCacheClause.NodeFactory());
            }
        }

        /// <summary>
        /// A null reliesOn argument keeps the current value. Any Option that is passed, even one
        /// without a value, replaces it. Example: Copy() keeps ReliesOn, while Copy(x) uses x. The
        /// keyword is always reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraPlResultCacheClause Copy(Option<OraPlResultReliesOn>? reliesOn = null,
                                                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlResultCacheClause copy = OraEmit.Instance.CreatePlResultCacheClause(
                Result_cache,
                reliesOn.HasValue ? reliesOn.Value : this.ReliesOn);

            // Records the link between this node and its copy, using the optional token source.
            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and a new node is built from the
            // results.
            return OraEmit.Instance.CreatePlResultCacheClause(
                ctx.Apply(Result_cache),
                ctx.Apply(this.ReliesOn));
        }

        private class NodeFactory : Zenletia.Common.AST.Factory<OraPlResultCacheClause, OraPlResultCacheClause.Builder>
        {
            protected override OraPlResultCacheClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlResultCacheClause(ref location);
            }

            protected override OraPlResultCacheClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlResultCacheClause(text);
            }

            public override OraPlResultCacheClause.Builder CreateBuilder(OraPlResultCacheClause node)
            {
                return new OraPlResultCacheClause.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlResultCacheClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order is keyword then ReliesOn. CreateObject reads in the same order, so
            /// both methods must change together.
            /// </summary>
            protected override void WriteChildren(OraPlResultCacheClause node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Result_cache);
                node.ReliesOn.Serialize(ctx);
            }

            protected override OraPlResultCacheClause CreateObject(SerializerContext ctx)
            {
                // This uses the unvalidated __filler constructor.
                return new OraPlResultCacheClause((OraKeyword)ctx.Read(), Option<OraPlResultReliesOn>.Read(ctx), 0);
            }
        }

        public class Builder : CompoundBuilder<OraPlResultCacheClause>
        {
            /// <summary>
            /// The builder stores no keyword. With an origin, BuildImpl reuses the origin's keyword
            /// through Copy; without one, OraEmit receives only this member and the comments.
            /// </summary>
            private BaseBuilder.Member<OraPlResultReliesOn> reliesOn;

            public Builder(OraPlResultCacheClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An absent ReliesOn on the origin leaves the member unset.
                    if (origin.ReliesOn.HasValue)
                    {
                        this.reliesOn.Value = origin.ReliesOn.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PlResultCacheClause; }
            }

            public OraPlResultReliesOn ReliesOn
            {
                get
                {
                    return this.reliesOn.Value;
                }
                set
                {
                    this.reliesOn.SetValue(value, this);
                }
            }

            public TBuilder GetReliesOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlResultReliesOn
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.reliesOn);
            }

            public void SetReliesOnBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlResultReliesOn
            {
                this.reliesOn.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlResultReliesOn> GetReliesOnSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraPlResultCacheClause.Builder, OraPlResultReliesOn>(this, b => ref b.reliesOn);
            }

            /// <summary>
            /// With an origin, the node is copied with the member replaced. Otherwise a new node is
            /// emitted, and a null-argument failure is turned into the base builder's
            /// missing-member exception.
            /// </summary>
            protected override OraPlResultCacheClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Option.New(((IBuilder<OraPlResultReliesOn>)this.reliesOn.Builder)?.Build() ?? this.reliesOn.Value),
                        this.CopyTrackerToken
                    );
                }

                try
                {
                    return OraEmit.Instance.PlResultCacheClause(
                        ((IBuilder<OraPlResultReliesOn>)this.reliesOn.Builder)?.Build() ?? this.reliesOn.Value,
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
